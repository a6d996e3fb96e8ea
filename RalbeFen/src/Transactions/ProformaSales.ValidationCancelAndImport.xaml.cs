/*
 * Proforma sales screen logic for checking a voucher before it is saved, for cancelling, deleting,
 * viewing and manually numbering vouchers, for importing body and charges rows from an Excel
 * workbook, and for preparing data for printing. Every routine works on the shared view model's
 * header data, its body and charges-deduction collections and the editMode, voucherNo and
 * _voucherSeries fields, so the order of calls matters. Both collections are kept with one blank
 * row at the end: import appends it, body validation requires it to be empty, and printing removes
 * the last row before handing the data over. Dialog-driven actions open the same dialog again when
 * their input is invalid.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using PrivoLia.MastersModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Linq;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for ProformaSales.xaml
    /// </summary>
    public partial class ProformaSales : UserControl, ITransaction
    {
        private void MultiVoucherPrintMechanism(int printVariation, List<PrintOptionsData> PrintList, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            // Header voucher fields are filled from the current series and number first, so the
            // printed header carries the combined series-and-number text and not stale values.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

            NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);

            // The last row of each collection is the trailing blank entry row, and it is removed
            // so it does not print. This changes the view model's own collections, so a grid bound
            // to them loses that row too. With 4 body rows, 3 are printed and RowCount becomes 3.
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            if (_viewModel._chargesDeductionDataSource.Count > 0)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
            // RowCount is set after the removal so the footer counts only real rows.
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;
            List<PrintingDataObjects> sources = new List<PrintingDataObjects>();
            // The same body collection is registered under two data-source names, so a print
            // design can refer to it by either name.
            sources.Add(new PrintingDataObjects() { Name = "Proforma Sales", ObjList = _viewModel._bodyDataSource });
            sources.Add(new PrintingDataObjects() { Name = "Body1", ObjList = _viewModel._bodyDataSource });
            sources.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });

            nph.PrintProcessForSelectedDesign(PrintList, printOptionsDataSource, _viewModel._headerData, sources, _viewModel._footerData, printVariation);
        }

        bool TransactionConfigure()
        {
            // Returns whatever the configuration helper reports for this menu item and control.
            return new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        bool TransactionValidation()
        {
            // A thin wrapper. Callers get the same result as DoTransactionValidation, including
            // the error message boxes it shows.
            if (DoTransactionValidation())
            { return true; }
            return false;
        }

        bool DoTransactionValidation()
        {
            // Both header checks always run, user-required fields and then the built-in rules,
            // before either result is tested. The body checks run only when both pass.
            bool headerUserRequiredValidation = ch.DoUserRequiredHeaderValidation(wpHeader);
            bool headerValidation = DoHeaderTransactionValidation();

            if (headerValidation && headerUserRequiredValidation)
            {
                //body user required validation
                bool bodyUserRequiredValidation = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict); // Validate UserRequired Body FieldS
                bool bodyValidation = DoBodyTransactionValidation();
                if (bodyValidation && bodyUserRequiredValidation)
                {
                    // After the body checks, the order is bill value, reference bill number and
                    // then the one-voucher-per-date check. The first failure shows its own message
                    // and the method returns false.
                    if (BillValueValidation())
                    {
                        if (RefBillNoValidation())
                        {
                            if (DoAVDBValidation())
                            {
                                // Stock is checked only when RMA and stock reservation in proforma
                                // sales are both enabled. Otherwise only the duplicate-product
                                // check remains.
                                if (LoginUserOptions.EnableRMA && LoginUserOptions.ReserveStockInProformaSales)
                                {
                                    // Each entry in this list is a product whose balance would go
                                    // negative. An empty list goes straight to the
                                    // duplicate-product check.
                                    List<PrivoLia.TransactionsModel.NegativeBalancesData> ls = _viewModel.DoNotAllowNegativeStockValidation();
                                    if (ls.Count > 0)
                                    {
                                        if (LoginUserOptions.DoNotAllowNegativeStock)
                                        {
                                            // When negative stock is not allowed, the balances
                                            // window opens in blocking mode. A true result ends
                                            // validation with false.
                                            if (new ConfigHelperForTrans().NegativeBalancesListWindow(ls, true))
                                            { return false; }
                                            else
                                            {
                                                if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                { return true; }
                                                else { msh.MessageBox(MessageType.Error, "Duplicate Products exists in Body, please give another Products."); }
                                            }
                                        }
                                        else
                                        {
                                            if (LoginUserOptions.EnableNegativeStockWarnings)
                                            {
                                                // In warning mode, a true result from the window
                                                // lets validation continue to the duplicate check,
                                                // and false stops it.
                                                if (new ConfigHelperForTrans().NegativeBalancesListWindow(ls, false))
                                                {
                                                    if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                    { return true; }
                                                    else { msh.MessageBox(MessageType.Error, "Duplicate Products exists in Body, please give another Products."); }
                                                }
                                                else
                                                { return false; }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                        { return true; }
                                        else { msh.MessageBox(MessageType.Error, "Duplicate Products exists in Body, please give another Products."); }
                                    }
                                }
                                else
                                {
                                    if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                    { return true; }
                                    else { msh.MessageBox(MessageType.Error, "Duplicate Products exists in Body, please give another Products."); }
                                }
                            }
                            else
                            { msh.MessageBox(MessageType.Error, "A transaction already saved on this date for this branch."); }
                        }
                        else
                        { msh.MessageBox(MessageType.Error, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number."); }
                    }
                    else
                    { msh.MessageBox(MessageType.Error, "Bill value should be greater than zero."); }
                }
                else
                { msh.MessageBox(MessageType.Error, "Please enter the required fields in Body or fixe the errors in Body"); }
            }
            else
            { msh.MessageBox(MessageType.Error, "Please enter the required fields in Header."); }
            // Every path that does not return true early ends here with false.
            return false;
        }

        bool RefBillNoValidation()
        {
            bool isRefVerified = false;
            // The server-side duplicate check runs only when the option is on and a reference
            // number was entered. An empty reference number always passes. The current transaction
            // id and editMode are sent along with the party id.
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInSales && !string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                isRefVerified = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
            else
                isRefVerified = true;
            return isRefVerified;
        }

        public bool BillValueValidation()
        {
            // Zero or a negative bill value fails, so a voucher whose charges reduce the total to
            // 0 cannot be saved.
            return _viewModel._footerData.BillValue > 0 ? true : false;
        }

        public bool DoHeaderTransactionValidation()
        {
            // Branch and Party must be non-null before their ids are read. A null gives false, not
            // an exception.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Party != null)
            {
                if (!string.IsNullOrEmpty(_viewModel._headerData.DateAsyyyyMMdd) && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Party.Id > 0)
                {
                    // With RMA stock reservation enabled, the header also needs a location, a
                    // storage bin and a reserve bin, all with ids above zero.
                    if (LoginUserOptions.EnableRMA && LoginUserOptions.ReserveStockInProformaSales)
                    {
                        if (_viewModel._headerData.Location.Id > 0 && _viewModel._headerData.StorageBin.Id > 0 && _viewModel._headerData.ReserveBin.Id > 0)
                        {
                            // The storage bin and reserve bin must differ. With storage bin 4 and
                            // reserve bin 4 the header fails even though all ids are set.
                            if (_viewModel._headerData.StorageBin.Id != _viewModel._headerData.ReserveBin.Id)
                            { return true; }
                        }
                    }
                    else
                    { return true; }
                }
            }
            return false;
        }

        /// <summary>
        /// Every row except the last must have a product id above zero and a quantity above zero.
        /// The last row is the blank entry row and must have no product and a quantity of zero.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool IsBodyValidate = false;
            // An empty collection returns false. A single row is only the blank row, so neither
            // branch below runs for it and the result stays false. At least one real row is
            // therefore needed.
            if (_viewModel._bodyDataSource.Count > 0)
            {
                int Count = 0;
                foreach (var bodyitem in _viewModel._bodyDataSource)
                {
                    Count = Count + 1;
                    // Count is the 1-based position of the row, so this branch handles every row
                    // but the last. With 3 rows, rows 1 and 2 are checked here and row 3 is
                    // checked below.
                    if (Count < _viewModel._bodyDataSource.Count)
                    {
                        if (bodyitem.Product.Id > 0 && bodyitem.Qty > 0)
                        { IsBodyValidate = true; }
                        else
                        { return false; }
                    }
                    else if (_viewModel._bodyDataSource.Count > 1)
                    {
                        // && binds tighter than ||, so the row fails if it has a product with id
                        // above zero or if its quantity is non-zero, even with no product.
                        if (bodyitem.Product != null && bodyitem.Product.Id > 0 || bodyitem.Qty != 0)
                        { return false; }
                        else
                        { IsBodyValidate = true; }
                    }
                }
            }
            return IsBodyValidate;
        }

        public bool DoAVDBValidation()
        {
            // The check passes by default and is run only when the header's AVDB flag is set.
            bool IsAVDB = true;
            if (_viewModel._headerData.AVDB == true)
            {
                // Once the check runs it starts as failed, so an empty database result also fails.
                IsAVDB = false;
                // Builds a Voucher element holding one VoucherData element whose attributes carry
                // the date, branch, editMode as 1 or 0, transaction id and the proforma sales menu
                // id.
                XElement xelement = new XElement("Voucher",
                new XElement("VoucherData",
                new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                new XAttribute("BranchId", _viewModel._headerData.Branch.Id),
                new XAttribute("EditMode", Convert.ToInt32(editMode)),
                new XAttribute("TransId", _viewModel._transId),
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProformaSales))
                ));
                string result = dch.GetResultFromDataBase(SPName.FCF_AVDBValidation.ToString(), xelement, TransType.GetAVDBCountToCompare.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    // The stored procedure returns a count of matching vouchers. Only 0 passes, so
                    // one other voucher for the same branch and date blocks saving.
                    int Count = Convert.ToInt32(result);
                    if (Count == 0)
                        IsAVDB = true;
                }
            }
            return IsAVDB;
        }

        private void ClearingTheTransactionValues()
        {
            // Header first, then body. Clearing the body also focuses the body grid when not in
            // edit mode.
            ClearingHeaderValues();
            ClearingBodyValues();
        }

        private void ClearingHeaderValues()
        {
            // Date pickers are cleared on the control itself, because the view model's clear
            // routine only handles text fields.
            dpDate.ClearSelDate();
            dpDueDate.ClearSelDate();
            dpLRDate.ClearSelDate();
            dpRefBillDate.ClearSelDate();
            _viewModel.ClearingTextFields();
        }

        private void ClearingBodyValues()
        {
            _viewModel.ClearBody();
            // The grid is pointed at the view model's body collection again after ClearBody.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody); //Focus to Body Data Grid account column after new clear            
        }

        //Cancel Starts
        void CancelMechanism()
        {
            // The dialog returns the series and number to cancel. Closing without OK does nothing.
            NewEditTransactionWindow win = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (win.cwin.OKClicked)
            {
                // OK with a missing series or a number of zero or less reopens the dialog through
                // a recursive call, so the user stays there until the input is valid or they close
                // it.
                if (win.VoucherNo > 0 && !string.IsNullOrEmpty(win.VoucherSeries))
                {
                    // The cancellation check must pass before anything is cancelled. Otherwise the
                    // user is told the voucher is already cancelled, using the series-and-number
                    // text.
                    if (ch.CheckForVoucherCancellation(win.VoucherSeries, win.VoucherNo, _fmData.MenuItemId))
                    { CancelMechanism(win.VoucherSeries, win.VoucherNo); }
                    else
                    {
                        string act = vsd.GetVoucherSeriesNoWithCharacter(win.VoucherSeries, win.VoucherNo);
                        msh.MessageBox(MessageType.Error, "Transaction '" + act + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }

        void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            // The same validity test as in the dialog path. It repeats here because this overload
            // can be called with any values.
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                int retVal = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.FCF_TransactionCancellation.ToString());
                // An expired-license result reopens the cancel dialog. Only a TransactionCancelled
                // result continues to record cancel data, and any other return value ends here
                // silently.
                if (retVal == (int)ReturnValuesFromDatabase.ZalnobexLicenseExpired)
                { CancelMechanism(); }
                else if (retVal == (int)ReturnValuesFromDatabase.TransactionCancelled)
                {
                    // A null element skips the insertion, so a cancellation can succeed without
                    // its cancel data being recorded.
                    System.Xml.Linq.XElement cancelxelement = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (cancelxelement != null)
                    { ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cancelxelement, SPName.FCF_CancelDataInsertion.ToString(), TransType.VoucherCancelParameterListSMLF.ToString(), _fmData); }
                }
            }
            else
            {
                CancelMechanism();
            }
        }
        //Cancel Ends

        //Delete Starts
        void DeleteMechanism()
        {
            // The delete dialog starts from the header's current date text. Closing without OK
            // does nothing.
            NewDeleteTransactionWindow win = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (win.cwin.OKClicked)
            {
                DeleteMechanism(win.VoucherSeries, win.VoucherNo);
            }
        }

        void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            // Invalid series or number reopens the dialog, the same pattern as cancellation.
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                int retVal = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.FCF_TransactionCancellation.ToString());
                // Any result other than an expired license refreshes the screen, including results
                // that are not success.
                if (retVal == (int)ReturnValuesFromDatabase.ZalnobexLicenseExpired)
                { DeleteMechanism(); }
                else
                { RefreshTransaction(); }
            }
            else
            {
                DeleteMechanism();
            }
        }
        //Delete Ends

        void ImportFromExcelProcess()
        {
            try
            {
                // An empty file name means the open dialog was dismissed, and nothing else
                // happens.
                string fileName = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(fileName))
                {
                    Microsoft.Office.Interop.Excel.Application excelWB = new Microsoft.Office.Interop.Excel.Application();
                    Workbook wb = excelWB.Workbooks.Open(fileName);
                    // Sheets are matched by name: the body grid's name fills the body, and
                    // "dgBody1" fills charges and deductions. Sheets with any other name are
                    // skipped; after the loop the workbook is closed and Excel quit.
                    foreach (Worksheet ws in wb.Worksheets)
                    {
                        // A sheet matches only if its name equals the body grid's Name exactly.
                        // The sheet is then taken again from Sheets by that name, and its used
                        // range is passed along.
                        if (ws.Name == dgBody.Name.ToString())
                        {
                            Worksheet ws1 = (Worksheet)wb.Sheets[dgBody.Name.ToString()];
                            Microsoft.Office.Interop.Excel.Range xlRange = ws1.UsedRange;
                            FillingValuesToBody(xlRange, fileName, ws.Name);
                        }
                        else if (ws.Name == "dgBody1")
                        {
                            Worksheet ws1 = (Worksheet)wb.Sheets["dgBody1"];
                            Microsoft.Office.Interop.Excel.Range xlRange = ws1.UsedRange;
                            FillingValuesToChargesDeductionsBody(xlRange, fileName, ws.Name);
                        }
                    }
                    // Close(true, ...) saves changes to the workbook before closing. Excel is quit
                    // only on this success path. An exception on the way shows its message through
                    // the TryCatch message type.
                    wb.Close(true, Type.Missing, Type.Missing);
                    excelWB.Quit();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.TryCatch, ex.Message);
            }
        }

        void FillingValuesToChargesDeductionsBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            // Existing charges rows are cleared first, so an empty import leaves only the blank
            // row added below.
            _viewModel._chargesDeductionDataSource.Clear();

            // A charges-deductions control is used for its grid, which the import helper receives
            // along with a template row built from the header's date, exchange rate and tax class
            // and transaction type "2".
            ChargesDeductionsUC x = GetChargesDeductionsUC();
            List<ChargesDeductionData> retList;
            retList = ih.GetDataFromExcel(fileName, range, x.dgBody, new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"), new object[] { DateTime.Now, 0m, new CommonMstData(), string.Empty }, sheetName).OfType<ChargesDeductionData>().ToList();

            if (retList != null && retList.Count > 0)
            {
                // Select runs lazily, so ToList is what forces the lambda to run. It overwrites
                // exchange rate, date, tax class and type "2" on every imported row, so the
                // header's values win over whatever the sheet held.
                retList.Select(e =>
                {
                    e.ExchangeRate = _viewModel._headerData.ExchangeRate;
                    e.Date = _viewModel._headerData.Date;
                    e.TaxClass = _viewModel._headerData.TaxClass;
                    e.TransactionType = "2";
                    return e;
                }).ToList();

                // Only rows with an account id above zero and a charge or deduction above zero are
                // kept. A row with account 12, charge 0 and deduction 0 is dropped. The collection
                // is replaced with a new instance, not refilled.
                _viewModel._chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>((from e in retList
                                                                                                         where (e.Account.Id > 0) && (e.Charges > 0 || e.Deductions > 0)
                                                                                                         select e).ToList());
            }

            // A blank entry row is appended in every case, and the summary is recomputed from the
            // final collection.
            _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"));
            _viewModel.UpdateChargedDeductionsSummary();
        }

        public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            // The body is cleared first, so a failed or empty import leaves only the blank row.
            _viewModel._bodyDataSource.Clear();
            List<PrivoLia.TransactionsModel.SalesInvoicesBodyData> retList = new List<PrivoLia.TransactionsModel.SalesInvoicesBodyData>();
            // The option only changes the account group passed to the importer: customer accounts
            // with cash, bank and OD accounts, or the wider parties group with them. Both calls
            // use the header branch and the sales-invoice type id.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                retList = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PrivoLia.TransactionsModel.SalesInvoicesBodyData(_viewModel),
                    new object[] { new PrivoLia.TransactionsModel.SalesInvoicesViewModel(_fmData.MenuItemId, _transId) }, sheetName, _viewModel._headerData.Branch, new PrivoLia.MstTypeGroup().CustomerAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId.SalesInvoices))
                    .OfType<PrivoLia.TransactionsModel.SalesInvoicesBodyData>().ToList();
            }
            else
                retList = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PrivoLia.TransactionsModel.SalesInvoicesBodyData(_viewModel),
                    new object[] { new PrivoLia.TransactionsModel.SalesInvoicesViewModel(_fmData.MenuItemId, _transId) }, sheetName, _viewModel._headerData.Branch, new PrivoLia.MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.SalesInvoices))
                    .OfType<PrivoLia.TransactionsModel.SalesInvoicesBodyData>().ToList();

            if (retList != null && retList.Count > 0)
            {
                // Rows without a product id above zero or without a positive quantity are dropped.
                // Of 5 imported rows where 2 have quantity 0, 3 are kept, and with the blank row
                // added below the grid shows 4.
                _viewModel._bodyDataSource = new ObservableCollection<PrivoLia.TransactionsModel.SalesInvoicesBodyData>(
                                                                                                                    (from e in retList
                                                                                                                     where (e.Product.Id > 0) && (e.Qty > 0)
                                                                                                                     select e).ToList());
            }

            _viewModel._bodyDataSource.Add(new PrivoLia.TransactionsModel.SalesInvoicesBodyData(_viewModel));

            // ItemsSource is set to null first because _bodyDataSource may now be a new collection
            // instance, and the grid has to be rebound to it before the footer totals are updated.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel.UpdateFooterData();
        }

        //View Starts 
        void TransactionView()
        {
            // OK loads the chosen voucher. Closing the dialog refreshes the screen instead.
            NewEditTransactionWindow win = new NewEditTransactionWindow(_fmData, "View Transaction");
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (win.cwin.OKClicked)
            {
                ViewMechanism(win.VoucherSeries, win.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            // A number of zero or less or an empty series does nothing here, with no refresh and
            // no message.
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                // EditProcess loads the voucher, and the series display is updated in View mode
                // whatever the result.
                string retVal = EditProcess(viewVoucherSeries, viewVoucherNo);
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, (int)ButtonEnum.View);
                if (!string.IsNullOrEmpty(retVal))
                {
                    // A non-empty result means the voucher loaded. editMode is set back to false
                    // so saving treats the screen as read-only viewing, and the session flag
                    // records that view was used. An empty result refreshes the screen.
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }
        //View Ends 

        //Manual Voucher 
        int TransactionManualVoucher()
        {
            // When a voucher is being edited, the screen is cleared and edit mode ended before
            // numbering a new one manually.
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            ManuVoucherProcess();

            // Always returns 1, whatever the dialog outcome.
            return 1;
        }

        void ManuVoucherProcess()
        {
            // The series is built from the date and the voucher-series text of branch, party,
            // executive, voucher type and contra account. All five must be non-null here or this
            // line throws NullReferenceException.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, string.Empty);

            ManualVoucherNoData manualdata = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            // The number and series chosen in the dialog are copied into the header and the
            // working fields only when Save or Print was clicked.
            if (manualdata.saveClicked || manualdata.printClicked)
            {
                _viewModel._headerData.VoucherNo = manualdata.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = manualdata.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manualdata.VoucherSeries;
                if (voucherNo > 0)
                {
                    // ManualVoucher is 1 only while the save or print runs. The number must be
                    // above zero for either to run.
                    _viewModel._headerData.ManualVoucher = 1;
                    if (manualdata.saveClicked) { var retInt = SaveTransaction(); }
                    else if (manualdata.printClicked)
                    { bool retPrint = PrintTransaction(); }
                }
            }
            // This reset runs on every path: ManualVoucher 0, voucherNo 0 and editMode false, so
            // later saves use automatic numbering again.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }
        //Manual Voucher End 

        //Charges-Deductions Starts
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            // The charges dialog is built with the header's exchange rate, date and tax class and
            // type "2", and shown at 900 by 400.
            ChargesDeductionsUC cdUC = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2");
            CustomWindow win = new CustomWindow(cdUC, DefaultButtonNames.Ok.ToString(), DefaultButtonNames.Close.ToString(), "Charges Deductions");
            win.Width = 900; win.Height = 400;
            // Existing rows are handed to the dialog by reference, so it shows the same collection
            // instance, and its grid is rebound to it.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                cdUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                cdUC.dgBody.ItemsSource = null;
                cdUC.dgBody.ItemsSource = cdUC._chargesDeductionDataSource;
            }
            win.ShowDialog();

            if (win.OKClicked)
            {
                // The dialog's collection is copied back only if its validation passes. The
                // summary is recomputed on every OK, even when validation fails.
                if (cdUC.Validation()) { _viewModel._chargesDeductionDataSource = cdUC._chargesDeductionDataSource; }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }
        //Charges-Deductions Ends

        //Document Attachment Starts
        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            // The current attachment data is passed in and replaced with whatever the helper
            // returns.
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }
        //Document Attachment Ends


        #region Search Panel

        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            // The button only delegates to SearchPanel.
            SearchPanel();
        }

        #endregion

    }
}
