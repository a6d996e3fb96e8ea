/*
 * Runs the reprint, cancel, delete, view, manual voucher number, Excel import, product RMA and BSD
 * actions of this transaction screen. Most actions follow the same path: a dialog collects a
 * voucher series and number, a chain of checks runs, and then a stored procedure is called by
 * name. When the series or number is invalid, the action calls its own dialog overload again, so
 * the prompt reopens until the user cancels. All actions share the view model's header and body
 * data, the `_voucherSeries`, `voucherNo` and `editMode` fields, and the body grid's current row.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ValdaVio;
using FenlaTra.Helpers;
using ZendaVan;
using RalbeFen.Helpers;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using CSharpList = System.Collections;
using CSharpACe = System.Collections.Generic;
using CSharpLinq = System.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Transactions
{
    public partial class ExcessUC : UserControl, TalleTor.Rules.ITransaction
    {
        #region Reprint
        /// <summary>
        /// Reprints directly only when both a series and a positive number are supplied, then
        /// refreshes the screen. Otherwise it hands over to `ReprintTransaction`.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                // The field is set before the reprint runs. The boolean result of
                // `DoReprintMechanism` is ignored, so the refresh happens whether or not printing
                // succeeded.
                voucherNo = reprintVoucherNo;
                DoReprintMechanism(reprintVoucherSeries, reprintVoucherNo);
                this.RefreshTransaction();
            }
            else
            {
                this.ReprintTransaction();
            }
        }
        /// <summary>
        /// Builds an XML request naming the menu item, series (VS) and number (VN) and sends it to
        /// `usp_soft_GetAccVoucherData` with the `GetAccVData` transaction type. It loads the
        /// returned voucher into the view model and prints it. It returns the print result only
        /// when the response parses into an element that has children; every other path, including
        /// an exception, returns false.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                // Produces a request shaped like `<Voucher><VoucherData MenuItemId=".." VS=".."
                // VN=".."/></Voucher>`.
                XElement xRoot =
                    new XElement("Voucher",
                        new XElement("VoucherData",
                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                            new XAttribute("VS", voucherSeries_Reprint),
                            new XAttribute("VN", voucherNo_Reprint)
                            )
                        );
                String response_xml = string.Empty;
                response_xml = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.usp_soft_GetAccVoucherData.ToString(),
                                    xRoot, TalleTor.LandevelEnums.TransType.GetAccVData.ToString());

                // An empty response shows a warning and reopens the reprint prompt. A non-empty
                // response without child elements falls through to `return false` with no message.
                if (!string.IsNullOrEmpty(response_xml))
                {
                    // The form is cleared before the voucher is loaded, so values left in the
                    // header or body are not mixed into the reprinted voucher.
                    this.ClearingTheTransactionValues();
                    XElement xEle = cmh.ConvertStringToXElement(response_xml);

                    if (xEle != null && xEle.HasElements == true)
                    {
                        string voucher_VS_Details = tvh.GetEditedVoucherVS(xEle);

                        // Only the first part of the split result is kept, as the series used by
                        // later code.
                        string[] final_VS_NO = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucher_VS_Details);
                        _voucherSeries = final_VS_NO[0];
                        _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xEle, true, true);
                        // The branch combo is rebound to the list the view model holds after the
                        // load.
                        this.comboBranch.ItemsSource = _viewModel.BranchList;
                        return PrintMechanism(2);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please enter valid Voucher No.");
                    this.ReprintTransaction();
                }

            }
            catch (Exception ex)
            {
                // Any exception in the request, parse or load shows its message, and the method
                // then returns false.
                msh.MessageBox(MessageType.Error, ex.Message);
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Runs four checks in a fixed order and stops at the first failure with a single warning:
        /// header rules in the view model, required header fields in `wpHeader`, body rules, and
        /// user-required body fields across every row of `_bodyDataSource`. It returns true only
        /// when all four pass.
        /// </summary>
        private bool DoTransactionValidation()
        {
            bool flag = _viewModel.DoHeaderTransactionValidation();
            if (flag == true)
            {
                bool flag2 = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (flag2 == true)
                {
                    bool flag3 = _viewModel.DoBodyTransactionValidationForOpeningStock();
                    if (flag3 == true)
                    {
                        bool flag4 = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                        if (flag4 == true)
                        {
                            return true;
                        }
                        msh.MessageBox(MessageType.Warning, "Please enter the required fields in Body.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Please enter the required fields in Body.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please enter the required fields in Header.");
                }

            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please enter the required fields in Header.");
            }
            return false;
        }
        /// <summary>
        /// Clears the header before the body. Both reloads and `DoReprintMechanism` call this
        /// before new values are filled in.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            this.ClearingHeaderValues();
            this.ClearingProductsBodyValues();
        }
        private void ClearingHeaderValues()
        {
            dpDate.ClearSelDate();
            dpRefBillDate.ClearSelDate();
            _viewModel.ClearingTextFields();
        }
        private void ClearingProductsBodyValues()
        {
            _viewModel.ClearingProductsBodyValues();
            // The grid is rebound because the view model can replace the collection instance (see
            // `FillingValuesToBody`). Without this, the grid would keep showing the old
            // collection.
            this.dgBody.ItemsSource = _viewModel._bodyDataSource;
            // Focus moves into the grid only outside edit mode. A loaded voucher in edit mode
            // keeps focus where it is.
            if (editMode == false)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        #region ComboProduct Event
        /// <summary>
        /// Runs as each row's product combo loads. Only while `constructorOpen` is true and the
        /// accounts window is not open does it focus the combo and fill its list. For a row with no
        /// product yet (Id 0), it fetches up to the top 50 product masters, from `FiscalMst` when
        /// the header `DNIP` flag is 1 and from `Accounts` otherwise. A row that already has a
        /// product passes an empty extra list.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cmbBox = sender as ComboBox;
            if (cmbBox != null)
            {
                if (constructorOpen == true && ProductComboBox.accoountWindowOpened == false)
                {
                    cmbBox.Focus();
                    OpeningStockBodyData os = cmbBox.DataContext as OpeningStockBodyData;

                    if (os != null)
                    {
                        List<CommonMstData> createdMast = new List<CommonMstData>();
                        if (os.Product.Id == 0)
                        {
                            if (_viewModel._headerData.DNIP == 1)
                                createdMast = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.FiscalMst);
                            else
                                createdMast = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Accounts);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cmbBox, os.Product, _viewModel.ProductList, createdMast);
                    }
                }
                cmbBox.KeyUp += comboProduct_KeyUp;
            }
        }

        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Opens the master screen whose menu item id equals the combo's `TypeId`. It disables the
        /// main window's minimize container and records the type id in the static
        /// `ProductComboBox.typeIdOfComboBox`. A `TypeId` of zero or less, or a missing main
        /// window, does nothing. A `TypeId` with no matching menu item makes the `[0]` index throw.
        /// </summary>
        private void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                FusilMenuItemData fmdata = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];
                MainWindowPanelHelper mwHelper = new MainWindowPanelHelper();
                GarlaRex.MainWindowPanel mw = mwHelper.GetMainWindow();
                if (mw != null)
                {
                    mwHelper.AssignScreenToContentPanel(mw, fmdata.MenuItemId);
                    mw.MinimizeContainer.IsEnabled = false;
                    ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }
        #endregion

        #region Cancel
        /// <summary>
        /// Prompts for the voucher to cancel. After OK with a valid series and number it runs three
        /// checks in order: the cancellation status check (false is reported as already cancelled),
        /// the sold-products delete validation, and the quantity validation with the "Cancel"
        /// argument. Only after all three pass does the two-argument overload run. An invalid
        /// series or number reopens this same prompt recursively, and pressing Cancel simply ends.
        /// </summary>
        private void CancelMechanism()
        {
            NewEditTransactionWindow net = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            net.txtVoucherNo.Focus();
            // `ShowDialog` blocks until the window closes, so `OKClicked` and the entered values
            // are read only afterwards.
            net.cwin.ShowDialog();
            if (net.cwin.OKClicked == true)
            {
                if (net.VoucherNo > 0 && !string.IsNullOrEmpty(net.VoucherSeries))
                {
                    bool cancel_Status = ch.CheckForVoucherCancellation(net.VoucherSeries, net.VoucherNo, (this._fmData.MenuItemId));
                    if (cancel_Status == true)
                    {
                        if (new VoucherDataHelper().VoucherDeleteValidation(net.VoucherSeries, net.VoucherNo, (this._fmData.MenuItemId)))
                        {
                            if (ValidationForAccountingInputQtyEditAndDelete(net.VoucherSeries, net.VoucherNo, "Cancel"))
                            {
                                CancelMechanism(net.VoucherSeries, net.VoucherNo);
                            }
                        }
                        else
                        {
                            string vsnoWithoutprbo = vsd.GetVoucherSeriesNoWithCharacter(net.VoucherSeries, net.VoucherNo);
                            msh.MessageBox(MessageType.Warning, "Transaction '" + vsnoWithoutprbo + "' can not be deleted \n because of some of the products were sold.");
                        }
                    }
                    else
                    {
                        string vsnoWithoutprbo = vsd.GetVoucherSeriesNoWithCharacter(net.VoucherSeries, net.VoucherNo);
                        msh.MessageBox(MessageType.Warning, "Transaction '" + vsnoWithoutprbo + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }
        /// <summary>
        /// Runs the cancellation through `usp_soft_VoucherCancellation` and branches on the integer
        /// result. A result of 3 reopens the cancel prompt. A result of 1 builds an update element
        /// and, when it is not null, sends it with the `CancelVData` transaction type to
        /// `usp_soft_GetAccVoucherData`. Any other result ends without further action.
        /// </summary>
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                int flag = ch.TransactionsCancellationProcess(this._fmData, cancelVoucherSeries, cancelVoucherNo, TalleTor.LandevelEnums.SPName.usp_soft_VoucherCancellation.ToString());
                if (flag == 3)
                {
                    CancelMechanism();
                }
                else if (flag == 1)
                {
                    XElement xRoot = ch.GetCancelledXelementForUpdate(this._fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (xRoot != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(xRoot, TalleTor.LandevelEnums.SPName.usp_soft_GetAccVoucherData.ToString(), TalleTor.LandevelEnums.TransType.CancelVData.ToString(), this._fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// Opens the delete prompt seeded with the header's date string. Only OK passes the entered
        /// series and number on; Cancel ends the action.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow net = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            net.txtVoucherNo.Focus();
            net.cwin.ShowDialog();
            if (net.cwin.OKClicked == true)
            {
                DeleteMechanism(net.VoucherSeries, net.VoucherNo);
            }
        }
        /// <summary>
        /// Applies the same sold-products and quantity checks as cancelling, here with the "delete"
        /// argument, and then deletes through `usp_soft_VoucherCancellation`. A result of 3 reopens
        /// the delete prompt, and any other result refreshes the screen. When the quantity
        /// validation fails, nothing further happens, not even a refresh.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (new VoucherDataHelper().VoucherDeleteValidation(deleteVoucherSeries, deleteVoucherNo, (this._fmData.MenuItemId)))
                {

                    if (ValidationForAccountingInputQtyEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                    {
                        int flag = ch.TransactionsDeletionProcessForAccounting(this._fmData, deleteVoucherSeries, deleteVoucherNo, SPName.usp_soft_VoucherCancellation.ToString());
                        if (flag == 3)
                        {
                            DeleteMechanism();
                        }
                        else
                        {
                            this.RefreshTransaction();
                        }
                    }

                }
                else
                {
                    string vsnoWithoutprbo = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    msh.MessageBox(MessageType.Warning, "Transaction '" + vsnoWithoutprbo + "' can not be deleted \n because of some of the products were sold.");
                }
            }
            else
            {
                DeleteMechanism();
            }
        }
        #endregion

        #region View
        /// <summary>
        /// Loads the voucher through `EditProcess` for read-only viewing. A non-empty status clears
        /// `editMode` and sets the session's `_viewTransactionClicked` flag. An empty status
        /// refreshes the screen instead. An invalid series or number does nothing, and unlike
        /// cancel and delete it does not reopen a prompt.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string status = EditProcess(viewVoucherSeries, viewVoucherNo);
                // The last voucher number is displayed before the status is checked, so this runs
                // on both branches.
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(status))
                {
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    this.RefreshTransaction();
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds the voucher series from the menu item, header date, and the branch, executive and
        /// voucher type series texts, then opens the manual voucher number dialog. If Save or Print
        /// was clicked, the chosen number and series are copied into the header and fields. With a
        /// positive number, it saves (Save wins when both are set) or prints with `ManualVoucher`
        /// set to 1.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, 0, string.Empty);
            ManualVoucherNoData mvn_Data = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (mvn_Data.saveClicked == true || mvn_Data.printClicked == true)
            {
                _viewModel._headerData.VoucherNo = mvn_Data.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = mvn_Data.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mvn_Data.VoucherSeries;
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (mvn_Data.saveClicked == true)
                    {
                        // The save and print results are not used. Either way, the reset below
                        // follows.
                        int a = this.SaveTransaction();
                    }
                    else if (mvn_Data.printClicked == true)
                    {
                        bool a = this.PrintTransaction();
                    }
                }
            }
            // This reset runs on every path, including a cancelled dialog, so `ManualVoucher` is 1
            // only for the duration of the save or print call.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            this.editMode = false;
        }

        #region Import From Excel

        /// <summary>
        /// Returns 1 whether or not a file was chosen or imported.
        /// </summary>
        public int ImportTransaction()
        {
            this.ImportFromExcelProcess();
            return 1;
        }
        /// <summary>
        /// Asks for a file path; an empty path ends without action. It opens the workbook through
        /// Excel interop and looks for the first worksheet whose name equals the body grid's
        /// `Name`. It fills the body from that sheet's used range, then closes the workbook and
        /// quits Excel. Any exception shows its message.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                string filePath = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(filePath))
                {
                    Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                    Workbook xWorkBook = excelApp.Workbooks.Open(filePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in xWorkBook.Worksheets)
                    {

                        // The match is exact, case-sensitive string equality with the grid
                        // control's name, so a sheet with any other name is ignored.
                        if (sheet.Name == this.dgBody.Name.ToString())
                        {
                            Microsoft.Office.Interop.Excel.Worksheet xlWorkSheet = (Worksheet)xWorkBook.Sheets[this.dgBody.Name.ToString()];
                            Microsoft.Office.Interop.Excel.Range range1 = xlWorkSheet.UsedRange;
                            this.FillingValuesToBody(range1, filePath, sheet.Name);
                            // The first argument, true, tells Excel to save changes to the
                            // workbook as it closes.
                            xWorkBook.Close(true, Type.Missing, Type.Missing);
                            excelApp.Quit();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Replaces the body rows with rows read from the sheet. Two login options choose the
        /// account groups passed to the reader. `ShowOnlySuppliersInPurchase` picks supplier
        /// accounts or all parties (each with cash, bank and OD accounts).
        /// `EnableIntegratedInventory` picks purchase accounts with the inventory group, or the
        /// `Contra` type id. That gives four combinations. Afterwards, one blank row is appended,
        /// the grid is rebound and the footer is recalculated.
        /// </summary>
        public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._bodyDataSource.Clear();
            List<OpeningStockBodyData> bod_Result = new List<OpeningStockBodyData>();

            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    bod_Result = ih.GetDataFromExcelBranchWise(fileName, range, this.dgBody, new OpeningStockBodyData(_viewModel), _viewModel, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup).Cast<OpeningStockBodyData>().ToList();
                }
                else {
                    bod_Result = ih.GetDataFromExcelBranchWise(fileName, range, this.dgBody, new OpeningStockBodyData(_viewModel), _viewModel, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, Convert.ToInt32(MstTypeId.Contra)).Cast<OpeningStockBodyData>().ToList();
                }
            }
            else
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    bod_Result = ih.GetDataFromExcelBranchWise(fileName, range, this.dgBody, new OpeningStockBodyData(_viewModel), _viewModel, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, new MstTypeGroup().PurchaseAccountsWithInventoryGroup).Cast<OpeningStockBodyData>().ToList();
                }
                else {
                    bod_Result = ih.GetDataFromExcelBranchWise(fileName, range, this.dgBody, new OpeningStockBodyData(_viewModel), _viewModel, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.Contra)).Cast<OpeningStockBodyData>().ToList();
                }
            }
            if (bod_Result != null && bod_Result.Count > 0)
            {
                // Keeps only rows with a chosen product and a positive quantity. For example, rows
                // (product 5, qty 2), (product 0, qty 3) and (product 7, qty 0) leave only the
                // first, and with the blank row added the grid shows two rows. A null or empty
                // result keeps the cleared collection.
                _viewModel._bodyDataSource = new ObservableCollection<OpeningStockBodyData>(bod_Result.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList());
            }
            _viewModel._bodyDataSource.Add(new OpeningStockBodyData(this._viewModel));
            // Setting the source to null first makes the grid rebind even when the collection
            // instance is unchanged, as in the no-rows case.
            this.dgBody.ItemsSource = null;
            this.dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel.UpdateFooterData();
        }

        #endregion

        #region Product RMA


        /// <summary>
        /// Acts on the grid's current row. The RMA window opens only when the row has its
        /// `ManualBarcode` flag set to 1 and the product's barcode type passes either the
        /// serial/manual check or the batch check with `IsUnique` equal to 0. The row also needs a
        /// product Id above 0 and a quantity of at least 1.
        /// </summary>
        public void RMAButtonClickProcess()
        {
            var obj = dgBody.CurrentCell;

            OpeningStockBodyData body = dgBody.CurrentCell.Item as OpeningStockBodyData;
            MstBaseUnitData productData = (body != null && body.Product != null) ? new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(body.Product.Id) : null;
            if (body != null && body.Product != null && ((_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(productData.IsSerialNoProduct)) || (_viewModel.bvh.ValidationForBatchBarcodeTypes(productData.IsSerialNoProduct) && body.IsUnique.Equals(0))) &&
                body.ManualBarcode.Equals(1))
            {
                // For example, product Id 0 with quantity 0 gets the combined message, product Id
                // 0 with quantity 2 gets the product message, and product Id 5 with quantity 0
                // gets the quantity message.
                if (body.Product.Id > 0 && body.Qty >= 1)
                {
                    RMAUCLoadingProcess(body);
                }
                else if (body.Product.Id == 0 && body.Qty < 1)
                {
                    msh.MessageBox(MessageType.Warning, "Product should not be Empty and Qty should not be less than One.");
                }
                else if (body.Product.Id == 0)
                {
                    msh.MessageBox(MessageType.Warning, "Product should not be Empty.");
                }
                else if (body.Qty < 1)
                {
                    msh.MessageBox(MessageType.Warning, "Qty should not be less than One.");
                }

            }
            else
            {
                // The "not a manual barcode item" warning appears only when a product is chosen,
                // its barcode type is none of the five listed types, and the row's `ManualBarcode`
                // is not 1. Every other failure gets "Please select manual barcode."
                if (body != null && body.Product != null && body.Product.Id > 0 &&
                      !productData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Manual)) &&
                      !productData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchManual)) &&
                      !productData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchCategoryWiseManual)) &&
                      !productData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.CategoryWiseManual)) &&
                      !productData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Normal)) && !body.ManualBarcode.Equals(1))
                {
                    msh.MessageBox(MessageType.Warning, "This product is not a manual barcode item.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please select manual barcode.");
                }
            }
        }
        /// <summary>
        /// Shows the barcode entry control in a 500 by 400 dialog. The control receives the
        /// product, quantity, the row's existing RMA list, the whole body collection, `IsUnique`
        /// and `editMode`. On an accepted OK, the row's RMA list is replaced with copies of the
        /// entered items. On a rejected or cancelled dialog, the items held in the control's
        /// `_tempRowRMADataSource` are appended back to the row. Finally, `LineInfo` is rebuilt
        /// from the row's serial numbers.
        /// </summary>
        public void RMAUCLoadingProcess(OpeningStockBodyData data)
        {


            uc = new BarcodeGenerationUC(data.Product, data.Qty, data.RMADataSource, _viewModel._bodyDataSource, data.IsUnique, editMode);
            cwin = new CustomWindow(uc, "Ok", "Cancel", "Product RMA");
            cwin.Width = 500;
            cwin.Height = 400;
            cwin.ShowDialog();
            // The row is read again from the grid's current cell after the dialog closes. Results
            // go to the row that is current at that moment.
            data = dgBody.CurrentCell.Item as OpeningStockBodyData;
            if (cwin.OKClicked == true)
            {
                // OK is accepted when the entry count equals the quantity, or when `IsUnique` is 0
                // and exactly one entry was made. For example, quantity 3 with 3 entries is
                // accepted, and quantity 3 with 1 entry is accepted only for `IsUnique` 0.
                // Quantity 3 with 2 entries shows "Qty doesn't Match."
                if (data.Qty == uc._dataSource.Count)
                {
                    data.RMADataSource.Clear();
                    foreach (RMAData item in uc._dataSource)
                    {
                        // Each entry is copied field by field into a new object, so the row's list
                        // and the control's temporary list hold these copies rather than the
                        // control's own items.
                        RMAData rma_Data = new RMAData();
                        rma_Data.SerialNo = item.SerialNo;
                        rma_Data.VoucherNo = item.VoucherNo;
                        rma_Data.Date = item.Date;
                        rma_Data.Details = item.Details;
                        rma_Data.AgainstTransId = item.AgainstTransId;

                        data.RMADataSource.Add(rma_Data);
                        uc._tempDataSource.Add(rma_Data);
                    }
                    uc._tempRowRMADataSource.Clear();
                    // The window is closed here only on acceptance. On a mismatch it is not closed
                    // from this code after the warning.
                    cwin.Close();
                }
                else
                {

                    if (data.IsUnique.Equals(0) && uc._dataSource.Count == 1)
                    {
                        data.RMADataSource.Clear();
                        foreach (RMAData item in uc._dataSource)
                        {
                            RMAData rma_Data = new RMAData();
                            rma_Data.SerialNo = item.SerialNo;
                            rma_Data.VoucherNo = item.VoucherNo;
                            rma_Data.Date = item.Date;
                            rma_Data.Details = item.Details;
                            rma_Data.AgainstTransId = item.AgainstTransId;

                            data.RMADataSource.Add(rma_Data);
                            uc._tempDataSource.Add(rma_Data);
                        }
                        uc._tempRowRMADataSource.Clear();
                        cwin.Close();
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Qty doesn't Match.");
                        foreach (RMAData item in uc._tempRowRMADataSource)
                        {
                            data.RMADataSource.Add(item);
                        }
                    }
                }
            }
            else
            {
                foreach (RMAData item in uc._tempRowRMADataSource)
                {
                    data.RMADataSource.Add(item);
                }
            }

            // Joins the serial numbers with ", " between them and none after the last. For
            // example, serials A1, A2 and A3 give "A1, A2, A3". An empty list leaves `LineInfo`
            // unchanged.
            if (data.RMADataSource.Count > 0)
            {
                int COUNT = 0;
                data.LineInfo = string.Empty;
                foreach (RMAData rma in data.RMADataSource)
                {
                    COUNT++;
                    if (COUNT < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + rma.SerialNo + ", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + rma.SerialNo;
                    }
                }
            }

        }

        #endregion

        /// <summary>
        /// Reads the header's `IsBSD` flag rather than the checkbox itself. The transit bin panel
        /// and both BSD grid columns become visible only if the flag is already 1 when this event
        /// fires.
        /// </summary>
        private void chbxBSD_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.IsBSD == 1)
            {
                spTransitBin.Visibility = System.Windows.Visibility.Visible;
                dgtmpBSD.Visibility = System.Windows.Visibility.Visible;
                dgtmpFtrBSD.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Mirrors the checked handler. The panel and both columns collapse only when `IsBSD` is
        /// already 0.
        /// </summary>
        private void chbxBSD_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.IsBSD == 0)
            {
                spTransitBin.Visibility = System.Windows.Visibility.Collapsed;
                dgtmpBSD.Visibility = System.Windows.Visibility.Collapsed;
                dgtmpFtrBSD.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        #region Product BSD
        /// <summary>
        /// Opens the BSD window for the current row when a product is chosen, the quantity is above
        /// 0, and a branch with a positive Id is set. A missing branch is reported first. With a
        /// branch set, a chosen product means the quantity was the problem, and any other case is
        /// reported as an empty product, including a null row.
        /// </summary>
        public void BSDButtonClickProcess()
        {
            var obj = dgBody.CurrentCell;

            OpeningStockBodyData body = dgBody.CurrentCell.Item as OpeningStockBodyData;
            if (body != null && body.Product != null && body.Product.Id > 0 && body.Qty > 0 && _viewModel._headerData.Branch != null &&
                _viewModel._headerData.Branch.Id > 0)
            {
                BSDCLoadingProcess(body);
            }
            else
            {
                if (_viewModel._headerData.Branch == null || _viewModel._headerData.Branch.Id == 0)
                {
                    msh.MessageBox(MessageType.Warning, "Branch should not be empty.");
                }
                else if (body != null && body.Product != null && body.Product.Id > 0)
                {
                    msh.MessageBox(MessageType.Warning, "Qty should not be less than One.");
                }
                else

                {
                    msh.MessageBox(MessageType.Warning, "Product should not be Empty.");
                }
            }
        }
        #endregion
    }
    
}
