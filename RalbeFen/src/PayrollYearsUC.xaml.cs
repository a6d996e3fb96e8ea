/*
 * Maintains the entries of one master type, split into groups and masters, shown in a WPF tree
 * with an edit form and a periods grid bound to a view model. The constructor loads every entry of
 * this type from the database as XML into a flat list. It then builds the tree from ParentId
 * links, leaving inactive entries out, and fills the Group combo from active groups. Save
 * validates the form, then inserts or updates depending on editMode. Create, update, move, rename,
 * inactivate and reactivate each call the database first and, on success, patch the flat list, the
 * tree nodes and GroupList in memory instead of reloading. That shared state, with editMode,
 * isMaster and the grid's trailing blank row, must stay consistent across all these paths.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class PayrollYearsUC : UserControl, IMaster
    {
        #region Members

        private TrailVersionHelper tvh;
        private ConfigurationHelper ch;
        private ListHelper lh;
        /// <summary>
        /// Messages and confirmations go through msh.MessageBox; its four-argument form returns a
        /// bool, which gates the inactivation prompt below.
        /// </summary>
        private MSGHelper msh;
        /// <summary>
        /// Every database round trip below goes through dch.GetResultFromDataBase with a procedure
        /// name, an XML parameter element and a transaction-type string. For updates an empty
        /// result is treated as success; for queries an empty result means nothing was found.
        /// </summary>
        private DataConnHelper dch;

        /// <summary>
        /// Backing field for MasterTypeId; set once in the constructor and sent as TypeId when
        /// loading, saving and listing inactive entries.
        /// </summary>
        private Int32 masterTypeId;

        /// <summary>
        /// Holds the form's working copy (_payRollYearMstData), the pay-period and periodicity
        /// lookup lists, and GroupList; both new saves and updates serialize it through
        /// SaveMasterAndPeriodsXElementData.
        /// </summary>
        private PayRollYearMstViewModel _viewModel;

        /// <summary>
        /// False while the form describes a new entry, true once EditMasterProcess has loaded an
        /// existing node. It decides whether SaveMechanism inserts or updates and how MasterExists
        /// checks names. RefreshProcess, CreateNewMaster, CreateNewGroup and a successful update
        /// set it back to false.
        /// </summary>
        private bool editMode = false;

        /// <summary>
        /// Only chooses the wording of success messages ("Master" or "Group"). It is true for new
        /// or edited masters and false after ApplyCreateNewGroupData or when a group is opened for
        /// edit.
        /// </summary>
        private bool isMaster = true;

        /// <summary>
        /// Flat in-memory list of every loaded entry, active or inactive, that the tree is built
        /// from. The items are the tree nodes themselves. Saves, moves, renames and (re)activations
        /// patch it in place rather than reloading, so lookups by Id here must stay in step with
        /// the tree and the database.
        /// </summary>
        private List<PayRollYearMstTreeViewItem> mstTreeViewItemList;


        #endregion


        #region Constructors
        /// <summary>
        /// Order matters here: the entry list must be loaded before GetGroupList and the tree
        /// build, because both read mstTreeViewItemList. The grid handlers are attached after the
        /// grid's data source is bound. The control ends in create-new-master mode.
        /// </summary>
        public PayrollYearsUC()
        {
            InitializeComponent();

            // Non-admin users start without the Inactivate context item; the context-menu setup
            // later only makes it visible again when ValidationForAdminUser holds.
            if (UserValidationHelper.ValidationForNonAdminUser())
            {
                inactiveMenuItem.Visibility = Visibility.Collapsed;
            }

            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            lh = new ListHelper();

            msh = new MSGHelper();

            // The master type is kept as an int so it can be written into XML attributes and
            // compared with BaseData.TypeId.
            MasterTypeId = Convert.ToInt32(MstTypeId.PayRollYear);

            _viewModel = new PayRollYearMstViewModel();
            mstTreeViewItemList = new List<PayRollYearMstTreeViewItem>();

            // Binding _viewModel._payRollYearMstData.BaseData.TypeId with this.MasterTypeId.
            _viewModel._payRollYearMstData.BaseData.TypeId = this.MasterTypeId;

            // Get Pay Periods List using ConfigurationHelper Object.
            _viewModel.PayPeriodsList = ch.GetMastersListUsingMasterTypeId(MstTypeId.PayPeriod);

            // Applicable Periods dataGrid ItemsSource Binding.
            dgPeriods.ItemsSource = _viewModel._payRollYearMstData.PayPeriodDataSource;

            // Master Data Context.
            AssigningPropertiesDataContext();

            AssignComboBoxesItemSources();

            // Get Master Items List.
            mstTreeViewItemList = GetPayRollYearMstTreeViewItemList();

            // Group Property Binding, using this Group List.
            _viewModel.GroupList = GetGroupList();
            // GroupList is the only source for the Group combo. Later code that changes the list
            // sets ItemsSource to null and back, because a List<T> raises no change notifications
            // and the combo would otherwise keep its old items.
            comboGroup.ItemsSource = _viewModel.GroupList;

            // Load Tree View Using Master Items List.
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);

            // Applicable Periods DataGrid Events.
            ApplicablePeriodsData();

            // Leaves the form in create-new-master mode, so a first save inserts a master, which
            // requires a group.
            ApplyCreateNewMasterData();
        }

        #endregion


        #region Methods

        #region ComboBoxes ItemSources Methods
        /// <summary>
        /// Both lookups are requested by master type. The periodicity list backs the grid's
        /// periodicity column, while the pay-period list is handed to each pay-period combo when it
        /// loads (comboPayPeriod_Loaded).
        /// </summary>
        private void AssignComboBoxesItemSources()
        {
            _viewModel.PayPeriodsList = ch.GetMastersListUsingMasterTypeId(MstTypeId.PayPeriod);
            _viewModel.PeriodicityList = ch.GetMastersListUsingMasterTypeId(MstTypeId.PayRollForCategory);
            dgComboPeriodicities.ItemsSource = _viewModel.PeriodicityList;
        }
        #endregion

        #region Get GroupList
        /// <summary>
        /// Builds the Group combo's items from the in-memory list. Only Id and Name are copied into
        /// each MstType, so renames and updates must also find and rename the matching MstType by
        /// Id. With no active groups the combo is empty and no master can pass validation, since a
        /// master needs GroupData.Id &gt; 0.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            List<MstType> groupList = new List<MstType>();
            // Groups are the entries whose GroupId is 1. Every active such entry feeds the Group
            // combo box.
            List<PayRollYearMstTreeViewItem> grouplistByMstTreeViewItemList = mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.GroupId == 1 && x.PayRollYearMstData.BaseData.Inactive == 0).ToList();

            foreach (PayRollYearMstTreeViewItem item in grouplistByMstTreeViewItemList)
            {
                MstType mstType = new MstType();
                mstType.Id = item.PayRollYearMstData.BaseData.Id;
                mstType.Name = item.PayRollYearMstData.BaseData.Name;
                groupList.Add(mstType);
            }
            return groupList;
        }
        #endregion

        #region Creating New Master
        // This method must apply Create New Master process.
        public void ApplyCreateNewMasterData()
        {
            // Create-new-master mode: the group asterisk is shown because EnteredDataIsValid
            // requires a selected group when GroupId is 0.
            isMaster = true;
            this.lblGroupMandatory.Text = "*";
            this.lblMessage.Text = "Create New Master";
            // GroupId 0 marks the form's entry as a master and ApplyCreateNewGroupData sets 1 for
            // a group. Validation and tree styling go by this value, not by isMaster.
            _viewModel._payRollYearMstData.BaseData.GroupId = 0;
        }

        #endregion

        #region Assigning Property DataContext Methods

        // Assigning Properties DataContext Mechanism.
        public void AssigningPropertiesDataContext()
        {
            // The wpMaster panel is bound to this single _payRollYearMstData instance.
            // EditMasterProcess copies values into its fields rather than replacing it, so the
            // binding keeps pointing at the form's data.
            wpMaster.DataContext = _viewModel._payRollYearMstData;
        }
        #endregion

        #region Get PayRollYearMstTreeViewItemList Methods

        // This method must get PayRollYearMstTreeViewItem list.
        private List<PayRollYearMstTreeViewItem> GetPayRollYearMstTreeViewItemList()
        {
            List<PayRollYearMstTreeViewItem> mstTreeList = new List<PayRollYearMstTreeViewItem>();
            try
            {
                // Sends one MstData element carrying TypeId. Each top-level child of the returned
                // XML is one entry; nested elements inside an entry are read by
                // GetPayRollYearsMstTreeViewItem and are not treated as further entries.
                XElement parameterMstXEle = new XElement("Mst",
                                                        new XElement("MstData",
                                                                     new XAttribute("TypeId", MasterTypeId)));

                string results = dch.GetResultFromDataBase(SPName.TblMstMst.ToString(), parameterMstXEle, TransType.MstData.ToString());

                // An empty result yields an empty list, which leaves the tree and the Group combo
                // empty.
                if (!string.IsNullOrEmpty(results))
                {
                    XElement resultMstXEle = XElement.Parse(results);

                    foreach (XElement mstXEle in resultMstXEle.Elements())
                    {
                        PayRollYearMstTreeViewItem mstTreeItem = GetPayRollYearsMstTreeViewItem(mstXEle, MasterTypeId);
                        mstTreeList.Add(mstTreeItem);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as malformed XML or a missing attribute in one entry, is
                // shown, and the entries parsed before it are still returned.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return mstTreeList;
        }

        // this method must get PayRollYearsMstTreeViewItem.
        public PayRollYearMstTreeViewItem GetPayRollYearsMstTreeViewItem(XElement mstXEle, Int32 mstTypeId)
        {
            // Every attribute read here is required. A missing MstId, Name, ParentId, Code,
            // Description, Inactive or GroupId throws a NullReferenceException, and a non-numeric
            // value throws a FormatException; either one ends the whole load in the caller's
            // catch.
            PayRollYearMstTreeViewItem mstTreeViewItem = new PayRollYearMstTreeViewItem();

            mstTreeViewItem.PayRollYearMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            mstTreeViewItem.PayRollYearMstData.BaseData.Name = mstXEle.Attribute("Name").Value;
            // Header is what the tree displays. Name and Header are kept equal, and later renames
            // and updates set both.
            mstTreeViewItem.Header = mstXEle.Attribute("Name").Value;
            mstTreeViewItem.PayRollYearMstData.BaseData.TypeId = mstTypeId;
            // ParentId 0 means a root entry; any other value is the MstId of the entry it hangs
            // under. AddingMstTreeViewItemsToTreeView rebuilds the hierarchy from this.
            mstTreeViewItem.PayRollYearMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            mstTreeViewItem.PayRollYearMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            mstTreeViewItem.PayRollYearMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            mstTreeViewItem.PayRollYearMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            mstTreeViewItem.PayRollYearMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);

            if (mstXEle.HasElements)
            {
                // This is calling because check whether master have any childs.
                // Since this pu tree view item may be Master or Sub Master.

                foreach (var item in mstXEle.Elements())
                {
                    // Only a child element named exactly Periods is used and other child elements
                    // are ignored; if several Periods elements appear, the last one wins.
                    if (item.Name.ToString() == "Periods")
                    {
                        // Get Applicable Periods list.
                        mstTreeViewItem.PayRollYearMstData.PayPeriodDataSource = GetPayPeriodsDataList(item);
                    }
                }
            }

            return mstTreeViewItem;
        }


        /// <summary>
        /// Turns each child of a Periods element into one grid row. PayPeriodId and PeriodicityId
        /// are resolved to lookup objects through a new ListHelper for each call. The dates go
        /// through Convert.ToDateTime, which parses with the current culture, so the stored text
        /// must match that format.
        /// </summary>
        public ObservableCollection<PayRollYearMstBodyData> GetPayPeriodsDataList(XElement dataXEle)
        {
            ObservableCollection<PayRollYearMstBodyData> dataList = new ObservableCollection<PayRollYearMstBodyData>();

            foreach (XElement item in dataXEle.Elements())
            {
                PayRollYearMstBodyData data = new PayRollYearMstBodyData();
                data.PayPeriod = new ListHelper().GetCommonMstData(item.Attribute("PayPeriodId").Value);
                data.Periodicity = new ListHelper().GetCommonMstData(item.Attribute("PeriodicityId").Value);
                data.FromDate = Convert.ToDateTime(item.Attribute("FromDate").Value);
                data.ToDate = Convert.ToDateTime(item.Attribute("ToDate").Value);
                data.Comments = item.Attribute("Comments").Value;

                dataList.Add(data);
            }

            return dataList;

        }

        #endregion

        #region Load Tree View Using Master List Methods

        // This method must load Tree View by MstTreeViewItemList Mechanism.
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView)
        {
            // A null or empty list leaves the tree exactly as it is, including any nodes already
            // shown; otherwise the tree is cleared and rebuilt.
            if (mstTreeViewItemList != null && mstTreeViewItemList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView);
            }
        }

        /// <summary>
        /// Rebuilds the tree from scratch. Roots are entries with ParentId 0 and are added only
        /// when active; each root's descendants are then attached recursively. The list items are
        /// the TreeViewItems themselves, and a WPF element can have only one parent, so Items are
        /// cleared before the same objects are attached again.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView)
        {
            try
            {
                treeView.Items.Clear();

                // Example: A (Id 5, ParentId 0), B (Id 6, ParentId 5) and C (Id 7, ParentId 6)
                // give the roots [A]; A gets the child B, and B gets the child C.
                List<PayRollYearMstTreeViewItem> parentsList = mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.ParentId.Equals(0)).ToList();

                foreach (PayRollYearMstTreeViewItem parentItem in parentsList)
                {
                    // An inactive root is skipped together with its whole subtree, even when its
                    // children are active.
                    if (parentItem.PayRollYearMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);

                        List<PayRollYearMstTreeViewItem> childList = mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.ParentId.Equals(parentItem.PayRollYearMstData.BaseData.Id)).ToList();

                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList);
                        }

                        // This is for font weight program based on Master Group.
                        if (parentItem.PayRollYearMstData.BaseData.GroupId == 0)
                        {
                            parentItem.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            // Any non-zero GroupId is drawn bold here, while other checks in this
                            // control test GroupId == 1 specifically.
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
        /// Depth first: clears the parent's current child nodes, then adds each active child and
        /// recurses into that child's own children, found by ParentId. An inactive child is left
        /// out together with everything under it.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(PayRollYearMstTreeViewItem parentItem, List<PayRollYearMstTreeViewItem> childList)
        {
            try
            {
                // Clearing first lets the same node objects be attached again on a refresh without
                // already belonging to another parent.
                parentItem.Items.Clear();

                foreach (PayRollYearMstTreeViewItem item in childList)
                {
                    if (item.PayRollYearMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);

                        List<PayRollYearMstTreeViewItem> childSubList = mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.ParentId.Equals(item.PayRollYearMstData.BaseData.Id)).ToList();

                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childSubList);
                        }

                        // This is for font weight program based on Master Group.
                        if (item.PayRollYearMstData.BaseData.GroupId == 0)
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

        #endregion

        #region Applicable Periods dataGrid Events Methods

        /// <summary>
        /// Row numbering and the trailing blank row both depend on these two handlers, which are
        /// attached once, from the constructor.
        /// </summary>
        private void ApplicablePeriodsData()
        {
            dgPeriods.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgPeriods_LoadingRow);
            dgPeriods.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgPeriods_RowEditEnding);
        }

        /// <summary>
        /// When a row edit ends and the last row already has a pay period, another blank row is
        /// appended, so the grid keeps one empty line at the bottom for the next entry. The save
        /// and update code rely on that last row being the blank one and drop it.
        /// </summary>
        private void dgPeriods_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRow())
            {
                _viewModel._payRollYearMstData.PayPeriodDataSource.Add(new PayRollYearMstBodyData());
            }
        }

        /// <summary>
        /// True only when the collection is non-empty and its last row has a PayPeriod with Id &gt;
        /// 0. Example: rows [P1, blank] end in a blank row, so the result is false and no row is
        /// added; rows [P1, P2] give true and a blank row is appended.
        /// </summary>
        private bool CanAddNewRow()
        {
            if (_viewModel._payRollYearMstData.PayPeriodDataSource.Count > 0)
            {
                PayRollYearMstBodyData data = _viewModel._payRollYearMstData.PayPeriodDataSource[_viewModel._payRollYearMstData.PayPeriodDataSource.Count - 1];

                if (data.PayPeriod != null && data.PayPeriod.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        private void dgPeriods_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based positions: GetIndex 0 becomes "1" and GetIndex 4 becomes
            // "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }


        #endregion

        #region Methods Implemented form Interface.
        /// <summary>
        /// IMaster member; a plain wrapper over masterTypeId.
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

        /// <summary>
        /// IMaster entry point for the host's save action; it delegates to the overridable
        /// SaveMechanism.
        /// </summary>
        public Int32 SaveMaster()
        {
            return SaveMechanism();
        }

        /// <summary>
        /// Validation comes first. When it fails nothing is written, and the user has already been
        /// told why by a message box. Insert or update is then chosen by editMode.
        /// </summary>
        public virtual int SaveMechanism()
        {
            if (EnteredDataIsValid())
            {
                if (!editMode)
                {
                    SaveProcessForTheNewlyCreatedMst();
                }
                else
                {
                    // The edit flag is cleared by the update only when it succeeds, so a failed
                    // update can be saved again as an edit.
                    UpdateProcessForTheEditedMst();
                }
            }
            // 1 is returned on every path, whatever validation and the save did; the outcome
            // reaches the user only through message boxes.
            return 1;
        }

        /// <summary>
        /// Rules: Name must be non-empty. A master (GroupId 0) must have a group selected
        /// (GroupData.Id &gt; 0); a group (GroupId 1) needs none. In both cases the name must not
        /// clash according to MasterExists. Any other GroupId falls through to false with no
        /// message. If GroupData is null, as RefreshProcess leaves it, reading its Id throws, and
        /// the catch shows the message and returns false.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            try
            {
                if (!string.IsNullOrEmpty(_viewModel._payRollYearMstData.BaseData.Name))
                {
                    if (_viewModel._payRollYearMstData.BaseData.GroupId == 0)
                    {
                        if (_viewModel._payRollYearMstData.GroupData.Id > 0)
                        {
                            if (MasterExists())
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Select Group");
                            return false;
                        }
                    }
                    else if (_viewModel._payRollYearMstData.BaseData.GroupId == 1)
                    {
                        if (MasterExists())
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // Focus returns to the name box; the method then falls through to return
                    // false.
                    msh.MessageBox(MessageType.Information, "Name Should not be Empty.");
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// A new entry is always checked. An edited entry is checked only when its name differs
        /// from the stored name, so saving an edit without renaming never reports the entry as a
        /// duplicate of itself. Example: stored "Main Year" and form "Main Year" skip the check;
        /// form "Next Year" runs DuplicateMasterExists.
        /// </summary>
        private bool MasterExists()
        {
            bool masterExistsInTheSameLevel = false;
            if (!editMode)
            {
                // For New Master.
                masterExistsInTheSameLevel = DuplicateMasterExists();
            }
            else
            {
                // The stored copy is found by Id in the in-memory list; if no item has that Id, no
                // check is made and the name counts as free.
                List<PayRollYearMstTreeViewItem> list = mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.Id.Equals(_viewModel._payRollYearMstData.BaseData.Id)).ToList();
                if (list != null && list.Count > 0)
                {
                    if (list[0].PayRollYearMstData.BaseData.Name != _viewModel._payRollYearMstData.BaseData.Name)
                    {
                        masterExistsInTheSameLevel = DuplicateMasterExists();
                    }
                }
            }

            return masterExistsInTheSameLevel;
        }
        /// <summary>
        /// Compares the trimmed, lower-cased form name with every loaded entry of this type, active
        /// or inactive, and with LoginUserSession._LoginMstDataList. Only a match in the loaded
        /// list blocks the save; the session list only chooses which message is shown when both
        /// lists match. Example: form " Main Year " against stored "main year" gives "main year" =
        /// "main year", so it is a duplicate.
        /// </summary>
        private bool DuplicateMasterExists()
        {
            List<PayRollYearMstTreeViewItem> list = mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.Name.ToLower().Equals(_viewModel._payRollYearMstData.BaseData.Name.ToLower().Trim())).ToList();

            List<CommonMstData> loginUserMstList = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(_viewModel._payRollYearMstData.BaseData.Name.ToLower().Trim())).ToList();

            if (loginUserMstList != null && loginUserMstList.Count > 0 && list != null && list.Count > 0)
            {
                msh.MessageBox(MessageType.Information, "Already Master exists  with this Name in this Master Type.");
                txtName.Focus();
                return true;
            }
            else if (list != null && list.Count > 0)
            {
                msh.MessageBox(MessageType.Information, "Already Master exists with this Name.");
                txtName.Focus();
                return true;
            }
            else
                return false;
        }

        // This method must save process for the newly created Master.
        protected virtual void SaveProcessForTheNewlyCreatedMst()
        {
            // The new entry's ParentId is the selected group's Id, or 0 when no group is selected,
            // which makes it a root. Validation only lets a group reach this without a group
            // selected.
            long groupId = 0;
            if (_viewModel._payRollYearMstData.GroupData.Id > 0)
            {
                groupId = _viewModel._payRollYearMstData.GroupData.Id;
            }

            // An Id is assigned before serialization so the XML carries one; the tree item below
            // takes the database result as its Id instead.
            _viewModel._payRollYearMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._payRollYearMstData.BaseData.ParentId = groupId;
            _viewModel._payRollYearMstData.BaseData.TypeId = MasterTypeId;

            XElement mstXEle = _viewModel.SaveMasterAndPeriodsXElementData();

            // The MstNewSave result is parsed as an Int64. A positive number is the new entry's Id
            // and means success. Zero triggers the validation query further down. Anything that
            // does not parse only returns focus to the name box, with no message.
            string resultMstId = dch.GetResultFromDataBase(SPName.TblMstMst.ToString(), mstXEle, TransType.MstNewSave.ToString());

            Int64 resultId;

            bool canParseResultId = Int64.TryParse(resultMstId, out resultId);

            if (canParseResultId && resultId > 0)
            {
                // A new tree node is built from the trimmed form values instead of reloading from
                // the database. Code and Description are trimmed too, so they must not be null at
                // this point.
                PayRollYearMstTreeViewItem treeViewItem = new PayRollYearMstTreeViewItem();

                //Setting the Data 
                treeViewItem.PayRollYearMstData.BaseData.Id = resultId;
                treeViewItem.PayRollYearMstData.BaseData.Name = _viewModel._payRollYearMstData.BaseData.Name.Trim();
                treeViewItem.Header = _viewModel._payRollYearMstData.BaseData.Name.Trim();
                treeViewItem.PayRollYearMstData.BaseData.TypeId = MasterTypeId;
                treeViewItem.PayRollYearMstData.BaseData.Name = _viewModel._payRollYearMstData.BaseData.Name.Trim();
                treeViewItem.PayRollYearMstData.BaseData.ParentId = groupId;
                treeViewItem.PayRollYearMstData.BaseData.Code = _viewModel._payRollYearMstData.BaseData.Code.Trim();
                treeViewItem.PayRollYearMstData.BaseData.Description = _viewModel._payRollYearMstData.BaseData.Description.Trim();
                treeViewItem.PayRollYearMstData.BaseData.GroupId = _viewModel._payRollYearMstData.BaseData.GroupId;

                // This is for Applicable Periods DataGrid Data.
                if (_viewModel._payRollYearMstData.PayPeriodDataSource.Count > 0)
                {
                    // This is for temporary added new line should not get add.
                    int ii = 0;
                    foreach (PayRollYearMstBodyData item in _viewModel._payRollYearMstData.PayPeriodDataSource)
                    {
                        ii++;
                        // Copies every row except the last, which is the grid's blank row.
                        // Example: with 3 rows, ii runs 1, 2, 3 and only rows 1 and 2 are copied.
                        // The node receives the same row objects as the form's collection, not
                        // copies.
                        if (ii < _viewModel._payRollYearMstData.PayPeriodDataSource.Count)
                        {
                            // This is for Add new PayRollYear Body line.
                            treeViewItem.PayRollYearMstData.PayPeriodDataSource.Add(item);
                        }
                    }
                }

                // Adding the node to the flat list first keeps duplicate checks, moves and the
                // parent lookup just below aware of the new entry.
                mstTreeViewItemList.Add(treeViewItem);

                if (_viewModel._payRollYearMstData.GroupData.Id > 0)
                {
                    // The parent is found by the combo's GroupData.Id; [0] relies on the selected
                    // group being in the in-memory list, since GroupList is built from that list
                    // and new groups are added to both.
                    PayRollYearMstTreeViewItem parentItem = mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.Id.Equals(_viewModel._payRollYearMstData.GroupData.Id)).ToList()[0];
                    // Attaching the node to its parent's Items is enough to show it; in this
                    // branch it is not added at the tree root.
                    parentItem.Items.Add(treeViewItem);

                    // A new group immediately becomes selectable as a parent: it is appended to
                    // GroupList and the combo is rebound.
                    if (treeViewItem.PayRollYearMstData.BaseData.GroupId == 1)
                    {
                        treeViewItem.FontWeight = FontWeights.Bold;

                        // This is for combo box item source
                        MstType mstType = new MstType();
                        mstType.Id = resultId;
                        mstType.Name = treeViewItem.PayRollYearMstData.BaseData.Name;
                        _viewModel.GroupList.Add(mstType);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                    {
                        treeViewItem.FontWeight = FontWeights.Normal;
                    }
                }
                else
                {
                    // This is for font weight program based on Master Group.
                    if (treeViewItem.PayRollYearMstData.BaseData.GroupId == 1)
                    {
                        treeViewItem.FontWeight = FontWeights.Bold;

                        // This is for combo box item source
                        MstType mstType = new MstType();
                        mstType.Id = resultId;
                        mstType.Name = treeViewItem.PayRollYearMstData.BaseData.Name;
                        _viewModel.GroupList.Add(mstType);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                    {
                        treeViewItem.FontWeight = FontWeights.Normal;
                    }
                    // Without a group the entry becomes a root node of the tree, matching ParentId
                    // 0.
                    masterTreeView.Items.Add(treeViewItem);
                }

                if (isMaster)
                {
                    msh.MessageBox(MessageType.Information, "Master Created Successfully.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Group Created Successfully.");
                }
                // The new node is deselected, so actions driven by SelectedItem no longer target
                // it, and the form returns to create-new-master mode.
                treeViewItem.IsSelected = false;

                ClearAllControls();
            }
            else if (canParseResultId && resultId == 0)
            {
                #region Validation Program when Save Method Returns 0.


                // When the insert returns 0, the same XML is sent as a validation query keyed on
                // the parent. The loop reads each returned element's MstId into resultId, so the
                // last one remains; nothing in the form, list or tree changes on this path.
                string validationResult = dch.GetResultFromDataBase(SPName.TblMstTrailVersion.ToString(), mstXEle, TransType.TblMstTrailVersionMstValidationOnlyUsingParentMstId.ToString());

                if (!string.IsNullOrEmpty(validationResult))
                {
                    XElement validationMstXEle = XElement.Parse(validationResult);
                    foreach (XElement mstXEle1 in validationMstXEle.Elements())
                    {
                        resultId = Convert.ToInt32(mstXEle1.Attribute("MstId").Value);
                    }
                }
                #endregion
            }
            else
            {
                // The result did not parse: no message is shown and focus goes back to the name
                // box.
                txtName.Focus();
            }
        }

        // This method must update process for the edited Master.
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                // The entry is found by the form's Id, which EditMasterProcess copied from the
                // selected node. [0] throws if no entry has that Id, and the catch below passes
                // the exception on to the caller.
                PayRollYearMstTreeViewItem treeViewItem = mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.Id.Equals(_viewModel._payRollYearMstData.BaseData.Id)).ToList()[0];

                // A master takes its new parent from the Group combo. A group keeps its current
                // parent, since the combo is disabled while a group is edited.
                if (treeViewItem.PayRollYearMstData.BaseData.GroupId != 1)
                {
                    _viewModel._payRollYearMstData.BaseData.ParentId = _viewModel._payRollYearMstData.GroupData.Id;
                }
                else
                {
                    _viewModel._payRollYearMstData.BaseData.ParentId = treeViewItem.PayRollYearMstData.BaseData.ParentId;
                }

                XElement mstXEle = _viewModel.SaveMasterAndPeriodsXElementData();

                // For this update an empty result means success; any returned text leaves the
                // form, list and tree unchanged and only moves focus back to the name box.
                string updateResult = dch.GetResultFromDataBase(SPName.TblMstMst.ToString(), mstXEle, TransType.MstDataAndPeriodsData.ToString());

                if (string.IsNullOrEmpty(updateResult))
                {
                    treeViewItem.Header = _viewModel._payRollYearMstData.BaseData.Name.Trim();

                    treeViewItem.PayRollYearMstData.BaseData.Name = _viewModel._payRollYearMstData.BaseData.Name.Trim();
                    treeViewItem.PayRollYearMstData.BaseData.Code = _viewModel._payRollYearMstData.BaseData.Code.Trim();
                    treeViewItem.PayRollYearMstData.BaseData.Description = _viewModel._payRollYearMstData.BaseData.Description.Trim();

                    // The node's period rows are emptied here and refilled from the form below,
                    // again leaving out the trailing blank row.
                    treeViewItem.PayRollYearMstData.PayPeriodDataSource.Clear();

                    // At this point the node's ParentId still holds the old parent, so comparing
                    // it with the form's ParentId tells whether the node must move. The old parent
                    // is found by Id; if none is found the node was a root and is removed from the
                    // tree itself. Example: old ParentId 5 and new 9 mean removal from entry 5's
                    // children and addition under entry 9.
                    if (treeViewItem.PayRollYearMstData.BaseData.ParentId != _viewModel._payRollYearMstData.BaseData.ParentId)
                    {
                        List<PayRollYearMstTreeViewItem> parentPayRollYearTreeViewList = mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.Id.Equals(treeViewItem.PayRollYearMstData.BaseData.ParentId)).ToList();
                        if (parentPayRollYearTreeViewList.Count > 0)
                        {
                            parentPayRollYearTreeViewList[0].Items.Remove(treeViewItem);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(treeViewItem);
                        }

                        List<PayRollYearMstTreeViewItem> newParentPayRollYearTreeViewList = mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.Id.Equals(_viewModel._payRollYearMstData.BaseData.ParentId)).ToList();
                        if (newParentPayRollYearTreeViewList.Count > 0)
                        {
                            newParentPayRollYearTreeViewList[0].Items.Add(treeViewItem);
                        }
                        else
                        {
                            // If no entry has the new ParentId, the node goes back to the tree
                            // root only when the form's BaseData.Group Id is 0; otherwise it stays
                            // out of the tree until the next rebuild.
                            if (_viewModel._payRollYearMstData.BaseData.Group.Id == 0)
                            {
                                masterTreeView.Items.Add(treeViewItem);
                            }
                        }
                    }



                    // The stored ParentId is updated only after the move, because the comparison
                    // above needs the old value; a group keeps its ParentId.
                    if (treeViewItem.PayRollYearMstData.BaseData.GroupId != 1)
                    {
                        treeViewItem.PayRollYearMstData.BaseData.ParentId = _viewModel._payRollYearMstData.GroupData.Id;
                    }


                    // This is for Applicable Periods DataGrid Data.
                    if (_viewModel._payRollYearMstData.PayPeriodDataSource.Count > 0)
                    {
                        // This is for temporary added new line should not get add.
                        int ii = 0;
                        foreach (PayRollYearMstBodyData item in _viewModel._payRollYearMstData.PayPeriodDataSource)
                        {
                            ii++;
                            if (ii < _viewModel._payRollYearMstData.PayPeriodDataSource.Count)
                            {
                                // This is for Add new PayRollYear Body line.
                                treeViewItem.PayRollYearMstData.PayPeriodDataSource.Add(item);
                            }
                        }
                    }



                    // An updated group's entry in GroupList is renamed in place by Id and the
                    // combo is rebound; [0] expects the group to be listed there, as active groups
                    // are.
                    if (treeViewItem.PayRollYearMstData.BaseData.GroupId == 1)
                    {
                        // This is for combo box item source
                        _viewModel.GroupList.Where(x => x.Id.Equals(treeViewItem.PayRollYearMstData.BaseData.Id)).ToList()[0].Name = treeViewItem.PayRollYearMstData.BaseData.Name;
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }

                    if (isMaster)
                    {
                        msh.MessageBox(MessageType.Information, "Master Updated Successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Group Updated Successfully.");
                    }

                    // Back to create mode: editMode becomes false so the next save inserts, and
                    // isMaster becomes true for the message wording.
                    editMode = false;
                    isMaster = true;
                    treeViewItem.IsSelected = false;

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

        /// <summary>
        /// Double-clicking a tree node opens it for editing, the same as the Edit context item.
        /// </summary>
        private void masterTreeView_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }

        /// <summary>
        /// Loads the selected node into the form in this order: clear the form, set the mode labels
        /// from the node's GroupId, copy the base fields, set editMode, then copy the period rows
        /// into new row objects. Editing grid cells therefore leaves the node's own rows alone
        /// until a successful update replaces them.
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                    PayRollYearMstTreeViewItem selectedItem = masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;

                    // A master (GroupId 0) may change group, so the combo stays enabled. A group
                    // is edited with the combo disabled and no mandatory mark.
                    if (selectedItem.PayRollYearMstData.BaseData.GroupId == 0)
                    {
                        isMaster = true;
                        this.lblGroupMandatory.Text = "*";
                        this.comboGroup.IsEnabled = true;
                        this.lblMessage.Text = "Edit Master";
                    }
                    else
                    {
                        isMaster = false;
                        this.comboGroup.IsEnabled = false;
                        this.lblGroupMandatory.Text = string.Empty;
                        this.lblMessage.Text = "Edit Group";
                    }

                    Int64 mstId = selectedItem.PayRollYearMstData.BaseData.Id;

                    _viewModel._payRollYearMstData.BaseData.Id = selectedItem.PayRollYearMstData.BaseData.Id;
                    _viewModel._payRollYearMstData.BaseData.TypeId = selectedItem.PayRollYearMstData.BaseData.TypeId;
                    _viewModel._payRollYearMstData.BaseData.Name = selectedItem.PayRollYearMstData.BaseData.Name;
                    _viewModel._payRollYearMstData.BaseData.Code = selectedItem.PayRollYearMstData.BaseData.Code;
                    _viewModel._payRollYearMstData.BaseData.Description = selectedItem.PayRollYearMstData.BaseData.Description;
                    _viewModel._payRollYearMstData.BaseData.GroupId = selectedItem.PayRollYearMstData.BaseData.GroupId;

                    // From here on SaveMechanism routes to UpdateProcessForTheEditedMst and
                    // MasterExists compares against the stored name for this Id.
                    editMode = true;

                    _viewModel._payRollYearMstData.PayPeriodDataSource.Clear();

                    // Either way the grid ends with exactly one blank row, which saves leave out
                    // and RowEditEnding builds on.
                    if (selectedItem.PayRollYearMstData.PayPeriodDataSource.Count > 0)
                    {
                        foreach (PayRollYearMstBodyData item in selectedItem.PayRollYearMstData.PayPeriodDataSource)
                        {
                            PayRollYearMstBodyData data = new PayRollYearMstBodyData();
                            data.PayPeriod = item.PayPeriod;
                            data.Periodicity = item.Periodicity;
                            data.FromDate = Convert.ToDateTime(item.FromDate);
                            data.ToDate = Convert.ToDateTime(item.ToDate);
                            data.Comments = item.Comments;

                            // This is for Add new PayRollYear Body line.
                            _viewModel._payRollYearMstData.PayPeriodDataSource.Add(data);
                        }
                        // This is for Add new PayRollYear Body line.
                        _viewModel._payRollYearMstData.PayPeriodDataSource.Add(new PayRollYearMstBodyData());
                    }
                    else
                    {
                        // This is for Add new PayRollYear Body line.
                        _viewModel._payRollYearMstData.PayPeriodDataSource.Add(new PayRollYearMstBodyData());
                    }
                }
            }
            
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // This is for Edit Master Event.
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            EditMasterProcess();
        }

        // This is for Create New Master Purpose.
        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        // This is for MoveMaster Click Event.
        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }


        /// <summary>
        /// Builds the list of possible new parents and shows MoveMastersWindow. The candidates are
        /// each root node, groups or masters, plus the nested groups that
        /// AddingMstTreeItemToMstTreeItemList finds under root groups. The node's current parent
        /// and the node itself are then removed from the list. A non-root group also gets the
        /// "direct Parent" entry, used to move it to the root.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                // The form is reset to create-new-master mode before the dialog opens; the tree
                // selection is kept, since it identifies the node to move.
                RefreshProcess();

                // Its Id 0 matches no loaded entry, so when it is chosen the lookup below finds
                // nothing, and a new, empty PayRollYearMstTreeViewItem is passed on as the parent.
                BaseMstTreeViewItem directParentItem = new BaseMstTreeViewItem(0, "Add this Master as a direct Parent");

                List<BaseMstTreeViewItem> mstTreeItemList = new List<BaseMstTreeViewItem>();

                PayRollYearMstTreeViewItem moveMasterItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;

                Int64 moveMasterItemId = moveMasterItem.PayRollYearMstData.BaseData.Id;

                string oldParentName = string.Empty;

                //This is for Master Items List.
                foreach (PayRollYearMstTreeViewItem item in masterTreeView.Items)
                {
                    if (item.PayRollYearMstData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            // This method must add MstTreeViewItemList as MstTreeItemList
                            AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList);
                        }
                    }

                    // Each root is offered as a target, wrapping the same BaseData object rather
                    // than a copy.
                    BaseMstTreeViewItem mstTreeItem = new BaseMstTreeViewItem(0, string.Empty);
                    mstTreeItem.BaseData = item.PayRollYearMstData.BaseData;
                    mstTreeItemList.Add(mstTreeItem);
                }


                // Only a node with a parent has an old parent name to show and a parent to
                // exclude; Parent is cast to the tree item type because such a node sits under
                // another node.
                if (moveMasterItem.PayRollYearMstData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.PayRollYearMstData.BaseData.GroupId == 1)
                    {
                        mstTreeItemList.Add(directParentItem);
                    }

                    // This is for Old Parent Name
                    oldParentName = ((PayRollYearMstTreeViewItem)moveMasterItem.Parent).PayRollYearMstData.BaseData.Name;

                    PayRollYearMstTreeViewItem parentItem = (PayRollYearMstTreeViewItem)moveMasterItem.Parent;

                    List<BaseMstTreeViewItem> parentLsit = mstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem.PayRollYearMstData.BaseData.Id)).ToList();
                    if (parentLsit.Count > 0)
                    {
                        mstTreeItemList.Remove(parentLsit[0]);
                    }
                }
                // The node itself is dropped from the list, so it cannot be chosen as its own
                // parent.
                List<BaseMstTreeViewItem> itemsList = mstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.PayRollYearMstData.BaseData.Id)).ToList();
                if (itemsList.Count > 0)
                {
                    mstTreeItemList.Remove(itemsList[0]);
                }


                MoveMastersWindow moveMasterWindow = new MoveMastersWindow(mstTreeItemList);

                moveMasterWindow.txtMasterName.Text = moveMasterItem.PayRollYearMstData.BaseData.Name;
                moveMasterWindow.txtCurrentParent.Text = oldParentName;

                moveMasterWindow.cwin.ShowDialog();
                // The window reports the chosen target through NewParentBaseMstTreeItem, which is
                // matched back to the in-memory node by Id.
                if (moveMasterWindow.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = moveMasterWindow.NewParentBaseMstTreeItem;

                    List<PayRollYearMstTreeViewItem> newParentTreeItemList = mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();

                    PayRollYearMstTreeViewItem newParentTreeItem = new PayRollYearMstTreeViewItem();

                    if (newParentTreeItemList.Count > 0)
                    {
                        newParentTreeItem = newParentTreeItemList[0];
                    }

                    if (newParentItem.BaseData.Name == directParentItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterItemId, oldParentName, newParentTreeItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterItemId, oldParentName, newParentTreeItem);
                    }
                }
                else
                {
                    // Closing with OK but without moving starts the whole process again, which
                    // rebuilds the candidate list.
                    if (moveMasterWindow.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select the Master");
            }
        }


        /// <summary>
        /// Recursively collects the nested groups under item. Each child with GroupId 1 whose
        /// ParentId is not the node being moved is added after its own nested groups, so deeper
        /// groups come first. Master children are neither added nor searched, and direct children
        /// of the node being moved are skipped with their subtrees. Example: root G1 &gt; G2 &gt;
        /// G3 yields G3 then G2, and the caller adds G1 afterwards.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(PayRollYearMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (PayRollYearMstTreeViewItem item1 in item.Items)
                {
                    if (item1.PayRollYearMstData.BaseData.GroupId == 1)
                    {
                        if (item1.PayRollYearMstData.BaseData.ParentId != selectedItem.PayRollYearMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(item1, mstTreeItemList);
                            BaseMstTreeViewItem mstTreeItem = new BaseMstTreeViewItem(0, string.Empty);
                            mstTreeItem.BaseData = item1.PayRollYearMstData.BaseData;
                            mstTreeItemList.Add(mstTreeItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the new ParentId with MstParentIdUpdate. On an empty result it moves the
        /// currently selected node out of its old parent when oldParentName is non-empty, otherwise
        /// out of the tree root. It then adds the node under the new parent, or at the root when
        /// that parent's Id is 0. It works on masterTreeView.SelectedItem, not on mstId, so the
        /// selection must still be the node being moved.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(Int64 mstId, string oldParentName, PayRollYearMstTreeViewItem newParentTreeItem)
        {
            try
            {
                XElement parameterMstXEle = new XElement("Mst",
                                                        new XElement("MstData",
                                                        new XAttribute("MstId", mstId),
                                                        new XAttribute("ParentId", newParentTreeItem.PayRollYearMstData.BaseData.Id)));

                string results = dch.GetResultFromDataBase(SPName.TblMstTrailVersion.ToString(), parameterMstXEle, TransType.MstParentIdUpdate.ToString());

                if (string.IsNullOrEmpty(results))
                {
                    PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;

                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        PayRollYearMstTreeViewItem oldParentItem = (PayRollYearMstTreeViewItem)selectedItem.Parent;

                        // This is for Remove from old parent
                        oldParentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        // This is for Remove from previous tree view Location
                        masterTreeView.Items.Remove(selectedItem);
                    }

                    // The flat list's ParentId is updated too, so a later rebuild from the list
                    // keeps the move.
                    mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.Id.Equals(mstId)).ToList()[0].PayRollYearMstData.BaseData.ParentId = newParentTreeItem.PayRollYearMstData.BaseData.Id;

                    // This is for New Parent Item.
                    if (newParentTreeItem.PayRollYearMstData.BaseData.Id != 0)
                    {
                        mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.Id.Equals(mstId)).ToList()[0].PayRollYearMstData.BaseData.ParentId = newParentTreeItem.PayRollYearMstData.BaseData.Id;

                        newParentTreeItem.Items.Add(selectedItem);
                    }
                    else
                    {
                        mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.Id.Equals(mstId)).ToList()[0].PayRollYearMstData.BaseData.ParentId = newParentTreeItem.PayRollYearMstData.BaseData.Id;

                        //This is for add tree view parents.
                        masterTreeView.Items.Add(selectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are shown with a plain MessageBox.Show rather than through msh.
                MessageBox.Show(ex.Message);
            }
        }

        // This is for Master Rename Event.
        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }

        /// <summary>
        /// Asks for a new name in RenameMastersWindow and rejects it if any loaded entry of this
        /// type already has it, compared trimmed and case-insensitively; this includes inactive
        /// entries and the node itself. Otherwise the name is written with MstNameUpdate. On
        /// success Header, Name and, for a group, its GroupList entry are updated in memory; a
        /// non-empty database result is reported as a duplicate name.
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    RefreshProcess();

                    PayRollYearMstTreeViewItem renamebleItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;

                    RenameMastersWindow renameWindow = new RenameMastersWindow();

                    Int64 id = renamebleItem.PayRollYearMstData.BaseData.Id;
                    // The current name shown in the window is taken from the node's Header and
                    // trimmed.
                    string masterName = ((PayRollYearMstTreeViewItem)masterTreeView.SelectedItem).Header.ToString();

                    renameWindow.txtCurrentName.Text = masterName.Trim();


                    renameWindow.cwin.ShowDialog();
                    if (renameWindow.renameClicked)
                    {
                        List<PayRollYearMstTreeViewItem> list = mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.Name.ToLower().Equals(renameWindow.NewName.ToLower().Trim())).ToList();

                        if (list != null && list.Count > 0)
                        {
                            msh.MessageBox(MessageType.Information, "Already Master exists  with this Name in this Master Type");
                        }
                        else
                        {
                            string result = RenameDataProcess(id, renameWindow.NewName);

                            if (string.IsNullOrEmpty(result))
                            {
                                // NewName is stored as typed; only the duplicate check above trims
                                // it.
                                renamebleItem.Header = renameWindow.NewName;
                                renamebleItem.PayRollYearMstData.BaseData.Name = renameWindow.NewName;

                                if (renamebleItem.PayRollYearMstData.BaseData.GroupId == 1)
                                {
                                    // This is for combo box item source
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.PayRollYearMstData.BaseData.Id)).ToList()[0].Name = renameWindow.NewName;
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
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
                        // Closing with OK but without renaming opens the rename dialog again.
                        if (renameWindow.cwin.OKClicked)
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends MstId and the new name and returns the raw result, so the caller can treat an
        /// empty result as success; exceptions go on to the caller.
        /// </summary>
        private string RenameDataProcess(Int64 mstId, string newName)
        {
            try
            {
                XElement mstXEle = new XElement("Mst",
                                               new XElement("MstData",
                                                            new XAttribute("MstId", mstId),
                                                            new XAttribute("Name", newName)));


                return dch.GetResultFromDataBase(SPName.TblMstTrailVersion.ToString(), mstXEle, TransType.MstNameUpdate.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // This is for Master Inactive Event.
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Only leaf nodes can be made inactive, and a node that still shows children is
            // refused. Children that are already inactive do not count, because they were never
            // added to Items.
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                if (!selectedItem.HasItems)
                {
                    // The user is asked to confirm first, and the form is reset only after the
                    // user agrees.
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
        /// On an empty result from MstIsInative, the entry is flagged Inactive 1 in memory, a group
        /// is dropped from GroupList and the combo, and the node is removed from its parent or the
        /// tree root. It stays in mstTreeViewItemList, so duplicate-name checks and a later
        /// reactivation still see it.
        /// </summary>
        private void InactivationProcess(PayRollYearMstTreeViewItem selectedItem)
        {
            try
            {
                Int64 mstId = selectedItem.PayRollYearMstData.BaseData.Id;

                XElement mstXEle = new XElement("Mst",
                                                new XElement("MstData",
                                                new XAttribute("MstId", mstId)));

                string result = dch.GetResultFromDataBase(SPName.TblMstTrailVersion.ToString(), mstXEle, TransType.MstIsInative.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    selectedItem.PayRollYearMstData.BaseData.Inactive = 1;

                    if (selectedItem.PayRollYearMstData.BaseData.GroupId == 1)
                    {
                        // For Combo Box Item Source
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.PayRollYearMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }

                    // A ParentId above 0 is taken to mean the node sits under another node, so its
                    // Parent is cast to the tree item type.
                    if (selectedItem.PayRollYearMstData.BaseData.ParentId > 0)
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

        /// <summary>
        /// IMaster member; returns true without doing anything else.
        /// </summary>
        public Boolean SaveConfiguration()
        {
            return true;
        }

        // This must show Inactive Masters.
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        /// <summary>
        /// Lists this type's inactive entries in ShowInactiveMastersWindow. The ones the user picks
        /// are reactivated in one MstIsInativeUpdate call whose XML is built by MstTreeHelper. On
        /// success they are flagged Inactive 0 in memory, and the tree and GroupList are rebuilt
        /// from the flat list. An empty query result means there is nothing to show.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                RefreshProcess();

                XElement mstXEle = new XElement("Mst",
                                                new XElement("MstData",
                                                 new XAttribute("TypeId", MasterTypeId)));

                string results = dch.GetResultFromDataBase(SPName.TblMstTrailVersion.ToString(), mstXEle, TransType.MstIsInactiveData.ToString());

                if (!string.IsNullOrEmpty(results))
                {
                    XElement resultMstXEle = XElement.Parse(results);

                    ShowInactiveMastersWindow window = new ShowInactiveMastersWindow(resultMstXEle, MasterTypeId);
                    window.cwin.ShowDialog();
                    if (window.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> inactiveItemList = window.BaseMstTreeViewItemList;

                        if (inactiveItemList != null && inactiveItemList.Count > 0)
                        {
                            XElement parameterMstXEle = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(inactiveItemList);

                            string result = dch.GetResultFromDataBase(SPName.TblMstTrailVersion.ToString(), parameterMstXEle, TransType.MstIsInativeUpdate.ToString());

                            if (string.IsNullOrEmpty(result))
                            {
                                foreach (BaseMstTreeViewItem item in inactiveItemList)
                                {
                                    // Each returned item is matched by Id; [0] expects every
                                    // listed entry to be present in mstTreeViewItemList.
                                    mstTreeViewItemList.Where(x => x.PayRollYearMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].PayRollYearMstData.BaseData.Inactive = 0;
                                }

                                // A full rebuild places each reactivated entry under its ParentId
                                // wherever that is, and brings back the active children hidden
                                // beneath it.
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
                                _viewModel.GroupList = GetGroupList();
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        // Closing with OK but without reactivating runs the whole listing again,
                        // including the database query.
                        if (window.cwin.OKClicked)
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // This must create Group.
        public void CreateGroup()
        {
            // Resets the form, drops the tree selection and then switches to create-new-group
            // mode.
            RefreshProcess();

            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;

                selectedItem.IsSelected = false;
            }

            ApplyCreateNewGroupData();
        }

        // This method must apply Create New Group process
        public void ApplyCreateNewGroupData()
        {
            // Create-new-group mode: no group is required, so there is no asterisk, and GroupId 1
            // makes the saved entry a group, drawn bold and added to GroupList.
            isMaster = false;
            this.lblGroupMandatory.Text = string.Empty;
            this.lblMessage.Text = "Create New Group";
            _viewModel._payRollYearMstData.BaseData.GroupId = 1;
        }

        // This method must Refresh Process.
        private void RefreshProcess()
        {
            // Order: clear the form values, leave edit mode, set GroupData to null, then switch to
            // create-new-master mode. GroupData stays null until something sets it again, for
            // example a left click on a tree node.
            ClearAndFocus();
            editMode = false;
            _viewModel._payRollYearMstData.GroupData = null;
            ApplyCreateNewMasterData();
        }

        // This method must refresh.
        public void Refresh()
        {
            // Unlike the constructor, this does not query the database; it rebuilds the tree from
            // the in-memory list.
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
        }

        #endregion

        // This method must clear all the controls.
        public void ClearAllControls()
        {
            // The same steps as RefreshProcess, except that editMode is left as it is; callers
            // that leave edit mode, such as UpdateProcessForTheEditedMst, clear it themselves.
            ClearAndFocus();
            _viewModel._payRollYearMstData.GroupData = null;
            ApplyCreateNewMasterData();
        }

        public void ClearAndFocus()
        {
            // The view model clears the values. The Group combo is re-enabled because opening a
            // group for edit disables it.
            _viewModel.ClearingValues();
            txtName.Focus();
            comboGroup.IsEnabled = true;
        }

        // This must create New Master.
        public void CreateNewMaster()
        {
            // Unlike CreateMaster, the tree selection is kept and its name is put into the Group
            // combo's Text, offering the selected node as the new master's group.
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.PayRollYearMstData.BaseData.Name;
            }

        }

        // This must create New Group.
        public void CreateNewGroup()
        {
            // Same as CreateNewMaster but in create-new-group mode; the selected node's name is
            // likewise put into the combo's Text.
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewGroupData();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;

                comboGroup.Text = selectedItem.PayRollYearMstData.BaseData.Name;
            }

        }

        // This must create Master.
        public void CreateMaster()
        {
            // Resets the form and drops any tree selection before entering create-new-master mode,
            // so the combo starts empty.
            RefreshProcess();

            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;

                selectedItem.IsSelected = false;
            }

            ApplyCreateNewMasterData();
        }

        /// <summary>
        /// Chooses the context-menu items from the selected node. A group shows New Group and New
        /// Master alongside edit, move, refresh and rename. A master hides the two New items, and
        /// Inactivate is shown only for admins. With no selection every item is hidden.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;

                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;

                if (selectedItem.PayRollYearMstData.BaseData.GroupId == 1)
                {
                    // This is for Get Context Menu Items Visible
                    GetContextMenuAllItemsVisible();
                }
                else
                {
                    // This is for Get Context Menu ItemsVisivle and Collapsed according to GroupId = 0
                    GetContextMenuVisibleAndCollapsed();
                }

            }
            else
            {
                // This is for Get Context Menu All Items Collapsed 
                GetContextMenuAllItemsCollapsed();
            }
        }

        // This is for Get Context Menu Items All Visible
        public void GetContextMenuAllItemsVisible()
        {
            newGroupMenuItem.Visibility = Visibility.Visible;
            newMasterMenuItem.Visibility = Visibility.Visible;
            editMenuItem.Visibility = Visibility.Visible;

            if (UserValidationHelper.ValidationForAdminUser())
            {
                inactiveMenuItem.Visibility = Visibility.Collapsed;
            }

            moveMenuItem.Visibility = Visibility.Visible;
            refreshMenuItem.Visibility = Visibility.Visible;
            renameMenuItem.Visibility = Visibility.Visible;
        }

        // This is for Get Context Menu Item Visibllity according to GroupId 0
        public void GetContextMenuVisibleAndCollapsed()
        {
            newGroupMenuItem.Visibility = Visibility.Collapsed;
            newMasterMenuItem.Visibility = Visibility.Collapsed;
            editMenuItem.Visibility = Visibility.Visible;

            if (UserValidationHelper.ValidationForAdminUser())
            {
                inactiveMenuItem.Visibility = Visibility.Visible;
            }

            moveMenuItem.Visibility = Visibility.Visible;
            refreshMenuItem.Visibility = Visibility.Visible;
            renameMenuItem.Visibility = Visibility.Visible;
        }

        // This is for Get Context Menu Items All Collapsed
        public void GetContextMenuAllItemsCollapsed()
        {
            newGroupMenuItem.Visibility = Visibility.Collapsed;
            newMasterMenuItem.Visibility = Visibility.Collapsed;
            editMenuItem.Visibility = Visibility.Collapsed;
            inactiveMenuItem.Visibility = Visibility.Collapsed;
            moveMenuItem.Visibility = Visibility.Collapsed;
            refreshMenuItem.Visibility = Visibility.Collapsed;
            renameMenuItem.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Sets the form's GroupData to the node's parent group, found in GroupList by ParentId,
        /// after first clearing the combo's selection. If the parent is not listed, for example for
        /// a root node, GroupData keeps its previous value.
        /// </summary>
        private void masterTreeView_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.SelectedIndex = -1;
                if (selectedItem.PayRollYearMstData.BaseData.GroupId == 1)
                {
                    List<MstType> groupList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.PayRollYearMstData.BaseData.ParentId)).ToList();
                    if (groupList.Count > 0)
                    {
                        _viewModel._payRollYearMstData.GroupData = groupList[0];
                    }
                }
                else
                {
                    Int64 parentId = selectedItem.PayRollYearMstData.BaseData.ParentId;

                    List<MstType> groupList = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (groupList.Count > 0)
                    {
                        _viewModel._payRollYearMstData.GroupData = groupList[0];
                    }
                }
            }
        }

        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The same as Refresh: reset the form, then rebuild the tree from the in-memory list
            // without querying the database.
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
        }

        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        private void dgclReorderRNo_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }

        private void DeleteReorderMenuItem_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// When a pay period is picked in a grid row, its details are fetched by MstId and the
        /// row's Periodicity is set from each returned element's PeriodicityId, so the last element
        /// wins. The row comes from the combo's DataContext; nothing happens unless it has a
        /// PayPeriod with Id &gt; 0.
        /// </summary>
        private void comboPayPeriod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox currentCombo = sender as ComboBox;

            PayRollYearMstBodyData data = currentCombo.DataContext as PayRollYearMstBodyData;

            if (data.PayPeriod != null && data.PayPeriod.Id > 0)
            {
                XElement parameterMstXEle = new XElement("Mst",
                                                    new XElement("MstData",
                                                    new XAttribute("MstId", data.PayPeriod.Id)));
                string result = dch.GetResultFromDataBase(SPName.TblMstMst.ToString(), parameterMstXEle, TransType.MstDetailsXElement.ToString());
                
                if (!string.IsNullOrEmpty(result))
                {
                    XElement dataXEle = XElement.Parse(result);

                    foreach (XElement item in dataXEle.Elements())
                    {
                        data.Periodicity = lh.GetCommonMstData(Convert.ToInt64(item.Attribute("PeriodicityId").Value));
                    }
                }
            }

        }

        /// <summary>
        /// Each pay-period combo receives the lookup list when it loads, and takes keyboard focus.
        /// </summary>
        private void comboPayPeriod_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as ComboBox).Focus();
            (sender as ComboBox).ItemsSource = _viewModel.PayPeriodsList;
        }
    }
}
