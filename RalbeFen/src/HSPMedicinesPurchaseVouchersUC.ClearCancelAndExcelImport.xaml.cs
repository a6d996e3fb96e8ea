/*
 * Handles a medicine purchase voucher screen: it validates edits, clears the form, cancels,
 * deletes, views and manually numbers vouchers, and imports the item, charges/deductions and
 * payments grids from an Excel workbook. Cancel and delete open a dialog for a voucher series and
 * number. They then run a chain of checks (cancellation state, linked pending transactions,
 * VoucherDeleteValidation and a sold-quantity stored procedure) before handing the work to the
 * helper `ch`. Invalid dialog input or a status of 3 reopens the dialog through a recursive call.
 * The Excel import sends each sheet, by name, to a fill method that replaces one `_viewModel`
 * collection, drops incomplete rows, appends an empty row and refreshes a summary. State is shared
 * through `_viewModel`, `editMode` and the header and footer data.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using GarlaRex;
using System.Data;
using System.Xml.Linq;
using TalleTor;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using HelperDataModel = TalleTor.DataModel;
using GarlaRex.ControlFactory;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesPurchaseVouchersUC.xaml
    /// </summary>
    public partial class HSPMedicinesPurchaseVouchersUC : UserControl, ITransaction
    {
        /// <summary>
        /// Outside edit mode this returns true at once. In edit mode the bill value must be at
        /// least ValidPendingSetoffValue, and every body row except the last must still cover any
        /// quantity already sold since the voucher was saved. The first failing row shows an error
        /// and returns false. With zero or one body row no row is checked, so chk stays false and
        /// the method returns false.
        /// </summary>
        private bool EditModeValidations()
        {
            bool chk = false;
            if (editMode == true)
            {
                if (_viewModel._footerData.BillValue >= _viewModel._headerData.ValidPendingSetoffValue)
                {
                    // cr is the 1-based row number used in the messages. Because it is compared
                    // with Count after being incremented, the last row is skipped: with 3 rows,
                    // rows 1 and 2 are checked and row 3 is not (3 < 3 is false). In
                    // FillingValuesToBody that last row is the appended empty entry row.
                    int cr = 0;
                    foreach (MedicinesPurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                    {
                        cr = cr + 1;
                        if (cr < _viewModel._bodyDataSource.Count)
                        {
                            // Rows that carry RMA (barcode) entries are checked barcode by
                            // barcode; other rows get the product-level check in the else branch.
                            if (item.RMADataSource != null && item.RMADataSource.Count > 0)
                            {
                                foreach (RMAData rItem in item.RMADataSource)
                                {
                                    // Available quantity still at or above the saved quantity
                                    // means none of this barcode's stock was consumed.
                                    if (rItem.ValidAvailableQty >= rItem.PreviousQty)
                                    {
                                        chk = true;
                                    }
                                    else
                                    {
                                        // Otherwise the shortfall PreviousQty - ValidAvailableQty
                                        // must be covered by GetRMAQty for the row's unique flag,
                                        // Qty + FreeQty and product. Example: previous 10,
                                        // available 4 gives a shortfall of 6, so GetRMAQty must
                                        // return at least 6.
                                        if (_viewModel.GetRMAQty(item.IsUnique, (item.Qty + item.FreeQty), item.Product) >= (rItem.PreviousQty - rItem.ValidAvailableQty))
                                        {
                                            chk = true;
                                        }
                                        else
                                        {
                                            // The first uncovered barcode ends the whole
                                            // validation with false.
                                            msh.MessageBox(MessageType.Error, "Some of the Qty of the Barcode " + rItem.SerialNo + " in the Row No" + cr.ToString() + " was sold .So the barcode qty should be greater than or equal to "
                                                + (rItem.PreviousQty - rItem.ValidAvailableQty).ToString() + ".");
                                            return false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The product-level quantity check runs only when negative stock
                                // is disallowed; otherwise the row passes unconditionally.
                                if (LoginUserOptions.DoNotAllowNegativeStock == true)
                                {
                                    // This is a strict comparison, unlike the barcode case. Equal
                                    // values fall through to the next test, where the shortfall is
                                    // 0 and any non-negative Qty + FreeQty passes.
                                    if (item.ValidAvailableQty > item.PreviousQty)
                                    {
                                        chk = true;
                                    }
                                    else
                                    {
                                        // Example: previous 10, available 3 means 7 were consumed.
                                        // Qty 5 + FreeQty 2 = 7 passes, while a total of 6 fails
                                        // and the message shows 7 rounded to two decimals.
                                        if ((item.Qty + item.FreeQty) >= (item.PreviousQty - item.ValidAvailableQty))
                                        {
                                            chk = true;
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Error, "Some of the Qty of the product " + item.Product.Name + " in the Row No" + cr.ToString() + " was sold .So the qty should be greater than or equal to "
                                                + Math.Round((item.PreviousQty - item.ValidAvailableQty), 2).ToString() + ".");
                                            return false;
                                        }
                                    }
                                }
                                else
                                {
                                    chk = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reducing the bill below the amount already set off is rejected, and the
                    // message shows that amount rounded to two decimals.
                    msh.MessageBox(MessageType.Error, "BillValue should be greater than or equal to previously paid amount(" +
                                            Math.Round(_viewModel._headerData.ValidPendingSetoffValue, 2).ToString() + ").");
                    return false;
                }
            }
            else
            {
                return true;
            }
            // Every failure has already returned, so chk is true exactly when at least one row was
            // checked and passed.
            return chk;
        }

        /// <summary>
        /// The duplicate reference-bill check runs only when the option is on and a reference
        /// number was typed. It passes the menu item, transaction id, party id, reference number
        /// and editMode to ch.RefBillNumberValidation. In every other case the result is true.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool chk = false;
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInPurchase == true && !String.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                chk = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
            else
                chk = true;
            return chk;
        }

        /// <summary>
        /// The body is cleared before the header. ClearingAccountsBodyValues reads editMode to
        /// decide whether to move focus into the grid.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            ClearingHeaderValues();
        }

        /// <summary>
        /// Resets the header and footer for a new voucher. The date picker is cleared, the expiry
        /// date is set to the session default date, and the footer discount, TDS and IC amounts and
        /// the edited footer balance are set to zero. The copy-voucher box is emptied and
        /// atEditMode is turned off.
        /// </summary>
        private void ClearingHeaderValues()
        {
            dpDate.ClearSelDate();
            _viewModel._headerData.ExpiryDate = LoginUserSession._defaultDate;
            _viewModel.ClearingTextFields();
            _viewModel._footerData.BillDisc = 0;
            _viewModel._footerData.BillDiscRate = 0;
            _viewModel._footerData.AfterTDS = 0;
            _viewModel._footerData.TDSAmounttoDeduct = 0;
            _viewModel._footerData.ICValue = 0;
            editedFooterBalance = 0;
            txtCopyVNo.Clear();
            atEditMode = false;
            // NonInventory and COTQ go back to their configured defaults, not to the values of the
            // voucher just cleared.
            _viewModel._headerData.NonInventory = _viewModel._headerData.NonInventoryForConfiguration;
            _viewModel._headerData.COTQ = _viewModel._headerData.COTQForConfiguration;
            // The configured tax class is restored only when it has an Id above 0; otherwise the
            // current tax class stays as it was.
            if (_viewModel._headerData.TaxClassForConfiguration != null && _viewModel._headerData.TaxClassForConfiguration.Id > 0)
                _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
        }

        private void ClearingAccountsBodyValues()
        {
            _viewModel.ClearingAccountsBodyValues();
            // The grid is reassigned to _viewModel._bodyDataSource after the view model clears its
            // values, so it shows whichever collection that property now holds.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel._chargesDeductionDataSource.Clear();
            // Focus moves into the body grid only for new entry, not while editing.
            if (editMode != true)
            {
                ch.GotFocusToBodyDataGrid(dgBody);
            }
        }

        /// <summary>
        /// The dialog loop for cancelling a voucher. Cancel in the dialog ends the process. A
        /// missing number or series reopens the dialog recursively. Otherwise the checks run in
        /// this order: not already cancelled, no pending references, VoucherDeleteValidation, and
        /// the sold-quantity procedure. Only when all pass does the two-argument overload cancel
        /// the voucher.
        /// </summary>
        private void CancelMechanism()
        {
            NewEditTransactionWindow netw = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            netw.txtVoucherNo.Focus();
            netw.cwin.ShowDialog();
            if (netw.cwin.OKClicked == true)
            {
                if (netw.VoucherNo > 0 && !string.IsNullOrEmpty(netw.VoucherSeries))
                {
                    if (ch.CheckForVoucherCancellation(netw.VoucherSeries, netw.VoucherNo, _fmData.MenuItemId) == true)
                    {
                        // check if the Voucher is used for other transactions
                        int btlOutStatus = ch.CheckPendingsExecuted(netw.VoucherSeries, netw.VoucherNo, _fmData.MenuItemId);
                        // A nonzero status means other transactions reference this voucher. Only
                        // GetLinkedTransactionWindowUC is constructed with the voucher name; the
                        // voucher is not cancelled.
                        if (btlOutStatus == 0)
                        {
                            // A false result blocks the cancel with the "products were sold"
                            // message.
                            if (new VoucherDataHelper().VoucherDeleteValidation(netw.VoucherSeries, netw.VoucherNo, _fmData.MenuItemId) == true)
                            {
                                //sp for checking barcode sale or used in another transaction process
                                if (ValidationForAccountingInputQtyEditAndDelete(netw.VoucherSeries, netw.VoucherNo, "delete") == true)
                                {
                                    CancelMechanism(netw.VoucherSeries, netw.VoucherNo);
                                }
                            }
                            else
                            {
                                string voucherSeries = vsnd.GetVoucherSeriesNoWithCharacter(netw.VoucherSeries, netw.VoucherNo);
                                msh.MessageBox(MessageType.Error, "Transaction '" + voucherSeries + "' can not be deleted " +
                                    " \n because of some of the products were sold.");
                            }
                        }
                        else
                        {
                            string transName = vsnd.GetVoucherSeriesNoWithCharacter(netw.VoucherSeries, netw.VoucherNo);
                            GetLinkedTransactionWindowUC gLntwuc = new GetLinkedTransactionWindowUC(transName, false, _fmData.MenuItemId);
                        }
                    }
                    else
                    {
                        string voucherSeries = vsnd.GetVoucherSeriesNoWithCharacter(netw.VoucherSeries, netw.VoucherNo);
                        msh.MessageBox(MessageType.Error, "Transaction '" + voucherSeries + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }

        /// <summary>
        /// Runs the cancellation through ch with this screen's voucher-data procedure. Status 3
        /// reopens the dialog. Status 1 records the cancellation, and any other status does nothing
        /// further here. An invalid number or series also reopens the dialog.
        /// </summary>
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                int cnfmStatus = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName._SPGETMEDICINEPURCHASEVOUCHERDATA.ToString());
                if (cnfmStatus == 3)
                {
                    CancelMechanism();
                }
                else if (cnfmStatus == 1)
                {
                    // Update data to cancelvoucher table
                    XElement cancelvXml = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    // When no cancel XML comes back, the cancel-voucher table is not updated.
                    if (cancelvXml != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cancelvXml, SPName._SALCANCELVOUCHERUPDATION.ToString(),
                            TransType._PURCHASE.ToString(), _fmData);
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
            // The delete dialog is seeded with the current header date string. Only OK continues;
            // closing the dialog any other way does nothing.
            NewDeleteTransactionWindow ndtw = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            ndtw.txtVoucherNo.Focus();
            ndtw.cwin.ShowDialog();
            if (ndtw.cwin.OKClicked == true)
            {
                DeleteMechanism(ndtw.VoucherSeries, ndtw.VoucherNo);
            }
        }

        /// <summary>
        /// Uses the same linked-transaction, VoucherDeleteValidation and sold-quantity checks as
        /// cancellation, but has no "already cancelled" check. After deletion, status 3 reopens the
        /// dialog and every other status refreshes the screen through RefreshTransaction. An
        /// invalid number or series reopens the dialog.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                // check if the Voucher is used for other transactions
                int btlOutStatus = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);
                if (btlOutStatus == 0)
                {
                    if (new VoucherDataHelper().VoucherDeleteValidation(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId) == true)
                    {
                        //sp for checking barcode sale or used in another transaction process
                        if (ValidationForAccountingInputQtyEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete") == true)
                        {
                            int delStatus = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName._SPGETMEDICINEPURCHASEVOUCHERDATA.ToString());
                            if (delStatus == 3)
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
                        string voucherSeries = vsnd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                        msh.MessageBox(MessageType.Error, "Transaction '" + voucherSeries + "' can not be deleted " +
                            " \n because of some of the products were sold.");
                    }
                }
                else
                {
                    string transName = vsnd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    GetLinkedTransactionWindowUC gLntwuc = new GetLinkedTransactionWindowUC(transName, false, _fmData.MenuItemId);
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        /// <summary>
        /// Asks the database whether stock booked by this voucher was later sold or used. The
        /// voucher is sent as &lt;Voucher&gt;&lt;VoucherData MenuItemId=…
        /// VoucherNo=…/&gt;&lt;/Voucher&gt;, where VoucherNo holds the series and number joined by
        /// GetVoucherSeriesNoWithCharacter. A result of "1" shows an error and returns false. A
        /// null or empty result returns false with no message, and any other non-empty result
        /// returns true. delOredit is inserted as the verb in "You can't … this transaction".
        /// </summary>
        private bool ValidationForAccountingInputQtyEditAndDelete(string vs, int vn, string delOredit)
        {
            string vsCharVn = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement vElem = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VoucherNo",
                vsCharVn)));
            string result = string.Empty;
            // With RMA enabled the barcode-level procedure is used and the message speaks of
            // barcodes. Otherwise the product-level procedure is used.
            if (LoginUserOptions.EnableRMA == true)
            {
                result = dch.GetResultFromDataBase(SPName._SPGETMEDICINESALESREFERENCEININPUTQTY.ToString(), vElem, TransType._MEDICINESALESININPUTQTY.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    if (result == "1")
                    {
                        string vchr = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
                        msh.MessageBox(MessageType.Error, "You can't " + delOredit + " this transaction " + vchr + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName._SPGETSALESREFERENCEININPUTQTY.ToString(), vElem, TransType._SALESININPUTQTY.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    if (result == "1")
                    {
                        string vchr = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
                        msh.MessageBox(MessageType.Error, "You can't " + delOredit + " this transaction " + vchr + " because some of the products were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Reads each worksheet by name. The sheet named after the body grid fills items, "dgBody1"
        /// fills charges and deductions, and "dgBody2" fills payments. Sheets with any other name
        /// are skipped; after the loop the workbook is closed and Excel quit.
        /// Any exception is shown as a warning.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                string filePath = ih.OpenDialogBox();
                // An empty path, for example when the file dialog is dismissed, skips the import
                // entirely.
                if (!string.IsNullOrEmpty(filePath))
                {
                    Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel.Workbook xlWorkbook = xlApp.Workbooks.Open(filePath);

                    foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in xlWorkbook.Worksheets)
                    {
                        // The item sheet must be named exactly like the body grid's Name, so
                        // renaming the grid changes the sheet name the import expects.
                        if (sheet.Name == dgBody.Name.ToString())
                        {
                            Microsoft.Office.Interop.Excel.Worksheet xlWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkbook.Sheets[dgBody.Name.ToString()];
                            Microsoft.Office.Interop.Excel.Range xlRange = xlWorksheet.UsedRange;
                            FillingValuesToBody(xlRange, filePath, sheet.Name);
                        }
                        else if (sheet.Name == "dgBody1")
                        {
                            Microsoft.Office.Interop.Excel.Worksheet xlWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkbook.Sheets["dgBody1"];
                            Microsoft.Office.Interop.Excel.Range xlRange = xlWorksheet.UsedRange;
                            FillingValuesToChargesDeductionsBody(xlRange, filePath, sheet.Name);
                        }
                        else if (sheet.Name == "dgBody2")
                        {
                            Microsoft.Office.Interop.Excel.Worksheet xlWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkbook.Sheets["dgBody2"];
                            Microsoft.Office.Interop.Excel.Range xlRange = xlWorksheet.UsedRange;
                            FillingValuesToPaymentsBody(xlRange, filePath, sheet.Name);
                        }
                    }
                    // Close is called with SaveChanges true, so the workbook is saved before Excel
                    // quits.
                    xlWorkbook.Close(true, Type.Missing, Type.Missing);
                    xlApp.Quit();
                }
            }
            catch (Exception exc)
            {
                msh.MessageBox(MessageType.Warning, exc.Message);
            }
        }

        /// <summary>
        /// Replaces the charges and deductions list with the rows from the sheet. The columns are
        /// mapped from the grid of the ChargesDeductionsUC. The template row and the defaults array
        /// (current time, 0.00, empty master data, empty string) are handed to ih.GetDataFromExcel.
        /// </summary>
        private void FillingValuesToChargesDeductionsBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._chargesDeductionDataSource.Clear();
            ChargesDeductionsUC cduc = GetChargesDeductionsUC();
            List<ChargesDeductionData> cdList = ((List<object>)ih.GetDataFromExcel(fileName, range, cduc.dgBody, new ChargesDeductionData(_viewModel._headerData.Date,
                _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1"), new object[] { DateTime.Now, 0.00M, new CommonMstData(), "" }, sheetName)).Cast<ChargesDeductionData>().ToList();
            if (cdList != null && cdList.Count > 0)
            {
                // Select followed by ToList only forces the lambda to run on each row. It stamps
                // every row with the header exchange rate, date and tax class and with transaction
                // type "1", overriding whatever the sheet held.
                cdList.Select(x =>
                {
                    x.ExchangeRate = _viewModel._headerData.ExchangeRate;
                    x.Date = _viewModel._headerData.Date;
                    x.TaxClass = _viewModel._headerData.TaxClass;
                    x.TransactionType = "1";
                    return x;
                }).ToList();
                // Only rows with an account Id above 0 and a positive charge or deduction are
                // kept; a row with both amounts at 0 is dropped. This replaces the collection
                // object instead of refilling the one cleared above.
                _viewModel._chargesDeductionDataSource = new System.Collections.ObjectModel.ObservableCollection<ChargesDeductionData>(cdList.Where(x => x.Account.Id > 0 &&
                (x.Charges > 0 || x.Deductions > 0)).ToList());
            }
            // An empty row is always appended, even when nothing was imported, so the grid keeps a
            // blank line for entry. The summary is then recalculated.
            _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass,
                "1"));
            _viewModel.UpdateChargedDeductionsSummary();
        }

        private void FillingValuesToPaymentsBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._paymentsDataSource.Clear();
            PaymentsUC pduc = GetPaymentsUC();
            // Payments are mapped from the PaymentsUC grid with no defaults array. Only rows with
            // an account Id above 0 and an Amount above 0 are kept, then an empty row is appended
            // and the payments summary is updated.
            List<PaymentsData> payList = ((List<object>)ih.GetDataFromExcel(fileName, range, pduc.dgBody, new PaymentsData(), null, sheetName)).Cast<PaymentsData>().ToList();
            if (payList != null && payList.Count > 0)
            {
                _viewModel._paymentsDataSource = new System.Collections.ObjectModel.ObservableCollection<PaymentsData>(payList.Where(x => x.Account.Id > 0 && x.Amount > 0).ToList());
            }
            _viewModel._paymentsDataSource.Add(new PaymentsData());
            _viewModel.UpdatePaymentsSummary();
        }

        /// <summary>
        /// Fills the item grid from the sheet, branch-wise for the header branch. The two options
        /// choose the account groups used to resolve names. ShowOnlySuppliersInPurchase picks
        /// supplier accounts or all parties, each with cash, bank and OD accounts.
        /// EnableIntegratedInventory picks the purchase-with-inventory group or the medicine
        /// purchase accounts type id. bodyArgs supplies the view model as the constructor argument
        /// for each row.
        /// </summary>
        public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._bodyDataSource.Clear();
            object[] bodyArgs = new object[] { _viewModel };
            List<MedicinesPurchaseVouchersBodyData> mpvdList = new List<MedicinesPurchaseVouchersBodyData>();
            if (LoginUserOptions.ShowOnlySuppliersInPurchase == true)
            {
                if (LoginUserOptions.EnableIntegratedInventory == true)
                    mpvdList = ((List<object>)ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new MedicinesPurchaseVouchersBodyData(_viewModel), (object)bodyArgs,
                        sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup)).Cast<MedicinesPurchaseVouchersBodyData>().ToList();
                else
                    mpvdList = ((List<object>)ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new MedicinesPurchaseVouchersBodyData(_viewModel), bodyArgs,
                        sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId._MEDICINESPURCHASEACCS))).Cast<MedicinesPurchaseVouchersBodyData>().ToList();
            }
            else
            {
                if (LoginUserOptions.EnableIntegratedInventory == true)
                    mpvdList = ((List<object>)ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new MedicinesPurchaseVouchersBodyData(_viewModel), (object)bodyArgs,
                        sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup)).Cast<MedicinesPurchaseVouchersBodyData>().ToList();
                else
                    mpvdList = ((List<object>)ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new MedicinesPurchaseVouchersBodyData(_viewModel), bodyArgs,
                            sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId._MEDICINESPURCHASEACCS))).Cast<MedicinesPurchaseVouchersBodyData>().ToList();
            }
            if (mpvdList != null && mpvdList.Count > 0)
            {
                // Rows without a product or with Qty 0 are dropped, including rows that carry only
                // a free quantity.
                _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<MedicinesPurchaseVouchersBodyData>(mpvdList.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList());
            }
            _viewModel._bodyDataSource.Add(new MedicinesPurchaseVouchersBodyData(_viewModel));
            // When purchase accounts are not set per product, every row gets the header contra
            // account, including the appended empty row.
            if (LoginUserOptions.EnableProductWisePurchaseAccounts == false)
            {
                _viewModel._bodyDataSource.Select(x =>
                {
                    x.ContraAccount = _viewModel._headerData.ContraAccount;
                    return x;
                }).ToList();
            }
            // ItemsSource is set to null first so the grid rebinds to the new collection object,
            // then the footer totals are recalculated from it.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// OK loads the chosen voucher for viewing; cancelling the dialog refreshes the screen
        /// instead.
        /// </summary>
        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow netw = new NewEditTransactionWindow(_fmData, "View Transaction");
            netw.txtVoucherNo.Focus();
            netw.cwin.ShowDialog();
            if (netw.cwin.OKClicked == true)
            {
                ViewMechanism(netw.VoucherSeries, netw.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Loads a voucher read-only. The barcode button is hidden, the voucher is loaded through
        /// EditProcess and the last voucher number is shown. A non-empty status leaves edit mode
        /// off and sets the session's view flag. An empty status refreshes the screen. An invalid
        /// number or series does nothing, and the dialog is not reopened.
        /// </summary>
        private void ViewMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                btnBarcode.Visibility = Visibility.Collapsed;
                string viewStatus = EditProcess(editVoucherSeries, editVoucherNo);
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(viewStatus))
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

        private int ManualVoucherTransactionProcess()
        {
            // An edit in progress is discarded first so the manual voucher starts from a cleared
            // form; the result is always 1.
            if (editMode == true)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }

            ManuVoucherProcess();
            return 1;
        }

        /// <summary>
        /// Builds the voucher series from the menu item, header date and the branch and executive
        /// series text. ch.ManualVoucherProcess then returns the chosen number, the series and
        /// whether save or print was clicked.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            ManualVoucherNoData manualVoucherNoData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (manualVoucherNoData.saveClicked == true || manualVoucherNoData.printClicked == true)
            {
                // The header number and series are overwritten whenever save or print was clicked,
                // even if the returned number is 0.
                _viewModel._headerData.VoucherNo = manualVoucherNoData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = manualVoucherNoData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manualVoucherNoData.VoucherSeries;
                // ManualVoucher is 1 only while the save or print runs. Afterwards it is reset to
                // 0, together with voucherNo and editMode, whatever the outcome.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (manualVoucherNoData.saveClicked == true)
                    {
                        int chk = SaveTransaction();
                    }
                    else if (manualVoucherNoData.printClicked == true)
                    {
                        bool isPrinted = PrintTransaction();
                    }
                }
            }
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }


        private void txtCostingExRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // A costing exchange rate left at 0 becomes 1 when the field loses focus, so the rate
            // is never stored as 0.
            if (_viewModel._headerData.CostingExchangeRate == 0)
            {
                _viewModel._headerData.CostingExchangeRate = 1;
            }
        }

        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // The same rule as for the costing rate: an exchange rate of 0 becomes 1 when the
            // field loses focus.
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        private void GetStorageBinsList()
        {
            // Bins are loaded, excluding damaged ones, only when a branch with an Id above 0 and a
            // location with an Id above 0 are selected. Otherwise the list is emptied, and the
            // combo box is rebound in both cases.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }
    }
}
