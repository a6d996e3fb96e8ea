/*
 * Shows the shift masters in a tree and edits one master at a time through form panels bound to a
 * shared view model. The constructor asks a stored procedure for every master of this type as XML,
 * turns each element into a tree item kept in a flat list, and builds the visible tree by matching
 * each item's ParentId to another item's Id. Saving, updating, inactivating, reactivating, moving
 * and renaming each call the database first. On a success result they patch the flat list, the
 * visible tree, the group combo box and the session-wide master list directly instead of
 * reloading. The editMode and isMaster flags choose the save path and the message wording, so the
 * entry points reset them before the form is reused.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Masters;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ShiftsUC.xaml
    /// </summary>
    public partial class ShiftsUC : System.Windows.Controls.UserControl,IMaster
    {
        /// <summary>
        /// Backing field for MasterTypeId. The constructor sets it to the Shifts type, and the
        /// fetch, save and reactivation requests send it as the TypeId attribute. The group dialog
        /// reads this field directly rather than through the property.
        /// </summary>
        int masterTypeId=0;
        /// <summary>
        /// The form panels are bound to this view model's _shiftsMstData and its nested
        /// ShiftsInfoData. The edit, save and clear paths read and write that object, not the
        /// controls.
        /// </summary>
        public ShiftsMstViewModel _viewModel;
        /// <summary>
        /// Flat list of every loaded master item, active or inactive. The visible tree is built
        /// from it by ParentId, and every lookup by Id searches it. The tree shows these same item
        /// objects, so a field changed on an item here also changes in the tree.
        /// </summary>
        List<PayRollYearMstTreeViewItem> mstTreeViewItemList;
        ConfigurationHelper ch;
        /// <summary>
        /// Resolves the attendance ids read from the XML into master data objects when tree items
        /// are built.
        /// </summary>
        ListHelper lh=null;
        MSGHelper msh;
        private DataConnHelper dch;
        /// <summary>
        /// True while an existing plain master is loaded in the form for editing. SaveMaster uses
        /// it to choose between insert and update. MasterExists uses it to skip the duplicate check
        /// when the name has not changed.
        /// </summary>
        bool editMode = false;
        /// <summary>
        /// False only after ApplyCreateNewGroupData. It affects nothing but the wording of the
        /// success messages after a save or update.
        /// </summary>
        bool isMaster = true;


        #region - Constructor() -
        /// <summary>
        /// The order of the steps matters. The master list is fetched before GetGroupList, which
        /// reads it, and the tree and combo boxes are filled only after both exist. When
        /// GetServerValidation returns false, the flat list stays empty, so the tree and the group
        /// combo start empty.
        /// </summary>
        public ShiftsUC()
        {
            InitializeComponent();
            MasterTypeId = Convert.ToInt32(MstTypeId.Shifts);
            _viewModel = new ShiftsMstViewModel();
            dch = new DataConnHelper();
            mstTreeViewItemList = new List<PayRollYearMstTreeViewItem>();
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            ModeHelper mh = new ModeHelper();
            // The database is read only when this returns true. Otherwise mstTreeViewItemList
            // stays the empty list created above.
            if (mh.GetServerValidation())
            {
                mstTreeViewItemList = GetMstTreeViewItemList();
            }
            // Must run after the fetch, because the groups are taken from mstTreeViewItemList.
            _viewModel.GroupList = GetGroupList();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
            // Binds the panels to the view model before ApplyCreateNewMasterData puts it into
            // new-master mode with GroupId 0.
            ApplyDataContexts();
            comboGroup.ItemsSource = _viewModel.GroupList;
            ApplyComboBoxesItemsSoure();
            ApplyCreateNewMasterData();
            // Focus is set on Loaded because a control not yet shown in a window cannot take
            // keyboard focus.
            this.Loaded += ShiftsUC_Loaded;
        }

        #endregion

        #region - ShiftsUC_Loaded() -
        void ShiftsUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
             
        }

        #endregion

        #region - ApplyComboBoxesItemsSoure() -

        void ApplyComboBoxesItemsSoure()
        {
            // The attendance type list is fetched once and given to three combo boxes, so the
            // regular, holiday and overtime sections offer the same items.
            _viewModel.AttendanceTypeList = ch.GetMastersListUsingMasterTypeId(TalleTor.LandevelEnums.MstTypeId.AttendanceType);
            comboAttendanceType.ItemsSource = _viewModel.AttendanceTypeList;
            comboHolidayPayInfoAttendanceType.ItemsSource = _viewModel.AttendanceTypeList;
            comboOvertimeAttendanceType.ItemsSource = _viewModel.AttendanceTypeList;
            
        }

        #endregion
    
        #region - ApplyDataContexts() -

        void ApplyDataContexts()
        {
            // The general and timing panels bind to the shift data itself. The attendance,
            // overtime and holiday panels bind to its nested ShiftsInfoData.
            wpGeneral.DataContext = _viewModel._shiftsMstData;
            wpShiftTimings.DataContext = _viewModel._shiftsMstData;
            wpAttendanceInfo.DataContext = _viewModel._shiftsMstData.ShiftsInfoData;
            wpOvertimeAttendanceInfo.DataContext = _viewModel._shiftsMstData.ShiftsInfoData;
            wpHolidayPayInfo.DataContext = _viewModel._shiftsMstData.ShiftsInfoData;
        }

        #endregion

        #region - LoadingTreeViewMechanism() -
        /// <summary>
        /// LoadingTreeViewMechanism() method is used to Load Master TreeView items.
        /// </summary>
        ///                                            
        void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            // Returns without touching the tree when the list is null or empty, so an empty result
            // leaves whatever the tree already shows.
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView,mstTreeViewItemList);
            }
        }

        #endregion
        
        #region - AddingTreeViewItemsToTreeView() -
        /// <summary>
        /// AddingTreeViewItemsToTreeView() method is used to add the created PayRollYearMstTreeViewItem to the given tree view along with the child items.
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="mstTreeViewList"></param>
        void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            try
            {
                // Clearing first makes a rebuild replace the tree rather than append to it. Roots
                // are items whose ParentId is 0. An inactive root is skipped together with its
                // whole subtree, because children are only reached through a parent that is shown.
                // Example: A (Id 5, ParentId 0) becomes a root, and B (Id 7, ParentId 5) is placed
                // under A.
                treeView.Items.Clear();
                List<PayRollYearMstTreeViewItem> parrentList = mstTreeViewList.Where(x => x.ShiftsMstData.BaseData.ParentId.Equals(0)).ToList();
                foreach (PayRollYearMstTreeViewItem parentItem in parrentList)
                {
                    if (parentItem.ShiftsMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        // Children are found by scanning the whole flat list for ParentId equal to
                        // this item's Id, so each parent costs one full pass over the list.
                        List<PayRollYearMstTreeViewItem> childList = mstTreeViewList.Where(x => x.ShiftsMstData.BaseData.ParentId.Equals(parentItem.ShiftsMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }
                        // Groups (any GroupId other than 0) are shown in bold and plain masters in
                        // normal weight. This is how the user tells groups from masters in the
                        // tree.
                        if (parentItem.ShiftsMstData.BaseData.GroupId == 0)
                            parentItem.FontWeight = FontWeights.Normal;
                        else
                            parentItem.FontWeight = FontWeights.Bold;
                    }
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region - AddingChildItemsToParentTreeViewItem() -
        /// <summary>
        /// AddingChildItemsToParentTreeViewItem() method is used to add the child items to the given PayRollYearMstTreeViewItem,
        /// but recursively we need to add child items to those child items because of the hierarchy.
        /// </summary>
        /// <param name="parentItem"></param>
        /// <param name="childList"></param>
        /// <param name="list"></param>
        void AddingChildItemsToParentTreeViewItem(PayRollYearMstTreeViewItem parentItem, List<PayRollYearMstTreeViewItem> childList, List<PayRollYearMstTreeViewItem> list)
        {
            try
            {
                // Clearing the item's own children first keeps a repeated rebuild from adding the
                // same child objects to it twice.
                parentItem.Items.Clear();
                foreach (PayRollYearMstTreeViewItem item in childList)
                {
                    // Inactive children are left out, and so are their descendants, just as at the
                    // root level.
                    if (item.ShiftsMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        // Grandchildren are looked up by this child's Id in the full list, and the
                        // method calls itself to go one level deeper for each active child.
                        List<PayRollYearMstTreeViewItem> childrenList = list.Where(x => x.ShiftsMstData.BaseData.ParentId.Equals(item.ShiftsMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childrenList, list);
                        }
                        // Same weight rule as for roots: bold for a group, normal for a plain
                        // master.
                        if (item.ShiftsMstData.BaseData.GroupId == 0)
                            item.FontWeight = FontWeights.Normal;
                        else
                            item.FontWeight = FontWeights.Bold;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region - GetGroupList() -
        List<MstType> GetGroupList()
        {
            List<MstType> groupList = new List<MstType>();
            // Only active entries flagged as groups (GroupId 1) become choices in the group combo
            // box.
            List<PayRollYearMstTreeViewItem> groupedMstList = mstTreeViewItemList.Where(x => x.ShiftsMstData.BaseData.GroupId == 1 && x.ShiftsMstData.BaseData.Inactive == 0).ToList();
            // Each group becomes a MstType holding only Id and Name. The group combo lists these,
            // and the chosen entry's Id later becomes the ParentId of a saved master.
            foreach (PayRollYearMstTreeViewItem grpItem in groupedMstList)
            {
                MstType mstType = new MstType();
                mstType.Id = grpItem.ShiftsMstData.BaseData.Id;
                mstType.Name = grpItem.ShiftsMstData.BaseData.Name;
                groupList.Add(mstType);
            }
            return groupList;
        }

        #endregion

        #region - GetMstTreeViewItemList() -
        /// <summary>
        /// GetMstTreeViewItemList() method is used to Get all the master list that 
        /// is created in the database and added in to a list which is PayRollYearMstTreeViewItem type.
        /// </summary>
        /// <returns></returns>
        List<PayRollYearMstTreeViewItem> GetMstTreeViewItemList()
        {
            try
            {
                List<PayRollYearMstTreeViewItem> mstTreeViewList = new List<PayRollYearMstTreeViewItem>();
                // The request carries only the master type as a filter, so the result holds every
                // master of this type, including inactive ones.
                XElement mstXMLEle = new XElement("Mst",new XElement("MstData",
                    new XAttribute("TypeId", MasterTypeId)));
                string result = dch.GetResultFromDataBase(SPName.sp_getMasters.ToString(), mstXMLEle, TransType.GetMstList.ToString());
                // A null or empty result gives an empty list instead of a parse error.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement mstResultEle = XElement.Parse(result);
                    // Each child element of the result root is one master. Its TypeId attribute is
                    // read per element, and Convert.ToInt32 throws if the attribute is not a
                    // number.
                    foreach (XElement ele in mstResultEle.Elements())
                    {
                        Int32 typeId = Convert.ToInt32(ele.Attribute("TypeId").Value);
                        PayRollYearMstTreeViewItem treeItem = GetShiftsMstTreeViewItem(ele, typeId);
                        mstTreeViewList.Add(treeItem);
                    }
                }
                return mstTreeViewList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region - GetShiftsMstTreeViewItem() -
        /// <summary>
        /// GetShiftsMstTreeViewItem() method is used to 
        /// build a PayRollYearMstTreeViewItem from the given master element.
        /// </summary>
        /// <param name="mstXEle"></param>
        /// <param name="mstTypeId"></param>
        /// <returns></returns>
        public PayRollYearMstTreeViewItem GetShiftsMstTreeViewItem(XElement mstXEle,int mstTypeId)
        {
            // Every attribute read here must be present. Attribute(...).Value on a missing
            // attribute throws NullReferenceException, and the Convert calls throw on non-numeric
            // text, so one bad element aborts the whole load.
            PayRollYearMstTreeViewItem item = new PayRollYearMstTreeViewItem();
            item.ShiftsMstData.BaseData.TypeId = mstTypeId;
            // The header shows the stored name as it is, without trimming.
            item.Header =mstXEle.Attribute("Name").Value;
            item.ShiftsMstData.BaseData.Id =Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            item.ShiftsMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            item.ShiftsMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            item.ShiftsMstData.BaseData.Name = mstXEle.Attribute("Name").Value;
            item.ShiftsMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            item.ShiftsMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            item.ShiftsMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            // Child elements carry the timings and the three attendance sections. Unknown element
            // names are ignored, and a missing section leaves that part of the item at its
            // defaults.
            if (mstXEle.HasElements)
            {
                foreach (XElement xEle in mstXEle.Elements())
                {
                    if (xEle.Name == "ShiftTimingsData")
                    {
                        item.ShiftsMstData.FromTime = xEle.Attribute("FromTime").Value;
                        item.ShiftsMstData.ToTime = xEle.Attribute("ToTime").Value;
                        item.ShiftsMstData.GraceInTime = xEle.Attribute("GraceInTime").Value;
                        item.ShiftsMstData.GraceOutTime = xEle.Attribute("GraceOutTime").Value;
                        item.ShiftsMstData.Comments = xEle.Attribute("Comments").Value;
                        item.ShiftsMstData.AnySpecialPayOnHolidays =Convert.ToInt32(xEle.Attribute("AnySpecialPayOnHolidays").Value);
                        item.ShiftsMstData.ShiftDuration =Convert.ToDecimal(xEle.Attribute("ShiftDuration").Value);
                    }
                    else if (xEle.Name == "ShiftsAttendanceInfoData")
                    {
                        // The XML attribute names differ from the fields they fill.
                        // IsDefaultAttendance is copied into the sequence string, and
                        // IsHolidayAttendance is read as an id and resolved through ListHelper
                        // into attendance type master data.
                        item.ShiftsMstData.ShiftsInfoData.AttendanceSequence = xEle.Attribute("IsDefaultAttendance").Value;
                        item.ShiftsMstData.ShiftsInfoData.AttendanceType =lh.GetCommonMstData(Convert.ToInt64(xEle.Attribute("IsHolidayAttendance").Value));
                        item.ShiftsMstData.ShiftsInfoData.Days =Convert.ToInt32(xEle.Attribute("Days").Value);
                        item.ShiftsMstData.ShiftsInfoData.MaxDuration=Convert.ToDecimal(xEle.Attribute("MaxDuration").Value);
                        item.ShiftsMstData.ShiftsInfoData.PayRate = Convert.ToDecimal(xEle.Attribute("PayRate").Value);
                    }
                    else if (xEle.Name == "ShiftsOTInfoData")
                    {
                        // The overtime section uses the same attendance attributes, plus MaxHours
                        // and PayRate for OTMaxHrs and OTPayDefinition.
                        item.ShiftsMstData.ShiftsInfoData.OTAttendanceSequence = xEle.Attribute("IsDefaultAttendance").Value;
                        item.ShiftsMstData.ShiftsInfoData.OTAttendanceType = lh.GetCommonMstData(Convert.ToInt64(xEle.Attribute("IsHolidayAttendance").Value));
                        item.ShiftsMstData.ShiftsInfoData.OTMaxHrs = Convert.ToDecimal(xEle.Attribute("MaxHours").Value);
                        item.ShiftsMstData.ShiftsInfoData.OTPayDefinition= Convert.ToDecimal(xEle.Attribute("PayRate").Value);
                    }
                    else if (xEle.Name == "ShiftsHolidayInfoData")
                    {
                        // The holiday section is read the same way as the overtime section, into
                        // the Holiday fields.
                        item.ShiftsMstData.ShiftsInfoData.HolidayAttendanceSequence = xEle.Attribute("IsDefaultAttendance").Value;
                        item.ShiftsMstData.ShiftsInfoData.HolidayAttendanceType =  lh.GetCommonMstData(Convert.ToInt64(xEle.Attribute("IsHolidayAttendance").Value));
                        item.ShiftsMstData.ShiftsInfoData.HolidayMaxHrs = Convert.ToDecimal(xEle.Attribute("MaxHours").Value);
                        item.ShiftsMstData.ShiftsInfoData.HolidayPayDefinition = Convert.ToDecimal(xEle.Attribute("PayRate").Value);
                    }
                }
            }
            return item;
        }

        #endregion

        #region - MasterTypeId -

        /// <summary>
        /// Read when building the fetch, save and reactivation requests and when stamping TypeId on
        /// newly saved items.
        /// </summary>
        public int MasterTypeId
        {
            get
            {
                return masterTypeId;
            }
            set
            {
                masterTypeId = value;
            }
        }


        #endregion

        #region - SaveMaster() -
        /// <summary>
        /// SaveMaster() method is used to Save the Master Data.
        /// </summary>
        /// <returns></returns>
        public int SaveMaster()
        {
            // When validation fails nothing is saved, and the validation path has already shown
            // the user a message. The method returns 1 whether or not a save happened.
            if (EnteredDataIsValid())
            {
                // EditMasterProcess sets editMode when a plain master is loaded, so this choice
                // routes to the insert for new entries and to the update for loaded ones.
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
            return 1;
        }

        #endregion

        #region - SaveProcessForTheNewlyCreatedMst() -
        /// <summary>
        /// SaveProcessForTheNewlyCreatedMst() method is used to Save the newly created Master Data.
        /// </summary>

        void SaveProcessForTheNewlyCreatedMst()
        {
            // A selected group becomes the parent. With no group selected, the entry is saved at
            // root level with ParentId 0. Validation only allows that for groups.
            long parentId = 0;
            if (_viewModel._shiftsMstData.GroupData.Id > 0)
                parentId = _viewModel._shiftsMstData.GroupData.Id;
            // A new Id is taken from ConfigurationHelper before the XML is built, so
            // PrepareXelementData sends it along with ParentId and TypeId.
            _viewModel._shiftsMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._shiftsMstData.BaseData.ParentId = parentId;
            _viewModel._shiftsMstData.BaseData.TypeId = MasterTypeId;
            XElement mstXEle = _viewModel.PrepareXelementData();
            // The save counts as successful only when the result parses as a positive long, and
            // that number becomes the new item's Id. Example: a result of "57" gives Id 57. An
            // empty or non-numeric result leaves the tree and the form unchanged, with no message.
            string result = dch.GetResultFromDataBase(SPName.sp_saveMasters.ToString(), mstXEle, TransType.SaveMaster1.ToString());
            long res;
            if (long.TryParse(result, out res) && res > 0)
            {
                // The tree item is filled from the view model instead of being reloaded. Name,
                // code and description are trimmed, and the timing and attendance fields are
                // copied as entered.
                PayRollYearMstTreeViewItem item = new PayRollYearMstTreeViewItem();
                item.ShiftsMstData.BaseData.TypeId = MasterTypeId;
                item.ShiftsMstData.BaseData.Id = res;
                item.ShiftsMstData.BaseData.Name = _viewModel._shiftsMstData.BaseData.Name.Trim();
                item.Header = _viewModel._shiftsMstData.BaseData.Name.Trim();
                item.ShiftsMstData.BaseData.ParentId = parentId;
                item.ShiftsMstData.BaseData.Code = _viewModel._shiftsMstData.BaseData.Code.Trim();
                item.ShiftsMstData.BaseData.Description = _viewModel._shiftsMstData.BaseData.Description.Trim();
                item.ShiftsMstData.BaseData.GroupId = _viewModel._shiftsMstData.BaseData.GroupId;
                item.ShiftsMstData.FromTime =_viewModel._shiftsMstData.FromTime;
                item.ShiftsMstData.GraceInTime =_viewModel._shiftsMstData.GraceInTime;
                item.ShiftsMstData.ToTime =_viewModel._shiftsMstData.ToTime;
                item.ShiftsMstData.GraceOutTime =_viewModel._shiftsMstData.GraceOutTime;
                item.ShiftsMstData.AnySpecialPayOnHolidays =_viewModel._shiftsMstData.AnySpecialPayOnHolidays;
                item.ShiftsMstData.ShiftDuration =_viewModel._shiftsMstData.ShiftDuration;
                item.ShiftsMstData.Comments =_viewModel._shiftsMstData.Comments;
                item.ShiftsMstData.ShiftsInfoData.AttendanceSequence =_viewModel._shiftsMstData.ShiftsInfoData.AttendanceSequence;
                item.ShiftsMstData.ShiftsInfoData.AttendanceType =_viewModel._shiftsMstData.ShiftsInfoData.AttendanceType;
                item.ShiftsMstData.ShiftsInfoData.PayRate =_viewModel._shiftsMstData.ShiftsInfoData.PayRate;
                item.ShiftsMstData.ShiftsInfoData.MaxDuration =_viewModel._shiftsMstData.ShiftsInfoData.MaxDuration;
                item.ShiftsMstData.ShiftsInfoData.Days =_viewModel._shiftsMstData.ShiftsInfoData.Days;
                item.ShiftsMstData.ShiftsInfoData.OTAttendanceSequence =_viewModel._shiftsMstData.ShiftsInfoData.OTAttendanceSequence;
                item.ShiftsMstData.ShiftsInfoData.OTAttendanceType =_viewModel._shiftsMstData.ShiftsInfoData.OTAttendanceType;
                item.ShiftsMstData.ShiftsInfoData.OTMaxHrs =_viewModel._shiftsMstData.ShiftsInfoData.OTMaxHrs;
                item.ShiftsMstData.ShiftsInfoData.OTPayDefinition =_viewModel._shiftsMstData.ShiftsInfoData.OTPayDefinition;
                item.ShiftsMstData.ShiftsInfoData.HolidayAttendanceSequence =_viewModel._shiftsMstData.ShiftsInfoData.HolidayAttendanceSequence;
                item.ShiftsMstData.ShiftsInfoData.HolidayAttendanceType =_viewModel._shiftsMstData.ShiftsInfoData.HolidayAttendanceType;
                item.ShiftsMstData.ShiftsInfoData.HolidayMaxHrs =_viewModel._shiftsMstData.ShiftsInfoData.HolidayMaxHrs;
                item.ShiftsMstData.ShiftsInfoData.HolidayPayDefinition =_viewModel._shiftsMstData.ShiftsInfoData.HolidayPayDefinition;
                // The item is added to both the local flat list and the session master list, and
                // DuplicateMasterExists checks both of them on later saves.
                mstTreeViewItemList.Add(item);
                LoginUserSession._LoginMstDataList.Add(item.ShiftsMstData.BaseData);
                if (_viewModel._shiftsMstData.GroupData.Id > 0)
                {
                    // The selected group must already be in the flat list; [0] throws when no item
                    // has that Id.
                    PayRollYearMstTreeViewItem parentItem = mstTreeViewItemList.Where(x => x.ShiftsMstData.BaseData.Id.Equals(_viewModel._shiftsMstData.GroupData.Id)).ToList()[0];
                    parentItem.Items.Add(item);
                    // A new group is also added to GroupList. Setting ItemsSource to null and back
                    // makes the combo box read the list again, so the new group shows up as a
                    // choice.
                    if (item.ShiftsMstData.BaseData.GroupId == 1)
                    {
                        item.FontWeight = FontWeights.Bold;
                        MstType grpItem = new MstType();
                        grpItem.Id = res;
                        grpItem.Name = item.ShiftsMstData.BaseData.Name;
                        _viewModel.GroupList.Add(grpItem);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                        item.FontWeight = FontWeights.Normal;
                }
                else
                {
                    // Same group handling as above for an entry saved at root level, where only
                    // groups can land because validation requires a group for plain masters.
                    if (item.ShiftsMstData.BaseData.GroupId == 1)
                    {
                        item.FontWeight = FontWeights.Bold;
                        MstType grpItem = new MstType();
                        grpItem.Id = res;
                        grpItem.Name = item.ShiftsMstData.BaseData.Name;
                        _viewModel.GroupList.Add(grpItem);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                        item.FontWeight = FontWeights.Normal;
                    // With no parent group, the item becomes a root of the visible tree.
                    masterTreeView.Items.Add(item);
                }
                // isMaster only chooses the message. ApplyCreateNewGroupData is the only method
                // here that sets it false.
                if (isMaster)
                {
                    msh.MessageBox(MessageType.Info,"Master Created Successfully.");
                }
                else
                {
                    msh.MessageBox(MessageType.Info,"Group Created Successfully.");
                }
                // Deselects the item and clears the form, which returns it to new-master mode with
                // no group selected.
                item.IsSelected = false;
                ClearAllControls();
            }
        }
        #endregion

        #region - UpdateProcessForTheEditedMst() -
        /// <summary>
        /// UpdateProcessForTheEditedMst() method is used to Update the Edited Master Data.
        /// </summary>

        void UpdateProcessForTheEditedMst()
        {
            try
            {
                // The edited master is found by Id in the flat list; [0] throws if it is not
                // there.
                PayRollYearMstTreeViewItem item = mstTreeViewItemList.Where(x => x.ShiftsMstData.BaseData.Id.Equals(_viewModel._shiftsMstData.BaseData.Id)).ToList()[0];
                // A group keeps its stored ParentId. A plain master takes the selected group's Id
                // as its new ParentId, so changing the combo moves it.
                if (item.ShiftsMstData.BaseData.GroupId == 1)
                {
                    _viewModel._shiftsMstData.BaseData.ParentId = item.ShiftsMstData.BaseData.ParentId;
                }
                else
                {
                    _viewModel._shiftsMstData.BaseData.ParentId = _viewModel._shiftsMstData.GroupData.Id;
                }
                XElement mstXEle = _viewModel.PrepareXelementData();
                // The request is built from the whole view model, the same way as for an insert,
                // but with the update transaction type.
                string result = dch.GetResultFromDataBase(SPName.sp_getMasters.ToString(), mstXEle, TransType.UpdateMasters1.ToString());
                // Unlike the insert, an update counts as successful only when the result is null
                // or empty. Any returned text leaves the item untouched and puts focus back on the
                // name box.
                if (string.IsNullOrEmpty(result))
                {
                    // Values are copied back onto the existing tree item, so its header and data
                    // match what was saved without reloading the list.
                    item.Header = _viewModel._shiftsMstData.BaseData.Name.Trim();
                    item.ShiftsMstData.BaseData.Id =_viewModel._shiftsMstData.BaseData.Id;
                    item.ShiftsMstData.BaseData.Name = _viewModel._shiftsMstData.BaseData.Name.Trim();
                    item.ShiftsMstData.BaseData.Code = _viewModel._shiftsMstData.BaseData.Code.Trim();
                    item.ShiftsMstData.BaseData.Description = _viewModel._shiftsMstData.BaseData.Description.Trim();
                    item.ShiftsMstData.BaseData.Group =_viewModel._shiftsMstData.BaseData.Group;
                    item.ShiftsMstData.BaseData.GroupId = _viewModel._shiftsMstData.BaseData.GroupId;
                    item.ShiftsMstData.FromTime =_viewModel._shiftsMstData.FromTime;
                    item.ShiftsMstData.GraceInTime =_viewModel._shiftsMstData.GraceInTime;
                    item.ShiftsMstData.ToTime =_viewModel._shiftsMstData.ToTime;
                    item.ShiftsMstData.GraceOutTime =_viewModel._shiftsMstData.GraceOutTime;
                    item.ShiftsMstData.AnySpecialPayOnHolidays =_viewModel._shiftsMstData.AnySpecialPayOnHolidays;
                    item.ShiftsMstData.ShiftDuration =_viewModel._shiftsMstData.ShiftDuration;
                    item.ShiftsMstData.Comments =_viewModel._shiftsMstData.Comments;
                    item.ShiftsMstData.ShiftsInfoData.AttendanceSequence =_viewModel._shiftsMstData.ShiftsInfoData.AttendanceSequence;
                    item.ShiftsMstData.ShiftsInfoData.AttendanceType =_viewModel._shiftsMstData.ShiftsInfoData.AttendanceType;
                    item.ShiftsMstData.ShiftsInfoData.PayRate =_viewModel._shiftsMstData.ShiftsInfoData.PayRate;
                    item.ShiftsMstData.ShiftsInfoData.MaxDuration =_viewModel._shiftsMstData.ShiftsInfoData.MaxDuration;
                    item.ShiftsMstData.ShiftsInfoData.Days =_viewModel._shiftsMstData.ShiftsInfoData.Days;
                    item.ShiftsMstData.ShiftsInfoData.OTAttendanceSequence =_viewModel._shiftsMstData.ShiftsInfoData.OTAttendanceSequence;
                    item.ShiftsMstData.ShiftsInfoData.OTAttendanceType =_viewModel._shiftsMstData.ShiftsInfoData.OTAttendanceType;
                    item.ShiftsMstData.ShiftsInfoData.OTMaxHrs =_viewModel._shiftsMstData.ShiftsInfoData.OTMaxHrs;
                    item.ShiftsMstData.ShiftsInfoData.OTPayDefinition =_viewModel._shiftsMstData.ShiftsInfoData.OTPayDefinition;
                    item.ShiftsMstData.ShiftsInfoData.HolidayAttendanceSequence =_viewModel._shiftsMstData.ShiftsInfoData.HolidayAttendanceSequence;
                    item.ShiftsMstData.ShiftsInfoData.HolidayAttendanceType =_viewModel._shiftsMstData.ShiftsInfoData.HolidayAttendanceType;
                    item.ShiftsMstData.ShiftsInfoData.HolidayMaxHrs =_viewModel._shiftsMstData.ShiftsInfoData.HolidayMaxHrs;
                    item.ShiftsMstData.ShiftsInfoData.HolidayPayDefinition =_viewModel._shiftsMstData.ShiftsInfoData.HolidayPayDefinition;
                    // The item's ParentId still holds the old value here, because it is reassigned
                    // only further down. A difference means the master was moved to another group.
                    // Example: old ParentId 5 and new 9 moves the item from under group 5 to under
                    // group 9.
                    if (item.ShiftsMstData.BaseData.ParentId != _viewModel._shiftsMstData.BaseData.ParentId)
                    {
                        // The old parent is found by the old ParentId. If no item has that Id, the
                        // entry is treated as a root and removed from the top level of the tree.
                        List<PayRollYearMstTreeViewItem> originalParentItemList = mstTreeViewItemList.Where(x => x.ShiftsMstData.BaseData.Id.Equals(item.ShiftsMstData.BaseData.ParentId)).ToList();
                        if (originalParentItemList.Count > 0)
                        {
                            originalParentItemList[0].Items.Remove(item);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(item);
                        }

                        // The new parent is found by the view model's ParentId. Only when no item
                        // matches and no group is selected does the entry go to the top level.
                        List<PayRollYearMstTreeViewItem> mnewParentItem = mstTreeViewItemList.Where(x => x.ShiftsMstData.BaseData.Id.Equals(_viewModel._shiftsMstData.BaseData.ParentId)).ToList();
                        if (mnewParentItem.Count > 0)
                        {
                            mnewParentItem[0].Items.Add(item);
                        }
                        else
                        {
                            if (_viewModel._shiftsMstData.GroupData.Id == 0)
                            {
                                masterTreeView.Items.Add(item);
                            }
                        }
                    }
                    // Only plain masters take the new ParentId. A group's ParentId was copied from
                    // itself above, so it stays the same.
                    if (item.ShiftsMstData.BaseData.GroupId != 1)
                    {
                        item.ShiftsMstData.BaseData.ParentId = _viewModel._shiftsMstData.GroupData.Id;
                    }
                    if (item.ShiftsMstData.BaseData.GroupId == 1)
                    {
                        // A group that was updated gets its new name in GroupList. [0] throws if
                        // the group is missing from that list.
                        _viewModel.GroupList.Where(x => x.Id.Equals(item.ShiftsMstData.BaseData.Id)).ToList()[0].Name = item.ShiftsMstData.BaseData.Name;
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    if (isMaster)
                    {
                        msh.MessageBox(MessageType.Info,"Master Updated Successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Info,"Group Updated Successfully.");
                    }
                    // Resetting both flags puts the next save back on the insert path with master
                    // wording.
                    editMode = false;
                    isMaster = true;
                    item.IsSelected = false;
                    ClearAllControls();
                }
                else
                {
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region - SaveConfiguration -89
        /// <summary>
        /// SaveConfiguration() method is used to Save Configuration of the Master.
        /// </summary>
        /// <returns></returns>
        public bool SaveConfiguration()
        {
            msh.MessageBox(MessageType.Info, "Work In Progress.");
            return true;
        }

        #endregion

        #region - Refresh() -
        /// <summary>
        /// Clears the form and rebuilds the tree from the flat list already in memory. Nothing is
        /// fetched from the database.
        /// </summary>
        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);   
        }

        void RefreshProcess()
        {
            // Together with dropping the selected group, clearing editMode and switching to
            // new-master mode, this leaves the form ready for a fresh insert.
            ClearAndFocus();
            _viewModel._shiftsMstData.GroupData = null;
            editMode = false;
            ApplyCreateNewMasterData();
        }
        #endregion

        #region - ClearAndFocus() -

        public void ClearAndFocus()
        {
            // ClearingValues empties the bound view model. The group combo is enabled again so a
            // group can be chosen.
            _viewModel.ClearingValues();
            comboGroup.IsEnabled = true;
            txtName.Focus();
        }
        #endregion

        #region - ApplyCreateNewMasterData() -

        public void ApplyCreateNewMasterData()
        {
            // New-master mode. The group label shows a required marker, and GroupId 0 sends
            // validation to the branch that insists on a selected group.
            isMaster = true;
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._shiftsMstData.BaseData.GroupId = 0;
        }
        #endregion

        #region - ApplyCreateNewGroupData() -

        public void ApplyCreateNewGroupData()
        {
            // New-group mode. There is no required marker, and GroupId 1 makes validation skip the
            // group check and treat the saved entry as a group.
            isMaster = false;
            lblGroupMandatory.Text =string.Empty;
            lblMessage.Text = "Create New Group";
            _viewModel._shiftsMstData.BaseData.GroupId = 1;
        }

        #endregion

        #region - ClearAllControls() -

        public void ClearAllControls()
        {
            // Same reset as RefreshProcess except that editMode is not changed here. The update
            // path clears it itself before calling this.
            ClearAndFocus();
            _viewModel._shiftsMstData.GroupData =null;
            ApplyCreateNewMasterData();
            
        }


        #endregion

        #region - EnteredDataIsValid() -

        bool EnteredDataIsValid()
        {
            try
            {
                // The name is checked first. Trim on a null Name would throw, so the view model
                // must hold a non-null name when saving.
                if (!string.IsNullOrEmpty(_viewModel._shiftsMstData.BaseData.Name.Trim()))
                {
                    // A plain master (GroupId 0) needs a selected group (GroupData.Id above 0) and
                    // a name that is not a duplicate. Example: with GroupData.Id 0, the user sees
                    // "Select Group" and the save is refused.
                    if (_viewModel._shiftsMstData.BaseData.GroupId == 0)
                    {
                        if (_viewModel._shiftsMstData.GroupData.Id > 0)
                        {
                            if (MasterExists())
                                return false;
                            else
                                return true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Info,"Select Group");
                            return false;
                        }
                    }
                    else if (_viewModel._shiftsMstData.BaseData.GroupId == 1)
                    {
                        if (MasterExists())
                            return false;
                    }
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Info,"Name should not be Empty");
                    txtName.Focus();
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region - MstExists() -

        bool MasterExists()
        {
            bool masterExists = false;
            
            // When creating, every name is checked for duplicates. When editing, the check runs
            // only if the name differs from the stored one, so saving an item under its own name
            // is not flagged. If the edited Id is not found in the list, there is no duplicate.
            if (!editMode)
            {
                masterExists = DuplicateMasterExists();
            }
            else
            {
                List<PayRollYearMstTreeViewItem> mstItemList = mstTreeViewItemList.Where(x => x.ShiftsMstData.BaseData.Id.Equals(_viewModel._shiftsMstData.BaseData.Id)).ToList();
                if (mstItemList != null && mstItemList.Count > 0)
                {
                    // This is an exact, case-sensitive comparison of the stored name against the
                    // trimmed input.
                    if (mstItemList[0].ShiftsMstData.BaseData.Name != _viewModel._shiftsMstData.BaseData.Name.Trim())
                    {
                        masterExists = DuplicateMasterExists();
                    }
                }
            }
            return masterExists;
        }
        #endregion

        #region - DuplicateMrExists() -

        bool DuplicateMasterExists()
        {
            // Names are compared ignoring case, with the input trimmed but the stored names not
            // trimmed. A duplicate is reported only when the name is found both in this control's
            // list and in the session master list. Example: " Day Shift " matches a stored "day
            // shift" that is present in both lists.
            List<PayRollYearMstTreeViewItem> mstList = mstTreeViewItemList.Where(x => x.ShiftsMstData.BaseData.Name.ToLower().Equals(_viewModel._shiftsMstData.BaseData.Name.ToLower().Trim())).ToList();
            List<CommonMstData> loginMstList = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(_viewModel._shiftsMstData.BaseData.Name.ToLower().Trim())).ToList();
            if (loginMstList != null && loginMstList.Count > 0 && mstList != null && mstList.Count > 0)
            {
                msh.MessageBox(MessageType.Info,"Already Master Exists With this Name in this Master Type.");
                txtName.Focus();
                return true;
            }
            else
                return false;
        }
        #endregion
    
        #region - MenuItem_Click() -
        /// <summary>
        /// Only an item with no children in the tree can be inactivated. A group that still holds
        /// items gets a message instead. The form is reset before the request is sent.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem!=null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                if(!selectedItem.HasItems)
                {
                    if (msh.MessageBox(MessageType.Info, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Info, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Info, "Please Select the Master");
            }
        }
        #endregion

        #region - InactivationProcess() -
        /// <summary>
        /// InactivationProcess() is used to inactivate the selected master in the mstTreeView.
        /// </summary>
        /// <param name="selectedItem"></param>
        void InactivationProcess(PayRollYearMstTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem.ShiftsMstData.BaseData.Id;
                XElement xEle = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", mstId)));
                // An empty result means success. The item is then marked inactive and removed from
                // the tree, but it stays in the flat list so a later reactivation can find it by
                // Id.
                string result = dch.GetResultFromDataBase(SPName.sp_masterbase.ToString(), xEle, TransType.SaveMaster2.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    selectedItem.ShiftsMstData.BaseData.Inactive = 1;
                    if (selectedItem.ShiftsMstData.BaseData.GroupId == 1)
                    {
                        // An inactivated group also disappears from the group combo. [0] throws if
                        // it is missing from GroupList.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.ShiftsMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    // ParentId above 0 means the item sits under a tree parent, which is cast to
                    // the tree item type. Otherwise it is removed from the top level of the tree.
                    if (selectedItem.ShiftsMstData.BaseData.ParentId > 0)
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region - ShowInactiveMasters() -
        public void ShowInactiveMasters()
        {
            // Public entry point that runs the inactive-masters dialog flow.
            ShowInactiveMastersProcess();
        }

        #endregion

        #region - ShowInactiveMastersProcess() -

        void ShowInactiveMastersProcess()
        {
            try
            {
                // Resets the form, then fetches the masters the dialog lists for this type. An
                // empty result only shows a message saying there are none.
                RefreshProcess();
                XElement mstXEle = new XElement("Mst", new XElement("MstData",
                  new XAttribute("TypeId", MasterTypeId)));
                string result = dch.GetResultFromDataBase(SPName.sp_masterbase.ToString(), mstXEle, TransType.FetchMasters.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement mstResultEle = XElement.Parse(result);
                    ShowInactiveMastersWindow siw = new ShowInactiveMastersWindow(mstResultEle, MasterTypeId);
                    siw.cwin.ShowDialog();
                    // inactiveClicked means the user chose items to reactivate. They are sent as
                    // one XML batch built by MstTreeHelper, and an empty result means success.
                    if (siw.inactiveClicked)
                    {
                        List<GarlaRex.ControlFactory.BaseMstTreeViewItem> inactiveItemsList = siw.BaseMstTreeViewItemList;
                        if (inactiveItemsList != null && inactiveItemsList.Count > 0)
                        {
                            MstTreeHelper mh = new MstTreeHelper();
                            XElement mstXml = mh.GetXElementByBaseMstTreeViewItemList(inactiveItemsList);
                            string res = dch.GetResultFromDataBase(SPName.sp_masterbase.ToString(), mstXml, TransType.SaveMaster3.ToString());
                            if (string.IsNullOrEmpty(res))
                            {
                                foreach (GarlaRex.ControlFactory.BaseMstTreeViewItem item in inactiveItemsList)
                                {
                                    // Each reactivated item is set active in the flat list by Id.
                                    // [0] throws if the dialog returns an Id that was not loaded
                                    // here. The tree and GroupList are then rebuilt from the flat
                                    // list, so reactivated groups come back in the combo.
                                    mstTreeViewItemList.Where(x => x.ShiftsMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].ShiftsMstData.BaseData.Inactive = 0;
                                }
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
                                _viewModel.GroupList = GetGroupList();
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        // Closing with OK but without the reactivate action starts the whole flow
                        // again, with a new fetch and the dialog reopened.
                        if (siw.cwin.OKClicked)
                        {
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Info, "There is no Inactive Masters");
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        
        #region - CreateNewGroup() -

        public void CreateNewGroup()
        {
            
            // Resets the form and clears edit mode so the dialog opens for creation. A selected
            // item's name is written into the group combo text before the dialog opens.
            ClearAndFocus();
            editMode = false;
            if(masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem item = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = item.ShiftsMstData.BaseData.Name;
            }
            GroupCreationORUpdationProcess();
        }
        #endregion

        #region - GroupCreationORUpdationProcess() -
        /// <summary>
        /// The group dialog does the work: the results are read from cgm right after it is
        /// constructed, and no separate show call is made here. editMode chooses between editing
        /// the selected group and creating a new one.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (editMode)
            {
                // In edit mode, the selected tree item is updated in place from the dialog's data,
                // and its entry in the session list is replaced by the item's own BaseData object.
                PayRollYearMstTreeViewItem selectItemToEdit = masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;
                if (selectItemToEdit != null)
                {
                    CommonGroupMasterUC cgm = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), selectItemToEdit.ShiftsMstData.BaseData);
                    if (cgm.win.OKClicked)
                    {
                        if (cgm.isSaveOrUpdate)
                        {
                            selectItemToEdit.Header = cgm._commonMstData.Name.Trim();
                            selectItemToEdit.ShiftsMstData.BaseData.Name = cgm._commonMstData.Name.Trim();
                            selectItemToEdit.ShiftsMstData.BaseData.Code = cgm._commonMstData.Code.Trim();
                            selectItemToEdit.ShiftsMstData.BaseData.Description = cgm._commonMstData.Description.Trim();
                            selectItemToEdit.ShiftsMstData.BaseData.TypeId = cgm._commonMstData.TypeId;
                            selectItemToEdit.ShiftsMstData.BaseData.RoleId = cgm._commonMstData.RoleId;
                            // The Group value is copied only when the item is not currently marked
                            // as a group.
                            if (selectItemToEdit.ShiftsMstData.BaseData.GroupId != 1)
                            {
                                selectItemToEdit.ShiftsMstData.BaseData.Group = cgm._commonMstData.Group;
                            }
                            selectItemToEdit.ShiftsMstData.BaseData.GroupId = cgm._commonMstData.GroupId;
                            List<CommonMstData> loginMst = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(selectItemToEdit.ShiftsMstData.BaseData.Id)).ToList();
                            if (loginMst != null && loginMst.Count > 0)
                            {
                                LoginUserSession._LoginMstDataList.Remove(LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(selectItemToEdit.ShiftsMstData.BaseData.Id)).ToList()[0]);
                                LoginUserSession._LoginMstDataList.Add(selectItemToEdit.ShiftsMstData.BaseData);
                            }
                            // [0] throws if the edited group is not in GroupList. Setting
                            // ItemsSource to null and back makes the combo show the new name.
                            _viewModel.GroupList.Where(x => x.Id.Equals(selectItemToEdit.ShiftsMstData.BaseData.Id)).ToList()[0].Name = selectItemToEdit.ShiftsMstData.BaseData.Name;
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }
                // editMode is cleared whether or not the dialog was confirmed.
                editMode = false;
            }
            else
            {
                // In create mode, a selected tree item is offered as the parent: its Id is
                // resolved against GroupList by ListHelper, and the result is passed to the
                // dialog.
                CommonMstData parent = new CommonMstData();
                if (masterTreeView.SelectedItem != null)
                {
                    PayRollYearMstTreeViewItem seletedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                    parent.Group = new ListHelper().GetMstTypeDataByGivenList(seletedItem.ShiftsMstData.BaseData.Id, _viewModel.GroupList);
                }
                CommonGroupMasterUC cgm = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, parent.Group, new CommonMstData());
                if (cgm.win.OKClicked)
                {
                    if (cgm.isSaveOrUpdate)
                    {
                        // The tree item is built from the data the dialog returns, shown in bold
                        // as a group, and added to both the flat list and the session list.
                        PayRollYearMstTreeViewItem item = new PayRollYearMstTreeViewItem();
                        item.ShiftsMstData.BaseData.Name = cgm._commonMstData.Name;
                        item.ShiftsMstData.BaseData.Id = cgm._commonMstData.Id;
                        item.Header = cgm._commonMstData.Name.Trim();
                        item.ShiftsMstData.BaseData.TypeId = MasterTypeId;
                        item.ShiftsMstData.BaseData.ParentId = cgm._commonMstData.ParentId;
                        item.ShiftsMstData.BaseData.Code = cgm._commonMstData.Code.Trim();
                        item.ShiftsMstData.BaseData.Description = cgm._commonMstData.Description.Trim();
                        item.ShiftsMstData.BaseData.GroupId = cgm._commonMstData.GroupId;
                        item.ShiftsMstData.BaseData.RoleId = cgm._commonMstData.RoleId;
                        item.ShiftsMstData.BaseData.TypeId = cgm._commonMstData.TypeId;
                        mstTreeViewItemList.Add(item);
                        LoginUserSession._LoginMstDataList.Add(item.ShiftsMstData.BaseData);
                        item.FontWeight = FontWeights.Bold;
                        // When the dialog's Group Id is above 0, the item is placed under that
                        // group. If the group is not in the flat list, the item is left out of the
                        // visible tree but stays in the flat list and in GroupList.
                        if (cgm._commonMstData.Group.Id > 0)
                        {
                            List<PayRollYearMstTreeViewItem> parentList = mstTreeViewItemList.Where(x => x.ShiftsMstData.BaseData.Id.Equals(cgm._commonMstData.Group.Id)).ToList();
                            if (parentList != null && parentList.Count > 0)
                            {
                                PayRollYearMstTreeViewItem parentItem = parentList[0];
                                parentItem.Items.Add(item);
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(item);
                        }
                        // Every created group is added to GroupList, wherever it was placed in the
                        // tree.
                        MstType grpItem = new MstType();
                        grpItem.Id = cgm._commonMstData.Id;
                        grpItem.Name = cgm._commonMstData.Name;
                        _viewModel.GroupList.Add(grpItem);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
        }


        #endregion

        #region - CreateNewMaster() -

        public void CreateNewMaster()
        {
            // Prepares the form for a new master. A selected item's name is written into the group
            // combo text.
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if(masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem item = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = item.ShiftsMstData.BaseData.Name;
            }
        }
        #endregion

        #region - CreateGroup() -
        /// <summary>
        /// CreateGroup() method is used to Group the master items.
        /// </summary>
        public void CreateGroup()
        {
            // Resetting the form and deselecting the tree item before the dialog means create mode
            // with no parent group preset, because the dialog flow checks SelectedItem.
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }
        #endregion

        #region - CreateMaster() -
        /// <summary>
        /// CreateMaster() method is used to Create Master items in the tree view.
        /// </summary>
        public void CreateMaster()
        {
            // Leaves the form in new-master mode with nothing selected in the tree and no group
            // prefilled.
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }

        #endregion

        #region - MenuItem_Click() -

        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the other handlers, this one uses the plain WPF MessageBox rather than msh
            // when nothing is selected.
            if (masterTreeView.SelectedItem != null)
            {
                EditMasterProcess();
            }
            else
            {
                System.Windows.MessageBox.Show("Please Select the Master", "msg", MessageBoxButton.OK);
            }
        }

        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Edits whatever is selected. EditMasterProcess does nothing when nothing is selected.
            EditMasterProcess();
        }

        void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                    editMode = true;
                    PayRollYearMstTreeViewItem item = masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;
                    // A plain master (GroupId 0) is copied into the bound form for a later
                    // SaveMaster update. A group goes to the dialog instead, and because editMode
                    // is already true here, the dialog takes its edit branch.
                    if (item.ShiftsMstData.BaseData.GroupId == 0)
                    {
                        isMaster = true;
                        comboGroup.IsEnabled = true;
                        lblGroupMandatory.Text = "*";
                        lblMessage.Text = "Edit Master";
                        _viewModel._shiftsMstData.BaseData.Id = item.ShiftsMstData.BaseData.Id;
                        _viewModel._shiftsMstData.BaseData.TypeId =item.ShiftsMstData.BaseData.TypeId;
                        _viewModel._shiftsMstData.BaseData.Inactive =item.ShiftsMstData.BaseData.Inactive;
                        _viewModel._shiftsMstData.BaseData.Name = item.ShiftsMstData.BaseData.Name;
                        _viewModel._shiftsMstData.BaseData.Code = item.ShiftsMstData.BaseData.Code;
                        _viewModel._shiftsMstData.BaseData.Description = item.ShiftsMstData.BaseData.Description;
                        _viewModel._shiftsMstData.BaseData.GroupId = item.ShiftsMstData.BaseData.GroupId;
                        // The parent's Id goes into GroupData, so the group combo shows the
                        // current group and the update path can spot a change of group.
                        _viewModel._shiftsMstData.GroupData.Id = item.ShiftsMstData.BaseData.ParentId;
                        _viewModel._shiftsMstData.FromTime =item.ShiftsMstData.FromTime;
                        _viewModel._shiftsMstData.ToTime =item.ShiftsMstData.ToTime;
                        _viewModel._shiftsMstData.GraceInTime =item.ShiftsMstData.GraceInTime;
                        _viewModel._shiftsMstData.GraceOutTime =item.ShiftsMstData.GraceOutTime;
                        _viewModel._shiftsMstData.ShiftDuration =item.ShiftsMstData.ShiftDuration;
                        _viewModel._shiftsMstData.Comments =item.ShiftsMstData.Comments;
                        _viewModel._shiftsMstData.AnySpecialPayOnHolidays =item.ShiftsMstData.AnySpecialPayOnHolidays;
                        _viewModel._shiftsMstData.ShiftsInfoData.AttendanceSequence =item.ShiftsMstData.ShiftsInfoData.AttendanceSequence;
                        _viewModel._shiftsMstData.ShiftsInfoData.AttendanceType =item.ShiftsMstData.ShiftsInfoData.AttendanceType;
                        _viewModel._shiftsMstData.ShiftsInfoData.MaxDuration =item.ShiftsMstData.ShiftsInfoData.MaxDuration;
                        _viewModel._shiftsMstData.ShiftsInfoData.Days =item.ShiftsMstData.ShiftsInfoData.Days;
                        _viewModel._shiftsMstData.ShiftsInfoData.PayRate = item.ShiftsMstData.ShiftsInfoData.PayRate;
                        _viewModel._shiftsMstData.ShiftsInfoData.OTAttendanceSequence =item.ShiftsMstData.ShiftsInfoData.OTAttendanceSequence;
                        _viewModel._shiftsMstData.ShiftsInfoData.OTAttendanceType =item.ShiftsMstData.ShiftsInfoData.OTAttendanceType;
                        _viewModel._shiftsMstData.ShiftsInfoData.OTMaxHrs =item.ShiftsMstData.ShiftsInfoData.OTMaxHrs;
                        _viewModel._shiftsMstData.ShiftsInfoData.OTPayDefinition =item.ShiftsMstData.ShiftsInfoData.OTPayDefinition;
                        _viewModel._shiftsMstData.ShiftsInfoData.HolidayAttendanceSequence = item.ShiftsMstData.ShiftsInfoData.HolidayAttendanceSequence;
                        _viewModel._shiftsMstData.ShiftsInfoData.HolidayAttendanceType =item.ShiftsMstData.ShiftsInfoData.HolidayAttendanceType;
                        _viewModel._shiftsMstData.ShiftsInfoData.HolidayMaxHrs =item.ShiftsMstData.ShiftsInfoData.HolidayMaxHrs;
                        _viewModel._shiftsMstData.ShiftsInfoData.HolidayPayDefinition =item.ShiftsMstData.ShiftsInfoData.HolidayPayDefinition;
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
        #endregion
        
        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }
        void MoveMasterProcess()
        {
            // Resets the form, then builds the list of groups the selected item can be moved to,
            // shows the move dialog, and moves the item when the user confirms.
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();
                // Extra choice with Id 0 and a fixed label that stands for the top level of the
                // tree.
                GarlaRex.ControlFactory.BaseMstTreeViewItem rootItem = new GarlaRex.ControlFactory.BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                List<GarlaRex.ControlFactory.BaseMstTreeViewItem> mstTreeItemList = new List<GarlaRex.ControlFactory.BaseMstTreeViewItem>();
                PayRollYearMstTreeViewItem moveMasterItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                long mstId = moveMasterItem.ShiftsMstData.BaseData.Id;
                string oldParentName = string.Empty;
                // Only top-level groups, and through AddingMstTreeItemToMstTreeItemList their
                // group descendants, become targets, so plain masters are never offered. Each root
                // group's descendants are added before the group itself.
                foreach (PayRollYearMstTreeViewItem item in masterTreeView.Items)
                {
                    if (item.ShiftsMstData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList);
                        }
                        GarlaRex.ControlFactory.BaseMstTreeViewItem mstTreeGrpItem = new GarlaRex.ControlFactory.BaseMstTreeViewItem(0, string.Empty);
                        mstTreeGrpItem.BaseData = item.ShiftsMstData.BaseData;
                        mstTreeItemList.Add(mstTreeGrpItem);
                    }
                }
                // The top-level choice is offered only to a group that currently has a parent. A
                // plain master gets no top-level choice, and neither does an item already at the
                // top level.
                if (moveMasterItem.ShiftsMstData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.ShiftsMstData.BaseData.GroupId == 1)
                    {
                        mstTreeItemList.Add(rootItem);
                    }
                    // The current parent's name is shown in the dialog, and that parent is removed
                    // from the targets so the item is not moved to where it already is.
                    oldParentName = ((PayRollYearMstTreeViewItem)moveMasterItem.Parent).ShiftsMstData.BaseData.Name;
                    PayRollYearMstTreeViewItem parentItem = (PayRollYearMstTreeViewItem)moveMasterItem.Parent;
                    List<GarlaRex.ControlFactory.BaseMstTreeViewItem> choosenItem = mstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem.ShiftsMstData.BaseData.Id)).ToList();
                    if (choosenItem.Count > 0)
                    {
                        mstTreeItemList.Remove(choosenItem[0]);
                    }
                }
                // The item itself is removed from the targets so it cannot become its own parent.
                List<GarlaRex.ControlFactory.BaseMstTreeViewItem> selectedItemToBeRemove = mstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.ShiftsMstData.BaseData.Id)).ToList();
                if (selectedItemToBeRemove.Count > 0)
                {
                    mstTreeItemList.Remove(selectedItemToBeRemove[0]);
                }
                GarlaRex.Helpers.MoveMastersWindow moveMasterWindow = new GarlaRex.Helpers.MoveMastersWindow(mstTreeItemList);
                moveMasterWindow.txtMasterName.Text = moveMasterItem.ShiftsMstData.BaseData.Name;
                moveMasterWindow.txtCurrentParent.Text = oldParentName;
                moveMasterWindow.cwin.ShowDialog();
                if (moveMasterWindow.MoveMasterClicked)
                {
                    GarlaRex.ControlFactory.BaseMstTreeViewItem newParentItem = moveMasterWindow.NewParentBaseMstTreeItem;
                    // The chosen target is looked up in the flat list. When no loaded item has its
                    // Id, parentTreeItem stays the newly created item, and its Id is what gets
                    // sent as the new ParentId.
                    List<PayRollYearMstTreeViewItem> choosenItemTree = mstTreeViewItemList.Where(x => x.ShiftsMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    PayRollYearMstTreeViewItem parentTreeItem = new PayRollYearMstTreeViewItem();
                    if (choosenItemTree.Count > 0)
                    {
                        parentTreeItem = choosenItemTree[0];
                    }
                    // Both branches make the same call.
                    if (newParentItem.BaseData.Name == rootItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(mstId, oldParentName, parentTreeItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(mstId, oldParentName, parentTreeItem);
                    }
                }
                else
                {
                    // Closing with OK but without the move action runs the whole move flow again.
                    if (moveMasterWindow.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Info, "Please Select the Master");
            }
        }
        /// <summary>
        /// Recursively collects group descendants, adding each child group after its own
        /// descendants. A child group whose ParentId equals the moving item's Id is skipped
        /// together with its subtree, so a group cannot be moved under one of its own children. The
        /// moving item is read from the tree selection on every call.
        /// </summary>
        void AddingMstTreeItemToMstTreeItemList(PayRollYearMstTreeViewItem item, List<GarlaRex.ControlFactory.BaseMstTreeViewItem> mstTreeItemList)
        {
            PayRollYearMstTreeViewItem moveMasterItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (PayRollYearMstTreeViewItem childItem in item.Items)
                {
                    if (childItem.ShiftsMstData.BaseData.GroupId == 1)
                    {
                        if (childItem.ShiftsMstData.BaseData.ParentId != moveMasterItem.ShiftsMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(childItem, mstTreeItemList);
                            GarlaRex.ControlFactory.BaseMstTreeViewItem mstTreeChldItem = new GarlaRex.ControlFactory.BaseMstTreeViewItem(0, string.Empty);
                            mstTreeChldItem.BaseData = childItem.ShiftsMstData.BaseData;
                            mstTreeItemList.Add(mstTreeChldItem);
                        }
                    }
                }
            }
        }
        void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, PayRollYearMstTreeViewItem newParentTreeItem)
        {
            try
            {
                // Sends the item's Id and the new parent's Id. An empty result means success.
                XElement mstXEle = new XElement("Mst", new XElement("MstData",
                new XAttribute("MstId", mstId),
                new XAttribute("ParentId", newParentTreeItem.ShiftsMstData.BaseData.Id)));
                string result = dch.GetResultFromDataBase(SPName.sp_masterbase.ToString(), mstXEle, TransType.SaveMaster4.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                    // A recorded old parent name means the item sat under a tree parent and is
                    // removed from it. Otherwise it is removed from the top level of the tree.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        PayRollYearMstTreeViewItem parentItem = (PayRollYearMstTreeViewItem)selectedItem.Parent;
                        parentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                    if (newParentTreeItem.ShiftsMstData.BaseData.Id != 0)
                    {
                        // The flat list entry gets the new ParentId so a later rebuild keeps the
                        // move. [0] throws if mstId is not loaded.
                        mstTreeViewItemList.Where(x => x.ShiftsMstData.BaseData.Id.Equals(mstId)).ToList()[0].ShiftsMstData.BaseData.ParentId = newParentTreeItem.ShiftsMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(selectedItem);
                    }
                    else
                    {
                        mstTreeViewItemList.Where(x => x.ShiftsMstData.BaseData.Id.Equals(mstId)).ToList()[0].ShiftsMstData.BaseData.ParentId =newParentTreeItem.ShiftsMstData.BaseData.Id;
                        // With a target Id of 0, the flat list entry gets ParentId 0 and the item
                        // becomes a root of the visible tree.
                        masterTreeView.Items.Add(selectedItem);
                    }
                    selectedItem.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                // Errors here are shown in a message box rather than thrown to the caller.
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Same as Refresh: resets the form and rebuilds the tree from memory.
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }

        private void masterTreeView_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // F2 on the tree starts a rename, the same as the context menu item.
            if (e.Key == Key.F2)
            {
                RenameProcess();
            }
        }

        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }
        void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    // Resets the form, then asks for a new name in a dialog. The duplicate check
                    // goes through MstHelper with the item's type and Id.
                    RefreshProcess();
                    PayRollYearMstTreeViewItem renamebleItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                    GarlaRex.Helpers.RenameMastersWindow renameMasterWindow = new GarlaRex.Helpers.RenameMastersWindow();
                    long mstId = renamebleItem.ShiftsMstData.BaseData.Id;
                    // The current name shown in the dialog is taken from the item's Header.
                    string currentName = renamebleItem.Header.ToString();
                    renameMasterWindow.txtCurrentName.Text = currentName.Trim();
                    renameMasterWindow.cwin.ShowDialog();
                    if (renameMasterWindow.renameClicked)
                    {
                        MstHelper mstHelper = new GarlaRex.Helpers.MstHelper();
                        if (!mstHelper.DuplicateMasterExists(renameMasterWindow.NewName, renamebleItem.ShiftsMstData.BaseData.TypeId, true, renamebleItem.ShiftsMstData.BaseData.Id))
                        {
                            string result = RenameDataProcess(mstId, renameMasterWindow.NewName);
                            // An empty result means the rename was saved. The header, the item's
                            // data, the session list entry and the flat list entry are then
                            // updated by Id.
                            if (string.IsNullOrEmpty(result))
                            {
                                renamebleItem.Header = renameMasterWindow.NewName;
                                renamebleItem.ShiftsMstData.BaseData.Name = renameMasterWindow.NewName;
                                List<CommonMstData> commonMstList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList();
                                if (commonMstList != null && commonMstList.Count > 0)
                                {
                                    LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList()[0].Name = renameMasterWindow.NewName;
                                }
                                List<PayRollYearMstTreeViewItem> mstList = mstTreeViewItemList.Where(x => x.ShiftsMstData.BaseData.Id.Equals(mstId)).ToList();
                                if (mstList != null && mstList.Count > 0)
                                {
                                    mstList[0].ShiftsMstData.BaseData.Name = renameMasterWindow.NewName;
                                }
                                // A renamed group also gets its new name in GroupList. [0] throws
                                // if the group is missing there.
                                if (renamebleItem.ShiftsMstData.BaseData.GroupId == 1)
                                {
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.ShiftsMstData.BaseData.Id)).ToList()[0].Name = renameMasterWindow.NewName;
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Closing with OK but without the rename action runs the whole rename flow
                        // again.
                        if (renameMasterWindow.cwin.OKClicked)
                        {
                            RenameProcess();
                        }
                    }
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(MessageType.Info, "Please Select the Master");
                }
            }
            catch(Exception ex)
            {
                // Errors are shown as an error message rather than thrown to the caller.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        string RenameDataProcess(long mstId,string newName)
        {
            // Sends the item's Id and the new name. The raw result is returned, and the caller
            // treats an empty result as success.
            XElement mstXEle = new XElement("Mst", new XElement("MstData",
            new XAttribute("MstId", mstId),
            new XAttribute("Name",newName)));
            return dch.GetResultFromDataBase(SPName.sp_masterbase.ToString(), mstXEle, TransType.SaveMaster5.ToString());
        }

        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // With an item selected, the context menu is shown and set up for a group or for a
            // plain master depending on GroupId. With nothing selected, its items are collapsed.
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = System.Windows.Visibility.Visible;
                PayRollYearMstTreeViewItem selectedTreeItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                if (selectedTreeItem.ShiftsMstData.BaseData.GroupId == 1)
                {
                    new GarlaRex.Helpers.ContextMenuHelper().MasterContextMenuConfigurationForGroupClick(contextMenuTreeView);
                }
                else
                {
                    new GarlaRex.Helpers.ContextMenuHelper().MasterContextMenuConfigurationForMasterClick(contextMenuTreeView);
                }
            }
            else
            {
                new GarlaRex.Helpers.ContextMenuHelper().SetGivenContextMenuItemVisibilityCollapse(contextMenuTreeView);
            }
        }

        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                // Clears the combo selection first. GroupData is then set to the selected item's
                // parent group if that parent is in GroupList. Both branches do the same lookup,
                // and an item with no matching parent leaves GroupData as it was.
                comboGroup.SelectedIndex = -1;
                if (selectedItem.ShiftsMstData.BaseData.GroupId == 1)
                {
                    List<MstType> groupList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.ShiftsMstData.BaseData.ParentId)).ToList();
                    if (groupList.Count > 0)
                    {
                        _viewModel._shiftsMstData.GroupData = groupList[0];
                    }
                }
                else
                {
                    long id = selectedItem.ShiftsMstData.BaseData.ParentId;
                    List<MstType> groupList = _viewModel.GroupList.Where(x => x.Id.Equals(id)).ToList();
                    if (groupList.Count > 0)
                    {
                        _viewModel._shiftsMstData.GroupData = groupList[0];
                    }
                }
            }
        }

    }
}
