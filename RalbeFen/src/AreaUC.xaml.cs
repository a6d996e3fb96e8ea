/*
 * Area master maintenance screen: it builds a flat list of tree items from one database call,
 * arranges that list into a parent/child TreeView, and lets the user create, edit, rename, move,
 * inactivate and reactivate entries through a bound view model and dialog windows. The flat list
 * mstTreeViewItemList is shared state. The visible tree holds the same item objects, so changing
 * an item's data changes both, and search, move, update and refresh read from the list rather than
 * querying again. Records whose GroupId is 1 act as groups: they fill the group combo box, are
 * shown bold and can be offered as parents. The editMode flag is set when an existing record is
 * opened for editing and cleared by the create and refresh paths; SaveMaster reads it to choose
 * between insert and update.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class AreaUC : UserControl, TalleTor.Rules.IMaster
    {
        /// <summary>
        /// Type id sent with the tree load and inactive-list requests and stamped on newly saved
        /// records; the main constructor sets it from MstTypeId.Area, while the configuration
        /// constructor leaves it at 0.
        /// </summary>
        int masterTypeId;
        /// <summary>
        /// Holds the bound record (_areaMstData) plus the city and group lists; wpMaster's
        /// DataContext is _areaMstData, so assigning or clearing its fields is what changes the
        /// form.
        /// </summary>
        AreaMstViewModel _viewModel;
        /// <summary>
        /// Flat list of every tree item loaded from the database or added since; the tree is
        /// rebuilt from it, and lookups by Id for move, update, search and reactivation go through
        /// it.
        /// </summary>
        List<EducationManagementTreeViewItem> mstTreeViewItemList;
        TrailVersionHelper tvh;
        MSGHelper msh;
        ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// True only after EditMasterProcess opens an existing record; SaveMaster then updates
        /// instead of inserting, and MasterExists passes it to the duplicate check.
        /// </summary>
        bool editMode = false;
        
        //for Search Begin
        string searchText = string.Empty;
        /// <summary>
        /// Index into the current match list; together with searchText it lets repeated searches
        /// for the same text step through the matches one after another.
        /// </summary>
        int searchCount = 0;
        //for Search End

        public AreaUC()
        {
            InitializeComponent();

            ch = new ConfigurationHelper();        
            // The enum value converted to int is the type id sent with the tree load request and
            // stamped on new records.
            masterTypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Area);
            _viewModel = new AreaMstViewModel();
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            mstTreeViewItemList = new List<EducationManagementTreeViewItem>();

            // Order matters here: cities must be loaded before the tree list, because
            // GetAreaMstTreeViewItem resolves each record's CityId against _viewModel.CityList,
            // and the group list is derived from the tree list, so it is built only after the
            // load.
            ApplyComboBoxesItemSources();

            mstTreeViewItemList = GetMstTreeViewItemList();
            _viewModel.GroupList = GetGroupList();
            this.comboGroup.ItemsSource = _viewModel.GroupList;

            // Builds the visible tree from the flat list; when the list is empty the call does
            // nothing.
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);

            // Binding the panel to the record object rather than the view model means the form
            // fields read and write _areaMstData directly.
            this.wpMaster.DataContext = _viewModel._areaMstData;
            // Starts the form in create mode: mandatory marker shown, "Create New Master" label,
            // and GroupId reset to 0.
            ApplyCreateNewMasterData();

            // Focus is set on Loaded rather than here, once the control has been loaded.
            this.Loaded += AreaUC_Loaded;
        }

        private void AreaUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Puts the cursor in the name box so typing can start at once.
            this.txtName.Focus();
        }

        /// <summary>
        /// Configuration-only constructor: it builds the controls and fills Tag, but creates no
        /// helpers and loads no data, so fields such as dch, msh, ch and _viewModel stay null and
        /// the data methods cannot run on an instance made this way.
        /// </summary>
        public AreaUC(bool forConfiguration)
        {
            InitializeComponent();

            //Configurating Tag  begin hint:To Check Duplicate Control, process with controlFactory
            List<Object> objectList = new List<object>();
            List<WrapPanel> parentControls = new List<WrapPanel>();

            parentControls.Add(this.wpMaster);
            objectList.Add(parentControls);
            // Tag holds a one-element list whose element is itself a list containing wpMaster.
            this.Tag = objectList;
            //Configurating Tag  end hint:To Check Duplicate Control, process with controlFactory
        }

        /// <summary>
        /// hint: Bring all Educational Masters based on our need
        /// </summary>
        /// <returns>collection of TreeViewItem with mst info and parent and child items </returns>
        private List<EducationManagementTreeViewItem> GetMstTreeViewItemList()
        {
            // Collects the records in reply order; the result may be partial if a later record
            // fails to parse.
            List<EducationManagementTreeViewItem> mstTreeViewList = new List<EducationManagementTreeViewItem>();

            try
            {
                // The request has the shape <Mst><MstData TypeId="..."/></Mst>; the stored
                // procedure name and the transaction type together choose the query.
                XElement mstEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));

                // The reply is an XML string; a null or empty reply is treated as no records.
                string masterInfoXEle = dch.GetResultFromDataBase(SPName.GetAreaMasterInformations.ToString(), mstEle, TransType.GetMasterTreeView.ToString());

                // A null or empty reply yields an empty list rather than an error.
                if (!string.IsNullOrEmpty(masterInfoXEle))
                {
                    XElement masterXEle = XElement.Parse(masterInfoXEle);

                    // Each direct child of the reply root is one record whose attributes are read
                    // by GetAreaMstTreeViewItem.
                    foreach (var mstXEle in masterXEle.Elements())
                    {
                        int mstTypeId = Convert.ToInt32(mstXEle.Attribute("TypeId").Value);

                        //NOTE: For Area Masters only Implemented Logic begin
                        EducationManagementTreeViewItem mstTreeViewItem = GetAreaMstTreeViewItem(mstXEle, mstTypeId);
                        mstTreeViewList.Add(mstTreeViewItem);
                        //NOTE: For Area Masters only Implemented Logic end
                    }
                }
            }
            catch (Exception msg)
            {
                // Any exception, such as a parse error or a missing required attribute in one
                // record, is shown as a message, and the records added before it are still
                // returned.
                msh.MessageBox(MessageType.Error, msg.Message);
            }

            return mstTreeViewList;
        }

        /// <summary>
        /// for Area Masters we are Implementing Specific logic for Area  begin
        /// eg. City
        /// </summary>
        /// <param name="mstXEle">as single Element f Area Master</param>
        /// <param name="mstTypeId">MstTypeId</param>
        /// <returns>EducationManagementTreeViewItem of Area Master</returns>
        public EducationManagementTreeViewItem GetAreaMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            // Maps one record element onto a new tree item. Name, MstId, ParentId, Code,
            // Description, Inactive and GroupId must be present, because .Value on a missing
            // attribute throws; RoleId alone is optional. The caller's catch reports any such
            // exception.
            EducationManagementTreeViewItem mstTreeViewItem = new EducationManagementTreeViewItem();

            // The header shown in the tree and BaseData.Name start out equal; rename and update
            // keep them together afterwards.
            mstTreeViewItem.Header = mstXEle.Attribute("Name").Value;
            mstTreeViewItem.AreaMstData.BaseData.Name = mstXEle.Attribute("Name").Value;
            mstTreeViewItem.AreaMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            mstTreeViewItem.AreaMstData.BaseData.TypeId = mstTypeId;
            mstTreeViewItem.AreaMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            mstTreeViewItem.AreaMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            mstTreeViewItem.AreaMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            mstTreeViewItem.AreaMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            mstTreeViewItem.AreaMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);

            // RoleId is read only when the attribute exists; otherwise it keeps the default the
            // new item gives it.
            if (mstXEle.Attribute("RoleId") != null)
                mstTreeViewItem.AreaMstData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);

            //for Area 
            if (mstXEle.HasElements)
            {
                // Descends two levels below the record element and reads CityId from each element
                // found there. Each assignment overwrites City, so when several such elements
                // exist the last one wins.
                foreach (var areaXEle in mstXEle.Elements().Elements())
                {
                    // The city is looked up in _viewModel.CityList, so ApplyComboBoxesItemSources
                    // must have run first.
                    mstTreeViewItem.AreaMstData.City = new ListHelper().GetCommonMstDataByGivenList(areaXEle.Attribute("CityId").Value,_viewModel.CityList);               
                }
            }

            return mstTreeViewItem;
        }
        //for Area Masters we are Implementing Specific logic for Area  end

        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        /// <summary>
        /// Loads the city list from configuration by type and binds it to the city combo. It must
        /// run before the tree load, because each record resolves its city against this list.
        /// </summary>
        private void ApplyComboBoxesItemSources()
        {
            _viewModel.CityList = ch.GetMastersListUsingMasterTypeId(MstTypeId.City);
            this.comboCity.ItemsSource = _viewModel.CityList;
        }

        /// <summary>
        /// Derives the group combo's entries from the flat list. Only records with GroupId 1 and
        /// Inactive 0 qualify, and each entry carries just Id and Name. For example, records {Id 5,
        /// GroupId 1, Inactive 0}, {Id 6, GroupId 1, Inactive 1} and {Id 7, GroupId 0} produce a
        /// single entry, Id 5.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            List<MstType> groupList = new List<MstType>();

            List<EducationManagementTreeViewItem> filteredTreeViewItemList = mstTreeViewItemList.Where(x => x.AreaMstData.BaseData.GroupId == 1 && x.AreaMstData.BaseData.Inactive == 0).ToList();
            foreach (EducationManagementTreeViewItem item in filteredTreeViewItemList)
            {
                MstType mstTreeViewItem = new MstType();
                mstTreeViewItem.Id = item.AreaMstData.BaseData.Id;
                mstTreeViewItem.Name = item.AreaMstData.BaseData.Name;

                groupList.Add(mstTreeViewItem);
            }

            return groupList;
        }

        /// <summary>
        /// Resets the labels and the record kind for a new entry. Setting GroupId to 0 makes the
        /// next save a plain record, and EnteredDataIsValid then requires a group to be chosen.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            lblGroupMandatory.Text = "*";//to Avoid the * Sign Removing

            // The label tells the user that the next save inserts rather than updates.
            lblMessage.Text = "Create New Master";

            //to Clear the Previous Selected Mst's GroupId 
            _viewModel._areaMstData.BaseData.GroupId = 0;
        }

        /// <summary>
        /// Delegates only when the list is non-null and has items, so an empty list leaves whatever
        /// the tree already shows.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<EducationManagementTreeViewItem> mstTreeViewList)
        {
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewList);
            }
        }

        /// <summary>
        /// Roots are records with ParentId 0. Each active root is added, its descendants are
        /// attached recursively, and its font weight is set from GroupId. An inactive root is
        /// skipped together with its whole subtree, because children are only reached through a
        /// parent that was added.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<EducationManagementTreeViewItem> mstTreeViewList)
        {
            try
            {
                //For Refreshing When User comes from Configuration 
                treeView.Items.Clear();

                //Getting Parents
                List<EducationManagementTreeViewItem> parentList = mstTreeViewList.Where(x => x.AreaMstData.BaseData.ParentId.Equals(0)).ToList();

                // Clearing the tree first matters: the same item objects may already be attached
                // from an earlier load, and a WPF element can belong to only one items collection
                // at a time.
                foreach (var parentItem in parentList)
                {
                    if (parentItem.AreaMstData.BaseData.Inactive == 0)
                    {
                        // The flat-list object itself is placed in the tree, so later changes to
                        // its data show on this node.
                        treeView.Items.Add(parentItem);

                        //Getting Child Based on their Parent'sId
                        List<EducationManagementTreeViewItem> childList = mstTreeViewList.Where(x => x.AreaMstData.BaseData.ParentId.Equals(parentItem.AreaMstData.BaseData.Id)).ToList();

                        if (childList != null && childList.Count > 0)
                        {
                            // Descendants are found in the full flat list, so depth is not limited
                            // to two levels.
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }

                        // GroupId 0 is shown in normal weight; any non-zero GroupId is shown bold.
                        if (parentItem.AreaMstData.BaseData.GroupId == 0)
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
            catch (Exception msg)
            {
                msh.MessageBox(MessageType.Error, msg.Message);
            }
        }

        /// <summary>
        /// Recursive step: each active child is attached under parentItem, then that child's own
        /// children are looked up in the full list and attached beneath it. For example, A (Id 1,
        /// ParentId 0), B (Id 2, ParentId 1) and C (Id 3, ParentId 2) give A &gt; B &gt; C.
        /// Inactive children and everything below them are left out.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(EducationManagementTreeViewItem parentItem, List<EducationManagementTreeViewItem> childList, List<EducationManagementTreeViewItem> list)
        {
            try
            {
                //For Refreshing When User comes from Configuration
                parentItem.Items.Clear();

                // The parent's Items are cleared first, so children from an earlier build are
                // detached before they are added again.
                foreach (var item in childList)
                {
                    if (item.AreaMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);

                        // Children are matched by ParentId against this child's Id, searching the
                        // whole list each time.
                        List<EducationManagementTreeViewItem> childOfChildList = list.Where(x => x.AreaMstData.BaseData.ParentId.Equals(item.AreaMstData.BaseData.Id)).ToList();

                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childOfChildList, list);
                        }

                        // Same weight rule as for roots: GroupId 0 is normal, anything else bold.
                        if (item.AreaMstData.BaseData.GroupId == 0)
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
            catch (Exception msg)
            {
                msh.MessageBox(MessageType.Error, msg.Message);
            }
        }

        #region ContextMenuButtons
        /// <summary>
        /// Shows the context menu and has ContextMenuHelper configure it for a group (GroupId 1) or
        /// for a plain record; when nothing is selected, the menu items are collapsed instead.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;

                // The selection is cast directly, so every tree node must be an
                // EducationManagementTreeViewItem.
                EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                if (item.AreaMstData.BaseData.GroupId == 1)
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
        #endregion

        #region EDITMASTER
        /// <summary>
        /// Pre-fills the bound group choice from the clicked record's parent. Both branches look up
        /// the record's ParentId in GroupList, so groups and plain records are handled the same
        /// way; a root (ParentId 0) or a parent outside GroupList leaves GroupData unchanged.
        /// </summary>
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;

                // Clearing the combo index first drops the earlier selection before the bound
                // GroupData is replaced.
                comboGroup.SelectedIndex = -1;

                if (selectedItem.AreaMstData.BaseData.GroupId == 1)
                {
                    List<MstType> grpList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.AreaMstData.BaseData.ParentId)).ToList();

                    if (grpList.Count > 0)
                    {
                        _viewModel._areaMstData.GroupData = grpList[0];
                    }
                }
                else
                {
                    long parentId = selectedItem.AreaMstData.BaseData.ParentId;
                    List<MstType> grpList = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();

                    if (grpList.Count > 0)
                    {
                        _viewModel._areaMstData.GroupData = grpList[0];
                    }
                }
            }
        }

        /// <summary>
        /// A double click opens the selected record for editing, either inline or in the group
        /// dialog.
        /// </summary>
        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }

        /// <summary>
        /// 1)if slected item is group  then we will process in a separate window
        /// where we can edit and save with selected group information
        /// 2)if selected item is master we will fill the existing information
        /// in new UserControl if user clicks OK after viewing/edit the Information
        /// existing treeview item will be replaced with new Info
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    // Clears the form first so that no field from a previous record remains.
                    ClearAndFocus();

                    // Set before the branch, so the group path below also sees editMode true and
                    // opens the group dialog in update mode.
                    editMode = true;

                    EducationManagementTreeViewItem selectedItem = masterTreeView.SelectedItem as EducationManagementTreeViewItem;

                    // Plain records (GroupId 0) are edited inline: their fields are copied into
                    // the bound record, so the form shows them and the next SaveMaster updates by
                    // this Id. Any other GroupId goes to the group dialog.
                    if (selectedItem.AreaMstData.BaseData.GroupId == 0)
                    {
                        // The group combo is enabled so the user can move the record to another
                        // group while editing it.
                        comboGroup.IsEnabled = true;

                        lblGroupMandatory.Text = "*";

                        lblMessage.Text = "Edit Master";

                        //Binding the Values from the Tree view
                        _viewModel._areaMstData.BaseData.Id = selectedItem.AreaMstData.BaseData.Id;
                        _viewModel._areaMstData.BaseData.TypeId = selectedItem.AreaMstData.BaseData.TypeId;
                        _viewModel._areaMstData.BaseData.Inactive = selectedItem.AreaMstData.BaseData.Inactive;
                        _viewModel._areaMstData.BaseData.Name = selectedItem.AreaMstData.BaseData.Name;
                        _viewModel._areaMstData.BaseData.Code = selectedItem.AreaMstData.BaseData.Code;
                        _viewModel._areaMstData.BaseData.Description = selectedItem.AreaMstData.BaseData.Description;
                        _viewModel._areaMstData.BaseData.GroupId = selectedItem.AreaMstData.BaseData.GroupId;
                        // City is assigned from the tree item; it is not looked up again.
                        _viewModel._areaMstData.City=selectedItem.AreaMstData.City;
                    }
                    else
                    {
                        GroupCreationORUpdationProcess();
                    }
                }
            }
            catch (Exception msg)
            {
                msh.MessageBox(MessageType.Error, msg.Message);
            }
        }

        #endregion EDITMASTER

        #region CREATE
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Leads to GroupCreationORUpdationProcess in create mode, since CreateNewGroup clears
            // editMode first.
            CreateNewGroup();
        }

        /// <summary>
        /// Puts the form into create mode; when a node is selected, its name is written into the
        /// group combo's text. The steps match CreateNewMaster.
        /// </summary>
        public void CreateMaster()
        {
            ClearAndFocus();

            editMode = false;

            ApplyCreateNewMasterData();

            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                this.comboGroup.Text = item.AreaMstData.BaseData.Name;
            }
        }
        /// <summary>
        /// Clears editMode so that GroupCreationORUpdationProcess takes its create branch. Unlike
        /// CreateNewMaster, it does not call ApplyCreateNewMasterData and it opens the group dialog
        /// instead of using the inline form.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();

            editMode = false;

            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                this.comboGroup.Text = item.AreaMstData.BaseData.Name;
            }

            GroupCreationORUpdationProcess();
        }
        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }
        /// <summary>
        /// Form-based creation: resets the form and, when a node is selected, shows that node's
        /// name in the group combo text.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();

            editMode = false;

            ApplyCreateNewMasterData();

            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                this.comboGroup.Text = item.AreaMstData.BaseData.Name;
            }
        }
        #endregion CREATE

        /// <summary>
        /// Editing requires a selection; this message box is the plain WPF one, not the msh helper.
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

        #region Inactive Master or Group
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                // Only leaf nodes may be inactivated. HasItems counts the tree's current children,
                // and inactive children are never attached, so a node whose children are all
                // inactive counts as a leaf.
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                //NOTE:Any Child Masters Exists to the selected Master begin
                if (!(selectedItem.HasItems))
                {
                    if (msh.MessageBox(MessageType.Confirmation, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        // selectedItem was captured before RefreshProcess, so resetting the form
                        // cannot change which node gets inactivated.
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Confirmation, "Do not Inactive the Master,Because Child Masters are there");
                }
                //NOTE:Any Child Masters Exists to the selected Master end 
            }
            else
            {
                msh.MessageBox(MessageType.Confirmation, "Please Select the Master");
            }
        }

        /// <summary>
        /// After selecting active master then clicking the inactive
        /// In the Database Inactive value will be updated for selected Master
        /// based on IsActive Value ,master will be Show or hidden from the tree view
        /// </summary>
        private void InactivationProcess(EducationManagementTreeViewItem selectedItem)
        {
            try
            {
                // Only the Id goes to the database; the rest of the record is not sent.
                long mstId = selectedItem.AreaMstData.BaseData.Id;

                // An empty reply counts as success; any other reply leaves the tree and lists as
                // they were.
                XElement mstEle = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", mstId)));
                string resultOfInactivation = dch.GetResultFromDataBase(SPName.GetMasterInformations.ToString(), mstEle, TransType.Inactive.ToString());

                if (string.IsNullOrEmpty(resultOfInactivation))
                {
                    // The flag is set on the shared object that is also in mstTreeViewItemList, so
                    // any later rebuild of the tree skips this record.
                    selectedItem.AreaMstData.BaseData.Inactive = 1;

                    //Removing the inactive Group from Group List 
                    if (selectedItem.AreaMstData.BaseData.GroupId == 1)
                    {
                        // Removes the group's entry so it can no longer be chosen as a parent; the
                        // matching entry is taken by Id.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.AreaMstData.BaseData.Id)).ToList()[0]);

                        // The combo source is set to null and back because a plain List raises no
                        // change notifications, so the combo would otherwise keep showing the
                        // removed entry.
                        this.comboGroup.ItemsSource = null;
                        this.comboGroup.ItemsSource = _viewModel.GroupList;
                    }

                    //unselected master remove from treeview
                    if (selectedItem.AreaMstData.BaseData.ParentId > 0)
                    {
                        EducationManagementTreeViewItem parent = (EducationManagementTreeViewItem)selectedItem.Parent;

                        parent.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                }
            }
            catch (Exception msg)
            {
                msh.MessageBox(MessageType.Error, msg.Message);
            }
        }

        #endregion Inactive Master


        #region Move Master

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }


        /// <summary>
        ///1)NOTE: Any selction of master item  in treeview must refresh all controls not only in transport
        ///2)select master from transport Tree view and click Change group ,grouop tree view will appear
        ///3)user select the parent from new tree and click save,master will appear under selected parent
        ///4)inital parent of the master will be removed
        /// </summary>
        private void MoveMasterProcess()
        {
            // The move works on the current tree selection, which must still be set when the
            // helper methods below run.
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();

                // Id 0 in this placeholder stands for "no parent". It is offered only when the
                // item being moved is a nested group.
                BaseMstTreeViewItem directParent = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                List<BaseMstTreeViewItem> moveMasterParentList = new List<BaseMstTreeViewItem>();
                EducationManagementTreeViewItem moveMasterItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                long moveMasterItemId = moveMasterItem.AreaMstData.BaseData.Id;
                string oldFatherGroup = string.Empty;

                // Candidate parents are groups only: each root group plus, through
                // AddingMstTreeItemToMstTreeItemList, the nested groups below it. Descendants are
                // added before their ancestor, so each root's part of the list runs bottom-up.
                // Root records that are not groups, and anything below them, are not searched.
                foreach (EducationManagementTreeViewItem item in masterTreeView.Items)
                {
                    if (item.AreaMstData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, moveMasterParentList);
                        }

                        BaseMstTreeViewItem mstTreeItemList = new BaseMstTreeViewItem(0, string.Empty);
                        mstTreeItemList.BaseData = item.AreaMstData.BaseData;
                        moveMasterParentList.Add(mstTreeItemList);
                    }
                }

                // For a nested item, its current parent is shown as the current parent and removed
                // from the candidates. A root item keeps oldFatherGroup empty, which
                // MovingMasterToTheNewSelectedParent later reads as "was at the root".
                if (moveMasterItem.AreaMstData.BaseData.ParentId > 0)
                {
                    //for Direct Father
                    if (moveMasterItem.AreaMstData.BaseData.GroupId == 1)
                    {
                        moveMasterParentList.Add(directParent);
                    }

                    //for OldFatherGroup
                    oldFatherGroup = ((EducationManagementTreeViewItem)moveMasterItem.Parent).AreaMstData.BaseData.Name;

                    // The parent is cast from the WPF Parent property, so the item must actually
                    // be attached under another tree item.
                    EducationManagementTreeViewItem parentItem = (EducationManagementTreeViewItem)moveMasterItem.Parent;
                    List<BaseMstTreeViewItem> filMstTreeList = moveMasterParentList.Where(x => x.BaseData.Id.Equals(parentItem.AreaMstData.BaseData.Id)).ToList();

                    if (filMstTreeList.Count > 0)
                    {
                        moveMasterParentList.Remove(filMstTreeList[0]);
                    }
                }

                // The moved item itself is removed too, so a group cannot be chosen as its own
                // parent.
                List<BaseMstTreeViewItem> filMastTreeList = moveMasterParentList.Where(x => x.BaseData.Id.Equals(moveMasterItem.AreaMstData.BaseData.Id)).ToList();
                if (filMastTreeList.Count > 0)
                {
                    moveMasterParentList.Remove(filMastTreeList[0]);
                }

                // The window gets the candidate list, and its text boxes show the moved item's
                // name and its current parent's name.
                MoveMastersWindow mstWin = new MoveMastersWindow(moveMasterParentList);
                mstWin.txtMasterName.Text = moveMasterItem.AreaMstData.BaseData.Name;
                mstWin.txtCurrentParent.Text = oldFatherGroup;

                // ShowDialog blocks until the window closes; MoveMasterClicked then tells whether
                // a new parent was confirmed.
                mstWin.cwin.ShowDialog();
                if (mstWin.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = mstWin.NewParentBaseMstTreeItem;

                    // The chosen candidate is resolved to its flat-list item by Id. For the
                    // "direct parent" placeholder (Id 0) nothing matches, so a blank new item is
                    // passed on, and the move method treats a BaseData Id of 0 as the tree root.
                    List<EducationManagementTreeViewItem> filteredParentList = mstTreeViewItemList.Where(x => x.AreaMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();

                    EducationManagementTreeViewItem newParentMstTreeViewItem = new EducationManagementTreeViewItem();
                    newParentMstTreeViewItem.Header = string.Empty;

                    if (filteredParentList.Count > 0)
                    {
                        newParentMstTreeViewItem = filteredParentList[0];
                    }

                    if (newParentItem.BaseData.Name == directParent.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterItemId, oldFatherGroup, newParentMstTreeViewItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterItemId, oldFatherGroup, newParentMstTreeViewItem);
                    }
                }
                else
                {
                    // When the window reports OK but no move was confirmed, the whole process runs
                    // again and the window reopens with a freshly built candidate list.
                    if (mstWin.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }

                // The node is deselected afterwards, so any following action needs a new
                // selection.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Confirmation, "Please Select the Master");
            }
        }

        /// <summary>
        /// recursively for adding the Treeview Item to the list why ?
        /// because 
        /// for Moving the master we may have to display the list 
        /// so based on TreeView Item we will add to the BaseMstTreeViewItem List
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(EducationManagementTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            // The tree selection is read again on every recursive call, so the moved item must
            // stay selected throughout the walk.
            EducationManagementTreeViewItem moveMasterItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;

            // Only the children currently in the tree are walked, so inactive groups, which are
            // never attached, are never offered.
            if (item.HasItems)
            {
                foreach (EducationManagementTreeViewItem child in item.Items)
                {
                    if (child.AreaMstData.BaseData.GroupId == 1)
                    {
                        // A group whose parent is the moved item is skipped along with everything
                        // below it, so the moved item cannot be placed inside its own subtree.
                        if (child.AreaMstData.BaseData.ParentId != moveMasterItem.AreaMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(child, mstTreeItemList);

                            BaseMstTreeViewItem mstTreeItem = new BaseMstTreeViewItem(0, string.Empty);
                            mstTreeItem.BaseData = child.AreaMstData.BaseData;

                            mstTreeItemList.Add(mstTreeItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 1)the selected master is added under the new parent
        /// 2)old parent group of the master will be removed from the tree view
        /// 3)if the new parent is null   ,the selected master will added to the tree view root
        /// </summary>
        /// <param name="mstId">master Id of the Master</param>
        /// <param name="oldParentName">Old Parent name</param>
        /// <param name="newParentTreeItem">New parent tree view item</param>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, EducationManagementTreeViewItem newParentTreeItem)
        {
            try
            {
                // The request carries the item Id and the new ParentId; an empty reply counts as
                // success.
                XElement mstEle = new XElement("Mst",
                                                new XElement("MstData",
                                                                new XAttribute("MstId", mstId),
                                                                new XAttribute("ParentId", newParentTreeItem.AreaMstData.BaseData.Id))
                                              );

                string moveStatus = dch.GetResultFromDataBase(SPName.GetMasterInformations.ToString(), mstEle, TransType.MoveMaster.ToString());

                if (string.IsNullOrEmpty(moveStatus))
                {
                    // The node to move is taken from the current selection rather than looked up
                    // by mstId, so it must still be selected. This local ch hides the
                    // ConfigurationHelper field of the same name.
                    EducationManagementTreeViewItem ch = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;

                    // An empty oldParentName means the item was a root, so it is detached from the
                    // tree itself rather than from a parent. Detaching comes first because a WPF
                    // element can only belong to one items collection.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        EducationManagementTreeViewItem parent = (EducationManagementTreeViewItem)ch.Parent;

                        parent.Items.Remove(ch);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(ch);
                    }

                    // Both branches write the new ParentId into the flat list so that later
                    // rebuilds, searches and updates place the item correctly. For example, moving
                    // Id 12 under group Id 4 sets its ParentId to 4 and adds the node to item 4's
                    // Items; with Id 0 it goes to the tree root.
                    if (newParentTreeItem.AreaMstData.BaseData.Id != 0)
                    {
                        mstTreeViewItemList.Where(x => x.AreaMstData.BaseData.Id.Equals(mstId)).ToList()[0].AreaMstData.BaseData.ParentId = newParentTreeItem.AreaMstData.BaseData.Id;

                        newParentTreeItem.Items.Add(ch);
                    }
                    else
                    {
                        mstTreeViewItemList.Where(x => x.AreaMstData.BaseData.Id.Equals(mstId)).ToList()[0].AreaMstData.BaseData.ParentId = newParentTreeItem.AreaMstData.BaseData.Id;

                        masterTreeView.Items.Add(ch);
                    }

                    // Leaves the moved node selected in its new place.
                    ch.IsSelected = true;
                }
            }
            catch (Exception msg)
            {
                msh.MessageBox(MessageType.Error, msg.Message);
            }
        }

        #endregion Move Master

        #region Refresh
        /// <summary>
        /// after inserting data into data base (inset method);  determining the MstTreeView
        /// </summary>
        public void Refresh()
        {
            // Resets the form, then rebuilds the tree from the in-memory flat list. No database
            // query runs, so only records already in mstTreeViewItemList appear.
            RefreshProcess();

            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }

        #endregion Refresh
        /// <summary>
        /// Resets the form only: inputs, group and city selections, edit mode and the search box.
        /// The tree and the flat list are not touched.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();
            _viewModel._areaMstData.GroupData = null;
            _viewModel._areaMstData.City = null;
            editMode = false;
            ApplyCreateNewMasterData();

            // Clears the search box only; searchText and searchCount keep their values.
            txtSearch.Text = string.Empty;// For Search
        }

        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Same steps as Refresh: reset the form, then rebuild the tree from the flat list.
            RefreshProcess();
            //Loading the TreeView Items
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }

        /// <summary>
        /// Clear the Controls and set Focus to Master Text Box
        /// </summary>
        public void ClearAndFocus()
        {
            // What gets cleared is decided by the view model; the group and city choices are reset
            // separately by the callers that need it.
            _viewModel.ClearingValues();

            comboGroup.IsEnabled = true;

            this.txtName.Focus();
        }

        /// <summary>
        /// Same as RefreshProcess except that editMode is left as it is.
        /// UpdateProcessForTheEditedMst clears editMode itself before calling this.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            _viewModel._areaMstData.GroupData = null;
            _viewModel._areaMstData.City = null;

            ApplyCreateNewMasterData();

            txtSearch.Text = string.Empty;// For Search
        }

        #region Rename
        #region Key F2 Press
        /// <summary>
        /// F2 renames the selected node, like the Rename menu item.
        /// </summary>
        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                RenameProcess();
            }
        }
        #endregion Key F2 Press

       
        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }

        #region RenameProcess
        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    // The form is cleared and edit mode left before the rename window opens, so
                    // any pending inline edit is discarded.
                    RefreshProcess();

                    EducationManagementTreeViewItem renamebleItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    RenameMastersWindow renWin = new RenameMastersWindow();

                    //begin get Name of the selected Item
                    long selectedItemId = renamebleItem.AreaMstData.BaseData.Id;
                    // The current name is read from the node's Header rather than BaseData.Name;
                    // save, rename and update set the two together.
                    string currentName = ((EducationManagementTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                    renWin.txtCurrentName.Text = currentName.Trim();
                    //end get Name of the selected Item

                    renWin.cwin.ShowDialog();
                    // renameClicked tells whether the window returned a new name to apply.
                    if (renWin.renameClicked)
                    {
                        // The duplicate check passes true and the item's own Id, as MasterExists
                        // does for edits. If a duplicate is reported, nothing is saved and nothing
                        // changes here.
                        if (!(new MstHelper().DuplicateMasterExists(renWin.NewName, renamebleItem.AreaMstData.BaseData.TypeId, true, renamebleItem.AreaMstData.BaseData.Id)))
                        {
                            string renamestatus = RenameDataProcess(selectedItemId, renWin.NewName);
                            // An empty reply counts as success. Only then are the node's header,
                            // its data and, for a group, its GroupList entry renamed.
                            if (string.IsNullOrEmpty(renamestatus))
                            {
                                renamebleItem.Header = renWin.NewName;
                                renamebleItem.AreaMstData.BaseData.Name = renWin.NewName;

                                if (renamebleItem.AreaMstData.BaseData.GroupId == 1)
                                {
                                    // The group entry is matched by Id, and the combo source is
                                    // reset so the new name shows.
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.AreaMstData.BaseData.Id)).ToList()[0].Name = renWin.NewName;
                                    this.comboGroup.ItemsSource = null;
                                    this.comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }
                    }
                    else
                    {
                        // When the window reports OK without a rename, the whole process runs
                        // again and the window reopens.
                        if (renWin.cwin.OKClicked)
                        {
                            RenameProcess();
                        }
                    }
                    
                    // The node is deselected afterwards, as in the move flow.
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(MessageType.Confirmation, "Please Select the Master");
                }
            }
            catch (Exception msg)
            {
                msh.MessageBox(MessageType.Error, msg.Message);
            }
        }

        /// <summary>
        /// Sends MstId and the new Name with the Rename transaction and returns the database reply.
        /// If an exception occurs, it shows the message and returns an empty string.
        /// </summary>
        private string RenameDataProcess(long mstId, string newName)
        {
            XElement mstEle;
            string returnValue;

            try
            {
                mstEle = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", mstId), new XAttribute("Name", newName)));

                returnValue = dch.GetResultFromDataBase(SPName.GetMasterInformations.ToString(), mstEle, TransType.Rename.ToString());
            }
            catch (Exception msg)
            {
                msh.MessageBox(MessageType.Error, msg.Message);
                return returnValue = string.Empty;
            }

            return returnValue;
        } 
        #endregion RenameProcess

        #endregion Rename

        #region Save

        /// <summary>
        /// When user entered into valid data onclick of save 
        /// the Values are passed into model
        /// and insertion or updatation will proceeded based on editMode  bool Cond
        /// </summary>
        public int SaveMaster()
        {
            // Validation decides whether anything is saved; editMode then chooses between insert
            // and update.
            if (EnteredDataIsValid())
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

            // Returns 1 in every case, whether or not validation passed or a save took place.
            return 1;
        }

        /// <summary>
        /// Validation rules: the name must not be blank. A plain record (GroupId 0) must have a
        /// chosen group with Id above 0 and a unique name, a group (GroupId 1) needs only a unique
        /// name, and any other GroupId passes. Each rejection moves focus to the field concerned.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            try
            {
                // A null Name throws on Trim; the catch reports it and the method returns false.
                if (!string.IsNullOrEmpty(_viewModel._areaMstData.BaseData.Name.Trim()))
                {
                    if (_viewModel._areaMstData.BaseData.GroupId == 0)
                    {
                        // The group chosen in the combo becomes the record's parent on save, so an
                        // Id of 0 or below is rejected here.
                        if (_viewModel._areaMstData.GroupData.Id > 0)
                        {
                            if (MasterExists())
                            {
                                this.txtName.Focus();
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Confirmation, "Select Group");
                            this.comboGroup.Focus();
                            return false;
                        }
                    }
                    else if (_viewModel._areaMstData.BaseData.GroupId == 1)
                    {
                        if (MasterExists())
                        {
                            this.txtName.Focus();
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // GroupId values other than 0 and 1 pass without a duplicate check.
                        return true;
                    }
                }
                else
                {
                    // After this message, control falls through to the final return false.
                    msh.MessageBox(MessageType.Confirmation, "Name should not be Empty");
                    this.txtName.Focus();
                }
            }
            catch (Exception msg)
            {
                msh.MessageBox(MessageType.Error, msg.Message);
            }

            return false;
        }

        /// <summary>
        /// Based on edit or create value
        /// if create edit value =false
        /// else editmode =true
        /// </summary>
        /// <returns>duplicate exists or not</returns>
        private bool MasterExists()
        {
            // Passes the form's Name, TypeId, editMode and Id to the shared duplicate check.
            return new MstHelper().DuplicateMasterExists(_viewModel._areaMstData.BaseData.Name, _viewModel._areaMstData.BaseData.TypeId, editMode, _viewModel._areaMstData.BaseData.Id);
        }

        #region SaveMode
        /// <summary>
        /// 1)Id genreated here 
        /// 2)earlier in proc getting next Id value 
        /// 3)Becoz of better by this condition is generated at here
        /// 4)Prepare XmlReadMode 
        /// 5)get the resultant Id value after getResultFromdataBase
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst()
        {
            // ParentId is the chosen group's Id, or 0 (a root) when that Id is not above 0.
            long parentId = 0;

            if (_viewModel._areaMstData.GroupData.Id > 0)
            {
                parentId = _viewModel._areaMstData.GroupData.Id;
            }

            // The new Id comes from ConfigurationHelper before the save and is written into the
            // record along with ParentId and TypeId, so GetXElementDataForSave includes them in
            // the request.
            _viewModel._areaMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._areaMstData.BaseData.ParentId = parentId;
            _viewModel._areaMstData.BaseData.TypeId = MasterTypeId;

            XElement storeMstEle = _viewModel.GetXElementDataForSave();

            string resultId = dch.GetResultFromDataBase(SPName.GetAreaMasterInformations.ToString(), storeMstEle, TransType.SaveMaster.ToString());

            long id;
            // The reply is parsed as a number. Above 0 is the stored record's Id, and exactly 0
            // leads to a lookup by name. Any other reply, including negative or non-numeric text,
            // changes nothing.
            bool isResultId = long.TryParse(resultId, out id);

            if (isResultId && id > 0)
            {
                // Builds a tree item from the trimmed form values, so the header, name, code and
                // description carry no leading or trailing spaces.
                EducationManagementTreeViewItem treeViewItem = new EducationManagementTreeViewItem();

                treeViewItem.AreaMstData.BaseData.Id = id;
                treeViewItem.AreaMstData.BaseData.Name = _viewModel._areaMstData.BaseData.Name.Trim();
                treeViewItem.Header = _viewModel._areaMstData.BaseData.Name.Trim();
                treeViewItem.AreaMstData.BaseData.TypeId = MasterTypeId;
                treeViewItem.AreaMstData.BaseData.ParentId = parentId;
                treeViewItem.AreaMstData.BaseData.Code = _viewModel._areaMstData.BaseData.Code.Trim();
                treeViewItem.AreaMstData.BaseData.Description = _viewModel._areaMstData.BaseData.Description.Trim();
                treeViewItem.AreaMstData.BaseData.GroupId = _viewModel._areaMstData.BaseData.GroupId;
                treeViewItem.AreaMstData.BaseData.RoleId = _viewModel._areaMstData.BaseData.RoleId;

                //Area
                treeViewItem.AreaMstData.City = _viewModel._areaMstData.City;

                // Adding to the flat list lets later searches, moves, updates and rebuilds find
                // the new record.
                mstTreeViewItemList.Add(treeViewItem);

                // With a group chosen, the item goes under that group's node, looked up in the
                // flat list by Id; otherwise it is added at the root in normal weight.
                if (_viewModel._areaMstData.GroupData.Id > 0)
                {
                    EducationManagementTreeViewItem item = mstTreeViewItemList.Where(x => x.AreaMstData.BaseData.Id.Equals(_viewModel._areaMstData.GroupData.Id)).ToList()[0];
                    item.Items.Add(treeViewItem);

                    if (treeViewItem.AreaMstData.BaseData.GroupId == 1)
                    {
                        treeViewItem.FontWeight = FontWeights.Bold;

                        MstType mstTreeViewItem = new MstType();
                        mstTreeViewItem.Id = id;
                        mstTreeViewItem.Name = treeViewItem.AreaMstData.BaseData.Name;
                        // A newly saved group is appended to GroupList and the combo source is
                        // reset, so it can be picked as a parent at once.
                        _viewModel.GroupList.Add(mstTreeViewItem);

                        this.comboGroup.ItemsSource = null;
                        this.comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                    {
                        treeViewItem.FontWeight = FontWeights.Normal;
                    }
                }
                else
                {
                    treeViewItem.FontWeight = FontWeights.Normal;
                    masterTreeView.Items.Add(treeViewItem);
                }

                msh.MessageBox(MessageType.Confirmation, "Master Created Successfully.");

                // Deselects the new item and resets the form for the next entry.
                treeViewItem.IsSelected = false;

                ClearAllControls();
            }
            else if (isResultId && id == 0)
            {
                // A reply of 0 triggers a second query by name, sending the same request with a
                // different transaction type.
                string checkDuplicateExists = dch.GetResultFromDataBase(SPName.GetMasterInformations.ToString(), storeMstEle, TransType.GetMstIdByNameAndCompanyId.ToString());

                if (!string.IsNullOrEmpty(checkDuplicateExists))
                {
                    XElement MstEle = XElement.Parse(checkDuplicateExists);

                    foreach (var item in MstEle.Elements())
                    {
                        // Each returned element overwrites id, so with several matches the last
                        // one wins; when nothing comes back, focus returns to the name box.
                        id = Convert.ToInt32(item.Attribute("MstId").Value);
                    }
                }
                else
                {
                    this.txtName.Focus();
                }
            }
        }

        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                // Finds the edited record in the flat list by the Id that EditMasterProcess copied
                // into the form.
                EducationManagementTreeViewItem selectedItem = mstTreeViewItemList.Where(x => x.AreaMstData.BaseData.Id.Equals(_viewModel._areaMstData.BaseData.Id)).ToList()[0];
                // Groups keep their existing ParentId, because the form's group choice does not
                // move them; plain records take the chosen group's Id as their new ParentId.
                if (selectedItem.AreaMstData.BaseData.GroupId == 1)
                {
                    _viewModel._areaMstData.BaseData.ParentId = selectedItem.AreaMstData.BaseData.ParentId;
                }
                else
                {
                    _viewModel._areaMstData.BaseData.ParentId = _viewModel._areaMstData.GroupData.Id;
                }

                // The request is built only after ParentId is set, so it carries the parent that
                // applies.
                XElement updateMstEle = _viewModel.GetXElementDataForSave();

                string updationStatus = dch.GetResultFromDataBase(SPName.GetAreaMasterInformations.ToString(), updateMstEle, TransType.UpdateMaster.ToString());

                // An empty reply counts as success; otherwise nothing is copied back and focus
                // returns to the name box.
                if (string.IsNullOrEmpty(updationStatus))
                {
                    // Trimmed form values are copied onto the shared item, which updates both the
                    // tree node and the flat-list entry.
                    selectedItem.Header = _viewModel._areaMstData.BaseData.Name.Trim();
                    selectedItem.AreaMstData.BaseData.Name = _viewModel._areaMstData.BaseData.Name.Trim();
                    selectedItem.AreaMstData.BaseData.Code = _viewModel._areaMstData.BaseData.Code.Trim();
                    selectedItem.AreaMstData.BaseData.Description = _viewModel._areaMstData.BaseData.Description.Trim();
                    selectedItem.AreaMstData.BaseData.Group = _viewModel._areaMstData.BaseData.Group;
                    selectedItem.AreaMstData.BaseData.GroupId = _viewModel._areaMstData.BaseData.GroupId;
                    selectedItem.AreaMstData.BaseData.RoleId = _viewModel._areaMstData.BaseData.RoleId;

                    //Area
                    selectedItem.AreaMstData.City = _viewModel._areaMstData.City;

                    //While moving the master from one group to another
                    if (selectedItem.AreaMstData.BaseData.ParentId != _viewModel._areaMstData.BaseData.ParentId)
                    {
                        // At this point selectedItem.ParentId still holds the old parent, so the
                        // node is detached from that parent (or from the root when no such item
                        // exists) and attached to the new one named by the view model's ParentId.
                        // For example, a record moved from group 4 to group 9 leaves item 4's
                        // Items and joins item 9's.
                        List<EducationManagementTreeViewItem> list = mstTreeViewItemList.Where(x => x.AreaMstData.BaseData.Id.Equals(selectedItem.AreaMstData.BaseData.ParentId)).ToList();
                        if (list.Count > 0)
                        {
                            list[0].Items.Remove(selectedItem);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(selectedItem);
                        }

                        //if the moved group have parentId then it will added to the its Parent
                        List<EducationManagementTreeViewItem> list2 = mstTreeViewItemList.Where(x => x.AreaMstData.BaseData.Id.Equals(_viewModel._areaMstData.BaseData.ParentId)).ToList();
                        if (list2.Count > 0)
                        {
                            list2[0].Items.Add(selectedItem);
                        }
                        else
                        {
                            // When no item matches the new parent, the node goes to the root only
                            // if no group is selected.
                            if (_viewModel._areaMstData.GroupData.Id == 0)
                            {
                                masterTreeView.Items.Add(selectedItem);
                            }
                        }
                    }

                    // ParentId on the item is changed only now, and only for non-groups, because
                    // the comparison above needed the old value.
                    if (selectedItem.AreaMstData.BaseData.GroupId != 1)
                    {
                        selectedItem.AreaMstData.BaseData.ParentId = _viewModel._areaMstData.GroupData.Id;
                    }

                    msh.MessageBox(MessageType.Confirmation, "Master Updated Successfully.");

                    // Edit mode is cleared before ClearAllControls, which does not reset it
                    // itself.
                    editMode = false;

                    selectedItem.IsSelected = false;

                    ClearAllControls();
                }
                else
                {
                    this.txtName.Focus();
                }
            }
            catch (Exception msg)
            {
                msh.MessageBox(MessageType.Error, msg.Message);
            }
        }

        #endregion SaveMode
        #endregion Save

        #region CountryTab
        /// <summary>
        /// Shows a message and returns true; nothing is saved.
        /// </summary>
        public bool SaveConfiguration()
        {
            msh.MessageBox(MessageType.Confirmation, "Work In Progress.");

            return true;
        }
        #endregion CountryTab

        #region InactiveMasters
        /// <summary>
        /// Entry point for the inactive-records window; the work is done in
        /// ShowInactiveMastersProcess.
        /// </summary>
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        /// <summary>
        /// 1)Based on MstTypeId  inactiveEle will be generated
        /// 2)window will be appear where the list of parents and 
        ///   childs are loaded in a TreeView // each TreeViewItem will be supported withCheckBox for Inactive
        /// 3)if unctivation completed  new  treeviweItemList will generated again and treeview also created again
        /// 
        /// 4)user clicks ok then inactive process is excuted
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                // Resets the form before the window opens, so no half-entered record remains when
                // the tree is rebuilt.
                RefreshProcess();

                XElement mstEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));

                // Asks for the inactive records of this type; an empty reply means there are none
                // and shows a message instead.
                string masterInactiveXEle = dch.GetResultFromDataBase(SPName.GetMasterInformations.ToString(), mstEle, TransType.GetInactiveMstTreeView.ToString());

                if (!string.IsNullOrEmpty(masterInactiveXEle))
                {
                    XElement masterXEle = XElement.Parse(masterInactiveXEle);

                    // The window receives the parsed reply and the type id, and afterwards exposes
                    // the chosen records in BaseMstTreeViewItemList.
                    ShowInactiveMastersWindow inactiveWin = new ShowInactiveMastersWindow(masterXEle, MasterTypeId);

                    inactiveWin.cwin.ShowDialog();
                    if (inactiveWin.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> mstInactiveTreeItemList = inactiveWin.BaseMstTreeViewItemList;

                        if (mstInactiveTreeItemList != null && mstInactiveTreeItemList.Count > 0)
                        {
                            XElement inactiveEle = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(mstInactiveTreeItemList);

                            // The chosen records are sent with the
                            // ActiveMstThroughShowInactiveMastersWindow transaction; an empty
                            // reply counts as success.
                            string resultOfActiveCheckedMst = dch.GetResultFromDataBase(SPName.GetMasterInformations.ToString(), inactiveEle, TransType.ActiveMstThroughShowInactiveMastersWindow.ToString());

                            if (string.IsNullOrEmpty(resultOfActiveCheckedMst))
                            {
                                foreach (BaseMstTreeViewItem item in mstInactiveTreeItemList)
                                {
                                    // Reactivation only sets Inactive to 0 on each record's
                                    // flat-list entry. The rebuild below then shows these records
                                    // again, because only records with a non-zero Inactive are
                                    // skipped.
                                    mstTreeViewItemList.Where(x => x.AreaMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].AreaMstData.BaseData.Inactive = 0;
                                }

                                // Rebuilding clears and refills the tree; the group list is then
                                // recomputed so that reactivated groups can be chosen again.
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);

                                _viewModel.GroupList = GetGroupList();
                                this.comboGroup.ItemsSource = null;
                                this.comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        // When the window reports OK without an activation, the process runs again
                        // and the window reopens.
                        if (inactiveWin.cwin.OKClicked)
                        {
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Confirmation, "There is no Inactive Masters");
                }
            }
            catch (Exception msg)
            {
                msh.MessageBox(MessageType.Error, msg.Message);
            }
        }
        #endregion InactiveMasters

        #region Create Group

        /// <summary>
        /// create new group that will added to parent master
        /// 1)refreshProcess only if any masteritem is selected IsSelected=false
        /// otherwise debug will raise not refreshing
        /// 
        /// 2)Group creation is a separate process
        /// </summary>
        public void CreateGroup()
        {
            // Clears edit mode, so the dialog below opens in create mode.
            RefreshProcess();

            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                // With the node deselected, the dialog opens with no preset parent group.
                selectedItem.IsSelected = false;
            }

            GroupCreationORUpdationProcess();
        }

        public void GroupCreationORUpdationProcess()
        {
            // The dialog runs in update mode for the selected record when editMode is set, and in
            // create mode otherwise. OKClicked is read right after the dialog object is built, so
            // the dialog has finished by then.
            if (editMode)
            {
                EducationManagementTreeViewItem selectedItem = masterTreeView.SelectedItem as EducationManagementTreeViewItem;

                if (selectedItem != null)
                {
                    // In update mode the dialog gets the selected record's data; after OK with a
                    // save, the node's fields are overwritten from the dialog's data.
                    CommonGroupMasterUC cgUC = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), selectedItem.AreaMstData.BaseData);

                    if (cgUC.win.OKClicked)
                    {
                        if (cgUC.isSaveOrUpdate)
                        {
                            selectedItem.Header = cgUC._commonMstData.Name.Trim();
                            selectedItem.AreaMstData.BaseData.Name = cgUC._commonMstData.Name.Trim();
                            selectedItem.AreaMstData.BaseData.Code = cgUC._commonMstData.Code.Trim();
                            selectedItem.AreaMstData.BaseData.Description = cgUC._commonMstData.Description.Trim();
                            selectedItem.AreaMstData.BaseData.TypeId = cgUC._commonMstData.TypeId;
                            selectedItem.AreaMstData.BaseData.RoleId = cgUC._commonMstData.RoleId;

                            // Group is copied only when the record's GroupId was not 1 before this
                            // step; GroupId itself is then taken from the dialog.
                            if (selectedItem.AreaMstData.BaseData.GroupId != 1)
                            {
                                selectedItem.AreaMstData.BaseData.Group = cgUC._commonMstData.Group;
                            }

                            selectedItem.AreaMstData.BaseData.GroupId = cgUC._commonMstData.GroupId;

                            // The matching GroupList entry, found by Id, is renamed, and the combo
                            // source is reset so the new name shows.
                            _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.AreaMstData.BaseData.Id)).ToList()[0].Name = selectedItem.AreaMstData.BaseData.Name;

                            this.comboGroup.ItemsSource = null;
                            this.comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }

                // editMode is cleared whether or not the dialog saved, so the next SaveMaster
                // inserts.
                editMode = false;
            }
            else
            {
                // In create mode, when a node is selected, its GroupList entry (looked up by the
                // node's own Id) is passed as the suggested parent group; a node that is not a
                // group has no such entry.
                CommonMstData selectedData = new CommonMstData();

                if (masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;

                    selectedData.Group = new ListHelper().GetMstTypeDataByGivenList(selectedItem.AreaMstData.BaseData.Id, _viewModel.GroupList);
                }

                CommonGroupMasterUC cgUC = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, selectedData.Group, new CommonMstData());

                if (cgUC.win.OKClicked)
                {
                    if (cgUC.isSaveOrUpdate)
                    {
                        // Builds the node from the data the dialog saved, adds it to the flat list
                        // and shows it bold as a group.
                        EducationManagementTreeViewItem treeViewItem = new EducationManagementTreeViewItem();

                        treeViewItem.AreaMstData.BaseData.Id = cgUC._commonMstData.Id;
                        treeViewItem.AreaMstData.BaseData.Name = cgUC._commonMstData.Name.Trim();
                        treeViewItem.Header = cgUC._commonMstData.Name.Trim();
                        treeViewItem.AreaMstData.BaseData.ParentId = cgUC._commonMstData.ParentId;
                        treeViewItem.AreaMstData.BaseData.Code = cgUC._commonMstData.Code.Trim();
                        treeViewItem.AreaMstData.BaseData.Description = cgUC._commonMstData.Description.Trim();
                        treeViewItem.AreaMstData.BaseData.GroupId = cgUC._commonMstData.GroupId;
                        treeViewItem.AreaMstData.BaseData.TypeId = cgUC._commonMstData.TypeId;
                        treeViewItem.AreaMstData.BaseData.RoleId = cgUC._commonMstData.RoleId;

                        mstTreeViewItemList.Add(treeViewItem);
                        treeViewItem.FontWeight = FontWeights.Bold;

                        // A parent chosen in the dialog receives the node when it is found in the
                        // flat list; with no parent Id above 0, the node goes to the root.
                        if (cgUC._commonMstData.Group.Id > 0)
                        {
                            List<EducationManagementTreeViewItem> list = mstTreeViewItemList.Where(x => x.AreaMstData.BaseData.Id.Equals(cgUC._commonMstData.Group.Id)).ToList();
                            if (list != null && list.Count > 0)
                            {
                                EducationManagementTreeViewItem item = mstTreeViewItemList.Where(x => x.AreaMstData.BaseData.Id.Equals(cgUC._commonMstData.Group.Id)).ToList()[0];
                                item.Items.Add(treeViewItem);
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(treeViewItem);
                        }

                        // Every newly created group is appended to GroupList and the combo source
                        // is reset, so it can be chosen as a parent at once.
                        MstType mstTreeViewItem = new MstType();
                        mstTreeViewItem.Id = cgUC._commonMstData.Id;
                        mstTreeViewItem.Name = cgUC._commonMstData.Name;
                        _viewModel.GroupList.Add(mstTreeViewItem);

                        this.comboGroup.ItemsSource = null;
                        this.comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }     
        }
        #endregion Create Group

        #region Search
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }

        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the search box searches, like the button does.
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
        }

        /// <summary>
        /// Hint:If User typed valid text then Master will Selected
        /// </summary>
        public void SearchTheMaster()
        {
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                // Case-insensitive substring match on Name over the whole flat list, using the
                // trimmed search text.
                List<EducationManagementTreeViewItem> searchResultList = mstTreeViewItemList.Where(x => x.AreaMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();

                if (searchResultList.Count > 0)
                {
                    // Repeating the same text moves to the next match and wraps back to the first;
                    // new text starts at the first. For example, with 3 matches, pressing Enter
                    // four times selects indexes 0, 1, 2, 0.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount += 1;
                    }
                    else
                    {
                        searchCount = 0;
                    }
                    
                    // The wrap also covers a match list that has become shorter since the last
                    // search.
                    if (searchCount >= searchResultList.Count)
                    {
                        searchCount = 0;
                    }

                    SelectTheSearchItem(searchResultList[searchCount]);

                    // The trimmed text is stored so the next search can tell whether the text was
                    // repeated.
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(MessageType.Confirmation, "No matching names were found.");

                    // With no match, any current selection is cleared so no stale result remains
                    // highlighted.
                    if (masterTreeView.SelectedItem != null)
                    {
                        EducationManagementTreeViewItem searchItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                        searchItem.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Confirmation, "Enter the Text.");

                if (masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem searchItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    searchItem.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// after getting the match
        /// the searched match will be selected
        /// the levels will be exapnded till parent
        /// the searched text box will automatically gain focus to type new text
        /// </summary>
        /// <param name="searchItem"></param>
        public void SelectTheSearchItem(EducationManagementTreeViewItem searchItem)
        {
            // Selecting the item comes before expanding its ancestors, which are found through the
            // flat list.
            searchItem.IsSelected = true;

            SelectedItemParent(searchItem, true);

            // The node gets focus first, then focus goes back to the search box so Enter can be
            // pressed again for the next match.
            searchItem.Focus();
            this.txtSearch.Focus();
        }

        /// <summary>
        /// Walks upward through ParentId lookups in the flat list, expanding each ancestor.
        /// Recursion continues only while a grandparent exists, so the topmost ancestor is expanded
        /// by its child's call and the walk stops there. For example, with C under B under root A,
        /// the call for C expands B's whole subtree, then recurses with B, which expands A and
        /// stops because A has no parent.
        /// </summary>
        public void SelectedItemParent(EducationManagementTreeViewItem item, bool isParent)
        {
            // When an item's ParentId matches no record, as for a root, nothing is expanded.
            List<EducationManagementTreeViewItem> parentList = mstTreeViewItemList.Where(x => x.AreaMstData.BaseData.Id.Equals(item.AreaMstData.BaseData.ParentId)).ToList();
            if (parentList.Count > 0)
            {
                List<EducationManagementTreeViewItem> grandParentList = mstTreeViewItemList.Where(x => x.AreaMstData.BaseData.Id.Equals(parentList[0].AreaMstData.BaseData.ParentId)).ToList();
                // Only the direct parent, on the first call where isParent is true, has its whole
                // subtree expanded. Higher ancestors are reached again with isParent false and
                // are expanded one level, so the found item is shown.
                if (isParent && parentList[0].HasItems)
                {
                    parentList[0].ExpandSubtree();
                }
                else
                {
                    parentList[0].IsExpanded = true;
                }

                if (grandParentList.Count > 0)
                {
                    isParent = false;
                    SelectedItemParent(parentList[0],isParent);
                }
            }
        }
        #endregion Search
    }
}
