/*
 * Handles the header combo boxes and toolbar buttons of a jewellery purchase returns entry screen,
 * and reads and writes the shared `_viewModel` together with the `editMode` and `atEditMode`
 * flags. Combo key and text handlers pick the account group to search from login options.
 * Selection handlers push header values such as executive and location down to every body row, and
 * rebuild dependent lists in order: branch, then locations, then storage bins, then party and
 * contra accounts. Branch or currency changes drop body rows that came from pendings. Each button
 * opens a modal dialog that is seeded from a view-model collection and hands its data back only on
 * OK. Copy fill and invoice fill split a typed voucher reference into series and number and load
 * the matching voucher XML.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewelleryPurchaseReturnsUC.xaml
    /// </summary>
    public partial class JewelleryPurchaseReturnsUC : UserControl, ITransaction
    {
        #region Validation
        /// <summary>
        /// The search group depends on EnableIntegratedInventory: the inventory-aware purchase
        /// group when it is on, the plain purchase group when it is off. The list,
        /// MasterType.Master and the header branch are passed the same way in both cases.
        /// </summary>
        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Master, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Master, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Key-up counterpart of the contra account key-down handler; comboParty_PreviewKeyUp makes
        /// the same call.
        /// </summary>
        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Unlike comboParty_PreviewTextInput, this uses the non-ForAuto text-input call with
        /// MasterType.Transaction. Only suppliers (plus cash, bank and OD accounts) are searched
        /// when ShowOnlySuppliersInPurchase is on.
        /// </summary>
        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Transaction, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Transaction, _viewModel._headerData.Branch);
            }
        }

        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// A real executive (non-null, Id above 0) overwrites the executive on every existing body
        /// row, including rows the user set individually. When none is selected, the grid's
        /// executive combo gets its list again and the rows are left alone.
        /// </summary>
        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Executive != null && _viewModel._headerData.Executive.Id > 0)
            {
                foreach (JewelleryOpeningStockBodyData element in _viewModel._bodyDataSource)
                {
                    element.Executive = _viewModel._headerData.Executive;
                }
            }
            else
            {
                // Clearing ItemsSource before assigning the same list makes WPF regenerate the
                // items; assigning the identical instance alone would not refresh the control.
                dgComboExecutive.ItemsSource = null;
                dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            }
        }

        /// <summary>
        /// Location is copied to every body row only when one is really selected. The storage bin
        /// list is rebuilt either way, because bins are fetched per location.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                foreach (JewelleryOpeningStockBodyData element in _viewModel._bodyDataSource)
                {
                    element.Location = _viewModel._headerData.Location;
                }
            }
            GetStorageBinsList();
        }

        /// <summary>
        /// Bins load only when the branch is non-null with Id above 0 and the location Id is above
        /// 0. Otherwise an empty list, not null, is bound, so the bin combo simply shows no
        /// choices.
        /// </summary>
        private void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.StorageBinList = ch.GetStorageBinsListToARequiredBranchAndLocation(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        /// <summary>
        /// The round-off account is reset from the login session first. Then, whether or not a
        /// contra account is selected, each body row re-derives its purchase account from its
        /// product's preferences, with one preferences lookup per row.
        /// </summary>
        private void comboContraAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.SetRoundoffAccountByLoginUserSession();

            if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
            {
                foreach (var element in _viewModel._bodyDataSource)
                {
                    ItemPreferencesData ProductPreferences = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(element.Product.Id);
                    element.SetPurchaseAccountWhenProductChanged(ProductPreferences);
                }
            }
            else
            {
                foreach (var element in _viewModel._bodyDataSource)
                {
                    ItemPreferencesData ProductPreferences = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(element.Product.Id);
                    element.SetPurchaseAccountWhenProductChanged(ProductPreferences);
                }
            }
        }

        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Changing branch cascades in a fixed order: locations for the new branch, then storage
        /// bins, then, when branch-wise financial accounts are enabled, the party and contra
        /// account lists, and finally removal of pending-sourced rows. With that option off, the
        /// party and contra lists keep their previous contents.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }
            comboLocation.ItemsSource = _viewModel.LocationList;

            // Runs after the location list is rebound, so bins are evaluated against the current
            // branch and header location.
            GetStorageBinsList();

            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Master, _viewModel._headerData.Branch);
                }
                else
                {
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Master, _viewModel._headerData.Branch);
                }
                comboParty.ItemsSource = _viewModel.PartyList;

                // With integrated inventory the inventory-aware purchase group is used; otherwise
                // the purchase accounts type id is passed directly.
                if (LoginUserOptions.EnableIntegratedInventory) _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, MasterType.Master, _viewModel._headerData.Branch);
                else _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PurchaseAccounts, MasterType.Master, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            }

            //Clear pending data when Branch or party is changed
            ClearingThePendingDataByChangingBranchOrParty();
        }

        /// <summary>
        /// A different currency invalidates rows pulled from pendings, so the same clean-up as a
        /// branch change is applied.
        /// </summary>
        private void comboCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //Clear pending data when currency is changed
            ClearingThePendingDataByChangingBranchOrParty();
        }

        /// <summary>
        /// Keeps only body rows whose PendingTypeId is 0. For example, with five rows of which
        /// three have PendingTypeId 2, two rows remain. The filter runs only when there is more
        /// than one row. The footer is recalculated even when nothing was removed.
        /// </summary>
        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            if (_viewModel._bodyDataSource.Count > 1)
            {
                // Builds a new collection rather than removing items, so the grid must be rebound
                // on the next line or it would keep showing the old collection.
                _viewModel._bodyDataSource = new ObservableCollection<JewelleryOpeningStockBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList());
                dgBody.ItemsSource = _viewModel._bodyDataSource;
            }
            _viewModel.UpdateFooterData();
        }

        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Key-down search for the party combo; the group follows ShowOnlySuppliersInPurchase as in
        /// the text-input handler below.
        /// </summary>
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Master, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Master, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Uses the ForAuto text-input variant with MasterType.Master, unlike the party alias
        /// combo.
        /// </summary>
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Master, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Master, _viewModel._headerData.Branch);
            }
        }

        #endregion

        #region Buttons Validation and Process

        //Copy or fill Item level
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }

        /// <summary>
        /// Empty or whitespace-only input is ignored silently. The trimmed text is split into
        /// series (words[0]) and digits (words[1]). Calling ToLower does not change whether the
        /// series is empty. After a successful fill, ExpiryDateForScanning runs.
        /// </summary>
        private void ValidCopyVNo()
        {


            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                String[] words = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());

                string voucherSeries_Copy = words[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        string digitsResult = words[1];
                        if (!string.IsNullOrEmpty(digitsResult))
                        {
                            // Non-numeric digits, or a number above int.MaxValue such as
                            // 99999999999, make Convert.ToInt32 throw. The catch below reports
                            // that as an invalid voucher number.
                            int voucherNo_Copy = Convert.ToInt32(words[1]);

                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                            ExpiryDateForScanning();
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Message, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Invalid Voucher Series.");
                }
            }
        }



        //Copy or fill Voucher Level
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                int menuItemId_Copy = new VoucherHelper().GetMenuItemIdBasedOnvoucherSeriesForPurchase(voucherSeries_Copy);
                string voucherDatailsData = ch.GetCopyVNoData(menuItemId_Copy, voucherSeries_Copy, voucherNo_Copy);

                if (!string.IsNullOrEmpty(voucherDatailsData))
                {
                    XElement voucherDetails = XElement.Parse(voucherDatailsData);
                    bool requiredClear = true;
                    // A body with one row or fewer is treated as empty and is always cleared.
                    // Otherwise, outside edit mode the user is asked, and answering No keeps the
                    // current data. In edit mode there is no prompt: editMode is reset to false
                    // and the data is cleared.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (editMode == false)
                        {
                            if (!msh.MessageBox(MessageType.Message, "Do you want to clear the data?", "Yes", "No"))
                            {
                                requiredClear = false;
                            }
                        }
                        else
                        {
                            editMode = false;
                        }
                    }

                    // Loads header and body from the fetched voucher; requiredClear decides
                    // whether existing data is replaced.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(voucherDetails, requiredClear, false);
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }


        //Validation for Btn Bills Adjustment
        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess();
        }


        /// <summary>
        /// Branch, party and currency are checked in that order, and only the first missing one is
        /// reported. AutoAdjust is copied into the dialog before it opens and copied back only on
        /// OK, so Close leaves the adjustments and their summary unchanged.
        /// </summary>
        private void DoBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        XElement billsAdjustmentInputs = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.Invoices, _viewModel._headerData.Currency, false);
                        // The amount offered for adjustment is Balance plus Adjusted. For example,
                        // a balance of 700 with 300 already adjusted offers 1000, the total before
                        // any adjustment.
                        BillsAdjustment BillsAdjustUC = new BillsAdjustment(billsAdjustmentInputs, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, (int)_fmData.MenuItemId);
                        BillsAdjustUC._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;

                        BillsAdjustUC.cwin.ShowDialog();
                        if (BillsAdjustUC.cwin.OKClicked)
                        {
                            _viewModel._billsAdjustmentsHeaderData.AutoAdjust = BillsAdjustUC._viewModel._headerData.AutoAdjust;
                            _viewModel._billsAdjustmentsDataSource = BillsAdjustUC._viewModel._billsAdjustmentsDataSource;

                            BillsAdjustUC._viewModel.UpdateSummaryData();

                            _viewModel.UpdateBillsAdjustmentsSummary();
                            // Marks that adjustments were changed during an edit; atEditMode is
                            // passed into the dialog the next time it opens.
                            if (editMode)
                            {
                                atEditMode = true;
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Please Select Currency.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please Select Party.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please Select Branch.");
            }
        }


        //Validation for Btn PAY
        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            DoPaymentsProcess();
        }

        /// <summary>
        /// Existing payments are handed to the dialog only when there is more than one row;
        /// otherwise the dialog starts with its own collection. On OK the dialog's rows are taken
        /// only if its Validation passes, but the payments summary is recalculated in both cases.
        /// </summary>
        private void DoPaymentsProcess()
        {
            PaymentsUC paymentsUC = new PaymentsUC(_viewModel._headerData.ExchangeRate);

            if (_viewModel._paymentsDataSource.Count > 1)
            {
                paymentsUC._paymentsDataSource = _viewModel._paymentsDataSource;
                paymentsUC.dgBody.ItemsSource = paymentsUC._paymentsDataSource;
            }

            paymentsUC.cwin.ShowDialog();
            if (paymentsUC.cwin.OKClicked)
            {
                if (paymentsUC.Validation())
                {
                    _viewModel._paymentsDataSource = paymentsUC._paymentsDataSource;
                }
                _viewModel.UpdatePaymentsSummary();
            }
        }


        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {

        }
        //Validation for Button ChargesOrDeductions
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {

            // Unlike payments, existing charges are handed over when there is at least one row.
            // The window is fixed at 900 by 400.
            ChargesDeductionsUC ChargesDeducUC;

            CustomWindow cwin;

            ChargesDeducUC = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1");

            cwin = new CustomWindow(ChargesDeducUC, "Ok", "Close", "Charges Deductions");
            cwin.Width = 900;
            cwin.Height = 400;

            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                ChargesDeducUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                ChargesDeducUC.dgBody.ItemsSource = ChargesDeducUC._chargesDeductionDataSource;
            }

            cwin.ShowDialog();
            if (cwin.OKClicked)
            {
                // A failed Validation keeps the previous charges collection, but the summary below
                // is still recalculated.
                if (ChargesDeducUC.Validation())
                {
                    _viewModel._chargesDeductionDataSource = ChargesDeducUC._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }


        private void btnPendingMaterialReturns_Click(object sender, RoutedEventArgs e)
        {
            // Only pending material returns are offered from this screen, and the menu item id
            // selects which pending records are fetched.
            DoPendingsProcess(PendingType.PendingMaterialsReturns, (int)MenuItemId.PendingMaterialReturns);
        }

        /// <summary>
        /// Requires branch, party and currency, and reports the first missing one. Pendings are
        /// fetched for that party, branch, menu item, currency and header date. If the window
        /// closes with no vouchers selected, nothing changes. Selected vouchers are loaded into the
        /// body, the grid is rebound, footer totals are updated, and duplicate products are handled
        /// by DoNotAllowDuplicateProducts.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        PendingsHelper ph = new PendingsHelper();
                        ObservableCollection<PendingsData> _pendingPurchaseReturnsCollection = ph.GetPendingsDataCollection(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsString);
                        if (_pendingPurchaseReturnsCollection.Count > 0)
                        {
                            RalbeFen.Transactions.PendingsWindow pendingsWindow = new RalbeFen.Transactions.PendingsWindow(_pendingPurchaseReturnsCollection, pendingType.ToString());
                            pendingsWindow.cwin.ShowDialog();

                            if (pendingsWindow.SelectedVouchersList.Count > 0)
                            {
                                // Builds request XML such as PendingVouchersData with a MenuItemId
                                // attribute and one VoucherData child per selected voucher number,
                                // each carrying a VoucherNo attribute.
                                XElement vouchersXEle = new XElement("PendingVouchersData",
                                        new XAttribute("MenuItemId", menuItemId));
                                foreach (string element in pendingsWindow.SelectedVouchersList)
                                {
                                    XElement voucherXEle = new XElement("VoucherData",
                                        new XAttribute("VoucherNo", element));

                                    vouchersXEle.Add(voucherXEle);
                                }

                                // The stored procedure is always the material-returns one,
                                // whatever pendingType is passed in.
                                XElement products = ph.GetProductsXElementByGivenPendingsXElement(vouchersXEle, SPName.SP_GET_MATERIAL_RETURNS_BY_SELECTED_VNOS, TransType.Retrieve);
                                XElement Data = new XElement("Data");
                                // An empty Data element is passed alongside the products, and rows
                                // are tagged with pendingType, which is what lets the branch and
                                // currency handlers remove them later.
                                _viewModel.BodyFillingValues(products, Data, true, pendingType, false);
                                dgBody.ItemsSource = _viewModel._bodyDataSource;
                                _viewModel.UpdateFooterData();
                                _viewModel.DoNotAllowDuplicateProducts();
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Please select the Currency.");
                        comboParty.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            Searchpanel();
        }


        /// <summary>
        /// Requires a storage bin; the panel is seeded with the bin, the header price list id and
        /// the header date, and is shown at 1300 by 520. Only lines with QtyIssued above 0 are
        /// used. After a non-empty Add the method calls itself, so the panel reopens until the user
        /// closes it or adds nothing, and each Add nests one call deeper. Exceptions are written to
        /// the error log and not shown to the user.
        /// </summary>
        private void Searchpanel()
        {
            try
            {

                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    SearchPanelUC SearchPan = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);
                    CustomWindow cwin = new CustomWindow(SearchPan, "Add", "Close", "Search Panel");
                    cwin.Width = 1300;
                    cwin.Height = 520;

                    cwin.ShowDialog();


                    if (cwin.OKClicked)
                    {

                        List<AccountingPOSSearchPanelBodyData> _SelectSearchpanelbodyDetails = SearchPan._searchPanelList.Where(x => x.QtyIssued > 0).ToList();

                        if (_SelectSearchpanelbodyDetails != null)
                        {

                            if (_SelectSearchpanelbodyDetails.Count > 0)
                            {
                                if (_viewModel._bodyDataSource.Count > 0)
                                {
                                    // Drops the last body row before merging;
                                    // AddNewRowToTheDataGridWithHeaderMstValues adds a fresh one
                                    // after the loop.
                                    _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]);
                                }


                                foreach (var data in _SelectSearchpanelbodyDetails)
                                {


                                    // Rows are matched on LineInfo, so one line picked twice
                                    // raises the quantity of the same row instead of adding a
                                    // second row.
                                    List<JewelleryOpeningStockBodyData> _SearchedData = _viewModel._bodyDataSource.Where(x => x.LineInfo.Equals(data.LineInfo)).ToList();
                                    if (_SearchedData != null && _SearchedData.Count == 0)
                                    {
                                        JewelleryOpeningStockBodyData _Body = new JewelleryOpeningStockBodyData(_viewModel);

                                        _Body.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                                        _Body.ConsignmentNo = data.ConsignmentNo;
                                        _Body.Brand = data.Brand;
                                        _Body.Category = data.Category;
                                        _Body.SubCategory = data.SubCategory;
                                        _Body.PartNo2 = data.PartNo2;
                                        _Body.Qty = data.QtyIssued;
                                        _Body.Size = data.Size;
                                        _Body.Color = data.Color;
                                        _Body.Rack = data.Rack;
                                        _Body.LineInfo = data.LineInfo;
                                        _Body.SalesRate = data.SRate;
                                        _Body.CurrencyId = data.CurrencyId;
                                        _Body.ExchangeRate = data.ExchangeRate;
                                        // A new row's contra account and executive fall back to
                                        // the header values only when its own have Id 0.
                                        if (_Body.ContraAccount.Id == 0) _Body.ContraAccount = _viewModel._headerData.ContraAccount;
                                        if (_Body.Executive.Id == 0) _Body.Executive = _viewModel._headerData.Executive;

                                        _viewModel._bodyDataSource.Add(_Body);
                                        ExpiryDateEnableProcess(_Body);
                                        _viewModel.UpdateFooterData();
                                    }
                                    else
                                    {
                                        // Quantities accumulate only up to the available quantity.
                                        // For example, an existing 2 plus 3 issued with 4
                                        // available gives 5 above 4, so the row is left unchanged
                                        // and a message is shown.
                                        if (_SearchedData[0].Qty + data.QtyIssued <= data.AvailableQty)
                                        {
                                            _SearchedData[0].Qty = _SearchedData[0].Qty + data.QtyIssued;
                                            ExpiryDateEnableProcess(_SearchedData[0]);
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Message, "Already Scanned or Qty exceeded.");
                                        }

                                    }

                                }
                                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                                // Unbinds the report grid of the closed panel before the panel is
                                // opened again by the recursive call.
                                SearchPan.dynamicReport.dgReport.ItemsSource = null;
                                Searchpanel();
                            }

                        }

                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please select the Bin.");
                    comboStorageBin.Focus();
                }



            }
            catch (Exception ex)
            {
                ch.WriteErrorLog(ex.Message);
            }
        }

        private void btnInvFill_Click(object sender, RoutedEventArgs e)
        {
            ValidInvoiceNo();
        }

        /// <summary>
        /// Same parsing and error messages as ValidCopyVNo, but the source is the header InvNo.
        /// Only the emptiness check is trimmed; the untrimmed value is what gets split.
        /// </summary>
        private void ValidInvoiceNo()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.InvNo.Trim()))
            {
                String[] words = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.InvNo);

                string voucherSeries_Copy = words[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        string digitsResult = words[1];
                        if (!string.IsNullOrEmpty(digitsResult))
                        {
                            int voucherNo_Copy = Convert.ToInt32(words[1]);

                            DoInvNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                            ExpiryDateForScanning();
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Message, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Invalid Voucher Series.");
                }
            }
        }


        /// <summary>
        /// Unlike the copy fill, this never asks before clearing: requiredClear is always true. An
        /// empty result is reported through the standard WPF MessageBox instead of msh.
        /// </summary>
        private void DoInvNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string voucherDatailsData = GetInvoiceNoData(voucherSeries_Copy, voucherNo_Copy);

                if (!string.IsNullOrEmpty(voucherDatailsData))
                {
                    XElement voucherDetails = XElement.Parse(voucherDatailsData);
                    bool requiredClear = true;

                    FillingInvoiceValues(voucherDetails, requiredClear, false);
                }
                else
                {
                    System.Windows.MessageBox.Show("Please enter valid Voucher No", "Message", MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }


        /// <summary>
        /// Builds a Voucher element holding one VoucherData with the AccountingPOS and
        /// AccountingPOS sales return menu ids, the series as VS and the number as VN. It runs the
        /// copy voucher procedure with TransType.Copy and returns the raw result string. For
        /// example, vs "INV" and vno 12 give VS="INV" and VN="12".
        /// </summary>
        public string GetInvoiceNoData(string vs, int vno)
        {
            XElement data = new XElement("Voucher",
                new XElement("VoucherData",
                        new XAttribute("MenuItemId", (int)MenuItemId.AccountingPOS),
                        new XAttribute("SRMenuItemId", (int)MenuItemId.AccountingPOSSalesReturn),
                        new XAttribute("VS", vs),
                        new XAttribute("VN", vno)));

            return dch.GetResultFromDataBase(SPName.SP_GET_COPY_V_NO_DATA.ToString(), data, TransType.Copy.ToString());
        }

        /// <summary>
        /// Walks two levels below the root. Header elements are applied only when requiredClear is
        /// true, so the current header is kept otherwise. Each Products element fills the body with
        /// PendingType.None and recalculates the footer. Elements with any other name are ignored.
        /// The editMode parameter hides the field of the same name inside this method.
        /// </summary>
        public void FillingInvoiceValues(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement element in editedDataXEle.Elements()) //All Group Elements
            {
                foreach (XElement inElement in element.Elements()) //Attribute & data group Elements
                {

                    if (inElement.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(inElement, editMode);
                        }
                    }
                    else if (inElement.Name.ToString() == "Products")
                    {
                        BodyFillingValues(inElement, requiredClear, PendingType.None);
                        _viewModel.UpdateFooterData();
                    }

                }
            }
        }

        #endregion
    }
}
