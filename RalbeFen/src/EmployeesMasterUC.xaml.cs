/*
 * Drives a WPF panel for creating employee masters and groups: the constructor wires the view
 * model, grid events and group combo, then puts the form in create-master mode.
 * mstTreeViewItemList is the shared in-memory store; the tree builders, GroupList, search and
 * SaveMaster all read it, and SaveMaster appends each new item to it and attaches that item to the
 * visible tree directly rather than rebuilding. GroupId on the edited base data is the mode
 * switch: 0 means a master, which needs a group, and 1 means a group, which is drawn bold. Saving
 * writes base, address, education and personal data as XML to paired table files before updating
 * the tree and combo.
 */
#region Using Directives

using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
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
using ListHelper = TalleTor.Helpers.ListHelper;

#endregion Using Directives

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for EmployeesMasterUC.xaml
    /// </summary>
    public partial class EmployeesMasterUC : UserControl, IMaster
    {
        #region  Constructor

        /// <summary>
        /// Order matters here: mstTreeViewItemList is created before GroupList and the tree loader
        /// read it, and ApplyCreateNewMasterData runs last so the form opens in create-master mode.
        /// </summary>
        public EmployeesMasterUC()
        {
            InitializeComponent();

            // Looking Inactive Menu Visibility bases on user authentication.
            if (UserValidationHelper.ValidationForNonAdminUser())
            {
                // Non-admin users lose the inactive-masters menu entry; Collapsed also removes the
                // space it would take in the menu.
                inactiveMenuItem.Visibility = System.Windows.Visibility.Collapsed;
            }

            ch = new ConfigurationHelper();
            lh = new ListHelper();

            msh = new MSGHelper();

            // The employee entry of the master type enum, as an int, becomes the TypeId that
            // SaveMaster stamps on every record saved from this panel.
            masterTypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Employee);

            _viewModel = new EmployeesMasterViewModel();
            // The general section binds to the view model's employee record, so its controls edit
            // _employeeMasterData directly; ClearingValues, validation and SaveMaster all work on
            // that same object.
            this.wpGeneral.DataContext = _viewModel._employeeMasterData;

            // The list is new and empty here, so GroupList below yields an empty list and the tree
            // loader leaves the tree untouched.
            mstTreeViewItemList = new List<PayRollYearMstTreeViewItem>();

            // Only LoadingRow does work; RowEditEnding is hooked to an empty handler.
            dgPayLocation.LoadingRow += dgPayLocation_LoadingRow;
            dgPayLocation.RowEditEnding += dgPayLocation_RowEditEnding;
            dgEducationalInformation.ItemsSource = _viewModel._empEducationalInfoDataSource;
            // For Binding Group List.
            _viewModel.GroupList = GroupList();

            // For Binding Master data to Master grid based on Mst's table Data
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);

            // For Binding Group Data to - Combo Box
            comboGroup.ItemsSource = _viewModel.GroupList;

            // To Create New Master Data.
            ApplyCreateNewMasterData();
        }

        private void dgPayLocation_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {

        }

        private void dgPayLocation_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are one-based: the row at index 0 shows "1" and index 4 shows "5". The
            // header is set each time a row loads, so a reused row gets its number rewritten.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion  Constructor

        #region Getting Common Combo list

        /// <summary>
        /// Gets all Group List
        /// </summary>
        /// <returns></returns>
        private List<MstType> GroupList()
        {
            List<MstType> grpList = new List<MstType>();
            // Items whose base GroupId is 1 are groups; only those become combo entries, each
            // reduced to its Id and Name.
            List<PayRollYearMstTreeViewItem> parentList = mstTreeViewItemList.Where(x => x.EmployeeMasterData.BaseData.GroupId == 1).ToList();
            MstType group;
            foreach (var item in parentList)
            {
                group = new MstType();
                group.Id = item.EmployeeMasterData.BaseData.Id;
                group.Name = item.EmployeeMasterData.BaseData.Name;
                grpList.Add(group);
            }
            return grpList;
        }

        #endregion Getting Common Combo list

        #region Initializing
        /// <summary>
        /// Backing field for MasterTypeId; set from the employee type in the constructor and
        /// written into BaseData.TypeId by SaveMaster.
        /// </summary>
        private int masterTypeId;
        /// <summary>
        ///  Used to set the masterId.
        /// </summary>
        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        public EmployeesMasterViewModel _viewModel;

        /// <summary>
        /// Every tree item known to the panel, inactive ones included; the tree shows only the
        /// active subset, while search and the parent lookup in SaveMaster scan the whole list.
        /// </summary>
        private List<PayRollYearMstTreeViewItem> mstTreeViewItemList;
        private ConfigurationHelper ch;
        private ListHelper lh;
        private MSGHelper msh;

        /// <summary>
        /// False while creating; MasterExists passes it to the duplicate check.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Set by ApplyCreateNewMasterData and ApplyCreateNewGroupData; SaveMaster reads it only to
        /// choose the success message.
        /// </summary>
        private bool isMaster = true;
        /// <summary>
        /// searchText and searchCount remember the last search term and which match was shown, so
        /// repeating the same term steps to the next match.
        /// </summary>
        private string searchText = string.Empty;
        private int searchCount = 0;

        #endregion Initializing

        #region  Refresh and ClearAndFocus

        public void Refresh()
        {
            RefreshProcess();
            // After the form reset, the tree is rebuilt from the list, so only active items
            // reappear.
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }

        private void RefreshProcess()
        {
            ClearAndFocus();
            // GroupData is cleared here rather than in ClearAndFocus; EnteredDataIsValid reads
            // GroupData.Id, so while it is null validation lands in its catch and shows the error
            // text.
            _viewModel._employeeMasterData.GroupData = null;
            editMode = false;
            ApplyCreateNewMasterData();
        }

        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            this.comboGroup.IsEnabled = true;
            txtName.Focus();
        }
        public void ApplyCreateNewMasterData()
        {
            isMaster = true;
            // The asterisk marks the group combo as required, matching the master rule in
            // EnteredDataIsValid that GroupData.Id must be above 0.
            this.lblGroupMandatory.Text = "*";
            this.lblMessage.Text = "Create New Master";
            // GroupId 0 marks the record as a master, which the tree builders and SaveMaster draw
            // in normal weight.
            _viewModel._employeeMasterData.BaseData.GroupId = 0;
        }

        public void ApplyCreateNewGroupData()
        {
            isMaster = false;
            this.lblGroupMandatory.Text = string.Empty;
            this.lblMessage.Text = "Create New Group";
            // GroupId 1 marks the record as a group: it is drawn bold and, once saved, added to
            // GroupList for the combo; the group label loses its asterisk.
            _viewModel._employeeMasterData.BaseData.GroupId = 1;
        }

        public void ClearAllControls()
        {
            // Same reset as RefreshProcess except that editMode is left as it is.
            ClearAndFocus();
            _viewModel._employeeMasterData.GroupData = null;
            ApplyCreateNewMasterData();
        }

        #endregion Refresh and ClearAndFocus


        #region LoadingMstTreeViewByMstTreeViewItemListMechanism

        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            // A null or empty list leaves the tree as it was; nothing is cleared.
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                this.AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewList);
            }
        }

        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            try
            {
                // Clearing first matters because tree items are reused objects: WPF lets an
                // element sit in only one parent's Items, so re-adding one still held by an old
                // parent would throw.
                treeView.Items.Clear();

                // Roots are items whose ParentId is 0; an item whose ParentId names no item in the
                // list never appears.
                List<PayRollYearMstTreeViewItem> parentList = mstTreeViewList.Where(x => x.EmployeeMasterData.BaseData.ParentId.Equals(0L)).ToList();

                foreach (PayRollYearMstTreeViewItem parentItem in parentList)
                {
                    // An inactive root is skipped together with its whole subtree, because
                    // children are only attached under parents that were added.
                    if (parentItem.EmployeeMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        // Getting Child's of Childs.
                        List<PayRollYearMstTreeViewItem> childList = mstTreeViewList.Where(x => x.EmployeeMasterData.BaseData.ParentId.Equals(parentItem.EmployeeMasterData.BaseData.Id)).ToList();

                        // AddingChildItemsToParentTreeViewItem.
                        if (childList != null && childList.Count > 0)
                        {
                            // The full list is passed down so each level can find its own children
                            // by ParentId.
                            this.AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }

                        // Groups (any GroupId other than 0) are bold, masters normal.
                        if (parentItem.EmployeeMstData.BaseData.GroupId == 0)
                        {
                            parentItem.FontWeight = System.Windows.FontWeights.Normal;
                        }
                        else
                        {
                            parentItem.FontWeight = System.Windows.FontWeights.Bold;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is passed on to the caller; nothing is shown from here.
                throw ex;
            }
        }

        private void AddingChildItemsToParentTreeViewItem(PayRollYearMstTreeViewItem parentItem, List<PayRollYearMstTreeViewItem> childList, List<PayRollYearMstTreeViewItem> list)
        {
            try
            {
                // Clearing this item's children first keeps a rebuild from adding duplicates or
                // hitting an item still owned by its old parent.
                parentItem.Items.Clear();
                foreach (PayRollYearMstTreeViewItem item in childList)
                {
                    if (item.EmployeeMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);

                        // Example: root A (Id 5), child B (ParentId 5, Id 9), grandchild C
                        // (ParentId 9). A's call adds B, finds C by ParentId 9 and recurses into
                        // B, which adds C; the call for C gets an empty list, clears C's items and
                        // adds nothing.
                        List<PayRollYearMstTreeViewItem> grandChildList = list.Where(x => x.EmployeeMasterData.BaseData.ParentId.Equals(item.EmployeeMasterData.BaseData.Id)).ToList();

                        // AddingChildItemsToParentTreeViewItem.
                        if (childList != null && childList.Count > 0)
                        {
                            this.AddingChildItemsToParentTreeViewItem(item, grandChildList, list);
                        }

                        if (item.EmployeeMstData.BaseData.GroupId == 0)
                        {
                            item.FontWeight = System.Windows.FontWeights.Normal;
                        }
                        else
                        {
                            item.FontWeight = System.Windows.FontWeights.Bold;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion LoadingMstTreeViewByMstTreeViewItemListMechanism

        #region ContextMenu

        // To Create New Group
        public void CreateNewGroup()
        {
            ClearAndFocus();
            this.editMode = false;
            ApplyCreateNewGroupData();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                // The selected tree item's name is put into the combo text as the suggested
                // parent, and the selection itself is kept.
                comboGroup.Text = selectedItem.EmployeeMstData.BaseData.Name;
            }
        }

        // To Create New Master
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.EmployeeMstData.BaseData.Name;
            }
        }

        public void CreateGroup()
        {
            // RefreshProcess ends in create-master mode, so ApplyCreateNewGroupData must run after
            // it; swapping the order would leave the form creating a master.
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                // Unlike CreateNewGroup, this path clears GroupData and deselects the tree item,
                // so no parent is suggested.
                selectedItem.IsSelected = false;
            }
            ApplyCreateNewGroupData();
        }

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
        #endregion ContextMenu

        #region EnteredDataIsValid

        private bool EnteredDataIsValid()
        {
            try
            {
                // Returns true only for a master with a non-empty name, a chosen group
                // (GroupData.Id above 0) and no duplicate; every other path ends at the final
                // return false.
                if (!string.IsNullOrEmpty(_viewModel._employeeMasterData.BaseData.Name))
                {
                    if (_viewModel._employeeMasterData.BaseData.GroupId == 0)
                    {
                        if (_viewModel._employeeMasterData.GroupData.Id > 0)
                        {
                            if (MasterExists())
                            {
                                txtName.Focus();
                                return false;
                            }
                            return true;
                        }
                        else if (!(_viewModel._employeeMasterData.GroupData.Id > 0))
                        {
                            // A master must belong to a group; the message and focus send the user
                            // to the combo.
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Select Group");
                            comboGroup.Focus();
                            return false;
                        }
                    }
                }
                else
                {
                    // Reached only when Name is null or empty; the user is told and the name box
                    // gets focus.
                    if (string.IsNullOrEmpty(_viewModel._employeeMasterData.BaseData.Name))
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Name Should not be Empty.");
                        txtName.Focus();
                    }
                    else if (string.IsNullOrEmpty(_viewModel._employeeMasterData.BaseData.Name))
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Name Should not be Empty.");
                        txtName.Focus();
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Branch Should not be Empty.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example from a null GroupData, is shown as an error message
                // and the method returns false.
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }
            return false;
        }

        private bool MasterExists()
        {
            MstHelper mh = new MstHelper();
            // The helper receives name, type id, edit flag and current id; a true result stops
            // validation with focus back on the name box.
            return mh.DuplicateMasterExists(_viewModel._employeeMasterData.BaseData.Name, _viewModel._employeeMasterData.BaseData.TypeId, editMode, _viewModel._employeeMasterData.BaseData.Id);
        }
        #endregion EnteredDataIsValid

        #region DataGrid Reorder Delete Event's

        private void dgclReorderRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void DeleteReorderMenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion DataGrid Reorder Delete Event's

        #region ShowInactiveMasters

        public void ShowInactiveMasters()
        {
        }

        #endregion ShowInactiveMasters

        #region  Save Configration

        public bool SaveConfiguration()
        {
            // Shows a work-in-progress notice and reports success to the caller.
            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Work In Progress.");
            return true;
        }

        #endregion Save Configration

        #region Master Data Methods

        private bool EnteredDataIsValid1()
        {
            try
            {
                // This variant also requires BaseData.Group.Id above 0 before any branch; Trim on
                // a null Name throws and lands in the catch.
                if (!string.IsNullOrEmpty(_viewModel._employeeMasterData.BaseData.Name.Trim()) && _viewModel._employeeMasterData.BaseData.Group.Id > 0)
                {
                    if (_viewModel._employeeMasterData.BaseData.GroupId == 0)
                    {
                        if (_viewModel._employeeMasterData.GroupData.Id > 0)
                        {
                            if (MasterExists())
                            {
                                txtName.Focus();
                                return false;
                            }
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Select Group");
                            comboGroup.Focus();
                            return false;
                        }
                    }
                    else if (_viewModel._employeeMasterData.BaseData.GroupId == 1)
                    {
                        // For a group only the duplicate check applies; no group selection is
                        // demanded.
                        if (MasterExists())
                        {
                            txtName.Focus();
                            return false;
                        }
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(_viewModel._employeeMasterData.BaseData.Name.Trim()))
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Name Should not be Empty.");
                        txtName.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// If any master has selected it will be considred as child of it while Saving
        /// </summary>
        /// <returns></returns>
        public int SaveMaster()
        {
            int ret = 0;

            long parent = 0;
            if (_viewModel._employeeMasterData.GroupData != null && _viewModel._employeeMasterData.GroupData.Id > 0)
            {
                // With a group chosen, the new record's ParentId comes from BaseData.Group.Id;
                // with none it stays 0, making the record a tree root.
                parent = (long)_viewModel._employeeMasterData.BaseData.Group.Id;
            }

            // A fresh id from ConfigurationHelper is assigned on every call, so each save creates
            // a new record rather than updating one.
            _viewModel._employeeMasterData.BaseData.Id = ch.GetMasterId();
            _viewModel._employeeMasterData.BaseData.TypeId = this.MasterTypeId;
            _viewModel._employeeMasterData.BaseData.ParentId = parent;

            XElement bd = lh.GetMasterDataXElement(_viewModel._employeeMasterData.BaseData);
            TrailVersionHelper tvh = new TrailVersionHelper();
            // Each part is written twice, to its table file and to the matching "New" file; base
            // data first, then permanent address, the education rows and personal info.
            tvh.SaveGivenXElementDataByGivenTableName("Mst.xml", bd);

            tvh.SaveGivenXElementDataByGivenTableName("NewMst.xml", bd);

            XElement pa = _viewModel.SavePermanantAddressXElementData().Element("PermanentAddress");
            tvh.SaveGivenXElementDataByGivenTableName("PermanentAddress.xml", pa);
            tvh.SaveGivenXElementDataByGivenTableName("NewPermanentAddress.xml", pa);

            List<XElement> edu = _viewModel.SaveEducationalXElement().Elements("EducationInfo").ToList();
            tvh.SaveGivenXElementListInGivenTableName("MstEducationInfo.xml", edu);
            tvh.SaveGivenXElementListInGivenTableName("NewEducationInfo.xml", edu);

            XElement per = _viewModel.SavePersonalInfoXElementData().Element("PersonalInfo");
            tvh.SaveGivenXElementDataByGivenTableName("PersonalInfo.xml", per);
            tvh.SaveGivenXElementDataByGivenTableName("NewPersonalInfo.xml", per);

            // The new tree item mirrors the saved values so the tree, search and group list can
            // show it without reading the files again.
            PayRollYearMstTreeViewItem newMaster = new PayRollYearMstTreeViewItem();
            newMaster.employeeMasterData.BaseData.Id = _viewModel._employeeMasterData.BaseData.Id;
            newMaster.employeeMasterData.BaseData.Name = _viewModel._employeeMasterData.BaseData.Name;
            newMaster.employeeMasterData.BaseData.Group.Id = _viewModel._employeeMasterData.BaseData.Group.Id;
            newMaster.employeeMasterData.BaseData.TypeId = _viewModel._employeeMasterData.BaseData.TypeId;
            newMaster.employeeMasterData.BaseData.ParentId = _viewModel._employeeMasterData.BaseData.ParentId;

            // Code and Description are trimmed, so both must be non-null here or the save stops
            // with an exception after the files were written.
            newMaster.employeeMasterData.BaseData.Code = _viewModel._employeeMasterData.BaseData.Code.Trim();
            newMaster.employeeMasterData.BaseData.Description = _viewModel._employeeMasterData.BaseData.Description.Trim();
            newMaster.employeeMasterData.BaseData.GroupId = _viewModel._employeeMasterData.BaseData.GroupId;

            newMaster.employeeMasterData.empPersonalInfoData.FirstName = _viewModel._employeeMasterData.empPersonalInfoData.FirstName;
            newMaster.employeeMasterData.empPersonalInfoData.LastName = _viewModel._employeeMasterData.empPersonalInfoData.LastName;
            newMaster.employeeMasterData.empPersonalInfoData.DOB = _viewModel._employeeMasterData.empPersonalInfoData.DOB;
            newMaster.employeeMasterData.empPersonalInfoData.FatherName = _viewModel._employeeMasterData.empPersonalInfoData.FatherName;
            newMaster.employeeMasterData.empPersonalInfoData.MartialStatus = _viewModel._employeeMasterData.empPersonalInfoData.MartialStatus;
            newMaster.employeeMasterData.empPersonalInfoData.BloodGroup = _viewModel._employeeMasterData.empPersonalInfoData.BloodGroup;
            newMaster.employeeMasterData.empPersonalInfoData.MobileNo = _viewModel._employeeMasterData.empPersonalInfoData.MobileNo;
            newMaster.employeeMasterData.empPersonalInfoData.Gender = _viewModel._employeeMasterData.empPersonalInfoData.Gender;

            newMaster.employeeMasterData.empPermanentAddressData.Address1 = _viewModel._employeeMasterData.empPermanentAddressData.Address1;
            newMaster.employeeMasterData.empPermanentAddressData.Address2 = _viewModel._employeeMasterData.empPermanentAddressData.Address2;
            newMaster.employeeMasterData.empPermanentAddressData.City = _viewModel._employeeMasterData.empPermanentAddressData.City;
            newMaster.employeeMasterData.empPermanentAddressData.State = _viewModel._employeeMasterData.empPermanentAddressData.State;
            newMaster.employeeMasterData.empPermanentAddressData.Phone = _viewModel._employeeMasterData.empPermanentAddressData.Phone;
            newMaster.employeeMasterData.empPermanentAddressData.PostCode = _viewModel._employeeMasterData.empPermanentAddressData.PostCode;
            newMaster.employeeMasterData.empPermanentAddressData.Country = _viewModel._employeeMasterData.empPermanentAddressData.Country;

            mstTreeViewItemList.Add(newMaster);

            // From here on the item is in the shared list and in the session's master list, so
            // search and later refreshes see it.
            LoginUserSession._LoginMstDataList.Add(newMaster.employeeMasterData.BaseData);
            if (_viewModel._employeeMasterData.GroupData != null && _viewModel._employeeMasterData.GroupData.Id > 0)
            {
                // The parent is looked up by GroupData.Id in mstTreeViewItemList; [0] throws if no
                // item has that id.
                PayRollYearMstTreeViewItem selectedGroupItem = mstTreeViewItemList.Where(x => x.employeeMasterData.BaseData.Id.Equals(_viewModel._employeeMasterData.GroupData.Id)).ToList()[0];
                selectedGroupItem.Items.Add(newMaster);
                newMaster.FontWeight = System.Windows.FontWeights.Normal;
                // A new group is bold and joins GroupList; setting ItemsSource to null and back
                // makes the combo rebuild its items so the new group can be picked at once.
                if (newMaster.employeeMasterData.BaseData.GroupId == 1)
                {
                    newMaster.FontWeight = System.Windows.FontWeights.Bold;
                    MstType type = new MstType();
                    type.Id = _viewModel._employeeMasterData.BaseData.Id;
                    type.Name = newMaster.employeeMasterData.BaseData.Name;
                    _viewModel.GroupList.Add(type);
                    this.comboGroup.ItemsSource = null;
                    this.comboGroup.ItemsSource = _viewModel.GroupList;
                }
                else
                {
                    newMaster.FontWeight = System.Windows.FontWeights.Normal;
                }
            }
            else
            {
                newMaster.FontWeight = System.Windows.FontWeights.Normal;
                // With no group chosen the item goes to the tree's top level, matching its
                // ParentId of 0.
                masterTreeView.Items.Add(newMaster);
                if (newMaster.employeeMasterData.BaseData.GroupId == 1)
                {
                    newMaster.FontWeight = System.Windows.FontWeights.Bold;
                    MstType type = new MstType();
                    type.Id = _viewModel._employeeMasterData.BaseData.Id;
                    type.Name = newMaster.employeeMasterData.BaseData.Name;
                    _viewModel.GroupList.Add(type);

                    this.comboGroup.ItemsSource = null;
                    this.comboGroup.ItemsSource = _viewModel.GroupList;
                }
                else
                {
                    newMaster.FontWeight = System.Windows.FontWeights.Normal;
                }
            }

            // isMaster was set by the last ApplyCreateNew call, so the message follows the mode
            // the form was in.
            if (isMaster)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Master Created Successfully.");
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Group Created Successfully.");
            }

            newMaster.IsSelected = false;
            // Resets the form to create-master mode with GroupData cleared; ret is not changed
            // above, so the caller receives 0.
            ClearAllControls();
            return ret;
        }
        #endregion Master Data Methods

        #region Searching the Master

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            this.SearchTheMaster();
        }

        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.SearchTheMaster();
            }
        }

        public void SearchTheMaster()
        {
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                // Matching is a case-insensitive substring test on Name over the whole list,
                // including items not shown in the tree.
                List<PayRollYearMstTreeViewItem> tempList = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                if (tempList.Count > 0)
                {
                    // Repeating the same term steps through the matches: with three matches,
                    // successive searches select index 0, 1, 2, then searchCount reaches 3 and
                    // wraps to 0. A new term starts again at 0.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount++;
                    }
                    else
                    {
                        searchCount = 0;
                    }
                    if (searchCount == tempList.Count)
                    {
                        searchCount = 0;
                    }
                    this.SelectTheSearchItem(tempList[searchCount]);
                    // Stored trimmed but in its original case; the comparison above lowercases
                    // both sides.
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "No matching names were found.");
                    // With no match, the current tree selection is cleared.
                    if (masterTreeView.SelectedItem != null)
                    {
                        BaseMstTreeViewItem selectedItem = (BaseMstTreeViewItem)masterTreeView.SelectedItem;
                        selectedItem.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    BaseMstTreeViewItem selectedItem = (BaseMstTreeViewItem)masterTreeView.SelectedItem;
                    selectedItem.IsSelected = false;
                }
            }
        }

        public void SelectTheSearchItem(PayRollYearMstTreeViewItem searchItem)
        {
            searchItem.IsSelected = true;
            // Ancestors are expanded so the selected item is visible; focus then goes back to the
            // search box so pressing Enter again moves to the next match.
            this.SelectedItemParent(searchItem);
            searchItem.Focus();
            txtSearch.Focus();
        }

        public void SelectedItemParent(PayRollYearMstTreeViewItem item)
        {
            // Walks up by ParentId. Example: C under B under A; the call for C expands B, finds
            // B's parent A in the list and recurses on B, which expands A; A's ParentId 0 matches
            // no item, so it stops. A parent is expanded only if it has child items.
            List<PayRollYearMstTreeViewItem> parentList = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Id.Equals(item.EmployeeMstData.BaseData.ParentId)).ToList();
            if (parentList.Count > 0)
            {
                List<PayRollYearMstTreeViewItem> parentParentList = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Id.Equals(parentList[0].EmployeeMstData.BaseData.ParentId)).ToList();
                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }
                if (parentParentList.Count > 0)
                {
                    this.SelectedItemParent(parentList[0]);
                }
            }
        }

        #endregion Searching
        #region PayLocation DataGrid Reorder Delete Event

        private void dgclPayLocationRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void DeletePayLocationMenuItem_Click(object sender, RoutedEventArgs e)
        {

        }

        #endregion PayLocation DataGrid Reorder Delete Event
    }
}
