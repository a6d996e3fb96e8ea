/*
 * Runs a point-of-sale entry screen. It binds a view model's article, header, summary and body
 * data to WPF controls, fills the combo boxes, applies per-role screen configuration, and switches
 * optional features (loyalty points, pole display, product attribute columns) on login options. It
 * implements ITransaction, mostly by passing each operation to a matching Process or Mechanism
 * method. The menu-data constructor must run PrepareConstructorObjects before anything else, since
 * every handler and binding uses the helpers and view model it creates. Loaded then shows the last
 * voucher number and, when the screen was opened from a report, routes into edit, view, reprint or
 * delete. GetXElementForSave collects all view model sections into one "Trans" element for saving.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System.Windows.Media.Imaging;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class AccPOSWithoutFinancialPostingUC : UserControl, ITransaction
    {
        #region POSWithoutFinancialPostingUC Events and Methods

        #region POSWithoutFinancialPostingUC Variables

        /// <summary>
        /// _voucherSeries is still empty when the view model is built. GetXElementForSave
        /// recomputes it on each save and passes its current value back into
        /// GetAdvancedVoucherSeries.
        /// </summary>
        private string _voucherSeries = string.Empty; private string editedVoucherSeries = string.Empty;
        /// <summary>
        /// In GetXElementForSave this flag decides whether TransactedUser is overwritten and
        /// whether the voucher element goes into the saved XML.
        /// </summary>
        private bool editMode = false;
        public XElement _pointsXEle = new XElement("LoyaltyPoints");
        /// <summary>
        /// Passed to GetNewLoyalityCardXElement when the save element is built.
        /// </summary>
        private bool newCard = false;
        private bool isCtrlKeyDown = false;
        /// <summary>
        /// Read once from the pole display configuration and passed to every pole display call. It
        /// stays empty when pole display is disabled.
        /// </summary>
        private string SerialPort = string.Empty;
        /// <summary>
        /// The menu data must be stored before PrepareConstructorObjects runs, because that method
        /// reads its BaseMenuItemId, LastVoucherSeries, LastVoucherNo and MenuItemId.
        /// </summary>
        public AccPOSWithoutFinancialPostingUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData; PrepareConstructorObjects();
        }
        /// <summary>
        /// Builds an instance for the configuration screen. It only sets label type ids and creates
        /// no view model or helpers, so methods that use them must not be called on this instance.
        /// This constructor does not subscribe to Loaded itself.
        /// </summary>
        public AccPOSWithoutFinancialPostingUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }
        /// <summary>
        /// Subscribed in PrepareConstructorObjects, so the loading work runs only for instances
        /// built with menu data.
        /// </summary>
        private void AccountingPosUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }
        #endregion
        #region PrepareConstructorObjects
        /// <summary>
        /// The order here matters. The helpers and view model come first, then the DataContexts and
        /// item sources that read them. Screen configuration follows and may change header values
        /// and control states. ApplyDefaultValues runs last so it captures the values as they are
        /// after configuration.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            _menuItemId = MenuItemId.ACC_LANDEVEL_POS_WITHOUT_FINANCIAL_POSTING;
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            abh = new AccountBarcodeHelper();
            dch = new DataConnHelper();
            msh = default(MSGHelper);
            vsd = new VoucherSeriesNoDisplayHelper();
            pdh = new PoleDisplayHelper();
            sbConfigList = new List<SplitableBarcodeConfigurationData>();
            // The view model is created with the base menu id, this screen's menu id, the
            // still-empty voucher series and the current user. Every DataContext and ItemsSource
            // below points into it.
            _viewModel = new AccountingPOSViewModel(_fmData.BaseMenuItemId, Convert.ToInt32(_menuItemId), _voucherSeries, LoginUserSession._userId);
            userRequiredBodyDict = new Dictionary<string, string>();
            wpArticle.DataContext = _viewModel._articlesData;
            wpHeader.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._summaryData;
            // Builds the last voucher label from the previous series and number. LoadingProcess
            // later passes it to the voucher display.
            _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            // Party, sales, cash and card lists are filtered by the header branch, so this call
            // needs the view model already built.
            ComboBoxesItemSources();
            sbConfigList = abh.GetSplitableBarcodeConfigurationDataList();
            wpCollection.DataContext = _viewModel._summaryData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgBody.LoadingRow += dgArticles_LoadingRow;
            dgBody.PreviewKeyDown += new KeyEventHandler(dgArticles_PreviewKeyDown);
            dgFooter.ItemsSource = _viewModel._summaryDataSource;
            comboArticle.SelectionChanged += comboArticle_SelectionChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            // May change header data such as Party and the enabled state of comboParty.
            // LoadPartyConfigValues, called at its end, records both.
            ApplyingScreenConfiguration();
            txtBarcode.GotFocus += new RoutedEventHandler(txtBarcode_GotFocus);
            txtQty.GotFocus += new RoutedEventHandler(txtQty_GotFocus);
            txtLCardNo.LostFocus += new RoutedEventHandler(txtLCardNo_LostFocus);
            txtMobileNo.LostFocus += new RoutedEventHandler(txtMobileNo_LostFocus);
            Loaded += new RoutedEventHandler(AccountingPosUC_Loaded);
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            comboSalesAccount.SelectionChanged += comboSalesAccount_SelectionChanged;
            dpDate.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(dpDate_SelectedDateChanged);
            // Loyality details
            if (LoginUserOptions.EnableLoyalityPoints == true)
            {
                // Fills the loyalty account list and then reads the loyalty rules for the current
                // header date.
                _viewModel.LoyalityAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.INTERNAL_TYPE);
                GetCustomerLoyalityPointsDef();
            }
            if (LoginUserOptions.InclusiveInSales == true)
            {
                // Only ever sets Inclusive to true. When the option is off, the view model's own
                // value is left as it is.
                _viewModel._summaryData.Inclusive = true;
            }
            if (LoginUserOptions.EnablePoleDisplay == true)
            {
                // Starts the pole display with element 1 and no body row, before any item is
                // entered.
                poleDisplayXEle = pdh.GetPoleDisplayConfigurationData();
                SerialPort = pdh.GetSerialPort(poleDisplayXEle);
                POSPoleDisplayProcess(1, null);
            }
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            EnableTransactionLevelProductAttributes();
            txtMobileNo.KeyDown += new KeyEventHandler(txtMobileNo_KeyDown);
            SetProductImage();
            GotFocusForTestFields();
            KeyDown += AccPOSWithoutFinancialPostingUC_KeyDown;
            KeyUp += AccPOSWithoutFinancialPostingUC_KeyUp;
            // When ratio-wise calculations are off, the change-sale-rate column is hidden in both
            // the body grid and the footer grid, so the two grids stay aligned.
            if (LoginUserOptions.EnableRatioWiseCalculations == false)
            {
                dgtcChangeSaleRate.Visibility = Visibility.Collapsed;
                dgtcftrChangeSaleRate.Visibility = Visibility.Collapsed;
            }
            DisableGSTName();
            ApplyDefaultValues();
        }
        /// <summary>
        /// Copies the current FPH, refund flag, party, customer, executive, card account and UPI
        /// account into their ForConfiguration counterparts. This keeps a snapshot of the
        /// configured defaults apart from the live values the user later edits.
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
        #endregion
        #region Sub Methods
        /// <summary>
        /// The option is checked again inside, so callers may call this without checking first.
        /// </summary>
        private void POSPoleDisplayProcess(int xeleNo, AccountingPOSBodyData bodyData)
        {
            if (LoginUserOptions.EnablePoleDisplay == true)//POLE DISPLAY            
                pdh.PoleDisplay(xeleNo, poleDisplayXEle, _viewModel._headerData, bodyData, _viewModel._summaryData, _viewModel._bodyDataSource, dgBody, SerialPort);//POLE DISPLAY            
        }

        /// <summary>
        /// The party, sales, cash and card account lists are queried for the header branch as it
        /// stands when this runs. Tax class, price list, executive, size, color and discount
        /// structure use collections already on the view model.
        /// </summary>
        private void ComboBoxesItemSources()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.BRANCH, MasterType.BRANCH_TYPE);
            comboBranch.ItemsSource = _viewModel.BranchList;
            _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroup, MasterType.INTERNAL_TYPE, _viewModel._headerData.Branch);
            comboParty.ItemsSource = _viewModel.PartyList;
            _viewModel.SalesAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.INCOME_ACCOUNTS_GROUP, MasterType.INTERNAL_TYPE, _viewModel._headerData.Branch);
            comboSalesAccount.ItemsSource = _viewModel.SalesAccountList;
            _viewModel.CashAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.CASH_ACCOUNTS_GROUP, MasterType.INTERNAL_TYPE, _viewModel._headerData.Branch);
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;

            _viewModel.CardAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().BankODAssetsAccountsGroup, MasterType.INTERNAL_TYPE, _viewModel._headerData.Branch);
            comboCardAccount.ItemsSource = _viewModel.CardAccountList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboSize.ItemsSource = _viewModel.SizeList;
            comboColor.ItemsSource = _viewModel.ColorList;
            _viewModel.LoyalityAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.INTERNAL_TYPE);
            comboLoyalityAccount.ItemsSource = _viewModel.LoyalityAccountList;
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            // The handler is attached after ItemsSource is set, so events raised while the source
            // is assigned do not reach it.
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            comboDiscStructure.ItemsSource = _viewModel.DiscStructureList;
            _viewModel.ProductList = new List<CommonMstData>();
            _viewModel.ProductList = new List<CommonMstData>();
            _viewModel.ProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            comboArticle.ItemsSource = _viewModel.ProductList;
        }
        /// <summary>
        /// Sets the master type each custom combo box uses when it opens its master window. This
        /// runs twice during construction; the second call re-applies the same values.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.BRANCH);
            comboParty.TypeId = Convert.ToInt32(MstTypeId.PARTIES_GROUP);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TAX_CLASS);
            comboCashAccount.TypeId = Convert.ToInt32(MstTypeId.CASH_ACCOUNTS_GROUP);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.PRICE_LIST);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.LOCATION);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.EXECUTIVE);
            comboDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DISCOUNT_STRUCTURE);
            comboRoundoffType.TypeId = Convert.ToInt32(10);
        }
        /// <summary>
        /// Sends the header date (yyyyMMdd) as a "Data" element and reads each returned child into
        /// the same definition object, so with several rows the last row's values win. Every child
        /// must carry ForSaleValue, Points, MinPoints and PointValue, or reading .Value throws.
        /// MaxRedimPoints is optional; when it is absent, the earlier value is kept. An empty
        /// result leaves the definition untouched.
        /// </summary>
        private void GetCustomerLoyalityPointsDef()
        {
            XElement ele = new XElement("Data", new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd));
            string resultElement = dch.GetResultFromDataBase(SPName.LOYALITY_POINTS_DEFINITION_SELECT.ToString(), ele, TransType.LOYALITY_POINTS_DEFINITION.ToString());
            if (!string.IsNullOrEmpty(resultElement))
            {
                XElement xEle = XElement.Parse(resultElement);
                foreach (XElement xele in xEle.Elements())
                {
                    _viewModel._loyalityPointsDefData.AmountValue = Convert.ToDecimal(xele.Attribute("ForSaleValue").Value);
                    _viewModel._loyalityPointsDefData.Points = Convert.ToDecimal(xele.Attribute("Points").Value);
                    _viewModel._loyalityPointsDefData.MinimumPoints = Convert.ToDecimal(xele.Attribute("MinPoints").Value);
                    _viewModel._loyalityPointsDefData.PointsValue = Convert.ToDecimal(xele.Attribute("PointValue").Value);
                    if (xele.Attribute("MaxRedimPoints") != null)
                        _viewModel._loyalityPointsDefData.MaxRedimPoints = Convert.ToDecimal(xele.Attribute("MaxRedimPoints").Value);
                }
            }
        }
        /// <summary>
        /// Shows or hides the brand, category and sub-category columns in the body grid and the
        /// footer grid together, so the matching columns stay aligned.
        /// </summary>
        private void EnableTransactionLevelProductAttributes()
        {
            if (LoginUserOptions.EnableTransactionLevelProductAttributes == true)
            {
                dgtcTBrand.Visibility = Visibility.Visible;
                dgtcFtrTBrand.Visibility = Visibility.Visible;
                dgtcTCategory.Visibility = Visibility.Visible;
                dgtcFtrTCategory.Visibility = Visibility.Visible;
                dgtcTSubCategory.Visibility = Visibility.Visible;
                dgtcFtrTSubCategory.Visibility = Visibility.Visible;
            }
            else
            {
                dgtcTBrand.Visibility = Visibility.Collapsed;
                dgtcFtrTBrand.Visibility = Visibility.Collapsed;
                dgtcTCategory.Visibility = Visibility.Collapsed;
                dgtcFtrTCategory.Visibility = Visibility.Collapsed;
                dgtcTSubCategory.Visibility = Visibility.Collapsed;
                dgtcFtrTSubCategory.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Puts a 30 by 30 product image into the border. Clicking it calls ImageMouseUp with the
        /// "ImagePath" member name.
        /// </summary>
        private void SetProductImage()
        {
            GarlaRex.ControlFactory.ProductImage img = new GarlaRex.ControlFactory.ProductImage("ImagePath");
            img.Height = 30;
            img.Width = 30;
            img.MouseUp += new MouseButtonEventHandler(img_MouseUp);
            brdimg.Child = img;
        }
        private void img_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ImageMouseUp("ImagePath");
        }
        /// <summary>
        /// Looks through the public properties of the body data source's runtime type for one named
        /// bindingMember and uses its value as a file path. The found property's value must not be
        /// null, since ToString is called on it. If no property matches or the file does not exist,
        /// nothing happens. Otherwise the image window opens, and confirming it offers a print
        /// dialog that prints the image.
        /// </summary>
        private void ImageMouseUp(string bindingMember)
        {
            string Imagepath = string.Empty;
            PropertyInfo[] properties = _viewModel._bodyDataSource.GetType().GetProperties();
            foreach (var prop in properties)
            {
                if (prop.Name == bindingMember)
                {
                    Imagepath = prop.GetValue(_viewModel._bodyDataSource, null).ToString();
                    break;
                }
            }
            if (!string.IsNullOrEmpty(Imagepath))
            {
                if (File.Exists(Imagepath))
                {
                    ImageWindow ic = new ImageWindow(Imagepath);
                    ic.cwin.ShowDialog();
                    if (ic.cwin.OKClicked)
                    {
                        PrintDialog pDialog = new PrintDialog();
                        bool? show = pDialog.ShowDialog();
                        if (show.Value)
                        {
                            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
                            BitmapImage bitmap = new BitmapImage(new Uri(Imagepath));
                            img.Source = bitmap;
                            pDialog.PrintVisual(img, "Image printing");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// With the option on, the labels and grid headers read "VAT". With it off, their text from
        /// the markup stays.
        /// </summary>
        private void DisableGSTName()
        {
            if (LoginUserOptions.DisableGSTName == true)
            {
                lblVATRate.Text = "VAT Rate";
                lblVAT.Text = "VAT";
                dgtcVATRate.Header = "VAT Rate";
                dgtcVAT.Header = "VAT";
            }
        }
        #endregion
        #region Configuration MstTypeIds To CustomLabels
        /// <summary>
        /// Sets the type ids the configuration screen uses for each label. The party label's id
        /// depends on ShowOnlyCustomersInSales.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;//not in use
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.EXECUTIVE);
            lblColor.TypeId = Convert.ToInt32(MstTypeId.COLOR_DEFINITION);
            lblSize.TypeId = Convert.ToInt32(MstTypeId.SIZE_DEFINITION);
            // Customers-only sales use the customers group id; otherwise the parties id is used.
            if (LoginUserOptions.ShowOnlyCustomersInSales == true)
                lblParty.TypeId = 22;/*Customers-Group*/
            else
                lblParty.TypeId = 5;/*Parties*/
            lblSalesAccount.TypeId = Convert.ToInt32(MstTypeId.INCOME_ACCOUNTS_GROUP);
            lblCashAccount.TypeId = Convert.ToInt32(MstTypeId.CASH_ACCOUNTS_GROUP);
            lblCardAccount.TypeId = 24; //Bank/OD GROUP/Assets Accounts 
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TAX_CLASS);
            lblLoyalityAccount.TypeId = 1; //ACCOUNTS-GROUP
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PRICE_LIST);
            lblRoundoffType.TypeId = Convert.ToInt32(10);
            lblDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DISCOUNT_STRUCTURE);
        }
        #endregion
        #region GotFocus For TestFields
        /// <summary>
        /// Selecting all text on focus lets typing replace the whole field instead of adding to it.
        /// </summary>
        public void GotFocusForTestFields()
        {
            txtCustomer.GotFocus += new RoutedEventHandler(txtCustomer_GotFocus);
            txtEmail.GotFocus += new RoutedEventHandler(txtEmail_GotFocus);
            txtAddress1.GotFocus += new RoutedEventHandler(txtAddress1_GotFocus);
            txtAddress2.GotFocus += new RoutedEventHandler(txtAddress2_GotFocus);
            txtAddress3.GotFocus += new RoutedEventHandler(txtAddress3_GotFocus);
        }
        void txtEmail_GotFocus(object sender, RoutedEventArgs e)
        {
            txtEmail.SelectAll();
        }
        void txtAddress3_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAddress3.SelectAll();
        }
        void txtAddress2_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAddress2.SelectAll();
        }
        void txtAddress1_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAddress1.SelectAll();
        }
        void txtCustomer_GotFocus(object sender, RoutedEventArgs e)
        {
            txtCustomer.SelectAll();
        }
        #endregion
        /// <summary>
        /// Reads the configuration for this menu item and the user's role. Each "Header" child is
        /// applied to every wrap panel and its bound data, and the column names of elements with
        /// IsRequired="1" are collected. Every header element must have an IsRequired attribute.
        /// The "Body" child configures both grids and fills userRequiredBodyDict by ref. Other
        /// children are ignored. LoadPartyConfigValues runs even when no configuration is found.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            //Configuration of controls
            XElement screenConfigurationXEle = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (screenConfigurationXEle != null && screenConfigurationXEle.HasElements)
            {
                foreach (XElement ele in screenConfigurationXEle.Elements())
                {
                    if (ele.Name.ToString() == "Header")
                    {
                        List<XElement> configElements = ele.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configElements, _viewModel._articlesData, wpColorSizeQty);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configElements, _viewModel._articlesData, wpProductDesc);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configElements, _viewModel._articlesData, wpBarcode);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configElements, _viewModel._articlesData, wpImage);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configElements, _viewModel._articlesData, wpArticleHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configElements, _viewModel._articlesData, wpDescriptionExecutive);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configElements, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configElements, _viewModel._summaryData, wpCollection);
                        ch.GetTopFieldsConfiguraion(configElements, wpVoucherDisplay);
                        //ArticleUserDefinedRequiredList
                        List<XElement> isRequiredElements = configElements.Where(x => x.Attribute("IsRequired").Value.Equals("1")).ToList();
                        if (isRequiredElements != null && isRequiredElements.Count > 0)
                        {
                            // Example: a header element with IsRequired="1" and ColumnName="Brand"
                            // adds "Brand" to the required list. The list is appended to, not
                            // replaced.
                            _viewModel._articleUserDefinedRequiredList.AddRange(isRequiredElements.Select(x => x.Attribute("ColumnName").Value));
                        }
                    }
                    else if (ele.Name.ToString() == "Body")
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, ele, ref userRequiredBodyDict);
                    }
                }
            }
            LoadPartyConfigValues();
        }

        /// <summary>
        /// Records the party and the party combo's enabled state as they are after configuration,
        /// for later comparison or restoring by the view model.
        /// </summary>
        private void LoadPartyConfigValues()
        {
            _viewModel._configurationParty = _viewModel._headerData.Party;
            _viewModel.isPartyEnabled = comboParty.IsEnabled;
        }
        #endregion

        #region LoadingProcess
        private void LoadingProcess()
        {
            // Shows the last voucher number with a second argument of 0, then checks whether the
            // screen was opened from a report.
            vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);
            ScreenLoadingFromReport();
        }
        #region Edit View Reprint and Delete through ScreenLoadingFromReport
        /// <summary>
        /// This procedure opens the report data together with VNos and Transid's into Edit/View/ReprintDialogueBoxWindow 
        /// for Edit, View, Reprint and Delete execution according to the MenuItemId from report screen.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            // The returned list needs more than two items. Item 0 is passed as a string, item 1 is
            // converted to an int (and throws if it is not numeric), and item 2 selects the
            // action. Action strings other than the four below are ignored. View also hides saving
            // and editing on this control.
            ReportHelper rh = new ReportHelper();
            List<string> loadingList = rh.ScreenLoadingFromReport(_fmData);
            if (loadingList != null && loadingList.Count > 2)
            {
                if (loadingList[2] == "Edit")
                {
                    EditMechanism(loadingList[0], Convert.ToInt32(loadingList[1]));
                }
                else if (loadingList[2] == "View")
                {
                    ViewMechanism(loadingList[0], Convert.ToInt32(loadingList[1]));
                    rh.HideSaveAndEditTransactionOnView(this);
                }
                else if (loadingList[2] == "Print")
                {
                    ReprintMechanism(loadingList[0], Convert.ToInt32(loadingList[1]));
                }
                else if (loadingList[2] == "Delete")
                {
                    DeleteMechanism(loadingList[0], Convert.ToInt32(loadingList[1]));
                }
            }
        }
        #endregion
        #endregion

        #region ITransaction Members
        public int TransID { get; set; }

        public string TransName { get; set; }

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

        /// <summary>
        /// Hands the menu data and a configuration-only instance, built with the bool constructor,
        /// to the configuration screen. It always reports success.
        /// </summary>
        public bool ConfigureTransaction()
        {
            ch.ConfigurationInTransactions(_fmData, new AccPOSWithoutFinancialPostingUC(true));
            return true;
        }

        public bool ValidTransaction()
        {
            return ValidTransactionProcess();
        }

        /// <summary>
        /// Refreshing asks for the menu to be opened again from its menu data, instead of clearing
        /// the fields in place.
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ClearTransactionProcess();
        }
        /// <summary>
        /// Returns 1 whatever CancelMechanism does; the same holds for DeleteTransaction below.
        /// </summary>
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

        public int ImportTransaction()
        {
            //To avoid the interface error
            return 1;
        }

        /// <summary>
        /// Passes the FINANCIAL_POSTING_BY_NARRATION menu id, not this screen's id, together with
        /// this screen's menu data.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.FINANCIAL_POSTING_BY_NARRATION, _fmData);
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
        /// Lock days come from the menu data and the date from the header, so callers can check the
        /// date against the lock period.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }
        #endregion
        #region GetXElementForSave
        /// <summary>
        /// This function returns the header, body and summary xelements together as an single element.element are extracted from the viewmodel.
        /// </summary>
        /// <returns>type of element Xelement</returns>
        private XElement GetXElementForSave()
        {
            XElement transXele = new XElement("Trans");
            // New transactions are stamped with the current user. In edit mode the stored user is
            // kept.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            // The series is worked out from the menu id, the date, the branch, party and voucher
            // type series texts, and the manual voucher flag, with the previous series passed in
            // as well. It is stored back into _voucherSeries.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, string.Empty, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement voucherXEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerXEle = _viewModel.GetHeaderDataXElementForShortageAdv();
            XElement bodyXEle = _viewModel.GetProductsDataXElementRowWise();
            XElement stockLedgerXEle = _viewModel.GetStockLedgerDataXElementRowWise();
            XElement stockValuationXEle = _viewModel.GetStockValuationDataXElementRowWise();
            XElement ChDucXele = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            XElement summaryXEle = _viewModel.GetSummaryDataXElement();
            XElement collectionXEle = _viewModel.GetCollectionDataXElementForShortageAdv();
            XElement exchangeXeleProductsXele = _viewModel.GetExchangeXElementData();
            XElement bodyTaxXEle = _viewModel.GetBodyTaxAccountsDataXElement();
            XElement loyalityPointsXEle = _viewModel.GetLoyalityPointsXElement();
            XElement redemptionloyalityPointsXEle = _viewModel.GetRedemptionLoyalityPointsXElement();
            XElement newLoyalityCardXEle = _viewModel.GetNewLoyalityCardXElement(newCard);
            // In edit mode the voucher element is left out. The remaining children are added in
            // the same order in both branches.
            if (editMode)
            {
                transXele.Add(headerXEle, bodyXEle, stockLedgerXEle, stockValuationXEle, ChDucXele, summaryXEle, collectionXEle, exchangeXeleProductsXele, bodyTaxXEle, loyalityPointsXEle, redemptionloyalityPointsXEle, newLoyalityCardXEle);
            }
            else
            {
                transXele.Add(voucherXEle, headerXEle, bodyXEle, stockLedgerXEle, stockValuationXEle, ChDucXele, summaryXEle, collectionXEle, exchangeXeleProductsXele, bodyTaxXEle, loyalityPointsXEle, redemptionloyalityPointsXEle, newLoyalityCardXEle);
            }
            // With RMA on, the sale and exchange barcode elements are added after all the other
            // sections.
            if (LoginUserOptions.EnableRMA == true)
            {
                XElement productRMASaleXEle = _viewModel.GetProductsBarcodeSalesDataXElementRowWise(); 
                XElement productRMAExchangeXEle = _viewModel.GetExchangeProductsBarcodeSalesDataXElementRowWise();
                transXele.Add(productRMASaleXEle, productRMAExchangeXEle);
            }
            return transXele;
        }
        #endregion
    }
}
