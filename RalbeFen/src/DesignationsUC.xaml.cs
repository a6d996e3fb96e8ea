/*
 * Maintains a tree of designation masters and groups: it loads every item of this master type from
 * a stored procedure into a flat list, arranges the active ones into a TreeView by ParentId, and
 * lets the user create, edit, rename, move, inactivate and reactivate entries. Each change goes to
 * the database first, and only on success does the code patch the flat list, the tree, the group
 * combo and the login session list to match. The tree holds the same item objects as
 * mstTreeViewItemList, so data changed on an item shows in both. The form panel is bound to the
 * view model's _branchZonesData, which save and update serialize, and editMode chooses between
 * them. A GroupId of 1 is treated as a group and 0 as a master throughout.
 */
using DevExpress.Xpf.Grid;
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
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = PrivoLia.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DesignationsUC.xaml
    /// </summary>
    public partial class DesignationsUC : UserControl, IMaster
    {
        /// <summary>
        /// False makes SaveMaster insert a new master, and true makes it update the master loaded
        /// into the form. EditProcessForNewStructure sets it; RefreshProcess, CreateNewMaster and
        /// the group-edit path clear it.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Last search term, stored trimmed, so SearchTheMaster can tell a repeated search from a
        /// new one.
        /// </summary>
        private string searchText = string.Empty;
        /// <summary>
        /// Index into the current match list. It grows on each repeated search and wraps to 0, so
        /// pressing Enter again steps through all matches.
        /// </summary>
        private int searchCount = 0;
        /// <summary>
        /// Set from the Designations enum value in the constructor. It is sent as TypeId in the
        /// load queries and stamped on new items.
        /// </summary>
        private int masterTypeId;
        /// <summary>
        /// Holds the form data bound to wpMaster (_branchZonesData), the entries shown in
        /// comboGroup (GroupList) and the branch zone entries.
        /// </summary>
        public DesignationsMstViewModel _viewModel;
        /// <summary>
        /// Flat list of every loaded item, inactive ones included. All lookups by Id or ParentId
        /// scan this list rather than the tree, and items stay in it after inactivation so they can
        /// be reactivated by Id.
        /// </summary>
        private List<DesignationsMstTreeViewItem> mstTreeViewItemList;

        private TrailVersionHelper tvH;
        private ConfigurationHelper ch;
        private MstConfigHelper mch;
        private ListHelper lh;
        private MSGHelper msh;
        private DataConnHelper dch;
        private MstHelper mh;

        public DesignationsUC()
        {
            InitializeComponent();
            masterTypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Designations);
            _viewModel = new DesignationsMstViewModel();
            mstTreeViewItemList = new List<DesignationsMstTreeViewItem>();
            tvH = new TrailVersionHelper();
            ch = new ConfigurationHelper();
            mch = new MstConfigHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();
            mh = new MstHelper();
            msh = new MSGHelper();
            // Must run after dch and msh are created above, because loading calls the database
            // through dch and reports errors through msh.
            mstTreeViewItemList = GetMstTreeViewItemList();

            // Built from the flat list just loaded, so it must follow the previous step.
            _viewModel.GroupList = GetGroupList();

            //Load the Mst-TreeView arrangement according to the MstTreeViewItemList.
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);

            // Binds the panel and combos to the current list objects. A later replacement of
            // GroupList therefore also needs ItemsSource reassigned.
            ApplyDataContextAndItemSource();

            // Starts the form in create mode with GroupId 0, which validation treats as a master.
            ApplyCreateNewMasterData();

            // Applies the header configuration for this master type and the logged-in user's role
            // to wpMaster.
            ApplyingScreenConfiguration(masterTypeId);

            // The Loaded handler may select and open a master, which needs the tree already built
            // above.
            this.Loaded += DesignationsUC_Loaded;

            GotFocusForTextFields();
        }

        public DesignationsUC(bool isConfigrable)
        {
            // Only the layout and Tag are prepared here. No helpers, lists or bindings are
            // created, unlike the parameterless constructor.
            InitializeComponent();
            // Created a Tag which to be assigned on Body and Header Panel
            // List<Object> Tag Contains => List<WrapPanel>
            //                              Header or Body

            var con = new List<object>();
            var scrollItemsEntered = new List<WrapPanel>();
            scrollItemsEntered.Add((WrapPanel)wpMaster);

            con.Add(scrollItemsEntered);

            // Tag holds a one-element list whose single element is a List<WrapPanel> containing
            // wpMaster.
            this.Tag = con;
        }

        public void GotFocusForTextFields()
        {
            // Each of the three text boxes selects its whole text when focused, so typing replaces
            // the old value.
            txtName.GotFocus += txtName_GotFocus;
            txtCode.GotFocus += txtCode_GotFocus;
            txtDescription.GotFocus += txtDescription_GotFocus;
        }

        #region Text box Select All Mechanism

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

        #endregion Text box Select All Mechanism

        /// <summary>
        /// Selects and opens the master to be edited when the screen is opened from a parent window
        /// </summary>
        private void DesignationsUC_Loaded(object sender, RoutedEventArgs e)
        {
            // When a parent window asked to edit a given master, the matching item is selected,
            // its ancestors are expanded and the edit flow runs as if it had been opened from the
            // tree. With no match, only the focus change below happens.
            if (LoginUserSession.openParentWindow)
            {
                // Matches LoginUserSession.editMasterId against BaseData.Id in the flat list,
                // which also contains inactive items.
                var mstTreeItemList = (from x in this.mstTreeViewItemList where x.DesignationsMstBranchZonesData.BaseData.Id.Equals(LoginUserSession.editMasterId) select x).ToList();
                if (mstTreeItemList.Count > 0)
                {
                    mstTreeItemList[0].IsSelected = true;
                    // Expands every ancestor so the selected item is visible in the tree.
                    SelectedItemParent(mstTreeItemList[0]);
                    if (masterTreeView.SelectedItem != null)
                    {
                        // Fills GroupData from the item's parent first, then loads the item into
                        // the form in edit mode.
                        TreeViewLeftButtonClickProcess();
                        EditProcessForNewStructure();
                    }
                }
            }
            txtName.Focus();
        }

        #region Properties

        /// <summary>
        /// Changing this value affects later queries and new items but does not reload the list or
        /// tree.
        /// </summary>
        public int MasterTypeId
        {
            get
            { return masterTypeId; }

            set
            { masterTypeId = value; }
        }

        /// <summary>
        /// Validating and saving/updating the values into Database in IMaster Interface Implementation
        /// </summary>
        /// <returns>return 1 if Saved or Updated Successfully</returns>
        public int SaveMaster()
        {
            // All validation steps must pass before anything is written. The method returns 1 only
            // when save or update succeeds, and 0 after a validation failure, a refused update or
            // a failed database call.
            if (DoMasterValidation())
            {
                if (!editMode)
                {
                    return SaveProcessForTheNewlyCreatedMst();
                }
                else
                {
                    // An update is allowed in "Online" mode; in "Offline" mode only when the
                    // master's Id, as text, starts with the session's _lCodeId (Id 501234 with
                    // _lCodeId "50" passes); or for a user who passes ValidationForAdminUser.
                    if (LoginUserSession._dataBaseMode.Equals("Online") || (LoginUserSession._dataBaseMode.Equals("Offline") && _viewModel._branchZonesData.BaseData.Id.ToString().StartsWith(LoginUserSession._lCodeId)) || UserValidationHelper.ValidationForAdminUser())
                    {
                        // Update the Mst in Database and if success update the Edited Mst in Treeview also
                        return UpdateProcessForTheEditedMst();
                    }
                    else
                    {
                        // A refused update shows this message and falls through to return 0.
                        msh.MessageBox(LandevelEnums.MessageType.Information, "Master Can't Update, Contact Admin...");
                    }
                }
            }

            return 0;
        }

        #endregion Properties

        #region Required methods to Save Or Update the Master

        /// <summary>
        /// Validating the Entered Data
        /// </summary>
        /// <returns>
        /// It will return true if the entered data is validated
        /// Otherwise it will return false
        /// </returns>
        private bool EnteredDataIsValid()
        {
            try
            {
                // A name of only spaces is rejected. A null Name throws on Trim and ends in the
                // catch below, which also returns false.
                if (!string.IsNullOrEmpty(_viewModel._branchZonesData.BaseData.Name.Trim()))
                {
                    // Only masters (GroupId 0) need a selected group and a duplicate-name check.
                    // Any other GroupId is accepted once the name is present.
                    if (_viewModel._branchZonesData.BaseData.GroupId == 0) // Master
                    {
                        if (_viewModel._branchZonesData.GroupData.Id > 0)
                        {
                            // A duplicate returns focus to the name box, and the method falls
                            // through to return false.
                            if (!MasterExists())
                            {
                                return true;
                            }
                            else
                            {
                                txtName.Focus();
                            }
                        }
                        else
                        {
                            // GroupData.Id of 0 or less means no group was chosen in comboGroup.
                            msh.MessageBox(LandevelEnums.MessageType.Information, "Select Group");
                            comboGroup.Focus();
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Name should not be Empty ");
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example from a null Name or GroupData, is shown as its
                // message and counts as invalid input.
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
            return false;
        }

        private bool DoMasterValidation()
        {
            // Short-circuit order: entered data, then branch zone, then the configured required
            // header fields of wpMaster. A failing check stops the later ones from running.
            if (EnteredDataIsValid() && BranchZonesValidation())
            {
                if (mch.DoUserRequiredHeaderValidation((WrapPanel)wpMaster))
                {
                    return true;
                }
            }
            return false;
        }

        public bool BranchZonesValidation()
        {
            // Only masters must have a branch zone with Id above 0. Any other GroupId passes
            // without a branch zone.
            if (_viewModel._branchZonesData.BaseData.GroupId == 0)
            {
                if (_viewModel._branchZonesData.BranchZone.Id > 0)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select Branch Zone.");
                    comboBranchZones.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checking whether the entered Mst already exists or not
        /// </summary>
        /// <returns>
        /// It will return if the mst already exists
        /// Otherwise it will return false
        /// </returns>
        private bool MasterExists()
        {
            // Checks the form's name and type. In edit mode the form's current Id is passed along.
            return mh.DuplicateMasterExists(_viewModel._branchZonesData.BaseData.Name, _viewModel._branchZonesData.BaseData.TypeId, editMode, _viewModel._branchZonesData.BaseData.Id);
        }

        #endregion Required methods to Save Or Update the Master

        #region SAVE the Mst if no Mst exists with the entered name ,Assigning the Mst to the respected TreeViewitem as Child or Parent

        private int SaveProcessForTheNewlyCreatedMst()
        {
            int result = 0;
            // Writes the new Id, ParentId, TypeId and Inactive into the form data. It must come
            // before GetMasterXElementData, which serializes those values.
            AssingtheParentId();
            XElement mstXEle = _viewModel.GetMasterXElementData();
            // Success requires a response that parses as a positive long. An empty, non-numeric or
            // zero response only refocuses the name box and returns 0.
            string res = dch.GetResultFromDataBase(SPName.CURDMST.ToString(), mstXEle, $"{TransType.Save}");
            long mstId;
            if (long.TryParse(res, out mstId) && mstId > 0)
            {
                // The tree item takes the Id set in AssingtheParentId. The returned mstId is used
                // below only for the group combo entry.
                DesignationsMstTreeViewItem item = new DesignationsMstTreeViewItem(_viewModel._branchZonesData.BaseData.Id, _viewModel._branchZonesData.BaseData.Name.Trim());
                item.DesignationsMstBranchZonesData.BaseData.TypeId = MasterTypeId;
                item.DesignationsMstBranchZonesData.BaseData.ParentId = _viewModel._branchZonesData.BaseData.ParentId;
                item.DesignationsMstBranchZonesData.BaseData.Code = _viewModel._branchZonesData.BaseData.Code.Trim();
                item.DesignationsMstBranchZonesData.BaseData.Description = _viewModel._branchZonesData.BaseData.Description.Trim();
                item.DesignationsMstBranchZonesData.BaseData.GroupId = _viewModel._branchZonesData.BaseData.GroupId;
                item.DesignationsMstBranchZonesData.BranchZone.Id = _viewModel._branchZonesData.BranchZone.Id;
                item.DesignationsMstBranchZonesData.BaseData.RoleId = _viewModel._branchZonesData.BaseData.RoleId;
                item.DesignationsMstBranchZonesData.BranchZone = _viewModel._branchZonesData.BranchZone;
                item.designationsMstBranchZonesData.GroupData = _viewModel._branchZonesData.GroupData;
                // Added to the flat list first, so later Id and ParentId lookups find the new
                // item.
                mstTreeViewItemList.Add(item);
                // With a group chosen, the group's item is found in the flat list by GroupData.Id
                // and the new item is nested under it.
                if (_viewModel._branchZonesData.GroupData.Id > 0)
                {
                    var mstTreeItemList = (from x in this.mstTreeViewItemList where x.DesignationsMstBranchZonesData.BaseData.Id.Equals(_viewModel._branchZonesData.GroupData.Id) select x).ToList();
                    mstTreeItemList[0].Items.Add(item);
                    // A GroupId of 1 makes the new item a group: it is bolded and added to
                    // GroupList. Setting ItemsSource to null and back makes the combo re-read the
                    // changed list.
                    if (item.DesignationsMstBranchZonesData.BaseData.GroupId == 1)
                    {
                        // applying the BOLD Font weight to Item if it is Group
                        item.FontWeight = System.Windows.FontWeights.Bold;
                        // To add the created group name to comboGroup DataList also
                        MstType mstTypeData = new MstType();
                        mstTypeData.Id = mstId;
                        mstTypeData.Name = item.DesignationsMstBranchZonesData.BaseData.Name;
                        _viewModel.GroupList.Add(mstTypeData);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                    {
                        // applying the normal Font weight to Item if it is Master
                        item.FontWeight = System.Windows.FontWeights.Normal;
                    }
                }
                else
                {
                    // applying the normal Font weight to Item if it is Master

                    item.FontWeight = System.Windows.FontWeights.Normal;
                    // Without a group, the new master becomes a root of the tree.
                    masterTreeView.Items.Add(item);
                }
                msh.MessageBox(LandevelEnums.MessageType.Information, "Master Created Successfully.");
                item.IsSelected = false;
                result = 1;
                // Resets the form to create mode and clears the search box, ready for the next
                // entry. editMode is already false on this path.
                ClearAllControls();
                txtName.Focus();
            }
            else
            {
                txtName.Focus();
            }

            return result;
        }

        private void AssingtheParentId()
        {
            // ParentId is the chosen group's Id, or 0 when none is chosen, which places the item
            // at the tree root. For example, group Id 42 gives ParentId 42.
            long parentId = 0;
            if (_viewModel._branchZonesData.GroupData.Id > 0)
            {
                parentId = _viewModel._branchZonesData.GroupData.Id;
            }
            // The new master's Id is assigned here, before the save call, rather than taken from
            // the database response.
            _viewModel._branchZonesData.BaseData.Id = ch.GetMasterId();
            _viewModel._branchZonesData.BaseData.ParentId = parentId;
            _viewModel._branchZonesData.BaseData.TypeId = MasterTypeId;
            _viewModel._branchZonesData.BaseData.Inactive = 0;
        }

        private void AddGrouptoGroupList()
        {
            // Turns the form's current Id and Name into a group combo entry.
            var g = new MstType();
            g.Id = _viewModel._branchZonesData.BaseData.Id;
            g.Name = _viewModel._branchZonesData.BaseData.Name;
            _viewModel.GroupList.Add(g);
        }

        private void MessageDisplayingForNewlyCreatedorUpdatedItem()
        {
            // Getting popup Messages
            if (editMode)
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Master Updated Successfully.");
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Master Created Successfully.");
            }
        }

        private void MessageDisplayingForNewlyCreatedorUpdatedGroup()
        {
            // Getting popup Messages
            if (editMode)
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Group Updated Successfully.");
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Group Created Successfully.");
            }
        }

        #endregion SAVE the Mst, if no Mst exists with the entered name ,Assigning the Mst to the respected TreeViewitem as Child or Parent

        #region UPDATE the edited Mst,if no Mst exists with the entered name ,Assigning the Mst to the respected TreeViewitem as Child or Parent

        private int UpdateProcessForTheEditedMst()
        {
            int result = 0;
            // Finds the edited item in the flat list by the Id that EditProcessForNewStructure
            // copied into the form.
            var mstTreeItemList = (from x in this.mstTreeViewItemList where x.DesignationsMstBranchZonesData.BaseData.Id.Equals(_viewModel._branchZonesData.BaseData.Id) select x).ToList();
            DesignationsMstTreeViewItem item = mstTreeItemList[0];
            // A master takes its new parent from the selected group. A group keeps its existing
            // parent, so editing a group here never moves it.
            if (item.DesignationsMstBranchZonesData.BaseData.GroupId != 1)
            {
                _viewModel._branchZonesData.BaseData.ParentId = _viewModel._branchZonesData.GroupData.Id;
            }
            else
            {
                _viewModel._branchZonesData.BaseData.ParentId = item.DesignationsMstBranchZonesData.BaseData.ParentId;
            }
            XElement mstXEle = _viewModel.GetMasterXElementData();
            // An empty response means the update succeeded. Any returned text is treated as
            // failure.
            string res = dch.GetResultFromDataBase(SPName.CURDMST.ToString(), mstXEle, $"{TransType.Update}");
            if (string.IsNullOrEmpty(res))
            {
                // Order matters. Properties are copied first; the move step then compares the
                // item's still-old ParentId with the new one; only after that is the item's
                // ParentId overwritten. Setting it earlier would make the comparison equal and
                // skip the move.
                UpdatetheItemProperties(item);
                ItemMovingProcessforUpdatedItem(item);
                if (item.DesignationsMstBranchZonesData.BaseData.GroupId != 1)
                {
                    item.DesignationsMstBranchZonesData.BaseData.ParentId = _viewModel._branchZonesData.GroupData.Id;
                }
                // Replaces this master's entry in the session list with the item's updated data.
                LoginsessionListRefreshProcessforUpdatedItem(item);
                // Shown before RefreshProcess clears editMode, so the "Updated" wording is used.
                MessageDisplayingForNewlyCreatedorUpdatedItem();
                item.IsSelected = false;
                result = 1;
                RefreshProcess();
            }
            else
            {
                txtName.Focus();
            }
            return result;
        }

        private void UpdatetheItemProperties(DesignationsMstTreeViewItem item)
        {
            // Header is updated too, so the tree shows the new name.
            item.Header = _viewModel._branchZonesData.BaseData.Name.Trim();
            item.DesignationsMstBranchZonesData.BaseData.Name = _viewModel._branchZonesData.BaseData.Name.Trim();
            item.DesignationsMstBranchZonesData.BaseData.Code = _viewModel._branchZonesData.BaseData.Code.Trim();
            item.DesignationsMstBranchZonesData.BaseData.Description = _viewModel._branchZonesData.BaseData.Description.Trim();
            item.DesignationsMstBranchZonesData.BaseData.RoleId = _viewModel._branchZonesData.BaseData.RoleId;
            item.DesignationsMstBranchZonesData.BranchZone = _viewModel._branchZonesData.BranchZone;
            item.DesignationsMstBranchZonesData.GroupData = _viewModel._branchZonesData.GroupData;
            // Uses the item's old GroupId, because the last line of this method overwrites it.
            if (item.DesignationsMstBranchZonesData.BaseData.GroupId != 1)
            {
                item.DesignationsMstBranchZonesData.BaseData.Group = _viewModel._branchZonesData.BaseData.Group;
            }
            item.DesignationsMstBranchZonesData.BaseData.GroupId = _viewModel._branchZonesData.BaseData.GroupId;
        }

        private void ItemMovingProcessforUpdatedItem(DesignationsMstTreeViewItem item)
        {
            //  item.DesignationsMstBranchZonesData.BaseData.ParentId => old ParentId
            if (item.DesignationsMstBranchZonesData.BaseData.ParentId != _viewModel._branchZonesData.BaseData.ParentId)
            {
                // The old parent is found by the old ParentId. A root item (ParentId 0) has no
                // match and is removed from the tree's top level instead.
                var oldParentList = (from x in this.mstTreeViewItemList where x.DesignationsMstBranchZonesData.BaseData.Id.Equals(item.DesignationsMstBranchZonesData.BaseData.ParentId) select x).ToList();
                if (oldParentList.Count > 0)
                {
                    oldParentList[0].Items.Remove(item);
                }
                else
                {
                    masterTreeView.Items.Remove(item);
                }
                // When no item has the new ParentId, the item is added at the root only if the
                // form's Group Id is 0. Otherwise it is left out of the tree.
                var newParentList = (from x in this.mstTreeViewItemList where x.DesignationsMstBranchZonesData.BaseData.Id.Equals(_viewModel._branchZonesData.BaseData.ParentId) select x).ToList();
                if (newParentList.Count > 0)
                {
                    newParentList[0].Items.Add(item);
                }
                else
                {
                    if (_viewModel._branchZonesData.BaseData.Group.Id == 0)
                    {
                        masterTreeView.Items.Add(item);
                    }
                }
            }
        }

        #endregion UPDATE the edited Mst,if no Mst exists with the entered name ,Assigning the Mst to the respected TreeViewitem as Child or Parent

        public bool SaveConfiguration()
        {
            // Runs the master configuration for this type. The method returns false whatever that
            // call does.
            MasterConfigurationHelper mChelp = new MasterConfigurationHelper();
            mChelp.ConfigurationInMaster(masterTypeId);
            return false;
        }

        #region RefreshMaster related methods

        public void Refresh()
        {
            // Returns the form to create mode, then rebuilds the tree from the in-memory flat
            // list. The database is not read again.
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
        }

        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
        }

        public void ClearAllControls()
        {
            // Unlike RefreshProcess, this leaves editMode and GroupData as they are and clears
            // BaseData.Group and BranchZone instead.
            ClearAndFocus();
            _viewModel._branchZonesData.BaseData.Group = null;
            _viewModel._branchZonesData.BranchZone = null;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
        }

        private void RefreshProcess()
        {
            // Leaves edit mode and clears GroupData and BranchZone before the form returns to
            // create mode.
            editMode = false;
            ClearAndFocus();
            _viewModel._branchZonesData.GroupData = null;
            _viewModel._branchZonesData.BranchZone = null;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
        }

        public void ClearAndFocus()
        {
            // Clears the view model's values, blanks both combo texts, re-enables comboGroup and
            // focuses the name box.
            _viewModel.ClearingValues();
            comboBranchZones.Text = null;
            comboGroup.Text = null;
            comboGroup.IsEnabled = true;
            txtName.Focus();
        }

        public void ApplyCreateNewMasterData()
        {
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            // GroupId 0 is what validation and SaveProcessForTheNewlyCreatedMst treat as a master.
            _viewModel._branchZonesData.BaseData.GroupId = 0;
        }

        public void ApplyEditedMasterData()
        {
            lblGroupMandatory.Text = "*";
            // Switches only the labels. GroupId keeps the value copied from the edited item.
            lblMessage.Text = "Edit Master";
            comboGroup.IsEnabled = true;
        }

        #endregion RefreshMaster related methods

        #region Show Inactive Masters

        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        private void ShowInactiveMastersProcess()
        {
            try
            {
                ClearAndFocus();
                // The request carries only this master type's TypeId.
                XElement mstXele = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));
                string res = dch.GetResultFromDataBase(SPName.CURDMST.ToString(), mstXele, TransType.GetInactiveMstsTreeView.ToString());
                // An empty response means there are no inactive masters to show.
                if (!string.IsNullOrEmpty(res))
                {
                    XElement mstXelement = XElement.Parse(res);
                    ShowInactiveMastersWindow showInactiveWin = new ShowInactiveMastersWindow(mstXelement, MasterTypeId);
                    // ShowDialog blocks until the window closes, so its flags are read afterwards.
                    showInactiveWin.cwin.ShowDialog();
                    // transaction Processing
                    if (showInactiveWin.inactiveClicked == true)
                    {
                        // The items ticked for activation are sent together as one XML to the
                        // activation transaction. An empty result means success.
                        List<BaseMstTreeViewItem> baseTreeViewList = showInactiveWin.BaseMstTreeViewItemList;
                        if (baseTreeViewList != null && baseTreeViewList.Count > 0)
                        {
                            MstTreeHelper mstTreeHelper = new MstTreeHelper();
                            // SQL XElement will be formed in this method
                            XElement childXE = mstTreeHelper.GetXElementByBaseMstTreeViewItemList(baseTreeViewList);
                            string result = dch.GetResultFromDataBase(SPName.CURDMSTACCTREEBAL.ToString(), childXE, $"{TransType.Activation}");
                            if (string.IsNullOrEmpty(result))
                            {
                                foreach (var item in baseTreeViewList)
                                {
                                    // Each activated Id is found in the flat list and marked
                                    // active. The tree rebuild then shows the items under their
                                    // parents again.
                                    var mstTreeItemList = (from x in this.mstTreeViewItemList where x.DesignationsMstBranchZonesData.BaseData.Id.Equals(item.BaseData.Id) select x).ToList();
                                    mstTreeItemList[0].DesignationsMstBranchZonesData.BaseData.Inactive = 0;
                                }
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);

                                #region For Combo and Groups

                                // Rebuilt because activated groups become selectable again; the
                                // combo is rebound through null so it re-reads the new list.
                                _viewModel.GroupList = GetGroupList();
                                //Applying the reorder groupList
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;

                                #endregion For Combo and Groups
                            }
                        }
                    }
                    else
                    {
                        // Refresh Clicked in show inactive window
                        if (showInactiveWin.cwin.OKClicked)
                        {
                            // OK without activation is treated as a refresh. The whole process
                            // runs again, reopening the window with freshly loaded data.
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                // Covers parse errors in the response as well as database failures.
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
        }

        #endregion Show Inactive Masters

        #region CreateGroup

        public void CreateGroup()
        {
            // Leaves edit mode first so GroupCreationORUpdationProcess takes its create branch.
            // Deselecting means no parent group is preselected.
            RefreshProcess();
            UnSelecttheSelectedItem();
            GroupCreationORUpdationProcess();
        }

        private void UnSelecttheSelectedItem()
        {
            if (masterTreeView.SelectedItem != null)
            {
                // The cast assumes the tree holds only DesignationsMstTreeViewItem objects.
                var item = (DesignationsMstTreeViewItem)masterTreeView.SelectedItem;
                item.IsSelected = false;
            }
        }

        #endregion CreateGroup

        #region CreateMaster

        public void CreateMaster()
        {
            // Unlike CreateNewMaster, this deselects the tree item, so no group is filled into
            // comboGroup.
            RefreshProcess();
            UnSelecttheSelectedItem();
            ApplyCreateNewMasterData();
        }

        #endregion CreateMaster

        #region Getting Mst TreeView list

        private List<DesignationsMstTreeViewItem> GetMstTreeViewItemList()
        {
            List<DesignationsMstTreeViewItem> baseTreeViewList = new List<DesignationsMstTreeViewItem>();
            try
            {
                // The response is expected as a root whose children each carry a TypeId attribute
                // and hold one element per master.
                XElement mstXele = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));
                string res = dch.GetResultFromDataBase(SPName.CURDMST.ToString(), mstXele, TransType.GetMstsTreeView.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    XElement mstXelement = XElement.Parse(res);
                    // Items are added in response order. If an exception occurs, the items parsed
                    // so far are still returned after the message.
                    foreach (XElement typeIdElements in mstXelement.Elements())
                    {
                        int typeId = Convert.ToInt32(typeIdElements.Attribute("TypeId").Value);
                        foreach (XElement eachMstXe in typeIdElements.Elements())
                        {
                            DesignationsMstTreeViewItem item = GetBaseMstTreeViewItem(eachMstXe, typeId);
                            baseTreeViewList.Add(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
            return baseTreeViewList;
        }

        public DesignationsMstTreeViewItem GetBaseMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            // MstId, Name, ParentId, Code, Description and Inactive must be present. A missing one
            // throws on .Value, which the caller catches.
            DesignationsMstTreeViewItem item = new DesignationsMstTreeViewItem(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
            item.DesignationsMstBranchZonesData.BaseData.TypeId = mstTypeId;
            item.DesignationsMstBranchZonesData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            item.DesignationsMstBranchZonesData.BaseData.Code = mstXEle.Attribute("Code").Value;
            item.DesignationsMstBranchZonesData.BaseData.Description = mstXEle.Attribute("Description").Value;
            item.DesignationsMstBranchZonesData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            // GroupId and RoleId are optional. When absent, the item keeps the values set by its
            // constructor.
            if (mstXEle.Attribute("GroupId") != null)
            {
                item.DesignationsMstBranchZonesData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            }
            if (mstXEle.Attribute("RoleId") != null)
                item.DesignationsMstBranchZonesData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);
            if (mstXEle.HasElements)
            {
                foreach (XElement childMstXele in mstXEle.Elements())
                {
                    // Only child elements named BranchZoneInfo are read, using their ChitNameId
                    // attribute. If several are present, the last one wins.
                    if (childMstXele.Name.ToString() == "BranchZoneInfo")
                    {
                        item.DesignationsMstBranchZonesData.BranchZone = lh.GetCommonMstData(childMstXele.Attribute("ChitNameId").Value);
                    }
                }
            }
            return item;
        }

        #endregion Getting Mst TreeView list

        #region Combo Box Data list

        /// <summary>
        /// Returns a new list on each call, so assigning it to GroupList also requires comboGroup's
        /// ItemsSource to be reassigned.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            var g = new List<MstType>();
            // The combo list holds every active group in the flat list, in list order.
            var groupList = (from x in mstTreeViewItemList where x.DesignationsMstBranchZonesData.BaseData.GroupId == 1 && x.DesignationsMstBranchZonesData.BaseData.Inactive == 0 select x).ToList();
            MstType _mstTypeData;

            foreach (var item in groupList)
            {
                _mstTypeData = new MstType();
                _mstTypeData.Id = item.DesignationsMstBranchZonesData.BaseData.Id;
                _mstTypeData.Name = item.DesignationsMstBranchZonesData.BaseData.Name;
                g.Add(_mstTypeData);
            }
            return g;
        }

        #endregion Combo Box Data list

        #region LoadingMstTreeViewByMstTreeViewItemListMechanism

        /// <summary>
        /// Helps to load TreeView items arrangement by the given MstTreeViewItem list
        /// </summary>
        /// <param name="treeView"></param>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView)
        {
            // A null or empty flat list leaves the tree as it is, without clearing it.
            if (mstTreeViewItemList != null && mstTreeViewItemList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView);
            }
        }

        private void AddingMstTreeViewItemsToTreeView(TreeView treeView)
        {
            try
            {
                // Clearing first, and clearing each parent's children during recursion, detaches
                // items before they are re-added. WPF refuses to add an element that still has a
                // logical parent.
                treeView.Items.Clear();
                // Roots are items with ParentId 0. An inactive root is skipped together with its
                // whole subtree.
                var parentList = (from x in this.mstTreeViewItemList where x.DesignationsMstBranchZonesData.BaseData.ParentId.Equals(0) select x).ToList();
                foreach (DesignationsMstTreeViewItem parentItem in parentList)
                {
                    if (parentItem.DesignationsMstBranchZonesData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        // Children are found by scanning the whole flat list for matching
                        // ParentId, once per shown item.
                        var childList = (from x in this.mstTreeViewItemList where x.DesignationsMstBranchZonesData.BaseData.ParentId.Equals(parentItem.DesignationsMstBranchZonesData.BaseData.Id) select x).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            // adding child items process
                            AddingChildItemsToParentTreeViewItem(parentItem, childList);
                        }
                        // applying the font weight to the tree view item
                        ApplyFontWeightToTreeViewItem(parentItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
        }

        private void AddingChildItemsToParentTreeViewItem(DesignationsMstTreeViewItem parentItem, List<DesignationsMstTreeViewItem> childList)
        {
            try
            {
                // The recursion goes as deep as the ParentId chain. An inactive child hides all of
                // its descendants.
                parentItem.Items.Clear();
                foreach (var item in childList)
                {
                    if (item.DesignationsMstBranchZonesData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        var mstItemList = (from x in this.mstTreeViewItemList where x.DesignationsMstBranchZonesData.BaseData.ParentId.Equals(item.DesignationsMstBranchZonesData.BaseData.Id) select x).ToList();
                        if (mstItemList != null && mstItemList.Count > 0)
                        {
                            // adding child items process
                            AddingChildItemsToParentTreeViewItem(item, mstItemList);
                        }
                        // applying the font weight to the tree view item
                        ApplyFontWeightToTreeViewItem(item);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
        }

        /// <summary>
        /// Bold Font weight if the Mst is Group
        /// Normal Font weight if the Mst is Master
        /// </summary>
        /// <param name="item"></param>
        private void ApplyFontWeightToTreeViewItem(DesignationsMstTreeViewItem item)
        {
            // Any non-zero GroupId is bolded, not only 1.
            if (item.DesignationsMstBranchZonesData.BaseData.GroupId == 0)
            {
                item.FontWeight = System.Windows.FontWeights.Normal;
            }
            else
            {
                item.FontWeight = System.Windows.FontWeights.Bold;
            }
        }

        #endregion LoadingMstTreeViewByMstTreeViewItemListMechanism

        #region Data Assigning

        public void ApplyDataContextAndItemSource()
        {
            // Form fields bind to _branchZonesData, so replacing its sub-objects such as
            // BranchZone changes what the controls show.
            wpMaster.DataContext = _viewModel._branchZonesData;
            comboGroup.ItemsSource = _viewModel.GroupList;
            comboBranchZones.ItemsSource = _viewModel.BranchZonesList;
        }

        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            // Uses the logged-in user's role. A null or empty configuration applies nothing.
            XElement screenConfigData = mch.GetScreenConfigurationData(masterTypeId, LoginUserSession._userRoleId);
            if (screenConfigData != null && screenConfigData.HasElements)
            {
                foreach (XElement lvl1 in screenConfigData.Elements())
                {
                    // Only Header elements configure wpMaster. Body elements are matched but not
                    // applied.
                    if (lvl1.Name.ToString() == "Header")
                    {
                        var h = lvl1.Elements().ToList();
                        mch.GetMasterConfiguration(h, _viewModel._branchZonesData, wpMaster);
                    }
                    else if (lvl1.Name.ToString() == "Body")
                    {
                    }
                }
            }
        }

        #endregion Data Assigning

        #region Selecting the Item Parent Item Process

        public void SelectedItemParent(DesignationsMstTreeViewItem item)
        {
            // Walks up by ParentId, expanding each ancestor that has children. For C under B under
            // root A: the call for C expands B, finds A as B's parent and recurses; the call for B
            // expands A, and A's ParentId 0 matches nothing, so the walk stops.
            var parentList = (from x in mstTreeViewItemList where x.DesignationsMstBranchZonesData.BaseData.Id.Equals(item.DesignationsMstBranchZonesData.BaseData.ParentId) select x).ToList();
            if (parentList.Count > 0)
            {
                var parentItem = (from x in mstTreeViewItemList where x.DesignationsMstBranchZonesData.BaseData.Id.Equals(parentList[0].DesignationsMstBranchZonesData.BaseData.ParentId) select x).ToList();
                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }

                if (parentItem.Count > 0)
                {
                    // Recursive Call
                    SelectedItemParent(parentList[0]);
                }
            }
        }

        #endregion Selecting the Item Parent Item Process

        #region TreeView Context Menu

        #region Left Click

        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TreeViewLeftButtonClickProcess();
        }

        private void TreeViewLeftButtonClickProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                var mstTreeViewItemSelected = (DesignationsMstTreeViewItem)masterTreeView.SelectedItem;
                // Clears the combo selection before GroupData is set from the selected item's
                // ParentId and GroupList, so the combo shows that item's current group.
                comboGroup.SelectedIndex = -1;
                long parentId = mstTreeViewItemSelected.DesignationsMstBranchZonesData.BaseData.ParentId;
                _viewModel._branchZonesData.GroupData = mh.GetMstTypeDataByGivenList(parentId, _viewModel.GroupList);
            }
        }

        #endregion Left Click

        #region Right Click

        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                // all menu items will be visible
                contextMenuTreeView.Visibility = Visibility.Visible;
                var item = (DesignationsMstTreeViewItem)masterTreeView.SelectedItem;
                // Groups and masters get different context-menu setups. With nothing selected,
                // every menu item is collapsed.
                if (item.DesignationsMstBranchZonesData.BaseData.GroupId == 1) // if the item is group
                {
                    // for Group context Menu
                    ContextMenuHelper help = new ContextMenuHelper();
                    help.MasterContextMenuConfigurationForGroupClick(contextMenuTreeView);
                }
                else // otherwise master
                {
                    // for Master context Menu
                    ContextMenuHelper help = new ContextMenuHelper();
                    help.MasterContextMenuConfigurationForMasterClick(contextMenuTreeView);
                }
            }
            else
            {
                ContextMenuHelper help = new ContextMenuHelper();
                help.SetGivenContextMenuItemVisibilityCollapse(contextMenuTreeView);
            }
        }

        public void GetContextMenuAllItemsVisible()
        {
            newGroupMenuItem.Visibility = Visibility.Visible;
            newMasterMenuItem.Visibility = Visibility.Visible;
            editMenuItem.Visibility = Visibility.Visible;
            // For an admin user the Inactivate item is collapsed here. For other users its
            // visibility is left unchanged.
            if (UserValidationHelper.ValidationForAdminUser())
            {
                inactiveMenuItem.Visibility = Visibility.Collapsed;
            }
            moveMenuItem.Visibility = Visibility.Visible;
            refreshMenuItem.Visibility = Visibility.Visible;
            renameMenuItem.Visibility = Visibility.Visible;
        }

        public void GetContextMenuVisibleAndCollapsed()
        {
            newGroupMenuItem.Visibility = Visibility.Collapsed;
            newMasterMenuItem.Visibility = Visibility.Collapsed;
            editMenuItem.Visibility = Visibility.Visible;
            // Here the Inactivate item is made visible only for an admin user. Otherwise its
            // visibility is left unchanged.
            if (UserValidationHelper.ValidationForAdminUser())
            {
                inactiveMenuItem.Visibility = Visibility.Visible;
            }
            moveMenuItem.Visibility = Visibility.Visible;
            refreshMenuItem.Visibility = Visibility.Visible;
            renameMenuItem.Visibility = Visibility.Visible;
        }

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

        #endregion Right Click

        #region Login Session List Refresh Process for the Updated Item Mechanism

        /// <summary>
        ///  Adding the Name and parentId of the updated item to the LoginUserSession._MstDataList
        /// </summary>
        /// <param name="item">
        /// Updated Item from TreeView
        /// </param>
        private void LoginsessionListRefreshProcessforUpdatedItem(DesignationsMstTreeViewItem item)
        {
            // Nothing is added when the session list has no entry with this Id. When it has one,
            // the first match is removed and the item's data is appended at the end.
            var mstList = (from x in LoginUserSession._LoginMstDataList where x.Id.Equals(item.DesignationsMstBranchZonesData.BaseData.Id) select x).ToList();
            if (mstList != null && mstList.Count > 0)
            {
                LoginUserSession._LoginMstDataList.Remove((from x in LoginUserSession._LoginMstDataList where x.Id.Equals(item.DesignationsMstBranchZonesData.BaseData.Id) select x).ToList()[0]);
                LoginUserSession._LoginMstDataList.Add(item.DesignationsMstBranchZonesData.BaseData);
            }
        }

        /// <summary>
        /// Assigning source & Refreshing the Group combo box list
        /// </summary>
        private void GroupComboBoxListRefreshProcess()
        {
            // Both combos are rebound through null so they re-read their lists after in-place
            // changes.
            comboGroup.ItemsSource = null;
            comboGroup.ItemsSource = _viewModel.GroupList;

            comboBranchZones.ItemsSource = null;
            comboBranchZones.ItemsSource = _viewModel.BranchZonesList;
        }

        private void LoginsessionListRefreshProcessforNewlyCreatedItem(DesignationsMstTreeViewItem newlyCreatedItem)
        {
            // Adding Newly Created Item to the LoginUserSession._MstDataList
            // If TypeId < 1100 thhen it will be user's Mst
            // It needed to added into PartyMst list
            if (newlyCreatedItem.DesignationsMstBranchZonesData.BaseData.TypeId < 1100) // user Mst
            {
                PartyMstData partyMstData = new PartyMstData();
                partyMstData.BaseData = newlyCreatedItem.DesignationsMstBranchZonesData.BaseData;
            }
            else
            {
                LoginUserSession._LoginMstDataList.Add(newlyCreatedItem.DesignationsMstBranchZonesData.BaseData);
            }
        }

        #endregion Login Session List Refresh Process for the Updated Item Mechanism

        #region Tree View's context menu items click event handler

        #region Register Keyboard key events for TreeView

        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 on the tree starts a rename, the same as the context menu item.
            if (e.Key == Key.F2)
            {
                RenameProcess();
            }
        }

        #endregion Register Keyboard key events for TreeView

        #region Renaming Process

        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }

        private void RenameProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                // Resets the form and edit mode before the rename window opens, so the form no
                // longer shows the item being renamed.
                RefreshProcess();
                DesignationsMstTreeViewItem item = (DesignationsMstTreeViewItem)masterTreeView.SelectedItem;
                RenameMastersWindow renameWin = new RenameMastersWindow();
                long mstId = item.DesignationsMstBranchZonesData.BaseData.Id;
                string curName = ((DesignationsMstTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                renameWin.txtCurrentName.Text = curName.Trim();
                // Modal: the window's flags and NewName are read after it closes.
                renameWin.cwin.ShowDialog();
                if (renameWin.renameClicked == true)
                {
                    // The duplicate check runs in edit mode with the item's own Id, and the rename
                    // happens only when it reports no duplicate.
                    if (!mh.DuplicateMasterExists(renameWin.NewName, item.DesignationsMstBranchZonesData.BaseData.TypeId, true, item.DesignationsMstBranchZonesData.BaseData.Id))
                    {
                        RenameDataProcessForRenamedItem(item, renameWin.NewName.Trim());
                    }
                }
                else
                {
                    // OK without rename is treated as a refresh and reopens the window through a
                    // recursive call.
                    if (renameWin.cwin.OKClicked)
                    {
                        RenameProcess();
                    }
                }
                // The selection is cleared whatever the window outcome was.
                item.IsSelected = false;
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select the Master");
            }
        }

        private void RenameDataProcessForRenamedItem(DesignationsMstTreeViewItem renamebleItem, string newName)
        {
            string res = mh.RenameDataProcess(newName, renamebleItem.DesignationsMstBranchZonesData.BaseData);
            // An empty result means success. The header, the item data, the session list and, for
            // a group, its GroupList entry all take the new name.
            if (string.IsNullOrEmpty(res))
            {
                renamebleItem.Header = newName;
                renamebleItem.DesignationsMstBranchZonesData.BaseData.Name = newName;
                LoginsessionUpdationInRenameProcess(renamebleItem.DesignationsMstBranchZonesData.BaseData.Id, newName);
                if (renamebleItem.DesignationsMstBranchZonesData.BaseData.GroupId == 1)
                {
                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.DesignationsMstBranchZonesData.BaseData.Id)).ToList()[0].Name = newName;
                    GroupComboBoxListRefreshProcess();
                }
            }
            else
            {
                // Any non-empty result is reported as a name clash.
                msh.MessageBox(LandevelEnums.MessageType.Information, "Already Master exists  with this Name");
            }
        }

        private void LoginsessionUpdationInRenameProcess(long mstId, string newName)
        {
            var mstList = (from x in LoginUserSession._LoginMstDataList where x.Id.Equals(mstId) select x).ToList();
            if (mstList != null && mstList.Count > 0)
            {
                // Only the first session entry with this Id is renamed.
                LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList()[0].Name = newName;
            }
        }

        #endregion Renaming Process

        #region Creating Group Process

        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        public void CreateNewGroup()
        {
            // Unlike CreateGroup, the tree selection is kept, so the selected item can become the
            // preselected parent group.
            RefreshProcess();
            GroupCreationORUpdationProcess();
        }

        #endregion Creating Group Process

        #region Creating Master Process

        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        public void CreateNewMaster()
        {
            // Keeps the tree selection, so the selected item's name is filled into the group combo
            // below.
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            SelectedItemGroupSettotheComboGroupBox();
        }

        private void SelectedItemGroupSettotheComboGroupBox()
        {
            if (masterTreeView.SelectedItem != null)
            {
                // Selected Group name
                var item = (DesignationsMstTreeViewItem)masterTreeView.SelectedItem;
                // Selecting Group Name in combo Box
                comboGroup.Text = item.DesignationsMstBranchZonesData.BaseData.Name;
            }
        }

        #endregion Creating Master Process

        #region Editing Process

        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            EditProcessForNewStructure();
        }

        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditProcessForNewStructure();
        }

        private void EditProcessForNewStructure()
        {
            if (masterTreeView.SelectedItem != null)
            {
                // The form is cleared before editMode is set, so nothing from a previous entry
                // remains.
                ClearAndFocus();
                editMode = true;
                var item = masterTreeView.SelectedItem as DesignationsMstTreeViewItem;
                // Groups are edited in the separate group window. Masters are loaded into this
                // form, with GroupData set from their parent so comboGroup shows the current
                // group.
                if (item.DesignationsMstBranchZonesData.BaseData.GroupId == 1) // Group
                {
                    GroupCreationORUpdationProcess();
                }
                else // Master
                {
                    ApplyEditedMasterData();
                    TreeViewLeftButtonClickProcess();
                    // update the selected Mst by Filling the controls in Mst item
                    _viewModel._branchZonesData.BaseData.Id = item.DesignationsMstBranchZonesData.BaseData.Id;
                    _viewModel._branchZonesData.BaseData.TypeId = item.DesignationsMstBranchZonesData.BaseData.TypeId;
                    _viewModel._branchZonesData.BaseData.Inactive = item.DesignationsMstBranchZonesData.BaseData.Inactive;
                    _viewModel._branchZonesData.BaseData.Name = item.DesignationsMstBranchZonesData.BaseData.Name;
                    _viewModel._branchZonesData.BaseData.Code = item.DesignationsMstBranchZonesData.BaseData.Code;
                    _viewModel._branchZonesData.BaseData.Description = item.DesignationsMstBranchZonesData.BaseData.Description;
                    _viewModel._branchZonesData.BaseData.GroupId = item.DesignationsMstBranchZonesData.BaseData.GroupId;
                    _viewModel._branchZonesData.BranchZone = item.DesignationsMstBranchZonesData.BranchZone;
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select the Master");
            }
        }

        /// <summary>
        /// Opens the group window to update the selected group in edit mode or to create a new group otherwise
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (editMode)
            {
                var item = masterTreeView.SelectedItem as DesignationsMstTreeViewItem;
                if (item != null)
                {
                    // Built with the item's current data. Its win.OKClicked and isSaveOrUpdate are
                    // read right after construction.
                    CommonGroupMasterUC grpUc = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), item.DesignationsMstBranchZonesData.BaseData);
                    if (grpUc.win.OKClicked)
                    {
                        if (grpUc.isSaveOrUpdate)
                        {
                            // On success the trimmed values from the window are copied onto the
                            // tree item, and the header shows the new name.
                            item.Header = grpUc._commonMstData.Name.Trim();
                            item.DesignationsMstBranchZonesData.BaseData.Name = grpUc._commonMstData.Name.Trim();
                            item.DesignationsMstBranchZonesData.BaseData.Code = grpUc._commonMstData.Code.Trim();
                            item.DesignationsMstBranchZonesData.BaseData.Description = grpUc._commonMstData.Description.Trim();
                            item.DesignationsMstBranchZonesData.BaseData.TypeId = grpUc._commonMstData.TypeId;
                            item.DesignationsMstBranchZonesData.BaseData.RoleId = grpUc._commonMstData.RoleId;
                            if (item.DesignationsMstBranchZonesData.BaseData.GroupId != 1)
                            {
                                item.DesignationsMstBranchZonesData.BaseData.Group = grpUc._commonMstData.Group;
                            }
                            item.DesignationsMstBranchZonesData.BaseData.GroupId = grpUc._commonMstData.GroupId;
                            LoginsessionListRefreshProcessforUpdatedItem(item);
                            // Group List Manipulating process
                            _viewModel.GroupList.Where(x => x.Id.Equals(item.DesignationsMstBranchZonesData.BaseData.Id)).ToList()[0].Name = item.DesignationsMstBranchZonesData.BaseData.Name;
                            GroupComboBoxListRefreshProcess();
                        }
                    }
                }
                // Edit mode ends on every outcome of this branch, including cancel.
                editMode = false;
            }
            else // New Mst process
            {
                CommonMstData grp = new CommonMstData();
                if (masterTreeView.SelectedItem != null)
                {
                    var item = (DesignationsMstTreeViewItem)masterTreeView.SelectedItem;
                    // The selected item's Id is looked up in GroupList to preselect it as the
                    // parent group of the new group.
                    grp.Group = lh.GetMstTypeDataByGivenList(item.DesignationsMstBranchZonesData.BaseData.Id, _viewModel.GroupList);
                }
                CommonGroupMasterUC grpUc = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, grp.Group, new CommonMstData());
                if (grpUc.win.OKClicked)
                {
                    if (grpUc.isSaveOrUpdate)
                    {
                        DesignationsMstTreeViewItem item = new DesignationsMstTreeViewItem(grpUc._commonMstData.Id, grpUc._commonMstData.Name.Trim());
                        item.DesignationsMstBranchZonesData.BaseData.TypeId = MasterTypeId;
                        item.DesignationsMstBranchZonesData.BaseData.ParentId = grpUc._commonMstData.ParentId;
                        item.DesignationsMstBranchZonesData.BaseData.Code = grpUc._commonMstData.Code.Trim();
                        item.DesignationsMstBranchZonesData.BaseData.Description = grpUc._commonMstData.Description.Trim();
                        item.DesignationsMstBranchZonesData.BaseData.GroupId = grpUc._commonMstData.GroupId;
                        item.DesignationsMstBranchZonesData.BaseData.TypeId = grpUc._commonMstData.TypeId;
                        item.DesignationsMstBranchZonesData.BaseData.RoleId = grpUc._commonMstData.RoleId;
                        // Added to the flat list and the session list, so later lookups and the
                        // session see the new group.
                        mstTreeViewItemList.Add(item);
                        LoginsessionListRefreshProcessforNewlyCreatedItem(item);
                        // applying the BOLD Font weight to Item if it is Group
                        item.FontWeight = System.Windows.FontWeights.Bold;
                        // Nested under its parent group, found by Id in the flat list, or added at
                        // the root when no parent was chosen.
                        if (grpUc._commonMstData.Group.Id > 0)
                        {
                            var mstTreeItemList = (from x in this.mstTreeViewItemList where x.DesignationsMstBranchZonesData.BaseData.Id.Equals(grpUc._commonMstData.Group.Id) select x).ToList();
                            mstTreeItemList[0].Items.Add(item);
                        }
                        else
                        {
                            masterTreeView.Items.Add(item);
                        }
                        // The new group becomes selectable in comboGroup.
                        MstType mstTypeData = new MstType();
                        mstTypeData.Id = grpUc._commonMstData.Id;
                        mstTypeData.Name = grpUc._commonMstData.Name;
                        _viewModel.GroupList.Add(mstTypeData);
                        GroupComboBoxListRefreshProcess();
                    }
                }
            }
        }

        private void ItemDataAssigntoPropertiesFields(DesignationsMstTreeViewItem item)
        {
            // Copies the same fields into the form data as the master branch of
            // EditProcessForNewStructure.
            _viewModel._branchZonesData.BaseData.Id = item.DesignationsMstBranchZonesData.BaseData.Id;
            _viewModel._branchZonesData.BaseData.TypeId = item.DesignationsMstBranchZonesData.BaseData.TypeId;
            _viewModel._branchZonesData.BaseData.Inactive = item.DesignationsMstBranchZonesData.BaseData.Inactive;
            _viewModel._branchZonesData.BaseData.Name = item.DesignationsMstBranchZonesData.BaseData.Name;
            _viewModel._branchZonesData.BaseData.Code = item.DesignationsMstBranchZonesData.BaseData.Code;
            _viewModel._branchZonesData.BaseData.Description = item.DesignationsMstBranchZonesData.BaseData.Description;
            _viewModel._branchZonesData.BaseData.GroupId = item.DesignationsMstBranchZonesData.BaseData.GroupId;
            _viewModel._branchZonesData.BranchZone = item.DesignationsMstBranchZonesData.BranchZone;
        }

        #endregion Editing Process

        #region Inactivation Process

        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                var selectedItem = (DesignationsMstTreeViewItem)masterTreeView.SelectedItem;
                // Only items with no children shown in the tree can be inactivated. HasItems
                // counts only attached children, so children that are already inactive do not
                // block it.
                if (!selectedItem.HasItems)
                {
                    if (msh.MessageBox(LandevelEnums.MessageType.Information, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        // The form is reset before the database call, whatever its outcome.
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select the Master");
            }
        }

        private void InactivationProcess(DesignationsMstTreeViewItem selectedItem)
        {
            long mstId = selectedItem.DesignationsMstBranchZonesData.BaseData.Id;
            // An empty result means success.
            string res = mh.InactiveDataProcess(mstId);

            if (string.IsNullOrEmpty(res))
            {
                // The item stays in the flat list with Inactive 1, so tree rebuilds skip it and
                // the inactive window can reactivate it by Id.
                selectedItem.DesignationsMstBranchZonesData.BaseData.Inactive = 1;
                LoginsessionUpdationInInactiveProcess(mstId, selectedItem.DesignationsMstBranchZonesData.BaseData.Inactive);
                // An inactivated group is removed from GroupList and the combos are rebound, so it
                // can no longer be chosen.
                if (selectedItem.DesignationsMstBranchZonesData.BaseData.GroupId == 1)
                {
                    _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.DesignationsMstBranchZonesData.BaseData.Id)).ToList()[0]);
                    GroupComboBoxListRefreshProcess();
                }
                InactiveItemRemovedFromTreeView(selectedItem);
            }
        }

        private void LoginsessionUpdationInInactiveProcess(long mstId, int inactive)
        {
            var mstList = (from x in LoginUserSession._LoginMstDataList where x.Id.Equals(mstId) select x).ToList();
            if (mstList != null && mstList.Count > 0)
            {
                // Only the first session entry with this Id gets the new Inactive value.
                LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList()[0].Inactive = inactive;
            }
        }

        private void InactiveItemRemovedFromTreeView(DesignationsMstTreeViewItem selectedItem)
        {
            // A child is removed through its logical parent tree item. A root (ParentId 0) is
            // removed from the tree's top level.
            if (selectedItem.DesignationsMstBranchZonesData.BaseData.ParentId > 0)
            {
                var parentItem = (DesignationsMstTreeViewItem)selectedItem.Parent;
                parentItem.Items.Remove(selectedItem);
            }
            else
            {
                masterTreeView.Items.Remove(selectedItem);
            }
        }

        #endregion Inactivation Process

        #region Moving Process

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                ClearAndFocus();
                // Id 0 with this name offers the tree root as the destination. It is offered only
                // when a nested group is being moved.
                BaseMstTreeViewItem mainGroupItem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                var mstTreeItemList = new List<BaseMstTreeViewItem>();
                DesignationsMstTreeViewItem moveMasterItem = (DesignationsMstTreeViewItem)masterTreeView.SelectedItem;
                long moveMasterItemId = moveMasterItem.DesignationsMstBranchZonesData.BaseData.Id;
                string parentName = string.Empty;
                // Candidates are all groups in the tree. Nested groups are added before their root
                // group, and the moved item's own descendants are excluded.
                foreach (DesignationsMstTreeViewItem item in masterTreeView.Items)
                {
                    if (item.DesignationsMstBranchZonesData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList);
                        }
                        BaseMstTreeViewItem BaseMstTItem = new BaseMstTreeViewItem(0, string.Empty);
                        BaseMstTItem.BaseData = item.DesignationsMstBranchZonesData.BaseData;
                        mstTreeItemList.Add(BaseMstTItem);
                    }
                }
                if (moveMasterItem.DesignationsMstBranchZonesData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.DesignationsMstBranchZonesData.BaseData.GroupId == 1)
                    {
                        mstTreeItemList.Add(mainGroupItem);
                    }
                    // parentName stays empty for a root item. The move step uses that to decide
                    // whether to detach the item from a parent or from the top level.
                    parentName = ((DesignationsMstTreeViewItem)moveMasterItem.Parent).DesignationsMstBranchZonesData.BaseData.Name;
                    DesignationsMstTreeViewItem parentItem = (DesignationsMstTreeViewItem)moveMasterItem.Parent;
                    var searchItem = (from x in mstTreeItemList where x.BaseData.Id.Equals(parentItem.DesignationsMstBranchZonesData.BaseData.Id) select x).ToList();
                    if (searchItem.Count > 0)
                    {
                        // The current parent is removed from the choices, since moving there would
                        // change nothing.
                        mstTreeItemList.Remove(searchItem[0]);
                    }
                }
                // The moved item itself is removed, so a group cannot become its own parent.
                var searchItemforRemoving = (from x in mstTreeItemList where x.BaseData.Id.Equals(moveMasterItem.DesignationsMstBranchZonesData.BaseData.Id) select x).ToList();
                if (searchItemforRemoving.Count > 0)
                {
                    mstTreeItemList.Remove(searchItemforRemoving[0]);
                }
                MoveMastersWindow win = new MoveMastersWindow(mstTreeItemList);
                win.txtMasterName.Text = moveMasterItem.DesignationsMstBranchZonesData.BaseData.Name;
                win.txtCurrentParent.Text = parentName;
                win.cwin.ShowDialog();
                if (win.MoveMasterClicked)
                {
                    var newParentBaseMstTreeItem = win.NewParentBaseMstTreeItem;
                    // The chosen parent is found by Id in the flat list. The root choice (Id 0)
                    // has no match and keeps the empty item with Id 0, which means the top level.
                    var lst = (from x in this.mstTreeViewItemList where x.DesignationsMstBranchZonesData.BaseData.Id.Equals(newParentBaseMstTreeItem.BaseData.Id) select x).ToList();
                    DesignationsMstTreeViewItem newparentItem = new DesignationsMstTreeViewItem(0, string.Empty);
                    if (lst.Count > 0)
                    {
                        newparentItem = lst[0];
                    }
                    if (newParentBaseMstTreeItem.BaseData.Name == mainGroupItem.BaseData.Name)
                    {
                        //Moving to MainGroup.

                        MovingMasterToTheNewSelectedParent(moveMasterItemId, parentName, newparentItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterItemId, parentName, newparentItem);
                    }
                }
                else
                {
                    // OK without a move is treated as a refresh and reopens the window through a
                    // recursive call.
                    if (win.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }

                // The selection is cleared after the move, which also undoes the reselection made
                // by MovingMasterToTheNewSelectedParent.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select the Master");
            }
        }

        private void AddingMstTreeItemToMstTreeItemList(DesignationsMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            DesignationsMstTreeViewItem selectedItem = (DesignationsMstTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (DesignationsMstTreeViewItem itemGroup in item.Items)
                {
                    // Only group children are visited. A group whose parent is the item being
                    // moved is skipped along with its whole subtree, so a group cannot be moved
                    // under its own descendant.
                    if (itemGroup.DesignationsMstBranchZonesData.BaseData.GroupId == 1)
                    {
                        if (!itemGroup.DesignationsMstBranchZonesData.BaseData.ParentId.Equals(selectedItem.DesignationsMstBranchZonesData.BaseData.Id))
                        {
                            AddingMstTreeItemToMstTreeItemList(itemGroup, mstTreeItemList);
                            BaseMstTreeViewItem BaseMstTItem = new BaseMstTreeViewItem(0, string.Empty);
                            BaseMstTItem.BaseData = itemGroup.DesignationsMstBranchZonesData.BaseData;
                            mstTreeItemList.Add(BaseMstTItem);
                        }
                    }
                }
            }
        }

        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, DesignationsMstTreeViewItem newParentTreeItem)
        {
            try
            {
                // The request carries only the master's Id and its new ParentId, with 0 meaning
                // the root.
                XElement mstXEle = new XElement("Mst", new XElement("MstData",
                                                                               new XAttribute("MstId", mstId),
                                                                               new XAttribute("ParentId", newParentTreeItem.DesignationsMstBranchZonesData.BaseData.Id)));
                string result = dch.GetResultFromDataBase(SPName.CURDMST.ToString(), mstXEle, TransType.UpdateParentId.ToString());
                // An empty result means success. The tree and flat list are changed only then.
                if (string.IsNullOrEmpty(result))
                {
                    // The moved item is read from the tree selection, which must still be the item
                    // chosen in MoveMasterProcess.
                    var item = (DesignationsMstTreeViewItem)masterTreeView.SelectedItem;
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        var itemOldParent = (DesignationsMstTreeViewItem)item.Parent;
                        itemOldParent.Items.Remove(item);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(item);
                    }
                    // The flat list gets the new ParentId, so later rebuilds and lookups place the
                    // item under its new parent.
                    mstTreeViewItemList.Where(x => x.DesignationsMstBranchZonesData.BaseData.Id.Equals(mstId)).ToList()[0].DesignationsMstBranchZonesData.BaseData.ParentId = newParentTreeItem.DesignationsMstBranchZonesData.BaseData.Id;
                    if (newParentTreeItem.DesignationsMstBranchZonesData.BaseData.Id != 0)
                    {
                        newParentTreeItem.Items.Add(item);
                    }
                    else
                    {
                        masterTreeView.Items.Add(item);
                    }
                    item.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
        }

        #endregion Moving Process

        #endregion Tree View's context menu items click event handler

        #endregion TreeView Context Menu

        #region Search Master Process

        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same search as the button.
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }

        public void SearchTheMaster()
        {
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                // Case-insensitive substring match over the whole flat list, inactive items
                // included, in list order.
                List<DesignationsMstTreeViewItem> searchList = (from x in mstTreeViewItemList where x.DesignationsMstBranchZonesData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim()) select x).ToList();
                if (searchList.Count > 0)
                {
                    // Repeating the same text moves to the next match; new text starts again at
                    // the first. For "dev" with 3 matches, four searches show indexes 0, 1, 2,
                    // then 0 again.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount++;
                    }
                    else
                    {
                        searchCount = 0;
                    }
                    // Also covers a match list that has shrunk since the last search.
                    if (searchCount >= searchList.Count)
                    {
                        searchCount = 0;
                    }
                    SelectTheSearchItem(searchList[searchCount]);
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "No matching names were found.");
                    // With no match, or no text, any current selection is cleared.
                    if (masterTreeView.SelectedItem != null)
                    {
                        DesignationsMstTreeViewItem item = (DesignationsMstTreeViewItem)masterTreeView.SelectedItem;
                        item.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    DesignationsMstTreeViewItem item = (DesignationsMstTreeViewItem)masterTreeView.SelectedItem;
                    item.IsSelected = false;
                }
            }
        }

        public void SelectTheSearchItem(DesignationsMstTreeViewItem searchItem)
        {
            // Selects the item, expands its ancestors, then returns focus to the search box so
            // pressing Enter again steps to the next match.
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem);
            searchItem.Focus();
            txtSearch.Focus();
        }

        #endregion Search Master Process
    }
}
