/*
 * Maintains a tree of hotel-section masters and groups. At construction it loads every record of
 * one master type from the database as XML and turns each record into a tree item. The flat list
 * mstTreeViewItemList is the shared in-memory copy. The tree, the group combo and
 * _viewModel.GroupList are rebuilt from it or patched after each create, edit, rename, move,
 * inactivate and reactivate call, rather than being reloaded from the database. Editing copies the
 * selected item into the view model; SaveMaster then validates and either creates or updates
 * depending on editMode. The user-role and product-group grids keep a trailing blank row, and that
 * row is dropped whenever rows are copied back onto an item.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HotelSections.xaml
    /// </summary>
    public partial class HotelSections : UserControl, IMaster
    {
        /// <summary>
        /// Set from the HotelSections enum value in the parameterless constructor. It is sent as
        /// TypeId when loading, saving and configuring, and is exposed through the MasterTypeId
        /// property.
        /// </summary>
        private int masterTypeId;
        /// <summary>
        /// False means SaveMaster inserts a new master; true means it updates the item whose id
        /// EditMasterProcess placed in _baseMstData.Id. It is reset to false by RefreshProcess,
        /// CreateNewGroup, a successful update and the group dialog path.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Last trimmed search text. It is compared with the next search so that repeating the same
        /// text steps to the next match instead of starting over.
        /// </summary>
        private string searchText = string.Empty;
        /// <summary>
        /// Zero-based index into the current match list. It is advanced by repeated searches for
        /// the same text and wrapped back to 0 when it reaches the match count.
        /// </summary>
        private int searchCount = 0;

        /// <summary>
        /// Holds the entry form's base data, service tax data, the group list and both grid
        /// collections. The form panels and grids bind to these objects directly.
        /// </summary>
        public HotelSectionViewModel _viewModel;
        /// <summary>
        /// Flat list of every loaded item, including ones flagged inactive. The same
        /// HotelSectionTreeViewItem objects are placed into the TreeView, so setting BaseData
        /// through either reference changes both.
        /// </summary>
        private List<HotelSectionTreeViewItem> mstTreeViewItemList;
        private ConfigurationHelper ch;
        private MstConfigHelper mch;
        private DataConnHelper dch;
        private ListHelper lh;
        private MSGHelper msh;


        /// <summary>
        /// Constructor
        /// </summary>
        public HotelSections()
        {
            // Must run before anything else so the named XAML controls used below exist.
            InitializeComponent();

            lh = new ListHelper();
            masterTypeId = Convert.ToInt32(LandevelEnums.MstTypeId.HotelSections);
            _viewModel = new HotelSectionViewModel();
            mstTreeViewItemList = new List<HotelSectionTreeViewItem>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            mch = new MstConfigHelper();
            msh = new MSGHelper();

            // The list must be loaded before GetGroupList, which filters it. Loading resolves grid
            // rows against _viewModel._userRoleList and _productGroupsList, which is why
            // _viewModel is created earlier.
            mstTreeViewItemList = GetMstTreeViewItemList();
            _viewModel.GroupList = GetGroupList();
            // The combo-box columns of both grids pick their values from the view model's lookup
            // lists.
            dgComboUserRole.ItemsSource = _viewModel._userRoleList;
            dgComboProductGroups.ItemsSource = _viewModel._productGroupsList;
            //Loading Masters into Tree View.
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
            //DataContext
            wpMaster.DataContext = _viewModel._baseMstData;
            // The service-tax panel binds to its own data object, separate from the base master
            // data bound to wpMaster.
            wpServiceTax.DataContext = _viewModel._serviceTaxData;
            //comboGroup
            comboGroup.ItemsSource = _viewModel.GroupList;
            //datagrid UserRole
            dgUserRole.ItemsSource = _viewModel.userRoleData.AppUserRoleDataSource;
            //datagrid ProductGroups
            dgProductGroups.ItemsSource = _viewModel.productGroupsData.ProductGroupsDataSource;
            //Create New And Apply Config
            ApplyCreateNewMasterData();
            // Runs after the DataContexts are set because the header configuration is applied to
            // the bound data objects of both wrap panels.
            ApplyingScreenConfiguration(masterTypeId);
            // Attaches the grid LoadingRow and RowEditEnding handlers in code rather than in XAML.
            UserData();
            ProductGroupsData();

            // Focus is deferred to Loaded so the name box receives it once the control is actually
            // in the visual tree.
            this.Loaded += HotelSections_Loaded;
        }
        /// <summary>
        /// Constructor overriding for getting usercontrol properties windows
        /// </summary>
        /// <param name="forConfiguration"></param>
        public HotelSections(bool forConfiguration)
        {
            // This overload builds only the XAML. It creates no view model, helpers or data, so it
            // is only good for reading the layout.
            InitializeComponent();

            // Tag receives a two-entry list: index 0 holds the wrap panels (wpMaster,
            // wpServiceTax) and index 1 holds the tab items (user role, product groups).
            List<object> propertiesList = new List<object>();
            List<WrapPanel> mstPropertiesWPList = new List<WrapPanel>();
            mstPropertiesWPList.Add(wpMaster);
            mstPropertiesWPList.Add(wpServiceTax);

            List<TabItem> mstPropertiesTIList = new List<TabItem>();
            mstPropertiesTIList.Add(userRoleTabItem);
            mstPropertiesTIList.Add(productGroupsTabItem);

            propertiesList.Add(mstPropertiesWPList);
            propertiesList.Add(mstPropertiesTIList);

            this.Tag = propertiesList;
        }

        private void HotelSections_Loaded(object sender, RoutedEventArgs e)
        {
            //Focusing txtName
            txtName.Focus();
        }

        #region Configuration
        /// <summary>
        /// This Method is used to apply Screen Configuration
        /// </summary>
        /// <param name="masterTypeId"></param>
        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            // Configuration is requested per master type and per role id of the logged-in user.
            XElement configEle = mch.GetScreenConfigurationData(masterTypeId, TalleTor.Constants.LoginUserSession._userRoleId);

            // A null element, or one without children, leaves the screen exactly as the XAML
            // defines it.
            if ((configEle != null) && configEle.HasElements)
            {
                foreach (XElement subEle in configEle.Elements())
                {
                    // Header children are applied to both wrap panels with the same element list.
                    // A Tabs element is applied to the tab control with the two tab items from
                    // TabsList; other child names are ignored.
                    if (subEle.Name.ToString() == "Header")
                    {
                        List<XElement> headerEle = subEle.Elements().ToList();

                        //For Entry
                        mch.GetMasterConfiguration(headerEle, _viewModel._baseMstData, wpMaster);
                        mch.GetMasterConfiguration(headerEle, _viewModel._serviceTaxData, wpServiceTax);
                    }
                    else if (subEle.Name.ToString() == "Tabs")
                    {
                        mch.ApplyTabsConfiguration(subEle, TabsList(), propertiesTabControl);
                    }
                }
            }
        }
        /// <summary>
        /// This method is used to Return TabsList
        /// </summary>
        /// <returns></returns>
        private List<TabItem> TabsList()
        {
            // Returns the tab items in the same order used by the configuration constructor: user
            // roles first, then product groups.
            List<TabItem> tabsList = new List<TabItem>();

            tabsList.Add(userRoleTabItem);
            tabsList.Add(productGroupsTabItem);

            return tabsList;
        }
        #endregion

        #region Data Grid
        /// <summary>
        /// This Method for UserData
        /// </summary>
        private void UserData()
        {
            // Handlers for row numbering and for adding a blank row after an edit.
            dgUserRole.LoadingRow += dgUserRole_LoadingRow;
            dgUserRole.RowEditEnding += dgUserRole_RowEditEnding;
        }
        /// <summary>
        /// This Method For ProductGroups
        /// </summary>
        private void ProductGroupsData()
        {
            dgProductGroups.LoadingRow += dgProductGroups_LoadingRow;
            dgProductGroups.RowEditEnding += dgProductGroups_RowEditEnding;
        }
        /// <summary>
        /// This event Raised when data Grid Loading Row (UserRole)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgUserRole_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers rows from 1 in the row header; the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// This event Raised when data Grid Loading Row (ProductGroups)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgProductGroups_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// This event Raised when data Grid Row Edit Ending (UserRole)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgUserRole_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // The sender is cast to DataGrid so the shared process method can move focus within
            // that grid.
            dgUserRoleRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// This event Raised when data Grid Row Edit Ending (ProductGroups)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgProductGroups_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // Same as the user-role handler, for the product-group grid.
            dgProductGroupsRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// This Method is used to do the maintain the add new row and fous change for UserRole
        /// </summary>
        /// <param name="dg"></param>
        /// <param name="e"></param>
        private void dgUserRoleRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // CanAddNewRowForUserRole overwrites its flag for every row, so the answer comes from
            // the final row. When that row holds a positive role id that is not repeated, the
            // check returns false and a fresh blank row is appended here.
            if (!CanAddNewRowForUserRole())
            {
                _viewModel.userRoleData.AppUserRoleDataSource.Add(new HotelSectionApplicableUserRole());

                // Focus is moved into the new row only when event arguments are available.
                if (e != null)
                { DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e); }
            }
        }

        /// <summary>
        /// This Method is used to do the maintain the add new row and fous change for ProductGroups
        /// </summary>
        /// <param name="dg"></param>
        /// <param name="e"></param>
        private void dgProductGroupsRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // Same blank-row rule as the user-role grid, driven by CanAddNewRowForProductGroups.
            if (!CanAddNewRowForProductGroups())
            {
                _viewModel.productGroupsData.ProductGroupsDataSource.Add(new HotelSectionProductGroups());

                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }
        #endregion
        #region For loadingMst
        /// <summary>
        /// This method is used to get GroupList
        /// </summary>
        /// <returns></returns>
        private List<PrivoLia.MstType> GetGroupList()
        {
            List<PrivoLia.MstType> tempLIst = new List<PrivoLia.MstType>();

            // Across this code, GroupId 1 marks a group and GroupId 0 a plain master. Only active
            // groups (Inactive 0) become choices in the group combo.
            List<HotelSectionTreeViewItem> tempList = mstTreeViewItemList.Where(x => x.BaseData.GroupId == 1 && x.BaseData.Inactive == 0).ToList();
            PrivoLia.MstType type;
            // Each match is projected to a MstType carrying just Id and Name, which is all the
            // combo and the later lookups by Id use.
            foreach (HotelSectionTreeViewItem attr in tempList)
            {
                type = new PrivoLia.MstType();

                type.Id = attr.BaseData.Id;
                type.Name = attr.BaseData.Name;

                tempLIst.Add(type);
            }

            return tempLIst;
        }
        /// <summary>
        /// This Method gets the Master data List from Database.
        /// </summary>
        /// <returns></returns>
        private List<HotelSectionTreeViewItem> GetMstTreeViewItemList()
        {
            List<HotelSectionTreeViewItem> mstTreeViewItemList = new List<HotelSectionTreeViewItem>();
            try
            {
                // Request payload is <Mst><MstData TypeId="..."/></Mst>, sent with the LoadingMst
                // transaction to the HotelSections procedure.
                XElement masterDataXele = new XElement("Mst",
                    new XElement("MstData",
                    new XAttribute("TypeId", MasterTypeId)
                    ));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.HotelSections.ToString(),
                    masterDataXele, LandevelEnums.TransType.LoadingMst.ToString());

                // A null or empty result yields an empty list, and therefore an empty tree and an
                // empty group list.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement resultEle = XElement.Parse(result);

                    foreach (XElement attr in resultEle.Elements())
                    {
                        // Every returned child element is expected to carry TypeId. A missing
                        // attribute throws, the catch below shows the message, and the list keeps
                        // only the items parsed before the failure.
                        int typeId = Convert.ToInt32(attr.Attribute("TypeId").Value);
                        HotelSectionTreeViewItem mstTreeViewItem = GetHotelSectionMstTreeViewItem(attr, typeId);

                        mstTreeViewItemList.Add(mstTreeViewItem);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported to the user, and the method still returns whatever list was
                // built up to that point.
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
            return mstTreeViewItemList;
        }
        /// <summary>
        /// This Method is used to get MstTreeViewItem by given MstXElement.
        /// </summary>
        /// <param name="mstXEle"></param>
        /// <param name="mstTypeId"></param>
        /// <returns></returns>
        public HotelSectionTreeViewItem GetHotelSectionMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {

            // MstId, Name, ParentId, Code, Description, Inactive and GroupId are read without null
            // checks, so each must be present; only RoleId is optional.
            HotelSectionTreeViewItem mstTreeViewItem = new HotelSectionTreeViewItem(
                Convert.ToInt64(mstXEle.Attribute("MstId").Value),
                mstXEle.Attribute("Name").Value
            );
            mstTreeViewItem.BaseData.TypeId = mstTypeId;
            mstTreeViewItem.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            mstTreeViewItem.BaseData.Code = mstXEle.Attribute("Code").Value;
            mstTreeViewItem.BaseData.Description = mstXEle.Attribute("Description").Value;
            mstTreeViewItem.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            mstTreeViewItem.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);

            if (mstXEle.Attribute("RoleId") != null)
                mstTreeViewItem.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);

            // Child elements add detail. ServiceTax sets the tax data, with the last one winning
            // if repeated. Each FeeCollection adds one user-role row and each MstVehicleModelColor
            // adds one product-group row. Any other name is ignored.
            if (mstXEle.HasElements)
            {
                foreach (XElement subXele in mstXEle.Elements())
                {
                    if (subXele.Name.ToString() == "ServiceTax")
                    {
                        mstTreeViewItem.HotelSectionServiceTaxData = GetServiceTaxData(subXele);
                    }
                    else if (subXele.Name.ToString() == "FeeCollection")
                    {
                        HotelSectionApplicableUserRole appUserRole = new HotelSectionApplicableUserRole();
                        // The FeeComponentId value is matched against the view model's user-role
                        // list, so that list must already be populated.
                        appUserRole.UserRole = lh.GetCommonMstDataByGivenList(subXele.Attribute("FeeComponentId").Value, _viewModel._userRoleList);
                        mstTreeViewItem.HotelSectionApplicableUserRole.AppUserRoleDataSource.Add(appUserRole);
                    }
                    else if (subXele.Name.ToString() == "MstVehicleModelColor")
                    {
                        HotelSectionProductGroups productGroups = new HotelSectionProductGroups();
                        // ColorId is matched against the view model's product-group list to build
                        // the row.
                        productGroups.ProductGroups = lh.GetMstTypeDataByGivenList(subXele.Attribute("ColorId").Value, _viewModel._productGroupsList);
                        mstTreeViewItem.HotelSectionProductGroups.ProductGroupsDataSource.Add(productGroups);
                    }
                }
            }
            return mstTreeViewItem;
        }
        /// <summary>
        /// This Method used to GetServiceTaxData
        /// </summary>
        /// <param name="xele"></param>
        /// <returns></returns>
        public HotelSectionServiceTaxData GetServiceTaxData(XElement xele)
        {
            HotelSectionServiceTaxData serviceTax = new HotelSectionServiceTaxData();
            // ServiceTaxRate is parsed with Convert.ToDecimal, which uses the current culture's
            // number format.
            serviceTax.PriceList = lh.GetCommonMstData(xele.Attribute("PriceListId").Value);
            serviceTax.ServiceTaxRate = Convert.ToDecimal(xele.Attribute("ServiceTaxRate").Value);

            return serviceTax;
        }
        /// <summary>
        /// This method is used to loading Master to Tree View By MasterTreeViewItemList Mechanism
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="mstTreeViewList"></param>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<HotelSectionTreeViewItem> mstTreeViewList)
        {
            // Checking whether the Master Tree View Item List is Null or not.
            if ((mstTreeViewList != null) && mstTreeViewList.Count > 0)
            {
                // A null or empty list returns without touching the tree, so any items already
                // shown stay in place.
                AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewList);
            }

        }
        /// <summary>
        /// This Method is used to add Child Items to parent Tree View Item.
        /// </summary>
        /// <param name="parentItem"></param>
        /// <param name="childList"></param>
        /// <param name="list"></param>
        private void AddingChildItemsToParentTreeViewItem(HotelSectionTreeViewItem parentItem, List<HotelSectionTreeViewItem> childList, List<HotelSectionTreeViewItem> list)
        {
            try
            {
                // Clearing first lets a refresh re-add the same item objects. A WPF element may
                // have only one logical parent, so it must be detached before it is added again.
                parentItem.Items.Clear();

                foreach (HotelSectionTreeViewItem item in childList)
                {
                    // An inactive item is skipped together with its whole subtree, because
                    // descendants are only reached through their parent.
                    if (item.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        // Checking for Sub Childs if any
                        List<HotelSectionTreeViewItem> nextChildList = list.Where(x => x.BaseData.ParentId.Equals(item.BaseData.Id)).ToList();

                        // Checking for Sub Childs Count.
                        if (childList != null && childList.Count > 0)
                        {
                            // Recursion runs for every active child, even when nextChildList is
                            // empty. That clears the child's own Items, so a leaf carries no stale
                            // entries after a rebuild.
                            AddingChildItemsToParentTreeViewItem(item, nextChildList, list);
                        }
                        // Plain masters (GroupId 0) are drawn in normal weight; anything else,
                        // i.e. groups, is drawn bold.
                        if (item.BaseData.GroupId == 0)
                        {
                            item.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            item.FontWeight = FontWeights.Bold;
                        }
                    }
                }
            }
            catch (Exception ex)
            { msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message); }
        }
        /// <summary>
        /// This  Method is used to Adding Mst Tree View Items to TreeView.
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="mstTreeViewList"></param>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<HotelSectionTreeViewItem> mstTreeViewList)
        {
            try
            {
                // The whole tree is rebuilt from the flat list. Roots are the items with ParentId
                // 0, compared as a long.
                treeView.Items.Clear();
                // Getting the Parent Items
                List<HotelSectionTreeViewItem> parentList = mstTreeViewList.Where(x => x.BaseData.ParentId.Equals(0L)).ToList();

                foreach (HotelSectionTreeViewItem parentItem in parentList)
                {
                    if (parentItem.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);

                        // Checking for Child Items if any
                        List<HotelSectionTreeViewItem> childList = mstTreeViewList.Where(x => x.BaseData.ParentId.Equals(parentItem.BaseData.Id)).ToList();
                        // A root with no children in the list is added as is, without a recursive
                        // pass.
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }
                        if (parentItem.BaseData.GroupId == 0)
                        {
                            parentItem.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            parentItem.FontWeight = FontWeights.Bold;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }
        #endregion
        #region Creation_And_Updation
        /// <summary>
        /// This Method is used to do apply create new master data
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            // Puts the form into create-master mode. GroupId 0 means the next save creates a plain
            // master, and the group combo is marked as mandatory.
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";

            _viewModel._baseMstData.GroupId = 0;
        }
        #endregion

        #region Context Menu
        /// <summary>
        /// This Event Raised when New Group MenuItem is Clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }
        /// <summary>
        /// This Method is used Create new Group.
        /// </summary>
        public void CreateNewGroup()
        {
            // Clears the form and leaves edit mode, so GroupCreationORUpdationProcess takes its
            // create branch.
            ClearAndFocus();

            editMode = false;

            // The selected node's name is shown in the group combo; the dialog separately uses the
            // same selection as the new group's parent.
            if (masterTreeView.SelectedItem != null)
            {
                HotelSectionTreeViewItem item = (HotelSectionTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = item.BaseData.Name;
            }

            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// This Event Raised when New Master MenuItem is Clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// This Event Raised When Inactive MenuItem Clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Only a node without visible children can be inactivated. HasItems counts only active
            // children, because inactive ones are never added to the tree.
            if (masterTreeView.SelectedItem != null)
            {
                HotelSectionTreeViewItem item = (HotelSectionTreeViewItem)masterTreeView.SelectedItem;

                if (!item.HasItems)
                {
                    if (msh.MessageBox(LandevelEnums.MessageType.Warning, "Are you sure Inactive the Master?", true))
                    {
                        // The entry form is reset before the database call, so a half-filled form
                        // is discarded even if inactivation then fails.
                        RefreshProcess();
                        InactivationProcess(item);
                    }
                }
                else
                {
                    // Child Masters are there. you cannot Inactive the Master
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                // Please Select the Master
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select the Master");
            }
        }
        /// <summary>
        /// This Method is used to update Master Inactive
        /// </summary>
        /// <param name="selectedItem"></param>
        private void InactivationProcess(HotelSectionTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem.BaseData.Id;

                // Request payload carries only MstId and is sent with the InactiveMst transaction.
                XElement inactiveMstXele = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute("MstId", mstId)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.MstData.ToString(),
                    inactiveMstXele, LandevelEnums.TransType.InactiveMst.ToString());

                // An empty result is treated as success. Any other result leaves the tree, lists
                // and flags unchanged, with no message.
                if (string.IsNullOrEmpty(result))
                {
                    //Successfully Inactivated the Master
                    selectedItem.BaseData.Inactive = 1;

                    //when the inactive master is group
                    if (selectedItem.BaseData.GroupId == 1)
                    {
                        // The matching entry is removed from GroupList. ToList()[0] throws if the
                        // id is missing there, and the catch below then reports it.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.BaseData.Id)).ToList()[0]);
                        // Clearing and resetting ItemsSource forces the combo to re-read the list,
                        // because a plain List raises no change notifications.
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }

                    // A positive ParentId means the node hangs under another tree item, so it is
                    // removed from that parent's Items; otherwise it is removed from the root
                    // level.
                    if (selectedItem.BaseData.ParentId > 0)
                    {
                        HotelSectionTreeViewItem parentitem = (HotelSectionTreeViewItem)selectedItem.Parent;
                        parentitem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        #region Remove From Master TreeView
                        masterTreeView.Items.Remove(selectedItem);
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// This Event Raised when MenuItem is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }
        /// <summary>
        /// This Method is used to move master under perticular group or master
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                // Clears the form before building the dialog so no half-edited data stays bound
                // while the tree changes.
                RefreshProcess();

                // Sentinel choice with id 0 meaning "no parent". After the dialog, its Name is
                // compared to tell whether the user picked it.
                BaseMstTreeViewItem tempNoParentTreeItem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");

                List<BaseMstTreeViewItem> mstTreeItemList = new List<BaseMstTreeViewItem>();

                HotelSectionTreeViewItem moveMasterItem = (HotelSectionTreeViewItem)masterTreeView.SelectedItem;

                long mstId = moveMasterItem.BaseData.Id;

                string oldParent = string.Empty;

                // Candidates are every root node plus, beneath root groups that have children,
                // their nested groups. Plain masters below the root level are not offered.
                foreach (HotelSectionTreeViewItem item in masterTreeView.Items)
                {
                    if (item.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList);
                        }
                    }
                    // The wrapper shares the item's BaseData object rather than a copy, so the Id
                    // comparisons below match the real items.
                    BaseMstTreeViewItem mstTreeItem = new BaseMstTreeViewItem(0, string.Empty);
                    mstTreeItem.BaseData = item.BaseData;
                    mstTreeItemList.Add(mstTreeItem);
                }
                // Adding temp tree item
                if (moveMasterItem.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.BaseData.GroupId == 1)
                    {
                        mstTreeItemList.Add(tempNoParentTreeItem);
                    }
                    // oldParent stays empty for a root node. MovingMasterToTheNewSelectedParent
                    // relies on that empty value to remove the node from the root level.
                    oldParent = ((HotelSectionTreeViewItem)moveMasterItem.Parent).BaseData.Name;

                    // Removing Current Parent Item,which we want to move from the list.
                    HotelSectionTreeViewItem parentItem = (HotelSectionTreeViewItem)moveMasterItem.Parent;
                    List<BaseMstTreeViewItem> tempParentItemList = mstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem.BaseData.Id)).ToList();

                    if (tempParentItemList.Count > 0)
                    { mstTreeItemList.Remove(tempParentItemList[0]); }
                }
                // Removing the Current Tree Item from list upto this Tree Item.So , this is not will include in this list.
                List<BaseMstTreeViewItem> tempItemList = mstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.BaseData.Id)).ToList();

                if (tempItemList.Count > 0)
                { mstTreeItemList.Remove(tempItemList[0]); }

                MoveMastersWindow moveMst = new MoveMastersWindow(mstTreeItemList);
                moveMst.txtMasterName.Text = moveMasterItem.BaseData.Name;
                moveMst.txtCurrentParent.Text = oldParent;

                // Modal; the code below reads the dialog's flags after it closes.
                moveMst.cwin.ShowDialog();

                // MoveMasterClicked means a target was chosen. Otherwise, if OK was pressed
                // without a choice, the whole process restarts recursively and reopens the dialog.
                if (moveMst.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = moveMst.NewParentBaseMstTreeItem;

                    // The real tree item is looked up by id. The sentinel's id 0 matches nothing,
                    // so newParentItemTemp then stays a blank item with id 0.
                    List<HotelSectionTreeViewItem> newParentItemList = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    HotelSectionTreeViewItem newParentItemTemp = new HotelSectionTreeViewItem(0, string.Empty);

                    // if the user does not choose any NEW PARENT fromt the list....
                    // ..and the user want to move the master as direct child under group..
                    // ..After the Window is closed newParentItem is equal to ZERO,when the new parent not chossed fromt the list.
                    // ..So,count is * 0 *, because there is no TreeViewItem with * ZERO * ID in the List mstTreeViewItemList.
                    // ..We need to move the child master under selected master group as direct parent..
                    // ..and throw message as successfully moved.
                    if (newParentItemList.Count > 0)
                    {
                        newParentItemTemp = newParentItemList[0];
                    }
                    
                    // Either outcome makes the same call. For the sentinel choice,
                    // newParentItemTemp still has id 0, which the callee treats as a move to the
                    // top level.
                    if (newParentItem.BaseData.Name == tempNoParentTreeItem.BaseData.Name)
                    {
                        //// For noParentItem(Direct Child under group)
                        MovingMasterToTheNewSelectedParent(mstId, oldParent, newParentItemTemp);
                    }
                    else
                    {
                        // For any Parent item
                        MovingMasterToTheNewSelectedParent(mstId, oldParent, newParentItemTemp);
                    }
                }
                else
                {
                    if (moveMst.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }
                ((TreeViewItem)moveMasterItem).IsSelected = false;
            }
            else
            {
                // Please Select the Master
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select the Master");
            }
        }
        /// <summary>
        /// This Method is used to Add MstTreeItem to mstTreeItemList
        /// </summary>
        /// <param name="item"></param>
        /// <param name="mstTreeItemList"></param>
        private void AddingMstTreeItemToMstTreeItemList(HotelSectionTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            // For Group Only...
            HotelSectionTreeViewItem moveMasterItem = (HotelSectionTreeViewItem)masterTreeView.SelectedItem;

            if (item.HasItems)
            { 
                // Depth-first: a nested group's descendant groups are added to the list before the
                // group itself.
                foreach (HotelSectionTreeViewItem treeView in item.Items)
                {
                    if (treeView.BaseData.GroupId == 1)
                    {
                        if (treeView.BaseData.ParentId != moveMasterItem.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(treeView, mstTreeItemList);

                            BaseMstTreeViewItem mstTreeItem = new BaseMstTreeViewItem(0, string.Empty);
                            mstTreeItem.BaseData = treeView.BaseData;
                            mstTreeItemList.Add(mstTreeItem);
                        }
                    }
                }
            }
        }        
        /// <summary>
        /// This method is used to movming the master to the slected new parent.
        /// </summary>
        /// <param name="mstId"></param>
        /// <param name="oldParentName"></param>
        /// <param name="newParentTreeItem"></param>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, HotelSectionTreeViewItem newParentTreeItem)
        {
            try
            {
                // Payload carries MstId and the new ParentId, where 0 means top level, and is sent
                // with the MoveMst transaction.
                XElement moveMasterXele = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute("MstId", mstId),
                        new XAttribute("ParentId", newParentTreeItem.BaseData.Id)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.MstData.ToString(),
                    moveMasterXele, LandevelEnums.TransType.MoveMst.ToString());

                // An empty result means the move was stored. Any other result leaves the tree
                // unchanged without a message.
                if (string.IsNullOrEmpty(result))
                {
                    //// Moved Successfully
                    //// ..In this method we need to move the master to new parent item.
                    //// ..and change old parent item to new parent item for the master.(edit master process to edit parent id item)
                    //// ..Remove the master from existing parent item and add to new parent item.

                    HotelSectionTreeViewItem moveMasterItem = (HotelSectionTreeViewItem)masterTreeView.SelectedItem;
                    // An empty old parent name means the node was a root. Example: moving root
                    // group A under group B removes A from masterTreeView.Items and then adds it
                    // to B.Items.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        HotelSectionTreeViewItem parentItem = (HotelSectionTreeViewItem)moveMasterItem.Parent;
                        parentItem.Items.Remove(moveMasterItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(moveMasterItem);
                    }
                    // The flat-list entry gets the new ParentId in both branches, and ToList()[0]
                    // requires mstId to be present. The node is detached above before being
                    // re-added, because WPF allows one logical parent.
                    if (newParentTreeItem.BaseData.Id != 0)
                    {
                        mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(mstId)).ToList()[0].BaseData.ParentId = newParentTreeItem.BaseData.Id;

                        newParentTreeItem.Items.Add(moveMasterItem);
                    }
                    else
                    {
                        mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(mstId)).ToList()[0].BaseData.ParentId = newParentTreeItem.BaseData.Id;

                        masterTreeView.Items.Add(moveMasterItem);
                    }

                    // Reselects the node in its new position so the user can see where it landed.
                    moveMasterItem.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// This Event Raised When Refresh Menu Item Clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Resets the form and rebuilds the whole tree from the in-memory flat list, not from
            // the database.
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }
        /// <summary>
        /// This Event Raised When F2 Key is Pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 starts the same rename flow as the context menu.
            if ((e.Key == Key.F2))
            {
                RenameProcess();
            }
        }
        /// <summary>
        /// This Event Raised When Rename Menu Item is Clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }
        /// <summary>
        /// This Method is used to rename the master.
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    // Clears the entry form first so a half-edited master is not left bound while
                    // the name changes.
                    RefreshProcess();

                    HotelSectionTreeViewItem renamebleItem = (HotelSectionTreeViewItem)masterTreeView.SelectedItem;

                    RenameMastersWindow renameMst = new RenameMastersWindow();

                    long mstId = renamebleItem.BaseData.Id;
                    // The dialog is seeded with the node's trimmed Header text rather than
                    // BaseData.Name.
                    string currentName = ((HotelSectionTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                    renameMst.txtCurrentName.Text = currentName.Trim();

                    renameMst.cwin.ShowDialog();

                    // Before saving, the duplicate-name check gets the item's own id with the edit
                    // flag set, the same way MasterExists calls it while editing.
                    if (renameMst.renameClicked)
                    {
                        if (!new MstHelper().DuplicateMasterExists(renameMst.NewName, renamebleItem.BaseData.TypeId, true, renamebleItem.BaseData.Id))
                        {
                            // An empty result from RenameDataProcess is treated as a successful
                            // rename.
                            string result = RenameDataProcess(mstId, renameMst.NewName);

                            if (string.IsNullOrEmpty(result))
                            {
                                // Renamed Successfully
                                // ..In this method we need to change the header text to new name...
                                renamebleItem.Header = renameMst.NewName;

                                //...and name prop to new name.
                                renamebleItem.BaseData.Name = renameMst.NewName;

                                if (renamebleItem.BaseData.GroupId == 1)
                                {
                                    // A renamed group must also be renamed in GroupList. The combo
                                    // source is then reset so the new name appears.
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.BaseData.Id)).ToList()[0].Name = renameMst.NewName;
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }
                    }
                    else
                    {
                        // If OK was pressed without a rename being confirmed, the dialog is
                        // reopened by recursion.
                        if (renameMst.cwin.OKClicked)
                        {
                            RenameProcess();
                        }
                    }
                    ((TreeViewItem)renamebleItem).IsSelected = false;
                }
                else
                {
                    // Please Select the Master
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select the Master");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// This method is used to save the new name of the selected master.
        /// </summary>
        /// <param name="mstId"></param>
        /// <param name="newName"></param>
        private string RenameDataProcess(long mstId, string newName)
        {
            try
            {
                // Payload carries MstId and the new Name, sent with the UpdateMst transaction.
                XElement renameMstXele = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute("MstId", mstId),
                        new XAttribute("Name", newName)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.MstData.ToString(),
                    renameMstXele, LandevelEnums.TransType.UpdateMst.ToString());

                return result;
            }
            catch (Exception ex)
            {
                // On an exception the message is shown and the method returns an empty string.
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
            return string.Empty;
        }
        #endregion
        #region CheckBox
        /// <summary>
        /// This Event Raised When  in ServiceTax CheckBox Checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbServiceTax_Checked(object sender, RoutedEventArgs e)
        {
            // The rate input is shown only while service tax is ticked.
            spSTRate.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// This Event Raised When  in ServiceTax CheckBox UnChecked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbServiceTax_Unchecked(object sender, RoutedEventArgs e)
        {
            // Zeroing the rate on untick means a hidden value is not saved. EnteredDataIsValid
            // demands a non-zero rate only while the box is ticked.
            spSTRate.Visibility = Visibility.Collapsed;
            _viewModel._serviceTaxData.ServiceTaxRate = decimal.Zero;
        }
        #endregion

        #region Routed Events
        /// <summary>
        /// This Event Raised When EditMenu is Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The menu path warns when nothing is selected; EditMasterProcess itself just does
            // nothing in that case.
            if (masterTreeView.SelectedItem != null)
            {
                EditMasterProcess();
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select the Master");
            }
        }
        /// <summary>
        /// This Event Raised When Item is Double Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-click relies on EditMasterProcess's own selection check.
            EditMasterProcess();
        }
        /// <summary>
        /// This Method is used to Edit Master
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    // Clears the form before copying the selected item into it, so fields absent
                    // from the item do not keep old values.
                    ClearAndFocus();

                    editMode = true;

                    HotelSectionTreeViewItem item = masterTreeView.SelectedItem as HotelSectionTreeViewItem;

                    // Plain masters (GroupId 0) are edited in the form. Any other GroupId goes to
                    // the group dialog, which sees editMode true and takes its edit branch.
                    if (item.BaseData.GroupId == 0)
                    {
                        comboGroup.IsEnabled = true;
                        lblGroupMandatory.Text = "*";
                        lblMessage.Text = "Edit Master";

                        // For Header
                        _viewModel._baseMstData.Id = item.BaseData.Id;
                        _viewModel._baseMstData.Name = item.BaseData.Name;
                        _viewModel._baseMstData.Code = item.BaseData.Code;
                        _viewModel._baseMstData.Description = item.BaseData.Description;
                        _viewModel._baseMstData.GroupId = item.BaseData.GroupId;
                        _viewModel._serviceTaxData.PriceList = item.HotelSectionServiceTaxData.PriceList;
                        _viewModel._serviceTaxData.ServiceTaxRate = item.HotelSectionServiceTaxData.ServiceTaxRate;

                        // The checkbox follows the stored rate: a rate above zero ticks it, zero
                        // leaves it unticked. The rate is copied first, so the untick handler only
                        // ever zeroes a rate that is already zero.
                        if (_viewModel._serviceTaxData.ServiceTaxRate > decimal.Zero)
                        {
                            cbServiceTax.IsChecked = true;
                        }
                        else
                        {
                            cbServiceTax.IsChecked = false;
                        }
                        _viewModel._serviceTaxData.ServiceTax = item.HotelSectionServiceTaxData.ServiceTax;

                        // The grids are refilled with the item's own row objects (the same
                        // references), followed by one blank row for new input. Saving strips that
                        // blank row again.
                        _viewModel.userRoleData.AppUserRoleDataSource.Clear();

                        if (item.HotelSectionApplicableUserRole.AppUserRoleDataSource.Count > 0)
                        {
                            foreach (HotelSectionApplicableUserRole attr in item.HotelSectionApplicableUserRole.AppUserRoleDataSource)
                            {
                                _viewModel.userRoleData.AppUserRoleDataSource.Add(attr);
                            }
                            _viewModel.userRoleData.AppUserRoleDataSource.Add(new HotelSectionApplicableUserRole());
                        }
                        else
                        {
                            _viewModel.userRoleData.AppUserRoleDataSource.Add(new HotelSectionApplicableUserRole());
                        }

                        // Same refill as the user-role grid: existing rows plus one trailing blank
                        // row.
                        _viewModel.productGroupsData.ProductGroupsDataSource.Clear();

                        if (item.HotelSectionProductGroups.ProductGroupsDataSource.Count > 0)
                        {
                            foreach (HotelSectionProductGroups attr in item.HotelSectionProductGroups.ProductGroupsDataSource)
                            {
                                _viewModel.productGroupsData.ProductGroupsDataSource.Add(attr);
                            }
                            _viewModel.productGroupsData.ProductGroupsDataSource.Add(new HotelSectionProductGroups());
                        }
                        else
                        {
                            _viewModel.productGroupsData.ProductGroupsDataSource.Add(new HotelSectionProductGroups());
                        }
                    }
                    else
                    {
                        GroupCreationORUpdationProcess();
                    }
                }
            }
            catch (Exception ex)
            { msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message); }
        }
        /// <summary>
        /// This Event Raised When MouseRightClick On TreeView
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void masterTreeView_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The right-click menu offers group actions or master actions depending on the
            // selected node's GroupId; with nothing selected, its items are collapsed.
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = System.Windows.Visibility.Visible;

                HotelSectionTreeViewItem selectedItem = (HotelSectionTreeViewItem)masterTreeView.SelectedItem;

                // Context Menu Config..
                if (selectedItem.BaseData.GroupId == 1)
                {
                    new ContextMenuHelper().MasterContextMenuConfigurationForGroupClick(contextMenuTreeView);
                }
                else
                {
                    new ContextMenuHelper().MasterContextMenuConfigurationForMasterClick(contextMenuTreeView);
                }

            }
            else
            {
                new ContextMenuHelper().SetGivenContextMenuItemVisibilityCollapse(contextMenuTreeView);
            }

        }
        /// <summary>
        /// This Event Raised When Left Mouse Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                HotelSectionTreeViewItem selectedItem = (HotelSectionTreeViewItem)masterTreeView.SelectedItem;
                // Clears the combo selection, then sets Group to the selected node's parent when
                // that parent is in GroupList. If it is not found, Group is left unassigned here.
                comboGroup.SelectedIndex = -1;
                if (selectedItem.BaseData.GroupId == 1)
                {
                    List<PrivoLia.MstType> tempList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.BaseData.ParentId)).ToList();

                    if (tempList.Count > 0)
                    {
                        _viewModel._baseMstData.Group = tempList[0];
                    }

                }
                else
                {
                    long parentId = selectedItem.BaseData.ParentId;
                    List<PrivoLia.MstType> tempList = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();

                    if (tempList.Count > 0)
                    {
                        _viewModel._baseMstData.Group = tempList[0];
                    }
                }
            }
        }
        #endregion
        #region ImplementedBy_IMaster
        /// <summary>
        /// This Property Used to set MasterTypeId,for unique identification of the speciec master,by this id we can save,inactive...any...of that master.
        /// </summary>
        public int MasterTypeId
        {
            // Other code can read or overwrite the type id used in every database request from
            // this control.
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        /// <summary>
        /// This Method is used to Save the Master
        /// </summary>
        public int SaveMaster()
        {
            // Validates first, then creates or updates depending on editMode. The returned value
            // is 1 whatever the outcome.
            if (DoMasterValidation())
            {
                if (!editMode)
                {
                    SaveProcessForTheNewlyCreatedMst();
                }
                else
                {
                    UpdateProcessForTheEditedMst();
                }
            }
            return 1;
        }

        /// <summary>
        /// This Method is ued to Check the Entered Data is Valid Or Invalid
        /// </summary>
        /// <returns></returns>
        private bool EnteredDataIsValid()
        {
            try
            {
                // Name is trimmed before the empty test, so a name of only spaces is rejected. A
                // null Name throws and lands in the catch, which returns false.
                if (!string.IsNullOrEmpty(_viewModel._baseMstData.Name.Trim()))
                {
                    // A plain master needs a selected group with a positive id and a name that is
                    // not a duplicate.
                    if (_viewModel._baseMstData.GroupId == 0)
                    {
                        if (_viewModel._baseMstData.Group != null && _viewModel._baseMstData.Group.Id > 0)
                        {
                            if (MasterExists())
                            {
                                txtName.Focus();
                                return false;
                            }
                        }
                        else
                        {
                            // Select Group..
                            msh.MessageBox(LandevelEnums.MessageType.Warning, "Select Group");
                            comboGroup.Focus();
                            return false;
                        }
                    }
                    else if (_viewModel._baseMstData.GroupId == 1)
                    {
                        // Checking for Duplicate Items
                        if (MasterExists())
                        {
                            txtName.Focus();
                            return false;
                        }
                        return true;
                    }
                    // A ticked service-tax box with a zero rate is rejected and focus moves to the
                    // rate box.
                    if (cbServiceTax.IsChecked == true && _viewModel._serviceTaxData.ServiceTaxRate == decimal.Zero)
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Warning, "Enter Service Tax Rate");
                        txtSTRate.Focus();

                        return false;
                    }

                    return true;
                }
                else
                {
                    // Name should not be Empty...
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Name should not be Empty");
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
            return false;
        }
        /// <summary>
        /// this method is used to do master validation
        /// </summary>
        /// <returns></returns>
        private bool DoMasterValidation()
        {
            // Checks run in order (form data, user-role duplicates, product-group duplicates, then
            // required fields on both panels) and stop at the first failure.
            if (EnteredDataIsValid())
            {
                if (ValidateUserRoleData())
                {
                    if (ValidateProductGroupsData())
                    {
                        if (mch.DoUserRequiredHeaderValidation(wpMaster))
                        {
                           if (mch.DoUserRequiredHeaderValidation(wpServiceTax))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// This method is used to validate UserRole Data
        /// </summary>
        /// <returns></returns>
        private bool ValidateUserRoleData()
        {
            if (_viewModel.userRoleData.AppUserRoleDataSource != null && _viewModel.userRoleData.AppUserRoleDataSource.Count > 0)
            {
                int i = 0;
                foreach (var data in _viewModel.userRoleData.AppUserRoleDataSource)
                {
                    i = i + 1;

                    // Each row is counted against all rows with the same role id, itself included,
                    // so a count above 1 means a duplicate. Example: ids [3, 5, 3] fail on the
                    // first row.
                    var count = _viewModel.userRoleData.AppUserRoleDataSource.Where(x => x.UserRole.Id.Equals(data.UserRole.Id)).ToList();

                    if (count != null && count.Count > 1)
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Warning, "Duplicate UserRole is Not Allowed");

                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// This method is used to validate ProductGroups Data
        /// </summary>
        /// <returns></returns>
        private bool ValidateProductGroupsData()
        {
            if (_viewModel.productGroupsData.ProductGroupsDataSource != null && _viewModel.productGroupsData.ProductGroupsDataSource.Count > 0)
            {
                int i = 0;
                foreach (var data in _viewModel.productGroupsData.ProductGroupsDataSource)
                {
                    i = i + 1;

                    // Same self-inclusive duplicate count as the user-role check, keyed on the
                    // product-group id.
                    var count = _viewModel.productGroupsData.ProductGroupsDataSource.Where(x => x.ProductGroups.Id.Equals(data.ProductGroups.Id)).ToList();

                    if (count != null && count.Count > 1)
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Warning, "Duplicate ProductGroups are Not Allowed");

                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// This Method is used to check the Master already Exists or Not,when user enter the new master name toSave
        /// </summary>
        /// <returns></returns>
        private bool MasterExists()
        {
            // The edit flag and the current id are passed so that, while editing, the record being
            // edited is matched against other records.
            return new MstHelper().DuplicateMasterExists(_viewModel._baseMstData.Name, _viewModel._baseMstData.TypeId, editMode, _viewModel._baseMstData.Id);
        }

        /// <summary>
        /// This Method is used to do the Save Process For New Mst
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst()
        {
            // Getting ParentId...
            long parentId = 0;

            // For a plain master, EnteredDataIsValid has already required Group with a positive
            // id, so the chosen group becomes the parent.
            if (_viewModel._baseMstData.Group.Id > 0)
            {
                parentId = _viewModel._baseMstData.Group.Id;
            }

            // Id, ParentId and TypeId are set on _baseMstData before PrepareXelementData reads it
            // to build the payload.
            _viewModel._baseMstData.Id = ch.GetMasterId();
            _viewModel._baseMstData.ParentId = parentId;
            _viewModel._baseMstData.TypeId = MasterTypeId;

            XElement mstXele = _viewModel.PrepareXelementData(_viewModel.ValidateServiceTaxData());

            string result = dch.GetResultFromDataBase(LandevelEnums.SPName.HotelSections.ToString(),
                   mstXele, LandevelEnums.TransType.CreateDataForMst.ToString());

            //Getting MasterId
            long mstId;

            // The result is read as a number. A positive value is the new id; 0 leads to the
            // duplicate lookup below; text that is not a number matches neither branch, and
            // nothing further happens.
            bool parsed = long.TryParse(result, out mstId);
            if (parsed && mstId > 0)
            {
                // Success
                // ..after get id. we need to call the treviewItem to be createdd in the Treview...
                // ..and also the master we created need to be reflect in the GroupList,as well as mstlist.
                HotelSectionTreeViewItem item = new HotelSectionTreeViewItem(mstId, _viewModel._baseMstData.Name.Trim());
                item.BaseData.TypeId = MasterTypeId;
                item.BaseData.ParentId = parentId;
                item.BaseData.Code = _viewModel._baseMstData.Code.Trim();
                item.BaseData.Description = _viewModel._baseMstData.Description.Trim();
                item.BaseData.GroupId = _viewModel._baseMstData.GroupId;
                item.BaseData.RoleId = _viewModel._baseMstData.RoleId;
                item.HotelSectionServiceTaxData.PriceList = _viewModel._serviceTaxData.PriceList;
                item.HotelSectionServiceTaxData.ServiceTaxRate = _viewModel._serviceTaxData.ServiceTaxRate;
                item.HotelSectionServiceTaxData.ServiceTax = _viewModel._serviceTaxData.ServiceTax;

                // Copies every row except the last, which is the grid's trailing blank row.
                // Example: with 3 rows, i reaches 1 and 2 and those rows are copied; at i = 3 the
                // row is skipped.
                if (_viewModel.userRoleData.AppUserRoleDataSource.Count > 0)
                {
                    int i = 0;
                    foreach (HotelSectionApplicableUserRole attr in _viewModel.userRoleData.AppUserRoleDataSource)
                    {
                        i = i + 1;
                        if (i < _viewModel.userRoleData.AppUserRoleDataSource.Count)
                        {
                            item.HotelSectionApplicableUserRole.AppUserRoleDataSource.Add(attr);
                        }
                    }
                }
                if (_viewModel.productGroupsData.ProductGroupsDataSource.Count > 0)
                {
                    int i = 0;
                    foreach (HotelSectionProductGroups attr in _viewModel.productGroupsData.ProductGroupsDataSource)
                    {
                        i = i + 1;
                        if (i < _viewModel.productGroupsData.ProductGroupsDataSource.Count)
                        {
                            item.HotelSectionProductGroups.ProductGroupsDataSource.Add(attr);
                        }
                    }
                }
                // The new item joins the flat list first so later lookups, searches and rebuilds
                // include it.
                mstTreeViewItemList.Add(item);

                if (_viewModel._baseMstData.Group.Id > 0)
                {
                    // The parent is found in the flat list by the group id; a new group is also
                    // added to GroupList so it can serve as a parent.
                    HotelSectionTreeViewItem parentItem = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(_viewModel._baseMstData.Group.Id)).ToList()[0];

                    parentItem.Items.Add(item);

                    if (item.BaseData.GroupId == 1)
                    {
                        item.FontWeight = FontWeights.Bold;
                        PrivoLia.MstType group = new PrivoLia.MstType();
                        group.Id = mstId;
                        group.Name = item.BaseData.Name;
                        _viewModel.GroupList.Add(group);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                    {
                        item.FontWeight = FontWeights.Normal;
                    }
                }
                else
                {
                    // With no parent group, the new item is placed at the root level.
                    item.FontWeight = FontWeights.Normal;
                    
                    masterTreeView.Items.Add(item);
                }

                msh.MessageBox(LandevelEnums.MessageType.Warning, "Master Created Successfully.");

                //Making previously saved item to be unselected
                item.IsSelected = false;

                ClearAllControls();
            }
            else if (parsed && mstId == 0)
            {
                // Name should be Unique...
                string duplicateResult = dch.GetResultFromDataBase(LandevelEnums.SPName.MstData.ToString(),
                    mstXele, LandevelEnums.TransType.CheckingMstIsAlreadyExist.ToString());

                if (!string.IsNullOrEmpty(duplicateResult))
                {
                    XElement dupEle = XElement.Parse(duplicateResult);

                    foreach (XElement attr in dupEle.Elements())
                    {
                        mstId = Convert.ToInt32(attr.Attribute("MstId").Value);
                    }
                    if (mstId > 0)
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Information, "Master Already Exists.");
                    }
                }
                else
                {
                    // Error
                    txtName.Focus();
                }
            }

        }

        /// <summary>
        /// This Method is used to do the Update Process For the Edited Master
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                // The item is found by the id EditMasterProcess copied into the form. ToList()[0]
                // throws if it is missing, and the catch reports it.
                HotelSectionTreeViewItem item = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(_viewModel._baseMstData.Id)).ToList()[0];
                _viewModel._baseMstData.Id = item.BaseData.Id;
                _viewModel._baseMstData.TypeId = item.BaseData.TypeId;
                // A plain master takes its parent from the group chosen in the combo, while a
                // group keeps its current parent.
                if (item.BaseData.GroupId != 1)
                {
                    _viewModel._baseMstData.ParentId = _viewModel._baseMstData.Group.Id;
                }
                else
                {
                    _viewModel._baseMstData.ParentId = item.BaseData.ParentId;
                }
                _viewModel._baseMstData.Inactive = item.BaseData.Inactive;

                XElement mstXele = _viewModel.PrepareXelementData(_viewModel.ValidateServiceTaxData());

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.HotelSections.ToString(),
                   mstXele, LandevelEnums.TransType.UpdateMstDataForMst.ToString());

                // An empty result means the update was stored. Otherwise the form is kept and
                // focus returns to the name box.
                if (string.IsNullOrEmpty(result))
                {
                    item.Header = _viewModel._baseMstData.Name.Trim();
                    item.BaseData.Name = _viewModel._baseMstData.Name.Trim();
                    item.BaseData.Code = _viewModel._baseMstData.Code.Trim();
                    item.BaseData.Description = _viewModel._baseMstData.Description.Trim();
                    item.BaseData.Group = _viewModel._baseMstData.Group;
                    item.BaseData.GroupId = _viewModel._baseMstData.GroupId;
                    item.BaseData.RoleId = _viewModel._baseMstData.RoleId;

                    // item.BaseData.ParentId still holds the old parent here. Example: a master
                    // under group 5 moved to group 8 is removed from 5's Items and added to 8's;
                    // with no new parent found, it goes to the root only when Group.Id is 0.
                    if (item.BaseData.ParentId != _viewModel._baseMstData.ParentId)
                    {
                        // Got a new parent...
                        // ..remove item from currently attached parent to new parent taking by user
                        List<HotelSectionTreeViewItem> presentlyGotParent = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.ParentId)).ToList();
                        if (presentlyGotParent.Count > 0)
                        { presentlyGotParent[0].Items.Remove(item); }
                        else
                        { masterTreeView.Items.Remove(item); }

                        List<HotelSectionTreeViewItem> gotNewParent = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(_viewModel._baseMstData.ParentId)).ToList();
                        if (gotNewParent.Count > 0)
                        { gotNewParent[0].Items.Add(item); }
                        else
                        {
                            if (_viewModel._baseMstData.Group.Id == 0)
                            { masterTreeView.Items.Add(item); }
                        }
                    }

                    // The stored ParentId is updated only after the tree move above, which needed
                    // the old value.
                    if (item.BaseData.GroupId != 1)
                    { item.BaseData.ParentId = _viewModel._baseMstData.Group.Id; }

                    item.HotelSectionServiceTaxData.PriceList = _viewModel._serviceTaxData.PriceList;
                    item.HotelSectionServiceTaxData.ServiceTaxRate = _viewModel._serviceTaxData.ServiceTaxRate;
                    item.HotelSectionServiceTaxData.ServiceTax = _viewModel._serviceTaxData.ServiceTax;

                    // Rows are replaced wholesale: both collections are cleared, then every grid
                    // row except the trailing blank one is copied back.
                    item.HotelSectionApplicableUserRole.AppUserRoleDataSource.Clear();
                    item.HotelSectionProductGroups.ProductGroupsDataSource.Clear();

                    if (_viewModel.userRoleData.AppUserRoleDataSource.Count > 0)
                    {
                        int i = 0;
                        foreach (HotelSectionApplicableUserRole attr in _viewModel.userRoleData.AppUserRoleDataSource)
                        {
                            i = i + 1;
                            if (i < _viewModel.userRoleData.AppUserRoleDataSource.Count)
                            {
                                item.HotelSectionApplicableUserRole.AppUserRoleDataSource.Add(attr);
                            }
                        }
                    }
                    if (_viewModel.productGroupsData.ProductGroupsDataSource.Count > 0)
                    {
                        int i = 0;
                        foreach (HotelSectionProductGroups attr in _viewModel.productGroupsData.ProductGroupsDataSource)
                        {
                            i = i + 1;
                            if (i < _viewModel.productGroupsData.ProductGroupsDataSource.Count)
                            {
                                item.HotelSectionProductGroups.ProductGroupsDataSource.Add(attr);
                            }
                        }
                    }

                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Master Updated Successfully.");

                    // Leaves edit mode, so the next save creates a new master.
                    editMode = false;

                    item.IsSelected = false;

                    ClearAllControls();
                }
                else
                {
                    // Name should be Unique..
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            { msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message); }
        }
        /// <summary>
        /// This Method is for Saving Configuration Properties.
        /// </summary>
        /// <returns></returns>
        public bool SaveConfiguration()
        {
            // Hands configuration saving to the helper for this master type, then returns false.
            new MasterConfigurationHelper().ConfigurationInMaster(masterTypeId);

            return false;
        }

        /// <summary>
        /// This Method for Refresh
        /// </summary>
        public void Refresh()
        {

            // Resets the form and rebuilds the tree from the in-memory list.
            RefreshProcess();

            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }

        /// <summary>
        /// This Method is used to Do Refresh Process
        /// </summary>
        private void RefreshProcess()
        {
            // no more rows from first
            ClearAndFocus();

            // no need to clear comboGroup here (instead we will be maintaining the selection in comboGroup)
            _viewModel._baseMstData.Group = null;

            // Returns the form to create mode and clears the search box; the tree selection is
            // left unchanged.
            editMode = false;

            ApplyCreateNewMasterData();

            // search txtbx to clear
            txtSearch.Text = string.Empty;
        }
        /// <summary>
        /// This Method is used to clear the Controls and Focus.
        /// </summary>
        public void ClearAndFocus()
        {
            // Unticking the service-tax box, when it was ticked, fires the Unchecked handler,
            // which hides the rate panel and zeroes the rate.
            _viewModel.ClearingValues();
            comboGroup.IsEnabled = true;
            txtName.Focus();
            cbServiceTax.IsChecked = false;
        }
        /// <summary>
        /// This Method is used to Clear Controls.
        /// </summary>
        public void ClearAllControls()
        {
            // Performs the same steps as RefreshProcess except that editMode is left as it is.
            ClearAndFocus();
            _viewModel._baseMstData.Group = null;
            ApplyCreateNewMasterData();

            // search txtbx to clear
            txtSearch.Text = string.Empty;
        }
        /// <summary>
        /// this function implicitly implemented    
        /// </summary>
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }
        /// <summary>
        /// This Method is used to process the inactive masters
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                // Before going to inactive process...clear all existing entered stuff and then get inactive list

                RefreshProcess();

                // Asks for inactive records of this type with the GetInactiveMasters transaction;
                // an empty result means there are none to show.
                XElement mstXele = new XElement("Mst",
                     new XElement("MstData",
                     new XAttribute("TypeId", MasterTypeId)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.MstData.ToString(),
                                       mstXele, LandevelEnums.TransType.GetInactiveMasters.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement inactiveXel = XElement.Parse(result);

                    ShowInactiveMastersWindow window = new ShowInactiveMastersWindow(inactiveXel, MasterTypeId);
                    window.cwin.ShowDialog();

                    // inactiveClicked means the user picked records to reactivate. Otherwise,
                    // pressing OK without a pick reopens the window by recursion.
                    if (window.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> inactiveTreeViewList = window.BaseMstTreeViewItemList;

                        if (inactiveTreeViewList != null && inactiveTreeViewList.Count > 0)
                        {
                            // The chosen records are turned into one payload and sent with the
                            // ActiveMst transaction; an empty result means success.
                            XElement activedXele = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(inactiveTreeViewList);

                            string activedResult = dch.GetResultFromDataBase(LandevelEnums.SPName.MstData.ToString(),
                                activedXele, LandevelEnums.TransType.ActiveMst.ToString());

                            if (string.IsNullOrEmpty(activedResult))
                            {
                                // Active process is done..

                                foreach (BaseMstTreeViewItem item in inactiveTreeViewList)
                                {
                                    // Each reactivated id must be present in the flat list,
                                    // because ToList()[0] requires a match. Clearing Inactive lets
                                    // the rebuild below show the record.
                                    mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].BaseData.Inactive = 0;
                                }

                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);

                                // The group list is rebuilt from the flat list so that reactivated
                                // groups become selectable again.
                                _viewModel.GroupList = GetGroupList();
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        if (window.cwin.OKClicked)
                        {
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// this function implicitly implemented
        /// </summary>
        public void CreateGroup()
        {
            // Resets to create mode and deselects the current node. Deselecting clears the
            // TreeView's SelectedItem, so the dialog starts with no preselected parent group.
            RefreshProcess();

            if (masterTreeView.SelectedItem != null)
            {
                HotelSectionTreeViewItem selectedItem = (HotelSectionTreeViewItem)masterTreeView.SelectedItem;

                selectedItem.IsSelected = false;
            }


            GroupCreationORUpdationProcess();
        }
        /// <summary>
        /// This function implicitly implemented
        /// </summary>
        public void CreateMaster()
        {
            // Resets to create mode and deselects the node so the next save creates a new master
            // with no implied parent.
            RefreshProcess();

            if (masterTreeView.SelectedItem != null)
            {
                HotelSectionTreeViewItem selectedItem = (HotelSectionTreeViewItem)masterTreeView.SelectedItem;

                selectedItem.IsSelected = false;
            }

            ApplyCreateNewMasterData();
        }

        /// <summary>
        /// This Method used to do the Group CreationORUpdation PROCESS.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            // In edit mode the selected group is opened in the dialog with its current BaseData.
            // OKClicked is read straight after construction, so the dialog has finished by then.
            if (editMode)
            {
                HotelSectionTreeViewItem renameItem = masterTreeView.SelectedItem as HotelSectionTreeViewItem;
                if (renameItem != null)
                {
                    CommonGroupMasterUC renameWindow = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new PrivoLia.MstType(), renameItem.BaseData);
                    if (renameWindow.win.OKClicked)
                    {
                        if (renameWindow.isSaveOrUpdate)
                        {
                            // Successfully Renamed  the Group.........
                            renameItem.Header = renameWindow._commonMstData.Name.Trim();
                            renameItem.BaseData.Name = renameWindow._commonMstData.Name.Trim();
                            renameItem.BaseData.Code = renameWindow._commonMstData.Code.Trim();
                            renameItem.BaseData.Description = renameWindow._commonMstData.Description.Trim();
                            renameItem.BaseData.TypeId = renameWindow._commonMstData.TypeId;
                            renameItem.BaseData.RoleId = renameWindow._commonMstData.RoleId;
                            
                            // Group is copied only for items that are not groups; GroupId is then
                            // taken from the dialog in every case.
                            if (renameItem.BaseData.GroupId != 1)
                            {
                                renameItem.BaseData.Group = renameWindow._commonMstData.Group;
                            }
                            
                            renameItem.BaseData.GroupId = renameWindow._commonMstData.GroupId;
                            
                            // The renamed group must already be in GroupList, because ToList()[0]
                            // requires a match; the combo source is then reset to show the new
                            // name.
                            _viewModel.GroupList.Where(x => x.Id.Equals(renameItem.BaseData.Id)).ToList()[0].Name = renameItem.BaseData.Name;
                           
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }
                // Edit mode ends whether or not the dialog saved anything.
                editMode = false;
            }
            else
            {
                // Creating Group
                PrivoLia.CommonMstData commonData = new PrivoLia.CommonMstData();
                // In create mode the selected node, if any, is proposed as the new group's parent.
                if (masterTreeView.SelectedItem != null)
                {
                    HotelSectionTreeViewItem selectedItem = (HotelSectionTreeViewItem)masterTreeView.SelectedItem;

                    commonData.Group = new ListHelper().GetMstTypeDataByGivenList(selectedItem.BaseData.Id, _viewModel.GroupList);
                }

                CommonGroupMasterUC createWindow = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, commonData.Group, new CommonMstData());
                if (createWindow.win.OKClicked)
                {
                    if (createWindow.isSaveOrUpdate)
                    {
                        // Successfully Created the Group....
                        // ..we need to add that to mstTreeViewItemList,GroupList and set the created treeviewitem fontweight to bold.

                        HotelSectionTreeViewItem groupItem = new HotelSectionTreeViewItem(createWindow._commonMstData.Id, createWindow._commonMstData.Name.Trim());
                        groupItem.BaseData.TypeId = MasterTypeId;
                        groupItem.BaseData.ParentId = createWindow._commonMstData.ParentId;
                        groupItem.BaseData.Code = createWindow._commonMstData.Code.Trim();
                        groupItem.BaseData.Description = createWindow._commonMstData.Description.Trim();
                        groupItem.BaseData.GroupId = createWindow._commonMstData.GroupId;
                        groupItem.BaseData.RoleId = createWindow._commonMstData.RoleId;
                        mstTreeViewItemList.Add(groupItem);
                        groupItem.FontWeight = FontWeights.Bold;

                        // With a parent id, the group goes under that parent only if the parent is
                        // in the flat list; if not, it appears after the next tree rebuild.
                        // Without a parent id it goes to the root.
                        if (createWindow._commonMstData.Group.Id > 0)
                        {
                            List<HotelSectionTreeViewItem> tempList = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(createWindow._commonMstData.Group.Id)).ToList();

                            if (tempList != null && tempList.Count > 0)
                            {
                                HotelSectionTreeViewItem parentItem = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(createWindow._commonMstData.Group.Id)).ToList()[0];
                                parentItem.Items.Add(groupItem);
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(groupItem);
                        }

                        // The new group is added to GroupList and the combo source is reset so it
                        // can be chosen as a parent straight away.
                        PrivoLia.MstType group = new PrivoLia.MstType();
                        group.Id = createWindow._commonMstData.Id;
                        group.Name = createWindow._commonMstData.Name;
                        _viewModel.GroupList.Add(group);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// This Event Raised When dgUserRole_PreviewMouseWheel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgUserRole_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Scrolls the surrounding ScrollViewer by the wheel delta. Example: at offset 300, one
            // notch away from the user (Delta +120) moves it to 180.
            svdguserRole.ScrollToVerticalOffset(svdguserRole.VerticalOffset - e.Delta);
            dgUserRole.Focus();
        }
        /// <summary>
        /// This Event Raised when MouseLeft ButtonUp on HeaderClicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgclUserRole_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the header column selects the whole row of the current cell, ready for the
            // delete menu.
            dgUserRole.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgUserRole.SelectedItem = dgUserRole.CurrentCell.Item as HotelSectionApplicableUserRole;
        }
        /// <summary>
        /// This Method is used to Delete UserRole Row DataGrid RowData by clicking MenuItem.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteUserRoleMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteUserRoleDataGridRowData();
        }
        /// <summary>
        /// This Method is used to delete the current row from dg
        /// </summary>
        private void DeleteUserRoleDataGridRowData()
        {
            // Full-row selection is used during deletion and set back to CellOrRowHeader at the
            // end.
            dgUserRole.SelectionUnit = DataGridSelectionUnit.FullRow;

            if (_viewModel.userRoleData.AppUserRoleDataSource.Count > 0)
            {
                HotelSectionApplicableUserRole branchItem = dgUserRole.CurrentCell.Item as HotelSectionApplicableUserRole;

                if (msh.MessageBox(LandevelEnums.MessageType.Warning, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // Deleting the last row replaces it with a new blank row. Any other deletion
                    // removes the row and renumbers the remaining row headers.
                    HotelSectionApplicableUserRole lastBranchItem = _viewModel.userRoleData.AppUserRoleDataSource[_viewModel.userRoleData.AppUserRoleDataSource.Count - 1];
                    if (branchItem == lastBranchItem)
                    {
                        _viewModel.userRoleData.AppUserRoleDataSource.Remove(branchItem);
                        _viewModel.userRoleData.AppUserRoleDataSource.Add(new HotelSectionApplicableUserRole());
                    }
                    else
                    {
                        _viewModel.userRoleData.AppUserRoleDataSource.Remove(branchItem);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgUserRole, _viewModel.userRoleData.AppUserRoleDataSource.Count);
                    }

                    // Ensures a trailing blank row exists afterwards. Example: [A, B] with A
                    // deleted leaves [B]; B's id is positive, so a blank row is appended.
                    HotelSectionApplicableUserRole gotLastRowItem = _viewModel.userRoleData.AppUserRoleDataSource[_viewModel.userRoleData.AppUserRoleDataSource.Count - 1];
                    if (gotLastRowItem.UserRole.Id > 0)
                    {
                        _viewModel.userRoleData.AppUserRoleDataSource.Add(new HotelSectionApplicableUserRole());
                    }

                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Row deleted successfully");
                }
            }
            dgUserRole.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgUserRole.Focus();
        }
        /// <summary>
        /// This Method is used to delete the current row from dg
        /// </summary>
        private void DeleteProductGroupsDataGridRowData()
        {
            // Same delete flow as the user-role grid, for product groups.
            dgProductGroups.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel.productGroupsData.ProductGroupsDataSource.Count > 0)
            {
                HotelSectionProductGroups salaryComponentItem = dgProductGroups.CurrentCell.Item as HotelSectionProductGroups;

                if (msh.MessageBox(LandevelEnums.MessageType.Warning, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    HotelSectionProductGroups lastSalComItem = _viewModel.productGroupsData.ProductGroupsDataSource[_viewModel.productGroupsData.ProductGroupsDataSource.Count - 1];
                    if (salaryComponentItem == lastSalComItem)
                    {
                        _viewModel.productGroupsData.ProductGroupsDataSource.Remove(salaryComponentItem);
                        _viewModel.productGroupsData.ProductGroupsDataSource.Add(new HotelSectionProductGroups());
                    }
                    else
                    {
                        _viewModel.productGroupsData.ProductGroupsDataSource.Remove(salaryComponentItem);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgProductGroups, _viewModel.productGroupsData.ProductGroupsDataSource.Count);
                    }

                    // As in the user-role grid, a blank row is appended when the remaining last
                    // row holds a positive id.
                    HotelSectionProductGroups gotLastRowItem = _viewModel.productGroupsData.ProductGroupsDataSource[_viewModel.productGroupsData.ProductGroupsDataSource.Count - 1];
                    if (gotLastRowItem.ProductGroups.Id > 0)
                    {
                        _viewModel.productGroupsData.ProductGroupsDataSource.Add(new HotelSectionProductGroups());
                    }
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Row deleted successfully");
                }
            }
            dgProductGroups.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgProductGroups.Focus();
        }

        /// <summary>
        /// This Method is used to do the basic validation in UserRole datagrid
        /// </summary>
        /// <returns></returns>
        private bool CanAddNewRowForUserRole()
        {
            // For each row in turn: a positive, unrepeated id clears its marker and sets the flag
            // false; a negative id is marked "Please Enter UserRole". Among duplicates, the first
            // stays clean and later ones are marked. The flag from the final row is returned.
            bool canAddNewRow = true;

            int i = 0, errorCount = 0;
            foreach (HotelSectionApplicableUserRole branchData in _viewModel.userRoleData.AppUserRoleDataSource)
            {
                i = i + 1;
                List<HotelSectionApplicableUserRole> tempList = _viewModel.userRoleData.AppUserRoleDataSource.Where(x => x.UserRole.Id.Equals(branchData.UserRole.Id)).ToList();

                // Example: ids [5, 5, 0] mark the second row "*" ("There is same UserRole"). The
                // final blank row, id 0, falls to the last branch and returns true, so no extra
                // row is added.
                if ((branchData.UserRole.Id > 0) && tempList.Count <= 1)
                {
                    canAddNewRow = false;
                    branchData.ErrorLabel = "";
                    branchData.ToolTip = "";
                }
                else if (branchData.UserRole.Id < 0)
                {
                    canAddNewRow = true;
                    branchData.ErrorLabel = "*";
                    branchData.ToolTip = "Please Enter UserRole";
                }
                else if (tempList.Count > 1)
                {
                    // index ends as the 1-based position of this row among rows sharing its id. A
                    // position above 1 means an earlier row already holds the same id.
                    int index = 0, index1 = 0;
                    foreach (HotelSectionApplicableUserRole attr in tempList)
                    {
                        index1 = index1 + 1;
                        if (attr == branchData)
                        {
                            index = index1;
                        }
                    }
                    if (index > 1)
                    {
                        canAddNewRow = true;
                        branchData.ErrorLabel = "*";
                        branchData.ToolTip = "There is same UserRole";
                    }
                    else
                    {
                        canAddNewRow = false;
                        branchData.ErrorLabel = "";
                        branchData.ToolTip = "";
                    }

                }
                else if (branchData.UserRole.Id < 0)
                {
                    canAddNewRow = true;
                    branchData.ErrorLabel = "*";
                    branchData.ToolTip = "Please Enter UserRole";
                }
                else
                {
                    canAddNewRow = true;
                }
                i = i + 1;
                if (i == _viewModel.userRoleData.AppUserRoleDataSource.Count)
                {
                    HotelSectionApplicableUserRole lastRowItem = _viewModel.userRoleData.AppUserRoleDataSource[_viewModel.userRoleData.AppUserRoleDataSource.Count - 1];
                    if (string.IsNullOrEmpty((lastRowItem.UserRole.Name)))
                    {
                        lastRowItem.ErrorLabel = "";
                        lastRowItem.ToolTip = "";
                    }
                }
                if (branchData.ErrorLabel == "*")
                {
                    errorCount = errorCount + 1;
                }
            }
            return canAddNewRow;
        }
        /// <summary>
        /// This Method is used to do the basic validation in ProductGroups datagrid
        /// </summary>
        /// <returns></returns>
        private bool CanAddNewRowForProductGroups()
        {
            // Same rules as CanAddNewRowForUserRole, keyed on the product-group id and using
            // product-group messages.
            bool canAddNewRow = true;

            int i = 0, errorCount = 0;
            foreach (HotelSectionProductGroups data in _viewModel.productGroupsData.ProductGroupsDataSource)
            {
                i = i + 1;
                List<HotelSectionProductGroups> tempList = _viewModel.productGroupsData.ProductGroupsDataSource.Where(x => x.ProductGroups.Id.Equals(data.ProductGroups.Id)).ToList();

                if ((data.ProductGroups.Id > 0) && tempList.Count <= 1)
                {
                    canAddNewRow = false;
                    data.ErrorLabel = "";
                    data.ToolTip = "";
                }
                else if (data.ProductGroups.Id < 0)
                {
                    canAddNewRow = true;
                    data.ErrorLabel = "*";
                    data.ToolTip = "Please Enter ProductGroup";
                }
                else if (tempList.Count > 1)
                {
                    // index ends as this row's 1-based position among rows with the same
                    // product-group id; a position above 1 marks it as a repeat.
                    int index = 0, index1 = 0;
                    foreach (HotelSectionProductGroups attr in tempList)
                    {
                        index1 = index1 + 1;
                        if (attr == data)
                        {
                            index = index1;
                        }
                    }
                    if (index > 1)
                    {
                        canAddNewRow = true;
                        data.ErrorLabel = "*";
                        data.ToolTip = "There is same Product Group";
                    }
                    else
                    {
                        canAddNewRow = false;
                        data.ErrorLabel = "";
                        data.ToolTip = "";
                    }
                }
                else if (data.ProductGroups.Id < 0)
                {
                    canAddNewRow = true;
                    data.ErrorLabel = "*";
                    data.ToolTip = "Please Enter Product Group";
                }
                else
                {
                    canAddNewRow = true;
                }
                i = i + 1;
                if (i == _viewModel.productGroupsData.ProductGroupsDataSource.Count)
                {
                    HotelSectionProductGroups lastRowItem = _viewModel.productGroupsData.ProductGroupsDataSource[_viewModel.productGroupsData.ProductGroupsDataSource.Count - 1];
                    if (string.IsNullOrEmpty((lastRowItem.ProductGroups.Name)))
                    {
                        lastRowItem.ErrorLabel = "";
                        lastRowItem.ToolTip = "";
                    }
                }
                if (data.ErrorLabel == "*")
                {
                    errorCount = errorCount + 1;
                }
            }
            return canAddNewRow;
        }
        /// <summary>
        /// This Event Raised When dgProductGroups_PreviewMouseWheel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgProductGroups_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Same manual wheel scrolling as the user-role grid, applied to the product-group
            // scroll viewer.
            svdgproductGroups.ScrollToVerticalOffset(svdgproductGroups.VerticalOffset - e.Delta);
            dgProductGroups.Focus();
        }
        /// <summary>
        /// This Event Raised when MouseLeft ButtonUp on HeaderClicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgclProductGroups_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Selects the whole row of the current cell so the delete menu item acts on it.
            dgProductGroups.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgProductGroups.SelectedItem = dgProductGroups.CurrentCell.Item as HotelSectionProductGroups;
        }
        /// <summary>
        /// This Method is used to Delete ProductGroups Row DataGrid RowData by clicking MenuItem.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteProductGroupsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteProductGroupsDataGridRowData();
        }

        /// <summary>
        /// This Event Raised when Search Button is Clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }
        /// <summary>
        /// This Method is used to Search the mst name.
        /// </summary>
        public void SearchTheMaster()
        {
            // Matching is a case-insensitive substring test on BaseData.Name over the whole flat
            // list, which also holds items flagged inactive.
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                // search the master...
                List<HotelSectionTreeViewItem> searchList = mstTreeViewItemList.Where(x => x.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();

                if (searchList.Count > 0)
                {
                    // Repeating the same text moves to the next match, and new text starts at the
                    // first. Example: with 3 matches, four searches select indices 0, 1, 2, 0.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount = searchCount + 1;
                    }
                    else
                    {
                        searchCount = 0;
                    }

                    if (searchCount >= searchList.Count)
                    {
                        searchCount = 0;
                    }
                    SelectTheSearchItem(searchList[searchCount]);
                    // Stores the trimmed text for comparison with the next search.
                    searchText = txtSearch.Text.Trim();

                }
                else
                {
                    // With no match, a warning is shown and any current selection is cleared.
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "No matching names were found.");

                    if (masterTreeView.SelectedItem != null)
                    {
                        HotelSectionTreeViewItem selectedItem = (HotelSectionTreeViewItem)masterTreeView.SelectedItem;

                        selectedItem.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    HotelSectionTreeViewItem selectedItem = (HotelSectionTreeViewItem)masterTreeView.SelectedItem;

                    selectedItem.IsSelected = false;
                }
            }

        }

        /// <summary>
        /// This method is used to move into the searchItem in treeView
        /// </summary>
        /// <param name="searchItem"></param>
        public void SelectTheSearchItem(HotelSectionTreeViewItem searchItem)
        {
            // Selects the match, expands its ancestors, then returns focus to the search box so
            // pressing Enter again steps to the next match.
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem);
            searchItem.Focus();
            txtSearch.Focus();
        }
        /// <summary>
        /// This method is used to Bring the selected item parent to expand state
        /// </summary>
        /// <param name="item"></param>
        public void SelectedItemParent(HotelSectionTreeViewItem item)
        {
            // Walks up the ParentId chain, expanding each ancestor that has children. Example: for
            // C under B under A (root), B is expanded, then A; A's ParentId 0 matches nothing, so
            // the walk stops.
            List<HotelSectionTreeViewItem> parentList = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.ParentId)).ToList();
            if (parentList != null && parentList.Count > 0)
            {
                // This item is used to check the Parent has Parent...
                // ..if it got parent,then bring it to expand another...once again another.....
                // ..There will be all parents comes in this level..
                List<HotelSectionTreeViewItem> item1List = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(parentList[0].BaseData.ParentId)).ToList();
                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }
                if (item1List.Count > 0)
                {
                    SelectedItemParent(parentList[0]);
                }
            }
        }
        /// <summary>
        /// This Event raised when txtbx enter key is Pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handled in PreviewKeyDown, so Enter runs the search before the text box processes
            // the key.
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
        }
    }
}
