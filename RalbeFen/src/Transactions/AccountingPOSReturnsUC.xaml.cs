/*
 * Runs a WPF point-of-sale returns voucher screen. The menu-data constructor creates a view model
 * and a set of helper objects, binds the article, header, summary, body and footer areas to the
 * view model, and fills the combo boxes. It then applies the role-based screen configuration and
 * wires the selection and focus handlers. When the control loads, it shows the last voucher
 * number, sets the first focus and, if a report opened it, runs edit, view, reprint or delete for
 * the voucher the report supplied. The ITransaction members are what the host calls; most of them
 * only hand off to a matching Process or Mechanism method. The bool constructor builds no view
 * model and only assigns type ids to the labels.
 */
using DevExpress.XtraPrinting;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    public partial class AccountingPOSReturnsUC : UserControl, ITransaction
    {

        #region PreiviousCode

        /// <summary>
        /// Still empty when PrepareConstructorObjects passes it to the AccountingPOSViewModel
        /// constructor, so the view model starts with an empty series.
        /// </summary>
        string _voucherSeries = string.Empty;
        string editedVoucherSeries = string.Empty;
        bool editMode = false;
        /// <summary>
        /// Both flags stay false unless the screen configuration carries a SendSMS or SendEmail
        /// attribute (see ApplyingScreenConfiguration).
        /// </summary>
        bool sendSMS = false;
        bool sendEmail = false;
        XElement screenConfigXElement = new XElement("Data");
        bool isBarcodeGenerate = false;
        int barcodeInstNo = 0;
        public bool isReposting = false;
        bool reprintClicked = false;
        /// <summary>
        /// InitializeComponent has to run first, because the named controls used by
        /// PrepareConstructorObjects are null until then. _fmData has to be assigned before the
        /// call, because that method reads its menu ids, last voucher values and lock data.
        /// </summary>
        public AccountingPOSReturnsUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();

        }

        /// <summary>
        /// Creates no view model, helpers, bindings or Loaded handler, so this instance only
        /// carries labels whose type ids are set.
        /// </summary>
        public AccountingPOSReturnsUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }
        /// <summary>
        /// Attached only by PrepareConstructorObjects, so it fires for controls built through the
        /// menu-data constructor.
        /// </summary>
        private void AccountingPOSReturnsUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }

        private void PrepareConstructorObjects()
        {
            // Created before anything else in this method, because every DataContext, ItemsSource
            // and list assignment below reads from this view model.
            _viewModel = new AccountingPOSViewModel( _fmData.BaseMenuItemId, _fmData.MenuItemId, _voucherSeries, LoginUserSession._userId);
            ch = new ConfigurationHelper();
            tvh = new TrailVersionHelper();
            abh = new AccountBarcodeHelper();
            lh = new ListHelper();
            dch = new DataConnHelper();
            rh = new ReportHelper();
            sh = new SequenceHelper();
            msh = new MSGHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            tch = new TransCommonHelper();
            userRequiredBodyDict = new Dictionary<string, string>();


            wpArticle.DataContext = _viewModel._articlesData;
            wpHeader.DataContext = _viewModel._headerData;

            // Runs after the header DataContext is set. It filters the party, sales, cash and
            // loyalty lists by _headerData.Branch as it stands at this moment.
            ComboBoxesItemSources();

            wpCollection.DataContext = _viewModel._summaryData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            comboArticle.SelectionChanged += new SelectionChangedEventHandler(comboArticle_SelectionChanged);
            txtQty.GotFocus += new RoutedEventHandler(txtQty_GotFocus);
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            dgBody.LoadingRow += dgArticles_LoadingRow;
            dgBody.PreviewKeyDown += dgArticles_PreviewKeyDown;
            wpVoucherDisplay.DataContext = _viewModel._summaryData;
            // Builds the display text for the previous voucher from the menu data's last series
            // and number; LoadingProcess later shows it.
            _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            dgFooter.ItemsSource = _viewModel._summaryDataSource;
            comboBranch.SelectionChanged += new SelectionChangedEventHandler(comboBranch_SelectionChanged);
            comboLocation.SelectionChanged += new SelectionChangedEventHandler(comboLocation_SelectionChanged);
            comboParty.SelectionChanged += new SelectionChangedEventHandler(comboParty_SelectionChanged);
            // Runs after dgBody and dgFooter have their ItemsSource, because the Body
            // configuration adjusts those grids' columns. It also ends by reassigning every
            // combo's items source.
            ApplyingScreenConfiguration();
            // Copied after configuration, so it records the FillBalance value as it stands once
            // the configuration has been applied.
            _viewModel._summaryData.FillBalanceForConfiguration = _viewModel._summaryData.FillBalance;
            // Applies the sequence-wise body settings to the same grids after the advanced body
            // configuration has run on them.
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);
            comboSalesAccount.SelectionChanged += new SelectionChangedEventHandler(comboSalesAccount_SelectionChanged);
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            //enabling loyality points features
            if(LoginUserOptions.EnableLoyalityPoints)
            {
                // Replaces the branch-filtered loyalty account list built in ComboBoxesItemSources
                // with a top-50 lookup from the accounts group.
                _viewModel.LoyalityAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Common);
                // Needs the header date, which must already be bound, because the loyalty
                // definition is requested for that date.
                GetCustomerLoyalityPointsDef();
                
            }
            if (LoginUserOptions.InclusiveInSales)
            {
                // Only switches Inclusive on; when the option is off, the summary keeps whatever
                // value it already had.
                _viewModel._summaryData.Inclusive = true ;
            }

            EnableTransactionLevelProductAttributes();
            this.Loaded += AccountingPOSReturnsUC_Loaded;
            if (LoginUserOptions.EnableSchemes)
            {
                spBillwiseScheme.Visibility = Visibility.Visible;
            }
            // Subscribed whether or not schemes are enabled. Without schemes the panel stays as
            // declared and the combo receives no items source here.
            comboBillwiseScheme.SelectionChanged += comboBillwiseScheme_SelectionChanged;
            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;
            // Runs last among the label changes, so the VAT wording overrides any header text set
            // earlier.
            DisableGSTName();


        }

        private void ComboBoxesItemSources()
        {
            // Branches are loaded without a branch filter, while the party and account lists below
            // depend on the branch currently in the header.
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase((TalleTor.LandevelEnums.MstTypeId)1101, (TalleTor.LandevelEnums.MasterType)MasterType.Header);
            _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroup, MasterType.Common, _viewModel._headerData.Branch);
            _viewModel.SalesAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SalesAccountsGroup, MasterType.Common, _viewModel._headerData.Branch);
            _viewModel.CashAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CashAccountsGroup, MasterType.Common, _viewModel._headerData.Branch);
            _viewModel.LoyalityAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().AccountsGroup, MasterType.Common, _viewModel._headerData.Branch);
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;

            // The empty list is immediately replaced by the helper's product list, so the property
            // never stays empty unless the helper returns an empty list.
            _viewModel.WSProductList = new List<CommonMstData>();
                _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);

            if (LoginUserOptions.EnableSchemes)
            {
                // Schemes are loaded and bound only when the option is on; otherwise SchemesList
                // keeps its prior value.
                _viewModel.SchemesList = GetApplicableBillwiseSchemes();
                comboBillwiseScheme.ItemsSource = _viewModel.SchemesList;
            }

            _viewModel.BarCodePolicyList = new MstHelper().GetBarcodePolicyList();

            // Lists not filled in this method, such as TaxClassList or SizeList, are passed as
            // whatever the view model already holds. The round-off combo is not in the map because
            // it was bound directly above.
            Dictionary<ComboBox, IEnumerable<object>> comboBoxAndItemSourceDictionary = GetComboBoxAndRelativeLists();
            new TransCommonHelper().AssignItemsSourceToComboBoxes(comboBoxAndItemSourceDictionary);
        }

        /// <summary>
        /// Gives each custom combo the master type id of the list it shows. The round-off combo
        /// takes its id from the Common1038 enum rather than from MstTypeId.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.Branch);
            comboParty.TypeId = Convert.ToInt32(MstTypeId.Customer);

            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            comboCashAccount.TypeId = Convert.ToInt32(MstTypeId.CashAccount);
            comboSalesAccount.TypeId = Convert.ToInt32(MstTypeId.SalesAccount);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.Location);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            comboHeaderExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            comboDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DiscStructure);
            comboRoundoffType.TypeId = Convert.ToInt32((int)Common1038.RoundoffTypes);
            comboCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            comboExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);

        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, so each combo may appear
        /// only once. Location and round-off combos are not included.
        /// </summary>
        private Dictionary<ComboBox, IEnumerable<object>> GetComboBoxAndRelativeLists()
        {
            Dictionary<ComboBox, IEnumerable<object>> comboBoxAndItemSourceDictionary = new Dictionary<ComboBox, IEnumerable<object>>();
            comboBoxAndItemSourceDictionary.Add(comboBranch, _viewModel.BranchList);
            comboBoxAndItemSourceDictionary.Add(comboParty, _viewModel.PartyList);
            comboBoxAndItemSourceDictionary.Add(comboSalesAccount, _viewModel.SalesAccountList);
            comboBoxAndItemSourceDictionary.Add(comboCashAccount, _viewModel.CashAccountList);
            comboBoxAndItemSourceDictionary.Add(comboLoyalityAccount, _viewModel.LoyalityAccountList);
            comboBoxAndItemSourceDictionary.Add(comboTaxClass, _viewModel.TaxClassList);
            comboBoxAndItemSourceDictionary.Add(comboPriceList, _viewModel.PriceListList);
            comboBoxAndItemSourceDictionary.Add(comboExecutive, _viewModel.ExecutiveList);
            comboBoxAndItemSourceDictionary.Add(comboHeaderExecutive, _viewModel.HeaderExecutiveList);
            comboBoxAndItemSourceDictionary.Add(comboSize, _viewModel.SizeList);
            comboBoxAndItemSourceDictionary.Add(comboColor, _viewModel.ColorList);
            comboBoxAndItemSourceDictionary.Add(comboDiscStructure, _viewModel.DiscStructureList);
            comboBoxAndItemSourceDictionary.Add(comboArticle, _viewModel.WSProductList);
            comboBoxAndItemSourceDictionary.Add(comboCurrency, _viewModel.CurrencyList);
            comboBoxAndItemSourceDictionary.Add(comboExchangeRateType, _viewModel.ExchangeRateTypeList);
            comboBoxAndItemSourceDictionary.Add(comboBarcodePolicy, _viewModel.BarCodePolicyList);
            return comboBoxAndItemSourceDictionary;
        }

        /// <summary>
        /// Each view-model list is replaced by the helper's result for its combo, so the view model
        /// and the combos stay in step after configuration. Barcode policy goes through a separate
        /// helper method.
        /// </summary>
        private void ReassignComboBoxItemsSource()
        {
            _viewModel.BranchList = tch.GetItemsSourceByGivenComboCommonMst(comboBranch, _viewModel.BranchList);
            _viewModel.PartyList = tch.GetItemsSourceByGivenComboCommonMst(comboParty, _viewModel.PartyList);
            _viewModel.SalesAccountList = tch.GetItemsSourceByGivenComboCommonMst(comboSalesAccount, _viewModel.SalesAccountList);
            _viewModel.CashAccountList = tch.GetItemsSourceByGivenComboCommonMst(comboCashAccount, _viewModel.CashAccountList);
            _viewModel.LoyalityAccountList = tch.GetItemsSourceByGivenComboCommonMst(comboLoyalityAccount, _viewModel.LoyalityAccountList);
            _viewModel.TaxClassList = tch.GetItemsSourceByGivenComboCommonMst(comboTaxClass, _viewModel.TaxClassList);
            _viewModel.PriceListList = tch.GetItemsSourceByGivenComboCommonMst(comboPriceList, _viewModel.PriceListList);
            _viewModel.ExecutiveList = tch.GetItemsSourceByGivenComboCommonMst(comboExecutive, _viewModel.ExecutiveList);
            _viewModel.HeaderExecutiveList = tch.GetItemsSourceByGivenComboCommonMst(comboHeaderExecutive, _viewModel.HeaderExecutiveList);
            _viewModel.SizeList = tch.GetItemsSourceByGivenComboCommonMst(comboSize, _viewModel.SizeList);
            _viewModel.ColorList = tch.GetItemsSourceByGivenComboCommonMst(comboColor, _viewModel.ColorList);
            _viewModel.DiscStructureList = tch.GetItemsSourceByGivenComboCommonMst(comboDiscStructure, _viewModel.DiscStructureList);
            _viewModel.WSProductList = tch.GetItemsSourceByGivenComboCommonMst(comboArticle, _viewModel.WSProductList);
            _viewModel.CurrencyList = tch.GetItemsSourceByGivenComboCommonMst(comboCurrency, _viewModel.CurrencyList);
            _viewModel.ExchangeRateTypeList = tch.GetItemsSourceByGivenComboCommonMst(comboExchangeRateType, _viewModel.ExchangeRateTypeList);
            _viewModel.BarCodePolicyList = tch.GetItemsSourceByGivenComboBarcodePolicyMst(comboBarcodePolicy, _viewModel.BarCodePolicyList);
        }

        /// <summary>
        /// Columns collapse only when RMA is on and garments, footwear and transaction-level
        /// attributes are all off. For example, RMA on with footwear on leaves all ten columns as
        /// declared.
        /// </summary>
        private void EnableTransactionLevelProductAttributes()
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (!LoginUserOptions.EnableGarments)
                {
                    if (!LoginUserOptions.EnableFootwear)
                    {
                        if (!LoginUserOptions.EnableTransactionLevelProductAttributes)
                        {
                            dgtcConsignmentNo.Visibility = Visibility.Collapsed;
                            dgtcFtrConsignmentNo.Visibility = Visibility.Collapsed;
                            dgtcPartNo2.Visibility = Visibility.Collapsed;
                            dgtcFtrPartNo2.Visibility = Visibility.Collapsed;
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
        /// When the option is off, nothing changes and the labels and headers keep their declared
        /// text.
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
        /// Reached from the configuration constructor. Party uses the Customer form id when
        /// ShowOnlyCustomersInSales is set and the Party form id otherwise; the loyalty and
        /// round-off labels get literal ids.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = (int)MstTypeIdForForms.Branch;
            lblLocation.TypeId = (int)MstTypeIdForForms.Location;
            lblStorageBin.TypeId = (int)MstTypeIdForForms.StorageBin;
            lblHeaderExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblColor.TypeId = Convert.ToInt32(MstTypeId.ProductColor);
            lblSize.TypeId = Convert.ToInt32(MstTypeId.ProductSize);
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                lblParty.TypeId = (int)MstTypeIdForForms.Customer;
            else
                lblParty.TypeId = (int)MstTypeIdForForms.Party;
            lblSalesAccount.TypeId = Convert.ToInt32(MstTypeId.SalesAccount);
            lblCashAccount.TypeId = Convert.ToInt32(MstTypeId.CashAccount);
            lblLoyalityAccount.TypeId = 1;
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
            lblDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DiscStructure);
            lblRoundoffType.TypeId = 10;
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            lblBarcodePolicy.TypeId = Convert.ToInt32(MstTypeId.BarcodePolicy);
        }

        private void GetCustomerLoyalityPointsDef()
        {
            // The request carries only the header date, formatted by DateAsyyyyMMdd, as an
            // attribute of a Data element.
            XElement xmlToGetCustomerLoyalityPointsDef = new XElement("Data", new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd));
            string xmlAsStringGetCustomerLoyalityPointsDef = dch.GetResultFromDataBase(SPName.sp_GetCustomerLoyalityPointsDef.ToString(), 
                xmlToGetCustomerLoyalityPointsDef, TransType.LoyalityPointsDefinition.ToString());
            // A null or empty result leaves every field of the loyalty definition unchanged.
            if (!string.IsNullOrEmpty(xmlAsStringGetCustomerLoyalityPointsDef))
            {
                XElement xmlGetCustomerLoyalityPointsDef = XElement.Parse(xmlAsStringGetCustomerLoyalityPointsDef);
                // Every child element writes to the same single definition object, so with several
                // rows the last row's values win.
                foreach (XElement loyalityPointsDef in xmlGetCustomerLoyalityPointsDef.Elements())
                {
                    // ForSaleValue, Points, MinPoints and PointValue are read without a null
                    // check, so a row missing one of them throws NullReferenceException.
                    // MaxRedimPoints is optional.
                    _viewModel._loyalityPointsDefData.AmountValue = Convert.ToDecimal(loyalityPointsDef.Attribute("ForSaleValue").Value);
                    _viewModel._loyalityPointsDefData.Points = Convert.ToDecimal(loyalityPointsDef.Attribute("Points").Value);
                    _viewModel._loyalityPointsDefData.MinimumPoints = Convert.ToDecimal(loyalityPointsDef.Attribute("MinPoints").Value);
                    _viewModel._loyalityPointsDefData.PointsValue = Convert.ToDecimal(loyalityPointsDef.Attribute("PointValue").Value);
                    if (loyalityPointsDef.Attribute("MaxRedimPoints") != null)
                        _viewModel._loyalityPointsDefData.MaxRedimPoints = Convert.ToDecimal(loyalityPointsDef.Attribute("MaxRedimPoints").Value);
                }
            }
        }
        private void ApplyingScreenConfiguration()
        {
            XElement tmpConfig;

            // Looked up by menu item and the user's role. A null result skips all settings but
            // still leads to ReassignComboBoxItemsSource at the end.
            tmpConfig = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (tmpConfig != null)
                if (tmpConfig.Attribute("SendSMS") != null)
                {
                    // The attribute is parsed as an integer and then converted, so "0" gives false
                    // and any other number, for example "1" or "2", gives true. A non-numeric
                    // value throws FormatException.
                    sendSMS = Convert.ToBoolean(Convert.ToInt32(tmpConfig.Attribute("SendSMS").Value));
                }
            if (tmpConfig != null)
                if (tmpConfig.Attribute("SendEmail") != null)
                {
                    sendEmail = Convert.ToBoolean(Convert.ToInt32(tmpConfig.Attribute("SendEmail").Value));
                }
            if (tmpConfig != null && tmpConfig.HasElements)
            {
                foreach (XElement xe in tmpConfig.Elements())
                {
                    if (xe.Name.ToString() == "Header")
                    {
                        // The same Header element list is applied to each panel in turn; the New
                        // variant is used for some panels and for the header and summary data.
                        List<XElement> configurationElelementList = xe.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configurationElelementList, _viewModel._articlesData, wpColorSizeQty);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(configurationElelementList, _viewModel._articlesData, wpProductDesc);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configurationElelementList, _viewModel._articlesData, wpBarcode);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configurationElelementList, _viewModel._articlesData, wpNSBarcode);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configurationElelementList, _viewModel._articlesData, wpImage);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configurationElelementList, _viewModel._articlesData, wpAgainstInvNo);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configurationElelementList, _viewModel._articlesData, wpArticleHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(configurationElelementList, _viewModel._articlesData, wpDescriptionExecutive);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(configurationElelementList, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(configurationElelementList, _viewModel._summaryData, wpCollection);
                        ch.GetTopFieldsConfiguraion(configurationElelementList, wpVoucherDisplay);
                        // Reads IsRequired without a null check, so a header element lacking that
                        // attribute throws. Only the exact value "1" counts as required.
                        List<XElement> requiredElementList = (from x in configurationElelementList
                                                              where x.Attribute("IsRequired").Value.Equals("1")
                                                              select x).ToList();
                        // ToList never returns null, so only the Count test decides. The required
                        // column names are appended to the view model's list, not replacing it.
                        if (requiredElementList != null && requiredElementList.Count > 0)
                        {
                            _viewModel._articleUserDefinedRequiredList.AddRange((from x in requiredElementList
                                                                                 select x.Attribute("ColumnName").Value).ToList());
                        }
                    }
                    else if (xe.Name.ToString() == "Body")
                    {
                        // Reset before every Body element, so the helper fills a fresh dictionary
                        // by ref. If there are several Body elements, only the last one's entries
                        // remain.
                        userRequiredBodyDict = new Dictionary<string, string>();
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, xe, ref userRequiredBodyDict);
                    }
                }
            }
            // Runs even when no configuration was found.
            ReassignComboBoxItemsSource();
        }


        private void LoadingProcess()
        {
            // Shows the last voucher number computed in PrepareConstructorObjects, then sets the
            // first focus in the article panel before any report-driven action runs.
            vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);
            ch.ControlFocusApplying(wpArticle);
            ScreenLoadingFromReport();
        }
        private void ScreenLoadingFromReport()
        {
            // Expects at least three entries: the first is passed as text, the second is parsed as
            // an integer (a non-numeric value throws FormatException), and the third names the
            // action. Lists with fewer entries, and unknown action names, do nothing.
            List<string> reportValueList = rh.ScreenLoadingFromReport(_fmData);
            if (reportValueList != null && reportValueList.Count > 2)
            {
                if (reportValueList[2] == "Edit")
                {
                    EditMechanism(reportValueList[0], Convert.ToInt32(reportValueList[1]));

                }
                else if (reportValueList[2] == "View")
                {
                    ViewMechanism(reportValueList[0], Convert.ToInt32(reportValueList[1]));
                    // View mode additionally hides the save and edit actions after the voucher is
                    // shown.
                    rh.HideSaveAndEditTransactionOnView(this);
                }
                else if (reportValueList[2] == "Print")
                {
                    ReprintMechanism(reportValueList[0], Convert.ToInt32(reportValueList[1]));
                }
                else if (reportValueList[2] == "Delete")
                {
                    DeleteMechanism(reportValueList[0], Convert.ToInt32(reportValueList[1]));
                }
            }
        }
        #endregion PreiviousCode

        #region ITransaction

        public int TransID { get; set; }

        public string TransName { get; set; }




        /// <summary>
        /// Returns whatever SaveTransactionProcess returns; the host receives that integer
        /// unchanged.
        /// </summary>
        public int SaveTransaction()

        { 
            return SaveTransactionProcess();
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
            // Delegates the refresh to the configuration helper with this screen's menu data; this
            // control's own fields are left unchanged here.
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }


        public void ClearTransaction()
        {
            ClearTransactionProcess();
        }
        /// <summary>
        /// Always reports 1 to the host, whatever CancelMechanism does.
        /// </summary>
        public int CancelTransaction()
        {

            CancelMechanism();
            return 1;
        }

        public int DeleteTransaction()
        {
            // Uses the parameterless overload, unlike the report path, which passes the first
            // entry and the parsed number. The result is always 1.
            DeleteMechanism();
            return 1;
        }

        public int ImportTransaction()
        {
            return 1;
        }


        public int GenerateStatementOfTransaction()
        {
            // The statement is generated against the sales report menu id, together with this
            // screen's menu data.
            ch.GenerateStatementOfRequiredTransaction(TalleTor.LandevelEnums.MenuItemId.SalesReport, _fmData);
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

        /// <summary>
        /// The lock days come from the menu data and the date from the header. A caller can compare
        /// the voucher date against the allowed window using both values.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }


        #endregion ITransaction
    }
}
