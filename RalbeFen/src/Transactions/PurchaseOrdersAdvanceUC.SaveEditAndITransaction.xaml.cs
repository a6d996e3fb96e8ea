using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using PrivoLia.TransactionsModel;
using RalbeFen.Helpers;
using RalbeFen.Transactions.Purchase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The advance purchase order's fields and the members its other pieces call, as the purchase
    /// voucher (PurchaseVouchersUC.ViewLoadAndITransaction) holds them: a voucher is saved through spAdvancedVoucherHDR
    /// (PurchaseOrdersAdvanceUC.SavingAndImportProcess) and updated through the same procedure with the edited number.
    /// </summary>
    public partial class PurchaseOrdersAdvanceUC
    {
        LandevelMenuItemData _fmData;
        int _menuItemId, voucherNo, editedVoucherNo;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        List<SplitableBarcodeConfigurationData> sbConfigList = new List<SplitableBarcodeConfigurationData>();
        ConfigurationHelper ch;
        DataConnHelper dch;
        ImportHelper ih;
        ListHelper lh;
        MSGHelper msh;
        AccountBarcodeHelper abh;
        SequenceHelper sh;
        VoucherSeriesNoDisplayHelper vsnd;
        AccountingEditBodyWindow editModifyUC;
        BarcodeGenerationUC uc;
        CustomWindow cwin;

        private void LoadingProcess()
        {
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.GotFocusToBodyDataGrid(dgBody);
        }

        /// <summary>
        /// Loads the layout saved for this menu item and role: "Header" children go to the header,
        /// summary and voucher-display panels, "Body" to both grids.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            screenConfigXElement = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (screenConfigXElement != null && screenConfigXElement.Attribute("SendSMS") != null)
                sendSMS = Convert.ToBoolean(Convert.ToInt32(screenConfigXElement.Attribute("SendSMS").Value));
            if (screenConfigXElement != null && screenConfigXElement.Attribute("SendEmail") != null)
                sendEmail = Convert.ToBoolean(Convert.ToInt32(screenConfigXElement.Attribute("SendEmail").Value));
            XElement body = null;
            List<XElement> header = new List<XElement>();
            if (screenConfigXElement != null && screenConfigXElement.HasElements)
            {
                header = screenConfigXElement.Elements("Header").Elements().ToList();
                body = screenConfigXElement.Element("Body");
            }
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(header, _viewModel._headerData, wpHeader);
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(header, _viewModel._footerData, wpSummary);
            ch.GetTopFieldsConfiguraion(header, wpVoucherDisplay);
            SalesScreenConfigurationAdjustmentProcess(wpHeader.Children.OfType<UIElement>().Count(x => x.Visibility == Visibility.Visible));
            ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, body, ref userRequiredBodyDict);
        }

        /// <summary>Caps the header panel's height by how many header and summary fields show, as the purchase voucher does.</summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            int summaryCount = wpSummary.Children.OfType<UIElement>().Count(x => x.Visibility == Visibility.Visible);
            if (visibleColumnCount > 18 && summaryCount < 7)
                wpHeader.MaxHeight = 250;
            if (visibleColumnCount > 15 && visibleColumnCount < 19 && summaryCount < 7)
                wpHeader.MaxHeight = 220;
            if (visibleColumnCount > 12 && visibleColumnCount < 16 && summaryCount < 6)
                wpHeader.MaxHeight = 180;
            if (visibleColumnCount > 9 && visibleColumnCount < 13 && summaryCount < 5)
                wpHeader.MaxHeight = 150;
        }

        void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            _viewModel.ClearingTextFields();
            _viewModel._paymentsDataSource.Clear();
            _viewModel._footerData.BillDisc = 0;
            _viewModel._footerData.BillDiscRate = 0;
            atEditMode = false;
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #region Pending rows and import groups (the view model's)

        void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement dataXElement, bool clearingRequired, bool isEditMode)
        {
            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(dataXElement, clearingRequired, isEditMode);
        }

        XElement GetHeaderDataXElementForImportSave(PurchaseVouchersBodyData data)
        {
            return _viewModel.GetHeaderDataXElementForImportSave(data);
        }

        XElement GetProductsDataXElementRowWiseForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            return _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList);
        }

        XElement GetStockLedgerDataXElementRowWiseForInputForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            return _viewModel.GetStockLedgerDataXElementRowWiseForInputForImportSave(filterList);
        }

        XElement GetStockValuationDataXElementRowWiseForInputForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            return _viewModel.GetStockValuationDataXElementRowWiseForInputForImportSave(filterList);
        }

        /// <summary>The footer of one imported voucher: the screen's footer totals over its rows.</summary>
        PurchaseVouchersSummaryData UpdateImportFooterData(List<PurchaseVouchersBodyData> list)
        {
            PurchaseVouchersSummaryData footerData = _viewModel._footerData;
            ObservableCollection<PurchaseVouchersBodyData> bodyData = _viewModel._bodyDataSource;
            _viewModel._footerData = new PurchaseVouchersSummaryData(_viewModel);
            _viewModel._bodyDataSource = new ObservableCollection<PurchaseVouchersBodyData>(list);
            _viewModel.UpdateFooterData();
            PurchaseVouchersSummaryData result = _viewModel._footerData;
            result.RowCount = list.Count;
            _viewModel._footerData = footerData;
            _viewModel._bodyDataSource = bodyData;
            return result;
        }

        #endregion

        #region Size windows

        /// <summary>Garments without a manual barcode: the product details are added through the footwear size window.</summary>
        private void GenerateClickButtonProcessForRetail()
        {
            if (_viewModel._productDetailsData.Product != null && _viewModel._productDetailsData.Product.Id > 0)
                ProductDetailsForFootWearWindow();
            else
                msh.MessageBox(MessageType.Information, "Please select product.");
        }

        /// <summary>A size range and total quantity open the size window; each size's positive quantity of each of its rows (but its last) becomes one body row.</summary>
        private void ProductDetailsForFootWearWindow()
        {
            OpeningStockAdvanceProductDetailsData pd = _viewModel._productDetailsData;
            if (pd.FromSize == null || pd.FromSize.Id <= 0 || pd.ToSize == null || pd.ToSize.Id <= 0 || pd.TotalQty <= 0)
            {
                msh.MessageBox(MessageType.Error, "Please select From Size,To Size and Total Qty.");
                return;
            }
            pd.Date = _viewModel._headerData.Date;
            pd.PriceList = _viewModel._headerData.PriceList;
            pd.AMLTSR = _viewModel._headerData.AMLTSR;
            ProductSizeDetailsForFootWearUC fwUC = new ProductSizeDetailsForFootWearUC(pd);
            CustomWindow win = new CustomWindow(fwUC, "OK", "Cancel", "Size Details") { Width = 1200, Height = 700 };
            win.ShowDialog();
            if (!win.OKClicked)
                return;
            if (!fwUC.ValidationForFootwear())
                msh.MessageBox(MessageType.Error, "SaleRate should be greater than zero in the body.");
            else if (!fwUC.QtyValidation())
                msh.MessageBox(MessageType.Error, "Please Enter Valid Quantity");
            else
            {
                foreach (EntryDataGridQtyColumn column in fwUC.dgBody.Columns.OfType<EntryDataGridQtyColumn>().Where(x => x.SortMemberPath.Contains("SizeQty")))
                {
                    foreach (ProductDetailsFootWearBodyData item in fwUC._bodyDataSource.Take(fwUC._bodyDataSource.Count - 1))
                    {
                        decimal qty = fwUC.GetCellValue(column, item);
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
                        row.MarginPercentage = item.Margin;
                        row.SalesRate = item.SalesRate;
                        row.SaleDiscPercentage = item.SDiscRate;
                        _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                    }
                }
                comboProduct.Focus();
            }
        }

        /// <summary>A manual-barcode product of one size: the size window's barcodes become the serials of the last row, which takes the total quantity.</summary>
        private void GarmentsAndFootwearProductDetailsForMBProduct()
        {
            OpeningStockAdvanceProductDetailsData pd = _viewModel._productDetailsData;
            if (pd.Product == null || pd.Product.Id <= 0)
                msh.MessageBox(MessageType.Error, "Please select product.");
            else if (!_viewModel.bvh.ValidationForAllBarcodeTypes(pd.IsSerialNoProduct))
                msh.MessageBox(MessageType.Error, "Product should be SerialNoBarcode/ManualBarcode/BatchBarcode product.");
            else if (pd.FromSize == null || pd.FromSize.Id <= 0)
                msh.MessageBox(MessageType.Error, "Please select size.");
            else if (pd.TotalQty <= 0)
                msh.MessageBox(MessageType.Error, "Total Qty should be greater than zero.");
            else
            {
                pd.Date = _viewModel._headerData.Date;
                pd.PriceList = _viewModel._headerData.PriceList;
                pd.AMLTSR = _viewModel._headerData.AMLTSR;
                pd.SMarkUp = _viewModel._headerData.SMarkUp;
                List<string> barcodes = _viewModel._bodyDataSource.Where(x => x.RMADataSource != null).SelectMany(x => x.RMADataSource.Select(n => n.SerialNo.ToLower())).ToList();
                MBProductSizeDetailsForGarmentsAndFootwearUC mbUC = new MBProductSizeDetailsForGarmentsAndFootwearUC(pd, barcodes);
                CustomWindow win = new CustomWindow(mbUC, "OK", "Cancel", "Size Details") { Width = 1200, Height = 700 };
                win.ShowDialog();
                if (!win.OKClicked)
                    return;
                if (!mbUC.SaleRateValidation())
                    msh.MessageBox(MessageType.Error, "SaleRate should be greater than zero in the body.");
                else if (!mbUC.BarcodeValidation())
                    msh.MessageBox(MessageType.Error, "Barcode should not be empty in the body.");
                else if (!mbUC.QtyValidation())
                    msh.MessageBox(MessageType.Error, "Please Enter Valid Quantity");
                else if (mbUC._bodyDataSource.Count > 0)
                {
                    ObservableCollection<ProductDetailsBodyData> bodyList = mbUC._bodyDataSource;
                    PurchaseVouchersBodyData row = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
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
                    row.IsUnique = mbUC._headerData.UniqueKey;
                    row.Qty = pd.TotalQty;
                    row.Rate = bodyList[0].PurchaseRate;
                    row.MRP = bodyList[0].MRP;
                    row.MarginPercentage = bodyList[0].Margin;
                    row.SalesRate = bodyList[0].SalesRate;
                    row.SaleDiscPercentage = bodyList[0].SDiscRate;
                    row.RMADataSource.Clear();
                    foreach (ProductDetailsBodyData b in bodyList)
                        row.RMADataSource.Add(new RMAData { SerialNo = b.Barcode });
                    row.LineInfo = string.Join(", ", row.RMADataSource.Select(x => x.SerialNo));
                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                    comboProduct.Focus();
                }
            }
        }

        #endregion

        #region Save, edit and print

        /// <summary>
        /// The whole voucher as the purchase voucher builds it: the voucher (on update the edited
        /// number), header, info, rows, pendings, ledger, stock, charges, summary, bills adjustment,
        /// tax accounts, attachments, import costs and, with RMA, the barcodes.
        /// </summary>
        XElement GetXElementForSave()
        {
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement trans = new XElement("Trans", ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            XElement importCosts = _viewModel._importCostsDataSource.Count > 1 && _viewModel._importCostsDataSource.Sum(x => x.TotalCharges) > 0 ? _viewModel.GetImportCostsXElement() : new XElement("ImportCosts");
            trans.Add(_viewModel.GetHeaderDataXElement(), _viewModel.GetInfoDataXElement(), _viewModel.GetProductsDataXElementRowWise(editMode),
                _viewModel.GetPendingBalanceDataXElement(), _viewModel.GetPendingBalanceDataXElementForForms(), _viewModel.GetPendingSetoffDataXElement(),
                _viewModel.GetLedgerDataXElementRowWise(), _viewModel.GetStockLedgerDataXElementRowWiseForInput(editMode), _viewModel.GetStockValuationDataXElementRowWiseForInput(),
                new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList()),
                _viewModel.GetSummaryDataXElement(), _viewModel.GetBillsAdjustmentDataXElement(),
                _viewModel.GetBodyTaxAccountsDataXElement(), _viewModel.GetDocumentAttachmentsDataXElement(), importCosts);
            if (_viewModel._documentAttachmentsData != null)
                new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
            if (LoginUserOptions.EnableRMA)
            {
                trans.Add(editMode ? _viewModel.GetProductsBarcodeDataXElementRowWiseForInputEditMode() : _viewModel.GetProductsBarcodeDataXElementRowWiseForInput(),
                    _viewModel.GetAllocatedCostsXElement(), _viewModel.GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfPurhaseVouchers(),
                    new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo)));
                if (pluMaxInstNo > 0)
                    trans.Add(new MasterPropertiesHelper().GetMaxProductPLUCodeXElementForAccountingNew(pluMaxInstNo));
            }
            return trans;
        }

        /// <summary>
        /// An edited voucher: the edit is logged through spVoucherEditInsertion, then the voucher is
        /// saved with the edited number through the procedure that saves a new one. Returns 1 when
        /// saved, else 0.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (!ValidTransaction() || !ch.OnSaveBarcodeValidation(_viewModel._bodyDataSource, _viewModel._transId))
                return 0;
            ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.spVoucherEditInsertion.ToString());
            string result = dch.GetResultFromDataBase(SPName.spAdvancedVoucherHDR.ToString(), GetXElementForSave(), TransType.Insert.ToString());
            if (!int.TryParse(result, out int savedNo) || savedNo <= 0)
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
                return 0;
            }
            if (printMode)
            {
                _voucherSeries = editedVoucherSeries;
                voucherNo = editedVoucherNo;
            }
            msh.MessageBox(MessageType.Information, "Transaction updated successfully with VoucherNo " + vsnd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo));
            return 1;
        }

        /// <summary>Loads a saved voucher into the screen; an empty result leaves it as it was.</summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement editElement = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", _menuItemId), new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit)));
            string result = dch.GetResultFromDataBase(SPName.SP_FillValuesForTheEditedTransation.ToString(), editElement, TransType.Edit.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                ClearingTheTransactionValues();
                editMode = true;
                atEditMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(XElement.Parse(result), true, editMode);
                comboBranch.IsEnabled = false;
                editedVoucherSeries = voucherSeries_Edit;
                editedVoucherNo = voucherNo_Edit;
                _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance - _viewModel._footerData.Balance;
            }
            else
            {
                msh.MessageBox(MessageType.Window, "Please enter valid Voucher No.");
                editMode = false;
            }
            return result;
        }

        /// <summary>A voucher is edited when it is valid, not cancelled, no later document drew on its pendings and none of its barcodes were sold.</summary>
        private void EditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            string vsn = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
            if (!ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                msh.MessageBox(MessageType.Information, "Transaction '" + vsn + "' can not be edited");
            else if (!ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                msh.MessageBox(MessageType.Information, "Transaction '" + vsn + "' is Cancelled");
            else if (ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _menuItemId) != 0)
                new GetLinkedTransactionWindowUC(vsn, true, _fmData.MenuItemId);
            else if (ValidationForAccountingInputQtyEditAndDelete(voucherSeries_Edit, voucherNo_Edit, "edit"))
                EditProcess(voucherSeries_Edit, voucherNo_Edit);
        }

        #endregion

        #region ITransaction

        public int TransID { get; set; }
        public string TransName { get; set; }

        public int SaveTransaction()
        {
            return SaveTransactionProcess();
        }

        public void EditTransaction()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData);
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked && editWindow.VoucherNo > 0 && !string.IsNullOrEmpty(editWindow.VoucherSeries))
                EditMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
        }

        public void PrintDesignTransaction()
        {
            PrintDesignTransactionProcess();
        }

        public bool PrintTransaction()
        {
            return PrintTransactionProcess();
        }

        public bool ReprintTransaction()
        {
            ReprintWindow pWin = new ReprintWindow(_menuItemId);
            pWin.txtVoucherSeries.Focus();
            pWin.cwin.ShowDialog();
            if (pWin.cwin.OKClicked && pWin.VoucherNo > 0 && !string.IsNullOrEmpty(pWin.VoucherSeries) && !string.IsNullOrEmpty(EditProcess(pWin.VoucherSeries, pWin.VoucherNo)))
            {
                _voucherSeries = pWin.VoucherSeries;
                voucherNo = pWin.VoucherNo;
                editMode = false;
                PrintMechanism(2);
                RefreshTransaction();
            }
            return true;
        }

        public bool ConfigureTransaction()
        {
            return new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>Header, user-required header fields, rows, user-required columns, summary, bill value and adjustments, as the purchase voucher checks them.</summary>
        public bool ValidTransaction()
        {
            if (!_viewModel.DoHeaderTransactionValidation() || !ch.DoUserRequiredHeaderValidation(wpHeader) || !_viewModel.DoBodyTransactionValidation()
                || !ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict) || !ch.DoUserRequiredHeaderValidation(wpSummary))
                return false;
            if (!_viewModel.BillValueValidation())
            {
                msh.MessageBox(MessageType.Window, "Bill value should be greater than or equal to adjustments amount.");
                return false;
            }
            return _viewModel.AmountValidation();
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        public int CancelTransaction()
        {
            CancelMechanism();
            return 1;
        }

        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(TalleTor.LandevelEnums.MenuItemId.DateWiseRegister, _fmData);
            return 1;
        }

        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        public int ManualVoucherTransaction()
        {
            return ManualVoucherTransactionProcess();
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }

        #endregion
    }
}
