using PrivoLia;
using PrivoLia.ProductionModels;
using PrivoLia.TransactionsModel;
using RalbeFen.Transactions;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace RalbeFen.Production
{
    /// <summary>
    /// The production sales invoice screen's fields, constructor, its view (built in code, as the
    /// production purchase voucher's is: ProductionSalesInvoicesUC.xaml.cs declares the controls
    /// and creates none) and the members no other piece holds.
    /// The data lives in ProductionSalesViewModel; pendings, cancel and the manual voucher work as
    /// on the other production transaction screens.
    /// </summary>
    public partial class ProductionSalesInvoicesUC
    {
        private LandevelMenuItemData _fmData;
        public ProductionSalesViewModel _viewModel;
        int voucherNo, editedVoucherNo;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode = false, atEditMode = false, sendSMS = false, sendEmail = false, constructorOpen = false;
        bool ordersDataFilled = false, deliveriesDataFilled = false;
        List<string> SelectedVouchersList = new List<string>();
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        List<ProductBalancesData> oldProductQtyListForEdit = new List<ProductBalancesData>();
        CustomWindow win;
        ConfigurationHelper ch;
        ListHelper lh;
        MSGHelper msh;
        DataConnHelper dch;
        TrailVersionHelper tvh;
        VoucherSeriesNoDisplayHelper vsnd;
        ImportHelper ih;

        public ProductionSalesInvoicesUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();
            ih = new ImportHelper();
            _viewModel = new ProductionSalesViewModel(_fmData.MenuItemId, 0);

            wpHeader.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            dgBody1.ItemsSource = _viewModel._bodyDataSourceForBOMProducts;
            dgFooter1.ItemsSource = _viewModel._summaryDataSourceForBOMProducts;
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboRMStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboScrapGroup.ItemsSource = _viewModel.ProductGroupList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboTransType.ItemsSource = _viewModel.TransTypeList;
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            AttachLayoutHandlers();

            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            constructorOpen = true;
            Loaded += (s, e) => vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #region View
        private void InitializeComponent()
        {
            mainGridPanel = new CustomGrid();
            hrd = new RowDefinition() { Height = GridLength.Auto };
            brd = new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) };
            mainGridPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);

            wpVoucherDisplay = new WrapPanel();
            wpVoucherDisplay.Children.Add(lblEmpty = new Label());
            wpVoucherDisplay.Children.Add(btnTaxableCharges = new CustomButton());
            wpVoucherDisplay.Children.Add(btnPay = new CustomButton());
            wpVoucherDisplay.Children.Add(btnBillsAdjustment = new CustomButton());
            wpVoucherDisplay.Children.Add(chbxManualTaxes = new CheckBox());
            wpVoucherDisplay.Children.Add(chbxInclusive = new CheckBox());
            wpVoucherDisplay.Children.Add(chbxCForm = new CheckBox());
            wpVoucherDisplay.Children.Add(chbxImport = new CheckBox());
            wpVoucherDisplay.Children.Add(btnGSF = new CustomButton());
            wpVoucherDisplay.Children.Add(btnBrowse = new CustomButton());
            wpVoucherDisplay.Children.Add(chbxClearAss = new CheckBox());
            wpVoucherDisplay.Children.Add(chbxCaptiveInvoice = new CheckBox());
            Grid.SetRow(wpVoucherDisplay, 0);
            mainGridPanel.Children.Add(wpVoucherDisplay);

            headerGrid = new CustomGrid();
            Grid.SetRow(headerGrid, 1);
            mainGridPanel.Children.Add(headerGrid);
            gbSales = new CustomGroupBox();
            AddTo(headerGrid, gbSales);
            svheaderSalesTransaction = new CustomScrollViewer();
            gbSales.Content = svheaderSalesTransaction;
            wpHeader = new VerticalWrapPanel();
            svheaderSalesTransaction.Content = wpHeader;
            spDate = AddTo(wpHeader, new HorizontalStackPanel());
            lblDate = AddTo(spDate, new CustomLabel());
            dpDate = AddTo(spDate, new TransDatePicker());
            spBranch = AddTo(wpHeader, new HorizontalStackPanel());
            lblBranch = AddTo(spBranch, new CustomLabel());
            comboBranch = AddTo(spBranch, new CustomComboBox());
            spCurrency = AddTo(wpHeader, new HorizontalStackPanel());
            lblCurrency = AddTo(spCurrency, new CustomLabel());
            comboCurrency = AddTo(spCurrency, new CustomComboBox());
            spExchangeRateType = AddTo(wpHeader, new HorizontalStackPanel());
            lblExchangeRateType = AddTo(spExchangeRateType, new CustomLabel());
            comboExchangeRateType = AddTo(spExchangeRateType, new CustomComboBox());
            spExchangeRate = AddTo(wpHeader, new HorizontalStackPanel());
            lblExchangeRate = AddTo(spExchangeRate, new CustomLabel());
            txtExchangeRate = AddTo(spExchangeRate, new DecimalTextBox());
            spLocation = AddTo(wpHeader, new HorizontalStackPanel());
            lblLocation = AddTo(spLocation, new CustomLabel());
            comboLocation = AddTo(spLocation, new CustomComboBox());
            spStorageBin = AddTo(wpHeader, new HorizontalStackPanel());
            lblStorageBin = AddTo(spStorageBin, new CustomLabel());
            comboStorageBin = AddTo(spStorageBin, new CustomComboBox());
            spRMStorageBin = AddTo(wpHeader, new HorizontalStackPanel());
            lblRMStorageBin = AddTo(spRMStorageBin, new CustomLabel());
            comboRMStorageBin = AddTo(spRMStorageBin, new CustomComboBox());
            spParty = AddTo(wpHeader, new HorizontalStackPanel());
            lblParty = AddTo(spParty, new CustomLabel());
            comboParty = AddTo(spParty, new CustomComboBox());
            spScrapGroup = AddTo(wpHeader, new HorizontalStackPanel());
            lblScrapGroup = AddTo(spScrapGroup, new CustomLabel());
            comboScrapGroup = AddTo(spScrapGroup, new CustomComboBox());
            spQty = AddTo(wpHeader, new HorizontalStackPanel());
            lblQty = AddTo(spQty, new CustomLabel());
            txtQty = AddTo(spQty, new DecimalTextBox());
            spRate = AddTo(wpHeader, new HorizontalStackPanel());
            lblRate = AddTo(spRate, new CustomLabel());
            txtRate = AddTo(spRate, new DecimalTextBox());
            spGetScrapProducts = AddTo(wpHeader, new HorizontalStackPanel());
            lblGetScrapProducts = AddTo(spGetScrapProducts, new CustomLabel());
            btnGetScrapProducts = AddTo(spGetScrapProducts, new CustomButton());
            spGetProducts = AddTo(wpHeader, new HorizontalStackPanel());
            lblGetProducts = AddTo(spGetProducts, new CustomLabel());
            btnGetProducts = AddTo(spGetProducts, new CustomButton());
            spCreditLimit = AddTo(wpHeader, new HorizontalStackPanel());
            lblCreditLimit = AddTo(spCreditLimit, new CustomLabel());
            txtCreditLimit = AddTo(spCreditLimit, new CustomTextBox());
            spPartyBalance = AddTo(wpHeader, new HorizontalStackPanel());
            lblPartyBalance = AddTo(spPartyBalance, new CustomLabel());
            txtPartyBalance = AddTo(spPartyBalance, new CustomTextBox());
            spDescription = AddTo(wpHeader, new HorizontalStackPanel());
            lblDescription = AddTo(spDescription, new CustomLabel());
            txtDescription = AddTo(spDescription, new CustomTextBox());
            spDueDate = AddTo(wpHeader, new HorizontalStackPanel());
            lblDueDate = AddTo(spDueDate, new CustomLabel());
            dpDueDate = AddTo(spDueDate, new TransDatePicker());
            spPendingOrders = AddTo(wpHeader, new HorizontalStackPanel());
            lblPendingOrders = AddTo(spPendingOrders, new CustomLabel());
            btnPendingOrders = AddTo(spPendingOrders, new CustomButton());
            spPOsProductWise = AddTo(wpHeader, new HorizontalStackPanel());
            lblPOsProductWise = AddTo(spPOsProductWise, new CustomLabel());
            btnPOsProductWise = AddTo(spPOsProductWise, new CustomButton());
            spPendingDeliveries = AddTo(wpHeader, new HorizontalStackPanel());
            lblPendingDeliveries = AddTo(spPendingDeliveries, new CustomLabel());
            btnPendingDeliveries = AddTo(spPendingDeliveries, new CustomButton());
            spPendingMaterialIssues = AddTo(wpHeader, new HorizontalStackPanel());
            lblPendingMaterialIssues = AddTo(spPendingMaterialIssues, new CustomLabel());
            btnPendingMaterialIssues = AddTo(spPendingMaterialIssues, new CustomButton());
            spPendingMaterialReceipts = AddTo(wpHeader, new HorizontalStackPanel());
            lblPendingMaterialReceipts = AddTo(spPendingMaterialReceipts, new CustomLabel());
            btnPendingMaterialReceipts = AddTo(spPendingMaterialReceipts, new CustomButton());
            spContraAccount = AddTo(wpHeader, new HorizontalStackPanel());
            lblContraAccount = AddTo(spContraAccount, new CustomLabel());
            comboContraAccount = AddTo(spContraAccount, new CustomComboBox());
            spTaxClass = AddTo(wpHeader, new HorizontalStackPanel());
            lblTaxClass = AddTo(spTaxClass, new CustomLabel());
            comboTaxClass = AddTo(spTaxClass, new CustomComboBox());
            spPriceList = AddTo(wpHeader, new HorizontalStackPanel());
            lblPriceList = AddTo(spPriceList, new CustomLabel());
            comboPriceList = AddTo(spPriceList, new CustomComboBox());
            spVoucherType = AddTo(wpHeader, new HorizontalStackPanel());
            lblVoucherType = AddTo(spVoucherType, new CustomLabel());
            comboVoucherType = AddTo(spVoucherType, new CustomComboBox());
            spAgent = AddTo(wpHeader, new HorizontalStackPanel());
            lblAgent = AddTo(spAgent, new CustomLabel());
            comboAgent = AddTo(spAgent, new CustomComboBox());
            spTransporter = AddTo(wpHeader, new HorizontalStackPanel());
            lblTransporter = AddTo(spTransporter, new CustomLabel());
            comboTransporter = AddTo(spTransporter, new CustomComboBox());
            spExecutive = AddTo(wpHeader, new HorizontalStackPanel());
            lblExecutive = AddTo(spExecutive, new CustomLabel());
            comboExecutive = AddTo(spExecutive, new CustomComboBox());
            spTransType = AddTo(wpHeader, new HorizontalStackPanel());
            lblTransType = AddTo(spTransType, new CustomLabel());
            comboTransType = AddTo(spTransType, new CustomComboBox());
            spCopyVNo = AddTo(wpHeader, new HorizontalStackPanel());
            lblCopyVNo = AddTo(spCopyVNo, new CustomLabel());
            txtCopyVNo = AddTo(spCopyVNo, new TextBoxInStakePanel());
            btnCopyFill = AddTo(spCopyVNo, new CustomButton());
            spRemovelTime = AddTo(wpHeader, new HorizontalStackPanel());
            lblRemovelTime = AddTo(spRemovelTime, new CustomLabel());
            txtRemovelTime = AddTo(spRemovelTime, new CustomTextBox());
            spRefBillNo = AddTo(wpHeader, new HorizontalStackPanel());
            lblRefBillNo = AddTo(spRefBillNo, new CustomLabel());
            txtRefBillNo = AddTo(spRefBillNo, new CustomTextBox());
            spRefBillDate = AddTo(wpHeader, new HorizontalStackPanel());
            lblRefBillDate = AddTo(spRefBillDate, new CustomLabel());
            dpRefBillDate = AddTo(spRefBillDate, new TransDatePicker());
            spLRNo = AddTo(wpHeader, new HorizontalStackPanel());
            lblLRNo = AddTo(spLRNo, new CustomLabel());
            txtLRNo = AddTo(spLRNo, new CustomTextBox());
            spLRDate = AddTo(wpHeader, new HorizontalStackPanel());
            lblLRDate = AddTo(spLRDate, new CustomLabel());
            dpLRDate = AddTo(spLRDate, new TransDatePicker());
            spBroker = AddTo(wpHeader, new HorizontalStackPanel());
            lblBroker = AddTo(spBroker, new CustomLabel());
            txtBroker = AddTo(spBroker, new CustomTextBox());
            spWaybill = AddTo(wpHeader, new HorizontalStackPanel());
            lblWaybill = AddTo(spWaybill, new CustomLabel());
            txtWaybill = AddTo(spWaybill, new CustomTextBox());
            spVehicle = AddTo(wpHeader, new HorizontalStackPanel());
            lblVehicle = AddTo(spVehicle, new CustomLabel());
            txtVehicle = AddTo(spVehicle, new CustomTextBox());
            spDriver = AddTo(wpHeader, new HorizontalStackPanel());
            lblDriver = AddTo(spDriver, new CustomLabel());
            txtDriver = AddTo(spDriver, new CustomTextBox());
            spRemarks = AddTo(wpHeader, new HorizontalStackPanel());
            lblRemarks = AddTo(spRemarks, new CustomLabel());
            txtRemarks = AddTo(spRemarks, new CustomTextBox());
            spTaxableCharges = AddTo(wpHeader, new HorizontalStackPanel());
            lblTaxableCharges = AddTo(spTaxableCharges, new CustomLabel());
            spPay = AddTo(wpHeader, new HorizontalStackPanel());
            lblPay = AddTo(spPay, new CustomLabel());
            spBillsAdjustment = AddTo(wpHeader, new HorizontalStackPanel());
            lblBillsAdjustment = AddTo(spBillsAdjustment, new CustomLabel());
            spManualTaxes = AddTo(wpHeader, new HorizontalStackPanel());
            lblManualTaxes = AddTo(spManualTaxes, new CustomLabel());
            spInclusive = AddTo(wpHeader, new HorizontalStackPanel());
            lblInclusive = AddTo(spInclusive, new CustomLabel());
            spCForm = AddTo(wpHeader, new HorizontalStackPanel());
            lblCForm = AddTo(spCForm, new CustomLabel());
            spImport = AddTo(wpHeader, new HorizontalStackPanel());
            lblImport = AddTo(spImport, new CustomLabel());
            spClearAss = AddTo(wpHeader, new HorizontalStackPanel());
            lblClearAss = AddTo(spClearAss, new CustomLabel());
            spCaptiveInvoice = AddTo(wpHeader, new HorizontalStackPanel());
            lblCaptiveInvoice = AddTo(spCaptiveInvoice, new CustomLabel());
            gbSummary = new CustomGroupBox();
            AddTo(headerGrid, gbSummary);
            svSummarySalesTransaction = new CustomScrollViewer();
            gbSummary.Content = svSummarySalesTransaction;
            wpSummary = new VerticalWrapPanel();
            svSummarySalesTransaction.Content = wpSummary;
            spCharges = AddTo(wpSummary, new HorizontalStackPanel());
            lblCharges = AddTo(spCharges, new CustomLabel());
            txtCharges = AddTo(spCharges, new DecimalTextBox());
            spDeductions = AddTo(wpSummary, new HorizontalStackPanel());
            lblDeductions = AddTo(spDeductions, new CustomLabel());
            txtDeductions = AddTo(spDeductions, new DecimalTextBox());
            spBillDiscRate = AddTo(wpSummary, new HorizontalStackPanel());
            lblBillDiscRate = AddTo(spBillDiscRate, new CustomLabel());
            txtBillDiscRate = AddTo(spBillDiscRate, new DecimalTextBox());
            spBillDisc = AddTo(wpSummary, new HorizontalStackPanel());
            lblBillDisc = AddTo(spBillDisc, new CustomLabel());
            txtBillDisc = AddTo(spBillDisc, new DecimalTextBox());
            spRoundoffType = AddTo(wpSummary, new HorizontalStackPanel());
            lblRoundoffType = AddTo(spRoundoffType, new CustomLabel());
            comboRoundoffType = AddTo(spRoundoffType, new CustomComboBox());
            spRoundoff = AddTo(wpSummary, new HorizontalStackPanel());
            lblRoundoff = AddTo(spRoundoff, new CustomLabel());
            txtRoundoff = AddTo(spRoundoff, new DecimalTextBox());
            spBillValue = AddTo(wpSummary, new HorizontalStackPanel());
            lblBillValue = AddTo(spBillValue, new CustomLabel());
            txtBillValue = AddTo(spBillValue, new DecimalTextBox());
            spAdjusted = AddTo(wpSummary, new HorizontalStackPanel());
            lblAdjusted = AddTo(spAdjusted, new CustomLabel());
            txtAdjusted = AddTo(spAdjusted, new DecimalTextBox());
            spPayments = AddTo(wpSummary, new HorizontalStackPanel());
            lblPayments = AddTo(spPayments, new CustomLabel());
            txtPayments = AddTo(spPayments, new DecimalTextBox());
            spBalance = AddTo(wpSummary, new HorizontalStackPanel());
            lblBalance = AddTo(spBalance, new CustomLabel());
            txtBalance = AddTo(spBalance, new DecimalTextBox());
            svDataGrid = new CustomScrollViewer();
            Grid.SetRow(svDataGrid, 2);
            mainGridPanel.Children.Add(svDataGrid);
            propertiesTabControl = new CustomTabControl();
            svDataGrid.Content = propertiesTabControl;
            ProductsTabItem = new CustomTabItem();
            propertiesTabControl.Items.Add(ProductsTabItem);
            bodyGrid = new CustomGrid();
            ProductsTabItem.Content = bodyGrid;
            dgBody = AddTo(bodyGrid, new EntryDataGrid());
            dgtmpProductsGroup = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtmpProduct = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtmpGrade = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcImage = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcDescription = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcBalance = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcGroup = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcBrand = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcCategory = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcSubCategory = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgComboColor = AddColumn(dgBody, new EntryDataGridComboBoxColumn());
            dgSalesAcc = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcPendingVNo = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcPendingDate = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcPendingRefBillNo = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcPendingRefBillDate = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcOrderType = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcPendingQty = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcPendingBalanceQty = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgUnit = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcCF = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcQty = AddColumn(dgBody, new EntryDataGridQtyColumn());
            dgtcQtyInBase = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcMRP = AddColumn(dgBody, new EntryDataGridRateColumn());
            dgtcRate = AddColumn(dgBody, new EntryDataGridRateColumn());
            dgtcEDMRate = AddColumn(dgBody, new EntryDataGridAmountColumn());
            dgtcEDM = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcMRPMinusRate = AddColumn(dgBody, new EntryDataGridReadOnlyRateColumn());
            dgtcMRPAmount = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcGross = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcMRPAmountMinusGross = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcDiscRate = AddColumn(dgBody, new EntryDataGridPercentageColumn());
            dgtcDisc = AddColumn(dgBody, new EntryDataGridAmountColumn());
            dgtcAddlDiscRate = AddColumn(dgBody, new EntryDataGridPercentageColumn());
            dgtcAddlDisc = AddColumn(dgBody, new EntryDataGridAmountColumn());
            dgtcTotalDisc = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcGrossMinusDisc = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcAssVal = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcCustomsDutyRate = AddColumn(dgBody, new EntryDataGridReadOnlyRateColumn());
            dgtcCustomsDuty = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcAVForED = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcBEDRate = AddColumn(dgBody, new EntryDataGridReadOnlyRateColumn());
            dgtcBED = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcEdCessRate = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcEdCess = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcSHEdCessRate = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcSHEdCess = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcAddlDutyRate = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcAddlDuty = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcTotalDuties = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcAVForVAT = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcVATRate = AddColumn(dgBody, new EntryDataGridReadOnlyRateColumn());
            dgtcVAT = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcCSTRate = AddColumn(dgBody, new EntryDataGridReadOnlyRateColumn());
            dgtcCST = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcTotalTaxes = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcNet = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgComboExecutive = AddColumn(dgBody, new EntryDataGridComboBoxColumn());
            dgtcLineInfo = AddColumn(dgBody, new EntryDataGridTextColumn());
            dgFooter = AddTo(bodyGrid, new EntryFooterDataGrid());
            dgtcFtrProductGroup = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrProduct = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrGrade = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrImage = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrDescription = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrBalance = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrGroup = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrBrand = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrCategory = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrSubCategory = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrColor = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrSalesAcc = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrPendingVNo = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrPendingDate = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrPendingRefBillNo = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrPendingRefBillDate = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrOrderType = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrPendingQty = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrPendingBalanceQty = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrUnit = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrCF = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrQty = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrQtyInBase = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrMRP = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrRate = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrEDMRate = AddColumn(dgFooter, new EntryDataGridRateColumn());
            dgtcFtrEDM = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrMRPMinusRate = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrMRPAmount = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrGross = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrMRPAmountMinusGross = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrDiscRate = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrDisc = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrAddlDiscRate = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrAddlDisc = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrTotalDisc = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrGMD = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrAssVal = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrCustomsDutyRate = AddColumn(dgFooter, new EntryDataGridRateColumn());
            dgtcFtrCustomsDuty = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrAVForED = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrBEDRate = AddColumn(dgFooter, new EntryDataGridRateColumn());
            dgtcFtrBED = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrEdCessRate = AddColumn(dgFooter, new EntryDataGridRateColumn());
            dgtcFtrEdCess = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrSHEdCessRate = AddColumn(dgFooter, new EntryDataGridRateColumn());
            dgtcFtrSHEdCess = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrAddlDutyRate = AddColumn(dgFooter, new EntryDataGridRateColumn());
            dgtcFtrAddlDuty = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrTotalDuties = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrAVForVAT = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrVATRate = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrVAT = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrCSTRate = AddColumn(dgFooter, new EntryDataGridRateColumn());
            dgtcFtrCST = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrTotalTaxes = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrNet = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrExecutive = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrLineInfo = AddColumn(dgFooter, new EntryDataGridTextColumn());
            // The row number opens full-row selection, the row menu deletes or inserts rows, and the
            // product and unit cells take the handlers of the screen.
            FrameworkElementFactory rowHeaderFactory = new FrameworkElementFactory(typeof(ReportDataGridRowHeaderLabel));
            rowHeaderFactory.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(DataGridRNo_MouseLeftButtonUp));
            dgBody.RowHeaderTemplate = new DataTemplate { VisualTree = rowHeaderFactory };
            CustomMenuItem miDelete = new CustomMenuItem() { Header = "Delete" };
            miDelete.Click += miDelete_Click;
            CustomMenuItem miInsertRow = new CustomMenuItem() { Header = "Insert Row" };
            miInsertRow.Click += miInsertRow_Click;
            dgBody.ContextMenu = new ContextMenu();
            dgBody.ContextMenu.Items.Add(miDelete);
            dgBody.ContextMenu.Items.Add(miInsertRow);
            FrameworkElementFactory productFactory = new FrameworkElementFactory(typeof(ProductComboBox));
            productFactory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(comboProduct_Loaded));
            productFactory.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(comboProduct_PreviewTextInput));
            productFactory.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(comboProduct_KeyDown));
            dgtmpProduct.CellTemplate = new DataTemplate { VisualTree = productFactory };
            FrameworkElementFactory unitFactory = new FrameworkElementFactory(typeof(CustomComboBox));
            unitFactory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(dgCACBUnit_Loaded));
            dgUnit.CellTemplate = new DataTemplate { VisualTree = unitFactory };

            wpCustomRunBinding = AddTo(bodyGrid, new WrapPanel());
            starColor = AddTo(wpCustomRunBinding, new Label());
            starMRP = AddTo(wpCustomRunBinding, new Label());
            starRate = AddTo(wpCustomRunBinding, new Label());
            starMRPMinusRate = AddTo(wpCustomRunBinding, new Label());
            starMRPAmount = AddTo(wpCustomRunBinding, new Label());
            starGross = AddTo(wpCustomRunBinding, new Label());
            starMRPAmountMinusGross = AddTo(wpCustomRunBinding, new Label());
            starDiscRate = AddTo(wpCustomRunBinding, new Label());
            starDisc = AddTo(wpCustomRunBinding, new Label());
            starGMD = AddTo(wpCustomRunBinding, new Label());
            starAddlDiscRate = AddTo(wpCustomRunBinding, new Label());
            starAddlDisc = AddTo(wpCustomRunBinding, new Label());
            starAssVal = AddTo(wpCustomRunBinding, new Label());
            starVATRate = AddTo(wpCustomRunBinding, new Label());
            starVAT = AddTo(wpCustomRunBinding, new Label());
            starCSTRate = AddTo(wpCustomRunBinding, new Label());
            starCST = AddTo(wpCustomRunBinding, new Label());
            starNet = AddTo(wpCustomRunBinding, new Label());
            starExecutive = AddTo(wpCustomRunBinding, new Label());
            starLineInfo = AddTo(wpCustomRunBinding, new Label());
            BOMTabItem = new CustomTabItem();
            propertiesTabControl.Items.Add(BOMTabItem);
            BOMProductsbodyGrid = new CustomGrid();
            BOMTabItem.Content = BOMProductsbodyGrid;
            dgBody1 = AddTo(BOMProductsbodyGrid, new EntryDataGrid());
            dgtcFinishedProduct = AddColumn(dgBody1, new EntryDataGridReadOnlyTextColumn());
            dgtcBOMProduct = AddColumn(dgBody1, new EntryDataGridReadOnlyTextColumn());
            dgtcBOMProductsGroup = AddColumn(dgBody1, new EntryDataGridReadOnlyTextColumn());
            dgtmpBOMGrade = AddColumn(dgBody1, new EntryDataGridTemplateColumn());
            dgtcScrapQty = AddColumn(dgBody1, new EntryDataGridReadOnlyQtyColumn());
            dgFooter1 = AddTo(BOMProductsbodyGrid, new EntryFooterDataGrid());
            dgtcFtrFinishedProduct = AddColumn(dgFooter1, new EntryDataGridTextColumn());
            dgtcFtrBOMProduct = AddColumn(dgFooter1, new EntryDataGridTextColumn());
            dgtcFtrBOMProductsGroup = AddColumn(dgFooter1, new EntryDataGridTextColumn());
            dgtcFtrBOMGrade = AddColumn(dgFooter1, new EntryDataGridTextColumn());
            dgtcFtrSRMQty = AddColumn(dgFooter1, new EntryDataGridQtyColumn());
            this.Content = mainGridPanel;
        }

        /// <summary>Adds the element to the panel; in a grid each element takes a row of its own.</summary>
        private static T AddTo<T>(System.Windows.Controls.Panel parent, T child) where T : UIElement
        {
            Grid grid = parent as Grid;
            if (grid != null)
            {
                grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                Grid.SetRow(child, grid.RowDefinitions.Count - 1);
            }
            parent.Children.Add(child);
            return child;
        }

        private static T AddColumn<T>(System.Windows.Controls.DataGrid grid, T column) where T : DataGridColumn
        {
            grid.Columns.Add(column);
            return column;
        }
        #endregion

        #region ITransaction
        public int CancelTransaction()
        {
            CancelMechanism();
            return 1;
        }

        void CancelMechanism()
        {
            NewEditTransactionWindow netw = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            netw.txtVoucherNo.Focus();
            netw.cwin.ShowDialog();
            if (!netw.cwin.OKClicked)
                return;
            if (netw.VoucherNo <= 0 || string.IsNullOrEmpty(netw.VoucherSeries))
            {
                CancelMechanism();
                return;
            }
            if (!ch.CheckForVoucherCancellation(netw.VoucherSeries, netw.VoucherNo, _fmData.MenuItemId))
                msh.MessageBox(MessageType.Error, "Transaction '" + netw.VoucherSeries + " " + netw.VoucherNo + "' Already Cancelled");
            else if (ch.CheckPendingsExecuted(netw.VoucherSeries, netw.VoucherNo, _fmData.MenuItemId) != 0)
                new GetLinkedTransactionWindowUC(netw.VoucherSeries + " " + netw.VoucherNo, false, _fmData.MenuItemId);
            else
            {
                string spName = SPName.USP_SAVE_PRODUCTION_SALE_INVOICES_ROW_WISE.ToString();
                int cancelStatus = ch.TransactionsCancellationProcess(_fmData, netw.VoucherSeries, netw.VoucherNo, spName);
                if (cancelStatus == 3)
                    CancelMechanism();
                else if (cancelStatus == 1)
                {
                    XElement xele = ch.GetCancelledXelementForUpdate(_fmData, netw.VoucherSeries, netw.VoucherNo);
                    if (xele != null)
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(xele, spName, TalleTor.LandevelEnums.TransType.CancelVoucher.ToString(), _fmData);
                }
            }
        }

        public void ViewTransaction()
        {
            NewEditTransactionWindow ne = new NewEditTransactionWindow(_fmData, "View Transaction");
            ne.txtVoucherNo.Focus();
            ne.cwin.ShowDialog();
            if (ne.cwin.OKClicked && ne.VoucherNo > 0 && !string.IsNullOrEmpty(ne.VoucherSeries) && !string.IsNullOrEmpty(EditProcess(ne.VoucherSeries, ne.VoucherNo)))
            {
                editMode = false;
                LoginUserSession._viewTransactionClicked = true;
            }
            else
                RefreshTransaction();
        }

        /// <summary>A manual voucher starts from a new entry and is saved or printed with the number the manual voucher window gives.</summary>
        public int ManualVoucherTransaction()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, string.Empty);
            var mResult = ch.ManualVoucherProcess(_fmData, _voucherSeries, voucherNo);
            if ((mResult.saveClicked || mResult.printClicked) && mResult.VoucherNo > 0)
            {
                voucherNo = mResult.VoucherNo;
                _voucherSeries = mResult.VoucherSeries;
                _viewModel._headerData.ManualVoucher = 1;
                if (mResult.saveClicked)
                    SaveTransaction();
                else
                    PrintTransaction();
            }
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            return 1;
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        public int ImportTransaction()
        {
            return 1;
        }
        #endregion

        #region Header handlers
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Voucher_Compound);
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Master, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Accounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Master, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.Accounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Master, _viewModel._headerData.Branch);
        }

        private void comboProductGroup_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.ProductGroup, sender as ComboBox, e, _viewModel.ProductGroupList, MasterType.Master);
        }

        private void comboProductGroup_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.ProductGroup, sender as ComboBox, e, _viewModel.ProductGroupList, MasterType.Master);
        }

        private void chbxManualTaxes_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.ManualTaxes = 1;
        }

        private void chbxManualTaxes_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.ManualTaxes = 0;
        }

        private void chbxCaptiveInvoice_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.CI = true;
        }

        private void chbxCaptiveInvoice_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.CI = false;
        }

        /// <summary>An import starts from an empty body; leaving the import refreshes the screen.</summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.Import = 1;
            ClearingBodyValues();
            editMode = false;
            SetColorToTheLastVoucherNo();
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.Import = 0;
            RefreshTransaction();
        }

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            new GenerateSampleFile().GenerateSampleFileForTransactionsWithTabs(new List<System.Windows.Controls.DataGrid> { dgBody }, "Production Sales Invoices Sample File");
        }

        /// <summary>The rows of the workbook's sheet named as the body grid fill the body, as the other import screens read them.</summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string fileName = ih.OpenDialogBox();
                if (string.IsNullOrEmpty(fileName))
                    return;
                Excel.Application xlApp = new Excel.Application();
                Excel.Workbook xlWorkBook = xlApp.Workbooks.Open(fileName);
                foreach (Excel.Worksheet sheet in xlWorkBook.Worksheets)
                {
                    if (sheet.Name != dgBody.Name)
                        continue;
                    List<ProductionSalesBodyData> rows = ih.GetDataFromExcelBranchWise(fileName, sheet.UsedRange, dgBody, new ProductionSalesBodyData(_viewModel), new object[] { _viewModel }, sheet.Name,
                        _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.CashBankODAccounts)).Cast<ProductionSalesBodyData>().ToList();
                    _viewModel._bodyDataSource = new ObservableCollection<ProductionSalesBodyData>(rows.Where(x => x.Product != null && x.Product.Id > 0 && x.Qty > 0));
                    _viewModel._bodyDataSource.Add(new ProductionSalesBodyData(_viewModel));
                    dgBody.ItemsSource = _viewModel._bodyDataSource;
                    _viewModel.UpdateFooterData();
                }
                xlWorkBook.Close(true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                xlApp.Quit();
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void btnTaxableCharges_Click(object sender, RoutedEventArgs e)
        {
            TaxableChargesUC uc = new TaxableChargesUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2");
            uc.dgBody.ItemsSource = _viewModel._taxableChargesDataSource;
            CustomWindow cwin = new CustomWindow(uc, "Ok", "Cancel", "Taxable Charges");
            cwin.ShowDialog();
            if (cwin.OKClicked)
                _viewModel.UpdateSummaryValues();
        }

        private void btnPendingOrdersProductWise_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PendingType.ProductionPendingOrders, Convert.ToInt32(MenuItemId.ProductionSalesInvoices), true);
        }

        private void btnPendingMaterialIssues_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PendingType.ProductionPendingDeliveries, Convert.ToInt32(MenuItemId.MaterialIssue), false);
        }

        private void btnPendingMaterialReceipts_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PendingType.ProductionPendingDeliveries, Convert.ToInt32(MenuItemId.MaterialReceiptsAgainstProductionOrder), false);
        }

        /// <summary>The products of the header's scrap group go into the body with the header's quantity and rate.</summary>
        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ProductsGroupMstType == null || _viewModel._headerData.ProductsGroupMstType.Id <= 0)
            {
                msh.MessageBox(MessageType.Information, "Please select the Scrap Group.");
                return;
            }
            List<CommonMstData> products = lh.GetTop50MastersFromDataBaseBasedOnParentId(MstTypeId.Product, MasterType.ProductsGroup, _viewModel._headerData.ProductsGroupMstType.Id.ToString());
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            foreach (CommonMstData product in products)
            {
                ProductionSalesBodyData row = new ProductionSalesBodyData(_viewModel);
                row.Product = product;
                row.Qty = _viewModel._headerData.Qty;
                row.Rate = _viewModel._headerData.Rate;
                _viewModel._bodyDataSource.Add(row);
            }
            _viewModel._bodyDataSource.Add(new ProductionSalesBodyData(_viewModel));
            _viewModel.UpdateFooterData();
        }
        #endregion

        #region Product-wise pendings
        private List<string> GetSelectedVouchersList(ObservableCollection<PendingsData> pendings)
        {
            return pendings.Where(x => x.Select).Select(x => x.VoucherNo).ToList();
        }

        /// <summary>One row per pending product of the chosen orders, keyed by its pending id.</summary>
        private ObservableCollection<PendingsData> GetPendingsDataCollection(XElement productsXElement)
        {
            ObservableCollection<PendingsData> pendings = new ObservableCollection<PendingsData>();
            foreach (XElement productsData in productsXElement.Elements("ProductsData"))
            {
                PendingsData data = new PendingsData();
                data.PendingId = Convert.ToInt64(productsData.Attribute("PendingId").Value);
                data.VoucherNo = (string)productsData.Attribute("PendingVNo");
                data.Date = (string)productsData.Attribute("PendingVNoDate");
                data.RefBillNo = (string)productsData.Attribute("RefBillNo");
                data.RefBillDate = (string)productsData.Attribute("RefBillDate");
                data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsData.Attribute("ProductId").Value);
                data.ProductName = data.Product.Name;
                data.Qty = Convert.ToDecimal((string)productsData.Attribute("PendingQty") ?? "0");
                data.PendingBalanceQty = Convert.ToDecimal((string)productsData.Attribute("PendingBalanceQty") ?? "0");
                pendings.Add(data);
            }
            return pendings;
        }

        /// <summary>The pending products to pick from; the ticked ones' pending ids go into SelectedVouchersList.</summary>
        private void POsProductWiseListWindow(ObservableCollection<PendingsData> pendings)
        {
            PendingsWindow window = new PendingsWindow(pendings, "Orders Product Wise");
            window.cwin.ShowDialog();
            SelectedVouchersList = window.SelectedPendingsList.Select(x => x.PendingId.ToString()).ToList();
        }
        #endregion
    }
}
