/*
 * Shows the masters of one type as a tree of groups and members, and lets the user create, edit,
 * rename, move, deactivate, reactivate and search them. The constructor loads every record of the
 * type from the database as XML into a flat list of tree nodes. From that list it builds the group
 * combo (active entries with GroupId 1) and the TreeView, starting from roots with ParentId 0 and
 * recursing through children while recording each shown node for search. Each write sends an
 * XElement to a stored procedure through DataConnHelper. On success, the flat list, the tree
 * nodes, the group combo and the session's master list are patched in place rather than reloaded.
 * The editMode flag decides whether SaveMaster inserts or updates, so every path that loads or
 * clears the form also sets or resets it.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for TmsBaseMasterUC.xaml
    /// </summary>
    public partial class TmsBaseMasterUC : UserControl, IMaster
    {
        #region Variables Declaration

        /// <summary>
        /// False makes SaveMaster insert a new record; true makes it update the record whose Id is
        /// loaded in the view model. Only EditMasterProcess sets it true. RefreshProcess,
        /// CreateNewGroup, CreateNewMaster, a successful update and the group edit path set it back
        /// to false.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Type of master shown by this control. It is sent as TypeId when loading and listing
        /// inactive masters, and stamped on every record created here.
        /// </summary>
        private int masterTypeId;

        /// <summary>
        /// Holds the record being edited in _ItemMstData (BaseData, GroupData, AddressData), plus
        /// GroupList, which is the ItemsSource of comboGroup.
        /// </summary>
        public TmsBaseMasterViewModel _viewModel;
        /// <summary>
        /// Every loaded record of this type, active or inactive, in one flat list. The tree is
        /// built from it through ParentId links, and all Id lookups in this class search it, so new
        /// records are appended here as well as to the tree.
        /// </summary>
        private List<ItemsMstTreeViewItem> _branchMstTreeViewItemList;
        /// <summary>
        /// Only the nodes placed in the tree during the last build, meaning active nodes reachable
        /// from an active root. It is cleared and refilled on every tree load, and search and
        /// ancestor expansion read it instead of the flat list.
        /// </summary>
        private List<ItemsMstTreeViewItem> _treeList;

        /// <summary>
        /// Last search text, kept trimmed. When the same text is searched again, searchCount
        /// advances to the next match instead of restarting at the first one.
        /// </summary>
        private string searchText = string.Empty;
        private int searchCount = 0;

        TrailVersionHelper tvH;
        ListHelper lh;
        /// <summary>
        /// dch runs every stored procedure call in this class, msh shows every message, mch applies
        /// screen configuration and required-field checks, and ch hands out the Id for a new
        /// master. All are created on the constructor path before first use.
        /// </summary>
        MSGHelper msh;
        DataConnHelper dch;
        GarlaRex.Helpers.ConfigurationHelper ch;
        GarlaRex.Helpers.MstConfigHelper mch;
        Dictionary<string, string> userRequiredBodyDict;
        #endregion Variables Declaration

        #region Constructors
        /// <summary>
        /// The order matters. InitializeComponent must run first so the named controls exist, and
        /// ConstructorLoadingProcess creates mch and the view model that
        /// ApplyingScreenConfiguration needs, so the configuration call has to stay last.
        /// </summary>
        public TmsBaseMasterUC(int mstTypeId)
        {
            this.InitializeComponent();
            lh = new ListHelper();
            dch = new DataConnHelper();
            this.masterTypeId = mstTypeId;
            this.ConstructorLoadingProcess();
            userRequiredBodyDict = new Dictionary<string, string>();
            this.ApplyingScreenConfiguration(masterTypeId);
        }

        private void ConstructorLoadingProcess()
        {
            // The Inactive menu item is collapsed when the non-admin check passes and the session
            // role id is anything other than 2.
            if (UserValidationHelper.ValidationForNonAdminUser() == true && LoginUserSession._userRoleId != 2)
            {
                this.inactiveMenuItem.Visibility = Visibility.Collapsed;
                //Normal user is not able to change the Inactive field
            }
            // The helpers are created before the load below because GetMstTreeViewItemList queries
            // through dch and reports errors through msh.
            _viewModel = new TmsBaseMasterViewModel();
            _branchMstTreeViewItemList = new List<ItemsMstTreeViewItem>();
            _treeList = new List<ItemsMstTreeViewItem>();
            tvH = new TrailVersionHelper();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            msh = new MSGHelper();
            mch = new GarlaRex.Helpers.MstConfigHelper();
            dch = new DataConnHelper();

            // Must run before GetGroupList and the tree build, since both only filter this list.
            _branchMstTreeViewItemList = this.GetMstTreeViewItemList();

            // The group list is taken from the flat list here, so it includes every active group
            // even when the group sits under an inactive parent that the tree hides.
            _viewModel.GroupList = this.GetGroupList();

            this.LoadingMstTreeViewByMstTreeViewItemListMechanism(this.masterTreeView);
            // Bindings are set after the view model exists: wpGeneral binds to the whole record
            // and wpAddress to its AddressData.
            this.AssigningPropertiesDataContext();
            this.ApplyCreateNewMasterData();
        }

        /// <summary>
        /// Puts the form into create mode. The group is marked mandatory and GroupId is set to 0,
        /// so EnteredDataIsValid treats the entry as a plain master that must have a group
        /// selected.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            lblGroupMandatory.Text = "*";
            this.lblMessage.Text = "Create New Master";
            _viewModel._ItemMstData.BaseData.GroupId = 0;
        }

        private void AssigningPropertiesDataContext()
        {
            this.wpGeneral.DataContext = _viewModel._ItemMstData;
            this.wpAddress.DataContext = _viewModel._ItemMstData.AddressData;
            this.comboGroup.ItemsSource = _viewModel.GroupList;
        }

        /// <summary>
        /// Sends &lt;Mst&gt;&lt;MstData TypeId="…"/&gt;&lt;/Mst&gt; with the Select transaction and
        /// turns each child of the returned XML into one node. An empty response gives an empty
        /// list. A parse error or a missing attribute shows the error and returns the nodes built
        /// before the failure.
        /// </summary>
        private List<ItemsMstTreeViewItem> GetMstTreeViewItemList()
        {
            List<ItemsMstTreeViewItem> itemsMstTreeViewItemList = new List<ItemsMstTreeViewItem>();
            try
            {
                XElement mstDataXele = new XElement(LandevelEnums.DataTables.Mst.ToString(),
                                            new XElement(LandevelEnums.DataTables.MstData.ToString(),
                                                new XAttribute("TypeId", this.masterTypeId)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.P_TmsBaseMstData.ToString(), mstDataXele, LandevelEnums.TransType.Select.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    // XElement.Parse throws on malformed XML, and the catch below turns that into
                    // an error message.
                    XElement elements = XElement.Parse(result);
                    foreach (var item in elements.Elements())
                    {
                        // TypeId is read from each row rather than copied from masterTypeId.
                        int mstTypeId = Convert.ToInt32(item.Attribute("TypeId").Value);
                        ItemsMstTreeViewItem itemMstTreeViewItem = GetCustomerAccountMstTreeViewItem(item, mstTypeId);
                        itemsMstTreeViewItemList.Add(itemMstTreeViewItem);
                    }
                }
            }
            catch (Exception e)
            {
                msh.MessageBox(MessageType.Error, e.Message);
            }
            return itemsMstTreeViewItemList;
        }
        /// <summary>
        /// Maps one row's attributes onto a new node. MstId, Name, ParentId, Code, Description,
        /// Inactive and GroupId must all be present, because reading Value on a missing attribute
        /// throws. RoleId is optional and stays at its default when absent.
        /// </summary>
        public ItemsMstTreeViewItem GetCustomerAccountMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            ItemsMstTreeViewItem itemsMstTreeViewItem = new ItemsMstTreeViewItem(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
            itemsMstTreeViewItem.BaseData.BaseData.TypeId = mstTypeId;
            itemsMstTreeViewItem.BaseData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            itemsMstTreeViewItem.BaseData.BaseData.Code = mstXEle.Attribute("Code").Value;
            itemsMstTreeViewItem.BaseData.BaseData.Description = mstXEle.Attribute("Description").Value;
            // 0 means active. Tree building skips any node that is not 0, and InactivationProcess
            // sets it to 1.
            itemsMstTreeViewItem.BaseData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            // Throughout this control, GroupId 1 marks a group and 0 marks a plain master. It
            // decides bold font, combo membership, context menu items and which edit dialog opens.
            itemsMstTreeViewItem.BaseData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            if (mstXEle.Attribute("RoleId") != null)
                itemsMstTreeViewItem.BaseData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);
            // Only child elements named Address are read. If there are several, the last one wins,
            // and rows without one keep the node's default address data.
            if (mstXEle.HasElements)
            {
                foreach (XElement xEle in mstXEle.Elements())
                {
                    if (xEle.Name.ToString() == LandevelEnums.DataTables.Address.ToString())
                    {
                        itemsMstTreeViewItem.BaseData.AddressData = GetAccountAddressData(xEle);
                    }
                }
            }
            return itemsMstTreeViewItem;
        }
        /// <summary>
        /// All fifteen attributes must be present on the Address element; a missing one throws and
        /// is reported by the caller's catch. The method is static, so it uses no state of the
        /// control.
        /// </summary>
        public static AccountAddressData GetAccountAddressData(XElement xele)
        {
            AccountAddressData accountAddressData = new AccountAddressData();
            accountAddressData.MstId = Convert.ToInt64(xele.Attribute("MstId").Value);
            accountAddressData.Address1 = xele.Attribute("Address1").Value;
            accountAddressData.Address2 = xele.Attribute("Address2").Value;
            accountAddressData.Address3 = xele.Attribute("Address3").Value;
            accountAddressData.City = xele.Attribute("City").Value;
            accountAddressData.State = xele.Attribute("State").Value;
            accountAddressData.Country = xele.Attribute("Country").Value;
            accountAddressData.PIN = xele.Attribute("PIN").Value;
            accountAddressData.MobileNo = xele.Attribute("MobileNo").Value;
            accountAddressData.AltMobileNo = xele.Attribute("AltMobileNo").Value;
            accountAddressData.OfficeNo = xele.Attribute("OfficeNo").Value;
            accountAddressData.ResidenceNo = xele.Attribute("ResidenceNo").Value;
            accountAddressData.ContactPerson = xele.Attribute("ContactPerson").Value;
            accountAddressData.Email = xele.Attribute("Email").Value;
            accountAddressData.AltEmail = xele.Attribute("AltEmail").Value;
            return accountAddressData;
        }

        /// <summary>
        /// Groups are the entries with GroupId 1. Their Id and Name become the choices in the group
        /// combo. Inactive groups are left out.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            List<MstType> rateList = new List<MstType>();
            // Only the flat list is filtered, with no check of parent chains.
            List<ItemsMstTreeViewItem> searchedParentItems = _branchMstTreeViewItemList.Where(x => x.BaseData.BaseData.GroupId == 1 && x.BaseData.BaseData.Inactive == 0).ToList();
            foreach (ItemsMstTreeViewItem treeItem in searchedParentItems)
            {
                MstType itemTypeMst = new MstType();
                itemTypeMst.Id = treeItem.BaseData.BaseData.Id;
                itemTypeMst.Name = treeItem.BaseData.BaseData.Name;
                rateList.Add(itemTypeMst);
            }
            return rateList;
        }
        #endregion Constructors

        #region MST Tree View Methods

        #region Mst Tree View Initiation Methods

        /// <summary>
        /// _treeList is emptied before the rebuild so search never sees nodes from an earlier
        /// build. When the flat list is empty, the method returns before the TreeView itself is
        /// cleared.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView)
        {
            _treeList.Clear();
            if (_branchMstTreeViewItemList != null && _branchMstTreeViewItemList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView);
            }
        }

        /// <summary>
        /// Roots are entries with ParentId 0. An inactive root is skipped together with its whole
        /// subtree, because its children are only reached through it. A failure part way through
        /// shows an error and leaves a partly built tree.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView)
        {
            try
            {
                // The same node objects are reused on every rebuild. A WPF element can have only
                // one logical parent, so it must be removed from its old container before it is
                // added again.
                treeView.Items.Clear();
                List<ItemsMstTreeViewItem> searchedParentItems = _branchMstTreeViewItemList.Where(x => x.BaseData.BaseData.ParentId.Equals(0)).ToList();
                foreach (ItemsMstTreeViewItem parentItem in searchedParentItems)
                {
                    if (parentItem.BaseData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        this._treeList.Add(parentItem);

                        // Children are found by scanning the whole flat list for ParentId equal to
                        // this node's Id, so each node costs one pass over the list.
                        List<ItemsMstTreeViewItem> subChildItemList = _branchMstTreeViewItemList.Where(x => x.BaseData.BaseData.ParentId.Equals(parentItem.BaseData.BaseData.Id)).ToList();

                        if (subChildItemList != null && subChildItemList.Count > 0)
                        {
                            this.AddingChildItemsToParentTreeViewItem(parentItem, subChildItemList);
                        }
                        // Groups are drawn bold and plain masters normal. The same rule is applied
                        // again in the child builder and when nodes are created later.
                        if (parentItem.BaseData.BaseData.GroupId == 0)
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
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Recursively attaches active children and their subtrees under parentItem and records
        /// each in _treeList. Clearing parentItem.Items first lets a rebuild re-add children that
        /// were attached by the previous build.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(ItemsMstTreeViewItem parentItem, List<ItemsMstTreeViewItem> childList)
        {
            try
            {
                parentItem.Items.Clear();
                foreach (ItemsMstTreeViewItem item in childList)
                {
                    if (item.BaseData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        this._treeList.Add(item);
                        // The recursion continues downwards as long as some entry names this child
                        // as its parent, so the depth follows the data.
                        List<ItemsMstTreeViewItem> subChildItemList = _branchMstTreeViewItemList.Where(x => x.BaseData.BaseData.ParentId.Equals(item.BaseData.BaseData.Id)).ToList();
                        if (subChildItemList != null && subChildItemList.Count > 0)
                        {
                            this.AddingChildItemsToParentTreeViewItem(item, subChildItemList);
                        }
                        if (item.BaseData.BaseData.GroupId == 0)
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
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion Mst Tree View Initiation Methods

        #endregion MST Tree View Methods

        #region Configuration Method

        /// <summary>
        /// Reads the configuration for this master type and the session role. Header children are
        /// applied twice: once against the whole record for wpGeneral and once against AddressData
        /// for wpAddress. A Tabs element is applied to the tab control. Other element names, or a
        /// null or empty result, change nothing.
        /// </summary>
        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            XElement xele = mch.GetScreenConfigurationData(masterTypeId, LoginUserSession._userRoleId);
            if (xele != null && xele.HasElements)
            {
                foreach (var item in xele.Elements())
                {
                    if (item.Name.ToString() == LandevelEnums.MasterConfigurationHeaders.Header.ToString())
                    {
                        List<XElement> configHeaders = item.Elements().ToList();
                        mch.GetMasterConfiguration(configHeaders, _viewModel._ItemMstData, this.wpGeneral);
                        mch.GetMasterConfiguration(configHeaders, _viewModel._ItemMstData.AddressData, this.wpAddress);

                    }
                    else if (item.Name.ToString() == LandevelEnums.MasterConfigurationHeaders.Tabs.ToString())
                    {
                        mch.ApplyTabsConfiguration(item, TabsList(), this.accountsTabControl);
                    }
                }
            }
        }

        /// <summary>
        /// Only InitializeComponent runs here. No helpers, view model or data are created, so this
        /// instance just exposes its layout: Tag becomes a two-entry list of the wrap panels
        /// followed by the tab items.
        /// </summary>
        public TmsBaseMasterUC(bool forConfiguration)
        {
            this.InitializeComponent();
            List<Object> tag = new List<object>();

            List<System.Windows.Controls.WrapPanel> wraps = new List<System.Windows.Controls.WrapPanel>();
            wraps.Add(this.wpGeneral);
            wraps.Add(this.wpAddress);

            List<System.Windows.Controls.TabItem> tabs = this.TabsList();
            tag.Add(wraps);
            tag.Add(tabs);
            this.Tag = tag;
        }

        /// <summary>
        /// The order is fixed with the general tab first and the address tab second, and both the
        /// configuration constructor and ApplyingScreenConfiguration hand on this same order.
        /// </summary>
        private List<TabItem> TabsList()
        {

            List<TabItem> tabList = new List<TabItem>();
            tabList.Add(this.generalTabItem);           //Index 0
            tabList.Add(this.addressTabItem);

            return tabList;
        }

        #endregion Configuration Method

        #region IMaster - Properties, Methods

        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        /// <summary>
        /// Returns 1 when the insert or update succeeds and 0 otherwise. Basic validation runs
        /// first, then the configured required-field checks, and only then does editMode pick
        /// insert or update.
        /// </summary>
        public int SaveMaster()
        {
            if (EnteredDataIsValid())
            {
                if (UserRequiredMasterValidation())
                {
                    if (editMode == false)
                    {
                        //Procedure from NEW
                        return SaveProcessForTheNewlyCreatedMst();
                    }
                    else
                    {
                        //Procedure from EDIT
                        return UpdateProcessForTheEditedMst();
                    }
                }

            }
            return 0;
        }

        /// <summary>
        /// Returns true only when the trimmed name is non-empty and the group rules pass. A plain
        /// master (GroupId 0) needs a selected group with Id above 0 and no duplicate name. A group
        /// (GroupId 1) needs only the duplicate check. Any other GroupId passes without the
        /// duplicate check. An exception is shown as an error and yields false.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            try
            {
                if (!string.IsNullOrEmpty(_viewModel._ItemMstData.BaseData.Name.Trim()))
                {
                    if (_viewModel._ItemMstData.BaseData.GroupId == 0)
                    {
                        if (_viewModel._ItemMstData.GroupData.Id > 0)
                        {
                            if (MasterExists())
                            {
                                txtName.Focus();
                                return false;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Select Group");
                            this.comboGroup.Focus();
                            return false;
                        }

                    }
                    else if (_viewModel._ItemMstData.BaseData.GroupId == 1)
                    {
                        if (MasterExists())
                        {
                            txtName.Focus();
                            return false;
                        }
                    }
                    return true;
                }
                else if (string.IsNullOrEmpty(_viewModel._ItemMstData.BaseData.Name))
                {
                    msh.MessageBox(MessageType.Warning, "Name Should not be Empty.");
                    txtName.Focus();
                }
            }
            catch (Exception e)
            {
                msh.MessageBox(MessageType.Error, e.Message);
            }
            return false;
        }
        /// <summary>
        /// Checks the configured required fields panel by panel and stops at the first panel that
        /// fails, so wpAddress is only checked once wpGeneral passes.
        /// </summary>
        private bool UserRequiredSingleRowMasterValidation()
        {
            List<Object> expanders = new List<object>();
            expanders.Add(wpGeneral);
            expanders.Add(wpAddress);

            foreach (var item in expanders)
            {
                if (mch.DoUserRequiredHeaderValidation(item) == false)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Public entry for the required-field checks; currently it just forwards the single-row
        /// panel check.
        /// </summary>
        public bool UserRequiredMasterValidation()
        {
            if (this.UserRequiredSingleRowMasterValidation() == true)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Passes the name, the type, editMode and the current Id to
        /// MstHelper.DuplicateMasterExists and returns its answer unchanged.
        /// </summary>
        private bool MasterExists()
        {
            MstHelper mh = new MstHelper();
            if (mh.DuplicateMasterExists(_viewModel._ItemMstData.BaseData.Name, _viewModel._ItemMstData.BaseData.TypeId, this.editMode, _viewModel._ItemMstData.BaseData.Id))
                return true;
            else
                return false;
        }
        /// <summary>
        /// The parent is the selected group's Id, or 0 when none is chosen. The new Id comes from
        /// ch.GetMasterId before the insert. The response is parsed for MstId, and a value above 0
        /// counts as success. For example, a result child carrying MstId 57 produces a node with Id
        /// 57 that is attached under the chosen group, or at the root when the parent is 0.
        /// </summary>
        private int SaveProcessForTheNewlyCreatedMst()
        {
            int result = 0;
            long parentId = 0;
            if (_viewModel._ItemMstData.GroupData.Id > 0)
            {
                parentId = _viewModel._ItemMstData.GroupData.Id;
            }

            _viewModel._ItemMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._ItemMstData.BaseData.TypeId = this.MasterTypeId;
            _viewModel._ItemMstData.BaseData.ParentId = parentId;

            // This flag is passed to PrepareCustomerAccountMstDataXElement and also decides below
            // whether address data is copied onto the new node.
            bool entered_address_data_is_valid = _viewModel.EnteredAddressDataIsValid(_viewModel._ItemMstData.AddressData);

            XElement customerMstBaseXele = _viewModel.PrepareCustomerAccountMstDataXElement(entered_address_data_is_valid);

            string res = dch.GetResultFromDataBase(LandevelEnums.SPName.P_TmsBaseMstData.ToString(), customerMstBaseXele, LandevelEnums.TransType.Insert.ToString());
            long mstId = 0;
            int branchId = 0;
            if (!string.IsNullOrEmpty(res))
            {
                XElement xEle = XElement.Parse(res);
                // When several result children have attributes, the last one supplies MstId and
                // BranchId.
                foreach (var resultXele in xEle.Elements())
                {
                    if (resultXele.HasAttributes)
                    {
                        mstId = Convert.ToInt64(resultXele.Attribute("MstId").Value);
                        branchId = Convert.ToInt32(resultXele.Attribute("BranchId").Value);
                    }
                }
            }
            if (mstId > 0)
            {
                if (!string.IsNullOrEmpty(res))
                {
                    ItemsMstTreeViewItem newTreeItem = new ItemsMstTreeViewItem(mstId, _viewModel._ItemMstData.BaseData.Name);
                    // The session-wide master list is updated as soon as the insert succeeds, so
                    // other parts of the program holding LoginUserSession see the new record.
                    LoginsessionListRefreshProcessforNewlyCreatedItem(newTreeItem);
                    newTreeItem.BaseData.BaseData.TypeId = this.MasterTypeId;
                    newTreeItem.BaseData.BaseData.ParentId = parentId;
                    newTreeItem.BaseData.BaseData.Code = _viewModel._ItemMstData.BaseData.Code;
                    newTreeItem.BaseData.BaseData.Description = _viewModel._ItemMstData.BaseData.Description;
                    newTreeItem.BaseData.BaseData.GroupId = _viewModel._ItemMstData.BaseData.GroupId;
                    newTreeItem.BaseData.BaseData.RoleId = _viewModel._ItemMstData.BaseData.RoleId;

                    if (entered_address_data_is_valid)
                    {
                        newTreeItem.BaseData.AddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._ItemMstData.AddressData);
                    }

                    // Appended to the flat list so later Id lookups, moves and rebuilds find it.
                    // It is not added to _treeList, so search reaches it only after the next tree
                    // load.
                    _branchMstTreeViewItemList.Add(newTreeItem);

                    if (_viewModel._ItemMstData.GroupData.Id > 0)
                    {
                        // The chosen group is looked up in the flat list by Id, and the new node
                        // is added under it.
                        ItemsMstTreeViewItem parentItem = _branchMstTreeViewItemList.Where(x => x.BaseData.BaseData.Id.Equals(_viewModel._ItemMstData.GroupData.Id)).ToList()[0];
                        parentItem.Items.Add(newTreeItem);
                        // A newly created group is also added to GroupList so it can be picked as
                        // a group right away.
                        if (newTreeItem.BaseData.BaseData.GroupId == 1)
                        {
                            newTreeItem.FontWeight = FontWeights.Bold;
                            MstType typeMst = new MstType();
                            typeMst.Id = mstId;
                            typeMst.Name = newTreeItem.BaseData.BaseData.Name;
                            _viewModel.GroupList.Add(typeMst);
                            // List<T> raises no change notifications, so ItemsSource is set to
                            // null and back to make the ComboBox re-read the list. The same reset
                            // follows every GroupList change in this class.
                            this.comboGroup.ItemsSource = null;
                            this.comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                        else
                        {
                            newTreeItem.FontWeight = FontWeights.Normal;
                        }
                    }
                    else
                    {
                        // With no group selected, the node goes to the tree root in normal font,
                        // and it is not added to GroupList even when its GroupId is 1.
                        newTreeItem.FontWeight = FontWeights.Normal;
                        this.masterTreeView.Items.Add(newTreeItem);
                    }

                    msh.MessageBox(MessageType.Warning, "Master Created Successfully.");
                    newTreeItem.IsSelected = false;
                    result = 1;
                    // The form is cleared after a successful save, but ClearAllControls leaves
                    // editMode as it is.
                    this.ClearAllControls();
                    this.txtName.Focus();
                }
            }
            else
            {
                // A zero or missing MstId means the insert did not succeed. Only the focus moves,
                // and the method returns 0.
                this.txtName.Focus();
            }
            return result;
        }

        /// <summary>
        /// Appends the new record's base data to the session-wide master list.
        /// </summary>
        private void LoginsessionListRefreshProcessforNewlyCreatedItem(ItemsMstTreeViewItem newlyCreatedItem)
        {
            LoginUserSession._LoginMstDataList.Add(newlyCreatedItem.BaseData.BaseData);
        }


        /// <summary>
        /// Unlike the insert, the Update call counts an empty response as success. A group keeps
        /// its stored parent, since regrouping a group is done through Move. A plain master takes
        /// the group chosen in the combo as its parent. On success, the node's fields, the session
        /// list and, when the parent changed, the node's place in the tree are all updated.
        /// </summary>
        private int UpdateProcessForTheEditedMst()
        {

            int result = 0;
            try
            {
                // The record being edited must exist in the flat list, because indexing the empty
                // result with [0] throws, and the catch then shows the error.
                ItemsMstTreeViewItem treeItem = _branchMstTreeViewItemList.Where(x => x.BaseData.BaseData.Id.Equals(_viewModel._ItemMstData.BaseData.Id)).ToList()[0];
                if (treeItem.BaseData.BaseData.GroupId == 1)
                {
                    _viewModel._ItemMstData.BaseData.ParentId = treeItem.BaseData.BaseData.ParentId;
                }
                else
                {
                    _viewModel._ItemMstData.BaseData.ParentId = _viewModel._ItemMstData.GroupData.Id;
                }
                bool entered_address_data_is_valid = _viewModel.EnteredAddressDataIsValid(_viewModel._ItemMstData.AddressData);

                XElement customerMstBaseXele = _viewModel.PrepareCustomerAccountMstDataXElement(entered_address_data_is_valid);

                string res = dch.GetResultFromDataBase(LandevelEnums.SPName.P_TmsBaseMstData.ToString(), customerMstBaseXele, LandevelEnums.TransType.Update.ToString());

                if (string.IsNullOrEmpty(res))
                {
                    treeItem.Header = _viewModel._ItemMstData.BaseData.Name.Trim();
                    treeItem.BaseData.BaseData.Name = _viewModel._ItemMstData.BaseData.Name.Trim();
                    treeItem.BaseData.BaseData.Code = _viewModel._ItemMstData.BaseData.Code.Trim();
                    treeItem.BaseData.BaseData.Description = _viewModel._ItemMstData.BaseData.Description.Trim();
                    treeItem.BaseData.BaseData.TypeId = _viewModel._ItemMstData.BaseData.TypeId;
                    treeItem.BaseData.GroupData = _viewModel._ItemMstData.GroupData;
                    treeItem.BaseData.BaseData.GroupId = _viewModel._ItemMstData.BaseData.GroupId;
                    treeItem.BaseData.BaseData.RoleId = _viewModel._ItemMstData.BaseData.RoleId;

                    LoginsessionListRefreshProcessforUpdatedItem(treeItem);
                    // treeItem still carries the old ParentId at this point, which is what lets
                    // the old parent be found. For example, a master moved from group 10 to group
                    // 12 is removed from node 10's Items and added to node 12's Items, and its
                    // ParentId becomes 12 further down.
                    if (treeItem.BaseData.BaseData.ParentId != _viewModel._ItemMstData.BaseData.ParentId)
                    {
                        List<ItemsMstTreeViewItem> oldParentItemList = _branchMstTreeViewItemList.Where(x => x.BaseData.BaseData.Id.Equals(treeItem.BaseData.BaseData.ParentId)).ToList();
                        if (oldParentItemList.Count > 0)
                        {
                            oldParentItemList[0].Items.Remove(treeItem);
                        }
                        else
                        {
                            // When no node has the old parent's Id, the node was a root, so it is
                            // removed from the TreeView itself.
                            this.masterTreeView.Items.Remove(treeItem);
                        }
                        List<ItemsMstTreeViewItem> newParentItemList = _branchMstTreeViewItemList.Where(x => x.BaseData.BaseData.Id.Equals(_viewModel._ItemMstData.BaseData.ParentId)).ToList();
                        if (newParentItemList.Count > 0)
                        {
                            newParentItemList[0].Items.Add(treeItem);
                        }
                        else
                        {
                            // When no node has the new parent's Id, the node goes back to the root
                            // only if BaseData.Group.Id is 0; otherwise it stays out of the tree
                            // until the next rebuild.
                            if (_viewModel._ItemMstData.BaseData.Group.Id == 0)
                            {
                                this.masterTreeView.Items.Add(treeItem);
                            }
                        }
                    }

                    // ParentId is updated only for non-groups, and only after the relocation above
                    // has used the old value.
                    if (treeItem.BaseData.BaseData.GroupId != 1)
                    {
                        treeItem.BaseData.BaseData.ParentId = _viewModel._ItemMstData.GroupData.Id;
                    }
                    if (entered_address_data_is_valid)
                    {
                        treeItem.BaseData.AddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._ItemMstData.AddressData);
                    }
                    else
                    {
                        // When the address entry is not valid, the node's address is reset to an
                        // empty AccountAddressData rather than keeping its old one.
                        treeItem.BaseData.AddressData = new AccountAddressData();
                    }

                    msh.MessageBox(MessageType.Warning, "Master Updated Successfully.");
                    this.editMode = false;
                    treeItem.IsSelected = false;
                    result = 1;
                    this.ClearAllControls();
                }
                else
                {
                    this.txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Replaces the first session entry with a matching Id by this node's base data. If the
        /// session list has no such entry, nothing is added.
        /// </summary>
        private void LoginsessionListRefreshProcessforUpdatedItem(ItemsMstTreeViewItem item)
        {
            List<CommonMstData> itemsMstDataList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(item.BaseData.BaseData.Id)).ToList();
            if (itemsMstDataList != null && itemsMstDataList.Count > 0)
            {
                LoginUserSession._LoginMstDataList.Remove(LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(item.BaseData.BaseData.Id)).ToList()[0]);
                LoginUserSession._LoginMstDataList.Add(item.BaseData.BaseData);
            }
        }

        /// <summary>
        /// Hands configuration to MasterConfigurationHelper for this master type and always returns
        /// false.
        /// </summary>
        public bool SaveConfiguration()
        {
            Helpers.MasterConfigurationHelper mcH = new Helpers.MasterConfigurationHelper();
            mcH.ConfigurationInMaster(this.masterTypeId);
            return false;
        }

        /// <summary>
        /// Resets the form and rebuilds the tree from the in-memory flat list; it does not query
        /// the database again.
        /// </summary>
        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(this.masterTreeView);
        }

        #endregion IMaster - Properties, Methods

        #region Actions

        #region Main form Buttons Actions

        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(this.masterTreeView);
        }

        /// <summary>
        /// Same as RefreshProcess except that editMode is not reset.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            _viewModel._ItemMstData.GroupData = null;
            this.ApplyCreateNewMasterData();
            this.txtSearch.Text = string.Empty;
        }

        /// <summary>
        /// Returns the form to create mode: values are cleared, the group is unset, editMode is
        /// turned off and the search box is emptied.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();
            _viewModel._ItemMstData.GroupData = null;
            editMode = false;
            this.ApplyCreateNewMasterData();
            this.txtSearch.Text = string.Empty;
        }

        /// <summary>
        /// Clears the view model values, re-enables the group combo (EditMasterProcess may disable
        /// it) and puts focus on the name box.
        /// </summary>
        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            this.comboGroup.IsEnabled = true;
            this.txtName.Focus();
        }
        public void ShowInactiveMasters()
        {
            this.ShowInactiveMastersProcess();
        }
        /// <summary>
        /// Lists this type's inactive masters through the ShowInactiveMasters transaction, and an
        /// empty response means there are none. When the dialog returns chosen items, the
        /// ShowActiveMasters transaction is sent, and an empty response counts as success. Each
        /// chosen entry then gets Inactive 0 in the flat list, and the tree and group list are
        /// rebuilt from it, so reactivated groups return to the combo.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                ClearAndFocus();
                XElement mstDataXele = new XElement(LandevelEnums.DataTables.Mst.ToString(),
                                            new XElement(LandevelEnums.DataTables.MstData.ToString(),
                                                new XAttribute("TypeId", this.MasterTypeId)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.P_CommonMstData.ToString(), mstDataXele, LandevelEnums.TransType.ShowInactiveMasters.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement elements = XElement.Parse(result);

                    ShowInactiveMastersWindow sinw = new ShowInactiveMastersWindow(elements, this.MasterTypeId);
                    // ShowDialog blocks until the window closes, so the flags read below reflect
                    // what the user did.
                    sinw.cwin.ShowDialog();
                    if (sinw.inactiveClicked == true)
                    {
                        List<BaseMstTreeViewItem> inactiveItemsMstTreeViewItemList = sinw.BaseMstTreeViewItemList;

                        if (inactiveItemsMstTreeViewItemList != null && inactiveItemsMstTreeViewItemList.Count > 0)
                        {
                            MstTreeHelper h = new MstTreeHelper();
                            XElement itemXele = h.GetXElementByBaseMstTreeViewItemList(inactiveItemsMstTreeViewItemList);

                            string res = dch.GetResultFromDataBase(LandevelEnums.SPName.P_CommonMstData.ToString(), itemXele, LandevelEnums.TransType.ShowActiveMasters.ToString());

                            if (string.IsNullOrEmpty(res))
                            {
                                foreach (var item in inactiveItemsMstTreeViewItemList)
                                {
                                    List<ItemsMstTreeViewItem> empItemsMstTreeViewItemList = _branchMstTreeViewItemList.Where(x => x.BaseData.BaseData.Id.Equals(item.BaseData.Id)).ToList();
                                    // Each reactivated item must already be in the flat list; [0]
                                    // throws otherwise, and the catch reports it.
                                    ItemsMstTreeViewItem empItemsMsrData = empItemsMstTreeViewItemList[0];
                                    empItemsMsrData.BaseData.BaseData.Inactive = 0;
                                }

                                this.LoadingMstTreeViewByMstTreeViewItemListMechanism(this.masterTreeView);

                                //For GroupMaster
                                _viewModel.GroupList = this.GetGroupList();
                                this.comboGroup.ItemsSource = null;
                                this.comboGroup.ItemsSource = _viewModel.GroupList;

                            }
                        }
                    }
                    else
                    {
                        if (sinw.cwin.OKClicked == true)
                        {
                            // When the dialog closed through OK without activating anything, it is
                            // opened again with a fresh query through recursion.
                            this.ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// After RefreshProcess clears editMode and the selection is dropped, the group dialog
        /// opens in create mode, normally with no parent group proposed.
        /// </summary>
        public void CreateGroup()
        {
            this.RefreshProcess();
            if (this.masterTreeView.SelectedItem != null)
            {
                ItemsMstTreeViewItem selectedItem = (ItemsMstTreeViewItem)this.masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            this.GroupCreationORUpdationProcess();
        }
        /// <summary>
        /// editMode chooses between editing the selected group and creating a new one. For both,
        /// CommonGroupMasterUC's OKClicked and isSaveOrUpdate are read as soon as its constructor
        /// returns, and the node, the flat list and GroupList are changed only when both are true.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (this.editMode == true)
            {
                ItemsMstTreeViewItem item = this.masterTreeView.SelectedItem as ItemsMstTreeViewItem;
                if (item != null)
                {
                    // In edit mode an empty MstType is passed as the proposed group, and the
                    // selected node's current data is passed for editing.
                    CommonGroupMasterUC cgm = new CommonGroupMasterUC(this.masterTypeId, _viewModel.GroupList, editMode, new MstType(), item.BaseData.BaseData);
                    if (cgm.win.OKClicked == true)
                    {
                        if (cgm.isSaveOrUpdate == true)
                        {
                            item.Header = cgm._commonMstData.Name.Trim();
                            item.BaseData.BaseData.Name = cgm._commonMstData.Name.Trim();
                            item.BaseData.BaseData.Code = cgm._commonMstData.Code.Trim();
                            item.BaseData.BaseData.Description = cgm._commonMstData.Description.Trim();
                            item.BaseData.BaseData.TypeId = cgm._commonMstData.TypeId;
                            item.BaseData.BaseData.RoleId = cgm._commonMstData.RoleId;
                            if (item.BaseData.BaseData.GroupId != 1)
                            {
                                // The Group object is replaced only when the node was not a group
                                // before this edit.
                                item.BaseData.BaseData.Group = cgm._commonMstData.Group;
                            }
                            item.BaseData.BaseData.GroupId = cgm._commonMstData.GroupId;
                            // The renamed group must already be in GroupList; [0] throws when it
                            // is not, and this method has no catch of its own.
                            _viewModel.GroupList.Where(x => x.Id.Equals(item.BaseData.BaseData.Id)).ToList()[0].Name = item.BaseData.BaseData.Name;
                            this.comboGroup.ItemsSource = null;
                            this.comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }
                // editMode is reset even when the dialog was cancelled, so the next save is an
                // insert.
                this.editMode = false;
            }
            else
            {
                CommonMstData _commonMstData = new CommonMstData();
                if (this.masterTreeView.SelectedItem != null)
                {
                    ItemsMstTreeViewItem selectedItem = (ItemsMstTreeViewItem)this.masterTreeView.SelectedItem;
                    // The selected node, looked up by Id in GroupList through ListHelper, is
                    // proposed as the parent of the new group.
                    _commonMstData.Group = new ListHelper().GetMstTypeDataByGivenList(selectedItem.BaseData.BaseData.Id, _viewModel.GroupList);
                }
                CommonGroupMasterUC cgm = new CommonGroupMasterUC(this.masterTypeId, _viewModel.GroupList, editMode, _commonMstData.Group, new CommonMstData());
                if (cgm.win.OKClicked == true)
                {
                    if (cgm.isSaveOrUpdate == true)
                    {
                        ItemsMstTreeViewItem treeItem = new ItemsMstTreeViewItem(cgm._commonMstData.Id, cgm._commonMstData.Name.Trim());
                        treeItem.BaseData.BaseData.TypeId = this.MasterTypeId;
                        treeItem.BaseData.BaseData.ParentId = cgm._commonMstData.ParentId;
                        treeItem.BaseData.BaseData.Code = cgm._commonMstData.Code.Trim();
                        treeItem.BaseData.BaseData.Description = cgm._commonMstData.Description.Trim();
                        treeItem.BaseData.BaseData.GroupId = cgm._commonMstData.GroupId;
                        treeItem.BaseData.BaseData.TypeId = cgm._commonMstData.TypeId;
                        treeItem.BaseData.BaseData.RoleId = cgm._commonMstData.RoleId;
                        _branchMstTreeViewItemList.Add(treeItem);
                        // Nodes made here are always bold, since this path only creates groups.
                        treeItem.FontWeight = FontWeights.Bold;
                        // When the parent group is not found in the flat list, the node is kept in
                        // the flat list and GroupList but is attached nowhere in the tree.
                        if (cgm._commonMstData.Group.Id > 0)
                        {
                            List<ItemsMstTreeViewItem> parentItemList = _branchMstTreeViewItemList.Where(x => x.BaseData.BaseData.Id.Equals(cgm._commonMstData.Group.Id)).ToList();
                            if (parentItemList != null && parentItemList.Count > 0)
                            {
                                ItemsMstTreeViewItem parentItem = _branchMstTreeViewItemList.Where(x => x.BaseData.BaseData.Id.Equals(cgm._commonMstData.Group.Id)).ToList()[0];
                                parentItem.Items.Add(treeItem);
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(treeItem);
                        }
                        MstType typeMst = new MstType();
                        typeMst.Id = cgm._commonMstData.Id;
                        typeMst.Name = cgm._commonMstData.Name;
                        _viewModel.GroupList.Add(typeMst);
                        this.comboGroup.ItemsSource = null;
                        this.comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
        }

        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.CreateNewGroup();
        }

        /// <summary>
        /// Unlike CreateGroup, this keeps the tree selection, so the selected node is offered as
        /// the parent group. Its name is also written into the combo's text.
        /// </summary>
        public void CreateNewGroup()
        {
            this.ClearAndFocus();
            this.editMode = false;
            if (this.masterTreeView.SelectedItem != null)
            {
                ItemsMstTreeViewItem selectedItem = (ItemsMstTreeViewItem)this.masterTreeView.SelectedItem;
                this.comboGroup.Text = selectedItem.BaseData.BaseData.Name;
            }
            this.GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// With a group selected, every item is offered, apart from the Inactive item, which the
        /// role checks may hide. With a plain master selected, New Group and New Master are hidden.
        /// With nothing selected, every item is collapsed.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                this.contextMenuTreeView.Visibility = Visibility.Visible;

                ItemsMstTreeViewItem selectedItem = (ItemsMstTreeViewItem)this.masterTreeView.SelectedItem;
                if (selectedItem.BaseData.BaseData.GroupId == 1)
                {
                    this.GetContextMenuAllItemsVisible();
                }
                else
                {
                    this.GetContextMenuVisibleAndCollapsed();
                }
            }
            else
            {
                this.GetContextMenuAllItemsCollapsed();
            }

        }

        /// <summary>
        /// The Inactive item is not set here; its visibility stays as before unless the admin check
        /// collapses it.
        /// </summary>
        public void GetContextMenuAllItemsVisible()
        {
            this.newGroupMenuItem.Visibility = Visibility.Visible;
            this.newMasterMenuItem.Visibility = Visibility.Visible;
            this.editMenuItem.Visibility = Visibility.Visible;
            if (UserValidationHelper.ValidationForAdminUser())
            {
                //If User is admin then deactivate the Inactive Field
                this.inactiveMenuItem.Visibility = Visibility.Collapsed;
            }
            this.moveMenuItem.Visibility = Visibility.Visible;
            this.refreshMenuItem.Visibility = Visibility.Visible;
            this.renameMenuItem.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// The Inactive item keeps its previous visibility unless the non-admin check passes and
        /// the role id is not 2.
        /// </summary>
        public void GetContextMenuVisibleAndCollapsed()
        {
            this.newGroupMenuItem.Visibility = Visibility.Collapsed;
            this.newMasterMenuItem.Visibility = Visibility.Collapsed;
            this.editMenuItem.Visibility = Visibility.Visible;
            if (UserValidationHelper.ValidationForNonAdminUser() == true && LoginUserSession._userRoleId != 2)
            {
                this.inactiveMenuItem.Visibility = Visibility.Collapsed;
            }
            this.moveMenuItem.Visibility = Visibility.Visible;
            this.refreshMenuItem.Visibility = Visibility.Visible;
            this.renameMenuItem.Visibility = Visibility.Visible;
        }
        public void GetContextMenuAllItemsCollapsed()
        {
            this.newGroupMenuItem.Visibility = Visibility.Collapsed;
            this.newMasterMenuItem.Visibility = Visibility.Collapsed;
            this.editMenuItem.Visibility = Visibility.Collapsed;
            this.inactiveMenuItem.Visibility = Visibility.Collapsed;
            this.moveMenuItem.Visibility = Visibility.Collapsed;
            this.refreshMenuItem.Visibility = Visibility.Collapsed;
            this.renameMenuItem.Visibility = Visibility.Collapsed;
        }

        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.TreeViewLeftButtonClickProcess();
        }
        /// <summary>
        /// Points GroupData at the GroupList entry whose Id equals the selected node's ParentId, so
        /// the combo shows the node's current group. The combo index is cleared first. When the
        /// parent is not a listed group, such as for a root node, GroupData is left unchanged.
        /// </summary>
        private void TreeViewLeftButtonClickProcess()
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                ItemsMstTreeViewItem selectedItem = (ItemsMstTreeViewItem)this.masterTreeView.SelectedItem;
                this.comboGroup.SelectedIndex = -1;
                if (selectedItem.BaseData.BaseData.GroupId == 1)
                {
                    List<MstType> parentItem = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.BaseData.BaseData.ParentId)).ToList();
                    if (parentItem.Count > 0)
                    {
                        _viewModel._ItemMstData.GroupData = parentItem[0];
                    }
                }
                else
                {
                    long parentId = selectedItem.BaseData.BaseData.ParentId;
                    List<MstType> parentItem = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (parentItem.Count > 0)
                    {
                        _viewModel._ItemMstData.GroupData = parentItem[0];
                    }
                }
            }
        }

        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.EditMasterProcess();
        }
        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.EditMasterProcess();
        }
        /// <summary>
        /// Shared by the Edit menu item and double-click. editMode is set before branching. A plain
        /// master (GroupId 0) is loaded into the form for SaveMaster to update. Any other GroupId
        /// opens the group dialog, which sees editMode true, takes its edit path and resets
        /// editMode when done.
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (this.masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                    editMode = true;

                    // The as cast gives null for a selection that is not an ItemsMstTreeViewItem;
                    // reading it then throws, and the catch below reports it.
                    ItemsMstTreeViewItem selectedItem = this.masterTreeView.SelectedItem as ItemsMstTreeViewItem;
                    if (selectedItem.BaseData.BaseData.GroupId == 0)
                    {
                        this.comboGroup.IsEnabled = true;
                        lblGroupMandatory.Text = "*";
                        this.lblMessage.Text = "Edit Master";
                        _viewModel._ItemMstData.BaseData.Id = selectedItem.BaseData.BaseData.Id;
                        _viewModel._ItemMstData.BaseData.TypeId = selectedItem.BaseData.BaseData.TypeId;
                        _viewModel._ItemMstData.BaseData.Name = selectedItem.BaseData.BaseData.Name;
                        _viewModel._ItemMstData.BaseData.Code = selectedItem.BaseData.BaseData.Code;
                        _viewModel._ItemMstData.BaseData.Description = selectedItem.BaseData.BaseData.Description;
                        _viewModel._ItemMstData.BaseData.GroupId = selectedItem.BaseData.BaseData.GroupId;

                        // Fills the address controls from the node's stored address data.
                        _viewModel.EditMasterAddressDataListToControls(selectedItem.BaseData.AddressData);

                    }
                    else
                    {
                        this.GroupCreationORUpdationProcess();
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                this.MasterRenameProcess();
            }
        }
        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.MasterRenameProcess();
        }
        /// <summary>
        /// Opens the rename dialog with the node's current header text. A new name that passes the
        /// duplicate check is sent through the Rename transaction. An empty response counts as
        /// success and updates the header and name, plus the GroupList entry when the node is a
        /// group. A duplicate name leaves everything unchanged.
        /// </summary>
        private void MasterRenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                    ItemsMstTreeViewItem renamebleItem = (ItemsMstTreeViewItem)this.masterTreeView.SelectedItem;
                    RenameMastersWindow rmw = new RenameMastersWindow();
                    long mstId = renamebleItem.BaseData.BaseData.Id;
                    string mstCurName = ((ItemsMstTreeViewItem)this.masterTreeView.SelectedItem).Header.ToString();
                    rmw.txtCurrentName.Text = mstCurName.Trim();
                    rmw.cwin.ShowDialog();
                    if (rmw.renameClicked == true)
                    {
                        MstHelper mh = new MstHelper();
                        // editMode is passed as true together with the node's own Id, the same
                        // arguments MasterExists uses while editing.
                        if (mh.DuplicateMasterExists(rmw.NewName, renamebleItem.BaseData.BaseData.TypeId, true, renamebleItem.BaseData.BaseData.Id) == false)
                        {
                            string rename_result = this.RenameDataProcess(mstId, rmw.NewName);
                            if (string.IsNullOrEmpty(rename_result))
                            {
                                renamebleItem.Header = rmw.NewName;
                                renamebleItem.BaseData.BaseData.Name = rmw.NewName;
                                if (renamebleItem.BaseData.BaseData.GroupId == 1)
                                {
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.BaseData.BaseData.Id)).ToList()[0].Name = rmw.NewName;
                                    this.comboGroup.ItemsSource = null;
                                    this.comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (rmw.cwin.OKClicked == true)
                        {
                            // The dialog was closed with OK but without renaming, so it reopens
                            // through recursion. The selection has not been cleared yet, so the
                            // recursive call renames the same node.
                            this.MasterRenameProcess();
                        };
                    }
                    // The node is deselected whatever the outcome, so the next action starts with
                    // no selection.
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select the Master");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Builds &lt;Mst&gt;&lt;MstData MstId Name/&gt;&lt;/Mst&gt; for the Rename transaction and
        /// returns the raw response. The caller treats an empty string as success.
        /// </summary>
        private string RenameDataProcess(long mstId, string newName)
        {
            XElement itemXele = new XElement(LandevelEnums.DataTables.Mst.ToString(),
                                        new XElement(LandevelEnums.DataTables.MstData.ToString(),
                                                    new XAttribute("MstId", mstId),
                                                    new XAttribute("Name", newName)));

            return dch.GetResultFromDataBase(LandevelEnums.SPName.P_CommonMstData.ToString(), itemXele, LandevelEnums.TransType.Rename.ToString());
        }
        #endregion Context Menu Actions

        /// <summary>
        /// Resets the form, drops the tree selection and shows the create-master labels, so the new
        /// master starts without a proposed group.
        /// </summary>
        public void CreateMaster()
        {
            this.RefreshProcess();
            if (this.masterTreeView.SelectedItem != null)
            {
                ItemsMstTreeViewItem selectedItem = (ItemsMstTreeViewItem)this.masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            this.ApplyCreateNewMasterData();
        }

        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.CreateNewMaster();
        }

        /// <summary>
        /// Keeps the tree selection and writes the selected node's name into the combo text, so
        /// that node is proposed as the group of the new master.
        /// </summary>
        public void CreateNewMaster()
        {
            this.ClearAndFocus();
            this.editMode = false;
            this.ApplyCreateNewMasterData();
            if (this.masterTreeView.SelectedItem != null)
            {
                ItemsMstTreeViewItem selectedItem = (ItemsMstTreeViewItem)this.masterTreeView.SelectedItem;
                this.comboGroup.Text = selectedItem.BaseData.BaseData.Name;
            }
        }


        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.MoveMasterProcess();
        }
        /// <summary>
        /// Builds the list of groups the selected node may move to, shows the move dialog, and
        /// sends the chosen parent through the Move transaction. Only groups under root groups are
        /// collected; root plain masters are ignored. The node's current parent and the node itself
        /// are removed from the choices. A node that has a parent and is itself a group also gets a
        /// choice that moves it to the root.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                this.ClearAndFocus();
                // This placeholder has Id 0. Because no flat-list node has Id 0, picking it leaves
                // newTreeItem as an Id-0 node below, which moves the master to the root.
                BaseMstTreeViewItem mainTreeitem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                List<BaseMstTreeViewItem> pItem = new List<BaseMstTreeViewItem>();

                ItemsMstTreeViewItem moveMasterItem = (ItemsMstTreeViewItem)this.masterTreeView.SelectedItem;
                long moveMasterItemId = moveMasterItem.BaseData.BaseData.Id;
                string moveMasterItemCurrentParenName = string.Empty;
                foreach (ItemsMstTreeViewItem item in this.masterTreeView.Items)
                {
                    if (item.BaseData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            // Descendant groups are added before their ancestor. For example, with
                            // root group A (Id 1) holding group B (Id 2), which holds group C (Id
                            // 3), moving B skips C because its ParentId is 2. The list becomes [B,
                            // A]. B's current parent A is then removed and the root choice is
                            // added, B itself is removed below, and only the root choice is left.
                            this.AddingMstTreeItemToMstTreeItemList(item, pItem);
                        }

                        BaseMstTreeViewItem treeItem = new BaseMstTreeViewItem(0, string.Empty);
                        treeItem.BaseData = item.BaseData.BaseData;
                        pItem.Add(treeItem);
                    }
                }


                if (moveMasterItem.BaseData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.BaseData.BaseData.GroupId == 1)
                    {
                        pItem.Add(mainTreeitem);
                    }
                    // Parent is the visual parent in the tree. Its name is shown as the current
                    // parent and later tells MovingMasterToTheNewSelectedParent whether to detach
                    // the node from a parent node or from the TreeView.
                    moveMasterItemCurrentParenName = ((ItemsMstTreeViewItem)moveMasterItem.Parent).BaseData.BaseData.Name;
                    ItemsMstTreeViewItem parentItem = (ItemsMstTreeViewItem)moveMasterItem.Parent;
                    List<BaseMstTreeViewItem> searchedItem = pItem.Where(x => x.BaseData.Id.Equals(parentItem.BaseData.BaseData.Id)).ToList();
                    if (searchedItem.Count > 0)
                    {
                        pItem.Remove(searchedItem[0]);
                    }
                }
                List<BaseMstTreeViewItem> mItem = pItem.Where(x => x.BaseData.Id.Equals(moveMasterItem.BaseData.BaseData.Id)).ToList();
                if (mItem.Count > 0)
                {
                    pItem.Remove(mItem[0]);
                }
                MoveMastersWindow mmw = new MoveMastersWindow(pItem);
                mmw.txtMasterName.Text = moveMasterItem.BaseData.BaseData.Name;
                mmw.txtCurrentParent.Text = moveMasterItemCurrentParenName;
                mmw.cwin.ShowDialog();

                if (mmw.MoveMasterClicked == true)
                {
                    BaseMstTreeViewItem newParentItem = mmw.NewParentBaseMstTreeItem;
                    List<ItemsMstTreeViewItem> parentTreeItem = _branchMstTreeViewItemList.Where(x => x.BaseData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    ItemsMstTreeViewItem newTreeItem = new ItemsMstTreeViewItem(0, string.Empty);
                    // When no node has the chosen Id, which is the root choice, the empty Id-0
                    // node stands in as the new parent.
                    if (parentTreeItem.Count > 0)
                    {
                        newTreeItem = parentTreeItem[0];
                    }

                    // Both branches make the same call; the Id of newTreeItem alone decides
                    // between moving under a group and moving to the root.
                    if (newParentItem.BaseData.Name == mainTreeitem.BaseData.Name)
                    {
                        this.MovingMasterToTheNewSelectedParent(moveMasterItemId, moveMasterItemCurrentParenName, newTreeItem);
                    }
                    else
                    {
                        this.MovingMasterToTheNewSelectedParent(moveMasterItemId, moveMasterItemCurrentParenName, newTreeItem);
                    }
                }
                else
                {
                    if (mmw.cwin.OKClicked == true)
                    {
                        // The dialog was closed with OK but without a move, so it reopens through
                        // recursion while the node is still selected.
                        this.MoveMasterProcess();
                    };
                }
                // The node is deselected afterwards, which also clears the reselection made after
                // a successful move.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please Select the Master");
            }
        }
        /// <summary>
        /// Adds every group below item to the list, depth first, with each subtree before its own
        /// root. A child whose ParentId is the moving node's Id is skipped with its whole subtree,
        /// so a group cannot be moved under its own children. The moving node is read from the
        /// current selection on every call.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(ItemsMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            ItemsMstTreeViewItem moveMasterItem = (ItemsMstTreeViewItem)this.masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (ItemsMstTreeViewItem childItem in item.Items)
                {
                    if (childItem.BaseData.BaseData.GroupId == 1)
                    {
                        if (childItem.BaseData.BaseData.ParentId != moveMasterItem.BaseData.BaseData.Id)
                        {
                            this.AddingMstTreeItemToMstTreeItemList(childItem, mstTreeItemList);
                            BaseMstTreeViewItem treeItem = new BaseMstTreeViewItem(0, string.Empty);
                            treeItem.BaseData = childItem.BaseData.BaseData;
                            mstTreeItemList.Add(treeItem);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sends MstId and the new ParentId (0 for the root) through the Move transaction, and an
        /// empty response counts as success. The selected node is detached from its visual parent,
        /// or from the TreeView when it had none. Its ParentId in the flat list is set to the new
        /// parent, it is attached under the new parent node or at the root, and it is reselected.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, ItemsMstTreeViewItem newParentTreeItem)
        {
            try
            {
                XElement itemXele = new XElement(LandevelEnums.DataTables.Mst.ToString(),
                                        new XElement(LandevelEnums.DataTables.MstData.ToString(),
                                                        new XAttribute("MstId", mstId),
                                                        new XAttribute("ParentId", newParentTreeItem.BaseData.BaseData.Id)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.P_CommonMstData.ToString(), itemXele, LandevelEnums.TransType.Move.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    // The node to move is read from the current selection, so the selection must
                    // still be the node chosen in MoveMasterProcess.
                    ItemsMstTreeViewItem selectedItem = (ItemsMstTreeViewItem)this.masterTreeView.SelectedItem;
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        ItemsMstTreeViewItem oldParentTreeItem = (ItemsMstTreeViewItem)selectedItem.Parent;
                        oldParentTreeItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        this.masterTreeView.Items.Remove(selectedItem);
                    }

                    _branchMstTreeViewItemList.Where(x => x.BaseData.BaseData.Id.Equals(mstId)).ToList()[0].BaseData.BaseData.ParentId = newParentTreeItem.BaseData.BaseData.Id;

                    if ((newParentTreeItem.BaseData.BaseData.Id) != 0)
                    {
                        newParentTreeItem.Items.Add(selectedItem);
                    }
                    else
                    {
                        this.masterTreeView.Items.Add(selectedItem);
                    }
                    selectedItem.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Only nodes with no child nodes in the tree can be deactivated, and the user must
            // confirm first.
            if (this.masterTreeView.SelectedItem != null)
            {
                ItemsMstTreeViewItem selectedItem = (ItemsMstTreeViewItem)this.masterTreeView.SelectedItem;
                if (!selectedItem.HasItems)
                {
                    if (msh.MessageBox(MessageType.Warning, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        // RefreshProcess resets the form but not the tree selection, and the node
                        // was captured above in any case.
                        RefreshProcess();
                        this.InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please Select the Master");
            }
        }

        /// <summary>
        /// Sends MstId through the Inactive transaction, and an empty response counts as success.
        /// The node object is the same entry held in the flat list, so setting Inactive to 1 also
        /// makes every later rebuild skip it. A group is also taken out of GroupList. The node is
        /// then removed from its parent node, or from the TreeView when ParentId is 0.
        /// </summary>
        private void InactivationProcess(ItemsMstTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem.BaseData.BaseData.Id;

                XElement itemXele = new XElement(LandevelEnums.DataTables.Mst.ToString(),
                                        new XElement(LandevelEnums.DataTables.MstData.ToString(),
                                                    new XAttribute("MstId", mstId)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.P_CommonMstData.ToString(), itemXele, LandevelEnums.TransType.Inactive.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    selectedItem.BaseData.BaseData.Inactive = 1;
                    if (selectedItem.BaseData.BaseData.GroupId == 1)
                    {
                        // A deactivated group must be in GroupList; [0] throws otherwise, and the
                        // catch reports it.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.BaseData.BaseData.Id)).ToList()[0]);
                        this.comboGroup.ItemsSource = null;
                        this.comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    if (selectedItem.BaseData.BaseData.ParentId > 0)
                    {
                        ItemsMstTreeViewItem oldParentTreeItem = (ItemsMstTreeViewItem)selectedItem.Parent;
                        oldParentTreeItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        this.masterTreeView.Items.Remove(selectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            this.SearchTheMaster();
        }

        /// <summary>
        /// Finds nodes in _treeList whose name contains the trimmed text, ignoring case. Repeating
        /// the same text steps to the next match and wraps around. With three matches, the first
        /// search shows index 0, repeats show 1 and then 2, and the fourth search reaches 3, which
        /// is not below 3, so it goes back to 0. New text always starts at 0.
        /// </summary>
        public void SearchTheMaster()
        {
            if (!string.IsNullOrEmpty(this.txtSearch.Text.Trim()))
            {
                List<ItemsMstTreeViewItem> searchList = this._treeList.Where(x => x.BaseData.BaseData.Name.ToLower().Contains(this.txtSearch.Text.ToLower().Trim())).ToList();
                if (searchList.Count > 0)
                {
                    if (searchText.ToLower() == this.txtSearch.Text.ToLower().Trim())
                    {
                        searchCount += 1;
                    }
                    else
                    {
                        searchCount = 0;
                    }
                    if (searchCount >= searchList.Count)
                    {
                        searchCount = 0;
                    }

                    this.SelectTheSearchItem(searchList[searchCount]);
                    searchText = this.txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "No matching names were found.");
                    if (this.masterTreeView.SelectedItem != null)
                    {
                        ItemsMstTreeViewItem selectedItem = (ItemsMstTreeViewItem)this.masterTreeView.SelectedItem;
                        selectedItem.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Enter the Text.");
                if (this.masterTreeView.SelectedItem != null)
                {
                    ItemsMstTreeViewItem selectedItem = (ItemsMstTreeViewItem)this.masterTreeView.SelectedItem;
                    selectedItem.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Selects the match, expands its ancestors so it can be seen, and then gives focus back to
        /// the search box so pressing Enter again moves to the next match.
        /// </summary>
        public void SelectTheSearchItem(ItemsMstTreeViewItem searchItem)
        {
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem);
            searchItem.Focus();
            this.txtSearch.Focus();
        }
        /// <summary>
        /// Expands the parent that has child items, then recurses upward while that parent's own
        /// parent is in _treeList. For C under B under root A, B is expanded, A is found, and the
        /// recursion on B expands A. A's ParentId 0 matches no node, so it stops there.
        /// </summary>
        public void SelectedItemParent(ItemsMstTreeViewItem item)
        {
            List<ItemsMstTreeViewItem> parentList = this._treeList.Where(x => x.BaseData.BaseData.Id.Equals(item.BaseData.BaseData.ParentId)).ToList();
            if (parentList.Count > 0)
            {
                List<ItemsMstTreeViewItem> grandParentList = this._treeList.Where(x => x.BaseData.BaseData.Id.Equals(parentList[0].BaseData.BaseData.ParentId)).ToList();
                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }
                if (grandParentList.Count > 0)
                {
                    this.SelectedItemParent(parentList[0]);
                }
            }
        }

        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same search as the Search button.
            if (e.Key == Key.Return)
            {
                this.SearchTheMaster();
            }
        }

        private void txtMobileNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled stops typed text that contains any non-numeric character
            // from reaching the mobile number box.
            e.Handled = !AreAllValidNumericChars(e.Text);
        }

        /// <summary>
        /// Uses Char.IsNumber, which accepts every Unicode numeric character, not only 0–9. An
        /// empty string returns true.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                if (!Char.IsNumber(c)) return false;
            }
            return true;
        }
        #endregion Actions
    }
}
