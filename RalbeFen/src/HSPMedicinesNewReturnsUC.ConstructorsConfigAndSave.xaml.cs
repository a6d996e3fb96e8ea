using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using RalbeFen.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The hospital medicine return's fields, constructor, bindings and the transaction members
    /// that its other pieces call and none holds, done as the sales return (SalesReturnsUC.SavePrintAndEInvoice) does
    /// them on the view model of the same sections: a return saves through atSRetSave, an edit
    /// updates through spXMLVoucherUpdateRawVersion. The patient panel (HSPPatientsCommonWindowUC)
    /// stands above the header, as on the final bill.
    /// </summary>
    public partial class HSPMedicinesNewReturnsUC
    {
        #region Fields
        LandevelMenuItemData _fmData;
        public HSPMedicinesReturnsViewModel _viewModel;
        HSPPatientsCommonWindowUC patientsSearchWin;
        int voucherNo, editedVoucherNo, barcodeInstNo, currentDisplayIndex = -1;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode, atEditMode, constructorOpen, isBarcodeGenerate, isReposting, isParty, isPartyAlias, reprintClicked, sendEmail, sendSMS, StopDisplayIndexChanging;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        List<SplitableBarcodeConfigurationData> sBConfigList = new List<SplitableBarcodeConfigurationData>();
        ConfigHelperForTrans ch = new ConfigHelperForTrans();
        DataConnHelper dch = new DataConnHelper();
        ListHelper lh = new ListHelper();
        ImportHelper ih = new ImportHelper();
        MSGHelper msh = new MSGHelper();
        AccountBarcodeHelper abh = new AccountBarcodeHelper();
        VoucherSeriesNoDisplayHelper vsd = new VoucherSeriesNoDisplayHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();

        // VoucherSeriesNoDisplayHelper's modes: 0 shows the last saved voucher.
        enum VoucherSeriesDisplayMode { LastVoucherNoDisplayWithColorSetting = 0 }

        // The view wires no handler inside a template, so nothing connects through here.
        void IStyleConnector.Connect(int connectionId, object target) { }
        #endregion

        #region Constructors
        public HSPMedicinesNewReturnsUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _viewModel = new HSPMedicinesReturnsViewModel(_fmData.MenuItemId);
            patientsSearchWin = new HSPPatientsCommonWindowUC(this, 0, 1, 0);
            Grid.SetRow(patientsSearchWin, 0);
            gbInvestigationsReceiptCW.RowDefinitions.Insert(0, new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(gdheader, 1);
            Grid.SetRow(gbSerialNo, 2);
            gbInvestigationsReceiptCW.Children.Add(patientsSearchWin);
            constructorOpen = true;
            BindViewToViewModel();
            AssignComboBoxesItemsSource();
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            SettingMstTypeIdsToCustomLabelsForConfiguration();
            ApplyingScreenConfiguration();
            spInvNo.Visibility = Visibility.Collapsed;
            dgtcInvQty.Visibility = Visibility.Collapsed;
            dgtcFtrInvQty.Visibility = Visibility.Collapsed;
            dgtcReturnQty.Visibility = Visibility.Collapsed;
            dgtcFtrReturnQty.Visibility = Visibility.Collapsed;
            btnGSF.Visibility = Visibility.Collapsed;
            btnBrowse.Visibility = Visibility.Collapsed;

            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            comboPartyAlias.SelectionChanged += comboPartyAlias_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;
            dgBody.ColumnReordering += dgBody_ColumnReordering;
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;
            Loaded += (s, e) => vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>The screen for the transaction configuration (its controls only).</summary>
        public HSPMedicinesNewReturnsUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.HSPBranchList, MasterType.Branch);
            List<int> partyTypes = LoginUserOptions.ShowOnlyCustomersInSales ? new MstTypeGroup().CustomerAccountsWithCashBankODAccounts : new MstTypeGroup().PartiesGroupWithCashBankODAccounts;
            _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(partyTypes, MasterType.Account, _viewModel._headerData.Branch);
            if (LoginUserOptions.EnableMasterAlias)
                _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(partyTypes, MasterType.PartyAlias, _viewModel._headerData.Branch);
            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PurchaseListedAccount, MasterType.Account, _viewModel._headerData.Branch);
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            if (LoginUserOptions.EnableRMA)
                _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboBarcodePolicy.ItemsSource = _viewModel.BarCodePolicyList;
            comboDiscStructure.ItemsSource = _viewModel.DiscStructureList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            comboWSProduct.ItemsSource = _viewModel.WSProductList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
        }

        /// <summary>
        /// The view binds nothing itself: each header and summary field goes to the member of its
        /// name, each body and footer column to the row's or summary's member, the master cells are
        /// combos with the handlers of .3.
        /// </summary>
        private void BindViewToViewModel()
        {
            wpHeader.DataContext = _viewModel._headerData;
            wpSerialNo.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            dgBody.DataContext = _viewModel;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = new[] { _viewModel._footerData };
            Bind(DatePicker.SelectedDateProperty, "Date", dpDate);
            Bind(DatePicker.SelectedDateProperty, "DueDate", dpDueDate);
            Bind(DatePicker.SelectedDateProperty, "RefBillDate", dpRefBillDate);
            Bind(DatePicker.SelectedDateProperty, "LRDate", dpLRDate);
            Bind(ComboBox.SelectedItemProperty, "Branch", comboBranch);
            Bind(ComboBox.SelectedItemProperty, "Currency", comboCurrency);
            Bind(ComboBox.SelectedItemProperty, "ExchangeRateType", comboExchangeRateType);
            Bind(ComboBox.SelectedItemProperty, "Location", comboLocation);
            Bind(ComboBox.SelectedItemProperty, "StorageBin", comboStorageBin);
            Bind(ComboBox.SelectedItemProperty, "PartyAlias", comboPartyAlias);
            Bind(ComboBox.SelectedItemProperty, "Party", comboParty);
            Bind(ComboBox.SelectedItemProperty, "ContraAccount", comboContraAccount);
            Bind(ComboBox.SelectedItemProperty, "CashAccount", comboCashAccount);
            Bind(ComboBox.SelectedItemProperty, "TaxClass", comboTaxClass);
            Bind(ComboBox.SelectedItemProperty, "PriceList", comboPriceList);
            Bind(ComboBox.SelectedItemProperty, "BarcodePolicyData", comboBarcodePolicy);
            Bind(ComboBox.SelectedItemProperty, "DiscStructure", comboDiscStructure);
            Bind(ComboBox.SelectedItemProperty, "Agent", comboAgent);
            Bind(ComboBox.SelectedItemProperty, "Transporter", comboTransporter);
            Bind(ComboBox.SelectedItemProperty, "Executive", comboExecutive);
            Bind(ComboBox.SelectedItemProperty, "CostCentre", comboCostCentre);
            Bind(ComboBox.SelectedItemProperty, "Division", comboDivision);
            Bind(ComboBox.SelectedItemProperty, "RoundoffType", comboRoundoffType);
            Bind(ComboBox.SelectedItemProperty, "Product", comboWSProduct);
            Bind(ToggleButtonChecked, "AgainstInvNo", cbAgainstInvNo);
            Bind(ToggleButtonChecked, "Inclusive", chbxInclusive);
            Bind(ToggleButtonChecked, "FillBalance", chbxFillBalance);
            Bind(ToggleButtonChecked, "Import", chbxImport);
            Bind(TextBox.TextProperty, "ExchangeRate", txtExchangeRate);
            Bind(TextBox.TextProperty, "InvNo", txtInvNo);
            Bind(TextBox.TextProperty, "InvDate", txtInvDate);
            Bind(TextBox.TextProperty, "InvRefBillNo", txtInvRefBillNo);
            Bind(TextBox.TextProperty, "InvRefBillDate", txtInvRefBillDate);
            Bind(TextBox.TextProperty, "PartyGroup", txtGroup);
            Bind(TextBox.TextProperty, "Description", txtDescription);
            Bind(TextBox.TextProperty, "PartyCreditLimit", txtCreditLimit);
            Bind(TextBox.TextProperty, "PartyCreditDays", txtCreditDays);
            Bind(TextBox.TextProperty, "PartyLeadDays", txtLeadDays);
            Bind(TextBox.TextProperty, "PartyBalance", txtPartyBalance);
            Bind(TextBox.TextProperty, "ContraAccountBalance", txtContraAccountBalance);
            Bind(TextBox.TextProperty, "Customer", txtCustomer);
            Bind(TextBox.TextProperty, "MobileNo", txtMobileNo);
            Bind(TextBox.TextProperty, "CopyVNo", txtCopyVNo);
            Bind(TextBox.TextProperty, "RefBillNo", txtRefBillNo);
            Bind(TextBox.TextProperty, "LRNo", txtLRNo);
            Bind(TextBox.TextProperty, "Broker", txtBroker);
            Bind(TextBox.TextProperty, "Waybill", txtWaybill);
            Bind(TextBox.TextProperty, "Vehicle", txtVehicle);
            Bind(TextBox.TextProperty, "Driver", txtDriver);
            Bind(TextBox.TextProperty, "DiscRate", txtDiscRate);
            Bind(TextBox.TextProperty, "Remarks", txtRemarks);
            Bind(TextBox.TextProperty, "SerialNo", txtSerialNo);
            Bind(TextBox.TextProperty, "Charges", txtCharges);
            Bind(TextBox.TextProperty, "Deductions", txtDeductions);
            Bind(TextBox.TextProperty, "Roundoff", txtRoundoff);
            Bind(TextBox.TextProperty, "BillValue", txtBillValue);
            Bind(TextBox.TextProperty, "Adjusted", txtAdjusted);
            Bind(TextBox.TextProperty, "Payments", txtPayments);
            Bind(TextBox.TextProperty, "Balance", txtBalance);

            dgtmpProductAlias.CellTemplate = ComboTemplate("ProductAlias", Handler(FrameworkElement.LoadedEvent, new RoutedEventHandler(comboProductAlias_Loaded)),
                Handler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(comboProductAlias_PreviewTextInput)), Handler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(comboProductAlias_PreviewKeyDown)));
            dgtmpProduct.CellTemplate = ComboTemplate("Product", Handler(FrameworkElement.LoadedEvent, new RoutedEventHandler(comboProduct_Loaded)),
                Handler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(comboProduct_PreviewTextInput)), Handler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(comboProduct_PreviewKeyDown)),
                Handler(UIElement.KeyDownEvent, new KeyEventHandler(comboProduct_KeyDown)), Handler(UIElement.PreviewKeyUpEvent, new KeyEventHandler(comboProduct_PreviewKeyUp)),
                Handler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(comboProduct_SelectionChanged)));
            dgSalesAcc.CellTemplate = ComboTemplate("ContraAccount", Handler(FrameworkElement.LoadedEvent, new RoutedEventHandler(dgComboSalesAcc_Loaded)),
                Handler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(dgComboSalesAcc_PreviewTextInput)), Handler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(dgComboSalesAcc_PreviewKeyDown)));
            dgUnit.CellTemplate = ComboTemplate("Unit", Handler(FrameworkElement.LoadedEvent, new RoutedEventHandler(dgComboUnit_Loaded)));
            FrameworkElementFactory expiry = new FrameworkElementFactory(typeof(DatePicker));
            expiry.SetBinding(DatePicker.SelectedDateProperty, new Binding("ExpiryDate") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            expiry.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(dpExpiryDate_Loaded));
            dgtcExpiryDate.CellTemplate = new DataTemplate { VisualTree = expiry };
            dgComboColor.DisplayMemberPath = "Name";
            dgComboColor.SelectedItemBinding = new Binding("Color");
            dgComboSize.DisplayMemberPath = "Name";
            dgComboSize.SelectedItemBinding = new Binding("Size");
            dgComboExecutive.DisplayMemberPath = "Name";
            dgComboExecutive.SelectedItemBinding = new Binding("Executive");
            BindColumns(new DataGridBoundColumn[] { dgtcCode, dgtcDescription, dgtcHSN, dgtcReturnBalance, dgtcGroup, dgtcWeight, dgtcConsignmentNo, dgtcBrand, dgtcCategory, dgtcSubCategory,
                dgtcType, dgtcSubType, dgtcPartNo2, dgtcRack, dgtcStyleNo, dgtcCF, dgtcInvQty, dgtcReturnQty, dgtcConversionQty, dgtcQty, dgtcQtyInBase, dgtcNarration4, dgtcTotalWeight,
                dgckbIsUnique, dgtcConversionRate, dgtcRate, dgtcMRP, dgtcMRPAmount, dgtcGross, dgtcGrossInCC, dgtcDiscRate, dgtcDisc, dgtcDiscInCC, dgtcAddlDiscRate, dgtcAddlDisc,
                dgtcBillDisc, dgtcGrossMinusDisc, dgtcAssVal, dgtcSTRate, dgtcST, dgtcEdCessRate, dgtcEdCess, dgtcSHEdCessRate, dgtcSHEdCess, dgtcVATRate, dgtcVAT, dgtcVATInCC,
                dgtcCSTRate, dgtcCST, dgtcCessRate, dgtcCess, dgtcNet, dgtcNetInCC, dgtcLineInfo, dgtcNarration1, dgtcNarration5 },
                "Code", "Description", "HSN", "ReturnBalance", "ProductGroup", "UnitWeight", "ConsignmentNo", "Brand", "Category", "SubCategory",
                "Type", "SubType", "PartNo2", "Rack", "StyleNo", "CF", "InvQty", "ReturnQty", "ConversionQty", "Qty", "QtyInBase", "Narration4", "TotalWeight",
                "IsUnique", "ConversionRate", "Rate", "MRP", "MRPAmount", "Gross", "GrossInCC", "DiscRate", "Disc", "DiscInCC", "AddlDiscRate", "AddlDisc",
                "BillDisc", "GrossMinusDisc", "AssVal", "STRate", "ST", "EdCessRate", "EdCess", "SHEdCessRate", "SHEdCess", "VATRate", "VAT", "VATInCC",
                "CSTRate", "CST", "CessRate", "Cess", "Net", "NetInCC", "LineInfo", "Narration1", "Narration5");
            BindColumns(new DataGridBoundColumn[] { dgtcFtrWeight, dgtcFtrCQty, dgtcFtrQty, dgtcFtrQtyInBase, dgtcFtrTotalWeight, dgtcFtrMRPAmount, dgtcFtrGross, dgtcFtrGrossInCC,
                dgtcFtrDisc, dgtcFtrDiscInCC, dgtcFtrAddlDisc, dgtcFtrBillDisc, dgtcFtrGMD, dgtcFtrAssVal, dgtcFtrST, dgtcFtrEdCess, dgtcFtrSHEdCess, dgtcFtrVAT, dgtcFtrVATInCC,
                dgtcFtrCST, dgtcFtrCess, dgtcFtrNet, dgtcFtrNetInCC },
                "UnitWeight", "CQty", "Qty", "QtyInBase", "TotalWeight", "MRPAmount", "Gross", "GrossInCC",
                "Disc", "DiscInCC", "AddlDisc", "BillDisc", "GrossMinusDisc", "AssVal", "ST", "EdCess", "SHEdCess", "VAT", "VATInCC",
                "CST", "Cess", "Net", "NetInCC");
        }

        static readonly DependencyProperty ToggleButtonChecked = System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty;

        private static void Bind(DependencyProperty property, string path, FrameworkElement element)
        {
            element.SetBinding(property, new Binding(path) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
        }

        private static void BindColumns(DataGridBoundColumn[] columns, params string[] paths)
        {
            for (int i = 0; i < columns.Length; i++)
                columns[i].Binding = new Binding(paths[i]) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
        }

        private static KeyValuePair<RoutedEvent, Delegate> Handler(RoutedEvent routedEvent, Delegate handler)
        {
            return new KeyValuePair<RoutedEvent, Delegate>(routedEvent, handler);
        }

        /// <summary>A master cell: an editable combo bound to the row's member, with the screen's handlers.</summary>
        private static DataTemplate ComboTemplate(string memberName, params KeyValuePair<RoutedEvent, Delegate>[] handlers)
        {
            FrameworkElementFactory combo = new FrameworkElementFactory(typeof(ComboBox));
            combo.SetValue(ComboBox.IsEditableProperty, true);
            combo.SetValue(ItemsControl.DisplayMemberPathProperty, "Name");
            combo.SetBinding(ComboBox.SelectedItemProperty, new Binding(memberName) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            foreach (var handler in handlers)
                combo.AddHandler(handler.Key, handler.Value);
            return new DataTemplate { VisualTree = combo };
        }
        #endregion

        #region Configuration
        /// <summary>The master type each label opens in the configuration, as the sales return sets them.</summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblParty.TypeId = LoginUserOptions.ShowOnlyCustomersInSales ? 22 : 5;
            lblPartyAlias.TypeId = lblParty.TypeId;
            lblStorageBin.TypeId = 9;
            lblLocation.TypeId = 8;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.PurchaseListedAccount);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.TransactionType);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            lblRoundoffType.TypeId = 10;
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
            lblWSProduct.TypeId = Convert.ToInt32(MstTypeId.WithOutSerialNoProduct);
        }

        /// <summary>The screen configuration made by the admin, applied as the sibling return screens apply it.</summary>
        private void ApplyingScreenConfiguration()
        {
            XElement screenconfigData = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (screenconfigData != null && screenconfigData.Attribute("SendSMS") != null)
                sendSMS = Convert.ToBoolean(Convert.ToInt32(screenconfigData.Attribute("SendSMS").Value));
            if (screenconfigData != null && screenconfigData.Attribute("SendEmail") != null)
                sendEmail = Convert.ToBoolean(Convert.ToInt32(screenconfigData.Attribute("SendEmail").Value));
            List<XElement> headerList = new List<XElement>();
            XElement bodyXElement = null;
            if (screenconfigData != null)
            {
                if (screenconfigData.Element("Header") != null)
                    headerList = screenconfigData.Element("Header").Elements().ToList();
                bodyXElement = screenconfigData.Element("Body");
            }
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(headerList, _viewModel._headerData, wpHeader);
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(headerList, _viewModel._headerData, wpSerialNo);
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(headerList, _viewModel._footerData, wpSummary);
            ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, bodyXElement, ref userRequiredBodyDict);
            SalesScreenConfigurationAdjustmentProcess(wpHeader.Children.OfType<StackPanel>().Count(x => x.Visibility == Visibility.Visible));
        }

        /// <summary>The header panel's height steps with the number of visible header fields.</summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 18) wpHeader.MaxHeight = 260;
            else if (visibleColumnCount > 15) wpHeader.MaxHeight = 220;
            else if (visibleColumnCount > 12) wpHeader.MaxHeight = 190;
            else if (visibleColumnCount > 9) wpHeader.MaxHeight = 150;
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// A scanned text that the splitable barcode layout splits (AccountBarcodeHelper.SplitBarcode):
        /// the sold rows of its barcode part in the header's bin, with the quantity part (grams) as
        /// their quantity; empty when the text does not split or the barcode was not sold.
        /// </summary>
        private string SetSplitableBarcodeConfigurationXElement(List<SplitableBarcodeConfigurationData> spBConfigDataList, string barcodeString)
        {
            decimal? splitQty;
            string barcode = abh.SplitBarcode(barcodeString, spBConfigDataList, out splitQty);
            if (barcode == barcodeString.Trim())
                return string.Empty;
            string result = GetGivenBarcodeDataForSalesReturn(barcode, _viewModel._headerData.StorageBin.Id);
            if (string.IsNullOrEmpty(result) || splitQty == null)
                return result;
            XElement rows = XElement.Parse(result);
            foreach (XElement row in rows.Elements().Where(x => x.Attribute("Qty") != null))
                row.SetAttributeValue("Qty", splitQty.Value);
            return rows.ToString();
        }

        /// <summary>The patient picked in the panel goes to the header; a new pick (not 1, the edited voucher's) clears the body.</summary>
        public void SelectionChangesOfNameAndRegId(int id)
        {
            if (id != 1)
                ClearingBodyValues();
            patientsSearchWin._viewModel.AssignPatientDetailsToHeaderPrintingPurpose(_viewModel._headerData);
        }
        #endregion

        #region Handlers the view wires
        /// <summary>The header's discount rate goes to every row, as on the sales return.</summary>
        private void btnDiscUpdate_Click(object sender, RoutedEventArgs e)
        {
            foreach (HSPMedicinesReturnsNewBodyData row in _viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0))
                row.DiscRate = _viewModel._headerData.DiscRate;
            _viewModel.UpdateFooterData();
            _viewModel.UpdateSummaryValues();
        }

        /// <summary>
        /// The bin's search panel: each line with an issued quantity becomes a row before the entry
        /// row, as the sales screens add them.
        /// </summary>
        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.StorageBin == null || _viewModel._headerData.StorageBin.Id <= 0)
                return;
            SearchPanelUC searchPanel = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);
            CustomWindow win = new CustomWindow(searchPanel, "Add", "Close", "Search Panel");
            win.ShowDialog();
            List<AccountingPOSSearchPanelBodyData> lines = searchPanel._searchPanelList.Where(x => x.QtyIssued > 0).ToList();
            if (!win.OKClicked || lines.Count == 0)
                return;
            foreach (AccountingPOSSearchPanelBodyData line in lines)
            {
                HSPMedicinesReturnsNewBodyData row = new HSPMedicinesReturnsNewBodyData(_viewModel);
                row.Product = lh.GetMasterDataFromDataBaseUsingMstId(line.Product.Id.ToString());
                row.ContraAccount = _viewModel._headerData.ContraAccount;
                row.Qty = line.QtyIssued;
                row.Rate = line.SalesRate;
                row.MRP = line.MRP;
                row.LineInfo = line.LineInfo;
                _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.Count - 1, row);
            }
            _viewModel.UpdateFooterData();
        }

        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboCashAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().CashBankODAccountsGroup, sender as ComboBox, e, _viewModel.CashAccountList, MasterType.Account, _viewModel._headerData.Branch);
        }

        private void comboCashAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CashBankODAccountsGroup, sender as ComboBox, e, _viewModel.CashAccountList, MasterType.Account, _viewModel._headerData.Branch);
        }

        private void comboCashAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion

        #region Save and update
        /// <summary>Saves a new voucher. Returns 1 when it was saved.</summary>
        private int TransSaveProcess()
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (!ValidTransaction())
                return 0;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            // The patient of the panel goes with the voucher.
            SelectionChangesOfNameAndRegId(1);
            string result = dch.GetResultFromDataBase(SPName.atSRetSave.ToString(), GetXElementForSave(), TransType.SalRet.ToString());
            if (!int.TryParse(result, out voucherNo) || voucherNo <= 0)
            {
                msh.MessageBox(MessageType.Warning, "Please check the entered values.");
                return 0;
            }
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            msh.MessageBox(MessageType.Success, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            _fmData.LastVoucherSeries = _voucherSeries;
            _fmData.LastVoucherNo = voucherNo;
            if (sendSMS)
                new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
            return 1;
        }

        /// <summary>An edit is logged through spVoucherEditInsertion and updated through spXMLVoucherUpdateRawVersion.</summary>
        private int TransUpdateProcess(bool printMode)
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (!ValidTransaction())
                return 0;
            ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.spVoucherEditInsertion.ToString());
            string result = dch.GetResultFromDataBase(SPName.spXMLVoucherUpdateRawVersion.ToString(), GetXElementForSave(), TransType.BTr.ToString());
            if (!string.IsNullOrEmpty(result))
                return 0;
            if (printMode)
            {
                _voucherSeries = editedVoucherSeries;
                voucherNo = editedVoucherNo;
            }
            msh.MessageBox(MessageType.Information, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo) + "' updated successfully.");
            return 1;
        }

        /// <summary>The voucher (left out on update), header, rows, pendings, ledger, stock, charges, tax accounts, payments, bills adjustment, documents and summary.</summary>
        private XElement GetXElementForSave()
        {
            bool againstInvoice = _viewModel._headerData.AgainstInvNo;
            List<HSPMedicinesReturnsNewBodyData> rows = _viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0 && x.Qty > 0).ToList();
            // The party's pending balance is read from the rows, which take the header's party.
            rows.ForEach(x => x.Party = _viewModel._headerData.Party);
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement trans = new XElement("Trans");
            if (!editMode)
                trans.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            trans.Add(_viewModel.GetHeaderDataXElement(), _viewModel.GetProductsDataXElementRowWise(), _viewModel.GetPendingBalanceDataXElementForSalesReturnsForImportSave(rows),
                _viewModel.GetPendingSetoffDataXElement(),
                againstInvoice ? _viewModel.GetLedgerDataXElementRowWiseForSalesReturnsAgainstInvoiceForAT() : _viewModel.GetLedgerDataXElementRowWiseForSalesReturnsForAT(),
                againstInvoice ? _viewModel.GetStockLedgerDataXElementRowWiseSRAgainstForInput() : _viewModel.GetStockLedgerDataXElementRowWiseForInput(),
                new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList()),
                againstInvoice ? _viewModel.GetBodyTaxAccountsDataXElementForSRAgainstInvoice() : _viewModel.GetBodyTaxAccountsDataXElement(),
                _viewModel.GetPaymentsDataXElement(), _viewModel.GetBillsAdjustmentDataXElement(), _viewModel.GetDocumentAttachmentsDataXElement(), _viewModel.GetSummaryDataXElement());
            if (LoginUserOptions.EnableRMA)
                trans.Add(againstInvoice ? _viewModel.GetProductsBarcodeDataXElementRowWiseForSalesReturnAgainstInvoice() : _viewModel.GetProductRMADataXElementForSalesReturn());
            return trans;
        }
        #endregion

        #region ITransaction Members
        public int TransID { get; set; }
        public string TransName { get; set; }

        public int SaveTransaction()
        {
            if (editMode)
            {
                int updated = TransUpdateProcess(false);
                if (updated > 0)
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    RefreshTransaction();
                }
                return updated;
            }
            int result = TransSaveProcess();
            if (result > 0)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
                _viewModel._transId = 0;
            }
            return result;
        }

        public void EditTransaction()
        {
            NewEditTransactionWindow editWin = new NewEditTransactionWindow(_fmData);
            editWin.txtVoucherNo.Focus();
            editWin.cwin.ShowDialog();
            if (editWin.cwin.OKClicked)
                EditMechanism(editWin.VoucherSeries, editWin.VoucherNo);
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
            ClearingTheTransactionValues();
            editMode = false;
            comboBranch.IsEnabled = true;
            SetColorToTheLastVoucherNo();
        }

        public void ClearTransaction()
        {
            ClearingTheTransactionValues();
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
            return 0;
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
            lockDays = 0;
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
