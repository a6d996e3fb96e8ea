/*
 * Handles the cancel, delete, view, manual voucher, Excel import and copy-from-voucher actions of
 * the opening stock advance screen, along with its header combo box events. Cancel, delete and
 * view each open a modal voucher-picking dialog and pass the chosen series and number to an
 * overload that runs the database routines. Those overloads call back into the parameterless
 * method to reopen the dialog when input is invalid or a routine returns status 3. The Excel
 * import rebuilds _viewModel._bodyDataSource from one worksheet and then fills in missing product
 * types. All of these share the view model's header data, the body collection, the editMode flag
 * and grid bindings, which are reset through ItemsSource whenever the collection is replaced.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor.Helpers;
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using System.Windows.Threading;
using GarlaRex;
using System.Collections.Generic;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System.Xml.Linq;
using TalleTor.DataModel;
using Excel=Microsoft.Office.Interop.Excel;
using PrivoLia.TransactionsModel;
using System.Net.Http;
using PrivoLia;
using System.Xml.Serialization;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for OpeningStockAdvanceUC.xaml
    /// </summary>
    public partial class OpeningStockAdvanceUC : UserControl, ITransaction
    {
        #region Methods

        private void ClearingProductsBodyValues()
        {
            _viewModel.ClearingProductsBodyValues();
            // The grid is pointed at _bodyDataSource again after the view model clears the body,
            // so it shows whatever collection the view model now holds.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            // Focus moves into the body grid only outside edit mode.
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }
        
        #region For Transactions Cancel, Delete,View

        /// <summary>
        /// Keeps prompting until a usable voucher is given. An OK with a number of zero or less, or
        /// an empty series, reopens the dialog through recursion. Any other close of the dialog
        /// ends the process with nothing done.
        /// </summary>
        private void CancelMechanism()
        {
            GarlaRex.NewEditTransactionWindow win1 = new GarlaRex.NewEditTransactionWindow(_fmData, "Cancel Transaction");
            win1.txtVoucherNo.Focus();
            // ShowDialog blocks until the dialog closes, so OKClicked, VoucherNo and VoucherSeries
            // are read only after the user finishes.
            win1.cwin.ShowDialog();

            if (win1.cwin.OKClicked)
            {

                if (win1.VoucherNo > 0 && !string.IsNullOrEmpty(win1.VoucherSeries))
                {
                    // A false result here is reported as the voucher being already cancelled, and
                    // no cancellation runs.
                    if (ch.CheckForVoucherCancellation(win1.VoucherSeries, win1.VoucherNo, _fmData.MenuItemId))
                    {
                        // The voucher is cancelled only when this second check also passes.
                        // Otherwise the user is told some products were sold.
                        if (new VoucherDataHelper().VoucherDeleteValidation(win1.VoucherSeries, win1.VoucherNo, _fmData.MenuItemId))
                        {
                            CancelMechanism(win1.VoucherSeries, win1.VoucherNo);
                        }
                        else
                        {
                            // Builds the display text that joins the series and number for the
                            // message.
                            string strVouchSeriesWithNo = vsd.GetVoucherSeriesNoWithCharacter(win1.VoucherSeries, win1.VoucherNo);
                            msh.MessageBox(MessageType.Information, "Transaction '" + strVouchSeriesWithNo + "' can not be deleted \n because of some of the products were sold.");
                        }
                    }
                    else
                    {
                        string strVoucherNo = vsd.GetVoucherSeriesNoWithCharacter(win1.VoucherSeries, win1.VoucherNo);
                        msh.MessageBox(MessageType.Information, "Transaction '" + strVoucherNo + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }

        /// <summary>
        /// Runs the cancellation routine and branches on its integer status. Status 3 reopens the
        /// cancel dialog. Status 1 fetches the cancelled voucher's XML and runs the insertion and
        /// status update. Any other status ends here with nothing further done. The range guard
        /// repeats the dialog-side check so direct callers get the same rule.
        /// </summary>
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                int cancelStatus = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, TalleTor.LandevelEnums.SPName.USP_MT_CommonTransactionCancelationProcesses.ToString());
                if (cancelStatus == 3)
                {
                    CancelMechanism();
                }
                else if (cancelStatus == 1)
                {
                    // When no XML comes back, the second step is skipped without a message.
                    XElement cancelXelement = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (cancelXelement != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cancelXelement, TalleTor.LandevelEnums.SPName.USP_MT_CommonTransactionMastersCancelations.ToString(),
                            TalleTor.LandevelEnums.TransType.GetTransAccountMasterEntryToCancel.ToString(), _fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }

        /// <summary>
        /// The dialog receives the header date as a string. The delete overload runs only after
        /// ValidationForAccountingInputQtyEditAndDelete passes. When that check fails, it has
        /// already shown its message or returned false silently, and nothing else happens.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow win1 = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            win1.txtVoucherNo.Focus();
            win1.cwin.ShowDialog();

            if (win1.cwin.OKClicked)
            {
                // The word "delete" is inserted into the refusal message built by the validation.
                if (ValidationForAccountingInputQtyEditAndDelete(win1.VoucherSeries, win1.VoucherNo, "delete"))
                {
                    DeleteMechanism(win1.VoucherSeries, win1.VoucherNo);
                }
            }
        }

        /// <summary>
        /// Applies two gates before deleting: the range check on series and number, then
        /// VoucherDeleteValidation. Deletion status 3 reopens the delete dialog. Every other status
        /// refreshes the screen.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (new VoucherDataHelper().VoucherDeleteValidation(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId))
                {
                    int deleteStatus = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo,
                        TalleTor.LandevelEnums.SPName.USP_MT_CommonTransactionCancelationProcesses.ToString());
                    if (deleteStatus == 3)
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
                    string strVouchSeriesWithNo = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction '" + strVouchSeriesWithNo + "' can not be deleted \n because of some of the products were sold.");
                }
            }
            else
            {
                // A number of zero or less, or an empty series, sends the user back to the delete
                // dialog.
                DeleteMechanism();
            }
        }

        /// <summary>
        /// Builds a request of the form &lt;Voucher&gt;&lt;VoucherData MenuItemId
        /// VoucherNo/&gt;&lt;/Voucher&gt; and sends it to one of two stored procedures chosen by
        /// EnableRMA: a barcode-level check or a product-level check. A result of "1" blocks the
        /// action with a message naming delOredit, for example "You can't delete this transaction
        /// ...". Any other non-empty result allows it. An empty or null result returns false with
        /// no message.
        /// </summary>
        private bool ValidationForAccountingInputQtyEditAndDelete(string vs, int vn, string delOredit)
        {
            string str = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
            // The VoucherNo attribute carries the joined series-and-number display text, not the
            // bare integer.
            XElement xele = new XElement("Voucher", new XElement("VoucherData",
                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                    new XAttribute("VoucherNo", str)));
            string temp = string.Empty;
            if (LoginUserOptions.EnableRMA)
            {
                temp = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_MT_BarcodeValidationWhileDeletion.ToString(), xele, TalleTor.LandevelEnums.TransType.OpeningStockAdvanceDeleteValidationForBarcode.ToString());

                // An empty reply counts as a refusal, but no message is shown for it.
                if (!string.IsNullOrEmpty(temp))
                {
                    if (temp == "1")
                    {
                        msh.MessageBox(MessageType.Information, "You can't " + delOredit + " this transaction " + str + " because some of the barcodes were sold or used.");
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
                temp = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_MT_OpeningStockAdvanceValidationForDelete.ToString(), xele, TalleTor.LandevelEnums.TransType.OpeningStockAdvanceDeleteValidationForProducts.ToString());

                // Same rule as the barcode branch: "1" refuses with a message, any other text
                // allows, empty refuses silently.
                if (!string.IsNullOrEmpty(temp))
                {
                    if (temp == "1")
                    {
                        msh.MessageBox(MessageType.Information, "You can't " + delOredit + " this transaction " + str + " because some of the products were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }

        }

        #endregion For Transactions Cancel, Delete,View

        #region For Import from excel

        /// <summary>
        /// Opens the chosen workbook through Excel interop and uses only the first worksheet whose
        /// name equals the body grid's Name. After a successful fill, the workbook is closed with
        /// save set to true and Excel is quit. If no sheet matches, the loop ends without a message
        /// and the finally block closes and quits. On an exception, the error text is shown and the
        /// finally block closes without saving.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            Excel.Application xlApp = null;
            Excel.Workbook xlWorkbook = null;
            try
            {
                
                // An empty file name, such as from a cancelled dialog, skips all Excel work.
                string fileName = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(fileName))
                {
                    xlApp = new Excel.Application();
                    xlWorkbook = xlApp.Workbooks.Open(fileName);
                    foreach(Excel.Worksheet sheet in xlWorkbook.Worksheets)
                    {
                        if(sheet.Name == dgBody.Name.ToString())
                        {                            
                            
                            // Fetches the same worksheet again by name from Sheets, which is the
                            // one the loop just matched.
                            Excel.Worksheet workWorksheet = (Excel.Worksheet)xlWorkbook.Sheets[dgBody.Name.ToString()];
                            // UsedRange limits the read to the block of cells actually in use on
                            // the sheet.
                            Excel.Range xlRange = workWorksheet.UsedRange;

                            FillingValuesToBody(xlRange, fileName, sheet.Name);
                            ((Excel._Workbook)xlWorkbook).Close(true);
                            // Clearing these references after the close and quit keeps the finally
                            // block from closing or quitting a second time.
                            xlWorkbook = null;
                            xlApp.Quit();
                            xlApp = null;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            finally
            {
                // Reached with non-null references only when no sheet matched or an exception
                // interrupted the work.
                if (xlWorkbook != null)
                    ((Excel._Workbook)xlWorkbook).Close(false);
                if (xlApp != null)
                    xlApp.Quit();
            }
        }

        /// <summary>
        /// Clears the body, then turns FetchMRP and FillSR off while rows are read. Rows are read
        /// through GetDataFromExcelBranchWise with account groups chosen by two login options.
        /// ShowOnlySuppliersInPurchase picks the supplier group or the parties group.
        /// EnableIntegratedInventory picks the purchase-with-inventory group or the single
        /// PURCHASEACCOUNTS type id.
        /// </summary>
        public void FillingValuesToBody(Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._bodyDataSource.Clear();
            List<OpeningStockAdvanceBodyData> bList = new List<OpeningStockAdvanceBodyData>();
            object[] parametersVal = { new OpeningStockAdvanceViewModel(_fmData.MenuItemId) };
            // The header flags are saved here so they can be put back once rows are imported.
            bool fetchDiscount = _viewModel._headerData.FetchMRP;
            bool fillslabschemes = _viewModel._headerData.FillSR;
            // These flags stay off for the whole read and are restored only when at least one row
            // survives the filter. Otherwise they remain false after the import.
            _viewModel._headerData.FetchMRP = false;
            _viewModel._headerData.FillSR = false;
            // Each of the four branches differs only in the two account-group arguments passed to
            // the reader.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    bList = (ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new OpeningStockAdvanceBodyData(_viewModel), _viewModel, sheetName,_viewModel._headerData.Branch,
                    new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup)).Cast<OpeningStockAdvanceBodyData>().ToList<OpeningStockAdvanceBodyData>();
                }
                else
                {
                    bList = (ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new OpeningStockAdvanceBodyData(_viewModel), _viewModel, sheetName,_viewModel._headerData.Branch,
                        new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId.PURCHASEACCOUNTS))).Cast<OpeningStockAdvanceBodyData>()
                        .ToList<OpeningStockAdvanceBodyData>();
                }
            }
            else
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    bList = (ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new OpeningStockAdvanceBodyData(_viewModel), _viewModel, sheetName,_viewModel._headerData.Branch,
                    new MstTypeGroup().PartiesGroupWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup)).Cast<OpeningStockAdvanceBodyData>()
                        .ToList<OpeningStockAdvanceBodyData>();
                }
                else
                {
                    bList = (ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new OpeningStockAdvanceBodyData(_viewModel), _viewModel, sheetName,_viewModel._headerData.Branch,
                    new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.PURCHASEACCOUNTS))).Cast<OpeningStockAdvanceBodyData>()
                        .ToList<OpeningStockAdvanceBodyData>();
                }
            }
            if (bList != null && bList.Count > 0)
            {
                // Keeps only rows with a product id above 0 and a quantity above 0. For example,
                // rows with quantities 5, 0 and 2, all with real products, leave two rows.
                _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<OpeningStockAdvanceBodyData>(bList.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList<OpeningStockAdvanceBodyData>());
                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    _viewModel._headerData.FetchMRP = fetchDiscount;
                    _viewModel._headerData.FillSR = fillslabschemes;
                    // Missing product types are filled only after the flags are restored and only
                    // when rows remain.
                    GetProductTypeData();
                }
            }
            // A blank row is appended in every case, including an empty import, so the grid always
            // ends with an empty entry row.
            _viewModel._bodyDataSource.Add(new OpeningStockAdvanceBodyData(_viewModel));
            // Setting ItemsSource to null first forces the grid to rebind, even if it already
            // referenced this collection.
            dgBody.ItemsSource = null; dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Collects the distinct product ids of rows whose Type.Id is 0 and sends them as &lt;Mst
        /// TypeId&gt;&lt;MstData ProductId/&gt;...&lt;/Mst&gt;. Each reply element carrying both
        /// ProductId and ProductTypeId is resolved to master data and assigned to every matching
        /// row that still has type 0. For example, two rows of product 7 and one row of product 9
        /// give ids [7, 9], and a reply for 7 sets the type on both of its rows.
        /// </summary>
        private void GetProductTypeData()
        {
            // Distinct keeps a product that appears on several rows from being requested more than
            // once.
            List<long> productIdsList = _viewModel._bodyDataSource.Where(x => x.Type.Id.Equals(0)).Select(x => x.Product.Id).Distinct().ToList();
            if (productIdsList != null && productIdsList.Count() > 0)
            {
                XElement productIds = new XElement("Mst", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.PRODUCT)));
                foreach (long d in productIdsList)
                {
                    productIds.Add(new XElement("MstData", new XAttribute("ProductId", d)));
                }

                string data = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_MT_CommonTransactionCancelationProcesses.ToString(),
                    productIds, TalleTor.LandevelEnums.TransType.FetchingProductTypeFromProduct.ToString());

                if (!string.IsNullOrEmpty(data))
                {
                    XElement xele = cmh.ConvertStringToXElement(data);
                    if (xele != null && xele.HasElements)
                    {
                        foreach (XElement x in xele.Elements())
                        {
                            if (x.Attribute("ProductId") != null && x.Attribute("ProductTypeId") != null)
                            {
                                // Master data is looked up once per reply element, so the number
                                // of lookups grows with the number of products returned.
                                CommonMstData cmd = new ListHelper().GetMasterDataFromDataBaseUsingMstId(x.Attribute("ProductTypeId").Value);

                                // The Select lambda assigns Type as a side effect. LINQ is
                                // deferred, so the trailing ToList is what actually runs it. Rows
                                // with a Type already set are left unchanged.
                                if (cmd != null && cmd.Id > 0)
                                    _viewModel._bodyDataSource.Where(x1 => x1.Product.Id.Equals(Convert.ToInt64(x.Attribute("ProductId").Value)) && x1.Type.Id.Equals(0)).
                                        Select(x1 => { x1.Type = cmd; return x1; }).ToList();
                            }
                        }
                    }
                }

            }

        }
        #endregion For Import from excel

        #endregion Methods

        #region ITransaction Members

        /// <summary>
        /// Any close of the view dialog other than OK refreshes the transaction screen.
        /// </summary>
        private void ViewTransactionProcess()
        {
            GarlaRex.NewEditTransactionWindow win1 = new GarlaRex.NewEditTransactionWindow(_fmData, "View Transaction");
            win1.txtVoucherNo.Focus();
            win1.cwin.ShowDialog();

            if (win1.cwin.OKClicked)
            {
                ViewMechanism(win1.VoucherSeries, win1.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }

        }

        /// <summary>
        /// Hides the barcode button and loads the voucher through EditProcess. A non-empty result
        /// marks the screen as view-only: editMode is cleared and the session's view flag is set.
        /// An empty result refreshes the screen. A number of zero or less, or an empty series, does
        /// nothing at all.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
               
                btnBarcode.Visibility = Visibility.Collapsed;
                string strEdit = EditProcess(viewVoucherSeries, viewVoucherNo);
                // This display update runs before the load result is checked, so it happens even
                // when the load returns nothing.
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(strEdit))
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

        #region For Manual Voucher Generation

        /// <summary>
        /// Manual voucher generation process is done
        /// </summary>
        private int ManualVoucherTransactionProcess()
        {
          
            // A voucher being edited is cleared and edit mode is left before a manual voucher
            // starts, so the new voucher begins on a fresh screen.
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }

            ManuVoucherProcess();
            // Always returns 1 once the manual process finishes, whatever the user chose.
            return 1;
        }

        /// <summary>
        /// Builds the voucher series from the date, branch, executive and voucher type texts, then
        /// opens the manual voucher prompt. Save or print runs only when one of them was clicked
        /// and the returned number is positive. Afterwards ManualVoucher, voucherNo and editMode
        /// are reset on every path, so the manual marker lasts only for this one save or print.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                  _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, 
                  string.Empty, string.Empty, 0, string.Empty);
            ManualVoucherNoData vm1 = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (vm1.saveClicked || vm1.printClicked)
            {
                // The number and series chosen in the prompt are copied into both the local fields
                // and the header before saving or printing.
                _viewModel._headerData.VoucherNo = vm1.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = vm1.VoucherSeries;
                _viewModel._headerData.VoucherSeries = vm1.VoucherSeries;
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    // When both flags are set, saving wins and printing is not run.
                    if (vm1.saveClicked)
                    {
                        int result = SaveTransaction();
                    }
                    else if (vm1.printClicked)
                    {
                        bool ret = PrintTransaction();
                    }
                }
            }
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        #endregion For Manual Voucher Generation

        #endregion ITransaction Members

        #region Control Events

        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BranchComboBoxSelectionChangedProcess();
        }

        /// <summary>
        /// Reloads the location list for the selected branch, or empties it when no branch is
        /// selected. Storage bins are then recomputed. Cash and contra account lists are reloaded
        /// per branch only when EnableBranchWiseFinancialAccounts is set; otherwise they are left
        /// as they are.
        /// </summary>
        private void BranchComboBoxSelectionChangedProcess()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }
            comboLocation.ItemsSource = _viewModel.LocationList;
            
            // Storage bins depend on both branch and location, so they are recomputed here as well
            // as on a location change.
            GetStorageBinsList();
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                _viewModel.AccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CashAccountsGroup, MasterType.PartyWise,_viewModel._headerData.Branch);
                comboAccount.ItemsSource = _viewModel.AccountList;
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeIdForContraAccounts, MasterType.PartyWise, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            }
        }

        private void comboBranch_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(TalleTor.LandevelEnums.MstTypeId.BRANCH, sender as ComboBox, e, _viewModel.BranchList, MasterType.BranchID);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.BRANCH, sender as ComboBox, e, _viewModel.BranchList, MasterType.BranchID);
        }

        /// <summary>
        /// comboLocationSelection changed are done
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetStorageBinsList();
        }

        /// <summary>
        /// Selecting StorageBinList for an required branch from database
        /// </summary>
        private void GetStorageBinsList()
        {
            // Bins are loaded only when both the branch id and the location id are above 0. Any
            // other case binds an empty list.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.StorageBinList = ch.GetStorageBinsListToARequiredBranchAndLocation(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        #region Combo DropDown boxes Events

        /// <summary>
        /// A selected executive is copied onto every body row. With no executive selected, the
        /// grid's executive column combo is rebound to the full ExecutiveList instead.
        /// </summary>
        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Executive != null && _viewModel._headerData.Executive.Id > 0)
            {
                foreach (OpeningStockAdvanceBodyData bdata in _viewModel._bodyDataSource)
                {
                    bdata.Executive = _viewModel._headerData.Executive;
                }
            }
            else
            {
                // The null-then-assign forces the column combo to refresh its items.
                dgComboExecutive.ItemsSource = null;
                dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;

            }
        }

        #endregion Combo DropDown boxes Events

        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // A rate left at 0 becomes 1 when the field loses focus, so 0 is never kept as the
            // exchange rate.
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        #region Comboboxes Events
        private void comboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The cash account suggestions are filtered by the header branch, the same filter used
            // for AccountList.
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().CashAccountsGroup, sender as ComboBox, e, _viewModel.AccountList, MasterType.PartyWise, _viewModel._headerData.Branch);
        }

        private void comboAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CashAccountsGroup, sender as ComboBox, e, _viewModel.AccountList, MasterType.PartyWise, _viewModel._headerData.Branch);
        }

        private void comboAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeIdForContraAccounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.PartyWise, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The key-down handler wraps the single contra type id in a list, while the text-input
            // handler passes MstTypeIdForContraAccounts directly.
            List<int> typeIdList = new List<int>();
            typeIdList.Add(Convert.ToInt32(MstTypeIdForContraAccounts));
            ch.comboCommonMstPreviewKeyDownForAuto(typeIdList, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.PartyWise, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion Comboboxes Events

        /// <summary>
        /// Filling the VoucherNo LessThan or Greater than the present voucherNo
        /// </summary>
        private void btnFill_Click(object sender, RoutedEventArgs e)
        {
            // Clearing editMode first means DoCopyVNoFillMechanism asks before overwriting a body
            // that has rows, instead of clearing it silently.
            editMode = false;
            ValidCopyVNo();
        }

        /// <summary>
        /// Splits the typed text into series and number. Empty text does nothing. An empty series,
        /// or an empty number part, shows a message. A number that fails to convert, or a split
        /// with no second part, throws inside the try and is reported as an invalid voucher number.
        /// </summary>
        private void ValidCopyVNo()
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                string[] temp = vsd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string voucherSeries_Copy = temp[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        string tempVoucherNo_Copy = temp[1];

                        if (!string.IsNullOrEmpty(tempVoucherNo_Copy))
                        {
                            int voucherNo_Copy = Convert.ToInt32(temp[1]);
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

        /// <summary>
        /// Fetches the source voucher's data as XML text. Empty text shows a message; text that
        /// parses to an element without children does nothing. When the body holds more than one
        /// row and the screen is not in edit mode, the user is asked whether to clear it, and the
        /// answer is passed as the cont argument. In edit mode, the prompt is skipped and edit mode
        /// is left instead.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {           
                try
                {
                    string data = ch.GetCopyVNoData(_fmData.MenuItemId, voucherSeries_Copy, voucherNo_Copy);
                    if (!string.IsNullOrEmpty(data))
                    {
                        XElement xele = cmh.ConvertStringToXElement(data);
                        if (xele != null && xele.HasElements)
                        {
                            Boolean cont = true;
                            if (_viewModel._bodyDataSource.Count > 1)
                            {
                                if (!editMode)
                                {
                                    if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                                    {
                                        cont = false;
                                    }
                                }
                                else
                                {
                                    editMode = false;
                                }

                            }
                            // cont is true unless the user answered No to the clear prompt.
                            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xele, cont, false);
                        }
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
        #endregion Control Events

    }
}
