/*
 * Maintains a WPF editor for leave-type master records and their groups, shown as a tree beside an
 * input form. At construction the records of this master type are read from the database as XML
 * into a flat list of tree items, which then feeds both the tree and the group combo. Saving,
 * editing, renaming, moving, inactivating and reactivating each send a small XML document to a
 * stored procedure through the data helper and, on success, patch the flat list, the tree and the
 * group list in memory rather than reloading. Two flags carry state between actions: editMode
 * chooses insert or update and the duplicate rule, isMaster only the wording of confirmation
 * messages.
 */
#region Import Packages...
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;

using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.Rules;
using TransType = TalleTor.LandevelEnums.TransType;
#endregion

namespace RalbeFen
{
    public partial class LeaveTypesUC : UserControl, IMaster
    {
        #region Local Members...

        /// <summary>
        /// Type id of the records this control lists and saves; it is sent as the TypeId attribute
        /// in the load and inactive-list queries and stamped on new items.
        /// </summary>
        int masterTypeId;
        /// <summary>
        /// Holds the form data bound to wpGeneral and the group and unit lists; the save and update
        /// paths read the entered values from here.
        /// </summary>
        public LeaveTypesMstViewModel _viewModel;
        /// <summary>
        /// Flat list of every loaded item, active and inactive, in no tree order. It is the source
        /// for each tree rebuild and for every lookup by Id, so each in-memory change has to be
        /// made here as well as in the tree.
        /// </summary>
        List<PayRollYearMstTreeViewItem> mstTreeViewItemList;
        /// <summary>
        /// True while an existing item is loaded for editing. SaveMaster then updates instead of
        /// inserting, MasterExists skips the duplicate check when the name is unchanged, and
        /// GroupCreationORUpdationProcess opens the group dialog in edit form.
        /// </summary>
        bool editMode = false;
        /// <summary>
        /// Only picks the wording of the success messages, Master or Group;
        /// ApplyCreateNewMasterData and ApplyCreateNewGroupData set it.
        /// </summary>
        bool isMaster = true;

        /// <summary>
        /// Helpers created once per control: ch supplies new master ids and master lists by type,
        /// dch runs stored procedures with an XML payload and returns a status string, msh shows
        /// message boxes including yes/no prompts.
        /// </summary>
        ConfigurationHelper ch;
        TalleTor.Helpers.DataConnHelper dch;
        MSGHelper msh;
        #endregion
        public LeaveTypesUC()
        {
            // Must run before anything below touches txtName, comboGroup or masterTreeView, which
            // it creates from the XAML.
            InitializeComponent();
            masterTypeId = Convert.ToInt32(MstTypeId.LeaveTypesForPayroll);
            this._viewModel = new LeaveTypesMstViewModel();
            this.mstTreeViewItemList = new List<PayRollYearMstTreeViewItem>();
            ch = new ConfigurationHelper();
            dch = new TalleTor.Helpers.DataConnHelper();
            msh = new MSGHelper();
           
            // The database is read only when the server check passes; otherwise the list stays
            // empty, so the tree and the group combo start empty too.
            if (new PrivoLia.Helpers.ModeHelper().GetServerValidation())
            {
                this.mstTreeViewItemList = GetMstTreeViewItemList();
            }

            // Order matters: GetGroupList and the tree loader both read mstTreeViewItemList, so
            // they run only after it has been filled.
            this._viewModel.GroupList = GetGroupList();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(this.masterTreeView, this.mstTreeViewItemList);
            // Form fields bind to this data object, which SaveMaster and the update path later
            // read the entered values from.
            this.wpGeneral.DataContext = this._viewModel._leaveTypesMstData;
            this.comboGroup.ItemsSource = this._viewModel.GroupList;
            // Units come from the GenericUnits master type, not from this control's own records.
            this._viewModel.UnitList = ch.GetMastersListUsingMasterTypeId(TalleTor.LandevelEnums.MstTypeId.GenericUnits);
            // Starts in new-master mode: isMaster true, group marked mandatory and GroupId 0.
            ApplyCreateNewMasterData();
            // Focus is set on Loaded because a control cannot take keyboard focus before it is
            // part of the visual tree.
            this.Loaded += new RoutedEventHandler(LeaveTypesUC_Loaded);
            GotFocusForTextFields();
        }

        /// <summary>
        /// Selects the whole text of name, code and description on focus, so typing replaces the
        /// value instead of appending to it.
        /// </summary>
        public void GotFocusForTextFields()
        {
            this.txtName.GotFocus += new RoutedEventHandler(txtName_GotFocus);
            this.txtCode.GotFocus += new RoutedEventHandler(txtCode_GotFocus);
            this.txtDescription.GotFocus += new RoutedEventHandler(txtDescription_GotFocus);
        }

        private void txtDescription_GotFocus(object sender, RoutedEventArgs e)
        {
            this.txtDescription.SelectAll();
        }

        private void txtCode_GotFocus(object sender, RoutedEventArgs e)
        {
            this.txtCode.SelectAll();
        }

        private void txtName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.txtName.SelectAll();
        }

        private void LeaveTypesUC_Loaded(object sender, RoutedEventArgs e)
        {
            this.txtName.Focus();
        }

        #region Tree Loading...

        /// <summary>
        /// Loading the Master tree from the Master tree item list
        /// </summary>
        /// <param name="treeView">Tree to fill</param>
        /// <param name="mstTreeViewList">Master tree items</param>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            // A null or empty list leaves the tree as it is; it is not cleared.
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, this.mstTreeViewItemList);
            }
        }

        /// <summary>
        /// Adding the active top level items and their childs to the tree
        /// </summary>
        /// <param name="treeView">Tree to fill</param>
        /// <param name="mstTreeViewList">Master tree items</param>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            try
            {
                // The same item objects from the flat list are added again on every rebuild, so
                // the tree is emptied first; a WPF element can sit in only one Items collection at
                // a time.
                treeView.Items.Clear();
                // Roots are the entries with ParentId 0; an entry whose parent Id is absent from
                // the list is never shown. Children of a root are the entries whose ParentId
                // equals its Id.
                List<PayRollYearMstTreeViewItem> parentItemList = mstTreeViewList.Where(x => x.LeaveTypesMstData.BaseData.ParentId.Equals(0L)).ToList();
                foreach (PayRollYearMstTreeViewItem parentItem in parentItemList)
                {
                    // Inactive roots are skipped along with their whole subtree, since their
                    // children are only reached through them.
                    if (parentItem.LeaveTypesMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        List<PayRollYearMstTreeViewItem> childItemList = mstTreeViewList.Where(x => x.LeaveTypesMstData.BaseData.ParentId.Equals(parentItem.LeaveTypesMstData.BaseData.Id)).ToList();
                        if (childItemList != null && childItemList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childItemList, mstTreeViewList);
                        }
                        // Any nonzero GroupId marks a group, shown bold; plain masters with
                        // GroupId 0 use normal weight.
                        if (parentItem.LeaveTypesMstData.BaseData.GroupId == 0)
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
            catch (Exception ef)
            {
                throw ef;
            }
        }

        /// <summary>
        /// Adding the active child items to the given parent item
        /// </summary>
        /// <param name="parentItem">Parent tree item</param>
        /// <param name="childList">Childs of the parent</param>
        /// <param name="list">Complete Master tree item list</param>
        private void AddingChildItemsToParentTreeViewItem(PayRollYearMstTreeViewItem parentItem, List<PayRollYearMstTreeViewItem> childList, List<PayRollYearMstTreeViewItem> list)
        {
            try
            {
                // Clearing the parent's old children first lets a rebuild re-add the same objects
                // without giving them a second logical parent.
                parentItem.Items.Clear();
                foreach (PayRollYearMstTreeViewItem item in childList)
                {
                    // Inactive children and everything below them are left out. The recursion
                    // follows ParentId links through the whole flat list to any depth; for example
                    // group 5 with child 9 and grandchild 12 (ParentId 9) yields 5 > 9 > 12.
                    if (item.LeaveTypesMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        List<PayRollYearMstTreeViewItem> subChildList = list.Where(x => x.LeaveTypesMstData.BaseData.ParentId.Equals(item.LeaveTypesMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, subChildList, list);
                        }
                        if (item.LeaveTypesMstData.BaseData.GroupId == 0)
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
            catch (Exception ef)
            {
                throw ef;
            }
        }

        /// <summary>
        /// Getting the Group list from the Master tree items
        /// </summary>
        /// <returns></returns>
        private List<MstType> GetGroupList()
        {
            // Builds MstType choices for the group combo from each group's Id and Name only.
            List<MstType> groupList = new List<MstType>();
            // Every active entry with GroupId 1 becomes a combo choice.
            List<PayRollYearMstTreeViewItem> groupItemList = this.mstTreeViewItemList.Where(x => x.LeaveTypesMstData.BaseData.GroupId == 1 && x.LeaveTypesMstData.BaseData.Inactive == 0).ToList();
            foreach (PayRollYearMstTreeViewItem groupItem in groupItemList)
            {
                MstType group = new MstType();
                group.Id = groupItem.LeaveTypesMstData.BaseData.Id;
                group.Name = groupItem.LeaveTypesMstData.BaseData.Name;
                groupList.Add(group);
            }
            return groupList;
        }

        /// <summary>
        /// Getting the Master tree items of this Master Type from the Database
        /// </summary>
        /// <returns></returns>
        private List<PayRollYearMstTreeViewItem> GetMstTreeViewItemList()
        {
            try
            {
                // The load request is <Mst><MstData TypeId="…"/></Mst>, sent with the
                // SelectMstData transaction.
                List<PayRollYearMstTreeViewItem> treeItemList = new List<PayRollYearMstTreeViewItem>();
                XElement mstData = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));
                string status = dch.GetResultFromDataBase(SPName.SpCodeFusMsSpPayRollMst.ToString(), mstData, TransType.SelectMstData.ToString());
                // An empty status means no records, and the method then returns an empty list.
                if (!string.IsNullOrEmpty(status))
                {
                    XElement resultElement = XElement.Parse(status);
                    foreach (XElement mstElement in resultElement.Elements())
                    {
                        // Each child element of the returned root is one record, and its TypeId is
                        // read from that record rather than taken from masterTypeId.
                        int mstTypeId = Convert.ToInt32(mstElement.Attribute("TypeId").Value);
                        PayRollYearMstTreeViewItem treeItem = GetLeaveTypeMstTreeViewItem(mstElement, mstTypeId);
                        treeItemList.Add(treeItem);
                    }
                }
                return treeItemList;
            }
            catch (Exception ef)
            {
                throw ef;
            }
        }

        /// <summary>
        /// Building a Leave Type tree item from its XElement
        /// </summary>
        /// <param name="mstXEle">Master data</param>
        /// <param name="mstTypeId">Master Type Id</param>
        /// <returns></returns>
        public PayRollYearMstTreeViewItem GetLeaveTypeMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            // Every attribute read below must be present: XElement.Attribute returns null for a
            // missing one, so .Value then throws NullReferenceException, and Convert throws
            // FormatException on non-numeric text.
            PayRollYearMstTreeViewItem treeItem = new PayRollYearMstTreeViewItem();
            treeItem.LeaveTypesMstData.BaseData.TypeId = mstTypeId;
            // Header and Name take the same Name attribute, so the tree shows the stored name.
            treeItem.Header = mstXEle.Attribute("Name").Value;
            treeItem.LeaveTypesMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            treeItem.LeaveTypesMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            treeItem.LeaveTypesMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            treeItem.LeaveTypesMstData.BaseData.Name = mstXEle.Attribute("Name").Value;
            treeItem.LeaveTypesMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            treeItem.LeaveTypesMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            treeItem.LeaveTypesMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            // Leave details come from child elements. Each child overwrites the same four fields,
            // so with several children the last one wins; with none, the details keep their
            // defaults.
            if (mstXEle.HasElements)
            {
                foreach (XElement leaveElement in mstXEle.Elements())
                {
                    // The UnitId attribute is resolved to a full CommonMstData through ListHelper.
                    treeItem.LeaveTypesMstData.BaseUnit = new TalleTor.Helpers.ListHelper().GetCommonMstData(Convert.ToInt64(leaveElement.Attribute("UnitId").Value));
                    treeItem.LeaveTypesMstData.PaidOrUnPaid = leaveElement.Attribute("PaidOrUnPaid").Value;
                    treeItem.LeaveTypesMstData.Encashable = Convert.ToInt32(leaveElement.Attribute("Encashable").Value);
                    treeItem.LeaveTypesMstData.CarryForward = Convert.ToInt32(leaveElement.Attribute("CarryForward").Value);
                }
            }
            return treeItem;
        }
        #endregion

       #region IMaster Methods...

        /// <summary>
        /// Return MasterType Id Value
        /// </summary>
        public int MasterTypeId
        {
            // Part of IMaster; changing the value switches the type used by later queries, saves
            // and the group dialog.
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        /// <summary>
        /// To save Master Data
        /// </summary>
        /// <returns></returns>
        public int SaveMaster()
        {
                // Invalid input stops here; EnteredDataIsValid has already shown a message and
                // focused the field.
                if (EnteredDataIsValid())
                {
                    // editMode picks the path: false inserts a new record, true updates the one
                    // loaded by EditMasterProcess.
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
            // The result is 1 in every case, including failed validation and a save whose status
            // is not a positive number.
            return 1;// EditMode and isMaster are the parameters used when we Edit the Master
        }

        /// <summary>
        /// New Masters Saving Process
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst()
        {
            // A master goes under the group chosen in the combo; with no group chosen, parentid
            // stays 0 and the item becomes a root.
            long parentid = 0;
            if (this._viewModel._leaveTypesMstData.GroupData.Id > 0)
            {
                parentid = this._viewModel._leaveTypesMstData.GroupData.Id;
            }
            // The Id is taken from ch before saving, but the tree item later gets the Id the
            // database returns as status.
            this._viewModel._leaveTypesMstData.BaseData.Id = ch.GetMasterId();
            this._viewModel._leaveTypesMstData.BaseData.ParentId = parentid;
            this._viewModel._leaveTypesMstData.BaseData.TypeId = MasterTypeId;
            // Two separate XML payloads are built from the same data: one is written to the trail
            // file LeaveTypesEncash.xml, the other sent to the database with NewSaveMasterData.
            // The trail write runs first, so it happens whatever the database answers.
            XElement prepareData = this._viewModel.PrepareXelementData();
            XElement prepeareWriteVersionData = this._viewModel.PrepareXelementData();
            new PrivoLia.TrailVersionHelper().SavingProcessPayRoll(prepeareWriteVersionData, "LeaveTypesEncash.xml");
            string status = dch.GetResultFromDataBase(SPName.SpCodeFusMsSpPayRollMst.ToString(), prepareData, TransType.NewSaveMasterData.ToString());
            // Success means the status parses as a positive long, the new Id. For example "2041"
            // adds item 2041 to the tree; an empty or text status leaves the form as it is and
            // shows no message.
            long mstId;
            if (long.TryParse(status, out mstId) && mstId > 0)
            {

                // The tree item mirrors the entered values, trimmed, so the tree matches what was
                // saved without a reload.
                PayRollYearMstTreeViewItem newTreeItem = new PayRollYearMstTreeViewItem();
                newTreeItem.LeaveTypesMstData.BaseData.TypeId = MasterTypeId;
                newTreeItem.LeaveTypesMstData.BaseData.Id = mstId;
                newTreeItem.LeaveTypesMstData.BaseData.Name = this._viewModel._leaveTypesMstData.BaseData.Name.Trim();
                newTreeItem.Header = this._viewModel._leaveTypesMstData.BaseData.Name.Trim();
                newTreeItem.LeaveTypesMstData.BaseData.ParentId = parentid;
                newTreeItem.LeaveTypesMstData.BaseData.Code = this._viewModel._leaveTypesMstData.BaseData.Code.Trim();
                newTreeItem.LeaveTypesMstData.BaseData.Description = this._viewModel._leaveTypesMstData.BaseData.Description.Trim();
                newTreeItem.LeaveTypesMstData.BaseData.GroupId = this._viewModel._leaveTypesMstData.BaseData.GroupId;

                newTreeItem.LeaveTypesMstData.BaseUnit = this._viewModel._leaveTypesMstData.BaseUnit;
                newTreeItem.LeaveTypesMstData.CarryForward = this._viewModel._leaveTypesMstData.CarryForward;
                newTreeItem.LeaveTypesMstData.Encashable = this._viewModel._leaveTypesMstData.Encashable;
                newTreeItem.LeaveTypesMstData.PaidOrUnPaid = this._viewModel._leaveTypesMstData.PaidOrUnPaid;

                // Added to the flat list first so the group lookup below and later rebuilds can
                // find it.
                this.mstTreeViewItemList.Add(newTreeItem);
                if (this._viewModel._leaveTypesMstData.GroupData.Id > 0)
                {
                    // The chosen group must be in the flat list; indexing [0] of an empty match
                    // throws ArgumentOutOfRangeException.
                    PayRollYearMstTreeViewItem newTreeItemParent = this.mstTreeViewItemList.Where(x => x.LeaveTypesMstData.BaseData.Id.Equals(this._viewModel._leaveTypesMstData.GroupData.Id)).ToList()[0];
                    newTreeItemParent.Items.Add(newTreeItem);
                    // An item saved as a group also becomes a combo choice at once, matching what
                    // GetGroupList would produce on a rebuild.
                    if (newTreeItem.LeaveTypesMstData.BaseData.GroupId == 1)
                    {
                        newTreeItem.FontWeight = FontWeights.Bold;
                        MstType gr = new MstType();
                        gr.Id = mstId;
                        gr.Name = newTreeItem.LeaveTypesMstData.BaseData.Name;
                        this._viewModel.GroupList.Add(gr);
                        // List<MstType> raises no change notifications, so ItemsSource is set to
                        // null and back to force the combo to re-read the list; assigning the same
                        // reference alone would not refresh it.
                        this.comboGroup.ItemsSource = null;
                        this.comboGroup.ItemsSource = this._viewModel.GroupList;
                    }
                    else
                    {
                        newTreeItem.FontWeight = FontWeights.Normal;
                    }
                }
                else
                {
                    if (newTreeItem.LeaveTypesMstData.BaseData.GroupId == 1)
                    {
                        newTreeItem.FontWeight = FontWeights.Bold;
                        MstType gr = new MstType();
                        gr.Id = mstId;
                        gr.Name = newTreeItem.LeaveTypesMstData.BaseData.Name;
                        this._viewModel.GroupList.Add(gr);
                        this.comboGroup.ItemsSource = null;
                        this.comboGroup.ItemsSource = this._viewModel.GroupList;
                    }
                    else
                    {
                        newTreeItem.FontWeight = FontWeights.Normal;
                    }
                    // Without a chosen group the item goes straight to the tree root.
                    this.masterTreeView.Items.Add(newTreeItem);
                }
                if (isMaster)
                {
                    msh.MessageBox(MessageType.Information, "Master Created Successfully.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Group Created Successfully.");
                }
                newTreeItem.IsSelected = false;
                // Resets the form and returns to new-master mode for the next entry.
                ClearAllControls();
            }
        }

        /// <summary>
        /// Updating process for the Existing Masters
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                // The edited record is found again by its Id; it must be in the flat list, or
                // indexing [0] throws.
                PayRollYearMstTreeViewItem selectedItem = this.mstTreeViewItemList.Where(x => x.LeaveTypesMstData.BaseData.Id.Equals(this._viewModel._leaveTypesMstData.BaseData.Id)).ToList()[0];

                // A group keeps its existing parent here, so the reparenting block below never
                // runs for groups; a master takes the combo group as its parent.
                if (selectedItem.LeaveTypesMstData.BaseData.GroupId == 1)
                {
                    this._viewModel._leaveTypesMstData.BaseData.ParentId = selectedItem.LeaveTypesMstData.BaseData.ParentId;
                }
                else
                {
                    this._viewModel._leaveTypesMstData.BaseData.ParentId = this._viewModel._leaveTypesMstData.GroupData.Id;
                }
                // Sent with UpdateMasterData; unlike insert, success here is an empty status.
                XElement updatingData = this._viewModel.PrepareXelementData();
                string status = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpCodeFusMsSpPayRollMst.ToString(), updatingData, TransType.UpdateMasterData.ToString());
                // On empty status the tree item is patched in place; any other status only
                // refocuses the name field, with no message.
                if (string.IsNullOrEmpty(status))
                {
                    selectedItem.Header = this._viewModel._leaveTypesMstData.BaseData.Name.Trim();
                    selectedItem.LeaveTypesMstData.BaseData.Id = this._viewModel._leaveTypesMstData.BaseData.Id;
                    selectedItem.LeaveTypesMstData.BaseData.Name = this._viewModel._leaveTypesMstData.BaseData.Name.Trim();
                    selectedItem.LeaveTypesMstData.BaseData.Code = this._viewModel._leaveTypesMstData.BaseData.Code.Trim();
                    selectedItem.LeaveTypesMstData.BaseData.Description = this._viewModel._leaveTypesMstData.BaseData.Description.Trim();
                    selectedItem.LeaveTypesMstData.BaseData.Group = this._viewModel._leaveTypesMstData.BaseData.Group;
                    selectedItem.LeaveTypesMstData.BaseData.GroupId = this._viewModel._leaveTypesMstData.BaseData.GroupId;

                    selectedItem.LeaveTypesMstData.BaseUnit = this._viewModel._leaveTypesMstData.BaseUnit;
                    selectedItem.LeaveTypesMstData.CarryForward = this._viewModel._leaveTypesMstData.CarryForward;
                    selectedItem.LeaveTypesMstData.Encashable = this._viewModel._leaveTypesMstData.Encashable;
                    selectedItem.LeaveTypesMstData.PaidOrUnPaid = this._viewModel._leaveTypesMstData.PaidOrUnPaid;
                    
                 
                    // selectedItem still holds the old ParentId here, so this compares old and new
                    // parent. For example a master moved from group 5 to group 8 is removed from
                    // 5's Items and added to 8's.
                    if (!(selectedItem.LeaveTypesMstData.BaseData.ParentId == this._viewModel._leaveTypesMstData.BaseData.ParentId))
                    {
                        List<PayRollYearMstTreeViewItem> selectedItemParent = this.mstTreeViewItemList.Where(x => x.LeaveTypesMstData.BaseData.Id.Equals(selectedItem.LeaveTypesMstData.BaseData.ParentId)).ToList();
                        // No item with the old parent Id means the item was a root, so it is
                        // removed from the tree itself.
                        if (selectedItemParent.Count > 0)
                        {
                            selectedItemParent[0].Items.Remove(selectedItem);
                        }
                        else
                        {
                            this.masterTreeView.Items.Remove(selectedItem);
                        }
                        List<PayRollYearMstTreeViewItem> newSelectedItemParent = this.mstTreeViewItemList.Where(x => x.LeaveTypesMstData.BaseData.Id.Equals(this._viewModel._leaveTypesMstData.BaseData.ParentId)).ToList();
                        if (newSelectedItemParent.Count > 0)
                        {
                            newSelectedItemParent[0].Items.Add(selectedItem);
                        }
                        else
                        {
                            // When no item matches the new parent Id, the item goes to the root
                            // only if no group is chosen in the combo; otherwise it is not
                            // re-added.
                            if (this._viewModel._leaveTypesMstData.GroupData.Id == 0)
                            {
                                this.masterTreeView.Items.Add(selectedItem);
                            }
                        }
                    }

                    // Only now is a master's stored ParentId updated, after the comparison above
                    // has used the old one.
                    if (!(selectedItem.LeaveTypesMstData.BaseData.GroupId == 1))
                    {
                        selectedItem.LeaveTypesMstData.BaseData.ParentId = this._viewModel._leaveTypesMstData.GroupData.Id;
                    }
                    if (selectedItem.LeaveTypesMstData.BaseData.GroupId == 1)
                    {
                        // A group's combo entry is renamed in place; the group must be present in
                        // GroupList.
                        this._viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.LeaveTypesMstData.BaseData.Id)).ToList()[0].Name = selectedItem.LeaveTypesMstData.BaseData.Name;
                        this.comboGroup.ItemsSource = null;
                        this.comboGroup.ItemsSource = this._viewModel.GroupList;
                    }
                    if (isMaster)
                    {
                        msh.MessageBox(MessageType.Information, "Master Updated Successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Group Updated Successfully.");
                    }
                    // Leaving edit mode and resetting isMaster makes the next save an insert of a
                    // master.
                    editMode = false;
                    isMaster = true;
                    selectedItem.IsSelected = false;
                    ClearAllControls();
                }
                else
                {
                    this.txtName.Focus();
                }
            }
            catch (Exception ef)
            {
                throw ef;
            }
        }

        /// <summary>
        /// For Saving Configuration....
        /// </summary>
        /// <returns></returns>
        public bool SaveConfiguration()
        {
            msh.MessageBox(MessageType.Information, "Work In Progress.");
            return true;
        }

        /// <summary>
        /// To Refresh the Master tree
        /// </summary>
        public void Refresh()
        {
            // The tree is rebuilt from the in-memory list; the database is not queried again.
            this.RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(this.masterTreeView, this.mstTreeViewItemList);
        }

        /// <summary>
        /// Refreshing process 
        /// </summary>
        private void RefreshProcess()
        {
            // Resets the form, drops the chosen group and leaves edit mode, without touching the
            // tree or the flat list.
            ClearAndFocus();
            this._viewModel._leaveTypesMstData.GroupData = null;
            editMode = false;
            ApplyCreateNewMasterData();
        }
     
        /// <summary>
        /// Apply Create New Master Data
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            // New-master mode: the group combo is marked mandatory with "*", and GroupId 0 makes
            // EnteredDataIsValid require a group.
            isMaster = true;
            this.lblGroupMandatory.Text = "*";
            this.lblMessage.Text = "Create New Master";
            this._viewModel._leaveTypesMstData.BaseData.GroupId = 0;
        }

        /// <summary>
        /// Apply Create new Group data
        /// </summary>
        public void ApplyCreateNewGroupData()
        {
            // New-group mode: no group is required, and GroupId 1 makes the save path treat the
            // entry as a group.
            isMaster = false;
            this.lblGroupMandatory.Text = string.Empty;
            this.lblMessage.Text = "Create New Group";
            this._viewModel._leaveTypesMstData.BaseData.GroupId = 1;
        }

        /// <summary>
        /// To Clear all Controls
        /// </summary>
        public void ClearAllControls()
        {
             // Same steps as RefreshProcess except that editMode is left as it is.
             ClearAndFocus();
             this._viewModel._leaveTypesMstData.GroupData = null;
             ApplyCreateNewMasterData();
        }

        /// <summary>
        /// Clearing all values and focusing to the name field.
        /// </summary>
        public void ClearAndFocus()
        {
            // The view model clears its own values, the group combo is re-enabled and focus
            // returns to the name field; the mode flags are left to the caller.
            this._viewModel.ClearingValues();
            this.comboGroup.IsEnabled = true;
            this.txtName.Focus();
        }

        /// <summary>
        /// To check the data is Valid or Not
        /// </summary>
        /// <returns></returns>
        private bool EnteredDataIsValid()
        {
            try
            {
                // The name is required after trimming, so a name of only spaces counts as empty.
                if (!string.IsNullOrEmpty(this._viewModel._leaveTypesMstData.BaseData.Name.Trim()))
                {
                    // For a master (GroupId 0) a group must be chosen and the name must be free;
                    // for a group (GroupId 1) only the name is checked. Any other GroupId passes
                    // on the name alone.
                    if (this._viewModel._leaveTypesMstData.BaseData.GroupId == 0)
                    {
                        if (this._viewModel._leaveTypesMstData.GroupData.Id > 0)
                        {
                            // MasterExists shows its own message, so only focus is set here.
                            if (MasterExists())
                            {
                                this.txtName.Focus();
                                return false;
                            }
                            return true;
                        }
                        else
                        {
                            this.msh.MessageBox(MessageType.Information, "Select Group");
                            this.comboGroup.Focus();
                            return false;
                        }

                    }
                    else if (this._viewModel._leaveTypesMstData.BaseData.GroupId == 1)
                    {
                        if (MasterExists())
                        {
                            this.txtName.Focus();
                            return false;
                        }

                    }
                    return true;
                }
                else
                {
                    this.msh.MessageBox(MessageType.Information, "Name should not be Empty");
                    this.txtName.Focus();
                    return false;
                }
            }
            catch (Exception ef)
            {
                throw ef;
            }
        }

        /// <summary>
        /// To check for the existing master
        /// </summary>
        /// <returns></returns>
        private bool MasterExists()
        {
            // When inserting, any name clash counts. When editing, the check runs only if the
            // trimmed entered name differs from the stored one; for example keeping "Sick Leave"
            // skips it, changing it to "Casual" runs it.
            bool masterIsExists = false;
            if (!editMode)                                                                  // if not the editMode state
            {
                masterIsExists = DuplicateMasterExists();
            }
            else                                                                           // if it is in editMode state
            {
                List<PayRollYearMstTreeViewItem> selectedItemList = this.mstTreeViewItemList.Where(x => x.LeaveTypesMstData.BaseData.Id.Equals(this._viewModel._leaveTypesMstData.BaseData.Id)).ToList();
                if (selectedItemList != null && selectedItemList.Count > 0)
                {
                    if (selectedItemList[0].LeaveTypesMstData.BaseData.Name != this._viewModel._leaveTypesMstData.BaseData.Name.Trim())
                    {
                        masterIsExists = DuplicateMasterExists();
                    }
                }
            }
            return masterIsExists;
        }

        /// <summary>
        /// To check the Duplication of the Master
        /// </summary>
        /// <returns></returns>
        private bool DuplicateMasterExists()
        {
            // Matching ignores case and trims the entered name only, and inactive items in the
            // flat list count too; for example " sick leave " matches a stored "Sick Leave".
            List<PayRollYearMstTreeViewItem> mstList = this.mstTreeViewItemList.Where(x => x.LeaveTypesMstData.BaseData.Name.ToLower().Equals(this._viewModel._leaveTypesMstData.BaseData.Name.ToLower().Trim())).ToList();
            // Names from the session's login master data are checked too, but alone they do not
            // block a save: the first branch needs a match in both lists, the second a match in
            // the flat list.
            List<CommonMstData> loginMstList = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(this._viewModel._leaveTypesMstData.BaseData.Name.ToLower().Trim())).ToList();
            if (loginMstList != null && loginMstList.Count > 0 && mstList != null && mstList.Count > 0)
            {
                this.msh.MessageBox(MessageType.Information, "Already Master Exists With this Name in this Master Type.");
                this.txtName.Focus();
                return true;
            }
            else if (mstList != null && mstList.Count > 0)
            {
                msh.MessageBox(MessageType.Information, "Already Master Exists With this Name.");
                this.txtName.Focus();
                return true;
            }
            return false;
        }

        /// <summary>
        /// To Inactive the Master
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {

            // Only an item with no shown children may be inactivated; children hidden because they
            // are inactive do not count, since they were never added to the tree.
            if (this.masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)this.masterTreeView.SelectedItem;
                if (!selectedItem.HasItems)
                {

                    if (msh.MessageBox(MessageType.Information, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }

                }
                else
                {

                    msh.MessageBox(MessageType.Information, "Do not Inactive the Master,Because Child Masters are there");

                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select the Master");
            }

        }

        /// <summary>
        ///  Inactivation of Master
        /// </summary>
        /// <param name="selectedItem">Master to Inactive</param>
        private void InactivationProcess(PayRollYearMstTreeViewItem selectedItem)
        {
            try
            {
                long id = selectedItem.LeaveTypesMstData.BaseData.Id;
                // The request is <Mst><MstData MstId="…"/></Mst>, sent to the general master
                // procedure with InactiveMstData.
                XElement inactiveElement = new XElement("Mst"
                                                            , new XElement("MstData"
                                                                            , new XAttribute("MstId", id)
                                                                            )
                                                        );
                string status = dch.GetResultFromDataBase(SPName.SpCodeFusMsSpMst.ToString(), inactiveElement, TransType.InactiveMstData.ToString());
                // On empty status the item is marked inactive but kept in the flat list, so
                // reactivation can find it by Id later.
                if (string.IsNullOrEmpty(status))
                {
                    selectedItem.LeaveTypesMstData.BaseData.Inactive = 1;
                    // An inactivated group stops being a combo choice; it must be present in
                    // GroupList.
                    if (selectedItem.LeaveTypesMstData.BaseData.GroupId == 1)
                    {
                        this._viewModel.GroupList.Remove(this._viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.LeaveTypesMstData.BaseData.Id)).ToList()[0]);
                        this.comboGroup.ItemsSource = null;
                        this.comboGroup.ItemsSource = this._viewModel.GroupList;
                    }
                    // ParentId greater than 0 means the item sits under a tree parent; otherwise
                    // it is removed from the root.
                    if (selectedItem.LeaveTypesMstData.BaseData.ParentId > 0)
                    {
                        PayRollYearMstTreeViewItem parentItem = (PayRollYearMstTreeViewItem)selectedItem.Parent;
                        parentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        this.masterTreeView.Items.Remove(selectedItem);
                    }

                }
            }
            catch (Exception ef)
            {
                throw ef;
            }
        }

        /// <summary>
        /// To show the Inactive Masters
        /// </summary>
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        /// <summary>
        /// Inactive masters
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                // The form is reset first; the inactive list is then requested by TypeId with
                // SelectInactiveMstData.
                RefreshProcess();
                XElement forShowInactiveMstData = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));
                string status = dch.GetResultFromDataBase(SPName.SpCodeFusMsSpMst.ToString(), forShowInactiveMstData, TransType.SelectInactiveMstData.ToString());
                // An empty status means there is nothing to reactivate, and only a message is
                // shown.
                if (!string.IsNullOrEmpty(status))
                {
                    
                    XElement inactiveElement = XElement.Parse(status);
                    ShowInactiveMastersWindow sw = new ShowInactiveMastersWindow(inactiveElement, MasterTypeId);
                    sw.cwin.ShowDialog();
                    // inactiveClicked means items were picked for reactivation; they are sent as
                    // one XML request built by MstTreeHelper.
                    if (sw.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> inactiveItemList = sw.BaseMstTreeViewItemList;
                        if (inactiveItemList != null && inactiveItemList.Count > 0)
                        {
                            XElement activateMstData = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(inactiveItemList);
                            string forActivationprocessstatus = dch.GetResultFromDataBase(SPName.SpCodeFusMsSpMst.ToString(), activateMstData, TransType.ActiveMstData.ToString());
                            // On empty status each chosen item is marked active in the flat list
                            // by Id, then the tree and group list are rebuilt from it, placing the
                            // items under their stored parents. Each chosen Id must be in the flat
                            // list.
                            if (string.IsNullOrEmpty(forActivationprocessstatus))
                            {
                                foreach (BaseMstTreeViewItem item in inactiveItemList)
                                {
                                    this.mstTreeViewItemList.Where(x => x.LeaveTypesMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].LeaveTypesMstData.BaseData.Inactive = 0;
                                }
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(this.masterTreeView, this.mstTreeViewItemList);
                                this._viewModel.GroupList = GetGroupList();
                                this.comboGroup.ItemsSource = null;
                                this.comboGroup.ItemsSource = this._viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        // Closing with OK without reactivating reopens the dialog through
                        // ShowInactiveMasters, which resets the form and queries again.
                        if (sw.cwin.OKClicked)
                        {
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "There is no Inactive Masters");
                }
            }
            catch (Exception ef)
            {
                throw ef;
            }
        }

        /// <summary>
        /// Creation of new group
        /// </summary>
        public void CreateNewGroup()
        {
            // The tree selection is kept, so the group dialog offers the selected item as the new
            // group's parent; editMode is dropped first so GroupCreationORUpdationProcess creates
            // rather than edits.
            ClearAndFocus();
            editMode = false;
            GroupCreationORUpdationProcess();
            // After the dialog the combo text shows the selected item's name.
            if (this.masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)this.masterTreeView.SelectedItem;
                this.comboGroup.Text = selectedItem.LeaveTypesMstData.BaseData.Name;
            }
        }

        /// <summary>
        ///  Creation of new Master
        /// </summary>
        public void CreateNewMaster()
        {
            // Like CreateNewGroup but for a master: the selected item's name is put into the group
            // combo text.
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (this.masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)this.masterTreeView.SelectedItem;
                this.comboGroup.Text = selectedItem.LeaveTypesMstData.BaseData.Name;
            }
        }
        
        /// <summary>
        /// Creation of new Group
        /// </summary>
        public void CreateGroup()
        {
            // Unlike CreateNewGroup, the selection is cleared first, so the new group gets no
            // preselected parent.
            RefreshProcess();
            if (this.masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)this.masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// Creation of new Master 
        /// </summary>
        public void CreateMaster()
        {
            // The selection is cleared, so no item's name is carried into the new master's form.
            RefreshProcess();
            if (this.masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)this.masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }
        #endregion

        #region Events Space...
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                EditMasterProcess();
            }
            else
            {
                MessageBox.Show("Please Select the Master", "msg", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// A double-click with no selection does nothing, since EditMasterProcess checks for it.
        /// </summary>
        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }
       
        /// <summary>
        /// Editing of Master
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (this.masterTreeView.SelectedItem != null)
                {
                    // ClearAndFocus leaves editMode alone, so it is set right after;
                    // GroupCreationORUpdationProcess needs it true to open a group in edit form.
                    ClearAndFocus();
                    editMode = true;
                    PayRollYearMstTreeViewItem selectedItem = this.masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;
                    // Masters are edited in this form; groups go to the group dialog instead.
                    if (selectedItem.LeaveTypesMstData.BaseData.GroupId == 0)
                    {
                        this.isMaster = true;
                        this.comboGroup.IsEnabled = true;
                        this.lblGroupMandatory.Text = "*";
                        this.lblMessage.Text = "Edit Master";
                        this._viewModel._leaveTypesMstData.BaseData.Id = selectedItem.LeaveTypesMstData.BaseData.Id;
                        this._viewModel._leaveTypesMstData.BaseData.TypeId = selectedItem.LeaveTypesMstData.BaseData.TypeId;
                        this._viewModel._leaveTypesMstData.BaseData.Inactive = selectedItem.LeaveTypesMstData.BaseData.Inactive;
                        this._viewModel._leaveTypesMstData.BaseData.Name = selectedItem.LeaveTypesMstData.BaseData.Name;
                        this._viewModel._leaveTypesMstData.BaseData.Code = selectedItem.LeaveTypesMstData.BaseData.Code;
                        this._viewModel._leaveTypesMstData.BaseData.Description = selectedItem.LeaveTypesMstData.BaseData.Description;
                        this._viewModel._leaveTypesMstData.BaseData.GroupId = selectedItem.LeaveTypesMstData.BaseData.GroupId;
                        // The parent Id is written into GroupData so the combo shows the master's
                        // current group; UpdateProcessForTheEditedMst reads it back as the new
                        // parent.
                        this._viewModel._leaveTypesMstData.GroupData.Id = selectedItem.LeaveTypesMstData.BaseData.ParentId;
               
                        this._viewModel._leaveTypesMstData.BaseUnit = selectedItem.LeaveTypesMstData.BaseUnit;
                        this._viewModel._leaveTypesMstData.CarryForward = selectedItem.LeaveTypesMstData.CarryForward;
                        this._viewModel._leaveTypesMstData.Encashable = selectedItem.LeaveTypesMstData.Encashable;
                        this._viewModel._leaveTypesMstData.PaidOrUnPaid = selectedItem.LeaveTypesMstData.PaidOrUnPaid;
                    
                    }
                    else
                    {
                        GroupCreationORUpdationProcess();
                    }
                }
            }
            catch (Exception ef)
            {
                throw ef;
            }
        }

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        /// <summary>
        /// Moving the Master to the Corresponding Parent
        /// </summary>
        private void MoveMasterProcess()
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                RefreshProcess();
                // Extra choice for placing the moved item at the root.
                BaseMstTreeViewItem directParentTreeItem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                List<BaseMstTreeViewItem> moveMastersList = new List<BaseMstTreeViewItem>();
                PayRollYearMstTreeViewItem moveMasterItem = (PayRollYearMstTreeViewItem)this.masterTreeView.SelectedItem;
                long currentId = moveMasterItem.LeaveTypesMstData.BaseData.Id;
                string oldParent = string.Empty;
                // Only top-level groups and, through AddingMstTreeItemToMstTreeItemList, the
                // groups nested under them become targets; masters never do. A group's nested
                // groups are added before the group itself.
                foreach (PayRollYearMstTreeViewItem item in this.masterTreeView.Items)
                {
                    if (item.LeaveTypesMstData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, moveMastersList);
                        }
                        BaseMstTreeViewItem gp = new BaseMstTreeViewItem(0, string.Empty);
                        gp.BaseData = item.LeaveTypesMstData.BaseData;
                        moveMastersList.Add(gp);
                    }
                }
                // oldParent is read only for items with a tree parent, so for a root item it stays
                // empty; MovingMasterToTheNewSelectedParent relies on that to take the item off
                // the root.
                if (moveMasterItem.LeaveTypesMstData.BaseData.ParentId > 0)     // child 
                {
                    if (moveMasterItem.LeaveTypesMstData.BaseData.GroupId == 1)  // Is this parent a group..
                    {
                        moveMastersList.Add(directParentTreeItem);               // if it is parent, we should add the direct Parent button in the movemaster ComboBox.   
                    }
                    oldParent = ((PayRollYearMstTreeViewItem)moveMasterItem.Parent).LeaveTypesMstData.BaseData.Name;
                    PayRollYearMstTreeViewItem parentItem = (PayRollYearMstTreeViewItem)moveMasterItem.Parent;

                    List<BaseMstTreeViewItem> parentBaseMstTreeItemList = moveMastersList.Where(x => x.BaseData.Id.Equals(parentItem.LeaveTypesMstData.BaseData.Id)).ToList();
                    if (parentBaseMstTreeItemList.Count > 0)
                    {
                        moveMastersList.Remove(parentBaseMstTreeItemList[0]);                                                        // we should not allow to move the moving master to it's existing parent.
                    }
                }
                List<BaseMstTreeViewItem> baseTreeItemList = moveMastersList.Where(x => x.BaseData.Id.Equals(moveMasterItem.LeaveTypesMstData.BaseData.Id)).ToList();
                if (baseTreeItemList.Count > 0)
                {
                    moveMastersList.Remove(baseTreeItemList[0]);                                                                      // we should not allow to move the moving master to it self.
                }

                MoveMastersWindow moveWindow = new MoveMastersWindow(moveMastersList);
                moveWindow.txtMasterName.Text = moveMasterItem.LeaveTypesMstData.BaseData.Name;
                moveWindow.txtCurrentParent.Text = oldParent;
                moveWindow.cwin.ShowDialog();
                if (moveWindow.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = moveWindow.NewParentBaseMstTreeItem;

                    // The chosen entry is matched to a real tree item by Id. If nothing matches,
                    // as for the root choice, a new unattached item is passed on, and its Id is
                    // what MovingMasterToTheNewSelectedParent tests against 0.
                    List<PayRollYearMstTreeViewItem> newParentList = this.mstTreeViewItemList.Where(x => x.LeaveTypesMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();

                    PayRollYearMstTreeViewItem newParentTreeItem = new PayRollYearMstTreeViewItem();
                    if (newParentList.Count > 0)
                    {
                        newParentTreeItem = newParentList[0];
                    }

                    if (newParentItem.BaseData.Name == directParentTreeItem.BaseData.Name)                  // this means we have changed the current parent to direct parent.
                    {
                        MovingMasterToTheNewSelectedParent(currentId, oldParent, newParentTreeItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(currentId, oldParent, newParentTreeItem);
                    }
                }
                else
                {
                    // OK without a move reopens the window through a fresh MoveMasterProcess call.
                    if (moveWindow.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }
                // Deselected only after the move, since MovingMasterToTheNewSelectedParent reads
                // the moving item from the tree selection.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select the Master");
            }
        }

       
        /// <summary>
        /// Getting BaseMstTreeViewItem List by adding all Group level Items and Group level item child items.
        /// </summary>
        /// <param name="item">TreeItem from the Master Tree</param>
        /// <param name="mstTreeItemList">Complete list of BaseMstTreeItems that has all group and childs for Group Items</param>
        private void AddingMstTreeItemToMstTreeItemList(PayRollYearMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            // Nested groups whose parent is the item being moved are left out with their subtrees;
            // for example moving group 5 skips group 9 (ParentId 5) and everything under 9. A
            // selection must exist when this runs.
            PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)this.masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (PayRollYearMstTreeViewItem item1 in item.Items)
                {
                    // Only groups are collected; masters inside a group are neither targets nor
                    // searched.
                    if (item1.LeaveTypesMstData.BaseData.GroupId == 1)
                    {
                        if (!(item1.LeaveTypesMstData.BaseData.ParentId == selectedItem.LeaveTypesMstData.BaseData.Id))
                        {
                            AddingMstTreeItemToMstTreeItemList(item1, mstTreeItemList);
                            BaseMstTreeViewItem gp = new BaseMstTreeViewItem(0, string.Empty);
                            gp.BaseData = item1.LeaveTypesMstData.BaseData;
                            mstTreeItemList.Add(gp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moving the Master to the user Selected Parent
        /// </summary>
        /// <param name="mstId">Selected Master Id</param>
        /// <param name="oldParentName">Previous Parent</param>
        /// <param name="newParentTreeItem">Selected Parent from the Move Master Window</param>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, PayRollYearMstTreeViewItem newParentTreeItem)
        {
            try
            {
                // The request is <Mst><MstData MstId ParentId/></Mst>, sent with MoveMasterData; a
                // ParentId of 0 is the root choice.
                XElement moveMasters = new XElement("Mst"
                                                    , new XElement("MstData"
                                                                 , new XAttribute("MstId", mstId)
                                                                 , new XAttribute("ParentId", newParentTreeItem.LeaveTypesMstData.BaseData.Id)
                                                                    )
                                                    );
                string status = dch.GetResultFromDataBase(SPName.SpCodeFusMsSpMst.ToString(), moveMasters, TransType.MoveMasterData.ToString());
                // The tree and the flat list change only after an empty status.
                if (string.IsNullOrEmpty(status))
                {
                    PayRollYearMstTreeViewItem moveMasterTreeItem = (PayRollYearMstTreeViewItem)this.masterTreeView.SelectedItem;
                    // A non-empty old parent name means the item has a tree parent to leave;
                    // otherwise it is taken off the root.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        PayRollYearMstTreeViewItem oldParent = (PayRollYearMstTreeViewItem)moveMasterTreeItem.Parent;
                        oldParent.Items.Remove(moveMasterTreeItem);
                    }
                    else
                    {
                        this.masterTreeView.Items.Remove(moveMasterTreeItem);
                    }

                    if (newParentTreeItem.LeaveTypesMstData.BaseData.Id != 0)                               // 0 -> Direct Parent without Grouping
                    {
                        // The flat list gets the new ParentId so later rebuilds keep the new
                        // placement.
                        this.mstTreeViewItemList.Where(x => x.LeaveTypesMstData.BaseData.Id.Equals(mstId)).ToList()[0].LeaveTypesMstData.BaseData.ParentId = newParentTreeItem.LeaveTypesMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(moveMasterTreeItem);
                    }
                    else
                    {
                        this.mstTreeViewItemList.Where(x => x.LeaveTypesMstData.BaseData.Id.Equals(mstId)).ToList()[0].LeaveTypesMstData.BaseData.ParentId = newParentTreeItem.LeaveTypesMstData.BaseData.Id;
                        this.masterTreeView.Items.Add(moveMasterTreeItem);
                    }
                    moveMasterTreeItem.IsSelected = true;

                }
            }
            catch (Exception ef)
            {
                // Errors here are shown in a message box and not passed on, unlike the other
                // methods, which rethrow.
                MessageBox.Show(ef.Message);


            }
        }

        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Same as Refresh: form reset and tree rebuilt from the in-memory list.
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(this.masterTreeView, this.mstTreeViewItemList);
        }

        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 on the tree starts a rename, like the context menu entry.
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
        /// Renaming Mst Process
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                if (this.masterTreeView.SelectedItem != null)
                {

                    // The form is reset first; the tree selection is left alone so the rename
                    // still targets it.
                    RefreshProcess();
                    PayRollYearMstTreeViewItem renamebleItem = (PayRollYearMstTreeViewItem)this.masterTreeView.SelectedItem;
                    RenameMastersWindow renameMasters = new RenameMastersWindow();
                    long selectedMstId = renamebleItem.LeaveTypesMstData.BaseData.Id;
                    // The current name comes from the tree header rather than the stored Name;
                    // this control always sets both together.
                    string selectedMstName = ((PayRollYearMstTreeViewItem)this.masterTreeView.SelectedItem).Header.ToString();
                    renameMasters.txtCurrentName.Text = selectedMstName.Trim();
                    renameMasters.cwin.ShowDialog();
                    if (renameMasters.renameClicked)
                    {
                        // The new name is compared ignoring case against every name in the flat
                        // list, inactive ones and the item's own included; any match cancels the
                        // rename with a message.
                        List<PayRollYearMstTreeViewItem> selectedMasterItemList = this.mstTreeViewItemList.Where(x => x.LeaveTypesMstData.BaseData.Name.ToLower().Equals((renameMasters.NewName).ToLower().Trim())).ToList();
                        if (selectedMasterItemList != null && selectedMasterItemList.Count > 0)
                        {
                            msh.MessageBox(MessageType.Information, "Already Master exists  with this Name in this Master Type");
                        }
                        else
                        {
                            // Sent with RenameMstData; an empty status is success, any other
                            // status is reported as a name clash.
                            string status = RenameDataProcess(selectedMstId, renameMasters.NewName);
                            if (string.IsNullOrEmpty(status))
                            {
                                renamebleItem.Header = renameMasters.NewName;
                                renamebleItem.LeaveTypesMstData.BaseData.Name = renameMasters.NewName;
                                // A renamed group is renamed in GroupList too, and the combo is
                                // rebound.
                                if (renamebleItem.LeaveTypesMstData.BaseData.GroupId == 1)
                                {
                                    this._viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.LeaveTypesMstData.BaseData.Id)).ToList()[0].Name = renameMasters.NewName;
                                    this.comboGroup.ItemsSource = null;
                                    this.comboGroup.ItemsSource = this._viewModel.GroupList;
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Already Master exists  with this Name");
                            }
                        }
                    }
                    else
                    {
                        // OK without renaming reopens the dialog through a fresh RenameProcess
                        // call.
                        if (renameMasters.cwin.OKClicked)
                        {
                            RenameProcess();
                        }
                    }
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select the Master");
                }
            }
            catch (Exception ef)
            {
                throw ef;
            }
        }

        /// <summary>
        /// Renaming Data Process
        /// </summary>
        /// <param name="mstId">Selected Master Id</param>
        /// <param name="newName">New Name to update</param>
        /// <returns></returns>
        private string RenameDataProcess(long mstId, string newName)
        {
            try
            {
                // The request is <Mst><MstData MstId Name/></Mst>; the raw status string is
                // returned for the caller to judge.
                XElement inactiveElement = new XElement("Mst"
                                                        , new XElement("MstData"
                                                                     , new XAttribute("MstId", mstId)
                                                                     , new XAttribute("Name", newName)
                                                                     )
                                                        );
                return dch.GetResultFromDataBase(SPName.SpCodeFusMsSpMst.ToString(), inactiveElement, TransType.RenameMstData.ToString());
            }
            catch (Exception ef)
            {
                throw ef;
            }
        }

        
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Menu entries depend on the selection: groups and masters get different
            // configurations from ContextMenuHelper, and with no selection its items are
            // collapsed.
            if (this.masterTreeView.SelectedItem != null)
            {
                this.contextMenuTreeView.Visibility = Visibility.Visible;
                PayRollYearMstTreeViewItem item = (PayRollYearMstTreeViewItem)this.masterTreeView.SelectedItem;

                if (item.LeaveTypesMstData.BaseData.GroupId == 1)
                {
                    new ContextMenuHelper().MasterContextMenuConfigurationForGroupClick(this.contextMenuTreeView);
                }
                else
                {
                    new ContextMenuHelper().MasterContextMenuConfigurationForMasterClick(this.contextMenuTreeView);
                }
            }
            else
            {
                new ContextMenuHelper().SetGivenContextMenuItemVisibilityCollapse(this.contextMenuTreeView);
            }
        }

       

        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)this.masterTreeView.SelectedItem;
                // The combo is reset first, then GroupData is set to the selected item's parent
                // group when that parent is in GroupList; both branches look it up by ParentId.
                // For a root item nothing matches and GroupData keeps its previous value.
                this.comboGroup.SelectedIndex = -1;
                if (selectedItem.LeaveTypesMstData.BaseData.GroupId == 1)
                {

                    List<MstType> selectedParentGroup = this._viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.LeaveTypesMstData.BaseData.ParentId)).ToList();
                    if (selectedParentGroup.Count > 0)
                    {
                        this._viewModel._leaveTypesMstData.GroupData = selectedParentGroup[0];
                    }
                }
                else
                {
                    long selectedGroupId = selectedItem.LeaveTypesMstData.BaseData.ParentId;
                    List<MstType> selectedParentGroup = this._viewModel.GroupList.Where(x => x.Id.Equals(selectedGroupId)).ToList();
                    if (selectedParentGroup.Count > 0)
                    {
                        this._viewModel._leaveTypesMstData.GroupData = selectedParentGroup[0];
                    }
                }
            }
        }

        /// <summary>
        /// Creating a new Group or updating the selected Group through the Group Master window
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            // The edit branch runs when EditMasterProcess opened a group; the dialog gets the
            // group list, the edit flag and the item's current data.
            if (editMode)
            {
                PayRollYearMstTreeViewItem selectedItem = this.masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;
                if (selectedItem != null)
                {
                    GarlaRex.Masters.CommonGroupMasterUC groupMaster = new GarlaRex.Masters.CommonGroupMasterUC(masterTypeId, this._viewModel.GroupList, editMode, new MstType(), selectedItem.LeaveTypesMstData.BaseData);
                    // Changes are applied only when the dialog closed with OK and reports a save
                    // or update.
                    if (groupMaster.win.OKClicked)
                    {
                        if (groupMaster.isSaveOrUpdate)
                        {
                            selectedItem.Header = groupMaster._commonMstData.Name.Trim();
                            selectedItem.LeaveTypesMstData.BaseData.Name = groupMaster._commonMstData.Name.Trim();
                            selectedItem.LeaveTypesMstData.BaseData.Code = groupMaster._commonMstData.Code.Trim();
                            selectedItem.LeaveTypesMstData.BaseData.Description = groupMaster._commonMstData.Description.Trim();
                            selectedItem.LeaveTypesMstData.BaseData.TypeId = groupMaster._commonMstData.TypeId;
                            selectedItem.LeaveTypesMstData.BaseData.RoleId = groupMaster._commonMstData.RoleId;
                            // Group is copied only when the item's previous GroupId is not 1,
                            // because GroupId is overwritten from the dialog on the next line.
                            if (!(selectedItem.LeaveTypesMstData.BaseData.GroupId == 1))
                            {
                                selectedItem.LeaveTypesMstData.BaseData.Group = groupMaster._commonMstData.Group;
                            }
                            selectedItem.LeaveTypesMstData.BaseData.GroupId = groupMaster._commonMstData.GroupId;
                            // The edited group must be in GroupList; its entry is renamed there.
                            this._viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.LeaveTypesMstData.BaseData.Id)).ToList()[0].Name = selectedItem.LeaveTypesMstData.BaseData.Name;
                            this.comboGroup.ItemsSource = null;
                            this.comboGroup.ItemsSource = this._viewModel.GroupList;
                        }
                    }
                }
                // editMode is dropped whether or not the dialog saved anything.
                editMode = false;
            }
            else
            {
                CommonMstData groupData = new CommonMstData();
                // With an item selected, its matching group entry, found in GroupList by Id
                // through ListHelper, is passed as the preselected parent.
                if (this.masterTreeView.SelectedItem != null)
                {
                    PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)this.masterTreeView.SelectedItem;
                    groupData.Group = new TalleTor.Helpers.ListHelper().GetMstTypeDataByGivenList(selectedItem.LeaveTypesMstData.BaseData.Id, this._viewModel.GroupList);
                }
                GarlaRex.Masters.CommonGroupMasterUC groupMaster = new GarlaRex.Masters.CommonGroupMasterUC(masterTypeId, this._viewModel.GroupList, editMode, groupData.Group, new CommonMstData());
                if (groupMaster.win.OKClicked)
                {
                    if (groupMaster.isSaveOrUpdate)
                    {
                        // The new group item is built from the dialog's saved data, including the
                        // Id the dialog returns.
                        PayRollYearMstTreeViewItem newGroupItem = new PayRollYearMstTreeViewItem();
                        newGroupItem.LeaveTypesMstData.BaseData.Name = groupMaster._commonMstData.Name;
                        newGroupItem.LeaveTypesMstData.BaseData.Id = groupMaster._commonMstData.Id;
                        newGroupItem.Header = groupMaster._commonMstData.Name.Trim();
                        newGroupItem.LeaveTypesMstData.BaseData.TypeId = MasterTypeId;
                        newGroupItem.LeaveTypesMstData.BaseData.ParentId = groupMaster._commonMstData.ParentId;
                        newGroupItem.LeaveTypesMstData.BaseData.Code = groupMaster._commonMstData.Code.Trim();
                        newGroupItem.LeaveTypesMstData.BaseData.Description = groupMaster._commonMstData.Description.Trim();
                        newGroupItem.LeaveTypesMstData.BaseData.GroupId = groupMaster._commonMstData.GroupId;
                        newGroupItem.LeaveTypesMstData.BaseData.RoleId = groupMaster._commonMstData.RoleId;
                        newGroupItem.LeaveTypesMstData.BaseData.TypeId = groupMaster._commonMstData.TypeId;
                        this.mstTreeViewItemList.Add(newGroupItem);
                        // Also added to the session's login master list, which
                        // DuplicateMasterExists checks alongside the flat list.
                        TalleTor.Constants.LoginUserSession._LoginMstDataList.Add(newGroupItem.LeaveTypesMstData.BaseData);
                        newGroupItem.FontWeight = FontWeights.Bold;
                        // With a parent group the item goes under that group's tree item when it
                        // is found; with none it becomes a root.
                        if (groupMaster._commonMstData.Group.Id > 0)
                        {
                            List<PayRollYearMstTreeViewItem> parentItemList = this.mstTreeViewItemList.Where(x => x.LeaveTypesMstData.BaseData.Id.Equals(groupMaster._commonMstData.Group.Id)).ToList();
                            if (parentItemList != null && parentItemList.Count > 0)
                            {
                                PayRollYearMstTreeViewItem parentItem = this.mstTreeViewItemList.Where(x => x.LeaveTypesMstData.BaseData.Id.Equals(groupMaster._commonMstData.Group.Id)).ToList()[0];
                                parentItem.Items.Add(newGroupItem);
                            }
                        }
                        else
                        {
                            this.masterTreeView.Items.Add(newGroupItem);
                        }
                        // Every new group becomes a combo choice at once, without a rebuild.
                        MstType gr = new MstType();
                        gr.Id = groupMaster._commonMstData.Id;
                        gr.Name = groupMaster._commonMstData.Name;
                        this._viewModel.GroupList.Add(gr);
                        this.comboGroup.ItemsSource = null;
                        this.comboGroup.ItemsSource = this._viewModel.GroupList;
                    }
                }
            }
        }
        #endregion
    }
}
