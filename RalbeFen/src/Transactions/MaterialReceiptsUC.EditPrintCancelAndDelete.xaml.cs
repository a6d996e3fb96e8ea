using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using BarcodesValidationHelper = TalleTor.Helpers.BarcodesValidationHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The material receipts screen's fields and the members its other pieces call: the data lives in
    /// PurchaseVouchersViewModel, and edit, print, cancel, delete and the size windows work as on the
    /// purchase voucher and material return screens.
    /// </summary>
    public partial class MaterialReceiptsUC
    {
        LandevelMenuItemData _fmData;
        public PurchaseVouchersViewModel _viewModel;
        MenuItemId _menuItemId;
        int voucherNo = 0, editedVoucherNo = 0;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        Dictionary<string, string> userRequiredBodyDict;
        List<SplitableBarcodeConfigurationData> sbConfigList;
        ListHelper lh;
        DataConnHelper dch;
        TrailVersionHelper tvh;
        ImportHelper ih;
        ConfigurationHelper ch;
        MSGHelper msh;
        AccountBarcodeHelper abh;
        VoucherSeriesNoDisplayHelper vsnd;
        BarcodesValidationHelper bvh;
        AccountingEditBodyWindow editModifyUC;
        CustomWindow tempCWin;
        MBProductSizeDetailsForGarmentsAndFootwearUC tempMBUC;
        ProductSizeDetailsForFootWearUC tempFootWearUC;

        #region Validation and barcodes

        /// <summary>Header, user-required header fields, rows and user-required columns, as the purchase voucher checks them.</summary>
        public bool ValidTransaction()
        {
            if (!_viewModel.DoHeaderTransactionValidation() || !ch.DoUserRequiredHeaderValidation(wpHeader))
                msh.MessageBox(MessageType.Window, "Please enter the required fields in Header.");
            else if (!_viewModel.DoBodyTransactionValidation())
                msh.MessageBox(MessageType.Window, "Please enter the required fields in Body or fixe the errors in Body");
            else if (!ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict))
                msh.MessageBox(MessageType.Window, "Please enter the required fields in Body.");
            else
                return true;
            return false;
        }

        private bool GetBarcodesForAccountModule()
        {
            bool validationSuccessful = abh.AddingBarcodesAtSavingForAccountPurchaseVouchers(_viewModel, editMode);
            int previousInstNo = barcodeInstNo;
            barcodeInstNo = abh.barcodeInstNo;
            if (barcodeInstNo < previousInstNo) barcodeInstNo = previousInstNo;
            return validationSuccessful;
        }

        /// <summary>A row may not carry more barcodes than its quantity.</summary>
        private bool EditModeRMAValidation()
        {
            if (LoginUserOptions.EnableRMA)
            {
                int i = 0;
                foreach (var row in _viewModel._bodyDataSource)
                {
                    i++;
                    if (row.RMADataSource != null && row.Qty < row.RMADataSource.Count)
                    {
                        msh.MessageBox(MessageType.Confirm, "The No of barcodes are greater than the qty in the RNo " + i + ".");
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        #region Clearing

        void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            _viewModel.ClearingTextFields();
        }

        void ClearingAccountsBodyValues()
        {
            _viewModel.ClearingAccountsBodyValues();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel._chargesDeductionDataSource.Clear();
            ordersDataFilled = false;
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        /// <summary>The branch (locked while a voucher is edited) and the barcode button (hidden while one is viewed) come back for the next voucher.</summary>
        void ClearingOtherTabsValues()
        {
            comboBranch.IsEnabled = true;
            btnBarcode.Visibility = Visibility.Visible;
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #endregion

        #region Update, import

        private int TransUpdateProcess()
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (!UpdateMechanism(false))
                return 0;
            SetColorToTheLastVoucherNo();
            return 1;
        }

        /// <summary>Reads the sheet named after the body grid into the rows.</summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                string fileName = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(fileName))
                {
                    Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel.Workbook workbook = excel.Workbooks.Open(fileName);
                    foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workbook.Worksheets)
                    {
                        if (sheet.Name == dgBody.Name)
                            FillingValuesToBody(sheet.UsedRange, fileName, sheet.Name);
                    }
                    workbook.Close(true);
                    excel.Quit();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        #endregion

        #region Edit, print, cancel and delete

        private void EditTransactionProcess()
        {
            NewEditTransactionWindow win = new NewEditTransactionWindow(_fmData);
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (win.cwin.OKClicked)
                EditMechanism(win.VoucherSeries, win.VoucherNo);
        }

        /// <summary>A voucher is edited when it may be, is not cancelled and no later voucher took its pendings.</summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string vs = vsnd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                if (!ch.GivenIdIsValid(editVoucherSeries, editVoucherNo, _fmData.MenuItemId))
                    msh.MessageBox(MessageType.Window, "Transaction '" + vs + "' can not be edited");
                else if (!ch.CheckForVoucherCancellation(editVoucherSeries, editVoucherNo, _fmData.MenuItemId))
                    msh.MessageBox(MessageType.Window, "Transaction '" + vs + "' is Cancelled");
                else if (ch.CheckPendingsExecuted(editVoucherSeries, editVoucherNo, _fmData.MenuItemId) != 0)
                    new GetLinkedTransactionWindowUC(vs, true, _fmData.MenuItemId);
                else if (ch.GenerateOTPForDeletionOrEditionProcess(editVoucherSeries, editVoucherNo, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                    DoEditMechanism(editVoucherSeries, editVoucherNo);
            }
            else
                EditTransaction();
        }

        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                if (string.IsNullOrEmpty(EditProcess(voucherSeries_Edit, voucherNo_Edit)))
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>The stored voucher comes into the screen; returns what the database gave (empty: no such voucher).</summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            string result = GetVoucherForEdit(voucherSeries_Edit, voucherNo_Edit);
            if (!string.IsNullOrEmpty(result))
            {
                ClearingTheTransactionValues();
                XElement reObj = XElement.Parse(result);
                editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(reObj, true, editMode);
                comboBranch.IsEnabled = false;
                if (LoginUserOptions.EnableRMA)
                    abh.SetNonEditableFieldsInBody(_viewModel._bodyDataSource, dgBody);
                editedVoucherNo = voucherNo_Edit;
                _viewModel._headerData.LastVNo = tvh.GetEditedVoucherVS(reObj);
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                editedVoucherSeries = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.LastVNo)[0];
            }
            else
            {
                msh.MessageBox(MessageType.Window, "Please enter valid Voucher No.");
                editMode = false;
            }
            return result;
        }

        private string GetVoucherForEdit(string voucherSeries, int voucherNo)
        {
            XElement voucher = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VS", voucherSeries), new XAttribute("VN", voucherNo)));
            return dch.GetResultFromDataBase(SPName.SP_FillValuesForTheEditedTransation.ToString(), voucher, TransType.Edit.ToString());
        }

        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_fmData.MenuItemId, ValdaVio.PrintMode.Design.ToString());
            pdh.PrintDesignProcess(new PurchaseVouchersHeaderData(null), new PurchaseVouchersBodyData(null), new PurchaseVouchersSummaryData(_viewModel), ValdaVio.PrintMode.Design.ToString());
        }

        /// <summary>The voucher is saved (or updated) and then printed.</summary>
        private bool PrintTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            if (!editMode)
                return Convert.ToBoolean(TransSaveProcess()) && PrintMechanism(1);
            dgBodyRowEditEndingProcess(dgBody, null);
            if (UpdateMechanism(true))
            {
                SetColorToTheLastVoucherNo();
                editMode = false;
                return PrintMechanism(1);
            }
            return false;
        }

        private bool PrintMechanism(int printVariation)
        {
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;
            if (sendEmail)
            {
                ph._emailPrintHelper = true;
                ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                ph._toMailId = _viewModel._headerData.PartyEmail;
            }
            bool result = ph.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, true, printVariation);
            if (result)
                RefreshTransaction();
            return result;
        }

        private bool ReprintTransactionProcess()
        {
            ReprintWindow win = new ReprintWindow(_fmData.MenuItemId);
            win.txtVoucherSeries.Focus();
            win.cwin.ShowDialog();
            if (win.cwin.OKClicked)
                ReprintMechanism(win.VoucherSeries, win.VoucherNo);
            return true;
        }

        /// <summary>The stored voucher is read into the screen and printed again.</summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string result = GetVoucherForEdit(reprintVoucherSeries, reprintVoucherNo);
                if (!string.IsNullOrEmpty(result))
                {
                    ClearingTheTransactionValues();
                    _voucherSeries = reprintVoucherSeries;
                    voucherNo = reprintVoucherNo;
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(XElement.Parse(result), true, true);
                    PrintMechanism(2);
                }
                else
                    msh.MessageBox(MessageType.Window, "Please enter valid Voucher No.");
                RefreshTransaction();
            }
            else
                ReprintTransaction();
        }

        private bool ConfigureTransactionProcess()
        {
            return new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>Cancels a voucher that is not cancelled yet and whose pendings no later voucher took, as the purchase voucher does.</summary>
        private void CancelMechanism()
        {
            NewEditTransactionWindow win = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (!win.cwin.OKClicked)
                return;
            if (win.VoucherNo <= 0 || string.IsNullOrEmpty(win.VoucherSeries))
            {
                CancelMechanism();
                return;
            }
            string vs = vsnd.GetVoucherSeriesNoWithCharacter(win.VoucherSeries, win.VoucherNo);
            if (!ch.CheckForVoucherCancellation(win.VoucherSeries, win.VoucherNo, _fmData.MenuItemId))
                msh.MessageBox(MessageType.Message, "Transaction '" + vs + "' Already Cancelled");
            else if (ch.CheckPendingsExecuted(win.VoucherSeries, win.VoucherNo, _fmData.MenuItemId) != 0)
                new GetLinkedTransactionWindowUC(vs, false, _fmData.MenuItemId);
            else
            {
                int value = ch.TransactionsCancellationProcess(_fmData, win.VoucherSeries, win.VoucherNo, SPName.AccountingDeletionValidation.ToString());
                if (value == 3)
                    CancelMechanism();
                else if (value == 1)
                {
                    XElement xel = ch.GetCancelledXelementForUpdate(_fmData, win.VoucherSeries, win.VoucherNo);
                    if (xel != null)
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(xel, SPName.AccountingVoucherCancellation.ToString(), TransType.AccountingCancellation.ToString(), _fmData);
                }
            }
        }

        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow win = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (win.cwin.OKClicked)
                DeleteMechanism(win.VoucherSeries, win.VoucherNo);
        }

        /// <summary>A voucher whose pendings no later voucher took is deleted.</summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId) != 0)
                    new GetLinkedTransactionWindowUC(vsnd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo), false, _fmData.MenuItemId);
                else if (ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.AccountingDeletionValidation.ToString()) == 3)
                    DeleteMechanism();
                else
                    RefreshTransaction();
            }
            else
                DeleteMechanism();
        }

        #endregion

        #region Product details

        void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>Garments without a multi-barcode product: the details are added through the size window.</summary>
        private void GenerateClickButtonProcessForRetail()
        {
            if (_viewModel._productDetailsData.Product != null && _viewModel._productDetailsData.Product.Id > 0)
                ProductDetailsForFootWearWindow();
            else
                msh.MessageBox(MessageType.Information, "Please select product.");
        }

        /// <summary>The size window of a multi-barcode product; on OK its barcodes, the product details and the first row's rates fill the last body row.</summary>
        private void GarmentsAndFootwearProductDetailsForMBProduct()
        {
            if (_viewModel._productDetailsData.Product == null || _viewModel._productDetailsData.Product.Id <= 0)
                msh.MessageBox(MessageType.Error, "Please select product.");
            else if (_viewModel._productDetailsData.FromSize == null || _viewModel._productDetailsData.FromSize.Id <= 0)
                msh.MessageBox(MessageType.Error, "Please select size.");
            else if (_viewModel._productDetailsData.TotalQty <= 0)
                msh.MessageBox(MessageType.Error, "Total Qty should be greater than zero.");
            else
            {
                _viewModel._productDetailsData.Date = _viewModel._headerData.Date;
                _viewModel._productDetailsData.PriceList = _viewModel._headerData.PriceList;
                List<string> barcodes = _viewModel._bodyDataSource.Where(x => x.RMADataSource != null).SelectMany(x => x.RMADataSource).Select(x => (x.SerialNo ?? string.Empty).ToLower()).ToList();
                tempMBUC = new MBProductSizeDetailsForGarmentsAndFootwearUC(_viewModel._productDetailsData, barcodes);
                tempCWin = new CustomWindow(tempMBUC, "OK", "Cancel", "Size Details", true);
                tempCWin.ShowDialog();
                if (!tempCWin.OKClicked || tempMBUC._bodyDataSource == null || tempMBUC._bodyDataSource.Count == 0)
                    return;
                PurchaseVouchersBodyData row = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                OpeningStockAdvanceProductDetailsData pd = _viewModel._productDetailsData;
                row.Product = pd.Product;
                row.Brand = pd.Brand;
                row.Category = pd.Category;
                row.SubCategory = pd.SubCategory;
                row.Type = pd.Type;
                row.SubType = pd.SubType;
                row.Style = pd.Style;
                row.Variant = pd.Variant;
                row.Color = pd.Color;
                row.Size = pd.FromSize;
                row.ConsignmentNo = pd.ConsignmentNo;
                row.PartNo2 = pd.PartNo2;
                row.ManualBarcode = LoginUserOptions.EnableFootwear ? pd.IsMBProduct : pd.IsMB;
                row.IsUnique = tempMBUC._headerData.UniqueKey;
                row.Qty = pd.TotalQty;
                row.Rate = tempMBUC._bodyDataSource[0].PurchaseRate;
                row.MRP = tempMBUC._bodyDataSource[0].MRP;
                row.SalesRate = tempMBUC._bodyDataSource[0].SalesRate;
                row.SaleDiscPercentage = tempMBUC._bodyDataSource[0].SDiscRate;
                row.RMADataSource.Clear();
                foreach (ProductDetailsBodyData b in tempMBUC._bodyDataSource)
                    row.RMADataSource.Add(new RMAData { SerialNo = b.Barcode });
                row.LineInfo = string.Join(", ", row.RMADataSource.Select(x => x.SerialNo));
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
            }
        }

        /// <summary>The footwear size window, opened for a size range and a total quantity; on OK each size's positive quantity of each row becomes a body row.</summary>
        private void ProductDetailsForFootWearWindow()
        {
            if (_viewModel._productDetailsData.FromSize != null && _viewModel._productDetailsData.FromSize.Id > 0
                && _viewModel._productDetailsData.ToSize != null && _viewModel._productDetailsData.ToSize.Id > 0
                && _viewModel._productDetailsData.TotalQty > 0)
            {
                _viewModel._productDetailsData.Date = _viewModel._headerData.Date;
                _viewModel._productDetailsData.PriceList = _viewModel._headerData.PriceList;
                tempFootWearUC = new ProductSizeDetailsForFootWearUC(_viewModel._productDetailsData);
                tempCWin = new CustomWindow(tempFootWearUC, "OK", "Cancel", "Size Details", true);
                tempCWin.ShowDialog();
                if (!tempCWin.OKClicked || !tempFootWearUC.ValidationForFootwear() || !tempFootWearUC.QtyValidation())
                    return;
                var bodyList = tempFootWearUC._bodyDataSource;
                foreach (EntryDataGridQtyColumn column in tempFootWearUC.dgBody.Columns.OfType<EntryDataGridQtyColumn>().Where(x => x.SortMemberPath.Contains("SizeQty")))
                {
                    foreach (ProductDetailsFootWearBodyData item in bodyList.Take(bodyList.Count - 1))
                    {
                        decimal qty = tempFootWearUC.GetCellValue(column, item);
                        if (qty <= 0)
                            continue;
                        PurchaseVouchersBodyData row = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                        row.Product = item.Product;
                        row.Brand = item.Brand;
                        row.Category = item.Category;
                        row.SubCategory = item.SubCategory;
                        row.Type = item.Type;
                        row.SubType = item.SubType;
                        row.Style = item.Style;
                        row.Variant = item.Variant;
                        row.Color = item.Color;
                        if (column.Tag is CommonMstData size)
                            row.Size = size;
                        row.ConsignmentNo = item.ConsignmentNo;
                        row.PartNo2 = item.PartNo2;
                        row.Qty = qty;
                        row.Rate = item.PurchaseRate;
                        row.MRP = item.MRP;
                        row.SalesRate = item.SalesRate;
                        row.SaleDiscPercentage = item.SDiscRate;
                        _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                    }
                }
            }
            else
                msh.MessageBox(MessageType.Error, "Please select From Size,To Size and Total Qty.");
        }

        #endregion
    }
}
