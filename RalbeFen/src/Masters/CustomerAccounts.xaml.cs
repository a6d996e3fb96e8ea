/*
 * Serves as the party master screen, a WPF user control whose visible tabs, panels and lookup
 * bindings depend on the master type id it is built for. The int constructor first records that
 * type through ConfigurationProcess and hides the tabs the type does not use.
 * ConstructorLoadingProcess then builds the view model, the tree item list, the group list and the
 * combo sources, binds each panel to its part of the party data, and loads the screen
 * configuration XML for the type and the user's role. ApplyingScreenConfiguration walks that XML
 * to adjust header fields, the stores grid and the tab layout, then refreshes the combo sources.
 * The two-argument constructor loads no data; it only sets label type ids and tab visibility, then
 * places the visible panels, grids and tabs in Tag. On Loaded, a master id passed through the
 * login session can be selected in the tree and opened for editing.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Helpers;
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using RalbeFen.Helpers;
using Constants = TalleTor.Constants;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for CustomerAccounts.xaml
    /// </summary>
    public partial class CustomerAccounts : UserControl, IMaster
    {
        #region Declarations
        bool editMode = false;
        private string searchText = string.Empty;
        private int searchCount = 0;
        /// <summary>
        /// Master type this screen is built for. It must be set before ConstructorLoadingProcess
        /// runs, because that method fetches the screen configuration for this value.
        /// </summary>
        int masterTypeId;
        CustomerAccountsViewModel _viewModel;
        /// <summary>
        /// Every account tree entry loaded for the screen. GetGroupList and the Loaded handler both
        /// search this list, so it has to be filled before either of them runs.
        /// </summary>
        List<AccountMstTreeViewItem> _accountMstTreeViewItemList;
        List<AccountMstTreeViewItem> _treeList;
        TrailVersionHelper tvH;
        ConfigurationHelper ch;
        AllMasterConfigurationHelperNew mch;
        DataConnHelper dch;
        MSGHelper msh;
        TransCommonHelper tch;
        /// <summary>
        /// Screen configuration XML for this master type and the login user's role. When it is null
        /// or has no child elements, ApplyingScreenConfiguration changes nothing, including the
        /// combo item sources.
        /// </summary>
        XElement dataXEle;
        List<long> gorupconfigList;
        /// <summary>
        /// Pairs each combo box with its item list. It is built in ConstructorLoadingProcess before
        /// AssigningPropertiesDataContext passes it to AssignItemsSourceToComboBoxes.
        /// </summary>
        Dictionary<ComboBox, IEnumerable<Object>> comboBoxeslist;
        #endregion

        #region Constructors
        public CustomerAccounts()
        {
            InitializeComponent();

            dch = new DataConnHelper();
            // The parameterless screen is always the credit customer type, and this assignment
            // must come before ConstructorLoadingProcess, which reads masterTypeId to fetch
            // configuration.
            masterTypeId = Convert.ToInt32(MstTypeId.CreditCustomers);

            ConstructorLoadingProcess();
            ApplyingScreenConfiguration(masterTypeId);
            GotFocusForTextFields();
            SetVisibleFieldsWhenOptionEnabled(masterTypeId);

            // The condition is true when the type is one of credit or cash customers, credit or
            // cash vendors, or assembly tool vendors or customers. With the type fixed to credit
            // customers above, this branch is taken here.
            if (!(masterTypeId != Convert.ToInt32(MstTypeId.CreditCustomers) && masterTypeId != Convert.ToInt32(MstTypeId.CashCustomers) &&
                masterTypeId != Convert.ToInt32(MstTypeId.CreditVendors) && masterTypeId != Convert.ToInt32(MstTypeId.CashVendors) && masterTypeId != Convert.ToInt32(MstTypeId.AssemblyToolVendors)) ||
                masterTypeId == Convert.ToInt32(MstTypeId.AssemblyToolCustomers))
            {
                lblGroupMandatory.Text = "";//hiding mandatory asterik for select group
            }
        }

        public CustomerAccounts(Boolean forConfiguration, int mstTypeId)
        {
            InitializeComponent();
            // Configuration mode loads no view model or data. It only sets lookup type ids on the
            // labels and hides tabs for the type, so the visibility checks below see the result of
            // ConfigurationProcess.
            SettingMstTypeIdsToCustomLabelForConfiguration(mstTypeId);
            ConfigurationProcess(mstTypeId);

            // Tag ends up holding the panel list first, then the stores grid list only when the
            // stores tab is visible, then the tab list, so it has either two or three entries.
            List<object> templatetabs = new List<object>();

            // This list follows the same order as TabsList. If a tab is added or reordered here,
            // TabsList must change to match.
            List<WrapPanel> wpbody = new List<WrapPanel>();
            // The general panel is always first, matching TabsList, which always starts with the
            // general tab.
            wpbody.Add(wpGeneral);
            if (preferencesTabItem.Visibility == Visibility.Visible)
                wpbody.Add(wpPreferences);
            if (addressTabItem.Visibility == Visibility.Visible)
                wpbody.Add(wpAddress);
            if (deliveryAddressTabItem.Visibility == Visibility.Visible)
                wpbody.Add(wpDeliveryAddress);
            if (registrationInfoTabItem.Visibility == Visibility.Visible)
                wpbody.Add(wpRegistrationInfo);
            if (webLoginInfoTabItem.Visibility == Visibility.Visible)
                wpbody.Add(wpWebLoginInfo);
            if (personalInfoTabItem.Visibility == Visibility.Visible)
                wpbody.Add(wpPersonalInfo);
            if (contactPersonInfoTabItem.Visibility == Visibility.Visible)
                wpbody.Add(wpContactPersonInfo);
            if (hotelCustomerCRMInfoTabItem.Visibility == Visibility.Visible)
                wpbody.Add(wphotelCustomerInfo);
            if (vehicleTabItem.Visibility == Visibility.Visible)
                wpbody.Add(wpVehicle);
            if (imageTabItem.Visibility == Visibility.Visible)
                wpbody.Add(wpImage);

            //New Mech for indenpendency of configuration sets tabs
            List<TabItem> AvailableTabItems = TabsList();

            templatetabs.Add(wpbody);
            if (storesTabItem.Visibility == Visibility.Visible)
            {
                // The stores tab is described by its grid rather than a wrap panel, so it goes in
                // a separate list between the panels and the tabs.
                List<DataGrid> ldgGrids = new List<DataGrid>();
                ldgGrids.Add(dgStores);
                templatetabs.Add(ldgGrids);
            }
            templatetabs.Add(AvailableTabItems);
            // Whatever reads Tag must allow for the stores grid list being absent and must match
            // entries by position.
            this.Tag = templatetabs;
        }

        //New Mech for indenpendency of configuration sets tabs
        private List<TabItem> TabsList()
        {

            // Builds the visible tabs in a fixed order, with general always first. Collapsed tabs
            // are skipped, so positions shift. For example, with preferences hidden and address
            // shown, address is at index 1.
            List<TabItem> tabslist = new List<TabItem>();

            tabslist.Add(generalTabItem);
            if (preferencesTabItem.Visibility == Visibility.Visible) tabslist.Add(preferencesTabItem);
            if (addressTabItem.Visibility == Visibility.Visible) tabslist.Add(addressTabItem);
            if (deliveryAddressTabItem.Visibility == Visibility.Visible) tabslist.Add(deliveryAddressTabItem);
            if (registrationInfoTabItem.Visibility == Visibility.Visible) tabslist.Add(registrationInfoTabItem);
            if (webLoginInfoTabItem.Visibility == Visibility.Visible) tabslist.Add(webLoginInfoTabItem);
            if (personalInfoTabItem.Visibility == Visibility.Visible) tabslist.Add(personalInfoTabItem);
            if (contactPersonInfoTabItem.Visibility == Visibility.Visible) tabslist.Add(contactPersonInfoTabItem);
            if (hotelCustomerCRMInfoTabItem.Visibility == Visibility.Visible) tabslist.Add(hotelCustomerCRMInfoTabItem);
            if (vehicleTabItem.Visibility == Visibility.Visible) tabslist.Add(vehicleTabItem);
            if (imageTabItem.Visibility == Visibility.Visible) tabslist.Add(imageTabItem);
            if (storesTabItem.Visibility == Visibility.Visible) tabslist.Add(storesTabItem);
            if (producttypeTabItem.Visibility == Visibility.Visible) tabslist.Add(producttypeTabItem);

            return tabslist;
        }

        public CustomerAccounts(int mstTypeId)
        {
            InitializeComponent();
            // ConfigurationProcess runs first because it sets masterTypeId, which
            // ConstructorLoadingProcess then uses to load the configuration and tree data for this
            // type.
            ConfigurationProcess(mstTypeId);
            ConstructorLoadingProcess();
            // Combo type ids are set after loading, and before ApplyingScreenConfiguration and its
            // ReassignComboBoxItemsSource read the combos.
            SettingMstTypeIdsToCustomComboBoxForConfiguration(mstTypeId);
            ApplyingScreenConfiguration(masterTypeId);
            SetVisibleFieldsWhenOptionEnabled(masterTypeId);
            GotFocusForTextFields();

            if (!(masterTypeId != Convert.ToInt32(MstTypeId.CreditCustomers) && masterTypeId != Convert.ToInt32(MstTypeId.CashCustomers) &&
                masterTypeId != Convert.ToInt32(MstTypeId.CreditVendors) && masterTypeId != Convert.ToInt32(MstTypeId.CashVendors) && masterTypeId != Convert.ToInt32(MstTypeId.AssemblyToolVendors)) ||
                masterTypeId == Convert.ToInt32(MstTypeId.AssemblyToolCustomers))
            {
                lblGroupMandatory.Text = "";//hiding mandatory asterik for select group
            }
        }

        #endregion

        #region Methods

        private void GotFocusForTextFields()
        {
            // Selecting all text on focus makes typing replace the existing day count instead of
            // adding to it.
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

        private void SettingMstTypeIdsToCustomLabelForConfiguration(int mstTypeId)
        {
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            lblColor.TypeId = Convert.ToInt32(MstTypeId.ManageColor);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            lblDiscStructure.TypeId = Convert.ToInt32(MstTypeId.ManageDiscStructure);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            // The group label takes the screen's own type id, so its lookup refers to groups of
            // this master type. The other labels use fixed lookup types.
            lblGroup.TypeId = mstTypeId;
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceListDownloading);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.ManageTaxClasses);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
            lblVehicleType.TypeId = Convert.ToInt32(MstTypeId.VehicleType);
            lblReferedBy.TypeId = Convert.ToInt32(MstTypeId.CreditCustomers);
        }

        private void SettingMstTypeIdsToCustomComboBoxForConfiguration(int mstTypeId)
        {
            comboAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            comboColor.TypeId = Convert.ToInt32(MstTypeId.ManageColor);
            comboCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            comboDiscStructure.TypeId = Convert.ToInt32(MstTypeId.ManageDiscStructure);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            // As with the label, the group combo is tied to the screen's own master type, while
            // the rest point at fixed lookup types.
            comboGroup.TypeId = mstTypeId;
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceListDownloading);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.ManageTaxClasses);
            comboTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
            comboVehicleType.TypeId = Convert.ToInt32(MstTypeId.VehicleType);
            comboReferedBy.TypeId = Convert.ToInt32(MstTypeId.CreditCustomers);
            comboReferedBy.TypeId = Convert.ToInt32(MstTypeId.Customers);
        }

        private void SetVisibleFieldsWhenOptionEnabled(int mstTypeId)
        {
            // The alias panel is shown only when the user option is on and the type is credit or
            // cash customers; for all other types it keeps its XAML visibility.
            if (Constants.LoginUserOptions.EnableMasterAlias)
            {
                if (mstTypeId == Convert.ToInt32(MstTypeId.CreditCustomers) || mstTypeId == Convert.ToInt32(MstTypeId.CashCustomers))
                {
                    spAlias.Visibility = Visibility.Visible;
                }
            }

            // This check runs after the alias check, so for agents the alias panel and the voucher
            // series panel are always collapsed, whatever the option says.
            if(mstTypeId.Equals(Convert.ToInt32(MstTypeId.Agent)))
            {
                spVoucherSeriesText.Visibility = Visibility.Collapsed;
                spAlias.Visibility = Visibility.Collapsed;
            }
        }

        private void ConfigurationProcess(int mstTypeId)
        {
            // Besides hiding tabs, this is where the two typed constructors record masterTypeId,
            // so later steps depend on this call coming first.
            masterTypeId = mstTypeId;

            // Each branch only changes what it names. Any type not matched here, or any tab not
            // named in a branch, keeps the visibility set in XAML.
            if (mstTypeId == Convert.ToInt32(MstTypeId.CreditVendors) || mstTypeId == Convert.ToInt32(MstTypeId.CashVendors))
            {
                preferencesTabItem.Visibility = System.Windows.Visibility.Collapsed;
                addressTabItem.Visibility = System.Windows.Visibility.Collapsed;
                registrationInfoTabItem.Visibility = System.Windows.Visibility.Collapsed;
                deliveryAddressTabItem.Visibility = System.Windows.Visibility.Collapsed;
                webLoginInfoTabItem.Visibility = Visibility.Collapsed;
                storesTabItem.Visibility = System.Windows.Visibility.Collapsed;
                producttypeTabItem.Visibility = Visibility.Collapsed;
            }
            else if (mstTypeId == Convert.ToInt32(MstTypeId.AssemblyToolCustomers) || mstTypeId == Convert.ToInt32(MstTypeId.AssemblyToolVendors))
            {
                preferencesTabItem.Visibility = System.Windows.Visibility.Collapsed;
                addressTabItem.Visibility = System.Windows.Visibility.Collapsed;
                registrationInfoTabItem.Visibility = System.Windows.Visibility.Collapsed;
                deliveryAddressTabItem.Visibility = System.Windows.Visibility.Collapsed;
                webLoginInfoTabItem.Visibility = Visibility.Collapsed;
                imageTabItem.Visibility = System.Windows.Visibility.Collapsed;
                storesTabItem.Visibility = System.Windows.Visibility.Collapsed;
                producttypeTabItem.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (mstTypeId == Convert.ToInt32(MstTypeId.CheckerDownload))
            {
                preferencesTabItem.Visibility = System.Windows.Visibility.Collapsed;
                deliveryAddressTabItem.Visibility = System.Windows.Visibility.Collapsed;
                webLoginInfoTabItem.Visibility = Visibility.Collapsed;
                imageTabItem.Visibility = System.Windows.Visibility.Collapsed;
                storesTabItem.Visibility = System.Windows.Visibility.Collapsed;
                producttypeTabItem.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (mstTypeId == Convert.ToInt32(MstTypeId.Contractors) || mstTypeId == Convert.ToInt32(MstTypeId.Consultants))
            {
                preferencesTabItem.Visibility = System.Windows.Visibility.Collapsed;
                addressTabItem.Visibility = System.Windows.Visibility.Visible; //For Additional Address Details in Tabitem Only can be visible
                deliveryAddressTabItem.Visibility = System.Windows.Visibility.Collapsed;
                registrationInfoTabItem.Visibility = System.Windows.Visibility.Collapsed;
                webLoginInfoTabItem.Visibility = Visibility.Collapsed;
                imageTabItem.Visibility = System.Windows.Visibility.Collapsed;
                storesTabItem.Visibility = System.Windows.Visibility.Collapsed;
                producttypeTabItem.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (mstTypeId == Convert.ToInt32(MstTypeId.CashCustomers))
            {
                // Cash customers keep their tabs but lose the bill discount rate panel, along with
                // the image and product type tabs.
                spBillDiscRate.Visibility = System.Windows.Visibility.Collapsed;
                imageTabItem.Visibility = System.Windows.Visibility.Collapsed;
                producttypeTabItem.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (mstTypeId == Convert.ToInt32(MstTypeId.CreditCustomers))
            {
                // Credit customers explicitly show the vehicle, CRM, image and product type tabs.
                // EnableCustomerCRMInfoTabItem later shows the stores tab as well for this type.
                vehicleTabItem.Visibility = System.Windows.Visibility.Visible;
                hotelCustomerCRMInfoTabItem.Visibility = System.Windows.Visibility.Visible;
                imageTabItem.Visibility = System.Windows.Visibility.Visible;
                producttypeTabItem.Visibility = System.Windows.Visibility.Visible;
            }
            else if (mstTypeId == Convert.ToInt32(MstTypeId.Agent))
            {
                contactPersonInfoTabItem.Visibility = System.Windows.Visibility.Collapsed;
                deliveryAddressTabItem.Visibility = System.Windows.Visibility.Collapsed;
                hotelCustomerCRMInfoTabItem.Visibility = System.Windows.Visibility.Collapsed;
                imageTabItem.Visibility = System.Windows.Visibility.Collapsed;
                personalInfoTabItem.Visibility = System.Windows.Visibility.Collapsed;
                vehicleTabItem.Visibility = System.Windows.Visibility.Collapsed;
                webLoginInfoTabItem.Visibility = System.Windows.Visibility.Collapsed;
                storesTabItem.Visibility = System.Windows.Visibility.Collapsed;
                producttypeTabItem.Visibility = System.Windows.Visibility.Collapsed;

                // Agents also lose the agent and currency panels on the general tab, in addition
                // to the collapsed tabs above.
                spAgent.Visibility = Visibility.Collapsed;
                spCurrency.Visibility = Visibility.Collapsed;
            }
        }

        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            // Top-level children are matched by name: Header, Body and Tabs. Any other child name
            // is ignored.
            if (dataXEle != null)
            {
                if (dataXEle.HasElements)
                {
                    foreach (XElement e in dataXEle.Elements())
                    {
                        if (e.Name.ToString() == "Header")
                        {
                            List<XElement> xl = e.Elements().ToList();
                            // The same header field list is applied to every panel, each paired
                            // with the data object that panel is bound to in
                            // AssigningPropertiesDataContext.
                            mch.GetMasterConfiguration(xl, _viewModel._partyMstData, wpGeneral);
                            mch.GetMasterConfiguration(xl, _viewModel._partyMstData.PreferencesData, wpPreferences);
                            mch.GetMasterConfiguration(xl, _viewModel._partyMstData.AddressData, wpAddress);
                            mch.GetMasterConfiguration(xl, _viewModel._partyMstData.DeliveryAddressData, wpDeliveryAddress);
                            mch.GetMasterConfiguration(xl, _viewModel._partyMstData.RegistrationInfoData, wpRegistrationInfo);
                            mch.GetMasterConfiguration(xl, _viewModel._partyMstData.WebLoginInfoData, wpWebLoginInfo);
                            mch.GetMasterConfiguration(xl, _viewModel._partyMstData.PersonalInfoData, wpPersonalInfo);
                            // Contact person fields live on the top-level party data rather than a
                            // sub-object, so that panel is paired with the same object as the
                            // general panel.
                            mch.GetMasterConfiguration(xl, _viewModel._partyMstData, wpContactPersonInfo);
                            mch.GetMasterConfiguration(xl, _viewModel._partyMstData.CustomerCRMInfoData, wphotelCustomerInfo);
                            mch.GetMasterConfiguration(xl, _viewModel._partyMstData.VehicleData, wpVehicle);
                        }
                        else if (e.Name.ToString() == "Body")
                        {
                            Dictionary<string, string> pTabSP = new Dictionary<string, string>();
                            // Body configuration targets only the stores grid. The dictionary is
                            // passed by ref, but this method does not read it afterwards.
                            ch.ApplyingAdvancedBodyConfiguration(dgStores, null, null, e, ref pTabSP);
                        }
                        else if (e.Name.ToString() == "Tabs")
                        {
                            // The tab list is rebuilt at this point, so it reflects the visibility
                            // left by ConfigurationProcess and EnableCustomerCRMInfoTabItem.
                            mch.ApplyTabsConfiguration(e, TabsList(), accountsTabControl);
                        }
                    }

                    // Runs once after all children are processed, and only when the configuration
                    // has child elements.
                    ReassignComboBoxItemsSource();
                }
            }
        }

        private void ReassignComboBoxItemsSource()
        {
            // Each view model list is replaced by the helper's result for its combo. Group and
            // state lists use the master-type variant, marital status uses the string variant, and
            // the rest use the common-master variant.
            _viewModel.GroupList = tch.GetItemsSourceByGivenComboMstType(comboGroup, _viewModel.GroupList);
            _viewModel.ReferedByCustomersList = tch.GetItemsSourceByGivenComboCommonMst(comboReferedBy, _viewModel.ReferedByCustomersList);
            _viewModel.PriceListList = tch.GetItemsSourceByGivenComboCommonMst(comboPriceList, _viewModel.PriceListList);
            _viewModel.AgentList = tch.GetItemsSourceByGivenComboCommonMst(comboAgent, _viewModel.AgentList);
            _viewModel.TransporterList = tch.GetItemsSourceByGivenComboCommonMst(comboTransporter, _viewModel.TransporterList);
            _viewModel.DiscStructueList = tch.GetItemsSourceByGivenComboCommonMst(comboDiscStructure, _viewModel.DiscStructueList);
            _viewModel.CurrencyList = tch.GetItemsSourceByGivenComboCommonMst(comboCurrency, _viewModel.CurrencyList);
            _viewModel.TaxClassList = tch.GetItemsSourceByGivenComboCommonMst(comboTaxClass, _viewModel.TaxClassList);
            _viewModel.ExecutiveList = tch.GetItemsSourceByGivenComboCommonMst(comboExecutive, _viewModel.ExecutiveList);
            _viewModel.GenderList = tch.GetItemsSourceByGivenComboCommonMst(comboGender, _viewModel.GenderList);
            _viewModel.MartialStatusList = tch.GetItemsSourceByGivenComboString(comboMartialStatus, _viewModel.MartialStatusList);
            _viewModel.ModelList = tch.GetItemsSourceByGivenComboCommonMst(comboModel, _viewModel.ModelList);
            _viewModel.ColorList = tch.GetItemsSourceByGivenComboCommonMst(comboColor, _viewModel.ColorList);
            _viewModel.StatesList = tch.GetItemsSourceByGivenComboMstType(comboState, _viewModel.StatesList);
            // The delivery state call receives the list already returned for comboState, and its
            // result is the one kept in StatesList.
            _viewModel.StatesList = tch.GetItemsSourceByGivenComboMstType(comboDeliveryState, _viewModel.StatesList);
        }

        private void CustomerAccountsUC_Loaded(object sender, RoutedEventArgs e)
        {
            // An edit request handed over through the login session: the master whose Id equals
            // editMasterId is looked up in the loaded tree list.
            if (Constants.LoginUserSession.openParentWindow == true)
            {
                List<AccountMstTreeViewItem> filteredItem = _accountMstTreeViewItemList
                                                        .Where(x => x.PartyMstData.BaseData.Id.Equals(Constants.LoginUserSession.editMasterId)).ToList();

                if (filteredItem.Count > 0)
                {
                    // Only the first match is selected, and SelectedItemParent is called for it.
                    // Editing starts only if the tree then reports a selected item.
                    filteredItem[0].IsSelected = true;
                    SelectedItemParent(filteredItem[0]);
                    if (masterTreeView.SelectedItem != null)
                    {
                        // The left-click process runs before EditMasterProcess, matching the order
                        // a user would follow by clicking the node and then choosing edit.
                        TreeViewLeftButtonClickProcess();
                        EditMasterProcess();
                    }
                }
            }
            // Focus goes to the name field whether or not an edit request was handled.
            txtName.Focus();
        }
        #endregion

        #region ConstructorLoadingProcess
        private void ConstructorLoadingProcess()
        {
            // Every helper and list is created here, before anything below uses it.
            _viewModel = new CustomerAccountsViewModel();
            _accountMstTreeViewItemList = new List<AccountMstTreeViewItem>();
            _treeList = new List<AccountMstTreeViewItem>();
            tvH = new TrailVersionHelper();
            ch = new ConfigurationHelper();
            mch = new AllMasterConfigurationHelperNew();
            dch = new DataConnHelper();
            msh = default(MSGHelper);
            tch = new TransCommonHelper();

            // The configuration is fetched by masterTypeId and the login user's role id, so
            // masterTypeId must already be set by the calling constructor.
            dataXEle = mch.GetScreenConfigurationData(masterTypeId, Constants.LoginUserSession._userRoleId);

            // The tree list must be loaded before GetGroupList, which builds the group choices
            // from it.
            _accountMstTreeViewItemList = GetMstTreeViewItemList();
            _viewModel.GroupList = GetGroupList();
            // Built before AssigningPropertiesDataContext, which hands this dictionary to the
            // combo helper.
            comboBoxeslist = GetMasterComboBoxAndRelativeLists();

            // The tree view is filled from the item list just loaded. Data contexts are bound
            // next, then new-master defaults are applied on top of the bound data.
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
            AssigningPropertiesDataContext();
            ApplyCreateNewMasterData();
            // Runs after ConfigurationProcess in the int constructor, so for credit customers it
            // can re-show tabs, including stores, that the type branch did not touch.
            EnableCustomerCRMInfoTabItem();
            ApplicableStoresData();
            CustomerProductTypeData();

            // The GST validation step is the last loading step, after all panels and grids are
            // bound.
            GSTValidateEnableDisableProcess();
        }

        private void CustomerProductTypeData()
        {
            // The product type panel and grid are bound separately from
            // AssigningPropertiesDataContext: the panel to the current product type data and the
            // grid to its data source.
            wpProductType.DataContext = _viewModel._partyMstData.ProductTypeData;
            dgProductType.ItemsSource = _viewModel._partyMstData.ProductTypeDataSource;
            dgProductType.LoadingRow += dgProductType_LoadingRow;
            ProductTypeDataGridCheckBoxColumnsContextMenuMechanism();
        }

        void dgProductType_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the header is shifted by one. The first row shows 1, the
            // third shows 3.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void EnableCustomerCRMInfoTabItem()
        {
            // Only credit customers get these four tabs forced visible. The stores tab is not made
            // visible anywhere else in this control.
            if (masterTypeId == Convert.ToInt32(MstTypeId.CreditCustomers))
            {
                hotelCustomerCRMInfoTabItem.Visibility = System.Windows.Visibility.Visible;
                vehicleTabItem.Visibility = System.Windows.Visibility.Visible;
                imageTabItem.Visibility = System.Windows.Visibility.Visible;
                storesTabItem.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private List<MstType> GetGroupList()
        {
            List<MstType> lmt = new List<MstType>();
            // Group choices are tree entries whose GroupId equals 1 and whose Inactive flag is 0.
            // For example, entries A (GroupId 1, Inactive 0), B (GroupId 1, Inactive 1) and C
            // (GroupId 5) yield only A.
            List<AccountMstTreeViewItem> filteredGroups = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.GroupId == 1 && x.PartyMstData.BaseData.Inactive == 0).ToList();
            foreach (var item in filteredGroups)
            {
                MstType mstType = new MstType();
                mstType.Id = item.PartyMstData.BaseData.Id;
                mstType.Name = item.PartyMstData.BaseData.Name;
                lmt.Add(mstType);
            }

            return lmt;
        }

        private void AssigningPropertiesDataContext()
        {
            // Each panel is bound to the part of the party data that ApplyingScreenConfiguration
            // pairs it with, so the two methods must stay in step when a panel or data object
            // changes.
            wpGeneral.DataContext = _viewModel._partyMstData;
            wpPreferences.DataContext = _viewModel._partyMstData.PreferencesData;
            wpAddress.DataContext = _viewModel._partyMstData.AddressData;
            wpDeliveryAddress.DataContext = _viewModel._partyMstData.DeliveryAddressData;
            wpRegistrationInfo.DataContext = _viewModel._partyMstData.RegistrationInfoData;
            wpPersonalInfo.DataContext = _viewModel._partyMstData.PersonalInfoData;
            wpWebLoginInfo.DataContext = _viewModel._partyMstData.WebLoginInfoData;
            wphotelCustomerInfo.DataContext = _viewModel._partyMstData.CustomerCRMInfoData;
            wpVehicle.DataContext = _viewModel._partyMstData.VehicleData;
            // The image panel's data context is the image path value itself, not a sub-object.
            wpImage.DataContext = _viewModel._partyMstData.ImagePath;
            // The store combo column draws its items from the agent list.
            dgComboStore.ItemsSource = _viewModel.AgentList;

            // This local helper is a separate instance from the tch field and is used only for
            // assigning the combo sources.
            TransCommonHelper tch = new TransCommonHelper();
            tch.AssignItemsSourceToComboBoxes(comboBoxeslist);
            // Voucher type data is set up after the combo sources are assigned.
            ApplicableVoucherTypeData();
        }
        #endregion

    }
}
