/*
 * Maintains a WPF tree of education master records, where records with GroupId 1 are groups drawn
 * in bold and records with GroupId 0 are subject masters, which a save places under a chosen
 * group. The constructor fetches the records of this master type once into mstTreeViewItemList.
 * The tree, the group combo list and later Id and ParentId lookups are all derived from that flat
 * list. Save, update, rename, move, inactivate and activate send XML requests through dch and, on
 * a success answer, patch the cached records and tree nodes in place instead of refetching. The
 * editMode flag decides whether SaveMaster inserts or updates.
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

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Xml.Linq;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = PrivoLia.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SubjectsUC.xaml
    /// </summary>
    public partial class SubjectsUC : UserControl, IMaster
    {
        /// <summary>
        /// Backing field of MasterTypeId. The constructor sets it to the Education type, and it is
        /// sent as TypeId in the fetch requests, stamped on new records and passed to the group
        /// dialog.
        /// </summary>
        private int masterTypeId;

        /// <summary>
        /// False makes SaveMaster insert a new record; true makes it update the record whose Id is
        /// in the form. Only EditMasterProcess sets it. RefreshProcess, the create methods, a
        /// successful update and the end of the group-edit branch clear it.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Trimmed text of the previous search that found matches. SearchTheMaster compares it
        /// case-insensitively with the box to decide whether to step to the next match or start
        /// over.
        /// </summary>
        private string searchText = string.Empty;
        /// <summary>
        /// Index, into the current match list, of the name last selected by a search. It advances
        /// on each repeat of the same text and wraps back to 0.
        /// </summary>
        private int searchCount = 0;

        /// <summary>
        /// Holds the form record bound to wpMaster, the subject type list and the group list used
        /// by the combo boxes. Most methods read and write the form through it.
        /// </summary>
        private SubjectsViewModel _viewModel;
        /// <summary>
        /// Flat cache of the records fetched or created here, inactive ones included; the tree
        /// shows only active ones. The cached items are the same objects placed in the tree, so
        /// changing a field here changes the visible node. Id and ParentId lookups on this list
        /// stand in for database reads.
        /// </summary>
        private List<EducationManagementTreeViewItem> mstTreeViewItemList;

        TrailVersionHelper tvh;
        ConfigurationHelper ch;
        DataConnHelper dch;
        MSGHelper msh;

        public SubjectsUC()
        {
            InitializeComponent();

            ch = new ConfigurationHelper();
            ch.ValidationForInactiveMaster(this.inactiveMenuItem);
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();

            // Must be set before GetMstTreeViewItemList runs, because its fetch request carries
            // this value as TypeId.
            MasterTypeId = Convert.ToInt32(MstTypeId.Education);
            _viewModel = new SubjectsViewModel();
            this.mstTreeViewItemList = new List<EducationManagementTreeViewItem>();

            // Subject types are loaded before the tree list because GetSubjectsMstTreeViewItem
            // resolves each record's SubjectTypeId against _viewModel.SubjectTypeList.
            ApplyComboBoxesItemSources();

            this.mstTreeViewItemList = this.GetMstTreeViewItemList();
            // GetGroupList reads mstTreeViewItemList, so it has to run after the list is filled.
            _viewModel.GroupList = GetGroupList();
            this.comboGroup.ItemsSource = _viewModel.GroupList;

            // Builds the visible tree from the cache. With an empty fetch result, the tree stays
            // as it is.
            this.LoadingMstTreeViewByMstTreeViewItemListMechanism(this.masterTreeView);


            // The editing panel binds to the view model's single form record, so filling or
            // clearing that record is how the methods below fill or clear the inputs.
            this.wpMaster.DataContext = this._viewModel._subjectsMstData;

            this.ApplyCreateNewMasterData();

            // Focus is moved in the Loaded handler rather than here, once the control is part of a
            // shown window.
            this.Loaded += SubjectsUC_Loaded;

        }

        private void SubjectsUC_Loaded(object sender, RoutedEventArgs e)
        {
            this.txtName.Focus();
        }

        /// <summary>
        /// Fills the subject type combo from the masters of type SubjectType. The same list is
        /// later used to map SubjectTypeId values to entries.
        /// </summary>
        private void ApplyComboBoxesItemSources()
        {
            //Apply SubjectType
            _viewModel.SubjectTypeList = ch.GetMastersListUsingMasterTypeId(MstTypeId.SubjectType);
            this.comboSubjectType.ItemsSource = _viewModel.SubjectTypeList;
        }

        /// <summary>
        /// Puts the form into create state. GroupId 0 marks the form record as a subject master,
        /// and EnteredDataIsValid then requires a group to be chosen for it.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            this.lblGroupMandatory.Text = "*";
            this.lblMessage.Text = "Create New Master";
            _viewModel._subjectsMstData.BaseData.GroupId = 0;
        }

        //Get All Group and Master
        private List<EducationManagementTreeViewItem> GetMstTreeViewItemList()
        {
            // Returns one item per record element in the fetch answer, in answer order. An empty
            // answer gives an empty list.
            List<EducationManagementTreeViewItem> mstTreeViewItemList = new List<EducationManagementTreeViewItem>();

            try
            {
                // The request names only the master type, as a TypeId attribute on MstData.
                XElement xe = new XElement("Mst",
                            new XElement("MstData",
                            new XAttribute("TypeId", this.MasterTypeId))
                            );

                string result = dch.GetResultFromDataBase(SPName.usp_MstSelect.ToString(), xe, TransType.FetchAllMstList.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    // Each direct child of the answer root is one record. Nested elements under it
                    // carry subject type data, which GetSubjectsMstTreeViewItem handles.
                    XElement outputXe = XElement.Parse(result);

                    foreach (XElement item in outputXe.Elements())
                    {
                        EducationManagementTreeViewItem mstTreeViewItem = GetSubjectsMstTreeViewItem(item, this.MasterTypeId);

                        mstTreeViewItemList.Add(mstTreeViewItem);


                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing attribute or a non-numeric id, shows the error
                // and returns the items built before it, so the tree can come up partly filled.
                msh.MessageBox(MessageType.Error, ex.Message);
            }

            return mstTreeViewItemList;
        }

        /// <summary>
        /// Maps one record element to a tree node. Name, MstId, ParentId, Code, Description,
        /// Inactive and GroupId must all be present, because Attribute returns null and reading
        /// Value on it throws. The numeric ones must parse, or Convert throws FormatException.
        /// RoleId is optional and keeps its default when absent.
        /// </summary>
        public EducationManagementTreeViewItem GetSubjectsMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            EducationManagementTreeViewItem mstTreeViewItem = new EducationManagementTreeViewItem();

            // Header and Name start out equal, and the rename, update and group-edit paths keep
            // them equal by setting both together.
            mstTreeViewItem.Header = mstXEle.Attribute("Name").Value;

            mstTreeViewItem.SubjectsMstData.BaseData.Name = mstXEle.Attribute("Name").Value;

            mstTreeViewItem.SubjectsMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            mstTreeViewItem.SubjectsMstData.BaseData.TypeId = mstTypeId;
            mstTreeViewItem.SubjectsMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            mstTreeViewItem.SubjectsMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            mstTreeViewItem.SubjectsMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            mstTreeViewItem.SubjectsMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            mstTreeViewItem.SubjectsMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);

            if (mstXEle.Attribute("RoleId") != null)
                mstTreeViewItem.SubjectsMstData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);


            // Records with nested elements carry SubjectTypeId on elements two levels down. Each
            // one is looked up in SubjectTypeList, so when there are several, the last one wins.
            if (mstXEle.HasElements)
            {
                foreach (XElement item in mstXEle.Elements().Elements())
                {
                    mstTreeViewItem.SubjectsMstData.SubjectType = new ListHelper().GetCommonMstDataByGivenList(item.Attribute("SubjectTypeId").Value,
                        this._viewModel.SubjectTypeList);
                }
            }
            return mstTreeViewItem;
        }


        //Reading the MstTreeViewItemList and adding them to the TreeView
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView)
        {
            // An empty cache leaves the tree untouched instead of clearing it.
            if ((this.mstTreeViewItemList != null) && (this.mstTreeViewItemList.Count > 0))
            {
                AddingMstTreeViewItemsToTreeView(treeView);
            }
        }

        /// <summary>
        /// Rebuilds the tree from the cache: active roots (ParentId 0) first, then their children
        /// through AddingChildItemsToParentTreeViewItem. An inactive record is skipped together
        /// with everything under it, because children are only attached beneath records that were
        /// added.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView)
        {

            try
            {
                // Clearing detaches the cached root nodes so they can be added again; the same
                // objects are reused on each rebuild.
                treeView.Items.Clear();

                List<EducationManagementTreeViewItem> parentList = this.mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.ParentId.Equals(0)).ToList();

                foreach (EducationManagementTreeViewItem parentItem in parentList)
                {
                    if (parentItem.SubjectsMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);

                        // Children are found by scanning the whole cache for a ParentId equal to
                        // this Id, which costs one pass per node.
                        List<EducationManagementTreeViewItem> childList = this.mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.ParentId.
                        Equals(parentItem.SubjectsMstData.BaseData.Id)).ToList();

                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList);
                        }

                        // Weight follows GroupId: 0 is normal, and any other value is bold.
                        if (parentItem.SubjectsMstData.BaseData.GroupId == 0)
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
        /// Attaches the active children to parentItem and recurses into each, so depth in the tree
        /// follows ParentId depth. Clearing Items first keeps a rebuild from adding a reused child
        /// twice.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(EducationManagementTreeViewItem parentItem, List<EducationManagementTreeViewItem> childList)
        {
            try
            {
                parentItem.Items.Clear();
                foreach (EducationManagementTreeViewItem item in childList)
                {
                    if (item.SubjectsMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);

                        // Grandchildren of parentItem. The recursive call clears and refills this
                        // child's own Items, leaving a leaf with none.
                        List<EducationManagementTreeViewItem> list = this.mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.ParentId.
                        Equals(item.SubjectsMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, list);
                        }

                        if (item.SubjectsMstData.BaseData.GroupId == 0)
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

        //Get Group List 
        private List<MstType> GetGroupList()
        {
            // Builds a fresh list on each call, with one MstType holding Id and Name per active
            // group, so callers must reassign the combo's ItemsSource to show it.
            List<MstType> _lst = new List<MstType>();

            // Groups are the active items whose GroupId is 1.
            List<EducationManagementTreeViewItem> _groupList = this.mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.GroupId == 1 && x.SubjectsMstData.BaseData.Inactive == 0).ToList();

            foreach (EducationManagementTreeViewItem _item in _groupList)
            {
                MstType _cmd = new MstType();
                _cmd.Id = _item.SubjectsMstData.BaseData.Id;
                _cmd.Name = _item.SubjectsMstData.BaseData.Name;

                _lst.Add(_cmd);
            }
            return _lst;
        }

        public int MasterTypeId
        {
            get
            {
                return this.masterTypeId;
            }
            set
            {
                this.masterTypeId = value;
            }
        }

        #region "Save New Master"
        /// <summary>
        /// Entry point for saving the form. After EnteredDataIsValid passes, editMode picks the
        /// insert or update path; validation failures stop here after showing their own messages.
        /// </summary>
        public int SaveMaster()
        {
            if (this.EnteredDataIsValid())
            {

                if (!this.editMode)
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

        //To check the Entered Data is valid or not
        private bool EnteredDataIsValid()
        {
            // Checks, in order, for a non-blank name. A subject master (GroupId 0) also needs a
            // chosen group and no duplicate name, and a group (GroupId 1) needs no duplicate name.
            // Other GroupId values pass on the name alone. For example, Name "  " trims to empty
            // and gives the empty-name warning. An exception inside is shown and yields false.
            try
            {
                if (!string.IsNullOrEmpty(this._viewModel._subjectsMstData.BaseData.Name.Trim()))
                {
                    if (this._viewModel._subjectsMstData.BaseData.GroupId == 0)
                    {
                        if (this._viewModel._subjectsMstData.GroupData.Id > 0)
                        {
                            // A duplicate stops the save with focus back on the name box; no
                            // message is raised here.
                            if (this.MasterExists())
                            {
                                this.txtName.Focus();
                                return false;
                            }
                            return true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Select Group");
                            this.comboGroup.Focus();
                            return false;
                        }
                    }
                    else if (this._viewModel._subjectsMstData.BaseData.GroupId == 1)
                    {
                        if (this.MasterExists())
                        {
                            this.txtName.Focus();
                            return false;
                        }
                    }
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Name should not be Empty");
                    this.txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        //To check the Master is Existed or not
        private bool MasterExists()
        {
            // Passes the name, type, editMode and the form's Id to
            // MstHelper.DuplicateMasterExists. RenameProcess makes the same call with edit mode
            // forced to true.
            return new MstHelper().DuplicateMasterExists(
                this._viewModel._subjectsMstData.BaseData.Name,
                this._viewModel._subjectsMstData.BaseData.TypeId,
                this.editMode,
                this._viewModel._subjectsMstData.BaseData.Id);
        }


        /// <summary>
        /// Inserts the form as a new record and, on success, adds a matching node to the cache and
        /// the tree without reloading. The new record sits under the chosen group, or at the root
        /// when no group is set.
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst()
        {

            long parentId = 0;

            if (this._viewModel._subjectsMstData.GroupData.Id > 0)
            {

                parentId = this._viewModel._subjectsMstData.GroupData.Id;
            }

            // Id, ParentId and TypeId are written into the form record before
            // GetXElementDataForSave serialises it, so the request carries them.
            _viewModel._subjectsMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._subjectsMstData.BaseData.ParentId = parentId;
            _viewModel._subjectsMstData.BaseData.TypeId = MasterTypeId;

            XElement xe = this._viewModel.GetXElementDataForSave();

            // The Insert answer is read as a number. A positive value becomes the node's Id, 0
            // leads to the by-name lookup below, and anything else, such as empty text or words,
            // ends the method with no message. For example, an answer of "57" gives a node with Id
            // 57.
            string result = dch.GetResultFromDataBase(SPName.usp_MstSelect.ToString(), xe, TransType.Insert.ToString());

            long l;

            bool bl = Int64.TryParse(result, out l);

            if (bl && l > 0)
            {
                // The node is built from the form's trimmed values rather than reread from the
                // database.
                EducationManagementTreeViewItem item = new EducationManagementTreeViewItem();

                item.SubjectsMstData.BaseData.Id = l;
                item.SubjectsMstData.BaseData.Name = this._viewModel._subjectsMstData.BaseData.Name.Trim();
                item.Header = this._viewModel._subjectsMstData.BaseData.Name.Trim();
                item.SubjectsMstData.BaseData.TypeId = MasterTypeId;
                item.SubjectsMstData.BaseData.ParentId = parentId;
                item.SubjectsMstData.BaseData.Code = this._viewModel._subjectsMstData.BaseData.Code.Trim();
                item.SubjectsMstData.BaseData.Description = this._viewModel._subjectsMstData.BaseData.Description.Trim();
                item.SubjectsMstData.BaseData.GroupId = this._viewModel._subjectsMstData.BaseData.GroupId;
                item.SubjectsMstData.BaseData.RoleId = this._viewModel._subjectsMstData.BaseData.RoleId;
                item.SubjectsMstData.SubjectType = this._viewModel._subjectsMstData.SubjectType;

                // Adding to the cache before attaching lets later Id lookups, such as the parent
                // search and moves, find the new record.
                this.mstTreeViewItemList.Add(item);
                //find the Parent connect(based on ParentId) to this Item 
                if (this._viewModel._subjectsMstData.GroupData.Id > 0)
                {
                    // The parent node is the cached record whose Id equals the chosen group, so
                    // the new node appears under it at once.
                    EducationManagementTreeViewItem parentItem = this.mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.Id.Equals(this._viewModel._subjectsMstData.GroupData.Id)).ToList()[0];

                    //child of the GroupItem
                    parentItem.Items.Add(item);

                    // A new record flagged as a group also becomes an option in the group combo.
                    if (item.SubjectsMstData.BaseData.GroupId == 1)
                    {
                        item.FontWeight = FontWeights.Bold;

                        //assigned the values to the MstType
                        MstType mc = new MstType();
                        mc.Id = l;
                        mc.Name = item.SubjectsMstData.BaseData.Name;
                        this._viewModel.GroupList.Add(mc);

                        // Setting ItemsSource to null and back makes the combo rebuild from the
                        // list. Reassigning the same List object alone does not refresh it, since
                        // a plain List raises no change events.
                        this.comboGroup.ItemsSource = null;
                        this.comboGroup.ItemsSource = this._viewModel.GroupList;
                    }
                    else
                    {
                        item.FontWeight = FontWeights.Normal;
                    }
                }
                else
                {
                    //adding the new Item to the MstTreeView
                    item.FontWeight = FontWeights.Normal;
                    this.masterTreeView.Items.Add(item);
                }

                // After success, the node is deselected and the form is reset to create state,
                // ready for the next entry.
                msh.MessageBox(MessageType.Warning, "Master Created Successfully.");
                item.IsSelected = false;
                this.ClearAllControls();
            }
            else if (bl && l == 0)
            {
                // An answer of 0 triggers a by-name lookup with the same request, which reads
                // MstId from the returned elements. An empty answer returns focus to the name box.
                string result1 = dch.GetResultFromDataBase(SPName.usp_Mst_SELECT_ByName.ToString(), xe, TransType.MasterExisted.ToString());

                if (!string.IsNullOrEmpty(result1))
                {
                    XElement outputXe = XElement.Parse(result1);

                    foreach (XElement item in outputXe.Elements())
                    {
                        l = Convert.ToInt32(item.Attribute("MstId").Value);
                    }
                }
                else
                {
                    this.txtName.Focus();
                }
            }
        }

        private void masterTreeView_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.EditMasterProcess();
        }

        /// <summary>
        /// Loads the selected node into the form for editing. Subject masters (GroupId 0) are
        /// copied field by field into the bound form record. Groups go to
        /// GroupCreationORUpdationProcess instead, which sees editMode true, opens the group dialog
        /// and clears editMode when done.
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (this.masterTreeView.SelectedItem != null)
                {
                    // The form is cleared before editMode is set, so leftover values from a
                    // previous entry do not mix with the loaded record.
                    this.ClearAndFocus();
                    this.editMode = true;

                    EducationManagementTreeViewItem item = this.masterTreeView.SelectedItem as EducationManagementTreeViewItem;

                    if (item.SubjectsMstData.BaseData.GroupId == 0)
                    {
                        this.comboGroup.IsEnabled = true;
                        this.lblGroupMandatory.Text = "*";

                        this.lblMessage.Text = "Edit Master";
                        // Id is copied so that MasterExists and the update can refer to this
                        // record. ParentId is not copied, because UpdateProcessForTheEditedMst
                        // derives it.
                        this._viewModel._subjectsMstData.BaseData.Id = item.SubjectsMstData.BaseData.Id;
                        this._viewModel._subjectsMstData.BaseData.TypeId = item.SubjectsMstData.BaseData.TypeId;
                        this._viewModel._subjectsMstData.BaseData.Inactive = item.SubjectsMstData.BaseData.Inactive;

                        this._viewModel._subjectsMstData.BaseData.Name = item.SubjectsMstData.BaseData.Name;
                        this._viewModel._subjectsMstData.BaseData.Code = item.SubjectsMstData.BaseData.Code;
                        this._viewModel._subjectsMstData.BaseData.Description = item.SubjectsMstData.BaseData.Description;
                        this._viewModel._subjectsMstData.BaseData.GroupId = item.SubjectsMstData.BaseData.GroupId;
                        this._viewModel._subjectsMstData.SubjectType = item.SubjectsMstData.SubjectType;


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

        /// <summary>
        /// Saves the edited form and patches the cached node, which is found by the form's Id. A
        /// group keeps its current parent, while a subject master takes the chosen group as its
        /// parent. An empty Update answer means success; any other answer leaves the node as it was
        /// and focuses the name box.
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                EducationManagementTreeViewItem selectedTreeItem = this.mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.Id.Equals(this._viewModel._subjectsMstData.BaseData.Id)).ToList()[0];

                if (selectedTreeItem.SubjectsMstData.BaseData.GroupId == 1)
                {
                    this._viewModel._subjectsMstData.BaseData.ParentId = selectedTreeItem.SubjectsMstData.BaseData.ParentId;
                }
                else
                {
                    this._viewModel._subjectsMstData.BaseData.ParentId = this._viewModel._subjectsMstData.GroupData.Id;
                }

                XElement xe = this._viewModel.GetXElementDataForSave();

                string result = dch.GetResultFromDataBase(SPName.usp_MstSelect.ToString(), xe, TransType.Update.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    selectedTreeItem.Header = this._viewModel._subjectsMstData.BaseData.Name.Trim();
                    selectedTreeItem.SubjectsMstData.BaseData.Name = this._viewModel._subjectsMstData.BaseData.Name.Trim();
                    selectedTreeItem.SubjectsMstData.BaseData.Code = this._viewModel._subjectsMstData.BaseData.Code.Trim();
                    selectedTreeItem.SubjectsMstData.BaseData.Description = this._viewModel._subjectsMstData.BaseData.Description.Trim();
                    selectedTreeItem.SubjectsMstData.SubjectType = this._viewModel._subjectsMstData.SubjectType;
                    selectedTreeItem.SubjectsMstData.BaseData.GroupId = this._viewModel._subjectsMstData.BaseData.GroupId;
                    selectedTreeItem.SubjectsMstData.BaseData.RoleId = this._viewModel._subjectsMstData.BaseData.RoleId;

                    // The node's ParentId still holds the old value here, which lets the old
                    // container be found; it changes only below, after the node has moved. For
                    // example, moving from group 10 to group 12: 10 differs from 12, so the node
                    // leaves 10's Items and joins 12's, and then its ParentId becomes 12.
                    if (selectedTreeItem.SubjectsMstData.BaseData.ParentId != this._viewModel._subjectsMstData.BaseData.ParentId)
                    {
                        List<EducationManagementTreeViewItem> parentList = this.mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.Id.Equals(selectedTreeItem.SubjectsMstData.BaseData.ParentId)).ToList();

                        // When no cached record matches the old ParentId, the node was a root, so
                        // it is taken off the tree itself.
                        if (parentList.Count > 0)
                        {
                            parentList[0].Items.Remove(selectedTreeItem);
                        }
                        else
                        {
                            this.masterTreeView.Items.Remove(selectedTreeItem);
                        }

                        List<EducationManagementTreeViewItem> selectedParent = this.mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.Id.Equals(this._viewModel._subjectsMstData.BaseData.ParentId)).ToList();

                        if (selectedParent.Count > 0)
                        {
                            selectedParent[0].Items.Add(selectedTreeItem);
                        }
                        else
                        {
                            // When no record matches the new parent, the node goes to the tree
                            // root only if no group is chosen.
                            if (this._viewModel._subjectsMstData.GroupData.Id == 0)
                            {
                                this.masterTreeView.Items.Add(selectedTreeItem);
                            }
                        }
                    }

                    if (!(selectedTreeItem.SubjectsMstData.BaseData.GroupId == 1))
                    {
                        selectedTreeItem.SubjectsMstData.BaseData.ParentId = this._viewModel._subjectsMstData.GroupData.Id;
                    }
                    msh.MessageBox(MessageType.Warning, "Master Updated Successfully.");
                    // editMode is reset here because ClearAllControls, unlike RefreshProcess, does
                    // not reset it.
                    this.editMode = false;
                    selectedTreeItem.IsSelected = false;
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
        }
        #endregion

        /// <summary>
        /// Public entry that opens the inactive masters list for this control's master type.
        /// </summary>
        public void ShowInactiveMasters()
        {

            ShowInactiveMastersProcess();

        }

        /// <summary>
        /// Resets the form, fetches inactive records of this type and shows them in a modal window.
        /// Records the user activates go out in one ActivateRow request. An empty answer counts as
        /// success, after which the cached records are flagged active and the tree and group list
        /// are rebuilt from the cache. Closing the window with OKClicked set but without activating
        /// reopens it through a recursive call.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                this.RefreshProcess();
                XElement xe = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("TypeId", this.MasterTypeId))
                                            );

                string result = dch.GetResultFromDataBase(SPName.usp_Mst_SELECT_ByName.ToString(), xe, TransType.FetchInActiveMst.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement outputXe = XElement.Parse(result);

                    ShowInactiveMastersWindow winShowInactiveMasters = new ShowInactiveMastersWindow(outputXe, this.MasterTypeId);

                    winShowInactiveMasters.cwin.ShowDialog();

                    if (winShowInactiveMasters.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> list2 = winShowInactiveMasters.BaseMstTreeViewItemList;

                        if (list2 != null && list2.Count > 0)
                        {


                            XElement xe1 = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(list2);

                            string result1 = dch.GetResultFromDataBase(SPName.usp_Mst_SELECT_ByName.ToString(), xe1, TransType.ActivateRow.ToString());

                            if (string.IsNullOrEmpty(result1))
                            {
                                foreach (BaseMstTreeViewItem item in list2)
                                {
                                    // Only the cached flag is changed. The rebuild below shows the
                                    // record again because the tree builder skips only Inactive
                                    // values other than 0.
                                    this.mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].SubjectsMstData.BaseData.Inactive = 0;
                                }

                                this.LoadingMstTreeViewByMstTreeViewItemListMechanism(this.masterTreeView);


                                // Activated groups must reappear in the combo, so the group list
                                // is rebuilt from the cache rather than patched.
                                this._viewModel.GroupList = GetGroupList();
                                this.comboGroup.ItemsSource = null;
                                this.comboGroup.ItemsSource = this._viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        if (winShowInactiveMasters.cwin.OKClicked)
                        {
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
        /// Only a selected node with no visible children can be deactivated, after a Yes/No
        /// confirmation. HasItems counts only children attached in the tree, so inactive children,
        /// which are not attached, do not block it.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;

                if (!selectedItem.HasItems)
                {
                    if (msh.MessageBox(MessageType.Warning, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        this.RefreshProcess();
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
        /// Sends InactiveRow for the node's MstId, and an empty answer counts as success. The
        /// cached record is kept and flagged inactive, so ShowInactiveMasters can later find it by
        /// Id. The node is detached from its parent node or from the tree root.
        /// </summary>
        private void InactivationProcess(EducationManagementTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem.SubjectsMstData.BaseData.Id;

                XElement xe = new XElement("Mst",
                                new XElement("MstData",
                                new XAttribute("MstId", mstId)));

                string result = dch.GetResultFromDataBase(SPName.usp_Mst_SELECT_ByName.ToString(), xe, TransType.InactiveRow.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    selectedItem.SubjectsMstData.BaseData.Inactive = 1;

                    // A deactivated group is dropped from the combo's options, with the same
                    // null-and-reassign refresh used elsewhere.
                    if (selectedItem.SubjectsMstData.BaseData.GroupId == 1)
                    {
                        this._viewModel.GroupList.Remove(this._viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.SubjectsMstData.BaseData.Id)).ToList()[0]);
                        this.comboGroup.ItemsSource = null;
                        this.comboGroup.ItemsSource = this._viewModel.GroupList;
                    }

                    // A positive ParentId means the node sits under another node, reached through
                    // its visual Parent; otherwise it is a root.
                    if (selectedItem.SubjectsMstData.BaseData.ParentId > 0)
                    {
                        EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)selectedItem.Parent;
                        item.Items.Remove(selectedItem);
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

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.MoveMasterProcess();
        }

        /// <summary>
        /// Lets the user pick a new parent group for the selected node. Candidates are the groups
        /// in the tree, minus the node itself, its current parent and the groups below it. The
        /// chosen target is resolved in the cache, and MovingMasterToTheNewSelectedParent applies
        /// it.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                this.RefreshProcess();

                //show the form to select a (Group to aSubgroup),has single selection based on this item added into selected group
                BaseMstTreeViewItem upperItem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");

                List<BaseMstTreeViewItem> BaseMstTreeViewItemList = new List<BaseMstTreeViewItem>();

                EducationManagementTreeViewItem moveMasterItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;

                long moveMasterItemId = moveMasterItem.SubjectsMstData.BaseData.Id;
                string parentName = string.Empty;

                #region "Get the mstTreeItemList to List of MstTreeViewItem"

                // Only root-level nodes are scanned. Each root group contributes itself and,
                // through AddingMstTreeItemToMstTreeItemList, the nested groups below it, with
                // deeper groups added before their ancestors.
                foreach (EducationManagementTreeViewItem item1 in masterTreeView.Items)
                {
                    if (item1.SubjectsMstData.BaseData.GroupId == 1)
                    {
                        if (item1.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item1, BaseMstTreeViewItemList);
                        }

                        BaseMstTreeViewItem baseParentItem = new BaseMstTreeViewItem(0, string.Empty);
                        baseParentItem.BaseData = item1.SubjectsMstData.BaseData;
                        BaseMstTreeViewItemList.Add(baseParentItem);
                    }
                }

                // Only a node with a parent has its current parent shown and removed from the
                // choices, since moving it there would change nothing.
                if (moveMasterItem.SubjectsMstData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.SubjectsMstData.BaseData.GroupId == 1)
                    {
                        BaseMstTreeViewItemList.Add(upperItem);
                    }

                    //To show the Current ParentName in the MovingForm
                    parentName = ((EducationManagementTreeViewItem)moveMasterItem.Parent).SubjectsMstData.BaseData.Name;

                    //Finally remove the ParentItem(this.selectedTreeItem.Parent) from BaseMstTreeViewItemList
                    EducationManagementTreeViewItem parentItem = (EducationManagementTreeViewItem)moveMasterItem.Parent;
                    List<BaseMstTreeViewItem> parentItemGettingRemoved = BaseMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(parentItem.SubjectsMstData.BaseData.Id)).ToList();
                    if (parentItemGettingRemoved.Count > 0)
                    {
                        BaseMstTreeViewItemList.Remove(parentItemGettingRemoved[0]);
                    }
                }

                //Finally remove the selected item(this.selectedTreeItem) from BaseMstTreeViewItemList
                List<BaseMstTreeViewItem> itemGettingRemoved = BaseMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.SubjectsMstData.BaseData.Id)).ToList();
                if (itemGettingRemoved.Count > 0)
                {
                    BaseMstTreeViewItemList.Remove(itemGettingRemoved[0]);
                }
                #endregion

                MoveMastersWindow winMoveMasters = new MoveMastersWindow(BaseMstTreeViewItemList);

                winMoveMasters.txtMasterName.Text = moveMasterItem.SubjectsMstData.BaseData.Name;

                //To Show ParentName
                winMoveMasters.txtCurrentParent.Text = parentName;

                // The window is modal. MoveMasterClicked means a target was chosen; OKClicked
                // without it reopens the window through a recursive call.
                winMoveMasters.cwin.ShowDialog();

                if (winMoveMasters.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = winMoveMasters.NewParentBaseMstTreeItem;

                    List<EducationManagementTreeViewItem> list = this.mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();

                    // When the chosen Id matches no cached record, this blank node is passed as
                    // the parent, and MovingMasterToTheNewSelectedParent sends its Id, attaching
                    // to the root when that Id is 0.
                    EducationManagementTreeViewItem selctedParent = new EducationManagementTreeViewItem();
                    selctedParent.Header = string.Empty;

                    if (list.Count > 0)
                    {
                        selctedParent = list[0];
                    }

                    if (newParentItem.BaseData.Name == upperItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterItemId, parentName, selctedParent);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterItemId, parentName, selctedParent);
                    }
                }
                else
                {
                    if (winMoveMasters.cwin.OKClicked)
                    {
                        this.MoveMasterProcess();
                    }
                }
                // The node is deselected only after the move, because
                // MovingMasterToTheNewSelectedParent reads the moved node from the tree's
                // SelectedItem.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please Select the Master");

            }
        }

        #region "Move Helpers"

        /// <summary>
        /// Adds to mstTreeItemList the groups nested under item, recursing into each. A group whose
        /// parent is the selected node is skipped along with its whole subtree, so a group cannot
        /// be moved below one of its own descendants.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(EducationManagementTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            EducationManagementTreeViewItem currentSelectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;

            if (item.HasItems)
            {
                foreach (EducationManagementTreeViewItem item1 in item.Items)
                {
                    if (item1.SubjectsMstData.BaseData.GroupId == 1)
                    {
                        if (!(item1.SubjectsMstData.BaseData.ParentId.Equals(currentSelectedItem.SubjectsMstData.BaseData.Id)))
                        {
                            AddingMstTreeItemToMstTreeItemList(item1, mstTreeItemList);
                            BaseMstTreeViewItem baseChildItem = new BaseMstTreeViewItem(0, string.Empty);
                            baseChildItem.BaseData = item1.SubjectsMstData.BaseData;
                            mstTreeItemList.Add(baseChildItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends ParentRelationship with MstId and the new ParentId, and an empty answer counts as
        /// success. The node is then detached from its old container and attached under the new
        /// parent, or at the root when the new parent's Id is 0, and its cached ParentId is
        /// updated. A non-empty oldParentName signals that the node had a parent, since
        /// MoveMasterProcess sets it only then.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, EducationManagementTreeViewItem newParentTreeItem)
        {
            try
            {
                XElement xe = new XElement("Mst",
                        new XElement("MstData",
                        new XAttribute("MstId", mstId),
                        new XAttribute("ParentId", newParentTreeItem.SubjectsMstData.BaseData.Id))
                        );

                string result = dch.GetResultFromDataBase(SPName.usp_Mst_SELECT_ByName.ToString(), xe, TransType.ParentRelationship.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    // The moved node is taken from the tree's selection, which still holds it
                    // because MoveMasterProcess deselects only after this call.
                    EducationManagementTreeViewItem selectedTreeItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;

                    //remove from old position
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        EducationManagementTreeViewItem parentItem = (EducationManagementTreeViewItem)selectedTreeItem.Parent;
                        parentItem.Items.Remove(selectedTreeItem);
                    }
                    else
                    {
                        this.masterTreeView.Items.Remove(selectedTreeItem);
                    }

                    //add to the new position
                    if (newParentTreeItem.SubjectsMstData.BaseData.Id != 0)
                    {
                        this.mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.Id.Equals(mstId)).ToList()[0].SubjectsMstData.BaseData.ParentId = newParentTreeItem.SubjectsMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(selectedTreeItem);
                    }
                    else
                    {
                        this.mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.Id.Equals(mstId)).ToList()[0].SubjectsMstData.BaseData.ParentId = newParentTreeItem.SubjectsMstData.BaseData.Id;
                        this.masterTreeView.Items.Add(selectedTreeItem);
                    }
                    // The moved node is selected again so it stays highlighted in its new place.
                    selectedTreeItem.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Resets the form and redraws the tree from the cache; nothing is refetched from the
        /// database.
        /// </summary>
        public void Refresh()
        {
            this.RefreshProcess();

            this.LoadingMstTreeViewByMstTreeViewItemListMechanism(
                masterTreeView);
        }

        /// <summary>
        /// Returns the form to create state. It clears the inputs, drops the chosen group and
        /// subject type, leaves edit mode and empties the search box. Actions on the selected node
        /// call it first so the form starts empty.
        /// </summary>
        private void RefreshProcess()
        {
            this.ClearAndFocus();
            //parent
            this._viewModel._subjectsMstData.GroupData = null;
            this._viewModel._subjectsMstData.SubjectType = null;

            this.editMode = false;

            this.ApplyCreateNewMasterData();
            this.txtSearch.Text = string.Empty;
        }

        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.RefreshProcess();

            this.LoadingMstTreeViewByMstTreeViewItemListMechanism(
                masterTreeView);
        }
        #region "Clear/Refresh After Saved/Deleted"

        /// <summary>
        /// Clears the form values through the view model, enables the group combo and focuses the
        /// name box. editMode is left as it is.
        /// </summary>
        public void ClearAndFocus()
        {

            this._viewModel.ClearingValues();
            this.comboGroup.IsEnabled = true;
            this.txtName.Focus();
        }

        /// <summary>
        /// Same reset as RefreshProcess, except that editMode is not touched, so callers on the
        /// update path reset it themselves.
        /// </summary>
        public void ClearAllControls()
        {
            this.ClearAndFocus();
            //group
            this._viewModel._subjectsMstData.GroupData = null;
            this._viewModel._subjectsMstData.SubjectType = null;

            this.ApplyCreateNewMasterData();
            this.txtSearch.Text = string.Empty;
        }

        #endregion


        /// <summary>
        /// F2 on the tree starts a rename of the selected node.
        /// </summary>
        private void masterTreeView_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                this.RenameProcess();
            }
        }

        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.RenameProcess();
        }

        /// <summary>
        /// Shows the rename window for the selected node with its current text. A confirmed new
        /// name is checked for duplicates among records of the same type, passing edit mode as true
        /// with the node's Id, and only a name that passes is sent. On an empty answer, the header,
        /// the cached name and, for a group, the combo entry take the new name. OKClicked without a
        /// rename reopens the window through recursion.
        /// </summary>
        private void RenameProcess()
        {
            try
            {


                if (this.masterTreeView.SelectedItem != null)
                {
                    this.RefreshProcess();

                    EducationManagementTreeViewItem renamebleItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;

                    RenameMastersWindow winRenameMasters = new RenameMastersWindow();

                    long mstId = renamebleItem.SubjectsMstData.BaseData.Id;
                    string header = ((EducationManagementTreeViewItem)this.masterTreeView.SelectedItem).Header.ToString();

                    winRenameMasters.txtCurrentName.Text = header.Trim();

                    winRenameMasters.cwin.ShowDialog();

                    if (winRenameMasters.renameClicked)
                    {

                        if (!new MstHelper().DuplicateMasterExists(winRenameMasters.NewName, renamebleItem.SubjectsMstData.BaseData.TypeId,
                        true, renamebleItem.SubjectsMstData.BaseData.Id))
                        {

                            string result = RenameDataProcess(mstId, winRenameMasters.NewName);

                            if (string.IsNullOrEmpty(result))
                            {
                                renamebleItem.Header = winRenameMasters.NewName;
                                renamebleItem.SubjectsMstData.BaseData.Name = winRenameMasters.NewName;

                                if (renamebleItem.SubjectsMstData.BaseData.GroupId == 1)
                                {
                                    this._viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.SubjectsMstData.BaseData.Id)).ToList()[0].Name = winRenameMasters.NewName;
                                    this.comboGroup.ItemsSource = null;
                                    this.comboGroup.ItemsSource = this._viewModel.GroupList;
                                }

                            }
                        }

                    }
                    else
                    {
                        if (winRenameMasters.cwin.OKClicked)
                        {
                            this.RenameProcess();
                        }
                    }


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
        /// Sends Rename with MstId and the new name and returns the raw answer, which the caller
        /// treats as success when empty. An exception is shown, and string.Empty is returned.
        /// </summary>
        private string RenameDataProcess(long mstId, string newName)
        {
            try
            {
                XElement output = new XElement("Mst",
                                                new XElement("MstData",
                                                new XAttribute("MstId", mstId),
                                                new XAttribute("Name", newName))
                                                );
                return dch.GetResultFromDataBase(SPName.usp_Mst_SELECT_ByName.ToString(), output, TransType.Rename.ToString());

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return string.Empty;
        }


        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.CreateNewGroup();
        }

        /// <summary>
        /// Starts group creation in create mode. The selected node's name goes into the group combo
        /// text, and GroupCreationORUpdationProcess preselects that node as the parent group when
        /// it is in the group list.
        /// </summary>
        public void CreateNewGroup()
        {
            this.ClearAndFocus();
            this.editMode = false;

            if (this.masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem Fitem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;
                this.comboGroup.Text = Fitem.SubjectsMstData.BaseData.Name;
            }
            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// Starts group creation with no preselected parent. The form is reset and the selected
        /// node deselected, so the dialog sees no selection.
        /// </summary>
        public void CreateGroup()
        {


            this.RefreshProcess();

            if (this.masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;

                selectedItem.IsSelected = false;

            }

            this.GroupCreationORUpdationProcess();

        }

        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.CreateNewMaster();
        }

        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                this.EditMasterProcess();
            }
            else
            {
                MessageBox.Show("Please Select the Master", "msg", MessageBoxButton.OK);

            }
        }
        /// <summary>
        /// Resets the form to create a subject master, putting the selected node's name into the
        /// group combo text.
        /// </summary>
        public void CreateNewMaster()
        {

            this.ClearAndFocus();
            this.editMode = false;

            this.ApplyCreateNewMasterData();

            if (this.masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;
                this.comboGroup.Text = selectedItem.SubjectsMstData.BaseData.Name;
            }
        }

        /// <summary>
        /// Same steps as CreateNewMaster.
        /// </summary>
        public void CreateMaster()
        {
            this.ClearAndFocus();
            this.editMode = false;

            this.ApplyCreateNewMasterData();

            if (this.masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;
                this.comboGroup.Text = selectedItem.SubjectsMstData.BaseData.Name;
            }
        }

        /// <summary>
        /// Clicking a node sets the form's group to the group list entry whose Id equals the node's
        /// ParentId, for groups and subject masters alike. A root node matches no entry, so
        /// GroupData is not assigned.
        /// </summary>
        private void masterTreeView_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;

                this.comboGroup.SelectedIndex = -1;
                if (selectedItem.SubjectsMstData.BaseData.GroupId == 1)
                {
                    List<MstType> list2 = this._viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.SubjectsMstData.BaseData.ParentId)).ToList();

                    if (list2.Count > 0)
                    {
                        this._viewModel._subjectsMstData.GroupData = list2[0];
                    }
                }
                else
                {
                    long parentId = selectedItem.SubjectsMstData.BaseData.ParentId;

                    List<MstType> list2 = this._viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();

                    if (list2.Count > 0)
                    {
                        this._viewModel._subjectsMstData.GroupData = list2[0];
                    }
                }
            }
        }

        /// <summary>
        /// Right-click configures the context menu for the kind of node selected, group or subject
        /// master. With nothing selected, the menu items are collapsed.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                this.contextMenuTreeView.Visibility = System.Windows.Visibility.Visible;
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;

                //specific group click
                if (selectedItem.SubjectsMstData.BaseData.GroupId == 1)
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

                new ContextMenuHelper().SetGivenContextMenuItemVisibilityCollapse(contextMenuTreeView);
            }
        }

        /// <summary>
        /// No configuration is stored; this returns true.
        /// </summary>
        public bool SaveConfiguration()
        {
            return true;
        }

        #region "Group Save "

        /// <summary>
        /// Opens the group dialog. With editMode true, it edits the selected node, copies the
        /// dialog's values back onto it, renames its combo entry and clears editMode. Otherwise the
        /// dialog's result becomes a new bold node in the cache, attached under the chosen parent
        /// group or at the root, and appended to the group list. OKClicked and isSaveOrUpdate are
        /// read straight after constructing CommonGroupMasterUC, and both must be true for anything
        /// to change.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (this.editMode)
            {
                EducationManagementTreeViewItem item = this.masterTreeView.SelectedItem as EducationManagementTreeViewItem;

                if (item != null)
                {
                    CommonGroupMasterUC commMstUC = new CommonGroupMasterUC(this.masterTypeId, this._viewModel.GroupList, this.editMode, new MstType(), item.SubjectsMstData.BaseData);

                    if (commMstUC.win.OKClicked)
                    {
                        if (commMstUC.isSaveOrUpdate)
                        {
                            item.Header = commMstUC._commonMstData.Name.Trim();
                            item.SubjectsMstData.BaseData.Name = commMstUC._commonMstData.Name.Trim();
                            item.SubjectsMstData.BaseData.Code = commMstUC._commonMstData.Code.Trim();
                            item.SubjectsMstData.BaseData.Description = commMstUC._commonMstData.Description.Trim();
                            item.SubjectsMstData.BaseData.TypeId = commMstUC._commonMstData.TypeId;
                            item.SubjectsMstData.BaseData.RoleId = commMstUC._commonMstData.RoleId;

                            // The check uses the GroupId from before the dialog, since it is
                            // overwritten only on the next step.
                            if (!(item.SubjectsMstData.BaseData.GroupId == 1))
                            {
                                item.SubjectsMstData.BaseData.Group = commMstUC._commonMstData.Group;
                            }

                            item.SubjectsMstData.BaseData.GroupId = commMstUC._commonMstData.GroupId;

                            this._viewModel.GroupList.Where(x => x.Id.Equals(item.SubjectsMstData.BaseData.Id)).ToList()[0].Name = item.SubjectsMstData.BaseData.Name;

                            this.comboGroup.ItemsSource = null;
                            this.comboGroup.ItemsSource = this._viewModel.GroupList;



                        }
                    }
                }

                // editMode is cleared even when the dialog was cancelled or no node was selected.
                this.editMode = false;
            }
            else
            {
                CommonMstData groupComboData = new CommonMstData();

                if (this.masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;
                    // The preselected parent is the group list entry with the selected node's Id,
                    // found through ListHelper.
                    groupComboData.Group = new ListHelper().GetMstTypeDataByGivenList(selectedItem.SubjectsMstData.BaseData.Id, this._viewModel.GroupList);
                }

                CommonGroupMasterUC commMstUC = new CommonGroupMasterUC(this.masterTypeId, this._viewModel.GroupList, this.editMode, groupComboData.Group, new CommonMstData());

                if (commMstUC.win.OKClicked)
                {
                    if (commMstUC.isSaveOrUpdate)
                    {
                        EducationManagementTreeViewItem item = new EducationManagementTreeViewItem();
                        item.SubjectsMstData.BaseData.Id = commMstUC._commonMstData.Id;
                        item.SubjectsMstData.BaseData.Name = commMstUC._commonMstData.Name.Trim();
                        item.Header = commMstUC._commonMstData.Name.Trim();
                        item.SubjectsMstData.BaseData.ParentId = commMstUC._commonMstData.ParentId;
                        item.SubjectsMstData.BaseData.Code = commMstUC._commonMstData.Code.Trim();
                        item.SubjectsMstData.BaseData.Description = commMstUC._commonMstData.Description.Trim();
                        item.SubjectsMstData.BaseData.GroupId = commMstUC._commonMstData.GroupId;
                        item.SubjectsMstData.BaseData.TypeId = commMstUC._commonMstData.TypeId;
                        item.SubjectsMstData.BaseData.RoleId = commMstUC._commonMstData.RoleId;



                        this.mstTreeViewItemList.Add(item);
                        // Created groups are drawn bold regardless of the GroupId the dialog
                        // returns.
                        item.FontWeight = FontWeights.Bold;

                        // A Group Id above 0 names the parent group. When no cached node has that
                        // Id, the new node is added to the cache but not to the tree.
                        if (commMstUC._commonMstData.Group.Id > 0)
                        {
                            List<EducationManagementTreeViewItem> parentList = this.mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.Id.Equals(commMstUC._commonMstData.Group.Id)).ToList();

                            if (parentList != null && parentList.Count > 0)
                            {
                                EducationManagementTreeViewItem parentItem = parentList[0];

                                //child of the GroupItem
                                parentItem.Items.Add(item);
                            }
                        }
                        else
                        {
                            this.masterTreeView.Items.Add(item);
                        }

                        //assigned the values to the MstType
                        MstType mc = new MstType();
                        mc.Id = commMstUC._commonMstData.Id;
                        mc.Name = commMstUC._commonMstData.Name;
                        this._viewModel.GroupList.Add(mc);

                        this.comboGroup.ItemsSource = null;
                        this.comboGroup.ItemsSource = this._viewModel.GroupList;
                    }
                }
            }
        }
        #endregion

        #region "Master Search"
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            this.SearchTheMaster();
        }

        private void txtSearch_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.SearchTheMaster();
            }
        }

        /// <summary>
        /// Selects the next node whose cached name contains the search text, ignoring case. Matches
        /// come from the flat cache in its order. Repeating the same text steps through them, while
        /// new text starts again at the first match. Blank text or no match shows a warning and
        /// deselects the current node.
        /// </summary>
        public void SearchTheMaster()
        {
            if (!string.IsNullOrEmpty(this.txtSearch.Text.Trim()))
            {
                List<EducationManagementTreeViewItem> list = mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.Name.ToLower().Contains(this.txtSearch.Text.ToLower().Trim())).ToList();

                if (list.Count > 0)
                {
                    // For example, with three matches for "math", the first search selects index 0
                    // and repeats select 1 and 2. The next repeat raises the count to 3, which the
                    // check below wraps to 0. Both sides are lowercased, so "Math" counts as a
                    // repeat.
                    if (searchText.ToLower().Equals(this.txtSearch.Text.ToLower().Trim()))
                    {
                        this.searchCount++;
                    }
                    else
                    {
                        this.searchCount = 0;
                    }

                    // This wraps the counter back to the first match once it has passed the last
                    // one, also when the match count has shrunk between two searches with the same
                    // text.
                    if (this.searchCount >= list.Count)
                    {
                        this.searchCount = 0;
                    }

                    SelectTheSearchItem(list[this.searchCount]);

                    // Stored only after a match, so text that found nothing does not count as the
                    // previous search.
                    this.searchText = this.txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "No matching names were found.");
                    if (this.masterTreeView.SelectedItem != null)
                    {
                        EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;
                        item.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Enter the Text.");
                if (this.masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)this.masterTreeView.SelectedItem;
                    item.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Selects the node and expands its ancestors so it is visible. Focus then returns to the
        /// search box so Enter moves on to the next match.
        /// </summary>
        public void SelectTheSearchItem(EducationManagementTreeViewItem searchItem)
        {
            searchItem.IsSelected = true;
            this.SelectedItemParent(searchItem, true);
            searchItem.Focus();
            this.txtSearch.Focus();
        }

        public void SelectedItemParent(EducationManagementTreeViewItem item, bool isParent)
        {
            // This walks up the tree through ParentId lookups in the flat list rather than through
            // the visual Parent. Only the direct parent has its whole subtree expanded; higher
            // ancestors, reached with isParent false, are expanded one level.
            List<EducationManagementTreeViewItem> parentList = mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.Id.Equals(item.SubjectsMstData.BaseData.ParentId)).ToList();
            if (parentList.Count > 0)
            {
                List<EducationManagementTreeViewItem> newList = mstTreeViewItemList.Where(x => x.SubjectsMstData.BaseData.Id.Equals(parentList[0].SubjectsMstData.BaseData.ParentId)).ToList();
                if (isParent && parentList[0].HasItems)
                {
                    parentList[0].ExpandSubtree();
                }
                else
                {
                    parentList[0].IsExpanded = true;
                }

                // Recursion ends when no cached record has the grandparent's Id, as for a parent
                // with ParentId 0. For C under B under A, where A is a root: B's subtree is
                // expanded, the call recurses for B, A is expanded, and the lookup for A's parent
                // finds nothing.
                if (newList.Count > 0)
                {
                    isParent = false;
                    SelectedItemParent(parentList[0], isParent);
                }
            }
        }
        #endregion


    }
}
