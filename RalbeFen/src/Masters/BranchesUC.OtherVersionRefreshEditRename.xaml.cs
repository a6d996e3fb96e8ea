/*
 * Edits, creates, refreshes, inactivates and renames branch masters shown in a tree view, and
 * keeps the tree items, the shared group list and the group combo box in step with
 * stored-procedure calls. Rows whose GroupId is nonzero are edited through a separate group
 * dialog. Plain rows (GroupId 0) are loaded into the view model's form by EditMasterProcess and
 * saved later by UpdateProcessForTheEditedMst. The editMode flag carries state between these
 * paths: EditMasterProcess sets it, and the update, group and refresh paths clear it. Every
 * database call here treats a null or empty result string as success, and only then changes the
 * matching tree item.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using static TalleTor.Constants.AllMasters;
using TalleTor.LandevelEnums;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for BranchesUC.xaml
    /// </summary>
    public partial class BranchesUC : UserControl,IMaster
    {
        #region Methods
        /// <summary>
        /// Saves the master currently loaded in the view model and, on success, copies the saved
        /// values back into its tree item. It returns 1 when the database accepted the update and 0
        /// otherwise. The 0 covers both a non-empty result string and any exception, which is shown
        /// as an error message.
        /// </summary>
        int UpdateProcessForTheEditedMst()
        {
            int status = 0;
            try
            {
                // Indexing [0] throws when no tree item has the edited Id. The catch below turns
                // that into an error message with status 0.
                BranchesMstTreeViewItem branchTreeViewItem = _branchMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(_viewModel._partyMstData.BaseData.Id)).ToList()[0];
              
                // For rows whose GroupId is not 1, the new parent is the group picked in the form.
                // For GroupId 1 rows the existing parent is kept, so ParentId equals the item's
                // own value and the move block below is skipped.
                if (branchTreeViewItem.PartyMstData.BaseData.GroupId != 1) _viewModel._partyMstData.BaseData.ParentId = _viewModel._partyMstData.GroupData.Id;
                else _viewModel._partyMstData.BaseData.ParentId = branchTreeViewItem.PartyMstData.BaseData.ParentId;

                // Each flag records whether one section of the form holds valid data. The same
                // flags choose below whether that section is copied to the tree item or reset to
                // an empty instance, so the tree mirrors what was sent.
                bool saveAddress = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.AddressData);
                bool saveDeliveryAddress = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.DeliveryAddressData);
                bool savePreferences = _viewModel.EnteredPreferencesDataIsValid();
                bool saveRegInfo = _viewModel.EnteredRegistrationInfoDataIsValid();
                bool saveBankInfo = _viewModel.EnteredBankInfoDataIsValid();
                bool isPayModesValid = _viewModel.PayModesBodyValidation();
                bool isCommissionValid = _viewModel.CommissionBodyValidation();
                // The validity flags go to the XML builder in this exact order; the builder's
                // signature fixes which flag means which section.
                XElement buildEntityData = _viewModel.PrepareCustomerAccountMstDataXElement(savePreferences, saveAddress, saveRegInfo, saveDeliveryAddress, saveBankInfo, isPayModesValid, isCommissionValid);
                // A null or empty string from the stored procedure means the update succeeded. Any
                // other text leaves the tree untouched and returns focus to the name box.
                string result = dch.GetResultFromDataBase(SPName.SqlCustomerAccountMstSP.ToString(), buildEntityData, TransType.Update.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    branchTreeViewItem.Header = _viewModel._partyMstData.BaseData.Name.Trim();
                    branchTreeViewItem.PartyMstData.BaseData.Name = _viewModel._partyMstData.BaseData.Name.Trim();
                    branchTreeViewItem.PartyMstData.VoucherSeriesText = _viewModel._partyMstData.VoucherSeriesText.Trim();
                    branchTreeViewItem.PartyMstData.BaseData.Code = _viewModel._partyMstData.BaseData.Code.Trim();
                    branchTreeViewItem.PartyMstData.BaseData.Description = _viewModel._partyMstData.BaseData.Description.Trim();
                    branchTreeViewItem.PartyMstData.BaseData.TypeId = _viewModel._partyMstData.BaseData.TypeId;
                    branchTreeViewItem.PartyMstData.GroupData = _viewModel._partyMstData.GroupData;
                    branchTreeViewItem.PartyMstData.BaseData.GroupId = _viewModel._partyMstData.BaseData.GroupId;
                    branchTreeViewItem.partyMstData.BaseData.RoleId = _viewModel._partyMstData.BaseData.RoleId;
                    branchTreeViewItem.PartyMstData.BranchZone = _viewModel._partyMstData.BranchZone;
                    if (branchTreeViewItem.PartyMstData.BaseData.ParentId != _viewModel._partyMstData.BaseData.ParentId)
                    {
                        // The item is detached from its current tree parent if one is found in the
                        // item list. Otherwise it is treated as a top-level node and removed from
                        // the tree view itself.
                        List<BranchesMstTreeViewItem> parentMstTreeViewItemList = _branchMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(branchTreeViewItem.PartyMstData.BaseData.ParentId)).ToList();
                        if (parentMstTreeViewItemList.Count > 0) parentMstTreeViewItemList[0].Items.Remove(branchTreeViewItem);//For ChildTree in Mst
                        else this.masterTreeView.Items.Remove(branchTreeViewItem);
                        // The item is reattached under the new parent item if one exists.
                        // Otherwise it goes to the top level only when the base data's Group Id is
                        // 0. If neither holds, the item stays detached from the tree.
                        List<BranchesMstTreeViewItem> mainParentMstTreeViewItemList = _branchMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(_viewModel._partyMstData.BaseData.ParentId)).ToList();
                        if (mainParentMstTreeViewItemList.Count > 0) mainParentMstTreeViewItemList[0].Items.Add(branchTreeViewItem);//For ChildTree in Mst
                        else if (_viewModel._partyMstData.BaseData.Group.Id == 0) this.masterTreeView.Items.Add(branchTreeViewItem);
                    }
                    if (branchTreeViewItem.PartyMstData.BaseData.GroupId != 1) branchTreeViewItem.PartyMstData.BaseData.ParentId = _viewModel._partyMstData.GroupData.Id;
                    // A section that failed validation is replaced with a fresh empty object, so
                    // stale data is not kept on the tree item.
                    if (saveAddress) branchTreeViewItem.PartyMstData.AddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.AddressData);
                    else branchTreeViewItem.PartyMstData.AddressData = new AccountAddressData();

                    if (savePreferences) branchTreeViewItem.PartyMstData.PreferencesData = _viewModel.MasterPreferencesDataAddtoList();
                    else branchTreeViewItem.PartyMstData.PreferencesData = new AccountPreferencesData();

                    if (saveRegInfo) branchTreeViewItem.PartyMstData.RegistrationInfoData = _viewModel.MasterRegistrationInfoDataAddtoList();
                    else branchTreeViewItem.PartyMstData.RegistrationInfoData = new AccountRegistrationInfoData();

                    if (saveDeliveryAddress) branchTreeViewItem.PartyMstData.DeliveryAddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.DeliveryAddressData);
                    else branchTreeViewItem.PartyMstData.DeliveryAddressData = new AccountAddressData();

                    if (saveBankInfo) branchTreeViewItem.PartyMstData.BankInfoData = _viewModel.MasterBankInfoDataAddtoList();
                    else branchTreeViewItem.PartyMstData.BankInfoData = new AccountBankInfoData();

                    // The form's pay-mode grid always ends with the blank row that
                    // EditMasterProcess appends. The counter therefore copies every row except the
                    // last one. Example: 3 rows (2 real plus the blank) give counts 1, 2 and 3;
                    // only counts 1 and 2 are below 3, so 2 rows are copied.
                    int dataSourceCnt = 0;
                    branchTreeViewItem.PartyMstData.PayModesDataSource.Clear();
                    foreach (PayModesData PayModesData in _viewModel._partyMstData.PayModesDataSource)
                    {
                        dataSourceCnt++;
                        if (dataSourceCnt < _viewModel._partyMstData.PayModesDataSource.Count) branchTreeViewItem.PartyMstData.PayModesDataSource.Add(PayModesData);
                    }
                    // Same skip-the-last-row rule as the pay modes, applied to the commission
                    // grid.
                    int cnt = 0;
                    branchTreeViewItem.PartyMstData.CommissionsDataSource.Clear();
                    foreach (CommissionsData CommissionsData in _viewModel._partyMstData.CommissionsDataSource)
                    {
                        cnt++;
                        if (cnt < _viewModel._partyMstData.CommissionsDataSource.Count) branchTreeViewItem.PartyMstData.CommissionsDataSource.Add(CommissionsData);
                    }

                    branchTreeViewItem.PartyMstData.ConsiderforMRP = _viewModel._partyMstData.ConsiderforMRP;
                    msh.MessageBox(MessageType.Information, "Master Updated Successfully.");
                    // editMode is cleared here because ClearAllControls, unlike RefreshProcess,
                    // does not reset it.
                    editMode = false;
                    branchTreeViewItem.IsSelected = false;
                    status = 1;
                    ClearAllControls();
                }
                else txtName.Focus();
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return status;
        }

        #region MstFormProperties

        /// <summary>
        /// Opens the common group dialog. In edit mode it updates the selected row; otherwise it
        /// creates a new group under the selected row, or at the top level when nothing is
        /// selected. The dialog's OKClicked and isSaveOrUpdate are read straight after
        /// construction, and both must be true before anything changes.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (editMode)
            {
                // The `as` cast yields null when nothing is selected. In that case the dialog is
                // skipped, but editMode is still cleared below.
                BranchesMstTreeViewItem renamebleItem = this.masterTreeView.SelectedItem as BranchesMstTreeViewItem;
                if (renamebleItem != null)
                {
                    GarlaRex.Masters.CommonGroupMasterUC cwin = new GarlaRex.Masters.CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), renamebleItem.PartyMstData.BaseData);
                    if (cwin.win.OKClicked)
                    {
                        if (cwin.isSaveOrUpdate)
                        {
                            renamebleItem.Header = cwin._commonMstData.Name.Trim();
                            renamebleItem.PartyMstData.BaseData.Name = cwin._commonMstData.Name.Trim();
                            renamebleItem.PartyMstData.BaseData.Code = cwin._commonMstData.Code.Trim();
                            renamebleItem.PartyMstData.BaseData.Description = cwin._commonMstData.Description.Trim();
                            renamebleItem.partyMstData.BaseData.TypeId = cwin._commonMstData.TypeId;
                            renamebleItem.partyMstData.BaseData.RoleId = cwin._commonMstData.RoleId;
                            // The Group value is copied only for rows whose GroupId is not 1.
                            // GroupId itself is copied in every case.
                            if (renamebleItem.PartyMstData.BaseData.GroupId != 1) renamebleItem.PartyMstData.BaseData.Group = cwin._commonMstData.Group;//Group Change Not Happen for Group Row
                            renamebleItem.PartyMstData.BaseData.GroupId = cwin._commonMstData.GroupId;
                            // The matching GroupList entry is renamed so that combo boxes show the
                            // new name. Indexing [0] throws if the row has no entry in GroupList,
                            // and this method has no catch of its own.
                            _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.PartyMstData.BaseData.Id)).ToList()[0].Name = renamebleItem.PartyMstData.BaseData.Name;
                            // Setting ItemsSource to null before reassigning the same list makes
                            // the combo box rebuild its items from the changed list.
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }
                // editMode is cleared whether or not the dialog was confirmed, so the next action
                // starts as a create.
                editMode = false;
            }
            else
            {
                CommonMstData commonGrpData = new CommonMstData();
                // The selected tree row is offered as the default parent group in the dialog. With
                // no selection, the dialog gets a null Group.
                if (this.masterTreeView.SelectedItem != null)
                {
                    BranchesMstTreeViewItem selectedGrpTreeViewItem = (BranchesMstTreeViewItem)this.masterTreeView.SelectedItem;
                    commonGrpData.Group = new ListHelper().GetMstTypeDataByGivenList(selectedGrpTreeViewItem.PartyMstData.BaseData.Id, _viewModel.GroupList);
                }

                GarlaRex.Masters.CommonGroupMasterUC cwin = new GarlaRex.Masters.CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, commonGrpData.Group, new CommonMstData());
                if (cwin.win.OKClicked)
                {
                    if (cwin.isSaveOrUpdate)
                    {
                        // The new node takes its Id and trimmed name from the dialog's saved data.
                        // TypeId is set from MasterTypeId and then overwritten with the dialog's
                        // TypeId two lines later.
                        BranchesMstTreeViewItem treeViewItem = new BranchesMstTreeViewItem(cwin._commonMstData.Id, cwin._commonMstData.Name.Trim());
                        treeViewItem.PartyMstData.BaseData.TypeId = MasterTypeId;
                        treeViewItem.PartyMstData.BaseData.ParentId = cwin._commonMstData.ParentId;
                        treeViewItem.PartyMstData.BaseData.Code = cwin._commonMstData.Code.Trim();
                        treeViewItem.PartyMstData.BaseData.Description = cwin._commonMstData.Description.Trim();
                        treeViewItem.PartyMstData.BaseData.GroupId = cwin._commonMstData.GroupId;
                        treeViewItem.partyMstData.BaseData.TypeId = cwin._commonMstData.TypeId;
                        treeViewItem.partyMstData.BaseData.RoleId = cwin._commonMstData.RoleId;
                        // The new item is added to the lookup list before the parent search below.
                        // Parents and later lookups are always found through this list.
                        _branchMstTreeViewItemList.Add(treeViewItem);
                        treeViewItem.FontWeight = FontWeights.Bold;
                        // A positive Group Id means the new group is nested. It is attached under
                        // the matching item if one exists; a Group Id of 0 or less places it at
                        // the top level.
                        if (cwin._commonMstData.Group.Id > 0)
                        {
                            List<BranchesMstTreeViewItem> parentMstTreeViewItemList = _branchMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(cwin._commonMstData.Group.Id)).ToList();
                            if (parentMstTreeViewItemList != null && parentMstTreeViewItemList.Count > 0)
                            {
                                BranchesMstTreeViewItem parentMstTreeViewItem = _branchMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(cwin._commonMstData.Group.Id)).ToList()[0];
                                parentMstTreeViewItem.Items.Add(treeViewItem);
                            }
                        }
                        else this.masterTreeView.Items.Add(treeViewItem);
                        // The new group is also added to GroupList as an MstType, so it becomes
                        // selectable as a parent in the group combo box right away.
                        MstType mstType = new MstType();
                        mstType.Id = cwin._commonMstData.Id;
                        mstType.Name = cwin._commonMstData.Name;
                        _viewModel.GroupList.Add(mstType);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the master configuration routine for the current master type and always returns
        /// false.
        /// </summary>
        public bool SaveConfiguration()
        {
            
                mch.ConfigurationInMaster(masterTypeId);
                return false;
           
        }
        /// <summary>
        /// Resets the form to create mode and then rebuilds the tree from the item list. It does
        /// the same work as the refresh menu item.
        /// </summary>
        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(this.masterTreeView);
        }
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(this.masterTreeView);
        }
        /// <summary>
        /// Full reset to create mode. It clears the form and the selected group, leaves edit mode,
        /// empties the search box and reapplies the screen configuration for masterTypeId.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();
            _viewModel._partyMstData.GroupData = null;
            editMode = false;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
            ApplyingScreenConfiguration(masterTypeId);
        }
        /// <summary>
        /// Same as RefreshProcess except that editMode is left unchanged, so callers that need to
        /// leave edit mode must clear it themselves.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            _viewModel._partyMstData.GroupData = null;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
            ApplyingScreenConfiguration(masterTypeId);
           
        }
        /// <summary>
        /// Clears the view model's values, re-enables the group combo box and puts the cursor in
        /// the name box.
        /// </summary>
        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            comboGroup.IsEnabled = true;
            txtName.Focus();
        }
        /// <summary>
        /// Marks the group and branch zone fields as mandatory and sets GroupId to 0. The next form
        /// save then follows the plain-row path in UpdateProcessForTheEditedMst rather than the
        /// GroupId 1 path.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            lblGroupMandatory.Text = "*";
            lblBranchZoneMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._partyMstData.BaseData.GroupId = 0;
        }
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            EditMasterProcess();
        }
        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }
        /// <summary>
        /// Starts editing the selected row. Rows with a nonzero GroupId go to the group dialog.
        /// Rows with GroupId 0 are copied into the view model so the form can edit them, and are
        /// saved later by UpdateProcessForTheEditedMst.
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (this.masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                    // editMode is set before branching. GroupCreationORUpdationProcess reads it to
                    // choose its update path, and it clears the flag again afterwards.
                    editMode = true;
                    // If the selected item is not a BranchesMstTreeViewItem, the `as` cast gives
                    // null. The next line then throws, and the catch shows the error.
                    BranchesMstTreeViewItem selectedItem = this.masterTreeView.SelectedItem as BranchesMstTreeViewItem;
                    if (selectedItem.PartyMstData.BaseData.GroupId != 0)  GroupCreationORUpdationProcess();
                    else
                    {
                        comboGroup.IsEnabled = true;
                        lblGroupMandatory.Text = "*";
                        lblMessage.Text = "Edit Master";
                       
                        _viewModel._partyMstData.BaseData.Id = selectedItem.PartyMstData.BaseData.Id;
                        _viewModel._partyMstData.BaseData.TypeId = selectedItem.PartyMstData.BaseData.TypeId;
                        _viewModel._partyMstData.BaseData.Name = selectedItem.PartyMstData.BaseData.Name;
                        _viewModel._partyMstData.VoucherSeriesText = selectedItem.PartyMstData.VoucherSeriesText;
                        _viewModel._partyMstData.BaseData.Code = selectedItem.PartyMstData.BaseData.Code;
                        _viewModel._partyMstData.BaseData.Description = selectedItem.PartyMstData.BaseData.Description;
                        _viewModel._partyMstData.BaseData.GroupId = selectedItem.PartyMstData.BaseData.GroupId;
                        _viewModel._partyMstData.ConsiderforMRP = selectedItem.PartyMstData.ConsiderforMRP;
                        _viewModel._partyMstData.BranchCodeId = selectedItem.PartyMstData.BranchCodeId;
                        _viewModel._partyMstData.BranchZone = selectedItem.PartyMstData.BranchZone;
                        // The parent group is looked up in GroupList by the row's ParentId.
                        // UpdateProcessForTheEditedMst later uses it to set the parent.
                        _viewModel._partyMstData.GroupData = new ListHelper().GetMstTypeDataByGivenList(selectedItem.PartyMstData.BaseData.ParentId, _viewModel.GroupList);
                       
                        _viewModel.EditMasterAddressDataListToControls(selectedItem.PartyMstData.AddressData);
                        _viewModel.EditMasterDeliveryAddressDataListToControls(selectedItem.partyMstData.DeliveryAddressData);
                        AccountPreferencesData selectedItemPreferences = selectedItem.PartyMstData.PreferencesData;
                        _viewModel._partyMstData.PreferencesData.SalesAccount = selectedItemPreferences.SalesAccount;
                        _viewModel._partyMstData.PreferencesData.PurchaseAccount = selectedItemPreferences.PurchaseAccount;
                        _viewModel._partyMstData.PreferencesData.CustomerGroup = selectedItemPreferences.CustomerGroup;
                        _viewModel._partyMstData.PreferencesData.Party = selectedItemPreferences.Party;
                        // Each combo box's text is set only when the stored preference is not
                        // null. Otherwise the box keeps the text left by ClearAndFocus.
                        if (selectedItemPreferences.SalesAccount != null) comboSalesAccount.Text = selectedItemPreferences.SalesAccount.Name;
                        if (selectedItemPreferences.PurchaseAccount != null) comboPurchaseAccount.Text = selectedItemPreferences.PurchaseAccount.Name;
                        if (selectedItemPreferences.CustomerGroup != null) comboCustomerGroup.Text = selectedItemPreferences.CustomerGroup.Name;
                        if (selectedItemPreferences.Party != null) comboParty.Text = selectedItemPreferences.Party.Name;
                        _viewModel._partyMstData.PreferencesData.CreditLimit = selectedItemPreferences.CreditLimit;
                        _viewModel._partyMstData.PreferencesData.DueDays = selectedItemPreferences.DueDays;
                        _viewModel.EditMasterRegistrationInfoDataListToControls(selectedItem.PartyMstData.RegistrationInfoData);
                        _viewModel.EditMasterPersonalInfoDataListToControls(selectedItem.partyMstData.PersonalInfoData);
                        _viewModel.EditMasterBankInfoDataListToControls(selectedItem.partyMstData.BankInfoData);
                        // The saved pay modes are copied and then one blank PayModesData is
                        // appended, so the grid always has an empty row to type into.
                        // UpdateProcessForTheEditedMst drops that last row when saving back.
                        _viewModel._partyMstData.PayModesDataSource.Clear();
                        if (selectedItem.PartyMstData.PayModesDataSource.Count > 0)
                        {
                            foreach (PayModesData PayModesDataSource in selectedItem.PartyMstData.PayModesDataSource)
                            {
                                _viewModel._partyMstData.PayModesDataSource.Add(PayModesDataSource);
                            }
                            _viewModel._partyMstData.PayModesDataSource.Add(new PayModesData());
                        }
                        else { _viewModel._partyMstData.PayModesDataSource.Add(new PayModesData()); }

                        // Same pattern as the pay modes: the saved commissions are copied and one
                        // blank CommissionsData row is appended.
                        _viewModel._partyMstData.CommissionsDataSource.Clear();
                        if (selectedItem.PartyMstData.CommissionsDataSource.Count > 0)
                        {
                            foreach (CommissionsData CommissionsDataSource in selectedItem.PartyMstData.CommissionsDataSource)
                            {
                                _viewModel._partyMstData.CommissionsDataSource.Add(CommissionsDataSource);
                            }
                            _viewModel._partyMstData.CommissionsDataSource.Add(new CommissionsData());
                        }
                        else { _viewModel._partyMstData.CommissionsDataSource.Add(new CommissionsData()); }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }
        /// <summary>
        /// Only leaf rows may be inactivated, and only after the user confirms. The form is reset
        /// first so it is not left editing the row that is about to disappear.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                BranchesMstTreeViewItem selectedItem = (BranchesMstTreeViewItem)this.masterTreeView.SelectedItem;
                if (selectedItem.HasItems == false)
                {
                    if (msh.MessageBox(MessageType.Information, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else msh.MessageBox(MessageType.Information, "Do not Inactive the Master,Because Child Masters are there");
            }
            else msh.MessageBox(MessageType.Information, "Please Select the Master");
        }
        
        /// <summary>
        /// Asks the common master procedure to unassign the row. On success it marks the row
        /// inactive in memory and removes it from the tree. Group rows are also removed from
        /// GroupList. Errors are shown as a message box.
        /// </summary>
        private void InactivationProcess(BranchesMstTreeViewItem selectedItem)
        {
            try
            {
                long MstId = selectedItem.PartyMstData.BaseData.Id;
                // The procedure expects a Mst element wrapping a MstData element whose MstId
                // attribute holds the row's Id.
                XElement spParameters = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", MstId)));
                string result = dch.GetResultFromDataBase(SPName.SqlCommonMstOperationsSP.ToString(), spParameters, TransType.UnAssign.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    selectedItem.PartyMstData.BaseData.Inactive = 1;
                    // A group row (GroupId 1) has an entry in GroupList. It is removed and the
                    // combo box rebound so the group can no longer be picked as a parent.
                    if (selectedItem.PartyMstData.BaseData.GroupId == 1)
                    {
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.PartyMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    // A positive ParentId means the item sits under another tree item. Its visual
                    // Parent is cast to BranchesMstTreeViewItem and the item is removed from
                    // there; otherwise it is removed from the tree view's top level.
                    if (selectedItem.PartyMstData.BaseData.ParentId > 0)
                    {
                        BranchesMstTreeViewItem parentMstTreeViewItem = (BranchesMstTreeViewItem)selectedItem.Parent;//For ChildTree in Mst
                        parentMstTreeViewItem.Items.Remove(selectedItem);
                    }
                    else this.masterTreeView.Items.Remove(selectedItem);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// F2 on the tree starts the same rename flow as the context menu.
        /// </summary>
        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2) MasterRenameProcess();
        }
        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MasterRenameProcess();
        }
        /// <summary>
        /// Renames the selected row through RenameMastersWindow. The new name goes through a
        /// duplicate check and the rename procedure before the tree item changes. When the dialog
        /// is closed with OK but not with Rename, the method calls itself to show the dialog again.
        /// </summary>
        private void MasterRenameProcess()
        {
            try
            {
                if (this.masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                    BranchesMstTreeViewItem renamebleItem = (BranchesMstTreeViewItem)this.masterTreeView.SelectedItem;
                    RenameMastersWindow rmw = new RenameMastersWindow();
                    long mstId = renamebleItem.PartyMstData.BaseData.Id;
                    string currentName = (((BranchesMstTreeViewItem)this.masterTreeView.SelectedItem).Header).ToString();
                    rmw.txtCurrentName.Text = currentName.Trim();
                    rmw.cwin.ShowDialog();
                    if (rmw.renameClicked)
                    {
                        // The duplicate check is scoped to the row's TypeId and passes the row's
                        // own Id. When a duplicate exists, nothing is saved and no message is
                        // shown here.
                        if (!new MstHelper().DuplicateMasterExists(rmw.NewName, renamebleItem.partyMstData.BaseData.TypeId, true, renamebleItem.partyMstData.BaseData.Id))
                        {
                            string result = RenameDataProcess(mstId, rmw.NewName);
                            if (string.IsNullOrEmpty(result))
                            {
                                renamebleItem.Header = rmw.NewName;
                                renamebleItem.PartyMstData.BaseData.Name = rmw.NewName;
                                // Only group rows (GroupId 1) are in GroupList, so only they need
                                // their combo entry renamed and the combo box rebound.
                                if (renamebleItem.PartyMstData.BaseData.GroupId == 1)
                                {
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.PartyMstData.BaseData.Id)).ToList()[0].Name = rmw.NewName;
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Calling itself reopens the rename dialog for the same selection.
                        // ClearAndFocus runs again on each round.
                        if (rmw.cwin.OKClicked) MasterRenameProcess();
                    }
                    // The row is deselected after every rename attempt, whether or not the rename
                    // succeeded.
                    renamebleItem.IsSelected = false;
                }
                else msh.MessageBox(MessageType.Information, "Please Select the Master");
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Sends the rename to the common master procedure as a MstData element with MstId and Name
        /// attributes. It returns the procedure's result string; callers treat null or empty as
        /// success.
        /// </summary>
        private string RenameDataProcess(long mstId, string newName)
        {
            XElement spParameters = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", mstId), new XAttribute("Name", newName)));
            return dch.GetResultFromDataBase(SPName.SqlCommonMstOperationsSP.ToString(), spParameters, TransType.Rename.ToString());
        }
        /// <summary>
        /// Public entry point that delegates to ShowInactiveMastersProcess.
        /// </summary>
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }
        #endregion

        #endregion Methods
    }
}
