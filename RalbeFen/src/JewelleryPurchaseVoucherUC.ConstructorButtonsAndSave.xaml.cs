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
using PrivoLia.TransactionsModel;
using ZendaVan.Configuration;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace RalbeFen
{
    /// <summary>
    /// The jewellery purchase voucher's fields, its view built in code from the controls that
    /// JewelleryPurchaseVoucherUC.LayoutControlsAndEvents declares (in the layout of the jewellery purchase return's
    /// view), its construction and the members its other pieces call and no piece holds, done as
    /// the jewellery purchase return and the purchase voucher do them. The data lives in
    /// JewelleryOpeningStockViewModel.
    /// </summary>
    public partial class JewelleryPurchaseVoucherUC
    {
        private FusilMenuItemData _fmData;
        public JewelleryOpeningStockViewModel _viewModel;
        long pluMaxInstNo;
        int _menuItemId, voucherNo, editedVoucherNo, barcodeInstNo, currentDisplayIndex = -1;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode, atEditMode, constructorOpen, sendSMS, sendEmail, StopDisplayIndexChanging;
        decimal editedFooterBalance;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        List<SplitableBarcodeConfigurationData> sBConfigList = new List<SplitableBarcodeConfigurationData>();
        List<StoneDeatilsData> stoneDatalist = new List<StoneDeatilsData>();
        ConfigurationHelper ch = new ConfigurationHelper();
        DataConnHelper dch = new DataConnHelper();
        ImportHelper ih = new ImportHelper();
        ListHelper lh = new ListHelper();
        MSGHelper msh = new MSGHelper();
        AccountBarcodeHelper abh = new AccountBarcodeHelper();
        VoucherSeriesNoDisplayHelper vsd = new VoucherSeriesNoDisplayHelper();
        CommonHelper cmh = new CommonHelper();

        public JewelleryPurchaseVoucherUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            BindLayout();
            AttachLayoutEventHandlers();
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
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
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
            comboBarcodePolicy.ItemsSource = _viewModel.BarCodePolicyList;
            comboWSProduct.ItemsSource = _viewModel.WSProductList;

            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;
            dgBody.ColumnReordering += dgBody_ColumnReordering;
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            comboContraAccount.SelectionChanged += comboContraAccount_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboExecutive.SelectionChanged += comboExecutive_SelectionChanged;
            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;
            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;

            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            constructorOpen = true;
            Loaded += (s, e) =>
            {
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                ch.GotFocusToBodyDataGrid(dgBody);
            };
        }

        #region Layout

        private static T Add<T>(Panel host, T child) where T : UIElement
        {
            host.Children.Add(child);
            return child;
        }

        private static T AddColumn<T>(DataGrid grid, T column) where T : DataGridColumn
        {
            grid.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// Builds the view in code, as the jewellery purchase return's view is built: row 0 the
        /// voucher display and buttons, row 1 the header, summary and serial no entry, row 2 the
        /// body with its footer, row 3 the required-field markers. AttachLayoutEventHandlers wires
        /// the handlers afterwards.
        /// </summary>
        public void InitializeComponent()
        {
            mainGridPanel = new CustomGrid();
            mainGridPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            hrd = new RowDefinition { Height = GridLength.Auto };
            mainGridPanel.RowDefinitions.Add(hrd);
            brd = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };
            mainGridPanel.RowDefinitions.Add(brd);
            mainGridPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Content = mainGridPanel;

            // Voucher display and toolbar buttons
            wpVoucherDisplay = Add(mainGridPanel, new WrapPanel());
            lblEmpty = Add(wpVoucherDisplay, new Label());
            chbxInclusive = Add(wpVoucherDisplay, new CheckBox());
            btnChargesDeductions = Add(wpVoucherDisplay, new CustomButton());
            btnPay = Add(wpVoucherDisplay, new CustomButton());
            btnBillsAdjustment = Add(wpVoucherDisplay, new CustomButton());
            btnBarcode = Add(wpVoucherDisplay, new CustomButton());
            chbxImport = Add(wpVoucherDisplay, new CheckBox());
            btnGSF = Add(wpVoucherDisplay, new CustomButton());
            btnBrowse = Add(wpVoucherDisplay, new CustomButton());

            // Header: the fields, the summary and the serial no entry
            headerGrid = Add(mainGridPanel, new CustomGrid());
            Grid.SetRow(headerGrid, 1);
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            gbJewelleryPurchase = Add(headerGrid, new CustomGroupBox());
            Grid.SetRow(gbJewelleryPurchase, 0);
            Grid.SetColumn(gbJewelleryPurchase, 0);
            svJewelleryPurchaseVoucher = new CustomScrollViewer();
            gbJewelleryPurchase.Content = svJewelleryPurchaseVoucher;
            wpHeader = new VerticalWrapPanel();
            svJewelleryPurchaseVoucher.Content = wpHeader;
            spDate = Add(wpHeader, new HorizontalStackPanel());
            lblDate = Add(spDate, new CustomLabel());
            dpDate = Add(spDate, new TransDatePicker());
            spBranch = Add(wpHeader, new HorizontalStackPanel());
            lblBranch = Add(spBranch, new CustomLabel());
            comboBranch = Add(spBranch, new CustomComboBox());
            spCurrency = Add(wpHeader, new HorizontalStackPanel());
            lblCurrency = Add(spCurrency, new CustomLabel());
            comboCurrency = Add(spCurrency, new CustomComboBox());
            spExchangeRateType = Add(wpHeader, new HorizontalStackPanel());
            lblExchangeRateType = Add(spExchangeRateType, new CustomLabel());
            comboExchangeRateType = Add(spExchangeRateType, new CustomComboBox());
            spExchangeRate = Add(wpHeader, new HorizontalStackPanel());
            lblExchangeRate = Add(spExchangeRate, new CustomLabel());
            txtExchangeRate = Add(spExchangeRate, new DecimalTextBox());
            spLocation = Add(wpHeader, new HorizontalStackPanel());
            lblLocation = Add(spLocation, new CustomLabel());
            comboLocation = Add(spLocation, new CustomComboBox());
            spStorageBin = Add(wpHeader, new HorizontalStackPanel());
            lblStorageBin = Add(spStorageBin, new CustomLabel());
            comboStorageBin = Add(spStorageBin, new CustomComboBox());
            spParty = Add(wpHeader, new HorizontalStackPanel());
            lblParty = Add(spParty, new CustomLabel());
            comboParty = Add(spParty, new CustomPartyComboBox());
            spPartyBalance = Add(wpHeader, new HorizontalStackPanel());
            lblPartyBalance = Add(spPartyBalance, new CustomLabel());
            txtPartyBalance = Add(spPartyBalance, new CustomTextBox());
            spContraAccount = Add(wpHeader, new HorizontalStackPanel());
            lblContraAccount = Add(spContraAccount, new CustomLabel());
            comboContraAccount = Add(spContraAccount, new CustomComboBox());
            spTaxClass = Add(wpHeader, new HorizontalStackPanel());
            lblTaxClass = Add(spTaxClass, new CustomLabel());
            comboTaxClass = Add(spTaxClass, new CustomComboBox());
            spPriceList = Add(wpHeader, new HorizontalStackPanel());
            lblPriceList = Add(spPriceList, new CustomLabel());
            comboPriceList = Add(spPriceList, new CustomComboBox());
            spBarcodePolicy = Add(wpHeader, new HorizontalStackPanel());
            lblBarcodePolicy = Add(spBarcodePolicy, new CustomLabel());
            comboBarcodePolicy = Add(spBarcodePolicy, new CustomComboBox());
            spAgent = Add(wpHeader, new HorizontalStackPanel());
            lblAgent = Add(spAgent, new CustomLabel());
            comboAgent = Add(spAgent, new CustomComboBox());
            spTransporter = Add(wpHeader, new HorizontalStackPanel());
            lblTransporter = Add(spTransporter, new CustomLabel());
            comboTransporter = Add(spTransporter, new CustomComboBox());
            spVoucherType = Add(wpHeader, new HorizontalStackPanel());
            lblVoucherType = Add(spVoucherType, new CustomLabel());
            comboVoucherType = Add(spVoucherType, new CustomComboBox());
            spExecutive = Add(wpHeader, new HorizontalStackPanel());
            lblExecutive = Add(spExecutive, new CustomLabel());
            comboExecutive = Add(spExecutive, new CustomComboBox());
            spCostCentre = Add(wpHeader, new HorizontalStackPanel());
            lblCostCentre = Add(spCostCentre, new CustomLabel());
            comboCostCentre = Add(spCostCentre, new CustomComboBox());
            spRefBillNo = Add(wpHeader, new HorizontalStackPanel());
            lblRefBillNo = Add(spRefBillNo, new CustomLabel());
            txtRefBillNo = Add(spRefBillNo, new CustomTextBox());
            spRefBillDate = Add(wpHeader, new HorizontalStackPanel());
            lblRefBillDate = Add(spRefBillDate, new CustomLabel());
            dpRefBillDate = Add(spRefBillDate, new TransDatePicker());
            spLRNo = Add(wpHeader, new HorizontalStackPanel());
            lblLRNo = Add(spLRNo, new CustomLabel());
            txtLRNo = Add(spLRNo, new CustomTextBox());
            spLRDate = Add(wpHeader, new HorizontalStackPanel());
            lblLRDate = Add(spLRDate, new CustomLabel());
            dpLRDate = Add(spLRDate, new TransDatePicker());
            spBroker = Add(wpHeader, new HorizontalStackPanel());
            lblBroker = Add(spBroker, new CustomLabel());
            txtBroker = Add(spBroker, new CustomTextBox());
            spWaybill = Add(wpHeader, new HorizontalStackPanel());
            lblWaybill = Add(spWaybill, new CustomLabel());
            txtWaybill = Add(spWaybill, new CustomTextBox());
            spVehicle = Add(wpHeader, new HorizontalStackPanel());
            lblVehicle = Add(spVehicle, new CustomLabel());
            txtVehicle = Add(spVehicle, new CustomTextBox());
            spDriver = Add(wpHeader, new HorizontalStackPanel());
            lblDriver = Add(spDriver, new CustomLabel());
            txtDriver = Add(spDriver, new CustomTextBox());
            spRemarks = Add(wpHeader, new HorizontalStackPanel());
            lblRemarks = Add(spRemarks, new CustomLabel());
            txtRemarks = Add(spRemarks, new CustomTextBox());
            spChargesDeductions = Add(wpHeader, new HorizontalStackPanel());
            lblChargesDeductions = Add(spChargesDeductions, new CustomLabel());
            spPay = Add(wpHeader, new HorizontalStackPanel());
            lblPay = Add(spPay, new CustomLabel());
            spBillsAdjustment = Add(wpHeader, new HorizontalStackPanel());
            lblBillsAdjustment = Add(spBillsAdjustment, new CustomLabel());
            spInclusive = Add(wpHeader, new HorizontalStackPanel());
            lblInclusive = Add(spInclusive, new CustomLabel());
            spBarcode = Add(wpHeader, new HorizontalStackPanel());
            lblBarcode = Add(spBarcode, new CustomLabel());
            spImport = Add(wpHeader, new HorizontalStackPanel());
            lblImport = Add(spImport, new CustomLabel());

            gbSummary = Add(headerGrid, new CustomGroupBox());
            Grid.SetRow(gbSummary, 0);
            Grid.SetColumn(gbSummary, 1);
            svSummarySalesTransaction = new CustomScrollViewer();
            gbSummary.Content = svSummarySalesTransaction;
            wpSummary = new VerticalWrapPanel();
            svSummarySalesTransaction.Content = wpSummary;
            spCharges = Add(wpSummary, new HorizontalStackPanel());
            lblCharges = Add(spCharges, new CustomLabel());
            txtCharges = Add(spCharges, new DecimalTextBox());
            spChargesVAT = Add(wpSummary, new HorizontalStackPanel());
            lblChargesVAT = Add(spChargesVAT, new CustomLabel());
            txtChargesVAT = Add(spChargesVAT, new DecimalTextBox());
            spChargesCST = Add(wpSummary, new HorizontalStackPanel());
            lblChargesCST = Add(spChargesCST, new CustomLabel());
            txtChargesCST = Add(spChargesCST, new DecimalTextBox());
            spTotalCharges = Add(wpSummary, new HorizontalStackPanel());
            lblTotalCharges = Add(spTotalCharges, new CustomLabel());
            txtTotalCharges = Add(spTotalCharges, new DecimalTextBox());
            spDeductions = Add(wpSummary, new HorizontalStackPanel());
            lblDeductions = Add(spDeductions, new CustomLabel());
            txtDeductions = Add(spDeductions, new DecimalTextBox());
            spBillDiscRate = Add(wpSummary, new HorizontalStackPanel());
            lblBillDiscRate = Add(spBillDiscRate, new CustomLabel());
            txtBillDiscRate = Add(spBillDiscRate, new DecimalTextBox());
            spBillDisc = Add(wpSummary, new HorizontalStackPanel());
            lblBillDisc = Add(spBillDisc, new CustomLabel());
            txtBillDisc = Add(spBillDisc, new DecimalTextBox());
            spRoundoffType = Add(wpSummary, new HorizontalStackPanel());
            lblRoundoffType = Add(spRoundoffType, new CustomLabel());
            comboRoundoffType = Add(spRoundoffType, new CustomComboBox());
            spRoundoff = Add(wpSummary, new HorizontalStackPanel());
            lblRoundoff = Add(spRoundoff, new CustomLabel());
            txtRoundoff = Add(spRoundoff, new DecimalTextBoxWithNegativeValue());
            spBillValue = Add(wpSummary, new HorizontalStackPanel());
            lblBillValue = Add(spBillValue, new CustomLabel());
            txtBillValue = Add(spBillValue, new DecimalTextBox());
            spTotalBillValue = Add(wpSummary, new HorizontalStackPanel());
            lblTotalBillValue = Add(spTotalBillValue, new CustomLabel());
            txtTotalBillValue = Add(spTotalBillValue, new DecimalTextBox());
            spAdjusted = Add(wpSummary, new HorizontalStackPanel());
            lblAdjusted = Add(spAdjusted, new CustomLabel());
            txtAdjusted = Add(spAdjusted, new DecimalTextBox());
            spPayments = Add(wpSummary, new HorizontalStackPanel());
            lblPayments = Add(spPayments, new CustomLabel());
            txtPayments = Add(spPayments, new DecimalTextBox());
            spBalance = Add(wpSummary, new HorizontalStackPanel());
            lblBalance = Add(spBalance, new CustomLabel());
            txtBalance = Add(spBalance, new DecimalTextBox());

            gbSerialNo = Add(headerGrid, new CustomGroupBox());
            Grid.SetRow(gbSerialNo, 1);
            Grid.SetColumn(gbSerialNo, 0);
            svheaderSerialNo = new CustomScrollViewer();
            gbSerialNo.Content = svheaderSerialNo;
            wpSerialNo = new VerticalWrapPanel();
            svheaderSerialNo.Content = wpSerialNo;
            spSerialNo = Add(wpSerialNo, new HorizontalStackPanel());
            lblSerialNo = Add(spSerialNo, new CustomLabel());
            txtSerialNo = Add(spSerialNo, new CustomTextBox());
            spOR = Add(wpSerialNo, new HorizontalStackPanel());
            lblor = Add(spOR, new CustomLabel());
            spWSProduct = Add(wpSerialNo, new HorizontalStackPanel());
            lblWSProduct = Add(spWSProduct, new CustomLabel());
            comboWSProduct = Add(spWSProduct, new CustomComboBox());
            spAdd = Add(wpSerialNo, new HorizontalStackPanel());
            lblAdd = Add(spAdd, new CustomLabel());
            btnAdd = Add(spAdd, new CustomButton());

            // Body
            svDataGrid = Add(mainGridPanel, new CustomScrollViewer());
            Grid.SetRow(svDataGrid, 2);
            bodyGrid = new CustomGrid();
            svDataGrid.Content = bodyGrid;
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            dgBody = Add(bodyGrid, new EntryDataGrid());
            dgtmpProduct = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcImage = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcCode = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcDescription = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcHSN = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcBalance = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcGroup = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgComboColor = AddColumn(dgBody, new EntryDataGridComboBoxColumn());
            dgComboSize = AddColumn(dgBody, new EntryDataGridComboBoxColumn());
            dgComboRack = AddColumn(dgBody, new EntryDataGridComboBoxColumn());
            dgPurchaseAcc = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgUnit = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcCF = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcQty = AddColumn(dgBody, new EntryDataGridQtyColumn());
            dgtcQtyInBase = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgckbManualBarcode = AddColumn(dgBody, new EntryDataGridCheckBoxColumn());
            dgckbIsUnique = AddColumn(dgBody, new EntryDataGridCheckBoxColumn());
            dgtmpRMA = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcWeight = AddColumn(dgBody, new EntryDataGridQtyColumn());
            dgtcGrossWeight = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcGivenPercentage = AddColumn(dgBody, new EntryDataGridQtyColumn());
            dgtcActualWeight = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcGold = AddColumn(dgBody, new EntryDataGridAmountColumn());
            dgtcGoldAmount = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcWastagePercentage = AddColumn(dgBody, new EntryDataGridDependencyPercentageColumn());
            dgtcWastageGrams = AddColumn(dgBody, new EntryDataGridQtyColumn());
            dgtcWastageAmount = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcTotalWastageAmount = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcMakingCharges = AddColumn(dgBody, new EntryDataGridAmountColumn());
            dgtcStoneDetails = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcStoneCarat = AddColumn(dgBody, new EntryDataGridQtyColumn());
            dgtcStoneCF = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcStoneWeight = AddColumn(dgBody, new EntryDataGridQtyColumn());
            dgtcStoneCharges = AddColumn(dgBody, new EntryDataGridAmountColumn());
            dgtcTotalProductWeight = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcTotalWeight = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcTotalAmount = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcSTRate = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcST = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcVATRate = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcVAT = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcVATInCC = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcCSTRate = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcCST = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcNet = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcNetInCC = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgComboExecutive = AddColumn(dgBody, new EntryDataGridComboBoxColumn());
            dgtcLineInfo = AddColumn(dgBody, new EntryDataGridTextColumn());
            dgtcNarration1 = AddColumn(dgBody, new EntryDataGridTextColumn());
            dgtcNarration5 = AddColumn(dgBody, new EntryDataGridTextColumn());

            // Footer, one column under each body column
            dgFooter = Add(bodyGrid, new EntryFooterDataGrid());
            Grid.SetRow(dgFooter, 1);
            dgtcFtrProduct = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrImage = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrCode = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrDescription = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrHSN = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrBalance = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrGroup = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrColor = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrSize = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrRack = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrPurchaseAcc = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrUnit = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrCF = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrQty = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrQtyInBase = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrManualBarcode = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrIsUnique = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtmpFtrRMA = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrWeight = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrGrossWeight = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrGivenPercentage = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrActualWeight = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrGold = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrGoldAmount = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrWastagePercentage = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrWastageGrams = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrWastageAmount = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrTotalWastageAmount = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrMakingCharges = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrStoneDetails = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrStoneCarat = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrStoneCF = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrStoneWeight = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrStoneCharge = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrTotalProductWeight = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrTotalWeight = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrTotalAmount = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrSTRate = AddColumn(dgFooter, new EntryDataGridRateColumn());
            dgtcFtrST = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrVATRate = AddColumn(dgFooter, new EntryDataGridRateColumn());
            dgtcFtrVAT = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrVATInCC = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrCSTRate = AddColumn(dgFooter, new EntryDataGridRateColumn());
            dgtcFtrCST = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrNet = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrNetInCC = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrExecutive = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrLineInfo = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrNarration1 = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrNarration5 = AddColumn(dgFooter, new EntryDataGridTextColumn());

            // Required-field markers
            wpCustomRunBinding = Add(mainGridPanel, new WrapPanel());
            Grid.SetRow(wpCustomRunBinding, 3);
            starVATRate = Add(wpCustomRunBinding, new Label());
            starVAT = Add(wpCustomRunBinding, new Label());
            starNet = Add(wpCustomRunBinding, new Label());
            starColor = Add(wpCustomRunBinding, new Label());
            starSize = Add(wpCustomRunBinding, new Label());
            starLocation = Add(wpCustomRunBinding, new Label());
            starLineInfo = Add(wpCustomRunBinding, new Label());
            starStorageBin = Add(wpCustomRunBinding, new Label());
            starNarration1 = Add(wpCustomRunBinding, new Label());
            starNarration5 = Add(wpCustomRunBinding, new Label());

        }


        /// <summary>
        /// The captions of the labels, buttons and columns (from their names) and the bindings of
        /// the fields and columns to the header, summary and row members of the same name.
        /// </summary>
        private void BindLayout()
        {
            chbxInclusive.Content = "Inclusive";
            chbxInclusive.SetBinding(CheckBox.IsCheckedProperty, new Binding("Inclusive"));
            btnChargesDeductions.Content = "Charges Deductions";
            btnPay.Content = "Pay";
            btnBillsAdjustment.Content = "Bills Adjustment";
            btnBarcode.Content = "Barcode";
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
            lblParty.Content = "Party";
            comboParty.DisplayMemberPath = "Name";
            comboParty.SetBinding(Selector.SelectedItemProperty, new Binding("Party"));
            lblPartyBalance.Content = "Party Balance";
            txtPartyBalance.SetBinding(TextBox.TextProperty, new Binding("PartyBalance"));
            lblContraAccount.Content = "Contra Account";
            comboContraAccount.DisplayMemberPath = "Name";
            comboContraAccount.SetBinding(Selector.SelectedItemProperty, new Binding("ContraAccount"));
            lblTaxClass.Content = "Tax Class";
            comboTaxClass.DisplayMemberPath = "Name";
            comboTaxClass.SetBinding(Selector.SelectedItemProperty, new Binding("TaxClass"));
            lblPriceList.Content = "Price List";
            comboPriceList.DisplayMemberPath = "Name";
            comboPriceList.SetBinding(Selector.SelectedItemProperty, new Binding("PriceList"));
            lblBarcodePolicy.Content = "Barcode Policy";
            comboBarcodePolicy.DisplayMemberPath = "Name";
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
            lblBarcode.Content = "Barcode";
            lblImport.Content = "Import";
            lblCharges.Content = "Charges";
            txtCharges.SetBinding(TextBox.TextProperty, new Binding("Charges"));
            lblChargesVAT.Content = "Charges VAT";
            txtChargesVAT.SetBinding(TextBox.TextProperty, new Binding("ChargesVAT"));
            lblChargesCST.Content = "Charges CST";
            txtChargesCST.SetBinding(TextBox.TextProperty, new Binding("ChargesCST"));
            lblTotalCharges.Content = "Total Charges";
            txtTotalCharges.SetBinding(TextBox.TextProperty, new Binding("TotalCharges"));
            lblDeductions.Content = "Deductions";
            txtDeductions.SetBinding(TextBox.TextProperty, new Binding("Deductions"));
            lblBillDiscRate.Content = "Bill Disc Rate";
            txtBillDiscRate.SetBinding(TextBox.TextProperty, new Binding("BillDiscRate"));
            lblBillDisc.Content = "Bill Disc";
            txtBillDisc.SetBinding(TextBox.TextProperty, new Binding("BillDisc"));
            lblRoundoffType.Content = "Roundoff Type";
            comboRoundoffType.DisplayMemberPath = "Name";
            comboRoundoffType.SetBinding(Selector.SelectedItemProperty, new Binding("RoundoffType"));
            lblRoundoff.Content = "Roundoff";
            txtRoundoff.SetBinding(TextBox.TextProperty, new Binding("Roundoff"));
            lblBillValue.Content = "Bill Value";
            txtBillValue.SetBinding(TextBox.TextProperty, new Binding("BillValue"));
            lblTotalBillValue.Content = "Total Bill Value";
            txtTotalBillValue.SetBinding(TextBox.TextProperty, new Binding("TotalBillValue"));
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
            dgComboColor.Header = "Color";
            dgComboColor.DisplayMemberPath = "Name";
            dgComboColor.SelectedItemBinding = new Binding("Color");
            dgComboSize.Header = "Size";
            dgComboSize.DisplayMemberPath = "Name";
            dgComboSize.SelectedItemBinding = new Binding("Size");
            dgComboRack.Header = "Rack";
            dgComboRack.DisplayMemberPath = "Name";
            dgComboRack.SelectedItemBinding = new Binding("Rack");
            dgPurchaseAcc.Header = "Purchase Acc";
            dgUnit.Header = "Unit";
            dgtcCF.Header = "CF";
            dgtcCF.Binding = new Binding("CF");
            dgtcQty.Header = "Qty";
            dgtcQty.Binding = new Binding("Qty");
            dgtcQtyInBase.Header = "Qty In Base";
            dgtcQtyInBase.Binding = new Binding("QtyInBase");
            dgckbManualBarcode.Header = "Manual Barcode";
            dgckbManualBarcode.Binding = new Binding("ManualBarcode");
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

        #endregion

        #region Buttons

        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC chargesDeductionsUC = GetChargesDeductionsUC();
            CustomWindow cwin = new CustomWindow(chargesDeductionsUC, "Ok", "Close", "Charges Deductions");
            cwin.Width = 900;
            cwin.Height = 400;
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                chargesDeductionsUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                chargesDeductionsUC.dgBody.ItemsSource = chargesDeductionsUC._chargesDeductionDataSource;
            }
            cwin.ShowDialog();
            if (cwin.OKClicked)
            {
                if (chargesDeductionsUC.Validation())
                    _viewModel._chargesDeductionDataSource = chargesDeductionsUC._chargesDeductionDataSource;
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }

        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            PaymentsUC paymentsUC = GetPaymentsUC();
            if (_viewModel._paymentsDataSource.Count > 1)
            {
                paymentsUC._paymentsDataSource = _viewModel._paymentsDataSource;
                paymentsUC.dgBody.ItemsSource = paymentsUC._paymentsDataSource;
            }
            paymentsUC.cwin.ShowDialog();
            if (paymentsUC.cwin.OKClicked)
            {
                if (paymentsUC.Validation())
                    _viewModel._paymentsDataSource = paymentsUC._paymentsDataSource;
                _viewModel.UpdatePaymentsSummary();
            }
        }

        /// <summary>The party's pending bills, adjusted against this voucher's balance.</summary>
        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Branch.Id <= 0 || _viewModel._headerData.Party.Id <= 0 || _viewModel._headerData.Currency.Id <= 0)
            {
                msh.MessageBox(MessageType.Message, "Please Select Branch, Party and Currency.");
                return;
            }
            XElement billsAdjustmentInputs = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.Pending_Bill, _viewModel._headerData.Currency, false);
            BillsAdjustment billsAdjustUC = new BillsAdjustment(billsAdjustmentInputs, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, (int)_fmData.MenuItemId);
            billsAdjustUC._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
            billsAdjustUC.cwin.ShowDialog();
            if (billsAdjustUC.cwin.OKClicked)
            {
                _viewModel._billsAdjustmentsHeaderData.AutoAdjust = billsAdjustUC._viewModel._headerData.AutoAdjust;
                _viewModel._billsAdjustmentsDataSource = billsAdjustUC._viewModel._billsAdjustmentsDataSource;
                billsAdjustUC._viewModel.UpdateSummaryData();
                _viewModel.UpdateBillsAdjustmentsSummary();
                if (editMode)
                    atEditMode = true;
            }
        }

        /// <summary>Saves the voucher through the transaction window's save, as the purchase voucher's barcode button does; the barcodes are generated at saving.</summary>
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            new TransactionWindow(_fmData.MenuItemCaption, this).btnSave_Click(sender, e);
        }

        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 1)
            {
                ClearingAccountsBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                ch.AddHeaderFieldsToBodyWhenImporting(wpHeader, dgBody, dgFooter);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 0)
                RefreshTransaction();
        }

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            List<DataGrid> dataGridsList = new List<DataGrid> { dgBody, GetChargesDeductionsUC().dgBody, GetPaymentsUC().dgBody };
            new GenerateSampleFile().GenerateSampleFileForTransactionsWithTabs(dataGridsList, "Jewellery Purchase Sample File");
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        /// <summary>A serial number goes before a picked product, as on the purchase voucher.</summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                BarcodeAddingProcess();
            else
                ProductAddedToBodyByEnteringProduct();
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                BarcodeAddingProcess();
        }

        /// <summary>The scanned serial's barcode row; several matches open the picker.</summary>
        private void BarcodeAddingProcess()
        {
            string barcodeConfigString = abh.BarcodeDataAddedtoBodyByEnteringSerialNoForJewellery(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sBConfigList);
            List<XElement> eleList = abh.GetXelementListByGivenString(barcodeConfigString);
            if (eleList != null && eleList.Count > 0)
            {
                if (eleList.Count == 1)
                    _viewModel.AddRMADatatoDataGridPV(eleList[0]);
                else
                {
                    DuplicateBarcodePopUpUC buc = new DuplicateBarcodePopUpUC(eleList, _fmData.MenuItemId);
                    if (buc.cwin.OKClicked)
                        _viewModel.AddRMADatatoDataGridPV(buc.xEle);
                }
                _viewModel.DoNotAllowDuplicateProducts();
                txtSerialNo.Focus();
            }
        }

        ChargesDeductionsUC GetChargesDeductionsUC()
        {
            return new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2");
        }

        PaymentsUC GetPaymentsUC()
        {
            return new PaymentsUC(_viewModel._headerData.ExchangeRate);
        }

        /// <summary>
        /// At the first load of an edited voucher the serials' totals are only taken, as the
        /// purchase voucher does; otherwise the available quantities move with them, as after a
        /// row deletion.
        /// </summary>
        private void SetBarcodePreviousQty(bool fromFirstTimeEdit)
        {
            if (!fromFirstTimeEdit)
            {
                SetBarcodePreviousQty();
                return;
            }
            foreach (JewelleryOpeningStockBodyData data in _viewModel._bodyDataSource)
                foreach (RMAData rData in data.RMADataSource)
                    rData.PreviousQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id))
                        .Sum(x => x.RMADataSource.Count(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())) * _viewModel.GetRMAQty(x.IsUnique, x.Qty, x.Product));
        }

        #endregion

        #region Save

        /// <summary>An import saves one voucher per group of rows; otherwise the barcodes are generated and the screen's rows saved as one voucher.</summary>
        int TransSaveProcess()
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (_viewModel._headerData.Import == 1)
                return Convert.ToInt32(ImportValidation() && ImportSaveProcess(false));
            if (!ValidTransaction())
                return 0;
            GetBarcodesForJewelleryModule();
            abh.AutoGenerationOfPartNo2ForOpeningStock(_viewModel);
            pluMaxInstNo = abh.pluMaxInstNo;
            return Convert.ToInt32(SavingTransactionsProcess(SavedRows()));
        }

        List<JewelleryOpeningStockBodyData> SavedRows()
        {
            return _viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0).ToList();
        }

        /// <summary>The whole voucher, as the import's group save builds it, from all the screen's rows.</summary>
        XElement GetXElementForSave()
        {
            return GetXElementForSave(SavedRows());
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
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.DateWiseRegister, _fmData);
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
