/*
 * Maintains a tree of table master records: it loads every master of its type from a stored
 * procedure as XML, wraps each record in a TableMstTreeViewItem, and nests the items into
 * masterTreeView by ParentId. A form bound to _viewModel._tableMstData creates and edits plain
 * masters, and a group dialog handles groups. Items with GroupId 1 are groups; they are drawn bold
 * and listed in comboGroup through _viewModel.GroupList. Save, update, rename, inactivate,
 * reactivate and move each send an XElement request through dch.GetResultFromDataBase. On success
 * they patch mstTreeViewItemList, the visible tree and GroupList in memory rather than reloading.
 * The editMode flag decides whether SaveMaster inserts or updates: the edit path sets it, and
 * create, refresh and a successful save clear it.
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
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    public partial class Tables : UserControl, IMaster
    {
        /// <summary>
        /// Read through the MasterTypeId property, which supplies the TypeId attribute in the load
        /// and inactive-list requests and in new records.
        /// </summary>
        int masterTypeId;
        #region Variables

        /// <summary>
        /// Owns the bound form data (_tableMstData), the section list and the group list. Every
        /// form, validation and save path reads and writes this one instance.
        /// </summary>
        public TablesViewModel _viewModel;

        /// <summary>
        /// False means SaveMaster inserts a new record, and true means it updates the record whose
        /// Id is held in the view model.
        /// </summary>
        bool editMode = false;

        /// <summary>
        /// The in-memory copy of every loaded master, both active and inactive, in load order. The
        /// tree is rebuilt from this list, and lookups by Id throughout the class search it.
        /// </summary>
        List<TableMstTreeViewItem> mstTreeViewItemList;

        ConfigurationHelper ch;
        DataConnHelper dch;
        MstConfigHelper mch;

        /// <summary>
        /// Holds the last searched text, trimmed, together with the index of the match shown for
        /// it. Pressing search again with the same text steps to the next match.
        /// </summary>
        string searchText = string.Empty;
        int searchCount = 0;
        /// <summary>
        /// Set once in the constructor and never reassigned in this class. Every alert,
        /// confirmation and error report is routed through it.
        /// </summary>
        MSGHelper msh;
        #endregion

        public Tables()
        {
            InitializeComponent();
            masterTypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Tables);
            _viewModel = new TablesViewModel();
            mstTreeViewItemList = new List<TableMstTreeViewItem>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            mch = new MstConfigHelper();
            msh = default(MSGHelper);

            // Sections are loaded first because GetTableMstTreeViewItem receives this list for
            // each record it builds.
            _viewModel.SectionsList = ch.GetMastersListUsingMasterTypeId(LandevelEnums.MstTypeId.TableType);
            mstTreeViewItemList = GetMstTreeViewItemList();

            _viewModel.GroupList = GetGroupList();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);

            // The form fields bind to this object. Edits typed into the form land in
            // _tableMstData, and the save paths read them back from there.
            wpMaster.DataContext = _viewModel._tableMstData;
            comboSection.ItemsSource = _viewModel.SectionsList;
            comboGroup.ItemsSource = _viewModel.GroupList;
            // Receives both the bound data object and wpMaster, so it runs after the data context
            // and combo sources are in place.
            ApplyingScreenConfiguration(masterTypeId);
            // Starts the form in create-new-master mode, with GroupId 0.
            ApplyCreateNewMasterData();
        }

        // for Configuration
        public Tables(bool forConfiguration)
        {
            // Only the layout is built here: _viewModel, the helpers and the tree data stay unset,
            // so this instance's data methods cannot be used.
            InitializeComponent();
            // Tag holds a List<object> whose single element is a List<WrapPanel> containing
            // wpMaster. A configuration caller can reach the header panel through it.
            List<object> obj = new List<object>();
            List<WrapPanel> lstWrapPanel = new List<WrapPanel>();
            lstWrapPanel.Add(wpMaster);
            obj.Add(lstWrapPanel);
            this.Tag = obj;
        }

        /// <summary>
        /// Fetches the screen configuration for this master type and the logged-in user's role. If
        /// the result is null or has no child elements, the form is left unchanged.
        /// </summary>
        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            XElement configData;
            configData = mch.GetScreenConfigurationData(masterTypeId, LoginUserSession._userRoleId);
            if (configData != null && configData.HasElements)
            {
                foreach (XElement element in configData.Elements())
                {
                    // Only elements named Header are applied. Their children configure the fields
                    // in wpMaster, and any other top-level element is ignored.
                    if (element.Name.ToString() == "Header")
                    {
                        List<XElement> headrElements = element.Elements().ToList();
                        mch.GetMasterConfiguration(headrElements, _viewModel._tableMstData, wpMaster);
                    }

                }
            }
        }

        #region Create New Master
        /// <summary>
        /// Turns group items into MstType id/name pairs for comboGroup, in the order of
        /// mstTreeViewItemList. If no item qualifies, the result is an empty list.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            List<MstType> groupListDataGroupBy = new List<MstType>();

            // Only active groups (GroupId 1) feed the group combo.
            List<TableMstTreeViewItem> groupsList = mstTreeViewItemList.Where(x => x.TablesMstData.BaseData.GroupId == 1 && x.TablesMstData.BaseData.Inactive == 0).ToList();

            foreach (TableMstTreeViewItem item in groupsList)
            {
                MstType obj = new MstType();
                obj.Id = item.TablesMstData.BaseData.Id;
                obj.Name = item.TablesMstData.BaseData.Name;
                groupListDataGroupBy.Add(obj);
            }
            return groupListDataGroupBy;
        }
        #endregion

        #region Get MstTreeViewItemList
        /// <summary>
        /// Request shape: &lt;Mst&gt;&lt;MstData TypeId="n"/&gt;&lt;/Mst&gt;, sent with transaction
        /// type GET. Each child element of the returned root becomes one tree item.
        /// </summary>
        private List<TableMstTreeViewItem> GetMstTreeViewItemList()
        {
            List<TableMstTreeViewItem> items = new List<TableMstTreeViewItem>();
            try
            {
                XElement mstelement = new XElement("Mst",
                                         new XElement("MstData", new XAttribute("TypeId", this.MasterTypeId)));

                string resultXml = dch.GetResultFromDataBase(LandevelEnums.SPName.FS_GET_MASTERS_DATA_BY_MASTER_TYPE_ID.ToString(), mstelement, LandevelEnums.TransType.GET.ToString());

                // An empty or null result yields an empty list, and the tree is then left as it
                // was.
                if (!string.IsNullOrEmpty(resultXml))
                {
                    XElement elements = XElement.Parse(resultXml);
                    foreach (XElement element in elements.Elements())
                    {
                        // A child without a TypeId attribute throws here. The catch reports the
                        // error and returns the items built so far.
                        int mstTypeId = Convert.ToInt32(element.Attribute("TypeId").Value);
                        TableMstTreeViewItem item = new MstTreeBindingHelper().GetTableMstTreeViewItem(element, mstTypeId, _viewModel.SectionsList);
                        items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
            return items;
        }
        #endregion

        #region Loading Method
        /// <summary>
        /// With a null or empty list the method returns without clearing, so the tree keeps
        /// whatever it already shows.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<TableMstTreeViewItem> mstTreeViewList)
        {
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewList);
            }
        }
        #endregion

        #region Adding MstTreevieItems to TreeView
        /// <summary>
        /// Rebuilds the visible tree from the flat list. Roots are items whose ParentId is 0, and
        /// each root's subtree is attached through AddingChildItemsToParentTreeViewItem.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<TableMstTreeViewItem> mstTreeViewList)
        {
            try
            {
                // The same item objects are reused on every rebuild. WPF lets an element sit in
                // only one items collection at a time, so old parents are emptied before the items
                // are added again.
                treeView.Items.Clear();
                List<TableMstTreeViewItem> parentChildMapingList = new List<TableMstTreeViewItem>();

                List<TableMstTreeViewItem> parentList = mstTreeViewList.Where(x => x.TablesMstData.BaseData.ParentId.Equals(0)).ToList();

                foreach (TableMstTreeViewItem parentItem in parentList)
                {
                    // An inactive root is skipped together with its whole subtree, because its
                    // children are only looked up from here.
                    if (parentItem.TablesMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        // Children are matched by ParentId against the whole list. For example, a
                        // root with Id 5 receives every item whose ParentId is 5.
                        List<TableMstTreeViewItem> childList = mstTreeViewList.Where(x => x.TablesMstData.BaseData.ParentId.Equals(parentItem.TablesMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }
                        // Groups (GroupId 1) are drawn bold and plain masters normal. The weight
                        // is reapplied on every rebuild.
                        if (parentItem.TablesMstData.BaseData.GroupId == 0)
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

        #region Adding Child Items to Parent
        /// <summary>
        /// Recursive step: for each active child it attaches the child, then finds the child's own
        /// children in the full list and recurses one level deeper. Inactive children are skipped
        /// with all their descendants.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(TableMstTreeViewItem parentItem, List<TableMstTreeViewItem> childList, List<TableMstTreeViewItem> list)
        {
            try
            {
                // Cleared first for the same reason as the root list: the item may still hold
                // children from an earlier build.
                parentItem.Items.Clear();
                foreach (TableMstTreeViewItem item in childList)
                {
                    if (item.TablesMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        List<TableMstTreeViewItem> childItemList = list.Where(x => x.TablesMstData.BaseData.ParentId.Equals(item.TablesMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childItemList, list);
                        }
                        if (item.TablesMstData.BaseData.GroupId == 0)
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
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Preselects the group combo from the clicked node's parent. Both branches look up the
        /// node's ParentId in GroupList and copy the match into GroupData.
        /// </summary>
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                TableMstTreeViewItem selectedItem = (TableMstTreeViewItem)masterTreeView.SelectedItem;

                // The combo is cleared first. If the parent is not a listed group, for example a
                // root with ParentId 0, GroupData keeps its previous value.
                comboGroup.SelectedIndex = -1;
                if (selectedItem.TablesMstData.BaseData.GroupId == 1)
                {
                    // Example: a group with Id 8 under group 4 sets GroupData to group 4, the same
                    // as a master under group 4 would.
                    List<MstType> groupList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.TablesMstData.BaseData.ParentId)).ToList();
                    if (groupList.Count > 0)
                    {
                        _viewModel._tableMstData.GroupData = groupList[0];
                    }
                }

                else
                {
                    long parentId = selectedItem.TablesMstData.BaseData.ParentId;
                    List<MstType> parentItemList = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (parentItemList.Count > 0)
                    {
                        _viewModel._tableMstData.GroupData = parentItemList[0];
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the context menu layout by node kind: group entries for GroupId 1 and master
        /// entries otherwise. With nothing selected, the menu items are collapsed instead.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                TableMstTreeViewItem selectedItem = (TableMstTreeViewItem)masterTreeView.SelectedItem;
                if (selectedItem.TablesMstData.BaseData.GroupId == 1)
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

        #region New Master functionality

        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }
        /// <summary>
        /// Resets the form into create mode. If a node is selected, its name is typed into
        /// comboGroup as the suggested group; this matches a combo entry only when that node is a
        /// listed group.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();

            if (masterTreeView.SelectedItem != null)
            {
                TableMstTreeViewItem selectedItem = (TableMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.TablesMstData.BaseData.Name;
            }
        }

        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }
        /// <summary>
        /// Runs validation, then either inserts or updates depending on editMode. It returns 1 on
        /// every path, so callers learn the outcome only through the messages shown.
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
                    UpdateProcessForTheEditedMst();
                }
            }
            return 1;
        }
        /// <summary>
        /// Checks the form. The name must be non-blank. A plain master (GroupId 0) needs a group
        /// with Id above 0 and a name that is not a duplicate. A group (GroupId 1) needs only the
        /// duplicate check. On failure it focuses the offending control and returns false.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            try
            {
                // If Name is null, Trim throws; the catch reports the error and the method falls
                // through to return false.
                if (!string.IsNullOrEmpty(_viewModel._tableMstData.BaseData.Name.Trim()))
                {
                    if (_viewModel._tableMstData.BaseData.GroupId == 0)
                    {
                        if (_viewModel._tableMstData.GroupData.Id > 0)
                        {
                            if (MasterExists())
                            {
                                txtName.Focus();
                                return false;
                            }
                            return true;
                        }
                        else
                        {
                            msh.MessageBox(LandevelEnums.MessageType.Alert, "Select Group");
                            comboGroup.Focus();
                            return false;
                        }
                    }
                    if (_viewModel._tableMstData.BaseData.GroupId == 1)
                    {
                        if (MasterExists())   //for duplicate GroupName
                        {
                            txtName.Focus();
                            return false;
                        }

                    }
                    // Any GroupId other than 0 or 1 passes without a duplicate check.
                    return true;
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Alert, "Name should not be Empty");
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
        /// The &amp;&amp; short-circuits, so the header field rules from the screen configuration
        /// run only after the name and group checks pass.
        /// </summary>
        private bool DoMasterValidation()
        {
            return EnteredDataIsValid() && mch.DoUserRequiredHeaderValidation(wpMaster);
        }
        private bool MasterExists()
        {
            // Uses the name, TypeId, editMode and Id as they stand in the view model at validation
            // time.
            return new MstHelper().DuplicateMasterExists(_viewModel._tableMstData.BaseData.Name, _viewModel._tableMstData.BaseData.TypeId, editMode, _viewModel._tableMstData.BaseData.Id);
        }

        /// <summary>
        /// Sequence numbers must be unique across all loaded items, inactive ones included. A value
        /// of 0 or less skips the check.
        /// </summary>
        private bool sequenceValidation()
        {
            List<TableMstTreeViewItem> items = new List<TableMstTreeViewItem>();
            if (_viewModel._tableMstData.Sequence > 0)
            {
                // The record itself is excluded by Id. Example: when editing Id 7 with Sequence 3,
                // item 7 is ignored, but an item with Id 9 and Sequence 3 fails the check and is
                // named in the alert.
                items = mstTreeViewItemList.Where(x => x.TablesMstData.Sequence.Equals(_viewModel._tableMstData.Sequence) && !(x.TablesMstData.BaseData.Id == _viewModel._tableMstData.BaseData.Id)).ToList();
                if (items.Count == 0)
                    return true;
                else
                {
                    string tableName = items[0].tablesMstData.BaseData.Name;
                    msh.MessageBox(LandevelEnums.MessageType.Alert, "SequenceNo Already Exist For Size :" + tableName);
                    return false;
                }

            }
            else return true;
        }


        /// <summary>
        /// Inserts a new plain master or group. It sends SINGLE_INSERT and, when the database
        /// returns a positive id, adds the new node to mstTreeViewItemList and to the tree under
        /// its group or at the root.
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst()
        {
            // A parent of 0 means the new record goes to the root.
            long parenttId = 0;
            if (_viewModel._tableMstData.GroupData.Id > 0)
                parenttId = _viewModel._tableMstData.GroupData.Id;

            // The new Id is assigned before sequenceValidation, so that check's self-exclusion
            // compares against this Id. An Id is drawn even if the sequence check then fails.
            _viewModel._tableMstData.BaseData.Id = ch.GetMasterId();
            if (sequenceValidation())
            {
                _viewModel._tableMstData.BaseData.ParentId = parenttId;
                _viewModel._tableMstData.BaseData.TypeId = MasterTypeId;
                XElement xEle = _viewModel.PrepareXelementData(_viewModel.ValidateSectionsData());
                string resultXml = dch.GetResultFromDataBase(LandevelEnums.SPName.FS_GET_MASTERS_DATA_BY_MASTER_TYPE_ID.ToString(), xEle, LandevelEnums.TransType.SINGLE_INSERT.ToString());
                long mstId;
                // The result is read as the new record's id. For example, "42" creates node 42,
                // "0" takes the duplicate branch below, and a non-numeric reply shows nothing.
                bool result = long.TryParse(resultXml, out mstId);
                if (result && mstId > 0)
                {
                    // The node is built from the database id rather than the locally drawn Id, and
                    // string fields are trimmed the same way the update path trims them.
                    TableMstTreeViewItem newItem = new TableMstTreeViewItem(mstId, _viewModel._tableMstData.BaseData.Name.Trim());

                    newItem.TablesMstData.BaseData.TypeId = MasterTypeId;
                    newItem.TablesMstData.BaseData.ParentId = parenttId;
                    newItem.TablesMstData.BaseData.Code = _viewModel._tableMstData.BaseData.Code.Trim();
                    newItem.TablesMstData.BaseData.Description = _viewModel._tableMstData.BaseData.Description.Trim();
                    newItem.TablesMstData.BaseData.GroupId = _viewModel._tableMstData.BaseData.GroupId;
                    newItem.TablesMstData.BaseData.RoleId = _viewModel._tableMstData.BaseData.RoleId;
                    newItem.TablesMstData.Sections = _viewModel._tableMstData.Sections;
                    newItem.TablesMstData.IsTemporaryTable = _viewModel._tableMstData.IsTemporaryTable;
                    newItem.TablesMstData.Sequence = _viewModel._tableMstData.Sequence;
                    mstTreeViewItemList.Add(newItem);
                    if (_viewModel._tableMstData.GroupData.Id > 0)
                    {
                        // The new node is attached straight under the visible group node, so no
                        // reload is needed.
                        TableMstTreeViewItem selectedItem = mstTreeViewItemList.Where(x => x.TablesMstData.BaseData.Id.Equals(_viewModel._tableMstData.GroupData.Id)).ToList()[0];
                        selectedItem.Items.Add(newItem);
                        // A new group also joins GroupList so that it can be picked as a parent
                        // right away.
                        if (newItem.TablesMstData.BaseData.GroupId == 1)
                        {
                            newItem.FontWeight = FontWeights.Bold;
                            MstType groupItem = new MstType();
                            groupItem.Id = mstId;
                            groupItem.Name = newItem.TablesMstData.BaseData.Name;
                            _viewModel.GroupList.Add(groupItem);
                            // Assigning the same list reference again would not refresh the combo,
                            // so the source is cleared first and then set back.
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                        else
                            newItem.FontWeight = FontWeights.Normal;
                    }
                    else
                    {
                        newItem.FontWeight = FontWeights.Normal;
                        masterTreeView.Items.Add(newItem);

                    }

                    msh.MessageBox(LandevelEnums.MessageType.Alert, "Master Created Successfully.");

                    // Deselects the node and resets the form so the next save is treated as a
                    // fresh insert.
                    newItem.IsSelected = false;
                    ClearAllControls();
                }
                else if (result && mstId == 0)
                {
                    // A result of 0 asks the database for validation details with the same
                    // request. Each returned element's MstId overwrites mstId, so the last element
                    // decides.
                    string msg = dch.GetResultFromDataBase(LandevelEnums.SPName.FS_MST_GET_MASTER_BY_MASTER_ID.ToString(), xEle, LandevelEnums.TransType.VALIDATION.ToString());
                    if (!string.IsNullOrEmpty(msg))
                    {
                        XElement messageXml = XElement.Parse(msg);
                        foreach (XElement element in messageXml.Elements())
                        {
                            mstId = Convert.ToInt32(element.Attribute("MstId").Value);
                        }
                        if (mstId > 0)
                        {
                            msh.MessageBox(LandevelEnums.MessageType.Information, "Master Already Exists.");
                        }
                    }
                    else
                    {
                        // An empty validation reply produces no message; focus simply returns to
                        // the name box.
                        txtName.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Updates the record being edited, which is found by Id in mstTreeViewItemList. It sends
        /// UPDATE, treats an empty result as success, copies the form values onto the node, and
        /// moves the node if its parent changed.
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                TableMstTreeViewItem selectedItem = mstTreeViewItemList.Where(x => x.TablesMstData.BaseData.Id.Equals(_viewModel._tableMstData.BaseData.Id)).ToList()[0];
                // A plain master's parent comes from the chosen group, while a group keeps the
                // parent it already has.
                if (!(selectedItem.TablesMstData.BaseData.GroupId == 1))
                {
                    _viewModel._tableMstData.BaseData.ParentId = _viewModel._tableMstData.GroupData.Id;
                }
                else
                {
                    _viewModel._tableMstData.BaseData.ParentId = selectedItem.TablesMstData.BaseData.ParentId;
                }

                if (sequenceValidation())
                {

                    XElement xEle = _viewModel.PrepareXelementData(_viewModel.ValidateSectionsData());
                    string result = dch.GetResultFromDataBase(LandevelEnums.SPName.FS_GET_MASTERS_DATA_BY_MASTER_TYPE_ID.ToString(), xEle, LandevelEnums.TransType.UPDATE.ToString());
                    // A non-empty result is treated as a failure: nothing is copied, editMode
                    // stays true and the name box gets focus.
                    if (string.IsNullOrEmpty(result))
                    {

                        selectedItem.Header = _viewModel._tableMstData.BaseData.Name.Trim();
                        selectedItem.TablesMstData.BaseData.Name = _viewModel._tableMstData.BaseData.Name.Trim();
                        selectedItem.TablesMstData.BaseData.Code = _viewModel._tableMstData.BaseData.Code.Trim();
                        selectedItem.TablesMstData.BaseData.Description = _viewModel._tableMstData.BaseData.Description.Trim();
                        selectedItem.TablesMstData.BaseData.Group = _viewModel._tableMstData.BaseData.Group;
                        selectedItem.TablesMstData.BaseData.GroupId = _viewModel._tableMstData.BaseData.GroupId;
                        selectedItem.TablesMstData.BaseData.RoleId = _viewModel._tableMstData.BaseData.RoleId;
                        selectedItem.TablesMstData.Sections = _viewModel._tableMstData.Sections;
                        selectedItem.TablesMstData.IsTemporaryTable = _viewModel._tableMstData.IsTemporaryTable;
                        selectedItem.TablesMstData.Sequence = _viewModel._tableMstData.Sequence;
                        #region master moving while updation in master changing the parent
                        if (!selectedItem.TablesMstData.BaseData.ParentId.Equals(_viewModel._tableMstData.BaseData.ParentId))
                        {
                            List<TableMstTreeViewItem> listParentItems = mstTreeViewItemList.Where(x => x.TablesMstData.BaseData.Id.Equals(selectedItem.TablesMstData.BaseData.ParentId)).ToList();
                            if (listParentItems.Count > 0)
                            {
                                listParentItems[0].Items.Remove(selectedItem);
                            }
                            else
                            {
                                // An old parent that is not in the list, such as ParentId 0, means
                                // the node was at the root.
                                masterTreeView.Items.Remove(selectedItem);
                            }

                            List<TableMstTreeViewItem> newParents = mstTreeViewItemList.Where(x => x.TablesMstData.BaseData.Id.Equals(_viewModel._tableMstData.BaseData.ParentId)).ToList();
                            if (newParents.Count > 0)
                            {
                                newParents[0].Items.Add(selectedItem);
                            }
                            else if (_viewModel._tableMstData.GroupData.Id == 0)
                            {
                                masterTreeView.Items.Add(selectedItem);
                            }
                        }
                        #endregion
                        #region master moving while updation in master changing the Group
                        if (!(selectedItem.TablesMstData.BaseData.GroupId == 1))
                        {
                            selectedItem.TablesMstData.BaseData.ParentId = _viewModel._tableMstData.GroupData.Id;
                        }
                        #endregion
                        msh.MessageBox(LandevelEnums.MessageType.Alert, "Master Updated Successfully.");
                        editMode = false;
                        selectedItem.IsSelected = false;
                        ClearAllControls();
                    }
                    else
                    {
                        txtName.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }
        #endregion
        #region Configuration Functionality
        /// <summary>
        /// Delegates to the configuration helper for this master type and returns false regardless.
        /// </summary>
        public bool SaveConfiguration()
        {
            new MasterConfigurationHelper().ConfigurationInMaster(masterTypeId);
            return false;
        }
        #endregion

        #region Edit Master
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {

                EditMasterProcess();

            }
            else
            {
                // Uses the WPF MessageBox directly here, while the other alerts in this class go
                // through msh.
                MessageBox.Show("Please Select the Master", "msg", MessageBoxButton.OK);
            }
        }

        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }
        /// <summary>
        /// Enters edit mode for the selected node. A plain master's fields are copied into the
        /// bound view model, so the form shows them; a group goes to the group dialog.
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                    // Set after ClearAndFocus so that a later SaveMaster takes the update path.
                    editMode = true;
                    TableMstTreeViewItem selectedItem = (masterTreeView.SelectedItem as TableMstTreeViewItem);
                    if (selectedItem.TablesMstData.BaseData.GroupId == 0)
                    {
                        comboGroup.IsEnabled = true;
                        lblGroupMandatory.Text = "*";
                        lblMessage.Text = "Edit Master";
                        // ParentId, RoleId and GroupData are not copied here.
                        // UpdateProcessForTheEditedMst derives the new ParentId from GroupData.
                        _viewModel._tableMstData.BaseData.Id = selectedItem.TablesMstData.BaseData.Id;
                        _viewModel._tableMstData.BaseData.TypeId = selectedItem.TablesMstData.BaseData.TypeId;
                        _viewModel._tableMstData.BaseData.Inactive = selectedItem.TablesMstData.BaseData.Inactive;
                        _viewModel._tableMstData.BaseData.Name = selectedItem.TablesMstData.BaseData.Name;
                        _viewModel._tableMstData.BaseData.Code = selectedItem.TablesMstData.BaseData.Code;
                        _viewModel._tableMstData.BaseData.Description = selectedItem.TablesMstData.BaseData.Description;
                        _viewModel._tableMstData.BaseData.GroupId = selectedItem.TablesMstData.BaseData.GroupId;
                        _viewModel._tableMstData.Sections = selectedItem.TablesMstData.Sections;
                        _viewModel._tableMstData.IsTemporaryTable = selectedItem.TablesMstData.IsTemporaryTable;
                        _viewModel._tableMstData.Sequence = selectedItem.TablesMstData.Sequence;

                    }
                    else
                    {
                        GroupCreationORUpdationProcess();

                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }
        #endregion
        #region New Group Functionality

        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }
        /// <summary>
        /// Clears the form, leaves edit mode and suggests the selected node's name as the group.
        /// With editMode false, GroupCreationORUpdationProcess opens the creation dialog.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;
            if (masterTreeView.SelectedItem != null)
            {
                TableMstTreeViewItem selectedItem = (TableMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.TablesMstData.BaseData.Name;
            }

            GroupCreationORUpdationProcess();
        }

        #endregion
        #region Rename Master Functionality

        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }


        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                RenameProcess();
            }
        }
        /// <summary>
        /// Renames the selected node through a dialog. It checks for duplicates, sends RENAME, and
        /// on an empty result updates the header, the stored name and the matching GroupList entry.
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    // Resets the form and editMode first. The tree selection is not touched, so
                    // the node read on the next line is still the one selected.
                    RefreshProcess();
                    TableMstTreeViewItem renamebleItem = (TableMstTreeViewItem)masterTreeView.SelectedItem;
                    RenameMastersWindow win = new RenameMastersWindow();
                    long mstId = renamebleItem.TablesMstData.BaseData.Id;
                    string currentName = ((TableMstTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                    win.txtCurrentName.Text = currentName.Trim();
                    win.cwin.ShowDialog();

                    if (win.renameClicked)
                    {

                        // Passes editMode as true with the node's own Id, together with the new
                        // name and the node's type.
                        if (!new MstHelper().DuplicateMasterExists(win.NewName, renamebleItem.TablesMstData.BaseData.TypeId, true, renamebleItem.TablesMstData.BaseData.Id))
                        {

                            string result = RenameDataProcess(mstId, win.NewName);
                            if (string.IsNullOrEmpty(result))
                            {
                                renamebleItem.Header = win.NewName;
                                renamebleItem.TablesMstData.BaseData.Name = win.NewName;
                                if (renamebleItem.TablesMstData.BaseData.GroupId == 1)
                                {
                                    // Only groups appear in GroupList. The rebinding makes
                                    // comboGroup show the new name.
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.TablesMstData.BaseData.Id)).ToList()[0].Name = win.NewName;
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }
                    }
                    else
                    {
                        // If the dialog returns with OKClicked but not renameClicked, it is opened
                        // again by calling this method recursively.
                        if (win.cwin.OKClicked)
                        {
                            RenameProcess();
                        }
                    }

                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Alert, "Please Select the Master");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Request shape: &lt;Mst&gt;&lt;MstData MstId Name/&gt;&lt;/Mst&gt;, sent as RENAME. The
        /// database result is returned as-is, and RenameProcess treats an empty string as success.
        /// </summary>
        private string RenameDataProcess(long mstId, string newName)
        {
            try
            {
                XElement mstelement = new XElement("Mst",
                                         new XElement("MstData",
                                                      new XAttribute("MstId", mstId),
                                                      new XAttribute("Name", newName))
                                       );
                return dch.GetResultFromDataBase(LandevelEnums.SPName.FS_MST_GET_MASTER_BY_MASTER_ID.ToString(), mstelement, LandevelEnums.TransType.RENAME.ToString());
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
            return string.Empty;
        }
        #endregion
        #region Inactive Process
        /// <summary>
        /// Only nodes with no children in the tree may be inactivated. HasItems counts only the
        /// children currently shown, and inactive children are never added to the tree.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                TableMstTreeViewItem selectedItem = (TableMstTreeViewItem)masterTreeView.SelectedItem;
                if (!selectedItem.HasItems)
                {
                    if (msh.MessageBox(LandevelEnums.MessageType.Alert, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        // Clears the form and editMode before the request, so a record that was
                        // open for editing is dropped from the form.
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Alert, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Alert, "Please Select the Master");
            }
        }
        /// <summary>
        /// Sends INACTIVE for the node's Id. On an empty result the node is marked Inactive 1 in
        /// memory and detached from the tree.
        /// </summary>
        private void InactivationProcess(TableMstTreeViewItem selectedItem)
        {
            try
            {
                long Id = selectedItem.TablesMstData.BaseData.Id;
                XElement mstelement = new XElement("Mst",
                                        new XElement("MstData",
                                                    new XAttribute("MstId", Id)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.FS_MST_GET_MASTER_BY_MASTER_ID.ToString(), mstelement, LandevelEnums.TransType.INACTIVE.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    // The node stays in mstTreeViewItemList, so later rebuilds skip it and
                    // reactivation can find it by Id.
                    selectedItem.TablesMstData.BaseData.Inactive = 1;
                    if (selectedItem.TablesMstData.BaseData.GroupId == 1)
                    {
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.TablesMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    // A positive ParentId means the node sits under a visible parent node;
                    // otherwise it is removed from the root.
                    if (selectedItem.TablesMstData.BaseData.ParentId > 0)
                    {
                        TableMstTreeViewItem parentItem = (TableMstTreeViewItem)selectedItem.Parent;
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
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }

        }
        #endregion
        #region Move Master Functionality

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }
        /// <summary>
        /// Offers the groups the selected node can move to, then applies the choice. Targets are
        /// root-level groups and the groups nested under them, minus the node's current parent and
        /// the node itself.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();
                // Id 0 follows the ParentId convention for the root. The placeholder is offered
                // only to nested groups.
                BaseMstTreeViewItem newBaseItem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                List<BaseMstTreeViewItem> groupedBaseMstTreeViewItemList = new List<BaseMstTreeViewItem>();


                TableMstTreeViewItem moveMasterItem = (TableMstTreeViewItem)masterTreeView.SelectedItem;
                long movingMstId = moveMasterItem.TablesMstData.BaseData.Id;
                string currentParentItemName = string.Empty;
                // Only root nodes that are groups are scanned. A plain master at the root
                // contributes no targets and is not searched below.
                foreach (TableMstTreeViewItem item in masterTreeView.Items)
                {
                    if (item.TablesMstData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            // Nested groups are collected before their root group is added, so
                            // deeper groups come first in the list.
                            AddingMstTreeItemToMstTreeItemList(item, groupedBaseMstTreeViewItemList);
                        }
                        BaseMstTreeViewItem newBaseItemList = new BaseMstTreeViewItem(0, string.Empty);
                        newBaseItemList.BaseData = item.TablesMstData.BaseData;
                        groupedBaseMstTreeViewItemList.Add(newBaseItemList);
                    }
                }
                // A node at the root has no current parent to exclude, and its parent name stays
                // empty. MovingMasterToTheNewSelectedParent reads that empty name as coming from
                // the root.
                if (moveMasterItem.TablesMstData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.TablesMstData.BaseData.GroupId == 1)
                    {
                        groupedBaseMstTreeViewItemList.Add(newBaseItem);
                    }
                    currentParentItemName = ((TableMstTreeViewItem)moveMasterItem.Parent).TablesMstData.BaseData.Name;
                    TableMstTreeViewItem parentItem = (TableMstTreeViewItem)moveMasterItem.Parent;
                    List<BaseMstTreeViewItem> parentItemList = groupedBaseMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(parentItem.TablesMstData.BaseData.Id)).ToList();

                    if (parentItemList.Count > 0)
                    {
                        groupedBaseMstTreeViewItemList.Remove(parentItemList[0]);
                    }
                }

                // The moving node cannot be its own target.
                List<BaseMstTreeViewItem> selectedIyemList = groupedBaseMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.TablesMstData.BaseData.Id)).ToList();
                if (selectedIyemList.Count > 0)
                {
                    groupedBaseMstTreeViewItemList.Remove(selectedIyemList[0]);
                }
                MoveMastersWindow win = new MoveMastersWindow(groupedBaseMstTreeViewItemList);
                win.txtMasterName.Text = moveMasterItem.TablesMstData.BaseData.Name;
                win.txtCurrentParent.Text = currentParentItemName;
                win.cwin.ShowDialog();
                if (win.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = win.NewParentBaseMstTreeItem;

                    // The placeholder's Id 0 matches no item, so newParenTreetItem stays the blank
                    // item with Id 0, which means the root.
                    List<TableMstTreeViewItem> newParentItemList = mstTreeViewItemList.Where(x => x.TablesMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    TableMstTreeViewItem newParenTreetItem = new TableMstTreeViewItem(0, string.Empty);

                    if (newParentItemList.Count > 0)
                    {
                        newParenTreetItem = newParentItemList[0];
                    }
                    // Both branches make the same call. The root-or-group choice is carried by
                    // newParenTreetItem's Id.
                    if (newParentItem.BaseData.Name == newBaseItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(movingMstId, currentParentItemName, newParenTreetItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(movingMstId, currentParentItemName, newParenTreetItem);
                    }
                }
                else
                {
                    // If the dialog returns with OKClicked but not MoveMasterClicked, it is opened
                    // again.
                    if (win.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }
                // Clears the selection after the dialog.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Alert, "Please Select the Master");
            }
        }
        /// <summary>
        /// Recursively gathers the groups below item. It skips any group whose ParentId is the
        /// selected node's Id, along with everything under it. Example: when moving group 4 with
        /// child group 8, group 8 and its subtree are not offered, so no descendant of the moving
        /// node is listed.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(TableMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            TableMstTreeViewItem selectedItem = (TableMstTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (TableMstTreeViewItem treItem in item.Items)
                {

                    if (treItem.TablesMstData.BaseData.GroupId == 1)
                    {
                        if (!(treItem.TablesMstData.BaseData.ParentId == selectedItem.TablesMstData.BaseData.Id))
                        {
                            AddingMstTreeItemToMstTreeItemList(treItem, mstTreeItemList);
                            BaseMstTreeViewItem newItem = new BaseMstTreeViewItem(0, string.Empty);
                            newItem.BaseData = treItem.TablesMstData.BaseData;
                            mstTreeItemList.Add(newItem);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sends MOVE with the new ParentId, which is 0 for the root. On an empty result it
        /// detaches the selected node from its old place, records the new ParentId in
        /// mstTreeViewItemList and attaches the node under the new parent or at the root.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, TableMstTreeViewItem newParentTreeItem)
        {
            try
            {
                XElement mstelement = new XElement("Mst",
                                        new XElement("MstData",
                                                        new XAttribute("MstId", mstId),
                                                        new XAttribute("ParentId", newParentTreeItem.TablesMstData.BaseData.Id)));
                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.FS_MST_GET_MASTER_BY_MASTER_ID.ToString(), mstelement, LandevelEnums.TransType.MOVE.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    // The dialog does not change the selection, so the selected node is still the
                    // one being moved.
                    TableMstTreeViewItem movingItem = (TableMstTreeViewItem)masterTreeView.SelectedItem;

                    // An empty old parent name marks a node that sat at the root.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        TableMstTreeViewItem oldParentTreeItem = (TableMstTreeViewItem)movingItem.Parent;
                        ((TableMstTreeViewItem)oldParentTreeItem).Items.Remove(movingItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(movingItem);
                    }
                    if (newParentTreeItem.TablesMstData.BaseData.Id != 0)
                    {
                        // Both branches write the same ParentId; they differ only in where the
                        // node is attached.
                        mstTreeViewItemList.Where(x => x.TablesMstData.BaseData.Id.Equals(mstId)).ToList()[0].TablesMstData.BaseData.ParentId = newParentTreeItem.TablesMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(movingItem);
                    }
                    else
                    {
                        mstTreeViewItemList.Where(x => x.TablesMstData.BaseData.Id.Equals(mstId)).ToList()[0].TablesMstData.BaseData.ParentId = newParentTreeItem.TablesMstData.BaseData.Id;
                        masterTreeView.Items.Add(movingItem);
                    }
                    // Reselects the moved node, and MoveMasterProcess then deselects it on return.
                    movingItem.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        #endregion
        #region Refresh
        /// <summary>
        /// Resets the form to create mode, clears GroupData, editMode and the search text. It
        /// neither reloads from the database nor rebuilds the tree; callers that need that do it
        /// themselves.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();
            _viewModel._tableMstData.GroupData = null;
            editMode = false;

            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
        }

        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            // Rebuilds the tree from the in-memory list, not from the database.
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }
        #endregion
        #region Initialize Method
        /// <summary>
        /// GroupId 0 marks the form as a plain master, which makes EnteredDataIsValid require a
        /// group.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {

            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._tableMstData.BaseData.GroupId = 0;
        }
        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }
        #endregion
        #region Clear and Focus Process
        /// <summary>
        /// Clears the view model values and the section choice, re-enables the group combo and
        /// focuses the name box.
        /// </summary>
        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            comboGroup.IsEnabled = true;
            comboSection.SelectedIndex = -1;
            txtName.Focus();
        }

        /// <summary>
        /// Same reset as RefreshProcess except that editMode is left untouched. The save paths
        /// clear editMode separately.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            _viewModel._tableMstData.GroupData = null;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
        }
        #endregion

        #region InActive Masters

        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }
        /// <summary>
        /// Lists inactive masters of this type (GET_INACTIVE) in a dialog. The chosen ones are
        /// reactivated with ACTIVE, marked Inactive 0 in memory, and the tree and group list are
        /// rebuilt from memory.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                RefreshProcess();
                XElement mstelement = new XElement("Mst",
                                        new XElement("MstData",
                                                        new XAttribute("TypeId", this.MasterTypeId)));

                string resultXml = dch.GetResultFromDataBase(LandevelEnums.SPName.FS_MST_GET_MASTER_BY_MASTER_ID.ToString(), mstelement, LandevelEnums.TransType.GET_INACTIVE.ToString());
                if (!string.IsNullOrEmpty(resultXml))
                {
                    XElement elements = XElement.Parse(resultXml);
                    ShowInactiveMastersWindow win = new ShowInactiveMastersWindow(elements, MasterTypeId);

                    win.cwin.ShowDialog();

                    if (win.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> items = win.BaseMstTreeViewItemList;
                        if (items != null && items.Count > 0)
                        {
                            // The request body for the chosen items is built by MstTreeHelper from
                            // the dialog's list.
                            XElement mstElements = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(items);
                            string actionResult = dch.GetResultFromDataBase(LandevelEnums.SPName.FS_MST_GET_MASTER_BY_MASTER_ID.ToString(), mstElements, LandevelEnums.TransType.ACTIVE.ToString());

                            if (string.IsNullOrEmpty(actionResult))
                            {
                                foreach (BaseMstTreeViewItem item in items)
                                {
                                    // Each reactivated Id must already be in mstTreeViewItemList,
                                    // as it is for a record inactivated in this session; otherwise
                                    // the indexer throws and the catch reports the error.
                                    mstTreeViewItemList.Where(x => x.TablesMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].TablesMstData.BaseData.Inactive = 0;
                                }
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);

                                // GroupList is rebuilt from scratch, so reactivated groups return
                                // to the combo.
                                _viewModel.GroupList = GetGroupList();
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        // If the dialog returns with OKClicked but not inactiveClicked, the list
                        // is fetched and shown again.
                        if (win.cwin.OKClicked)
                        {
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Alert, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }
        #endregion
        #region Create New Group
        /// <summary>
        /// Resets the form and deselects the node so the dialog starts with no preselected parent
        /// group. RefreshProcess leaves editMode false, so the creation path is taken.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                TableMstTreeViewItem selectedItem = (TableMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }
        #endregion
        #region Create New Master
        /// <summary>
        /// Resets the form and deselects the node so a new plain master starts with no suggested
        /// group.
        /// </summary>
        public void CreateMaster()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                TableMstTreeViewItem selectedItem = (TableMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }

        private void TablesUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }
        #endregion

        #region Group Creation & Updation Method
        /// <summary>
        /// Bridges the group dialog to the tree; no database call is made here. OKClicked is read
        /// straight after the dialog's constructor, so that constructor must return only after the
        /// user closes it. When OKClicked and isSaveOrUpdate are both set, the dialog's
        /// _commonMstData is mirrored into the tree and GroupList.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (editMode)
            {
                TableMstTreeViewItem selectedItem = (masterTreeView.SelectedItem as TableMstTreeViewItem);
                if (selectedItem != null)
                {
                    // In edit mode the dialog receives the node's current BaseData and an empty
                    // MstType.
                    CommonGroupMasterUC win = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(),selectedItem.TablesMstData.BaseData);
                    if (win.win.OKClicked)
                    {
                        #region Updation Process
                        if (win.isSaveOrUpdate)
                        {
                            selectedItem.Header = win._commonMstData.Name.Trim();
                            selectedItem.TablesMstData.BaseData.Name = win._commonMstData.Name.Trim();
                            selectedItem.TablesMstData.BaseData.Code = win._commonMstData.Code.Trim();
                            selectedItem.TablesMstData.BaseData.Description = win._commonMstData.Description.Trim();
                            selectedItem.TablesMstData.BaseData.TypeId = win._commonMstData.TypeId;
                            selectedItem.TablesMstData.BaseData.RoleId = win._commonMstData.RoleId;
                            if (!(selectedItem.TablesMstData.BaseData.GroupId == 1))
                            {
                                selectedItem.TablesMstData.BaseData.Group = win._commonMstData.Group;
                            }
                            selectedItem.TablesMstData.BaseData.GroupId = win._commonMstData.GroupId;

                            // The edited node is expected to be a group in GroupList; its combo
                            // entry is renamed to match.
                            _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.TablesMstData.BaseData.Id)).ToList()[0].Name = selectedItem.TablesMstData.BaseData.Name;

                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                        #endregion
                    }
                }
                // editMode is cleared whether or not the dialog was confirmed.
                editMode = false;
            }
            else
            {
                CommonMstData selectedMstItem = new CommonMstData();

                if (masterTreeView.SelectedItem != null)
                {
                    TableMstTreeViewItem selectedItem = (TableMstTreeViewItem)masterTreeView.SelectedItem;
                    // Preselects the selected node as the parent when it is a listed group.
                    selectedMstItem.Group = new ListHelper().GetMstTypeDataByGivenList(selectedItem.TablesMstData.BaseData.Id, _viewModel.GroupList);
                }
                CommonGroupMasterUC win = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, selectedMstItem.Group, new CommonMstData());
                if (win.win.OKClicked)
                {
                    #region Group Creation Mechanism
                    if (win.isSaveOrUpdate)
                    {
                        // The new node takes the Id that the dialog returns in _commonMstData.
                        TableMstTreeViewItem newBaseMstItem = new TableMstTreeViewItem(win._commonMstData.Id, win._commonMstData.Name.Trim());
                        newBaseMstItem.TablesMstData.BaseData.TypeId = MasterTypeId; 
                        newBaseMstItem.TablesMstData.BaseData.ParentId = win._commonMstData.ParentId;
                        newBaseMstItem.TablesMstData.BaseData.Code = win._commonMstData.Code.Trim();
                        newBaseMstItem.TablesMstData.BaseData.Description = win._commonMstData.Description.Trim();
                        newBaseMstItem.TablesMstData.BaseData.GroupId = win._commonMstData.GroupId;
                        newBaseMstItem.TablesMstData.BaseData.RoleId = win._commonMstData.RoleId;
                     
                        mstTreeViewItemList.Add(newBaseMstItem);
                        newBaseMstItem.FontWeight = FontWeights.Bold;
                        // A parent Id above 0 nests the new group under that node. If the node is
                        // not found, the group stays only in the list and appears under its parent
                        // at the next rebuild.
                        if (win._commonMstData.Group.Id > 0)
                        {
                            List<TableMstTreeViewItem> list = mstTreeViewItemList.Where(x => x.TablesMstData.BaseData.Id.Equals(win._commonMstData.Group.Id)).ToList();
                            if (list != null && list.Count > 0)
                            {
                                TableMstTreeViewItem selected = mstTreeViewItemList.Where(x => x.TablesMstData.BaseData.Id.Equals(win._commonMstData.Group.Id)).ToList()[0];
                                selected.Items.Add(newBaseMstItem);
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(newBaseMstItem);
                        }

                        MstType groupItem = new MstType();
                        groupItem.Id = win._commonMstData.Id;
                        groupItem.Name = win._commonMstData.Name;
                        _viewModel.GroupList.Add(groupItem);

                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
                #endregion
            }
        }
        #endregion

        #region Searching for Node
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }
        /// <summary>
        /// Case-insensitive substring search over every item in mstTreeViewItemList, whether or not
        /// it is shown. Repeating the same text steps through the matches in list order.
        /// </summary>
        public void SearchTheMaster()
        {
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                List<TableMstTreeViewItem> searchedItemList = mstTreeViewItemList.Where(x => x.TablesMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();

                if (searchedItemList.Count > 0)
                {
                    // Example: "tab" with 3 matches selects index 0, then 1, then 2, and the
                    // fourth search wraps back to 0. Changing the text restarts at 0.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount++;
                    }
                    else
                    {
                        searchCount = 0;
                    }

                    if (searchCount >= searchedItemList.Count)
                    {
                        searchCount = 0;
                    }

                    SelectTheSearchItem(searchedItemList[searchCount]);
                    // Stored trimmed; the comparison above lower-cases both sides.
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Alert, "No matching names were found.");
                    if (masterTreeView.SelectedItem != null)
                    {
                        TableMstTreeViewItem tstItem = (TableMstTreeViewItem)masterTreeView.SelectedItem;
                        tstItem.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Alert, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    TableMstTreeViewItem selItem = (TableMstTreeViewItem)masterTreeView.SelectedItem;
                    selItem.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Selects the match, expands its ancestors and gives focus back to the search box, so
        /// pressing Enter again moves to the next match.
        /// </summary>
        public void SelectTheSearchItem(TableMstTreeViewItem searchItem)
        {
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem);
            searchItem.Focus();
            txtSearch.Focus();
        }

        public void SelectedItemParent(TableMstTreeViewItem item)
        {
            List<TableMstTreeViewItem> parentList = mstTreeViewItemList.Where(x => x.TablesMstData.BaseData.Id.Equals(item.TablesMstData.BaseData.ParentId)).ToList();
            if (parentList != null && parentList.Count > 0)
            {
                List<TableMstTreeViewItem> grandParentList = mstTreeViewItemList.Where(x => x.TablesMstData.BaseData.Id.Equals(parentList[0].TablesMstData.BaseData.ParentId)).ToList();
                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }
                if (grandParentList.Count > 0)
                {
                    SelectedItemParent(parentList[0]);
                }
            }
        }

        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                SearchTheMaster();
            }
        }
        #endregion

        #region Preview For Sequence

        /// <summary>
        /// Rejects typed text containing any non-numeric character. Char.IsNumber also accepts
        /// other Unicode numeric characters, not just the digits 0-9.
        /// </summary>
        private void txtSequence_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !AreAllValidNumericChars(e.Text);
        }

        /// <summary>
        /// Returns true for an empty string, because the loop never runs.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                if (!Char.IsNumber(c)) return false;
            }
            return true;
        }
        #endregion


    }
}
