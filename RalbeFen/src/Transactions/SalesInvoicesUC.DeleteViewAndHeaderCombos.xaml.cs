/*
 * Handles the sales invoice screen's delete and view flows, reloading of deleted vouchers, Excel
 * import, manual voucher numbering, keyboard shortcuts and header field changes. Delete and view
 * each open a voucher-number dialog, check the entered series and number, and then either act on
 * the voucher or refresh the screen. Excel import routes each worksheet by its name to a filler
 * that replaces the matching view-model collection and adds a blank row for entry. Changes to the
 * header date, currency, branch or party drop body rows with a nonzero PendingTypeId and reload
 * the lists that depend on them. The methods share the view model's collections and the editMode,
 * voucherNo, _voucherSeries and key-flag fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using Excel = Microsoft.Office.Interop.Excel;
using TalleTor.Constants;
using GarlaRex.Helpers;
using TalleTor.Rules;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Runtime.CompilerServices;
using PrivoLia;
using Microsoft.SqlServer.Server;
using System.Data.Common;
using Newtonsoft.Json;
using System.Net.Http;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SalesInvoicesUC.xaml
    /// </summary>
    public partial class SalesInvoicesUC : UserControl, ITransaction, ITransEInv
    {
        /// <summary>
        /// Opens the delete dialog, prefilled with the header date, and only acts when the user
        /// confirms with OK. The overload below calls this method again on invalid input or when
        /// deletion returns 3, so the prompt keeps reopening until the user cancels.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow dw = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            dw.txtVoucherNo.Focus();
            dw.cwin.ShowDialog();
            if (dw.cwin.OKClicked)
            {
                DeleteMechanism(dw.VoucherSeries, dw.VoucherNo);
            }
        }
        /// <summary>
        /// Checks run in this order: series and number are present, the id is valid for this
        /// invoice menu, no pending executions exist, accounting validation passes, and e-invoice
        /// validation passes. Deletion runs only when every check passes. A failed accounting or
        /// e-invoice check simply stops here and shows nothing else.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (ch.GivenIdIsValidAgainstInvoice(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId))
                {
                    // Only a return value of 0 lets deletion continue. Any other value goes to the
                    // else branch, which builds the linked-transaction window for the formatted
                    // voucher number.
                    int pendExecVNo = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);
                    if (pendExecVNo == 0)
                    {
                        if (ValidationForAccountingSalesInvoiceEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                        {
                            if (EInvValidationForAccountingSalesInvoiceEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                            {
                                int success = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.DeleteAccountingSalesTransactionV115AndLaterAPI.ToString());

                                // A result of 3 reopens the delete prompt so another voucher can
                                // be entered. Any other result refreshes the screen.
                                if (success == 3)
                                {
                                    DeleteMechanism();
                                }
                                else
                                {
                                    RefreshTransaction();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Both failure branches format the series and number into display text and
                        // build the linked-transaction window for it. The window object is not
                        // kept, and nothing else happens on these paths.
                        string vno = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                        GetLinkedTransactionWindowUC glw = new GetLinkedTransactionWindowUC(vno, false, _fmData.MenuItemId);
                    }
                }
                else
                {
                    string vno = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    GetLinkedTransactionWindowUC glw = new GetLinkedTransactionWindowUC(vno, false, _fmData.MenuItemId);
                }
            }
            else
            {
                // A number of zero or less, or an empty series, reopens the prompt instead of
                // failing.
                DeleteMechanism();
            }  
        }
        /// <summary>
        /// Does nothing for an empty id. It also does nothing when the lookup returns null or an
        /// element with no children, so the screen keeps its current values.
        /// </summary>
        private void DeletedViewProcess(string transId)
        {
            if (!string.IsNullOrEmpty(transId))
            {
                XElement result = lh.GetDeletedVoucherData(transId);
                if (result != null && result.HasElements)
                {
                    FillValuesOfTheTransactionForTheEditedVoucherNo(result);
                }
            }
        }
        /// <summary>
        /// Child elements are handled in document order and matched by name against the
        /// NewEditTransGridData names. Elements with any other name are ignored. Each filler
        /// receives true as its flag, so a deleted voucher loads through the same path as an edited
        /// one.
        /// </summary>
        private void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement result)
        {
            foreach (XElement resultData in result.Elements())
            {
                if (resultData.Name.ToString() == NewEditTransGridData.Header.ToString())
                {
                    _viewModel.HeaderFillingValues(resultData, true);
                }
                else if (resultData.Name.ToString() == NewEditTransGridData.Collection.ToString())
                {
                    _viewModel.CollectionsFillingValuesForCopyVNo(resultData, true);
                }
                else if (resultData.Name.ToString() == NewEditTransGridData.Products.ToString())
                {
                    // The SM-products filler is used only when both RMA and barcodes in accounting
                    // sales are enabled. Otherwise the standard body filler runs. The footer is
                    // recalculated after each Products element.
                    if (LoginUserOptions.EnableRMA && LoginUserOptions.AllowBarcodesInAccountingSales) _viewModel.BodyFillingValuesForSMProducts(resultData, true);
                    else _viewModel.BodyFillingValues(resultData, null, true);
                    _viewModel.UpdateFooterData();
                }
                else if (resultData.Name.ToString() == NewEditTransGridData.Summary.ToString())
                {
                    _viewModel.SummaryFillingValues(resultData);
                }
            }
        }
        /// <summary>
        /// Sheets are matched by name: the body grid's name, "dgBody1" for charges and deductions,
        /// and "dgBody2" for payments. Sheets with any other name are skipped. The
        /// workbook is closed and Excel quit once the import ends, also after an error.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            Excel.Application application = null;
            Excel.Workbook workbook = null;
            try
            {
                // An empty file name, for example when the dialog is cancelled, skips the import
                // completely and starts no Excel instance.
                string filename = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(filename))
                {
                    application = new Excel.Application();
                    workbook = application.Workbooks.Open(filename);
                    foreach (Excel.Worksheet wsheet in workbook.Worksheets)
                    {
                        if (wsheet.Name == dgBody.Name.ToString())
                        {
                            // The sheet is fetched again by the same name, and only its used range
                            // is passed on, so empty rows and columns outside that range are never
                            // read.
                            Excel.Worksheet worksheet = workbook.Sheets[dgBody.Name.ToString()];
                            Excel.Range range = worksheet.UsedRange;
                            FillingValuesToBody(range, filename, wsheet.Name);
                        }
                        else if (wsheet.Name == "dgBody1")
                        {
                            Excel.Worksheet worksheet = workbook.Sheets["dgBody1"];
                            Excel.Range range = worksheet.UsedRange;
                            FillingValuesToChargesDeductionsBody(range, filename, wsheet.Name);
                        }
                        else if (wsheet.Name == "dgBody2")
                        {
                            Excel.Worksheet worksheet = workbook.Sheets["dgBody2"];
                            Excel.Range range = worksheet.UsedRange;
                            FillingValuesToPaymentsBody(range, filename, wsheet.Name);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception reports its message and stops processing of the remaining sheets.
                // The finally block still runs.
                msh.MessageBox(MessageType.Error, e.Message);
            }
            finally
            {
                // Passes true as the save-changes argument when closing. Excel is closed only if
                // it was started, so cancelling the dialog leaves nothing to close.
                if (workbook != null) workbook.Close(true, Type.Missing, Type.Missing);
                if (application != null) application.Quit();
            }
        }
        /// <summary>
        /// The payments grid's columns are taken from the PaymentsUC grid. Only rows with an
        /// account id above 0 and an amount above 0 are kept. For example, imported amounts of 100,
        /// 0 and 50 with valid accounts give 2 rows, plus the blank row added below, for 3 in
        /// total.
        /// </summary>
        private void FillingValuesToPaymentsBody(Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._paymentsDataSource.Clear();
            PaymentsUC pc = GetPaymentsUC();
            List<PaymentsData> paysstore = ih.GetDataFromExcel(fileName, range, pc.dgBody, new PaymentsData(), null, sheetName).Cast<PaymentsData>().ToList();
            if (paysstore != null && paysstore.Count > 0)
            {
                // The kept rows replace the collection object entirely. When nothing is read, the
                // cleared collection from the first step remains in place.
                _viewModel._paymentsDataSource = new ObservableCollection<PaymentsData>(paysstore.Where(x => x.Account.Id > 0 && x.Amount > 0).ToList());
            }
            // The blank row is always appended, even after an empty import, so the grid still has
            // a row for entry.
            _viewModel._paymentsDataSource.Add(new PaymentsData());
            _viewModel.UpdatePaymentsSummary();

        }
        private void FillingValuesToChargesDeductionsBody(Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._chargesDeductionDataSource.Clear();
            ChargesDeductionsUC cdUC = GetChargesDeductionsUC();
            object[] obj = { DateTime.Now, 0m, new CommonMstData(), string.Empty };
            // The template row is built from the header's date, exchange rate and tax class, with
            // transaction type "2". It is passed to the import helper together with the object
            // array above.
            List<ChargesDeductionData> csstore = (ih.GetDataFromExcel(fileName, range, cdUC.dgBody, new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"), obj, sheetName)).Cast<ChargesDeductionData>().ToList();
            if (csstore != null && csstore.Count > 0)
            {
                // Select has side effects here and is forced to run by ToList. Every imported row
                // has its exchange rate, date, tax class and transaction type overwritten from the
                // header, so any values in the sheet for these fields are discarded.
                csstore.Select(x =>
                {
                    x.ExchangeRate = _viewModel._headerData.ExchangeRate;
                    x.Date = _viewModel._headerData.Date;
                    x.TaxClass = _viewModel._headerData.TaxClass;
                    x.TransactionType = "2";
                    return x;
                }).ToList();
                // A row is kept when its account id is above 0 and either its charges or its
                // deductions are above 0. A row with 0 in both is dropped.
                _viewModel._chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>(csstore.Where(x => x.Account.Id > 0 && (x.Charges > 0 || x.Deductions > 0)).ToList());
            }
            _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"));
            _viewModel.UpdateChargedDeductionsSummary();
        }
        /// <summary>
        /// Rows are read per branch. The party group allowed depends on ShowOnlyCustomersInSales:
        /// customer accounts only when it is on, all parties when it is off. Cash, bank and OD
        /// accounts are allowed in both cases.
        /// </summary>
        public void FillingValuesToBody(Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._bodyDataSource.Clear();
            List<AccountingSalesBodyData> result = new List<AccountingSalesBodyData>();
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                result = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new AccountingSalesBodyData(_viewModel), new object[] { _viewModel }, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId.CashBankODAccounts)).Cast<AccountingSalesBodyData>().ToList();
            }
            else
                result = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new AccountingSalesBodyData(_viewModel), new object[] { _viewModel }, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.CashBankODAccounts)).Cast<AccountingSalesBodyData>().ToList();
            if (result != null && result.Count > 0)
            {
                // With party-wise products enabled, each row is checked in the database. A result
                // of "1" adds the row unchanged. A result of "2" adds it with an error marker and
                // a cleared product. Any other result, an empty result, or a row missing a valid
                // product or party is dropped. Quantity is not filtered on this path.
                if (LoginUserOptions.EnablePartyWiseProducts)
                {
                    foreach (AccountingSalesBodyData item in result)
                    {
                        if (item.Product != null && item.Product.Id > 0 && item.Party != null && item.Party.Id > 0)
                        {
                            XElement xeinputPassed = new XElement("Mst", new XElement("MstData",
                        new XAttribute("PartyId", item.Party.Id), new XAttribute("ProductId", item.Product.Id)));

                            string isPartyMstProduct = dch.GetResultFromDataBase(SPName.IsPartyProductAssigned.ToString(), xeinputPassed);
                            if (!string.IsNullOrEmpty(isPartyMstProduct))
                            {

                                if (isPartyMstProduct == "1")
                                {
                                    // On this path rows are added into the existing cleared
                                    // collection. The other path replaces the collection with a
                                    // new one.
                                    _viewModel._bodyDataSource.Add(item);
                                }
                                else if (isPartyMstProduct == "2")
                                {
                                    item.ErrorLabel = "*";
                                    item.ToolTip = "Product not assigned to party";
                                    item.Product = new CommonMstData();
                                    _viewModel._bodyDataSource.Add(item);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without party-wise products, only rows with a product id above 0 and a
                    // quantity above 0 are kept.
                    _viewModel._bodyDataSource = new ObservableCollection<AccountingSalesBodyData>(result.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList());
                }
                
            }
            _viewModel._bodyDataSource.Add(new AccountingSalesBodyData(_viewModel));
            if (!LoginUserOptions.EnableProductWiseSalesAccounts)
            {
                // When sales accounts are not product-wise, every row, including the new blank
                // row, takes the header's contra account. The ToList call forces the Select to
                // run.
                _viewModel._bodyDataSource.Select(x =>
                {
                    x.ContraAccount = _viewModel._headerData.ContraAccount;
                    return x;
                }).ToList();
            }
            // ItemsSource is cleared before it is reassigned, so the grid rebinds even when the
            // same collection object is set again.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel.UpdateFooterData();
        }
        /// <summary>
        /// Cancelling the view dialog refreshes the screen. This differs from the delete dialog,
        /// where cancelling does nothing.
        /// </summary>
        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow nw = new NewEditTransactionWindow(_fmData, menuItemHeader: "View Transaction");
            nw.txtVoucherNo.Focus();
            nw.cwin.ShowDialog();
            if (nw.cwin.OKClicked)
            {
                ViewMechanism(nw.VoucherSeries, nw.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }
        /// <summary>
        /// Loads the voucher through EditProcess, then updates the voucher-series display with the
        /// last voucher number. A non-empty result turns off editMode and sets the session's view
        /// flag. An empty result refreshes the screen. An invalid number or an empty series does
        /// nothing at all.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string result = EditProcess(viewVoucherSeries, viewVoucherNo);
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(result))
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
        /// Always returns 1, whatever happens in the manual voucher flow.
        /// </summary>
        private int ManualVoucherTransactionProcess()
        {
            if (editMode)    //in edit mode Manual No's are not allowed
            {
                ClearingTheTransactionValues();  //to clear the values of edited transaction
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            ManuVoucherProcess();
            return 1;
        }
        private void ManuVoucherProcess()
        {
            // The voucher series is built from the menu, the header date, and the series texts of
            // the header's branch, party, executive, voucher type and contra account. Each of
            // these header values must therefore be non-null when this runs.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                                 _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText,
                                 _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText);

            ManualVoucherNoData mvn = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            // The returned number and series are copied into both the header and the control's own
            // fields, so the save or print call below sees them.
            if (mvn.saveClicked || mvn.printClicked)
            {
                _viewModel._headerData.VoucherNo = mvn.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = mvn.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mvn.VoucherSeries;
                // A save or print runs only when the confirmed number is above 0. If both flags
                // are set, save takes precedence over print.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (mvn.saveClicked)
                    {
                        int success = SaveTransaction();
                    }
                    else if (mvn.printClicked)
                    {
                        bool success = PrintTransaction();
                    }
                }
            } 
            // These resets run on every path, including cancel, so the next normal save gets an
            // automatic number and does not run in edit mode.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }
        private void SalesInvoicesUC_KeyDown(object sender, KeyEventArgs e)
        {
            // A Ctrl press sets a flag that the matching KeyUp consumes. Alt is detected from the
            // keyboard state rather than from e.Key, because WPF reports keys pressed with Alt as
            // Key.System.
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                isCtrlKeyDown = true;
            }
            else if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt))
            {
                IsAltKeyDown = true;
            }
        }
        private void SalesInvoicesUC_KeyUp(object sender, KeyEventArgs e)
        {
            // The Ctrl flag is cleared on the next key up whichever key it was. Ctrl+F opens the
            // search panel only while its button is visible.
            if (isCtrlKeyDown)
            {
                if (e.Key == Key.F)
                {
                    if (btnSearchPanel.Visibility == Visibility.Visible)
                    {
                        SearchPanel();
                    }
                }
                isCtrlKeyDown = false;
            }
            else if (IsAltKeyDown)
            {
                // With Alt held, WPF places the actual key in SystemKey, so Alt+C and Alt+P are
                // read from there. Alt+C opens the customer lookup and Alt+P opens the product
                // lookup.
                if (e.SystemKey == Key.C)
                {
                    GetCustomer();
                }
                else if (e.SystemKey == Key.P)
                {
                    GetProduct();
                }
                IsAltKeyDown = false;
            }
        }

        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // A date change drops pending rows first, then recalculates the discount rate from the
            // discount structure and reruns the TCS processing.
            ClearingThePendingDataByChangingBranchOrParty();
            _viewModel._headerData.GetDiscRateUsingDiscStructureProperties();
            TCSPartyorDateChangingProcess();
        }

        private void comboCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }

        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // Only an exchange rate of exactly 0 is reset to 1 when the field loses focus. Any
            // other value, including a negative one, is left as entered.
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BranchComboBoxSelectionChangedProcess();
        }

        private void BranchComboBoxSelectionChangedProcess()
        {
            // Locations are reloaded for the chosen branch, or cleared when no branch is chosen.
            // The storage bin list is then rebuilt, since it depends on the location.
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
            GetStorageBinsList();
            // When financial accounts are branch-wise, the party and contra lists are reloaded for
            // the new branch. A combo whose Tag is set keeps its current list.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                if (comboParty.Tag == null) // ctrl comboboxes 
                {
                    if (LoginUserOptions.ShowOnlyCustomersInSales)
                    {
                        _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);
                    }
                    else
                    {
                        _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);
                    }
                    comboParty.ItemsSource = _viewModel.PartyList;
                }
                if (comboContraAccount.Tag == null)
                {
                    _viewModel.ContraAccountList = lh.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.CashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);
                    comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
                }
                // While an import is in progress (Import equals 1), the new branch is also passed
                // to the helper.
                if (_viewModel._headerData.Import == 1) //BranchChange
                {
                    ch.SetBranchWhenImporting(_viewModel._headerData.Branch);
                }
            }
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.BranchMaster, sender as ComboBox, e, _viewModel.BranchList, MasterType.BranchMaster);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.BranchMaster, sender as ComboBox, e, _viewModel.BranchList, MasterType.BranchMaster);
        }

        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetStorageBinsList();
        }

        private void GetStorageBinsList()
        {
            // Bins are loaded only when both a branch and a location with ids above 0 are chosen.
            // Otherwise the list is emptied, so a stale bin list is never shown.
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
            // Filtering runs only when there is more than one row. Rows with a PendingTypeId other
            // than 0 are removed. For example, 4 rows of which 2 have a nonzero PendingTypeId
            // leave 2 rows. The footer is recalculated in every case.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                _viewModel._bodyDataSource = new ObservableCollection<AccountingSalesBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList());
                dgBody.ItemsSource = _viewModel._bodyDataSource;
            }
            _viewModel.UpdateFooterData();
            // When sales order value adjustment is enabled, the footer's adjusted amount is reset
            // to 0 after every such change.
            if (LoginUserOptions.AdjustSalesOrderValue) _viewModel._footerData.Adjusted = 0;
        }

        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PartyComboBoxSelectionChangedEventProcess();
        }
        private void PartyComboBoxSelectionChangedEventProcess()
        {
            ClearingThePendingDataByChangingBranchOrParty();
            // The alias combo is synchronised only when isPartyAlias is false. isParty is true
            // only for the length of that call and is reset straight afterwards.
            if (LoginUserOptions.EnableMasterAlias && isPartyAlias == false)
            {
                isParty = true;
                _viewModel._headerData.PartyAlias = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                isParty = false;
            }
            // With customer-wise stores enabled, the agent list is reloaded for the selected
            // party. No reload happens when no party is chosen.
            if (LoginUserOptions.EnableCustomerWiseStores)
            {
                if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
                {
                    comboAgent.ItemsSource = null;
                    _viewModel.AgentList = lh.GetPartyAgentsList(_viewModel._headerData.Party.Id);
                    comboAgent.ItemsSource = _viewModel.AgentList;
                }
            }
            if (LoginUserOptions.EnablePartyWiseTaxClassesInSales)
            {
                if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
                {
                    // With party-wise tax classes enabled, the party's preferred tax class is used
                    // when it exists in the tax class list. If the party has no preference, or the
                    // class is not in the list, the header falls back to the configured tax class.
                    AccountPreferencesData accountPreferencesdata = new MasterPropertiesHelper().GetMstAccountPreferencesDataByGivenId(_viewModel._headerData.Party.Id);
                    if (accountPreferencesdata != null && accountPreferencesdata.TaxClass != null && accountPreferencesdata.TaxClass.Id > 0)
                    {
                        var taxClassForParty = _viewModel.TaxClassList.Where(x => x.Id.Equals(accountPreferencesdata.TaxClass.Id)).ToList();
                        if (taxClassForParty != null && taxClassForParty.Count > 0)
                        {
                            _viewModel._headerData.TaxClass = taxClassForParty[0];

                        }
                        else
                        {
                            _viewModel._headerData.TaxClass = null;
                            _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                        }
                    }
                    else
                    {
                        _viewModel._headerData.TaxClass = null;
                        _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                    }
                }
            }
            // TCS processing runs after every party change, whichever of the options above are
            // enabled.
            TCSPartyorDateChangingProcess();
        }
    }
}
