/*
 * Drives a WPF screen for party master records such as customers, suppliers, and bank and income
 * accounts. The master type decides which tabs and fields are shown. Screen configuration XML,
 * fetched for that type and the user's role, then adjusts fields, grids and tabs, and the combo
 * box lists are rebuilt afterwards. The parameterless and int constructors run the same pipeline
 * in a fixed order: set the type, create helpers and the view model and load data, apply
 * configuration, then set field visibility and focus behaviour. The configuration constructor
 * stops after tab visibility and exposes the visible panels, grids and tabs through Tag. On load,
 * a master named by the login session can be selected in the tree and opened for editing.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;
using System.Data;
using Newtonsoft.Json;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for CustomerAccountsNewUC.xaml
    /// </summary>
    public partial class CustomerAccountsNewUC : UserControl,IMaster
    {
        private Boolean editMode = false;
        private String searchText = String.Empty;
        private int searchCount = 0;
        private bool isMaster = true;

        /// <summary>
        /// Opens the screen as a Customer master. Unlike the int constructor it skips
        /// ConfigurationProcess, so the Customer tab layout comes from the XAML plus
        /// EnableCustomerCRMInfoTabItem. It also sets TypeId on the combo boxes, which the other
        /// constructors do not.
        /// </summary>
        public CustomerAccountsNewUC()
        {
            InitializeComponent();
            


            dch = new DataConnHelper();
            // masterTypeId must be set before ConstructorLoadingProcess, because that method
            // fetches screen configuration and data for this type.
            masterTypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Customer);
            SettingMstTypeIdsToCustomComboBoxForConfiguration();
            SettingMstTypeIdsToCustomLabelForConfiguration();

            // ConstructorLoadingProcess creates _viewModel, mch, ch, tch and dataXEle, all of
            // which ApplyingScreenConfiguration reads, so the two calls cannot be swapped.
            ConstructorLoadingProcess();
            ApplyingScreenConfiguration(masterTypeId);
            GotFocusForTextFields();
            SetVisibleFieldsWhenOptionEnabled(masterTypeId);

            // The test reduces to: masterTypeId is Customer, Supplier, ClmIncmAcc, BankAcc,
            // BankResAcc or ClmIncmResAcc. For those types the group-mandatory marker text is
            // cleared. Customer satisfies the first clause here.
            if (!(masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.Customer) && masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.Supplier) && masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.ClmIncmAcc) && masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.BankAcc) && masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.BankResAcc)) || masterTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.ClmIncmResAcc))
            { this.lblGroupMandatory.Text = ""; }
        }
        /// <summary>
        /// Builds only enough of the screen for a configuration editor: it applies tab visibility
        /// for mstTypeId, then stores the remaining visible panels, grids and tabs in Tag.
        /// ConstructorLoadingProcess and ApplyingScreenConfiguration are not called in this mode.
        /// </summary>
        public CustomerAccountsNewUC(bool forConfiguration, int mstTypeId)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelForConfiguration();
            ConfigurationProcess(mstTypeId);

            // Tag layout: index 0 is the wrap panel list. A one-grid list for stores, then one for
            // products, follow only when those tabs are visible. The tab list is always last, so
            // it sits at index 1, 2 or 3. Example: stores hidden and products visible gives
            // [wraps, [dgProducts], tabs].
            List<object> listOfEntities = new List<object>();

            List<WrapPanel> listOfWraps = new List<WrapPanel>();
            // The general panel is always included, and every other panel only when its tab is
            // visible. The product-type tab contributes no panel here, although TabsList includes
            // that tab.
            listOfWraps.Add(wpGeneral);
            if (preferencesTabItem.Visibility == Visibility.Visible) listOfWraps.Add(wpPreferences);
            if (addressTabItem.Visibility == Visibility.Visible) listOfWraps.Add(wpAddress);
            if (deliveryAddressTabItem.Visibility == Visibility.Visible) listOfWraps.Add(wpDeliveryAddress);
            if (registrationInfoTabItem.Visibility == Visibility.Visible) listOfWraps.Add(wpRegistrationInfo);
            if (webLoginInfoTabItem.Visibility == Visibility.Visible) listOfWraps.Add(wpWebLoginInfo);
            if (personalInfoTabItem.Visibility == Visibility.Visible) listOfWraps.Add(wpPersonalInfo);
            if (contactPersonInfoTabItem.Visibility == Visibility.Visible) listOfWraps.Add(wpContactPersonInfo);
            if (hotelCustomerCRMInfoTabItem.Visibility == Visibility.Visible) listOfWraps.Add(wphotelCustomerInfo);
            if (vehicleTabItem.Visibility == Visibility.Visible) listOfWraps.Add(wpVehicle);
            if (imageTabItem.Visibility == Visibility.Visible) listOfWraps.Add(wpImage);

            // Captured after ConfigurationProcess, so the list reflects the visibility chosen for
            // mstTypeId.
            List<TabItem> tabs = TabsList();

            listOfEntities.Add(listOfWraps);

            if (storesTabItem.Visibility == Visibility.Visible)
            {
                List<DataGrid> listOfDataGrids = new List<DataGrid>();
                listOfDataGrids.Add(dgStores);
                listOfEntities.Add(listOfDataGrids);
            }
            
            if (ProductTabItem.Visibility == Visibility.Visible)
            {
                List<DataGrid> listOfDataGrids = new List<DataGrid>();
                listOfDataGrids.Add(dgProducts);
                listOfEntities.Add(listOfDataGrids);
            }
            listOfEntities.Add(tabs);
            



            this.Tag = listOfEntities;
        }

        /// <summary>
        /// Returns the general tab followed by each currently visible tab, in a fixed order. The
        /// result reflects visibility at call time only, so later visibility changes are not
        /// included. Used both for the configuration Tag and when applying the Tabs configuration.
        /// </summary>
        private List<TabItem> TabsList()
        {

            List<TabItem> listOfTab = new List<TabItem>();
            listOfTab.Add(generalTabItem);

            if (preferencesTabItem.Visibility == Visibility.Visible) listOfTab.Add(preferencesTabItem);
            if (addressTabItem.Visibility == Visibility.Visible) listOfTab.Add(addressTabItem);
            if (deliveryAddressTabItem.Visibility == Visibility.Visible) listOfTab.Add(deliveryAddressTabItem);
            if (registrationInfoTabItem.Visibility == Visibility.Visible) listOfTab.Add(registrationInfoTabItem);
            if (webLoginInfoTabItem.Visibility == Visibility.Visible) listOfTab.Add(webLoginInfoTabItem);
            if (personalInfoTabItem.Visibility == Visibility.Visible) listOfTab.Add(personalInfoTabItem);
            if (contactPersonInfoTabItem.Visibility == Visibility.Visible) listOfTab.Add(contactPersonInfoTabItem);
            if (hotelCustomerCRMInfoTabItem.Visibility == Visibility.Visible) listOfTab.Add(hotelCustomerCRMInfoTabItem);
            if (vehicleTabItem.Visibility == Visibility.Visible) listOfTab.Add(vehicleTabItem);
            if (imageTabItem.Visibility == Visibility.Visible) listOfTab.Add(imageTabItem);
            if (storesTabItem.Visibility == Visibility.Visible) listOfTab.Add(storesTabItem);
            if (producttypeTabItem.Visibility == Visibility.Visible) listOfTab.Add(producttypeTabItem);
            if (ProductTabItem.Visibility == Visibility.Visible) listOfTab.Add(ProductTabItem);


            return listOfTab;
        }
        /// <summary>
        /// Opens the screen for a given master type. ConfigurationProcess stores the type and hides
        /// the inapplicable tabs first, because ConstructorLoadingProcess loads configuration and
        /// data for masterTypeId. Unlike the parameterless constructor, TypeId is not set on the
        /// labels or combo boxes.
        /// </summary>
        public CustomerAccountsNewUC(int mstTypeId)
        {
            InitializeComponent();
            ConfigurationProcess(mstTypeId);

            ConstructorLoadingProcess();
            ApplyingScreenConfiguration(masterTypeId);
            SetVisibleFieldsWhenOptionEnabled(masterTypeId);
            GotFocusForTextFields();

            // Same test as in the parameterless constructor. Here the type comes from the caller,
            // so for any other type the marker text is kept.
            if (!(masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.Customer) && masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.Supplier) && masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.ClmIncmAcc) && masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.BankAcc) && masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.BankResAcc)) || masterTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.ClmIncmResAcc))
             { this.lblGroupMandatory.Text = ""; }
        }

        /// <summary>
        /// Hooks focus so that entering either day field selects its whole value; typing then
        /// replaces the number instead of appending to it.
        /// </summary>
        private void GotFocusForTextFields()
        {
            txtDueDays.GotFocus += txtDueDays_GotFocus;
            txtLeadDays.GotFocus += txtLeadDays_GotFocus;
        }

        private void txtDueDays_GotFocus(object sender, RoutedEventArgs e)
        {
            txtDueDays.SelectAll();
        }
        private void txtLeadDays_GotFocus(object sender, RoutedEventArgs e)
        {
            txtLeadDays.SelectAll();
        }

        /// <summary>
        /// The alias panel appears only when the EnableMasterAlias option is on and the type is
        /// Customer or Supplier. Otherwise it keeps its XAML visibility.
        /// </summary>
        private void SetVisibleFieldsWhenOptionEnabled(int mstTypeId)
        {
            if (Constants.LoginUserOptions.EnableMasterAlias)
            {
                if (mstTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.Customer) || mstTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.Supplier))
                {
                    this.spAlias.Visibility = Visibility.Visible;
                }
            }

            // Checked after the alias rule, so PersonalInfo always hides the alias panel and the
            // voucher series field, whatever the option says.
            if (mstTypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.PersonalInfo)))
            {
                this.spVoucherSeriesText.Visibility = Visibility.Collapsed;
                this.spAlias.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Stores the type, then collapses the tabs that do not apply to it. Types not matched
        /// here, and tabs not named in a branch, keep their XAML visibility. Must run before data
        /// loading, which reads masterTypeId.
        /// </summary>
        private void ConfigurationProcess(int mstTypeId)
        {
            this.masterTypeId = mstTypeId;

            // Income and bank accounts keep the image tab; the reserve variants in the next branch
            // also hide it.
            if (mstTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.ClmIncmAcc) || mstTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.BankAcc))
            {
                this.preferencesTabItem.Visibility = Visibility.Collapsed;
                this.addressTabItem.Visibility = Visibility.Collapsed;
                this.registrationInfoTabItem.Visibility = Visibility.Collapsed;
                this.deliveryAddressTabItem.Visibility = Visibility.Collapsed;
                this.webLoginInfoTabItem.Visibility = Visibility.Collapsed;
                this.storesTabItem.Visibility = Visibility.Collapsed;
                this.producttypeTabItem.Visibility = Visibility.Collapsed;
                this.ProductTabItem.Visibility = Visibility.Collapsed;
            }
            else if (mstTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.ClmIncmResAcc) || mstTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.BankResAcc))
            {
                this.preferencesTabItem.Visibility = Visibility.Collapsed;
                this.addressTabItem.Visibility = Visibility.Collapsed;
                this.registrationInfoTabItem.Visibility = Visibility.Collapsed;
                this.deliveryAddressTabItem.Visibility = Visibility.Collapsed;
                this.webLoginInfoTabItem.Visibility = Visibility.Collapsed;
                this.imageTabItem.Visibility = Visibility.Collapsed;
                this.storesTabItem.Visibility = Visibility.Collapsed;
                this.producttypeTabItem.Visibility = Visibility.Collapsed;
                this.ProductTabItem.Visibility = Visibility.Collapsed;
            }
            else if (mstTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.GoshoreLoader))
            {
                preferencesTabItem.Visibility = Visibility.Collapsed;
                deliveryAddressTabItem.Visibility = Visibility.Collapsed;
                webLoginInfoTabItem.Visibility = Visibility.Collapsed;
                imageTabItem.Visibility = Visibility.Collapsed;
                storesTabItem.Visibility = Visibility.Collapsed;
                producttypeTabItem.Visibility = Visibility.Collapsed;
                ProductTabItem.Visibility = Visibility.Collapsed;
            }
            else if (mstTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.TileTrackerNonVehicle) || mstTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.TileTrackerVehicle))
            {
                preferencesTabItem.Visibility = Visibility.Collapsed;
                addressTabItem.Visibility = Visibility.Visible;
                deliveryAddressTabItem.Visibility = Visibility.Collapsed;
                registrationInfoTabItem.Visibility = Visibility.Collapsed;
                webLoginInfoTabItem.Visibility = Visibility.Collapsed;
                imageTabItem.Visibility = Visibility.Collapsed;
                storesTabItem.Visibility = Visibility.Collapsed;
                producttypeTabItem.Visibility = Visibility.Collapsed;
                ProductTabItem.Visibility = Visibility.Collapsed;
            }
            else if (mstTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.Supplier))
            {
                spBillDiscRate.Visibility = Visibility.Collapsed;
                imageTabItem.Visibility = Visibility.Collapsed;
                storesTabItem.Visibility = Visibility.Collapsed;
                producttypeTabItem.Visibility = Visibility.Collapsed;
                ProductTabItem.Visibility = Visibility.Collapsed;
            }
            else if (mstTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.Customer))
            {
                vehicleTabItem.Visibility = Visibility.Visible;
                hotelCustomerCRMInfoTabItem.Visibility = Visibility.Visible;
                imageTabItem.Visibility = Visibility.Visible;
                producttypeTabItem.Visibility = Visibility.Visible;
                ProductTabItem.Visibility = Visibility.Visible;
            }
            else if (mstTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.PersonalInfo))
            {
                contactPersonInfoTabItem.Visibility = Visibility.Collapsed;
                deliveryAddressTabItem.Visibility = Visibility.Collapsed;
                hotelCustomerCRMInfoTabItem.Visibility = Visibility.Collapsed;
                imageTabItem.Visibility = Visibility.Collapsed;
                personalInfoTabItem.Visibility = Visibility.Collapsed;
                preferencesTabItem.Visibility = Visibility.Collapsed;
                vehicleTabItem.Visibility = Visibility.Collapsed;
                webLoginInfoTabItem.Visibility = Visibility.Collapsed;
                storesTabItem.Visibility = Visibility.Collapsed;
                producttypeTabItem.Visibility = Visibility.Collapsed;
                ProductTabItem.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Applies the role-specific XML held in dataXEle. Header fields go to each panel together
        /// with the data object it binds, the Body section goes to the two grids, and Tabs goes to
        /// the visible tab list. Other element names are ignored. With no configuration nothing
        /// changes, including the combo lists.
        /// </summary>
        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            if (this.dataXEle != null && this.dataXEle.HasElements)
            {
                foreach (XElement xMstFld in this.dataXEle.Elements())
                {
                    if (xMstFld.Name.ToString() == "Header")
                    {
                        List<XElement> headerFields = xMstFld.Elements().ToList();
                        // The same header field list is offered to every panel. wpGeneral and
                        // wpContactPersonInfo both receive the party data object itself rather
                        // than a sub-object.
                        mch.GetMasterConfiguration(headerFields, _viewModel._partyMstData, wpGeneral);
                        mch.GetMasterConfiguration(headerFields, _viewModel._partyMstData.PreferencesData, wpPreferences);
                        mch.GetMasterConfiguration(headerFields, _viewModel._partyMstData.AddressData, wpAddress);
                        mch.GetMasterConfiguration(headerFields, _viewModel._partyMstData.DeliveryAddressData, wpDeliveryAddress);
                        mch.GetMasterConfiguration(headerFields, _viewModel._partyMstData.RegistrationInfoData, wpRegistrationInfo);
                        mch.GetMasterConfiguration(headerFields, _viewModel._partyMstData.WebLoginInfoData, wpWebLoginInfo);
                        mch.GetMasterConfiguration(headerFields, _viewModel._partyMstData.PersonalInfoData, wpPersonalInfo);
                        mch.GetMasterConfiguration(headerFields, _viewModel._partyMstData, wpContactPersonInfo);
                        mch.GetMasterConfiguration(headerFields, _viewModel._partyMstData.CustomerCRMInfoData, wphotelCustomerInfo);
                        mch.GetMasterConfiguration(headerFields, _viewModel._partyMstData.VehicleData, wpVehicle);
                    }
                    else if (xMstFld.Name.ToString() == "Body")
                    {
                        // One dictionary is passed by reference to both grids, so group names
                        // gathered while configuring stores are still present when products are
                        // configured.
                        Dictionary<string, string> fldsWithGrpNames = new Dictionary<string, string>();
                        ch.ApplyingAdvancedBodyConfiguration(dgStores, null, null, xMstFld, ref fldsWithGrpNames);
                        ch.ApplyingAdvancedBodyConfiguration(dgProducts, null, null, xMstFld, ref fldsWithGrpNames);
                    }
                    else if (xMstFld.Name.ToString() == "Tabs")
                    {
                        // The tab list is built at this point, after EnableCustomerCRMInfoTabItem
                        // has run, so Customer tabs made visible there are included.
                        mch.ApplyTabsConfiguration(xMstFld, TabsList(), this.accountsTabControl);
                    }
                }
                // Runs once after all sections, and only when configuration exists.
                ReassignComboBoxItemsSource();
            }
        }

        /// <summary>
        /// Each helper call receives a combo box and its current list, and the returned list
        /// replaces the one in the view model.
        /// </summary>
        private void ReassignComboBoxItemsSource()
        {
            _viewModel.GroupList = this.tch.GetItemsSourceByGivenComboMstType(this.comboGroup, _viewModel.GroupList);
            _viewModel.ReferedByCustomersList = this.tch.GetItemsSourceByGivenComboCommonMst(this.comboReferedBy, _viewModel.ReferedByCustomersList);
            _viewModel.PriceListList = this.tch.GetItemsSourceByGivenComboCommonMst(comboPriceList, _viewModel.PriceListList);
            _viewModel.AgentList = this.tch.GetItemsSourceByGivenComboCommonMst(comboAgent, _viewModel.AgentList);
            _viewModel.TransporterList = this.tch.GetItemsSourceByGivenComboCommonMst(comboTransporter, _viewModel.TransporterList);
            _viewModel.DiscStructueList = this.tch.GetItemsSourceByGivenComboCommonMst(comboDiscStructure, _viewModel.DiscStructueList);
            _viewModel.CurrencyList = this.tch.GetItemsSourceByGivenComboCommonMst(comboCurrency, _viewModel.CurrencyList);
            _viewModel.TaxClassList = this.tch.GetItemsSourceByGivenComboCommonMst(comboTaxClass, _viewModel.TaxClassList);
            _viewModel.ExecutiveList = this.tch.GetItemsSourceByGivenComboCommonMst(comboExecutive, _viewModel.ExecutiveList);
            _viewModel.GenderList = this.tch.GetItemsSourceByGivenComboCommonMst(comboGender, _viewModel.GenderList);
            _viewModel.MartialStatusList = this.tch.GetItemsSourceByGivenComboString(comboMartialStatus, _viewModel.MartialStatusList);
            _viewModel.ModelList = this.tch.GetItemsSourceByGivenComboCommonMst(comboModel, _viewModel.ModelList);
            _viewModel.ColorList = this.tch.GetItemsSourceByGivenComboCommonMst(comboColor, _viewModel.ColorList);
            _viewModel.StatesList = this.tch.GetItemsSourceByGivenComboMstType(comboState, _viewModel.StatesList);
            // StatesList passes through both state combos in turn. The value kept is the result
            // for the delivery state combo, which was built from the billing-state result.
            _viewModel.StatesList = this.tch.GetItemsSourceByGivenComboMstType(comboDeliveryState, _viewModel.StatesList);
            _viewModel.GstRegTypeList = this.tch.GetItemsSourceByGivenComboCommonMst(comboGSTRegType, _viewModel.GstRegTypeList);
        }

        /// <summary>
        /// When the session asks to open a parent window, selects the master whose id matches the
        /// session's editMasterId and opens it for editing.
        /// </summary>
        private void CustomerAccountsUC_Loaded(object sender, RoutedEventArgs e)
        {

            if (Constants.LoginUserSession.openParentWindow)
            {
                // Every tree item is compared with editMasterId. The first match is selected and
                // passed to SelectedItemParent before editing starts. With no match, nothing is
                // selected.
                List<AccountMstTreeViewItem> tvitemLists = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(Constants.LoginUserSession.editMasterId)).ToList();
                if (tvitemLists.Count > 0)
                {
                    tvitemLists[0].IsSelected = true;
                    SelectedItemParent(tvitemLists[0]);

                    // Editing starts only if the tree actually reports a selected item after the
                    // steps above.
                    if (this.masterTreeView.SelectedItem != null)
                    {
                        TreeViewLeftButtonClickProcess();
                        EditMasterProcess();
                    }
                }
            }
            // Focus goes to the name field in every case, whether or not a master was opened.
            this.txtName.Focus();
        }

        /// <summary>
        /// Creates the view model and helpers, loads the tree items and lists, then binds and
        /// prepares each tab.
        /// </summary>
        private void ConstructorLoadingProcess()
        {
            _viewModel = new CustomerAccountsViewModel();
            _accountMstTreeViewItemList = new List<AccountMstTreeViewItem>();
            _treeList = new List<AccountMstTreeViewItem>();

            tvH = new TrailVersionHelper();
            ch = new ConfigurationHelper();
            mch = new AllMasterConfigurationHelperNew();
            dch = new DataConnHelper();
            msh = default(MSGHelper);
            tch = new TransCommonHelper();
            // Needs mch and masterTypeId already set. The session's role id selects which
            // configuration is returned.
            dataXEle = mch.GetScreenConfigurationData(masterTypeId, Constants.LoginUserSession._userRoleId);

            // The tree item list must be filled before GetGroupList, which filters it, and before
            // the tree view is loaded from it.
            _accountMstTreeViewItemList = GetMstTreeViewItemList();
            _viewModel.GroupList = GetGroupList();
            comboBoxeslist = GetMasterComboBoxAndRelativeLists();

            // The tree is loaded and the data context assigned before the tab-specific steps,
            // which read _viewModel._partyMstData. EnableCustomerCRMInfoTabItem runs after any
            // ConfigurationProcess call, so its Visible settings win for Customer.
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
            AssigningPropertiesDataContext();
            ApplyCreateNewMasterData();
            EnableCustomerCRMInfoTabItem();
            ApplicableStoresData();
            ApplicableProductsData();
            CustomerProductTypeData();
            GSTValidateEnableDisableProcess();
        }
        
        /// <summary>
        /// Sets TypeId on each custom label, using the same ids as the matching combo boxes. Group
        /// and referred-by both use Customer.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelForConfiguration()
        {
            this.lblAgent.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.PersonalInfo);
            this.lblColor.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.ProductColor);
            this.lblCurrency.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.ProductsCurrency);
            this.lblDiscStructure.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.ProductBillDiscType);
            this.lblExecutive.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.BaseExecutive);
            this.lblGroup.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Customer);
            this.lblPriceList.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.BasePriceList);
            this.lblTaxClass.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.BaseTaxClass);
            this.lblTransporter.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.DriverInfo);
            this.lblVehicleType.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.TransportVehicleType);
            this.lblReferedBy.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Customer);
        }

        /// <summary>
        /// Sets TypeId on each custom combo box. The store column combo in the grid uses
        /// PersonalInfo, and no label is paired with it.
        /// </summary>
        private void SettingMstTypeIdsToCustomComboBoxForConfiguration()
        {
            this.comboAgent.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.PersonalInfo);
            this.comboColor.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.ProductColor);
            this.comboCurrency.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.ProductsCurrency);
            this.comboDiscStructure.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.ProductBillDiscType);
            this.comboExecutive.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.BaseExecutive);
            this.comboGroup.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Customer);
            this.comboPriceList.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.BasePriceList);
            this.comboTaxClass.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.BaseTaxClass);
            this.comboTransporter.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.DriverInfo);
            this.comboVehicleType.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.TransportVehicleType);
            this.comboReferedBy.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Customer);
            this.dgComboStore.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.PersonalInfo);
        }
        /// <summary>
        /// Binds the product-type panel and grid to the party data, numbers the grid rows, and adds
        /// the context menu for its checkbox columns.
        /// </summary>
        private void CustomerProductTypeData()
        {
            wpProductType.DataContext = _viewModel._partyMstData.ProductTypeData;
            dgProductType.ItemsSource = _viewModel._partyMstData.ProductTypeDataSource;
            this.dgProductType.LoadingRow += new EventHandler<DataGridRowEventArgs>(this.dgProductType_LoadingRow);
            ProductTypeDataGridCheckBoxColumnsContextMenuMechanism();
        }

        private void dgProductType_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is headed 1. The event fires each time a
            // row is loaded, so headers follow current row positions.
            e.Row.Header = (object)(e.Row.GetIndex() + 1);
        }
        /// <summary>
        /// For Customer, shows the CRM, vehicle, image and stores tabs. This is the only shown step
        /// that makes the stores tab visible.
        /// </summary>
        private void EnableCustomerCRMInfoTabItem()
        {
            if (masterTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.Customer))
            {
                hotelCustomerCRMInfoTabItem.Visibility = Visibility.Visible;
                vehicleTabItem.Visibility = Visibility.Visible;
                imageTabItem.Visibility = Visibility.Visible;
                storesTabItem.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Builds the group choices from tree items whose GroupId equals 1, copying only Id and
        /// Name in list order. Returns an empty list when none match.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            List<MstType> partyGroupSources = new List<MstType>();
            List<AccountMstTreeViewItem> groupItemSources = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.GroupId == 1).ToList();
            MstType mstData;
            foreach (AccountMstTreeViewItem item in groupItemSources)
            {
                mstData = new MstType();
                mstData.Id = item.PartyMstData.BaseData.Id;
                mstData.Name = item.PartyMstData.BaseData.Name;
                partyGroupSources.Add(mstData);
            }

            return partyGroupSources;

        }



    }
}
