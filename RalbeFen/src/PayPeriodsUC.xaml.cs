/*
 * Keeps pay period master entries, both groups and masters, in a tree and maintains them through a
 * bound form, a context menu and shared dialogs. At construction the entries come from a stored
 * procedure as XML and become PayRollYearMstTreeViewItem objects in mstTreeViewItemList, and the
 * TreeView is then built from that list by ParentId, skipping inactive entries and their subtrees.
 * Saving, updating, inactivating, reactivating, moving and renaming each send an XML request
 * through dch with a TransType string and check the output. On success they patch the list, the
 * tree, GroupList and the session master list in place instead of refetching. The shared flags
 * editMode and isMaster decide between insert and update and pick the success message, and
 * RefreshProcess returns the form to the "new master" state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using GarlaRex;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;
using GroupEnum = TalleTor.LandevelEnums.MstGroup;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for PayPeriodsUC.xaml
    /// </summary>
    public partial class PayPeriodsUC : UserControl, IMaster
    {
        #region Variable Declaration

        /// <summary>
        /// Type Id of this screen's masters. It goes into the TypeId attribute of every read and
        /// save request and into the screen configuration lookup, and MasterTypeId exposes it.
        /// </summary>
        private int masterTypeId;
        /// <summary>
        /// Holds the periodicity list, GroupList and _payPeriodMstData. _payPeriodMstData is the
        /// single object the form is bound to, so every read and write of form values goes through
        /// it.
        /// </summary>
        public PayPeriodMstViewModel _viewModel;
        /// <summary>
        /// When false, SaveMaster inserts a new entry. When true, it updates the entry whose Id is
        /// in the form. EditMasterProcess sets it, and it is cleared by a successful update,
        /// RefreshProcess and the create methods. It also changes how MasterExists checks names and
        /// which branch GroupCreationORUpdationProcess takes.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Only chooses the wording of the save and update messages ("Master" or "Group").
        /// ApplyCreateNewMasterData and ApplyCreateNewGroupData set it.
        /// </summary>
        private bool isMaster = true;
        /// <summary>
        /// Every entry loaded at start or created during this session, active or inactive. The tree
        /// shows only the active ones, and every lookup by Id, ParentId or name in this control
        /// searches this list.
        /// </summary>
        List<PayRollYearMstTreeViewItem> mstTreeViewItemList;
        ConfigurationHelper ch;
        ListHelper lh;
        MSGHelper msh;
        /// <summary>
        /// Every database call in this control goes through this helper's GetResultFromDataBase,
        /// with a procedure name, an XML request and a TransType string that selects the operation.
        /// </summary>
        DataConnHelper dch;
        MstConfigHelper mch;
        #endregion Variable Declaration

        public PayPeriodsUC()
        {
            InitializeComponent();
            // The enum value is converted once and stored. The same number later appears as TypeId
            // in requests and on new items.
            masterTypeId = Convert.ToInt32(MstTypeId.PayPeriod);
            _viewModel = new PayPeriodMstViewModel();
            mstTreeViewItemList = new List<PayRollYearMstTreeViewItem>();
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            ch.ValidationForInactiveMaster(inactiveMenuItem);
            lh = new ListHelper();
            mch = new MstConfigHelper();
            msh = new MSGHelper();
            // Must run before GetMstTreeViewItemList. Reading each pay period matches its
            // periodicity against _viewModel._periodicityList.
            AssignComboBoxItemsSource();
            // The tree is fetched only when server validation is on. Otherwise the list stays
            // empty and the tree shows nothing.
            if (new ModeHelper().GetServerValidation())
            {
                mstTreeViewItemList = GetMstTreeViewItemList();
            }
            // GroupList is derived from the loaded entries, so it must follow the fetch. It is
            // also the source for comboGroup.
            _viewModel.GroupList = GetGroupList();
            // Builds the visible tree from the list just fetched. With an empty list (server
            // validation off or no rows) the tree is left as designed.
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
            // The form binds to this object (BaseData.Name, FromDate, BaseDays and so on). Later
            // code changes its properties instead of replacing it, so the bindings stay attached.
            wpMaster.DataContext = _viewModel._payPeriodMstData;
            comboGroup.ItemsSource = _viewModel.GroupList;
            // Puts the form in "Create New Master" state. Master is the default form state.
            ApplyCreateNewMasterData();
            // Receives the bound data object and wpMaster, so it runs after both the DataContext
            // and the default form state are set.
            ApplyingScreenConfiguration(masterTypeId);
            // The name box gets focus only once the control has loaded, not during construction.
            Loaded += PayPeriodsUC_Loaded;
            // Attaches the select-all-on-focus handlers to the four text boxes.
            GotFocusForTextFields();
        }
        /// <summary>
        /// Constructor used for screen configuration only. It exposes wpMaster through Tag and
        /// builds no view model, helpers or tree, so the other members cannot be used on this
        /// instance.
        /// </summary>
        public PayPeriodsUC(bool forConfiguration)
        {
            InitializeComponent();
            // Tag carries a list whose single element is itself a list holding wpMaster, so a
            // reader must unwrap two levels to reach the panel.
            List<object> dataList = new List<object>();
            List<WrapPanel> wrapPanelList = new List<WrapPanel>();
            wrapPanelList.Add(wpMaster);
            dataList.Add(wrapPanelList);
            Tag = dataList;
        }
        private void PayPeriodsUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }
        /// <summary>
        /// Each call attaches one more handler per box. The constructor calls it once, so each
        /// focus event selects all text once.
        /// </summary>
        public void GotFocusForTextFields()
        {
            txtName.GotFocus += new RoutedEventHandler(txtName_GotFocus);
            txtCode.GotFocus += new RoutedEventHandler(txtCode_GotFocus);
            txtDescription.GotFocus += new RoutedEventHandler(txtDescription_GotFocus);
            txtDays.GotFocus += new RoutedEventHandler(txtDays_GotFocus);
        }
        #region Screen Configuration

        /// <summary>
        /// Fetches the configuration XML for this master type and the logged-in user's role. Only
        /// the Header element's children are passed on, where they configure the fields in wpMaster
        /// against the bound data.
        /// </summary>
        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            XElement screenConfig = mch.GetScreenConfigurationData(masterTypeId, LoginUserSession._userRoleId);
            // A null result or one without child elements leaves the screen exactly as the XAML
            // defines it.
            if (screenConfig != null && screenConfig.HasElements)
            {
                foreach (XElement ele in screenConfig.Elements())
                {
                    if (ele.Name.ToString() == "Header")
                    {
                        List<XElement> headerElements = ele.Elements().ToList();
                        mch.GetMasterConfiguration(headerElements, _viewModel._payPeriodMstData, wpMaster);
                    }
                    else if (ele.Name.ToString() == "Body")
                    {

                    }
                }
            }
        }
        #endregion Screen Configuration

        #region TextBox IsFocus Events

        /// <summary>
        /// Selecting all text on focus lets typing replace the current value instead of appending
        /// to it. The three handlers below do the same for their boxes.
        /// </summary>
        private void txtName_GotFocus(object sender, RoutedEventArgs e)
        {
            txtName.SelectAll();
        }

        private void txtDays_GotFocus(object sender, RoutedEventArgs e)
        {
            txtDays.SelectAll();
        }

        private void txtDescription_GotFocus(object sender, RoutedEventArgs e)
        {
            txtDescription.SelectAll();
        }

        private void txtCode_GotFocus(object sender, RoutedEventArgs e)
        {
            txtCode.SelectAll();
        }
        #endregion TextBox IsFocus Events

        /// <summary>
        /// Loads the periodicity masters into _viewModel._periodicityList and shows them in
        /// comboPeriodicity. The form's Periodicity must be an object from this list for the combo
        /// to show it as selected.
        /// </summary>
        private void AssignComboBoxItemsSource()
        {
            _viewModel._periodicityList = lh.GetTop50MastersFromDataBase(MstTypeId.Periodicity, MasterType.Master);
            comboPeriodicity.ItemsSource = _viewModel._periodicityList;
        }

        /// <summary>
        /// Rebuilds the tree only when the list has entries. With a null or empty list the tree
        /// keeps whatever items it already shows, because the clear happens only in
        /// AddingMstTreeViewItemsToTreeView.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewList);
            }
        }

        /// <summary>
        /// Example: entries A (Id 5, ParentId 0), B (Id 7, ParentId 5) and C (Id 9, ParentId 7)
        /// give A at the root, B under A here, and C under B through the recursive child method. If
        /// A is inactive, neither B nor C appears.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            try
            {
                // The tree is rebuilt from mstTreeViewItemList, which is the in-memory source of
                // truth. Items are only hidden, never removed from that list.
                treeView.Items.Clear();
                // Roots are entries with ParentId 0. Children are reached only through their
                // parent, so an inactive root hides its whole subtree.
                List<PayRollYearMstTreeViewItem> parentLsit = mstTreeViewList.Where(x => x.PayPeriodMstData.BaseData.ParentId.Equals(0)).ToList();

                foreach (PayRollYearMstTreeViewItem parentItem in parentLsit)
                {
                    if (parentItem.PayPeriodMstData.BaseData.Inactive == 0)
                    {
                        // The root is attached before its children are filled in, and the same
                        // item objects are reused across rebuilds. Clearing treeView.Items above
                        // released them from their previous parent.
                        treeView.Items.Add(parentItem);
                        // Children are found by scanning the whole list for each parent, so a
                        // rebuild touches the list once per shown entry.
                        List<PayRollYearMstTreeViewItem> childList = mstTreeViewList.Where(x => x.PayPeriodMstData.BaseData.ParentId.Equals(parentItem.PayPeriodMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }
                        // GroupId 0 marks a master, shown in normal weight. Any other value is
                        // shown bold as a group. GetGroupList treats only GroupId 1 as a group.
                        if (parentItem.PayPeriodMstData.BaseData.GroupId == 0)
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
                throw ex;
            }
        }

        /// <summary>
        /// Adds the active children of parentItem and recurses into each one. ParentId chains must
        /// end at a root, because a loop of ParentIds would make this recursion never finish.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(PayRollYearMstTreeViewItem parentItem, List<PayRollYearMstTreeViewItem> childList, List<PayRollYearMstTreeViewItem> list)
        {
            try
            {
                // The same item objects are reused on every reload. A WPF element can have only
                // one logical parent, so each parent's old children are detached before being
                // added again. Otherwise the add would throw.
                parentItem.Items.Clear();
                foreach (PayRollYearMstTreeViewItem item in childList)
                {
                    // An inactive child is skipped together with everything beneath it, because
                    // its own children are only reached through this branch.
                    if (item.PayPeriodMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        // Grandchildren are looked up in the full list, not in childList, because
                        // childList holds only the direct children of parentItem.
                        List<PayRollYearMstTreeViewItem> childs = list.Where(x => x.PayPeriodMstData.BaseData.ParentId.Equals(item.PayPeriodMstData.BaseData.Id)).ToList();

                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childs, list);
                        }
                        // Same weight rule as for roots: GroupId 0 is normal, anything else bold.
                        if (item.PayPeriodMstData.BaseData.GroupId == 0)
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
                throw ex;
            }
        }
        /// <summary>
        /// Builds a new list on every call, so whoever replaces _viewModel.GroupList with the
        /// result must also point comboGroup.ItemsSource at it again, as the constructor and the
        /// reactivation path do. Example: active entries Id 3 (GroupId 1) and Id 4 (GroupId 0)
        /// yield one MstType with Id 3.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            List<MstType> groupList = new List<MstType>();
            // The group list holds every active entry with GroupId 1 in the loaded list.
            List<PayRollYearMstTreeViewItem> lst = mstTreeViewItemList.Where(x => x.PayPeriodMstData.BaseData.GroupId == 1 && x.PayPeriodMstData.BaseData.Inactive == 0).ToList();
            foreach (PayRollYearMstTreeViewItem item in lst)
            {
                MstType mst = new MstType();
                mst.Id = item.PayPeriodMstData.BaseData.Id;
                mst.Name = item.PayPeriodMstData.BaseData.Name;
                groupList.Add(mst);
            }
            return groupList;
        }

        #region Fetch Data

        /// <summary>
        /// Returns an empty list when the procedure output is null or empty. XML parse errors and
        /// attribute conversion errors propagate to the caller, which is the constructor.
        /// </summary>
        private List<PayRollYearMstTreeViewItem> GetMstTreeViewItemList()
        {
            try
            {
                List<PayRollYearMstTreeViewItem> _list = new List<PayRollYearMstTreeViewItem>();
                // Request shape is <Mst><MstData TypeId=".."/></Mst>. The same procedure is used
                // with other TransType values to save and update.
                XElement xEle = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute("TypeId", MasterTypeId)));
                // TransType.MasterData selects the read mode of the procedure, and MasterTypeId
                // limits the rows to this screen's type.
                string output = dch.GetResultFromDataBase(SPName.GetMstDataMstTree.ToString(), xEle, TransType.MasterData.ToString());
                if (!string.IsNullOrEmpty(output))
                {
                    // Each child of the result root is one entry. Every attribute read below must
                    // be present, because .Value on a missing attribute throws
                    // NullReferenceException.
                    XElement root = XElement.Parse(output);
                    foreach (XElement xItem in root.Elements())
                    {
                        // The conversion also does one periodicity lookup in the database for each
                        // PayPeriod row, so loading time grows with the number of entries.
                        PayRollYearMstTreeViewItem item = GetPayPeriodMstTreeViewItem(xItem, MasterTypeId);
                        _list.Add(item);
                    }
                }
                return _list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Converts one result element into a tree item. Header and Name both come from the Name
        /// attribute. MstId, ParentId, Inactive and GroupId must be numeric, or Convert throws.
        /// FromDate and ToDate are parsed with the current culture's date rules.
        /// </summary>
        public PayRollYearMstTreeViewItem GetPayPeriodMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            PayRollYearMstTreeViewItem item = new PayRollYearMstTreeViewItem();
            // The type Id comes from the caller, not from the XML.
            item.PayPeriodMstData.BaseData.TypeId = mstTypeId;
            item.Header = mstXEle.Attribute("Name").Value;
            item.PayPeriodMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            item.PayPeriodMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            item.PayPeriodMstData.BaseData.Code = mstXEle.Attribute("Code").Value;

            item.PayPeriodMstData.BaseData.Name = mstXEle.Attribute("Name").Value;
            item.PayPeriodMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            item.PayPeriodMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            item.PayPeriodMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            // Elements other than PayPeriod are ignored. An entry without any PayPeriod rows keeps
            // the dates, periodicity and day values the new item was created with.
            if (mstXEle.HasElements)
            {
                foreach (XElement xEle in mstXEle.Elements())
                {
                    if (xEle.Name.ToString() == "PayPeriod")
                    {

                        // Each inner element overwrites the same fields, so when several are
                        // present the last one wins.
                        foreach (XElement childEle in xEle.Elements())
                        {
                            item.PayPeriodMstData.FromDate = Convert.ToDateTime(childEle.Attribute("FromDate").Value);
                            item.PayPeriodMstData.ToDate = Convert.ToDateTime(childEle.Attribute("ToDate").Value);
                            // This is one database lookup per pay period row. The result is then
                            // matched against the periodicity list that backs comboPeriodicity.
                            CommonMstData mst = lh.GetMasterDataFromDataBaseUsingMstId(childEle.Attribute("PeriodicityId").Value);
                            item.PayPeriodMstData.Periodicity = lh.ValidateWithGivenIdAndList(mst, _viewModel._periodicityList);
                            // The Select attribute is stored as ResetBaseDays and Days as
                            // BaseDays, and both must parse as whole numbers.
                            item.PayPeriodMstData.ResetBaseDays = Convert.ToInt32(childEle.Attribute("Select").Value);
                            item.PayPeriodMstData.BaseDays = Convert.ToInt32(childEle.Attribute("Days").Value);

                        }
                    }
                }
            }
            return item;
        }
        #endregion Fetch Data

        #region IMaster Methods

        /// <summary>
        /// Part of IMaster. Changing it affects later requests and new items, but not entries
        /// already in mstTreeViewItemList.
        /// </summary>
        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }

        }

        /// <summary>
        /// Validates the form and then either inserts (editMode false) or updates (editMode true).
        /// When validation fails, nothing is sent and the form keeps its values for correction.
        /// </summary>
        public int SaveMaster()
        {
            if (DoMasterValidation())
            {
                if (!editMode)
                {
                    SaveProcessForTheNewlyCreatedMst();
                }
                else
                {
                    editMode = true;
                    UpdateProcessForTheEditedMst();
                }
            }
            return (int)MasterControlsFlag.MasterWasSavedSuccessfully;
        }
        /// <summary>
        /// Example: a master named "Monthly" with group Id 12 selected gets ParentId 12 and, on
        /// success, is appended to list item 12's children in the tree. With no group selected
        /// (only possible for groups), ParentId stays 0 and the entry goes to the tree root.
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst()
        {
            long parentId = 0;
            // Masters must have a selected group, which EnteredDataIsValid enforces. Its Id
            // becomes the new entry's parent, and 0 means top level.
            if (_viewModel._payPeriodMstData.GroupData.Id > 0)
            {
                parentId = _viewModel._payPeriodMstData.GroupData.Id;
            }
            // Id, ParentId and TypeId are set on the bound data before the request is built from
            // the view model below.
            _viewModel._payPeriodMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._payPeriodMstData.BaseData.ParentId = parentId;
            _viewModel._payPeriodMstData.BaseData.TypeId = MasterTypeId;

            XElement Msts = _viewModel.PrepareXelementData();
            // TransType.SaveData selects the insert mode of the same procedure used for reading.
            string output = dch.GetResultFromDataBase(SPName.GetMstDataMstTree.ToString(), Msts, TransType.SaveData.ToString());

            long newId;
            // Success is a positive new Id returned by the procedure. Any other output leaves the
            // tree and the form unchanged.
            if (long.TryParse(output, out newId) && newId > 0)
            {
                PayRollYearMstTreeViewItem item = new PayRollYearMstTreeViewItem();
                item.PayPeriodMstData.BaseData.TypeId = MasterTypeId;
                item.PayPeriodMstData.BaseData.ParentId = parentId;
                // The tree item takes the Id returned by the database, not the one from
                // ch.GetMasterId.
                item.PayPeriodMstData.BaseData.Id = newId;
                // Name, Code and Description are trimmed, so Code and Description must be non-null
                // here, because Trim on null throws.
                item.Header = _viewModel._payPeriodMstData.BaseData.Name.Trim();
                item.PayPeriodMstData.BaseData.Name = _viewModel._payPeriodMstData.BaseData.Name.Trim();
                item.PayPeriodMstData.BaseData.Code = _viewModel._payPeriodMstData.BaseData.Code.Trim();
                item.PayPeriodMstData.BaseData.Description = _viewModel._payPeriodMstData.BaseData.Description.Trim();
                item.PayPeriodMstData.BaseData.GroupId = _viewModel._payPeriodMstData.BaseData.GroupId;
                item.PayPeriodMstData.Periodicity = _viewModel._payPeriodMstData.Periodicity;
                item.PayPeriodMstData.FromDate = _viewModel._payPeriodMstData.FromDate;
                item.PayPeriodMstData.ToDate = _viewModel._payPeriodMstData.ToDate;
                item.PayPeriodMstData.ResetBaseDays = _viewModel._payPeriodMstData.ResetBaseDays;
                item.PayPeriodMstData.BaseDays = _viewModel._payPeriodMstData.BaseDays;
                // The new entry goes into both the screen list and the session list, so
                // DuplicateMasterExists, which needs the name in both, finds it afterwards.
                mstTreeViewItemList.Add(item);
                LoginUserSession._LoginMstDataList.Add(item.PayPeriodMstData.BaseData);
                // Chooses where the new item is attached: under the selected group's tree item, or
                // at the tree root when no group was chosen.
                if (_viewModel._payPeriodMstData.GroupData.Id > 0)
                {
                    // The selected group must already be in mstTreeViewItemList; [0] throws if it
                    // is not.
                    PayRollYearMstTreeViewItem parentItem = mstTreeViewItemList.Where(x => x.PayPeriodMstData.BaseData.Id.Equals(_viewModel._payPeriodMstData.GroupData.Id)).ToList()[0];
                    (parentItem).Items.Add(item);
                    // A new entry with GroupId 1 is a group. It is shown bold and added to
                    // GroupList at once, so it can be picked as a parent without a reload.
                    if (item.PayPeriodMstData.BaseData.GroupId == 1)
                    {
                        item.FontWeight = FontWeights.Bold;
                        MstType mst = new MstType();
                        mst.Id = newId;
                        mst.Name = item.PayPeriodMstData.BaseData.Name;
                        _viewModel.GroupList.Add(mst);
                        // List<T> raises no change notifications. Resetting ItemsSource to null
                        // and back forces the combo to show the added entry.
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
                    if (item.PayPeriodMstData.BaseData.GroupId == 1)
                    {
                        item.FontWeight = FontWeights.Bold;
                        MstType mst = new MstType();
                        mst.Id = newId;
                        mst.Name = item.PayPeriodMstData.BaseData.Name;
                        _viewModel.GroupList.Add(mst);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                    {
                        item.FontWeight = FontWeights.Normal;
                    }
                    // Only top-level entries are added straight to masterTreeView. Nested ones
                    // were attached to their parent item above.
                    masterTreeView.Items.Add(item);
                }
                if (isMaster)
                {
                    msh.MessageBox(MessageType.OK, "Master Created Successfully.");
                }
                else
                {
                    msh.MessageBox(MessageType.OK, "Group Created Successfully.");
                }
                // The form is reset to the "new master" state after every successful create.
                item.IsSelected = false;
                ClearAllControls();
            }
        }
        /// <summary>
        /// Finds the edited entry by the form's Id, sends the update, and on success copies the
        /// form values onto that same list object. Because the object is also the tree item, the
        /// tree shows the change without a rebuild.
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                // The entry being edited must be in mstTreeViewItemList; [0] throws if it is not.
                PayRollYearMstTreeViewItem item = mstTreeViewItemList.Where(x => x.PayPeriodMstData.BaseData.Id.Equals(_viewModel._payPeriodMstData.BaseData.Id)).ToList()[0];
                // A master takes its parent from the group combo. A group keeps its current
                // parent, because groups are moved through Move, not Edit.
                if (item.PayPeriodMstData.BaseData.GroupId != 1)
                {
                    _viewModel._payPeriodMstData.BaseData.ParentId = _viewModel._payPeriodMstData.GroupData.Id;

                }
                else
                {
                    _viewModel._payPeriodMstData.BaseData.ParentId = item.PayPeriodMstData.BaseData.ParentId;
                }

                XElement Msts = _viewModel.PrepareXelementData();
                // TransType.UpdateData selects the update mode of the procedure.
                string output = dch.GetResultFromDataBase(SPName.GetMstDataMstTree.ToString(), Msts, TransType.UpdateData.ToString());
                // Update, rename, move and inactivate report success with empty output. Any text
                // means the change was refused, and the form stays for correction.
                if (string.IsNullOrEmpty(output))
                {
                    // The copy covers every field except ParentId, which is handled after the move
                    // check below.
                    item.Header = _viewModel._payPeriodMstData.BaseData.Name.Trim();
                    item.PayPeriodMstData.BaseData.Id = _viewModel._payPeriodMstData.BaseData.Id;
                    item.PayPeriodMstData.BaseData.Name = _viewModel._payPeriodMstData.BaseData.Name.Trim();
                    item.PayPeriodMstData.BaseData.Code = _viewModel._payPeriodMstData.BaseData.Code.Trim();
                    item.PayPeriodMstData.BaseData.Description = _viewModel._payPeriodMstData.BaseData.Description.Trim();
                    item.PayPeriodMstData.BaseData.Group = _viewModel._payPeriodMstData.BaseData.Group;
                    item.PayPeriodMstData.BaseData.GroupId = _viewModel._payPeriodMstData.BaseData.GroupId;
                    item.PayPeriodMstData.Periodicity = _viewModel._payPeriodMstData.Periodicity;
                    item.PayPeriodMstData.FromDate = _viewModel._payPeriodMstData.FromDate;
                    item.PayPeriodMstData.ToDate = _viewModel._payPeriodMstData.ToDate;
                    item.PayPeriodMstData.ResetBaseDays = _viewModel._payPeriodMstData.ResetBaseDays;
                    item.PayPeriodMstData.BaseDays = _viewModel._payPeriodMstData.BaseDays;
                    // The copy above leaves item's ParentId untouched, so it still holds the old
                    // parent here. This comparison detects a change of group.
                    if (item.PayPeriodMstData.BaseData.ParentId != _viewModel._payPeriodMstData.BaseData.ParentId)
                    {
                        // Looks up the old parent. When it is not in the list (ParentId 0, top
                        // level), the item is removed from the tree root instead.
                        List<PayRollYearMstTreeViewItem> lst = mstTreeViewItemList.Where(x => x.PayPeriodMstData.BaseData.Id.Equals(item.PayPeriodMstData.BaseData.ParentId)).ToList();
                        if (lst.Count > 0)
                        {
                            // The item is detached from its old parent before being added to the
                            // new one. WPF allows only one parent per item.
                            lst[0].Items.Remove(item);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(item);
                        }
                        // Example: a master moved from group 12 to group 15 is removed from item
                        // 12's children and added to item 15's. If the new group is not in the
                        // list and a group Id is still set, the item is left out of the tree until
                        // the next reload.
                        List<PayRollYearMstTreeViewItem> List = mstTreeViewItemList.Where(x => x.PayPeriodMstData.BaseData.Id.Equals(_viewModel._payPeriodMstData.BaseData.ParentId)).ToList();
                        if (List.Count > 0)
                        {
                            List[0].Items.Add(item);
                        }
                        else
                        {
                            // GroupData Id 0 means no group was chosen, so the item goes to the
                            // tree root.
                            if (_viewModel._payPeriodMstData.GroupData.Id == 0)
                            {
                                masterTreeView.Items.Add(item);
                            }
                        }
                    }
                    if (item.PayPeriodMstData.BaseData.GroupId != 1)
                    {

                        // The list entry gets the new parent only after the tree has been moved,
                        // because the move above relies on the old value.
                        item.PayPeriodMstData.BaseData.ParentId = _viewModel._payPeriodMstData.GroupData.Id;

                    }
                    // The group being edited must be present in GroupList, or [0] throws.
                    if (item.PayPeriodMstData.BaseData.GroupId == 1)
                    {
                        // An edited group's new name is pushed into GroupList, so comboGroup shows
                        // the new name.
                        _viewModel.GroupList.Where(x => x.Id.Equals(item.PayPeriodMstData.BaseData.Id)).ToList()[0].Name = item.PayPeriodMstData.BaseData.Name;
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }


                    if (isMaster)
                    {
                        msh.MessageBox(MessageType.OK, "Master Updated Successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.OK, "Group Updated Successfully.");
                    }
                    // Both flags return to their defaults, so the next save is an insert of a
                    // master.
                    editMode = false;
                    isMaster = true;
                    item.IsSelected = false;
                    ClearAllControls();
                }
                else
                {
                    // A refused update keeps the form filled and editMode still true, so the next
                    // SaveMaster retries the update.
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs the shared configuration routine for this master type and then returns false on
        /// every call.
        /// </summary>
        public bool SaveConfiguration()
        {
            MasterConfigurationHelper mcHelper = new MasterConfigurationHelper();
            mcHelper.ConfigurationInMaster(masterTypeId);
            return false;
        }

        /// <summary>
        /// Resets the form and rebuilds the tree from the in-memory list. Nothing is fetched from
        /// the database, so changes made elsewhere do not appear.
        /// </summary>
        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }
        /// <summary>
        /// Clears the values, the group selection and edit mode, and returns the form to the "new
        /// master" state. The tree is left as it is.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();
            _viewModel._payPeriodMstData.GroupData = null;
            editMode = false;
            ApplyCreateNewMasterData();
        }

        /// <summary>
        /// Clears the bound values and re-enables comboGroup, then moves focus to the name box.
        /// </summary>
        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            comboGroup.IsEnabled = true;
            txtName.Focus();
        }

        /// <summary>
        /// Setting GroupId to the Master value makes EnteredDataIsValid require a group. The star
        /// next to the group label marks that requirement.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            isMaster = true;
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._payPeriodMstData.BaseData.GroupId = (int)GroupEnum.Master;
        }

        /// <summary>
        /// The Group value lets EnteredDataIsValid accept an entry without a parent, so the
        /// mandatory star is cleared.
        /// </summary>
        public void ApplyCreateNewGroupData()
        {
            isMaster = false;
            lblGroupMandatory.Text = string.Empty;
            lblMessage.Text = "Create New Group";
            _viewModel._payPeriodMstData.BaseData.GroupId = (int)GroupEnum.Group;
        }

        /// <summary>
        /// Same steps as RefreshProcess, except editMode is left unchanged. Callers reset it
        /// themselves where needed.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            _viewModel._payPeriodMstData.GroupData = null;
            ApplyCreateNewMasterData();
        }

        /// <summary>
        /// The data checks run first. The user-configured required-field check in wpMaster runs
        /// only when they pass, and both must pass for a save.
        /// </summary>
        private bool DoMasterValidation()
        {
            if (EnteredDataIsValid())
            {
                if (mch.DoUserRequiredHeaderValidation(wpMaster))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The name is checked first. For a master, a group must be chosen and the name must not be
        /// a duplicate. For a group, only the duplicate check applies. A GroupId that is neither
        /// the Master nor the Group value passes on the name check alone.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            try
            {
                // Name must be non-null here. Whitespace-only names are rejected.
                if (!string.IsNullOrEmpty(_viewModel._payPeriodMstData.BaseData.Name.Trim()))
                {
                    if (_viewModel._payPeriodMstData.BaseData.GroupId == (int)GroupEnum.Master)
                    {
                        // Only masters require a group (Id > 0). Groups may be created at top
                        // level.
                        if (_viewModel._payPeriodMstData.GroupData.Id > 0)
                        {
                            if (MasterExists())
                            {
                                return false;
                            }
                            return true;
                        }
                        else
                        {

                            msh.MessageBox(MessageType.OK, "Select Group");
                            comboGroup.Focus();
                            return false;
                        }
                    }
                    else if (_viewModel._payPeriodMstData.BaseData.GroupId == (int)GroupEnum.Group)
                    {
                        if (MasterExists())
                        {
                            return false;
                        }
                    }
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.OK, "Name should not be Empty");
                    txtName.Focus();
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Example: editing "Weekly" and saving it unchanged skips the check. Changing it to
        /// "Monthly" runs DuplicateMasterExists, which reports a clash if another entry is named
        /// "Monthly".
        /// </summary>
        private bool MasterExists()
        {
            bool isExists = false;
            if (!editMode)
            {
                isExists = DuplicateMasterExists();
            }
            else
            {
                // The stored entry is found by the form's Id. If it is missing, no duplicate check
                // runs and the save goes ahead.
                List<PayRollYearMstTreeViewItem> masterItem = mstTreeViewItemList.Where(x => x.PayPeriodMstData.BaseData.Id.Equals(_viewModel._payPeriodMstData.BaseData.Id)).ToList();
                if (masterItem != null && masterItem.Count > 0)
                {
                    // In edit mode the duplicate check runs only when the trimmed name differs
                    // from the stored one. This stops an unchanged entry from matching itself.
                    if (masterItem[0].PayPeriodMstData.BaseData.Name != _viewModel._payPeriodMstData.BaseData.Name.Trim())
                    {
                        isExists = DuplicateMasterExists();
                    }
                }
            }

            return isExists;
        }

        /// <summary>
        /// Compares the entered name with every loaded entry of this screen, inactive ones
        /// included, and with the session list.
        /// </summary>
        private bool DuplicateMasterExists()
        {
            // Matching is case-insensitive and trims the entered name. Example: " Monthly" matches
            // "monthly".
            List<PayRollYearMstTreeViewItem> mstItem = mstTreeViewItemList.Where(x => x.PayPeriodMstData.BaseData.Name.ToLower().Equals(_viewModel._payPeriodMstData.BaseData.Name.ToLower().Trim())).ToList();
            List<CommonMstData> MstFromLogin = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(_viewModel._payPeriodMstData.BaseData.Name.ToLower().Trim())).ToList();
            // A duplicate is reported only when the name is found both in this screen's entries
            // and in the session's master list.
            if (MstFromLogin != null && MstFromLogin.Count > 0 && mstItem != null && mstItem.Count > 0)
            {
                msh.MessageBox(MessageType.OK, "Already Master Exists With this Name in this Master Type.");
                txtName.Focus();
                return true;
            }
            return false;
        }

        #endregion IMaster Methods

        #region TreeView Item Events
        /// <summary>
        /// Asks for confirmation before inactivating the selected entry. Entries that still have
        /// visible children are refused, and with nothing selected the user is asked to select an
        /// entry.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                // Every item in masterTreeView is a PayRollYearMstTreeViewItem, so this cast holds
                // for any selection.
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                // Only leaf entries can be inactivated, which keeps active children from being
                // orphaned under an inactive parent.
                if (!selectedItem.HasItems)
                {
                    if (msh.MessageBox(MessageType.OK, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        // Clears the form first, so it cannot keep editing an entry that is about
                        // to disappear.
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.OK, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(MessageType.OK, "Please Select the Master");
            }
        }
        /// <summary>
        /// Sends the entry's MstId with TransType.Inactive. Empty output means success, and only
        /// then does the entry disappear from the tree and, for a group, from GroupList.
        /// </summary>
        private void InactivationProcess(PayRollYearMstTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem.PayPeriodMstData.BaseData.Id;
                XElement mstData = new XElement("Mst",
                    new XElement("MstData", new XAttribute("MstId", mstId)));
                string result = dch.GetResultFromDataBase(SPName.UpdateMstData.ToString(), mstData, TransType.Inactive.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    // The flag keeps the entry hidden on later reloads. The entry stays in
                    // mstTreeViewItemList, so it can be reactivated without a refetch.
                    selectedItem.PayPeriodMstData.BaseData.Inactive = 1;
                    if (selectedItem.PayPeriodMstData.BaseData.GroupId == 1)
                    {
                        // A group being inactivated must be in GroupList, or [0] throws. Removing
                        // it stops the group from being offered as a parent.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.PayPeriodMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    if (selectedItem.PayPeriodMstData.BaseData.ParentId > 0)
                    {
                        // A nested item's Parent is the TreeViewItem that contains it. Top-level
                        // items belong to masterTreeView itself.
                        PayRollYearMstTreeViewItem parentItem = (PayRollYearMstTreeViewItem)selectedItem.Parent;
                        parentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Show Inactives Masters

        /// <summary>
        /// Public entry point for the "show inactive" action. It also serves as the recursion point
        /// when the window is reopened.
        /// </summary>
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }
        /// <summary>
        /// Resets the form, fetches the inactive entries, and lets the user pick some in a dialog.
        /// The picked entries are reactivated in the database and then shown again by clearing
        /// their flag and rebuilding the tree.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                RefreshProcess();
                XElement inactiveEle = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute("TypeId", MasterTypeId)));
                // The same procedure returns the inactive entries for this type as XML. Empty
                // output means there are none.
                string result = dch.GetResultFromDataBase(SPName.UpdateMstData.ToString(), inactiveEle, TransType.InactiveData.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement inactiveEleFromSql = XElement.Parse(result);
                    // The window is built from the raw XML returned by the procedure and is shown
                    // modally on the next line.
                    ShowInactiveMastersWindow wi = new ShowInactiveMastersWindow(inactiveEleFromSql, MasterTypeId);
                    wi.cwin.ShowDialog();
                    // inactiveClicked means the user chose entries to reactivate. Pressing OK
                    // without choosing reopens the window through recursion.
                    if (wi.inactiveClicked)
                    {
                        List<GarlaRex.ControlFactory.BaseMstTreeViewItem> baseMstTreeItemList = wi.BaseMstTreeViewItemList;
                        if (baseMstTreeItemList != null && baseMstTreeItemList.Count > 0)
                        {
                            MstTreeHelper mtHelper = new MstTreeHelper();
                            // The picked items are turned into one request, and TransType.Active
                            // reactivates them all in a single call.
                            XElement mstXEles = mtHelper.GetXElementByBaseMstTreeViewItemList(baseMstTreeItemList);
                            string output = dch.GetResultFromDataBase(SPName.UpdateMstData.ToString(), mstXEles, TransType.Active.ToString());
                            if (string.IsNullOrEmpty(output))
                            {
                                foreach (GarlaRex.ControlFactory.BaseMstTreeViewItem item in baseMstTreeItemList)
                                {
                                    List<PayRollYearMstTreeViewItem> lst = mstTreeViewItemList.Where(x => x.PayPeriodMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList();
                                    // Each reactivated entry must exist in mstTreeViewItemList.
                                    // Clearing the flag and rebuilding the tree brings it back in
                                    // place under its parent.
                                    lst[0].PayPeriodMstData.BaseData.Inactive = 0;
                                }
                                // The reactivated entries reappear under their original parents
                                // because their ParentId was never changed while they were
                                // inactive.
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
                                // GroupList is rebuilt because reactivated groups must become
                                // selectable again.
                                _viewModel.GroupList = GetGroupList();
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        if (wi.cwin.OKClicked)
                        {
                            // Each reopen runs RefreshProcess and fetches the inactive list again
                            // from the database.
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.OK, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion Show Inactives Masters

        #region New

        /// <summary>
        /// Clears the form, turns edit mode off, and copies the selected entry's name into the
        /// group combo's text. It then opens the group dialog in create mode, because editMode is
        /// false at that point.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.PayPeriodMstData.BaseData.Name;
            }

            GroupCreationORUpdationProcess();
        }
        /// <summary>
        /// Puts the form in the "new master" state and copies the selected entry's name into
        /// comboGroup.Text as a starting parent.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.PayPeriodMstData.BaseData.Name;
            }
        }

        /// <summary>
        /// Deselecting the current entry before opening the dialog means the dialog below receives
        /// no default parent.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }
        /// <summary>
        /// Handles groups through the shared group dialog: with editMode true it edits the selected
        /// group, otherwise it creates one. The dialog's OKClicked and isSaveOrUpdate flags are
        /// read right after it is constructed. Only when both are set is anything copied back into
        /// the tree, the list, the session list and GroupList.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (editMode)
            {
                PayRollYearMstTreeViewItem selectedItem = masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;

                if (selectedItem != null)
                {
                    // Editing a group goes through the shared group dialog. The dialog's result is
                    // copied back onto the tree item only when it reports OK and a save.
                    GarlaRex.Masters.CommonGroupMasterUC commonGroupMasterUc = new GarlaRex.Masters.CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode,new MstType(), selectedItem.PayPeriodMstData.BaseData);

                    if (commonGroupMasterUc.win.OKClicked)
                    {
                        if (commonGroupMasterUc.isSaveOrUpdate)
                        {
                            selectedItem.Header = commonGroupMasterUc._commonMstData.Name.Trim();
                            selectedItem.PayPeriodMstData.BaseData.Name = commonGroupMasterUc._commonMstData.Name.Trim();
                            selectedItem.PayPeriodMstData.BaseData.Code = commonGroupMasterUc._commonMstData.Code.Trim();
                            selectedItem.PayPeriodMstData.BaseData.Description = commonGroupMasterUc._commonMstData.Description.Trim();
                            selectedItem.PayPeriodMstData.BaseData.TypeId = commonGroupMasterUc._commonMstData.TypeId;
                            selectedItem.PayPeriodMstData.BaseData.RoleId = commonGroupMasterUc._commonMstData.RoleId;
                            // A group's Group value is not overwritten from the dialog; only
                            // non-group entries take it.
                            if (selectedItem.PayPeriodMstData.BaseData.GroupId != 1)
                            {
                                selectedItem.PayPeriodMstData.BaseData.Group = commonGroupMasterUc._commonMstData.Group;
                            }
                            selectedItem.PayPeriodMstData.BaseData.GroupId = commonGroupMasterUc._commonMstData.GroupId;

                            // The session master list holds its own entries. The stale one is
                            // swapped for the updated data so duplicate checks see the new name.
                            List<CommonMstData> dataList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(selectedItem.PayPeriodMstData.BaseData.Id)).ToList();
                            if (dataList != null && dataList.Count > 0)
                            {
                                // The stale session entry is removed before the updated BaseData
                                // object is added, so the session list keeps one entry for this
                                // Id.
                                LoginUserSession._LoginMstDataList.Remove(LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(selectedItem.PayPeriodMstData.BaseData.Id)).ToList()[0]);
                                LoginUserSession._LoginMstDataList.Add(selectedItem.PayPeriodMstData.BaseData);
                            }
                            // EditMasterProcess sends only non-master entries here, and such an
                            // entry must be in GroupList or [0] throws.
                            _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.PayPeriodMstData.BaseData.Id)).ToList()[0].Name = selectedItem.PayPeriodMstData.BaseData.Name;
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }
                // Edit mode is cleared whatever the dialog returned, so the next save is an
                // insert.
                editMode = false;
            }
            else
            {
                // Create mode: the dialog may receive a default parent taken from the current
                // selection.
                CommonMstData mstData = new CommonMstData();
                if (masterTreeView.SelectedItem != null)
                {
                    PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                    // A selected group becomes the default parent offered by the dialog.
                    mstData.Group = new ListHelper().GetMstTypeDataByGivenList(selectedItem.PayPeriodMstData.BaseData.Id, _viewModel.GroupList);
                }
                GarlaRex.Masters.CommonGroupMasterUC commonGroupMasterUc = new GarlaRex.Masters.CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode,mstData.Group, new CommonMstData());
                if (commonGroupMasterUc.win.OKClicked)
                {
                    if (commonGroupMasterUc.isSaveOrUpdate)
                    {
                        PayRollYearMstTreeViewItem item = new PayRollYearMstTreeViewItem();
                        item.PayPeriodMstData.BaseData.Name = commonGroupMasterUc._commonMstData.Name;
                        item.PayPeriodMstData.BaseData.Id = commonGroupMasterUc._commonMstData.Id;
                        item.Header = commonGroupMasterUc._commonMstData.Name.Trim();
                        item.PayPeriodMstData.BaseData.TypeId = MasterTypeId;
                        item.PayPeriodMstData.BaseData.ParentId = commonGroupMasterUc._commonMstData.ParentId;
                        item.PayPeriodMstData.BaseData.Code = commonGroupMasterUc._commonMstData.Code.Trim();
                        item.PayPeriodMstData.BaseData.Description = commonGroupMasterUc._commonMstData.Description.Trim();
                        item.PayPeriodMstData.BaseData.GroupId = commonGroupMasterUc._commonMstData.GroupId;
                        item.PayPeriodMstData.BaseData.RoleId = commonGroupMasterUc._commonMstData.RoleId;
                        item.PayPeriodMstData.BaseData.TypeId = commonGroupMasterUc._commonMstData.TypeId;
                        // The new group goes into both lists right away. The dialog has already
                        // saved it, so no request is sent from here.
                        mstTreeViewItemList.Add(item);
                        // A new group is added to the session list too, so DuplicateMasterExists
                        // finds its name afterwards.
                        LoginUserSession._LoginMstDataList.Add(item.PayPeriodMstData.BaseData);
                        item.FontWeight = FontWeights.Bold;
                        // Group Id 0 from the dialog means top level. A parent not found in the
                        // list leaves the new item out of the tree until the next reload.
                        if (commonGroupMasterUc._commonMstData.Group.Id > 0)
                        {
                            List<PayRollYearMstTreeViewItem> lst = mstTreeViewItemList.Where(x => x.PayPeriodMstData.BaseData.Id.Equals(commonGroupMasterUc._commonMstData.Group.Id)).ToList();
                            if (lst != null && lst.Count > 0)
                            {
                                PayRollYearMstTreeViewItem parentItem = lst[0];
                                (parentItem).Items.Add(item);
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(item);
                        }
                        // The new group is offered as a parent straight away through GroupList and
                        // the re-pointed combo.
                        MstType groupMst = new MstType();
                        groupMst.Id = commonGroupMasterUc._commonMstData.Id;
                        groupMst.Name = commonGroupMasterUc._commonMstData.Name;
                        _viewModel.GroupList.Add(groupMst);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
        }
        /// <summary>
        /// Like CreateGroup, but it opens no dialog. It only leaves the form ready for a new master
        /// with no entry selected.
        /// </summary>
        public void CreateMaster()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }


        /// <summary>
        /// Runs the group dialog first and then resets the form to "new master", copying the
        /// still-selected entry's name into the group combo.
        /// </summary>
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
            CreateNewMaster();
        }
        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }
        #endregion New

        #region Edit

        /// <summary>
        /// Opens the selected entry for editing. With nothing selected, it shows a plain WPF
        /// message box rather than the helper's.
        /// </summary>
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                EditMasterProcess();
            }
            else
            {
                MessageBox.Show("Please Select the Master", "msg", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Double-click edits whatever is currently selected. With no selection, EditMasterProcess
        /// does nothing.
        /// </summary>
        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }
        /// <summary>
        /// Masters (GroupId 0) are copied field by field into the bound form and editMode is set,
        /// so the next SaveMaster updates them. Any other GroupId opens the group dialog in edit
        /// mode. GroupData is not set here: masterTreeView_MouseLeftButtonUp fills it when the
        /// entry is clicked.
        /// </summary>
        private void EditMasterProcess()
        {

            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                    editMode = true;

                    PayRollYearMstTreeViewItem selectedItem = masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;
                    // GroupId 0 entries (masters) are edited in the form. Groups open the group
                    // dialog instead.
                    if (selectedItem.PayPeriodMstData.BaseData.GroupId == 0)
                    {
                        isMaster = true;
                        comboGroup.IsEnabled = true;
                        lblGroupMandatory.Text = "*";
                        lblMessage.Text = "Edit Master";
                        // The Id copied here is what UpdateProcessForTheEditedMst uses to find the
                        // list entry again.
                        _viewModel._payPeriodMstData.BaseData.Id = selectedItem.PayPeriodMstData.BaseData.Id;
                        _viewModel._payPeriodMstData.BaseData.TypeId = selectedItem.PayPeriodMstData.BaseData.TypeId;
                        _viewModel._payPeriodMstData.BaseData.Inactive = selectedItem.PayPeriodMstData.BaseData.Inactive;
                        _viewModel._payPeriodMstData.BaseData.Name = selectedItem.PayPeriodMstData.BaseData.Name;
                        _viewModel._payPeriodMstData.BaseData.Code = selectedItem.PayPeriodMstData.BaseData.Code;
                        _viewModel._payPeriodMstData.BaseData.Description = selectedItem.PayPeriodMstData.BaseData.Description;
                        _viewModel._payPeriodMstData.BaseData.GroupId = selectedItem.PayPeriodMstData.BaseData.GroupId;
                        _viewModel._payPeriodMstData.BaseData.ParentId = selectedItem.PayPeriodMstData.BaseData.ParentId;
                        _viewModel._payPeriodMstData.Periodicity = selectedItem.PayPeriodMstData.Periodicity;
                        _viewModel._payPeriodMstData.FromDate = selectedItem.PayPeriodMstData.FromDate;
                        _viewModel._payPeriodMstData.ToDate = selectedItem.PayPeriodMstData.ToDate;
                        _viewModel._payPeriodMstData.ResetBaseDays = selectedItem.PayPeriodMstData.ResetBaseDays;
                        _viewModel._payPeriodMstData.BaseDays = selectedItem.PayPeriodMstData.BaseDays;
                        
                    }
                    else
                    {
                        GroupCreationORUpdationProcess();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion Edit

        #region Move

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }
        /// <summary>
        /// Collects every group the selected entry may move to, leaving out its current parent and
        /// itself. It then shows the move window and, on confirmation, sends the move. With nothing
        /// selected it only shows a message.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();
                // This extra choice has Id 0, meaning "move to the top level". It is offered only
                // to nested groups.
                GarlaRex.ControlFactory.BaseMstTreeViewItem mainItem = new GarlaRex.ControlFactory.BaseMstTreeViewItem(0, "Add this Group as a direct Parent");

                List<GarlaRex.ControlFactory.BaseMstTreeViewItem> baseMstTreeItemList = new List<GarlaRex.ControlFactory.BaseMstTreeViewItem>();
                PayRollYearMstTreeViewItem moveMasterItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                long mstId = moveMasterItem.PayPeriodMstData.BaseData.Id;
                string parentName = string.Empty;
                // Move targets are groups only: top-level groups and, through recursion, the
                // groups nested under them.
                foreach (PayRollYearMstTreeViewItem parentItem in masterTreeView.Items)
                {
                    // Only root entries with GroupId 1 start a walk, so a master sitting at the
                    // root is never offered as a target.
                    if (parentItem.PayPeriodMstData.BaseData.GroupId == 1)
                    {
                        if (parentItem.HasItems)
                        {
                            // The recursion adds nested groups before the group that holds them,
                            // so in the list children come before their parent.
                            AddingMstTreeItemToMstTreeItemList(parentItem, baseMstTreeItemList);
                        }
                        GarlaRex.ControlFactory.BaseMstTreeViewItem item = new GarlaRex.ControlFactory.BaseMstTreeViewItem(0, string.Empty);
                        item.BaseData = parentItem.PayPeriodMstData.BaseData;
                        baseMstTreeItemList.Add(item);
                    }
                }
                // An entry already under a parent cannot pick that same parent again. A nested
                // group also gets the extra "direct parent" option, whose Id 0 means top level.
                if (moveMasterItem.PayPeriodMstData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.PayPeriodMstData.BaseData.GroupId == 1)
                    {
                        baseMstTreeItemList.Add(mainItem);
                    }
                    // An entry with ParentId above 0 sits inside another tree item, so its Parent
                    // is a PayRollYearMstTreeViewItem.
                    parentName = ((PayRollYearMstTreeViewItem)moveMasterItem.Parent).PayPeriodMstData.BaseData.Name;
                    PayRollYearMstTreeViewItem parentItem = (PayRollYearMstTreeViewItem)moveMasterItem.Parent;
                    List<GarlaRex.ControlFactory.BaseMstTreeViewItem> AllList = baseMstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem.PayPeriodMstData.BaseData.Id)).ToList();
                    if (AllList.Count > 0)
                    {
                        baseMstTreeItemList.Remove(AllList[0]);
                    }
                }
                // An entry cannot be its own target.
                List<GarlaRex.ControlFactory.BaseMstTreeViewItem> lst = baseMstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.PayPeriodMstData.BaseData.Id)).ToList();
                if (lst.Count > 0)
                {
                    baseMstTreeItemList.Remove(lst[0]);
                }
                GarlaRex.Helpers.MoveMastersWindow mmw = new GarlaRex.Helpers.MoveMastersWindow(baseMstTreeItemList);
                mmw.txtMasterName.Text = moveMasterItem.PayPeriodMstData.BaseData.Name;
                mmw.txtCurrentParent.Text = parentName;
                // The window is modal. MoveMasterClicked and NewParentBaseMstTreeItem are read
                // only after it closes.
                mmw.cwin.ShowDialog();
                if (mmw.MoveMasterClicked)
                {
                    GarlaRex.ControlFactory.BaseMstTreeViewItem newParentItem = mmw.NewParentBaseMstTreeItem;
                    List<PayRollYearMstTreeViewItem> lst1 = mstTreeViewItemList.Where(x => x.PayPeriodMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    // The top-level option has Id 0 and is not in the list. The empty item then
                    // carries Id 0, which sends the entry to the root.
                    PayRollYearMstTreeViewItem newParentMstTreeItem = new PayRollYearMstTreeViewItem();
                    if (lst1.Count > 0)
                    {
                        newParentMstTreeItem = lst1[0];
                    }

                    if (newParentItem.BaseData.Name == mainItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(mstId, parentName, newParentMstTreeItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(mstId, parentName, newParentMstTreeItem);
                    }
                }
                else
                {
                    // OK without choosing a target reopens the move window.
                    if (mmw.cwin.OKClicked)
                    {
                        // Each reopen runs RefreshProcess and rebuilds the target list from the
                        // current tree.
                        MoveMasterProcess();
                    }
                }
                // Any selection made inside MovingMasterToTheNewSelectedParent is cleared again
                // here once the move has finished.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.OK, "Please Select the Master");
            }
        }
        /// <summary>
        /// Walks the group's visible children depth-first and appends every nested group to the
        /// list. Example: with group G (Id 20) selected, a nested group H whose ParentId is 20 is
        /// skipped, and so is all of H's subtree.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(PayRollYearMstTreeViewItem item, List<GarlaRex.ControlFactory.BaseMstTreeViewItem> mstTreeItemList)
        {
            PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {

                foreach (PayRollYearMstTreeViewItem childItem in item.Items)
                {
                    if (childItem.PayPeriodMstData.BaseData.GroupId == 1)
                    {
                        // Groups that are direct children of the selected entry are skipped
                        // together with their subtrees. This stops a group from being moved
                        // beneath itself.
                        if (childItem.PayPeriodMstData.BaseData.ParentId != selectedItem.PayPeriodMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(childItem, mstTreeItemList);
                            GarlaRex.ControlFactory.BaseMstTreeViewItem childmstTreeItem = new GarlaRex.ControlFactory.BaseMstTreeViewItem(0, string.Empty);
                            childmstTreeItem.BaseData = childItem.PayPeriodMstData.BaseData;
                            mstTreeItemList.Add(childmstTreeItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the new ParentId with TransType.MoveMaster. Only on empty output is the selected
        /// item detached from its old place, attached to the new one, and given the new ParentId in
        /// the list. Exceptions here are shown in a message box instead of being passed on.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, PayRollYearMstTreeViewItem newParentTreeItem)
        {
            try
            {
                XElement mstEle = new XElement("Mst",
                    new XElement("MstData",
                    new XAttribute("MstId", mstId),
                    new XAttribute("ParentId", newParentTreeItem.PayPeriodMstData.BaseData.Id)));
                string output = dch.GetResultFromDataBase(SPName.UpdateMstData.ToString(), mstEle, TransType.MoveMaster.ToString());
                if (string.IsNullOrEmpty(output))
                {
                    PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                    // An empty old parent name means the entry was at top level.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        PayRollYearMstTreeViewItem parentItem = (PayRollYearMstTreeViewItem)selectedItem.Parent;
                        parentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                    if (newParentTreeItem.PayPeriodMstData.BaseData.Id != 0)
                    {
                        // The stored ParentId is kept in step with the tree, so later reloads
                        // rebuild the moved position.
                        mstTreeViewItemList.Where(x => x.PayPeriodMstData.BaseData.Id.Equals(mstId)).ToList()[0].PayPeriodMstData.BaseData.ParentId = newParentTreeItem.PayPeriodMstData.BaseData.Id;
                        (newParentTreeItem).Items.Add(selectedItem);
                    }
                    else
                    {
                        mstTreeViewItemList.Where(x => x.PayPeriodMstData.BaseData.Id.Equals(mstId)).ToList()[0].PayPeriodMstData.BaseData.ParentId = newParentTreeItem.PayPeriodMstData.BaseData.Id;

                        masterTreeView.Items.Add(selectedItem);
                    }
          
                    selectedItem.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
        #endregion Move

        #region Refresh

        /// <summary>
        /// Same steps as Refresh: reset the form and rebuild the tree from memory without a fetch.
        /// </summary>
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }

        #endregion Refresh

        #region Rename

        /// <summary>
        /// F2 on the tree starts a rename of the selected entry.
        /// </summary>
        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                RenameProcess();
            }
        }
        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }
        /// <summary>
        /// Shows the rename window for the selected entry. The new name is checked against the
        /// loaded names, sent to the database, and on success written to the tree header, the list
        /// entry and, for a group, GroupList.
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    RefreshProcess();
                    PayRollYearMstTreeViewItem renamebleItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                    GarlaRex.Helpers.RenameMastersWindow renameMasters = new GarlaRex.Helpers.RenameMastersWindow();
                    long mstId = renamebleItem.PayPeriodMstData.BaseData.Id;
                    string oldName = ((PayRollYearMstTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                    renameMasters.txtCurrentName.Text = oldName.Trim();
                    renameMasters.cwin.ShowDialog();
                    if (renameMasters.renameClicked)
                    {
                        // The new name is checked case-insensitively against every loaded entry,
                        // inactive ones included.
                        List<PayRollYearMstTreeViewItem> alreadyexistsitem = mstTreeViewItemList.Where(x => x.PayPeriodMstData.BaseData.Name.ToLower().Equals(renameMasters.NewName.ToLower().Trim())).ToList();
                        if (alreadyexistsitem != null && alreadyexistsitem.Count > 0)
                        {
                            msh.MessageBox(MessageType.OK, "Already Master exists  with this Name in this Master Type");
                        }
                        else
                        {
                            // Empty output from the rename request means the database accepted the
                            // new name.
                            string output = RenameDataProcess(mstId, renameMasters.NewName);
                            if (string.IsNullOrEmpty(output))
                            {
                                renamebleItem.Header = renameMasters.NewName;
                                renamebleItem.PayPeriodMstData.BaseData.Name = renameMasters.NewName;
                                if (renamebleItem.PayPeriodMstData.BaseData.GroupId == 1)
                                {
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.PayPeriodMstData.BaseData.Id)).ToList()[0].Name = renameMasters.NewName;
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                            else
                            {
                                // A refused rename is reported as a name conflict.
                                msh.MessageBox(MessageType.OK, "Already Master exists  with this Name");
                            }
                        }
                    }
                    else
                    {
                        if (renameMasters.cwin.OKClicked)
                        {
                            // Each reopen runs RefreshProcess again and shows a fresh rename
                            // window.
                            RenameProcess();
                        }
                    }
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(MessageType.OK, "Please Select the Master");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns the procedure's raw output for TransType.Rename. The caller treats empty output
        /// as success and anything else as a name clash.
        /// </summary>
        private string RenameDataProcess(long mstId, string newName)
        {
            try
            {
                XElement mstEle = new XElement("Mst",
                    new XElement("MstData",
                    new XAttribute("MstId", mstId),
                    new XAttribute("Name", newName)));
                return dch.GetResultFromDataBase(SPName.UpdateMstData.ToString(), mstEle, TransType.Rename.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion Renmae

        #region MouseButton Events

        /// <summary>
        /// Sets up the context menu for the selected entry: group items for GroupId 1, master items
        /// otherwise. With no selection the given menu items are collapsed.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                if (selectedItem.PayPeriodMstData.BaseData.GroupId == 1)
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
        /// Points the bound GroupData at the clicked entry's parent, so comboGroup shows it.
        /// EditMasterProcess and the duplicate checks rely on this value being set when an entry is
        /// clicked.
        /// </summary>
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                // The combo is cleared first, so no previous group stays selected when the clicked
                // entry's parent is not in GroupList.
                comboGroup.SelectedIndex = -1;
                if (selectedItem.PayPeriodMstData.BaseData.GroupId == 1)
                {

                    // A group's parent is looked up among groups. A top-level group (ParentId 0)
                    // finds none and leaves the combo empty.
                    List<MstType> parentList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.PayPeriodMstData.BaseData.ParentId)).ToList();
                    if (parentList.Count > 0)
                    {
                        _viewModel._payPeriodMstData.GroupData = parentList[0];
                    }
                }
                else
                {
                    // A master's parent is looked up in GroupList by ParentId. An inactive or
                    // missing parent leaves the combo empty.
                    long parentId = selectedItem.PayPeriodMstData.BaseData.ParentId;
                    List<MstType> lst = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (lst.Count > 0)
                    {
                        _viewModel._payPeriodMstData.GroupData = lst[0];
                    }
                }
            }
        }
        /// <summary>
        /// Blocks any typed text that is not all numeric, so txtDays only takes digits as they are
        /// typed. Pasted text does not raise PreviewTextInput and is not filtered here.
        /// </summary>
        private void txtDays_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !AreAllValidNumericChars(e.Text);
        }

        /// <summary>
        /// Returns false at the first character that is not a Unicode number, and true otherwise.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                // Char.IsNumber accepts any Unicode number, which includes characters such as '½'
                // or '²' as well as '0'–'9'. An empty string passes because the loop never runs.
                if (!Char.IsNumber(c)) return false;
            }

            return true;
        }
        #endregion MouseButton Events
    }
    #endregion
}
