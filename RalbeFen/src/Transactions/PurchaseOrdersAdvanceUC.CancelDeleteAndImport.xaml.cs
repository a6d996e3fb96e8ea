/*
 * Runs the cancel, delete, view and manual-voucher-number flows of the purchase orders advance
 * screen, the Excel import into the body grid, and several header control events. Cancel and
 * delete open a voucher-number dialog. An invalid series and number pair reopens the dialog by
 * calling the method again, and a valid pair passes a chain of checks before the helper `ch` runs
 * the database process. Import reads the worksheet named like the body grid, turns its rows into
 * body items, drops rows without a product or quantity and appends a blank entry row. These paths
 * share `_viewModel`'s header and body collection, the `editMode`, `voucherNo` and
 * `_voucherSeries` fields, and `dgBody.ItemsSource`, which is reassigned whenever the body
 * collection is replaced.
 */
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;
using NewDeleteTransactionWindow = GarlaRex.NewDeleteTransactionWindow;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseOrdersAdvanceUC.xaml
    /// </summary>
    public partial class PurchaseOrdersAdvanceUC : UserControl, ITransaction
    {
        private void ClearingAccountsBodyValues()
        {
            // The view model resets the body first. The grid is then rebound to whatever
            // collection `_bodyDataSource` now holds, and the charges and deductions are emptied.
            // Focus moves into the grid only when no voucher is being edited.
            _viewModel.ClearingAccountsBodyValues();

            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel._chargesDeductionDataSource.Clear();

            if (!editMode)
            {
                ch.GotFocusToBodyDataGrid(this.dgBody);
            }            
        }

        #region Transaction Deletion 

        
        #region Cancel Mechanism

        //Adding CancelMechanish For after Cancelling Transaction and Invoice Search Window

        private void CancelMechanism()
        {
            // Asks for the voucher to cancel. Closing the dialog without OK ends the flow with no
            // further action.
            GarlaRex.NewEditTransactionWindow trans = new GarlaRex.NewEditTransactionWindow(_fmData, "Cancel Transaction");
            trans.txtVoucherNo.Focus();

            trans.cwin.ShowDialog();

            if (trans.cwin.OKClicked)
            {
                // A number of zero or less, or an empty series, falls to the else branch, which
                // reopens the same dialog. The user is asked again until a valid pair is entered
                // or the dialog is dismissed.
                if (trans.VoucherNo > 0 && !string.IsNullOrEmpty(trans.VoucherSeries))
                {
                    // The checks run in this order: not already cancelled, no pendings taken by
                    // other transactions, no products sold, and no input quantity used. The
                    // two-argument overload runs only when every check passes.
                    if (ch.CheckForVoucherCancellation(trans.VoucherSeries, trans.VoucherNo, _fmData.MenuItemId))
                    {
                        // A result of 0 means no linked pendings were processed. Any other value
                        // leads to the else branch, which builds the linked-transaction window for
                        // the voucher instead of cancelling it.
                        int isPendingsProcessed = ch.CheckPendingsExecuted(trans.VoucherSeries, trans.VoucherNo, _fmData.MenuItemId);
                        if (isPendingsProcessed == 0)
                        {
                            if (new TalleTor.Helpers.VoucherDataHelper().VoucherDeleteValidation(trans.VoucherSeries, trans.VoucherNo,_fmData.MenuItemId))
                            {
                                if (ValidationForAccountingInputQtyEditAndDelete(trans.VoucherSeries, trans.VoucherNo, "delete"))
                                {
                                    CancelMechanism(trans.VoucherSeries, trans.VoucherNo);
                                }
                            }
                            else
                            {
                                // `vsnd` formats the series and number into the single display
                                // string used in every message of this file.
                                string vsn = vsnd.GetVoucherSeriesNoWithCharacter(trans.VoucherSeries, trans.VoucherNo);
                                msh.MessageBox(MessageType.Warning, "Transaction '" + vsn + "' can not be deleted \n because of some of the products were sold.");
                            }
                        }
                        else
                        {
                            string vsn = vsnd.GetVoucherSeriesNoWithCharacter(trans.VoucherSeries, trans.VoucherNo);
                            GetLinkedTransactionWindowUC glTranceWindow = new GetLinkedTransactionWindowUC(vsn, false,_fmData.MenuItemId);
                        }

                    }
                    else
                    {
                        string vsn = vsnd.GetVoucherSeriesNoWithCharacter(trans.VoucherSeries, trans.VoucherNo);
                        msh.MessageBox(MessageType.Warning, "Transaction '" + vsn + "' Already Cancelled");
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
            // Runs the cancellation once the checks above have passed. A result of 3 from
            // `TransactionsCancellationProcess` reopens the cancel dialog. A result of 1 goes on
            // to build the cancellation XML and insert the cancellation record along with the
            // voucher status update. Any other value ends the flow here.
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                int i = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, TalleTor.LandevelEnums.SPName.CancelledValidation.ToString());

                if (i == 3)
                {
                    CancelMechanism();
                }
                else if (i == 1)
                {
                    XElement vnorof = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);                     

                     // A null element leaves nothing to insert, so the insertion and status update
                     // are skipped.
                     if (vnorof != null)
                     {
                         ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(vnorof, TalleTor.LandevelEnums.SPName.VoucherCancellationApplicationInserting.ToString(), TransType.ImportList.ToString(), _fmData);
                     }
                }

            }
            else
            {
                // An invalid pair reaching this overload also reopens the cancel dialog.
                CancelMechanism();
            }
        }

        #endregion
        #region DeleteMechanism 


        private void DeleteMechanism()
        {
            // The delete dialog is given the header date as a string in addition to the form data.
            NewDeleteTransactionWindow trans = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            trans.txtVoucherNo.Focus();

            trans.cwin.ShowDialog();

            if (trans.cwin.OKClicked)
            {
                // Only OK continues. Dismissing the dialog ends the delete flow without refreshing
                // the screen.
                DeleteMechanism(trans.VoucherSeries, trans.VoucherNo);
            }

        }

        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            // Uses the same guard chain as cancel, minus the already-cancelled check. A non-zero
            // pending result opens the linked-transaction window, and sold products give a
            // warning.
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                int isPendingsProcessed = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);

                if (isPendingsProcessed == 0)
                {
                    if (new TalleTor.Helpers.VoucherDataHelper().VoucherDeleteValidation(deleteVoucherSeries, deleteVoucherNo,_fmData.MenuItemId))
                    {

                        if (ValidationForAccountingInputQtyEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                        {
                            // A result of 3 reopens the delete dialog. Any other value is treated
                            // as finished, and the screen is reset through `RefreshTransaction`.
                            int i = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, TalleTor.LandevelEnums.SPName.CancelledValidation.ToString());

                            if (i == 3)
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
                        string vsn = vsnd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                        msh.MessageBox(MessageType.Warning, "Transaction '" + vsn + "' can not be deleted \n because of some of the products were sold.");
                    }
                }
                else
                {
                    string vsn = vsnd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    GetLinkedTransactionWindowUC glTranceWindow = new GetLinkedTransactionWindowUC(vsn, false,_fmData.MenuItemId);
                }
            }
            else
            {
                // An invalid series or number pair reopens the delete dialog.
                DeleteMechanism();
            }
        }

        //Validation Only For RMA Related Branch And Non Branch For InputQty
        private bool ValidationForAccountingInputQtyEditAndDelete(string vs, int vn, string delOredit)
        {

            //if product was sold or used , not allowed to delete


            string vsn = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
            // Builds `<Voucher><VoucherData MenuItemId=… VoucherNo=…/></Voucher>`. `VoucherNo`
            // carries the formatted series-and-number string, not the bare integer `vn`.
            var vnorof = new XElement("Voucher",
                                    new XElement("VoucherData",
                                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                                            new XAttribute("VoucherNo", vsn)));

            string result = string.Empty;

            // With RMA enabled, the barcode-level usage procedure is queried; otherwise the
            // product-level one is used. In both branches, a result of "1" blocks with a warning
            // that names the action in `delOredit`, and any other non-empty result allows the
            // action. An empty result returns false with no message, so the caller stops silently.
            if (LoginUserOptions.EnableRMA)
            {
                result = dch.GetResultFromDataBase(SPName.GetInputQtyUsageForRMATransactionDeletion.ToString(), vnorof, TransType.AccountingRMAInputQtyDelete.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    if (result == "1")
                    {
                        string vsnn = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
                        msh.MessageBox(MessageType.Warning, "You can't " + delOredit + " this transaction " + vsnn + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else return true;
                }

                else return false;
            }
            else
            {
                // Non-RMA path: same result handling, with a message about products instead of
                // barcodes.
                result = dch.GetResultFromDataBase(SPName.AccountingInputQtyValidation.ToString(), vnorof, TransType.AccountingInputQtyDelete.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    if (result == "1")
                    {
                        string vsnn = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
                        msh.MessageBox(MessageType.Warning, "You can't " + delOredit + " this transaction " + vsnn + " because some of the products were sold or used.");
                        return false;
                    }
                    else return true;
                }

                else return false;
            }
        }

        #endregion

        #endregion


        #region Import From Excel

        /// <summary>
        /// `excel` and `workbook` are declared outside the try so the finally block can reach them.
        /// If the user cancels the file dialog, both stay null and the finally block skips them.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            Microsoft.Office.Interop.Excel.Application excel = null;
            Microsoft.Office.Interop.Excel.Workbook workbook = null;
            try
            {
                // `ih` supplies the file path. An empty string means no file was chosen, and
                // nothing is opened.
                string fileName = ih.OpenDialogBox();


                //Opening File Using ExcelProcess

                if (!string.IsNullOrEmpty(fileName))
                {
                    excel = new Microsoft.Office.Interop.Excel.Application();

                    workbook = excel.Workbooks.Open(fileName);

                    // Only a sheet named exactly like the body grid is imported; sheets with any
                    // other name are skipped. The finally block closes the workbook and quits Excel.
                    foreach (Microsoft.Office.Interop.Excel.Worksheet worksheet in workbook.Worksheets)
                    {
                        if (worksheet.Name == this.dgBody.Name.ToString())
                        {
                            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Sheets[this.dgBody.Name.ToString()];

                            // `UsedRange` covers the cells that hold content. It is passed on with
                            // the file name and sheet name, which the import helper also receives.
                            Microsoft.Office.Interop.Excel.Range range = sheet.UsedRange;

                            FillingValuesToBody(range, fileName, worksheet.Name);

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure while opening or reading is shown as an error message. The finally
                // block still closes the workbook and quits Excel.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            finally
            {
                // The workbook is closed with `false`, so changes are not saved. Quitting
                // afterwards shuts down the Excel application this method started.
                if (workbook != null)
                    workbook.Close(false);
                if (excel != null)
                    excel.Quit();
            }
        }

        public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            // The body is emptied first, so imported rows replace existing ones instead of being
            // appended to them.
            _viewModel._bodyDataSource.Clear();

            object[] dataobj = new object[1];
            // The view model is wrapped in a one-element array and handed to the import helper,
            // along with a template row built on the same view model.
            dataobj[0] = _viewModel;

            List<PurchaseVouchersBodyData> _getValues = new List<PurchaseVouchersBodyData>();

            // Four calls cover two settings. `ShowOnlySuppliersInPurchase` picks the party group:
            // suppliers, or all parties, both with cash, bank and OD accounts.
            // `EnableIntegratedInventory` picks the contra scope: purchase accounts with the
            // inventory group, or only the `PurchaseAccount` type id. Each call also passes the
            // header branch.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    _getValues = ih.GetDataFromExcelBranchWise(fileName, range, this.dgBody, new PurchaseVouchersBodyData(_viewModel), dataobj, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup).Cast<PurchaseVouchersBodyData>().ToList();
                }
                else
                {
                    _getValues = ih.GetDataFromExcelBranchWise(fileName, range, this.dgBody, new PurchaseVouchersBodyData(_viewModel), dataobj, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId.PurchaseAccount)).Cast<PurchaseVouchersBodyData>().ToList();
                }

            }

            else
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    _getValues = ih.GetDataFromExcelBranchWise(fileName, range, this.dgBody, new PurchaseVouchersBodyData(_viewModel), dataobj, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup).Cast<PurchaseVouchersBodyData>().ToList();
                }
                else
                {
                    _getValues = ih.GetDataFromExcelBranchWise(fileName, range, this.dgBody, new PurchaseVouchersBodyData(_viewModel), dataobj, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.PurchaseAccount)).Cast<PurchaseVouchersBodyData>().ToList();
                }
            }


            // Keeps only rows with a product id above 0 and a quantity above 0. For example, five
            // rows with one zero quantity and one unknown product leave three. A null or empty
            // result leaves the cleared collection in place. The filter creates a new collection,
            // which is why the grid is rebound below.
            if (_getValues != null && _getValues.Count > 0)
            {
                _viewModel._bodyDataSource = new ObservableCollection<PurchaseVouchersBodyData>(_getValues.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList());
            }

            // A blank entry row is appended in every case, so an import that finds nothing still
            // leaves one empty row to type into.
            _viewModel._bodyDataSource.Add(new PurchaseVouchersBodyData(_viewModel));

            if (!LoginUserOptions.EnableProductWisePurchaseAccounts)
            {
                // When purchase accounts are not set per product, every row, including the blank
                // one, takes the header contra account. `Select` with `ToList` only serves to run
                // the assignment over each row.
                _viewModel._bodyDataSource.Select(x => { x.ContraAccount = _viewModel._headerData.ContraAccount; return x; }).ToList();
            }

            // Clearing `ItemsSource` before assigning it makes the grid rebuild its rows even if
            // the same collection instance is assigned again.
            this.dgBody.ItemsSource = null;
            this.dgBody.ItemsSource = _viewModel._bodyDataSource;

            // Footer totals are recomputed from the replaced body.
            _viewModel.UpdateFooterData();
        }

        #endregion


        #region Get Selected TransactionSessions

        //Edit Trans Navigation To And From

        private void ViewTransactionProcess()
        {
            // OK loads the chosen voucher. Dismissing the dialog resets the screen instead.
            GarlaRex.NewEditTransactionWindow trans = new GarlaRex.NewEditTransactionWindow(_fmData, "View Transaction");
            trans.txtVoucherNo.Focus();

            trans.cwin.ShowDialog();

            if (trans.cwin.OKClicked)
            {
                ViewMechanism(trans.VoucherSeries, trans.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        private void ViewMechanism(string editVoucherSeries, int editVoucherNo)
        {
            // Unlike cancel and delete, an invalid pair does nothing here and the dialog is not
            // reopened. `EditProcess` loads the voucher and returns a non-empty string when it
            // succeeds.
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string result = EditProcess(editVoucherSeries, editVoucherNo);

                // The voucher series display is updated with the header's last voucher number
                // whether or not the load succeeded.
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);

                if (!string.IsNullOrEmpty(result))
                {
                    // After a successful load, edit mode is turned off and the session flag
                    // records that a transaction is being viewed. A failed load resets the screen.
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }

        #endregion


        #region Manual Voucher No

        private int ManualVoucherTransactionProcess()
        {
            // Any voucher loaded for editing is cleared and edit mode is left before the manual
            // number is requested, so the manual number applies to a new transaction. The method
            // returns 1 in every case.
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
            // The series is built from the menu item, the header date, and the branch and
            // executive series texts. The remaining parts are passed as empty strings or zero.
            _voucherSeries = new TalleTor.Helpers.VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, string.Empty);

            // The manual voucher dialog reports the chosen number and series and which button was
            // pressed.
            ManualVoucherNoData manualVoucherNoData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);

            if (manualVoucherNoData.saveClicked || manualVoucherNoData.printClicked)
            {
                // On save or print, the chosen number and series are copied both to the header and
                // to the `voucherNo` and `_voucherSeries` fields.
                _viewModel._headerData.VoucherNo = manualVoucherNoData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = manualVoucherNoData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manualVoucherNoData.VoucherSeries;


                // Only a positive number marks the header as manual and triggers the save or
                // print. Save is checked first, so it wins if both flags are set.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;

                    if (manualVoucherNoData.saveClicked)
                    {
                        int i = SaveTransaction();
                    }
                    else if (manualVoucherNoData.printClicked)
                    {
                        bool i = PrintTransaction();
                    }
                }
            }

            // These values are reset on every exit path, so later saves carry neither the manual
            // flag nor the manual number.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }
        #endregion

        #region Constructor


        private void txtCostingExRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // A zero costing rate left in the field falls back to 1 when focus leaves it, instead
            // of staying at zero.
            if (_viewModel._headerData.CostingExchangeRate == 0)
            {
                _viewModel._headerData.CostingExchangeRate = 1;
            }
        }

        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same fallback for the main exchange rate: 0 becomes 1 when the field loses focus.
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        private void GetStorageBinsList()
        {
            // Bins are fetched only when a branch is set and both the branch and location ids are
            // positive. Otherwise the list is emptied rather than left with stale entries.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }

            
        }

        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            // A body holding just one row is left untouched. Otherwise every row whose
            // `PendingTypeId` is non-zero is dropped. For example, four rows with two non-zero ids
            // leave two rows, and the grid is rebound to the new collection.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                _viewModel._bodyDataSource = new ObservableCollection<PurchaseVouchersBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList());
                dgBody.ItemsSource = _viewModel._bodyDataSource;
               

              // With RMA in edit mode, the non-editable field settings are applied again, because
              // the rows now sit in a new collection.
              if(LoginUserOptions.EnableRMA && editMode)   abh.SetNonEditableFieldsInBody(_viewModel._bodyDataSource, dgBody);
            }

            // Footer totals are recomputed in every case, including when no rows were removed.
            _viewModel.UpdateFooterData();
        }

        private void TransitBinsList()
        {
            List<CommonMstData> _getValues = new List<CommonMstData>();

            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                // The request XML carries only the location id: `<Location><LocationData
                // LocationId=…/></Location>`.
                XElement location = new XElement("Location",
                       new XElement("LocationData",
                           new XAttribute("LocationId", _viewModel._headerData.Location.Id)));

                string result = dch.GetResultFromDataBase(SPName.GetTransitBins.ToString(), location, TransType.GetBins.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    // Each child element of the result contributes its `MstId` attribute, which
                    // `ListHelper` turns into one bin entry. An empty result gives an empty list.
                    XElement xmlElements = XElement.Parse(result);

                    foreach (XElement xmlElement in xmlElements.Elements())
                    {
                        CommonMstData _val = new CommonMstData();
                        _val = new ListHelper().GetCommonMstData(xmlElement.Attribute("MstId").Value);

                        _getValues.Add(_val);
                    }

                    _viewModel.TransitBinList = _getValues;
                }
                else
                {
                    _viewModel.TransitBinList = new List<CommonMstData>();
                }

                // The combo is bound only when a valid branch and location exist. Otherwise its
                // items are cleared.
                this.comboTransitBin.ItemsSource = _viewModel.TransitBinList;
            }
            else
            {
                this.comboTransitBin.ItemsSource = null;
            }
        }

        

        #endregion

        #region Control Events 
        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            // The helper receives the current attachment data and returns the data that replaces
            // it on the view model.
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }



        private void btnGetReceipts_Click(object sender, RoutedEventArgs e)
        {

        }       

        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            // Entering import mode clears the body, leaves edit mode and reapplies labels. It then
            // moves the header fields into the body grid and collapses them in the header.
            if (_viewModel._headerData.Import == 1)
            {
                ClearingAccountsBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();

                ch.AddHeaderFieldsToBodyWhenImportingNew(this.wpHeader, this.dgBody, dgFooter, _viewModel._headerData.Branch);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(this.wpHeader);

                // `n` counts the header children that stay visible after collapsing, and the
                // screen layout is adjusted to that count.
                int n = 0;

                foreach (UIElement element in this.wpHeader.Children)
                {
                    if (element.Visibility == System.Windows.Visibility.Visible)
                    {
                        n++;
                    }
                }

                SalesScreenConfigurationAdjustmentProcess(n);

                // The sample-file and browse buttons are shown only in import mode.
                this.btnGSF.Visibility = System.Windows.Visibility.Visible;
                this.btnBrowse.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // When `Import` is back to 0, the whole screen is reset through `RefreshTransaction`.
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            // The sample file is generated from the columns of each grid in the list; here only
            // the body grid is included.
            GenerateSampleFile xp = new GenerateSampleFile();

            List<DataGrid> dgs = new List<DataGrid>();
            dgs.Add(this.dgBody);

            xp.GenerateSampleFileForTransactionsWithTabs(dgs, "Purchase Orders Advance Sample File");
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter moves focus through the header controls and then into the body grid.
            if (e.Key == Key.Return)
            {
                ch.HeaderKeyDownEventForFocusToNextControl(sender, this.wpHeader, this.dgBody);
            }
        }

        private void btnDiscUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidDiscRate())
            {
                // A valid header discount rate is copied to each row that has a product. The blank
                // entry row is skipped.
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x => { x.DiscRate = _viewModel._headerData.DiscRate; return x; }).ToList();
            }
        }

        private bool IsValidDiscRate()
        {
            // A rate of 0 returns false, so nothing is applied. Admin users must pass the
            // percentage check; others must stay within their session maximum. An invalid rate
            // resets the header field to 0. For example, with a maximum of 10, entering 12 resets
            // it to 0 and returns false, while 8 returns true.
            if (_viewModel._headerData.DiscRate != 0)
            {
                if (TalleTor.Helpers.UserValidationHelper.ValidationForAdminUser())
                {
                    if (PrivoLia.PercentageHelper.DiscPercValidation(_viewModel._headerData.DiscRate))
                    {
                        return true;
                    }
                    else
                    {
                        _viewModel._headerData.DiscRate = 0;
                    }
                }
                else
                {
                    if (_viewModel._headerData.DiscRate <= LoginUserSession._userMaxDiscRate)
                    {
                        return true;
                    }
                    else
                    {
                        _viewModel._headerData.DiscRate = 0;
                    }
                }
            }
            return false;
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidAddlDiscRate())
            {
                // A valid additional discount rate is copied to each row with a product; blank
                // rows are skipped.
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x => { x.AddlDiscRate = _viewModel._headerData.AddlDiscRate; return x; }).ToList();
            }
        }

        private bool IsValidAddlDiscRate()
        {
            // Follows the same rules as the main discount: 0 returns false, admins pass the
            // percentage check, and others are capped at `_userMaxDiscRate`. A rejected rate is
            // reset to 0.
            if (_viewModel._headerData.AddlDiscRate != 0)
            {
                if (TalleTor.Helpers.UserValidationHelper.ValidationForAdminUser())
                {
                    if (PrivoLia.PercentageHelper.DiscPercValidation(_viewModel._headerData.AddlDiscRate))
                    {
                        return true;
                    }
                    else
                    {
                        _viewModel._headerData.AddlDiscRate = 0;
                    }
                }
                else
                {
                    if (_viewModel._headerData.AddlDiscRate <= LoginUserSession._userMaxDiscRate)
                    {
                        return true;
                    }
                    else
                    {
                        _viewModel._headerData.AddlDiscRate = 0;
                    }
                }
            }
            return false;
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The contra account search scope follows `EnableIntegratedInventory`, as in the
            // import path, and is limited to the header branch.
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.PurchaseAccount, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
            }

        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Branch lookups filter the branch list by the `Branch` master type.
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The party search uses the same choice as the import path: suppliers, or all parties,
            // both with cash, bank and OD accounts, limited to the header branch.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }
        }

        #endregion
    }
}
