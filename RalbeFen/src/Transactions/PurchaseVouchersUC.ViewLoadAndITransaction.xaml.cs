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
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using BarcodesValidationHelper = TalleTor.Helpers.BarcodesValidationHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The purchase voucher's fields, its view's loading and the members its other pieces call:
    /// the view (PurchaseVouchersUC.xaml) is markup without a class, whose named elements fill the
    /// fields of PurchaseVouchersUC.NamedElementsAndEventWiring by name; a voucher is saved through PurchaseVoucherSave
    /// (PurchaseVouchersUC.SaveAndBranchStockDistribution) with the whole voucher XML built here, as the medicines purchase
    /// voucher builds it.
    /// </summary>
    public partial class PurchaseVouchersUC
    {
        LandevelMenuItemData _fmData;
        public PurchaseVouchersViewModel _viewModel;
        int _menuItemId, voucherNo, stbVoucherNo, editedVoucherNo;
        string _voucherSeries = string.Empty, _stbVoucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        HSNSummaryData _hsData;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        List<SplitableBarcodeConfigurationData> sbConfigList = new List<SplitableBarcodeConfigurationData>();
        Dictionary<ComboBox, IEnumerable<object>> comboBoxeslist;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ImportHelper ih;
        ListHelper lh;
        MSGHelper msh;
        AccountBarcodeHelper abh;
        SequenceHelper sh;
        VoucherSeriesNoDisplayHelper vsnd;
        TransCommonHelper tch;
        CommonHelper cmh;
        MasterPropertiesHelper _mph;
        BarcodesValidationHelper bvh;
        AccountingEditBodyWindow editModifyUC;
        BarcodeGenerationUC uc;
        CustomWindow cwin, tempCWin;
        MBProductSizeDetailsForGarmentsAndFootwearUC tempMBUC;
        ProductSizeDetailsForFootWearUC tempFootWearUC;

        #region View

        /// <summary>
        /// Loads the view's markup as this control's content; its names become this control's
        /// names, the named-element fields are filled from them and their handlers wired once.
        /// </summary>
        public void InitializeComponent()
        {
            FrameworkElement view = (FrameworkElement)Application.LoadComponent(new Uri("/FUSIL;component/ralbefen/transactions/purchasevouchersuc.xaml", UriKind.Relative));
            NameScope.SetNameScope(this, NameScope.GetNameScope(view));
            Content = view;
            BindNamedElements();
            AttachEventHandlers();
        }

        /// <summary>Each field of this control that an element of the view names takes that element.</summary>
        void BindNamedElements()
        {
            foreach (FieldInfo field in typeof(PurchaseVouchersUC).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                object element = FindName(field.Name);
                if (element != null && field.FieldType.IsInstanceOfType(element))
                    field.SetValue(this, element);
            }
        }

        void IComponentConnector.Connect(int connectionId, object target) { }

        void IStyleConnector.Connect(int connectionId, object target) { }

        private void LoadingProcess()
        {
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.GotFocusToBodyDataGrid(dgBody);
        }

        #endregion

        #region Initialization

        private void SetDefaultValue()
        {
            _viewModel._headerData.NonInventoryForConfiguration = _viewModel._headerData.NonInventory;
            _viewModel._headerData.COTQForConfiguration = _viewModel._headerData.COTQ;
            _viewModel._headerData.TaxClassForConfiguration = _viewModel._headerData.TaxClass;
        }

        private void SetIsUniqueasReadonly()
        {
            DataGridColumn column = dgBody.ColumnFromDisplayIndex(dgckbIsUnique.DisplayIndex);
            if (column != null)
                column.IsReadOnly = true;
        }

        /// <summary>As the advance purchase order shows them: product attribute columns per the RMA, garments and footwear options.</summary>
        void EnableFieldsBasedOnOptions()
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (!LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
                {
                    dgtcSaleDiscPercentage.Visibility = Visibility.Collapsed;
                    dgtcFtrSaleDiscPercentage.Visibility = Visibility.Collapsed;
                }
                if (!LoginUserOptions.EnableSM && LoginUserOptions.EnableGarments)
                {
                    gbProductsDetails.Visibility = Visibility.Visible;
                    spFWIsMB.Visibility = spColor.Visibility = spFromSize.Visibility = spToSize.Visibility = spTotalQty.Visibility = Visibility.Collapsed;
                }
                else if (!LoginUserOptions.EnableSM && LoginUserOptions.EnableFootwear)
                {
                    gbProductsDetails.Visibility = Visibility.Visible;
                    spProduct.Visibility = spIsMB.Visibility = spColor.Visibility = spBrand.Visibility = spCategory.Visibility = spSubCategory.Visibility = Visibility.Collapsed;
                    spType.Visibility = spSubType.Visibility = spVariant.Visibility = spStyle.Visibility = spStyleNo.Visibility = spPartNo2.Visibility = Visibility.Collapsed;
                }
                dgtcLineInfo.IsReadOnly = true;
            }
            else
            {
                dgBrand.Visibility = dgtcFtrTBrand.Visibility = dgCategory.Visibility = dgtcFtrTCategory.Visibility = Visibility.Collapsed;
                dgSubCategory.Visibility = dgtcFtrTSubCategory.Visibility = dgType.Visibility = dgtcFtrTType.Visibility = Visibility.Collapsed;
                dgSubType.Visibility = dgtcFtrTSubType.Visibility = dgStyle.Visibility = dgtcFtrTStyle.Visibility = Visibility.Collapsed;
                dgVariant.Visibility = dgtcFtrTVariant.Visibility = Visibility.Collapsed;
                dgtcSalesRateInCC.IsReadOnly = true;
                dgtcSaleDiscPercentage.Visibility = dgtcFtrSaleDiscPercentage.Visibility = Visibility.Collapsed;
                dgtcConsignmentNo.Visibility = dgtcFtrConsignmentNo.Visibility = dgtcPartNo2.Visibility = dgtcFtrPartNo2.Visibility = Visibility.Collapsed;
                dgckbManualBarcode.Visibility = dgckbIsUnique.Visibility = dgtcFtrManualBarcode.Visibility = dgtcFtrIsUnique.Visibility = Visibility.Collapsed;
                dgtmpRMA.Visibility = dgtmpFtrRMA.Visibility = dgRack.Visibility = dgtcFtrRack.Visibility = Visibility.Collapsed;
                dgtcStyleNo.Visibility = dgtcFtrStyleNo.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>The branch stock distribution columns show only on a voucher marked for it.</summary>
        private void EnableAndDisableFiledsForBSD()
        {
            dgtmpBSD.Visibility = dgtmpFtrBSD.Visibility = _viewModel._headerData.IsBSD == 1 ? Visibility.Visible : Visibility.Collapsed;
        }

        void DisableGSTName()
        {
            if (LoginUserOptions.DisableGSTName)
            {
                dgtcVATRate.Header = "VAT Rate";
                dgtcVAT.Header = "VAT";
                dgtcVATInCC.Header = "VAT In CC";
            }
        }

        void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblParty.TypeId = LoginUserOptions.ShowOnlySuppliersInPurchase ? 23 : 5;
            lblStorageBin.TypeId = 9;
            lblTransitBin.TypeId = 16;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.Purchases);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
            lblBarcodePolicy.TypeId = Convert.ToInt32(MstTypeId.MstBarCodePolicy);
            lblLocation.TypeId = 8;
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Gst_Transaction_Staff);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.MstCurrency);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.MstExchangeType);
            lblRoundoffType.TypeId = 10;
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
        }

        /// <summary>
        /// Loads the layout saved for this menu item and role: "Header" children go to the header,
        /// summary, serial-number and voucher-display panels, "Body" to both grids.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            screenConfigXElement = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (screenConfigXElement != null && screenConfigXElement.Attribute("SendSMS") != null)
                sendSMS = Convert.ToBoolean(Convert.ToInt32(screenConfigXElement.Attribute("SendSMS").Value));
            if (screenConfigXElement != null && screenConfigXElement.Attribute("SendEmail") != null)
                sendEmail = Convert.ToBoolean(Convert.ToInt32(screenConfigXElement.Attribute("SendEmail").Value));
            if (screenConfigXElement != null && screenConfigXElement.HasElements)
            {
                foreach (XElement item in screenConfigXElement.Elements())
                {
                    if (item.Name.ToString() == "Header")
                    {
                        List<XElement> templist = item.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(templist, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(templist, _viewModel._footerData, wpSummary);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(templist, _viewModel._headerData, wpSerialNo);
                        ch.GetTopFieldsConfiguraion(templist, wpVoucherDisplay);
                        SalesScreenConfigurationAdjustmentProcess(wpHeader.Children.OfType<UIElement>().Count(x => x.Visibility == Visibility.Visible));
                    }
                    else if (item.Name.ToString() == "Body")
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, item, ref userRequiredBodyDict);
                }
            }
            else
            {
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._footerData, wpSummary);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
            ReassignComboBoxItemsSource();
        }

        /// <summary>Caps the header panel's height by how many header and summary fields show, as the purchase return does.</summary>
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

        #endregion

        #region Clearing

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

        #endregion

        #region Product details and check boxes

        /// <summary>The HSN summary of the rows with a product: quantity, net, assessable value and tax per HSN and unit.</summary>
        private void btnHSNSummary_Click(object sender, RoutedEventArgs e)
        {
            HSNSummaryUC hsnUC = new HSNSummaryUC();
            foreach (var g in _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).GroupBy(x => new { x.HSN, Unit = x.Unit.Name }))
                hsnUC._hsnDataSource.Add(new HSNSummaryData { HSN = g.Key.HSN, Unit = g.Key.Unit, Qty = g.Sum(x => x.Qty), Net = g.Sum(x => x.Net), AV = g.Sum(x => x.AssVal) });
            hsnUC.cwin.ShowDialog();
        }

        /// <summary>The MT box changes nothing here: it is read through its binding.</summary>
        private void chbxMT_Checked(object sender, RoutedEventArgs e) { }

        private void chbxMT_Unchecked(object sender, RoutedEventArgs e) { }

        private void chbxFWIsMB_Checked(object sender, RoutedEventArgs e)
        {
            spProduct.Visibility = spColor.Visibility = spBrand.Visibility = spCategory.Visibility = spSubCategory.Visibility = Visibility.Visible;
            spType.Visibility = spSubType.Visibility = spVariant.Visibility = spStyle.Visibility = spStyleNo.Visibility = spPartNo2.Visibility = Visibility.Visible;
            lblFromSize.Text = "Size";
            lblFromSize.Inlines.Add(new CustomRun());
            spToSize.Visibility = Visibility.Collapsed;
        }

        private void chbxFWIsMB_Unchecked(object sender, RoutedEventArgs e)
        {
            spProduct.Visibility = spColor.Visibility = spBrand.Visibility = spCategory.Visibility = spSubCategory.Visibility = Visibility.Collapsed;
            spType.Visibility = spSubType.Visibility = spVariant.Visibility = spStyle.Visibility = spStyleNo.Visibility = spPartNo2.Visibility = Visibility.Collapsed;
            lblFromSize.Text = "From Size";
            lblFromSize.Inlines.Add(new CustomRun());
            spToSize.Visibility = Visibility.Visible;
        }

        /// <summary>Multi-barcode entry shows colour, a single size and a total quantity.</summary>
        private void chbxIsMB_Checked(object sender, RoutedEventArgs e)
        {
            spColor.Visibility = spFromSize.Visibility = spTotalQty.Visibility = Visibility.Visible;
            lblFromSize.Text = "Size";
            lblFromSize.Inlines.Add(new CustomRun());
        }

        private void chbxIsMB_Unchecked(object sender, RoutedEventArgs e)
        {
            spColor.Visibility = spFromSize.Visibility = spTotalQty.Visibility = Visibility.Collapsed;
        }

        /// <summary>Garments without a manual barcode: the product details are added as the footwear sizes are, through the size window.</summary>
        private void GenerateClickButtonProcessForRetail()
        {
            if (_viewModel._productDetailsData.Product != null && _viewModel._productDetailsData.Product.Id > 0)
                ProductDetailsForFootWearWindow();
            else
                msh.MessageBox(MessageType.Information, "Please select product.");
        }

        /// <summary>Each size column's positive quantity of each row of the size window (but its last) becomes one body row.</summary>
        private void AddingProductDetailsDatatoBodyForFootwear(ObservableCollection<ProductDetailsFootWearBodyData> bodyList)
        {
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
                    row.MarginPercentage = item.Margin;
                    row.SalesRate = item.SalesRate;
                    row.SaleDiscPercentage = item.SDiscRate;
                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
        }

        #endregion

        #region Save, edit and print

        /// <summary>
        /// The whole voucher, as the medicines purchase voucher builds it: the voucher (on update the
        /// edited number, as PurchaseVoucherSave saves both), header, info, rows, pendings, ledger, stock, charges, summary, bills
        /// adjustment, tax accounts, attachments, import costs and, with RMA, the barcodes.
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

        /// <summary>One imported voucher: the group's rows saved through PurchaseVoucherSave, each row taking the new series and number.</summary>
        private bool SavingTransactionsProcess(List<PurchaseVouchersBodyData> filterList)
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            PurchaseVouchersBodyData first = filterList[0];
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, first.Date, _viewModel._headerData.Branch.VoucherSeriesText, first.Party.VoucherSeriesText,
                first.Executive.VoucherSeriesText, first.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            List<ChargesDeductionData> charges = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(first.RefBillNo)).ToList();
            if (charges.Count > 1)
                charges.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1"));
            XElement trans = new XElement("Trans",
                ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, false, _viewModel._transId, _viewModel._headerData.ManualVoucher),
                _viewModel.GetHeaderDataXElementForImportSave(first), _viewModel.GetInfoDataXElementForImport(first), _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList),
                _viewModel.GetPendingBalanceDataXElementForFormsForImport(first), _viewModel.GetPendingSetoffDataXElementForImportSave(filterList),
                _viewModel.GetStockLedgerDataXElementRowWiseForInputForImportSave(filterList), _viewModel.GetStockValuationDataXElementRowWiseForInputForImportSave(filterList),
                _viewModel.GetBodyTaxAccountsDataXElementForImportSave(filterList), _viewModel.GetSummaryDataXElementForPurchaseVoucherMultiple(filterList),
                new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, charges),
                _viewModel.GetLedgerDataXElementRowWiseForImportSave(filterList, charges, _viewModel._paymentsDataSource.Where(x => x.RefBillNo.Equals(first.RefBillNo) && x.Account.Id > 0).ToList()),
                _viewModel.GetPaymentsDataXElementForPurchaseVoucherImportSave(filterList));
            if (LoginUserOptions.EnableRMA)
                trans.Add(_viewModel.GetAccountingBarcodesDataXElementRowWiseForImportSave(filterList), _viewModel.GetBarcodeAttributesDataXElementForImporting(filterList),
                    _viewModel.GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfPVImport(filterList));
            string result = dch.GetResultFromDataBase(SPName.PurchaseVoucherSave.ToString(), trans, TransType.Transactions.ToString());
            bool saved = int.TryParse(result, out voucherNo);
            if (saved && voucherNo > 0)
            {
                _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
                foreach (PurchaseVouchersBodyData row in filterList)
                {
                    row.VoucherSeries = _voucherSeries;
                    row.VoucherNo = voucherNo;
                }
            }
            else if (!saved)
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            return saved;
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

        /// <summary>An edit is logged through spVoucherEditInsertion, then saved as a new voucher is, with the edited number.</summary>
        public int SaveTransaction()
        {
            if (editMode)
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.spVoucherEditInsertion.ToString());
            int result = TransSaveProcess();
            if (result > 0)
            {
                editMode = false;
                RefreshTransaction();
            }
            return result;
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
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Design.ToString());
            pdh.PrintDesignProcess(new PurchaseVouchersHeaderData(null), new PurchaseVouchersBodyData(null), new PurchaseVouchersSummaryData(_viewModel), ValdaVio.PrintMode.Design.ToString());
        }

        public bool PrintTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            if (editMode)
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.spVoucherEditInsertion.ToString());
            if (!Convert.ToBoolean(TransSaveProcess()))
                return false;
            editMode = false;
            return PrintMechanism(1);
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

        /// <summary>Header, user-required header fields, rows, user-required columns, summary, bill value and adjustments, as the purchase return checks them.</summary>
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
