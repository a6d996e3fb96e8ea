/*
 * Loads material receipt body rows from Excel, opens vouchers for viewing or manual numbering, and
 * keeps the header combos in sync. It also pulls lines from pending purchase orders, copies lines
 * from another voucher, and stamps a consignment number onto rows. Every flow works on
 * _viewModel._bodyDataSource, and several replace that collection with a new instance, so
 * dgBody.ItemsSource is rebound afterwards. Changing branch, party, date or currency drops rows
 * that came from pending documents and recomputes the footer. The ShowOnlySuppliersInPurchase
 * login option switches every party lookup between the supplier group and the general party group.
 * The editMode, ordersDataFilled, isParty and isPartyAlias flags are shared across handlers and
 * decide which prompts run and which sync paths are skipped.
 */
#region USINGS

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

using DevExpress.Xpf.Grid;

using TalleTor;
using TalleTor.Constants;



using GarlaRex.ControlFactory;
using GarlaRex;
using GarlaRex.Helpers;

using PrivoLia.TransactionsModel;


using RalbeFen.Helpers;

using System.Xml.Linq;


using TalleTor.Rules;
using TalleTor.DataModel;
using TalleTor.Helpers;

using PrivoLia;

using Microsoft.Office.Interop.Excel;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;

#endregion


namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for MaterialReceiptsUC.xaml
    /// </summary>
    public partial class MaterialReceiptsUC : UserControl, ITransaction
    {
        /// <summary>
        /// method used to update excel data grid 
        /// </summary>
        /// <param name="range">excel range</param>
        /// <param name="fileName">excel file path</param>
        /// <param name="sheetName">excel sheet name</param>
        public void FillingValuesToBody(Range range, string fileName, string sheetName)
        {

            //clearing the data by initializing
            _viewModel._bodyDataSource.Clear();

            // Four branches choose the account groups passed to the Excel reader.
            // ShowOnlySuppliersInPurchase picks supplier groups or the wider party groups for the
            // party column. EnableIntegratedInventory picks purchase accounts with the inventory
            // group or the plain purchase accounts type id for the purchase account column.
            List<PurchaseVouchersBodyData> bodyList = new List<PurchaseVouchersBodyData>();
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)//suppliers
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    // The header branch is passed so the lookups are branch-wise, and a new body
                    // row tied to the view model goes in with the other arguments; the result is
                    // cast back to body rows.
                    bodyList = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel),
                    _viewModel, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup)
                        .Cast<PurchaseVouchersBodyData>().ToList();
                }
                else
                {
                    bodyList = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel),
                   _viewModel, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, LandevelEnums.MstTypeId.PurchaseAccounts.ToInt())
                       .Cast<PurchaseVouchersBodyData>().ToList();
                }
            }
            else//parties
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    bodyList = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel),
                    _viewModel, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup)
                        .Cast<PurchaseVouchersBodyData>().ToList();
                }
                else
                {
                    bodyList = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel),
                 _viewModel, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, LandevelEnums.MstTypeId.PurchaseAccounts.ToInt())
                 .Cast<PurchaseVouchersBodyData>().ToList();
                }
            }

            // Only rows whose product resolved (Id > 0) and whose quantity is positive are kept.
            // For example, three Excel rows with qty 5, qty 0 and an unmatched product leave one
            // row. If the read returns null or nothing, the collection cleared at the top stays
            // empty.
            if (bodyList != null && bodyList.Count > 0)
            {
                _viewModel._bodyDataSource = new ObservableCollection<PurchaseVouchersBodyData>(bodyList.Where(x =>
                  x.Product.Id > 0 && x.Qty > 0).ToList());
            }

            #region NEW ROW ADDING...
            // A blank row is appended last so the grid always has an entry row; the Count > 1
            // checks elsewhere in this file treat a single row as an empty body.
            _viewModel._bodyDataSource.Add(new PurchaseVouchersBodyData(_viewModel));

            #endregion

            // The source was replaced with a new collection instance, so the grid is detached and
            // then bound to the new one.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;

            // Footer totals are recomputed from the rows just loaded.
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Shows a modal dialog to pick a voucher series and number. On OK the voucher is loaded
        /// through ViewMechanism; on cancel the screen is reset with RefreshTransaction.
        /// </summary>
        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow newEditTransWin =
                   new NewEditTransactionWindow(_fmData, "View Transaction");

            // Focus is set before the modal call, because ShowDialog blocks until the dialog
            // closes.
            newEditTransWin.txtVoucherNo.Focus();
            newEditTransWin.cwin.ShowDialog();

            if (newEditTransWin.cwin.OKClicked)
            {
                ViewMechanism(newEditTransWin.VoucherSeries, newEditTransWin.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Acts only for a positive number and a non-empty series; otherwise nothing happens, not
        /// even a refresh. The barcode button is hidden before loading, and EditProcess returns the
        /// voucher as an XML string. On success editMode is cleared and the login session records
        /// that a view was done; an empty result resets the screen.
        /// </summary>
        private void ViewMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                btnBarcode.Visibility = Visibility.Collapsed;

                string xmlStr = EditProcess(editVoucherSeries, editVoucherNo);

                // The series display is refreshed from LastVNo whether or not the load succeeded.
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(xmlStr))
                {
                    editMode = false;

                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }

        /// <summary>
        /// If a voucher was being edited, its values are cleared, the last voucher number is
        /// recoloured and edit mode is left before the manual voucher dialog runs. The method
        /// returns 1 on every path.
        /// </summary>
        private int ManualVoucherTransactionProcess()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }

            ManuVoucherProcess();

            return 1;
        }

        private void ManuVoucherProcess()
        {
            #region VOUCHERSERIES GENERATING...

            // The series is built from the menu item, the header date and the series text of
            // branch, party, executive, voucher type and contra account; the last three arguments
            // are passed as empty and zero.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId,
                   _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText,
              _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText,
              String.Empty, 0, String.Empty);
            #endregion

            // The manual voucher dialog opens with the generated series and the current number. It
            // returns the chosen number and series and which button was pressed.
            ManualVoucherNoData mvd = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            // If neither save nor print was pressed, the header is left untouched. Otherwise the
            // header takes the dialog's number and series. The save or print runs only for a
            // positive number, with ManualVoucher set to 1 for the duration of that call.
            if (mvd.saveClicked || mvd.printClicked)
            {
                _viewModel._headerData.VoucherNo = mvd.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;

                _voucherSeries = mvd.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mvd.VoucherSeries;

                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (mvd.saveClicked)
                    {
                        int outputId = SaveTransaction();
                    }
                    else if (mvd.printClicked)
                    {
                        bool isPrinted = PrintTransaction();
                    }
                }
            }

            // This reset runs on every path, so ManualVoucher and the local voucherNo never
            // outlive this call, and edit mode is always left.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        #region HEADER UI...


        /// <summary>
        /// A zero exchange rate is replaced by 1 when the field loses focus; any non-zero value is
        /// kept.
        /// </summary>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }



        #endregion HEADER UI...

        #region FOOTER UI...

        #region COMBOBOXES..

        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BranchComboBoxSelectionChangedProcess();
        }

        /// <summary>
        /// Pending-sourced rows are dropped first, because pendings are tied to the branch.
        /// Locations are then reloaded for the chosen branch, or set to an empty list when no
        /// branch or Id 0 is selected. Party and contra lists are reloaded per branch only under
        /// branch-wise accounts.
        /// </summary>
        private void BranchComboBoxSelectionChangedProcess()
        {
            ClearingThePendingDataByChangingBranchOrParty();

            #region LOCATIONS DATA...

            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }
            comboLocation.ItemsSource = _viewModel.LocationList;

            #endregion


            // Without branch-wise financial accounts, the party and contra lists keep their
            // current contents across a branch change.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                #region PARTIES IN HEADER AND BODY...
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)//suppliers
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts,
                      LandevelEnums.MasterType.Party, _viewModel._headerData.Branch);
                else//parties
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts,
                          LandevelEnums.MasterType.Party, _viewModel._headerData.Branch);
                // The party combo is rebound to the new list so it shows only accounts for this
                // branch.
                comboParty.ItemsSource = _viewModel.PartyList;
                #endregion

                #region CONTRA ACCOUNT

                // Contra accounts come from the purchase accounts type and are filtered by the
                // header branch.
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(LandevelEnums.MstTypeId.PurchaseAccounts
                   , LandevelEnums.MasterType.Party, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;

                #endregion
            }
        }

        /// <summary>
        /// Runs only when the body holds more than the single trailing row. Rows with PendingTypeId
        /// 0 are kept and every other row is dropped. For example, two purchase order rows plus one
        /// row with id 0 leave one row.
        /// </summary>
        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            #region CLEARING THE ROWS IF THERE ARE ROWS...
            if (_viewModel._bodyDataSource.Count > 1)
            {
                _viewModel._bodyDataSource = new ObservableCollection<PurchaseVouchersBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList());
                // The filter produced a new collection, so the grid must be pointed at it again or
                // it would keep showing the removed rows.
                dgBody.ItemsSource = _viewModel._bodyDataSource;

                //TO KEEP THE NON EDITABLE FIELDS IF A ROW IS DELETED FOR ALREADY CREATED VOUCHER
                if (LoginUserOptions.EnableRMA && editMode) new AccountBarcodeHelper().SetNonEditableFieldsInBody(_viewModel._bodyDataSource, dgBody);
            }
            #endregion

            // The footer is recomputed even when nothing was removed.
            _viewModel.UpdateFooterData();
        }

        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LocationComboBoxSelectionChangedProcess();
        }

        /// <summary>
        /// With a header location selected, every body row takes that location. With none, the
        /// grid's location combo is rebound to the full list so rows can choose their own. Bin
        /// lists are then rebuilt from the header location: damaged bins feed the rejected combo
        /// and all others feed the accepted combo.
        /// </summary>
        private void LocationComboBoxSelectionChangedProcess()
        {
            #region ASSIGNING HEADER LOCATION TO BODY LOCATION...

            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                foreach (PurchaseVouchersBodyData pvbd in _viewModel._bodyDataSource)
                {
                    pvbd.Location = _viewModel._headerData.Location;
                }
            }
            else
            {
                dgComboLocation.ItemsSource = null;
                dgComboLocation.ItemsSource = _viewModel.LocationList;
            }

            #endregion ASSIGNING HEADER LOCATION TO BODY LOCATION...



            #region BIN

            // Both bin lists are keyed on the header location id, so they are refreshed on every
            // location change.
            _viewModel.RejectedBinList = ch.GetOnlyDamagedBins(_viewModel._headerData.Location.Id);
            _viewModel.AcceptedBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);

            comboAcceptedBin.ItemsSource = _viewModel.AcceptedBinList;
            comboRejectedBin.ItemsSource = _viewModel.RejectedBinList;

            #endregion
        }

        private void comboContraAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ContraAccountComboBoxSelectionChangedProcess();
        }

        /// <summary>
        /// The round-off account is reset from the login session first. Then every body row
        /// re-derives its purchase account from its product's preference data. Both branches run
        /// this same per-row step, with one preferences lookup per row.
        /// </summary>
        private void ContraAccountComboBoxSelectionChangedProcess()
        {
            #region ROUNDING OFF A/C...

            _viewModel.SetRoundoffAccountByLoginUserSession();

            if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
            {
                foreach (PurchaseVouchersBodyData pvbd in _viewModel._bodyDataSource)
                {
                    // Preferences are fetched by the row's product id and handed to the row, which
                    // sets its own purchase account.
                    ItemPreferencesData purDataA = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(pvbd.Product.Id);
                    pvbd.SetPurchaseAccountWhenProductChanged(purDataA);
                }
            }
            else
            {
                foreach (PurchaseVouchersBodyData pvbd in _viewModel._bodyDataSource)
                {
                    ItemPreferencesData purDataA = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(pvbd.Product.Id);
                    pvbd.SetPurchaseAccountWhenProductChanged(purDataA);
                }

            }
            #endregion
        }




        #endregion COMBOBOXES..


        /// <summary>
        /// Pendings are fetched for the header date (DateAsyyyyMMdd in DoPendingsProcess), so rows
        /// taken from pendings are dropped when the date changes.
        /// </summary>
        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }

        #endregion

        #region BODY UI...

        #region GRID COMBOBOXES...

        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ExecutiveComboBoxSelectionChangedProcess();
        }

        /// <summary>
        /// Follows the location pattern. A selected header executive is copied onto every body row.
        /// With none selected, the grid's executive combo is rebound to the full list so rows can
        /// pick their own.
        /// </summary>
        private void ExecutiveComboBoxSelectionChangedProcess()
        {
            #region ASSIGNING HEADER EXECUTIVE TO BODY EXECUTIVE...

            if (_viewModel._headerData.Executive != null && _viewModel._headerData.Executive.Id > 0)
            {
                foreach (PurchaseVouchersBodyData pvbd in _viewModel._bodyDataSource)
                {
                    pvbd.Executive = _viewModel._headerData.Executive;
                }
            }
            else
            {
                dgComboExecutive.ItemsSource = null;
                dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            }

            #endregion ASSIGNING HEADER EXECUTIVE TO BODY EXECUTIVE...
        }

        #endregion

        #region SELCTED CELL CHANGED...

        #endregion

        #endregion BODY UI...


        #region MASTERS UI...

        #region PARTY...

        /// <summary>
        /// Pending-sourced rows are dropped because pendings are fetched per party. When aliases
        /// are enabled, the alias combo is then synced from the party. isParty is raised during
        /// that sync so the alias handler skips its reverse sync and the two handlers do not call
        /// each other back and forth.
        /// </summary>
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();

            #region FROM PARTY COMBO...
            if (LoginUserOptions.EnableMasterAlias && !isPartyAlias)
            {
                isParty = true;
                _viewModel._headerData.PartyAlias = ch.
                 ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                isParty = false;
            }
            #endregion
        }

        /// <summary>
        /// Mirror of the party handler. It runs only when the change did not come from the party
        /// sync (isParty false). isPartyAlias is raised while the party is set from the alias,
        /// which makes the party handler skip its alias sync.
        /// </summary>
        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            #region FROM PARTY ALIAS COMBO...
            if (LoginUserOptions.EnableMasterAlias && !isParty)
            {
                isPartyAlias = true;
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList, false);
                isPartyAlias = false;
            }
            #endregion
        }

        #endregion PARTY...

        #region CURRENCY...

        /// <summary>
        /// Pendings are fetched per currency, so rows taken from them are dropped when the currency
        /// changes.
        /// </summary>
        private void comboCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }


        #endregion CURRENCY...

        #endregion MASTERS UI...





        #region PREVIEW MODE


        #region COMBOBOX UI..

        /// <summary>
        /// Typing in the branch combo is handled by the shared helper against the branch list.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId.BranchAccounts,
                sender as ComboBox, e, _viewModel.BranchList, LandevelEnums.MasterType.BranchAccounts);
        }

        /// <summary>
        /// The account group passed matches the one used for the party list, so alias typing
        /// searches the same supplier or party set under the header branch.
        /// </summary>
        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts,
               sender as ComboBox, e, _viewModel.PartyList, LandevelEnums.MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts,
             sender as ComboBox, e, _viewModel.PartyList, LandevelEnums.MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Party typing uses the ForAuto helper variant with the same group choice as the alias
        /// combo, scoped to the header branch.
        /// </summary>
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts,
             sender as ComboBox, e, _viewModel.PartyList, LandevelEnums.MasterType.Party, _viewModel._headerData.Branch);

            }
            else
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts,
              sender as ComboBox, e, _viewModel.PartyList, LandevelEnums.MasterType.Party, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Contra typing searches the contra account list under the purchase accounts type for the
        /// header branch.
        /// </summary>
        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(LandevelEnums.MstTypeId.PurchaseAccounts, sender as ComboBox, e,
                 _viewModel.ContraAccountList, LandevelEnums.MasterType.Party, _viewModel._headerData.Branch);
        }
        #endregion COMBOBOX UI..


        #region PREVIEW KEYDOWN...


        /// <summary>
        /// Key presses in the branch combo go to the shared masters helper; the final argument is 0
        /// here, while the party handlers pass the header branch.
        /// </summary>
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(LandevelEnums.MstTypeId.BranchAccounts, sender as ComboBox, e,
                _viewModel.BranchList, LandevelEnums.MasterType.BranchAccounts, 0);
        }

        /// <summary>
        /// Key handling for the alias combo works on the alias list, with the same supplier or
        /// party group choice as the typing handler.
        /// </summary>
        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts,
                            sender as ComboBox, e, _viewModel.PartyAliasList, LandevelEnums.MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts,
                            sender as ComboBox, e, _viewModel.PartyAliasList, LandevelEnums.MasterType.PartyAlias, _viewModel._headerData.Branch);
            }           
        }

        /// <summary>
        /// Party key-down uses the ForAuto variant, paired with the key-up handler below.
        /// </summary>
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts,
                                sender as ComboBox, e, _viewModel.PartyList, LandevelEnums.MasterType.Party, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts,
                             sender as ComboBox, e, _viewModel.PartyList, LandevelEnums.MasterType.Party, _viewModel._headerData.Branch);
            }
            
        }

        /// <summary>
        /// Key-up for the auto-complete party combo is delegated to the shared helper.
        /// </summary>
        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Contra key-down passes the purchase accounts group and the header branch to the ForAuto
        /// helper.
        /// </summary>
        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup,
              sender as ComboBox, e, _viewModel.ContraAccountList, LandevelEnums.MasterType.Party, _viewModel._headerData.Branch);
        }

        /// <summary>
        /// Key-up for the auto-complete contra combo is delegated to the shared helper.
        /// </summary>
        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        #endregion PREVIEW KEYDOWN...

        /// <summary>
        /// Pulls lines from pending purchase orders, using the purchase order pending type and menu
        /// item id.
        /// </summary>
        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(LandevelEnums.PendingType.PurchaseOrder, LandevelEnums.MenuItemId.PurchaseOrder.ToInt());
        }



        /// <summary>
        /// Branch, party and currency ids must each be above zero, checked in that order; the first
        /// missing one shows a message and moves focus. Pendings are then fetched for party,
        /// branch, menu item, currency and header date. With none found, a message names the party.
        /// Otherwise the user picks vouchers in a modal dialog, and nothing changes when none are
        /// picked.
        /// </summary>
        private void DoPendingsProcess(LandevelEnums.PendingType pendingType, int menuItemId)
        {
            #region CHECKING BRANCH, PARTY, CURRENCY SELECTION...

            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        #region GETTING PENDING ORDERS...

                        PendingsHelper ph = new PendingsHelper();
                        ObservableCollection<PendingsData> pendingsDataCollection =
                            ph.GetPendingsDataCollection(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id,
                        menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);

                        if (pendingsDataCollection.Count > 0)
                        {
                            PendingsWindow pender = new PendingsWindow(pendingsDataCollection, pendingType.ToString());
                            pender.cwin.ShowDialog();

                            if (pender.SelectedVouchersList.Count > 0)
                            {
                                #region SELECTED VOUCHER NOS...

                                // Picked numbers are wrapped in a PendingVouchersData element
                                // carrying the menu item id, with one VoucherData child per
                                // number; two picks give two children.
                                XElement xele = new XElement("PendingVouchersData",
                              new XAttribute("MenuItemId", menuItemId));
                                foreach (string vNo in pender.SelectedVouchersList)
                                {
                                    XElement xeleVouchers = new XElement("VoucherData", new XAttribute("VoucherNo", vNo));
                                    xele.Add(xeleVouchers);
                                }

                                #endregion

                                #region VOUCHERS DATA...

                                // The stored procedure returns the product lines of the chosen
                                // vouchers as an XElement, read as purchase order data.
                                XElement xeleVouchersData = ph.GetProductsXElementByGivenPendingsXElement(xele, LandevelEnums.SPName.gsp_SelectedPendingTransactionData,
                                   LandevelEnums.TransType.PurchaseOrder);
                                #endregion


                                #region PRODUCTS DATA...

                                // isFilled stays true unless the body has rows, the screen is not
                                // in edit mode, this is the first purchase order fill, and the
                                // prompt returns false. In that case rows of this pending type are
                                // removed and false is passed on. In edit mode the prompt is
                                // skipped and edit mode is left.
                                bool isFilled = true;
                                if (_viewModel._bodyDataSource.Count > 1)
                                {
                                    if (!editMode)
                                    {
                                        if (pendingType == LandevelEnums.PendingType.PurchaseOrder && !ordersDataFilled)
                                        {
                                            if (!msh.MessageBox(LandevelEnums.MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                                            {
                                                isFilled = false;
                                                ClearTheFilledPendingData(pendingType.ToInt());
                                            }
                                        }
                                    }
                                    else
                                    {
                                        editMode = false;
                                    }
                                }

                                // An empty Data element is passed alongside the voucher lines for
                                // the view model to fill.
                                XElement xeleProductsData = new XElement("Data");

                                _viewModel.BodyFillingValuesForMR(xeleVouchersData, xeleProductsData,
                                    isFilled, pendingType);


                                // The grid is rebound here because the view model fill or
                                // ClearTheFilledPendingData may have replaced the collection.
                                dgBody.ItemsSource = _viewModel._bodyDataSource;
                                _viewModel.UpdateFooterData();
                                // After the fill, the footer is recomputed and the
                                // duplicate-product rule is applied to the combined rows.
                                _viewModel.DoNotAllowDuplicateProducts();

                                // While ordersDataFilled stays true, later purchase order fills
                                // skip the clear prompt.
                                if (pendingType == LandevelEnums.PendingType.PurchaseOrder)
                                { ordersDataFilled = true; }
                                #endregion
                            }

                        }
                        else
                        {
                            // The message text uses the pending type's enum name and the selected
                            // party's name.
                            msh.MessageBox(LandevelEnums.MessageType.Information, "There are no Pending " + pendingType.ToString()
                                + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");

                        }

                        #endregion

                    }
                    else
                    {
                        // A missing currency also returns focus to the party combo.
                        msh.MessageBox(LandevelEnums.MessageType.Information, "Please select the Currency.");
                        comboParty.Focus();
                    }
                }

                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Please select the Branch.");
                comboBranch.Focus();
            }

            #endregion
        }

        /// <summary>
        /// Keeps rows whose PendingTypeId differs from the given id. The result is a new
        /// collection, so the caller must rebind the grid; DoPendingsProcess does this after the
        /// fill.
        /// </summary>
        private void ClearTheFilledPendingData(int pendingTypeId)
        {
            _viewModel._bodyDataSource = new ObservableCollection<PurchaseVouchersBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }

        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }

        /// <summary>
        /// Does nothing when the box is blank. Otherwise the trimmed text is split into series and
        /// number by the helper. An empty series, an empty number part, a missing second element or
        /// a number Convert.ToInt32 cannot parse all end in an invalid-number or invalid-series
        /// message. Only a valid pair reaches DoCopyVNoFillMechanism.
        /// </summary>
        private void ValidCopyVNo()
        {
            #region VOUCHER NOS SPLITSIGN...

            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                string[] vnoArray = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string voucherSeries_Copy = vnoArray[0];

                #region VOUCHERSERIES GENERATING...

                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        string copyVNoStrArray = vnoArray[1];
                        if (!string.IsNullOrEmpty(copyVNoStrArray))
                        {
                            // Convert.ToInt32 throws on non-numeric or out-of-range text, which
                            // lands in the catch below.
                            int voucherNo_Copy = Convert.ToInt32(vnoArray[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                        }
                        else
                        {
                            msh.MessageBox(LandevelEnums.MessageType.Information, "Invalid Voucher Number.");
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Information, "Invalid Voucher Number.");
                        return;
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Invalid Voucher Series.");
                    return;
                }
                #endregion
            }

            #endregion
        }

        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {

                // The source voucher comes back as an XML string; an empty result asks for a valid
                // number. The string is parsed, and parse errors, like any other exception here,
                // are shown as an error message.
                string xmlStr = ch.GetCopyVNoDataByVSVN(voucherSeries_Copy, voucherNo_Copy);

                if (!string.IsNullOrEmpty(xmlStr))
                {
                    XElement xelements = XElement.Parse(xmlStr);

                    // As in the pending fill, the prompt runs only when the body has rows and the
                    // screen is not in edit mode. Here a false answer only clears isFilled and
                    // removes no rows. In edit mode the prompt is skipped and edit mode is left.
                    bool isFilled = true;
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!editMode)
                        {
                            if (!msh.MessageBox(LandevelEnums.MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                            {
                                isFilled = false;
                            }
                        }
                        else
                        {
                            editMode = false;
                        }
                    }
                    // Lines are filled through the same routine used for edited vouchers, with
                    // false as the third argument for this copy.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xelements, isFilled, false);
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {

                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }


        #endregion PREVIEW MODE


        /// <summary>
        /// Needs a header consignment number, otherwise it asks for one. The number is written only
        /// to rows with a product and no consignment number of their own. For example, a row
        /// without one gets it, a row that already has one keeps it, and the blank row with product
        /// 0 is skipped.
        /// </summary>
        private void btnConsignmentNoFill_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.ConsignmentNo))
            {
                #region CONSIGNMENT NO...
                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    // The Where/Select chain is lazy; the trailing ToList forces it to run so the
                    // assignments actually happen, and the list it returns is not kept.
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && string.IsNullOrEmpty(x.ConsignmentNo) &&
                       !string.IsNullOrEmpty(_viewModel._headerData.ConsignmentNo)).
                        Select(x =>
                        {
                            x.ConsignmentNo = _viewModel._headerData.ConsignmentNo;
                            return x;
                        }).ToList();
                }

                #endregion CONSIGNMENT NO...
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Please enter Consignment No ");
            }
        }




    }
}
