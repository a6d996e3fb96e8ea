/*
 * Provides the editing screen for fee structure masters: a tree of groups and masters on one side,
 * and a form with a grid of fee components on the other. The constructor loads the fee components
 * first, then every master of this type from the database into a flat cache of tree items. It
 * derives the active groups from that cache and builds the tree by following ParentId links. Save,
 * rename, move, inactivate and reactivate each send an XML element to a stored procedure; when the
 * reply signals success, they patch the cache, the tree and the group combo in place instead of
 * reloading. The editMode flag is set by editing a selected item and cleared by resets, and it
 * decides whether saving creates or updates a master.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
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
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for FeeStructureUC.xaml
    /// </summary>
    public partial class FeeStructureUC : UserControl, IMaster
    {
        #region 1.DataMembers

        /// <summary>
        /// Master type sent as TypeId in every query and save. It is exposed through MasterTypeId
        /// and set once in the constructor from the fee structure type.
        /// </summary>
        private int masterId;
        /// <summary>
        /// True while the form holds an existing master picked through EditMasterProcess, so
        /// SaveMechanism updates instead of creating. RefreshProcess, CreateNewGroup,
        /// CreateNewMaster, a save and the group dialog path set it back to false.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Trimmed text of the previous successful search. SearchTheMaster compares it with the new
        /// text to decide whether to step to the next match.
        /// </summary>
        private string searchText = string.Empty;
        /// <summary>
        /// Index, within the current match list, of the item the last search selected.
        /// </summary>
        private int searchCount = 0;
        private FeeStructuresViewModel _viewModel;
        /// <summary>
        /// Flat cache of every master of this type returned by the database, inactive ones
        /// included. Its entries are the same TreeViewItem objects placed in masterTreeView, so
        /// changing a cached item's header or data changes the visible node too. The hierarchy
        /// comes only from each item's ParentId.
        /// </summary>
        private List<EducationManagementTreeViewItem> eduMngtMstTreeViewItemList;
        private ListHelper lh;
        private TrailVersionHelper tvh;
        private MSGHelper msh;
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        #endregion

        #region Constructor

        /// <summary>
        /// The steps run in a fixed order. The master type must be set before the tree query uses
        /// it. Fee components must be loaded before the tree, because stored fee rows are resolved
        /// against them. The cache must exist before the group list and the tree are built from it.
        /// </summary>
        public FeeStructureUC()
        {
            InitializeComponent();

            ch = new ConfigurationHelper();
            ch.ValidationForInactiveMaster(inactiveMenuItem);   /* User Inactive Validation */

            lh = new ListHelper();
            tvh = new TrailVersionHelper();

            msh = new MSGHelper();

            dch = new DataConnHelper();

            // Converts the enum member to its numeric value. MasterTypeId reads this field, so it
            // must be set before the view model TypeId and the tree query below use it.
            masterId = Convert.ToInt32(MstTypeId.Finances_Fee_Structure_No);

            //Assigning ViewModel
            _viewModel = new FeeStructuresViewModel();
            // The view model starts with this control's master type;
            // SaveProcessForTheNewlyCreatedMst assigns it again before each save.
            _viewModel._feeStructuresData.BaseData.TypeId = MasterTypeId;
            eduMngtMstTreeViewItemList = new List<EducationManagementTreeViewItem>();

            // Must precede the tree load. Each stored fee row carries only a FeeComponentId, which
            // GetFeeStructureFeeComponentsDataList looks up in this list.
            _viewModel.FeeComponentsList = ch.GetMastersListUsingMasterTypeId(MstTypeId.Finances_Fee_Components_No);
            dgComboFeeComponent.ItemsSource = _viewModel.FeeComponentsList;

            //Getting MstTreeList
            eduMngtMstTreeViewItemList = GetFeeStructureTreeViewItemList();

            //Getting Group List
            _viewModel.GroupList = GetGroupList();
            // GetGroupList reads the cache filled just above, so the combo offers the groups that
            // were active when the control loaded.
            comboGroup.ItemsSource = _viewModel.GroupList;

            /* Assigning Properties DataContext */
            AssigningPropertiesDataContext();

            //Applying CreateNewMaster Data
            ApplyCreateNewMasterData();

            //Loading TreeView By MstTreeViewItem List
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);

            //Fee Components Data
            FeeComponentsData();

            // Focus is set in Loaded rather than here, because the text box is not yet shown while
            // the constructor runs.
            this.Loaded += new RoutedEventHandler(FeeStructureUC_Loaded);
        }

        void FeeStructureUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }


        #endregion Constructor

        #region FeeComponents List

        /// <summary>
        /// GetFeeComponentsList
        /// </summary>
        private void GetFeeComponentsList()
        {
            // Sends an empty LateFeeStructure element with STRUCTURE_LIST. For each element in the
            // reply, it loads the master named by its MstId attribute and appends it. The list is
            // appended to, not replaced, so entries already in FeeComponentsList stay. An empty
            // reply leaves the list as it was, but the combo is still rebound.
            XElement masterElements = new XElement("LateFeeStructure");
            string xResult = dch.GetResultFromDataBase(SPName.SP_FEE_STRUCTURE.ToString(), masterElements, TransType.STRUCTURE_LIST.ToString());
            if (!string.IsNullOrEmpty(xResult))
            {
                XElement xele = XElement.Parse(xResult);
                foreach (XElement forEle in xele.Elements())
                {
                    // An element without MstId makes Attribute return null and throws here; this
                    // method has no catch, so the exception goes to its caller.
                    _viewModel.FeeComponentsList.Add(ch.GetMstDataByDataBaseUsingMstId(forEle.Attribute("MstId").Value));
                }
            }

            dgComboFeeComponent.ItemsSource = _viewModel.FeeComponentsList;
        }

        #endregion FeeComponents List

        #region FeeComponents Data

        /// <summary>
        /// Only attaches the grid's handlers. The constructor calls it once; a second call would
        /// attach every handler again, so each event would run twice.
        /// </summary>
        private void FeeComponentsData()
        {
            dgFeeComponents.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgFeeComponents_RowEditEnding);
            dgFeeComponents.PreviewKeyDown += new KeyEventHandler(dgFeeComponents_PreviewKeyDown);
            dgFeeComponents.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgFeeComponents_LoadingRow);
        }

        private void dgFeeComponents_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //- If it is delete key,then delete the row
            //- If the shift is Fullrow don’t allow focus to go the next or previous cell

            if (e.Key == Key.Delete)
            {
                // Delete removes a row only while the grid is in FullRow selection; with any other
                // selection unit, the key is left for the grid to handle.
                if (dgFeeComponents.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteFeeComponentsDataGridRowData();
                }
            }
            else
            {
                FeeStructureFeeComponentData cellFocusableData = dgFeeComponents.CurrentCell.Item as FeeStructureFeeComponentData;
                // The helper gets the key before the grid handles it, so it can change what Tab
                // does on the last cell. After any key but Delete, the selection unit goes back to
                // cell level.
                GarlaRex.Helpers.DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgFeeComponents, e);
                dgFeeComponents.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        #endregion FeeComponents Data

        #region AssigningPropertiesDataContext

        /// <summary>
        /// ApplyCreateNewMasterData
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            // GroupId 0 puts the form in ordinary-master mode, for which EnteredDataIsValid
            // requires a selected group; the asterisk marks the group as mandatory.
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._feeStructuresData.BaseData.GroupId = 0;
        }

        public void AssigningPropertiesDataContext()
        {
            // The form panel and the grid bind to the view model's objects. The code here refills
            // FeeComponentsDataSource with Clear and Add, so the grid stays bound to the same
            // collection.
            wpMaster.DataContext = _viewModel._feeStructuresData;
            dgFeeComponents.ItemsSource = _viewModel._feeStructuresData.FeeComponentsDataSource;
        }

        #endregion AssigningPropertiesDataContext

        #region GetGroupList

        /// <summary>
        /// GetGroupList
        /// </summary>
        /// <returns>Groups List</returns>
        private List<MstType> GetGroupList()
        {
            // Copies only Id and Name into new MstType objects. Later renames and inactivations
            // must therefore update GroupList separately, as RenameProcess and InactivationProcess
            // do.
            List<MstType> groupMsts = new List<MstType>();
            // Only items with GroupId 1 are groups. The active ones fill the group combo.
            List<EducationManagementTreeViewItem> eduMngtMstTreeViewgroupsstItemGroups = eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.GroupId == 1 && x.FeeStructureMstData.BaseData.Inactive == 0).ToList();
            foreach (EducationManagementTreeViewItem group in eduMngtMstTreeViewgroupsstItemGroups)
            {
                MstType mstType = new MstType();
                mstType.Id = group.FeeStructureMstData.BaseData.Id;
                mstType.Name = group.FeeStructureMstData.BaseData.Name;
                groupMsts.Add(mstType);
            }
            return groupMsts;
        }

        #endregion GetGroupList

        #region Amount Fee DG DeletingRow

        /// <summary>
        /// Switches the grid to FullRow selection for the deletion, then restores CellOrRowHeader
        /// and focus whether or not a row was removed. Nothing is deleted when the collection is
        /// empty or the user declines the confirmation.
        /// </summary>
        private void DeleteFeeComponentsDataGridRowData()
        {
            DataGridCellInfo cellInfo = dgFeeComponents.CurrentCell;
            dgFeeComponents.SelectionUnit = DataGridSelectionUnit.FullRow;
            //Getting Selected RowData
            if (_viewModel._feeStructuresData.FeeComponentsDataSource.Count > 0)
            {
                // The row removed is the item of the current cell. If that item is not a fee row,
                // the cast gives null and Remove finds nothing to take out.
                FeeStructureFeeComponentData selectedRowData = dgFeeComponents.CurrentCell.Item as FeeStructureFeeComponentData;
                if (msh.MessageBox(MessageType.CONFIRM, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // Deleting the only row replaces it with a fresh blank row, so the grid always
                    // keeps a row to type into.
                    if (_viewModel._feeStructuresData.FeeComponentsDataSource.Count == 1)
                    {
                        _viewModel._feeStructuresData.FeeComponentsDataSource.Remove(selectedRowData);
                        _viewModel._feeStructuresData.FeeComponentsDataSource.Add(new FeeStructureFeeComponentData());
                    }
                    else
                    {
                        _viewModel._feeStructuresData.FeeComponentsDataSource.Remove(selectedRowData);
                        // Row headers are assigned in LoadingRow, which does not run again for
                        // rows already shown. The remaining headers are therefore renumbered
                        // through the helper, using the new row count.
                        GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgFeeComponents, _viewModel._feeStructuresData.FeeComponentsDataSource.Count);
                    }
                    msh.MessageBox(MessageType.CONFIRM, "Row Deleted Successfully");
                }
            }
            dgFeeComponents.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgFeeComponents.Focus();
        }

        #endregion Amount Fee DG DeletingRow

        #region DataGridRowEditEnding Mechanism

        private void dgFeeComponents_RowEditEnding(object sender, System.Windows.Controls.DataGridRowEditEndingEventArgs e)
        {
            dgFeeComponentRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// A blank row is appended only when CanAddFeeComponentsNewRow returns false. That happens
        /// when the last row holds a component and a positive amount that no earlier row uses.
        /// While the last row is still incomplete, ending an edit adds nothing, so repeated edits
        /// do not stack blank rows.
        /// </summary>
        private void dgFeeComponentRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            if (!CanAddFeeComponentsNewRow())
            {
                _viewModel._feeStructuresData.FeeComponentsDataSource.Add(new FeeStructureFeeComponentData());
                // Moves focus to the first cell of the added row so that typing continues there.
                GarlaRex.Helpers.DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        #endregion DataGridRowEditEnding Mechanism

        #region CanAddEducationFeeNewRow

        /// <summary>
        /// Walks every row, setting each row's ErrorLabel and ToolTip, and overwrites canAdd on
        /// each pass, so the result reflects only the last row. It is false when that row is
        /// complete and is the first row with its component Id, and true otherwise. Example: with
        /// rows (Tuition, 500), (Bus, 200), (Lab, 0), the result is true because the last amount is
        /// 0. Once the last row becomes (Lab, 50), the result is false.
        /// </summary>
        private bool CanAddFeeComponentsNewRow()
        {
            bool canAdd = true;
            int i = 0;
            int masterErrorCount = 0;

            foreach (var fsData in _viewModel._feeStructuresData.FeeComponentsDataSource)
            {
                // Rows that share this row's component Id, in collection order. The row itself is
                // always included, so a count of 1 means the component is unique.
                var duplicateSubjectsList = _viewModel._feeStructuresData.FeeComponentsDataSource.Where(x => x.FeeComponent.Id.Equals(fsData.FeeComponent.Id)).ToList();

                if (fsData.FeeComponent.Id > 0 && fsData.Amount > 0 && duplicateSubjectsList.Count <= 1)
                {
                    canAdd = false;
                    fsData.ErrorLabel = "";
                    fsData.ToolTip = "";
                }
                else if (fsData.FeeComponent.Id < 0 || fsData.Amount <= 0)
                {
                    canAdd = true;
                    fsData.ErrorLabel = "*";
                    fsData.ToolTip = "Please Enter FeeComponent/Amount";
                }
                else if (duplicateSubjectsList.Count > 1)
                {
                    // dataIndex is this row's 1-based position among the rows that share its Id;
                    // the first holder is accepted and each later one is flagged. Example: for
                    // rows A(Id 5), B(Id 7), C(Id 5), both valid, the list for A is [A, C] with
                    // dataIndex 1, and for C it is 2. Only C gets "FeeComponent Already Exists".
                    int dataIndex = 0;
                    int index = 0;
                    foreach (var data in duplicateSubjectsList)
                    {
                        index++;
                        if (data == fsData)
                        {
                            dataIndex = index;
                        }
                    }
                    if (dataIndex > 1)
                    {
                        canAdd = true;
                        fsData.ErrorLabel = "*";
                        fsData.ToolTip = "FeeComponent Already Exists";
                    }
                    else
                    {
                        canAdd = false;
                        fsData.ErrorLabel = "";
                        fsData.ToolTip = "";
                    }
                }
                else if (fsData.FeeComponent.Id < 0)
                {
                    canAdd = true;
                    fsData.ErrorLabel = "*";
                    fsData.ToolTip = "Please Enter FeeComponent";
                }
                else
                {
                    canAdd = true;
                }

                i++;

                //Reset Last Row
                if (i == _viewModel._feeStructuresData.FeeComponentsDataSource.Count)
                {
                    FeeStructureFeeComponentData feIns = _viewModel._feeStructuresData.FeeComponentsDataSource[_viewModel._feeStructuresData.FeeComponentsDataSource.Count - 1];

                    if (string.IsNullOrEmpty(feIns.FeeComponent.Name))
                    {
                        feIns.ErrorLabel = "";
                        feIns.ToolTip = "";
                    }
                }

                if (fsData.ErrorLabel == "*")
                {
                    masterErrorCount++;
                }
            }
            return canAdd;
        }

        #endregion CanAddEducationFeeNewRow

        #region Education Management StudentsFee - ObjectUids

        private void dgFeeComponents_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Headers are 1-based: the row at index 0 shows "1". The event fires when a row
            // container is prepared, not when rows are removed, which is why the delete path
            // renumbers the headers itself.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion Education Management StudentsFee - ObjectUids

        #region GetMstTreeViewItemList

        /// <summary>
        /// GetMstTreeViewItemList
        /// </summary>
        /// <returns>Mst TreeView ItemList</returns>
        private List<EducationManagementTreeViewItem> GetFeeStructureTreeViewItemList()
        {
            // Asks SP_FEE_STRUCTURE for INITIAL_TREE with the master type Id, and turns each child
            // of the reply into one tree item. Any exception, including one from a malformed
            // element, is shown in a message box, and the items parsed before it are still
            // returned. An empty reply gives an empty list.
            List<EducationManagementTreeViewItem> mstTreeViewItemList = new List<EducationManagementTreeViewItem>();
            try
            {
                XElement masterElements = new XElement("Mst",
                                            new XElement("MstData",
                                                      new XAttribute("TypeId", MasterTypeId)));
                string xResult = dch.GetResultFromDataBase(SPName.SP_FEE_STRUCTURE.ToString(), masterElements, TransType.INITIAL_TREE.ToString());
                if (!string.IsNullOrEmpty(xResult))
                {
                    XElement xele = XElement.Parse(xResult);
                    foreach (XElement xmstEle in xele.Elements())
                    {
                        EducationManagementTreeViewItem item = GetFeeStructureMstTreeViewItem(xmstEle, MasterTypeId);
                        mstTreeViewItemList.Add(item);
                    }
                }
            }
            catch (Exception exc)
            {
                msh.MessageBox(MessageType.EXCEPTION, exc.Message);
            }

            return mstTreeViewItemList;
        }

        /// <summary>
        /// GetMstTreeViewItem
        /// </summary>
        /// <param name="mstXEle"></param>
        /// <param name="mstTypeId"></param>
        /// <returns>MstTreeViewItem</returns>
        public EducationManagementTreeViewItem GetFeeStructureMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            // Every attribute read here except RoleId is required. An absent one makes Attribute
            // return null and throws, and a non-numeric MstId, ParentId, Inactive or GroupId
            // throws FormatException. Header and Name both come from the Name attribute, so the
            // node text and its data match.
            EducationManagementTreeViewItem item = new EducationManagementTreeViewItem();

            #region MstData

            item.FeeStructureMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            item.FeeStructureMstData.BaseData.Name = mstXEle.Attribute("Name").Value;
            item.Header = mstXEle.Attribute("Name").Value;
            item.FeeStructureMstData.BaseData.TypeId = mstTypeId;
            item.FeeStructureMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            item.FeeStructureMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            item.FeeStructureMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            item.FeeStructureMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            // GroupId 1 marks a group and 0 an ordinary master; the control's checks compare
            // against exactly these two values.
            item.FeeStructureMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            if (mstXEle.Attribute("RoleId") != null)
                item.FeeStructureMstData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);

            #endregion MstData

            #region Additonal MstData [Data List]

            if (mstXEle.HasElements)
            {
                foreach (XElement xele in mstXEle.Elements())
                {
                    // Only a child named FeeComponent supplies fee rows and other children are
                    // ignored. If several such children exist, the last one's list replaces the
                    // earlier ones.
                    if (xele.Name.ToString() == "FeeComponent")
                    {
                        item.FeeStructureMstData.FeeComponentsDataSource = GetFeeStructureFeeComponentsDataList(xele);
                    }
                }
            }
            #endregion Additonal MstData [Data List]

            return item;
        }
        #endregion GetMstTreeViewItemList

        #region Fee Components Data List

        public ObservableCollection<FeeStructureFeeComponentData> GetFeeStructureFeeComponentsDataList(XElement xele)
        {
            ObservableCollection<FeeStructureFeeComponentData> feeComponentDs = new ObservableCollection<FeeStructureFeeComponentData>();
            foreach (XElement forXele in xele.Elements())
            {
                FeeStructureFeeComponentData feeComponent = new FeeStructureFeeComponentData();

                // The stored FeeComponentId is matched against FeeComponentsList, which the
                // constructor fills before this runs. The result for an Id not in that list
                // depends on ListHelper.
                feeComponent.FeeComponent = lh.GetCommonMstDataByGivenList(forXele.Attribute("FeeComponentId").Value, _viewModel.FeeComponentsList);
                feeComponent.Amount = Convert.ToDecimal(forXele.Attribute("Amount").Value);
                // Convert.ToDateTime parses with the current culture, so the stored DueDate text
                // must be in a form that culture accepts.
                feeComponent.DueDate = Convert.ToDateTime(forXele.Attribute("DueDate").Value);
                feeComponent.Description = forXele.Attribute("Description").Value;

                // No trailing blank row is added here; EditMasterProcess adds one when it copies
                // these rows into the form.
                feeComponentDs.Add(feeComponent);
            }
            return feeComponentDs;
        }

        #endregion Fee Components Data List

        #region Mechanism of TreeView

        /// <summary>
        /// LoadingMstTreeViewByMstTreeViewItemListMechanism
        /// </summary>
        /// <param name="treeView"></param>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView)
        {
            // Does nothing when the cache is null or empty, leaving whatever the tree already
            // shows.
            if (eduMngtMstTreeViewItemList != null && eduMngtMstTreeViewItemList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView);
            }
        }

        /// <summary>
        /// AddingMstTreeViewItemsToTreeView
        /// </summary>
        /// <param name="treeView"></param>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView)
        {
            try
            {
                // Clearing first matters because the cached items are WPF elements that may still
                // sit in an Items collection from an earlier build. Adding an element that already
                // has a logical parent throws.
                treeView.Items.Clear();

                // Roots are the items with ParentId 0. An inactive root is skipped together with
                // its whole subtree, even when its children are active.
                List<EducationManagementTreeViewItem> parentList = eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.ParentId.Equals(0L)).ToList();
                foreach (EducationManagementTreeViewItem parentItem in parentList)
                {
                    if (parentItem.FeeStructureMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);

                        List<EducationManagementTreeViewItem> childList = eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.ParentId.Equals(parentItem.FeeStructureMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList);
                        }

                        // Groups are drawn bold and ordinary masters normal; the save, group and
                        // move paths keep the same rule when they add nodes later.
                        if (parentItem.FeeStructureMstData.BaseData.GroupId == 0)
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
            catch (Exception exc)
            {
                msh.MessageBox(MessageType.EXCEPTION, exc.Message);
            }
        }

        /// <summary>
        /// AddingChildItemsToParentTreeViewItem
        /// </summary>
        /// <param name="parentItem"></param>
        /// <param name="childList"></param>
        private void AddingChildItemsToParentTreeViewItem(EducationManagementTreeViewItem parentItem, List<EducationManagementTreeViewItem> childList)
        {
            try
            {
                // Cleared before refilling for the same reason as the root: the children are
                // cached elements that may still belong to this parent from an earlier build.
                parentItem.Items.Clear();
                foreach (EducationManagementTreeViewItem item in childList)
                {
                    if (item.FeeStructureMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);

                        // The recursion runs for every active child, so each child's Items is
                        // cleared and rebuilt even when its grandChildList is empty.
                        List<EducationManagementTreeViewItem> grandChildList = eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.ParentId.Equals(item.FeeStructureMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, grandChildList);
                        }

                        if (item.FeeStructureMstData.BaseData.GroupId == 0)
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
            catch (Exception exc)
            {
                msh.MessageBox(MessageType.EXCEPTION, exc.Message);
            }
        }

        #endregion Mechanism of TreeView

        #region Save Master

        public int MasterTypeId
        {
            get { return masterId; }
            set { masterId = value; }
        }

        /// <summary>
        /// SaveMaster,It Is Interface Method
        /// </summary>
        public int SaveMaster()
        {
            return SaveMechanism();
        }

        /// <summary>
        /// SaveMechanism
        /// </summary>
        public virtual int SaveMechanism()
        {

            // Always returns 1, whether validation fails, the save is refused or it succeeds; the
            // outcome reaches the user only through message boxes. editMode is cleared before
            // UpdateProcessForTheEditedMst runs.
            if (EnteredDataIsValid())
            {
                if (!editMode)
                {
                    SaveProcessForTheNewlyCreatedMst();
                }
                else
                {
                    editMode = false;
                    UpdateProcessForTheEditedMst();
                }
            }
            
          return 1;

        }

        /// <summary>
        /// SaveProcessForTheNewlyCreatedMst
        /// </summary>
        protected virtual void SaveProcessForTheNewlyCreatedMst()
        {
            // The group chosen in the combo becomes the parent; with no group chosen, the new
            // master gets ParentId 0 and becomes a root.
            long parentId = 0;
            if (_viewModel._feeStructuresData.GroupData.Id > 0)
            {
                parentId = _viewModel._feeStructuresData.GroupData.Id;
            }

            // This Id is sent with the save. The new tree item takes its Id from the stored
            // procedure's reply, not from this value.
            _viewModel._feeStructuresData.BaseData.Id = ch.GetMasterId();
            _viewModel._feeStructuresData.BaseData.ParentId = parentId;
            _viewModel._feeStructuresData.BaseData.TypeId = MasterTypeId;

            XElement saveMasterEle = _viewModel.SaveMasterAndFeeComponentsXElementData();
            // The reply is read as a number. A positive value is the new master's Id, 0 leads to
            // the duplicate lookup below, and anything else, including an empty or non-numeric
            // reply, is reported as invalid input.
            string xResult = dch.GetResultFromDataBase(SPName.SP_FEE_STRUCTURE.ToString(), saveMasterEle, TransType.SAVE_FEE_STRUCTURE_INITIAL.ToString());

            long rValue;
            bool bResult = long.TryParse(xResult, out rValue);
            if (bResult && rValue > 0)
            {
                //Creating MstTreeViewItem
                EducationManagementTreeViewItem mstTreeViewItem = new EducationManagementTreeViewItem();
                mstTreeViewItem.FeeStructureMstData.BaseData.Id = rValue;
                mstTreeViewItem.FeeStructureMstData.BaseData.Name = _viewModel._feeStructuresData.BaseData.Name.Trim();
                mstTreeViewItem.Header = _viewModel._feeStructuresData.BaseData.Name.Trim();
                mstTreeViewItem.FeeStructureMstData.BaseData.TypeId = MasterTypeId;
                mstTreeViewItem.FeeStructureMstData.BaseData.ParentId = parentId;
                mstTreeViewItem.FeeStructureMstData.BaseData.Code = _viewModel._feeStructuresData.BaseData.Code.Trim();
                mstTreeViewItem.FeeStructureMstData.BaseData.Description = _viewModel._feeStructuresData.BaseData.Description.Trim();
                mstTreeViewItem.FeeStructureMstData.BaseData.GroupId = _viewModel._feeStructuresData.BaseData.GroupId;
                mstTreeViewItem.FeeStructureMstData.BaseData.RoleId = _viewModel._feeStructuresData.BaseData.RoleId;
                if (_viewModel._feeStructuresData.FeeComponentsDataSource.Count > 0)
                {
                    // Copies every row but the last, which is the grid's trailing blank entry row.
                    // Example: two filled rows plus the blank one give Count 3, so rows 1 and 2
                    // are copied while i is 1 and 2, and row 3 is skipped at i = 3.
                    int i = 0;
                    foreach (var item in _viewModel._feeStructuresData.FeeComponentsDataSource)
                    {
                        i++;
                        if (i < _viewModel._feeStructuresData.FeeComponentsDataSource.Count)
                            mstTreeViewItem.FeeStructureMstData.FeeComponentsDataSource.Add(item);
                    }
                }

                // The new item joins the cache before its parent is looked up, so later searches,
                // moves and rebuilds include it.
                eduMngtMstTreeViewItemList.Add(mstTreeViewItem);
                if (_viewModel._feeStructuresData.GroupData.Id > 0)
                {
                    // The chosen group must be in the cache. Otherwise indexing [0] throws
                    // ArgumentOutOfRangeException, which this method does not catch.
                    EducationManagementTreeViewItem parentItem = eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.Id.Equals(_viewModel._feeStructuresData.GroupData.Id)).ToList()[0];
                    parentItem.Items.Add(mstTreeViewItem);
                    // A new group also joins GroupList and the combo is rebound. Assigning the
                    // same list again would not count as a change, so ItemsSource is set to null
                    // first.
                    if (mstTreeViewItem.FeeStructureMstData.BaseData.GroupId == 1)
                    {
                        mstTreeViewItem.FontWeight = FontWeights.Bold;
                        MstType groupMst = new MstType();
                        groupMst.Id = rValue;
                        groupMst.Name = mstTreeViewItem.FeeStructureMstData.BaseData.Name;
                        _viewModel.GroupList.Add(groupMst);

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
                    mstTreeViewItem.FontWeight = FontWeights.Normal;
                    masterTreeView.Items.Add(mstTreeViewItem);
                }
                msh.MessageBox(MessageType.CONFIRM, "Master Created Successfully.");
                mstTreeViewItem.IsSelected = false;

                ClearAllControls();
            }
            else if (bResult && rValue == 0)
            {
                // A reply of 0 sends the same element to SP_MASTER with DUP_CHECK_AND_MASTER_ID.
                // rValue then holds the MstId of the last returned element; no message is shown
                // and the form keeps its values.
                string refResult = dch.GetResultFromDataBase(SPName.SP_MASTER.ToString(), saveMasterEle, TransType.DUP_CHECK_AND_MASTER_ID.ToString());
                if (!string.IsNullOrEmpty(refResult))
                {
                    XElement xele = XElement.Parse(refResult);
                    foreach (XElement forXele in xele.Elements())
                    {
                        rValue = Convert.ToInt32(forXele.Attribute("MstId").Value);
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.CONFIRM, "Enter Data Is Invalid.");
                txtName.Focus();
            }
        }

        /// <summary>
        /// ClearAllControls
        /// </summary>
        public void ClearAllControls()
        {
            // Same reset as RefreshProcess, except that editMode is left as it is.
            ClearAndFocus();
            _viewModel._feeStructuresData.GroupData = null;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
        }

        /// <summary>
        /// ClearAndFocus
        /// </summary>
        public void ClearAndFocus()
        {
            // Re-enables the group combo after the view model values are cleared;
            // EditMasterProcess relies on this running before it fills the form.
            _viewModel.ClearingValues();
            txtName.Focus();
            comboGroup.IsEnabled = true;
        }

        /// <summary>
        /// UpdateProcessForTheEditedMst
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                // Finds the cached item by the form's Id. If none matches, indexing [0] throws,
                // the catch below shows the message, and the cache stays unchanged.
                EducationManagementTreeViewItem editedItem = eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.Id.Equals(_viewModel._feeStructuresData.BaseData.Id)).ToList()[0];

                // A group keeps its cached parent; any other master takes the group chosen in the
                // combo as its parent.
                if (editedItem.FeeStructureMstData.BaseData.GroupId == 1)
                {
                    _viewModel._feeStructuresData.BaseData.ParentId = editedItem.FeeStructureMstData.BaseData.ParentId;
                }
                else
                {
                    _viewModel._feeStructuresData.BaseData.ParentId = _viewModel._feeStructuresData.GroupData.Id;
                }

                XElement xEle = _viewModel.SaveMasterAndFeeComponentsXElementData();
                string xResult = dch.GetResultFromDataBase(SPName.SP_FEE_STRUCTURE.ToString(), xEle, TransType.UPDATE_MASTER.ToString());
                // An empty reply means success. Any other reply leaves the cache and tree
                // untouched and shows no message.
                if (string.IsNullOrEmpty(xResult))
                {
                    editedItem.Header = _viewModel._feeStructuresData.BaseData.Name.Trim();
                    editedItem.FeeStructureMstData.BaseData.Name = _viewModel._feeStructuresData.BaseData.Name.Trim();
                    editedItem.FeeStructureMstData.BaseData.Code = _viewModel._feeStructuresData.BaseData.Code.Trim();
                    editedItem.FeeStructureMstData.BaseData.Description = _viewModel._feeStructuresData.BaseData.Description.Trim();
                    editedItem.FeeStructureMstData.BaseData.GroupId = _viewModel._feeStructuresData.BaseData.GroupId;
                    editedItem.FeeStructureMstData.BaseData.RoleId = _viewModel._feeStructuresData.BaseData.RoleId;
                    editedItem.FeeStructureMstData.FeeComponentsDataSource.Clear();

                    // The cached ParentId still holds the old parent here, so this comparison
                    // detects a change of group. The node is then detached from the old parent, or
                    // from the root when no cached item has that Id, and attached under the new
                    // parent.
                    if (!(editedItem.FeeStructureMstData.BaseData.ParentId == _viewModel._feeStructuresData.BaseData.ParentId))
                    {
                        List<EducationManagementTreeViewItem> oldParentItemList = eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.Id.Equals(editedItem.FeeStructureMstData.BaseData.ParentId)).ToList();
                        if (oldParentItemList.Count > 0)
                        {
                            oldParentItemList[0].Items.Remove(editedItem);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(editedItem);
                        }

                        List<EducationManagementTreeViewItem> newParentItemList = eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.Id.Equals(_viewModel._feeStructuresData.BaseData.ParentId)).ToList();
                        if (newParentItemList.Count > 0)
                        {
                            newParentItemList[0].Items.Add(editedItem);
                        }
                        else if (_viewModel._feeStructuresData.BaseData.Group.Id == 0)
                        {
                            masterTreeView.Items.Add(editedItem);
                        }
                    }
                    
                    // The cached ParentId is updated only now, after the tree move above has used
                    // its old value.
                    if (!(editedItem.FeeStructureMstData.BaseData.GroupId == 1))
                    {
                        editedItem.FeeStructureMstData.BaseData.ParentId = _viewModel._feeStructuresData.GroupData.Id;
                    }
                    
                    // Same trailing-row rule as the create path: every row except the last blank
                    // entry row replaces the cached fee rows.
                    if (_viewModel._feeStructuresData.FeeComponentsDataSource.Count > 0)
                    {
                        int i = 0;
                        foreach (var item in _viewModel._feeStructuresData.FeeComponentsDataSource)
                        {
                            i++;
                            if (i < _viewModel._feeStructuresData.FeeComponentsDataSource.Count)
                                editedItem.FeeStructureMstData.FeeComponentsDataSource.Add(item);
                        }
                    }

                    msh.MessageBox(MessageType.CONFIRM, "Master Updated Successfully.");
                    editMode = false;

                    editedItem.IsSelected = false;

                    ClearAllControls();
                }
            }
            catch (Exception exc)
            {
                msh.MessageBox(MessageType.EXCEPTION, exc.Message);
            }
        }

        /// <summary>
        /// EnteredDataIsValid
        /// </summary>
        /// <returns>Return EnteredDataIsValid</returns>
        private bool EnteredDataIsValid()
        {
            try
            {
                // Accepts an ordinary master (GroupId 0) only when a group is chosen and the name
                // is not already used, and a group (GroupId 1) only when its name is unused. Any
                // other GroupId falls through to false without a message. A null Name throws on
                // Trim and ends in the catch, which also returns false.
                if (!string.IsNullOrEmpty(_viewModel._feeStructuresData.BaseData.Name.Trim()))
                {
                    if (_viewModel._feeStructuresData.BaseData.GroupId == 0)
                    {
                        if (_viewModel._feeStructuresData.GroupData.Id > 0)
                        {
                            if (MasterExists())
                            {
                                txtName.Focus();
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.CONFIRM, "Select Group");
                            comboGroup.Focus();
                            return false;
                        }
                    }
                    else if (_viewModel._feeStructuresData.BaseData.GroupId == 1)
                    {
                        // A duplicate name only refocuses the name box here; any message about it
                        // would come from MstHelper.
                        if (MasterExists())
                        {
                            txtName.Focus();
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
                    msh.MessageBox(MessageType.CONFIRM, "Name Should not be Empty.");
                    txtName.Focus();
                }
            }
            catch (Exception exc)
            {
                msh.MessageBox(MessageType.EXCEPTION, exc.Message);
            }
            return false;
        }

        /// <summary>
        /// MasterExists
        /// </summary>
        /// <returns></returns>
        private bool MasterExists()
        {
            // Checks the form's name and type. editMode and the current Id are passed as well;
            // RenameProcess makes the same call with true and the renamed item's Id.
            MstHelper mh = new MstHelper();
            return mh.DuplicateMasterExists(_viewModel._feeStructuresData.BaseData.Name, _viewModel._feeStructuresData.BaseData.TypeId, editMode, _viewModel._feeStructuresData.BaseData.Id);
        }

        #endregion Save Master

        #region ShowInactiveMaster

        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        /// <summary>
        /// ShowInactiveMastersProcess
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                // The form is reset and edit mode cleared before the inactive list is fetched.
                RefreshProcess();
                XElement xele = new XElement("MstData",
                                             new XElement("Mst",
                                                          new XAttribute("TypeId", MasterTypeId)));
                // Requests INACTIVE_LIST for this master type; an empty reply means there is
                // nothing to reactivate.
                string xResult = dch.GetResultFromDataBase(SPName.SP_MASTER.ToString(), xele, TransType.INACTIVE_LIST.ToString());
                if (!string.IsNullOrEmpty(xResult))
                {
                    XElement xeleResult = XElement.Parse(xResult);
                    ShowInactiveMastersWindow w = new ShowInactiveMastersWindow(xeleResult, MasterTypeId);
                    w.cwin.ShowDialog();
                    // inactiveClicked means the user chose masters to restore, and those items are
                    // sent with ACTIVE. Only an empty reply marks the cached items active,
                    // rebuilds the tree from the cache and recomputes the group list, so restored
                    // groups reappear in the combo.
                    if (w.inactiveClicked)
                    {
                        //Getting BaseMstTreeViewItemList List
                        List<BaseMstTreeViewItem> baseMstItemList = w.BaseMstTreeViewItemList;

                        if (baseMstItemList != null && baseMstItemList.Count > 0)
                        {
                            XElement saveEle = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(baseMstItemList);
                            string checkResult = dch.GetResultFromDataBase(SPName.SP_MASTER.ToString(), saveEle, TransType.ACTIVE.ToString());
                            if (string.IsNullOrEmpty(checkResult))
                            {
                                foreach (var item in baseMstItemList)
                                {
                                    // Each restored Id must be in the cache. Otherwise [0] throws,
                                    // the catch reports it, and the rebuild below is skipped.
                                    eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].FeeStructureMstData.BaseData.Inactive = 0;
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
                        // The dialog was closed with OK without restoring anything, so the whole
                        // process runs again and reopens it.
                        if (w.cwin.OKClicked)
                        {
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.CONFIRM, "There is no Inactive Masters");
                }
            }
            catch (Exception exc)
            {
                msh.MessageBox(MessageType.EXCEPTION, exc.Message);
            }
        }

        #endregion ShowInactiveMaster

        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            EditMasterProcess();
        }

        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }

        #region EditMaster

        /// <summary>
        /// EditMasterProcess
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    // The form is cleared before editMode is set and before the selected item's
                    // values are filled in.
                    ClearAndFocus();
                    editMode = true;

                    EducationManagementTreeViewItem selectedItem = masterTreeView.SelectedItem as EducationManagementTreeViewItem;
                    // Ordinary masters are edited in the form. Groups go to the group dialog, with
                    // editMode already true so that it updates rather than creates.
                    if (selectedItem.FeeStructureMstData.BaseData.GroupId == 0)
                    {
                        lblGroupMandatory.Text = "*";
                        comboGroup.IsEnabled = true;
                        lblMessage.Text = "Edit Master";
                        long selectedId = selectedItem.FeeStructureMstData.BaseData.Id;

                        _viewModel._feeStructuresData.BaseData.Id = selectedItem.FeeStructureMstData.BaseData.Id;
                        _viewModel._feeStructuresData.BaseData.TypeId = selectedItem.FeeStructureMstData.BaseData.TypeId;
                        _viewModel._feeStructuresData.BaseData.Name = selectedItem.FeeStructureMstData.BaseData.Name;
                        _viewModel._feeStructuresData.BaseData.Code = selectedItem.FeeStructureMstData.BaseData.Code;
                        _viewModel._feeStructuresData.BaseData.Description = selectedItem.FeeStructureMstData.BaseData.Description;
                        _viewModel._feeStructuresData.BaseData.GroupId = selectedItem.FeeStructureMstData.BaseData.GroupId;

                        _viewModel._feeStructuresData.FeeComponentsDataSource.Clear();
                        if (selectedItem.FeeStructureMstData.FeeComponentsDataSource.Count > 0)
                        {
                            // Rows are copied into new objects, so grid edits leave the cached
                            // rows alone until a successful update replaces them. Both branches
                            // end with one blank row for new input.
                            foreach (var item in selectedItem.FeeStructureMstData.FeeComponentsDataSource)
                            {
                                FeeStructureFeeComponentData fee = new FeeStructureFeeComponentData();
                                fee.FeeComponent = item.FeeComponent;
                                fee.Amount = item.Amount;
                                fee.DueDate = item.DueDate;
                                fee.Description = item.Description;

                                _viewModel._feeStructuresData.FeeComponentsDataSource.Add(fee);
                            }

                            _viewModel._feeStructuresData.FeeComponentsDataSource.Add(new FeeStructureFeeComponentData());
                        }
                        else
                        {
                            _viewModel._feeStructuresData.FeeComponentsDataSource.Add(new FeeStructureFeeComponentData());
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
                msh.MessageBox(MessageType.EXCEPTION, ex.Message);
            }
        }

        #endregion EditMaster

        #region InactiveMaster

        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                // Only a node without children can be made inactive, so a group that still shows
                // masters under it is refused.
                if (!selectedItem.HasItems)
                {
                    if (msh.MessageBox(MessageType.CONFIRM, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        // The form is reset before the status request, so no pending edit refers
                        // to the item being made inactive.
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.CONFIRM, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(MessageType.CONFIRM, "Please Select the Master");
            }
        }

        /// <summary>
        /// InactivationProcess
        /// </summary>
        /// <param name="selectedItem"></param>
        private void InactivationProcess(EducationManagementTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem.FeeStructureMstData.BaseData.Id;
                XElement eduElement = new XElement("Mst",
                                        new XElement("MstData",
                                              new XAttribute("MstId", mstId)));

                // An empty reply from STATUS means success. The item is then marked inactive and
                // its node removed from the tree, but it stays in the cache, so search and
                // reactivation can still find it.
                string xResult = dch.GetResultFromDataBase(SPName.SP_MASTER.ToString(), eduElement, TransType.STATUS.ToString());

                if (string.IsNullOrEmpty(xResult))
                {
                    selectedItem.FeeStructureMstData.BaseData.Inactive = 1;

                    if (selectedItem.FeeStructureMstData.BaseData.GroupId == 1)
                    {
                        // A group is also removed from GroupList. The lookup expects it there and
                        // throws otherwise; the catch below then reports the error.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.FeeStructureMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }

                    // ParentId greater than 0 means the node sits under another node, which is
                    // reached through its WPF Parent; otherwise the node is a root of the tree.
                    if (selectedItem.FeeStructureMstData.BaseData.ParentId > 0)
                    {
                        EducationManagementTreeViewItem parentItem = (EducationManagementTreeViewItem)(selectedItem).Parent;
                        parentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                }
            }
            catch (Exception exc)
            {
                msh.MessageBox(MessageType.EXCEPTION, exc.Message);
            }
        }

        #endregion InactiveMaster

        #region RefreshMaster

        private void RefreshProcess()
        {
            // Resets the form to its create-new state and leaves edit mode. Unlike Refresh, it
            // does not rebuild the tree.
            ClearAndFocus();
            editMode = false;
            _viewModel._feeStructuresData.GroupData = null;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
        }

        #endregion  RefreshMaster

        #region RenameMaster

        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }

        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    RefreshProcess();
                    // The selected node is read after RefreshProcess, which clears the form but
                    // not the tree selection.
                    EducationManagementTreeViewItem renamebleItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    RenameMastersWindow w = new RenameMastersWindow();

                    long mstId = renamebleItem.FeeStructureMstData.BaseData.Id;
                    // The current name in the dialog comes from the node's Header, which the code
                    // keeps equal to BaseData.Name.
                    string oldMstName = (((EducationManagementTreeViewItem)masterTreeView.SelectedItem).Header).ToString();

                    w.txtCurrentName.Text = oldMstName.Trim();
                    w.cwin.ShowDialog();
                    if (w.renameClicked)
                    {
                        // The duplicate check runs with edit mode true and the item's own Id. When
                        // a duplicate is found, nothing is sent and no message is shown here.
                        if (!new MstHelper().DuplicateMasterExists(w.NewName, renamebleItem.FeeStructureMstData.BaseData.TypeId, true, renamebleItem.FeeStructureMstData.BaseData.Id))
                        {
                            string xResult = RenameDataProcess(mstId, w.NewName);
                            if (string.IsNullOrEmpty(xResult))
                            {
                                renamebleItem.Header = w.NewName;
                                renamebleItem.FeeStructureMstData.BaseData.Name = w.NewName;

                                // A renamed group is also renamed in GroupList, whose entries are
                                // separate copies, and the combo is rebound to show the new name.
                                if (renamebleItem.FeeStructureMstData.BaseData.GroupId == 1)
                                {
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.FeeStructureMstData.BaseData.Id)).ToList()[0].Name = w.NewName;
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }
                    }
                    else
                    {
                        // OK without a rename restarts the whole process, which reopens the
                        // dialog.
                        if (w.cwin.OKClicked)
                        {
                            RenameProcess();
                        }
                    }
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(MessageType.CONFIRM, "Please Select the Master");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.EXCEPTION, ex.Message);
            }
        }

        private string RenameDataProcess(long mstId, string newName)
        {
            // Returns the stored procedure's raw reply; the caller treats an empty string as
            // success.
            XElement eduElement = new XElement("Mst",
                                     new XElement("MstData",
                                          new XAttribute("MstId", mstId),
                                          new XAttribute("Name", newName)));

            return dch.GetResultFromDataBase(SPName.SP_MASTER.ToString(), eduElement, TransType.RENAME.ToString());
        }

        #endregion RenameMaster

        #region Move Master

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        /// <summary>
        /// MoveMasterProcess
        /// </summary>
        private void MoveMasterProcess()
        {
            // Builds the list of allowed new parents for the selected node. It starts with each
            // root node and the groups nested under root groups, plus a root entry for a nested
            // group. The current parent and the node itself are then removed. Example: with roots
            // G1 (group G2 under it) and G3, moving master M from G2, the list is G2, G1, G3, and
            // removing G2 leaves G1 and G3.
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();
                BaseMstTreeViewItem defaultItem = new BaseMstTreeViewItem(0, "Add this Master as a direct Parent");
                List<BaseMstTreeViewItem> treeItemList = new List<BaseMstTreeViewItem>();

                EducationManagementTreeViewItem moveMasterItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                long mstId = moveMasterItem.FeeStructureMstData.BaseData.Id;

                string oldParentItemName = string.Empty;

                foreach (EducationManagementTreeViewItem item in masterTreeView.Items)
                {
                    if (item.FeeStructureMstData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, treeItemList);
                        }
                    }

                    // Each root node is offered after its nested groups, whether or not it is a
                    // group itself.
                    BaseMstTreeViewItem aItem = new BaseMstTreeViewItem(0, string.Empty);
                    aItem.BaseData = item.FeeStructureMstData.BaseData;
                    treeItemList.Add(aItem);
                }

                //For Removing Selected Item From the List
                if (moveMasterItem.FeeStructureMstData.BaseData.ParentId > 0)
                {
                    // Only a group that already has a parent is offered the root entry; an
                    // ordinary master is not.
                    if (moveMasterItem.FeeStructureMstData.BaseData.GroupId == 1)
                    {
                        treeItemList.Add(defaultItem);
                    }

                    // A node with ParentId greater than 0 is treated as sitting under another
                    // node, whose name is shown as the current parent. For a root, this name stays
                    // empty, which the move step later reads as "detach from the root".
                    oldParentItemName = ((EducationManagementTreeViewItem)(moveMasterItem).Parent).FeeStructureMstData.BaseData.Name;
                    EducationManagementTreeViewItem parentItem = (EducationManagementTreeViewItem)moveMasterItem.Parent;
                    List<BaseMstTreeViewItem> removableItemList = treeItemList.Where(x => x.BaseData.Id.Equals(parentItem.FeeStructureMstData.BaseData.Id)).ToList();
                    if (removableItemList.Count > 0)
                    {
                        treeItemList.Remove(removableItemList[0]);
                    }
                }

                //For Removing Selected Item From the List
                List<BaseMstTreeViewItem> moveableItemList = treeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.FeeStructureMstData.BaseData.Id)).ToList();
                // The node itself is taken out last, so it cannot be chosen as its own new parent.
                if (moveableItemList.Count > 0)
                {
                    treeItemList.Remove(moveableItemList[0]);
                }

                MoveMastersWindow w = new MoveMastersWindow(treeItemList);
                w.txtMasterName.Text = moveMasterItem.FeeStructureMstData.BaseData.Name;
                w.txtCurrentParent.Text = oldParentItemName;

                w.cwin.ShowDialog();
                if (w.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = w.NewParentBaseMstTreeItem;
                    // The chosen entry is matched to a cached node by Id. When none matches, a new
                    // empty item is passed, and its Id decides where the node is placed.
                    List<EducationManagementTreeViewItem> itemList = eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    EducationManagementTreeViewItem newParentTreeViewItem = new EducationManagementTreeViewItem();
                    if (itemList.Count > 0)
                    {
                        newParentTreeViewItem = itemList[0];
                    }

                    // The root entry and a real parent both lead to the same move call.
                    if (newParentItem.BaseData.Name == defaultItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(mstId, oldParentItemName, newParentTreeViewItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(mstId, oldParentItemName, newParentTreeViewItem);
                    }
                }
                else
                {
                    if (w.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }

                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.CONFIRM, "Please Select the Master");
            }
        }

        /// <summary>
        /// AddingMstTreeItemToMstTreeItemList
        /// </summary>
        /// <param name="item"></param>
        /// <param name="mstTreeItemList"></param>
        private void AddingMstTreeItemToMstTreeItemList(EducationManagementTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            // Recursively collects the groups under item, depth first, adding each group after its
            // own nested groups. A group directly under the node being moved is skipped together
            // with its subtree, so a group cannot be moved beneath one of its own child groups.
            // Ordinary masters are not collected here.
            EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (EducationManagementTreeViewItem treeItem in item.Items)
                {
                    if (treeItem.FeeStructureMstData.BaseData.GroupId == 1)
                    {
                        if (!(treeItem.FeeStructureMstData.BaseData.ParentId == selectedItem.FeeStructureMstData.BaseData.Id))
                        {
                            AddingMstTreeItemToMstTreeItemList(treeItem, mstTreeItemList);
                            BaseMstTreeViewItem aItem = new BaseMstTreeViewItem(0, string.Empty);
                            aItem.BaseData = treeItem.FeeStructureMstData.BaseData;
                            mstTreeItemList.Add(aItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// MovingMasterToTheNewSelectedParent
        /// </summary>
        /// <param name="mstId"></param>
        /// <param name="oldParentName"></param>
        /// <param name="newParentTreeItem"></param>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, EducationManagementTreeViewItem newParentTreeItem)
        {
            try
            {
                // Sends MOVE with the node's Id and the new parent's Id. On an empty reply, the
                // selected node is detached from its old place and attached under the new parent,
                // or at the root when the new parent's Id is 0. This depends on
                // masterTreeView.SelectedItem still being the node chosen in MoveMasterProcess.
                XElement eduElement = new XElement("Mst",
                                            new XElement("MstData",
                                                    new XAttribute("MstId", mstId),
                                                         new XAttribute("ParentId", newParentTreeItem.FeeStructureMstData.BaseData.Id)));

                string xResult = dch.GetResultFromDataBase(SPName.SP_MASTER.ToString(), eduElement, TransType.MOVE.ToString());
                if (string.IsNullOrEmpty(xResult))
                {
                    EducationManagementTreeViewItem movedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    // An empty old parent name means the node was a root, so it is removed from
                    // the tree's own Items.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {

                        EducationManagementTreeViewItem oldParentItem = (EducationManagementTreeViewItem)(movedItem).Parent;
                        oldParentItem.Items.Remove(movedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(movedItem);
                    }

                    // The cached item is the moved node itself, so setting its ParentId keeps
                    // later rebuilds, searches and moves in line with its new place.
                    eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.Id.Equals(mstId)).ToList()[0].FeeStructureMstData.BaseData.ParentId = newParentTreeItem.FeeStructureMstData.BaseData.Id;
                    if (!(newParentTreeItem.FeeStructureMstData.BaseData.Id == 0))
                    {
                        eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.Id.Equals(mstId)).ToList()[0].FeeStructureMstData.BaseData.ParentId = newParentTreeItem.FeeStructureMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(movedItem);
                    }
                    else
                    {
                        eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.Id.Equals(mstId)).ToList()[0].FeeStructureMstData.BaseData.ParentId = newParentTreeItem.FeeStructureMstData.BaseData.Id;
                        masterTreeView.Items.Add(movedItem);
                    }
                }
            }
            catch (Exception exc)
            {
                msh.MessageBox(MessageType.EXCEPTION, exc.Message);
            }
        }

        #endregion Move Master

        #region Fee Components Data

        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteFeeComponentsDataGridRowData();
        }

        #endregion Fee Components Data

        #region  New Group MenuItem

        public void CreateGroup()
        {
            // Starts a new group with no suggested parent: the selection is cleared before
            // GroupCreationORUpdationProcess reads it.
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }

        public void CreateMaster()
        {
            // Same reset as CreateGroup, but leaves the form ready for a new ordinary master
            // instead of opening the group dialog.
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }

        public void CreateNewGroup()
        {
            // Unlike CreateGroup, keeps the selection, so the selected node becomes the suggested
            // parent group, both in the combo text and in the group dialog.
            ClearAndFocus();
            editMode = false;
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.FeeStructureMstData.BaseData.Name;
            }
            GroupCreationORUpdationProcess();
        }
      
        public void CreateNewMaster()
        {
            // Prepares the form for a new ordinary master and puts the selected node's name into
            // the group combo's text.
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.FeeStructureMstData.BaseData.Name;
            }
        }
     
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                // The context menu is set up for a group or a master according to the selected
                // node's GroupId; with nothing selected, its items are collapsed.
                contextMenuTreeView.Visibility = Visibility.Visible;
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                if (selectedItem.FeeStructureMstData.BaseData.GroupId == 1)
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
        /// TreeView MouseLeftButtonDown
        /// ** When you click any TreeView Item, That TreeView Item Group Will Be Shown In The Combo Box **
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                // The combo selection is cleared first, so no earlier group stays selected when
                // the node's parent is not in GroupList.
                comboGroup.SelectedIndex = -1;
                if (selectedItem.FeeStructureMstData.BaseData.GroupId == 1)
                {
                    // Groups and masters alike look up their parent's Id in GroupList. When no
                    // entry matches, as for a root node, GroupData is left unchanged.
                    var parentGroup = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.FeeStructureMstData.BaseData.ParentId)).ToList();
                    if (parentGroup.Count > 0)
                    {
                        _viewModel._feeStructuresData.GroupData = parentGroup[0];
                    }
                }
                else
                {
                    long parentId = selectedItem.FeeStructureMstData.BaseData.ParentId;
                    var parentGroup = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (parentGroup.Count > 0)
                    {
                        _viewModel._feeStructuresData.GroupData = parentGroup[0];
                    }
                }
            }
        }

        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        #endregion  New Group MenuItem

        /// <summary>
        /// refreshMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Rebuilds the tree from the cache only. Nothing is reloaded from the database, so the
            // tree shows the active cached items in their cached hierarchy.
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
        }

        /// <summary>
        /// Refresh
        /// </summary>
        public void Refresh()
        {
            // Same as the refresh menu item: resets the form, then rebuilds the tree from the
            // cache.
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
        }

        /// <summary>
        /// SaveConfiguration
        /// </summary>
        /// <returns></returns>
        public bool SaveConfiguration()
        {
            return true;
        }

        /// <summary>
        /// Group Creation OR Updation Process
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            // In edit mode, the selected group goes to the group dialog for update. Otherwise a
            // new group is created, with the selected node's entry in GroupList offered as its
            // parent. Results are read from c straight after it is constructed. The tree and
            // GroupList change only when both OKClicked and isSaveOrUpdate are true.
            if (editMode)
            {
                EducationManagementTreeViewItem EditMenuItem = masterTreeView.SelectedItem as EducationManagementTreeViewItem;
                if (EditMenuItem != null)
                {
                    GarlaRex.Masters.CommonGroupMasterUC c = new GarlaRex.Masters.CommonGroupMasterUC(masterId, _viewModel.GroupList, editMode, new MstType(), EditMenuItem.FeeStructureMstData.BaseData);
                    if (c.win.OKClicked)
                    {
                        if (c.isSaveOrUpdate)
                        {
                            EditMenuItem.Header = c._commonMstData.Name.Trim();
                            EditMenuItem.FeeStructureMstData.BaseData.Name = c._commonMstData.Name.Trim();
                            EditMenuItem.FeeStructureMstData.BaseData.Code = c._commonMstData.Code.Trim();
                            EditMenuItem.FeeStructureMstData.BaseData.Description = c._commonMstData.Description.Trim();
                            EditMenuItem.FeeStructureMstData.BaseData.TypeId = c._commonMstData.TypeId;
                            EditMenuItem.FeeStructureMstData.BaseData.RoleId = c._commonMstData.RoleId;
                            // Group is copied only when the item's cached GroupId is not 1. This
                            // check runs before the next line overwrites GroupId from the dialog.
                            if (!(EditMenuItem.FeeStructureMstData.BaseData.GroupId == 1))
                            {
                                EditMenuItem.FeeStructureMstData.BaseData.Group = c._commonMstData.Group;
                            }
                            EditMenuItem.FeeStructureMstData.BaseData.GroupId = c._commonMstData.GroupId;

                            // The edited item must be in GroupList; otherwise the lookup throws
                            // and the exception reaches the caller, since this method has no
                            // catch.
                            _viewModel.GroupList.Where(x => x.Id.Equals(EditMenuItem.FeeStructureMstData.BaseData.Id)).ToList()[0].Name = EditMenuItem.FeeStructureMstData.BaseData.Name;
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;


                        }
                    }
                }
                // editMode is cleared even when the dialog is cancelled, so the next save from the
                // form creates a master.
                editMode = false;
            }
            else
            {
                CommonMstData mstDta = new CommonMstData();
                if (masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem mstTreeViewItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    // The selected node's Id is looked up in GroupList; only a selected active
                    // group has an entry there.
                    mstDta.Group = new ListHelper().GetMstTypeDataByGivenList(mstTreeViewItem.FeeStructureMstData.BaseData.Id, _viewModel.GroupList);
                }


                GarlaRex.Masters.CommonGroupMasterUC c = new GarlaRex.Masters.CommonGroupMasterUC(masterId, _viewModel.GroupList, editMode, mstDta.Group, new CommonMstData());
                if (c.win.OKClicked)
                {
                    if (c.isSaveOrUpdate)
                    {
                        EducationManagementTreeViewItem mstTreeViewItem = new EducationManagementTreeViewItem();
                        mstTreeViewItem.FeeStructureMstData.BaseData.Id = c._commonMstData.Id;
                        mstTreeViewItem.FeeStructureMstData.BaseData.Name = c._commonMstData.Name.Trim();
                        mstTreeViewItem.Header = c._commonMstData.Name.Trim();
                        mstTreeViewItem.FeeStructureMstData.BaseData.ParentId = c._commonMstData.ParentId;
                        mstTreeViewItem.FeeStructureMstData.BaseData.Code = c._commonMstData.Code.Trim();
                        mstTreeViewItem.FeeStructureMstData.BaseData.Description = c._commonMstData.Description.Trim();
                        mstTreeViewItem.FeeStructureMstData.BaseData.GroupId = c._commonMstData.GroupId;
                        mstTreeViewItem.FeeStructureMstData.BaseData.TypeId = c._commonMstData.TypeId;
                        mstTreeViewItem.FeeStructureMstData.BaseData.RoleId = c._commonMstData.RoleId;

                        // The new group joins the cache first, so the parent lookup, later
                        // searches and rebuilds all include it.
                        eduMngtMstTreeViewItemList.Add(mstTreeViewItem);
                        mstTreeViewItem.FontWeight = FontWeights.Bold;
                        // A parent group Id greater than 0 puts the new group under that cached
                        // node, and nothing is added to the tree if the node is not in the cache.
                        // An Id of 0 makes the new group a root.
                        if (c._commonMstData.Group.Id > 0)
                        {
                            List<EducationManagementTreeViewItem> parentItemList = eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.Id.Equals(c._commonMstData.Group.Id)).ToList();
                            if (parentItemList != null && parentItemList.Count > 0)
                            {
                                EducationManagementTreeViewItem parentItem = parentItemList[0];
                                parentItem.Items.Add(mstTreeViewItem);
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(mstTreeViewItem);
                        }

                        MstType groupMst = new MstType();
                        groupMst.Id = c._commonMstData.Id;
                        groupMst.Name = c._commonMstData.Name;
                        // The new group is appended to GroupList so it can be chosen at once; the
                        // combo is rebound with the null step so that it picks the entry up.
                        _viewModel.GroupList.Add(groupMst);
                        
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
        }

        #region btnSearch_Click

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }

        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
        }

        public void SearchTheMaster()
        {
            // Matches names case-insensitively by substring across the whole cache, inactive
            // masters included. Repeating the same text steps through the matches and wraps
            // around: with three matches for "fee", successive searches select matches 0, 1, 2, 0.
            // New text starts again at 0.
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                List<EducationManagementTreeViewItem> searchItems = eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                if (searchItems.Count > 0)
                {
                    // The comparison is made in lower case, so changing only the letter case
                    // counts as the same search and moves to the next match.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount += 1;
                    }
                    else
                    {
                        searchCount = 0;
                    }
                    // Wraps to the first match once the count passes the last index. This also
                    // covers a shorter match list after the cache has changed.
                    if (searchCount >= searchItems.Count)
                    {
                        searchCount = 0;
                    }
                    SelectTheSearchItem(searchItems[searchCount]);
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(MessageType.CONFIRM, "No matching names were found.");
                    // When nothing matches, any previous selection is cleared, so no stale node
                    // stays highlighted.
                    if (masterTreeView.SelectedItem != null)
                    {
                        EducationManagementTreeViewItem searchItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                        searchItem.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.CONFIRM, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem searchItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    searchItem.IsSelected = false;
                }
            }
        }

        public void SelectTheSearchItem(EducationManagementTreeViewItem searchItem)
        {
            // Selects the node and expands its ancestors so it is visible. Focus then goes back to
            // the search box, so pressing Enter again moves to the next match.
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem, true);
            searchItem.Focus();
            txtSearch.Focus();
        }

        public void SelectedItemParent(EducationManagementTreeViewItem item, bool isParent)
        {
            // Walks upward through the cache by ParentId, not through WPF parents. When no cached
            // item has that Id, nothing is expanded and the walk stops.
            List<EducationManagementTreeViewItem> parentList = eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.Id.Equals(item.FeeStructureMstData.BaseData.ParentId)).ToList();
            if (parentList.Count > 0)
            {
                List<EducationManagementTreeViewItem> grandParentList = eduMngtMstTreeViewItemList.Where(x => x.FeeStructureMstData.BaseData.Id.Equals(parentList[0].FeeStructureMstData.BaseData.ParentId)).ToList();
                // Only the direct parent has its whole subtree expanded, because isParent is true
                // only on the first call. Higher ancestors are expanded one level, so the found
                // item is shown. The recursion continues while a grandparent exists.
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
                    SelectedItemParent(parentList[0], isParent);
                }
            }
        }

        #endregion btnSearch_Click

        private void dgFeeComponents_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Scrolls the surrounding ScrollViewer by the wheel delta, and a positive Delta (wheel
            // turned away from the user) lowers the offset. Example: one notch gives Delta 120, so
            // an offset of 300 becomes 180.
            svdgFeeComponents.ScrollToVerticalOffset(svdgFeeComponents.VerticalOffset - e.Delta);
            // Focus returns to the grid after the scroll, so keyboard input keeps going to the
            // grid.
            dgFeeComponents.Focus();
        }

    }
}
