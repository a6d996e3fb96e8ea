/*
 * Partial class code for the vehicle master screen that renames, moves and inactivates masters
 * shown in masterTreeView, resets the editing form, and searches the tree by name. Each database
 * change reads the selected tree item and builds an XML element such as <Mst><MstData
 * MstId=".."/></Mst>. It sends that element to dch.GetResultFromDataBase under
 * SPName.MasterProcess with a TransType naming the operation. An empty result string counts as
 * success, and only then are the tree, the cached _vehicleMstTreeViewItemList,
 * _viewModel.GroupList and comboGroup brought in line. Search keeps searchText and searchCount
 * between presses so that repeated searches for the same text step through the matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using PrivoLia;
using System.Data;
using RalbeFen.Helpers;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.ControlFactory.MstTreeViewItems;
using System.Xml.Linq;
using GarlaRex;
using TalleTor.DataModel;
using System.Collections.ObjectModel;
using TalleTor.Rules;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleMst.xaml
    /// </summary>
    public partial class VehicleMst : UserControl, IMaster
    {
        #region Master Operations

        //Renaming the master and updating the name in master table
        private void MasterRenameProcess()
        {
            // Any exception in the dialog or update steps is shown to the user through
            // msh.MessageBox and is not rethrown.
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    // Resets the view model, the three grids and the image before the dialog
                    // opens, so the form does not keep data from an earlier edit.
                    ClearAndFocus();
                    VehicleMstTreeViewItem renamebleItem = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                    RenameMastersWindow window = new RenameMastersWindow();
                    // The Id is read before the dialog opens and is the key sent to the database.
                    long id = renamebleItem.VehicleMstData.BaseData.Id;
                    // The header text, trimmed, is shown as the current name; the new name is read
                    // afterwards from window.NewName.
                    string existingName = ((VehicleMstTreeViewItem)(masterTreeView.SelectedItem)).Header.ToString();
                    window.txtCurrentName.Text = existingName.Trim();
                    window.cwin.ShowDialog();

                    // renameClicked marks a confirmed rename; when it is false but the dialog's OK
                    // was pressed, the method calls itself and reopens the dialog, once for each
                    // such press.
                    if (window.renameClicked)
                    {
                        // The rename goes ahead only when the helper reports no other master of
                        // the same TypeId with that name; the current Id is passed, apparently so
                        // the record itself is not counted as a duplicate.
                        if (!new MstHelper().DuplicateMasterExists(window.NewName, renamebleItem.VehicleMstData.BaseData.TypeId, true,
                            renamebleItem.VehicleMstData.BaseData.Id))
                        {
                            // RenameDataProcess returns the stored procedure's message, and an
                            // empty string is taken as success.
                            string resultStr = RenameDataProcess(id, window.NewName);
                            if (string.IsNullOrEmpty(resultStr))
                            {
                                // The tree header and the bound data are both updated, so the tree
                                // and later saves agree without a reload.
                                renamebleItem.Header = window.NewName;
                                renamebleItem.VehicleMstData.BaseData.Name = window.NewName;
                                // GroupId 1 marks a group, and groups also appear in
                                // _viewModel.GroupList, so the matching entry is renamed there as
                                // well; the indexer needs that Id to be present in the list.
                                if (renamebleItem.VehicleMstData.BaseData.GroupId == 1)
                                {
                                    _viewModel.GroupList.Where<MstType>(x => x.Id.Equals(renamebleItem.VehicleMstData.BaseData.Id)).ToList()[0].Name = window.NewName;
                                    // Setting ItemsSource to null and back makes comboGroup
                                    // rebuild its items and show the new name.
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (window.cwin.OKClicked)
                        {
                            MasterRenameProcess();
                        }
                    }
                    // The item is deselected whatever the outcome of the dialog.
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select the Master");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        //Giving renaming process to Db
        private string RenameDataProcess(long mstId, string newName)
        {
            try
            {
                // For mstId 12 and newName "Van" this builds <Mst><MstData MstId="12"
                // Name="Van"/></Mst>.
                XElement masters = new XElement("Mst", new XElement("MstData",
                                                                                                new XAttribute("MstId", mstId),
                                                                                                new XAttribute("Name", newName)));
                // The procedure name and the operation both come from enum names through ToString,
                // so the Rename member name is what the database receives as the transaction type.
                return dch.GetResultFromDataBase(SPName.MasterProcess.ToString(), masters, TransType.Rename.ToString());
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            // Reached only after an exception has been reported; the method then returns an empty
            // string.
            return string.Empty;
        }

        //Click Event of Move Menu Item
        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        //Moving the master to another master and updating Db
        private void MoveMasterProcess()
        {
            // A selected item is required; otherwise the user is asked to select one.
            if (masterTreeView.SelectedItem != null)
            {
                ClearAndFocus();
                // Sentinel choice with Id 0 that lets a nested group move back to the top level;
                // it is offered only in that case.
                BaseMstTreeViewItem directParentItem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                List<BaseMstTreeViewItem> mstTreeItemList = new List<BaseMstTreeViewItem>();
                VehicleMstTreeViewItem moveMasterItem = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                long mstId = moveMasterItem.VehicleMstData.BaseData.Id;
                string OldParentName = string.Empty;

                // Only groups (GroupId 1) can become parents. For each top-level group, its nested
                // groups are collected first, then the group itself is added, so descendants come
                // before their root in the list.
                foreach (VehicleMstTreeViewItem item in masterTreeView.Items)
                {
                    if (item.VehicleMstData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList);
                        }
                        BaseMstTreeViewItem parentItem = new BaseMstTreeViewItem(0, string.Empty);
                        parentItem.BaseData = item.VehicleMstData.BaseData;
                        mstTreeItemList.Add(parentItem);
                    }
                }
                // A ParentId above 0 means the item sits under another item; its parent's name
                // becomes the current parent shown in the dialog. A top-level item leaves
                // OldParentName empty, and the move step uses that to decide where to detach it
                // from.
                if (moveMasterItem.VehicleMstData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.VehicleMstData.BaseData.GroupId == 1)
                    {
                        mstTreeItemList.Add(directParentItem);
                    }
                    var modelItems = moveMasterItem.Parent as VehicleMstTreeViewItem;
                    OldParentName = modelItems.VehicleMstData.BaseData.Name;
                    VehicleMstTreeViewItem parentItem = (VehicleMstTreeViewItem)moveMasterItem.Parent;
                    // The current parent is dropped from the choices, since moving the item there
                    // would change nothing.
                    List<BaseMstTreeViewItem> itemList = mstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem.VehicleMstData.BaseData.Id)).ToList();
                    if (itemList.Count > 0)
                    {
                        mstTreeItemList.Remove(itemList[0]);
                    }
                }
                // The item itself is removed, so it cannot be chosen as its own parent.
                List<BaseMstTreeViewItem> itemLists = mstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.VehicleMstData.BaseData.Id)).ToList();
                if (itemLists.Count > 0)
                {
                    mstTreeItemList.Remove(itemLists[0]);
                }
                MoveMastersWindow window = new MoveMastersWindow(mstTreeItemList);
                window.txtMasterName.Text = moveMasterItem.VehicleMstData.BaseData.Name;
                window.txtCurrentParent.Text = OldParentName;
                window.cwin.ShowDialog();
                if (window.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = window.NewParentBaseMstTreeItem;
                    // The chosen entry is resolved to the live tree item with the same Id. When
                    // nothing matches, dItem stays the blank item built from (0, empty).
                    List<VehicleMstTreeViewItem> nodeItem = _vehicleMstTreeViewItemList.Where(x => x.VehicleMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    VehicleMstTreeViewItem dItem = new VehicleMstTreeViewItem(0, string.Empty);
                    if (nodeItem.Count > 0)
                    {
                        dItem = nodeItem[0];
                    }
                    // Both choices make the same call; the move to the top level is told apart
                    // inside it by the new parent's Id being 0.
                    if (newParentItem.BaseData.Name == directParentItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(mstId, OldParentName, dItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(mstId, OldParentName, dItem);
                    }
                }
                else
                {
                    // As with rename, pressing OK without a confirmed move reopens the dialog
                    // through a recursive call.
                    if (window.cwin.OKClicked)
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

        //Adding unUsed master to  the list-moving aind adding
        private void AddingMstTreeItemToMstTreeItemList(VehicleMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            // Read on each recursive call so that children of the item being moved can be left
            // out.
            VehicleMstTreeViewItem selectedMstTreeItem = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (VehicleMstTreeViewItem ite in item.Items)
                {
                    if (ite.VehicleMstData.BaseData.GroupId == 1)
                    {
                        // Children whose parent is the item being moved are skipped along with
                        // their whole subtree, which keeps the item from being moved under one of
                        // its own descendants' branches.
                        if (ite.VehicleMstData.BaseData.ParentId != selectedMstTreeItem.VehicleMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(ite, mstTreeItemList);
                            // The child's subtree is added before the child itself, matching the
                            // order used for the top-level groups.
                            BaseMstTreeViewItem parentItem = new BaseMstTreeViewItem(0, string.Empty);
                            parentItem.BaseData = ite.VehicleMstData.BaseData;
                            mstTreeItemList.Add(parentItem);
                        }
                    }
                }
            }
        }
        //Move master clicekd - moving and database updating
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, VehicleMstTreeViewItem newParentTreeItem)
        {
            try
            {
                // Only the master's Id and the new parent's Id are sent; a parent Id of 0 stands
                // for the top level.
                XElement masters = new XElement("Mst", new XElement("MstData",
                                                                                                new XAttribute("MstId", mstId),
                                                                                                new XAttribute("ParentId", newParentTreeItem.VehicleMstData.BaseData.Id)));
                string resultStr = dch.GetResultFromDataBase(SPName.MasterProcess.ToString(), masters, TransType.Move.ToString());
                if (string.IsNullOrEmpty(resultStr))
                {
                    VehicleMstTreeViewItem selectedItem = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                    // A non-empty old parent name means the item hangs under a parent item;
                    // otherwise it is a root item in masterTreeView.Items. The item is detached
                    // first because a WPF element can belong to only one items collection at a
                    // time.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        VehicleMstTreeViewItem parentItem = (VehicleMstTreeViewItem)selectedItem.Parent;
                        parentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                    // The cached list keeps ParentId in step with the tree; the indexer needs
                    // mstId to be present in _vehicleMstTreeViewItemList.
                    _vehicleMstTreeViewItemList.Where(x => x.VehicleMstData.BaseData.Id.Equals(mstId)).ToList()[0].VehicleMstData.BaseData.ParentId =
                        newParentTreeItem.VehicleMstData.BaseData.Id;
                    // A parent Id of 0 places the item at the top of the tree, as with the
                    // sentinel choice.
                    if (newParentTreeItem.VehicleMstData.BaseData.Id != 0)
                    {
                        newParentTreeItem.Items.Add(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Add(selectedItem);
                    }
                    // The moved item is reselected in its new place.
                    selectedItem.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        //Event - Inactivating 
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                VehicleMstTreeViewItem selectedItem = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                // Only items without children can be inactivated, so no child is left without a
                // visible parent.
                if (!selectedItem.HasItems)
                {
                    if (msh.MessageBox(MessageType.Information, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        // Refresh clears the form and reloads the tree before the database call;
                        // selectedItem is the reference captured before that reload.
                        Refresh();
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

        //Inactivation in Db -- inactive == 1
        private void InactivationProcess(VehicleMstTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem.VehicleMstData.BaseData.Id;
                // Only the master's Id is sent; the Inactive transaction type tells the procedure
                // what to do with it.
                XElement masters = new XElement("Mst", new XElement("MstData",
                                                                                                new XAttribute("MstId", mstId)));
                string resultStr = dch.GetResultFromDataBase(SPName.MasterProcess.ToString(), masters, TransType.Inactive.ToString());

                if (string.IsNullOrEmpty(resultStr))
                {
                    // The flag is set locally to 1, the value the database step is meant to store.
                    selectedItem.VehicleMstData.BaseData.Inactive = 1;
                    // An inactive group can no longer be picked as a parent, so it is taken out of
                    // GroupList and comboGroup is rebound; the indexer needs the group to be in
                    // the list.
                    if (selectedItem.VehicleMstData.BaseData.GroupId == 1)
                    {
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.VehicleMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    // As in the move step, ParentId decides whether the item is removed from its
                    // parent's items or from the tree root.
                    if (selectedItem.VehicleMstData.BaseData.ParentId > 0)
                    {
                        VehicleMstTreeViewItem parItem = (VehicleMstTreeViewItem)selectedItem.Parent;
                        parItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        #endregion

        #region PrevilegeMethods

        //Defining nessesory configurations
        public bool Configuration()
        {
            // The configuration helper is run for this master type, and the method always returns
            // false.
            new ConfigHelperForTrans().ConfigurationInMaster(masterTypeId);
            return false;
        }

        //Intializing to add new master
        public void CreateMaster()
        {
            // RefreshProcess resets the form and leaves edit mode before the selection is cleared,
            // so the new master starts from an empty form.
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                VehicleMstTreeViewItem selectedTreeViewItem = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                selectedTreeViewItem.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }

        //Intializing to add new Group
        public void CreateGroup()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                VehicleMstTreeViewItem selectedTreeViewItem = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                selectedTreeViewItem.IsSelected = false;
            }
            // Resets the form as CreateMaster does, then hands off to the group creation step
            // instead of the master defaults.
            GroupCreationORUpdationProcess();
        }

        //Selecting Master And setting its group
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                VehicleMstTreeViewItem selectedItem = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                // The combo is cleared first, and GroupData is then set to the group whose Id
                // equals the item's ParentId. Both branches use the same lookup, and when no group
                // matches, GroupData keeps its earlier value.
                comboGroup.SelectedIndex = -1;
                if (selectedItem.VehicleMstData.BaseData.GroupId == 1)
                {
                    List<MstType> mstList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.VehicleMstData.BaseData.ParentId)).ToList();
                    if (mstList.Count > 0)
                    {
                        _viewModel._vehicleMstData.GroupData = mstList[0];
                    }
                }
                else
                {
                    long parentId = selectedItem.VehicleMstData.BaseData.ParentId;
                    List<MstType> mstList = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (mstList.Count > 0)
                    {
                        _viewModel._vehicleMstData.GroupData = mstList[0];
                    }
                }
            }
        }

        /// <summary>
        /// Marks the group and customer fields as mandatory and sets GroupId to 0, the value this
        /// code treats as a plain master, as opposed to 1 for a group.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            lblGroupMandatory.Text = "*";
            lblCustomerMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._vehicleMstData.BaseData.GroupId = 0;
        }

        #endregion

        #region Command Bar
        //Event - Intializing to add new Group
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        //Intializing to add new Group
        public void CreateNewGroup()
        {
            ClearAndFocus();
            // Leaving edit mode makes the next save create a record instead of updating the
            // selected one.
            editMode = false;
            if (masterTreeView.SelectedItem != null)
            {
                VehicleMstTreeViewItem selectedTreeViewItem = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                // The selected item's name is put into comboGroup's text as the default group.
                comboGroup.Text = selectedTreeViewItem.VehicleMstData.BaseData.Name;
            }
            GroupCreationORUpdationProcess();
        }

        //Event - Intializing to add new master
        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        //Intializing to add new master
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            // Unlike CreateMaster, the tree selection is kept, and its name fills comboGroup's
            // text.
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                VehicleMstTreeViewItem selectedTreeViewItem = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedTreeViewItem.VehicleMstData.BaseData.Name;
            }
        }

        //ReBinding datas to treeview in Mechanism
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Clears the form first and then rebuilds the tree from the item list, the same steps
            // as the public Refresh.
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanismNew(masterTreeView, false);
        }

        //Refreshing by binding data to master from database
        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanismNew(masterTreeView, false);
        }

        //Clear sll controls
        private void RefreshProcess()
        {
            // Unlike ClearAllControls, this also turns edit mode off.
            ClearAndFocus();
            editMode = false;
            _viewModel._vehicleMstData.GroupData = null;
            ApplyCreateNewMasterData();
        }

        //Clear and Focus
        public void ClearAllControls()
        {
            // Clears the form and the selected group, but editMode keeps its current value.
            ClearAndFocus();
            _viewModel._vehicleMstData.GroupData = null;
            ApplyCreateNewMasterData();
        }

        //Clear and focus
        public void ClearAndFocus()
        {
            // New empty collections replace the old ones, and each grid's ItemsSource is set to
            // null before the new collection so the grid is bound to the new instance.
            _viewModel.ClearingValues();
            _viewModel._vehicleMstData.VehicleMstDataSource = new ObservableCollection<VehicleMstData>();
            _viewModel._vehicleMstData.VehicleDataSource = new ObservableCollection<VehicleData>();
            _viewModel._vehicleMstData.CRMDataSource = new ObservableCollection<CRMData>();
            dgGeneral.ItemsSource = null;
            dgGeneral.ItemsSource = _viewModel._vehicleMstData.VehicleMstDataSource;
            dgVehicleInfo.ItemsSource = null;
            dgVehicleInfo.ItemsSource = _viewModel._vehicleMstData.VehicleDataSource;
            dgCRM.ItemsSource = null;
            dgCRM.ItemsSource = _viewModel._vehicleMstData.CRMDataSource;
            comboGroup.IsEnabled = true;
            // Focus ends on the name box so the user can start typing a new entry.
            txtName.Focus();
            ClearImage();
        }

        private void Vehicles_Loaded_1(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region Searching

        //Button  event - For Searching
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }

        //Searching the master by text
        public void SearchTheMaster()
        {
            // Blank or whitespace-only text gets a prompt and clears the tree selection.
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                // Case-insensitive substring match over the loaded _treeList items, using the
                // trimmed search text.
                List<VehicleMstTreeViewItem> searItem = _treeList.Where(x => x.VehicleMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                if (searItem.Count > 0)
                {
                    // The same text as the last search moves to the next match; new text starts
                    // again at the first match.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount++;
                    }
                    else
                    {
                        searchCount = 0;
                    }
                    // Once the index passes the local matches, the database search runs and the
                    // matches are recomputed; if the index is still past the end it wraps to 0.
                    // Example: 3 local matches and a fourth press with the same text gives
                    // searchCount 3. If the reload still finds 3, the first match is shown again;
                    // if it finds 5, the fourth is shown.
                    if (searchCount >= searItem.Count)
                    {
                        SearchFromDataBase();
                        searItem = _treeList.Where(x => x.VehicleMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                        if (searItem != null && searItem.Count > 0)
                        {
                            if (searchCount >= searItem.Count)
                            {
                                searchCount = 0;
                            }
                        }
                    }
                    SelectTheSearchItem(searItem[searchCount]);
                    // The trimmed text is kept so the next press can tell whether the search
                    // changed; the comparison ignores case.
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    // With no local match, the database search runs first and the same stepping
                    // and wrapping then apply to the reloaded list.
                    SearchFromDataBase();
                    List<VehicleMstTreeViewItem> searchItem = _treeList.Where(x => x.VehicleMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                    if (searchItem != null && searchItem.Count > 0)
                    {
                        if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                        {
                            searchCount++;
                        }
                        else
                        {
                            searchCount = 0;
                        }
                        if (searchCount >= searchItem.Count)
                        {
                            searchCount = 0;
                        }
                        SelectTheSearchItem(searchItem[searchCount]);
                        searchText = txtSearch.Text.Trim();
                    }
                    else
                    {
                        // Nothing matched even after the database search, so the user is told and
                        // any selection is cleared.
                        msh.MessageBox(MessageType.Information, "No matching names were found.");
                        if (masterTreeView.SelectedItem != null)
                        {
                            VehicleMstTreeViewItem selectedItem = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                            selectedItem.IsSelected = false;
                        }
                    }
                }

            }
            else
            {
                msh.MessageBox(MessageType.Information, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    VehicleMstTreeViewItem selectedItem = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                    selectedItem.IsSelected = false;
                }
            }
        }

        //Bringing Searching item in form
        public void SelectTheSearchItem(VehicleMstTreeViewItem searchItem)
        {
            // fromSearchBtn is true only while SelectedItemParent runs, which lets code reached
            // from it tell that the selection came from a search. Focus then returns to the search
            // box so the next search can be started from there.
            searchItem.IsSelected = true;
            fromSearchBtn = true;
            SelectedItemParent(searchItem);
            fromSearchBtn = false;
            searchItem.Focus();
            txtSearch.Focus();
        }
        #endregion
    }
}
