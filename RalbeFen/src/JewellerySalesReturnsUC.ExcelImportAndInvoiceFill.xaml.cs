/*
 * Imports a sales return from an Excel workbook and manages the entry screen around it. Worksheets
 * are matched by name to the product grid, the charges/deductions grid and the payments grid, and
 * each matching sheet is filtered into the matching collection on _viewModel. Dialog handlers for
 * charges, payments and bills adjustment hand those same collections to a child control, copy the
 * result back on OK and recompute the related summary. In against-invoice mode, the entered
 * invoice number is split into series and number, sent as an XML request to a stored procedure,
 * and the returned XML fills the header, product rows and collections. Shared state includes
 * _viewModel, editMode and atEditMode.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Rules;
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using TalleTor.DataModel;
using PrivoLia.JewelleryModel;
using PrivoLia.TransactionsModel;
using TalleTor.FusilEnums;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using RalbeFen.Helpers;
using Microsoft.Win32;
using ReportHelper = GarlaRex.Helpers.ReportHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewellerySalesReturnsUC.xaml
    /// </summary>
    public partial class JewellerySalesReturnsUC : UserControl, ITransaction
    {
        /// <summary>
        /// Importing Transaction data from Excel File
        /// </summary>
        private void ImportFromExcelProcess()
        {
            // Any exception from the dialog, from opening the workbook or from the fill methods is
            // shown as an error message instead of being thrown to the caller.
            try
            {
                string filename = ih.OpenDialogBox();

                // A cancelled dialog gives an empty name, so no Excel process is started at all.
                if (!string.IsNullOrEmpty(filename))
                {
                    // Each import starts a new Excel process through Interop. It is closed when the
                    // import of the workbook ends, whether or not it succeeds.
                    Excel.Application oXL = new Excel.Application();
                    // Declared outside the try block so the finally block can still close the
                    // workbook if opening or reading it throws part way.
                    Excel.Workbook oWB = null;
                    bool closed = false;
                    try
                    {
                    oWB = oXL.Workbooks.Open(filename, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    // Sheets are handled in workbook order, and each name is compared exactly,
                    // including case. Sheets with any other name are ignored, and a workbook
                    // without a matching sheet leaves every grid unchanged.
                    foreach (Excel.Worksheet ow in oWB.Worksheets)
                    {
                        // The product sheet must carry the same name as the product grid control.
                        // The other two sheets use the fixed names "dgBody1" for
                        // charges/deductions and "dgBody2" for payments.
                        if (ow.Name == dgBody.Name.ToString())
                        {
                            Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Sheets[dgBody.Name.ToString()];
                            // UsedRange spans from the first to the last used cell, so it need not
                            // start at cell A1.
                            Excel.Range range = oSheet.UsedRange;
                            FillingValuesToBody(range, filename, ow.Name);
                        }
                        else if (ow.Name == "dgBody1")
                        {
                            Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Sheets["dgBody1"];
                            Excel.Range range = oSheet.UsedRange;
                            FillingValuesToChargesDeductionsBody(range, filename, ow.Name);
                        }
                        else if (ow.Name == "dgBody2")
                        {
                            Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Sheets["dgBody2"];
                            Excel.Range range = oSheet.UsedRange;
                            FillingValuesToPaymentsBody(range, filename, ow.Name);
                        }
                    }
                    }
                    finally
                    {
                        if (!closed)
                        {
                            if (oWB != null)
                            {
                                // Passing false closes the workbook without saving, so the source
                                // file on disk is not changed by the import.
                                oWB.Close(false, Type.Missing, Type.Missing);
                            }
                            // Quitting the application ends the Excel process that the import
                            // started.
                            oXL.Quit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.error, ex.Message);
            }
        }

        /// <summary>
        /// Filling Imported values to Body
        /// </summary>
        /// <param name="range"></param>
        public void FillingValuesToBody(Excel.Range range, string fileName, string sheetName)
        {
            // The old rows are cleared first, so an import that yields no usable rows leaves only
            // the blank row added below.
            _viewModel._bodyDataSource.Clear();
            List<JewellerySalesInvoicesBodyData> returnsData = new List<JewellerySalesInvoicesBodyData>();
            // The option decides which account group is used to resolve accounts during the
            // import: customer accounts only, or all parties, each together with cash, bank and OD
            // accounts.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                returnsData = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new JewellerySalesInvoicesBodyData(_viewModel),
                new object[] { _viewModel }, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().CustomerAccountsWithCashBankODAccounts,
                    Convert.ToInt32(MstTypeId.AccountLedgers)).Cast<JewellerySalesInvoicesBodyData>().ToList();
            }
            else
            {
                returnsData = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new JewellerySalesInvoicesBodyData(_viewModel),
                    new object[] { _viewModel }, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.AccountLedgers)).Cast<JewellerySalesInvoicesBodyData>().ToList();
            }
            if ((returnsData != null) && (returnsData.Count > 0))
            {
                // Only rows that have a resolved product and a positive quantity are kept. For
                // example, three imported rows with quantities 2, 0 and 5 give two rows.
                _viewModel._bodyDataSource = new ObservableCollection<JewellerySalesInvoicesBodyData>(returnsData.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList());
            }
            // A blank row is always appended after the imported rows, including when nothing was
            // imported.
            _viewModel._bodyDataSource.Add(new JewellerySalesInvoicesBodyData(_viewModel));

            if (!LoginUserOptions.EnableProductWiseSalesAccounts)
            {
                // Select is used here only for its side effect, and ToList forces it to run;
                // without ToList the lazy query would never assign anything. The header contra
                // account is also copied onto the trailing blank row.
                _viewModel._bodyDataSource.Select(x => { x.ContraAccount = _viewModel._headerData.ContraAccount; return x; }).ToList();
            }
            // The grid is cleared before it is given the collection again, because _bodyDataSource
            // may now be a new instance and the grid keeps a reference to the old one.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;

            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Filling imported data to collection body
        /// </summary>
        /// <param name="range"></param>
        private void FillingValuesToPaymentsBody(Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._paymentsDataSource.Clear();
            // A new payments control is built only to give the reader its grid columns, including
            // the added Ref Bill No column, so the sheet's columns can be mapped onto
            // PaymentsData.
            PaymentsUC uc = this.GetPaymentsUC();
            List<PaymentsData> paymentData = ih.GetDataFromExcel(fileName, range, uc.dgBody, new PaymentsData(),
                null, sheetName).Cast<PaymentsData>().ToList();
            if ((paymentData != null) && (paymentData.Count > 0))
            {
                // Rows are kept only when they have a resolved account and a positive amount. A
                // blank PaymentsData row is then always appended at the end.
                _viewModel._paymentsDataSource = new ObservableCollection<PaymentsData>(paymentData.Where(x =>
                    x.Account.Id > 0 && x.Amount > 0).ToList());
            }
            _viewModel._paymentsDataSource.Add(new PaymentsData());
            _viewModel.UpdatePaymentsSummary();
        }

        /// <summary>
        /// Filling imported data to chargesDeductionData body
        /// </summary>
        /// <param name="range"></param>
        private void FillingValuesToChargesDeductionsBody(Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._chargesDeductionDataSource.Clear();
            ChargesDeductionsUC ucq = this.GetChargesDeductionsUC();
            // The template row is built with the header date, exchange rate, tax class and
            // transaction type "2". The object array supplies values of the matching types: the
            // current time, zero, an empty master record and an empty string.
            List<ChargesDeductionData> chargesData = ih.GetDataFromExcel(fileName, range, ucq.dgBody,
                new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"), new Object[] { DateTime.Now, decimal.Zero, new CommonMstData(), string.Empty }, sheetName).Cast<ChargesDeductionData>().ToList();
            if ((chargesData != null) && (chargesData.Count > 0))
            {
                // Every imported row is given the header's exchange rate, date and tax class and
                // the type "2", whatever the sheet held. ToList is what makes this Select actually
                // run.
                chargesData.Select(x => { x.ExchangeRate = _viewModel._headerData.ExchangeRate; x.Date = _viewModel._headerData.Date; x.TaxClass = _viewModel._headerData.TaxClass; x.TransactionType = "2"; return x; }).ToList();
                // A row is kept when it has an account and either amount is positive. For example,
                // charges 0 with deductions 50 is kept, while 0 and 0 is dropped.
                _viewModel._chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>(chargesData.Where(x =>
                    x.Account.Id > 0 && (x.Charges > 0 || x.Deductions > 0)).ToList());
            }
            _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"));
            _viewModel.UpdateChargedDeductionsSummary();
        }

        /// <summary>
        /// txtExchangeRate_LostFocus for assigning minimum exchange rate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // Only an exact zero is changed to 1 when the box loses focus. Other values, negative
            // ones included, are left as they are.
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        /// <summary>
        /// Btn Charges Deductions Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC uc = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate,
                _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2");
            CustomWindow cwin = new CustomWindow(uc, "Ok", "Close", "Charges Deductions");
            cwin.Width = 820;
            cwin.Height = 400;
            // When rows already exist, the dialog is given the same collection instance, not a
            // copy, and its grid is bound to it.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                uc._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                uc.dgBody.ItemsSource = uc._chargesDeductionDataSource;
            }
            cwin.ShowDialog();
            if (cwin.OKClicked)
            {
                // The dialog's collection is taken back only when it passes validation, but the
                // summary is recomputed after any OK.
                if (uc.Validation())
                {
                    _viewModel._chargesDeductionDataSource = uc._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }

        /// <summary>
        /// Btn Pay Click opens payments screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            DoPaymentsProcess();
        }

        /// <summary>
        /// Opens the payments dialog with the header exchange rate and any existing payment rows.
        /// On OK, the rows are copied back if they pass validation, and the payments summary is
        /// recomputed in either case.
        /// </summary>
        private void DoPaymentsProcess()
        {
            PaymentsUC uc = new PaymentsUC(_viewModel._headerData.ExchangeRate);
            if (_viewModel._paymentsDataSource.Count > 0)
            {
                uc._paymentsDataSource = _viewModel._paymentsDataSource;
                uc.dgBody.ItemsSource = uc._paymentsDataSource;
            }
            uc.cwin.ShowDialog();
            if (uc.cwin.OKClicked)
            {
                if (uc.Validation())
                {
                    _viewModel._paymentsDataSource = uc._paymentsDataSource;
                }
                _viewModel.UpdatePaymentsSummary();
            }
        }

        /// <summary>
        /// Opening Bills adjustment screen based on Party
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess();
        }

        /// <summary>
        /// Branch, party and currency must all be selected, and they are checked in that order.
        /// Only the first one missing is reported, and nothing is opened in that case.
        /// </summary>
        private void DoBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        VoucherDataHelper vdh = new VoucherDataHelper();
                        XElement inputsData = vdh.BillsAdjustmentInputsXElement(_viewModel._headerData.Branch,
                            _viewModel._headerData.Party, PendingType.JewellerySalesPendings,
                            _viewModel._headerData.Currency, false);

                        // The amount passed is the footer balance plus the amount already
                        // adjusted. For example, a balance of 700 with 300 adjusted passes 1000.
                        // Existing adjustment rows and the edit-state flags go with it.
                        BillsAdjustment ba = new BillsAdjustment(inputsData, (_viewModel._footerData.Balance + _viewModel._footerData.Adjusted),
                            editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);

                        // The auto-adjust flag goes into the dialog before it opens and is read
                        // back only on OK, so a cancelled dialog leaves it unchanged.
                        ba._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;

                        ba.cwin.ShowDialog();
                        if (ba.cwin.OKClicked)
                        {
                            _viewModel._billsAdjustmentsHeaderData.AutoAdjust = ba._viewModel._headerData.AutoAdjust;
                            _viewModel._billsAdjustmentsDataSource = ba._viewModel._billsAdjustmentsDataSource;
                            // The dialog's summary is recomputed before this screen's
                            // bills-adjustment summary is refreshed from the rows just copied
                            // back.
                            ba._viewModel.UpdateSummaryData();
                            _viewModel.UpdateBillsAdjustmentsSummary();
                            // atEditMode is set only after a confirmed adjustment made while
                            // editing an existing voucher.
                            if (editMode)
                            {
                                atEditMode = true;
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.information, "Please Select Currency.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.information, "Please Select Party.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.information, "Please Select Branch.");
            }
        }

        /// <summary>
        /// Adding DocumentAttachment Data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            // The helper receives the current attachment data and returns the value that replaces
            // it.
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }

        /// <summary>
        /// Modifying Screen for Import from Excel 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            // Runs only when the Import flag is 1. The body is cleared and edit mode is switched
            // off, so the screen always starts a new voucher for the import.
            if (_viewModel._headerData.Import == 1)
            {
                ClearingBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                // Header fields are first added to the body grid and then collapsed in the header.
                // This order matters, because the count below must see the header after the fields
                // are hidden.
                ch.AddHeaderFieldsToBodyWhenImporting(wpHeader, dgBody, dgFooter);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                int count = 0;
                // Every child of wpHeader is cast to StackPanel, so a child of any other type
                // would throw here.
                foreach (StackPanel sp in wpHeader.Children)
                {
                    if (sp.Visibility == Visibility.Visible)
                    {
                        count += 1;
                    }
                }
                // The number of header panels that stay visible decides how the screen layout is
                // adjusted.
                SalesScreenConfigurationAdjustmentProcess(count);
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Undoing changes on un-checking import from Excel check box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // The whole transaction is reset only when the Import flag has returned to 0.
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Btn GSF click process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC ucq = this.GetChargesDeductionsUC();
            PaymentsUC ucr = this.GetPaymentsUC();
            GenerateSampleFile gsf = new GenerateSampleFile();
            // The grids are listed as product body, charges/deductions, then payments. The import
            // maps sheet "dgBody1" to charges and "dgBody2" to payments, which is the same order.
            List<DataGrid> bodies = new List<DataGrid>();
            bodies.Add(dgBody);
            bodies.Add(ucq.dgBody);
            bodies.Add(ucr.dgBody);
            gsf.GenerateSampleFileForTransactionsWithTabs(bodies, "Sales Returns Sample File");
        }

        /// <summary>
        /// Each call builds a new payments control with an extra Ref Bill No column bound two-way
        /// to RefBillNo. Both the sample file and the import read their columns from such a
        /// control, so they see the same set.
        /// </summary>
        private PaymentsUC GetPaymentsUC()
        {
            PaymentsUC uc = new PaymentsUC(true);
            DataGridTextColumn dgtcRefBillNo = new DataGridTextColumn();
            dgtcRefBillNo.Header = "Ref Bill No";
            dgtcRefBillNo.Width = 100;
            Binding bind = new Binding("RefBillNo");
            bind.Mode = BindingMode.TwoWay;
            bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dgtcRefBillNo.Binding = bind;
            uc.dgBody.Columns.Add(dgtcRefBillNo);
            return uc;
        }

        /// <summary>
        /// Each call builds a new charges/deductions control with the same extra Ref Bill No
        /// column, for use by the sample file and the charges import.
        /// </summary>
        private ChargesDeductionsUC GetChargesDeductionsUC()
        {
            ChargesDeductionsUC uc = new ChargesDeductionsUC(true);
            DataGridTextColumn dgtcRefBillNo = new DataGridTextColumn();
            dgtcRefBillNo.Header = "Ref Bill No";
            dgtcRefBillNo.Width = 100;
            Binding bind = new Binding("RefBillNo");
            bind.Mode = BindingMode.TwoWay;
            bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dgtcRefBillNo.Binding = bind;
            uc.dgBody.Columns.Add(dgtcRefBillNo);
            return uc;
        }

        /// <summary>
        /// Btn Browse Click for importing data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        private void btnAddProducts_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Btn Barcode Click saves the transaction with barcode generation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            // The flag is true only during the save call, so the save path can tell that barcodes
            // are wanted. It is reset as soon as the save returns.
            isBarcodeGenerate = true;
            TransactionWindow transWin = new TransactionWindow(_fmData.MenuItemCaption, this);
            transWin.btnSave_Click(sender, e);
            isBarcodeGenerate = false;
        }

        private void chbxFillBalance_Checked(object sender, RoutedEventArgs e)
        {
            // Only rows that came from an invoice, with InvQty above 0, are changed. Each gets the
            // quantity still returnable; for example, an InvQty of 10 with a ReturnQty of 4 sets
            // Qty to 6.
            foreach (JewellerySalesInvoicesBodyData jsibd in _viewModel._bodyDataSource)
            {
                if (jsibd.InvQty > 0)
                {
                    jsibd.Qty = jsibd.InvQty - jsibd.ReturnQty;
                }
            }
        }

        private void chbxFillBalance_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking sets the quantity back to 0 on the same invoice-based rows and leaves
            // rows with no invoice quantity as they are.
            foreach (JewellerySalesInvoicesBodyData jsibd in _viewModel._bodyDataSource)
            {
                if (jsibd.InvQty > 0)
                {
                    jsibd.Qty = 0;
                }
            }
        }

        private void cbAgainstInvNo_Checked(object sender, RoutedEventArgs e)
        {
            SetAgainstInvNoConfiguration();
            // The party is cleared only when the screen is neither editing nor reprinting. The
            // body is cleared in every case.
            if (!editMode && !reprintClicked)
            {
                _viewModel._headerData.Party = null;
            }
            ClearingBodyValues();
        }

        private void cbAgainstInvNo_Unchecked(object sender, RoutedEventArgs e)
        {
            // Restores the screen to normal entry: the branch and party become editable, the
            // invoice-number panel and the invoice/return quantity columns are hidden, and the
            // locked columns become writable again.
            SetColorToTheLastVoucherNo();
            comboBranch.IsReadOnly = false;
            comboBranch.IsEnabled = true;
            spInvNo.Visibility = Visibility.Collapsed;
            dgtcInvQty.Visibility = Visibility.Collapsed;
            dgtcFtrInvQty.Visibility = Visibility.Collapsed;
            dgtcReturnQty.Visibility = Visibility.Collapsed;
            dgtcFtrReturnQty.Visibility = Visibility.Collapsed;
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
            _viewModel._headerData.InvNo = String.Empty;
            // When isInvoice is false, unchecking also leaves edit mode and clears the party.
            // isInvoice is then always reset to false.
            if (!_viewModel.isInvoice)
            {
                editMode = false;
                _viewModel._headerData.Party = null;
            }
            _viewModel.isInvoice = false;
        }

        /// <summary>
        /// Setting AgainstInvNo Configuration on Checked
        /// </summary>
        private void SetAgainstInvNoConfiguration()
        {
            // Shows the invoice-number panel and the invoice/return quantity columns. It also
            // locks the party and the product, alias, colour, size, account, unit, discount and
            // executive columns.
            spInvNo.Visibility = Visibility.Visible;
            dgtcInvQty.Visibility = Visibility.Visible;
            dgtcFtrInvQty.Visibility = Visibility.Visible;
            dgtcReturnQty.Visibility = Visibility.Visible;
            dgtcFtrReturnQty.Visibility = Visibility.Visible;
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

        /// <summary>
        /// Filling the sales values from the selected sales inv 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnInvFill_Click(object sender, RoutedEventArgs e)
        {
            ValidInvoiceNo();
        }

        private void ValidInvoiceNo()
        {
            // Nothing happens, and no message is shown, when the invoice number is empty or only
            // spaces.
            if (!string.IsNullOrEmpty(_viewModel._headerData.InvNo.Trim()))
            {
                // The helper splits the entered text into a voucher series and a number, and the
                // code reads them as elements 0 and 1.
                string[] invDataByRem = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.InvNo.Trim());
                string voucherSeriesByRem = invDataByRem[0];
                if (!string.IsNullOrEmpty(voucherSeriesByRem.ToLower()))
                {
                    // A number part that is not a valid integer makes Convert throw, and this is
                    // reported as an invalid voucher number. An exception from
                    // ExpiryDateForScanning is reported with the same message.
                    try
                    {
                        string voucherNoCountByRem = invDataByRem[1];
                        if (!string.IsNullOrEmpty(voucherNoCountByRem))
                        {
                            int voucherNoByRem = Convert.ToInt32(invDataByRem[1]);
                            DoInvNoFillMechanism(voucherSeriesByRem, voucherNoByRem);
                            ExpiryDateForScanning();
                        }
                        else
                        {
                            msh.MessageBox(MessageType.information, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.information, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.information, "Invalid Voucher Series.");
                }
            }
        }

        private void DoInvNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                // An empty result means no matching invoice was found, so a message box is shown
                // instead.
                string invoiceXStr = GetInvoiceNoData(voucherSeries_Copy, voucherNo_Copy);
                if (!String.IsNullOrEmpty(invoiceXStr))
                {
                    XElement invoiceXEle = XElement.Parse(invoiceXStr);
                    // requiredClear is true, so the header is filled from the invoice as well as
                    // the product rows. editMode is passed as false.
                    bool requiredClear = true;
                    FillingInvoiceValues(invoiceXEle, requiredClear, false);
                }
                else
                {
                    MessageBox.Show("Please enter valid Voucher No", "Message", MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.error, ex.Message);
            }
        }

        public string GetInvoiceNoData(string vs, int vno)
        {
            string invoiceNoData = String.Empty;
            // Builds a request of the form <Voucher><VoucherData MenuItemId SRMenuItemId VS
            // VN/></Voucher>. It carries both the sales invoice and sales return menu ids,
            // together with the series and number.
            XElement inputDataXEle = new XElement("Voucher",
               new XElement("VoucherData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.JewellerySalesInvoiceMenuItem)),
               new XAttribute("SRMenuItemId", Convert.ToInt32(MenuItemId.JewellerySalesReturnMenuItem)),
               new XAttribute("VS", vs), new XAttribute("VN", vno)));
            // The stored procedure's result is returned as a string, without parsing. The caller
            // parses it as XML.
            invoiceNoData = dch.GetResultFromDataBase(SPName.ptc_d_sr_voucher_editHandler.ToString(), inputDataXEle, TransType.JEWELLERY_SALES_RETURN.ToString());
            return invoiceNoData;
        }

        /// <summary>
        /// Filling values based  on XElement values
        /// </summary>
        /// <param name="editedDataXEle"></param>
        public void FillingInvoiceValues(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Expects the root to contain voucher elements whose children are named Header,
            // Products and Collections. Nodes with any other name are ignored.
            foreach (XElement Voucher in editedDataXEle.Elements())
            {
                foreach (XElement node in Voucher.Elements())
                {
                    if (node.Name.ToString() == "Header")
                    {
                        // Header values are applied only when requiredClear is true, so a call
                        // with false keeps the header that is already on screen.
                        if (requiredClear)
                        {
                            HeaderFillingValues(node, editMode);
                        }
                    }
                    else if (node.Name.ToString() == "Products")
                    {
                        // Product rows are always filled as invoice pendings, and the footer
                        // totals are recomputed right after each Products node.
                        BodyFillingValues(node, requiredClear, PendingType.JewellerySalesInvoicePendings, true);
                        _viewModel.UpdateFooterData();
                    }
                    if (node.Name.ToString() == "Collections")
                    {
                        CollectionsFillingValues(node, editMode);
                    }
                }
            }
        }
    }
}
