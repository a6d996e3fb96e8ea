/*
 * Drives the delivery-returns entry screen's record actions: it checks body rows before saving,
 * clears the screen, and handles cancel, delete and view by voucher number. It also handles saving
 * or printing under a manually chosen voucher number, importing body and charges rows from Excel,
 * copying another voucher's data, and filling rows from pending deliveries. Most paths work on the
 * shared `_viewModel` collections, whose body list ends with one blank entry row, and on the
 * `editMode`, `voucherNo` and `_voucherSeries` fields. After a collection is replaced the code
 * points `dgBody.ItemsSource` at the new list, because the grid stays bound to the old object. The
 * voucher dialogs re-open themselves by calling their own method again until the input is usable
 * or the user backs out.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Rules;
using TalleTor.LandevelEnums;
using System.Collections.Generic;
using PrivoLia.TransactionsModel;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using Application = Microsoft.Office.Interop.Excel.Application;
using System.Linq;
using System.Windows.Data;
using RalbeFen.Helpers;
using RalbeFen.Transactions;
using PrivoLia;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DeliveryReturnsUC.xaml
    /// </summary>
    public partial class DeliveryReturnsUC : UserControl, ITransaction
    {
       public bool DoBodyTransactionValidation()
        {
            // Becomes true only when a row passes its check; if no row ever passes, the final
            // check below reports an empty body. A body with a single row never reaches either row
            // branch, so it always fails here.
            bool validation = false;
            int rowCount = 0;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (var data in _viewModel._bodyDataSource)
                {
                    // Rows are counted from 1 so the last row (rowCount equal to Count) can be
                    // told apart from the filled rows above it.
                    rowCount++;
                    // Without RMA, every filled row needs a non-zero quantity. With RMA, a
                    // pending-linked row may have quantity 0, and the footer total is checked
                    // instead.
                    if (!LoginUserOptions.EnableRMA)
                    {
                        if (rowCount < _viewModel._bodyDataSource.Count)
                        {
                            // && binds tighter than ||, so this reads: a product is set, and
                            // either a pending-linked row with 0 < |Qty| ≤ balance, or an unlinked
                            // row with a non-zero Qty. Example: PendingId 7, balance 5, Qty 6
                            // fails; Qty 5 passes. Product is dereferenced without a null check,
                            // so rows above the last one are expected to carry a Product object.
                            if (data.Product.Id > 0 && (data.PendingId > 0 && data.Qty <= data.PendingBalanceQty && data.Qty != 0 || data.PendingId == 0 && data.Qty != 0))
                            {
                                validation = true;
                                // Skips straight to the next row; the first failing row ends the
                                // method with a message.
                                continue;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Please enter the required fields in Body or fixe the errors in Body");
                                return false;
                            }
                        }
                        else if (_viewModel._bodyDataSource.Count > 1 && rowCount == _viewModel._bodyDataSource.Count)
                        {
                            // The last row must be the empty entry row: any product or quantity
                            // there means the user left an unfinished line.
                            if ((data.Product != null && data.Product.Id > 0) || data.Qty != 0)
                            {
                                msh.MessageBox(MessageType.Information, "Please enter the required fields in Body or fixe the errors in Body");
                                return false;
                            }
                            else
                            {
                                validation = true;
                            }
                        }
                    }
                    else
                    {
                        if (rowCount < _viewModel._bodyDataSource.Count)
                        {
                            // Same rule as the non-RMA branch, except that a pending-linked row
                            // may keep Qty 0 as long as it does not exceed the pending balance.
                            if (data.Product.Id > 0 && (data.PendingId > 0 && data.Qty <= data.PendingBalanceQty || data.PendingId == 0 && data.Qty != 0))
                            {
                                validation = true;
                                continue;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Please enter the required fields in Body or fixe the errors in Body");
                                return false;
                            }
                        }
                        else if (_viewModel._bodyDataSource.Count > 1 && rowCount == _viewModel._bodyDataSource.Count)
                        {
                            if ((data.Product != null && data.Product.Id > 0) || data.Qty != 0)
                            {
                                msh.MessageBox(MessageType.Information, "Please enter the required fields in Body or fixe the errors in Body");
                                return false;
                            }
                            else
                            {
                                validation = true;
                                // With RMA, individual rows may be zero, so the footer's summed
                                // quantity must still be non-zero. Example: two pending rows with
                                // Qty 0 give a footer Qty of 0 and are rejected.
                                if (_viewModel._footerData.Qty == 0)
                                {
                                    msh.MessageBox(MessageType.Information, "Please enter the atleast one Qty in Body");
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            if (!validation)
            {
                msh.MessageBox(MessageType.Information, "Please enter the data in Body");
                return false;
            }

            return validation;
        }

        #region Methods

        /// <summary>
        /// Header first, then body; the body step can move focus into the grid, so it runs last.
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
            // The four date pickers are cleared here because they sit on the control; the
            // remaining header text lives in the view model.
            _viewModel.ClearingTextFields();
        }

        private void ClearingBodyValues()
        {
            _viewModel.ClearBody();
            // Rebinds the grid to whatever collection the view model now holds, so the grid shows
            // the cleared body.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            // Focus moves into the grid only for a new entry, not while an existing voucher is
            // being edited.
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        private void CancelMechanism()
        {
            // Asks the user for the voucher to cancel; the dialog's series and number are read
            // only after OK.
            NewEditTransactionWindow ne = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            ne.txtVoucherNo.Focus();
            ne.cwin.ShowDialog();
            if (ne.cwin.OKClicked)
            {
                // A missing series or a number of 0 or less re-opens the dialog (through the else
                // branch) rather than showing an error.
                if (ne.VoucherNo > 0 && !string.IsNullOrEmpty(ne.VoucherSeries))
                {
                    // This check must pass before cancelling; when it fails, the voucher is
                    // reported as already cancelled, shown as series and number joined by the
                    // helper's formatting.
                    if (ch.CheckForVoucherCancellation(ne.VoucherSeries, ne.VoucherNo, _fmData.MenuItemId))
                    {
                        CancelMechanism(ne.VoucherSeries, ne.VoucherNo);

                    }
                    else
                    {
                        string vNo = vsd.GetVoucherSeriesNoWithCharacter(ne.VoucherSeries, ne.VoucherNo);
                        msh.MessageBox(MessageType.Information, "Transaction '" + vNo + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }

            }
        }

        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            // Guards against empty input when this overload is called directly; bad input re-opens
            // the cancel dialog.
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                // The helper returns a status code. 3 re-opens the dialog and 1 goes on to record
                // the cancellation. Any other value ends here without further action.
                int result = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.VwSalesInvoiceForCancellation.ToString());
                if (result == 3)
                {
                    CancelMechanism();
                }
                else if (result == 1)
                {
                    // A null element means there is nothing to record, and the status update is
                    // skipped.
                    XElement cElement = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (cElement != null)
                    {
                        // Writes the cancellation record and updates the voucher's status, tagged
                        // with the DeliveryReturns transaction type.
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cElement, SPName.UpdateTransactionStatus.ToString(), TransType.DeliveryReturns.ToString(), _fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }

        private void DeleteMechanism()
        {
            // The delete dialog is seeded with the current header date as well as the screen data.
            NewDeleteTransactionWindow ne = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            ne.txtVoucherNo.Focus();
            ne.cwin.ShowDialog();
            if (ne.cwin.OKClicked)
            {
                DeleteMechanism(ne.VoucherSeries, ne.VoucherNo);
            }
        }

        /// <summary>
        /// Works like the cancel overload, except that any result other than 3 refreshes the
        /// screen, so the deleted voucher no longer shows.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                int result = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.VwSalesInvoiceForCancellation.ToString());
                if (result == 3)
                {
                    DeleteMechanism();
                }
                else
                {
                    RefreshTransaction();
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        private void ImportFromExcelProcess()
        {
            try
            {
                // An empty path means the file dialog was dismissed, and nothing is opened.
                string selpath = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(selpath))
                {
                    // Starts a separate Excel process through COM interop; it is quit only after
                    // every sheet has been read.
                    var excelApp = new Application();

                    // Type.Missing fills each optional Open parameter, so Excel uses its own
                    // default for each.
                    Workbook newWorkbook = excelApp.Workbooks.Open(selpath, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    // Each sheet is matched by name: the body grid's name for product rows, and
                    // "dgBody1" for charges and deductions, as written by the sample file. Sheets
                    // with any other name are skipped; after the loop the workbook is closed and
                    // Excel quit.
                    foreach (Worksheet ws in newWorkbook.Sheets)
                    {
                        if (ws.Name == dgBody.Name.ToString())
                        {
                            // Looks the same sheet up again by name and reads its UsedRange, the
                            // block of cells that hold data.
                            Worksheet excelSheet = (Worksheet)newWorkbook.Sheets.get__Default(dgBody.Name.ToString());
                            Range bodyRange = excelSheet.UsedRange;
                            FillingValuesToBody(bodyRange, selpath, ws.Name);
                        }
                        else if (ws.Name == "dgBody1")
                        {
                            Worksheet csExcelSheet = (Worksheet)newWorkbook.Sheets.get__Default("dgBody1");
                            Range csRange = csExcelSheet.UsedRange;
                            FillingValuesToChargesDeductionsBody(csRange, selpath, ws.Name);
                        }
                    }
                    // Passing true to Close saves the workbook on closing.
                    newWorkbook.Close(true);
                    excelApp.Quit();
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening or reading shows the exception message in an error
                // box.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Replaces the body with rows read from the given sheet range. Rows without a product or
        /// with quantity 0 or below are dropped, and a blank entry row is appended.
        /// </summary>
        public void FillingValuesToBody(Range range, string fileName, string sheetName)
        {
            // Clears first, so a file with no valid rows leaves a body holding only the new blank
            // row.
            _viewModel._bodyDataSource.Clear();
            List<SalesInvoicesBodyData> fbdata = new List<SalesInvoicesBodyData>();
            // Passed into the import helper together with a template row object; it holds a fresh
            // SalesInvoicesViewModel built for this menu item and transaction.
            object[] onspnec = { new SalesInvoicesViewModel(_fmData.MenuItemId, _transId) };
            // This login option narrows the account group used when reading the rows: customer
            // accounts in one case, party accounts in the other, each also including cash, bank
            // and OD accounts.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                fbdata = ih.GetDataFromExcelBranchWise(fileName, range, dgBody,
                new SalesInvoicesBodyData(_viewModel), onspnec, sheetName, _viewModel._headerData.Branch,
                new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId.DisplayAllTransactionData)).Cast<SalesInvoicesBodyData>().ToList();
            }
            else
                fbdata = ih.GetDataFromExcelBranchWise(fileName, range, dgBody,
                new SalesInvoicesBodyData(_viewModel), onspnec, sheetName, _viewModel._headerData.Branch,
                new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.DisplayAllTransactionData)).Cast<SalesInvoicesBodyData>().ToList();
            if (fbdata != null && fbdata.Count > 0)
            {
                // Example: imported rows with (Id 5, Qty 2), (Id 0, Qty 3) and (Id 9, Qty 0) keep
                // only the first row.
                _viewModel._bodyDataSource = new ObservableCollection<SalesInvoicesBodyData>(fbdata.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList());
            }
            _viewModel._bodyDataSource.Add(new SalesInvoicesBodyData(_viewModel));
            // Setting ItemsSource to null before reassigning it makes the grid rebind to the new
            // collection object.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            // Footer totals are recomputed from the new body rows.
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Replaces the charges and deductions list with rows read from the given range, shaped by
        /// the same grid columns the sample file was built from.
        /// </summary>
        private void FillingValuesToChargesDeductionsBody(Range range, string fileName, string sheetName)
        {
            _viewModel._chargesDeductionDataSource.Clear();
            // The grid layout here includes the extra Ref Bill No column, so the imported columns
            // line up with the sample file's columns.
            var cduc = GetChargesDeductionsUC();
            // Argument values passed to the import helper next to the template row.
            object[] onspnec = { DateTime.Now, (decimal)0, new CommonMstData(), string.Empty };
            List<ChargesDeductionData> fbcdd = ih.GetDataFromExcel(fileName, range, cduc.dgBody,
               new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"), onspnec, sheetName).Cast<ChargesDeductionData>().ToList();
            if (fbcdd != null && fbcdd.Count > 0)
            {
                // Select is used only for its side effect, and ToList forces it to run. Each
                // imported row gets the header's exchange rate, date and tax class, with
                // transaction type "2".
                fbcdd.Select(x =>
                {
                    x.ExchangeRate = _viewModel._headerData.ExchangeRate;
                    x.Date = _viewModel._headerData.Date;
                    x.TaxClass = _viewModel._headerData.TaxClass;
                    x.TransactionType = "2";
                    return x;
                }).ToList();
                // Keeps rows that have an account and a positive charge or deduction. Example: a
                // row with an account, Charges 0 and Deductions 15 is kept; a row without an
                // account is dropped.
                _viewModel._chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>(fbcdd.Where(x => x.Account.Id > 0 && (x.Charges > 0 || x.Deductions > 0)).ToList());
            }
            // As in the body, a blank entry row always ends the list.
            _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"));
            // The charges and deductions summary must be recomputed after the list is replaced.
            _viewModel.UpdateChargedDeductionsSummary();
        }

        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow ne = new NewEditTransactionWindow(_fmData, "View Transaction");
            ne.txtVoucherNo.Focus();
            ne.cwin.ShowDialog();
            // Dismissing the dialog refreshes the screen instead of leaving it as it was.
            if (ne.cwin.OKClicked)
            {
                ViewMechanism(ne.VoucherSeries, ne.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Input with no number or no series is ignored without a message.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                // Loads the voucher into the screen; an empty result means nothing was loaded.
                string result = EditProcess(viewVoucherSeries, viewVoucherNo);
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(result))
                {
                    // The loaded voucher is shown for viewing, so edit mode is turned off and the
                    // session flag marks that a view is in progress.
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
        /// If a voucher is being edited, the screen is cleared first so the manual voucher starts
        /// from fresh data. It always returns 1.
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
            // The voucher series is built from the menu item, date and the series text of the
            // header's branch, party, executive, voucher type and contra account.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId,
                _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText,
                _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, string.Empty);
            var mResult = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            // Only Save or Print continue; the number and series the user chose replace the header
            // values.
            if (mResult.saveClicked || mResult.printClicked)
            {
                _viewModel._headerData.VoucherNo = mResult.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = mResult.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mResult.VoucherSeries;
                if (voucherNo > 0)
                {
                    // The manual flag is set only for a positive number, and only while the save
                    // or print call runs.
                    _viewModel._headerData.ManualVoucher = 1;
                    if (mResult.saveClicked)
                    {
                        int result = SaveTransaction();
                    }
                    else if (mResult.printClicked)
                    {
                        bool isSaved = PrintTransaction();
                    }
                }
            }
            // These resets run on every path, so the manual flag, the saved number and edit mode
            // never carry over to the next entry.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        #endregion

        #region Button Events

        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            // The popup grid is created with the header's exchange rate, date and tax class and
            // transaction type "2", and shown in a 900 by 400 window.
            ChargesDeductionsUC cucdc = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, 
                _viewModel._headerData.TaxClass, "2");
            CustomWindow cwcd = new CustomWindow(cucdc, "Ok", "Close", "Charges Deductions");
            cwcd.Width = 900;
            cwcd.Height = 400;
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                // The popup is handed the view model's own list object, so edits made in the grid
                // change that same list.
                cucdc._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                cucdc.dgBody.ItemsSource = cucdc._chargesDeductionDataSource;
            }
            cwcd.ShowDialog();
            if (cwcd.OKClicked)
            {
                // The popup's list is adopted only when it passes validation, but the summary is
                // recomputed after any OK.
                if (cucdc.Validation())
                {
                    _viewModel._chargesDeductionDataSource = cucdc._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }

        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            // The helper receives the current attachments and returns the list to keep.
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }

        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            // Acts only when the header's Import value is 1. Import mode clears the body, leaves
            // edit mode and moves header fields into the body grid before hiding them in the
            // header.
            if (_viewModel._headerData.Import == 1)
            {
                ClearingBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImporting(wpHeader, dgBody, dgFooter);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                int headerFieldsCount = 0;
                // Every header child is expected to be a StackPanel; any other element type here
                // would throw an InvalidCastException.
                foreach (StackPanel datapanelUIEl in wpHeader.Children)
                {
                    if (datapanelUIEl.Visibility == Visibility.Visible)
                    {
                        headerFieldsCount = headerFieldsCount + 1;
                    }
                }

                // The count of header panels still visible drives the layout adjustment.
                SalesScreenConfigurationAdjustmentProcess(headerFieldsCount);
                // The sample-file and browse buttons appear only in import mode.
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // Leaving import mode refreshes the whole transaction, which restores the normal
            // header layout.
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            // The sample file gets one tab per grid, built from the body grid and the charges grid
            // with its extra Ref Bill No column. These are the sheets the import reads back.
            var cduc = GetChargesDeductionsUC();
            GenerateSampleFile gsf = new GenerateSampleFile();
            List<DataGrid> list = new List<DataGrid>();
            list.Add(dgBody);
            list.Add(cduc.dgBody);
            gsf.GenerateSampleFileForTransactionsWithTabs(list,"Delivery Returns Sample File"); 
        }

        /// <summary>
        /// Builds a charges and deductions control for import and the sample file, adding a Ref
        /// Bill No column that the popup version does not have.
        /// </summary>
        private ChargesDeductionsUC GetChargesDeductionsUC()
        {
            var cduc = new ChargesDeductionsUC(true);
            DataGridTextColumn tc = new DataGridTextColumn();
            tc.Header = "Ref Bill No";
            tc.Width = 100;
            Binding b = new Binding("RefBillNo");
            // Two-way binding with PropertyChanged writes each edit in the column straight to
            // RefBillNo.
            b.Mode = BindingMode.TwoWay;
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            tc.Binding = b;
            cduc.dgBody.Columns.Add(tc);
            return cduc;
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }

        private void ValidCopyVNo()
        {
            // Blank input does nothing; otherwise the text is split into a voucher series and a
            // number.
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                string[] vsn = vsd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string voucherSeries_Copy = vsn[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        string voucherNo_Copy_String = vsn[1];
                        if (!string.IsNullOrEmpty(voucherNo_Copy_String))
                        {
                            // A number that cannot be converted throws here and is caught below as
                            // an invalid voucher number.
                            int voucherNo_Copy = Convert.ToInt32(vsn[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Invalid Voucher Series.");
                }
            }
        }

        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                // Fetches the other voucher's data as an XML string; an empty string means no
                // voucher was found.
                string result = ch.GetCopyVNoData(_fmData.MenuItemId, voucherSeries_Copy, voucherNo_Copy);
                if (!string.IsNullOrEmpty(result))
                {
                    XElement transactionXElement = XElement.Parse(result);
                    bool isClearRequired = true;
                    // A body with more than its blank row already has data. In that case, outside
                    // edit mode the user chooses whether to clear it, and in edit mode editing
                    // simply ends and the body is cleared.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!editMode)
                        {
                            if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                            {
                                isClearRequired = false;
                            }
                        }
                        else
                        {
                            editMode = false;
                        }
                    }
                    // With isClearRequired false, the copied rows are filled without first
                    // clearing the rows already there.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(transactionXElement, isClearRequired, false);
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void btnPendingDeliveries_Click(object sender, RoutedEventArgs e)
        {
            // Fetches pending deliveries recorded under the Sales Invoices menu; passing null
            // makes the method load the list itself.
            DoPendingsProcess(PendingType.PendingDeliveries, Convert.ToInt32(MenuItemId.SalesInvoices), null);
        }

        /// <summary>
        /// Needs a branch and a party. It lists that party's pending vouchers, lets the user pick
        /// some, and fills the body with the picked vouchers' products.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId, ObservableCollection<PendingsData> pendingVouchersData)
        {
            try
            {
                if (_viewModel._headerData.Branch.Id > 0)
                {
                    if (_viewModel._headerData.Party.Id > 0)
                    {
                        PendingsHelper ph = new PendingsHelper();
                        // Data passed in by the caller is used as is; only null triggers a lookup
                        // by party, branch, menu item, currency and date.
                        if (pendingVouchersData == null)
                            pendingVouchersData = ph.GetPendingsDataForDeliveries(
                            _viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);

                        if (pendingVouchersData.Count > 0)
                        {
                            PendingsWindow pw = new PendingsWindow(pendingType.ToString(), pendingVouchersData);
                            pw.cwin.ShowDialog();
                            // Closing the window with nothing selected leaves the body unchanged.
                            if (pw.SelectedVouchersList.Count > 0)
                            {
                                // Builds <PendingVouchersData MenuItemId=...> with one
                                // <VoucherData VoucherNo=...> child per picked voucher, to request
                                // those vouchers' products.
                                XElement pendingVouchersXElement = new XElement("PendingVouchersData",
                                    new XAttribute("MenuItemId", menuItemId));
                                foreach (var z in pw.SelectedVouchersList)
                                {
                                    XElement p2p = new XElement("VoucherData",
                                               new XAttribute("VoucherNo", z));
                                    pendingVouchersXElement.Add(p2p);
                                }
                                XElement xelOfProducts = ph.GetProductsXElementByGivenPendingsXElement(pendingVouchersXElement, SPName.PMmGetPendingOrdersData, TransType.SalesInvoice);

                                bool isClearRequired = true;
                                // Outside edit mode, a prompt appears only when the other pending
                                // type has already been filled. Answering No keeps the body but
                                // drops rows of the current type, so they are replaced rather than
                                // doubled. With no prompt the body is cleared.
                                if (_viewModel._bodyDataSource.Count > 1)
                                {
                                    if (!editMode)
                                    {
                                        if ((pendingType == PendingType.PendingOrders && deliveriesDataFilled) || (pendingType == PendingType.PendingDeliveries && ordersDataFilled))
                                        {
                                            if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                                            {
                                                isClearRequired = false;
                                                ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        editMode = false;
                                    }
                                }

                                XElement fixUpdationDataXElement = new XElement("Data");
                                // The last argument is false only when RMA is on and FillBalance
                                // is 0, and true in every other case.
                                if (LoginUserOptions.EnableRMA && _viewModel._headerData.FillBalance == 0)
                                    _viewModel.BodyFillingValues(xelOfProducts, fixUpdationDataXElement, isClearRequired, (PrivoLia.PendingType)pendingType, false);
                                else
                                  _viewModel.BodyFillingValues(xelOfProducts, fixUpdationDataXElement, isClearRequired, (PrivoLia.PendingType)pendingType, true);

                                // Product columns are read-only once rows come from pending
                                // vouchers.
                                dgtmpProduct.IsReadOnly = true;
                                dgtmpProductAlias.IsReadOnly = true;
                                dgBody.ItemsSource = _viewModel._bodyDataSource;
                                _viewModel.UpdateFooterData();
                                // Runs after the footer update, once the new rows are in the body.
                                _viewModel.DoNotAllowDuplicateProductsInSales();
                                if (pendingType == PendingType.PendingDeliveries)
                                {
                                    // Only this type's flag is set here; it is what makes a later
                                    // pending-orders fill ask before clearing.
                                    deliveriesDataFilled = true;
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please select the Party.");
                        comboParty.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the Branch.");
                    comboBranch.Focus();
                }
            }
            catch
            {

            }
        }

        private void ClearTheFilledPendingData(int pendingTypeId)
        {
            // Rebuilds the body without rows whose PendingTypeId equals the given type's number;
            // the grid is rebound by the caller.
            _viewModel._bodyDataSource = new ObservableCollection<SalesInvoicesBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }

        #endregion

        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reloads the storage bin list for the newly chosen location.
            GetStorageBinsList();
        }
    }
}
