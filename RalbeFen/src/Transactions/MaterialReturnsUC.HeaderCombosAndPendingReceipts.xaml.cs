/*
 * Handles the header and import side of the material-returns transaction screen. It reacts to
 * changes in the branch, party, alias, location, executive, contra account, currency and date
 * combos, and fills body rows either from an Excel range or from pending material receipts chosen
 * by the user. It also runs the view, manual-voucher, copy-fill, charges/deductions and
 * import-mode flows. All handlers share state through _viewModel (header data, the body collection
 * and the lookup lists) and through the editMode, isParty/isPartyAlias and
 * ordersDataFilled/materialReceiptsDataFilled flags. When a handler replaces the body collection,
 * it must rebind dgBody and call UpdateFooterData so the grid and totals match the new rows.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.DataModel;
using System;
using System.Windows;
using TalleTor.Rules;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using PrivoLia;
using PrivoLia.TransactionsModel;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for MaterialReturnsUC.xaml
    /// </summary>
    public partial class MaterialReturnsUC : UserControl, ITransaction
    {
        /// <summary>
        /// Reads body rows for the header branch from the given Excel range. The party account
        /// group depends on ShowOnlySuppliersInPurchase and the purchase account type depends on
        /// EnableIntegratedInventory, which gives four otherwise identical calls. Only rows with a
        /// real product and a positive quantity are kept, so a row with Qty 0 or Product.Id 0 is
        /// dropped. A blank entry row is then appended.
        /// </summary>
        public void FillingValuesToBody(Range range, string fileName, string sheetName)
        {
            // Clearing first means that when the helper returns no rows, the grid ends up holding
            // only the single blank row added below.
            _viewModel._bodyDataSource.Clear();
            // This one-element parameter array goes unchanged to whichever of the four helper
            // calls runs.
            object[] socParams = { new PurchaseVouchersViewModel(_fmData.MenuItemId, _transId) };
            List<PurchaseVouchersBodyData> _bodyList = new List<PurchaseVouchersBodyData>();
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    _bodyList = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel),
                        socParams, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup).Cast<PurchaseVouchersBodyData>().ToList();
                }
                else
                {
                    _bodyList = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel),
                        socParams, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId.PurchaseInvoiceAccounts)).Cast<PurchaseVouchersBodyData>().ToList();
                }
            }
            else
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    _bodyList = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel),
                        socParams, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup).Cast<PurchaseVouchersBodyData>().ToList();
                }
                else
                {
                    _bodyList = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel),
                        socParams, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.PurchaseInvoiceAccounts)).Cast<PurchaseVouchersBodyData>().ToList();

                }
            }
            // If nothing was imported, the existing collection (already cleared) is kept rather
            // than replaced.
            if (_bodyList != null && _bodyList.Count > 0)
                _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<PurchaseVouchersBodyData>(_bodyList.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList());
            // A trailing empty row is kept at the end of the body for manual entry.
            _viewModel._bodyDataSource.Add(new PurchaseVouchersBodyData(_viewModel));
            // ItemsSource is set to null first, because assigning the same collection instance
            // again would not make the grid rebind. That happens in the empty-import case.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Asks for a voucher in a modal dialog. On OK it loads that voucher through ViewMechanism;
        /// on cancel it resets the screen with RefreshTransaction.
        /// </summary>
        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow win = new NewEditTransactionWindow(_fmData, "View Transaction");
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();

            if (win.cwin.OKClicked)
                ViewMechanism(win.VoucherSeries, win.VoucherNo);
            else
                RefreshTransaction();
        }

        /// <summary>
        /// Does nothing unless both a positive number and a non-empty series were entered. A
        /// non-empty message from EditProcess leaves the loaded voucher on screen, clears editMode
        /// and sets the session's view flag. An empty message resets the screen.
        /// </summary>
        private void ViewMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string message = EditProcess(editVoucherSeries, editVoucherNo);
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);

                if (!string.IsNullOrEmpty(message))
                {
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                    RefreshTransaction();
            }
        }

        /// <summary>
        /// If a voucher is open for editing, it clears it first so the manual voucher starts from a
        /// blank screen. The return value is always 1.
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

        /// <summary>
        /// Builds the voucher series from the header parts and shows the manual-number dialog. If
        /// the user chose save or print and entered a positive number, it marks the header as a
        /// manual voucher and saves or prints. Save wins if both flags are set.
        /// </summary>
        private void ManuVoucherProcess()
        {
            // Only the first seven arguments come from the header; the last three are fixed as
            // empty/zero.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText,
                                                                            _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, string.Empty);
            var vnData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);

            if (vnData.saveClicked || vnData.printClicked)
            {
                // The number and series are copied into the header even when the number is not
                // positive. In that case nothing is saved or printed.
                _viewModel._headerData.VoucherNo = vnData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _viewModel._headerData.VoucherSeries = vnData.VoucherSeries;
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (vnData.saveClicked)
                        SaveTransaction();
                    else if (vnData.printClicked)
                        PrintTransaction();
                }
            }
            // This reset runs on every path, so a later auto-numbered save is never flagged as
            // manual and the screen leaves edit mode.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        /// <summary>
        /// Replaces an exchange rate of exactly 0 with 1 when the field loses focus. Other values,
        /// including negatives, are left as typed.
        /// </summary>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == 0)
                _viewModel._headerData.ExchangeRate = 1;
        }

        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            // The current attachment data is passed in and replaced with whatever the helper
            // returns.
            _viewModel._documentAttachmentsData = new RalbeFen.Helpers.ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }

        /// <summary>
        /// Pendings are fetched for the header date (DateAsyyyyMMdd in DoPendingsProcess), so
        /// changing the date removes rows that came from pendings.
        /// </summary>
        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }

        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The isParty check stops a feedback loop. When comboParty_SelectionChanged sets the
            // alias, this handler must not write the party back. isPartyAlias plays the matching
            // role in the other direction.
            if (LoginUserOptions.EnableMasterAlias && !isParty)
            {
                isPartyAlias = true;
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList, false);
                isPartyAlias = false;
            }
        }

        /// <summary>
        /// Pendings are filtered by currency, so rows that came from pendings are removed when the
        /// currency changes.
        /// </summary>
        private void comboCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }

        /// <summary>
        /// Removes pending-sourced rows, then, if master aliases are enabled, selects the alias
        /// that matches the new party. isParty is raised around that update so the alias handler
        /// does not echo the change back.
        /// </summary>
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
            if (LoginUserOptions.EnableMasterAlias && !isPartyAlias)
            {
                isParty = true;
                _viewModel._headerData.PartyAlias = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                isParty = false;
            }
        }

        /// <summary>
        /// Removes pending-sourced rows and reloads the locations for the new branch, falling back
        /// to an empty list if no valid branch is selected. It then refreshes storage bins. With
        /// branch-wise financial accounts enabled, it also reloads the party and contra-account
        /// lists for the branch, choosing the party group by the same supplier option used
        /// elsewhere.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }
            comboLocation.ItemsSource = _viewModel.LocationList;
            // The bins must be recomputed after the location list changes, because they depend on
            // the current location.
            GetStorageBinsList();

            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.LedgerAccounts, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.LedgerAccounts, _viewModel._headerData.Branch);
                comboParty.ItemsSource = _viewModel.PartyList;

                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PurchaseInvoiceAccounts, MasterType.LedgerAccounts, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;

            }
        }

        /// <summary>
        /// Loads storage bins for the header location when both a branch and a location are
        /// selected; otherwise it uses an empty list. The branch only gates the call, because the
        /// bins are looked up by location Id alone.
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
        /// When the body holds more than one row, it keeps only the rows whose PendingTypeId is 0.
        /// For example, two rows from receipts plus one row with PendingTypeId 0 leaves one row.
        /// With one row or none, the collection is left untouched. Footer totals are recomputed in
        /// every case.
        /// </summary>
        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            if (_viewModel._bodyDataSource.Count > 1)
            {
                _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<PurchaseVouchersBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList());
                // The filter builds a new collection, and the grid still points at the old one, so
                // it has to be rebound here.
                dgBody.ItemsSource = _viewModel._bodyDataSource;
            }

            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Copies a valid header location onto every body row, then reloads the bins for it.
        /// Clearing the location leaves the rows' locations as they were, but the bins are still
        /// recomputed.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                {
                    item.Location = _viewModel._headerData.Location;
                }
            }
            GetStorageBinsList();
        }

        /// <summary>
        /// Copies a valid header executive onto every body row. When the executive is cleared, it
        /// instead rebinds the grid's executive combo to the full executive list.
        /// </summary>
        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Executive != null && _viewModel._headerData.Executive.Id > 0)
            {
                foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                {
                    item.Executive = _viewModel._headerData.Executive;
                }
            }
            else
            {
                dgComboExecutive.ItemsSource = null;
                dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            }
        }

        /// <summary>
        /// Refreshes the round-off account, then recomputes each row's purchase account from that
        /// product's preferences. Both branches do the same work, so this happens whether or not a
        /// contra account is selected.
        /// </summary>
        private void comboContraAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.SetRoundoffAccountByLoginUserSession();
            if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
            {
                foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                {
                    // The preferences lookup runs once per body row.
                    ItemPreferencesData _pref = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(item.Product.Id);
                    item.SetPurchaseAccountWhenProductChanged(_pref);
                }
            }
            else
            {
                foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                {
                    ItemPreferencesData _pref = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(item.Product.Id);
                    item.SetPurchaseAccountWhenProductChanged(_pref);
                }
            }


        }

        /// <summary>
        /// Uses the same supplier-or-all-parties choice as the party combo, but searches the
        /// ExtraPropertiesMaster master type, which is where alias entries are filtered from.
        /// </summary>
        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e,
                                                              _viewModel.PartyList, MasterType.ExtraPropertiesMaster, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e,
                                                            _viewModel.PartyList, MasterType.ExtraPropertiesMaster, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Lookup for contra-account typing, limited to the purchase invoice account type and the
        /// header branch.
        /// </summary>
        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.PurchaseInvoiceAccounts, sender as ComboBox, e,
                                                          _viewModel.ContraAccountList, MasterType.LedgerAccounts, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Branch lookup uses the common master and takes no branch filter.
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branches, sender as ComboBox, e,
                                                               _viewModel.BranchList, MasterType.CommonMaster);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branches, sender as ComboBox, e,
                                                                     _viewModel.BranchList, MasterType.CommonMaster, 0);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling for the contra account searches the purchase accounts group, filtered
            // by the header branch.
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e,
                                                          _viewModel.ContraAccountList, MasterType.LedgerAccounts, _viewModel._headerData.Branch);
        }

        /// <summary>
        /// Opens the charges/deductions editor with the header's exchange rate, date and tax class.
        /// Existing rows are loaded into its grid only when there are any. On OK the edited rows
        /// are taken back only if the editor's Validation passes, but the summary is recomputed
        /// after any OK.
        /// </summary>
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC uc = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1");
            CustomWindow win = new CustomWindow(uc, "Ok", "Close", "Charges Deductions");
            win.Width = 900;
            win.Height = 400;
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                uc._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                uc.dgBody.ItemsSource = uc._chargesDeductionDataSource;
            }
            win.ShowDialog();

            if (win.OKClicked)
            {
                if (uc.Validation())
                {
                    _viewModel._chargesDeductionDataSource = uc._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }


        /// <summary>
        /// Switches the screen into import mode when Import is 1. It empties the body, leaves edit
        /// mode, moves header fields into the body grid as columns and hides them in the header. It
        /// then relays out according to the number of header panels still visible, and shows the
        /// sample-file and browse buttons.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 1)
            {
                ClearingAccountsBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImporting(wpHeader, dgBody, dgFooter);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                int visibleCount = 0;
                // Each child of wpHeader is treated as a StackPanel, and only the visible ones are
                // counted for the layout adjustment.
                foreach (StackPanel sp in wpHeader.Children)
                {
                    if (sp.Visibility == Visibility.Visible)
                    {
                        visibleCount++;
                    }
                }
                SalesScreenConfigurationAdjustmentProcess(visibleCount);
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Turning import off resets the whole screen through RefreshTransaction, which undoes the
        /// import layout.
        /// </summary>
        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            var gsf = new GenerateSampleFile();

            // The sample file is generated from the grid hosted in svDataGrid.
            gsf.GenerateMastersSampleFileForTransactions(svDataGrid, "Material Returns Sample File");
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        /// <summary>
        /// Party lookup while typing, searching ledger accounts in the supplier group or the wider
        /// party group, filtered by the header branch.
        /// </summary>
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e,
                                                              _viewModel.PartyList, MasterType.LedgerAccounts, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e,
                                                         _viewModel.PartyList, MasterType.LedgerAccounts, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Key handling for the party combo uses the same group choice and branch filter as typing
        /// does.
        /// </summary>
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e,
                                                                  _viewModel.PartyList, MasterType.LedgerAccounts, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e,
                                                                _viewModel.PartyList, MasterType.LedgerAccounts, _viewModel._headerData.Branch);
            }
        }

        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Alias key handling searches the alias list in ExtraPropertiesMaster, using the same
        /// supplier-or-party group choice.
        /// </summary>
        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e,
                                                                 _viewModel.PartyAliasList, MasterType.ExtraPropertiesMaster, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e,
                                                                _viewModel.PartyAliasList, MasterType.ExtraPropertiesMaster, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Fetches pending material receipts, using the purchase order menu item id as the source
        /// menu for the pendings query.
        /// </summary>
        private void btnPendingReceipts_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PendingType.MaterialReceipts, Convert.ToInt32(MenuItemId.PurchaseOrder));
        }

        /// <summary>
        /// Checks branch, party and currency in that order, and stops at the first missing one with
        /// a message and focus on its combo. It then lists the pendings for that party, branch,
        /// menu, currency and header date. The user's chosen vouchers are turned into XML, product
        /// rows are fetched for them, and those rows are merged into the body. Finally the grid is
        /// rebound, totals are updated and duplicate-product handling runs.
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
                        ObservableCollection<PendingsData> _pendingsList = ph.GetPendingsDataCollection(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);
                        if (_pendingsList.Count > 0)
                        {
                            PendingsWindow pw = new PendingsWindow(_pendingsList, pendingType.ToString());
                            pw.cwin.ShowDialog();
                            if (pw.SelectedVouchersList.Count > 0)
                            {
                                // The request has the shape PendingVouchersData[MenuItemId]
                                // containing one VoucherData[VoucherNo] element per selected
                                // voucher.
                                XElement _pendingVouchersXElement = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));

                                foreach (string voucherNo in pw.SelectedVouchersList)
                                {
                                    XElement _voucherXElement = new XElement("VoucherData", new XAttribute("VoucherNo", voucherNo));
                                    _pendingVouchersXElement.Add(_voucherXElement);
                                }

                                XElement _XElement = ph.GetProductsXElementByGivenPendingsXElement(_pendingVouchersXElement, SPName.FetchPendingProductsDataXElement, TransType.PendingsProducts);

                                // By default isClear is true. The user is asked only when the body
                                // has rows beyond the blank one, no voucher is being edited, and
                                // this pending type has already been filled once.
                                bool isClear = true;
                                if (_viewModel._bodyDataSource.Count > 1)
                                {
                                    if (!editMode)
                                    {
                                        if ((pendingType == PendingType.MaterialReceipts && materialReceiptsDataFilled) || (pendingType == PendingType.Orders && ordersDataFilled))
                                        {
                                            // When the prompt returns false, isClear becomes false
                                            // and only the rows from this pending type are
                                            // removed, so the new selection replaces them while
                                            // other rows stay.
                                            if (!msh.MessageBox(MessageType.Message, "Do you want to clear the data?", "Yes", "No"))
                                            {
                                                isClear = false;
                                                // The numeric value of the enum is compared against
                                                // each row's PendingTypeId.
                                                ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                            }
                                        }
                                    }
                                    else
                                        editMode = false;
                                }

                                // No voucher charges are carried over from pendings; an empty Data
                                // element is passed instead.
                                XElement _voucherChargesXElement = new XElement("Data");
                                _viewModel.BodyFillingValuesForMaterialReturns(_XElement, _voucherChargesXElement, isClear, pendingType);
                                dgBody.ItemsSource = _viewModel._bodyDataSource;
                                _viewModel.UpdateFooterData();
                                _viewModel.DoNotAllowDuplicateProducts();

                                // These flags make a later fetch of the same pending type show the
                                // clear prompt.
                                if (pendingType == PendingType.Orders)
                                    ordersDataFilled = true;
                                else if (pendingType == PendingType.MaterialReceipts)
                                    materialReceiptsDataFilled = true;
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
                        comboCurrency.Focus();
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

        private void ClearTheFilledPendingData(int pendingTypeId)
        {
            // Only the rows from the given pending type are removed. The grid is not rebound here;
            // DoPendingsProcess rebinds it after filling.
            _viewModel._bodyDataSource = new ObservableCollection<PurchaseVouchersBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }

        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }

        /// <summary>
        /// Splits the copy-from text into a series and a number and then copies that voucher. Empty
        /// or whitespace-only text does nothing. An empty series gives "Invalid Voucher Series." An
        /// empty or non-numeric number gives "Invalid Voucher Number."
        /// </summary>
        private void ValidCopyVNo()
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                string[] getVoucherSeriesAndVoucherNo = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string _vseries = getVoucherSeriesAndVoucherNo[0];
                if (!string.IsNullOrEmpty(_vseries.ToLower()))
                {
                    // The second element is read inside the try, so a split result without one
                    // lands in the catch. Any exception thrown by DoCopyVNoFillMechanism also ends
                    // up there and shows the same invalid-number message.
                    try
                    {
                        string _vno = getVoucherSeriesAndVoucherNo[1];
                        if (!string.IsNullOrEmpty(_vno))
                        {
                            int vno = Convert.ToInt32(getVoucherSeriesAndVoucherNo[1]);
                            DoCopyVNoFillMechanism(_vseries, vno);
                        }
                        else
                            msh.MessageBox(MessageType.Message, "Invalid Voucher Number.");
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Message, "Invalid Voucher Number.");
                    }
                }
                else
                    msh.MessageBox(MessageType.Message, "Invalid Voucher Series.");
            }
        }
    }
}
