/*
 * Code-behind for a hospital medicine returns transaction screen, built around a shared _viewModel
 * that holds the header, product body, charges and deductions, payments and bills adjustment
 * collections. Voucher-level actions (cancel, delete, view, manual voucher numbering) open a modal
 * dialog, read the chosen series and number, and pass them to the ch helper, then refresh the
 * screen or switch out of edit mode. Excel import reads one workbook, sends each known sheet to a
 * filler that rebuilds one collection, and ends each collection with a blank entry row. The
 * charges, payments and bills adjustment popups follow one pattern: the current rows go into the
 * popup, and only after OK are the results copied back and the matching summary recomputed. The
 * editMode, atEditMode and voucherNo fields are shared across these flows, and several flows reset
 * them when they finish.
 */
using DevExpress.Xpf.Core;
using PrivoLia;
using PrivoLia.Helpers;
using PrivoLia.HospitalManagementModel;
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
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using MstTypeGroup = TalleTor.MstTypeGroup;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;
using VoucherDataHelper = TalleTor.Helpers.VoucherDataHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesNewReturnsUC.xaml
    /// </summary>
    public partial class HSPMedicinesNewReturnsUC : UserControl, ITransaction, HSPPatientCommonProperties
    {
        #region - Public Methods -

        /// <summary>
        /// Cancels one voucher. Input is used only when the number is positive and the series is
        /// non-empty; otherwise control falls back to the parameterless CancelMechanism overload. A
        /// process result of 3 also falls back to that overload. A result of 1 fetches the
        /// cancelled voucher as XML and records the returns cancellation. Any other result ends the
        /// method with no further action.
        /// </summary>
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {

                int returnVal = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.procTransactionsHeaderCancellationsForHospital.ToString());
                if (returnVal == 3)
                {
                    CancelMechanism();
                }
                else
                {
                    if (returnVal == 1)
                    {
                        // The XML is read back after the cancellation process, so it reflects the
                        // cancelled state. A null result skips the insertion step.
                        XElement xml = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                        if (xml != null)
                        {
                            ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(xml, SPName.procReturnsCancelVoucherDataInsertion.ToString(), TransType.HospitalReturnsSale.ToString(), _fmData);
                        }
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }

        #region - Deletion -

        /// <summary>
        /// Prompts for a voucher, checks it against the accounting quantity rules for a delete, and
        /// deletes it only if OK was clicked and that check passed. Cancelling the dialog or
        /// failing the check ends the flow without deleting anything.
        /// </summary>
        void DeleteMechanism()
        {
            NewDeleteTransactionWindow dw = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            dw.txtVoucherNo.Focus();
            dw.cwin.ShowDialog();
            if (dw.cwin.OKClicked)
            {
                if (ValidationForAccountingInputQtyEditAndDelete(dw.VoucherSeries, dw.VoucherNo, "delete"))
                    DeleteMechanism(dw.VoucherSeries, dw.VoucherNo);
            }
        }
        /// <summary>
        /// Bad input (series empty or number not positive) and a process result of 3 both reopen
        /// the prompt through the parameterless overload. The user therefore stays in this loop
        /// until a delete completes or the dialog is cancelled. Any other result refreshes the
        /// screen.
        /// </summary>
        void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                int returnVal = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.procTransactionsHeaderCancellationsForHospital.ToString());
                if (returnVal == 3)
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

        #endregion - Deletion -

        #region - Use For EditMode,View Mode -

        /// <summary>
        /// Asks which voucher to view. OK loads it through ViewMechanism, and cancelling the dialog
        /// refreshes the screen to its blank state.
        /// </summary>
        void ViewTransactionProcess()
        {
            NewEditTransactionWindow dw = new NewEditTransactionWindow(_fmData, "View Transaction");
            dw.txtVoucherNo.Focus();
            dw.cwin.ShowDialog();
            if (dw.cwin.OKClicked)
            {
                ViewMechanism(dw.VoucherSeries, dw.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }
        /// <summary>
        /// EditProcess loads the voucher and returns a string. A non-empty result counts as a
        /// successful load: the screen stays out of edit mode and the session-wide view flag is
        /// set. An empty result refreshes the screen. Invalid input does nothing at all, not even a
        /// refresh.
        /// </summary>
        void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string result = EditProcess(viewVoucherSeries, viewVoucherNo);

                // The last voucher number is shown again whether or not the load succeeded.
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, (int)VoucherSeriesDisplayMode.LastVoucherNoDisplayWithColorSetting);
                if (!string.IsNullOrEmpty(result))
                {
                    editMode = false;
                    TalleTor.Constants.LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    RefreshTransaction();

                }
            }
        }


        #endregion

        /// <summary>
        /// Leaves edit mode first, clearing the loaded voucher, so that the manual voucher works on
        /// a fresh transaction. The return value is always 1.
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
        /// Builds a manual voucher and then saves or prints it. The advanced voucher series is
        /// formed from the menu item, the date and the voucher series text of the branch, party,
        /// executive, voucher type and contra account. The manual voucher dialog then supplies the
        /// number.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                                                            _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText,
                                                            string.Empty, 0, string.Empty);

            ManualVoucherNoData _manualVridData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);

            // Closing the dialog without save or print skips to the resets below, so nothing is
            // saved.
            if (_manualVridData.saveClicked || _manualVridData.printClicked)
            {
                _viewModel._headerData.VoucherNo = _manualVridData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = _manualVridData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = _manualVridData.VoucherSeries;

                // ManualVoucher is set to 1 before SaveTransaction or PrintTransaction runs, so
                // those calls run with the flag set. Save takes precedence if both flags are set.
                // A voucher number of 0 or less skips both.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (_manualVridData.saveClicked)
                    {
                        int status = SaveTransaction();
                    }
                    else if (_manualVridData.printClicked)
                    {
                        bool pstatus = PrintTransaction();
                    }
                }
            }

            // These resets run on every path, including after a save or print, so a later normal
            // save never inherits the manual flag, the number or edit mode.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        /// <summary>
        /// Each sheet is routed by name. The sheet named after the body grid fills the products,
        /// "dgBody1" fills charges and deductions, and "dgBody2" fills payments. Sheets with any
        /// other name are skipped. After the loop the workbook is closed and Excel quit.
        /// </summary>
        void ImportFromExcelProcess()
        {
            try
            {
                string fileName = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(fileName))
                {
                    // Excel is started through COM interop. Type.Missing fills each optional
                    // Workbooks.Open parameter with its default.
                    Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel.Workbook wBook = excelApp.Workbooks.Open(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    foreach (Worksheet sheet in wBook.Worksheets)
                    {
                        if (sheet.Name == dgBody.Name.ToString())
                        {
                            Worksheet worksheet1 = (Microsoft.Office.Interop.Excel.Worksheet)wBook.Sheets[dgBody.Name.ToString()];
                            Microsoft.Office.Interop.Excel.Range range = worksheet1.UsedRange;
                            FillingValuesToBody(range, fileName, sheet.Name);
                        }
                        else if (sheet.Name == "dgBody1")
                        {
                            Microsoft.Office.Interop.Excel.Worksheet worksheet2 = (Microsoft.Office.Interop.Excel.Worksheet)wBook.Sheets["dgBody1"];
                            Microsoft.Office.Interop.Excel.Range range1 = worksheet2.UsedRange;
                            FillingValuesToChargesDeductionsBody(range1, fileName, sheet.Name);
                        }
                        else if (sheet.Name == "dgBody2")
                        {
                            Microsoft.Office.Interop.Excel.Worksheet worksheet3 = (Microsoft.Office.Interop.Excel.Worksheet)wBook.Sheets["dgBody2"];
                            Microsoft.Office.Interop.Excel.Range range2 = worksheet3.UsedRange;
                            FillingValuesToPaymentsBody(range2, fileName, sheet.Name);
                        }
                    }
                    // Closing with SaveChanges set to true writes any changes back to the imported
                    // file before Excel quits.
                    wBook.Close(true, Type.Missing, Type.Missing);
                    excelApp.Quit();
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening or reading the workbook is shown to the user as an
                // error message rather than rethrown.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }


        /// <summary>
        /// Rebuilds the product grid from one sheet. Rows are mapped onto the dgBody columns, using
        /// a template row built for this view model and the header branch.
        /// </summary>
        public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._bodyDataSource.Clear();
            List<HSPMedicinesReturnsNewBodyData> list = new List<HSPMedicinesReturnsNewBodyData>();

            object[] obj = { _viewModel };

            // The user option decides which account group the import resolves accounts against:
            // customers only, or the wider parties group. Both groups include cash, bank and OD
            // accounts.
            if (TalleTor.Constants.LoginUserOptions.ShowOnlyCustomersInSales)
                list = ((List<object>)ih.GetDataFromExcelBranchWise(fileName, range, dgBody, ((object)new HSPMedicinesReturnsNewBodyData(_viewModel)), obj, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId.HospitalReturnsSales))).Cast<HSPMedicinesReturnsNewBodyData>().ToList<HSPMedicinesReturnsNewBodyData>();
            else
                list = ((List<object>)ih.GetDataFromExcelBranchWise(fileName, range, dgBody, ((object)new HSPMedicinesReturnsNewBodyData(_viewModel)), obj, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.HospitalReturnsSales))).Cast<HSPMedicinesReturnsNewBodyData>().ToList<HSPMedicinesReturnsNewBodyData>();

            if (list != null && list.Count > 0)
            {
                // Only rows with a real product (Id above 0) and a positive quantity are kept.
                // Blank or partial spreadsheet rows are dropped.
                _viewModel._bodyDataSource = new ObservableCollection<HSPMedicinesReturnsNewBodyData>(list.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList());

            }
            // A blank row is always appended, so the grid ends with an empty row for new entry
            // even when nothing was imported.
            _viewModel._bodyDataSource.Add(new HSPMedicinesReturnsNewBodyData(_viewModel));
            if (!TalleTor.Constants.LoginUserOptions.EnableProductWiseSalesAccounts)
            {
                // ToList is what makes the lambda run. Without it the deferred Select would never
                // assign the header contra account.
                list.Select(x => { x.ContraAccount = _viewModel._headerData.ContraAccount; return x; }).ToList();
            }
            // ItemsSource is set to null first and then reassigned, because _bodyDataSource may
            // now be a new collection instance that the grid is not yet bound to.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;

            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Rebuilds the payments collection from its sheet, using the column layout of a payments
        /// grid that includes the Ref Bill No column. Rows need an account with Id above 0 and an
        /// amount above 0 to be kept. As with the body, one blank row is appended.
        /// </summary>
        void FillingValuesToPaymentsBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._paymentsDataSource.Clear();
            PaymentsUC paymentsUC = GetPaymentsUC();
            List<PaymentsData> list = ((List<object>)ih.GetDataFromExcel(fileName, range, paymentsUC.dgBody, new PaymentsData(), null, sheetName)).Cast<PaymentsData>().ToList<PaymentsData>();

            if (list != null && list.Count > 0)
            {
                _viewModel._paymentsDataSource = new ObservableCollection<PaymentsData>(list.Where(x => x.Account.Id > 0 && x.Amount > 0).ToList());
            }
            _viewModel._paymentsDataSource.Add(new PaymentsData());
            _viewModel.UpdatePaymentsSummary();
        }

        /// <summary>
        /// Rebuilds the charges and deductions collection from its sheet, using a template row
        /// built from the header date, exchange rate and tax class.
        /// </summary>
        void FillingValuesToChargesDeductionsBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._chargesDeductionDataSource.Clear();
            ChargesDeductionsUC chargesDeductionsUC = GetChargesDeductionsUC();

            object[] obj =
            {
                DateTime.Now, decimal.Zero, new CommonMstData(), string.Empty
            };

            List<ChargesDeductionData> list = ((List<object>)ih.GetDataFromExcel(fileName, range, chargesDeductionsUC.dgBody, new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"), obj, sheetName)).Cast<ChargesDeductionData>().ToList<ChargesDeductionData>();
            if (list != null && list.Count > 0)
            {
                // After mapping, every imported row gets the header exchange rate, date, tax class
                // and transaction type. The sheet's own values for these fields are overwritten.
                list.Select(x => { x.ExchangeRate = _viewModel._headerData.ExchangeRate; x.Date = _viewModel._headerData.Date; x.TaxClass = _viewModel._headerData.TaxClass; x.TransactionType = "2"; return x; }).ToList();

                // A row is kept only if it has an account and a positive charge or deduction. For
                // example, a row with Charges 0 and Deductions 50 is kept, while a row with both
                // at 0 is dropped.
                _viewModel._chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>(list.Where(x => x.Account.Id > 0 && (x.Charges > 0 || x.Deductions > 0)).ToList());
            }
            _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"));
            _viewModel.UpdateChargedDeductionsSummary();
        }

        #region - Exchange Rate -

        /// <summary>
        /// A zero exchange rate is replaced by 1 when the field loses focus, so the header never
        /// keeps a zero rate. Other values are left as typed.
        /// </summary>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == decimal.Zero)
            {
                _viewModel._headerData.ExchangeRate = decimal.One;
            }

        }

        #endregion - Exchange Rate -

        #region - Charges Deductions -
        /// <summary>
        /// Existing rows are handed to the popup as the same collection instance, so it opens on
        /// the current charges. On OK, a result that passes Validation replaces the view model's
        /// collection. The summary is recomputed on any OK, whether or not validation passed.
        /// </summary>
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC chargesDeductionsUC = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2");

            CustomWindow cwin1 = new CustomWindow(chargesDeductionsUC, "Ok", "Close", "Charges Deductions");
            cwin1.Width = 820; cwin1.Height = 400;

            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                chargesDeductionsUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                chargesDeductionsUC.dgBody.ItemsSource = chargesDeductionsUC._chargesDeductionDataSource;
            }

            cwin1.ShowDialog();
            if (cwin1.OKClicked)
            {
                if (chargesDeductionsUC.Validation())
                {
                    _viewModel._chargesDeductionDataSource = chargesDeductionsUC._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }


        #endregion - Charges Deductions -

        #region - Payments -

        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            DoPaymentsProcess();
        }

        /// <summary>
        /// Payments follow the same pattern as charges: the current collection is shared into the
        /// popup, a validated result replaces it on OK, and the payments summary is recomputed on
        /// any OK.
        /// </summary>
        private void DoPaymentsProcess()
        {
            PaymentsUC paymentsUC = new PaymentsUC(_viewModel._headerData.ExchangeRate);

            if (_viewModel._paymentsDataSource.Count > 0)
            {
                paymentsUC._paymentsDataSource = _viewModel._paymentsDataSource;
                paymentsUC.dgBody.ItemsSource = paymentsUC._paymentsDataSource;
            }

            paymentsUC.cwin.ShowDialog();

            if (paymentsUC.cwin.OKClicked)
            {
                if (paymentsUC.Validation())
                {
                    _viewModel._paymentsDataSource = paymentsUC._paymentsDataSource;
                }
                _viewModel.UpdatePaymentsSummary();
            }

        }

        #endregion - Payments -

        #region - Bills Adjustment -
        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess();
        }

        /// <summary>
        /// Branch, party and currency are checked in that order, and only the first missing one is
        /// reported. The bills adjustment needs all three to find the party's pending receivable
        /// bills.
        /// </summary>
        private void DoBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        XElement xmlInputs = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.Receivable, _viewModel._headerData.Currency, false);

                        // The amount offered for adjustment is the footer Balance plus what is
                        // already Adjusted. For example, a Balance of 300 with 200 already
                        // adjusted gives 500, so bills adjusted earlier can be redistributed. The
                        // existing adjustment rows and the edit flags are passed in as well.
                        BillsAdjustment ba = new BillsAdjustment(xmlInputs, (_viewModel._footerData.Balance) + (_viewModel._footerData.Adjusted), editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
                        // The AutoAdjust setting is copied into the popup before it opens and
                        // copied back on OK, so it carries over between openings.
                        ba._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;

                        ba.cwin.ShowDialog();
                        if (ba.cwin.OKClicked)
                        {
                            _viewModel._billsAdjustmentsHeaderData.AutoAdjust = ba._viewModel._headerData.AutoAdjust;

                            _viewModel._billsAdjustmentsDataSource = ba._viewModel._billsAdjustmentsDataSource;
                            ba._viewModel.UpdateSummaryData();
                            _viewModel.UpdateBillsAdjustmentsSummary();
                            // In edit mode, atEditMode records that the adjustments were changed
                            // during this edit.
                            if (editMode)
                            {
                                atEditMode = true;
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please Select Currency.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Party.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Branch.");
            }

        }



        #endregion - Bills Adjustment -

        #region - Document Attachments -
        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            // The helper receives the current attachment data and returns the new data, which
            // replaces it.
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }
        #endregion - Document Attachments -

        #region - Import -

        /// <summary>
        /// Switches the screen into import mode. The body is cleared, edit mode is left, the header
        /// fields are moved into the body grid and collapsed, and the layout is then adjusted to
        /// the number of header panels still visible. The sample file and browse buttons appear
        /// only in this mode.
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
                int visibilityCount = 0;
                // Every child of wpHeader must be a StackPanel, because the foreach casts each
                // child to that type.
                foreach (StackPanel stkPanel in wpHeader.Children)
                {
                    if (stkPanel.Visibility == Visibility.Visible)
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
            // Leaving import mode refreshes the whole transaction, which undoes the header and
            // body rearrangement made when import was switched on.
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Builds the sample workbook from three grids: the product body and the payments and
        /// charges grids that carry the extra Ref Bill No column. Because the helpers below are
        /// also used by the import, the sample file and the import share the same column set.
        /// </summary>
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC chargesDeductionsUC = GetChargesDeductionsUC();
            PaymentsUC paymentsUC = GetPaymentsUC();

            GenerateSampleFile gsf = new GenerateSampleFile();
            var listOfDataGrid = new List<DataGrid> { dgBody, chargesDeductionsUC.dgBody, paymentsUC.dgBody };
            gsf.GenerateSampleFileForTransactionsWithTabs(listOfDataGrid, "Sales Returns Sample File");


        }

        /// <summary>
        /// Creates a payments control only as a column template for the sample file and the import.
        /// A Ref Bill No column is added, bound two-way to RefBillNo and updating the source on
        /// every change.
        /// </summary>
        private PaymentsUC GetPaymentsUC()
        {
            PaymentsUC paymentsUC = new PaymentsUC(true);
            DataGridTextColumn dgTextColumn = new DataGridTextColumn();
            dgTextColumn.Header = "Ref Bill No";
            dgTextColumn.Width = 100;
            var bindingObj = new Binding("RefBillNo");
            bindingObj.Mode = BindingMode.TwoWay;
            bindingObj.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dgTextColumn.Binding = bindingObj;
            paymentsUC.dgBody.Columns.Add(dgTextColumn);

            return paymentsUC;
        }

        /// <summary>
        /// Creates a charges and deductions control as a column template, with the same Ref Bill No
        /// column added as in GetPaymentsUC.
        /// </summary>
        private ChargesDeductionsUC GetChargesDeductionsUC()
        {
            ChargesDeductionsUC chargesDeductionsUC = new ChargesDeductionsUC(true);
            DataGridTextColumn dgTextColumn = new DataGridTextColumn();
            dgTextColumn.Header = "Ref Bill No";
            dgTextColumn.Width = 100;
            var bindingObj = new Binding("RefBillNo");
            bindingObj.Mode = BindingMode.TwoWay;
            bindingObj.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dgTextColumn.Binding = bindingObj;
            chargesDeductionsUC.dgBody.Columns.Add(dgTextColumn);

            return chargesDeductionsUC;
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }
        #endregion - Import -

        #region - AddProducts -

        private void btnAddProducts_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion - AddProducts -

        /// <summary>
        /// isBarcodeGenerate is true only while the save handler of a new TransactionWindow runs
        /// against this control. It is cleared straight after that call returns.
        /// </summary>
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            isBarcodeGenerate = true;
            new TransactionWindow(_fmData.MenuItemCaption, this).btnSave_Click(sender, e);
            isBarcodeGenerate = false;
        }

        #region - Fill Balance -

        /// <summary>
        /// For rows that came from an invoice (InvQty above 0), fills the quantity still returnable
        /// and its converted quantity. For example, InvQty 10 with ReturnQty 4 and CF 2 gives Qty 6
        /// and ConversionQty 3. Rows without an invoice quantity are left unchanged.
        /// </summary>
        private void chbxFillBalance_Checked(object sender, RoutedEventArgs e)
        {
            foreach (HSPMedicinesReturnsNewBodyData item in _viewModel._bodyDataSource)
            {
                if (item.InvQty > 0)
                {
                    item.Qty = (item.InvQty - item.ReturnQty);
                    item.ConversionQty = (item.Qty / item.CF);
                }
            }
        }

        /// <summary>
        /// Resets the quantity and converted quantity to 0, but only on rows with an invoice
        /// quantity. Manually entered rows keep their values.
        /// </summary>
        private void chbxFillBalance_Unchecked(object sender, RoutedEventArgs e)
        {
            foreach (HSPMedicinesReturnsNewBodyData item in _viewModel._bodyDataSource)
            {
                if (item.InvQty > 0)
                {
                    item.Qty = 0;
                    item.ConversionQty = 0;
                }
            }
        }
        #endregion - Fill Balance -


        /// <summary>
        /// Applies the against-invoice configuration and clears the body. The party is cleared too,
        /// except in edit mode or after a reprint click, so that a voucher being shown keeps its
        /// party.
        /// </summary>
        private void cbAgainstInvNo_Checked(object sender, RoutedEventArgs e)
        {
            SetAgainstInvNoConfiguration();
            if (!editMode && !reprintClicked) _viewModel._headerData.Party = null;
            ClearingBodyValues();
        }

        /// <summary>
        /// Restores the manual-entry layout: branch, party and the product, color, size, sales
        /// account, unit, discount and executive columns become editable again, and the invoice
        /// number panel and the invoice and return quantity columns are hidden. The body and InvNo
        /// are then cleared.
        /// </summary>
        private void cbAgainstInvNo_Unchecked(object sender, RoutedEventArgs e)
        {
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
            _viewModel._headerData.InvNo = string.Empty;
            // When isInvoice is false, edit mode is also left and the party cleared. isInvoice is
            // then always reset, so it protects only this one uncheck.
            if (!_viewModel.isInvoice)
            {
                editMode = false;
                _viewModel._headerData.Party = null;
            }
            _viewModel.isInvoice = false;
        }

        #endregion - Public Methods -

    }
}
