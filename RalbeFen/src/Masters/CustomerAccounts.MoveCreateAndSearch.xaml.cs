/*
 * Runs the master tree's reactivation, move, search, create, context-menu and photo actions. Tree
 * changes are sent first to dch.GetResultFromDataBase as an XML payload under the ws_mst procedure
 * name. Only when that call returns an empty string does the code change masterTreeView and the
 * cached _accountMstTreeViewItemList, so the two stay in step. The move flow gathers candidate
 * parents from the live tree, lets MoveMastersWindow pick one, and then re-parents the selected
 * tree item. Search keeps searchText and searchCount between calls, so repeated searches step
 * through the matches and expand each hit's ancestors.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using System.Resources;
using TalleTor.Rules;
using System.Windows.Input;
using Microsoft.Win32;
using System.Windows.Media.Imaging;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Masters
{
    public partial class CustomerAccounts : UserControl, IMaster
    {
        private void ShowInactiveMastersProcess()
        {
            try
            {
                ClearAndFocus();
                // The request payload is <Mst><MstData TypeId="..."/></Mst>, so only inactive
                // masters of this form's MasterTypeId are asked for.
                XElement xelement = new XElement("Mst", (new XElement("MstData", new XAttribute("TypeId", MasterTypeId))));
                string val = dch.GetResultFromDataBase(SPName.ws_mst.ToString(), xelement, TransType.ShowInactiveMasters.ToString());
                // An empty reply means there is nothing to list, and the else branch says so. A
                // non-empty reply must be XML, or Parse throws into the catch below.
                if (!String.IsNullOrEmpty(val))
                {
                    XElement el = XElement.Parse(val);
                    ShowInactiveMastersWindow window = new ShowInactiveMastersWindow(el, MasterTypeId);
                    window.cwin.ShowDialog();
                    // inactiveClicked marks that masters were chosen for reactivation. Otherwise a
                    // plain OK leads to the ShowInactiveMasters call below.
                    if (window.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> mstTreeViewItemList = window.BaseMstTreeViewItemList;
                        if (mstTreeViewItemList != null && mstTreeViewItemList.Count > 0)
                        {
                            XElement treeViewItem = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(mstTreeViewItemList);
                            // The SaveMstTree call returns error text, and an empty string is
                            // treated as success. Local state is touched only then, so a failed
                            // save leaves the tree as it was.
                            string Errval = dch.GetResultFromDataBase(SPName.ws_mst.ToString(), treeViewItem, TransType.SaveMstTree.ToString());
                            if (string.IsNullOrEmpty(Errval))
                            {
                                foreach (BaseMstTreeViewItem item in mstTreeViewItemList)
                                {
                                    // Matching is by Id against the cached list. Items with no
                                    // cached match are skipped.
                                    List<AccountMstTreeViewItem> list = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList();
                                    if (list != null && list.Count() > 0)
                                    {
                                        // Only the first match is changed, and only when
                                        // ValidUserOrNot passes for its branch. Here the check
                                        // gets a second argument of false, unlike the one-argument
                                        // call in the move flow.
                                        if (ValidUserOrNot(list[0].partyMstData.PreferencesData.BranchId, false))
                                            list[0].PartyMstData.BaseData.Inactive = 0;
                                    }
                                }
                                // The tree and the group list are rebuilt after the Inactive flags
                                // change, so reactivated entries appear in both.
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
                                _viewModel.GroupList = GetGroupList();
                                // Setting ItemsSource to null first forces the ComboBox to rebind,
                                // even if GetGroupList hands back the same list instance.
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else if(window.cwin.OKClicked)
                    {
                        // A plain OK saves nothing and calls ShowInactiveMasters instead.
                        ShowInactiveMasters();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Regular, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                // Any failure ends here as an error box with the exception text, including a
                // malformed reply or a failed cast.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        #region Move Master
        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        /// <summary>
        /// Builds the list of parents the selected master may move under, shows MoveMastersWindow,
        /// and applies the choice through MovingMasterToTheNewSelectedParent.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                ClearAndFocus();
                // Both extra entries use Id 0 and differ only by Name. The result check below
                // compares the chosen Name with the group entry's Name.
                BaseMstTreeViewItem group = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                BaseMstTreeViewItem neighbor = new BaseMstTreeViewItem(0, "Add this Master as a direct Parent");
                List<BaseMstTreeViewItem> mstTreeItemList = new List<BaseMstTreeViewItem>();
                AccountMstTreeViewItem moveMasterItem = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                // If ValidUserOrNot fails, the whole move is skipped, but the selection is still
                // cleared at the end.
                if (ValidUserOrNot(moveMasterItem.partyMstData.PreferencesData.BranchId))
                {
                    long id = moveMasterItem.PartyMstData.BaseData.Id;
                    string oldParentName = string.Empty;
                    //Adding all Items in treeView
                    foreach (AccountMstTreeViewItem item in masterTreeView.Items)
                    {
                        // Only top-level items with GroupId 1 become candidates, along with their
                        // GroupId 1 descendants. Items with any other GroupId, and everything
                        // under them, are never offered.
                        if (item.PartyMstData.BaseData.GroupId == 1)
                        {
                            if (item.HasItems)
                            {
                                // Descendants are added before their top-level item, so each
                                // branch appears deepest-first in the list.
                                AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList);
                            }
                            BaseMstTreeViewItem baseMstTreeViewItem = new BaseMstTreeViewItem(0, string.Empty);
                            baseMstTreeViewItem.BaseData = item.PartyMstData.BaseData;
                            mstTreeItemList.Add(baseMstTreeViewItem);
                        }
                    }
                    // A ParentId above 0 means the master sits inside another tree item. The cast
                    // of Parent to AccountMstTreeViewItem below relies on that.
                    if (moveMasterItem.PartyMstData.BaseData.ParentId > 0)
                    {
                        // A GroupId 1 master is offered the group Id 0 entry. Any other master
                        // gets the master Id 0 entry only for the six master types listed, so for
                        // other types no Id 0 entry is offered.
                        if (moveMasterItem.PartyMstData.BaseData.GroupId == 1)
                        {
                            mstTreeItemList.Add(group);
                        }
                        else if ((masterTypeId == Convert.ToInt32(MstTypeId.Customer) || masterTypeId == Convert.ToInt32(MstTypeId.Service) || masterTypeId == Convert.ToInt32(MstTypeId.Asset)
                            || masterTypeId == Convert.ToInt32(MstTypeId.ItemCategory)
                            || masterTypeId == Convert.ToInt32(MstTypeId.ItemModel))
                            || masterTypeId == Convert.ToInt32(MstTypeId.ItemBrand))
                        {
                            mstTreeItemList.Add(neighbor);
                        }
                        oldParentName = ((AccountMstTreeViewItem)moveMasterItem.Parent).PartyMstData.BaseData.Name;
                        AccountMstTreeViewItem parentItem = (AccountMstTreeViewItem)moveMasterItem.Parent;
                        // The current parent is dropped from the candidates so it can't be picked
                        // again. Only the first match is removed.
                        List<BaseMstTreeViewItem> parentBaseMstTreeViewItem = (mstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem.PartyMstData.BaseData.Id)).ToList());
                        if (parentBaseMstTreeViewItem.Count > 0)
                        {
                            mstTreeItemList.Remove(parentBaseMstTreeViewItem[0]);
                        }
                    }
                    // The master itself is removed too. It is in the list when it is a GroupId 1
                    // item reached by the walk above.
                    var res = mstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.PartyMstData.BaseData.Id)).ToList();
                    if (res.Count > 0)
                    {
                        mstTreeItemList.Remove(res[0]);
                    }
                    MoveMastersWindow mw = new MoveMastersWindow(mstTreeItemList);
                    mw.txtMasterName.Text = moveMasterItem.PartyMstData.BaseData.Name;
                    mw.txtCurrentParent.Text = oldParentName;
                    mw.cwin.ShowDialog();
                    // MoveMasterClicked means a parent was chosen. Otherwise OKClicked restarts
                    // the process, which rebuilds the candidate list from the current tree.
                    if (mw.MoveMasterClicked)
                    {
                        BaseMstTreeViewItem newParentItem = mw.NewParentBaseMstTreeItem;
                        // Resolves the chosen entry to the live tree item, because the move step
                        // adds the child to that item's Items.
                        List<AccountMstTreeViewItem> newMstTreeItems = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                        // If the chosen Id has no cached match, this new item is passed on
                        // instead. That is the case for the Id 0 entries when no cached item has
                        // Id 0. The move step puts the child at the tree root when the parent's Id
                        // is 0.
                        AccountMstTreeViewItem newParentAccountMstTreeViewItem = new AccountMstTreeViewItem(0, string.Empty);
                        if (newMstTreeItems.Count > 0)
                        {
                            newParentAccountMstTreeViewItem = newMstTreeItems[0];
                        }
                        if (newParentItem.BaseData.Name == group.BaseData.Name)
                        {
                            MovingMasterToTheNewSelectedParent(id, oldParentName, newParentAccountMstTreeViewItem); // New Parent Group
                        }
                        else
                        {
                            MovingMasterToTheNewSelectedParent(id, oldParentName, newParentAccountMstTreeViewItem); //New Parent Master                   
                        }
                    }
                    else if (mw.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }

                }
    
                // Runs after a move, after a restart, or after a failed user check alike.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Regular, "Please Select the Master");
            }
        }
        /// <summary>
        /// Recursively adds each GroupId 1 descendant of item, with children before their own
        /// entry. A child whose ParentId is the selected master's Id is skipped along with its
        /// subtree. Example: when moving group A with child B and grandchild C, B's ParentId equals
        /// A's Id, so B is skipped, and C, reachable only through B, is never visited.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(AccountMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            AccountMstTreeViewItem selctedAccMstTreeItem = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                // The foreach cast expects every entry in Items to be an AccountMstTreeViewItem.
                // Any other entry throws InvalidCastException.
                foreach (AccountMstTreeViewItem i in item.Items)
                {
                    if (i.PartyMstData.BaseData.GroupId == 1)
                    {
                        if (!(i.PartyMstData.BaseData.ParentId == selctedAccMstTreeItem.PartyMstData.BaseData.Id))
                        {
                            AddingMstTreeItemToMstTreeItemList(i, mstTreeItemList);
                            BaseMstTreeViewItem baseMstTreeViewItem = new BaseMstTreeViewItem(0, string.Empty);
                            baseMstTreeViewItem.BaseData = i.PartyMstData.BaseData;
                            mstTreeItemList.Add(baseMstTreeViewItem);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Saves the new ParentId on the server, then mirrors the change in masterTreeView and in
        /// _accountMstTreeViewItemList. The moved tree item is read from
        /// masterTreeView.SelectedItem, so that selection must still be the master identified by
        /// mstId.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, AccountMstTreeViewItem newParentTreeItem)
        {
            try
            {
                // The payload is <Mst><MstData MstId=".." ParentId=".."/></Mst>. A ParentId of 0
                // is the same value that later puts the child at the tree root.
                XElement xelement = new XElement(
                            "Mst", (new XElement("MstData", new XAttribute("MstId", mstId), new XAttribute("ParentId", newParentTreeItem.PartyMstData.BaseData.Id))));
                string val = dch.GetResultFromDataBase(SPName.ws_mst.ToString(), xelement, TransType.ChangeMasterParent.ToString());
                // A non-empty reply leaves both the tree and the list unchanged and shows no
                // message.
                if (string.IsNullOrEmpty(val)) //Exception Handling after saving database
                { 
                    AccountMstTreeViewItem child = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                    if (!string.IsNullOrEmpty(oldParentName)) // For Not Setting Parent as Null
                    {
                        // The child must leave its old Items collection before it is added to
                        // another. A WPF element can have only one logical parent, and adding it
                        // while it still has one throws.
                        AccountMstTreeViewItem parent = (AccountMstTreeViewItem)child.Parent;
                        parent.Items.Remove(child); // Remove Old Parent
                    }
                    else
                    {
                        masterTreeView.Items.Remove(child);
                    }
                    #region KeepintTrackInList
                    // ToList()[0] needs a cached entry with mstId. If there is none, it throws
                    // into the catch below.
                    _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(mstId)).ToList()[0].PartyMstData.BaseData.ParentId = newParentTreeItem.PartyMstData.BaseData.Id;
                    #endregion
                    if (newParentTreeItem.PartyMstData.BaseData.Id != 0L) // For Involving new Parent
                    {
                        newParentTreeItem.Items.Add(child); // Adding New Parent
                    }
                    else
                    {
                        // A parent Id of 0 places the child directly in masterTreeView.Items.
                        masterTreeView.Items.Add(child);
                    }
                    // Reselects the moved item in its new place.
                    child.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion
        #region EventTextBoxCommon
        private void txtMobileNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true cancels the typed text. Input containing any non-number
            // character is dropped as a whole.
            e.Handled = !AreAllValidNumericChars(e.Text);

        }

        /// <summary>
        /// Char.IsNumber accepts any Unicode number character, not only 0 to 9. An empty string
        /// returns true.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                if (!Char.IsNumber(c)) return false;
            }
            return true;
        }

        #endregion
        /// <summary>
        /// Unlike CreateNewGroup, this refreshes first and clears the selection, so
        /// GroupCreationORUpdationProcess starts with nothing selected.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                AccountMstTreeViewItem item = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                item.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }
        /// <summary>
        /// Follows the same steps as CreateGroup but ends in ApplyCreateNewMasterData.
        /// </summary>
        public void CreateMaster()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                AccountMstTreeViewItem item = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                item.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TreeViewLeftButtonClickProcess();

        }

        /// <summary>
        /// Sets the view model's GroupData to the GroupList entry whose Id equals the selected
        /// item's ParentId. Both branches do this lookup, and if nothing matches, GroupData keeps
        /// its earlier value. Example: a master with ParentId 12 picks the group with Id 12.
        /// </summary>
        private void TreeViewLeftButtonClickProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                AccountMstTreeViewItem selectedItem = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                // Clears the combo's previous pick before GroupData is changed.
                comboGroup.SelectedIndex = -1;
                if (selectedItem.PartyMstData.BaseData.GroupId == 1)  // This statement to refresh while selecting the Master
                {
                    List<MstType> item = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.PartyMstData.BaseData.ParentId)).ToList();
                    if (item.Count > 0)
                    {
                        _viewModel._partyMstData.GroupData = item[0];
                    }
                }
                else
                {
                    long Id = selectedItem.PartyMstData.BaseData.ParentId;
                    List<MstType> item = _viewModel.GroupList.Where(x => x.Id.Equals(Id)).ToList();
                    if (item.Count > 0)
                    {
                        _viewModel._partyMstData.GroupData = item[0];
                    }
                }
            }
        }
        /// <summary>
        /// Configures the context menu by the selected item's GroupId, using group settings for 1
        /// and master settings otherwise. With nothing selected, the helper collapses the menu
        /// items.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                AccountMstTreeViewItem item = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                if (item.PartyMstData.BaseData.GroupId == 1)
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
        /// Shows every item. The inactive item is collapsed for admin users and otherwise keeps
        /// whatever visibility it already had.
        /// </summary>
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
        /// <summary>
        /// Collapses the two create items and shows the rest. The inactive item is collapsed only
        /// for non-admin users whose _userRoleId isn't 2, and is otherwise left as it was.
        /// </summary>
        public void GetContextMenuVisibleAndCollapsed()
        {
            newGroupMenuItem.Visibility = Visibility.Collapsed;
            newMasterMenuItem.Visibility = Visibility.Collapsed;
            editMenuItem.Visibility = Visibility.Visible;
            if (UserValidationHelper.ValidationForNonAdminUser() && LoginUserSession._userRoleId != 2)
            {
                inactiveMenuItem.Visibility = Visibility.Collapsed;
            }
            moveMenuItem.Visibility = Visibility.Visible;
            refreshMenuItem.Visibility = Visibility.Visible;
            renameMenuItem.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Hides every item, the inactive one included, with no user check.
        /// </summary>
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
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }
        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }
        /// <summary>
        /// Turns editMode off and opens the group form. When an item is selected, its name is put
        /// into comboGroup first, and the selection is kept.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;
            if (masterTreeView.SelectedItem != null)
            {
                AccountMstTreeViewItem selectedItem = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.PartyMstData.BaseData.Name;
            }
            GroupCreationORUpdationProcess();
        }
        /// <summary>
        /// The combo text is written after ApplyCreateNewMasterData, so the selected item's name is
        /// the last value set in comboGroup.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                AccountMstTreeViewItem selectedItem = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.PartyMstData.BaseData.Name;
            }

        }
        #region Search
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }
        /// <summary>
        /// Steps through case-insensitive substring matches in _treeList, moving to the next match
        /// each time the same text is searched and wrapping at the end. Example with three matches:
        /// repeated searches give indexes 0, 1, 2, then 3 is not below 3 and resets to 0.
        /// </summary>
        public void SearchTheMaster()
        {
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                var searchList = _treeList.Where(x => x.PartyMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                if (searchList.Count > 0)
                {
                    // searchText is stored trimmed and compared in lower case, so letter case and
                    // outer spaces don't start a new search. A different text restarts at index 0.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount = (searchCount + 1);
                    }
                    else
                    {
                        searchCount = 0;
                    }
                    // Also covers a match count that shrank since the last search.
                    if (searchCount >= searchList.Count)
                    {
                        searchCount = 0;
                    }
                    SelectTheSearchItem(searchList[searchCount]);
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(MessageType.Regular, "No matching names were found.");
                    // When nothing matches, any current selection is cleared.
                    if (masterTreeView.SelectedItem != null)
                    {
                        AccountMstTreeViewItem item = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                        item.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Regular, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    AccountMstTreeViewItem item = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                    item.IsSelected = false;
                }
            }
        }
        /// <summary>
        /// Selects the hit and expands its ancestors. Focus then returns to txtSearch, so pressing
        /// Enter again through txtSearch_PreviewKeyDown moves to the next match.
        /// </summary>
        public void SelectTheSearchItem(AccountMstTreeViewItem searchItem)
        {
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem);
            searchItem.Focus();
            txtSearch.Focus();
        }
        /// <summary>
        /// Walks up by ParentId through _treeList, expanding each ancestor that has items. It stops
        /// when an ancestor's own parent isn't in _treeList. Example: for C under B under top-level
        /// A, B is expanded, then the call repeats for B and expands A, and since A's parent isn't
        /// found, the walk ends.
        /// </summary>
        public void SelectedItemParent(AccountMstTreeViewItem item)
        {
            List<AccountMstTreeViewItem> parentList = _treeList.Where(x => x.PartyMstData.BaseData.Id.Equals(item.PartyMstData.BaseData.ParentId)).ToList();
            if (parentList.Count > 0)
            {
                List<AccountMstTreeViewItem> parentOfParentList = _treeList.Where(x => x.PartyMstData.BaseData.Id.Equals(parentList[0].PartyMstData.BaseData.ParentId)).ToList();
                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }
                if (parentOfParentList.Count > 0)
                {
                    SelectedItemParent(parentList[0]);
                }
            }
        }
        #endregion
        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same search as the button.
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
        }
          /// <summary>
          /// Returns the result of ModeHelper.GetServerValidation and shows a rights message when
          /// it is false.
          /// </summary>
          public bool GetServerValidationForMasterProperties()
        {
            ModeHelper modeHelper = new ModeHelper();
            if (modeHelper.GetServerValidation())
            {
                return true;
            }
            else
            {
                msh.MessageBox(MessageType.Regular, "You dont have any rights.");
                return false;
            }
        }

        private void dgTaxes_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {

        }

        private void dgclTaxesRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }
        private void comboReferedBy_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The helper runs only when LoginUserOptions.EnableDMS is off. The unbraced if covers
            // just the next line.
            if(!LoginUserOptions.EnableDMS)
            ch.comboCommonMstPreviewTextInput(MstTypeId.Customer, sender as ComboBox, e, _viewModel.ReferedByCustomersList, MasterType.Regular);
        }

        /// <summary>
        /// Picks a photo through OpenFileDialog, starting in the app's base directory, and accepts
        /// only files under that directory.
        /// </summary>
        private void btnImage_Click(object sender, RoutedEventArgs e)
        {
            string destinationFilePath = AppDomain.CurrentDomain.BaseDirectory;
            DirectoryInfo di = new DirectoryInfo(destinationFilePath);

            if (!di.Exists)
                di.Create();
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = destinationFilePath;
            // The dialog's return value is not read. A cancelled dialog leaves FileName empty, so
            // nothing changes.
            dialog.ShowDialog();
            if(!string.IsNullOrEmpty(dialog.FileName))
            {
                // The current image is cleared before the checks, so a rejected pick also removes
                // the old photo.
                ClearImage();
                // StartsWith is a case-sensitive prefix test on the full path. A file in a folder
                // under the base directory passes, while a file elsewhere gets the message below.
                if (dialog.FileName.StartsWith(destinationFilePath)) 
                {
                    if(File.Exists(dialog.FileName))
                    {
                        // Stores the full path in the view model, then loads a BitmapImage from
                        // the same path for display.
                        _viewModel._partyMstData.ImagePath = dialog.FileName;                       BitmapImage bi = new BitmapImage(new Uri(dialog.FileName));
                        imgPhoto.Source = bi;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Regular, "Image not Exists");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Regular, "Please Select Proper Image.");
                }
            }
        }

        private void btnClearImage_Click(object sender, RoutedEventArgs e)
        {
            ClearImage();
        }

        /// <summary>
        /// Resets the displayed photo and the stored ImagePath together so they stay in step.
        /// </summary>
        public void ClearImage()
        {
            imgPhoto.Source = new BitmapImage();
            _viewModel._partyMstData.ImagePath = string.Empty;
        }

        //Scroll viewer Scroll 
        private void dgStores_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Delta is positive when the wheel rolls away from the user, so subtracting it scrolls
            // up. One notch of 120 moves the offset 120 units toward the top, and focus then goes
            // back to dgStores.
            svdgStores.ScrollToVerticalOffset(svdgStores.VerticalOffset - e.Delta);
            dgStores.Focus();
        }
    }
}
