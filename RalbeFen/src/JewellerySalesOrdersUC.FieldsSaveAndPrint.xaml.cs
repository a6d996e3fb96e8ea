using PrivoLia;
using PrivoLia.JewelleryModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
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
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The jewellery sales order's fields (the controls its code-built view, InitializeLayout in
    /// JewellerySalesOrdersUC.CodeBuiltLayout, creates), its constructor and the members its other pieces call
    /// and no piece holds. The data lives in JewellerySalesInvoicesViewModel.
    /// </summary>
    public partial class JewellerySalesOrdersUC
    {
        #region Layout elements
        internal CustomGrid mainGridPanel;
        internal RowDefinition hrd;
        internal RowDefinition brd;
        internal WrapPanel wpVoucherDisplay;
        internal Label lblEmpty;
        internal CustomButton btnPay;
        internal CustomButton btnOldGold;
        internal CustomButton btnLCI;
        internal CustomButton btnSearchPanel;
        internal CheckBox chbxInclusive;
        internal CheckBox chbxEstimationBill;
        internal CustomGrid headerGrid;
        internal CustomGroupBox gbSales;
        internal CustomScrollViewer svheaderJewelleryTransaction;
        internal VerticalWrapPanel wpHeader;
        internal HorizontalStackPanel spDate;
        internal CustomLabel lblDate;
        internal HeaderDatePicker dpDate;
        internal HorizontalStackPanel spBranch;
        internal CustomLabel lblBranch;
        internal CustomComboBox comboBranch;
        internal HorizontalStackPanel spCurrency;
        internal CustomLabel lblCurrency;
        internal CustomComboBox comboCurrency;
        internal HorizontalStackPanel spExchangeRateType;
        internal CustomLabel lblExchangeRateType;
        internal CustomComboBox comboExchangeRateType;
        internal HorizontalStackPanel spExchangeRate;
        internal CustomLabel lblExchangeRate;
        internal DecimalTextBox txtExchangeRate;
        internal HorizontalStackPanel spLocation;
        internal CustomLabel lblLocation;
        internal CustomComboBox comboLocation;
        internal HorizontalStackPanel spStorageBin;
        internal CustomLabel lblStorageBin;
        internal CustomComboBox comboStorageBin;
        internal HorizontalStackPanel spPartyAlias;
        internal CustomLabel lblPartyAlias;
        internal CustomPartyComboBox comboPartyAlias;
        internal HorizontalStackPanel spLCardNo;
        internal CustomLabel lblLCardNo;
        internal CustomTextBox txtLCardNo;
        internal HorizontalStackPanel spParty;
        internal CustomLabel lblParty;
        internal CustomPartyComboBox comboParty;
        internal HorizontalStackPanel spGroup;
        internal CustomLabel lblGroup;
        internal CustomTextBox txtGroup;
        internal HorizontalStackPanel spDescription;
        internal CustomLabel lblDescription;
        internal CustomTextBox txtDescription;
        internal HorizontalStackPanel spCreditLimit;
        internal CustomLabel lblCreditLimit;
        internal CustomTextBox txtCreditLimit;
        internal HorizontalStackPanel spCreditDays;
        internal CustomLabel lblCreditDays;
        internal CustomTextBox txtCreditDays;
        internal HorizontalStackPanel spLeadDays;
        internal CustomLabel lblLeadDays;
        internal CustomTextBox txtLeadDays;
        internal HorizontalStackPanel spPartyBalance;
        internal CustomLabel lblPartyBalance;
        internal CustomTextBox txtPartyBalance;
        internal HorizontalStackPanel spDueDate;
        internal CustomLabel lblDueDate;
        internal TransDatePicker dpDueDate;
        internal HorizontalStackPanel spContraAccount;
        internal CustomLabel lblContraAccount;
        internal CustomComboBox comboContraAccount;
        internal HorizontalStackPanel spContraAccountBalance;
        internal CustomLabel lblContraAccountBalance;
        internal CustomTextBox txtContraAccountBalance;
        internal HorizontalStackPanel spLoyalityAccount;
        internal CustomLabel lblLoyalityAccount;
        internal CustomComboBox comboLoyalityAccount;
        internal HorizontalStackPanel spOldGoldAccount;
        internal CustomLabel lblOldGoldAccount;
        internal CustomComboBox comboOldGoldAccount;
        internal HorizontalStackPanel spTaxClass;
        internal CustomLabel lblTaxClass;
        internal CustomComboBox comboTaxClass;
        internal HorizontalStackPanel spPriceList;
        internal CustomLabel lblPriceList;
        internal CustomComboBox comboPriceList;
        internal HorizontalStackPanel spCopyVNo;
        internal CustomLabel lblCopyVNo;
        internal TextBoxInStakePanel txtCopyVNo;
        internal CustomButton btnCopyFill;
        internal HorizontalStackPanel spMobileNo;
        internal CustomLabel lblMobileNo;
        internal CustomTextBox txtMobileNo;
        internal HorizontalStackPanel spCustomer;
        internal CustomLabel lblCustomer;
        internal CustomTextBox txtCustomer;
        internal HorizontalStackPanel spAddress1;
        internal CustomLabel lblAddress1;
        internal CustomTextBox txtAddress1;
        internal HorizontalStackPanel spAddress2;
        internal CustomLabel lblAddress2;
        internal CustomTextBox txtAddress2;
        internal HorizontalStackPanel spAddress3;
        internal CustomLabel lblAddress3;
        internal CustomTextBox txtAddress3;
        internal HorizontalStackPanel spEmail;
        internal CustomLabel lblEmail;
        internal CustomTextBox txtEmail;
        internal HorizontalStackPanel spVoucherType;
        internal CustomLabel lblVoucherType;
        internal CustomComboBox comboVoucherType;
        internal HorizontalStackPanel spAgent;
        internal CustomLabel lblAgent;
        internal CustomComboBox comboAgent;
        internal HorizontalStackPanel spTransporter;
        internal CustomLabel lblTransporter;
        internal CustomComboBox comboTransporter;
        internal HorizontalStackPanel spExecutive;
        internal CustomLabel lblExecutive;
        internal CustomComboBox comboExecutive;
        internal HorizontalStackPanel spCostCentre;
        internal CustomLabel lblCostCentre;
        internal CustomComboBox comboCostCentre;
        internal HorizontalStackPanel spDivision;
        internal CustomLabel lblDivision;
        internal CustomComboBox comboDivision;
        internal HorizontalStackPanel spRefBillNo;
        internal CustomLabel lblRefBillNo;
        internal CustomTextBox txtRefBillNo;
        internal HorizontalStackPanel spRefBillDate;
        internal CustomLabel lblRefBillDate;
        internal TransDatePicker dpRefBillDate;
        internal HorizontalStackPanel spDeliveryDate;
        internal CustomLabel lblDeliveryDate;
        internal TransDatePicker dpDeliveryDate;
        internal HorizontalStackPanel spBroker;
        internal CustomLabel lblBroker;
        internal CustomTextBox txtBroker;
        internal HorizontalStackPanel spWaybill;
        internal CustomLabel lblWaybill;
        internal CustomTextBox txtWaybill;
        internal HorizontalStackPanel spVehicle;
        internal CustomLabel lblVehicle;
        internal CustomTextBox txtVehicle;
        internal HorizontalStackPanel spDriver;
        internal CustomLabel lblDriver;
        internal CustomTextBox txtDriver;
        internal HorizontalStackPanel spRemarks;
        internal CustomLabel lblRemarks;
        internal CustomTextBox txtRemarks;
        internal HorizontalStackPanel spPay;
        internal CustomLabel lblPay;
        internal HorizontalStackPanel spOldGold;
        internal CustomLabel lblOldGold;
        internal HorizontalStackPanel spLCI;
        internal CustomLabel lblLCI;
        internal HorizontalStackPanel spInclusive;
        internal CustomLabel lblInclusive;
        internal HorizontalStackPanel spEstimationBill;
        internal CustomLabel lblEstimationBill;
        internal CustomGroupBox gbSummary;
        internal CustomScrollViewer svSummarySalesTransaction;
        internal HorizontalWrapPanel wpSummary;
        internal HorizontalStackPanel spSerialNo;
        internal CustomLabel lblSerialNo;
        internal CustomTextBox txtSerialNo;
        internal HorizontalStackPanel spOR;
        internal CustomLabel lblor;
        internal HorizontalStackPanel spWSProduct;
        internal CustomLabel lblWSProduct;
        internal CustomAdvComboBox comboWSProduct;
        internal HorizontalStackPanel spAdd;
        internal CustomLabel lblAdd;
        internal CustomButton btnAdd;
        internal HorizontalStackPanel spRoundoffType;
        internal CustomLabel lblRoundoffType;
        internal CustomComboBox comboRoundoffType;
        internal HorizontalStackPanel spRoundoff;
        internal CustomLabel lblRoundoff;
        internal DecimalTextBox txtRoundoff;
        internal HorizontalStackPanel spBillValue;
        internal CustomLabel lblBillValue;
        internal DecimalTextBox txtBillValue;
        internal CustomScrollViewer svDataGrid;
        internal CustomGrid bodyGrid;
        internal EntryDataGrid dgBody;
        internal EntryDataGridTemplateColumn dgtmpProduct;
        internal EntryDataGridTemplateColumn dgtcImage;
        internal EntryDataGridReadOnlyTextColumn dgtcCode;
        internal EntryDataGridReadOnlyTextColumn dgtcDescription;
        internal EntryDataGridReadOnlyTextColumn dgtcHSN;
        internal EntryDataGridReadOnlyQtyColumn dgtcBalance;
        internal EntryDataGridReadOnlyTextColumn dgtcGroup;
        internal EntryDataGridComboBoxColumn dgComboColor;
        internal EntryDataGridComboBoxColumn dgComboSize;
        internal EntryDataGridComboBoxColumn dgComboRack;
        internal EntryDataGridTemplateColumn dgSalesAcc;
        internal EntryDataGridTemplateColumn dgUnit;
        internal EntryDataGridReadOnlyQtyColumn dgtcCF;
        internal EntryDataGridTemplateColumn dgtcDeliveryDate;
        internal EntryDataGridQtyColumn dgtcQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase;
        internal EntryDataGridQtyColumn dgtcWeight;
        internal EntryDataGridReadOnlyQtyColumn dgtcGrossWeight;
        internal EntryDataGridAmountColumn dgtcGold;
        internal EntryDataGridReadOnlyAmountColumn dgtcGoldAmount;
        internal EntryDataGridDependencyPercentageColumn dgtcWastagePercentage;
        internal EntryDataGridQtyColumn dgtcWastageGrams;
        internal EntryDataGridReadOnlyAmountColumn dgtcWastageAmount;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalWastageAmount;
        internal EntryDataGridAmountColumn dgtcMakingCharges;
        internal EntryDataGridTemplateColumn dgtcStoneDetails;
        internal EntryDataGridQtyColumn dgtcStoneCarat;
        internal EntryDataGridReadOnlyQtyColumn dgtcStoneCF;
        internal EntryDataGridQtyColumn dgtcStoneWeight;
        internal EntryDataGridAmountColumn dgtcStoneCharges;
        internal EntryDataGridReadOnlyQtyColumn dgtcTotalProductWeight;
        internal EntryDataGridReadOnlyQtyColumn dgtcTotalWeight;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalAmount;
        internal EntryDataGridDependencyPercentageColumn dgtcDiscRate;
        internal EntryDataGridAmountColumn dgtcDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcDiscInCC;
        internal EntryDataGridReadOnlyAmountColumn dgtcSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcST;
        internal EntryDataGridReadOnlyAmountColumn dgtcVATRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT;
        internal EntryDataGridReadOnlyAmountColumn dgtcVATInCC;
        internal EntryDataGridReadOnlyAmountColumn dgtcCSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcCST;
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCess;
        internal EntryDataGridReadOnlyAmountColumn dgtcNet;
        internal EntryDataGridReadOnlyAmountColumn dgtcNetInCC;
        internal EntryDataGridComboBoxColumn dgComboExecutive;
        internal EntryDataGridTextColumn dgtcLineInfo;
        internal EntryDataGridTextColumn dgtcNarration1;
        internal EntryDataGridTextColumn dgtcNarration5;
        internal EntryDataGridTemplateColumn dgtmpDA;
        internal EntryFooterDataGrid dgFooter;
        internal EntryDataGridTextColumn dgtcFtrProduct;
        internal EntryDataGridTextColumn dgtcFtrImage;
        internal EntryDataGridTextColumn dgtcFtrCode;
        internal EntryDataGridTextColumn dgtcFtrDescription;
        internal EntryDataGridTextColumn dgtcFtrHSN;
        internal EntryDataGridTextColumn dgtcFtrBalance;
        internal EntryDataGridTextColumn dgtcFtrGroup;
        internal EntryDataGridTextColumn dgtcFtrColor;
        internal EntryDataGridTextColumn dgtcFtrSize;
        internal EntryDataGridTextColumn dgtcFtrRack;
        internal EntryDataGridTextColumn dgtcFtrSalesAcc;
        internal EntryDataGridTextColumn dgtcFtrUnit;
        internal EntryDataGridTextColumn dgtcFtrCF;
        internal EntryDataGridTextColumn dgtcFtrDeliveryDate;
        internal EntryDataGridQtyColumn dgtcFtrQty;
        internal EntryDataGridQtyColumn dgtcFtrQtyInBase;
        internal EntryDataGridQtyColumn dgtcFtrWeight;
        internal EntryDataGridQtyColumn dgtcFtrGrossWeight;
        internal EntryDataGridAmountColumn dgtcFtrGold;
        internal EntryDataGridAmountColumn dgtcFtrGoldAmount;
        internal EntryDataGridAmountColumn dgtcFtrWastagePercentage;
        internal EntryDataGridAmountColumn dgtcFtrWastageGrams;
        internal EntryDataGridAmountColumn dgtcFtrWastageAmount;
        internal EntryDataGridAmountColumn dgtcFtrTotalWastageAmount;
        internal EntryDataGridAmountColumn dgtcFtrMakingCharges;
        internal EntryDataGridTextColumn dgtcFtrStoneDetails;
        internal EntryDataGridQtyColumn dgtcFtrStoneCarat;
        internal EntryDataGridQtyColumn dgtcFtrStoneCF;
        internal EntryDataGridQtyColumn dgtcFtrStoneWeight;
        internal EntryDataGridAmountColumn dgtcFtrStoneCharge;
        internal EntryDataGridQtyColumn dgtcFtrTotalProductWeight;
        internal EntryDataGridQtyColumn dgtcFtrTotalWeight;
        internal EntryDataGridAmountColumn dgtcFtrTotalAmount;
        internal EntryDataGridRateColumn dgtcFtrDiscRate;
        internal EntryDataGridAmountColumn dgtcFtrDisc;
        internal EntryDataGridAmountColumn dgtcFtrDiscInCC;
        internal EntryDataGridRateColumn dgtcFtrSTRate;
        internal EntryDataGridAmountColumn dgtcFtrST;
        internal EntryDataGridRateColumn dgtcFtrVATRate;
        internal EntryDataGridAmountColumn dgtcFtrVAT;
        internal EntryDataGridAmountColumn dgtcFtrVATInCC;
        internal EntryDataGridRateColumn dgtcFtrCSTRate;
        internal EntryDataGridAmountColumn dgtcFtrCST;
        internal EntryDataGridRateColumn dgtcFtrEdCessRate;
        internal EntryDataGridAmountColumn dgtcFtrEdCess;
        internal EntryDataGridAmountColumn dgtcFtrNet;
        internal EntryDataGridAmountColumn dgtcFtrNetInCC;
        internal EntryDataGridTextColumn dgtcFtrExecutive;
        internal EntryDataGridTextColumn dgtcFtrLineInfo;
        internal EntryDataGridTextColumn dgtcFtrNarration1;
        internal EntryDataGridTextColumn dgtcFtrNarration5;
        internal EntryDataGridTextColumn dgtcFtrDA;
        internal WrapPanel wpCustomRunBinding;
        internal Label starDeliveryDate;
        internal Label starSalesAcc;
        internal Label starVATRate;
        internal Label starVAT;
        internal Label starNet;
        internal Label starColor;
        internal Label starSize;
        internal Label starLocation;
        internal Label starLineInfo;
        internal Label starStorageBin;
        internal Label starNarration1;
        internal Label starNarration5;
        #endregion

        private FusilMenuItemData _fmData;
        public JewellerySalesInvoicesViewModel _viewModel;
        long _transId;
        int voucherNo, editedVoucherNo, currentDisplayIndex = -1;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        List<StoneDeatilsData> stoneDatalist = new List<StoneDeatilsData>();
        bool editMode, constructorOpen, editTransactionFromReport, isParty, isPartyAlias, sendSMS, sendEmail, StopDisplayIndexChanging;
        Dictionary<string, string> userRequiredBodyDict;
        List<XElement> checkWithDBConfigList;
        List<SplitableBarcodeConfigurationData> sBConfigList;
        ListHelper lh;
        TrailVersionHelper tvh;
        VoucherSeriesNoDisplayHelper vsd;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ImportHelper ih;
        MSGHelper msh;
        AccountBarcodeHelper abh;
        ReportHelper rh;
        SequenceHelper sh;

        public JewellerySalesOrdersUC(FusilMenuItemData fmData)
        {
            InitializeLayout();
            BindLayout();
            _fmData = fmData;
            PrepareConstructorObjects();
        }

        /// <summary>
        /// The captions of the labels, buttons and columns of the view built in code (from their
        /// names) and the bindings of its fields and columns to the header, summary and row
        /// members of the same name, which InitializeLayout does not set.
        /// </summary>
        private void BindLayout()
        {
            btnPay.Content = "Pay";
            btnOldGold.Content = "Old Gold";
            btnLCI.Content = "LCI";
            btnSearchPanel.Content = "Search Panel";
            chbxInclusive.Content = "Inclusive";
            chbxInclusive.SetBinding(CheckBox.IsCheckedProperty, new Binding("Inclusive"));
            chbxEstimationBill.Content = "Estimation Bill";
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
            lblPartyAlias.Content = "Party Alias";
            comboPartyAlias.DisplayMemberPath = "Name";
            comboPartyAlias.SetBinding(Selector.SelectedItemProperty, new Binding("PartyAlias"));
            lblLCardNo.Content = "L Card No";
            lblParty.Content = "Party";
            comboParty.DisplayMemberPath = "Name";
            comboParty.SetBinding(Selector.SelectedItemProperty, new Binding("Party"));
            lblGroup.Content = "Group";
            lblDescription.Content = "Description";
            txtDescription.SetBinding(TextBox.TextProperty, new Binding("Description"));
            lblCreditLimit.Content = "Credit Limit";
            lblCreditDays.Content = "Credit Days";
            lblLeadDays.Content = "Lead Days";
            lblPartyBalance.Content = "Party Balance";
            txtPartyBalance.SetBinding(TextBox.TextProperty, new Binding("PartyBalance"));
            lblDueDate.Content = "Due Date";
            dpDueDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("DueDate"));
            lblContraAccount.Content = "Contra Account";
            comboContraAccount.DisplayMemberPath = "Name";
            comboContraAccount.SetBinding(Selector.SelectedItemProperty, new Binding("ContraAccount"));
            lblContraAccountBalance.Content = "Contra Account Balance";
            txtContraAccountBalance.SetBinding(TextBox.TextProperty, new Binding("ContraAccountBalance"));
            lblLoyalityAccount.Content = "Loyality Account";
            comboLoyalityAccount.DisplayMemberPath = "Name";
            comboLoyalityAccount.SetBinding(Selector.SelectedItemProperty, new Binding("LoyalityAccount"));
            lblOldGoldAccount.Content = "Old Gold Account";
            comboOldGoldAccount.DisplayMemberPath = "Name";
            comboOldGoldAccount.SetBinding(Selector.SelectedItemProperty, new Binding("OldGoldAccount"));
            lblTaxClass.Content = "Tax Class";
            comboTaxClass.DisplayMemberPath = "Name";
            comboTaxClass.SetBinding(Selector.SelectedItemProperty, new Binding("TaxClass"));
            lblPriceList.Content = "Price List";
            comboPriceList.DisplayMemberPath = "Name";
            comboPriceList.SetBinding(Selector.SelectedItemProperty, new Binding("PriceList"));
            lblCopyVNo.Content = "Copy V No";
            txtCopyVNo.SetBinding(TextBox.TextProperty, new Binding("CopyVNo"));
            lblMobileNo.Content = "Mobile No";
            txtMobileNo.SetBinding(TextBox.TextProperty, new Binding("MobileNo"));
            lblCustomer.Content = "Customer";
            txtCustomer.SetBinding(TextBox.TextProperty, new Binding("Customer"));
            lblAddress1.Content = "Address1";
            lblAddress2.Content = "Address2";
            lblAddress3.Content = "Address3";
            lblEmail.Content = "Email";
            txtEmail.SetBinding(TextBox.TextProperty, new Binding("Email"));
            lblVoucherType.Content = "Voucher Type";
            comboVoucherType.DisplayMemberPath = "Name";
            comboVoucherType.SetBinding(Selector.SelectedItemProperty, new Binding("VoucherType"));
            lblAgent.Content = "Agent";
            comboAgent.DisplayMemberPath = "Name";
            comboAgent.SetBinding(Selector.SelectedItemProperty, new Binding("Agent"));
            lblTransporter.Content = "Transporter";
            comboTransporter.DisplayMemberPath = "Name";
            comboTransporter.SetBinding(Selector.SelectedItemProperty, new Binding("Transporter"));
            lblExecutive.Content = "Executive";
            comboExecutive.DisplayMemberPath = "Name";
            comboExecutive.SetBinding(Selector.SelectedItemProperty, new Binding("Executive"));
            lblCostCentre.Content = "Cost Centre";
            comboCostCentre.DisplayMemberPath = "Name";
            comboCostCentre.SetBinding(Selector.SelectedItemProperty, new Binding("CostCentre"));
            lblDivision.Content = "Division";
            comboDivision.DisplayMemberPath = "Name";
            comboDivision.SetBinding(Selector.SelectedItemProperty, new Binding("Division"));
            lblRefBillNo.Content = "Ref Bill No";
            txtRefBillNo.SetBinding(TextBox.TextProperty, new Binding("RefBillNo"));
            lblRefBillDate.Content = "Ref Bill Date";
            dpRefBillDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("RefBillDate"));
            lblDeliveryDate.Content = "Delivery Date";
            dpDeliveryDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("DeliveryDate"));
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
            lblPay.Content = "Pay";
            lblOldGold.Content = "Old Gold";
            lblLCI.Content = "LCI";
            lblInclusive.Content = "Inclusive";
            lblEstimationBill.Content = "Estimation Bill";
            lblSerialNo.Content = "Serial No";
            txtSerialNo.SetBinding(TextBox.TextProperty, new Binding("SerialNo"));
            lblor.Content = "or";
            lblWSProduct.Content = "WS Product";
            lblAdd.Content = "Add";
            btnAdd.Content = "Add";
            lblRoundoffType.Content = "Roundoff Type";
            comboRoundoffType.DisplayMemberPath = "Name";
            comboRoundoffType.SetBinding(Selector.SelectedItemProperty, new Binding("RoundoffType"));
            lblRoundoff.Content = "Roundoff";
            txtRoundoff.SetBinding(TextBox.TextProperty, new Binding("Roundoff"));
            lblBillValue.Content = "Bill Value";
            txtBillValue.SetBinding(TextBox.TextProperty, new Binding("BillValue"));
            dgtmpProduct.Header = "Product";
            dgtcImage.Header = "Image";
            dgtcCode.Header = "Code";
            dgtcCode.Binding = new Binding("Code");
            dgtcDescription.Header = "Description";
            dgtcDescription.Binding = new Binding("Description");
            dgtcHSN.Header = "HSN";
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
            dgSalesAcc.Header = "Sales Acc";
            dgUnit.Header = "Unit";
            dgtcCF.Header = "CF";
            dgtcCF.Binding = new Binding("CF");
            dgtcDeliveryDate.Header = "Delivery Date";
            dgtcQty.Header = "Qty";
            dgtcQty.Binding = new Binding("Qty");
            dgtcQtyInBase.Header = "Qty In Base";
            dgtcQtyInBase.Binding = new Binding("QtyInBase");
            dgtcWeight.Header = "Weight";
            dgtcGrossWeight.Header = "Gross Weight";
            dgtcGrossWeight.Binding = new Binding("GrossWeight");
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
            dgtcDiscRate.Header = "Disc Rate";
            dgtcDiscRate.Binding = new Binding("DiscRate");
            dgtcDisc.Header = "Disc";
            dgtcDisc.Binding = new Binding("Disc");
            dgtcDiscInCC.Header = "Disc In CC";
            dgtcSTRate.Header = "ST Rate";
            dgtcSTRate.Binding = new Binding("STRate");
            dgtcST.Header = "ST";
            dgtcST.Binding = new Binding("ST");
            dgtcVATRate.Header = "VAT Rate";
            dgtcVATRate.Binding = new Binding("VATRate");
            dgtcVAT.Header = "VAT";
            dgtcVAT.Binding = new Binding("VAT");
            dgtcVATInCC.Header = "VAT In CC";
            dgtcCSTRate.Header = "CST Rate";
            dgtcCSTRate.Binding = new Binding("CSTRate");
            dgtcCST.Header = "CST";
            dgtcCST.Binding = new Binding("CST");
            dgtcEdCessRate.Header = "Ed Cess Rate";
            dgtcEdCessRate.Binding = new Binding("EdCessRate");
            dgtcEdCess.Header = "Ed Cess";
            dgtcEdCess.Binding = new Binding("EdCess");
            dgtcNet.Header = "Net";
            dgtcNet.Binding = new Binding("Net");
            dgtcNetInCC.Header = "Net In CC";
            dgComboExecutive.Header = "Executive";
            dgComboExecutive.DisplayMemberPath = "Name";
            dgComboExecutive.SelectedItemBinding = new Binding("Executive");
            dgtcLineInfo.Header = "Line Info";
            dgtcLineInfo.Binding = new Binding("LineInfo");
            dgtcNarration1.Header = "Narration1";
            dgtcNarration5.Header = "Narration5";
            dgtmpDA.Header = "DA";
            dgtcFtrBalance.Binding = new Binding("Balance");
            dgtcFtrQty.Binding = new Binding("Qty");
            dgtcFtrQtyInBase.Binding = new Binding("QtyInBase");
            dgtcFtrWeight.Binding = new Binding("Weight");
            dgtcFtrGrossWeight.Binding = new Binding("GrossWeight");
            dgtcFtrGold.Binding = new Binding("Gold");
            dgtcFtrGoldAmount.Binding = new Binding("GoldAmount");
            dgtcFtrWastagePercentage.Binding = new Binding("WastagePercentage");
            dgtcFtrWastageGrams.Binding = new Binding("WastageGrams");
            dgtcFtrWastageAmount.Binding = new Binding("WastageAmount");
            dgtcFtrMakingCharges.Binding = new Binding("MakingCharges");
            dgtcFtrStoneCarat.Binding = new Binding("StoneCarat");
            dgtcFtrTotalWeight.Binding = new Binding("TotalWeight");
            dgtcFtrTotalAmount.Binding = new Binding("TotalAmount");
            dgtcFtrDisc.Binding = new Binding("Disc");
            dgtcFtrST.Binding = new Binding("ST");
            dgtcFtrVAT.Binding = new Binding("VAT");
            dgtcFtrVATInCC.Binding = new Binding("VATInCC");
            dgtcFtrCST.Binding = new Binding("CST");
            dgtcFtrEdCess.Binding = new Binding("EdCess");
            dgtcFtrNet.Binding = new Binding("Net");
            dgtcFtrNetInCC.Binding = new Binding("NetInCC");
            txtLCardNo.SetBinding(TextBox.TextProperty, new Binding("CardNo"));
        }

        #region Buttons and entry

        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            PaymentsUC uc = new PaymentsUC(_viewModel._headerData.ExchangeRate);
            if (_viewModel._paymentsDataSource.Count > 0)
            {
                uc._paymentsDataSource = _viewModel._paymentsDataSource;
                uc.dgBody.ItemsSource = uc._paymentsDataSource;
            }
            uc.cwin.ShowDialog();
            if (uc.cwin.OKClicked)
            {
                if (uc.Validation())
                    _viewModel._paymentsDataSource = uc._paymentsDataSource;
                _viewModel.UpdatePaymentsSummary();
            }
        }

        private void btnOldGold_Click(object sender, RoutedEventArgs e)
        {
            OldGoldWindowUC uc = new OldGoldWindowUC(_viewModel._oldGoldDataSource);
            if (_viewModel._oldGoldDataSource.Count > 0)
            {
                uc._viewModel._oldGoldDataSource = _viewModel._oldGoldDataSource;
                uc.dgBody.ItemsSource = uc._viewModel._oldGoldDataSource;
            }
            uc.cwin.ShowDialog();
            if (uc.cwin.OKClicked)
            {
                if (uc.Validation())
                    _viewModel._oldGoldDataSource = uc._viewModel._oldGoldDataSource;
                _viewModel.UpdateOldGoldSummary();
            }
        }

        /// <summary>The loyalty card issue window for the header's party, as the jewellery sales invoice opens it.</summary>
        private void btnLCI_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Branch == null || _viewModel._headerData.Branch.Id == 0)
            {
                msh.MessageBox(MessageType.Message, "Please select the branch.");
                return;
            }
            List<PartyMstData> pmdList = lh.GetTop50PartyMstDataList(LoginUserOptions.ShowOnlyCustomersInSales ? new TalleTor.MstTypeGroup().CustomerAccountsWithCashBankODAccounts : new TalleTor.MstTypeGroup().PartiesGroupWithCashBankODAccounts);
            new LoyalityCardIssuesNewUC(pmdList, _fmData.MenuItemId, _viewModel._headerData.Branch.Id, _viewModel._headerData.Party).lciwin.ShowDialog();
        }

        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            SearchPanel();
        }

        /// <summary>A saved order's values filled into a new one (its series and number typed in the copy box).</summary>
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            string[] text = vsd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
            int copyVoucherNo;
            if (text.Length < 2 || string.IsNullOrEmpty(text[0]) || !int.TryParse(text[1], out copyVoucherNo))
            {
                msh.MessageBox(MessageType.Error, "Invalid Voucher Number.");
                return;
            }
            if (!string.IsNullOrEmpty(LoadVoucher(text[0], copyVoucherNo)))
            {
                editMode = false;
                _viewModel._transId = 0;
                comboBranch.IsEnabled = true;
                SetColorToTheLastVoucherNo();
            }
        }

        /// <summary>A serial number goes before a picked product, as on the jewellery sales invoice.</summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                BarcodeAddingProcess();
            else
                ProductAddedToBodyByEnteringProduct();
        }

        private void txtSerialNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                BarcodeAddingProcess();
        }

        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                ProductAddedToBodyByEnteringProduct();
        }

        private void BarcodeAddingProcess()
        {
            List<XElement> xeleList = abh.GetXelementListByGivenString(abh.BarcodeDataAddedtoBodyByEnteringSerialNoForJewellery(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sBConfigList));
            if (xeleList == null || xeleList.Count == 0)
                return;
            if (xeleList.Count == 1)
                _viewModel.AddRMADatatoDataGrid(xeleList[0], editMode);
            else
            {
                ZendaVan.Configuration.DuplicateBarcodePopUpUC duplicateWindow = new ZendaVan.Configuration.DuplicateBarcodePopUpUC(xeleList, _fmData.MenuItemId);
                if (duplicateWindow.cwin.OKClicked)
                    _viewModel.AddRMADatatoDataGrid(duplicateWindow.xEle, editMode);
            }
            _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
            txtSerialNo.Focus();
        }

        private void ProductAddedToBodyByEnteringProduct()
        {
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                _viewModel.AddProductDatatoDataGrid();
                _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
                txtSerialNo.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }

        /// <summary>The customer of the card number, through the loyalty look-up the jewellery sales invoice uses.</summary>
        private void txtLCardNo_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.CardNo))
            {
                XElement lpElement = new XElement("LoyalityPoints", new XElement("LoyalityPointsData", new XAttribute("LCardNo", _viewModel._headerData.CardNo)));
                CustomerFromLookUp(dch.GetResultFromDataBase(SPName.uspFn_Get_TransDetailsBasedOnMobileOrCardNo.ToString(), lpElement, PrivoLia.TransType.CardNoBasedLoyalityPointsInfo.ToString()), "CustomerName");
            }
            _viewModel.SetPartyBalanceByLCardNo();
        }

        private void txtMobileNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                CustomerByMobileNo();
        }

        private void txtMobileNo_LostFocus(object sender, RoutedEventArgs e)
        {
            CustomerByMobileNo();
        }

        /// <summary>The customer name of the mobile number, when the option to fetch it is on.</summary>
        private void CustomerByMobileNo()
        {
            if (!LoginUserOptions.FetchCustomerNameByMobileNo || string.IsNullOrEmpty(_viewModel._headerData.MobileNo))
                return;
            XElement lpElement = new XElement("Customer", new XElement("CustomerData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("MobileNo", _viewModel._headerData.MobileNo)));
            CustomerFromLookUp(dch.GetResultFromDataBase(SPName.uspFn_Get_PartyMstDetailsByMobileId.ToString(), lpElement, PrivoLia.TransType.PartyMstDetailsNoBasedOnMobileNo.ToString()), "Customer");
        }

        private void CustomerFromLookUp(string result, string nameAttribute)
        {
            if (string.IsNullOrEmpty(result))
                return;
            foreach (XElement xele in XElement.Parse(result).Elements().Where(x => x.Attribute(nameAttribute) != null))
                _viewModel._headerData.Customer = xele.Attribute(nameAttribute).Value;
        }

        #endregion

        #region Save, edit and print

        private bool ValidTransactionProcess()
        {
            return _viewModel.DoHeaderTransactionValidation() && ch.DoUserRequiredHeaderValidation(wpHeader)
                && _viewModel.DoBodyTransactionValidation() && ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
        }

        /// <summary>Saves a new order through uspSaveTrans, or an edited one through uspUpdateTrans, as the jewellery sales invoice does.</summary>
        private int SaveTransactionProcess()
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (!ValidTransactionProcess())
                return 0;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool saved;
            if (editMode)
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.uspVoucherImportExport.ToString());
                saved = string.IsNullOrEmpty(dch.GetResultFromDataBase(SPName.uspUpdateTrans.ToString(), GetXElementForSave(), TransType.SalesInvoicesRefresh.ToString()));
                voucherNo = editedVoucherNo;
                _voucherSeries = editedVoucherSeries;
            }
            else
            {
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                saved = int.TryParse(dch.GetResultFromDataBase(SPName.uspSaveTrans.ToString(), GetXElementForSave(), TransType.SalesInvoices.ToString()), out voucherNo) && voucherNo > 0;
            }
            if (saved)
            {
                _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                msh.MessageBox(MessageType.Information, "Transaction '" + _viewModel._headerData.LastVNo + "' saved successfully.");
                if (!editMode)
                {
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                if (sendSMS)
                    new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                editMode = false;
            }
            else
                msh.MessageBox(MessageType.Warning, "Please check the entered values.");
            return Convert.ToInt32(saved);
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>Fills the screen with a saved order; the answer is empty when there is none.</summary>
        private string LoadVoucher(string voucherSeries, int voucherNo)
        {
            XElement request = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("VS", voucherSeries), new XAttribute("VN", voucherNo)));
            string result = dch.GetResultFromDataBase(SPName.SPFILLEDITEDTRANSDATAVALUES.ToString(), request, TransType.EditMechanism.ToString());
            if (string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Warning, "Please enter valid Voucher No.");
                return result;
            }
            XElement source = XElement.Parse(result);
            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(source, true, true);
            _viewModel._headerData.LastVNo = tvh.GetEditedVoucherVS(source);
            editedVoucherSeries = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.LastVNo)[0];
            editedVoucherNo = voucherNo;
            return result;
        }

        private void EditTransactionProcess()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData);
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked)
                EditMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
        }

        /// <summary>An order is edited when it is valid, not cancelled and no invoice drew on its pendings.</summary>
        private void EditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            if (voucherNo_Edit <= 0 || string.IsNullOrEmpty(voucherSeries_Edit))
            {
                EditTransactionProcess();
                return;
            }
            string vsn = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
            if (!ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                msh.MessageBox(MessageType.Message, "Transaction '" + vsn + "' can not be edited");
            else if (!ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                msh.MessageBox(MessageType.Message, "Transaction '" + vsn + "' is Cancelled");
            else if (ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId) != 0)
                new GetLinkedTransactionWindowUC(vsn, true, _fmData.MenuItemId);
            else
                DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
        }

        /// <summary>Loads the order in edit mode; when nothing comes back the edit window opens again.</summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            editMode = true;
            if (string.IsNullOrEmpty(LoadVoucher(voucherSeries_Edit, voucherNo_Edit)))
            {
                editMode = false;
                EditTransactionProcess();
                return;
            }
            comboBranch.IsEnabled = false;
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
        }

        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow viewWindow = new NewEditTransactionWindow(_fmData, "View Transaction");
            viewWindow.txtVoucherNo.Focus();
            viewWindow.cwin.ShowDialog();
            if (viewWindow.cwin.OKClicked)
                ViewMechanism(viewWindow.VoucherSeries, viewWindow.VoucherNo);
        }

        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries) && !string.IsNullOrEmpty(LoadVoucher(viewVoucherSeries, viewVoucherNo)))
            {
                editMode = false;
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                LoginUserSession._viewTransactionClicked = true;
            }
        }

        private void PrintDesignTransactionProcess()
        {
            List<PrintingDataObjects> objectsList = new List<PrintingDataObjects>
            {
                new PrintingDataObjects { Name = "Jewellery Sales Orders", Obj = new JewellerySalesInvoicesBodyData(_viewModel) },
                new PrintingDataObjects { Name = "Stone Details", Obj = new StoneDeatilsData() },
                new PrintingDataObjects { Name = "Payments", Obj = new PaymentsData() },
                new PrintingDataObjects { Name = "Old Gold Details", Obj = new OldGoldDetailsBodyData(new OldGoldDetailsViewModel()) }
            };
            new NewPrintDesignHelper(_fmData.MenuItemId).PrintDesignProcess(new JewellerySalesInvoicesHeaderData(_viewModel), objectsList, new JewellerySalesInvoicesSummaryData(_viewModel), ValdaVio.PrintMode.Print.ToString());
        }

        /// <summary>Saves (or updates) the order, then prints it.</summary>
        private bool PrintTransactionProcess()
        {
            return SaveTransactionProcess() > 0 && PrintMechanism(1);
        }

        /// <summary>Prints the order on the screen, its rows without the entry row, with the stones of its rows.</summary>
        private bool PrintMechanism(int printVariation)
        {
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            List<JewellerySalesInvoicesBodyData> rows = _viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0).ToList();
            stoneDatalist.Clear();
            foreach (JewellerySalesInvoicesBodyData row in rows)
                foreach (StoneDeatilsData stone in row.StonesDataSource.Where(x => x.Stone != null && x.Stone.Id > 0))
                {
                    stone.Product = row.Product;
                    stoneDatalist.Add(stone);
                }
            NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
            if (sendEmail)
            {
                ph._emailPrintHelper = true;
                ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                ph._toMailId = _viewModel._headerData.PartyEmail;
            }
            List<PrintingDataObjects> objectsList = new List<PrintingDataObjects>
            {
                new PrintingDataObjects { Name = "Jewellery Sales Orders", ObjList = rows },
                new PrintingDataObjects { Name = "Stone Details", ObjList = stoneDatalist },
                new PrintingDataObjects { Name = "Payments", ObjList = _viewModel._paymentsDataSource },
                new PrintingDataObjects { Name = "Old Gold Details", ObjList = _viewModel._oldGoldDataSource }
            };
            bool printed = ph.PrintProcess(_viewModel._headerData, objectsList, _viewModel._footerData, true, printVariation);
            if (printed)
                RefreshTransaction();
            return printed;
        }

        private bool ReprintTransactionProcess()
        {
            ReprintWindow reprintWindow = new ReprintWindow(_fmData.MenuItemId);
            reprintWindow.txtVoucherSeries.Focus();
            reprintWindow.cwin.ShowDialog();
            if (reprintWindow.cwin.OKClicked)
                ReprintMechanism(reprintWindow.VoucherSeries, reprintWindow.VoucherNo);
            return true;
        }

        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries) && !string.IsNullOrEmpty(LoadVoucher(reprintVoucherSeries, reprintVoucherNo)))
            {
                _voucherSeries = editedVoucherSeries;
                voucherNo = reprintVoucherNo;
                PrintMechanism(2);
            }
        }

        private bool ConfigureTransactionProcess()
        {
            return new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>A voucher is cancelled when it is not cancelled yet and no invoice drew on its pendings.</summary>
        private void CancelMechanism()
        {
            NewEditTransactionWindow cancelWindow = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            cancelWindow.txtVoucherNo.Focus();
            cancelWindow.cwin.ShowDialog();
            if (!cancelWindow.cwin.OKClicked || cancelWindow.VoucherNo <= 0 || string.IsNullOrEmpty(cancelWindow.VoucherSeries))
                return;
            string vsn = vsd.GetVoucherSeriesNoWithCharacter(cancelWindow.VoucherSeries, cancelWindow.VoucherNo);
            if (!ch.CheckForVoucherCancellation(cancelWindow.VoucherSeries, cancelWindow.VoucherNo, _fmData.MenuItemId))
                msh.MessageBox(MessageType.Warning, "Transaction '" + vsn + "' Already Cancelled");
            else if (ch.CheckPendingsExecuted(cancelWindow.VoucherSeries, cancelWindow.VoucherNo, _fmData.MenuItemId) != 0)
                new GetLinkedTransactionWindowUC(vsn, false, _fmData.MenuItemId);
            else if (ch.TransactionsCancellationProcess(_fmData, cancelWindow.VoucherSeries, cancelWindow.VoucherNo, SPName.sptrxCheckJournalReferences.ToString()) == (int)ResponseMessage.Reference_Check_Success)
            {
                XElement cancelled = ch.GetCancelledXelementForUpdate(_fmData, cancelWindow.VoucherSeries, cancelWindow.VoucherNo);
                if (cancelled != null)
                    ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cancelled, SPName.spmstCheckIn_SecondaryCancellation.ToString(), TransType.Cancelled.ToString(), _fmData);
            }
        }

        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow deleteWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            deleteWindow.txtVoucherNo.Focus();
            deleteWindow.cwin.ShowDialog();
            if (deleteWindow.cwin.OKClicked)
                DeleteMechanism(deleteWindow.VoucherSeries, deleteWindow.VoucherNo);
        }

        /// <summary>A voucher is deleted when no invoice drew on its pendings.</summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo <= 0 || string.IsNullOrEmpty(deleteVoucherSeries))
                return;
            if (ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId) != 0)
                new GetLinkedTransactionWindowUC(vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo), false, _fmData.MenuItemId);
            else if (ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.sptrxCheckJournalReferences.ToString()) != (int)ResponseMessage.Reference_Check_Unsuccess_General)
                RefreshTransaction();
        }

        private int ManualVoucherTransactionProcess()
        {
            if (editMode)
            {
                editMode = false;
                RefreshTransaction();
            }
            return 1;
        }

        #endregion
    }
}
