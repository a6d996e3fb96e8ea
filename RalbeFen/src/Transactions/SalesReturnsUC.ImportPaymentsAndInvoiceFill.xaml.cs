/*
 * Imports sales-return lines, charges/deductions and payments from an Excel workbook into the view
 * model's collections, and handles the dialogs and toggles around them: charges, payments, bills
 * adjustment, attachments, add-products, barcode save, fill-balance and the against-invoice-number
 * mode. Every handler reads and replaces state held on _viewModel, chiefly the header data and the
 * body, payments, charges/deductions and bills-adjustment collections, so the footer and summary
 * updates have to run after a collection is swapped. Import starts when the Import checkbox sets
 * Import to 1, which shows the Browse button. Browse opens the workbook and sends each worksheet,
 * by name, to the matching filler method. Against-invoice mode locks the product and pricing
 * columns. ValidInvoiceNo then parses the typed number before the body is filled from that
 * invoice.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using Excel = Microsoft.Office.Interop.Excel;
using FensaLia;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Transactions
{
    public partial class SalesReturnsUC : UserControl, ITransaction, ITransEInv
    {
        #region ImportFromExcel

        /// <summary>
        /// Asks the user for a file and does nothing if the returned path is null or empty.
        /// Otherwise it opens the workbook through Excel interop and walks every worksheet in
        /// workbook order. A sheet named like the body grid goes to the body filler, "dgBody1" to
        /// charges/deductions and "dgBody2" to payments. Sheets with any other name are skipped.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            // Any exception from opening, reading or filling is shown as an information message
            // instead of propagating, after the finally block below has closed Excel.
            try
            {
                var fileName = ih.OpenDialogBox();

                if (!string.IsNullOrEmpty(fileName))
                {
                    Excel.Application appExcel = new Excel.Application();
                    Microsoft.Office.Interop.Excel.Workbook xlWorkBook = null;
                    // The inner try/finally closes the workbook without saving and quits the Excel
                    // application even when one of the fillers throws partway through the sheets.
                    try
                    {
                    xlWorkBook = appExcel.Workbooks.Open(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    foreach (var item in xlWorkBook.Worksheets.Cast<Excel.Worksheet>())
                    {
                        // The first match is against the body grid's Name property, so renaming
                        // that control changes which sheet is read as body lines.
                        if (item.Name == this.dgBody.Name.ToString())
                        {
                            Excel.Worksheet xlWorkSheet = (Excel.Worksheet)xlWorkBook.Sheets[this.dgBody.Name.ToString()];
                            // UsedRange spans only the block of cells Excel considers in use, so
                            // blank rows and columns outside it are not passed on.
                            Excel.Range range = xlWorkSheet.UsedRange;
                            FillingValuesToBody(range, fileName, item.Name);
                        }
                        else if (item.Name == "dgBody1")
                        {
                            Excel.Worksheet xlWorkSheet = (Excel.Worksheet)xlWorkBook.Sheets["dgBody1"];
                            Excel.Range range = xlWorkSheet.UsedRange;
                            FillingValuesToChargesDeductionsBody(range, fileName, item.Name);
                        }
                        else if (item.Name == "dgBody2")
                        {
                            Excel.Worksheet xlWorkSheet = (Excel.Worksheet)xlWorkBook.Sheets["dgBody2"];
                            Excel.Range range = xlWorkSheet.UsedRange;
                            FillingValuesToPaymentsBody(range, fileName, item.Name);
                        }
                    }
                    }
                    finally
                    {
                        if (xlWorkBook != null) xlWorkBook.Close(false, Type.Missing, Type.Missing);
                        if (appExcel != null) appExcel.Quit();
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds the body lines from a worksheet range. The rows are parsed by
        /// ih.GetDataFromExcelBranchWise, using dgBody's columns as the layout and the header
        /// branch for lookups. Only rows with a positive product id and a positive quantity are
        /// kept, so a row with Qty 0 or an unresolved product is dropped. A blank trailing row is
        /// then added, contra accounts are applied, the grid is rebound and the footer totals are
        /// recomputed.
        /// </summary>
        public void FillingValuesToBody(Excel.Range range, string fileName, string sheetName)
        {
            // The existing collection is cleared first; when nothing usable is parsed, this
            // cleared instance stays in place and receives only the blank row.
            _viewModel._bodyDataSource.Clear();
            List<SalesInvoicesBodyData> si = new List<SalesInvoicesBodyData>();
            // ShowOnlyCustomersInSales decides which account group lookups are resolved against:
            // customer accounts or all parties, each together with cash, bank and OD accounts.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                si = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new SalesInvoicesBodyData(_viewModel), new object[] { _viewModel }, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.SledgerMstId)).Cast<SalesInvoicesBodyData>().ToList();
            else
                si = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new SalesInvoicesBodyData(_viewModel), new object[] { _viewModel }, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.SledgerMstId)).Cast<SalesInvoicesBodyData>().ToList();
            if (si != null && si.Count > 0)
            {
                // The filtered rows go into a new collection instance, which is why dgBody must be
                // rebound below.
                _viewModel._bodyDataSource = new ObservableCollection<SalesInvoicesBodyData>(si.Select(x => x).Where(x => x.Product.Id > 0 && x.Qty > 0).ToList());
            }
            // A trailing empty line is always appended, so the grid has an entry row even after an
            // empty or fully filtered import.
            _viewModel._bodyDataSource.Add(new SalesInvoicesBodyData(_viewModel));

            // When product-wise sales accounts are off, every line, including the blank one, takes
            // the header's contra account; the Select plus ToList only forces that assignment to
            // run.
            if (!LoginUserOptions.EnableProductWiseSalesAccounts)
            {
                _viewModel._bodyDataSource.Select(x =>
                {
                    x.ContraAccount = _viewModel._headerData.ContraAccount; return x;
                }).ToList();
            }
            // Setting ItemsSource to null before reassigning makes the grid drop its old binding
            // and pick up the new collection instance.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;

            _viewModel.UpdateFooterData();
        }
        #endregion
        /// <summary>
        /// Parses a payments sheet. A PaymentsUC built by GetPaymentsUC is used only for its grid's
        /// column layout, which includes the extra Ref Bill No column. Rows with a positive account
        /// id and a positive amount are kept, a blank PaymentsData is appended and the payments
        /// summary is recomputed. No grid is rebound here.
        /// </summary>
        private void FillingValuesToPaymentsBody(Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._paymentsDataSource.Clear();
            PaymentsUC paymentsUC = GetPaymentsUC();
            List<PaymentsData> pi = ih.GetDataFromExcel(fileName, range, paymentsUC.dgBody, new PaymentsData(), null, sheetName).Cast<PaymentsData>().ToList();
            if (pi != null && pi.Count > 0)
            {
                _viewModel._paymentsDataSource = new ObservableCollection<PaymentsData>(pi.Select(x => x).Where(x => x.Account.Id > 0 && x.Amount > 0).ToList());
            }
            _viewModel._paymentsDataSource.Add(new PaymentsData());
            _viewModel.UpdatePaymentsSummary();
        }
        /// <summary>
        /// Parses a charges/deductions sheet through the column layout of a ChargesDeductionsUC
        /// built by GetChargesDeductionsUC. After parsing, every row gets the header's exchange
        /// rate, date and tax class and the type "2". A row survives when its account id is
        /// positive and either charges or deductions is positive, so charges 0 with deductions 5 is
        /// kept. A blank row carrying the same header values is then appended.
        /// </summary>
        private void FillingValuesToChargesDeductionsBody(Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._chargesDeductionDataSource.Clear();
            ChargesDeductionsUC cdUC = GetChargesDeductionsUC();
            // The template row is built from header values, while the argument array holds a fresh
            // date, 0, an empty master and an empty string; whatever the parsed rows receive, the
            // loop below resets those four fields from the header.
            List<ChargesDeductionData> cdi = ih.GetDataFromExcel(fileName, range, cdUC.dgBody, new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"), new object[] { DateTime.Now, 0m, new CommonMstData(), string.Empty }, sheetName).Cast<ChargesDeductionData>().ToList();
            if (cdi != null && cdi.Count > 0)
            {
                cdi.Select(x =>
                {
                    x.ExchangeRate = _viewModel._headerData.ExchangeRate;
                    x.Date = _viewModel._headerData.Date;
                    x.TaxClass = _viewModel._headerData.TaxClass;
                    x.TransactionType = "2";//for taxmst id sales type is is 2
                    return x;
                }).ToList();
                _viewModel._chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>(cdi.Select(x => x).Where(x => x.Account.Id > 0 && (x.Charges > 0 || x.Deductions > 0)).ToList());
            }
            // The trailing entry row is created with the current header values, so a line typed
            // into it starts with the same rate, date and tax class as the imported ones.
            _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"));
            _viewModel.UpdateChargedDeductionsSummary();
        }
        /// <summary>
        /// An exchange rate of 0 is treated as unset and becomes 1 when the field loses focus; any
        /// other value, negatives included, is left as typed.
        /// </summary>
        private void txtExchangeRate_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        /// <summary>
        /// Opens the charges/deductions dialog seeded with the header rate, date, tax class and
        /// type "2". When rows already exist, the dialog is given the view model's own collection
        /// instance rather than a copy, and its grid is bound to it. On OK the dialog's collection
        /// is taken only if its Validation passes, but the summary is recomputed after any OK.
        /// </summary>
        private void btnChargesDeductions_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ChargesDeductionsUC cdUC = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2");
            CustomWindow win = new CustomWindow(cdUC, "Ok", "Close", "Charges Deductions") { Width = 820, Height = 400 };
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                cdUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                cdUC.dgBody.ItemsSource = cdUC._chargesDeductionDataSource;
            }
            win.ShowDialog();
            if (win.OKClicked)
            {
                if (cdUC.Validation())
                {
                    _viewModel._chargesDeductionDataSource = cdUC._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }

        private void btnPay_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DoPaymentsProcess();
        }
        /// <summary>
        /// Same flow as the charges dialog, for payments. The PaymentsUC gets the header exchange
        /// rate and shares the view model's payments collection when it has rows. Its cwin window
        /// is shown modally, and on OK the collection is taken back only after Validation succeeds,
        /// while UpdatePaymentsSummary runs for any OK.
        /// </summary>
        private void DoPaymentsProcess()
        {
            PaymentsUC pUC = new PaymentsUC(_viewModel._headerData.ExchangeRate);
            if (_viewModel._paymentsDataSource.Count > 0)
            {
                pUC._paymentsDataSource = _viewModel._paymentsDataSource;
                pUC.dgBody.ItemsSource = pUC._paymentsDataSource;
            }
            pUC.cwin.ShowDialog();
            if (pUC.cwin.OKClicked)
            {
                if (pUC.Validation())
                {
                    _viewModel._paymentsDataSource = pUC._paymentsDataSource;
                }
                _viewModel.UpdatePaymentsSummary();
            }
        }

        private void btnBillsAdjustment_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess();
        }
        /// <summary>
        /// Branch, party and currency must each have a positive id, checked in that order, and only
        /// the first missing one is reported. The dialog receives inputs built for pending debits
        /// and the amount Balance plus Adjusted from the footer, so a balance of 800 with 200
        /// already adjusted passes 1000. It also gets the current adjustments, the edit flags and
        /// the menu item id.
        /// </summary>
        private void DoBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        var xElement = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, TalleTor.LandevelEnums.PendingType.Debit, _viewModel._headerData.Currency, false);

                        BillsAdjustment billsAdjustment = new BillsAdjustment(xElement, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
                        // The dialog starts with the AutoAdjust choice from the last accepted
                        // adjustment, so reopening keeps the user's setting.
                        billsAdjustment._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
                        billsAdjustment.cwin.ShowDialog();
                        if (billsAdjustment.cwin.OKClicked)
                        {
                            // On OK, the AutoAdjust flag and the adjustments collection are copied
                            // back before the summaries are recomputed: first the dialog's own,
                            // then this transaction's.
                            _viewModel._billsAdjustmentsHeaderData.AutoAdjust = billsAdjustment._viewModel._headerData.AutoAdjust;
                            _viewModel._billsAdjustmentsDataSource = billsAdjustment._viewModel._billsAdjustmentsDataSource;
                            billsAdjustment._viewModel.UpdateSummaryData();
                            _viewModel.UpdateBillsAdjustmentsSummary();
                            // In edit mode an accepted adjustment sets atEditMode, and the next
                            // BillsAdjustment construction receives that value.
                            if (editMode)
                            {
                                atEditMode = true;
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select Currency.");
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select Party.");
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select Branch.");
            }
        }

        private void btnDocumentAttchment_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The current attachment data is handed to the helper and replaced by whatever it
            // returns.
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }

        /// <summary>
        /// Acts only when the bound Import flag is 1. It clears the body, leaves edit mode and
        /// moves the header fields into body columns, collapsing them in the header. It then counts
        /// the header panels still visible and passes that count to the layout adjustment. Every
        /// child of wpHeader must be a StackPanel, because the foreach cast throws on any other
        /// element type.
        /// </summary>
        private void chbxImport_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 1)
            {
                ClearingBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImporting(wpHeader, dgBody, dgFooter);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                int count = 0;
                foreach (StackPanel item in wpHeader.Children)
                {
                    if (item.Visibility == System.Windows.Visibility.Visible)
                    {
                        count++;
                    }
                }
                SalesScreenConfigurationAdjustmentProcess(count);
                btnGSF.Visibility = System.Windows.Visibility.Visible;
                btnBrowse.Visibility = System.Windows.Visibility.Visible;
            }

        }

        /// <summary>
        /// Unchecking with Import at 0 refreshes the whole transaction, which rebuilds the layout
        /// that the Checked handler changed.
        /// </summary>
        private void chbxImport_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Builds a sample workbook from three grids in the order body, charges/deductions,
        /// payments. The last two come from the same helpers the import uses, so their columns
        /// include Ref Bill No.
        /// </summary>
        private void btnGSF_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ChargesDeductionsUC cdUC = GetChargesDeductionsUC();
            PaymentsUC pUC = GetPaymentsUC();
            GenerateSampleFile gsf = new GenerateSampleFile();
            List<DataGrid> dgs = new List<DataGrid>();
            dgs.Add(dgBody);
            dgs.Add(cdUC.dgBody);
            dgs.Add(pUC.dgBody);
            gsf.GenerateSampleFileForTransactionsWithTabs(dgs, "Sales Returns Sample File");

        }
        /// <summary>
        /// Creates a PaymentsUC with the true flag and appends a Ref Bill No text column, 100 wide,
        /// bound two-way to RefBillNo and updating on every change. Both the import and the
        /// sample-file generation get their payments column layout from this method.
        /// </summary>
        private PaymentsUC GetPaymentsUC()
        {
            PaymentsUC pUC = new PaymentsUC(true);

            DataGridTextColumn c = new DataGridTextColumn();
            c.Header = "Ref Bill No";
            c.Width = 100;
            Binding b = new Binding("RefBillNo");
            b.Mode = BindingMode.TwoWay;
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            c.Binding = b;
            pUC.dgBody.Columns.Add(c);
            return pUC;
        }
        /// <summary>
        /// Same construction for ChargesDeductionsUC: the true-flag control plus the same two-way
        /// Ref Bill No column.
        /// </summary>
        private ChargesDeductionsUC GetChargesDeductionsUC()
        {
            ChargesDeductionsUC cdUC = new ChargesDeductionsUC(true);
            DataGridTextColumn c = new DataGridTextColumn();
            c.Header = "Ref Bill No";
            c.Width = 100;
            Binding b = new Binding("RefBillNo");
            b.Mode = BindingMode.TwoWay;
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            c.Binding = b;
            cdUC.dgBody.Columns.Add(c);
            return cdUC;
        }

        private void btnBrowse_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        /// <summary>
        /// OKClicked is read right after the add-products window UC is constructed. On OK, row
        /// editing is ended and the last body row is removed, then a new line is built from the
        /// window's header values plus the transaction's contra account and added. Row-edit
        /// handling and the footer update then run again.
        /// </summary>
        private void btnAddProducts_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SalesReturnAddProductsWindowUC addProducts = new SalesReturnAddProductsWindowUC(_viewModel);
            if (addProducts._cwin.OKClicked)
            {
                dgBodyRowEditEndingProcess(dgBody, null);
                // The last row is taken to be the blank entry row that the other fill paths
                // append; nothing is removed when the body is empty.
                if (_viewModel._bodyDataSource.Count() > 0)
                    _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count() - 1);
                SalesInvoicesBodyData salesInvoicesBodyData = new SalesInvoicesBodyData(_viewModel);
                salesInvoicesBodyData.Product = addProducts._headerdata.Product;
                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(salesInvoicesBodyData.Product.Id);
                salesInvoicesBodyData.FromAddProductsWindow = true;
                salesInvoicesBodyData.Currency = addProducts._headerdata.Currency;
                salesInvoicesBodyData.ExchangeRate = addProducts._headerdata.ExchangeRate;
                salesInvoicesBodyData.Color = addProducts._headerdata.Color;
                salesInvoicesBodyData.Size = addProducts._headerdata.Size;
                salesInvoicesBodyData.Brand = addProducts._headerdata.Brand;
                salesInvoicesBodyData.Category = addProducts._headerdata.Category;
                salesInvoicesBodyData.SubCategory = addProducts._headerdata.SubCategory;
                salesInvoicesBodyData.Type = addProducts._headerdata.Type;
                salesInvoicesBodyData.SubType = addProducts._headerdata.SubType;
                salesInvoicesBodyData.Style = addProducts._headerdata.Style;
                salesInvoicesBodyData.Variant = addProducts._headerdata.Variant;
                salesInvoicesBodyData.Qty = addProducts._headerdata.Qty;
                salesInvoicesBodyData.Rate = addProducts._headerdata.SalesRate;
                salesInvoicesBodyData.ConsignmentNo = addProducts._headerdata.ConsignmentNo;
                salesInvoicesBodyData.PartNo2 = addProducts._headerdata.PartNo2;
                salesInvoicesBodyData.PRate = addProducts._headerdata.PRate;
                salesInvoicesBodyData.MRP = addProducts._headerdata.MRP;
                salesInvoicesBodyData.MarginPercentage = addProducts._headerdata.MarginPercentage;
                salesInvoicesBodyData.RatioWithVAT = addProducts._headerdata.RatioWithVAT;
                salesInvoicesBodyData.RatioWithoutVAT = addProducts._headerdata.RatioWithoutVAT;
                salesInvoicesBodyData.SalesRate = addProducts._headerdata.SalesRate;
                salesInvoicesBodyData.SaleDiscPercentage = addProducts._headerdata.SaleDiscPercentage;
                salesInvoicesBodyData.ExpiryDate = addProducts._headerdata.ExpiryDate;
                salesInvoicesBodyData.SchemeQty = addProducts._headerdata.SchemeQty;
                salesInvoicesBodyData.BSchemeDiscRate = addProducts._headerdata.BSchemeDiscRate;
                salesInvoicesBodyData.IsUnique = addProducts._headerdata.IsUnique;
                salesInvoicesBodyData.ContraAccount = _viewModel._headerData.ContraAccount;
                // Barcode, RMA data and line info are copied only when the validation helper
                // accepts the product's serial-number flag and the window marked the barcode as
                // manual (1).
                if (_viewModel.bvh.ValidationForBatchAndManualBarcodeTypes(mstBaseUnitData.IsSerialNoProduct) && addProducts._headerdata.ManualBarcode == 1)
                {
                    salesInvoicesBodyData.Barcode = addProducts._headerdata.LineInfo;
                    salesInvoicesBodyData.RMADataSource = addProducts._headerdata.RMADataSource;
                    salesInvoicesBodyData.LineInfo = addProducts._headerdata.LineInfo;
                    salesInvoicesBodyData.ManualBarcode = 1;
                }
                _viewModel._bodyDataSource.Add(salesInvoicesBodyData);
                dgBodyRowEditEndingProcess(dgBody, null);
                _viewModel.UpdateFooterData();
            }
        }

        /// <summary>
        /// Sets isBarcodeGenerate around a save run through a new TransactionWindow, so the save
        /// path can tell that this call is for barcode generation; the flag is cleared once
        /// btnSave_Click returns.
        /// </summary>
        private void btnBarcode_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            isBarcodeGenerate = true;
            TransactionWindow transaction = new TransactionWindow(_fmData.MenuItemCaption, this);
            transaction.btnSave_Click(sender, e);
            isBarcodeGenerate = false;
        }

        /// <summary>
        /// Lines taken from an invoice (InvQty above 0) get the quantity still returnable: 10
        /// invoiced with 3 already returned gives Qty 7. Lines without an invoice quantity keep
        /// their Qty.
        /// </summary>
        private void chbxFillBalance_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (var item in _viewModel._bodyDataSource)
            {
                if (item.InvQty > 0)
                {
                    item.Qty = item.InvQty - item.ReturnQty;
                }
            }
        }
        /// <summary>
        /// Resets Qty to 0 only on invoice-based lines, leaving manually entered lines untouched.
        /// </summary>
        private void chbxFillBalance_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (var item in _viewModel._bodyDataSource)
            {
                if (item.InvQty > 0)
                {
                    item.Qty = 0;
                }
            }
        }

        /// <summary>
        /// Switches the layout to against-invoice mode and clears the body. The party is cleared
        /// too, except in edit or reprint mode, where the loaded party has to stay.
        /// </summary>
        private void cbAgainstInvNo_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            SetAgainstInvNoConfiguration();
            if (!editMode && !reprintClicked) _viewModel._headerData.Party = null;
            ClearingBodyValues();
        }

        /// <summary>
        /// Restores the editable layout, clears the body and the invoice number, and resets
        /// isInvoice to false. Only when isInvoice was false does it also leave edit mode and clear
        /// the party.
        /// </summary>
        private void cbAgainstInvNo_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            SetColorToTheLastVoucherNo();
            comboBranch.IsReadOnly = false;
            comboBranch.IsEnabled = true;
            spInvNo.Visibility = System.Windows.Visibility.Collapsed;
            dgtcInvQty.Visibility = System.Windows.Visibility.Collapsed;
            dgtcFtrInvQty.Visibility = System.Windows.Visibility.Collapsed;
            dgtcReturnQty.Visibility = System.Windows.Visibility.Collapsed;
            dgtcFtrReturnQty.Visibility = System.Windows.Visibility.Collapsed;
            comboParty.IsEnabled = true;
            dgtmpProduct.IsReadOnly = false;
            dgComboColor.IsReadOnly = false;
            dgComboSize.IsReadOnly = false;
            dgSalesAcc.IsReadOnly = false;
            dgUnit.IsReadOnly = false;
            dgtcDiscRate.IsReadOnly = false;
            dgtcDisc.IsReadOnly = false;
            dgComboExecutive.IsReadOnly = false;
            ClearingBodyValues();
            _viewModel._headerData.InvNo = string.Empty;
            if (!_viewModel.isInvoice)
            {
                editMode = false;
                _viewModel._headerData.Party = null;
            }
            _viewModel.isInvoice = false;
        }
        /// <summary>
        /// Shows the invoice number panel and the invoice/return quantity columns and disables
        /// party selection. It also makes product, alias, colour, size, sales account, unit,
        /// discount and executive columns read-only, so those values come only from the filled
        /// invoice.
        /// </summary>
        private void SetAgainstInvNoConfiguration()
        {
            spInvNo.Visibility = System.Windows.Visibility.Visible;
            dgtcInvQty.Visibility = System.Windows.Visibility.Visible;
            dgtcFtrInvQty.Visibility = System.Windows.Visibility.Visible;
            dgtcReturnQty.Visibility = System.Windows.Visibility.Visible;
            dgtcFtrReturnQty.Visibility = System.Windows.Visibility.Visible;
            comboParty.IsEnabled = false;
            dgtmpProduct.IsReadOnly = true;
            dgtmpProductAlias.IsReadOnly = true;
            dgComboColor.IsReadOnly = true;
            dgComboSize.IsReadOnly = true;
            dgSalesAcc.IsReadOnly = true;
            dgUnit.IsReadOnly = true;
            dgtcDiscRate.IsReadOnly = true;
            dgtcDisc.IsReadOnly = true;
            dgComboExecutive.IsReadOnly = true;
        }


        private void btnInvFill_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ValidInvoiceNo();
        }

        #region Methods

        /// <summary>
        /// Trims InvNo and does nothing if it is empty. The text is split into series and number;
        /// an empty series gives "Invalid Voucher Series". An empty number gives "Invalid Voucher
        /// Number". Otherwise the number is converted to int before the fill and the expiry-date
        /// handling run, so a split into a series and "15" fills from voucher 15 of that series.
        /// </summary>
        private void ValidInvoiceNo()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.InvNo.Trim()))
            {
                string[] voucherSeriesAndVoucherNo = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.InvNo.Trim());
                string voucherSeries = voucherSeriesAndVoucherNo[0];
                if (!string.IsNullOrEmpty(voucherSeries.ToLower()))
                {
                    try
                    {
                        string voucherNo = voucherSeriesAndVoucherNo[1];
                        if (!string.IsNullOrEmpty(voucherNo))
                        {
                            // Convert.ToInt32 throws on non-numeric text or values beyond the int
                            // range; the catch below reports either as an invalid voucher number.
                            int voucherNo1 = Convert.ToInt32(voucherSeriesAndVoucherNo[1]);
                            DoInvNoFillMechanism(voucherSeries, voucherNo1);
                            ExpiryDateForScanning();
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Invalid Voucher Series.");
                }
            }
        }

        #endregion Methods
    }
}
