/*
 * Maintains attendance-type master records in a WPF tree where each record is either a group
 * (GroupId 1, drawn bold) or a master (GroupId 0), linked to its parent group by ParentId. At
 * construction the records are read as XML from a stored procedure into the flat list
 * mstTreeViewItemList, which then feeds both the tree and the group combo. Insert, update,
 * inactivate, reactivate, move and rename each send an XML request through DataConnHelper and, on
 * success, patch that list, the visible tree and _viewModel.GroupList in place instead of
 * reloading. editMode and isMaster steer the shared form between creating and editing and between
 * master and group wording, and RefreshProcess or ClearAllControls return it to create-master
 * mode.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;
namespace RalbeFen
{
    public partial class AttendanceTypesUC : UserControl, IMaster
    {
        /// <summary>
        /// Backing field of MasterTypeId. The constructor fills it from MstTypeId.AttendanceTypes,
        /// and it is sent as the TypeId attribute of the select requests and handed to the group
        /// and inactive-master dialogs.
        /// </summary>
        private int masterTypeId;
        /// <summary>
        /// Holds the record bound to the form (_attendanceTypeMstData), the group entries shown in
        /// comboGroup (GroupList) and the unit entries shown in comboBaseUnit (UnitList).
        /// </summary>
        public AttendanceTypesMstViewModel _viewModel;
        /// <summary>
        /// Every loaded or newly created record, active or inactive, held as the same item objects
        /// that are placed in the tree. Inactivation only flags an item here, so duplicate-name
        /// checks and reactivation still see it, and every tree rebuild re-reads this list.
        /// </summary>
        private List<PayRollYearMstTreeViewItem> mstTreeViewItemList;
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        private MSGHelper msh;
        /// <summary>
        /// False routes SaveMaster to an insert and true to an update. EditMasterProcess sets it,
        /// and RefreshProcess, the create paths and a successful update clear it.
        /// GroupCreationORUpdationProcess also reads it to choose between editing and creating a
        /// group.
        /// </summary>
        bool editMode = false;
        /// <summary>
        /// Only picks the "Master" or "Group" wording of the save and update success messages. The
        /// create-mode helpers and EditMasterProcess set it.
        /// </summary>
        bool isMaster = true;
        /*====================================================================================================*/
        public AttendanceTypesUC()
        {
            InitializeComponent();
            MasterTypeId = Convert.ToInt32(MstTypeId.AttendanceTypes);
            _viewModel = new AttendanceTypesMstViewModel();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            mstTreeViewItemList = new List<PayRollYearMstTreeViewItem>();
            ch = new ConfigurationHelper();
            // Records are read from the database only when ModeHelper reports server validation.
            // Otherwise the list stays empty, so the tree and the group combo start empty.
            if (new ModeHelper().GetServerValidation())
            {
                mstTreeViewItemList = GetMstTreeViewItemList();
            }
            // GetGroupList reads mstTreeViewItemList, so it has to run after the list is loaded.
            // The tree is then filled from the same item objects.
            _viewModel.GroupList = GetGroupList();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
            // The master panel binds to the record and the attendance-info panel to its nested
            // AttendanceInfoData, so the save and update paths read the user's input from these
            // view model objects rather than from the controls.
            wpMaster.DataContext = _viewModel._attendanceTypeMstData;
            wpAttendanceTypeInfo.DataContext = _viewModel._attendanceTypeMstData.AttendanceInfoData;
            _viewModel.UnitList = new ListHelper().GetCommonMstDataList(MstTypeId.Units);
            comboBaseUnit.ItemsSource = _viewModel.UnitList;
            comboGroup.ItemsSource = _viewModel.GroupList;
            // Starts the form in create-master mode: GroupId 0, the group marked mandatory and the
            // "Create New Master" caption.
            ApplyCreateNewMasterData();
            // Focus goes to the name box once the control is loaded, and the focus handlers hooked
            // next select its text so typing replaces it.
            Loaded += new RoutedEventHandler(AttendanceTypesUC_Loaded);
            GotFocusForTextFields();
        }
        /// <summary>
        /// Hooks the name, code and description boxes so that gaining focus selects their whole
        /// content.
        /// </summary>
        public void GotFocusForTextFields()
        {
            this.txtName.GotFocus += new RoutedEventHandler(txtName_GotFocus);
            this.txtCode.GotFocus += new RoutedEventHandler(txtCode_GotFocus);
            this.txtDescription.GotFocus += new RoutedEventHandler(txtDescription_GotFocus);
        }
        private void txtDescription_GotFocus(object sender, RoutedEventArgs e)
        {
            txtDescription.SelectAll();
        }

        private void txtCode_GotFocus(object sender, RoutedEventArgs e)
        {
            txtCode.SelectAll();
        }

        private void txtName_GotFocus(object sender, RoutedEventArgs e)
        {
            txtName.SelectAll();
        }
        private void AttendanceTypesUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }
        /// <summary>
        /// Rebuilds the tree only when there is at least one item. An empty or null list leaves
        /// whatever the tree already shows untouched.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewList);
            }
        }
        /// <summary>
        /// Lays out the top level: items whose ParentId is 0 and whose Inactive flag is 0 are added
        /// to the tree, and their descendants are attached recursively. An inactive item is skipped
        /// together with its whole subtree. For example, with A (Id 5, ParentId 0, GroupId 1) and B
        /// (Id 7, ParentId 5, GroupId 0), A becomes a bold top-level item and B a normal-weight
        /// child of A.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            try
            {
                // The tree is cleared first because Refresh and reactivation call this again with
                // the same item objects, which are then re-added.
                treeView.Items.Clear();
                // ParentId 0 marks a top-level record. Children are found by matching their
                // ParentId against the parent's Id.
                List<PayRollYearMstTreeViewItem> mstItemList = mstTreeViewList.Where(x => x.AttendanceTypesMstData.BaseData.ParentId.Equals(0)).ToList();
                foreach (PayRollYearMstTreeViewItem parentItem in mstItemList)
                {
                    if (parentItem.AttendanceTypesMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        List<PayRollYearMstTreeViewItem> childList = mstTreeViewList.Where(x => x.AttendanceTypesMstData.BaseData.ParentId.Equals(parentItem.AttendanceTypesMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }
                        // Groups are drawn bold and masters in normal weight; any nonzero GroupId
                        // counts as bold here.
                        if (parentItem.AttendanceTypesMstData.BaseData.GroupId == 0)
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
            catch (Exception error) { throw error; }
        }
        /// <summary>
        /// Attaches the active items of childList under parentItem and recurses into each one,
        /// searching the full list for grandchildren by ParentId. parentItem's old children are
        /// cleared first so a rebuild does not keep stale or repeated entries. The recursion
        /// follows ParentId links, so it relies on them forming a tree.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(PayRollYearMstTreeViewItem parentItem, List<PayRollYearMstTreeViewItem> childList,List<PayRollYearMstTreeViewItem> list)
        {
            try
            {
                parentItem.Items.Clear();
                foreach (PayRollYearMstTreeViewItem item in childList)
                {
                    if (item.AttendanceTypesMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        List<PayRollYearMstTreeViewItem> childLists = list.Where(x => x.AttendanceTypesMstData.BaseData.ParentId.Equals(item.AttendanceTypesMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childLists, list);
                        }
                        if (item.AttendanceTypesMstData.BaseData.GroupId == 0)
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
            catch (Exception error) { throw error; }
        }
        /// <summary>
        /// Builds the entries for comboGroup as MstType objects carrying only Id and Name, in the
        /// order of mstTreeViewItemList.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            List<MstType> result = new List<MstType>();
            // Every active item with GroupId 1 becomes a combo entry. Reactivation calls this
            // again to rebuild the list from scratch.
            List<PayRollYearMstTreeViewItem> groupList = mstTreeViewItemList.Where(x => x.AttendanceTypesMstData.BaseData.GroupId == 1 && x.AttendanceTypesMstData.BaseData.Inactive == 0).ToList();
            MstType group;
            foreach (var item in groupList)
            {
                group = new MstType();
                group.Id = item.AttendanceTypesMstData.BaseData.Id;
                group.Name = item.AttendanceTypesMstData.BaseData.Name;
                result.Add(group);
            }
            return result;
        }
        /// <summary>
        /// Requests this master type's records with a Select transaction. The request is an Mst
        /// element wrapping an MstData element whose TypeId attribute is MasterTypeId, and each
        /// child element of the returned XML root becomes one tree item. A null or empty reply
        /// gives an empty list. Malformed XML, or a child without a TypeId attribute, throws out of
        /// the method.
        /// </summary>
        private List<PayRollYearMstTreeViewItem> GetMstTreeViewItemList()
        {
            try
            {
                List<PayRollYearMstTreeViewItem> mstTreeViewList = new List<PayRollYearMstTreeViewItem>();
                XElement xEle = new XElement("Mst",
                                    new XElement("MstData",
                                    new XAttribute("TypeId", MasterTypeId)));
                // The attendance-types procedure answers with one XML string holding the records,
                // or with nothing.
                string resultData = dch.GetResultFromDataBase(SPName.SP_MST_ATTENDANCE_TYPES.ToString(),
                    xEle, TransType.Select.ToString());

                if (!string.IsNullOrEmpty(resultData))
                {
                    XElement mstXEle = XElement.Parse(resultData);
                    foreach (XElement mstTreeEle in mstXEle.Elements())
                    {
                        // Each record carries its own TypeId, which is copied onto the item.
                        int mstTypeId = Convert.ToInt32(mstTreeEle.Attribute("TypeId").Value);
                        PayRollYearMstTreeViewItem mstTree = GetAttendanceTypeMstTreeViewItem(mstTreeEle, mstTypeId);
                        mstTreeViewList.Add(mstTree);
                    }
                }
                return mstTreeViewList;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// Copies one record element into a new tree item. The attributes Name, MstId, ParentId,
        /// Code, Description, Inactive and GroupId are read without null checks, so a missing one
        /// throws, and the numeric ones throw on text that does not convert. The header shows the
        /// same text as the stored Name.
        /// </summary>
        public PayRollYearMstTreeViewItem GetAttendanceTypeMstTreeViewItem(XElement mstXEle,int mstTypeId)
        {
            PayRollYearMstTreeViewItem mstTreeViewItem = new PayRollYearMstTreeViewItem();
            mstTreeViewItem.AttendanceTypesMstData.BaseData.TypeId = mstTypeId;
            mstTreeViewItem.Header = mstXEle.Attribute("Name").Value;
            mstTreeViewItem.AttendanceTypesMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            mstTreeViewItem.AttendanceTypesMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            mstTreeViewItem.AttendanceTypesMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            mstTreeViewItem.AttendanceTypesMstData.BaseData.Name = mstXEle.Attribute("Name").Value;
            mstTreeViewItem.AttendanceTypesMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            mstTreeViewItem.AttendanceTypesMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            mstTreeViewItem.AttendanceTypesMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            // Child elements are optional. AttendanceTypeData supplies the base unit, looked up by
            // UnitId through ListHelper, and PayRate, taken from Qty. AttendanceTypeInfoData
            // supplies the three attendance flags and Comments, each only if its attribute is
            // present. Without them the item keeps the defaults of a new item.
            if (mstXEle.HasElements)
            {
                foreach (XElement element in mstXEle.Elements())
                {
                    if (element.Name == "AttendanceTypeData")
                    {
                        if (element.Attribute("UnitId") != null)
                            mstTreeViewItem.AttendanceTypesMstData.BaseUnit = new ListHelper().GetCommonMstData(Convert.ToInt64(element.Attribute("UnitId").Value));
                        if (element.Attribute("Qty") != null)
                            mstTreeViewItem.AttendanceTypesMstData.PayRate = Convert.ToDecimal(element.Attribute("Qty").Value);
                    }
                    else if (element.Name == "AttendanceTypeInfoData")
                    {
                        if (element.Attribute("IsDefaultAttendance") != null)
                            mstTreeViewItem.AttendanceTypesMstData.AttendanceInfoData.IsDefaultAttendance = Convert.ToInt32(element.Attribute("IsDefaultAttendance").Value);
                        if (element.Attribute("IsHolidayAttendance") != null)
                            mstTreeViewItem.AttendanceTypesMstData.AttendanceInfoData.IsHolidayAttendance = Convert.ToInt32(element.Attribute("IsHolidayAttendance").Value);
                        if (element.Attribute("IsOverTimeAttendance") != null)
                            mstTreeViewItem.AttendanceTypesMstData.AttendanceInfoData.IsOverTimeAttendance = Convert.ToInt32(element.Attribute("IsOverTimeAttendance").Value);
                        if (element.Attribute("Comments") != null)
                            mstTreeViewItem.AttendanceTypesMstData.AttendanceInfoData.Comments = element.Attribute("Comments").Value;
                    }
                }
            }
            return mstTreeViewItem;
        }
        /*====================================================================================================*/
        //properties
        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }
        /*====================================================================================================*/
        //"SaveMaster,SaveConfiguration,Refresh" methods will implement Tool Bars BackStage View 
       public int SaveMaster()
        {
            // Nothing is saved unless validation passes, and validation shows its own messages.
            // The method returns 1 on every path, so the outcome shows only in the message boxes
            // and the tree.
            if(EnteredDataIsValid())
            {
                if(!editMode)
                {
                    SaveProcessForTheNewlyCreatedMst();
                }
                else
                {
                    editMode = true;
                    UpdateProcessForTheEditedMst();
                }
            }
            return 1;
        }
        /// <summary>
        /// Inserts the form's record as a new master or group under the group chosen in the combo.
        /// The reply must parse as a positive number, which is taken as the new record's Id for the
        /// tree item. Any other reply ends the method with no message, and the form is left as it
        /// was.
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst()
        {
            long parentId = 0;
            // A group Id of 0 or less leaves the record at the top level, with ParentId 0.
            if (_viewModel._attendanceTypeMstData.GroupData.Id > 0)
            {
                parentId = _viewModel._attendanceTypeMstData.GroupData.Id;
            }
            // An Id from ConfigurationHelper is put on the record before the XML is built, while
            // the tree item below uses the Id returned by the insert.
            _viewModel._attendanceTypeMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._attendanceTypeMstData.BaseData.ParentId = parentId;
            _viewModel._attendanceTypeMstData.BaseData.TypeId = MasterTypeId;
            // PrepareXelementData builds the request from the view model, so Id, ParentId and
            // TypeId must be set on it first.
            XElement mstXele = _viewModel.PrepareXelementData();
            string result = dch.GetResultFromDataBase(SPName.SP_MST_ATTENDANCE_TYPES.ToString(),
                mstXele, TransType.Insert.ToString());
            long mstId;
            // A reply that is not a number, or that is 0 or negative, is not treated as an insert.
            if (long.TryParse(result, out mstId))
            {
                if (mstId > 0)
                {
                    // The new item takes the trimmed name, code and description, so the tree and
                    // later duplicate-name checks see the trimmed values.
                    PayRollYearMstTreeViewItem mstTreeViewItem = new PayRollYearMstTreeViewItem();
                    mstTreeViewItem.AttendanceTypesMstData.BaseData.TypeId = MasterTypeId;
                    mstTreeViewItem.AttendanceTypesMstData.BaseData.Id = mstId;
                    mstTreeViewItem.AttendanceTypesMstData.BaseData.Name = _viewModel._attendanceTypeMstData.BaseData.Name.Trim();
                    mstTreeViewItem.Header = _viewModel._attendanceTypeMstData.BaseData.Name.Trim();
                    mstTreeViewItem.AttendanceTypesMstData.BaseData.ParentId = parentId;
                    mstTreeViewItem.AttendanceTypesMstData.BaseData.Code = _viewModel._attendanceTypeMstData.BaseData.Code.Trim();
                    mstTreeViewItem.AttendanceTypesMstData.BaseData.Description = _viewModel._attendanceTypeMstData.BaseData.Description.Trim();
                    mstTreeViewItem.AttendanceTypesMstData.BaseData.GroupId = _viewModel._attendanceTypeMstData.BaseData.GroupId;
                    mstTreeViewItem.AttendanceTypesMstData.BaseUnit = _viewModel._attendanceTypeMstData.BaseUnit;
                    mstTreeViewItem.AttendanceTypesMstData.PayRate = _viewModel._attendanceTypeMstData.PayRate;
                    mstTreeViewItem.AttendanceTypesMstData.AttendanceInfoData.IsDefaultAttendance = _viewModel._attendanceTypeMstData.AttendanceInfoData.IsDefaultAttendance;
                    mstTreeViewItem.AttendanceTypesMstData.AttendanceInfoData.IsHolidayAttendance = _viewModel._attendanceTypeMstData.AttendanceInfoData.IsHolidayAttendance;
                    mstTreeViewItem.AttendanceTypesMstData.AttendanceInfoData.IsOverTimeAttendance = _viewModel._attendanceTypeMstData.AttendanceInfoData.IsOverTimeAttendance;
                    mstTreeViewItem.AttendanceTypesMstData.AttendanceInfoData.Comments = _viewModel._attendanceTypeMstData.AttendanceInfoData.Comments;
                    // Adding to the flat list makes the new record visible to duplicate checks,
                    // later edits and tree rebuilds.
                    mstTreeViewItemList.Add(mstTreeViewItem);
                    if (_viewModel._attendanceTypeMstData.GroupData.Id > 0)
                    {
                        // Expects the chosen group to be in the flat list. The first item with
                        // that Id becomes the visual parent.
                        PayRollYearMstTreeViewItem parentItem = mstTreeViewItemList.Where(x => x.AttendanceTypesMstData.BaseData.Id.Equals(_viewModel._attendanceTypeMstData.GroupData.Id)).ToList()[0];
                        parentItem.Items.Add(mstTreeViewItem);
                        if (mstTreeViewItem.AttendanceTypesMstData.BaseData.GroupId == 1)
                        {
                            mstTreeViewItem.FontWeight = FontWeights.Bold;
                            MstType mst = new MstType();
                            mst.Id = mstId;
                            mst.Name = mstTreeViewItem.AttendanceTypesMstData.BaseData.Name;
                            // A new group becomes a choice in comboGroup at once. ItemsSource is
                            // set to null and back because reassigning the same List instance
                            // would not make the combo re-read it.
                            _viewModel.GroupList.Add(mst);
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                        else
                        {
                            mstTreeViewItem.FontWeight = FontWeights.Normal;
                        }
                    }
                    else
                    {
                        if (mstTreeViewItem.AttendanceTypesMstData.BaseData.GroupId == 1)
                        {
                            mstTreeViewItem.FontWeight = FontWeights.Bold;
                            MstType mst = new MstType();
                            mst.Id = mstId;
                            mst.Name = mstTreeViewItem.AttendanceTypesMstData.BaseData.Name;
                            _viewModel.GroupList.Add(mst);
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                        else
                        {
                            mstTreeViewItem.FontWeight = FontWeights.Normal;
                        }
                        // Without a group the record goes to the top level of the tree.
                        masterTreeView.Items.Add(mstTreeViewItem);
                    }
                    if (isMaster)
                    {
                        msh.MessageBox(MessageType.Success, "Master Created Successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Success, "Group Created Successfully.");
                    }
                    // ClearAllControls then returns the form to create-master mode, so the next
                    // save is again an insert of a master.
                    mstTreeViewItem.IsSelected = false;
                    ClearAllControls();
                }
            }

        }
        /// <summary>
        /// Saves edits to the record loaded in the form, found in the flat list by the view model's
        /// Id, and then moves its tree item if the parent changed. Any non-empty reply only returns
        /// focus to the name box, leaving the item and the form as they were.
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                PayRollYearMstTreeViewItem selectedItem = mstTreeViewItemList.Where(x => x.AttendanceTypesMstData.BaseData.Id.Equals(_viewModel._attendanceTypeMstData.BaseData.Id)
                                                           ).ToList()[0];
                // A master takes its parent from the group combo. A group keeps its stored parent,
                // so a group's place in the tree changes only through the move command.
                if(selectedItem.AttendanceTypesMstData.BaseData.GroupId != 1)
                {
                    _viewModel._attendanceTypeMstData.BaseData.ParentId = _viewModel._attendanceTypeMstData.GroupData.Id;
                }
                else
                {
                    _viewModel._attendanceTypeMstData.BaseData.ParentId = selectedItem.AttendanceTypesMstData.BaseData.ParentId;
                }
                XElement mstXele = _viewModel.PrepareXelementData();
                // Update replies are read the other way round from inserts: an empty string means
                // success.
                string result = dch.GetResultFromDataBase(SPName.SP_MST_ATTENDANCE_TYPES.ToString(),
                    mstXele, TransType.Update.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    selectedItem.Header = _viewModel._attendanceTypeMstData.BaseData.Name.Trim();
                    selectedItem.AttendanceTypesMstData.BaseData.Id = _viewModel._attendanceTypeMstData.BaseData.Id;
                    selectedItem.AttendanceTypesMstData.BaseData.Name = _viewModel._attendanceTypeMstData.BaseData.Name.Trim();
                    selectedItem.AttendanceTypesMstData.BaseData.Code = _viewModel._attendanceTypeMstData.BaseData.Code.Trim();
                    selectedItem.AttendanceTypesMstData.BaseData.Description = _viewModel._attendanceTypeMstData.BaseData.Description.Trim();
                    selectedItem.AttendanceTypesMstData.BaseData.Group = _viewModel._attendanceTypeMstData.BaseData.Group;
                    selectedItem.AttendanceTypesMstData.BaseData.GroupId = _viewModel._attendanceTypeMstData.BaseData.GroupId;
                    selectedItem.AttendanceTypesMstData.BaseUnit = _viewModel._attendanceTypeMstData.BaseUnit;
                    selectedItem.AttendanceTypesMstData.PayRate = _viewModel._attendanceTypeMstData.PayRate;
                    selectedItem.AttendanceTypesMstData.AttendanceInfoData.IsDefaultAttendance = _viewModel._attendanceTypeMstData.AttendanceInfoData.IsDefaultAttendance;
                    selectedItem.AttendanceTypesMstData.AttendanceInfoData.IsHolidayAttendance = _viewModel._attendanceTypeMstData.AttendanceInfoData.IsHolidayAttendance;
                    selectedItem.AttendanceTypesMstData.AttendanceInfoData.IsOverTimeAttendance = _viewModel._attendanceTypeMstData.AttendanceInfoData.IsOverTimeAttendance;
                    selectedItem.AttendanceTypesMstData.AttendanceInfoData.Comments = _viewModel._attendanceTypeMstData.AttendanceInfoData.Comments;
                    // The item's ParentId has not been overwritten yet, so it still holds the old
                    // parent here. For example, a master under group 5 moved to group 9 is removed
                    // from item 5's children and added to item 9's. If the old parent is not in
                    // the list, the item is taken from the top level. If the new parent is not in
                    // the list, the item returns to the top level only when no group is chosen.
                    if (selectedItem.AttendanceTypesMstData.BaseData.ParentId != _viewModel._attendanceTypeMstData.BaseData.ParentId)
                    {
                        List<PayRollYearMstTreeViewItem> oldParent = mstTreeViewItemList.Where(x => x.AttendanceTypesMstData.BaseData.Id.Equals(selectedItem.AttendanceTypesMstData.BaseData.ParentId)).ToList();
                        if (oldParent.Count > 0)
                        {
                            oldParent[0].Items.Remove(selectedItem);
                        }
                        else
                            masterTreeView.Items.Remove(selectedItem);
                        List<PayRollYearMstTreeViewItem> newParent = mstTreeViewItemList.Where(x => x.AttendanceTypesMstData.BaseData.Id.Equals(_viewModel._attendanceTypeMstData.BaseData.ParentId)).ToList();
                        if (newParent.Count > 0)
                        {
                            newParent[0].Items.Add(selectedItem);
                        }
                        else if (_viewModel._attendanceTypeMstData.GroupData.Id == 0)
                        {
                            masterTreeView.Items.Add(selectedItem);
                        }
                    }
                    // Only now does a master's item record its new parent, after the comparison
                    // above has used the old one.
                    if (selectedItem.AttendanceTypesMstData.BaseData.GroupId != 1)
                    {
                        selectedItem.AttendanceTypesMstData.BaseData.ParentId = _viewModel._attendanceTypeMstData.GroupData.Id;
                    }
                    // A renamed group is renamed in comboGroup too. Its GroupList entry is
                    // expected to exist.
                    if (selectedItem.AttendanceTypesMstData.BaseData.GroupId == 1)
                    {
                        _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.AttendanceTypesMstData.BaseData.Id)).ToList()[0].Name = selectedItem.AttendanceTypesMstData.BaseData.Name;
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    if (isMaster)
                    {
                        msh.MessageBox(MessageType.Success, "Master Updated Successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Success, "Group Updated Successfully.");
                    }
                    // Leaves edit mode so the next save inserts, and restores the master wording.
                    // ClearAllControls itself does not touch editMode.
                    editMode = false;
                    isMaster = true;
                    selectedItem.IsSelected = false;
                    ClearAllControls();
                }
                else
                {
                    txtName.Focus();
                }
            }
            catch (Exception error) { throw error; }
        }
        /// <summary>
        /// Saves nothing: it shows a work-in-progress message and reports true.
        /// </summary>
        public bool SaveConfiguration()
        {
            msh.MessageBox(MessageType.Success, "Work In Progress.");
            return true;
        }
        /// <summary>
        /// Resets the form and re-lays the tree from the flat list. Nothing is re-read from the
        /// database.
        /// </summary>
        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }
        /// <summary>
        /// Puts the form back into create-master mode with no group chosen and edit mode off. Many
        /// commands call this first, so that a later SaveMaster inserts instead of updating a
        /// half-finished edit.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();
            _viewModel._attendanceTypeMstData.GroupData = null;
            editMode = false;
            ApplyCreateNewMasterData();
        }
        /// <summary>
        /// Clears the view model's values and re-enables the group combo. It does not itself change
        /// editMode or isMaster.
        /// </summary>
        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            comboGroup.IsEnabled = true;
            txtName.Focus();
        }
        /// <summary>
        /// GroupId 0 marks the record as a master, which EnteredDataIsValid then requires to have a
        /// group. The asterisk shows that the group is mandatory.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            isMaster = true;
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._attendanceTypeMstData.BaseData.GroupId = 0;
        }
        /// <summary>
        /// GroupId 1 marks the record as a group, which validation accepts without a parent group,
        /// so the mandatory marker is cleared.
        /// </summary>
        public void ApplyCreateNewGroupData()
        {
            isMaster = false;
            lblGroupMandatory.Text = string.Empty;
            lblMessage.Text = "Create New Group";
            _viewModel._attendanceTypeMstData.BaseData.GroupId = 1;
        }
        /// <summary>
        /// Same reset as RefreshProcess, except that editMode is left as it is.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            _viewModel._attendanceTypeMstData.GroupData = null;
            ApplyCreateNewMasterData();
        }
        //Entered Data Validating Methods
        private bool EnteredDataIsValid()
        {
            try
            {
                if (!string.IsNullOrEmpty(_viewModel._attendanceTypeMstData.BaseData.Name.Trim()))
                {
                    if (_viewModel._attendanceTypeMstData.BaseData.GroupId == 0)
                    {
                        
                        if (_viewModel._attendanceTypeMstData.GroupData.Id > 0)
                        {
                            if (!MasterExists())
                                return true;
                            else
                                return false;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Success, "Select Group");
                            comboGroup.Focus();
                            return false;
                        }
                    }
                    else if(_viewModel._attendanceTypeMstData.BaseData.GroupId == 1)
                    {
                        if (!MasterExists())
                            return true;
                        else
                            return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Success, "Name should not be Empty");
                    txtName.Focus();
                    return false;
                }
            }
            catch (Exception error) { throw error; }
        }
        /// <summary>
        /// Returns true when the entered name clashes with another record. A new record is always
        /// checked. An edited record is checked only when its trimmed name differs from the name
        /// stored on its list item, so saving without renaming does not clash with itself.
        /// </summary>
        private bool MasterExists()
        {
            bool response = false;
            if (!editMode)
            {
                response = DuplicateMasterExists();
            }
            else
            {
                List<PayRollYearMstTreeViewItem> updatebleItem = mstTreeViewItemList.Where(x => x.AttendanceTypesMstData.BaseData.Id.Equals(_viewModel._attendanceTypeMstData.BaseData.Id)).ToList();
                if (updatebleItem != null && updatebleItem.Count > 0)
                {
                    if (updatebleItem[0].AttendanceTypesMstData.BaseData.Name != _viewModel._attendanceTypeMstData.BaseData.Name.Trim())
                    {
                        response = DuplicateMasterExists();
                    }
                }
            }
            return response;
        }
        /// <summary>
        /// Compares the trimmed, lower-cased entered name with every item in the flat list,
        /// inactive ones included, and with the session's LoginUserSession list. A match in the
        /// flat list is what makes the result true. A match in the session list as well only
        /// selects the longer message, and a name found only in the session list passes.
        /// </summary>
        private bool DuplicateMasterExists()
        {
            List<PayRollYearMstTreeViewItem> existingMstList = mstTreeViewItemList.Where(x => x.AttendanceTypesMstData.BaseData.Name.ToLower().Equals(_viewModel._attendanceTypeMstData.BaseData.Name.ToLower().Trim())).ToList();
            List<CommonMstData> loginMstList = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(_viewModel._attendanceTypeMstData.BaseData.Name.ToLower().Trim())).ToList();
            if (loginMstList != null && loginMstList.Count > 0 && existingMstList != null && existingMstList.Count > 0)
            {
                msh.MessageBox(MessageType.Success, "Already Master Exists With this Name in this Master Type.");
                txtName.Focus();
                return true;
            }
            else if (existingMstList != null && existingMstList.Count > 0)
            {
                msh.MessageBox(MessageType.Success, "Already Master Exists With this Name.");
                txtName.Focus();
                return true;
            }
            return false;
        }
        //Inactive Methods using context menu
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Only an item that currently shows no children can be inactivated. Children already
            // hidden as inactive do not count, because HasItems reflects the tree, not the flat
            // list. The form is reset before the request, so a pending edit is dropped.
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                if (!selectedItem.HasItems)
                {
                    if (msh.MessageBox(MessageType.Success, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Success, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Success, "Please Select the Master");
            }
        }
        /// <summary>
        /// Sends the record's Id with an Inactive transaction to the common stored procedure, and
        /// an empty reply means success. The item stays in the flat list with Inactive set to 1, so
        /// later rebuilds skip it while duplicate checks and reactivation still find it.
        /// </summary>
        private void InactivationProcess(PayRollYearMstTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem.AttendanceTypesMstData.BaseData.Id;
                XElement inactiveXele = new XElement("Mst",
                    new XElement("MstData",
                    new XAttribute("MstId", mstId)));
                string result = dch.GetResultFromDataBase(SPName.SP_COMMON_MST.ToString(),
                    inactiveXele, TransType.Inactive.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    selectedItem.AttendanceTypesMstData.BaseData.Inactive = 1;
                    if (selectedItem.AttendanceTypesMstData.BaseData.GroupId == 1)
                    {
                        // A group leaves the combo's choices. Its entry is expected to be in
                        // GroupList.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.AttendanceTypesMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    // ParentId above 0 means the item sits under a parent in the tree, reached
                    // through its Parent property. Otherwise it is a top-level item.
                    if (selectedItem.AttendanceTypesMstData.BaseData.ParentId > 0)
                    {
                        PayRollYearMstTreeViewItem parentItem = (PayRollYearMstTreeViewItem)selectedItem.Parent;
                        parentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                }
            }
            catch (Exception error) { throw error; }
        }
        /// <summary>
        /// Public entry for the reactivation flow. ShowInactiveMastersProcess calls it again to
        /// reopen the window.
        /// </summary>
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }
        /// <summary>
        /// Lists this type's inactive records with a SelectInactive transaction, lets the user pick
        /// some in ShowInactiveMastersWindow, and reactivates them with a ShowInactive transaction.
        /// On an empty reply each picked record has its Inactive flag cleared in the flat list, and
        /// then the tree and the group list are rebuilt from that list. An empty query reply shows
        /// a message instead of the window.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                RefreshProcess();
                XElement xEle = new XElement("Mst",
                               new XElement("MstData",
                               new XAttribute("TypeId", MasterTypeId)));
                // Inactive records are listed through the common procedure, not the
                // attendance-types one.
                string resultData = dch.GetResultFromDataBase(SPName.SP_COMMON_MST.ToString(),
                    xEle, TransType.SelectInactive.ToString());
                if (!string.IsNullOrEmpty(resultData))
                {
                    XElement mstXele = XElement.Parse(resultData);
                    ShowInactiveMastersWindow activationWindow = new ShowInactiveMastersWindow(mstXele, MasterTypeId);
                    activationWindow.cwin.ShowDialog();
                    // inactiveClicked means the user confirmed a reactivation. Otherwise,
                    // OKClicked on the window reopens the whole flow, which queries the database
                    // again.
                    if (activationWindow.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> inactivatedList = activationWindow.BaseMstTreeViewItemList;
                        if (inactivatedList != null && inactivatedList.Count >0)
                        {
                            // MstTreeHelper turns the picked items into one request.
                            XElement inactiveXele = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(inactivatedList);
                            string result = dch.GetResultFromDataBase(SPName.SP_COMMON_MST.ToString(),
                                inactiveXele, TransType.ShowInactive.ToString());
                            if (string.IsNullOrEmpty(result))
                            {
                                foreach(var item in inactivatedList)
                                {
                                    // Each reactivated Id is expected to have an item in the flat
                                    // list.
                                    List<PayRollYearMstTreeViewItem> inactiveItem = mstTreeViewItemList.Where(x => x.AttendanceTypesMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList();
                                    inactiveItem[0].AttendanceTypesMstData.BaseData.Inactive = 0;
                                }
                                // Rebuilding from the flat list brings reactivated items, and the
                                // active children under them, back into the tree.
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
                                _viewModel.GroupList = GetGroupList();
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList; 
                            }
                        }
                    }
                    else
                    {
                        if (activationWindow.cwin.OKClicked)
                        {
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Success, "There is no Inactive Masters");
                }
            }
            catch (Exception error) { throw error; }
        }
        /// <summary>
        /// Resets the form, puts the selected item's name in the group combo text, and opens the
        /// group dialog in create mode. The selected item becomes the preselected parent there.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.AttendanceTypesMstData.BaseData.Name;
            }
            GroupCreationORUpdationProcess();
        }
        /// <summary>
        /// Prepares the form for a new master and shows the selected item's name in the group combo
        /// text. The record is only created when SaveMaster runs.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.AttendanceTypesMstData.BaseData.Name;
            }
        }
        /// <summary>
        /// Deselecting the tree item first means the group dialog opens with no preselected parent
        /// group.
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
        /// Opens CommonGroupMasterUC to edit the selected group when editMode is true, or to create
        /// a group otherwise. It makes no database call itself. Only after the dialog reports both
        /// OKClicked and isSaveOrUpdate does it mirror the dialog's _commonMstData into the tree,
        /// the flat list, the session list and GroupList.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (editMode)
            {
                PayRollYearMstTreeViewItem updatableItem = masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;
                if (updatableItem != null)
                {
                    // In edit mode the dialog receives the group's BaseData to edit and an empty
                    // MstType as preselected parent.
                    CommonGroupMasterUC winForUpdation = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), updatableItem.AttendanceTypesMstData.BaseData);
                    if (winForUpdation.win.OKClicked)
                    {
                        if (winForUpdation.isSaveOrUpdate)
                        {
                            updatableItem.Header = winForUpdation._commonMstData.Name.Trim();
                            updatableItem.AttendanceTypesMstData.BaseData.Name = winForUpdation._commonMstData.Name.Trim();
                            updatableItem.AttendanceTypesMstData.BaseData.Code = winForUpdation._commonMstData.Code.Trim();
                            updatableItem.AttendanceTypesMstData.BaseData.Description = winForUpdation._commonMstData.Description.Trim();
                            updatableItem.AttendanceTypesMstData.BaseData.TypeId = winForUpdation._commonMstData.TypeId;
                            updatableItem.AttendanceTypesMstData.BaseData.RoleId = winForUpdation._commonMstData.RoleId;
                            // Only a non-group item takes the dialog's Group value.
                            if (updatableItem.AttendanceTypesMstData.BaseData.GroupId != 1)
                            {
                                updatableItem.AttendanceTypesMstData.BaseData.Group = winForUpdation._commonMstData.Group;
                            }
                            updatableItem.AttendanceTypesMstData.BaseData.GroupId = winForUpdation._commonMstData.GroupId;
                            // The session list entry for this Id is replaced by the item's own
                            // BaseData object, so both lists refer to the same data afterwards.
                            var existingData = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(updatableItem.AttendanceTypesMstData.BaseData.Id)).ToList();
                            if (existingData != null && existingData.Count > 0)
                            {
                                LoginUserSession._LoginMstDataList.Remove(LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(updatableItem.AttendanceTypesMstData.BaseData.Id)).ToList()[0]);
                                LoginUserSession._LoginMstDataList.Add(updatableItem.AttendanceTypesMstData.BaseData);
                            }
                            // The group's entry in GroupList is expected to exist. It is renamed,
                            // and the combo is re-bound so the new name shows.
                            _viewModel.GroupList.Where(x => x.Id.Equals(updatableItem.AttendanceTypesMstData.BaseData.Id)).ToList()[0].Name = updatableItem.AttendanceTypesMstData.BaseData.Name;
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }
                // Edit mode ends whether or not the dialog was confirmed.
                editMode = false;
            }
            else
            {
                CommonMstData _commonMstData = new CommonMstData();
                if (masterTreeView.SelectedItem != null)
                {
                    PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                    // The selected tree item, if any, is looked up in GroupList to become the
                    // dialog's preselected parent group.
                    _commonMstData.Group = new ListHelper().GetMstTypeDataByGivenList(selectedItem.AttendanceTypesMstData.BaseData.Id, _viewModel.GroupList);
                }
                CommonGroupMasterUC groupCreationWindow = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode,_commonMstData.Group, new CommonMstData());
                if (groupCreationWindow.win.OKClicked)
                {
                    if (groupCreationWindow.isSaveOrUpdate)
                    {
                        PayRollYearMstTreeViewItem mstTreeViewItem = new PayRollYearMstTreeViewItem();
                        mstTreeViewItem.AttendanceTypesMstData.BaseData.Name = groupCreationWindow._commonMstData.Name;
                        mstTreeViewItem.AttendanceTypesMstData.BaseData.Id = groupCreationWindow._commonMstData.Id;
                        mstTreeViewItem.Header = groupCreationWindow._commonMstData.Name.Trim();
                        mstTreeViewItem.AttendanceTypesMstData.BaseData.TypeId = MasterTypeId;
                        mstTreeViewItem.AttendanceTypesMstData.BaseData.ParentId = groupCreationWindow._commonMstData.ParentId;
                        mstTreeViewItem.AttendanceTypesMstData.BaseData.Code = groupCreationWindow._commonMstData.Code.Trim();
                        mstTreeViewItem.AttendanceTypesMstData.BaseData.Description = groupCreationWindow._commonMstData.Description.Trim();
                        mstTreeViewItem.AttendanceTypesMstData.BaseData.GroupId = groupCreationWindow._commonMstData.GroupId;
                        mstTreeViewItem.AttendanceTypesMstData.BaseData.RoleId = groupCreationWindow._commonMstData.RoleId;
                        mstTreeViewItem.AttendanceTypesMstData.BaseData.TypeId = groupCreationWindow._commonMstData.TypeId;
                        mstTreeViewItemList.Add(mstTreeViewItem);
                        // The new group is also added to the session list that
                        // DuplicateMasterExists consults.
                        LoginUserSession._LoginMstDataList.Add(mstTreeViewItem.AttendanceTypesMstData.BaseData);
                        mstTreeViewItem.FontWeight = FontWeights.Bold;
                        // A group with a parent goes under that parent's tree item when the parent
                        // is found in the flat list. A group without one goes to the top level.
                        if (groupCreationWindow._commonMstData.Group.Id > 0)
                        {
                            List<PayRollYearMstTreeViewItem> parentItem = mstTreeViewItemList.Where(x => x.AttendanceTypesMstData.BaseData.Id.Equals(groupCreationWindow._commonMstData.Group.Id)).ToList();
                            if (parentItem != null && parentItem.Count > 0)
                            {
                                PayRollYearMstTreeViewItem selectdedItem = parentItem[0];
                                selectdedItem.Items.Add(mstTreeViewItem);
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(mstTreeViewItem);
                        }
                        MstType mst = new MstType();
                        mst.Id = groupCreationWindow._commonMstData.Id;
                        mst.Name = groupCreationWindow._commonMstData.Name;
                        // The new group is offered in comboGroup straight away.
                        _viewModel.GroupList.Add(mst);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
        }
        /// <summary>
        /// Like CreateGroup, but it ends in create-master mode without opening a dialog.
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
        //MenuItem names are same as methods name
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }
        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            
        }
        /// <summary>
        /// Edits the selected item, or asks for a selection first.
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
        /// A double-click edits whatever item is selected. EditMasterProcess does nothing when
        /// there is no selection.
        /// </summary>
        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }
        /// <summary>
        /// A master (GroupId 0) is copied field by field into the view model, so the bound form
        /// shows it and the next SaveMaster updates it. Any other item is edited in the group
        /// dialog, which sees editMode already true and takes its edit branch. The parent group for
        /// the combo is not set here; masterTreeView_MouseLeftButtonUp sets it when the item is
        /// clicked.
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                    editMode = true;
                    PayRollYearMstTreeViewItem selectedMstItem = masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;
                    if (selectedMstItem.AttendanceTypesMstData.BaseData.GroupId == 0)
                    {
                        isMaster = true;
                        comboGroup.IsEnabled = true;
                        lblGroupMandatory.Text = "*";
                        lblMessage.Text = "Edit Master";
                        _viewModel._attendanceTypeMstData.BaseData.Id = selectedMstItem.AttendanceTypesMstData.BaseData.Id;
                        _viewModel._attendanceTypeMstData.BaseData.TypeId = selectedMstItem.AttendanceTypesMstData.BaseData.TypeId;
                        _viewModel._attendanceTypeMstData.BaseData.Inactive = selectedMstItem.AttendanceTypesMstData.BaseData.Inactive;
                        _viewModel._attendanceTypeMstData.BaseData.Name = selectedMstItem.AttendanceTypesMstData.BaseData.Name;
                        _viewModel._attendanceTypeMstData.BaseData.Code = selectedMstItem.AttendanceTypesMstData.BaseData.Code;
                        _viewModel._attendanceTypeMstData.BaseData.Description = selectedMstItem.AttendanceTypesMstData.BaseData.Description;
                        _viewModel._attendanceTypeMstData.BaseData.GroupId = selectedMstItem.AttendanceTypesMstData.BaseData.GroupId;
                        _viewModel._attendanceTypeMstData.BaseUnit = selectedMstItem.AttendanceTypesMstData.BaseUnit;
                        _viewModel._attendanceTypeMstData.PayRate = selectedMstItem.AttendanceTypesMstData.PayRate;
                        _viewModel._attendanceTypeMstData.AttendanceInfoData.IsDefaultAttendance = selectedMstItem.AttendanceTypesMstData.AttendanceInfoData.IsDefaultAttendance;
                        _viewModel._attendanceTypeMstData.AttendanceInfoData.IsHolidayAttendance = selectedMstItem.AttendanceTypesMstData.AttendanceInfoData.IsHolidayAttendance;
                        _viewModel._attendanceTypeMstData.AttendanceInfoData.IsOverTimeAttendance = selectedMstItem.AttendanceTypesMstData.AttendanceInfoData.IsOverTimeAttendance;
                        _viewModel._attendanceTypeMstData.AttendanceInfoData.Comments = selectedMstItem.AttendanceTypesMstData.AttendanceInfoData.Comments;
                    }
                    else
                    {
                        GroupCreationORUpdationProcess();
                    }
                }
            }
            catch (Exception error) { throw error; }
        }
        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }
        /// <summary>
        /// Moves the selected record to another group. It collects the groups reachable from the
        /// top-level groups as candidates, then drops the current parent and the item itself. A
        /// group that has a parent is also offered the extra entry created at the start. The choice
        /// made in MoveMastersWindow is applied by MovingMasterToTheNewSelectedParent.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();
                BaseMstTreeViewItem nonEffectedParentBaseMstTreeViewItem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                List<BaseMstTreeViewItem> baseMstTreeViewItemList = new List<BaseMstTreeViewItem>();
                PayRollYearMstTreeViewItem moveMasterItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                long mstId = moveMasterItem.AttendanceTypesMstData.BaseData.Id;
                string oldParentName = string.Empty;
                // Only top-level groups are walked here. Their nested groups are added first by
                // the recursive helper and the group itself afterwards, so a deeper group comes
                // before its ancestors in the list.
                foreach (PayRollYearMstTreeViewItem item in masterTreeView.Items)
                {
                    if (item.AttendanceTypesMstData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, baseMstTreeViewItemList);
                        }
                        BaseMstTreeViewItem mstItem = new BaseMstTreeViewItem(0, string.Empty);
                        mstItem.BaseData = item.AttendanceTypesMstData.BaseData;
                        baseMstTreeViewItemList.Add(mstItem);
                    }
                }
                // A record with ParentId above 0 sits under a tree item whose name is shown as the
                // current parent and which is removed from the candidates. A top-level record
                // keeps oldParentName empty, which later tells the move to detach it from the tree
                // root.
                if (moveMasterItem.AttendanceTypesMstData.BaseData.ParentId > 0)
                {
                    if(moveMasterItem.AttendanceTypesMstData.BaseData.GroupId == 1)
                    {
                        baseMstTreeViewItemList.Add(nonEffectedParentBaseMstTreeViewItem);
                    }
                    oldParentName = ((PayRollYearMstTreeViewItem)moveMasterItem.Parent).AttendanceTypesMstData.BaseData.Name;
                    PayRollYearMstTreeViewItem parentItem = (PayRollYearMstTreeViewItem)moveMasterItem.Parent;
                    var res = baseMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(parentItem.AttendanceTypesMstData.BaseData.Id)).ToList();
                    if(res.Count > 0)
                    {
                        baseMstTreeViewItemList.Remove(res[0]);
                    }
                }
                var itemToremove = baseMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.AttendanceTypesMstData.BaseData.Id)).ToList();
                if (itemToremove.Count > 0)
                {
                    baseMstTreeViewItemList.Remove(itemToremove[0]);
                }
                // The window lists the candidates and shows the record's name and its current
                // parent.
                MoveMastersWindow mmw = new MoveMastersWindow(baseMstTreeViewItemList);
                mmw.txtMasterName.Text = moveMasterItem.AttendanceTypesMstData.BaseData.Name;
                mmw.txtCurrentParent.Text = oldParentName;
                mmw.cwin.ShowDialog();
                if (mmw.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = mmw.NewParentBaseMstTreeItem;
                    // An entry with no matching item in the flat list yields a new, empty
                    // PayRollYearMstTreeViewItem as the parent. MovingMasterToTheNewSelectedParent
                    // sends that item's Id and puts the record at the top level when the Id is 0.
                    List<PayRollYearMstTreeViewItem> newItemList = mstTreeViewItemList.Where(x => x.AttendanceTypesMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    PayRollYearMstTreeViewItem newParent = new PayRollYearMstTreeViewItem();
                    if (newItemList.Count > 0)
                    {
                        newParent = newItemList[0];
                    }
                    if (newParentItem.BaseData.Name == nonEffectedParentBaseMstTreeViewItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(mstId, oldParentName, newParent);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(mstId, oldParentName, newParent);
                    }
                }
                else
                {
                    // Closing the window with OK but without a move reopens the whole flow, which
                    // rebuilds the candidate list.
                    if (mmw.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Success, "Please Select the Master");
            }
        }
        /// <summary>
        /// Adds, depth first, every group below item except those directly under the record being
        /// moved (the tree's selected item) and everything beneath them, so the moved group's own
        /// subgroups are never offered. For example, with top-level group 1 holding group 2 holding
        /// group 3, moving group 2 yields 2 and then 1 from this walk, with 3 skipped.
        /// MoveMasterProcess then removes 2 as the item itself and 1 as its current parent.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(PayRollYearMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            PayRollYearMstTreeViewItem oldItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (PayRollYearMstTreeViewItem childItem in item.Items)
                {
                    if (childItem.AttendanceTypesMstData.BaseData.GroupId == 1)//groups
                    {
                        if (childItem.AttendanceTypesMstData.BaseData.ParentId != oldItem.AttendanceTypesMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(childItem, mstTreeItemList);
                            BaseMstTreeViewItem mstItem = new BaseMstTreeViewItem(0, string.Empty);
                            mstItem.BaseData = childItem.AttendanceTypesMstData.BaseData;
                            mstTreeItemList.Add(mstItem);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sends a Move transaction with the record's Id and the new parent's Id, and an empty
        /// reply means success. The item moved in the tree is the current SelectedItem, which is
        /// still the record chosen in MoveMasterProcess. A non-empty oldParentName detaches it from
        /// its visual parent, otherwise from the tree root. Errors are shown in a message box
        /// rather than thrown.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, PayRollYearMstTreeViewItem newParentTreeItem)
        {
            try
            {
                XElement movingXele = new XElement("Mst",
                    new XElement("MstData",
                    new XAttribute("MstId", mstId),
                    new XAttribute("ParentId", newParentTreeItem.AttendanceTypesMstData.BaseData.Id)));
                string result = dch.GetResultFromDataBase(SPName.SP_COMMON_MST.ToString(),
                    movingXele, TransType.Move.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    PayRollYearMstTreeViewItem movingMasterItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        PayRollYearMstTreeViewItem oldParentItem = (PayRollYearMstTreeViewItem)movingMasterItem.Parent;
                        oldParentItem.Items.Remove(movingMasterItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(movingMasterItem);
                    }
                    if (newParentTreeItem.AttendanceTypesMstData.BaseData.Id != 0)
                    {
                        // Records the new ParentId on the flat-list item with this Id, so later
                        // rebuilds place it under the new parent.
                        mstTreeViewItemList.Where(x => x.AttendanceTypesMstData.BaseData.Id.Equals(mstId)).ToList()[0].AttendanceTypesMstData.BaseData.ParentId = newParentTreeItem.AttendanceTypesMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(movingMasterItem);
                    }
                    else
                    {
                        // A parent Id of 0 stores the record as top level and adds it directly to
                        // the tree.
                        mstTreeViewItemList.Where(x => x.AttendanceTypesMstData.BaseData.Id.Equals(mstId)).ToList()[0].AttendanceTypesMstData.BaseData.ParentId = newParentTreeItem.AttendanceTypesMstData.BaseData.Id;
                        masterTreeView.Items.Add(movingMasterItem);
                    }
                    // Reselects the moved item. MoveMasterProcess deselects it once this returns.
                    movingMasterItem.IsSelected = true;
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }
        /// <summary>
        /// Same as Refresh: resets the form and re-lays the tree from the flat list.
        /// </summary>
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }
        /// <summary>
        /// F2 on the tree starts a rename, as the context menu item does.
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
        /// Renames the selected record through RenameMastersWindow. The new name is rejected when
        /// any item in the flat list, inactive ones included, already has it, compared trimmed and
        /// case-insensitively. Otherwise it is sent through RenameDataProcess, and on an empty
        /// reply it becomes the item's header and name and, for a group, its combo entry. The name
        /// is stored as typed, without trimming. Closing the window with OK but no rename reopens
        /// it.
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    RefreshProcess();
                    PayRollYearMstTreeViewItem renamebleItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                    RenameMastersWindow renameMasters = new RenameMastersWindow();
                    long mstId = renamebleItem.AttendanceTypesMstData.BaseData.Id;
                    // The current name shown in the window is taken from the tree header.
                    string oldName = ((PayRollYearMstTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                    renameMasters.txtCurrentName.Text = oldName.Trim();
                    renameMasters.cwin.ShowDialog();
                    if (renameMasters.renameClicked)
                    {
                        List<PayRollYearMstTreeViewItem> RenamedExists = mstTreeViewItemList.Where(x => x.AttendanceTypesMstData.BaseData.Name.ToLower().Equals(renameMasters.NewName.ToLower().Trim())).ToList();
                        if (RenamedExists!= null && RenamedExists.Count >0)
                        {
                            msh.MessageBox(MessageType.Success, "Already Master exists  with this Name in this Master Type");
                        }
                        else
                        {
                            string result = RenameDataProcess(mstId, renameMasters.NewName);
                            if (string.IsNullOrEmpty(result))
                            {
                                renamebleItem.Header = renameMasters.NewName;
                                renamebleItem.AttendanceTypesMstData.BaseData.Name = renameMasters.NewName;
                                if (renamebleItem.AttendanceTypesMstData.BaseData.GroupId == 1)
                                {
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.AttendanceTypesMstData.BaseData.Id)).ToList()[0].Name = renameMasters.NewName;
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Success, "Already Master exists  with this Name");
                            }
                        }
                    }
                    else
                    {
                        if (renameMasters.cwin.OKClicked)
                        {
                            RenameProcess();
                        }
                    }
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(MessageType.Success, "Please Select the Master");
                }
            }
            catch (Exception error) { throw error; }
        }
        /// <summary>
        /// Builds an Mst element wrapping MstData with MstId and Name, and returns the raw reply of
        /// the Rename transaction. Callers read an empty reply as success.
        /// </summary>
        private string RenameDataProcess(long mstId, string newName)
        {
            try
            {
                XElement renameXele = new XElement("Mst",
                    new XElement("MstData",
                    new XAttribute("MstId", mstId),
                    new XAttribute("Name", newName)));
                return dch.GetResultFromDataBase(SPName.SP_COMMON_MST.ToString(),
                    renameXele, TransType.Rename.ToString());
            }
            catch (Exception error) { throw error; }
        }
        //Context Menu Check MouseButtonEvent If you Selects the Parent Only Creation of Child Should Displayed
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                // Groups and masters get different sets of context menu items. With nothing
                // selected, ContextMenuHelper's collapse routine is applied instead.
                if (selectedItem.AttendanceTypesMstData.BaseData.GroupId == 1)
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
        //Selection of MouseButtonEvent Selection for Creation of Parent
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Points the view model's GroupData at the GroupList entry whose Id equals the
            // selected item's ParentId, for groups and masters alike, so a following edit or group
            // creation starts with the current parent chosen. For example, a master with ParentId
            // 5 selects group 5. A top-level item matches nothing, so after the combo selection is
            // cleared GroupData keeps its previous value.
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.SelectedIndex = -1;
                if (selectedItem.AttendanceTypesMstData.BaseData.GroupId == 1)
                {
                    List<MstType> Currentparent = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.AttendanceTypesMstData.BaseData.ParentId)).ToList();
                    if (Currentparent.Count > 0)
                    {
                        _viewModel._attendanceTypeMstData.GroupData = Currentparent[0];
                    }
                }
                else
                {
                    long parentId = selectedItem.AttendanceTypesMstData.BaseData.ParentId;
                    List<MstType> Currentparent = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (Currentparent.Count > 0)
                    {
                        _viewModel._attendanceTypeMstData.GroupData = Currentparent[0];
                    }
                }
            }
        }

        /// <summary>
        /// The three attendance flags are kept mutually exclusive in the view model: checking one
        /// sets the other two to 0.
        /// </summary>
        private void chbxIsDefaultAttendance_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel._attendanceTypeMstData.AttendanceInfoData.IsOverTimeAttendance = 0;
            _viewModel._attendanceTypeMstData.AttendanceInfoData.IsHolidayAttendance = 0;
        }

        private void chbxIsOvertimeAttendance_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel._attendanceTypeMstData.AttendanceInfoData.IsDefaultAttendance = 0;
            _viewModel._attendanceTypeMstData.AttendanceInfoData.IsHolidayAttendance = 0;
        }

        private void chbxIsHolidayAttendance_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel._attendanceTypeMstData.AttendanceInfoData.IsDefaultAttendance = 0;
            _viewModel._attendanceTypeMstData.AttendanceInfoData.IsOverTimeAttendance = 0;
        }
    }
}
