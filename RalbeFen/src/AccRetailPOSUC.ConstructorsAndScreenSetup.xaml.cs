/*
 * Builds the retail point-of-sale screen. The main constructor stores the menu data.
 * PrepareConstructorObjects then creates the helpers and the view model, binds the header, summary
 * and grid sources, and fills the combo boxes from the database using the header Branch. It also
 * applies login options, user rights, last-bill details and scheme data. The order of steps
 * matters: the view model must exist before any binding or combo loading, and soFreeProXEleList is
 * created just before GetSchemesData appends to it. A second constructor, used for configuration,
 * only loads the XAML and sets label type ids.
 */
using GarlaRex;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ValdaVio;
using FenlaTra;
using ZendaVan;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = PrivoLia.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccRetailPOSUC.xaml
    /// </summary>
    public partial class AccRetailPOSUC : UserControl
    {
        /// <summary>
        /// Starts empty and is passed unchanged to the view model constructor in
        /// PrepareConstructorObjects.
        /// </summary>
        string _voucherSeries = string.Empty;
        string editedVoucherSeries = string.Empty;
        private bool editMode = false;
        private bool sendSMS = false;
        private bool sendEmail = false;
        private bool isCtrlKeyDown = false;
        private bool editDone = false;
        private bool deleteDone = false;
        private bool reprintDone = false;
        /// <summary>
        /// Holds the raw result text for scheme type 2 from GetSchemesData, stored unparsed. It
        /// stays empty when product-wise schemes are off.
        /// </summary>
        private string discSchemeData = string.Empty;
        /// <summary>
        /// Holds the raw result text for scheme type 3 from GetSchemesData. Like discSchemeData, it
        /// is stored unparsed and stays empty when product-wise schemes are off.
        /// </summary>
        private string comboSchemeDataNew = string.Empty;
        bool issplittable = false;
        bool atEditMode = false;
        /// <summary>
        /// _fmData must be assigned before PrepareConstructorObjects runs. That method reads
        /// BaseMenuItemId to build the view model, and ApplyUserRights reads the Can* rights from
        /// it.
        /// </summary>
        public AccRetailPOSUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }
        /// <summary>
        /// Loads the XAML and sets label type ids only. It does not create the view model, the
        /// helpers, the bindings or the event handlers that PrepareConstructorObjects sets up.
        /// </summary>
        public AccRetailPOSUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }
        /// <summary>
        /// Focus is moved in Loaded rather than in the constructor because a WPF element cannot
        /// take keyboard focus before it is part of a loaded visual tree.
        /// </summary>
        private void AccRetailPOSUC_Loaded(object sender, RoutedEventArgs e)
        {
            this.txtBarcode.Focus();
        }
        private void PrepareConstructorObjects()
        {
            // Loads the shared resource dictionary by pack URI from the LandevelResourcesLib
            // assembly and applies its DataGridRowIsSelectedStyle entry to the body grid rows.
            this.myStyle = new ResourceDictionary();
            this.myStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/DataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            this.dgBody.RowStyle = (Style)myStyle["DataGridRowIsSelectedStyle"];
            // The helpers are created before any method below that uses them.
            // ComboBoxesItemSources needs lh and ch, GetCustomerLoyalityPointsDef and
            // GetSchemesData need dch, and the splittable barcode list needs abh.
            this._mph = new MasterPropertiesHelper();
            this.ch = new ConfigurationHelper();
            this.lh = new ListHelper();
            this.msh = new MSGHelper();
            this.abh = new AccountBarcodeHelper();
            this.dch = new DataConnHelper();
            this.vsd = new VoucherSeriesNoDisplayHelper();
            this.smh = new SuperMarketHelper();
            this.sbConfigList = new List<SplitableBarcodeConfigurationData>();

            // The view model gets the menu's base id, the AccPOS menu id, the still-empty voucher
            // series and the logged-in user id. Every DataContext and ItemsSource below reads from
            // it, so it must exist first.
            _viewModel = new AccountingPOSViewModelNew(this._fmData.BaseMenuItemId, Convert.ToInt32(MenuItemId.AccPOS), _voucherSeries, LoginUserSession._userId);
            this.userRequiredBodyDict = new Dictionary<string, string>();


            // The panels bind to the same header and summary objects that later lines of this
            // method assign to (Currency, ExchangeRate, UserName, Inclusive).
            this.wpHeader.DataContext = _viewModel._headerData;
            this.wpVoucherDisplay.DataContext = _viewModel._summaryData;
            this.wpSummary.DataContext = _viewModel._summaryData;
            // Combo sources are filled before screen configuration and default values, so they use
            // whatever Branch and PriceList the header holds at this point.
            ComboBoxesItemSources();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._summaryDataSource;
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            ApplyingScreenConfiguration();
            // Replaces the empty list created above with the splittable barcode configuration read
            // through the barcode helper.
            this.sbConfigList = abh.GetSplitableBarcodeConfigurationDataList();

            // Runs after ApplyingScreenConfiguration, so it copies the Party and Customer the
            // header holds once configuration has been applied.
            ApplyDefaultValues();
            this.Loaded += new RoutedEventHandler(AccRetailPOSUC_Loaded);
            this.txtBarcode.PreviewKeyDown += new KeyEventHandler(txtBarcode_PreviewKeyDown);
            this.txtLCardNo.PreviewKeyDown += new KeyEventHandler(txtLCardNo_PreviewKeyDown);
            // Together with ExchangeRate = 1 further down, a new bill starts in the company
            // currency at a one-to-one rate.
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            // With loyalty points on, this replaces the loyalty account list with the top 50
            // accounts of the accounts group, then reads the points rules for the header date.
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                _viewModel.LoyalityAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.AccountsMaster);
                GetCustomerLoyalityPointsDef();
            }
            if (LoginUserOptions.InclusiveInSales)
            {
                this._viewModel._summaryData.Inclusive = true;
            }
            // MRP becomes read-only only when both the RMA and SM options are on. If either is
            // off, the column keeps its declared setting.
            if (LoginUserOptions.EnableRMA)
            {
                if (LoginUserOptions.EnableSM)
                {
                    this.dgtcMRP.IsReadOnly = true;
                }
            }
            // Applies the combo type ids a second time, after screen configuration, with the same
            // values as the earlier call.
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            EnableTransactionLevelProductAttributes();
            this.KeyDown += new KeyEventHandler(AccRetailPOSUC_KeyDown);
            this.KeyUp += new KeyEventHandler(AccRetailPOSUC_KeyUp);
            this._viewModel._headerData.ExchangeRate = 1;

            this.dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            // Without ratio-wise calculations, the change-sale-rate column is collapsed in both
            // the body grid and the footer grid.
            if (!LoginUserOptions.EnableRatioWiseCalculations)
            {
                this.dgtcChangeSaleRate.Visibility = Visibility.Collapsed;
                this.dgtcftrChangeSaleRate.Visibility = Visibility.Collapsed;
            }
            this._viewModel._headerData.UserName = LoginUserSession._userName;
            DisableGSTName();
            if (LoginUserOptions.AdjustSalesOrderValue)
            {
                DoSalesOrderBillsAdjustmentProcess();
            }
            // Reads the last bill summary for the AccPOS menu through the supermarket helper and
            // copies it into the summary data.
            GetLastBillDetailsFromSummaryTable(smh.GetLastBillDetailsFromSummaryTableXElement(Convert.ToInt32(MenuItemId.AccPOS)));
            SetButtonsContent();
            ApplyUserRights();
            // soFreeProXEleList must be created here, before GetSchemesData, because
            // GetSchemesData appends quantity-wise scheme elements to it.
            soFreeProXEleList = new List<XElement>();
            GetSchemesData();
            this.txtSplitableBarcode.PreviewKeyDown += new KeyEventHandler(txtSplitableBarcode_PreviewKeyDown);
        }

        /// <summary>
        /// Copies the current Party and Customer into their configuration counterparts, carrying a
        /// null value over as null.
        /// </summary>
        private void ApplyDefaultValues()
        {
            _viewModel._headerData.PartyForConfiguration = _viewModel._headerData.Party;
            _viewModel._headerData.CustomerForConfiguration = _viewModel._headerData.Customer;
        }

        /// <summary>
        /// Assigns a master type id to each caption label. Branch, Location, Card account, and
        /// Party when customers are not restricted, use bare numbers as they stand. Party switches
        /// to LedgerMaster when only customers are shown in sales.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            this.lblBranch.TypeId = 7;
            this.lblCurrency.TypeId = (int)MstTypeId.Currency;
            this.lblExchangeRateType.TypeId = (int)MstTypeId.ExchangeRateType;
            this.lblLocation.TypeId = 8;
            this.lblStorageBin.TypeId = (int)MstTypeId.StorageBin;
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                this.lblParty.TypeId = (int)MstTypeId.LedgerMaster;
            else
                this.lblParty.TypeId = 5;
            this.lblSalesAccount.TypeId = (int)MstTypeId.SalesAccountMaster;
            this.lblExSalesAccount.TypeId = (int)MstTypeId.SalesAccountMaster;
            this.lblCashAccount.TypeId = (int)MstTypeId.CashAccountMaster;
            this.lblCardAccount.TypeId = 24;
            this.lblCouponAccount.TypeId = (int)MstTypeId.CouponAccounts;
            this.lblLoyalityAccount.TypeId = (int)MstTypeId.AccountsMaster;
            this.lblTaxClass.TypeId = (int)MstTypeId.TaxClass;
            this.lblPriceList.TypeId = (int)MstTypeId.PriceList;
            this.lblHeaderExecutive.TypeId = (int)MstTypeId.Executive;
            this.lblDiscStructure.TypeId = (int)MstTypeId.DiscountStructure;
            this.lblVoucherType.TypeId = (int)MstTypeId.VoucherType;
            this.lblAgent.TypeId = (int)MstTypeId.Agent;
            this.lblTransporter.TypeId = (int)MstTypeId.Transporter;
            this.lblRoundoffType.TypeId = (int)MstTypeId.RoundOffMaster;

        }

        /// <summary>
        /// Loads or attaches the item source of each combo box. Account lists are read from the
        /// database for the current header Branch. Lists such as TaxClassList, PriceListList,
        /// AgentList and DivisionList are taken from the view model as they stand and are not
        /// loaded here.
        /// </summary>
        private void ComboBoxesItemSources()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.BranchMaster, MasterType.NonGroupMaster);
            this.comboBranch.ItemsSource = _viewModel.BranchList;
            // The party group depends on the option: customer accounts plus cash, bank and OD
            // accounts, or all parties plus those accounts.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.AccountsMaster, _viewModel._headerData.Branch);
            }
            else
            {
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.AccountsMaster, _viewModel._headerData.Branch);
            }
            this.comboParty.ItemsSource = _viewModel.PartyList;
            // The sales, cash and card account lists are also filtered by header Branch. The same
            // SalesAccountList later also feeds comboExSalesAccount.
            _viewModel.SalesAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.SalesAccountMaster, MasterType.AccountsMaster, _viewModel._headerData.Branch);
            this.comboSalesAccount.ItemsSource = _viewModel.SalesAccountList;
            _viewModel.CashAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.CashAccountMaster, MasterType.AccountsMaster, _viewModel._headerData.Branch);
            this.comboCashAccount.ItemsSource = _viewModel.CashAccountList;
            _viewModel.CardAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().BankODAssetsAccountsGroup, MasterType.AccountsMaster, _viewModel._headerData.Branch);
            this.comboCardAccount.ItemsSource = _viewModel.CardAccountList;
            this.comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            this.comboPriceList.ItemsSource = _viewModel.PriceListList;
            this.comboHeaderExecutive.ItemsSource = _viewModel.ExecutiveList;
            this.comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            this.comboAgent.ItemsSource = _viewModel.AgentList;
            this.comboTransporter.ItemsSource = _viewModel.TransporterList;
            this.comboDivision.ItemsSource = _viewModel.DivisionList;
            _viewModel.LoyalityAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().AccountsGroup, MasterType.AccountsMaster, _viewModel._headerData.Branch);
            this.comboLoyalityAccount.ItemsSource = _viewModel.LoyalityAccountList;
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            this.comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            this.comboDiscStructure.ItemsSource = _viewModel.DiscStructureList;
            // Starts as an empty list and is then replaced. When price-list-wise products are on,
            // only products of the header PriceList are loaded, otherwise the full list without
            // serial numbers.
            _viewModel.WSProductList = new List<CommonMstData>();
            if (LoginUserOptions.EnablePriceListWiseProducts)
            {
                _viewModel.WSProductList = this.lh.GetWithOutSerialNoProductListBaedOnPriceListInCommonMstFormat(false, _viewModel._headerData.PriceList);
            }
            else
            {
                _viewModel.WSProductList = this.lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            }
            this._viewModel.ItemsList = new List<CommonMstData>();
            // The items combo gets the top 50 item masters. The empty list created just before is
            // replaced immediately.
            this._viewModel.ItemsList = this.lh.GetTop50MastersFromDataBase(MstTypeId.Item, MasterType.AccountsMaster);
            this.comboItems.ItemsSource = this._viewModel.ItemsList;
            this.comboCurrency.ItemsSource = _viewModel.CurrencyList;
            this.comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            this.comboCouponAccount.ItemsSource = _viewModel.CouponsAccountList;
            this.comboExSalesAccount.ItemsSource = _viewModel.SalesAccountList;
        }
        /// <summary>
        /// Reads the loyalty points rules for the header date. An empty or null result leaves the
        /// rules unchanged. Each child element overwrites the same fields, so with several rows the
        /// last one wins. ForSaleValue, Points, MinPoints and PointValue must be present and
        /// numeric or the conversion throws. MaxRedimPoints is read only when present.
        /// </summary>
        private void GetCustomerLoyalityPointsDef()
        {
            XElement dataXele = new XElement("Data",
                                new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd));
            string custLoyalityPointsDef = dch.GetResultFromDataBase(SPName.ReadCustomerLoyalityPointsDef.ToString(), dataXele, TransType.Read.ToString());
            if (!string.IsNullOrEmpty(custLoyalityPointsDef))
            {
                XElement cust_xele = XElement.Parse(custLoyalityPointsDef);
                foreach (XElement rslt_xele in cust_xele.Elements())
                {
                    _viewModel._loyalityPointsDefData.AmountValue = Convert.ToDecimal(rslt_xele.Attribute("ForSaleValue").Value);
                    _viewModel._loyalityPointsDefData.Points = Convert.ToDecimal(rslt_xele.Attribute("Points").Value);
                    _viewModel._loyalityPointsDefData.MinimumPoints = Convert.ToDecimal(rslt_xele.Attribute("MinPoints").Value);
                    _viewModel._loyalityPointsDefData.PointsValue = Convert.ToDecimal(rslt_xele.Attribute("PointValue").Value);
                    if (rslt_xele.Attribute("MaxRedimPoints") != null)
                        _viewModel._loyalityPointsDefData.MaxRedimPoints = Convert.ToDecimal(rslt_xele.Attribute("MaxRedimPoints").Value);
                }
            }
        }
        /// <summary>
        /// Sets the master type id on each custom combo box. comboParty uses PartyMaster here even
        /// when lblParty uses LedgerMaster, and comboCardAccount uses BankAccountMaster.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            this.comboBranch.TypeId = (int)MstTypeId.BranchMaster;
            this.comboParty.TypeId = (int)MstTypeId.PartyMaster;
            this.comboTaxClass.TypeId = (int)MstTypeId.TaxClass;
            this.comboCashAccount.TypeId = (int)MstTypeId.CashAccountMaster;
            this.comboPriceList.TypeId = (int)MstTypeId.PriceList;
            this.comboLocation.TypeId = (int)MstTypeId.LocationMaster;
            this.comboRoundoffType.TypeId = (int)MstTypeId.RoundOffMaster;
            this.comboCardAccount.TypeId = (int)MstTypeId.BankAccountMaster;
            this.comboDiscStructure.TypeId = (int)MstTypeId.DiscountStructure;
            this.comboCurrency.TypeId = (int)MstTypeId.Currency;
            this.comboExchangeRateType.TypeId = (int)MstTypeId.ExchangeRateType;
            this.comboCouponAccount.TypeId = (int)MstTypeId.CouponAccounts;
            this.comboHeaderExecutive.TypeId = (int)MstTypeId.Executive;
            this.comboItems.TypeId = (int)MstTypeId.Item;

        }
        /// <summary>
        /// A right equal to 0 collapses its button panel. Any other value leaves the panel as laid
        /// out, and nothing here makes a collapsed panel visible again.
        /// </summary>
        private void ApplyUserRights()
        {
            if (_fmData.CanSave == 0)
            {
                this.spSave.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanEdit == 0)
            {
                this.spEdit.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanPrintDesign == 0)
            {
                this.spPrintDesign.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanPrint == 0)
            {
                this.spPrint.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanReprint == 0)
            {
                this.spReprint.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanConfiguration == 0)
            {
                this.spConfiguration.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanDelete == 0)
            {
                this.spDelete.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// When the option is set, the tax column headers read VAT instead. Otherwise they keep the
        /// text declared in XAML.
        /// </summary>
        private void DisableGSTName()
        {
            if (LoginUserOptions.DisableGSTName)
            {
                dgtcVATRate.Header = "VAT Rate";
                dgtcVAT.Header = "VAT";
                dgtcVATInCC.Header = "Vat In CC";
            }
        }
        /// <summary>
        /// Hides attribute columns in both the body grid and the footer grid only when RMA is on
        /// and both garments and footwear are off. In any other case every column stays as
        /// declared.
        /// </summary>
        private void EnableTransactionLevelProductAttributes()
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (LoginUserOptions.EnableGarments == false)
                {
                    if (LoginUserOptions.EnableFootwear == false)
                    {
                        // Sub-type, style and variant are hidden whenever the outer conditions
                        // hold.
                        dgtcTSubType.Visibility = Visibility.Collapsed;
                        dgtcFtrTSubType.Visibility = Visibility.Collapsed;
                        dgtcTStyle.Visibility = Visibility.Collapsed;
                        dgtcFtrTStyle.Visibility = Visibility.Collapsed;
                        dgtcTVariant.Visibility = Visibility.Collapsed;
                        dgtcFtrTVariant.Visibility = Visibility.Collapsed;
                        // Type, brand, category and sub-category stay visible if transaction-level
                        // product attributes are enabled.
                        if (LoginUserOptions.EnableTransactionLevelProductAttributes == false)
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
        /// Builds each icon path under the application base directory's ICONS folder. The
        /// SMTransactionHelper instance then sets the button content from that path.
        /// </summary>
        private void SetButtonsContent()
        {
            SMTransactionHelper tempObj = new SMTransactionHelper();
            string tenderImgLink = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Tender.ico";
            tempObj.SetButtonContent(this.btnTender, tenderImgLink);
            string saveImgLink = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Save.ico";
            tempObj.SetButtonContent(this.btnSave, saveImgLink);
            string printImgLink = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Print.ico";
            tempObj.SetButtonContent(this.btnPrint, printImgLink);
            string holdImgLink = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Hold.ico";
            tempObj.SetButtonContent(this.btnHold, holdImgLink);
            string editImgLink = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Edit.ico";
            tempObj.SetButtonContent(this.btnEdit, editImgLink);
            string reprintImgLink = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Reprint.ico";
            tempObj.SetButtonContent(this.btnReprint, reprintImgLink);
            string deleteImgLink = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Delete.ico";
            tempObj.SetButtonContent(this.btnDelete, deleteImgLink);
            string spImgLink = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\SP.ico";
            tempObj.SetButtonContent(this.btnSearchPanel, spImgLink);
            string confImgLink = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Configuration.ico";
            tempObj.SetButtonContent(this.btnConfiguration, confImgLink);
            string exchangeImgLink = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Exchange.ico";
            tempObj.SetButtonContent(this.btnExchange, exchangeImgLink);//Exchange.ico
            string cdImgLink = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\CD.ico";
            tempObj.SetButtonContent(this.btnChargesAndDeductions, cdImgLink);

            string printDesign = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\PrintDesign.ico";
            tempObj.SetButtonContent(this.btnPrintDesign, printDesign);//PrintDesign.ico
            string cvImgLink = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\CV.ico";
            tempObj.SetButtonContent(this.btnCreditVoucher, cvImgLink);
            string refreshImgLink = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Refresh.ico";
            tempObj.SetButtonContent(this.btnRefresh, refreshImgLink);

            string custInfoImgLink = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\CustomerInfo.ico";
            tempObj.SetButtonContent(this.btnCustomerInfo, custInfoImgLink);
            // Resizes the refresh icon to 21 by 25 only when the button content is a StackPanel
            // whose first child is an Image. In any other layout it is left unchanged.
            if (this.btnRefresh.Content != null)
            {
                StackPanel sp = this.btnRefresh.Content as StackPanel;
                if (sp != null)
                {
                    if ((sp.Children != null) && (sp.Children.Count > 0))
                    {
                        Image im = sp.Children[0] as Image;
                        if (im != null)
                        {
                            im.Height = 21;
                            im.Width = 25;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs only with product-wise schemes enabled. It makes three database calls for the
        /// header date, each with the same procedure and transaction type, differing only in
        /// SchemeType (1, 2 or 3).
        /// </summary>
        private void GetSchemesData()
        {
            if (LoginUserOptions.EnableProductWiseSchemes)
            {

                XElement dataXele = new XElement("Scheme",
                                       new XElement("SchemeData",
                                       new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                                       new XAttribute("SchemeType", 1))); //Quantity wise scheme
                string Resultedxml = dch.GetResultFromDataBase(SPName.GetSchemesDataForPOS.ToString(), dataXele, TransType.QuantityWiseSchemeForSales.ToString());
                // For scheme type 1, each child element of the result is appended to
                // soFreeProXEleList. An empty result or one without child elements adds nothing.
                if (!string.IsNullOrEmpty(Resultedxml))
                {
                    XElement dataxele = XElement.Parse(Resultedxml);
                    if (dataxele != null && dataxele.HasElements)
                    {
                        foreach (XElement item in dataxele.Elements())
                        {
                            this.soFreeProXEleList.Add(item);
                        }
                    }
                }
                // Scheme types 2 and 3 are not parsed here. Their raw result text is kept in
                // discSchemeData and comboSchemeDataNew.
                dataXele = new XElement("Scheme",
                            new XElement("SchemeData",
                            new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                            new XAttribute("SchemeType", 2)));//Discount Scheme
                this.discSchemeData = dch.GetResultFromDataBase(SPName.GetSchemesDataForPOS.ToString(), dataXele, TransType.QuantityWiseSchemeForSales.ToString());

                dataXele = new XElement("Scheme",
                           new XElement("SchemeData",
                           new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                           new XAttribute("SchemeType", 3))); //Quantity wise combo item scheme
                this.comboSchemeDataNew = dch.GetResultFromDataBase(SPName.GetSchemesDataForPOS.ToString(), dataXele, TransType.QuantityWiseSchemeForSales.ToString());
            }
        }
        /// <summary>
        /// Copies the last bill's voucher number, value, quantity and refund into the summary data.
        /// Each attribute is optional and is skipped when absent. With several child elements,
        /// later ones overwrite earlier values. A null or childless element changes nothing.
        /// </summary>
        private void GetLastBillDetailsFromSummaryTable(XElement dataXele)
        {
            if (dataXele != null && dataXele.HasElements)
            {
                foreach (XElement xele in dataXele.Elements())
                {
                    if (xele.Attribute("VoucherNo") != null)
                        _viewModel._summaryData.LastVno = xele.Attribute("VoucherNo").Value;

                    if (xele.Attribute("BillValue") != null)
                        _viewModel._summaryData.LastBillValue = Convert.ToDecimal(xele.Attribute("BillValue").Value);
                    if (xele.Attribute("Qty") != null)
                        _viewModel._summaryData.LastTotalQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                    if (xele.Attribute("Refund") != null)
                        _viewModel._summaryData.LastBillRefund = Convert.ToDecimal(xele.Attribute("Refund").Value);
                }
            }
        }
    }

}
