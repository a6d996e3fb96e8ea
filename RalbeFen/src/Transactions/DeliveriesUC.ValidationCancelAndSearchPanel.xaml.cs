/*
 * Implements the validation, clearing, cancel, delete, view, manual-voucher, Excel-import and
 * search-panel steps of a deliveries entry screen. Most steps read and write the shared
 * _viewModel, mainly _headerData and the _bodyDataSource collection bound to dgBody, together with
 * the editMode flag. Whenever _bodyDataSource is replaced by a new collection, dgBody.ItemsSource
 * is set again so the grid shows it. The cancel, delete and search-panel flows call themselves
 * again to re-show their prompt after bad input, an error result or a completed add. The body is
 * expected to end in one blank row, which the import and search-panel paths remove or append.
 */
using System;
using System.Windows.Controls;
using TalleTor;
using PrivoLia;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GarlaRex;
using GarlaRex.Helpers;
using RalbeFen.Helpers;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Windows;
using System.Linq.Expressions;
using System.Reflection;
using FenlaTra;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Media;
using Excel = Microsoft.Office.Interop.Excel;
using TalleTor.Helpers;
using GarlaRex.ControlFactory;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    public partial class DeliveriesUC : UserControl, ITransaction, ITransEInv
    {
        #region Validations

        #region Checking Body Validation

        /// <summary>
        /// Runs the save checks in a fixed order: header view-model rules, user-required header
        /// fields, body view-model rules, user-required body fields, the reference bill number,
        /// negative stock, and finally duplicate products. Each check is reached only if the one
        /// before it passed. The method returns true only where the duplicate-product check passes.
        /// Every other path either passes a message to msh.MessageBox or returns false directly,
        /// and then falls through to the final return false.
        /// </summary>
        private bool DoTransactionValidation()
        {
            var ret = _viewModel.DoHeaderTransactionValidationForDeliveries();
            if (ret)
            {
                ret = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (ret)
                {
                    ret = _viewModel.DoBodyTransactionValidationForDeliveries();
                    if (ret)
                    {
                        ret = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                        if (ret)
                        {
                            if (RefBillNoValidation())
                            {
                                // A non-empty list means at least one body line would leave a
                                // negative balance. What happens next depends on which of the two
                                // negative-stock options is on.
                                var negBalList = _viewModel.DoNotAllowNegativeStockValidation();
                                if (negBalList.Count > 0)
                                {
                                    if (LoginUserOptions.DoNotAllowNegativeStock)
                                    {
                                        // In blocking mode the window is called with true, and a
                                        // true result aborts the save. A false result goes on to
                                        // the duplicate-product check.
                                        if (new ConfigHelperForTrans().NegativeBalancesListWindow(negBalList, true))
                                        {
                                            return false;
                                        }
                                        else
                                        {
                                            if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                return true;
                                            else
                                                msh.MessageBox(MessageType.Message, "Duplicate Products exists in Body, please give another Products.");
                                        }
                                    }
                                    else
                                    {
                                        if (LoginUserOptions.EnableNegativeStockWarnings)
                                        {
                                            // In warning mode the window is called with false, and
                                            // the meaning of its result is reversed: true lets the
                                            // save continue to the duplicate check, while false
                                            // aborts.
                                            if (new ConfigHelperForTrans().NegativeBalancesListWindow(negBalList, false))
                                            {
                                                if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                    return true;
                                                else
                                                    msh.MessageBox(MessageType.Message, "Duplicate Products exists in Body, please give another Products.");
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                        return true;
                                    else
                                        msh.MessageBox(MessageType.Message, "Duplicate Products exists in Body, please give another Products.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Message, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "Please enter the required fields in Body.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Please enter the required fields in Body or fixe the errors in Body");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please enter the required fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please enter the required fields in Header.");
            }
            // Shared exit for every path that did not return true, including each branch that
            // reported a message.
            return false;
        }

        /// <summary>
        /// Yields true without any lookup when the duplicate-reference option is off or RefBillNo
        /// is null or empty. Otherwise the result of ch.RefBillNumberValidation decides it. That
        /// call receives the menu item, the current transaction id, the party id, the reference
        /// number and editMode.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool ret = false;
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInSales && !string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                ret = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
            else
                ret = true;
            return ret;
        }

        #endregion Checking Body Validation

        #endregion Validations

        /// <summary>
        /// Header values are cleared before body values, so ClearingBodyValues sees the header
        /// already reset.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            ClearingHeaderValues();
            ClearingBodyValues();
        }

        private void ClearingHeaderValues()
        {
            dpDate.ClearSelDate();
            dpDueDate.ClearSelDate();
            dpRefBillDate.ClearSelDate();
            dpLRDate.ClearSelDate();
            _viewModel.ClearingTextFields();
            // DTEI goes back to its configured default. The checkbox follows that value: 0 leaves
            // it unchecked and any other value checks it.
            _viewModel._headerData.DTEI = _viewModel._headerData.DTEIForConfiguration;
            if (_viewModel._headerData.DTEI == 0) { chbxDTEI.IsChecked = false; }
            else { chbxDTEI.IsChecked = true; }
            // FPH is reset to its configured value in the same way, but it has no checkbox to
            // sync.
            _viewModel._headerData.FPH = _viewModel._headerData.FPHForConfiguration;
            this.txtCopyVNo.Clear();
        }

        private void ClearingBodyValues()
        {
            _viewModel.ClearBody();
            // Rebinding points the grid at whichever collection _bodyDataSource holds after
            // ClearBody.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            // The body grid receives focus only for a new entry, not while editing.
            if (!editMode) ch.GotFocusToBodyDataGrid(dgBody);
        }

        #region Cancel Mechanism

        /// <summary>
        /// Prompts for a voucher series and number to cancel. Closing the prompt without OK ends
        /// the flow. Bad input re-opens the prompt through a recursive call, so each retry adds a
        /// stack frame until the user enters a valid voucher or closes the prompt.
        /// </summary>
        private void CancelMechanism()
        {
            var newEditWin = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            newEditWin.txtVoucherNo.Focus();

            newEditWin.cwin.ShowDialog();
            if (newEditWin.cwin.OKClicked)
            {
                if (newEditWin.VoucherNo > 0 && !string.IsNullOrEmpty(newEditWin.VoucherSeries))
                {
                    // When this check returns false, the voucher is reported as already cancelled
                    // and no further check runs.
                    if (ch.CheckForVoucherCancellation(newEditWin.VoucherSeries, newEditWin.VoucherNo, _fmData.MenuItemId))
                    {
                        // The e-invoice check runs with the "delete" action before any pending or
                        // linked checks.
                        if (EInvValidationForAccountingDeliveriesEditAndDelete(newEditWin.VoucherSeries, newEditWin.VoucherNo, "delete"))
                        {
                            // A count above zero, for example 2, means other transactions depend
                            // on this voucher. In that case the linked-transaction window is
                            // created instead of cancelling.
                            var count = ch.CheckPendingsExecuted(newEditWin.VoucherSeries, newEditWin.VoucherNo, _fmData.MenuItemId);
                            if (count == 0)
                            {
                                if (ValidationForAccountingSalesInvoiceEditAndDelete(newEditWin.VoucherSeries, newEditWin.VoucherNo, "delete"))
                                    CancelMechanism(newEditWin.VoucherSeries, newEditWin.VoucherNo);
                            }
                            else
                            {
                                var cancelVS = vsd.GetVoucherSeriesNoWithCharacter(newEditWin.VoucherSeries, newEditWin.VoucherNo);
                                // The window object is constructed with the formatted voucher
                                // string and is not kept in a variable.
                                new GetLinkedTransactionWindowUC(cancelVS, false, _fmData.MenuItemId);
                            }

                        }
                    }
                    else
                    {
                        var deleteVS = vsd.GetVoucherSeriesNoWithCharacter(newEditWin.VoucherSeries, newEditWin.VoucherNo);
                        msh.MessageBox(MessageType.Message, "Transaction '" + deleteVS + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }

        /// <summary>
        /// Performs the cancellation through ch.TransactionsCancellationProcess and then reacts to
        /// the returned indicator. An Error result re-opens the cancel prompt. A Created result
        /// loads the cancelled voucher's XElement and, if it is not null, writes it with the
        /// CancelledDeliveries type. Any other result ends the method with no further action.
        /// </summary>
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            // The arguments are checked again here, so a call with a zero number or an empty
            // series re-prompts instead of reaching the database step.
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                int value = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.SD_SpCrudAccounting_Purchase.ToString());
                if (value == (int)Indicator.Error)
                {
                    CancelMechanism();
                }
                else if (value == (int)Indicator.Created)
                {
                    var xel = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (xel != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(xel, SPName.SD_SpCrudAccountingAudit.ToString(), TransType.CancelledDeliveries.ToString(), _fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }

        #endregion Cancel Mechanism

        #region Delete Mechanism

        /// <summary>
        /// Prompts for the voucher to delete, seeding the window with the current header date
        /// string. Only an OK result continues; closing the window ends the flow without refreshing
        /// the screen.
        /// </summary>
        private void DeleteMechanism()
        {
            var newEditWin = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            newEditWin.txtVoucherNo.Focus();

            newEditWin.cwin.ShowDialog();
            if (newEditWin.cwin.OKClicked)
            {
                DeleteMechanism(newEditWin.VoucherSeries, newEditWin.VoucherNo);
            }
        }

        /// <summary>
        /// Runs the delete gates in order: the e-invoice check, then the pending-link count, then
        /// the accounting validation. Only if all three pass does it call the deletion. An Error
        /// result re-opens the delete prompt, and any other result refreshes the screen.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (EInvValidationForAccountingDeliveriesEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                {
                    var count = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);
                    if (count == 0)
                    {
                        if (ValidationForAccountingSalesInvoiceEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                        {
                            int value = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.SD_SpCrudAccounting_Purchase.ToString());
                            if (value == (int)Indicator.Error)
                            {
                                DeleteMechanism();
                            }
                            else
                            {
                                RefreshTransaction();
                            }
                        }
                    }
                    else
                    {
                        // Linked transactions block deletion. The formatted voucher string is
                        // handed to the linked-transaction window instead.
                        var deleteVS = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                        new GetLinkedTransactionWindowUC(deleteVS, false, _fmData.MenuItemId);
                    }
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        #endregion Delete Mechanism

        #region Import From Excel

        /// <summary>
        /// Reads a workbook through Excel interop after the user picks a file. Only a worksheet
        /// whose name equals dgBody.Name is imported, and the loop stops at the first such sheet.
        /// Any exception, including ones raised while filling the body, is caught here and its
        /// message is passed to msh.MessageBox.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                var fileName = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(fileName))
                {
                    var excelapp = new Excel.Application();
                    var workbook = excelapp.Workbooks.Open(fileName);
                    foreach (Excel.Worksheet excelSheet in workbook.Worksheets)
                    {
                        if (excelSheet.Name == dgBody.Name.ToString())
                        {
                            Excel.Worksheet range;
                            // UsedRange covers the block from the first to the last used cell of
                            // that sheet. Only this range is passed on for filling the body.
                            range = workbook.Sheets[dgBody.Name.ToString()];
                            Excel.Range range1 = range.UsedRange;
                            FillingValuesToBody(range1, fileName, excelSheet.Name);
                            // The first argument of Workbook.Close is SaveChanges, so the file is
                            // closed with changes saved before Excel is told to quit.
                            workbook.Close(true, Type.Missing, Type.Missing);
                            excelapp.Quit();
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
        /// Replaces the body with rows read from the given Excel range. The account group passed to
        /// the reader depends on ShowOnlyCustomersInSales. The result is cast from
        /// List&lt;object&gt;, so any other return type throws InvalidCastException. When called
        /// from ImportFromExcelProcess, that exception is reported there.
        /// </summary>
        public void FillingValuesToBody(Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._bodyDataSource.Clear();
            List<SalesInvoicesBodyData> bodyDataList = new List<SalesInvoicesBodyData>();
            var objList = new object[] { new SalesInvoicesViewModel(_fmData.MenuItemId, _transId) };
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                bodyDataList = ((List<object>)ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new SalesInvoicesBodyData(_viewModel), objList, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId.CashOrBankAOriginaltDeliveryCharges))).Cast<SalesInvoicesBodyData>().ToList();
            else
                bodyDataList = ((List<object>)ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new SalesInvoicesBodyData(_viewModel), objList, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.CashOrBankAOriginaltDeliveryCharges))).Cast<SalesInvoicesBodyData>().ToList();
            // If no rows come back, the cleared collection stays in place and the body ends up
            // holding only the blank row appended below.
            if (bodyDataList != null && bodyDataList.Count > 0)
            {
                // Only rows with a real product and a positive quantity are kept. For example,
                // rows with (product 10, qty 5), (10, 0) and (0, 2) leave just the first one.
                _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<SalesInvoicesBodyData>(bodyDataList.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList());
            }
            // A blank trailing row is always appended so the user can keep typing after the
            // imported lines.
            _viewModel._bodyDataSource.Add(new SalesInvoicesBodyData(_viewModel));
            // Setting ItemsSource to null first forces the grid to rebind even when the same
            // collection instance is assigned again.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel.UpdateFooterData();
        }

        #endregion Import From Excel

        #region View Transaction Process

        /// <summary>
        /// Asks for a voucher to view. OK loads that voucher, while any other close refreshes the
        /// screen.
        /// </summary>
        private void ViewTransactionProcess()
        {
            var newEditWin = new NewEditTransactionWindow(_fmData, "View Transaction");
            newEditWin.txtVoucherNo.Focus();
            newEditWin.cwin.ShowDialog();
            if (newEditWin.cwin.OKClicked)
            {
                ViewMechanism(newEditWin.VoucherSeries, newEditWin.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Loads the voucher through EditProcess and then updates the voucher series display from
        /// LastVNo. A non-empty XML result puts the screen in view state: editMode is false and the
        /// session's view flag is set. An empty result refreshes the screen. Invalid input does
        /// nothing here, unlike the cancel and delete flows, which re-prompt.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string strCleandXml = EditProcess(viewVoucherSeries, viewVoucherNo);
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, (int)MasterType.Transaction);
                if (!string.IsNullOrEmpty(strCleandXml))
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
        /// Leaves edit mode first, clearing the values and resetting the last-voucher colour, and
        /// then runs the manual voucher flow. The method always returns 1.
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

        private void ManuVoucherProcess()
        {
            // The series is built from the header date and from the series text of the branch,
            // party, executive, voucher type and contra account. The header must already have
            // these objects set.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, string.Empty);
            var mvnd = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            // Only a Save or Print choice in the manual voucher dialog copies the chosen number
            // and series into both the header and the local fields.
            if (mvnd.saveClicked || mvnd.printClicked)
            {
                _viewModel._headerData.VoucherNo = mvnd.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = mvnd.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mvnd.VoucherSeries;
                // A chosen number of 0 or less skips both saving and printing, so only the reset
                // below runs.
                if (voucherNo > 0)
                {
                    // ManualVoucher is 1 only while SaveTransaction or PrintTransaction runs. The
                    // results of those calls are not used here.
                    _viewModel._headerData.ManualVoucher = 1;
                    if (mvnd.saveClicked)
                    {
                        var ret1 = SaveTransaction();
                    }
                    else if (mvnd.printClicked)
                    {
                        var prnt = PrintTransaction();
                    }
                }
            }
            // These resets run on every path, including when the dialog was closed without Save or
            // Print.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        #endregion View Transaction Process

        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            // The current attachment data is passed in, and whatever comes back replaces it.
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }

        #region Import

        /// <summary>
        /// Acts only when the bound Import value is already 1. It clears the body and leaves edit
        /// mode, then moves the header fields into the body grid and collapses them in the header.
        /// The number of header panels still visible is passed to the layout adjustment, and the
        /// sample-file and browse buttons are shown.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 1)
            {
                ClearingBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImporting(wpHeader, dgBody, dgFooter);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                var visibilityCount = 0;
                // The foreach casts every header child to StackPanel, so any other child type
                // would throw InvalidCastException.
                foreach (StackPanel sp in wpHeader.Children)
                {
                    if (sp.Visibility == Visibility.Visible)
                    {
                        visibilityCount++;
                    }
                }
                SalesScreenConfigurationAdjustmentProcess(visibilityCount);
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // Acts only when the bound Import value is 0. The changes made when import was checked
            // are not undone step by step here; RefreshTransaction is called instead.
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            var gsf = new GenerateSampleFile();
            // The sample file is generated from the svDataGrid control and titled "Deliveries
            // Sample File".
            gsf.GenerateMastersSampleFileForTransactions(svDataGrid, "Deliveries Sample File");
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        #endregion Import

        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            SearchPanel();
        }

        /// <summary>
        /// Opens the search panel for the header's storage bin, price list and date, and adds every
        /// row with a positive QtyIssued to the body. Without a bin it asks for one and focuses the
        /// bin combo. After a successful add the method calls itself, so the panel re-opens until
        /// the user closes it or adds nothing. Exceptions only go to ch.WriteErrorLog and no
        /// message is passed to msh.MessageBox.
        /// </summary>
        private void SearchPanel()
        {
            try
            {
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    var scanPnlUC = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);
                    var customWin = new GarlaRex.ControlFactory.CustomWindow(scanPnlUC, "Add", "Close", "Search Panel") { Width = 1300, Height = 520 };
                    customWin.ShowDialog();
                    if (customWin.OKClicked)
                    {
                        var dataList = scanPnlUC._searchPanelList.Where(x => x.QtyIssued > 0).ToList();
                        if (dataList != null && dataList.Count > 0)
                        {
                            if (_viewModel._bodyDataSource.Count > 0)
                            {
                                // The last row is removed unconditionally, on the expectation that
                                // it is the blank trailing row. A blank row is added back at the
                                // end unless free products were filled.
                                _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]);
                            }
                            // One flag covers the whole batch. If any row leads to free products
                            // being filled into the body, no blank row is appended at the end.
                            var needToAddNewRow = true;
                            foreach (var data in dataList)
                            {
                                // Search results are matched to existing body rows by LineInfo. No
                                // match creates a new row, and a match adds to the first matching
                                // row.
                                var body = _viewModel._bodyDataSource.Where(x => x.LineInfo.Equals(data.LineInfo)).ToList();
                                if (body != null && body.Count == 0)
                                {
                                    var applyScheme = false;
                                    var narration5 = string.Empty;
                                    // A false result from the scheme check skips this search row
                                    // entirely. The out values say whether free products apply and
                                    // carry the optional narration.
                                    if (ApplySchemesAndOffersForFreeProducts(data.Product.Id, data.QtyIssued, out applyScheme, data.LineInfo, out narration5))
                                    {
                                        var addData = new SalesInvoicesBodyData(_viewModel);
                                        // isSchemeApply stays false while fields are copied and is
                                        // set true only after Balance is computed, just before the
                                        // row joins the collection.
                                        addData.isSchemeApply = false;
                                        // The product is reloaded by its id string rather than
                                        // taken from the search row object.
                                        addData.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                                        addData.ConsignmentNo = data.ConsignmentNo;
                                        addData.Brand = data.Brand;
                                        addData.Category = data.Category;
                                        addData.SubCategory = data.SubCategory;
                                        addData.Type = data.Type;
                                        addData.PartNo2 = data.PartNo2;
                                        addData.Color = data.Color;
                                        addData.Size = data.Size;
                                        // The issued quantity from the panel becomes the row's
                                        // accepted quantity.
                                        addData.AcceptedQty = data.QtyIssued;
                                        // Rate comes from the search row's SalesRate, while the
                                        // row's SalesRate comes from SRate. A merged row below
                                        // takes its Rate from SRate instead.
                                        addData.Rate = data.SalesRate;
                                        addData.PRate = data.PRate;
                                        addData.RatioWithVAT = data.RatioWithVAT;
                                        addData.RatioWithoutVAT = data.RatioWithoutVAT;
                                        addData.SalesRate = data.SRate;
                                        addData.SaleDiscPercentage = data.SaleDiscPercentage;
                                        addData.MarginPercentage = data.MarginPercentage;
                                        addData.LineInfo = data.LineInfo;
                                        addData.CurrencyId = data.CurrencyId;
                                        addData.ExchangeRate = data.ExchangeRate;
                                        addData.ExpiryDate = data.ExpiryDate;
                                        addData.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                                        addData.MRP = data.MRP;
                                        addData.Rack = data.Rack;
                                        addData.StyleNo = data.StyleNo;
                                        addData.UPLUG = data.UPLUG;
                                        // The header's contra account and executive are used only
                                        // when the new row still has Id 0 for them.
                                        if (addData.ContraAccount.Id == 0) addData.ContraAccount = _viewModel._headerData.ContraAccount;
                                        if (addData.Executive.Id == 0) addData.Executive = _viewModel._headerData.Executive;
                                        addData.Balance = addData.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, addData.Product);
                                        addData.isSchemeApply = true;
                                        _viewModel._bodyDataSource.Add(addData);
                                        if (applyScheme)
                                        {
                                            if (freePrUC != null && freePrUC._giftDataSource != null)
                                            {
                                                if (freePrUC._giftDataSource.Count > 0)
                                                {
                                                    needToAddNewRow = false;
                                                    // A new row takes the gift quantity as its free
                                                    // quantity, whereas a merged row adds the gift
                                                    // quantity to its existing value.
                                                    addData.GivenFreeQty = freePrUC._giftData.Qty;
                                                    FillingFreeProductsDataToBody(true);
                                                }
                                            }
                                        }
                                        // Narration5 is set only when product-wise schemes are
                                        // enabled and the scheme check returned text.
                                        if (LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(narration5)) addData.Narration5 = narration5;
                                        // The discount, quantity-based discount and combo schemes
                                        // are applied in that order, and then the footer totals
                                        // are recomputed.
                                        _viewModel.ApplyDiscSchemes(addData);
                                        _viewModel.ApplyQtyBaseDiscSchemes(addData);
                                        _viewModel.ApplyComboSchemes(addData);
                                        _viewModel.UpdateFooterData();
                                    }
                                }
                                else
                                {
                                    // A merge is allowed only if the combined quantity fits the
                                    // available stock. For example, 3 already accepted plus 4
                                    // issued against 10 available gives 7. With 8 already
                                    // accepted, 8 plus 4 exceeds 10 and the message is shown
                                    // instead.
                                    if (((body[0].AcceptedQty + data.QtyIssued) <= data.AvailableQty))
                                    {
                                        var applyScheme = false;
                                        var narration5 = string.Empty;
                                        if (ApplySchemesAndOffersForFreeProducts(body[0].Product.Id, data.QtyIssued, out applyScheme, data.LineInfo, out narration5))
                                        {
                                            // On a merged row isSchemeApply is set false and this
                                            // method never sets it back to true.
                                            body[0].isSchemeApply = false;
                                            body[0].AcceptedQty = body[0].AcceptedQty + data.QtyIssued;
                                            body[0].Rate = data.SRate;
                                            body[0].Balance = body[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, body[0].Product);
                                            if (applyScheme)
                                            {
                                                if (freePrUC != null && freePrUC._giftDataSource != null)
                                                {
                                                    if (freePrUC._giftDataSource.Count > 0)
                                                    {
                                                        needToAddNewRow = false;
                                                        body[0].GivenFreeQty += freePrUC._giftData.Qty;
                                                        FillingFreeProductsDataToBody(true);
                                                    }
                                                }
                                            }
                                            if (LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(narration5)) body[0].Narration5 = narration5;
                                            _viewModel.ApplyDiscSchemes(body[0]);
                                            _viewModel.ApplyQtyBaseDiscSchemes(body[0]);
                                            _viewModel.ApplyComboSchemes(body[0]);
                                            _viewModel.UpdateFooterData();
                                        }
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Message, "Already Scanned or Qty exceeded.");
                                    }
                                }
                            }
                            // The blank trailing row is restored here unless free products were
                            // filled during the batch.
                            if (needToAddNewRow) _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                            // The duplicate check runs again, but its result is not used here.
                            _viewModel.DoNotAllowDuplicateProductsInSales();
                            SearchPanel();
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

        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Rows that came from pending documents are dropped before the party alias is synced.
            ClearingThePendingDataByChangingBranchOrParty();
            // The alias combo is updated only when master aliases are enabled and isPartyAlias is
            // not set. isParty is true only for the duration of that update.
            if (LoginUserOptions.EnableMasterAlias && !isPartyAlias)
            {
                isParty = true;
                _viewModel._headerData.PartyAlias = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                isParty = false;
            }
        }

        /// <summary>
        /// Drops pending rows, reloads locations for the selected branch, and optionally reloads
        /// the party and contra lists for that branch. With no branch, or a branch Id of 0, the
        /// location list becomes empty.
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
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                // A combo whose Tag is non-null keeps its current list, and only combos with a
                // null Tag are reloaded for the branch.
                if (comboParty.Tag == null)
                {
                    if (LoginUserOptions.ShowOnlyCustomersInSales)
                        _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.CashBank, _viewModel._headerData.Branch);
                    else
                        _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.CashBank, _viewModel._headerData.Branch);
                    comboParty.ItemsSource = _viewModel.PartyList;
                }
                if (comboContraAccount.Tag == null)
                {
                    _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.CashOrBankAOriginaltDeliveryCharges, MasterType.CashBank, _viewModel._headerData.Branch);
                    comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
                }
            }
        }

        /// <summary>
        /// Keeps only rows with PendingTypeId 0 when the body has more than one row. For example,
        /// four rows with types 0, 3, 0, 0 become three. A single row is left untouched. Because a
        /// new collection is created, the grid is rebound, and the footer is recomputed in every
        /// case.
        /// </summary>
        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            if (_viewModel._bodyDataSource.Count > 1)
            {
                _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<SalesInvoicesBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList());
                dgBody.ItemsSource = _viewModel._bodyDataSource;
            }
            _viewModel.UpdateFooterData();
        }
    }
}
