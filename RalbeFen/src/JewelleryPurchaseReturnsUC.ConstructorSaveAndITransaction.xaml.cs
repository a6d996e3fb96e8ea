using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TextBox = System.Windows.Controls.TextBox;
using TransType = TalleTor.LandevelEnums.TransType;
using UserControl = System.Windows.Controls.UserControl;

namespace RalbeFen
{
    /// <summary>
    /// The jewellery purchase return's fields, constructor and the members its other pieces call:
    /// the view is built in code (JewelleryPurchaseReturnsUC.CodeBuiltLayout), the data lives in
    /// JewelleryOpeningStockViewModel, and a voucher is saved through InsertIntoPurchaseReturns as
    /// the purchase return screen (PurchaseReturnsUC) saves it.
    /// </summary>
    public partial class JewelleryPurchaseReturnsUC : UserControl, ITransaction
    {
        private FusilMenuItemData _fmData;
        public JewelleryOpeningStockViewModel _viewModel;
        int _menuItemId, voucherNo, editedVoucherNo, currentDisplayIndex = -1;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode, atEditMode, constructorOpen, isPartyAlias, sendSMS, sendEmail, StopDisplayIndexChanging;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        List<SplitableBarcodeConfigurationData> sBConfigList = new List<SplitableBarcodeConfigurationData>();
        List<StoneDeatilsData> stoneDatalist = new List<StoneDeatilsData>();
        ConfigurationHelper ch = new ConfigurationHelper();
        DataConnHelper dch = new DataConnHelper();
        ImportHelper ih = new ImportHelper();
        ListHelper lh = new ListHelper();
        MSGHelper msh = new MSGHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();
        AccountBarcodeHelper abh = new AccountBarcodeHelper();
        VoucherSeriesNoDisplayHelper vsnd = new VoucherSeriesNoDisplayHelper();
        BarcodeWindowForSales buc;
        CustomWindow cwin;

        public JewelleryPurchaseReturnsUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            BindLayout();
            _fmData = fmData;
            _menuItemId = fmData.MenuItemId;
            _viewModel = new JewelleryOpeningStockViewModel(_menuItemId);
            sBConfigList = abh.GetSplitableBarcodeConfigurationDataList();

            wpHeader.DataContext = _viewModel._headerData;
            wpSerialNo.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            dgBody.DataContext = _viewModel;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._summaryDataSource;
            ReassignPartyMstDataItemsSources();
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCostCentre.ItemsSource = _viewModel.CostCentresList;
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            comboWSProduct.ItemsSource = _viewModel.WSProductList;

            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;
            dgBody.ColumnReordering += dgBody_ColumnReordering;
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            comboPartyAlias.SelectionChanged += comboPartyAlias_SelectionChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboCurrency.SelectionChanged += comboCurrency_SelectionChanged;
            comboContraAccount.SelectionChanged += comboContraAccount_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;

            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            constructorOpen = true;
            Loaded += (s, e) =>
            {
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                ch.GotFocusToBodyDataGrid(dgBody);
            };
        }

        /// <summary>
        /// The captions of the labels, buttons and columns of the view (from their names) and the
        /// bindings of its fields and columns to the header, summary and row members of the same
        /// name, which the view built in code does not set.
        /// </summary>
        private void BindLayout()
        {
            btnChargesDeductions.Content = "Charges Deductions";
            btnPay.Content = "Pay";
            btnBillsAdjustment.Content = "Bills Adjustment";
            chbxInclusive.Content = "Inclusive";
            chbxInclusive.SetBinding(CheckBox.IsCheckedProperty, new Binding("Inclusive"));
            chbxImport.Content = "Import";
            btnGSF.Content = "GSF";
            btnBrowse.Content = "Browse";
            lblDate.Content = "Date";
            dpDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("Date"));
            lblBranch.Content = "Branch";
            comboBranch.DisplayMemberPath = "Name";
            comboBranch.SetBinding(Selector.SelectedItemProperty, new Binding("Branch"));
            lblCurrency.Content = "Currency";
            comboCurrency.DisplayMemberPath = "Name";
            comboCurrency.SetBinding(Selector.SelectedItemProperty, new Binding("Currency"));
            lblExchangeRateType.Content = "Exchange Rate Type";
            comboExchangeRateType.DisplayMemberPath = "Name";
            comboExchangeRateType.SetBinding(Selector.SelectedItemProperty, new Binding("ExchangeRateType"));
            lblExchangeRate.Content = "Exchange Rate";
            txtExchangeRate.SetBinding(TextBox.TextProperty, new Binding("ExchangeRate"));
            lblLocation.Content = "Location";
            comboLocation.DisplayMemberPath = "Name";
            comboLocation.SetBinding(Selector.SelectedItemProperty, new Binding("Location"));
            lblStorageBin.Content = "Storage Bin";
            comboStorageBin.DisplayMemberPath = "Name";
            comboStorageBin.SetBinding(Selector.SelectedItemProperty, new Binding("StorageBin"));
            lblAgainstInvNo.Content = "Against Inv No";
            lblInvNo.Content = "Inv No";
            txtInvNo.SetBinding(TextBox.TextProperty, new Binding("InvNo"));
            btnInvFill.Content = "Inv Fill";
            lblPartyAlias.Content = "Party Alias";
            comboPartyAlias.DisplayMemberPath = "Name";
            lblParty.Content = "Party";
            comboParty.DisplayMemberPath = "Name";
            comboParty.SetBinding(Selector.SelectedItemProperty, new Binding("Party"));
            lblGroup.Content = "Group";
            lblDescription.Content = "Description";
            lblCreditLimit.Content = "Credit Limit";
            lblCreditDays.Content = "Credit Days";
            lblLeadDays.Content = "Lead Days";
            lblPartyBalance.Content = "Party Balance";
            txtPartyBalance.SetBinding(TextBox.TextProperty, new Binding("PartyBalance"));
            lblDueDate.Content = "Due Date";
            dpDueDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("DueDate"));
            lblPendingMaterialReturns.Content = "Pending Material Returns";
            btnPendingMaterialReturns.Content = "Pending Material Returns";
            lblContraAccount.Content = "Contra Account";
            comboContraAccount.DisplayMemberPath = "Name";
            comboContraAccount.SetBinding(Selector.SelectedItemProperty, new Binding("ContraAccount"));
            lblTaxClass.Content = "Tax Class";
            comboTaxClass.DisplayMemberPath = "Name";
            comboTaxClass.SetBinding(Selector.SelectedItemProperty, new Binding("TaxClass"));
            lblPriceList.Content = "Price List";
            comboPriceList.DisplayMemberPath = "Name";
            comboPriceList.SetBinding(Selector.SelectedItemProperty, new Binding("PriceList"));
            lblAgent.Content = "Agent";
            comboAgent.DisplayMemberPath = "Name";
            comboAgent.SetBinding(Selector.SelectedItemProperty, new Binding("Agent"));
            lblTransporter.Content = "Transporter";
            comboTransporter.DisplayMemberPath = "Name";
            comboTransporter.SetBinding(Selector.SelectedItemProperty, new Binding("Transporter"));
            lblVoucherType.Content = "Voucher Type";
            comboVoucherType.DisplayMemberPath = "Name";
            comboVoucherType.SetBinding(Selector.SelectedItemProperty, new Binding("VoucherType"));
            lblExecutive.Content = "Executive";
            comboExecutive.DisplayMemberPath = "Name";
            comboExecutive.SetBinding(Selector.SelectedItemProperty, new Binding("Executive"));
            lblCostCentre.Content = "Cost Centre";
            comboCostCentre.DisplayMemberPath = "Name";
            comboCostCentre.SetBinding(Selector.SelectedItemProperty, new Binding("CostCentre"));
            lblCopyVNo.Content = "Copy V No";
            btnCopyFill.Content = "Copy Fill";
            lblRefBillNo.Content = "Ref Bill No";
            txtRefBillNo.SetBinding(TextBox.TextProperty, new Binding("RefBillNo"));
            lblRefBillDate.Content = "Ref Bill Date";
            dpRefBillDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("RefBillDate"));
            lblLRNo.Content = "LR No";
            txtLRNo.SetBinding(TextBox.TextProperty, new Binding("LRNo"));
            lblLRDate.Content = "LR Date";
            dpLRDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("LRDate"));
            lblBroker.Content = "Broker";
            txtBroker.SetBinding(TextBox.TextProperty, new Binding("Broker"));
            lblWaybill.Content = "Waybill";
            txtWaybill.SetBinding(TextBox.TextProperty, new Binding("Waybill"));
            lblVehicle.Content = "Vehicle";
            txtVehicle.SetBinding(TextBox.TextProperty, new Binding("Vehicle"));
            lblDriver.Content = "Driver";
            txtDriver.SetBinding(TextBox.TextProperty, new Binding("Driver"));
            lblRemarks.Content = "Remarks";
            txtRemarks.SetBinding(TextBox.TextProperty, new Binding("Remarks"));
            lblChargesDeductions.Content = "Charges Deductions";
            lblPay.Content = "Pay";
            lblBillsAdjustment.Content = "Bills Adjustment";
            lblInclusive.Content = "Inclusive";
            lblImport.Content = "Import";
            lblCharges.Content = "Charges";
            txtCharges.SetBinding(TextBox.TextProperty, new Binding("Charges"));
            lblDeductions.Content = "Deductions";
            txtDeductions.SetBinding(TextBox.TextProperty, new Binding("Deductions"));
            lblRoundoffType.Content = "Roundoff Type";
            comboRoundoffType.DisplayMemberPath = "Name";
            comboRoundoffType.SetBinding(Selector.SelectedItemProperty, new Binding("RoundoffType"));
            lblRoundoff.Content = "Roundoff";
            txtRoundoff.SetBinding(TextBox.TextProperty, new Binding("Roundoff"));
            lblBillValue.Content = "Bill Value";
            txtBillValue.SetBinding(TextBox.TextProperty, new Binding("BillValue"));
            lblAdjusted.Content = "Adjusted";
            txtAdjusted.SetBinding(TextBox.TextProperty, new Binding("Adjusted"));
            lblPayments.Content = "Payments";
            txtPayments.SetBinding(TextBox.TextProperty, new Binding("Payments"));
            lblBalance.Content = "Balance";
            txtBalance.SetBinding(TextBox.TextProperty, new Binding("Balance"));
            lblSerialNo.Content = "Serial No";
            txtSerialNo.SetBinding(TextBox.TextProperty, new Binding("SerialNo"));
            lblor.Content = "or";
            lblWSProduct.Content = "WS Product";
            comboWSProduct.DisplayMemberPath = "Name";
            comboWSProduct.SetBinding(Selector.SelectedItemProperty, new Binding("Product"));
            lblAdd.Content = "Add";
            btnAdd.Content = "Add";
            dgtmpProductAlias.Header = "Product Alias";
            dgtmpProduct.Header = "Product";
            dgtcImage.Header = "Image";
            dgtcCode.Header = "Code";
            dgtcCode.Binding = new Binding("Code");
            dgtcDescription.Header = "Description";
            dgtcDescription.Binding = new Binding("Description");
            dgtcHSN.Header = "HSN";
            dgtcHSN.Binding = new Binding("HSN");
            dgtcBalance.Header = "Balance";
            dgtcBalance.Binding = new Binding("Balance");
            dgtcGroup.Header = "Group";
            dgtcConsignmentNo.Header = "Consignment No";
            dgtcConsignmentNo.Binding = new Binding("ConsignmentNo");
            dgtcTBrand.Header = "T Brand";
            dgtcTCategory.Header = "T Category";
            dgtcTSubCategory.Header = "T Sub Category";
            dgtcTType.Header = "T Type";
            dgtcTSubType.Header = "T Sub Type";
            dgtcTStyle.Header = "T Style";
            dgtcTVariant.Header = "T Variant";
            dgtcBrand.Header = "Brand";
            dgtcBrand.Binding = new Binding("Brand");
            dgtcCategory.Header = "Category";
            dgtcCategory.Binding = new Binding("Category");
            dgtcSubCategory.Header = "Sub Category";
            dgtcSubCategory.Binding = new Binding("SubCategory");
            dgtcType.Header = "Type";
            dgtcType.Binding = new Binding("Type");
            dgtcPartNo2.Header = "Part No2";
            dgComboColor.Header = "Color";
            dgComboColor.DisplayMemberPath = "Name";
            dgComboColor.SelectedItemBinding = new Binding("Color");
            dgComboSize.Header = "Size";
            dgComboSize.DisplayMemberPath = "Name";
            dgComboSize.SelectedItemBinding = new Binding("Size");
            dgtcRack.Header = "Rack";
            dgtcRack.Binding = new Binding("Rack");
            dgtcStyleNo.Header = "Style No";
            dgPurchaseAcc.Header = "Purchase Acc";
            dgtcPendingVNo.Header = "Pending V No";
            dgtcPendingVNo.Binding = new Binding("PendingVNo");
            dgtcPendingDate.Header = "Pending Date";
            dgtcPendingDate.Binding = new Binding("PendingDate");
            dgtcPendingRefBillNo.Header = "Pending Ref Bill No";
            dgtcPendingRefBillNo.Binding = new Binding("PendingRefBillNo");
            dgtcPendingRefBillDate.Header = "Pending Ref Bill Date";
            dgtcPendingRefBillDate.Binding = new Binding("PendingRefBillDate");
            dgtcPendingQty.Header = "Pending Qty";
            dgtcPendingQty.Binding = new Binding("PendingQty");
            dgtcPendingBalanceQty.Header = "Pending Balance Qty";
            dgtcPendingBalanceQty.Binding = new Binding("PendingBalanceQty");
            dgUnit.Header = "Unit";
            dgtcCF.Header = "CF";
            dgtcCF.Binding = new Binding("CF");
            dgtcExpiryDate.Header = "Expiry Date";
            dgtcQty.Header = "Qty";
            dgtcQty.Binding = new Binding("Qty");
            dgtcQtyInBase.Header = "Qty In Base";
            dgtcQtyInBase.Binding = new Binding("QtyInBase");
            dgtcNarration4.Header = "Narration4";
            dgckbIsUnique.Header = "Is Unique";
            dgckbIsUnique.Binding = new Binding("IsUnique");
            dgtmpRMA.Header = "RMA";
            dgtcWeight.Header = "Weight";
            dgtcGrossWeight.Header = "Gross Weight";
            dgtcGrossWeight.Binding = new Binding("GrossWeight");
            dgtcGivenPercentage.Header = "Given Percentage";
            dgtcGivenPercentage.Binding = new Binding("GivenPercentage");
            dgtcActualWeight.Header = "Actual Weight";
            dgtcActualWeight.Binding = new Binding("ActualWeight");
            dgtcGold.Header = "Gold";
            dgtcGold.Binding = new Binding("Gold");
            dgtcGoldAmount.Header = "Gold Amount";
            dgtcGoldAmount.Binding = new Binding("GoldAmount");
            dgtcWastagePercentage.Header = "Wastage Percentage";
            dgtcWastagePercentage.Binding = new Binding("WastagePercentage");
            dgtcWastageGrams.Header = "Wastage Grams";
            dgtcWastageGrams.Binding = new Binding("WastageGrams");
            dgtcWastageAmount.Header = "Wastage Amount";
            dgtcWastageAmount.Binding = new Binding("WastageAmount");
            dgtcTotalWastageAmount.Header = "Total Wastage Amount";
            dgtcMakingCharges.Header = "Making Charges";
            dgtcMakingCharges.Binding = new Binding("MakingCharges");
            dgtcStoneDetails.Header = "Stone Details";
            dgtcStoneCarat.Header = "Stone Carat";
            dgtcStoneCarat.Binding = new Binding("StoneCarat");
            dgtcStoneCF.Header = "Stone CF";
            dgtcStoneCF.Binding = new Binding("StoneCF");
            dgtcStoneWeight.Header = "Stone Weight";
            dgtcStoneCharges.Header = "Stone Charges";
            dgtcTotalProductWeight.Header = "Total Product Weight";
            dgtcTotalWeight.Header = "Total Weight";
            dgtcTotalWeight.Binding = new Binding("TotalWeight");
            dgtcTotalAmount.Header = "Total Amount";
            dgtcTotalAmount.Binding = new Binding("TotalAmount");
            dgtcSTRate.Header = "ST Rate";
            dgtcSTRate.Binding = new Binding("STRate");
            dgtcST.Header = "ST";
            dgtcST.Binding = new Binding("ST");
            dgtcVATRate.Header = "VAT Rate";
            dgtcVATRate.Binding = new Binding("VATRate");
            dgtcVAT.Header = "VAT";
            dgtcVAT.Binding = new Binding("VAT");
            dgtcVATInCC.Header = "VAT In CC";
            dgtcVATInCC.Binding = new Binding("VATInCC");
            dgtcCSTRate.Header = "CST Rate";
            dgtcCSTRate.Binding = new Binding("CSTRate");
            dgtcCST.Header = "CST";
            dgtcCST.Binding = new Binding("CST");
            dgtcNet.Header = "Net";
            dgtcNet.Binding = new Binding("Net");
            dgtcNetInCC.Header = "Net In CC";
            dgtcNetInCC.Binding = new Binding("NetInCC");
            dgComboExecutive.Header = "Executive";
            dgComboExecutive.DisplayMemberPath = "Name";
            dgComboExecutive.SelectedItemBinding = new Binding("Executive");
            dgtcLineInfo.Header = "Line Info";
            dgtcLineInfo.Binding = new Binding("LineInfo");
            dgtcNarration1.Header = "Narration1";
            dgtcNarration5.Header = "Narration5";
            dgtcFtrBalance.Binding = new Binding("Balance");
            dgtcFtrQty.Binding = new Binding("Qty");
            dgtcFtrQtyInBase.Binding = new Binding("QtyInBase");
            dgtcFtrWeight.Binding = new Binding("Weight");
            dgtcFtrGrossWeight.Binding = new Binding("GrossWeight");
            dgtcFtrActualWeight.Binding = new Binding("ActualWeight");
            dgtcFtrGold.Binding = new Binding("Gold");
            dgtcFtrGoldAmount.Binding = new Binding("GoldAmount");
            dgtcFtrWastagePercentage.Binding = new Binding("WastagePercentage");
            dgtcFtrWastageGrams.Binding = new Binding("WastageGrams");
            dgtcFtrWastageAmount.Binding = new Binding("WastageAmount");
            dgtcFtrMakingCharges.Binding = new Binding("MakingCharges");
            dgtcFtrTotalWeight.Binding = new Binding("TotalWeight");
            dgtcFtrTotalAmount.Binding = new Binding("TotalAmount");
            dgtcFtrST.Binding = new Binding("ST");
            dgtcFtrVAT.Binding = new Binding("VAT");
            dgtcFtrVATInCC.Binding = new Binding("VATInCC");
            dgtcFtrCST.Binding = new Binding("CST");
            dgtcFtrNet.Binding = new Binding("Net");
            dgtcFtrNetInCC.Binding = new Binding("NetInCC");
        }

        #region Header combos

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.BranchAccounts, sender as ComboBox, e, _viewModel.BranchList, MasterType.BranchName);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.BranchAccounts, sender as ComboBox, e, _viewModel.BranchList, MasterType.BranchName, 0);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.PurchaseAccounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.SingleField, _viewModel._headerData.Branch);
        }

        #endregion

        #region Clearing

        private void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            dpDate.ClearSelDate();
            _viewModel.ClearingTextFields();
            atEditMode = false;
        }

        private void ClearingAccountsBodyValues()
        {
            _viewModel.ClearingAccountsBodyValues();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel._chargesDeductionDataSource.Clear();
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        /// <summary>Sets each header label's master type, for the screen's configuration (as the purchase return screen does).</summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblParty.TypeId = LoginUserOptions.ShowOnlySuppliersInPurchase ? 23 : 5;
            lblStorageBin.TypeId = 9;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.PurchaseReturnAccount);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
        }

        /// <summary>The header's height follows the number of header fields left visible, as the purchase return screen sets it.</summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 18)
                wpHeader.MaxHeight = 250;
            else if (visibleColumnCount > 15)
                wpHeader.MaxHeight = 220;
            else if (visibleColumnCount > 12)
                wpHeader.MaxHeight = 180;
            else if (visibleColumnCount > 9)
                wpHeader.MaxHeight = 150;
        }

        #endregion

        #region Save

        /// <summary>The row in edit is committed first; an import saves one voucher per group of rows.</summary>
        int TransSaveProcess()
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (_viewModel._headerData.Import == 1)
                return Convert.ToInt32(ImportSaveProcess());
            return Convert.ToInt32(SaveMechanism(GetXElementForSave()));
        }

        /// <summary>The whole voucher, as the import's group save builds it, from all the screen's rows.</summary>
        XElement GetXElementForSave()
        {
            return GetXElementForSave(_viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0).ToList());
        }

        /// <summary>One voucher per reference bill no of the imported rows.</summary>
        bool ImportSaveProcess()
        {
            bool saved = false;
            foreach (var group in _viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0).GroupBy(x => x.RefBillNo))
            {
                List<JewelleryOpeningStockBodyData> filterList = group.ToList();
                if (!validationForImporting(filterList) || !(saved = SaveMechanism(GetXElementForSave(filterList))))
                    break;
            }
            return saved;
        }

        /// <summary>Saves the voucher through InsertIntoPurchaseReturns, as the purchase return screen does.</summary>
        bool SaveMechanism(XElement transXElement)
        {
            bool saved = false;
            if (ValidTransaction())
            {
                _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1L;
                string result = dch.GetResultFromDataBase(SPName.InsertIntoPurchaseReturns.ToString(), transXElement, TransType.CreditNoteAndDebitNote.ToString());
                saved = int.TryParse(result, out voucherNo) && voucherNo > 0;
                if (saved)
                {
                    _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            return saved;
        }

        #endregion

        #region Footer windows and import

        ChargesDeductionsUC GetChargesDeductionsUC()
        {
            return new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1");
        }

        PaymentsUC GetPaymentsUC()
        {
            return new PaymentsUC(_viewModel._headerData.ExchangeRate);
        }

        /// <summary>The rows whose barcodes are already taken, in the barcodes window.</summary>
        bool DuplicateBarcodesWindow(List<TalleTor.DataModel.CheckBarcodeExistsData> list)
        {
            return ch.DuplicateBarcodesWindow(list);
        }

        /// <summary>Reads the sheet named after the body grid into the rows.</summary>
        void ImportFromExcelProcess()
        {
            try
            {
                string filename = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(filename))
                {
                    Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
                    Workbook wb = excel.Workbooks.Open(filename);
                    foreach (Worksheet sheet in wb.Worksheets)
                    {
                        if (sheet.Name == dgBody.Name)
                        {
                            List<JewelleryOpeningStockBodyData> list = ih.GetDataFromExcelBranchWise(filename, sheet.UsedRange, dgBody, new JewelleryOpeningStockBodyData(_viewModel), new List<object> { _viewModel }, sheet.Name, _viewModel._headerData.Branch,
                                new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.AccountsGroup)).Cast<JewelleryOpeningStockBodyData>().Where(x => x.Product.Id > 0 && x.Qty > 0).ToList();
                            _viewModel._bodyDataSource.Clear();
                            list.ForEach(_viewModel._bodyDataSource.Add);
                            _viewModel._bodyDataSource.Add(new JewelleryOpeningStockBodyData(_viewModel));
                            _viewModel.UpdateFooterData();
                        }
                    }
                    wb.Close(true);
                    excel.Quit();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        #endregion

        #region ITransaction

        public int TransID { get; set; }
        public string TransName { get; set; }

        public int SaveTransaction()
        {
            int result = editMode ? TransUpdateProcess(false) : TransSaveProcess();
            if (result > 0)
            {
                editMode = false;
                RefreshTransaction();
            }
            return result;
        }

        public void EditTransaction()
        {
            EditTransactionProcess();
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
            return ReprintTransactionProcess();
        }

        public bool ConfigureTransaction()
        {
            return ConfigureTransactionProcess();
        }

        public bool ValidTransaction()
        {
            return ValidTransactionProcess();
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
            return 1;
        }

        public int DeleteTransaction()
        {
            NewDeleteTransactionWindow deleteWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            deleteWindow.txtVoucherNo.Focus();
            deleteWindow.cwin.ShowDialog();
            if (deleteWindow.cwin.OKClicked && deleteWindow.VoucherNo > 0 && !string.IsNullOrEmpty(deleteWindow.VoucherSeries))
            {
                if (ch.TransactionsDeletionProcessForAccounting(_fmData, deleteWindow.VoucherSeries, deleteWindow.VoucherNo, SPName.AccountingDeletionValidation.ToString()) != 3)
                    RefreshTransaction();
            }
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.DateWiseRegister, _fmData);
            return 1;
        }

        public void ViewTransaction()
        {
            NewEditTransactionWindow viewWindow = new NewEditTransactionWindow(_fmData);
            viewWindow.txtVoucherNo.Focus();
            viewWindow.cwin.ShowDialog();
            if (viewWindow.cwin.OKClicked && viewWindow.VoucherNo > 0 && !string.IsNullOrEmpty(viewWindow.VoucherSeries)
                && !string.IsNullOrEmpty(EditProcess(viewWindow.VoucherSeries, viewWindow.VoucherNo)))
            {
                editMode = false;
                LoginUserSession._viewTransactionClicked = true;
            }
        }

        public int ManualVoucherTransaction()
        {
            return 1;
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
