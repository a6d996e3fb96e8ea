/*
 * Manages the branch master tree and the pay modes grid of this user control: it reactivates
 * inactive masters, moves a master under another group, searches the tree by name and wires up
 * context menus, combo boxes and grid events. Reactivation and moves go through
 * dch.GetResultFromDataBase with FusMstProcedures and a transaction type. Each database call's
 * result is then mirrored into the live tree and into _branchMstTreeViewItemList, so the two stay
 * in step. Items with GroupId 1 are treated as groups throughout. Search state lives in searchText
 * and searchCount, so repeated searches step through the matches in _treeList.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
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
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for BranchesUC.xaml
    /// </summary>
    public partial class BranchesUC : UserControl, IMaster
    {
        #region MasterBaseRulesInterfaceImplementation

        /// <summary>
        /// Asks the database for inactive masters of this MasterTypeId, lets the user pick some in
        /// a dialog, and reactivates them. A non-empty first result is parsed as XML and fed to the
        /// dialog; an empty one only shows an information message. After the reactivation call, the
        /// matching entries in _branchMstTreeViewItemList get Inactive = 0, the tree is rebuilt
        /// from that list and the group combo is refilled.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                ClearAndFocus();

                // Request payload is <Mst><MstData TypeId="..."/></Mst>, sent with the
                // ShowInactiveMasters transaction type.
                XElement MstEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", this.MasterTypeId)));
                string resultStr = dch.GetResultFromDataBase(SPName.FusMstProcedures.ToString(), MstEle, TransType.ShowInactiveMasters.ToString());
                if (!string.IsNullOrEmpty(resultStr))
                {
                    XElement dataEle = XElement.Parse(resultStr);
                    ShowInactiveMastersWindow wind = new ShowInactiveMastersWindow(dataEle, MasterTypeId);
                    // ShowDialog blocks until the window closes, so inactiveClicked, OKClicked and
                    // the selected list are read only after the user has finished.
                    wind.cwin.ShowDialog();
                    if (wind.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> selectedBaseMstTreeViewItemList = wind.BaseMstTreeViewItemList;
                        if (selectedBaseMstTreeViewItemList != null && selectedBaseMstTreeViewItemList.Count > 0)
                        {
                            // The same dialog list drives both this request and the local Inactive
                            // flag updates below, so server and tree change the same set of
                            // masters.
                            XElement mstEle = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(selectedBaseMstTreeViewItemList);
                            string procedureName = dch.GetResultFromDataBase(SPName.FusMstProcedures.ToString(), mstEle, TransType.MakingInactiveMastersToActive.ToString());
                            // Here the returned string acts as a status: only an empty result
                            // updates local state, and any other value leaves the tree and the
                            // list untouched.
                            if (string.IsNullOrEmpty(procedureName))
                            {
                                foreach (var item in selectedBaseMstTreeViewItemList)
                                {
                                    var madelMstAsActive = _branchMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0];
                                    madelMstAsActive.PartyMstData.BaseData.Inactive = 0;
                                }
                                //Loading Mst Tree View Item
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);

                                //For Groups in Group Combo Box

                                _viewModel.GroupList = GetGroupList();
                                // Clearing ItemsSource before reassigning it makes the combo
                                // rebuild its items even if the same list instance is assigned
                                // again.
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;

                            }
                        }
                    }
                    else
                    {
                        // Closing through OK without the reactivate action calls
                        // ShowInactiveMasters.
                        if (wind.cwin.OKClicked)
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
                // Any exception, including a parse failure of the returned XML, is shown in a
                // message box and not rethrown.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        /// <summary>
        /// Builds the list of groups the selected item may move under, shows MoveMastersWindow and
        /// applies the chosen move. Candidates are root groups (GroupId 1) and their group
        /// descendants. The item itself and its current parent are left out, and so is any group
        /// whose ParentId is the moving item, together with its subtree. The extra entry "Add this
        /// Group as a direct Parent" is offered only when the moving item is a group that has a
        /// parent, so it can be lifted to root level.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                ClearAndFocus();
                // Sentinel entry built with Id 0. When no entry in _branchMstTreeViewItemList has
                // the chosen Id, the new parent stays the fallback item built with 0 below, and
                // MovingMasterToTheNewSelectedParent adds the node at root level when that
                // parent's Id is 0.
                BaseMstTreeViewItem newBaseMstParentItem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                List<BaseMstTreeViewItem> newBaseMstTreeViewItemList = new List<BaseMstTreeViewItem>();
                BranchesMstTreeViewItem moveMasterItem = (BranchesMstTreeViewItem)masterTreeView.SelectedItem;
                long moveMasterId = moveMasterItem.PartyMstData.BaseData.Id;
                string oldParent = string.Empty;
                // Only root-level items are scanned here. Each group's descendant groups are added
                // before the group itself, so for root group A with child group B the list becomes
                // [B, A].
                foreach (BranchesMstTreeViewItem item in masterTreeView.Items)
                {
                    if (item.PartyMstData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, newBaseMstTreeViewItemList);
                        }
                        BaseMstTreeViewItem newBaseMstTreeItem = new BaseMstTreeViewItem(0, string.Empty);
                        newBaseMstTreeItem.BaseData = item.PartyMstData.BaseData;
                        newBaseMstTreeViewItemList.Add(newBaseMstTreeItem);
                    }
                }
                // ParentId > 0 marks a nested item. The casts of Parent to BranchesMstTreeViewItem
                // below depend on that, since a root item's logical parent is the TreeView itself.
                if (moveMasterItem.PartyMstData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.PartyMstData.BaseData.GroupId == 1)
                    {
                        newBaseMstTreeViewItemList.Add(newBaseMstParentItem);
                    }
                    oldParent = ((BranchesMstTreeViewItem)moveMasterItem.Parent).PartyMstData.BaseData.Name;
                    BranchesMstTreeViewItem parentItem = (BranchesMstTreeViewItem)moveMasterItem.Parent;
                    // Drops the current parent from the candidates, since moving under it would
                    // change nothing; removing the first match is enough while each Id appears
                    // once.
                    List<BaseMstTreeViewItem> removedBaseMstTreeList = newBaseMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(parentItem.PartyMstData.BaseData.Id)).ToList();
                    if (removedBaseMstTreeList.Count > 0)
                    {
                        newBaseMstTreeViewItemList.Remove(removedBaseMstTreeList[0]);
                    }
                }
                // Drops the moving item itself so it cannot be chosen as its own parent.
                List<BaseMstTreeViewItem> movingItemList = newBaseMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.PartyMstData.BaseData.Id)).ToList();
                if (movingItemList.Count > 0)
                {
                    newBaseMstTreeViewItemList.Remove(movingItemList[0]);
                }
                MoveMastersWindow wind = new MoveMastersWindow(newBaseMstTreeViewItemList);
                wind.txtMasterName.Text = moveMasterItem.PartyMstData.BaseData.Name;
                // oldParent stays empty for a root item; MovingMasterToTheNewSelectedParent uses
                // that empty name to detach the node from masterTreeView.Items instead of from a
                // parent item.
                wind.txtCurrentParent.Text = oldParent;
                wind.cwin.ShowDialog();
                if (wind.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = wind.NewParentBaseMstTreeItem;
                    // Maps the dialog's chosen entry back to the live tree item, so the moved node
                    // can be attached to it.
                    List<BranchesMstTreeViewItem> newParentTreeItemList = _branchMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    BranchesMstTreeViewItem newParentTreeItem = new BranchesMstTreeViewItem(0, string.Empty);
                    if (newParentTreeItemList.Count > 0)
                    {
                        newParentTreeItem = newParentTreeItemList[0];
                    }
                    if (newParentItem.BaseData.Name == newBaseMstParentItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterId, oldParent, newParentTreeItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterId, oldParent, newParentTreeItem);
                    }
                }
                else
                {
                    // Closing through OK without the move action restarts the whole process, which
                    // rebuilds the candidate list from the current tree.
                    if (wind.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }
                // Runs after either outcome; after a successful move, the helper had reselected
                // this node, and this line clears that selection again.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select the Master");
            }
        }

        /// <summary>
        /// Recursively appends the group children of item, each child's own groups first. A child
        /// whose ParentId equals the selected item's Id is skipped along with its whole subtree, so
        /// descendants of the moving group never become candidates, which would let a group become
        /// its own ancestor. The selected item is read from the tree on every call.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(BranchesMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            BranchesMstTreeViewItem moveMasterItem = (BranchesMstTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (BranchesMstTreeViewItem itemData in item.Items)
                {
                    if (itemData.PartyMstData.BaseData.GroupId == 1)
                    {
                        if (itemData.PartyMstData.BaseData.ParentId != moveMasterItem.PartyMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(itemData, mstTreeItemList);
                            BaseMstTreeViewItem newBaseMsTreeItem = new BaseMstTreeViewItem(0, string.Empty);
                            newBaseMsTreeItem.BaseData = itemData.PartyMstData.BaseData;
                            mstTreeItemList.Add(newBaseMsTreeItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the parent change and, on an empty result, mirrors it in the UI. The selected node
        /// is detached from its old parent, or from the root list when oldParentName is empty, and
        /// its ParentId is updated in _branchMstTreeViewItemList. It is then attached under the new
        /// parent, or at root when that parent's Id is 0. The node moved is
        /// masterTreeView.SelectedItem at call time, so it must still be the item whose Id is
        /// mstId.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, BranchesMstTreeViewItem newParentTreeItem)
        {
            try
            {
                // Payload is <Mst><MstData MstId="..." ParentId="..."/></Mst>; a ParentId of 0
                // places the master at root level.
                XElement dataEle = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", mstId), new XAttribute("ParentId", newParentTreeItem.PartyMstData.BaseData.Id)));
                string stateName = dch.GetResultFromDataBase(SPName.FusMstProcedures.ToString(), dataEle, TransType.ChangingMstParent.ToString());
                if (string.IsNullOrEmpty(stateName))
                {
                    BranchesMstTreeViewItem moveMasterItem = (BranchesMstTreeViewItem)masterTreeView.SelectedItem;
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        BranchesMstTreeViewItem parentItem = (BranchesMstTreeViewItem)moveMasterItem.Parent;
                        // Detaching before adding is required because a WPF element can have only
                        // one logical parent, and adding it while it is still in the old
                        // collection throws.
                        parentItem.Items.Remove(moveMasterItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(moveMasterItem);
                    }
                    _branchMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(mstId)).ToList()[0].PartyMstData.BaseData.ParentId = newParentTreeItem.PartyMstData.BaseData.Id;
                    if (newParentTreeItem.PartyMstData.BaseData.Id != 0)
                    {
                        newParentTreeItem.Items.Add(moveMasterItem);
                    }
                    else
                    {
                        masterTreeView.Items.Add(moveMasterItem);
                    }
                    // Reselecting keeps the moved node current; MoveMasterProcess clears it right
                    // after returning.
                    moveMasterItem.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Marking the event handled stops any typed text that contains a non-numeric character
        /// from reaching the box.
        /// </summary>
        private void txtMobileNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !AreAllValidNumericChars(e.Text);
        }
        /// <summary>
        /// Char.IsNumber accepts any Unicode numeric character, not just 0 to 9, so characters such
        /// as '½' pass; an empty string returns true.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                if (!Char.IsNumber(c)) return false;
            }

            return true;
        }

        #region ContextMenuItemsOperation

        /// <summary>
        /// Clears form state and the tree selection before opening the group form, so nothing is
        /// prefilled from the tree, unlike CreateNewGroup which copies the selected name into
        /// comboGroup.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                BranchesMstTreeViewItem selectedItem = (BranchesMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// Same as CreateGroup, but it opens the master form through ApplyCreateNewMasterData.
        /// </summary>
        public void CreateMaster()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                BranchesMstTreeViewItem selectedItem = (BranchesMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }

        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TreeViewLeftButtonClickProcess();
        }

        /// <summary>
        /// Sets _viewModel._partyMstData.GroupData to the group whose Id equals the clicked item's
        /// ParentId. comboGroup is cleared first, so no stale group stays shown when no group
        /// matches.
        /// </summary>
        private void TreeViewLeftButtonClickProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                BranchesMstTreeViewItem selItem = (BranchesMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.SelectedIndex = -1;
                if (selItem.PartyMstData.BaseData.GroupId == 1)
                {
                    var grpList = _viewModel.GroupList.Where(x => x.Id.Equals(selItem.PartyMstData.BaseData.ParentId)).ToList();
                    if (grpList.Count > 0)
                    {
                        _viewModel._partyMstData.GroupData = grpList[0];
                    }
                }
                else
                {
                    long parentID = selItem.PartyMstData.BaseData.ParentId;
                    var grpList = _viewModel.GroupList.Where(x => x.Id.Equals(parentID)).ToList();
                    if (grpList.Count > 0)
                    {
                        _viewModel._partyMstData.GroupData = grpList[0];
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the context menu layout: GroupId 1 gets the group layout and any other value the
        /// master layout; with no selection, all menu items are collapsed.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                BranchesMstTreeViewItem selItem = (BranchesMstTreeViewItem)masterTreeView.SelectedItem;
                if (selItem.PartyMstData.BaseData.GroupId == 1)
                {
                    //setting context menu items visibility for group
                    new ContextMenuHelper().MasterContextMenuConfigurationForGroupClick(contextMenuTreeView);
                }
                else
                {
                    //setting context menu items visibility for partymaster
                    new ContextMenuHelper().MasterContextMenuConfigurationForMasterClick(contextMenuTreeView);
                }
            }
            else
            {
                new ContextMenuHelper().SetGivenContextMenuItemVisibilityCollapse(contextMenuTreeView);
            }
        }

        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        /// <summary>
        /// Resets editMode to false and prefills comboGroup with the selected item's name before
        /// opening the group form.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;
            if (masterTreeView.SelectedItem != null)
            {
                BranchesMstTreeViewItem selectedItem = (BranchesMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.PartyMstData.BaseData.Name;
            }
            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// ApplyCreateNewMasterData runs before the combo text is set, so the selected item's name
        /// is what stays in comboGroup.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                BranchesMstTreeViewItem selectedItem = (BranchesMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.PartyMstData.BaseData.Name;
            }
        }

        #endregion

        #region SearchRegion

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }

        /// <summary>
        /// Case-insensitive substring search over _treeList. Repeating the same text steps to the
        /// next match, while new text starts again at the first. For example, with three matches,
        /// pressing Enter repeatedly selects index 0, 1, 2, then 0 again.
        /// </summary>
        public void SearchTheMaster()
        {
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                var searchList = _treeList.Where(x => x.PartyMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                if (searchList.Count > 0)
                {
                    // Both sides are trimmed, because searchText is saved trimmed, so added
                    // trailing spaces do not reset the cycle.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount++;
                    }
                    else
                    {
                        searchCount = 0;
                    }
                    // Wraps the index. This also guards the case where the number of matches
                    // shrank since the last search.
                    if (searchCount >= searchList.Count)
                    {
                        searchCount = 0;
                    }
                    SelectTheSearchItem(searchList[searchCount]);

                    // Saved only after a hit, so a failed search keeps the previously remembered
                    // text and count.
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "No matching names were found.");
                    if (masterTreeView.SelectedItem != null)
                    {
                        BranchesMstTreeViewItem selItem = (BranchesMstTreeViewItem)masterTreeView.SelectedItem;
                        selItem.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    BranchesMstTreeViewItem selItem = (BranchesMstTreeViewItem)masterTreeView.SelectedItem;
                    selItem.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Ancestors are expanded before focusing so the node is shown; focus then returns to
        /// txtSearch so Enter keeps cycling.
        /// </summary>
        public void SelectTheSearchItem(BranchesMstTreeViewItem searchItem)
        {
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem);
            searchItem.Focus();
            txtSearch.Focus();
        }

        /// <summary>
        /// Walks up by ParentId lookups in _treeList and expands each ancestor that has children.
        /// For root R &gt; G &gt; item, the call on item expands G, sees that R exists and recurses
        /// on G, which expands R and stops because R has no parent.
        /// </summary>
        public void SelectedItemParent(BranchesMstTreeViewItem item)
        {
            List<BranchesMstTreeViewItem> parentList = _treeList.Where(x => x.PartyMstData.BaseData.Id.Equals(item.PartyMstData.BaseData.ParentId)).ToList();
            if (parentList.Count > 0)
            {
                List<BranchesMstTreeViewItem> parParentList = _treeList.Where(x => x.PartyMstData.BaseData.Id.Equals(parentList[0].PartyMstData.BaseData.ParentId)).ToList();
                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }
                if (parParentList.Count > 0)
                {
                    SelectedItemParent(parentList[0]);
                }
            }
        }

        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
        }

        #endregion

        #region  ClickEventsForDataGridAndOtherControls
        /// <summary>
        /// Forwards the wheel to the outer ScrollViewer; Delta is positive when scrolling up, so
        /// subtracting it moves the view up, about 120 units per usual notch.
        /// </summary>
        private void dgPayModes_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            svdgPayModes.ScrollToVerticalOffset(svdgPayModes.VerticalOffset - e.Delta);
            dgPayModes.Focus();
        }

        #region SI CellValidation

        /// <summary>
        /// Clicking a cell of this column switches the grid to full-row selection and selects the
        /// current cell's row.
        /// </summary>
        private void dgclPayModesRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
          
            dgPayModes.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgPayModes.SelectedItem = dgPayModes.CurrentCell.Item as PayModesData;
        }

        private void DeletePayModesMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteTaxesDataGridRowData();
        }

        /// <summary>
        /// Deletes the current pay modes row after confirmation, keeping a blank row at the end. If
        /// the deleted row is the last one, a new blank PayModesData replaces it; otherwise, the
        /// row headers are renumbered. After VerifythePayModes runs, a blank row is appended when
        /// the last row has both PayMode and Account Ids above 0 and no "*" error label. Selection
        /// returns to CellOrRowHeader whether or not a row was deleted.
        /// </summary>
        private void DeleteTaxesDataGridRowData()
        {
            dgPayModes.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._partyMstData.PayModesDataSource.Count > 0)
            {
                var si = dgPayModes.CurrentCell.Item as PayModesData;

                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    // The last row is read before removal so the code can tell whether the deleted
                    // row is the trailing one.
                    var cellSI = _viewModel._partyMstData.PayModesDataSource[_viewModel._partyMstData.PayModesDataSource.Count - 1];
                    if (si == cellSI)
                    {
                        _viewModel._partyMstData.PayModesDataSource.Remove(si);
                        _viewModel._partyMstData.PayModesDataSource.Add(new PayModesData());
                    }
                    else
                    {
                        _viewModel._partyMstData.PayModesDataSource.Remove(si);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgPayModes, _viewModel._partyMstData.PayModesDataSource.Count);
                    }
                   
                    //To verify the pay modes
                    VerifythePayModes();
                    //To check the last row to insert NewItem
                    var LastSI = _viewModel._partyMstData.PayModesDataSource[_viewModel._partyMstData.PayModesDataSource.Count - 1];
                    // This check lets a filled and valid last row get an empty row after it,
                    // without adding a second blank row behind an empty one.
                    if (LastSI.PayMode.Id > 0 && LastSI.Account.Id > 0 && LastSI.ErrorLabel != "*")
                    {
                        _viewModel._partyMstData.PayModesDataSource.Add(new PayModesData());
                    }
                    msh.MessageBox(MessageType.Information, "Row deleted successfully");
                }
            }
            dgPayModes.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgPayModes.Focus();
        }
        #endregion

        #region dgComboCellValidation

        /// <summary>
        /// Typed-text filtering for the account cell is handled by ch, limited to
        /// NonPartiesAccountsGroup and _viewModel.AccountsList.
        /// </summary>
        private void dgComboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
           
            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, _viewModel.AccountsList, MasterType.Accounts);
        }

        /// <summary>
        /// On load, the combo takes focus and is filled by ch. Only a row without an account (Id 0)
        /// fetches the top 50 masters from the database; a row that already has an account passes
        /// an empty list.
        /// </summary>
        private void dgComboAccount_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                cb.Focus();
                PayModesData si = cb.DataContext as PayModesData;
                if (si != null)
                {
                    //Gets Master data for account
                    List<CommonMstData> MstList = new List<CommonMstData>();
                    if (si.Account.Id == 0)
                    {
                        MstList = this.lh.GetTop50MastersFromDataBase(new MstTypeGroup().NonPartiesAccountsGroup, MasterType.Accounts);
                    }
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cb, si.Account, _viewModel.AccountsList, MstList);
                }
            }
        }

        private void dgComboAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling for the account cell is handled by ch with the same group, list and
            // master type as the text input handler.
            ch.ComboMastersPreviewKeyDown(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, _viewModel.AccountsList, MasterType.Accounts, 0);
        }

        private void comboSalesAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            
            // The sales and purchase combos are each limited to their own type Id and list, and no
            // CommonMstData is passed.
            ch.comboCommonMstPreviewTextInput(MstTypeId.SalesAccount_1007, sender as ComboBox, e, _viewModel.SalesAccountList, MasterType.Accounts, (CommonMstData)null);
        }

        private void comboPurchaseAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.PurchaseAccount_1008, sender as ComboBox, e, _viewModel.PurchaseAccountList, MasterType.Accounts, (CommonMstData)null);
        }

        #endregion

        #region AutoComboCellValidation

        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            
            // The party combo uses the Auto variants with PartiesGroupWithCashBankODAccounts and
            // passes PreferencesData.Party; the key handler below receives the same arguments.
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartySuplyrsList, MasterType.Accounts, _viewModel._partyMstData.PreferencesData.Party);
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartySuplyrsList, MasterType.Accounts, _viewModel._partyMstData.PreferencesData.Party);
        }

        #endregion
        /// <summary>
        /// Same wheel forwarding as the pay modes grid, applied to the commission grid and its
        /// ScrollViewer.
        /// </summary>
        private void dgCommission_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            svdgCommission.ScrollToVerticalOffset(svdgCommission.VerticalOffset - e.Delta);
            dgCommission.Focus();
        }

        #endregion
    }
}
