using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace RalbeFen
{
    /// <summary>
    /// The production material receipt (PFWR) screen's fields, constructor, view and the members no
    /// other piece holds. Its pieces are the production purchase voucher's (PurchaseVoucherPFWRUC)
    /// over again under another menu entry and other procedures: the same 375 controls
    /// (MaterialReceiptsPFWRUC.LayoutElements, which nothing created), the same ProductionFENTAZAPurchaseViewModel,
    /// so the view and these members are the purchase voucher's (PurchaseVoucherPFWRUC.Layout and .FieldsAndConstructor).
    /// </summary>
    public partial class MaterialReceiptsPFWRUC
    {
        private LandevelMenuItemData _fmData;
        public ProductionFENTAZAPurchaseViewModel _viewModel;
        int _menuItemId;
        int voucherNo, editedVoucherNo;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode = false, atEditMode = false, sendSMS = false, sendEmail = false, constructorOpen = false;
        bool isBarcodeGenerate = false, isAgainstTransaction = false, ordersDataFilled = false, materialReceiptsDataFilled = false;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        List<ProductBalancesData> oldProductQtyListForEdit = new List<ProductBalancesData>();
        ConfigurationHelper ch;
        ListHelper lh;
        MSGHelper msh;
        DataConnHelper dch;
        TrailVersionHelper tvh;
        VoucherSeriesNoDisplayHelper vsd;

        public MaterialReceiptsPFWRUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            HookElementEvents();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            _viewModel = new ProductionFENTAZAPurchaseViewModel(_menuItemId, 0);

            wpHeader.DataContext = _viewModel._headerData;
            wpSerialNo.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboExecutive.SelectionChanged += comboExecutive_SelectionChanged;
            comboContraAccount.SelectionChanged += comboContraAccount_SelectionChanged;
            dgBody.RowEditEnding += (s, e) => dgBodyRowEditEndingProcess(dgBody, e);

            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            constructorOpen = true;
            Loaded += (s, e) => vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>The view, built in code as the production purchase voucher builds the same controls; HookElementEvents wires the header.</summary>
        private void InitializeComponent()
        {
            #region Main Grid

            mainGridPanel = new CustomGrid();
            hrd = new RowDefinition() { Height = GridLength.Auto };
            brd = new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) };
            mainGridPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);

            #endregion Main Grid

            #region Voucher Display

            wpVoucherDisplay = new WrapPanel();
            wpVoucherDisplay.Children.Add(lblEmpty = new Label());

            wpVoucherDisplay.Children.Add(btnChargesDeductions = new CustomButton());

            wpVoucherDisplay.Children.Add(chbxInclusive = new CheckBox());

            Grid.SetRow(wpVoucherDisplay, 0);
            mainGridPanel.Children.Add(wpVoucherDisplay);

            #endregion Voucher Display

            #region Header

            headerGrid = new CustomGrid();
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });

            gbPurchase = new CustomGroupBox();
            svHeader = new CustomScrollViewer();
            wpHeader = new VerticalWrapPanel();
            gbPurchase.Content = svHeader;
            svHeader.Content = wpHeader;

            spDate = new HorizontalStackPanel();
            spDate.Children.Add(lblDate = new CustomLabel());
            spDate.Children.Add(dpDate = new HeaderDatePicker());
            wpHeader.Children.Add(spDate);

            spBranch = new HorizontalStackPanel();
            spBranch.Children.Add(lblBranch = new CustomLabel());
            spBranch.Children.Add(comboBranch = new CustomComboBox());
            wpHeader.Children.Add(spBranch);

            spCurrency = new HorizontalStackPanel();
            spCurrency.Children.Add(lblCurrency = new CustomLabel());
            spCurrency.Children.Add(comboCurrency = new CustomComboBox());
            wpHeader.Children.Add(spCurrency);

            spExchangeRateType = new HorizontalStackPanel();
            spExchangeRateType.Children.Add(lblExchangeRateType = new CustomLabel());
            spExchangeRateType.Children.Add(comboExchangeRateType = new CustomComboBox());
            wpHeader.Children.Add(spExchangeRateType);

            spExchangeRate = new HorizontalStackPanel();
            spExchangeRate.Children.Add(lblExchangeRate = new CustomLabel());
            spExchangeRate.Children.Add(txtExchangeRate = new DecimalTextBox());
            wpHeader.Children.Add(spExchangeRate);

            spLocation = new HorizontalStackPanel();
            spLocation.Children.Add(lblLocation = new CustomLabel());
            spLocation.Children.Add(comboLocation = new CustomComboBox());
            wpHeader.Children.Add(spLocation);

            spStorageBin = new HorizontalStackPanel();
            spStorageBin.Children.Add(lblStorageBin = new CustomLabel());
            spStorageBin.Children.Add(comboStorageBin = new CustomComboBox());
            wpHeader.Children.Add(spStorageBin);

            spPartyAlias = new HorizontalStackPanel();
            spPartyAlias.Children.Add(lblPartyAlias = new CustomLabel());
            spPartyAlias.Children.Add(comboPartyAlias = new CustomPartyComboBox());
            wpHeader.Children.Add(spPartyAlias);

            spParty = new HorizontalStackPanel();
            spParty.Children.Add(lblParty = new CustomLabel());
            spParty.Children.Add(comboParty = new CustomPartyComboBox());
            wpHeader.Children.Add(spParty);

            spGroup = new HorizontalStackPanel();
            spGroup.Children.Add(lblGroup = new CustomLabel());
            spGroup.Children.Add(txtGroup = new CustomTextBox());
            wpHeader.Children.Add(spGroup);

            spDescription = new HorizontalStackPanel();
            spDescription.Children.Add(lblDescription = new CustomLabel());
            spDescription.Children.Add(txtDescription = new CustomTextBox());
            wpHeader.Children.Add(spDescription);

            spCreditLimit = new HorizontalStackPanel();
            spCreditLimit.Children.Add(lblCreditLimit = new CustomLabel());
            spCreditLimit.Children.Add(txtCreditLimit = new CustomTextBox());
            wpHeader.Children.Add(spCreditLimit);

            spCreditDays = new HorizontalStackPanel();
            spCreditDays.Children.Add(lblCreditDays = new CustomLabel());
            spCreditDays.Children.Add(txtCreditDays = new CustomTextBox());
            wpHeader.Children.Add(spCreditDays);

            spLeadDays = new HorizontalStackPanel();
            spLeadDays.Children.Add(lblLeadDays = new CustomLabel());
            spLeadDays.Children.Add(txtLeadDays = new CustomTextBox());
            wpHeader.Children.Add(spLeadDays);

            spPartyBalance = new HorizontalStackPanel();
            spPartyBalance.Children.Add(lblPartyBalance = new CustomLabel());
            spPartyBalance.Children.Add(txtPartyBalance = new CustomTextBox());
            wpHeader.Children.Add(spPartyBalance);

            spDueDate = new HorizontalStackPanel();
            spDueDate.Children.Add(lblDueDate = new CustomLabel());
            spDueDate.Children.Add(dpDueDate = new TransDatePicker());
            wpHeader.Children.Add(spDueDate);

            spPendingOrders = new HorizontalStackPanel();
            spPendingOrders.Children.Add(lblPendingOrders = new CustomLabel());
            spPendingOrders.Children.Add(btnPendingOrders = new CustomButton());
            wpHeader.Children.Add(spPendingOrders);

            spPendingReceipts = new HorizontalStackPanel();
            spPendingReceipts.Children.Add(lblPendingReceipts = new CustomLabel());
            spPendingReceipts.Children.Add(btnPendingReceipts = new CustomButton());
            wpHeader.Children.Add(spPendingReceipts);

            spContraAccount = new HorizontalStackPanel();
            spContraAccount.Children.Add(lblContraAccount = new CustomLabel());
            spContraAccount.Children.Add(comboContraAccount = new CustomComboBox());
            wpHeader.Children.Add(spContraAccount);

            spTaxClass = new HorizontalStackPanel();
            spTaxClass.Children.Add(lblTaxClass = new CustomLabel());
            spTaxClass.Children.Add(comboTaxClass = new CustomComboBox());
            wpHeader.Children.Add(spTaxClass);

            spPriceList = new HorizontalStackPanel();
            spPriceList.Children.Add(lblPriceList = new CustomLabel());
            spPriceList.Children.Add(comboPriceList = new CustomComboBox());
            wpHeader.Children.Add(spPriceList);

            spBarcodePolicy = new HorizontalStackPanel();
            spBarcodePolicy.Children.Add(lblBarcodePolicy = new CustomLabel());
            spBarcodePolicy.Children.Add(comboBarcodePolicy = new CustomComboBox());
            wpHeader.Children.Add(spBarcodePolicy);

            spAgent = new HorizontalStackPanel();
            spAgent.Children.Add(lblAgent = new CustomLabel());
            spAgent.Children.Add(comboAgent = new CustomComboBox());
            wpHeader.Children.Add(spAgent);

            spTransporter = new HorizontalStackPanel();
            spTransporter.Children.Add(lblTransporter = new CustomLabel());
            spTransporter.Children.Add(comboTransporter = new CustomComboBox());
            wpHeader.Children.Add(spTransporter);

            spVoucherType = new HorizontalStackPanel();
            spVoucherType.Children.Add(lblVoucherType = new CustomLabel());
            spVoucherType.Children.Add(comboVoucherType = new CustomComboBox());
            wpHeader.Children.Add(spVoucherType);

            spExecutive = new HorizontalStackPanel();
            spExecutive.Children.Add(lblExecutive = new CustomLabel());
            spExecutive.Children.Add(comboExecutive = new CustomComboBox());
            wpHeader.Children.Add(spExecutive);

            spCostCentre = new HorizontalStackPanel();
            spCostCentre.Children.Add(lblCostCentre = new CustomLabel());
            spCostCentre.Children.Add(comboCostCentre = new CustomComboBox());
            wpHeader.Children.Add(spCostCentre);

            spRefBillNo = new HorizontalStackPanel();
            spRefBillNo.Children.Add(lblRefBillNo = new CustomLabel());
            spRefBillNo.Children.Add(txtRefBillNo = new CustomTextBox());
            wpHeader.Children.Add(spRefBillNo);

            spRefBillDate = new HorizontalStackPanel();
            spRefBillDate.Children.Add(lblRefBillDate = new CustomLabel());
            spRefBillDate.Children.Add(dpRefBillDate = new TransDatePicker());
            wpHeader.Children.Add(spRefBillDate);

            spLRNo = new HorizontalStackPanel();
            spLRNo.Children.Add(lblLRNo = new CustomLabel());
            spLRNo.Children.Add(txtLRNo = new CustomTextBox());
            wpHeader.Children.Add(spLRNo);

            spLRDate = new HorizontalStackPanel();
            spLRDate.Children.Add(lblLRDate = new CustomLabel());
            spLRDate.Children.Add(dpLRDate = new TransDatePicker());
            wpHeader.Children.Add(spLRDate);

            spBroker = new HorizontalStackPanel();
            spBroker.Children.Add(lblBroker = new CustomLabel());
            spBroker.Children.Add(txtBroker = new CustomTextBox());
            wpHeader.Children.Add(spBroker);

            spWaybill = new HorizontalStackPanel();
            spWaybill.Children.Add(lblWaybill = new CustomLabel());
            spWaybill.Children.Add(txtWaybill = new CustomTextBox());
            wpHeader.Children.Add(spWaybill);

            spVehicle = new HorizontalStackPanel();
            spVehicle.Children.Add(lblVehicle = new CustomLabel());
            spVehicle.Children.Add(txtVehicle = new CustomTextBox());
            wpHeader.Children.Add(spVehicle);

            spDriver = new HorizontalStackPanel();
            spDriver.Children.Add(lblDriver = new CustomLabel());
            spDriver.Children.Add(txtDriver = new CustomTextBox());
            wpHeader.Children.Add(spDriver);

            spDiscRate = new HorizontalStackPanel();
            spDiscRate.Children.Add(lblDiscRate = new CustomLabel());
            spDiscRate.Children.Add(txtDiscRate = new DecimalTextBox());
            spDiscRate.Children.Add(btnDiscUpdate = new CustomButton());
            wpHeader.Children.Add(spDiscRate);

            spAddlDiscRate = new HorizontalStackPanel();
            spAddlDiscRate.Children.Add(lblAddlDiscRate = new CustomLabel());
            spAddlDiscRate.Children.Add(txtAddlDiscRate = new DecimalTextBox());
            spAddlDiscRate.Children.Add(btnUpdate = new CustomButton());
            wpHeader.Children.Add(spAddlDiscRate);

            spRemarks = new HorizontalStackPanel();
            spRemarks.Children.Add(lblRemarks = new CustomLabel());
            spRemarks.Children.Add(txtRemarks = new CustomTextBox());
            wpHeader.Children.Add(spRemarks);

            spChargesDeductions = new HorizontalStackPanel();
            spChargesDeductions.Children.Add(lblChargesDeductions = new CustomLabel());
            wpHeader.Children.Add(spChargesDeductions);

            spPay = new HorizontalStackPanel();
            spPay.Children.Add(lblPay = new CustomLabel());
            wpHeader.Children.Add(spPay);

            spBillsAdjustment = new HorizontalStackPanel();
            spBillsAdjustment.Children.Add(lblBillsAdjustment = new CustomLabel());
            wpHeader.Children.Add(spBillsAdjustment);

            spInclusive = new HorizontalStackPanel();
            spInclusive.Children.Add(lblInclusive = new CustomLabel());
            wpHeader.Children.Add(spInclusive);

            Grid.SetColumn(gbPurchase, 0);
            headerGrid.Children.Add(gbPurchase);

            #endregion Header

            #region Summary

            gbSummary = new CustomGroupBox();
            svSummarySalesTransaction = new CustomScrollViewer();
            wpSummary = new VerticalWrapPanel();
            gbSummary.Content = svSummarySalesTransaction;
            svSummarySalesTransaction.Content = wpSummary;

            spCharges = new HorizontalStackPanel();
            spCharges.Children.Add(lblCharges = new CustomLabel());
            spCharges.Children.Add(txtCharges = new DecimalTextBox());
            wpSummary.Children.Add(spCharges);

            spChargesVAT = new HorizontalStackPanel();
            spChargesVAT.Children.Add(lblChargesVAT = new CustomLabel());
            spChargesVAT.Children.Add(txtChargesVAT = new DecimalTextBox());
            wpSummary.Children.Add(spChargesVAT);

            spChargesCST = new HorizontalStackPanel();
            spChargesCST.Children.Add(lblChargesCST = new CustomLabel());
            spChargesCST.Children.Add(txtChargesCST = new DecimalTextBox());
            wpSummary.Children.Add(spChargesCST);

            spTotalCharges = new HorizontalStackPanel();
            spTotalCharges.Children.Add(lblTotalCharges = new CustomLabel());
            spTotalCharges.Children.Add(txtTotalCharges = new DecimalTextBox());
            wpSummary.Children.Add(spTotalCharges);

            spDeductions = new HorizontalStackPanel();
            spDeductions.Children.Add(lblDeductions = new CustomLabel());
            spDeductions.Children.Add(txtDeductions = new DecimalTextBox());
            wpSummary.Children.Add(spDeductions);

            spBillDiscRate = new HorizontalStackPanel();
            spBillDiscRate.Children.Add(lblBillDiscRate = new CustomLabel());
            spBillDiscRate.Children.Add(txtBillDiscRate = new DecimalTextBox());
            wpSummary.Children.Add(spBillDiscRate);

            spBillDisc = new HorizontalStackPanel();
            spBillDisc.Children.Add(lblBillDisc = new CustomLabel());
            spBillDisc.Children.Add(txtBillDisc = new DecimalTextBox());
            wpSummary.Children.Add(spBillDisc);

            spRoundoffType = new HorizontalStackPanel();
            spRoundoffType.Children.Add(lblRoundoffType = new CustomLabel());
            spRoundoffType.Children.Add(comboRoundoffType = new CustomComboBox());
            wpSummary.Children.Add(spRoundoffType);

            spRoundoff = new HorizontalStackPanel();
            spRoundoff.Children.Add(lblRoundoff = new CustomLabel());
            spRoundoff.Children.Add(txtRoundoff = new DecimalTextBoxWithNegativeValue());
            wpSummary.Children.Add(spRoundoff);

            spBillValue = new HorizontalStackPanel();
            spBillValue.Children.Add(lblBillValue = new CustomLabel());
            spBillValue.Children.Add(txtBillValue = new DecimalTextBox());
            wpSummary.Children.Add(spBillValue);

            spICValue = new HorizontalStackPanel();
            spICValue.Children.Add(lblICValue = new CustomLabel());
            spICValue.Children.Add(txtICValue = new DecimalTextBox());
            wpSummary.Children.Add(spICValue);

            spTotalBillValue = new HorizontalStackPanel();
            spTotalBillValue.Children.Add(lblTotalBillValue = new CustomLabel());
            spTotalBillValue.Children.Add(txtTotalBillValue = new DecimalTextBox());
            wpSummary.Children.Add(spTotalBillValue);

            spAdjusted = new HorizontalStackPanel();
            spAdjusted.Children.Add(lblAdjusted = new CustomLabel());
            spAdjusted.Children.Add(txtAdjusted = new DecimalTextBox());
            wpSummary.Children.Add(spAdjusted);

            spPayments = new HorizontalStackPanel();
            spPayments.Children.Add(lblPayments = new CustomLabel());
            spPayments.Children.Add(txtPayments = new DecimalTextBox());
            wpSummary.Children.Add(spPayments);

            spBalance = new HorizontalStackPanel();
            spBalance.Children.Add(lblBalance = new CustomLabel());
            spBalance.Children.Add(txtBalance = new DecimalTextBox());
            wpSummary.Children.Add(spBalance);

            Grid.SetColumn(gbSummary, 1);
            headerGrid.Children.Add(gbSummary);

            #endregion Summary

            #region Serial No

            gbSerialNo = new CustomGroupBox();
            svheaderSerialNo = new CustomScrollViewer();
            wpSerialNo = new VerticalWrapPanel();
            gbSerialNo.Content = svheaderSerialNo;
            svheaderSerialNo.Content = wpSerialNo;

            spSerialNo = new HorizontalStackPanel();
            spSerialNo.Children.Add(lblSerialNo = new CustomLabel());
            spSerialNo.Children.Add(txtSerialNo = new CustomTextBox());
            wpSerialNo.Children.Add(spSerialNo);

            Grid.SetColumn(gbSerialNo, 2);
            headerGrid.Children.Add(gbSerialNo);

            Grid.SetRow(headerGrid, 1);
            mainGridPanel.Children.Add(headerGrid);

            #endregion Serial No

            #region Body

            svDataGrid = new CustomScrollViewer();
            bodyGrid = new CustomGrid();
            bodyGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            bodyGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            svDataGrid.Content = bodyGrid;

            dgBody = new EntryDataGrid();
            dgBody.Columns.Add(dgtmpProductAlias = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgtmpProduct = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgtcImage = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgtcCode = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcDescription = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcBalance = new EntryDataGridReadOnlyQtyColumn());
            dgBody.Columns.Add(dgtcGroup = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcWeight = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcBrand = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcCategory = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcSubCategory = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcType = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcSubType = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcStyle = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcVariant = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtmpSizeSet = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgtcHistory = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgtmpColor = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgSize = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgPurchaseAcc = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgtcPendingVNo = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcPendingDate = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcPendingRefBillNo = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcPendingRefBillDate = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcPendingQty = new EntryDataGridReadOnlyQtyColumn());
            dgBody.Columns.Add(dgtcPendingBalanceQty = new EntryDataGridReadOnlyQtyColumn());
            dgBody.Columns.Add(dgUnit = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgtcCF = new EntryDataGridReadOnlyQtyColumn());
            dgBody.Columns.Add(dgtcQty = new EntryDataGridQtyColumn());
            dgBody.Columns.Add(dgtcQtyInBase = new EntryDataGridReadOnlyQtyColumn());
            dgBody.Columns.Add(dgtcFreeUnit = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcFreeCF = new EntryDataGridReadOnlyQtyColumn());
            dgBody.Columns.Add(dgtcFreeQty = new EntryDataGridQtyColumn());
            dgBody.Columns.Add(dgtcTotalWeight = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcRate = new EntryDataGridRateColumn());
            dgBody.Columns.Add(dgtcMRP = new EntryDataGridAmountColumn());
            dgBody.Columns.Add(dgtcMRPAmount = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcInclRate = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcPRate = new EntryDataGridRateColumn());
            dgBody.Columns.Add(dgtcProfitPerc = new EntryDataGridRateColumn());
            dgBody.Columns.Add(dgtcSalesRate = new EntryDataGridRateColumn());
            dgBody.Columns.Add(dgtcSalesRateInCC = new EntryDataGridReadOnlyRateColumn());
            dgBody.Columns.Add(dgtcGross = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcInclGross = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcGrossInCC = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcDiscRate = new EntryDataGridPercentageColumn());
            dgBody.Columns.Add(dgtcDisc = new EntryDataGridAmountColumn());
            dgBody.Columns.Add(dgtcInclDisc = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcDiscInCC = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcAddlDiscBase = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcInclAddlDiscBase = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcAddlDiscRate = new EntryDataGridPercentageColumn());
            dgBody.Columns.Add(dgtcAddlDisc = new EntryDataGridAmountColumn());
            dgBody.Columns.Add(dgtcInclAddlDisc = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcTotalDisc = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcInclTotalDisc = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcGrossMinusDisc = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcAssVal = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcBEDRate = new EntryDataGridReadOnlyRateColumn());
            dgBody.Columns.Add(dgtcBED = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcSTRate = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcST = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcEdCessRate = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcEdCess = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcSHEdCessRate = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcSHEdCess = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcVATRate = new EntryDataGridReadOnlyRateColumn());
            dgBody.Columns.Add(dgtcVAT = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcVATInCC = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcCSTRate = new EntryDataGridReadOnlyRateColumn());
            dgBody.Columns.Add(dgtcCST = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcNet = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcNetInCC = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgComboExecutive = new EntryDataGridComboBoxColumn());
            dgBody.Columns.Add(dgtcLineInfo = new EntryDataGridTextColumn());
            dgBody.Columns.Add(dgtcNarration1 = new EntryDataGridTextColumn());

            Grid.SetRow(dgBody, 0);
            bodyGrid.Children.Add(dgBody);

            #endregion Body

            #region Footer

            dgFooter = new EntryFooterDataGrid();
            dgFooter.Columns.Add(dgtcFtrProductAlias = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtmpFtrProduct = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrImage = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrCode = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrDescription = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrBalance = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrGroup = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrWeight = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrBrand = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrCategory = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrSubCategory = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrType = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrSubType = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrStyle = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrVariant = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrSizeSet = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrHistory = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrColor = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrSize = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtmpFtrPurchaseAcc = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrPendingVNo = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrPendingDate = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrPendingRefBillNo = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrPendingRefBillDate = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrPendingQty = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrPendingBalanceQty = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtmpFtrUnit = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrCF = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrQty = new EntryDataGridQtyColumn());
            dgFooter.Columns.Add(dgtcFtrQtyInBase = new EntryDataGridQtyColumn());
            dgFooter.Columns.Add(dgtcFtrFreeUnit = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrFreeCF = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrFreeQty = new EntryDataGridQtyColumn());
            dgFooter.Columns.Add(dgtcFtrTotalWeight = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrMRP = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrMRPAmount = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrInclRate = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrPRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrProfitPerc = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrSRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrSRateInCC = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrGross = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrInclGross = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrGrossInCC = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrDiscRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrDisc = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrInclDisc = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrDiscInCC = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrAddlDiscBase = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrInclAddlDiscBase = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrAddlDiscRate = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrAddlDisc = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrInclAddlDisc = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrTotalDisc = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrInclTotalDisc = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrGMD = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrAssVal = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrBEDRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrBED = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrSTRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrST = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrEdCessRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrEdCess = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrSHEdCessRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrSHEdCess = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrVATRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrVAT = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrVATInCC = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrCSTRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrCST = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrNet = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrNetInCC = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtmpFtrExecutive = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrLineInfo = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrNarration1 = new EntryDataGridTextColumn());

            Grid.SetRow(dgFooter, 1);
            bodyGrid.Children.Add(dgFooter);

            #endregion Footer

            #region Custom Run Binding

            wpCustomRunBinding = new WrapPanel();
            wpCustomRunBinding.Children.Add(starProductAlias = new Label());
            wpCustomRunBinding.Children.Add(starConsignmentNo = new Label());
            wpCustomRunBinding.Children.Add(starPartNo2 = new Label());
            wpCustomRunBinding.Children.Add(starBrand = new Label());
            wpCustomRunBinding.Children.Add(starCategory = new Label());
            wpCustomRunBinding.Children.Add(starSubCategory = new Label());
            wpCustomRunBinding.Children.Add(starColor = new Label());
            wpCustomRunBinding.Children.Add(starSize = new Label());
            wpCustomRunBinding.Children.Add(starManualBarcode = new Label());
            wpCustomRunBinding.Children.Add(starIsUnique = new Label());
            wpCustomRunBinding.Children.Add(starRate = new Label());
            wpCustomRunBinding.Children.Add(starMRP = new Label());
            wpCustomRunBinding.Children.Add(starMRPAmount = new Label());
            wpCustomRunBinding.Children.Add(starGross = new Label());
            wpCustomRunBinding.Children.Add(starGrossInCC = new Label());
            wpCustomRunBinding.Children.Add(starDiscRate = new Label());
            wpCustomRunBinding.Children.Add(starDisc = new Label());
            wpCustomRunBinding.Children.Add(starDiscInCC = new Label());
            wpCustomRunBinding.Children.Add(starAddlDiscRate = new Label());
            wpCustomRunBinding.Children.Add(starAddlDisc = new Label());
            wpCustomRunBinding.Children.Add(starVATRate = new Label());
            wpCustomRunBinding.Children.Add(starVAT = new Label());
            wpCustomRunBinding.Children.Add(starVATInCC = new Label());
            wpCustomRunBinding.Children.Add(starCSTRate = new Label());
            wpCustomRunBinding.Children.Add(starCST = new Label());
            wpCustomRunBinding.Children.Add(starNet = new Label());
            wpCustomRunBinding.Children.Add(starNetInCC = new Label());
            wpCustomRunBinding.Children.Add(starExecutive = new Label());
            wpCustomRunBinding.Children.Add(starLineInfo = new Label());

            Grid.SetRow(wpCustomRunBinding, 2);
            bodyGrid.Children.Add(wpCustomRunBinding);

            Grid.SetRow(svDataGrid, 2);
            mainGridPanel.Children.Add(svDataGrid);

            #endregion Custom Run Binding

            Content = mainGridPanel;
        }

        void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
                _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            else
                _viewModel.StorageBinList = new List<CommonMstData>();
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        public int CancelTransaction()
        {
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            return 1;
        }

        public int ImportTransaction()
        {
            return 1;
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

        /// <summary>
        /// A manual voucher starts from a new entry: the number is taken from the manual voucher
        /// window and saved or printed with it, as the production sales return does.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            var mResult = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if ((mResult.saveClicked || mResult.printClicked) && mResult.VoucherNo > 0)
            {
                _viewModel._headerData.VoucherNo = mResult.VoucherNo;
                voucherNo = mResult.VoucherNo;
                _voucherSeries = mResult.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mResult.VoucherSeries;
                _viewModel._headerData.ManualVoucher = 1;
                if (mResult.saveClicked)
                    SaveTransaction();
                else
                    PrintTransaction();
                _viewModel._headerData.ManualVoucher = 0;
            }
            return 1;
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
        }

        /// <summary>
        /// The serial number box: Enter moves on as in the other header fields (no piece holds a
        /// serial-number look-up for this screen).
        /// </summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            dpDate_KeyDown(sender, e);
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Company);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Company, 0);
        }

        List<int> PartiesGroup => LoginUserOptions.ShowOnlySuppliersInPurchase ? new MstTypeGroup().SupplierAccountsWithCashBankODAccounts : new MstTypeGroup().PartiesGroupWithCashBankODAccounts;

        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(PartiesGroup, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.Master_List_1, _viewModel._headerData.Branch);
        }

        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(PartiesGroup, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.Master_List_1, 0);
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(PartiesGroup, sender as ComboBox, e, _viewModel.PartyList, MasterType.Master_List_1, 0);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Common, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Common, 0);
        }

        /// <summary>
        /// The header discount rates onto every product row, checked as the purchase order screen
        /// checks them (admins by the percentage rule, others by their maximum discount rate); a
        /// rejected rate is reset to 0.
        /// </summary>
        private void btnDiscUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidHeaderDiscRate(_viewModel._headerData.DiscRate))
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).ToList().ForEach(x => x.DiscRate = _viewModel._headerData.DiscRate);
            else
                _viewModel._headerData.DiscRate = 0;
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidHeaderDiscRate(_viewModel._headerData.AddlDiscRate))
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).ToList().ForEach(x => x.AddlDiscRate = _viewModel._headerData.AddlDiscRate);
            else
                _viewModel._headerData.AddlDiscRate = 0;
        }

        bool IsValidHeaderDiscRate(decimal rate)
        {
            return rate != 0 && (UserValidationHelper.ValidationForAdminUser() ? PercentageHelper.DiscPercValidation(rate) : rate <= LoginUserSession._userMaxDiscRate);
        }
    }
}
