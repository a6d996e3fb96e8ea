/*
 * Cancels, deletes and views saved purchase vouchers, imports voucher rows from an Excel workbook,
 * and runs manual voucher numbering for the purchase voucher screen, along with resets and small
 * field handlers. The cancel and delete flows open a dialog for a voucher series and number. They
 * then run a chain of server-side checks before the cancellation or deletion call, and reopen the
 * dialog when the entry is invalid or the call returns 3. The import reads worksheets by name and
 * replaces the view model's body, charges/deductions and payments collections. Each of those
 * collections ends with one blank row, and the totals are recalculated afterwards. All methods
 * share the `_viewModel` collections, the `editMode` flag and the `dgBody` grid, whose ItemsSource
 * must be reassigned whenever its collection is replaced.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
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
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using MessageBox = System.Windows.MessageBox;
using BrivaVio;
using System.Windows.Controls.Primitives;
using Newtonsoft.Json;
using GarlaRex.ControlFactory;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseVouchersUC.xaml
    /// </summary>
    public partial class PurchaseVouchersUC : UserControl,ITransaction
    {
        /// <summary>
        /// Resets header state for a new entry: it clears both date pickers and the text fields,
        /// zeroes the footer discount, TDS, IC and TCS amounts, clears the copy-voucher box and
        /// leaves edit mode.
        /// </summary>
        private void ClearingHeaderValues()
        {
            dpDate.ClearSelDate();
            dpExpiryDate.ClearSelDate();
            _viewModel.ClearingTextFields();
            _viewModel._footerData.BillDisc = 0;
            _viewModel._footerData.BillDiscRate = 0;
            _viewModel._footerData.AfterTDS = 0;
            _viewModel._footerData.TDSAmounttoDeduct = 0;
            _viewModel._footerData.ICValue = 0;
            _viewModel._footerData.TCSAmount = 0;
            editedFooterBalance = 0;
            txtCopyVNo.Clear();
                atEditMode = false;
            // NonInventory and COTQ are not zeroed; they go back to the values kept from the
            // screen configuration.
            _viewModel._headerData.NonInventory = _viewModel._headerData.NonInventoryForConfiguration;
            _viewModel._headerData.COTQ = _viewModel._headerData.COTQForConfiguration;
            _viewModel._headerData.ManualTaxes = 0;
        }
        public void SetConfigurationDefaultValues()
        {
            // A null or childless configuration leaves every field as it is.
            if (screenConfigXElement != null && screenConfigXElement.HasElements)
            {
                foreach (var sxe in screenConfigXElement.Elements())
                {
                    // Only the "Header" element is read; every other child of the configuration is
                    // ignored.
                    if (sxe.Name.ToString() == "Header")
                    {
                        List<XElement> headerControls = sxe.Elements().ToList();
                        // The same header control list is applied to each panel in turn; the
                        // summary panel gets its defaults on the footer data rather than the
                        // header data.
                        ch.SetDefaultValuesForHeaderFields(headerControls, _viewModel._headerData, wpHeader);
                        ch.SetDefaultValuesForHeaderFields(headerControls, _viewModel._headerData, wpConsignmentNoFill);
                        ch.SetDefaultValuesForHeaderFields(headerControls, _viewModel._footerData, wpSummary);
                        ch.SetDefaultValuesForHeaderFields(headerControls, _viewModel._headerData, wpSerialNo);

                        // The product details panel only gets defaults when garments or footwear
                        // is enabled.
                        if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                        {
                            ch.SetDefaultValuesForHeaderFields(headerControls, _viewModel._productDetailsData, wpProductsDetails);
                        }
                        
                    }
            
                }
            }
        }
        private void ClearingAccountsBodyValues()
        {
            // The view model may hold a new body collection after its reset, so the grid is
            // rebound to it straight away.
            _viewModel.ClearingAccountsBodyValues();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel._chargesDeductionDataSource.Clear();
            // Focus only moves into the body grid outside edit mode.
            if (!editMode)
            {
                ch.GotFocusToBodyDataGrid(dgBody);
            }
        }
        private void CancelMechanism()
        {
            // Opens the "Cancel Transaction" dialog and, on OK, runs the checks in order: the
            // voucher must not be cancelled already, no pendings may have been executed against
            // it, the voucher delete validation must pass, and then the input quantity validation
            // must pass. Only then does it call the two-argument overload.
            NewEditTransactionWindow ndw = new NewEditTransactionWindow(_fmData, "Cancel Transaction");

            ndw.txtVoucherNo.Focus();
            ndw.cwin.ShowDialog();
            if (ndw.cwin.OKClicked)
            {
                // A zero voucher number or an empty series after OK reopens the dialog by
                // recursion. Each retry adds a call frame.
                if (ndw.VoucherNo > 0 && !string.IsNullOrEmpty(ndw.VoucherSeries))
                {
                    if (ch.CheckForVoucherCancellation(ndw.VoucherSeries, ndw.VoucherNo, _fmData.MenuItemId))
                    {
                        int pendExeCount = ch.CheckPendingsExecuted(ndw.VoucherSeries, ndw.VoucherNo, _fmData.MenuItemId);
                        if (pendExeCount == 0)
                        {
                            if(new VoucherDataHelper().VoucherDeleteValidation(ndw.VoucherSeries, ndw.VoucherNo, _fmData.MenuItemId))
                            {
                                if (ValidationForAccountingInputQtyEditAndDelete(ndw.VoucherSeries, ndw.VoucherNo, "delete"))
                                {
                                    CancelMechanism(ndw.VoucherSeries, ndw.VoucherNo);
                                }
                            }
                            else
                            {
                                // The voucher delete validation failed; the message names the
                                // voucher with its series character.
                                var msg = vsnd.GetVoucherSeriesNoWithCharacter(ndw.VoucherSeries, ndw.VoucherNo);
                                msh.MessageBox(MessageType.Message, "Transaction '" + msg + "' can not be deleted \n because of some of the products were sold.");
                            }
                        }
                        else
                        {
                            // A non-zero count of executed pendings stops the cancellation, and
                            // the formatted voucher number is passed to
                            // GetLinkedTransactionWindowUC.
                            var str = vsnd.GetVoucherSeriesNoWithCharacter(ndw.VoucherSeries, ndw.VoucherNo);
                            GetLinkedTransactionWindowUC pulw = new GetLinkedTransactionWindowUC(str, false, _fmData.MenuItemId);
                        }
                    }
                    else
                    {
                        var str = vsnd.GetVoucherSeriesNoWithCharacter(ndw.VoucherSeries, ndw.VoucherNo);
                        msh.MessageBox(MessageType.Message, "Transaction '" + str + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }
        /// <summary>
        /// Runs the cancellation itself and repeats none of the checks above, so callers must run
        /// them first. A result of 3 reopens the cancel dialog. A result of 1 fetches the voucher's
        /// cancellation XElement and sends it to the cancellation insert and status update. Any
        /// other result does nothing further.
        /// </summary>
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                // The accounting deletion validation procedure name is passed here, the same one
                // the delete flow uses.
                int rValue = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.AccountingDeletionValidation.ToString());
                if (rValue == 3)
                {
                    CancelMechanism();
                }
                else if (rValue == 1)
                {
                    var cancelxelementForUpdate = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    // No cancellation data is written when no XElement comes back.
                    if (cancelxelementForUpdate != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cancelxelementForUpdate, SPName.AccountingVoucherCancellation.ToString(), TransType.AccountingCancellation.ToString(), _fmData);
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
            // The delete dialog is seeded with the current header date; closing it without OK does
            // nothing.
            NewDeleteTransactionWindow dw = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);

            dw.txtVoucherNo.Focus();
            dw.cwin.ShowDialog();
            if (dw.cwin.OKClicked)
            {
                DeleteMechanism(dw.VoucherSeries, dw.VoucherNo);
            }
        }
        /// <summary>
        /// Runs the same checks as the cancel flow except the already-cancelled one, then deletes.
        /// A result of 3 from the deletion call reopens the delete dialog. Any other result
        /// refreshes the screen.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries)) 
            {
                int pendExeCount = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo,_fmData.MenuItemId);
                if (pendExeCount == 0)
                {
                    if(new VoucherDataHelper().VoucherDeleteValidation(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId))
                    {
                        if (ValidationForAccountingInputQtyEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                        {
                            int fValue = ch.TransactionsDeletionProcessForAccounting(_fmData,deleteVoucherSeries, deleteVoucherNo, SPName.AccountingDeletionValidation.ToString()); 
                            if (fValue == 3)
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
                        var msg = vsnd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                        msh.MessageBox(MessageType.Message, "Transaction '" + msg + "' can not be deleted \n because of some of the products were sold.");
                    }
                }
                else
                {
                    var str = vsnd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    GetLinkedTransactionWindowUC pulw = new GetLinkedTransactionWindowUC(str, false, _fmData.MenuItemId);
                }
            }
            else
            {
                // An invalid number or an empty series reopens the dialog, as in the cancel flow.
                DeleteMechanism();
            }
          
        }
        /// <summary>
        /// Asks the database whether the voucher's input quantities are already consumed. It sends
        /// `&lt;Voucher&gt;&lt;VoucherData MenuItemId=… VoucherNo=…/&gt;&lt;/Voucher&gt;`, where
        /// VoucherNo is the series-and-number string. `delOredit` is only used as the verb in the
        /// message.
        /// </summary>
        private bool ValidationForAccountingInputQtyEditAndDelete(string vs, int vn, string delOredit)
        {
            var str = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
            var xelement = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VoucherNo", str)));
            string rValue = string.Empty;
            // With RMA enabled the purchase-voucher procedure is used and its message speaks of
            // barcodes; otherwise the common procedure is used and the message speaks of products.
            if (LoginUserOptions.EnableRMA)
            {
                rValue = dch.GetResultFromDataBase(SPName.PurchaseVouchersInputQtyEditAndDeleteValidation.ToString(), xelement, TransType.PurchaseVouchersInputQtyEditAndDeleteValidation.ToString());
                // Three outcomes: "1" blocks with a message, an empty result blocks without one,
                // and any other value allows. For example, "0" returns true, while an empty string
                // returns false and shows nothing.
                if (!string.IsNullOrEmpty(rValue))
                {
                    if (rValue == "1")
                    {
                        var msg = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
                        msh.MessageBox(MessageType.Message, "You can't " + delOredit + " this transaction " + msg + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                rValue = dch.GetResultFromDataBase(SPName.CommonSPForInputQtyEditAndDeleteValidation.ToString(), xelement, TransType.CommonSPForInputQtyEditAndDeleteValidation.ToString());
                if (!string.IsNullOrEmpty(rValue))
                {
                    if (rValue == "1")
                    {
                        var msg = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
                        msh.MessageBox(MessageType.Message, "You can't " + delOredit + " this transaction " + msg + " because some of the products were sold or used.");
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
           
        }
        private void ImportFromExcelProcess()
        {
            try
            {
                // An empty file name, meaning the dialog was dismissed, skips the whole import.
                string filename = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(filename))
                {
                    //Creates a new Excel Application
                    Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
                    //Load the desired Workbook
                     Workbook wb = excel.Workbooks.Open(filename);
                    //Reads file lines
                    foreach (Worksheet sheet in wb.Worksheets)
                    {
                        // Sheets are matched by name. A sheet named like the body grid fills the
                        // main body, "dgBody1" fills charges/deductions and "dgBody2" fills
                        // payments. Sheets with other names are ignored.
                        if (sheet.Name == dgBody.Name.ToString())
                        {
                            Worksheet ws = wb.Sheets[dgBody.Name.ToString()];
                            Range rg =ws.UsedRange;
                            FillingValuesToBody(rg, filename, sheet.Name);
                        }
                        else if(sheet.Name=="dgBody1")
                        {
                            Worksheet ws = wb.Sheets["dgBody1"];
                            Range rg = ws.UsedRange;
                            FillingValuesToChargesDeductionsBody(rg, filename, sheet.Name);
                        }
                        else if (sheet.Name == "dgBody2")
                        {
                            Worksheet ws = wb.Sheets["dgBody2"];
                            Range rg = ws.UsedRange;
                            FillingValuesToPaymentsBody(rg, filename, sheet.Name);
                        }
                        
                    }
                    // Passing true to Close saves the workbook before the Excel instance quits.
                    wb.Close(true);
                    excel.Quit();
                   
                }

            }
            catch (Exception lException)
            {
                // Any failure while opening or reading the workbook is shown to the user as an
                // error message instead of propagating.
                msh.MessageBox(MessageType.Error, lException.Message);
            }
        }

        private  void FillingValuesToChargesDeductionsBody(Range range, string fileName, string sheetName)
        {
            // Clears the existing charges first, so the import replaces them instead of appending
            // to them.
            _viewModel._chargesDeductionDataSource.Clear();
            ChargesDeductionsUC chargesUC = GetChargesDeductionsUC();
            // Extra values handed to the Excel reader alongside the template row: the current
            // time, a zero decimal, an empty master record and an empty string.
            object[] objects = new object[] { DateTime.Now, 0m, new CommonMstData(), string.Empty };
            var lists = ((List<object>)ih.GetDataFromExcel(fileName, range, chargesUC.dgBody, new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1"), objects, sheetName)).Cast<ChargesDeductionData>().ToList();
            if (lists != null && lists.Count > 0)
            {
                // Select is used only to overwrite each row's exchange rate, date, tax class and
                // transaction type with the header's values. ToList forces it to run.
                lists.Select(x =>
                {
                    x.ExchangeRate = _viewModel._headerData.ExchangeRate;
                    x.Date = _viewModel._headerData.Date;
                    x.TaxClass = _viewModel._headerData.TaxClass;
                    x.TransactionType = "1";
                    return x;
                }).ToList();
                // Keeps only rows that have an account and a positive charge or deduction. If
                // nothing was read, the cleared collection stays in place.
                _viewModel._chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>(lists.Where(x => x.Account.Id > 0 && (x.Charges > 0 || x.Deductions > 0)).ToList());
            }
            // One blank row is appended in every case, even when no rows were imported.
            _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1"));
            _viewModel.UpdateChargedDeductionsSummary();

        }
        private void FillingValuesToPaymentsBody(Range range, string fileName, string sheetName)
        {
            _viewModel._paymentsDataSource.Clear();
            PaymentsUC paymentsUC = GetPaymentsUC();
            // Payments are read with no extra values, using an empty PaymentsData as the template
            // row.
            var lists = ((List<object>)ih.GetDataFromExcel(fileName, range, paymentsUC.dgBody, new PaymentsData(),null, sheetName)).Cast<PaymentsData>().ToList();
            if (lists != null && lists.Count > 0)
            {
                // Keeps rows that have an account and a positive amount. For example, 4 rows read
                // with one zero amount become 3 kept rows, plus the blank row added below.
                _viewModel._paymentsDataSource = new ObservableCollection<PaymentsData>(lists.Where(x => x.Account.Id > 0 && x.Amount > 0).ToList());
            }
            _viewModel._paymentsDataSource.Add(new PaymentsData());
            _viewModel.UpdatePaymentsSummary();

        }
        /// <summary>
        /// Replaces the main body grid with rows read from the sheet. The rows are resolved against
        /// the header branch and against one account group and one product group chosen by two
        /// login options.
        /// </summary>
        public void FillingValuesToBody(Range range, string fileName, string sheetName)
        {

            _viewModel._bodyDataSource.Clear();
            object[] objects = new object[] { _viewModel };
            var lists = new List<PurchaseVouchersBodyData>();
            // Account rows come from the supplier group when only suppliers are shown in purchase,
            // and from the wider party group otherwise. Both groups include cash, bank and OD
            // accounts.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    // With integrated inventory the product group is the
                    // purchase-accounts-with-inventory group; otherwise it is the single
                    // InventoryID type.
                    lists = ((List<object>)ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel), objects, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup)).Cast<PurchaseVouchersBodyData>().ToList();
                }
                else
                {
                    lists = ((List<object>)ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel), objects, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId.InventoryID))).Cast<PurchaseVouchersBodyData>().ToList();
                }

            }
            else
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    lists = ((List<object>)ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel), objects, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup)).Cast<PurchaseVouchersBodyData>().ToList();
                }
                else
                {
                    lists = ((List<object>)ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new PurchaseVouchersBodyData(_viewModel), objects, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.InventoryID))).Cast<PurchaseVouchersBodyData>().ToList();
                }
            }
            if (lists != null && lists.Count > 0)
            {
                // Rows without a product or with a quantity of 0 or less are dropped. For example,
                // 5 sheet rows with 2 at zero quantity leave 3 rows, and 4 after the blank row is
                // appended.
                _viewModel._bodyDataSource = new ObservableCollection<PurchaseVouchersBodyData>(lists.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList());
            }
            _viewModel._bodyDataSource.Add(new PurchaseVouchersBodyData(_viewModel));
            // Unless purchase accounts are chosen per product, every row, including the blank one,
            // takes the header's contra account.
            if (!LoginUserOptions.EnableProductWisePurchaseAccounts)
            {
                _viewModel._bodyDataSource.Select(x =>
                {
                    x.ContraAccount = _viewModel._headerData.ContraAccount;
                    return x;
                }).ToList();
            }
            // Setting ItemsSource to null first forces the grid to rebind to the new collection.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel.UpdateFooterData();
        }

      
        /// <summary>
        /// OK in the "View Transaction" dialog loads the voucher; dismissing the dialog refreshes
        /// the screen.
        /// </summary>
        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow ndw = new NewEditTransactionWindow(_fmData, "View Transaction");

            ndw.txtVoucherNo.Focus();
            ndw.cwin.ShowDialog();
            if (ndw.cwin.OKClicked)
            {
                ViewMechanism(ndw.VoucherSeries, ndw.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
            
        }
       
        /// <summary>
        /// An invalid number or an empty series does nothing here. Otherwise the barcode button is
        /// hidden and the voucher is loaded through EditProcess.
        /// </summary>
        private void ViewMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                btnBarcode.Visibility = Visibility.Collapsed;
                string rValue = EditProcess(editVoucherSeries, editVoucherNo);
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                // A non-empty result from EditProcess means the voucher loaded. The screen then
                // leaves edit mode and the session is flagged as viewing a transaction. An empty
                // result refreshes the screen.
                if (!string.IsNullOrEmpty(rValue))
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
        /// Leaves any active edit first by clearing the screen and restoring the last-voucher
        /// colour. It always returns 1, whatever the dialog outcome.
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

            // The series is built from the menu item, header date, branch series text and
            // executive series text. The other slots are passed empty or zero.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            ManualVoucherNoData manVoucherNo = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            // Closing the manual number dialog without save or print leaves the header voucher
            // number and series unchanged.
            if (manVoucherNo.saveClicked || manVoucherNo.printClicked)
            {
                _viewModel._headerData.VoucherNo = manVoucherNo.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = manVoucherNo.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manVoucherNo.VoucherSeries;

                // ManualVoucher is set to 1 only for the save or print call that follows, and only
                // when the chosen number is positive.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (manVoucherNo.saveClicked)
                    {
                        int stValue = SaveTransaction();
                    }
                    else if (manVoucherNo.printClicked)
                    {
                        bool stValue = PrintTransaction();
                    }
                }
            }
            // Runs on every path, so the manual flag, the voucher number field and edit mode are
            // always reset afterwards. The series fields keep whatever the dialog returned.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }


        private void txtCreditDays_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selects the whole credit days text on focus so that typing replaces it.
            txtCreditDays.Focus();
            txtCreditDays.SelectAll();
        }

        private void txtCostingExRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // A zero costing rate is replaced by 1 when the box loses focus; every other value,
            // including a negative one, is kept as typed.
            if (_viewModel._headerData.CostingExchangeRate == 0)
            {
                _viewModel._headerData.CostingExchangeRate = 1;
            }
        }
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same rule for the exchange rate: 0 becomes 1 and every other value is kept.
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }
        private void GetStorageBinsList()
        {
            // Bins load only when a branch with an Id above zero and a location with an Id above
            // zero are both set; otherwise the list is emptied. The combo box is rebound in both
            // cases.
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
        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            // With more than one row, only rows whose PendingTypeId is 0 are kept. A grid holding
            // a single row is left as it is.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                _viewModel._bodyDataSource = new ObservableCollection<PurchaseVouchersBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList());
                dgBody.ItemsSource = _viewModel._bodyDataSource;
          // The filtered rows form a new collection, so in RMA edit mode the non-editable body
          // fields are applied again.
          if(LoginUserOptions.EnableRMA && editMode) abh.SetNonEditableFieldsInBody(_viewModel._bodyDataSource, dgBody);
            }
            // Footer totals are recalculated even when no rows were removed.
            _viewModel.UpdateFooterData();
        }




        #region PendingOrders
        private void btnPendingOrdersAdv_Click(object sender, RoutedEventArgs e)
        {
            // Runs the pending-orders flow for advance purchase orders with their receivable
            // pending type.
            DoPendingsProcessForPOAdvance( PendingType.POPendingsOutAdvanceReceivable,(int)MenuItemId.PurchaseOrdersAdvance);
        }

        #endregion
     

        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {

            // The helper's result replaces the attachment data held by the view model.
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }

        private void btnGetReceipts_Click(object sender, RoutedEventArgs e)
        {
          
        }

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            // Builds one sample workbook from three grids in this order: the main body,
            // charges/deductions and payments. These are the same three grids that
            // ImportFromExcelProcess fills.
            ChargesDeductionsUC chargesUC = GetChargesDeductionsUC();
            PaymentsUC paymentsUC = GetPaymentsUC();
            GenerateSampleFile gsf = new GenerateSampleFile();
            var dataGridList = new List<DataGrid>();
            dataGridList.Add(dgBody);
            dataGridList.Add(chargesUC.dgBody);
            dataGridList.Add(paymentsUC.dgBody);
            gsf.GenerateSampleFileForTransactionsWithTabs(dataGridList, "Purchase Vouchers Sample File");
        }
    }
}
