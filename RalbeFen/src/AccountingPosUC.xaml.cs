/*
 * Builds and wires a WPF point-of-sale accounting voucher screen. The constructor that takes menu
 * data runs PrepareConstructorObjects, which creates the helpers and the AccountingPOSViewModel,
 * binds panels and grids to the view model's header, article, summary and body data, fills combo
 * lists and subscribes event handlers. Further loading waits for the Loaded event. Many steps are
 * switched on or off by LoginUserOptions flags. Scheme, incentive and loyalty definitions come
 * from stored procedures as XML strings. Some are parsed into XElement lists kept on the control,
 * and others are stored unparsed on the view model. Fields such as _viewModel and the helper
 * instances are shared by every method of the class, so the order in which they are created
 * matters.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using PrivoLia.Helpers;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using ZendaVan;
using RalbeFen.Helpers;
using RalbeFen.Reports;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using TextBox = System.Windows.Controls.TextBox;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using SchemeOffersTypes = TalleTor.LandevelEnums.SchemeOffersTypes;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPosUC.xaml
    /// </summary>
    public partial class AccountingPosUC : UserControl, ITransaction
    {

        //private fields

        private string _voucherSeries = string.Empty;
        private string editedVoucherSeries = string.Empty;
        private bool editMode = false;
        private bool sendSMS = false;
        private bool sendEmail = false;
        private List<XElement> colorsColumnXEle = new List<XElement>();
        public XElement _pointsXEle = new XElement("LoyaltyPoints");
        private bool newCard = false;
        private bool isCtrlKeyDown = false;
        private bool isAltKeyDown = false;
        private bool isShiftKeyDown = false;
        private bool IsShortCtrlKeyDown = false;
        decimal previousCash = 0;
        decimal previousCard = 0;
        private bool IsDuplicateSMWindow = false;
        string schemeIncData = string.Empty;
        public bool isReposting = false;
        public bool isAdhocSales = false;
        private bool ordersDataFilled = false;
        private bool deliveriesDataFilled = false;
        private int tempNumber = 0;
        private List<string> multipleCopyVNoList = new List<string>();
        private bool ValidVNo = false;
        private bool isFirstDLVoucher = true;
        /// <summary>
        /// Holds the serial port read from the pole display configuration. It is set only when
        /// EnablePoleDisplay is on and is passed on every PoleDisplay call.
        /// </summary>
        private string SerialPort = string.Empty;
        private XElement screenConfigXElement = new XElement("Data");
        private bool atEditMode = false;

        /// <summary>
        /// Used for a working transaction screen. _fmData is assigned before
        /// PrepareConstructorObjects because that method reads its menu ids and last voucher series
        /// and number.
        /// </summary>
        public AccountingPosUC(LandevelMenuItemData fmData)
        {

            InitializeComponent();
            _fmData = fmData;

            PrepareConstructorObjects();

        }

        /// <summary>
        /// Used for a configuration-only instance. The bool value is not read.
        /// PrepareConstructorObjects is not called here, so no view model, helpers or handlers
        /// exist, and Loaded is never subscribed.
        /// </summary>
        public AccountingPosUC(bool forConfiguration)
        {

            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();

        }

        /// <summary>
        /// This handler is subscribed inside PrepareConstructorObjects, so LoadingProcess runs only
        /// for instances built with menu data.
        /// </summary>
        private void AccountingPosUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }



        #region Init Methods

        /// <summary>
        /// Helpers must exist before the view model is built. The view model must exist before
        /// DataContexts, item sources and LastVno are assigned, and ComboBoxesItemSources needs
        /// both lh/ch and the view model's header branch and price list.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            myStyle = new ResourceDictionary();
            // The row style is looked up by key in a resource dictionary loaded from another
            // assembly through a pack URI.
            myStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/DataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            dgBody.RowStyle = (Style)myStyle["DataGridRowIsSelectedStyle"];
            _mph = new MasterPropertiesHelper();
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            abh = new AccountBarcodeHelper();
            dch = new DataConnHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            ih = new ImportHelper();
            sh = new SequenceHelper();
            msh = new MSGHelper();

            pdh = new PoleDisplayHelper();
            SOH = new SchemesAndOffersHelper();

            sbConfigList = new List<SplitableBarcodeConfigurationData>();
            // The view model is keyed by the base and current menu item ids, the current
            // _voucherSeries value and the logged-in user's id.
            _viewModel = new AccountingPOSViewModel(_fmData.BaseMenuItemId, _fmData.MenuItemId, _voucherSeries, TalleTor.Constants.LoginUserSession._userId);
            userRequiredBodyDict = new Dictionary<string, string>();
            tch = new TransCommonHelper();
            wpArticle.DataContext = _viewModel._articlesData;
            wpHeader.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._summaryData;
            // LastVno combines the last voucher series and number from the menu data into one
            // display string.
            _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            ComboBoxesItemSources();

            // This replaces the empty list created above with the configured splittable barcode
            // definitions.
            sbConfigList = abh.GetSplitableBarcodeConfigurationDataList();
            wpCollection.DataContext = _viewModel._summaryData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;

            dgBody.LoadingRow += dgArticles_LoadingRow;
            dgBody.PreviewKeyDown += dgArticles_PreviewKeyDown;
            dgFooter.ItemsSource = _viewModel._summaryDataSource;

            // The branch and location handlers are subscribed only after the combo lists are
            // filled by ComboBoxesItemSources.
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            // The combo type ids are set before the screen configuration and sequence settings are
            // applied to the body and footer grids.
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            ApplyingScreenConfiguration();
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);

            txtBarcode.GotFocus += txtBarcode_GotFocus;
            txtQty.GotFocus += txtQty_GotFocus;
            txtLCardNo.LostFocus += txtLCardNo_LostFocus;

            txtMobileNo.LostFocus += txtMobileNo_LostFocus;
            txtMobileNo.KeyDown += txtMobileNo_KeyDown;
            txtMobileNo.GotFocus += txtMobileNo_GotFocus;


            Loaded += AccountingPosUC_Loaded;
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            comboSalesAccount.SelectionChanged += comboSalesAccount_SelectionChanged;
            comboBillwiseScheme.SelectionChanged += comboBillwiseScheme_SelectionChanged;
            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;
            comboPriceList.SelectionChanged += comboPriceList_SelectionChanged;
            // With loyalty on, the account list is replaced by the top 50 accounts-group masters,
            // overriding the branch-based list set in ComboBoxesItemSources. The points definition
            // is then read for the header date.
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                _viewModel.LoyalityAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Account);
                GetCustomerLoyalityPointsDef();
            }


            if (LoginUserOptions.InclusiveInSales)
            {
                _viewModel._summaryData.Inclusive = true;
            }
            if (LoginUserOptions.EnableRMA)
            {
                // MRP becomes read-only only when both EnableRMA and EnableSM are on.
                if (LoginUserOptions.EnableSM)
                {
                    dgtcMRP.IsReadOnly = true;
                }
            }
            if (LoginUserOptions.EnablePoleDisplay)
            {

                // The configuration is read once and kept in poleDisplayXEle. The serial port is
                // taken from it, and the first display call sends element 1 with no body row.
                poleDisplayXEle = pdh.GetPoleDisplayConfigurationData();
                SerialPort = pdh.GetSerialPort(poleDisplayXEle);


                POSPoleDisplayProcess(1, null);

            }

            EnableTransactionLevelProductAttributes();
            GotFocusForTestFields();
            EnableSchemeFunctionality();
            KeyDown += AccountingPosUC_KeyDown;
            KeyUp += AccountingPosUC_KeyUp;
            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;
            txtCard.GotFocus += txtCard_GotFocus;
            txtCard.LostFocus += txtCard_LostFocus;
            // This is the second LoadingRow handler on dgBody after dgArticles_LoadingRow. Both
            // run for every row, in the order they were subscribed.
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgtcRate.FontWeight = FontWeights.Bold;
            dgtcRate.HeaderStyle = GetHeaderElementStyle();
            if (!LoginUserOptions.EnableRatioWiseCalculations)
            {
                dgtcChangeSaleRate.Visibility = Visibility.Collapsed;
                dgtcftrChangeSaleRate.Visibility = Visibility.Collapsed;
            }

            // This list is created here, before GetSchemesAndIncentivesData, which appends the
            // parsed free-product elements to it.
            sciFreeProXele = new List<XElement>();
            GetSchemesAndIncentivesData();
            _viewModel._headerData.UserName = TalleTor.Constants.LoginUserSession._userName;
            DisableGSTName();

            if (LoginUserOptions.AdjustSalesOrderValue)
                DoSalesOrderBillsAdjustmentProcess();

            // This runs after lists, defaults and schemes are in place, so the ForConfiguration
            // snapshot sees the values set during construction.
            ApplyDefaultValues();
            // This list must exist before GetSchemesData appends the BuyWithAccessAndFP scheme
            // elements to it.
            soFreeProXEleList = new List<XElement>();
            GetSchemesData();
            txtSplitableBarcode.PreviewKeyDown += txtSplitableBarcode_PreviewKeyDown;

            if (!LoginUserOptions.EnableSM)
                spItems.Visibility = Visibility.Collapsed;

            txtRefBillNo.PreviewTextInput += txtRefBillNo_PreviewTextInput;

            // The null check comes first so short-circuit evaluation avoids reading Id on a
            // missing payment mode. For example, IsZRA 1 with PaymentMode.Id 0 selects the first
            // payment mode, while IsZRA 0 leaves the selection unchanged.
            if (_viewModel._summaryData.IsZRA.Equals(1) && _viewModel._headerData.PaymentMode != null && _viewModel._headerData.PaymentMode.Id == 0)
                comboPaymentMode.SelectedIndex = 0;
        }
        /// <summary>
        /// This method is used to send 
        /// POS transaction data to Pole Display.
        /// </summary>

        void POSPoleDisplayProcess(int xeleNo, AccountingPOSBodyData bodyData)
        {
            if (LoginUserOptions.EnablePoleDisplay)
                pdh.PoleDisplay(xeleNo, poleDisplayXEle, _viewModel._headerData,
                    bodyData, _viewModel._summaryData, _viewModel._bodyDataSource, dgBody, SerialPort);
        }


        #region Following method of Initversion

        /// <summary>
        /// Most account lists are filtered by the header's Branch as it stands at call time, so
        /// they reflect the branch chosen before this call. Sales and ex-sales lists, and card and
        /// UPI lists, come from separate calls with identical arguments, so each combo gets its own
        /// list instance.
        /// </summary>
        private void ComboBoxesItemSources()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.Branch);
            // With ShowOnlyCustomersInSales on, the party list uses the customer group with cash,
            // bank and OD accounts. Otherwise it uses the wider parties group.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
            else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);

            _viewModel.SalesAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.SalesAccount, MasterType.Account, _viewModel._headerData.Branch);
            _viewModel.ExSalesAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.SalesAccount, MasterType.Account, _viewModel._headerData.Branch);
            _viewModel.CashAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.CashAccount, MasterType.Account, _viewModel._headerData.Branch);



            _viewModel.CardAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().BankODAssetsAccountsGroup, MasterType.Account, _viewModel._headerData.Branch);
            _viewModel.UPIAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().BankODAssetsAccountsGroup, MasterType.Account, _viewModel._headerData.Branch);

            _viewModel.LoyalityAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().AccountsGroup, MasterType.Account, _viewModel._headerData.Branch);
            _viewModel.WSProductList = new List<CommonMstData>();

            // With price-list-wise products on, the product list depends on the header's current
            // PriceList. Otherwise it holds every product without serial numbers.
            if (LoginUserOptions.EnablePriceListWiseProducts)
                _viewModel.WSProductList = lh.GetWithOutSerialNoProductListBaedOnPriceListInCommonMstFormat(false, _viewModel._headerData.PriceList);
            else
                _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);

            // The billwise scheme combo gets its items only when schemes are enabled. When they
            // are off, SchemesList is not set here.
            if (LoginUserOptions.EnableSchemes)
            {
                _viewModel.SchemesList = GetApplicableBillwiseSchemes();
                comboBillwiseScheme.ItemsSource = _viewModel.SchemesList;
            }

            _viewModel.ItemsList = new List<CommonMstData>();
            _viewModel.ItemsList = lh.GetTop50MastersFromDataBase(MstTypeId.Items, MasterType.Account);
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;

            _viewModel.InvoiceModeList = new VoucherHelper().GetInvoiceModeList();
            comboInvoiceMode.ItemsSource = _viewModel.InvoiceModeList;

            _viewModel.PaymentModeList = new VoucherHelper().GetPaymentModeList();
            comboPaymentMode.ItemsSource = _viewModel.PaymentModeList;


            // The party handler is subscribed before the remaining combos receive their item
            // sources from GetComboBoxAndRelativeLists.
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            _viewModel.UnitList = new List<CommonMstData>();
            Dictionary<ComboBox, IEnumerable<object>> comboBoxAndListData = GetComboBoxAndRelativeLists();
            new TransCommonHelper().AssignItemsSourceToComboBoxes(comboBoxAndListData);
        }

        /// <summary>
        /// Each custom combo gets the master type id it carries as TypeId. Card and UPI accounts
        /// use the literal 50. comboRoundoffType is assigned twice, so 35 is the value that
        /// remains.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {

            comboBranch.TypeId = Convert.ToInt32(MstTypeId.Branch);
            comboArticle.TypeId = Convert.ToInt32(MstTypeId.Items);
            comboItems.TypeId = Convert.ToInt32(MstTypeId.Items);
            comboParty.TypeId = Convert.ToInt32(MstTypeId.Customer);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            comboSalesAccount.TypeId = Convert.ToInt32(MstTypeId.SalesAccount);
            comboExSalesAccount.TypeId = Convert.ToInt32(MstTypeId.SalesAccount);
            comboCashAccount.TypeId = Convert.ToInt32(MstTypeId.CashAccount);
            comboCardAccount.TypeId = 50;
            comboUPIAccount.TypeId = 50;
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.Location);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.SalesMan);
            comboDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DiscountStructure);
            comboRoundoffType.TypeId = 10;
            comboRoundoffType.TypeId = 35;
            comboCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            comboExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            comboCouponAccount.TypeId = Convert.ToInt32(MstTypeId.SpecialSchemesAccounts);
            comboHeaderExecutive.TypeId = Convert.ToInt32(MstTypeId.SalesMan);
            comboVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            comboAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            comboTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
            comboDivision.TypeId = Convert.ToInt32(MstTypeId.Division);
        }

        /// <summary>
        /// This method is used to retrieve
        /// customer loyality points definition data.
        /// </summary>
        private void GetCustomerLoyalityPointsDef()
        {
            XElement inputXEle = new XElement("Data", new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd));

            string pointsDefData = dch.GetResultFromDataBase
                                              (SPName.FSP_FillCustomerLoyalityPointsDef.ToString(), inputXEle, TransType.AccountingVouchers.ToString());
            if (!String.IsNullOrEmpty(pointsDefData))
            {
                XElement xEle = XElement.Parse(pointsDefData);

                foreach (var item in xEle.Elements())
                {
                    // ForSaleValue, Points, MinPoints and PointValue must be present: a missing
                    // one makes .Value throw NullReferenceException. Values are converted with
                    // Convert.ToDecimal under the current culture.
                    _viewModel._loyalityPointsDefData.AmountValue = Convert.ToDecimal(item.Attribute("ForSaleValue").Value);

                    _viewModel._loyalityPointsDefData.Points = Convert.ToDecimal(item.Attribute("Points").Value);

                    _viewModel._loyalityPointsDefData.MinimumPoints = Convert.ToDecimal(item.Attribute("MinPoints").Value);

                    _viewModel._loyalityPointsDefData.PointsValue = Convert.ToDecimal(item.Attribute("PointValue").Value);

                    // MaxRedimPoints is optional. When it is absent, the previously held value is
                    // kept.
                    if (item.Attribute("MaxRedimPoints") != null)
                        _viewModel._loyalityPointsDefData.MaxRedimPoints = Convert.ToDecimal(item.Attribute("MaxRedimPoints").Value);
                }
            }
        }
        #endregion
        /// <summary>
        /// Columns are collapsed only when RMA is on and both Garments and Footwear are off. For
        /// example, RMA on with Garments on changes nothing. The method never makes a column
        /// visible, so the XAML visibility stands otherwise.
        /// </summary>
        private void EnableTransactionLevelProductAttributes()
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (!LoginUserOptions.EnableGarments)
                {
                    if (!LoginUserOptions.EnableFootwear)
                    {
                        dgtcTSubType.Visibility = Visibility.Collapsed;
                        dgtcFtrTSubType.Visibility = Visibility.Collapsed;
                        dgtcTStyle.Visibility = Visibility.Collapsed;
                        dgtcFtrTStyle.Visibility = Visibility.Collapsed;
                        dgtcTVariant.Visibility = Visibility.Collapsed;
                        dgtcFtrTVariant.Visibility = Visibility.Collapsed;
                        // In that case SubType, Style and Variant, with their footer columns, are
                        // collapsed unconditionally. Type, Brand, Category and SubCategory go too
                        // only when transaction-level attributes are off.
                        if (!LoginUserOptions.EnableTransactionLevelProductAttributes)
                        {
                            dgtcTType.Visibility = Visibility.Collapsed;
                            dgtcFtrTType.Visibility = Visibility.Collapsed;
                            dgtcTBrand.Visibility = Visibility.Collapsed;
                            dgtcFtrTBrand.Visibility = Visibility.Collapsed;
                            dgtcTCategory.Visibility = Visibility.Collapsed;
                            dgtcFtrTCategory.Visibility = Visibility.Collapsed;
                            dgtcTSubCategory.Visibility = Visibility.Collapsed;
                            dgtcFtrTSubCategory.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This is public and only adds handlers. Calling it again subscribes each handler a second
        /// time, so every focus event would run it twice.
        /// </summary>
        public void GotFocusForTestFields()
        {
            txtCustomer.GotFocus += txtCustomer_GotFocus;
            txtEmail.GotFocus += txtEmail_GotFocus;
            txtAddress1.GotFocus += txtAddress1_GotFocus;
            txtAddress2.GotFocus += txtAddress2_GotFocus;
            txtAddress3.GotFocus += txtAddress3_GotFocus;
        }

        /// <summary>
        /// This only shows the scheme controls. With schemes off they keep whatever visibility the
        /// XAML gives them.
        /// </summary>
        private void EnableSchemeFunctionality()
        {
            if (LoginUserOptions.EnableSchemes)
            {
                spBillwiseScheme.Visibility = Visibility.Visible;
                dgtmpScheme.Visibility = Visibility.Visible;
                dgScheme.Visibility = Visibility.Visible;
                dgtcFtrScheme.Visibility = Visibility.Visible;
                dgtcFtrBtnScheme.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// This method used to Get Schemes and Incentives Data
        /// from Database.
        /// </summary>
        private void GetSchemesAndIncentivesData()
        {
            if (LoginUserOptions.AllowSchemesAndIncentives)
            {
                // The request carries the header date in yyyyMMdd form and a fixed MenuItemId of
                // 1571.
                XElement inputXele = new XElement("SchemeData", new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd), new XAttribute("MenuItemId", 1571));
                schemeIncData = dch.GetResultFromDataBase
                            (SPName.FSP_FillSchemes.ToString(), inputXele, TransType.Scheme.ToString());
                GetFreeProductData();
            }
        }
        /// <summary>
        /// This method used to Get Free Products from schemeData.
        /// </summary>
        private void GetFreeProductData()
        {

            if (!string.IsNullOrEmpty(schemeIncData))
            {
                XElement schemeEle = XElement.Parse(schemeIncData);
                if (schemeEle != null && schemeEle.HasElements)
                {
                    foreach (var item in schemeEle.Elements())
                    {
                        sciFreeProXele.Add(item);
                    }
                }
            }
        }


        /// <summary>
        /// When DisableGSTName is on, the tax labels and column headers are replaced with fixed VAT
        /// text. Nothing switches them back in this method.
        /// </summary>
        private void DisableGSTName()
        {
            if (LoginUserOptions.DisableGSTName)
            {
                lblVATRate.Text = "VAT Rate";
                lblVAT.Text = "VAT";
                dgtcVATRate.Header = "VAT Rate";
                dgtcVAT.Header = "VAT";
                dgtcVATInCC.Header = "Vat In CC";
            }
        }
        /// <summary>
        /// This method used to aaply the 
        /// default values from UI controls.
        /// </summary>
        private void ApplyDefaultValues()
        {
            _viewModel._summaryData.FPHForConfiguration = _viewModel._summaryData.FPH;
            _viewModel._summaryData.IsRefunfdForConfiguration = _viewModel._summaryData.IsRefund;
            _viewModel._headerData.PartyForConfiguration = _viewModel._headerData.Party;
            _viewModel._headerData.CustomerForConfiguration = _viewModel._headerData.Customer;
            _viewModel._headerData.ExecutiveForConfiguration = _viewModel._headerData.Executive;
            _viewModel._headerData.CardACForConfiguration = _viewModel._headerData.CardAccount;
            _viewModel._headerData.UPIACForConfiguration = _viewModel._headerData.UPIAccount;
        }
        /// <summary>
        /// Nothing runs unless EnableProductWiseSchemes is on. Seven calls are made to the same
        /// stored procedure, one per scheme type, each a separate database request.
        /// </summary>
        private void GetSchemesData()
        {
            if (LoginUserOptions.EnableProductWiseSchemes)
            {
                // This is built in the same shape GetInputXele produces, with SchemeType
                // BuyWithAccessAndFP. Its result is the only one parsed into elements here.
                XElement inputXele = new XElement("Scheme", new XElement("SchemeData",
                                           new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                                            new XAttribute("SchemeType", Convert.ToInt32(SchemeOffersTypes.BuyWithAccessAndFP))));
                string schemeData = dch.GetResultFromDataBase
                            (SPName.FSP_FillPurchaseSchemes.ToString(), inputXele, TransType.TranscationSchemesData.ToString());
                if (!String.IsNullOrEmpty(schemeData))
                {
                    XElement schemeEle = XElement.Parse(schemeData);

                    if (schemeEle != null && schemeEle.HasElements)
                    {
                        foreach (var item in schemeEle.Elements())
                        {
                            soFreeProXEleList.Add(item);
                        }
                    }
                }
                // The remaining six scheme types are stored on the view model as unparsed strings,
                // which may be empty or null when no scheme matches.
                XElement inputXEle = GetInputXele(SchemeOffersTypes.Discount);

                _viewModel.discSchemeData = dch.GetResultFromDataBase
                    (SPName.FSP_FillPurchaseSchemes.ToString(), inputXEle, TransType.TranscationSchemesData.ToString());
                XElement schemeInput = GetInputXele(SchemeOffersTypes.BuyAndGetQty);
                _viewModel.comboSchemeDataNew = dch.GetResultFromDataBase
                    (SPName.FSP_FillPurchaseSchemes.ToString(), schemeInput, TransType.TranscationSchemesData.ToString());
                XElement schemeInput1 = GetInputXele(SchemeOffersTypes.QunatityBasedDiscount);
                _viewModel.qtyBaseDiscSchemeData = dch.GetResultFromDataBase
                    (SPName.FSP_FillPurchaseSchemes.ToString(), schemeInput1, TransType.TranscationSchemesData.ToString());

                XElement schemeInput2 = GetInputXele(SchemeOffersTypes.MRPAbove);
                _viewModel.lMRPSchemeData = dch.GetResultFromDataBase
                    (SPName.FSP_FillPurchaseSchemes.ToString(), schemeInput2, TransType.TranscationSchemesData.ToString());
                XElement schemeInput3 = GetInputXele(SchemeOffersTypes.FixedRate);
                _viewModel.fixedRateSchemeData = dch.GetResultFromDataBase
                    (SPName.FSP_FillPurchaseSchemes.ToString(), schemeInput3, TransType.TranscationSchemesData.ToString());

                XElement billSchemeInput = GetInputXele(SchemeOffersTypes.BuyXAndGetYscheme);
                _viewModel.billValueSchemeData = dch.GetResultFromDataBase
                    (SPName.FSP_FillPurchaseSchemes.ToString(), billSchemeInput, TransType.TranscationSchemesData.ToString());
            }

        } 
        /// <summary>
        /// This wraps one SchemeData element in a Scheme root. It carries the header's current date
        /// in yyyyMMdd form and the scheme type as its integer enum value, so a date change needs a
        /// new call to take effect.
        /// </summary>
        private XElement GetInputXele(SchemeOffersTypes sType)
        {
            XElement inputXEle = new XElement("Scheme", new XElement("SchemeData",
                                              new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                                               new XAttribute("SchemeType", Convert.ToInt32(sType))));
            return inputXEle;
        }

    }
    #endregion
}
