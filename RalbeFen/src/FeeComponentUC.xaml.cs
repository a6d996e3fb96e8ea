/*
 * Maintains fee component masters and their groups on a WPF screen. It loads the masters for
 * MasterTypeId from the database as XML and shows the active ones in masterTreeView. One master at
 * a time is edited in a form bound to _viewModel._feeComponentMstData, which includes a late fee
 * grid. Every database call goes through dch.GetResultFromDataBase with an XML request and a
 * transaction name; update, inactivate, activate, move and rename read an empty reply as success.
 * mstTreeViewItemList is the flat in-memory copy of every loaded item, and tree moves, searches,
 * group lists and reloads all look items up there by Id and ParentId. editMode decides whether
 * SaveMaster inserts or updates, and comboGroup is re-bound whenever _viewModel.GroupList changes.
 */
#region USING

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
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MstTypeGroup = TalleTor.MstTypeGroup;

#endregion USING

namespace RalbeFen
{
    public partial class FeeComponentUC : UserControl, IMaster
    {
        #region variables
        /// <summary>
        /// Chooses between insert and update in SaveMaster. EditMasterProcess sets it;
        /// RefreshProcess, CreateNewGroup, CreateNewMaster, CreateMaster, a successful update and
        /// GroupCreationORUpdationProcess clear it.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Set once in the constructor from the FeeComponent enum value. It is sent as TypeId in
        /// the tree and inactive-master queries, stamped on new masters and handed to the group
        /// dialog.
        /// </summary>
        private int masterTypeId;
        /// <summary>
        /// Last trimmed search term, kept so that SearchTheMaster can tell a repeated search from a
        /// new one.
        /// </summary>
        private string searchText = string.Empty;
        /// <summary>
        /// Zero-based index of the match last shown for searchText; repeating the same search
        /// advances it and it wraps to 0 at the end of the matches.
        /// </summary>
        private int searchCount = 0;

        /// <summary>
        /// Holds the form data (_feeComponentMstData), the group list and the account and type
        /// lists that the combo boxes show.
        /// </summary>
        private FeeComponentViewModel _viewModel;
        /// <summary>
        /// Flat list of every item returned by the tree query, inactive ones included, while the
        /// TreeView holds only the active ones. Items are added on save and on group creation and
        /// are never removed; inactivation only flips their Inactive flag, so a reload or a
        /// reactivation can rebuild the tree from this list without another query.
        /// </summary>
        private List<EducationManagementTreeViewItem> mstTreeViewItemList;

        ConfigurationHelper ch;
        MSGHelper msh;
        ListHelper lh;
        DataConnHelper dch;

        #endregion variables

        #region CONSTRUCTOR

        /// <summary>
        /// The order of the steps matters. The view model must exist before
        /// ApplyComboBoxesItemSources reads its lists and before GetFeeComponentMstTreeViewItem
        /// reads its FeeAccountList. The tree list must be loaded before GetGroupList filters it
        /// and before the tree is built from it.
        /// </summary>
        public FeeComponentUC()
        {
            InitializeComponent();

            ch = new ConfigurationHelper();
            ch.ValidationForInactiveMaster(inactiveMenuItem);

            lh = new ListHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();

            // The enum value becomes the type Id used for every tree query and new master on this
            // screen.
            masterTypeId = Convert.ToInt32((LandevelEnums.MstTypeId.FeeComponent));

            _viewModel = new FeeComponentViewModel();
            mstTreeViewItemList = new List<EducationManagementTreeViewItem>();
            ApplyComboBoxesItemSources();

            // A single query loads all masters of this type; every later reload works from this
            // in-memory list.
            mstTreeViewItemList = GetMstTreeViewItemList();
            // Groups are derived from the loaded list, so this line must follow the load above.
            _viewModel.GroupList = GetGroupList();
            comboGroup.ItemsSource = _viewModel.GroupList;

            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);

            // The form panel binds to the master data object itself. The late fee grid is bound to
            // the collection instance, which is why EditMasterProcess clears and refills that
            // collection instead of replacing it.
            this.wpMaster.DataContext = _viewModel._feeComponentMstData;
            this.dgLateFeeStructure.ItemsSource = _viewModel._feeComponentMstData.LateFeeStructureDataSource;
            // The Modifier column offers the two strings from GetModifierList; rows loaded from
            // XML carry their Modifier as plain text, so the values must match these strings.
            dgcbModifier.ItemsSource = GetModifierList();         
            // Puts the form into new-master state: group marker shown, "Create New Master" message
            // and GroupId 0.
            ApplyCreateNewMasterData();

            // Attaches the late fee grid's row numbering and auto-append handlers.
            LateFeeStructureData();

            // Focus goes to txtName once the control has loaded, since WPF only gives focus to an
            // element that is loaded and visible.
            this.Loaded += FeeComponentUC_Loaded;
        }
        private void FeeComponentUC_Loaded(object sender, RoutedEventArgs e)
        {
            this.txtName.Focus();          
        }
        private void LateFeeStructureData()
        {
            // LoadingRow numbers each row as it is realised; RowEditEnding keeps a blank input row
            // at the end.
            dgLateFeeStructure.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgLateFeeStructure_LoadingRow);
            dgLateFeeStructure.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgLateFeeStructure_RowEditEnding);
        }
        /// <summary>
        /// After a row edit ends, a new blank row is appended when the last row already has a
        /// charge. For rows [{Charge 5}] a blank row is added. Editing that blank row while leaving
        /// its Charge at 0 adds nothing more, so there is at most one trailing blank row.
        /// </summary>
        private void dgLateFeeStructure_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRow())
            {
                _viewModel._feeComponentMstData.LateFeeStructureDataSource.Add(new LateFeeStructureData());
            }
        }
        /// <summary>
        /// Only the last row is inspected, and an empty collection returns false. A Charge of 0 or
        /// less counts as "not yet filled in", whatever the other columns hold.
        /// </summary>
        private bool CanAddNewRow()
        {
            if (_viewModel._feeComponentMstData.LateFeeStructureDataSource.Count > 0)
            {
                LateFeeStructureData lateFeeStructureData = _viewModel._feeComponentMstData.LateFeeStructureDataSource[_viewModel._feeComponentMstData.LateFeeStructureDataSource.Count - 1];
                if (lateFeeStructureData.Charge > 0)
                    return true;
            }
            return false;
        }
        private void dgLateFeeStructure_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1". Headers are set only as rows
            // load, so deletions call DataGridHelper to renumber them.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Supplies the choices for the late fee Modifier column; the chosen string is stored as is
        /// on LateFeeStructureData.Modifier.
        /// </summary>
        public List<string> GetModifierList()
        {
            List<string> writeOff = new List<string>();           
            writeOff.Add("Percentage");
            writeOff.Add("Value");
            return writeOff;
        }
        #endregion CONSTRUCTOR

        #region ROUTE COLLECTION
        /// <summary>
        /// A blank FeeComponentBodyData row is appended when CanAddFeeComponentsNewRow returns
        /// false. That happens when the last row it checks holds a route Id above zero that is
        /// unique, or that is the first row holding that Id. An empty collection returns true and
        /// adds nothing.
        /// </summary>
        private void dgRoute_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (!CanAddFeeComponentsNewRow())
            {
                _viewModel._feeComponentMstData.FeeComponentBodyDataSource.Add(new FeeComponentBodyData());
            }
        }
        #endregion ROUTE COLLECTION

        #region FEE COMPONENTS COLLECTION

        /// <summary>
        /// Walks every fee component row, sets or clears each row's ErrorLabel ("*") and ToolTip,
        /// and returns the flag computed for the last row walked. Each Route must be non-null,
        /// because its Id is read on every row.
        /// </summary>
        private bool CanAddFeeComponentsNewRow()
        {
            bool canaddnewrow = true;
            int count = 0;
            int ErrorLableCount = 0;

            foreach (FeeComponentBodyData fsData in _viewModel._feeComponentMstData.FeeComponentBodyDataSource)
            {
                count++;
                // routemst includes fsData itself, so a Count above 1 means at least one other row
                // shares this route Id.
                List<FeeComponentBodyData> routemst = _viewModel._feeComponentMstData.FeeComponentBodyDataSource.Where(x => x.Route.Id.Equals(fsData.Route.Id)).ToList();
                // A positive, unique route Id is valid: its marks are cleared.
                if (fsData.Route.Id > 0 && !(routemst.Count > 1))
                {
                    canaddnewrow = false;
                    fsData.ErrorLabel = "";
                    fsData.ToolTip = "";
                }
                else if (fsData.Route.Id < 0)
                {
                    canaddnewrow = true;
                    fsData.ErrorLabel = "*";
                    fsData.ToolTip = "Please Enter FeeComponent";
                }
                else if (routemst.Count > 1)
                {
                    // value becomes the 1-based position of fsData among the rows sharing its Id,
                    // in collection order; value above 1 means an earlier row already holds this
                    // Id.
                    int value = 0;
                    int index = 0;
                    foreach (FeeComponentBodyData item in routemst)
                    {
                        index++;

                        if (item == fsData)
                        {
                            value = index;
                        }
                    }

                    if (value > 1)
                    {
                        canaddnewrow = true;
                        fsData.ErrorLabel = "*";
                        fsData.ToolTip = "FeeComponent Already Exists";
                    }
                    else
                    {
                        canaddnewrow = false;
                        fsData.ErrorLabel = "";
                        fsData.ToolTip = "";
                    }
                }
                else if (fsData.Route.Id < 0)
                {
                    canaddnewrow = true;
                    fsData.ErrorLabel = "*";
                    fsData.ToolTip = "Please Enter FeeComponent";
                }
                else
                {
                    canaddnewrow = true;
                }
                count++;

                if (count == _viewModel._feeComponentMstData.FeeComponentBodyDataSource.Count)
                {
                    FeeComponentBodyData fSData = _viewModel._feeComponentMstData.FeeComponentBodyDataSource[_viewModel._feeComponentMstData.FeeComponentBodyDataSource.Count - 1];
                    if (string.IsNullOrEmpty(fSData.Route.Name))
                    {
                        fSData.ErrorLabel = "";
                        fSData.ToolTip = "";
                    }
                }

                // Counts the rows left marked with "*".
                if (fsData.ErrorLabel == "*")
                {
                    ErrorLableCount++;
                }
            }
            return canaddnewrow;
        }

        private void dgRoute_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Same 1-based numbering as the late fee grid: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion FEE COMPONENTS COLLECTION

        #region PAYMENT TERM COLLECTION

        /// <summary>
        /// Binds the account and type combos to the view model's lists. It needs _viewModel to be
        /// constructed first, as the constructor does.
        /// </summary>
        private void ApplyComboBoxesItemSources()
        {
            this.comboFinancialAccount.ItemsSource = _viewModel.FeeAccountList;
            this.comboType.ItemsSource = _viewModel.TypeList;
        }

        #endregion PAYMENT TERM COLLECTION

        #region APPLY NEWMASTER DATA

        /// <summary>
        /// Resets the form header to new-master state. GroupId 0 sends HeaderValidation down the
        /// branch that demands a financial account.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            lblGroupMandatory.Text = "*";
            this.lblMessage.Text = "Create New Master";

            // Only GroupId is reset here; the other form fields are cleared by
            // _viewModel.ClearingValues through ClearAndFocus.
            this._viewModel._feeComponentMstData.BaseData.GroupId = 0;
        }

        #endregion  APPLY NEWMASTER DATA

        #region GET MST TREEVIEW ITEM LIST

        /// <summary>
        /// Sends &lt;Mst&gt;&lt;MstData TypeId="..."/&gt;&lt;/Mst&gt; with the MstTree transaction
        /// and turns each child element of the XML reply into one tree item. A null or empty reply
        /// gives an empty list. If an element cannot be read, the exception is shown and the items
        /// built before it are returned.
        /// </summary>
        private List<EducationManagementTreeViewItem> GetMstTreeViewItemList()
        {
            List<EducationManagementTreeViewItem> mstTreeViewItemList = new List<EducationManagementTreeViewItem>();
            try
            {
                // The request carries only the type Id, so the reply holds masters and groups of
                // this type together; parent and child links come from each element's ParentId.
                XElement mstXEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.spHead.ToString(), mstXEle, LandevelEnums.TransType.MstTree.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement mstTreeXEle = XElement.Parse(result);
                    foreach (XElement xele in mstTreeXEle.Elements())
                    {
                        EducationManagementTreeViewItem mstTreeViewItem = GetFeeComponentMstTreeViewItem(xele, MasterTypeId);
                        mstTreeViewItemList.Add(mstTreeViewItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
            return mstTreeViewItemList;
        }

        /// <summary>
        /// Copies one master element into a new tree item. Name, MstId, ParentId, Code,
        /// Description, Inactive and GroupId must all be present, because reading .Value from a
        /// missing attribute throws; RoleId is optional. The child elements FeeComponents, LateFee
        /// and Attributes fill the financial account, fee flags, late fee rows and type.
        /// </summary>
        public EducationManagementTreeViewItem GetFeeComponentMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            EducationManagementTreeViewItem mstTreeViewItem = new EducationManagementTreeViewItem();

            // Header is the text the TreeView shows; the same Name is kept in BaseData for
            // searches, duplicate checks and the group list.
            mstTreeViewItem.Header = mstXEle.Attribute("Name").Value;
            mstTreeViewItem.FeeComponentMstData.BaseData.Name = mstXEle.Attribute("Name").Value;

            mstTreeViewItem.FeeComponentMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            mstTreeViewItem.FeeComponentMstData.BaseData.TypeId = mstTypeId;
            mstTreeViewItem.FeeComponentMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            mstTreeViewItem.FeeComponentMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            mstTreeViewItem.FeeComponentMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            mstTreeViewItem.FeeComponentMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            mstTreeViewItem.FeeComponentMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);

            if (mstXEle.Attribute("RoleId") != null)
                mstTreeViewItem.FeeComponentMstData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);

            if (mstXEle.HasElements)
            {
                foreach (XElement xele in mstXEle.Elements())
                {
                    if (xele.Name.ToString() == "FeeComponents")
                    {
                        // Each link element overwrites the account and fee flags, so when several
                        // are present the last one's values are kept.
                        foreach (XElement feeComponentMstLinkXEle in xele.Elements())
                        {
                            // The account is looked up by Id in _viewModel.FeeAccountList, so that
                            // list must be filled before the tree is loaded.
                            mstTreeViewItem.FeeComponentMstData.FinancialAccount = new ListHelper().GetPartyMstDataByGivenList(feeComponentMstLinkXEle.Attribute("FinancialAccountId").Value, _viewModel.FeeAccountList);
                            mstTreeViewItem.FeeComponentMstData.IsExaminationFee = Convert.ToInt32(feeComponentMstLinkXEle.Attribute("IsExaminationFee").Value);
                            mstTreeViewItem.FeeComponentMstData.TransportationFee = Convert.ToInt32(feeComponentMstLinkXEle.Attribute("TransportationFee").Value);
                        }
                    }
                    else if (xele.Name.ToString() == "LateFee")
                    {
                        // Replaces the item's late fee collection with rows parsed from the
                        // LateFee element.
                        mstTreeViewItem.FeeComponentMstData.LateFeeStructureDataSource = GetLateFeeStructureDataList(xele);
                    }
                    else if (xele.Name.ToString() == "Attributes")
                    {
                        // Only attribute elements carrying TypeId set the item's Type; when
                        // several do, the last one wins.
                        foreach (XElement attribute in xele.Elements())
                        {
                            if (attribute.Attribute("TypeId")!=null)
                                mstTreeViewItem.FeeComponentMstData.Type = lh.GetCommonMstData(attribute.Attribute("TypeId").Value);
                        }
                    }
                }
            }
            return mstTreeViewItem;
        }

        /// <summary>
        /// Turns each child element into one late fee row. FromDueDays, ToDueDays, Modifier and
        /// Charge must all be present and numeric where converted. No blank row is appended here;
        /// EditMasterProcess adds it when copying the rows into the form.
        /// </summary>
        public ObservableCollection<LateFeeStructureData> GetLateFeeStructureDataList(XElement xele)
        {
            ObservableCollection<LateFeeStructureData> lateFeeStructureDataList = new ObservableCollection<LateFeeStructureData>();
            foreach (XElement rpe in xele.Elements())
            {
                LateFeeStructureData lateFeeStructureData = new LateFeeStructureData();
                lateFeeStructureData.FromDueDays = Convert.ToInt32(rpe.Attribute("FromDueDays").Value);
                lateFeeStructureData.ToDueDays = Convert.ToInt32(rpe.Attribute("ToDueDays").Value);
                lateFeeStructureData.Modifier = rpe.Attribute("Modifier").Value;
                lateFeeStructureData.Charge = Convert.ToDecimal(rpe.Attribute("Charge").Value);

                lateFeeStructureDataList.Add(lateFeeStructureData);
            }
            return lateFeeStructureDataList;
        }

        /// <summary>
        /// A null or empty list leaves the TreeView exactly as it is, since the tree is cleared
        /// only inside AddingMstTreeViewItemsToTreeView.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView)
        {
            if (mstTreeViewItemList != null && mstTreeViewItemList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView);
            }
        }

        /// <summary>
        /// Rebuilds the visible tree from mstTreeViewItemList. Roots are the items with ParentId 0.
        /// An inactive root is skipped together with its whole subtree, because children are only
        /// attached under a parent that was added. Items with GroupId 0 are drawn normal and all
        /// others bold.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView)
        {
            try
            {
                // Clearing first lets a reload add the same item objects again, since a WPF
                // element cannot be added while another items collection still holds it.
                treeView.Items.Clear();

                List<EducationManagementTreeViewItem> parentItemList = mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.ParentId.Equals(0)).ToList();

                foreach (EducationManagementTreeViewItem parentItem in parentItemList)
                {
                    if (parentItem.FeeComponentMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        // Children are found by ParentId in the flat list, not through the current
                        // visual tree.
                        List<EducationManagementTreeViewItem> childList = mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.ParentId.Equals(parentItem.FeeComponentMstData.BaseData.Id)).ToList();

                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList);
                        }
                        if (parentItem.FeeComponentMstData.BaseData.GroupId == 0)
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
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
        }

        /// <summary>
        /// Attaches the active items of childList under parentItem, then recurses into each
        /// attached item with its own children from the flat list. An inactive item is skipped
        /// along with its descendants.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(EducationManagementTreeViewItem parentItem, List<EducationManagementTreeViewItem> childList)
        {
            try
            {
                // The parent's children are cleared before being added again, for the same re-add
                // reason as in AddingMstTreeViewItemsToTreeView.
                parentItem.Items.Clear();
                foreach (EducationManagementTreeViewItem item in childList)
                {
                    if (item.FeeComponentMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        List<EducationManagementTreeViewItem> itemslist = mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.ParentId.Equals(item.FeeComponentMstData.BaseData.Id)).ToList();

                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, itemslist);
                        }
                        if (item.FeeComponentMstData.BaseData.GroupId == 0)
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
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
        }
        #endregion GET MST TREEVIEW ITEM LIST

        #region GET GROUP LIST
        /// <summary>
        /// Groups are the active entries whose GroupId equals the Yes value.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            // Only Id and Name are copied. The result is what comboGroup shows and what tree
            // clicks, inactivation and renames search by group Id.
            List<MstType> mstGroupList = new List<MstType>();
            List<EducationManagementTreeViewItem> groupList = mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.GroupId == Convert.ToInt32(LandevelEnums.EnumYesOrNo.Yes) && x.FeeComponentMstData.BaseData.Inactive == 0).ToList();

            foreach (EducationManagementTreeViewItem item in groupList)
            {
                MstType mstType = new MstType();
                mstType.Id = item.FeeComponentMstData.BaseData.Id;
                mstType.Name = item.FeeComponentMstData.BaseData.Name;
                mstGroupList.Add(mstType);
            }
            return mstGroupList;
        }
        #endregion GET GROUP LIST

        #region IMASTER INTERFACE HANDLING

        /// <summary>
        /// Part of IMaster. The constructor sets it, and every query and new master on this screen
        /// uses it as the type Id.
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
       
        #region SAVE MASTER

        /// <summary>
        /// IMaster save entry. It runs EnteredDataIsValid and then HeaderValidation, and only when
        /// both pass does it insert (editMode false) or update (editMode true). Failures are
        /// reported through message boxes, and the method returns 1 whatever the outcome.
        /// </summary>
        public int SaveMaster()
        {
            if (EnteredDataIsValid())
            {
                if (HeaderValidation())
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
            }

            return 1;
        }
        /// <summary>
        /// When GroupId is 0, the master needs a financial account with Id above 0, otherwise a
        /// warning is shown. Any nonzero GroupId passes without an account.
        /// </summary>
        private bool HeaderValidation()
        {
            if (_viewModel._feeComponentMstData.BaseData.GroupId == 0)
            {
                if (_viewModel._feeComponentMstData.FinancialAccount.BaseData.Id > 0)
                    return true;
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please enter required fields.");
            }
            else
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Requires a non-blank trimmed Name. When GroupId equals MstGroup.Master it also requires
        /// a selected group, then a financial account, then no duplicate name, checked in that
        /// order and stopping at the first failure. When GroupId equals MstGroup.Group only the
        /// duplicate check runs, and any other GroupId passes after the name check. Exceptions are
        /// shown and the result is false.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            try
            {
                // Trim on a null Name throws, which lands in the catch and returns false.
                if (!string.IsNullOrEmpty(_viewModel._feeComponentMstData.BaseData.Name.Trim()))
                {
                    if (_viewModel._feeComponentMstData.BaseData.GroupId == Convert.ToInt32(LandevelEnums.MstGroup.Master))
                    {
                        if (_viewModel._feeComponentMstData.GroupData.Id > 0)
                        {
                            if (_viewModel._feeComponentMstData.FinancialAccount.BaseData != null && _viewModel._feeComponentMstData.FinancialAccount.BaseData.Id > 0)
                            {
                                if (MasterExists())
                                {
                                    txtName.Focus();
                                    return false;
                                }
                                return true;
                            }
                            msh.MessageBox(LandevelEnums.MessageType.Warning, "Select Financial Account");
                            comboFinancialAccount.Focus();
                            return false;
                        }
                        msh.MessageBox(LandevelEnums.MessageType.Warning, "Select Group");
                        comboGroup.Focus();
                        return false;
                    }
                    else if (_viewModel._feeComponentMstData.BaseData.GroupId == Convert.ToInt32(LandevelEnums.MstGroup.Group))
                    {
                        if (MasterExists())
                        {
                            txtName.Focus();
                            return false;
                        }
                    }
                    return true;
                }
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Name should not be Empty");
                txtName.Focus();
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Passes the current name, type, edit flag and Id to MstHelper.DuplicateMasterExists; a
        /// true result stops the save with focus on txtName.
        /// </summary>
        private bool MasterExists()
        {
            return new MstHelper().DuplicateMasterExists(_viewModel._feeComponentMstData.BaseData.Name, _viewModel._feeComponentMstData.BaseData.TypeId, editMode, _viewModel._feeComponentMstData.BaseData.Id);
        }

        /// <summary>
        /// Inserts the form as a new master. Its parent is the selected group, or 0 for the root. A
        /// reply that parses to a positive long is the new Id. On that reply the form values are
        /// mirrored into a new tree item, the item is added to mstTreeViewItemList and to the
        /// visible tree, and the form is cleared.
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst()
        {
            long parentId = 0;

            if (_viewModel._feeComponentMstData.GroupData.Id > 0)
            {
                parentId = _viewModel._feeComponentMstData.GroupData.Id;
            }

            // Id, ParentId and TypeId are stamped on the form data before GetXElementDataForSave,
            // so that the XML sent to the insert call carries them.
            _viewModel._feeComponentMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._feeComponentMstData.BaseData.ParentId = parentId;
            _viewModel._feeComponentMstData.BaseData.TypeId = MasterTypeId;

            XElement mstXEle = _viewModel.GetXElementDataForSave();

            string result = dch.GetResultFromDataBase(LandevelEnums.SPName.spHead.ToString(), mstXEle, LandevelEnums.TransType.Insert.ToString());

            long Id;
            // The insert reply is read as a number: a positive value means success and becomes the
            // item's Id; a non-numeric reply leaves the tree untouched.
            bool isLong = long.TryParse(result, out Id);
            if (isLong && Id > 0)
            {
                EducationManagementTreeViewItem mstTreeViewItem = new EducationManagementTreeViewItem();
                mstTreeViewItem.FeeComponentMstData.BaseData.Id = Id;
                mstTreeViewItem.FeeComponentMstData.BaseData.Name = _viewModel._feeComponentMstData.BaseData.Name.Trim();
                mstTreeViewItem.Header = _viewModel._feeComponentMstData.BaseData.Name.Trim();
                mstTreeViewItem.FeeComponentMstData.BaseData.TypeId = MasterTypeId;
                mstTreeViewItem.FeeComponentMstData.BaseData.ParentId = parentId;
                mstTreeViewItem.FeeComponentMstData.BaseData.Code = _viewModel._feeComponentMstData.BaseData.Code.Trim();
                mstTreeViewItem.FeeComponentMstData.BaseData.Description = _viewModel._feeComponentMstData.BaseData.Description.Trim();
                mstTreeViewItem.FeeComponentMstData.BaseData.GroupId = _viewModel._feeComponentMstData.BaseData.GroupId;
                mstTreeViewItem.FeeComponentMstData.BaseData.RoleId = _viewModel._feeComponentMstData.BaseData.RoleId;
                mstTreeViewItem.FeeComponentMstData.FinancialAccount = _viewModel._feeComponentMstData.FinancialAccount;
                mstTreeViewItem.FeeComponentMstData.TransportationFee = _viewModel._feeComponentMstData.TransportationFee;
                mstTreeViewItem.FeeComponentMstData.IsExaminationFee = _viewModel._feeComponentMstData.IsExaminationFee;
                mstTreeViewItem.FeeComponentMstData.Type = _viewModel._feeComponentMstData.Type;

                // Copies every row except the last, which is the trailing blank input row. With 3
                // rows, count takes 1, 2 and 3, so rows 1 and 2 are copied and row 3 is skipped.
                if (_viewModel._feeComponentMstData.FeeComponentBodyDataSource.Count > 0)
                {
                    int count = 0;
                    foreach (FeeComponentBodyData fsData in _viewModel._feeComponentMstData.FeeComponentBodyDataSource)
                    {
                        count++;
                        if (count < _viewModel._feeComponentMstData.FeeComponentBodyDataSource.Count)
                        {
                            mstTreeViewItem.FeeComponentMstData.FeeComponentBodyDataSource.Add(fsData);
                        }
                    }
                }

                // Same rule for late fee rows: the final blank row the grid keeps for input is
                // left out.
                if (_viewModel._feeComponentMstData.LateFeeStructureDataSource.Count > 0)
                {
                    int count = 0;
                    foreach (LateFeeStructureData fsData in _viewModel._feeComponentMstData.LateFeeStructureDataSource)
                    {
                        count++;
                        if (count < _viewModel._feeComponentMstData.LateFeeStructureDataSource.Count)
                        {
                            mstTreeViewItem.FeeComponentMstData.LateFeeStructureDataSource.Add(fsData);
                        }
                    }
                }              

                // Adding to the flat list first makes the item visible to later lookups, searches
                // and reloads.
                mstTreeViewItemList.Add(mstTreeViewItem);

                if (_viewModel._feeComponentMstData.GroupData.Id > 0)
                {
                    // The parent group is found in the flat list by the selected group's Id, and
                    // the new item is attached under it.
                    EducationManagementTreeViewItem parentItem = mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.Id.Equals(_viewModel._feeComponentMstData.GroupData.Id)).ToList()[0];
                    parentItem.Items.Add(mstTreeViewItem);
                    // A new item that is itself a group becomes bold and joins GroupList.
                    // comboGroup is set to null and back because a List raises no change
                    // notifications, so re-assigning the source makes the ComboBox read it again.
                    if (mstTreeViewItem.FeeComponentMstData.BaseData.GroupId == Convert.ToInt32(LandevelEnums.EnumYesOrNo.Yes))
                    {
                        mstTreeViewItem.FontWeight = FontWeights.Bold;

                        MstType mstType = new MstType();
                        mstType.Id = Id;
                        mstType.Name = mstTreeViewItem.FeeComponentMstData.BaseData.Name;
                        _viewModel.GroupList.Add(mstType);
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
                    // With no group selected, the new master becomes a root item.
                    mstTreeViewItem.FontWeight = FontWeights.Normal;
                    masterTreeView.Items.Add(mstTreeViewItem);
                }
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Master Created Successfully.");
                // The item is deselected and the form reset, ready for the next entry.
                mstTreeViewItem.IsSelected = false;
                ClearAllControls();
            }
            else if (isLong && Id == 0)
            {
                string uniqueMsg = dch.GetResultFromDataBase(LandevelEnums.SPName.spMst.ToString(), mstXEle, LandevelEnums.TransType.Existence.ToString());
                if (!string.IsNullOrEmpty(uniqueMsg))
                {
                    XElement existingMstXEle = XElement.Parse(uniqueMsg);
                    foreach (XElement xele in existingMstXEle.Elements())
                    {
                        Id = Convert.ToInt32(xele.Attribute("MstId").Value);
                    }
                }
                else
                {
                    txtName.Focus();
                }
            }
        }
        #endregion SAVE MASTER

        /// <summary>
        /// Double-clicking a tree item opens it for editing.
        /// </summary>
        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }
        /// <summary>
        /// Loads the selected tree item into the form and turns on editMode. Items whose GroupId
        /// equals No are copied field by field. Any other item is passed to
        /// GroupCreationORUpdationProcess, which edits it through the group dialog while editMode
        /// is still true.
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                    // editMode is set after ClearAndFocus, so SaveMaster will later update this
                    // item instead of inserting a new one.
                    editMode = true;

                    EducationManagementTreeViewItem selectedItem = masterTreeView.SelectedItem as EducationManagementTreeViewItem;
                    if (selectedItem.FeeComponentMstData.BaseData.GroupId == Convert.ToInt32(LandevelEnums.EnumYesOrNo.No))
                    {
                        comboGroup.IsEnabled = true;
                        lblGroupMandatory.Text = "*";
                        lblMessage.Text = "Edit Master";
                        _viewModel._feeComponentMstData.BaseData.Id = selectedItem.FeeComponentMstData.BaseData.Id;
                        _viewModel._feeComponentMstData.BaseData.TypeId = selectedItem.FeeComponentMstData.BaseData.TypeId;
                        _viewModel._feeComponentMstData.BaseData.Inactive = selectedItem.FeeComponentMstData.BaseData.Inactive;
                        _viewModel._feeComponentMstData.BaseData.Name = selectedItem.FeeComponentMstData.BaseData.Name;
                        _viewModel._feeComponentMstData.BaseData.Code = selectedItem.FeeComponentMstData.BaseData.Code;
                        _viewModel._feeComponentMstData.BaseData.Description = selectedItem.FeeComponentMstData.BaseData.Description;
                        _viewModel._feeComponentMstData.BaseData.GroupId = selectedItem.FeeComponentMstData.BaseData.GroupId;

                        _viewModel._feeComponentMstData.FinancialAccount = selectedItem.FeeComponentMstData.FinancialAccount;
                        _viewModel._feeComponentMstData.IsExaminationFee = selectedItem.FeeComponentMstData.IsExaminationFee;
                        _viewModel._feeComponentMstData.TransportationFee = selectedItem.FeeComponentMstData.TransportationFee;
                        _viewModel._feeComponentMstData.Type = selectedItem.FeeComponentMstData.Type;

                        // The late fee rows are copied into new objects, so grid edits do not
                        // reach the tree item until an update succeeds. One blank row is always
                        // appended at the end: with two stored rows the grid shows three.
                        _viewModel._feeComponentMstData.LateFeeStructureDataSource.Clear();
                        if (selectedItem.FeeComponentMstData.LateFeeStructureDataSource.Count > 0)
                        {
                            foreach (LateFeeStructureData fsData in selectedItem.FeeComponentMstData.LateFeeStructureDataSource)
                            {
                                LateFeeStructureData newFSData = new LateFeeStructureData();
                                newFSData.FromDueDays = fsData.FromDueDays;
                                newFSData.ToDueDays = fsData.ToDueDays;
                                newFSData.Modifier = fsData.Modifier;
                                newFSData.Charge = fsData.Charge;
                                _viewModel._feeComponentMstData.LateFeeStructureDataSource.Add(newFSData);
                            }
                            _viewModel._feeComponentMstData.LateFeeStructureDataSource.Add(new LateFeeStructureData());
                        }
                        else
                        {
                            _viewModel._feeComponentMstData.LateFeeStructureDataSource.Add(new LateFeeStructureData());
                        }
                    }
                    else
                    {
                        GroupCreationORUpdationProcess();
                    }
                 
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
        }
        /// <summary>
        /// Writes the form back as an update, then mirrors it into the tree item found by the
        /// form's Id. The lookup indexes [0], so an Id missing from the flat list throws and is
        /// shown by the catch. An empty reply means success; any other reply keeps the form and
        /// refocuses the name.
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                EducationManagementTreeViewItem mstTreeViewItem = mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.Id.Equals(_viewModel._feeComponentMstData.BaseData.Id)).ToList()[0];

                // Only items whose GroupId equals MstGroup.Master take their parent from the group
                // combo; other items keep their current ParentId.
                if (mstTreeViewItem.FeeComponentMstData.BaseData.GroupId == Convert.ToInt32(LandevelEnums.MstGroup.Master))
                {
                    _viewModel._feeComponentMstData.BaseData.ParentId = _viewModel._feeComponentMstData.GroupData.Id;
                }
                else
                {
                    _viewModel._feeComponentMstData.BaseData.ParentId = mstTreeViewItem.FeeComponentMstData.BaseData.ParentId;
                }
                XElement mstXEle = _viewModel.GetXElementDataForSave();

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.spHead.ToString(), mstXEle, LandevelEnums.TransType.Update.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    mstTreeViewItem.Header = _viewModel._feeComponentMstData.BaseData.Name.Trim();
                    mstTreeViewItem.FeeComponentMstData.BaseData.Name = _viewModel._feeComponentMstData.BaseData.Name.Trim();
                    mstTreeViewItem.FeeComponentMstData.BaseData.Code = _viewModel._feeComponentMstData.BaseData.Code.Trim();
                    mstTreeViewItem.FeeComponentMstData.BaseData.Description = _viewModel._feeComponentMstData.BaseData.Description.Trim();
                    mstTreeViewItem.FeeComponentMstData.BaseData.GroupId = _viewModel._feeComponentMstData.BaseData.GroupId;
                    mstTreeViewItem.FeeComponentMstData.BaseData.RoleId = _viewModel._feeComponentMstData.BaseData.RoleId;
                    mstTreeViewItem.FeeComponentMstData.FinancialAccount = _viewModel._feeComponentMstData.FinancialAccount;
                    mstTreeViewItem.FeeComponentMstData.TransportationFee = _viewModel._feeComponentMstData.TransportationFee;
                    mstTreeViewItem.FeeComponentMstData.IsExaminationFee = _viewModel._feeComponentMstData.IsExaminationFee;
                    mstTreeViewItem.FeeComponentMstData.Type = _viewModel._feeComponentMstData.Type;
                    // The body and late fee collections are rebuilt from the form, skipping each
                    // form collection's last row, which is the blank input row.
                    mstTreeViewItem.FeeComponentMstData.FeeComponentBodyDataSource.Clear();

                    if (_viewModel._feeComponentMstData.FeeComponentBodyDataSource.Count > 0)
                    {
                        int count = 0;
                        foreach (FeeComponentBodyData fsData in _viewModel._feeComponentMstData.FeeComponentBodyDataSource)
                        {
                            count++;
                            if (count < _viewModel._feeComponentMstData.FeeComponentBodyDataSource.Count)
                            {
                                mstTreeViewItem.FeeComponentMstData.FeeComponentBodyDataSource.Add(fsData);
                            }
                        }
                    }

                    mstTreeViewItem.FeeComponentMstData.LateFeeStructureDataSource.Clear();
                    if (_viewModel._feeComponentMstData.LateFeeStructureDataSource.Count > 0)
                    {
                        int count = 0;
                        foreach (LateFeeStructureData fsData in _viewModel._feeComponentMstData.LateFeeStructureDataSource)
                        {
                            count++;
                            if (count < _viewModel._feeComponentMstData.LateFeeStructureDataSource.Count)
                            {
                                mstTreeViewItem.FeeComponentMstData.LateFeeStructureDataSource.Add(fsData);
                            }
                        }
                    }                 

                    /*************************MOVING MASTER**************************/
                    if (mstTreeViewItem.FeeComponentMstData.BaseData.ParentId != _viewModel._feeComponentMstData.BaseData.ParentId)
                    {
                        List<EducationManagementTreeViewItem> OldParent = mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.Id.Equals(mstTreeViewItem.FeeComponentMstData.BaseData.ParentId)).ToList();
                        if (OldParent.Count > 0)
                        {
                            OldParent[0].Items.Remove(mstTreeViewItem);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(mstTreeViewItem);
                        }

                        List<EducationManagementTreeViewItem> newParent = mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.Id.Equals(_viewModel._feeComponentMstData.BaseData.ParentId)).ToList();

                        if (newParent.Count > 0)
                        {
                            newParent[0].Items.Add(mstTreeViewItem);
                        }
                        else
                        {
                            // When no item matches the new parent, the item returns to the root
                            // only if no group is selected.
                            if (_viewModel._feeComponentMstData.GroupData.Id == 0)
                            {
                                masterTreeView.Items.Add(mstTreeViewItem);
                            }
                        }
                    }
                    if (mstTreeViewItem.FeeComponentMstData.BaseData.GroupId == Convert.ToInt32(LandevelEnums.MstGroup.Master))
                    {
                        mstTreeViewItem.FeeComponentMstData.BaseData.ParentId = _viewModel._feeComponentMstData.GroupData.Id;
                    }
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Master Updated Successfully.");

                    // Edit mode ends only after a successful update; a failed one keeps the form
                    // in edit mode for another try.
                    editMode = false;
                    mstTreeViewItem.IsSelected = false;
                    ClearAllControls();
                }
                else
                {
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
        }
        #region SHOW INACTIVE MASTERS

        /// <summary>
        /// IMaster entry that opens the inactive-master dialog.
        /// </summary>
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        /// <summary>
        /// Resets the form, then asks the server for the inactive masters of this type. An empty
        /// reply shows a warning and nothing else. When the dialog activates a selection and the
        /// server replies empty, each chosen item is flagged active in the flat list, and the tree
        /// and group list are rebuilt so reactivated groups return to comboGroup.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {

            try
            {
                RefreshProcess();

                XElement mstXEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.spMst.ToString(), mstXEle, LandevelEnums.TransType.InactiveMstTree.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement inactiveMstXEle = XElement.Parse(result);
                    ShowInactiveMastersWindow showInactiveMasters = new ShowInactiveMastersWindow(inactiveMstXEle, MasterTypeId);
                    showInactiveMasters.cwin.ShowDialog();
                    if (showInactiveMasters.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> selectedInactiveMastersList = showInactiveMasters.BaseMstTreeViewItemList;
                        if (selectedInactiveMastersList != null && selectedInactiveMastersList.Count > 0)
                        {
                            XElement activateMstXEle = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(selectedInactiveMastersList);

                            string activationResult = dch.GetResultFromDataBase(LandevelEnums.SPName.spMst.ToString(), activateMstXEle, LandevelEnums.TransType.ActivateMaster.ToString());
                            if (string.IsNullOrEmpty(activationResult))
                            {
                                foreach (BaseMstTreeViewItem item in selectedInactiveMastersList)
                                {
                                    // Lookup by Id with [0]: every reactivated master must already
                                    // be in mstTreeViewItemList, as the initial load puts inactive
                                    // masters there too.
                                    mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].FeeComponentMstData.BaseData.Inactive = 0;
                                }
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
                                _viewModel.GroupList = GetGroupList();
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        // Closing the dialog with OK but without activating reopens it through a
                        // recursive call.
                        if (showInactiveMasters.cwin.OKClicked)
                            ShowInactiveMasters();
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
        }

        #endregion SHOW INACTIVE MASTERS

        #region INACTIVE
        /// <summary>
        /// Only a selected item with no visible children may be made inactive, and only after the
        /// user confirms.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;

                if (!selectedItem.HasItems)
                {
                    if (msh.MessageBox(LandevelEnums.MessageType.Warning, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select the Master");
            }
        }
        /// <summary>
        /// Sends the InactiveMaster transaction for the item's Id. On an empty reply it sets the
        /// item's Inactive flag, drops it from GroupList if it is a group, and detaches it from its
        /// parent or the root. The item stays in mstTreeViewItemList so it can be reactivated
        /// later.
        /// </summary>
        private void InactivationProcess(EducationManagementTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem.FeeComponentMstData.BaseData.Id;

                XElement mstXEle = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", mstId)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.spMst.ToString(), mstXEle, LandevelEnums.TransType.InactiveMaster.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    selectedItem.FeeComponentMstData.BaseData.Inactive = Convert.ToInt32(LandevelEnums.EnumYesOrNo.Yes);

                    if (selectedItem.FeeComponentMstData.BaseData.GroupId == (Convert.ToInt32(LandevelEnums.EnumYesOrNo.Yes)))
                    {
                        // The group lookup indexes [0], so a group item must have a matching entry
                        // in GroupList.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.FeeComponentMstData.BaseData.Id)).ToList()[0]);

                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }

                    if (selectedItem.FeeComponentMstData.BaseData.ParentId > 0)
                    {
                        // An item with ParentId above 0 sits under a parent tree item, so it is
                        // removed from that parent's children; otherwise it is removed from the
                        // root.
                        EducationManagementTreeViewItem selectedMstParent = (EducationManagementTreeViewItem)selectedItem.Parent;
                        selectedMstParent.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
        }
        #endregion INACTIVE

        #region MOVE MASTER
        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }
        /// <summary>
        /// Builds the list of groups the selected item may move under and opens the move dialog.
        /// The list holds every group reachable through groups from the visible roots, minus the
        /// item itself and minus subtrees that start at its direct children. Its current parent is
        /// also removed. A nested group is offered the root entry so it can become top level.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();

                BaseMstTreeViewItem baseParentMstTreeItem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");

                List<BaseMstTreeViewItem> newParentMstTreeItemList = new List<BaseMstTreeViewItem>();
                EducationManagementTreeViewItem moveMasterItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;

                long mstId = moveMasterItem.FeeComponentMstData.BaseData.Id;

                string oldParentName = string.Empty;

                // Only the visible roots are scanned, so inactive groups are never offered. Nested
                // groups come from AddingMstTreeItemToMstTreeItemList before their root is
                // appended.
                foreach (EducationManagementTreeViewItem item in masterTreeView.Items)
                {
                    if (item.FeeComponentMstData.BaseData.GroupId == Convert.ToInt32(LandevelEnums.EnumYesOrNo.Yes))
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, newParentMstTreeItemList);
                        }

                        BaseMstTreeViewItem mstTreeItem = new BaseMstTreeViewItem(0, string.Empty);
                        mstTreeItem.BaseData = item.FeeComponentMstData.BaseData;
                        newParentMstTreeItemList.Add(mstTreeItem);
                    }
                }

                // A root item has no parent to drop, and oldParentName stays empty;
                // MovingMasterToTheNewSelectedParent uses that empty name to detach from the root.
                if (moveMasterItem.FeeComponentMstData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.FeeComponentMstData.BaseData.GroupId == Convert.ToInt32(LandevelEnums.EnumYesOrNo.Yes))
                    {
                        newParentMstTreeItemList.Add(baseParentMstTreeItem);
                    }

                    oldParentName = ((EducationManagementTreeViewItem)moveMasterItem.Parent).FeeComponentMstData.BaseData.Name;

                    EducationManagementTreeViewItem parentItem = (EducationManagementTreeViewItem)moveMasterItem.Parent;
                    List<BaseMstTreeViewItem> parentList = newParentMstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem.FeeComponentMstData.BaseData.Id)).ToList();
                    if (parentList.Count > 0)
                    {
                        newParentMstTreeItemList.Remove(parentList[0]);
                    }
                }

                // Removes the item itself, so it cannot be chosen as its own parent.
                List<BaseMstTreeViewItem> existingMasterList = newParentMstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.FeeComponentMstData.BaseData.Id)).ToList();
                if (existingMasterList.Count > 0)
                {
                    newParentMstTreeItemList.Remove(existingMasterList[0]);
                }

                MoveMastersWindow moveMastersWindow = new MoveMastersWindow(newParentMstTreeItemList);

                moveMastersWindow.txtMasterName.Text = moveMasterItem.FeeComponentMstData.BaseData.Name;
                moveMastersWindow.txtCurrentParent.Text = oldParentName;
                moveMastersWindow.cwin.ShowDialog();
                if (moveMastersWindow.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = moveMastersWindow.NewParentBaseMstTreeItem;
                    // The chosen parent is found in the flat list by Id. When nothing matches, as
                    // for the root entry, a new empty item is passed on instead.
                    List<EducationManagementTreeViewItem> newParentMstTreeViewItem = mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();

                    EducationManagementTreeViewItem newParent = new EducationManagementTreeViewItem();

                    newParent.Header = string.Empty;
                    if (newParentMstTreeViewItem.Count > 0)
                    {
                        newParent = newParentMstTreeViewItem[0];
                    }

                    if (newParentItem.BaseData.Name == baseParentMstTreeItem.BaseData.Name)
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
                    // Closing with OK but without moving reopens the dialog through a recursive
                    // call.
                    if (moveMastersWindow.cwin.OKClicked)
                        MoveMasterProcess();
                }

                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select the Master");
            }
        }
        /// <summary>
        /// Appends item's nested groups to mstTreeItemList depth first, each group after its own
        /// descendants. Direct children of the selected item are skipped and not descended into, so
        /// nothing beneath it is offered. For G1 &gt; G2 &gt; G3 the caller ends up with G3, G2,
        /// G1. Non-group children and their subtrees are never visited.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(EducationManagementTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (EducationManagementTreeViewItem mstTreeViewItem in item.Items)
                {
                    if (mstTreeViewItem.FeeComponentMstData.BaseData.GroupId == Convert.ToInt32(LandevelEnums.EnumYesOrNo.Yes))
                    {
                        if (mstTreeViewItem.FeeComponentMstData.BaseData.ParentId != selectedItem.FeeComponentMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(mstTreeViewItem, mstTreeItemList);

                            BaseMstTreeViewItem mstTreeItem = new BaseMstTreeViewItem(0, string.Empty);
                            mstTreeItem.BaseData = mstTreeViewItem.FeeComponentMstData.BaseData;
                            mstTreeItemList.Add(mstTreeItem);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sends MoveMaster with the item's Id and the new ParentId. On an empty reply it moves the
        /// selected tree item: a non-empty oldParentName means it is removed from its parent,
        /// otherwise from the root. The flat list's ParentId is updated, the item goes under the
        /// new parent or the root when that Id is 0, and it is selected again.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, EducationManagementTreeViewItem newParentTreeItem)
        {
            try
            {
                XElement mstXEle = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", mstId), new XAttribute("ParentId", newParentTreeItem.FeeComponentMstData.BaseData.Id)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.spMst.ToString(), mstXEle, LandevelEnums.TransType.MoveMaster.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    // The moved item is taken from the TreeView selection, which still holds it
                    // because the move dialog is modal.
                    EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        EducationManagementTreeViewItem selectedMstParent = (EducationManagementTreeViewItem)selectedItem.Parent;
                        selectedMstParent.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }

                    if (newParentTreeItem.FeeComponentMstData.BaseData.Id != 0)
                    {
                        mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.Id.Equals(mstId)).ToList()[0].FeeComponentMstData.BaseData.ParentId = newParentTreeItem.FeeComponentMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(selectedItem);
                    }
                    else
                    {
                        mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.Id.Equals(mstId)).ToList()[0].FeeComponentMstData.BaseData.ParentId = newParentTreeItem.FeeComponentMstData.BaseData.Id;
                        masterTreeView.Items.Add(selectedItem);
                    }
                    selectedItem.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
        }
        #endregion MOVE MASTER

        #region REFRESH

        /// <summary>
        /// Returns the form to a clean new-master state: values cleared, group and account set to
        /// null, edit mode off and the search box emptied. searchText and searchCount are kept.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();
            _viewModel._feeComponentMstData.GroupData = null;
            _viewModel._feeComponentMstData.FinancialAccount = null;
            editMode = false;
            ApplyCreateNewMasterData();

            txtSearch.Text = string.Empty;
            
        }

        /// <summary>
        /// IMaster refresh. It resets the form and rebuilds the tree from the in-memory list
        /// without querying the database again.
        /// </summary>
        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
        }

        /// <summary>
        /// Context-menu refresh; it does the same as Refresh.
        /// </summary>
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
        }

        #endregion REFRESH

        #region CLEAR

        /// <summary>
        /// Clears the form values through the view model, re-enables the group combo and focuses
        /// the name box. editMode is left as it was.
        /// </summary>
        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            comboGroup.IsEnabled = true;
            txtName.Focus();
        }

        /// <summary>
        /// Like RefreshProcess, except that editMode is left to the caller.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            _viewModel._feeComponentMstData.GroupData = null;
            _viewModel._feeComponentMstData.FinancialAccount = null;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
        }

        #endregion CLEAR

        #region RENAME MASTER

        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 on the tree starts a rename, like the Rename menu item.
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
        /// Renames the selected item through the rename dialog. The new name is checked for
        /// duplicates against this item's type and Id, with the edit flag passed as true, then sent
        /// with RenameMaster. An empty reply updates the header, the stored name and, for groups,
        /// the GroupList entry. Closing with OK but without renaming reopens the dialog.
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                if (this.masterTreeView.SelectedItem != null)
                {
                    RefreshProcess();

                    EducationManagementTreeViewItem renamebleItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;

                    RenameMastersWindow renameMastersWindow = new RenameMastersWindow();

                    long mstId = renamebleItem.FeeComponentMstData.BaseData.Id;

                    // The current name shown in the dialog comes from the tree header, not from
                    // BaseData.Name.
                    string oldName = ((EducationManagementTreeViewItem)this.masterTreeView.SelectedItem).Header.ToString();

                    renameMastersWindow.txtCurrentName.Text = oldName.Trim();

                    renameMastersWindow.cwin.ShowDialog();
                    if (renameMastersWindow.renameClicked)
                    {
                        bool isDuplicateMaster = new MstHelper().DuplicateMasterExists(renameMastersWindow.NewName, renamebleItem.FeeComponentMstData.BaseData.TypeId, true, renamebleItem.FeeComponentMstData.BaseData.Id);
                        if (!isDuplicateMaster)
                        {
                            string result = RenameDataProcess(mstId, renameMastersWindow.NewName);
                            if (string.IsNullOrEmpty(result))
                            {
                                renamebleItem.Header = renameMastersWindow.NewName;
                                renamebleItem.FeeComponentMstData.BaseData.Name = renameMastersWindow.NewName;

                                if (renamebleItem.FeeComponentMstData.BaseData.GroupId == Convert.ToInt32(LandevelEnums.EnumYesOrNo.Yes))
                                {
                                    // The group's GroupList entry is renamed in place and the
                                    // combo re-bound so it shows the new name.
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.FeeComponentMstData.BaseData.Id)).ToList()[0].Name = renameMastersWindow.NewName;
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (renameMastersWindow.cwin.OKClicked)
                            RenameProcess();
                    }
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select the Master");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
        }

        /// <summary>
        /// Sends &lt;Mst&gt;&lt;MstData MstId Name/&gt;&lt;/Mst&gt; with the RenameMaster
        /// transaction and returns the reply as is. After an exception it returns an empty string.
        /// </summary>
        private string RenameDataProcess(long mstId, string newName)
        {
            try
            {
                XElement mstXEle = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", mstId), new XAttribute("Name", newName)));
                return dch.GetResultFromDataBase(LandevelEnums.SPName.spMst.ToString(), mstXEle, LandevelEnums.TransType.RenameMaster.ToString());
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
            return string.Empty;
        }
        
        #endregion RENAME MASTER

        #region CREATE NEW MASTER AND GROUP
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        /// <summary>
        /// Starts a new group in non-edit mode. The selected item's name is put into comboGroup's
        /// text, and GroupCreationORUpdationProcess presets the parent group from the selected
        /// item.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;
            if (this.masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.FeeComponentMstData.BaseData.Name;
            }
            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// Resets the form and deselects the current item, so TreeView.SelectedItem becomes null
        /// and the group dialog opens with no preset parent.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            if (this.masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }

            GroupCreationORUpdationProcess();
        }
       
        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        /// <summary>
        /// Editing needs a selected item; without one a plain WPF message box is shown.
        /// </summary>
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
        /// Prepares the form for a new master, pre-filling comboGroup's text with the selected
        /// item's name when something is selected.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (this.masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.FeeComponentMstData.BaseData.Name;
            }
        }

        /// <summary>
        /// IMaster variant; it performs the same steps as CreateNewMaster.
        /// </summary>
        public void CreateMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (this.masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.FeeComponentMstData.BaseData.Name;
            }
        }
        

        #endregion NEW MASTER AND GROUP

        #region SAVE CONFIGURATION
        /// <summary>
        /// IMaster member; this screen keeps no configuration, so it returns true.
        /// </summary>
        public bool SaveConfiguration()
        {
            return true;
        }
        #endregion SAVE CONFIGURATION

        #endregion IMASTER INTERFACE HANDLING

        #region MST TREEVIEW EVENTS

        /// <summary>
        /// On a click, the group combo selection is cleared, then GroupData is set to the GroupList
        /// entry whose Id equals the clicked item's ParentId. A root item, or one whose parent is
        /// not in GroupList, leaves GroupData as the cleared combo left it.
        /// </summary>
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.SelectedIndex = -1;
                if (selectedItem.FeeComponentMstData.BaseData.GroupId == Convert.ToInt32(LandevelEnums.MstGroup.Group))
                {
                    List<MstType> groupList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.FeeComponentMstData.BaseData.ParentId)).ToList();
                    if (groupList.Count > 0)
                    {
                        _viewModel._feeComponentMstData.GroupData = groupList[0];
                    }
                }
                else
                {
                    long parentId = selectedItem.FeeComponentMstData.BaseData.ParentId;
                    List<MstType> groupList = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (groupList.Count > 0)
                    {
                        _viewModel._feeComponentMstData.GroupData = groupList[0];
                    }
                }
            }
        }

        /// <summary>
        /// Picks the group or master version of the context menu for the selected item; with
        /// nothing selected, the menu items are collapsed.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;

                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;
                if (selectedItem.FeeComponentMstData.BaseData.GroupId == Convert.ToInt32(LandevelEnums.MstGroup.Group))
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
        #endregion MST TREEVIEW EVENTS

        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteFeeComponentsDataGridRowData();
        }
        /// <summary>
        /// Deletes the late fee row holding the current cell after confirmation. The grid is
        /// switched to full-row selection for the deletion and back to cell selection afterwards.
        /// Removing the last remaining row puts a fresh blank row in its place, so the grid always
        /// has a row to type into.
        /// </summary>
        private void DeleteFeeComponentsDataGridRowData()
        {
            dgLateFeeStructure.SelectionUnit = DataGridSelectionUnit.FullRow;

            if (_viewModel._feeComponentMstData.LateFeeStructureDataSource.Count > 0)
            {
                // The row comes from CurrentCell.Item; when that is not a LateFeeStructureData the
                // cast gives null and Remove finds nothing to take out.
                LateFeeStructureData fSData = dgLateFeeStructure.CurrentCell.Item as LateFeeStructureData;

                if (msh.MessageBox(LandevelEnums.MessageType.Warning, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    if (_viewModel._feeComponentMstData.LateFeeStructureDataSource.Count == 1)
                    {
                        _viewModel._feeComponentMstData.LateFeeStructureDataSource.Remove(fSData);
                        _viewModel._feeComponentMstData.LateFeeStructureDataSource.Add(new LateFeeStructureData());
                    }
                    else
                    {
                        _viewModel._feeComponentMstData.LateFeeStructureDataSource.Remove(fSData);
                        // Row headers are set only when rows load, so the remaining rows are
                        // renumbered here after a removal.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgLateFeeStructure, _viewModel._feeComponentMstData.LateFeeStructureDataSource.Count);
                    }
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Row Deleted Successfully");
                }
            }
          
            dgLateFeeStructure.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgLateFeeStructure.Focus();

        }

        /// <summary>
        /// In edit mode, it opens CommonGroupMasterUC on the selected item and, when the dialog
        /// reports OK and a save, copies the edited fields back to the item and its GroupList
        /// entry. In create mode, the dialog result becomes a new bold item in mstTreeViewItemList,
        /// placed under its parent group or at the root and added to GroupList. OKClicked and
        /// isSaveOrUpdate are read as soon as the dialog object is constructed.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (editMode)
            {
                EducationManagementTreeViewItem selectedItem = this.masterTreeView.SelectedItem as EducationManagementTreeViewItem;

                if (selectedItem != null)
                {
                    CommonGroupMasterUC groupMasterUC = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), selectedItem.FeeComponentMstData.BaseData);

                    if (groupMasterUC.win.OKClicked)
                    {
                        if (groupMasterUC.isSaveOrUpdate)
                        {
                            selectedItem.Header = groupMasterUC._commonMstData.Name.Trim();
                            selectedItem.FeeComponentMstData.BaseData.Name = groupMasterUC._commonMstData.Name.Trim();
                            selectedItem.FeeComponentMstData.BaseData.Code = groupMasterUC._commonMstData.Code.Trim();
                            selectedItem.FeeComponentMstData.BaseData.Description = groupMasterUC._commonMstData.Description.Trim();
                            selectedItem.FeeComponentMstData.BaseData.TypeId = groupMasterUC._commonMstData.TypeId;
                            selectedItem.FeeComponentMstData.BaseData.RoleId = groupMasterUC._commonMstData.RoleId;
                            // Group items keep their own Group value; only other items take the
                            // Group chosen in the dialog.
                            if (!(selectedItem.FeeComponentMstData.BaseData.GroupId == Convert.ToInt32(LandevelEnums.MstGroup.Group)))
                            {
                                selectedItem.FeeComponentMstData.BaseData.Group = groupMasterUC._commonMstData.Group;
                            }
                            selectedItem.FeeComponentMstData.BaseData.GroupId = groupMasterUC._commonMstData.GroupId;

                            // Indexes [0], so the edited item must have an entry in GroupList.
                            _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.FeeComponentMstData.BaseData.Id)).ToList()[0].Name = selectedItem.FeeComponentMstData.BaseData.Name;
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }
                // Edit mode ends here whether the dialog saved or not.
                editMode = false;
            }
            else
            {
                CommonMstData _commonMstDataExisting = new CommonMstData();
                if (this.masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;
                    // The selected item's Id is looked up in GroupList to preset the new group's
                    // parent.
                    _commonMstDataExisting.Group = new ListHelper().GetMstTypeDataByGivenList(selectedItem.FeeComponentMstData.BaseData.Id, _viewModel.GroupList);
                }
                CommonGroupMasterUC groupMasterUC = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, _commonMstDataExisting.Group, new CommonMstData());
                if (groupMasterUC.win.OKClicked)
                {
                    if (groupMasterUC.isSaveOrUpdate)
                    {
                        EducationManagementTreeViewItem mstTreeItemView = new EducationManagementTreeViewItem();
                        mstTreeItemView.FeeComponentMstData.BaseData.Id = groupMasterUC._commonMstData.Id;
                        mstTreeItemView.FeeComponentMstData.BaseData.Name = groupMasterUC._commonMstData.Name.Trim();
                        mstTreeItemView.Header = groupMasterUC._commonMstData.Name.Trim();
                        mstTreeItemView.FeeComponentMstData.BaseData.ParentId = groupMasterUC._commonMstData.ParentId;
                        mstTreeItemView.FeeComponentMstData.BaseData.Code = groupMasterUC._commonMstData.Code.Trim();
                        mstTreeItemView.FeeComponentMstData.BaseData.Description = groupMasterUC._commonMstData.Description.Trim();
                        mstTreeItemView.FeeComponentMstData.BaseData.GroupId = groupMasterUC._commonMstData.GroupId;
                        mstTreeItemView.FeeComponentMstData.BaseData.TypeId = groupMasterUC._commonMstData.TypeId;
                        mstTreeItemView.FeeComponentMstData.BaseData.RoleId = groupMasterUC._commonMstData.RoleId;

                        mstTreeViewItemList.Add(mstTreeItemView);
                        mstTreeItemView.FontWeight = FontWeights.Bold;

                        // A positive parent group Id attaches the new group under that item when
                        // it is found in the flat list; otherwise the new group becomes a root
                        // item.
                        if (groupMasterUC._commonMstData.Group.Id > 0)
                        {
                            List<EducationManagementTreeViewItem> parentItem = mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.Id.Equals(groupMasterUC._commonMstData.Group.Id)).ToList();

                            if (parentItem != null && parentItem.Count > 0)
                            {
                                EducationManagementTreeViewItem mstTreeItemViewParent = parentItem[0];
                                mstTreeItemViewParent.Items.Add(mstTreeItemView);
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(mstTreeItemView);
                        }
                        MstType mstType = new MstType();
                        mstType.Id = groupMasterUC._commonMstData.Id;
                        mstType.Name = groupMasterUC._commonMstData.Name;
                        _viewModel.GroupList.Add(mstType);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }           
        }

        private void comboFinancialAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.FeeAccountList, string.Empty, new MstTypeGroup().AccountsGroup);
        }       

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }
        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same search as the button.
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
        }
        /// <summary>
        /// Case-insensitive substring search over every name in mstTreeViewItemList. Repeating the
        /// same term steps through the matches and wraps around: with matches [A, B, C], successive
        /// searches show A, B, C, then A again. A new term starts again at index 0. A blank box or
        /// no match shows a warning and clears the current selection.
        /// </summary>
        public void SearchTheMaster()
        {
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                List<EducationManagementTreeViewItem> searchItemList = mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();

                if (searchItemList.Count > 0)
                {
                    // searchText is stored trimmed, so a term that differs only by surrounding
                    // spaces or case counts as a repeat.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount++;
                    }
                    else
                    {
                        searchCount = 0;
                    }

                    // Wraps back to the first match once the index passes the end, or when the
                    // match list has shrunk since the last search.
                    if (searchCount >= searchItemList.Count)
                    {
                        searchCount = 0;
                    }
                    SelectTheSearchItem(searchItemList[searchCount]);
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "No matching names were found.");
                    if (this.masterTreeView.SelectedItem != null)
                    {
                        EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;
                        selectedItem.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Enter the Text.");
                if (this.masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;
                    selectedItem.IsSelected = false;
                }
            }
        }
        /// <summary>
        /// Selects the match and expands its ancestors so it shows. Focus then returns to txtSearch
        /// so that pressing Enter again moves to the next match.
        /// </summary>
        public void SelectTheSearchItem(EducationManagementTreeViewItem searchItem)
        {
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem, true);
            searchItem.Focus();
            txtSearch.Focus();
        }
        /// <summary>
        /// Expands the direct parent of the found item, together with that parent's subtree.
        /// The recursion up the chain passes isParent as false, so higher ancestors are expanded
        /// one level, and the found item shows.
        /// </summary>
        public void SelectedItemParent(EducationManagementTreeViewItem item, bool isParent)
        {
            // Parents are found through the flat list by ParentId. For X under P under root G: P's
            // subtree is expanded, the recursion reaches P with isParent false and sets
            // G.IsExpanded, and it stops there because G has no parent in the list.
            List<EducationManagementTreeViewItem> parentList = mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.Id.Equals(item.FeeComponentMstData.BaseData.ParentId)).ToList();

            if (parentList.Count > 0)
            {
                List<EducationManagementTreeViewItem> anyParent = mstTreeViewItemList.Where(x => x.FeeComponentMstData.BaseData.Id.Equals(parentList[0].FeeComponentMstData.BaseData.ParentId)).ToList();
                if (isParent && parentList[0].HasItems)
                {
                    parentList[0].ExpandSubtree();
                }
                else
                {
                    parentList[0].IsExpanded = true;
                }
                if (anyParent.Count > 0)
                {
                    isParent = false;
                    SelectedItemParent(parentList[0], isParent);
                }
            }
        }
    }
}
