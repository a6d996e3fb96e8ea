/*
 * Sales-order screen logic for a WPF user control, built on the view model `_viewModel`, which
 * holds the header, body, footer and payments data, and on the helper objects `ch`, `msh`, `vsd`,
 * `ih` and `dch`. Before a save, a chain of header, body, reference-bill, stock and
 * duplicate-product checks runs, showing a warning at the first one that fails. Cancel, delete and
 * view each open a voucher dialog, then act on the chosen series and number, and reopen the dialog
 * when the input or the helper result asks for it. The rest covers manual voucher numbering, Excel
 * import into the body grid, and handlers that switch import, shipping, reserve-bin and payment
 * features on and off. The fields `editMode`, `voucherNo` and `_voucherSeries` are shared by these
 * flows and are reset after manual voucher processing.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.FusilEnums;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using RalbeFen.Transactions;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SalesOrdersUC.xaml
    /// </summary>
    public partial class SalesOrdersUC : UserControl, ITransaction
    {
        #region Helpers

        /// <summary>
        /// This method used to do Transaction Validation
        /// </summary>
        /// <returns></returns>
        private bool DoTransactionValidation()
        {
            // Checks run in a fixed order and stop at the first failure: view-model header rules,
            // user-required header fields, view-model body rules, user-required body fields,
            // reference bill number, stock balances, then duplicate products. Each failing step
            // shows its own warning, and control reaches the final return false.
            bool headerValidation = _viewModel.DoHeaderTransactionValidationForSalesOrders();
            // A failed view-model header check shows the same text as a failed user-required
            // header check, so the user sees one generic header message for both.
            if (headerValidation)
            {
                //Call the method to check the user level header required field validations for the screen
                bool isUserRequiredHeaderValidationSuccess = ch.DoUserRequiredHeaderValidation(wpHeader);
                // User-level header checks look at the controls inside `wpHeader`, so they run
                // only after the view model's own header rules have passed.
                if (isUserRequiredHeaderValidationSuccess)
                {
                    // Body rules from the view model run before the user-level body check, so the
                    // grid holds rows that passed the model's own field validation.
                    bool bodyValidation = _viewModel.DoBodyTransactionValidationForSalesOrders();
                    if (bodyValidation)
                    {
                        //Call the method to check the user level body required field validations for the screen
                        bool isUserRequiredBodyValidationSuccess = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                        // The whole body source is passed together with its count, so the
                        // user-level check covers every row, including the blank trailing row
                        // added for new input.
                        if (isUserRequiredBodyValidationSuccess)
                        {
                            // A false result here means a matching reference bill number already
                            // exists for the same party, which is why this branch's warning names
                            // the party.
                            if (RefBillNoValidation())
                            {
                                //If the Login User Has the Permission then Call the Method to
                                //Check the Stock Balance for Settings
                                List<NegativeBalancesData> negativeBalancesList = _viewModel.DoNotAllowNegativeBalanceandResQtyStockValidation();
                                // An empty list means no stock balance goes negative or breaks
                                // reserved quantities, and only the duplicate-product check is
                                // left. A non-empty list is handled according to the login user's
                                // stock options.
                                if (negativeBalancesList.Count > 0)
                                {
                                    // When negative stock is not allowed, the balances window is
                                    // opened with `true`. If it returns true the method returns
                                    // false at once; otherwise control falls through to the final
                                    // false, so a save is never allowed in this case.
                                    if (LoginUserOptions.DoNotAllowNegativeStock)
                                    {
                                        if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalancesList, true))
                                            return false;
                                    }
                                    else
                                    {
                                        // With negative stock allowed, the balances window is
                                        // shown only when warnings are enabled. If warnings are
                                        // off, no branch below returns true, so control reaches
                                        // the final return false.
                                        if (LoginUserOptions.EnableNegativeStockWarnings)
                                        {
                                            // Opened with `false`, the window acts as a warning. A
                                            // true result lets the duplicate-product check decide
                                            // the outcome, while a false result stops the save.
                                            if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalancesList, false))
                                            {
                                                // A true result from
                                                // `DoNotAllowDuplicateProductsInSales` is the only
                                                // way the method returns true on this path. A false
                                                // result shows the duplicate warning and ends with
                                                // false.
                                                if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                    return true;
                                                else
                                                    msh.MessageBox(MessageType.Warning, "Duplicate Products exists in Body, please give another Products.");
                                            }
                                            else
                                                return false;
                                        }
                                    }
                                }
                                else
                                {
                                    // With no negative balances, the duplicate-product check alone
                                    // decides whether validation passes.
                                    if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                        return true;
                                    else
                                        msh.MessageBox(MessageType.Warning, "Duplicate Products exists in Body, please give another Products.");
                                }
                            }
                            else
                                msh.MessageBox(MessageType.Warning, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                        }
                        else
                            msh.MessageBox(MessageType.Warning, "Please enter the required fields in Body.");
                    }
                    else
                        msh.MessageBox(MessageType.Warning, "Please enter the required fields in Body or fixe the errors in Body");
                }
                else
                    msh.MessageBox(MessageType.Warning, "Please enter the required fields in Header.");
            }
            else
                msh.MessageBox(MessageType.Warning, "Please enter the required fields in Header.");
            // Reached after every warning and after any stock branch that did not return true.
            return false;
        }

        /// <summary>
        /// To Perform Ref Bill No Validation
        /// </summary>
        /// <returns></returns>
        private bool RefBillNoValidation()
        {
            // Starts as invalid, but each branch below assigns it, so the starting value never
            // comes back.
            bool isValidRefBill = false;
            // The duplicate check runs only when the login option forbids duplicate reference bill
            // numbers for one party. Otherwise any reference number is accepted.
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInSales)
            {
                // An empty reference bill number is accepted without a lookup. A non-empty one is
                // passed to `ch.RefBillNumberValidation` together with the screen's menu item, the
                // current transaction id, the party id and `editMode`.
                if (!string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                    isValidRefBill = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
                else
                    isValidRefBill = true;
            }
            else
                isValidRefBill = true;
            return isValidRefBill;
        }

        /// <summary>
        /// This method used to clearing the transaction values
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            // Header pickers and text fields are cleared first, then the body is rebuilt and may
            // take the focus.
            ClearingHeaderValues();
            ClearingBodyValues();
        }

        /// <summary>
        /// This method used to clearing the header values
        /// </summary>
        private void ClearingHeaderValues()
        {
            //Clear the header date picker valuess
            dpDate.ClearSelDate();
            // Due date, reference bill date and delivery date are cleared together with the main
            // date, so no date from the previous voucher carries over.
            dpDueDate.ClearSelDate();
            dpRefBillDate.ClearSelDate();
            dpDeliveryDate.ClearSelDate();

            //Clear the text box fields
            _viewModel.ClearingTextFields();
        }

        /// <summary>
        /// Reads the screen configuration XML and applies the default values found in its `Header`
        /// sections. Nothing happens when the element is null or has no children.
        /// </summary>
        public void SetConfigurationDefaultValues()
        {
            //Here set the default values for the header 
            if (screenConfigXElement != null && screenConfigXElement.HasElements)
            {
                // Only child elements named exactly `Header` are used. Any other section name is
                // skipped.
                foreach (XElement section in screenConfigXElement.Elements())
                {
                    if (section.Name.ToString() == "Header")
                    {
                        // The field list is materialised once so that the same elements can be
                        // applied to both the header data and the footer data.
                        List<XElement> headerFields = section.Elements().ToList();
                        // The same header field list sets defaults on `_headerData` through the
                        // controls in `wpHeader`, and on `_footerData` through the controls in
                        // `wpSummary`.
                        ch.SetDefaultValuesForHeaderFields(headerFields, _viewModel._headerData, wpHeader);
                        ch.SetDefaultValuesForHeaderFields(headerFields, _viewModel._footerData, wpSummary);
                    }
                }
            }
        }

        /// <summary>
        /// This process used to cleare the body values
        /// </summary>
        private void ClearingBodyValues()
        {
            //Here Clear the body values, while initializing again here
            _viewModel.ClearBody();

            //Here bind the data to the body source for the purpose of updataion of Line Nos
            dgBody.ItemsSource = _viewModel._bodyDataSource;

            // The body grid takes the focus only for a new entry. In edit mode the focus stays
            // where it is.
            if (!editMode)
                //Get the Focus to the body data grid
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        /// <summary>
        /// This method used to do cancellation
        /// </summary>
        private void CancelMechanism()
        {
            // Reuses the edit-transaction dialog with a cancel caption to ask for the voucher
            // series and number to cancel.
            NewEditTransactionWindow dtl = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            dtl.txtVoucherNo.Focus();
            dtl.cwin.ShowDialog();
            // Closing the dialog without OK does nothing. OK with a series and a positive number
            // starts the cancel checks, and OK with missing values reopens the dialog.
            if (dtl.cwin.OKClicked)
            {
                if (dtl.VoucherNo > 0 && !string.IsNullOrEmpty(dtl.VoucherSeries))
                {
                    //Check for Completion
                    bool check = ch.CheckForVoucherCancellation(dtl.VoucherSeries, dtl.VoucherNo, _fmData.MenuItemId);
                    // A false result from `CheckForVoucherCancellation` is reported as the voucher
                    // being already cancelled.
                    if (check)
                    {
                        //Here Check for Pendings executed or not
                        int checkPendings = ch.CheckPendingsExecuted(dtl.VoucherSeries, dtl.VoucherNo, _fmData.MenuItemId);

                        //If the Value is 0, Cancel the Transaction
                        if (checkPendings == 0)
                        {
                            // Cancellation goes ahead only when the pending check returns 0. Any
                            // other value shows the linked-transaction window built from the
                            // voucher's display text.
                            CancelMechanism(dtl.VoucherSeries, dtl.VoucherNo);
                        }
                        else
                        {
                            //Pendings are there, show the linked transactions
                            string pendingsPlanningMessage = vsd.GetVoucherSeriesNoWithCharacter(dtl.VoucherSeries, dtl.VoucherNo);
                            GetLinkedTransactionWindowUC ltw = new GetLinkedTransactionWindowUC(pendingsPlanningMessage, false, _fmData.MenuItemId);
                        }
                    }
                    else
                    {
                        // Formats the series and number into the voucher text used in the
                        // already-cancelled warning.
                        string cancelledTransMessage = vsd.GetVoucherSeriesNoWithCharacter(dtl.VoucherSeries, dtl.VoucherNo);
                        msh.MessageBox(MessageType.Warning, "Transaction '" + cancelledTransMessage + "' Already Cancelled");
                    }
                }
                else
                {
                    // Calls itself to show the dialog again until the user supplies a series and a
                    // positive number, or closes without OK.
                    CancelMechanism();
                }
            }
        }

        /// <summary>
        /// For Cancel Transaction Mechanism
        /// </summary>
        /// <param name="cancelVoucherSeries"></param>
        /// <param name="cancelVoucherNo"></param>
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            // The parameters are checked again here, and invalid ones send the user back to the
            // cancel dialog.
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                // A result of 3 reopens the cancel dialog. After a result of 1, the cancelled
                // voucher XML is fetched and used for the cancelled-data insert and status update.
                // Any other result ends the method without further action.
                int value = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.Sp_SelectAllTransDataForId.ToString());
                //Value 1 => Condition Satisfied and Cancellation Executed Succcessfully
                if (value == 3)
                    CancelMechanism();
                else if (value == 1)
                {
                    XElement cancelledXelement = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    // The cancelled-data insert and status update are skipped when no XML element
                    // comes back for the voucher.
                    if (cancelledXelement != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cancelledXelement, SPName.Sp_UpdateCancelledVoucher.ToString(), TransType.Cancelled.ToString(), _fmData);
                    }
                }
            }
            else
                CancelMechanism();
        }

        /// <summary>
        /// This method used to do Deletion
        /// </summary>
        private void DeleteMechanism()
        {
            // The delete dialog starts from the current header date. After OK, the OTP step must
            // succeed before any pending check runs.
            NewDeleteTransactionWindow dtl = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            dtl.txtVoucherNo.Focus();
            dtl.cwin.ShowDialog();
            if (dtl.cwin.OKClicked)
            {
                //Check for the OTP and set the delete flag
                if (ch.GenerateOTPForDeletionOrEditionProcess(dtl.VoucherSeries, dtl.VoucherNo, _fmData, true, _viewModel._headerData, _viewModel._footerData))
                {
                    // A non-zero pending result blocks deletion, shows the linked-transaction
                    // window and clears the body.
                    if (CheckPendingsExecutedInPlanningOrNot(dtl.VoucherSeries, dtl.VoucherNo, _fmData.MenuItemId) == 0)
                    {
                        DeleteMechanism(dtl.VoucherSeries, dtl.VoucherNo);
                    }
                    else
                    {
                        string executedMessage = vsd.GetVoucherSeriesNoWithCharacter(dtl.VoucherSeries, dtl.VoucherNo);
                        GetLinkedTransactionWindowUC glt = new GetLinkedTransactionWindowUC(executedMessage, false, _fmData.MenuItemId);
                        _viewModel.ClearBody();
                    }
                }

            }
        }

        /// <summary>
        /// For Deletion Mechanism
        /// </summary>
        /// <param name="deleteVoucherSeries"></param>
        /// <param name="deleteVoucherNo"></param>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                // Pendings are checked again through `ch.CheckPendingsExecuted` right before
                // deletion, so this overload also works when called without the dialog step.
                int checkPending = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);
                if (checkPending == 0)
                {
                    // A result of 3 reopens the delete dialog. Any other result refreshes the
                    // screen.
                    int value = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.Sp_SelectAllTransDataForId.ToString());
                    if (value == 3)
                        DeleteMechanism();
                    else
                        RefreshTransaction();
                }
                else
                {
                    string pendingMessage = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    GetLinkedTransactionWindowUC glt = new GetLinkedTransactionWindowUC(pendingMessage, false, _fmData.MenuItemId);
                }
            }
            else
                DeleteMechanism();
        }

        /// <summary>
        /// Import from Excel Process
        /// </summary>
        private void ImportFromExcelProcess()
        {
            // The Excel objects are declared outside the try block so that the finally block can
            // close whatever was opened, even after an error.
            Microsoft.Office.Interop.Excel.Application application = null;
            Workbook workbook = null;
            try
            {
                // An empty file name, for example when the dialog is dismissed, skips the import
                // but still runs the finally block.
                string fileName = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(fileName))
                {
                    // The Excel instance and workbook are closed once the import ends. The sheet
                    // must be named after the grid to be imported.
                    application = new Microsoft.Office.Interop.Excel.Application();
                    workbook = application.Workbooks.Open(fileName,
                                                                    Missing.Value,
                                                                    Missing.Value,
                                                                    Missing.Value,
                                                                    Missing.Value,
                                                                    Missing.Value,
                                                                    Missing.Value,
                                                                    Missing.Value,
                                                                    Missing.Value,
                                                                    Missing.Value,
                                                                    Missing.Value,
                                                                    Missing.Value,
                                                                    Missing.Value,
                                                                    Missing.Value,
                                                                    Missing.Value);
                    // Only the first worksheet whose name matches the body grid's `Name` is
                    // imported. When no sheet matches, the body is left untouched.
                    foreach (Worksheet sheetdata in workbook.Worksheets)
                    {
                        if (sheetdata.Name == dgBody.Name.ToString())
                        {
                            Worksheet sheet = sheetdata as Worksheet;
                            // `UsedRange` covers every cell in use on the sheet, and this range is
                            // the input for the body rows.
                            Range range = sheet.UsedRange;
                            FillingValuesToBody(range, fileName, sheetdata.Name);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error from opening or reading the workbook is shown as an error message. The
                // finally block still closes the workbook and quits Excel.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            finally
            {
                // The workbook is closed with the save-changes flag set to true, then the Excel
                // application is quit.
                if (workbook != null) workbook.Close(true, Missing.Value, Missing.Value);
                if (application != null) application.Quit();
            }
        }

        /// <summary>
        /// Filling Values From Body From Excel
        /// </summary>
        /// <param name="range"></param>
        public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            //Clear Body
            _viewModel._bodyDataSource.Clear();

            //From Excel to body
            List<SalesInvoicesBodyData> invoicesList = new List<SalesInvoicesBodyData>();
            // The view model is passed as a constructor argument so the import helper can create
            // body rows bound to this screen's view model, like the template row passed beside it.
            object[] objects = new object[] { _viewModel };
            //Here Check the Login User Option ShowOnlyCustomersInSales TRUE or Not
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                // Party lookup during the import uses customer accounts together with cash, bank
                // and OD accounts. The else branch uses the broader parties group. Both pass the
                // header branch and the customer type id.
                invoicesList = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new SalesInvoicesBodyData(_viewModel), objects, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId.Customer)).Cast<SalesInvoicesBodyData>().ToList();
            }
            else
            {
                invoicesList = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new SalesInvoicesBodyData(_viewModel), objects, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.Customer)).Cast<SalesInvoicesBodyData>().ToList();
            }

            // A null or empty import result leaves the body holding only the blank row added
            // below.
            if (invoicesList != null && invoicesList.Count > 0)
            {
                // With party-wise products on, rows are accepted one at a time after a database
                // lookup. Rows without a product or party id above 0 are dropped.
                if (LoginUserOptions.EnablePartyWiseProducts)
                {
                    foreach (SalesInvoicesBodyData nextBodyDataObject in invoicesList)
                    {
                        if (nextBodyDataObject.Product != null && nextBodyDataObject.Product.Id > 0 && nextBodyDataObject.Party != null && nextBodyDataObject.Party.Id > 0)
                        {
                            // The lookup payload has the form `<Mst><MstData PartyId=".."
                            // ProductId=".."/></Mst>`, built from the row's party and product ids.
                            XElement xElement = new XElement("Mst", new XElement("MstData",
                                                                new XAttribute("PartyId", nextBodyDataObject.Party.Id),
                                                                new XAttribute("ProductId", nextBodyDataObject.Product.Id)));
                            string result = dch.GetResultFromDataBase(SPName.Sp_SelectPartyProductCategory.ToString(), xElement, TransType.CheckPartyProduct.ToString());
                            if (!string.IsNullOrEmpty(result))
                            {
                                // Result "1" keeps the row as it is. Result "2" keeps it with an
                                // error marker, a tooltip and an emptied product so the user must
                                // choose again. An empty or any other result drops the row.
                                if (result == "1")
                                {
                                    _viewModel._bodyDataSource.Add(nextBodyDataObject);
                                }
                                else if (result == "2")
                                {
                                    nextBodyDataObject.ErrorLabel = "*";
                                    nextBodyDataObject.ToolTip = "Product not assigned to party";
                                    nextBodyDataObject.Product = new CommonMstData();
                                    _viewModel._bodyDataSource.Add(nextBodyDataObject);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without party-wise products, the body becomes a new collection holding only
                    // rows with a product id above 0 and a quantity above 0. The new collection is
                    // why the grid is rebound below.
                    _viewModel._bodyDataSource = new ObservableCollection<SalesInvoicesBodyData>(invoicesList.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList());
                }
            }

            //Add New Data to body Data Source
            _viewModel._bodyDataSource.Add(new SalesInvoicesBodyData(_viewModel));

            //Set Body Data Source
            dgBody.ItemsSource = null;
            // Setting `ItemsSource` to null and then to the collection forces the grid to rebind.
            // This is needed when `_bodyDataSource` was replaced with a new instance above.
            dgBody.ItemsSource = _viewModel._bodyDataSource;

            //Update Footer Data Items
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// This method used to do Transaction Viewing process
        /// </summary>
        private void ViewTransactionProcess()
        {
            // Reuses the edit-transaction dialog with a view caption. Any outcome other than OK
            // refreshes the screen.
            NewEditTransactionWindow dtl = new NewEditTransactionWindow(_fmData, "View Transaction");
            dtl.txtVoucherNo.Focus();
            dtl.cwin.ShowDialog();
            if (dtl.cwin.OKClicked)
            {
                ViewMechanism(dtl.VoucherSeries, dtl.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// To view the transaction mechanism
        /// </summary>
        /// <param name="viewVoucherSeries"></param>
        /// <param name="viewVoucherNo"></param>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            // An invalid series or number leaves the screen unchanged.
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                // `EditProcess` loads the voucher, and a non-empty message is taken as success. In
                // that case edit mode is turned off and the session's view flag is set. An empty
                // message refreshes the screen.
                string message = EditProcess(viewVoucherSeries, viewVoucherNo);
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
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
        /// This method used to do Manual Voucher Transaction process
        /// </summary>
        /// <returns rdret="int">It returned as an int value</returns>
        private int ManualVoucherTransactionProcess()
        {
            // Leaving edit mode first clears header and body values and resets the last-voucher
            // button colours, so the manual number applies to a fresh entry.
            if (editMode)
            {
                ClearingTheTransactionValues();

                //Set Colour to Last Vocher No Buttons
                SetColorToTheLastVoucherNo();

                editMode = false;
            }
            ManuVoucherProcess();
            // The result is always 1, whatever happens in the manual voucher dialog.
            return 1;
        }

        /// <summary>
        /// This method used to do Manual Voucher Process
        /// </summary>
        private void ManuVoucherProcess()
        {
            // The voucher series is built from the voucher-series text of the header's branch,
            // party, executive, voucher type and contra account. Each of these header objects must
            // be set before this call.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText,
                _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText,
                string.Empty, 0, string.Empty);
            ManualVoucherNoData data = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            // Only save or print changes anything. Cancelling the dialog goes straight to the
            // reset at the end.
            if (data.saveClicked || data.printClicked)
            {
                _viewModel._headerData.VoucherNo = data.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = data.VoucherSeries;
                _viewModel._headerData.VoucherSeries = data.VoucherSeries;
                if (voucherNo > 0)
                {
                    // The manual voucher flag is 1 only during the save or print call. It is reset
                    // to 0 afterwards, together with `voucherNo` and `editMode`, whatever the
                    // outcome.
                    _viewModel._headerData.ManualVoucher = 1;
                    if (data.saveClicked)
                    {
                        int value = SaveTransaction();
                    }
                    else if (data.printClicked)
                    {
                        bool value = PrintTransaction();
                    }
                }
            }
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }
        #endregion Helpers

        #region Controls Loaded, Got Focus, Changed etc.

        /// <summary>
        /// Set the focus to the delivery date picker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dpDeliveryDate_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TransDefaultDatePicker).Focus();
        }

        /// <summary>
        /// If Exchange Rate Is Zero Make It As One
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // A zero exchange rate is replaced by 1 when the field loses focus. Copied payment
            // rows take this header rate.
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        /// <summary>
        /// On Document Attachment Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            //Get the Documents
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }

        /// <summary>
        /// To change the sales to import
        /// After clicking the import button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            // Acts only when the header's Import flag is 1. The body is cleared and edit mode is
            // turned off before the header fields are moved into the body for import.
            if (_viewModel._headerData.Import == 1)
            {
                ClearingBodyValues();
                editMode = false;

                //Here change the backgounds of the last voucher nos to intial state
                SetColorToTheLastVoucherNo();

                SettingMstTypeIdsToCustomLabelsForConfiguration();

                // Header fields are added as body columns and then hidden in the header, so the
                // count below includes only the header panels still visible.
                ch.AddHeaderFieldsToBodyWhenImporting(wpHeader, dgBody, dgFooter);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                int value = 0;
                // Every child of `wpHeader` is cast to `StackPanel`, and only visible panels are
                // counted. The count is passed to the screen layout adjustment.
                foreach (StackPanel stackPanel in wpHeader.Children)
                {
                    if (stackPanel.Visibility == Visibility.Visible)
                    {
                        value++;
                    }
                }
                SalesScreenConfigurationAdjustmentProcess(value);
                // The sample-file and browse buttons appear only in import mode. Unchecking the
                // box refreshes the screen.
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// to change Sales to import
        /// After Unchecking the import button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // A refresh runs only when the Import flag is back to 0.
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// This method is used to Generate Sample File
        /// For Export Header and Body Data of the SalesOrders Transaction
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            GenerateSampleFile gsf = new GenerateSampleFile();
            // The sample file is generated from the controls in `svDataGrid` under a fixed title.
            gsf.GenerateMastersSampleFileForTransactions(svDataGrid, "Sales Orders Sample File");
        }

        /// <summary>
        /// This method is used to browse the file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        /// <summary>
        /// Cross Referenceing Shipping Details
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chbxCRS_Checked(object sender, RoutedEventArgs e)
        {
            // An extra run is added only while the label has exactly one inline, so checking the
            // box again does not add a second run. The label is then marked as not configurable.
            if (lblLocation.Inlines.Count == 1)
            {
                CustomRun run = new CustomRun();
                lblLocation.Inlines.Add(run);
                lblLocation.IsConfigurable = false;
            }
            if (lblStorageBin.Inlines.Count == 1)
            {
                CustomRun run = new CustomRun();
                lblStorageBin.Inlines.Add(run);
                lblStorageBin.IsConfigurable = false;
            }
        }

        /// <summary>
        /// UnCheck Cross Referencing Shipping Details
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chbxCRS_Unchecked(object sender, RoutedEventArgs e)
        {
            // Whatever the last inline is, it is removed whenever one exists, and each label
            // becomes configurable again.
            Inline lastItem = lblLocation.Inlines.LastInline;
            if (lastItem != null)
            {
                lblLocation.Inlines.Remove(lastItem);
                lblLocation.IsConfigurable = true;
            }
            Inline lastItem1 = lblStorageBin.Inlines.LastInline;
            if (lastItem1 != null)
            {
                lblStorageBin.Inlines.Remove(lastItem1);
                lblStorageBin.IsConfigurable = true;
            }
        }

        /// <summary>
        /// Check Sales ReserveBin
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chbxRB_Checked(object sender, RoutedEventArgs e)
        {
            // Reserve bins are loaded before the reserve-bin panel is shown, so the combo box has
            // its items when it appears.
            GetReserveBinsList();
            //Here make the line info is readonly
            dgtcLineInfo.IsReadOnly = true;
            //Show the Reserve Bin Information
            if (spReserveBin.Visibility == Visibility.Collapsed)
                spReserveBin.Visibility = System.Windows.Visibility.Visible;
            //Show the Serial No Genaration Information
            if (spSerialNo.Visibility == Visibility.Collapsed)
                spSerialNo.Visibility = System.Windows.Visibility.Visible;
            //Show the OR Information
            if (spOR.Visibility == Visibility.Collapsed)
                spOR.Visibility = System.Windows.Visibility.Visible;
            //Show the WS Product Information
            if (spWSProduct.Visibility == Visibility.Collapsed)
                spWSProduct.Visibility = System.Windows.Visibility.Visible;
            //Show the  Add Information
            if (spAdd.Visibility == Visibility.Collapsed)
                spAdd.Visibility = System.Windows.Visibility.Visible;

            // The same one-inline guard as in the cross-referencing handler applies, extended to
            // the reserve-bin label.
            if (lblLocation.Inlines.Count == 1)
            {
                CustomRun run = new CustomRun();
                lblLocation.Inlines.Add(run);
                lblLocation.IsConfigurable = false;
            }
            if (lblStorageBin.Inlines.Count == 1)
            {
                CustomRun run = new CustomRun();
                lblStorageBin.Inlines.Add(run);
                lblStorageBin.IsConfigurable = false;
            }
            if (lblReserveBin.Inlines.Count == 1)
            {
                CustomRun run = new CustomRun();
                lblReserveBin.Inlines.Add(run);
                lblReserveBin.IsConfigurable = false;
            }
        }

        /// <summary>
        /// Uncheck Sales ReserveBin
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chbxRB_Unchecked(object sender, RoutedEventArgs e)
        {
            //Make sure while unchecked all the reservebin items are deleted
            _viewModel.ReserveBinList = new List<CommonMstData>();
            // The combo box is reset to null first so it rebinds to the newly created empty list.
            comboReserveBin.ItemsSource = null;
            comboReserveBin.ItemsSource = _viewModel.ReserveBinList;

            //Here make the line info is Not readonly
            dgtcLineInfo.IsReadOnly = false;
            //Hide the Reserve Bin Information
            if (spReserveBin.Visibility == Visibility.Visible)
                spReserveBin.Visibility = System.Windows.Visibility.Collapsed;
            //Hide the Serial No Genaration Information
            if (spSerialNo.Visibility == Visibility.Visible)
                spSerialNo.Visibility = System.Windows.Visibility.Collapsed;
            //Hide the OR Information
            if (spOR.Visibility == Visibility.Visible)
                spOR.Visibility = System.Windows.Visibility.Collapsed;
            //Hide the WS Product Information
            if (spWSProduct.Visibility == Visibility.Visible)
                spWSProduct.Visibility = System.Windows.Visibility.Collapsed;
            //Hide the  Add Information
            if (spAdd.Visibility == Visibility.Visible)
                spAdd.Visibility = System.Windows.Visibility.Collapsed;

            // Each label's last inline is removed whenever one exists, which undoes the run added
            // when the box was checked.
            Inline lastItem = lblLocation.Inlines.LastInline;
            if (lastItem != null)
            {
                lblLocation.Inlines.Remove(lastItem);
                lblLocation.IsConfigurable = true;
            }
            Inline lastItem1 = lblStorageBin.Inlines.LastInline;
            if (lastItem1 != null)
            {
                lblStorageBin.Inlines.Remove(lastItem1);
                lblStorageBin.IsConfigurable = true;
            }
            Inline lastItem2 = lblReserveBin.Inlines.LastInline;
            if (lastItem2 != null)
            {
                lblReserveBin.Inlines.Remove(lastItem2);
                lblReserveBin.IsConfigurable = true;
            }
        }

        /// <summary>
        /// Getting the ReserveBins List
        /// </summary>
        private void GetReserveBinsList()
        {
            // Bins are fetched only when both the branch and the location ids are above 0,
            // although only the location id is sent to the helper. Otherwise the list is empty.
            if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.ReserveBinList = ch.GetStorageBinsListToARequiredBranchAndLocation(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.ReserveBinList = new List<CommonMstData>();
            }
            comboReserveBin.ItemsSource = _viewModel.ReserveBinList;
        }

        /// <summary>
        /// Open Payments Page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            DoPaymentsProcess();
        }

        /// <summary>
        /// Do Payments Process
        /// </summary>
        private void DoPaymentsProcess()
        {
            // The dialog gets copies of the current payments, so edits made in it do not change
            // the view model's rows unless OK is pressed and validation passes.
            PaymentsUC puc = new PaymentsUC(_viewModel._headerData.ExchangeRate);
            if (_viewModel._paymentsDataSource != null && _viewModel._paymentsDataSource.Count > 0)
            {
                puc._paymentsDataSource.Clear();
                foreach (PaymentsData data in _viewModel._paymentsDataSource)
                {
                    PaymentsData objectData = PaymentsDataFilling(data);
                    puc._paymentsDataSource.Add(objectData);
                }
                puc.dgBody.ItemsSource = puc._paymentsDataSource;
            }
            puc.cwin.ShowDialog();
            // After OK, the payments summary is recalculated even when validation fails and the
            // payment rows are kept as they were.
            if (puc.cwin.OKClicked)
            {
                // On OK the existing payments are replaced only when validation passes. If
                // validation fails, the payments list stays as it was.
                if (puc.Validation())
                {
                    // Existing payments are cleared first and then refilled with copies from the
                    // dialog.
                    _viewModel._paymentsDataSource.Clear();
                    if (puc._paymentsDataSource != null && puc._paymentsDataSource.Count > 0)
                    {
                        foreach (PaymentsData data in puc._paymentsDataSource)
                        {
                            PaymentsData objectData = PaymentsDataFilling(data);
                            _viewModel._paymentsDataSource.Add(objectData);
                        }
                    }
                }
                _viewModel.UpdatePaymentsSummary();
            }
        }

        /// <summary>
        /// To Fill Payments data
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private PaymentsData PaymentsDataFilling(PaymentsData data)
        {
            PaymentsData objectData = new PaymentsData();
            // Each copy takes the header's current exchange rate instead of the rate stored on the
            // source row. The other listed fields are copied across unchanged.
            objectData.ExchangeRate = _viewModel._headerData.ExchangeRate;
            objectData.Account = data.Account;
            objectData.Amount = data.Amount;
            objectData.AmountInCC = data.AmountInCC;
            objectData.InstrumentType = data.InstrumentType;
            objectData.InstrumentNo = data.InstrumentNo;
            objectData.InstrumentDate = data.InstrumentDate;
            objectData.InstrumentDetails = data.InstrumentDetails;
            objectData.Executive = data.Executive;
            objectData.LineInfo = data.LineInfo;
            return objectData;
        }

        /// <summary>
        /// This method used for copy fill process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            // The copy-fill button only triggers `ValidCopyVNo`.
            ValidCopyVNo();
        }
        #endregion Controls Loaded, Got Focus, Changed etc.
    }
}
