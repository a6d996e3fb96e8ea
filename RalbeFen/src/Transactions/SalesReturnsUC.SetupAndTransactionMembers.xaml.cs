/*
 * Sets up the sales return entry screen and routes the host's transaction commands to process
 * methods defined elsewhere in the class. The main constructor builds helper objects and a
 * SalesInvoicesViewModel, then binds the header, body, footer and summary panels to it. It also
 * fills the combo sources, applies per-role screen configuration and option-driven column rules,
 * and only then hooks event handlers. The Boolean constructor instead tags labels with master type
 * ids for the configuration screen. On each Loaded event the screen focuses the header and may
 * open a voucher for edit, view, print or delete. The ITransaction members mostly delegate, while
 * save and print choose an async e-invoice or e-way bill path from header flags.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using RalbeFen.Helpers;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SalesReturnsUC.xaml
    /// </summary>
    public partial class SalesReturnsUC : UserControl, ITransaction, ITransEInv, IComponentConnector, IStyleConnector
    {

        /// <summary>
        /// Passed to the view model constructor during setup, so the view model is always created
        /// with 0 here.
        /// </summary>
        int _transId = 0;
        bool editMode = false;
        bool isPartyAlias = false;
        bool isParty = false;
        /// <summary>
        /// Empty by default; no voucher series is chosen until a voucher is loaded or entered.
        /// </summary>
        string _voucherSeries = string.Empty;
        string editedVoucherSeries = string.Empty;
        bool StopDisplayIndexChanging = false;
        /// <summary>
        /// Starts at -1, meaning no column display index has been recorded yet.
        /// </summary>
        int currentDisplayIndex = -1;
        string text = string.Empty;
        /// <summary>
        /// Set to true only at the end of the helper setup in PrepareConstructorObjects, so the
        /// configuration constructor leaves it false.
        /// </summary>
        bool constructorOpen = false;
        /// <summary>
        /// These two flags are filled from the SendSMS and SendEmail attributes of the screen
        /// configuration and stay false if those attributes are absent.
        /// </summary>
        bool sendSMS = false;
        bool sendEmail = false;
        bool isBarcodeGenerate = false;
        int barcodeInstNo = 0;
        public bool isReposting = false;

        /// <summary>
        /// Guards LoadingProcess so that an edit requested through LoginUserSession is opened once
        /// per control instance, even though Loaded can fire again.
        /// </summary>
        bool editTransactionFromReport = false;
        bool reprintClicked = false;
        bool atEditMode = false;

        /// <summary>
        /// Sales
        /// </summary>
        /// <param name="fmData"></param>
        public SalesReturnsUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {

            // InitializeComponent must run first because every later step uses the named XAML
            // controls.
            this.InitializeComponent();
            _fmData = fmData;
            // Everything the screen needs at run time is built here; skipping this call leaves the
            // helpers and _viewModel null.
            PrepareConstructorObjects();
        }
        /// <summary>
        /// The argument's value is never read; choosing this overload skips
        /// PrepareConstructorObjects, so no helpers, view model or bindings exist and only the
        /// label type ids are set.
        /// </summary>
        public SalesReturnsUC(Boolean forConfiguration)
        {
            this.InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }


        /// <summary>
        /// WPF can raise Loaded more than once, for example when the control is detached and
        /// re-attached, so everything in LoadingProcess must tolerate repeated runs.
        /// </summary>
        private void SalesReturnsUC_Loaded(object sender, RoutedEventArgs e)
        {

            LoadingProcess();

        }
        /// <summary>
        /// This method is used to Initialize the constructor's Objects.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            // Every helper is created before any later step calls it, so this block has to stay at
            // the top of the method.
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            ih = new ImportHelper();
            rh = new ReportHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            abh = new AccountBarcodeHelper();
            sh = new SequenceHelper();
            msh = new MSGHelper();
            tch = new TransCommonHelper();
            checkWithDBConfigList = new List<XElement>();

            sBConfigList = new List<SplitableBarcodeConfigurationData>();
            constructorOpen = true;

            userRequiredBodyDict = new Dictionary<string, string>();

            //INVOCING _viewModel CONSTRUCTOR INSIDE VIEWMODELS CLASS
            _viewModel = new PrivoLia.TransactionsModel.SalesInvoicesViewModel(this._fmData.MenuItemId, _transId);
            //PASSING DATA CONTEXT FOR HEADER CONTROLS
            wpHeader.DataContext = _viewModel._headerData;

            //PASSING DATACONTEXT FOR THE BODY CONTROLS
            dgBody.DataContext = _viewModel;
            // The grid shares the view model's collection directly, so rows added to
            // _bodyDataSource appear in the grid without reassignment.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            //PASSING DATACONTEXT FOR THE FOOTER CONTROLS
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            //PASSING DATACONTEXT FOR THE WRAPPER CONTROLS AND SHOULD BIND THE PROPERTIES OF THE CONTROLS WITH DEFAULT VALUES

            wpSummary.DataContext = _viewModel._footerData;
            // The serial number panel and the voucher display share the header object with
            // wpHeader, so a change made in one panel is seen by the others.
            wpSerialNo.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;

            // Combines the menu's last voucher series and number into one display value, which
            // LoadingProcess later passes to the voucher series display.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            // Replaces the empty list created a few lines above with the configured splitable
            // barcode definitions.
            sBConfigList = abh.GetSplitableBarcodeConfigurationDataList();

            // Must run after the view model exists, because the party, contra and loyalty lists
            // are filtered by _headerData.Branch.
            AssignComboBoxesItemsSource();

            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.LoadingRow += dgBody_LoadingRow;
            // Sets the company currency before screen configuration and defaults run, so those
            // steps see a currency already in the header.
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            // Screen configuration runs before ApplyDefaultValues, so the configuration copies
            // taken there reflect configured values.
            ApplyingScreenConfiguration();
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);
            ApplyDefaultValues();
            ch.EnablemasterAlias(spPartyAlias, dgtmpProductAlias, dgtcFtrProductAlias);
            // The selection handlers are attached only after configuration and defaults, so
            // selections made while setting up do not reach them.
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            dgBody.ColumnReordering += dgBody_ColumnReordering;
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;

            if ((Boolean)TalleTor.Constants.LoginUserOptions.EnableLoyalityPoints)
            {
                // Replaces the branch-filtered loyalty account list set in
                // AssignComboBoxesItemsSource with the top-50 accounts list, then reads the
                // loyalty point definitions.
                _viewModel.LoyalityAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Account);
                GetCustomerLoyalityPointsDef();
            }
            if ((Boolean)TalleTor.Constants.LoginUserOptions.InclusiveInSales)
            {
                _viewModel._headerData.Inclusive = true;
            }
            if ((Boolean)TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                // With RMA on and neither row-wise barcode option set, products are entered
                // through serial numbers rather than typed in the grid, so the product columns
                // become read-only and the unique and RMA columns are hidden.
                if (!TalleTor.Constants.LoginUserOptions.EnableRowWiseMultipleBarcodes && !TalleTor.Constants.LoginUserOptions.EnableRowWiseSingleBarcode)
                {
                    // The serial number group box is shown only when its stack panel was left
                    // visible by screen configuration.
                    if (spSerialNo.Visibility == Visibility.Visible) gbSerialNo.Visibility = Visibility.Visible;
                    dgtmpProduct.IsReadOnly = true;
                    dgtmpProductAlias.IsReadOnly = true;
                    dgckbIsUnique.Visibility = Visibility.Collapsed;
                    dgtcFtrIsUnique.Visibility = Visibility.Collapsed;
                    dgtmpRMA.Visibility = Visibility.Collapsed;
                    dgtmpFtrRMA.Visibility = Visibility.Collapsed;
                }
                // With row-wise single barcode the unique columns are hidden, but the product
                // columns stay editable.
                if (TalleTor.Constants.LoginUserOptions.EnableRowWiseSingleBarcode)
                {
                    dgckbIsUnique.Visibility = Visibility.Collapsed;
                    dgtcFtrIsUnique.Visibility = Visibility.Collapsed;
                }
                // Under RMA the line info column is always read-only, whatever the barcode options
                // are.
                dgtcLineInfo.IsReadOnly = true;
            }
            // Loaded is hooked at the end, so LoadingProcess never runs before this setup has
            // finished.
            this.Loaded += SalesReturnsUC_Loaded;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;

            if ((Boolean)TalleTor.Constants.LoginUserOptions.EnableMasterAlias)
            {
                // The party alias handler is attached only when master aliases are enabled, which
                // matches AssignComboBoxesItemsSource filling the alias list only in that case.
                comboPartyAlias.SelectionChanged += comboPartyAlias_SelectionChanged;
            }
            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;

            DisableGSTName();
        }
        /// <summary>
        /// Assinging the Item sources for ComboBoxes
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            // Branches are loaded first because the party, contra account and loyalty lists below
            // are filtered by the header's current branch.
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.BranchInAccount, MasterType.OtherMaster);
            comboBranch.ItemsSource = _viewModel.BranchList;

            // The option narrows the party list to customer accounts; either way cash, bank and OD
            // accounts are included.
            if ((Boolean)TalleTor.Constants.LoginUserOptions.ShowOnlyCustomersInSales)
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
            else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
            comboParty.ItemsSource = _viewModel.PartyList;

            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.CustomerAccountTypeWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch); //For Contra Account right now CustomerList is used

            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;

            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;

            // These combos bind to lists the view model already holds; if a list is replaced
            // later, the combo keeps the old one until ItemsSource is reassigned.
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboDivision.ItemsSource = _viewModel.DivisionList;
            dgComboColor.ItemsSource = _viewModel.ColorList;
            dgComboSize.ItemsSource = _viewModel.SizeList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            _viewModel.LoyalityAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().AccountsGroup, MasterType.Account, _viewModel._headerData.Branch);

            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            // The without-serial-number product list is loaded only under RMA; otherwise
            // comboWSProduct receives whatever WSProductList the view model already holds.
            if ((Boolean)TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                _viewModel.WSProductList = new List<PrivoLia.CommonMstData>();
                _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            }
            if ((Boolean)TalleTor.Constants.LoginUserOptions.EnableMasterAlias)
            {
                if (TalleTor.Constants.LoginUserOptions.ShowOnlyCustomersInSales)
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.PartyAlias, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.PartyAlias, _viewModel._headerData.Branch);
                comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            }
            comboWSProduct.ItemsSource = _viewModel.WSProductList;
            comboCostCentre.ItemsSource = _viewModel.CostCentresList;
            comboDiscStructure.ItemsSource = _viewModel.DiscStructureList;
            _viewModel.BarCodePolicyList = new MstHelper().GetBarcodePolicyList();
            comboBarcodePolicy.ItemsSource = _viewModel.BarCodePolicyList;

        }
        /// <summary>
        /// Passing MstTypeIds for custom Combo boxes to overcome the problem of Set MasterType Event is not fired
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {

            // Each custom combo gets its master type id explicitly, so opening a master window
            // from the combo knows which master type to create.
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.BranchInAccount);
            comboParty.TypeId = Convert.ToInt32(MstTypeId.CustomerAccountType);
            comboStorageBin.TypeId = Convert.ToInt32(MstTypeId.StorageBin);
            comboContraAccount.TypeId = Convert.ToInt32(MstTypeId.CustomerAccountTypeWithCashBankODAccounts);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.CommonTaxClass);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.CommonPriceList);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.CommonLocation);
            comboVoucherType.TypeId = Convert.ToInt32(MstTypeId.CommonAccVoucherType);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.CommonExecutive);
            comboDivision.TypeId = Convert.ToInt32(MstTypeId.CommonDivision);
            comboAgent.TypeId = Convert.ToInt32(MstTypeId.CommonAgent);
            comboTransporter.TypeId = Convert.ToInt32(MstTypeId.CommonTransport);
            comboCurrency.TypeId = Convert.ToInt32(MstTypeId.CommonMoneyChanger);
            comboExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.CommonExchangeRateType);
            dgComboExecutive.TypeId = Convert.ToInt32(MstTypeId.CommonExecutive);
            comboWSProduct.TypeId = Convert.ToInt32(MstTypeId.ProductInWithOutSerialNo);
            comboCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
            comboDiscStructure.TypeId = Convert.ToInt32(MstTypeId.CommonDiscountStructure);

            // The loyalty account combo gets a literal 1 rather than an MstTypeId value.
            comboLoyalityAccount.TypeId = 1;
        }
        /// <summary>
        /// To Apply default values which are stored in Constants for Configuration Usage
        /// </summary>
        private void ApplyDefaultValues()
        {
            // Copies the values already in the header into the ForConfiguration properties, so
            // those properties start out equal to the current FillBalance and TaxClass.
            _viewModel._headerData.FillBalanceForConfiguration = _viewModel._headerData.FillBalance;
            _viewModel._headerData.TaxClassForConfiguration = _viewModel._headerData.TaxClass;
        }

        /// <summary>
        /// Disable GST Name
        /// </summary>
        private void DisableGSTName()
        {
            // When the option is off, the headers defined in XAML are kept unchanged.
            if (TalleTor.Constants.LoginUserOptions.DisableGSTName)
            {
                dgtcVATRate.Header = "VAT Rate";
                dgtcVAT.Header = "VAT";
                dgtcVATInCC.Header = "VST In CC";
            }
        }
        /// <summary>
        /// Setting Mst Type Ids to custom labels For Configuration Screen 
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            // Branch, party, location, storage bin, round-off and loyalty labels use numeric
            // literals, while the other labels convert MstTypeId values.
            lblBranch.TypeId = 7;
            if ((Boolean)TalleTor.Constants.LoginUserOptions.ShowOnlyCustomersInSales)
                lblParty.TypeId = 22;//Customer
            else
                lblParty.TypeId = 5;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.CustomerAccountTypeWithCashBankODAccounts);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.CommonTaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.CommonPriceList);
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.CommonAccVoucherType);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.CommonExecutive);
            lblDivision.TypeId = Convert.ToInt32(MstTypeId.CommonDivision);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.CommonAgent);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.CommonTransport);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.CommonMoneyChanger);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.CommonExchangeRateType);
            lblRoundoffType.TypeId = 10;
            lblLoyalityAccount.TypeId = 1;
            lblWSProduct.TypeId = Convert.ToInt32(MstTypeId.ProductInWithOutSerialNo);
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
            lblDiscStructure.TypeId = Convert.ToInt32(MstTypeId.CommonDiscountStructure);
            lblBarcodePolicy.TypeId = Convert.ToInt32(MstTypeId.BarCodePolicy);

        }
        /// <summary>
        /// To Apply screen configuration based on the menuId and UserRoleId
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            // The configuration is looked up by menu item and the logged-in user's role, so
            // different roles can see differently arranged screens.
            XElement screenConfigData = ch.GetScreenConfigurationData(_fmData.MenuItemId, TalleTor.Constants.LoginUserSession._userRoleId);
            if(screenConfigData != null && screenConfigData.Attribute("SendSMS") != null)
            {
                // The attribute text is parsed as an integer before becoming a Boolean, so "1"
                // gives true and "0" gives false, while a non-numeric value throws
                // FormatException.
                sendSMS = Convert.ToBoolean(Convert.ToInt32(screenConfigData.Attribute("SendSMS").Value));
            }
            if (screenConfigData != null && screenConfigData.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(screenConfigData.Attribute("SendEmail").Value));
            }
            // An element with no child elements takes the else branch, so the helpers are still
            // called with empty lists and the panels get their default arrangement.
            if (screenConfigData != null && screenConfigData.HasElements)
            {
                foreach (XElement xInfo in screenConfigData.Elements())
                {
                    if (xInfo.Name.ToString() == "Header")
                    {
                        List<XElement> sourceElements = xInfo.Elements().ToList();
                        // The same Header elements are applied to the header, serial number and
                        // summary panels; the summary panel binds to the footer data instead of
                        // the header data.
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(sourceElements, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(sourceElements, _viewModel._headerData, wpSerialNo);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(sourceElements, _viewModel._footerData, wpSummary);
                        ch.GetTopFieldsConfiguraion(sourceElements, wpVoucherDisplay);
                        int visibleColumnCount = 0;
                        // The foreach casts every child of wpHeader to StackPanel, so each child
                        // must be a StackPanel or an InvalidCastException is thrown.
                        foreach (StackPanel stp in wpHeader.Children)
                        {
                            if (stp.Visibility == Visibility.Visible)
                            {
                                visibleColumnCount += 1;
                            }
                        }
                        // The visible header count must be taken after configuration has set
                        // visibility, since that count drives the height chosen in the adjustment
                        // method.
                        SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);
                    }
                    else if (xInfo.Name.ToString() == "Body")
                    {
                        // userRequiredBodyDict is passed by reference, so the helper may fill it
                        // with the body fields the configuration marks as required.
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, (XElement)xInfo, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {

                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpSerialNo);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._footerData, wpSummary);
                // A null body element is passed when no configuration exists, letting the helper
                // apply its default body layout.
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
        }
        /// <summary>
        /// Adjust the headers maximum height due to Screen configuration
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {

            // Summary Stackpanel's visible count
            int summeryColumnCount = SummeryHSCount();

            // The header ranges do not overlap (over 18, 16 to 18, 13 to 15, 10 to 12), so at most
            // one height applies. For example, 17 visible header panels with 5 visible summary
            // panels gives 220.
            if (visibleColumnCount > 18 && summeryColumnCount < 7)
            {
                wpHeader.MaxHeight = 260;
            }

            if (visibleColumnCount > 15 && visibleColumnCount < 19 && summeryColumnCount < 7)
            {

                wpHeader.MaxHeight = 220;

            }
            // Each lower band also needs fewer visible summary panels, so 14 header panels with 6
            // summary panels matches no band and MaxHeight keeps its value.
            if (visibleColumnCount > 12 && visibleColumnCount < 16 && summeryColumnCount < 6)
            {

                wpHeader.MaxHeight = 190;

            }
            if (visibleColumnCount > 9 && visibleColumnCount < 13 && summeryColumnCount < 5)
            {

                wpHeader.MaxHeight = 150;

            }

        }
        /// <summary>
        /// Return Summery visible Item Count
        /// </summary>
        /// <returns></returns>
        private int SummeryHSCount()
        {
            int visibleColumnCount = 0;
            // Like the header count, this cast requires every child of wpSummary to be a
            // StackPanel.
            foreach (StackPanel stp in wpSummary.Children)
            {
                if (stp.Visibility == Visibility.Visible)
                {
                    visibleColumnCount += 1;
                }
            }
            return visibleColumnCount;
        }

        /// <summary>
        /// Getting Cusotmer For Sale Value
        /// </summary>
        private void GetCustomerLoyalityPointsDef()
        {
            // The request sends the header date in yyyyMMdd form, so the stored procedure returns
            // the loyalty definition that applies on that date.
            XElement xRoot = new XElement("Data",
                                       new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd)
                                       );
            string report = dch.GetResultFromDataBase(SPName.FN_GET_CUSTOMER_LOYALITY_POINT.ToString(), xRoot, TransType.CustomerLoyalityPoints.ToString());
            // An empty or null result leaves the loyalty definition data unchanged.
            if (!string.IsNullOrEmpty(report))
            {
                XElement _xRoot = XElement.Parse(report);
                // Each child overwrites the same fields, so when several rows are returned the
                // last one wins.
                foreach (XElement _xd in _xRoot.Elements())
                {
                    // ForSaleValue, Points, MinPoints and PointValue must all be present because
                    // .Value on a missing attribute throws NullReferenceException; only
                    // MaxRedimPoints is optional.
                    _viewModel._loyalityPointsDefData.AmountValue = Convert.ToDecimal(_xd.Attribute("ForSaleValue").Value);
                    _viewModel._loyalityPointsDefData.Points = Convert.ToDecimal(_xd.Attribute("Points").Value);
                    _viewModel._loyalityPointsDefData.MinimumPoints = Convert.ToDecimal(_xd.Attribute("MinPoints").Value);
                    _viewModel._loyalityPointsDefData.PointsValue = Convert.ToDecimal(_xd.Attribute("PointValue").Value);
                    if (_xd.Attribute("MaxRedimPoints") != null) _viewModel._loyalityPointsDefData.MaxRedimPoints = Convert.ToDecimal(_xd.Attribute("MaxRedimPoints").Value);
                }
            }
        }

        /// <summary>
        /// To process the loading screen operation
        /// </summary>
        private void LoadingProcess()
        {
            //To display the voucher series
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            //Give focus on Branch control
            ch.ControlFocusApplying(wpHeader);
            //To trigger Product and Vat Rate's data Validation Rule
            ch.TransactionsUCComboBoxFocusAfterMasterCreation();
            
            // The product combo focus targets the last body row, index count - 1, and is skipped
            // when the grid has no rows.
            int count = _viewModel._bodyDataSource.Count;
            if (count > 0) ch.TransactionsUCProductComboBoxFocusAfterMasterCreation(dgBody, count - 1);



            // An edit requested through the session opens only on the first load of this instance,
            // because the local flag is set right after it runs.
            if (LoginUserSession.editTransactionFromReport && !editTransactionFromReport)
            {
                DoEditMechanism(LoginUserSession.voucherSeries, LoginUserSession.voucherNo);
                // Focus is applied again after loading the voucher, since DoEditMechanism fills
                // the header controls again.
                ch.ControlFocusApplying(wpHeader);
                editTransactionFromReport = true;
            }
            // This runs on every load, after any session-driven edit has been handled.
            ScreenLoadingFromReport();
        }
        /// <summary>
        /// To process the loading screen from other tabs
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            //Loading the Screen from the Reports based on LoadingStatus means(Edit,View, Print)
            List<string> loadingstatus = rh.ScreenLoadingFromReport(_fmData);
            // The list is read as [voucher series, voucher number, status], so fewer than three
            // items does nothing. Item 1 must be numeric or Convert.ToInt32 throws, and any status
            // other than the four listed is ignored.
            if (loadingstatus != null && loadingstatus.Count > 2)
            {
                if (loadingstatus[2] == "Edit")
                {
                    EditMechanism(loadingstatus[0], Convert.ToInt32(loadingstatus[1]));

                }
                else if (loadingstatus[2] == "View")
                {
                    ViewMechanism(loadingstatus[0], Convert.ToInt32(loadingstatus[1]));
                    // After a view, the save and edit commands are hidden through a new
                    // ReportHelper so the loaded voucher stays read-only on screen.
                    new ReportHelper().HideSaveAndEditTransactionOnView(this);
                }
                else if (loadingstatus[2] == "Print")
                {
                    ReprintMechanism(loadingstatus[0], Convert.ToInt32(loadingstatus[1]));
                }
                else if (loadingstatus[2] == "Delete")
                {
                    DeleteMechanism(loadingstatus[0], Convert.ToInt32(loadingstatus[1]));
                }
            }
        }

        #region ITransaction Members

        public int TransID { get; set; }

        public string TransName { get; set; }

        public int SaveTransaction()
        {
            // The e-invoice flag is checked first, so when both flags equal 1 only the e-invoice
            // save runs.
            if (_viewModel._headerData.IsEInvoice.Equals(1))
            {
                // The async save is started but not awaited, so 1 is returned before it completes
                // and its real result is carried only by the task.
                Task<int> taskSave = SaveTransactionProcessForEInv();
                return 1;
            }
            else if (_viewModel._headerData.IsEWaybill.Equals(1))
            {
                Task<int> taskSave = SaveTransactionProcessForEWayBill();
                return 1;
            }
            else
            {
                // Only the ordinary path returns the synchronous save result to the caller.
                return SaveTransactionProcess();
            }
        }

        public void EditTransaction()
        {
            EditTransactionProcess();
        }

        public void PrintDesignTransaction()
        {
            PrintDesignTransactionProcess();
        }

        public Boolean PrintTransaction()
        {
            if (_viewModel._headerData.IsEInvoice.Equals(1))
            {
                // As in SaveTransaction, the e-invoice and e-way bill prints are started without
                // awaiting, and true is returned at once.
                Task<bool > taskPrint = PrintTransactionProcessForEInv();
                return true;
            }
            else if (_viewModel._headerData.IsEWaybill.Equals(1))
            {
                Task<bool> taskPrint = PrintTransactionProcessForEWayBill();
                return true;
            }
            else
            {
                return PrintTransactionProcess();
            }
        }
        public Boolean ReprintTransaction()
        {
            return ReprintTransactionProcess();
        }
        public Boolean ConfigureTransaction()
        {
            return ConfigureTransactionProcess();
        }

        public Boolean ValidTransaction()
        {
            return ValidTransactionProcess();

        }

        public void RefreshTransaction()
        {
            // Refresh and clear are both passed to the configuration helper together with the menu
            // data, which handles reopening the menu.
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        public int CancelTransaction()
        {
            // CancelTransaction, DeleteTransaction and ImportTransaction each return 1 whatever
            // the called mechanism does.
            CancelMechanism();
            return 1;
        }

        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {

            // The statement is requested with the SalesInvoice menu item id along with this
            // screen's menu data.
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.SalesInvoice, _fmData);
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
            // The lock days come from the menu data, while the returned date is the header's
            // current transaction date.
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #endregion


    }
}
