/*
 * Part of the purchase-order entry control. It imports body rows from an Excel sheet, runs the
 * view-voucher and manual-voucher dialogs, and routes header combo-box events to shared helpers.
 * An Excel import opens the chosen workbook, finds the sheet named after the body grid, and
 * rebuilds _viewModel._bodyDataSource before recomputing footer totals. Selecting a branch reloads
 * locations, storage bins and, when branch-wise accounts are enabled, the party and contra-account
 * lists; location, executive and contra-account changes push into the body rows. The editMode flag
 * and the isParty/isPartyAlias guards are state that several handlers set and reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using Microsoft.Office.Interop.Excel;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using PendingType = PrivoLia.PendingType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseOrdersUC.xaml
    /// </summary>
    public partial class PurchaseOrdersUC : UserControl, ITransaction
    {
        /// <summary>
        /// Starts the import. The string returned by ih.OpenDialogBox is used as the workbook path,
        /// and an empty result does nothing. Any exception raised while opening or reading the
        /// workbook is shown in an error message box rather than propagated.
        /// </summary>
        void ImportFromExcelProcess()
        {
            try
            {
                string filePathName = ih.OpenDialogBox();

                if (!string.IsNullOrEmpty(filePathName))
                {
                    // Launches Excel through COM interop so the workbook's used range can be
                    // handed to FillingValuesToBody.
                    Microsoft.Office.Interop.Excel.Application excel_app = new Microsoft.Office.Interop.Excel.Application();

                    // Type.Missing fills every optional parameter of Workbooks.Open, so Excel's
                    // defaults apply to format, password, read-only mode and the rest.
                    Microsoft.Office.Interop.Excel.Workbook workbook =
                        excel_app.Workbooks.Open(filePathName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);


                    // The sheet to import must carry the same name as the body DataGrid
                    // (dgBody.Name). This is an ordinary case-sensitive string comparison, so a
                    // sheet whose name differs only in capitalization is skipped.
                    foreach (Microsoft.Office.Interop.Excel.Worksheet item in workbook.Worksheets)
                    {
                        if (item.Name == this.dgBody.Name.ToString())
                        {
                            Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Sheets[this.dgBody.Name.ToString()];
                            // UsedRange covers the block of cells Excel regards as in use, and
                            // that block is what gets parsed.
                            Microsoft.Office.Interop.Excel.Range range = worksheet.UsedRange;
                            FillingValuesToBody(range, filePathName, item.Name);

                            // Closes with SaveChanges set to true and then quits Excel. The break
                            // stops the loop because the workbook object has just been closed.
                            workbook.Close(true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                            excel_app.Quit();
                            break;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the body grid from an Excel range. Existing rows are cleared first. Two login
        /// options then pick one of four helper calls: ShowOnlySuppliersInPurchase chooses supplier
        /// accounts or all parties (both with cash/bank/OD accounts), and EnableIntegratedInventory
        /// chooses the purchase-accounts-with-inventory group or the single PurchaseAccount type.
        /// Only rows with product Id &gt; 0 and Qty &gt; 0 are kept, and a blank row is appended
        /// for further entry.
        /// </summary>
        public void FillingValuesToBody(Range range, string fileName, string sheetName)
        {
            _viewModel._bodyDataSource.Clear();
            // arr carries the view model to the helper, together with a template
            // PurchaseVouchersBodyData built for the same view model.
            object[] arr = { _viewModel };
            List<PurchaseVouchersBodyData> bodyData = new List<PurchaseVouchersBodyData>();
            // The party group and the account group passed to the helper are chosen independently
            // by the two options, giving four combinations with identical remaining arguments.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    bodyData = ih.GetDataFromExcelBranchWise(fileName, range, this.dgBody, new PurchaseVouchersBodyData(_viewModel), arr, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup).Cast<PurchaseVouchersBodyData>().ToList();
                }
                else
                {
                    bodyData = ih.GetDataFromExcelBranchWise(fileName, range, this.dgBody, new PurchaseVouchersBodyData(_viewModel), arr, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId.PurchaseAccount)).Cast<PurchaseVouchersBodyData>().ToList();
                }
            }
            else
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    bodyData = ih.GetDataFromExcelBranchWise(fileName, range, this.dgBody, new PurchaseVouchersBodyData(_viewModel), arr, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup).Cast<PurchaseVouchersBodyData>().ToList();
                }
                else
                {
                    bodyData = ih.GetDataFromExcelBranchWise(fileName, range, this.dgBody, new PurchaseVouchersBodyData(_viewModel), arr, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.PurchaseAccount)).Cast<PurchaseVouchersBodyData>().ToList();
                }
            }


            // If the helper returns null or an empty list, the cleared collection stays empty and
            // only the blank row is added below. For example, three imported rows with valid
            // products and quantities 5, 0 and 2 leave two rows, plus the blank one.
            if (bodyData != null && bodyData.Count > 0)
            {
                // A new ObservableCollection replaces the field instead of filling the cleared
                // one, so the grid has to be rebound afterwards.
                _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<PurchaseVouchersBodyData>(bodyData.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList<PurchaseVouchersBodyData>());
            }

            // The trailing empty row gives the grid a place for the next manual entry.
            // DoPendingsProcess treats a count above one as meaning real rows exist.
            _viewModel._bodyDataSource.Add(new PurchaseVouchersBodyData(_viewModel));
            // Setting ItemsSource to null first makes the DataGrid drop its old binding before
            // binding to the collection, even when the reference is unchanged.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;

            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Opens the voucher-number prompt titled "View Transaction". OK loads the chosen series
        /// and number through ViewMechanism; any other close resets the form with
        /// RefreshTransaction.
        /// </summary>
        void ViewTransactionProcess()
        {
            NewEditTransactionWindow txnWin = new NewEditTransactionWindow(_fmData, "View Transaction");
            // Focus is set before ShowDialog blocks, so the voucher number box is ready for typing
            // when the window appears.
            txnWin.txtVoucherNo.Focus();
            txnWin.cwin.ShowDialog();

            if (txnWin.cwin.OKClicked)
            {
                ViewMechanism(txnWin.VoucherSeries, txnWin.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Loads a saved voucher for viewing. Both a positive number and a non-empty series are
        /// required; otherwise nothing happens. A non-empty string from EditProcess counts as a
        /// successful load: editMode stays off and the session's view flag is set. An empty result
        /// resets the form.
        /// </summary>
        public void ViewMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string ss = EditProcess(editVoucherSeries, editVoucherNo);
                // Runs before the result is checked, so the series display is updated with the
                // header's LastVNo on success and failure alike.
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(ss))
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
        /// Leaves edit mode first by clearing values and recolouring the last voucher number, so
        /// the manual voucher starts from a fresh form. Always returns 1.
        /// </summary>
        int ManualVoucherTransactionProcess()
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
        /// Builds the voucher series from the menu item, date, branch and executive, then asks for
        /// a manual number through ch.ManualVoucherProcess and saves or prints with it. The
        /// header's ManualVoucher flag is 1 only during that save or print. On every path, cancel
        /// included, ManualVoucher, voucherNo and editMode are reset to 0, 0 and false.
        /// </summary>
        private void ManuVoucherProcess()
        {
            // Series parts that are not used here are passed as empty strings and 0.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            ManualVoucherNoData mData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (mData.saveClicked || mData.printClicked)
            {
                _viewModel._headerData.VoucherNo = mData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = mData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mData.VoucherSeries;
                // A returned number of zero or less means there is no usable manual number, so
                // neither save nor print runs even though a button was clicked.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    // Save takes precedence if both flags are set. The results of SaveTransaction
                    // and PrintTransaction are not examined.
                    if (mData.saveClicked)
                    {
                        int result = SaveTransaction();
                    }
                    else if (mData.printClicked)
                    {
                        bool res = PrintTransaction();
                    }
                }
            }
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        #region Combo Events
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BranchComboBoxSelectionChangedProcess();
        }

        /// <summary>
        /// Typing in the branch box is delegated to ch together with the Branch master type and
        /// _viewModel.BranchList.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.BranchWiseBasedOnUser);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.BranchWiseBasedOnUser, 0);
        }

        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LocationComboBoxSelectionChangedProcess();
        }

        /// <summary>
        /// Keeps the party and party-alias boxes in step when master aliases are enabled. isParty
        /// is raised while the alias is written, so the alias box's SelectionChanged handler, which
        /// checks isParty, does not write the party back if it fires during this update.
        /// </summary>
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias && isPartyAlias == false)
            {
                isParty = true;
                _viewModel._headerData.PartyAlias = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                isParty = false;
            }
        } 

        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Text "\r" (the Enter key) is not passed to the search helpers.
            if (e.Text != "\r")
            {
                ComboBox cb = sender as ComboBox;
                if (cb != null)
                {
                    // Four routes. ShowOnlySuppliersInPurchase selects the supplier group or the
                    // wider party group. A non-null Tag on the combo selects the configured-group
                    // lookup from tch.PrepareConfiguredGroupList; a null Tag uses the branch-based
                    // PartyList.
                    if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                    {
                        if (cb.Tag != null)
                        {
                            ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, MasterType.Default, tch.PrepareConfiguredGroupList(cb));
                        }
                        else
                        {
                            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.PartiesListBasedOnBranches, _viewModel._headerData.Branch);
                        }
                    }
                    else
                    {
                        if (cb.Tag != null)
                        {
                            ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, MasterType.Default, tch.PrepareConfiguredGroupList(cb));
                        }
                        else
                        {
                            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.PartiesListBasedOnBranches, _viewModel._headerData.Branch);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same four-way routing as text input, but has no Enter filter.
        /// </summary>
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    if (cb.Tag != null)
                    {
                        ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, cb, e, MasterType.Default, tch.PrepareConfiguredGroupList(cb));
                    }
                    else
                    {
                        ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.PartiesListBasedOnBranches, _viewModel._headerData.Branch);
                    }
                }
                else
                {
                    if (cb.Tag != null)
                    {
                        ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, cb, e, MasterType.Default, tch.PrepareConfiguredGroupList(cb));
                    }
                    else
                    {
                        ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.PartiesListBasedOnBranches, _viewModel._headerData.Branch);
                    }
                }
            }
        }

        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// The reverse direction of the party/alias sync. isPartyAlias guards the party box's
        /// handler while Party is being written.
        /// </summary>
        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias && isParty == false)
            {
                isPartyAlias = true;
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList, false);
                isPartyAlias = false;
            }
        }
        /// <summary>
        /// Alias lookups use the PartyAlias master type. Text input searches PartyList, while key
        /// handling below uses PartyAliasList.
        /// </summary>
        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
        }

        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
        }

        private void comboContraAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           ContraAccountComboBoxSelectionChangedProcess();
        }

        /// <summary>
        /// Text input for the contra account uses MstTypeId.PurchaseAccount for both the
        /// Tag-configured lookup and the branch-based lookup.
        /// </summary>
        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (cb.Tag != null)
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.PurchaseAccount, sender as ComboBox, e, MasterType.Default, tch.PrepareConfiguredGroupList(cb));
                }
                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.PurchaseAccount, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.PartiesListBasedOnBranches, _viewModel._headerData.Branch);
                }
            }
        }

        /// <summary>
        /// Key handling passes the PurchaseAccountsGroup group rather than the single type used for
        /// text input.
        /// </summary>
        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (cb.Tag != null)
                {
                    ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, cb, e, MasterType.Default, tch.PrepareConfiguredGroupList(cb));
                }
                else
                {
                    ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.PartiesListBasedOnBranches, _viewModel._headerData.Branch);
                }
            }
        }

        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ExecutiveComboBoxSelectionChangedProcess();
        }
        #endregion
        /// <summary>
        /// An exchange rate left at 0 when the box loses focus is reset to 1. Any other value,
        /// negatives included, is kept.
        /// </summary>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        #region UI Events

        private void btnPendingPurchaseRequisition_Click(object sender, RoutedEventArgs e)
        {
            // Offers pending purchase requisitions for the current branch and currency.
            DoPendingsProcess(PendingType.Pur_Req, Convert.ToInt32(MenuItemId.PurchaseRequisition));
        }

        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            // Copy fill always acts as a new entry, so edit mode is turned off before the typed
            // voucher reference is parsed.
            editMode = false;
            ValidCopyVNo();
        }

        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            // The current attachment data is passed to the helper, and its return value replaces
            // it.
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }


        #endregion

        #region Import From Excel

        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            ImportCheckedProcess();
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking import resets the form only when the header's Import value is 0.
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            GarlaRex.Helpers.GenerateSampleFile gsf = new GarlaRex.Helpers.GenerateSampleFile();
            // Passes svDataGrid and a fixed title to GenerateMastersSampleFileForTransactions.
            gsf.GenerateMastersSampleFileForTransactions(svDataGrid, "Purchase Orders Sample File");
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        #endregion


        #region Methods

        /// <summary>
        /// Reloads everything that depends on the branch. Locations come from the branch Id, or
        /// from an empty list when no branch with Id &gt; 0 is set; storage bins follow. With
        /// branch-wise financial accounts on, the party and contra-account lists are fetched again
        /// for the branch, but only for combos whose Tag is null, because tagged combos use
        /// configured-group lookups instead of these lists.
        /// </summary>
        private void BranchComboBoxSelectionChangedProcess()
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

            // Runs after LocationList is replaced. GetStorageBinsList reads the current header
            // Branch and Location directly.
            GetStorageBinsList();

            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                if (comboParty.Tag == null)
                {
                    if(LoginUserOptions.ShowOnlySuppliersInPurchase)
                        _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.PartiesListBasedOnBranches, _viewModel._headerData.Branch);
                    else
                        _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.PartiesListBasedOnBranches, _viewModel._headerData.Branch);

                    comboParty.ItemsSource = _viewModel.PartyList;
                }
                if (comboContraAccount.Tag == null)
                {
                    _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PurchaseAccount, MasterType.PartiesListBasedOnBranches, _viewModel._headerData.Branch);
                    comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
                }
            }
        }

        /// <summary>
        /// A header location with Id &gt; 0 is copied into every body row; a cleared location
        /// leaves the rows untouched. Storage bins are then reloaded for the current location.
        /// </summary>
        private void LocationComboBoxSelectionChangedProcess()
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
        /// Both header Branch and Location must be non-null here, because their Id properties are
        /// read without checks. Bins are fetched by Location Id alone, and the branch Id acts only
        /// as a gate. For example, Branch Id 3 with Location Id 0 gives an empty bin list.
        /// </summary>
        private void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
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
        /// Sets the round-off account, then derives each body row's purchase account again from its
        /// product preferences. Both arms of the Id check run the same loop, so rows are refreshed
        /// whether or not a contra account is chosen.
        /// </summary>
        private void ContraAccountComboBoxSelectionChangedProcess()
        {
            _viewModel.SetRoundoffAccountByLoginUserSession();

            if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0 )
            {
                foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                {
                    // One preferences lookup by product Id is made per row, each through a new
                    // MasterPropertiesHelper instance.
                    ItemPreferencesData productPref = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(item.Product.Id);
                    item.SetPurchaseAccountWhenProductChanged(productPref);
                }
            }
            else
            {
                foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                {
                    ItemPreferencesData productPref = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(item.Product.Id);
                    item.SetPurchaseAccountWhenProductChanged(productPref);
                }
            }
        }

        /// <summary>
        /// A chosen executive is copied into every row. When the executive is cleared, the grid's
        /// executive column combo is rebound to the full ExecutiveList, with the null assignment
        /// forcing the refresh.
        /// </summary>
        private void ExecutiveComboBoxSelectionChangedProcess()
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
        /// Fills the body from pending vouchers of the given type. Branch and then currency are
        /// checked in that order, and each failure shows a message. Pending vouchers for the
        /// branch, currency and menu item are listed in PendingsWindow, and nothing more happens
        /// unless at least one is picked. The picked vouchers' data comes back as XML and is merged
        /// through BodyFillingValues; then footer totals and the duplicate-product rule are
        /// applied.
        /// </summary>
        void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Currency.Id > 0)
                {
                    PendingsHelper ph = new PendingsHelper();

                    ObservableCollection<PendingsData> pendingsDataColl = ph.GetPendingsDataCollectionForPRQC(_viewModel._headerData.Branch.Id, _viewModel._headerData.Currency.Id, menuItemId);
                    if (pendingsDataColl.Count > 0)
                    {
                        PendingsWindow psw = new PendingsWindow(pendingsDataColl, pendingType.ToString());
                        psw.cwin.ShowDialog();
                        if (psw.SelectedVouchersList.Count > 0)
                        {
                            XElement selectedPendingData = ph.GetInventoryPendingDataBySelectedVoucherNos(psw.SelectedVouchersList, menuItemId);
                            bool clear = true;
                            // More than one row means there is data beyond the blank entry row.
                            // For a new entry, answering No keeps the body but first drops rows
                            // whose PendingTypeId equals this pending type, and clear becomes
                            // false. In edit mode no question is asked, clear stays true, and
                            // editMode is switched off.
                            if (_viewModel._bodyDataSource.Count > 1)
                            {
                                if (editMode == false)
                                {
                                    if (msh.MessageBox(MessageType.YesNoQuestion, "Do you want to clear the data?", "Yes", "No") == false)
                                    {
                                        clear = false;
                                        ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                    }
                                }
                                else { editMode = false; }
                            }
                            // pData is an empty "Data" element, passed to BodyFillingValues
                            // together with the clear flag and the pending type.
                            System.Xml.Linq.XElement pData = new XElement("Data");
                            _viewModel.BodyFillingValues(selectedPendingData, pData, clear, pendingType);
                            // The body collection may have been replaced by
                            // ClearTheFilledPendingData or BodyFillingValues, so the grid is
                            // pointed at the current one.
                            dgBody.ItemsSource = _viewModel._bodyDataSource;
                            _viewModel.UpdateFooterData();
                            _viewModel.DoNotAllowDuplicateProducts();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.YesNoQuestion, "There are no Pending " + pendingType.ToString() + " for the Selected Branch '" + _viewModel._headerData.Branch.Name + "'");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.YesNoQuestion, "Please select the Transaction Currency");
                }
            }
            else
            {
                msh.MessageBox(MessageType.YesNoQuestion, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// Keeps only rows whose PendingTypeId differs from the given id. The result is a new
        /// collection, so the grid must be rebound afterwards, which DoPendingsProcess does once
        /// filling finishes.
        /// </summary>
        void ClearTheFilledPendingData(int pendingTypeId)
        {
            _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<PurchaseVouchersBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }

        /// <summary>
        /// Splits the copy-from text with vsnd.GetVoucherSeriesAndVoucherNoBySpliting, reading the
        /// series at index 0 and the number at index 1. Empty text does nothing. An empty series,
        /// an empty number, or a number that cannot be converted shows an error message. Only a
        /// valid pair reaches DoCopyVNoFillMechanism.
        /// </summary>
        private void ValidCopyVNo()
        {
            string copyVNo = txtCopyVNo.Text.Trim();

            if (!string.IsNullOrEmpty(copyVNo))
            {
                string[] split = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(copyVNo);
                string vSeries = split[0];
                if (!string.IsNullOrEmpty(vSeries.ToLower()))
                {
                    try
                    {
                        string vNo = split[1];
                        if (!string.IsNullOrEmpty(vNo))
                        {
                            // Convert.ToInt32 throws on non-numeric or out-of-range text such as
                            // "99999999999", and the catch below turns that into the same
                            // invalid-number message.
                            int number = Convert.ToInt32(split[1]);
                            DoCopyVNoFillMechanism(vSeries, number);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.YesNoQuestion, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.YesNoQuestion, "Invalid Voucher Number.");
                    }
                }
                else
                    msh.MessageBox(MessageType.YesNoQuestion, "Invalid Voucher Series.");
            }
        }
        #endregion
    }
}
