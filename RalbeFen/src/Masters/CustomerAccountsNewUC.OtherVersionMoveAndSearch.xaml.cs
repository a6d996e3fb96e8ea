/*
 * Drives actions on a tree of masters and groups (nodes whose GroupId is 1) shown in
 * masterTreeView: marking masters inactive, moving a node under another group, preparing the form
 * for a new group or master, searching names, choosing a photo and deleting rows from the stores
 * grid. Database work goes through dch.GetResultFromDataBase with an XML parameter and a TransType
 * string naming the operation, and for the update calls an empty result is treated as success.
 * After a successful move, the visible tree and the cached _accountMstTreeViewItemList are patched
 * in place; after the inactive process, the tree is rebuilt. Several methods read the current
 * masterTreeView selection, so the order of selecting and deselecting matters. searchText and
 * searchCount persist between searches so that repeated searches cycle through the matches.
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
using ZendaVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using System.Windows.Media.Imaging;
using System.IO;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for CustomerAccountsNewUC.xaml
    /// </summary>
    public partial class CustomerAccountsNewUC : UserControl, IMaster
    {
        /// <summary>
        /// Lists the masters of this type that are eligible for the inactive process in a dialog.
        /// On confirmation it sends the chosen ones in one update call, then refreshes the tree and
        /// the group list locally.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                ClearAndFocus();
                // The query is keyed only by MasterTypeId; the TransType string passed with it
                // tells the stored procedure which operation to run.
                XElement xparam1 = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute("TypeId", MasterTypeId)
                    )
                );

                string resultparam1 = dch.GetResultFromDataBase(SPName.SpMst.ToString(), xparam1, TransType.PartiesWithoutChildRowsOfGivenTypeIdForInactiveProcess.ToString());
                // An empty result means nothing is eligible, so the user gets an information
                // message instead of the dialog.
                if (!string.IsNullOrEmpty(resultparam1))
                {
                    XElement uniqueData = XElement.Parse(resultparam1);
                    ShowInactiveMastersWindow moveMasterWin = new ShowInactiveMastersWindow(uniqueData, MasterTypeId);
                    moveMasterWin.cwin.ShowDialog();

                    // inactiveClicked and cwin.OKClicked are read after the modal dialog closes;
                    // when the dialog reports OK without the inactive action, ShowInactiveMasters
                    // is called instead.
                    if (moveMasterWin.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> list = moveMasterWin.BaseMstTreeViewItemList;
                        if (list != null && list.Count > 0)
                        {
                            // MstTreeHelper turns all chosen items into one XML parameter, so they
                            // are updated in a single database call.
                            XElement xUpdateParam1 = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(list);
                            // For this update an empty result string is the success signal; any
                            // returned text leaves the cached items and the tree untouched.
                            string updateParam1Result = dch.GetResultFromDataBase(SPName.SpMst.ToString(), xUpdateParam1, TransType.UpdatingMultipleRecordsToInactiveProcess.ToString());

                            if (string.IsNullOrEmpty(updateParam1Result))
                            {
                                foreach (var item in list)
                                {
                                    // Each chosen item is matched by Id against the cached
                                    // _accountMstTreeViewItemList, and only the first match has
                                    // its Inactive flag written, and only when ValidUserOrNot
                                    // accepts its branch with the false argument.
                                    List<AccountMstTreeViewItem> data = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList();
                                    if (data != null && data.Count() > 0)
                                    {
                                        if (ValidUserOrNot(data[0].partyMstData.PreferencesData.BranchId, false))
                                            data[0].PartyMstData.BaseData.Inactive = 0;
                                    }
                                }
                                // The tree and the group list are rebuilt from the cached list so
                                // that the changed flags show.
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
                                _viewModel.GroupList = GetGroupList();

                                // Setting ItemsSource to null first makes the combo rebind even
                                // when GroupList hands back the same collection instance, since
                                // assigning an identical reference raises no change.
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        if (moveMasterWin.cwin.OKClicked)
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
                // Any exception from the database calls, XML parsing or the dialogs ends up as an
                // error message box.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }
        /// <summary>
        /// Builds the list of groups the selected node may be moved under, shows MoveMastersWindow,
        /// and applies the chosen parent through MovingMasterToTheNewSelectedParent.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                ClearAndFocus();

                // Both entries are built with 0 as their id argument. Choosing one leaves
                // newParentTreeItem as the placeholder created further down, which
                // MovingMasterToTheNewSelectedParent places at root level when its Id is 0.
                BaseMstTreeViewItem newGroupTreeItem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                BaseMstTreeViewItem newMasterTreeItem = new BaseMstTreeViewItem(0, "Add this Master as a direct Parent");

                List<BaseMstTreeViewItem> parentsList = new List<BaseMstTreeViewItem>();
                AccountMstTreeViewItem moveMasterItem = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                // ValidUserOrNot checks the node's branch; when it fails, nothing is offered, but
                // the node is still deselected at the end.
                if (ValidUserOrNot(moveMasterItem.partyMstData.PreferencesData.BranchId ))
                {
                    long selectedItemId = moveMasterItem.PartyMstData.BaseData.Id;
                    string oldParentName = string.Empty;

                    // Only top-level nodes are walked here. Each top-level group contributes its
                    // nested groups first, through AddingMstTreeItemToMstTreeItemList, and then
                    // itself, so parents follow their children in the list. Non-group nodes and
                    // everything beneath them are never offered.
                    foreach (AccountMstTreeViewItem item in masterTreeView.Items)
                    {
                        if (item.PartyMstData.BaseData.GroupId == 1)
                        {
                            if (item.HasItems)
                            {
                                AddingMstTreeItemToMstTreeItemList(item, parentsList);
                            }
                            BaseMstTreeViewItem mstTreeViewItem = new BaseMstTreeViewItem(0, String.Empty);
                            mstTreeViewItem.BaseData = item.PartyMstData.BaseData;
                            parentsList.Add(mstTreeViewItem);
                        }
                    }

                    // ParentId above 0 means the node sits under another node. Only then are the
                    // Id-0 entries offered and the current parent excluded.
                    if (moveMasterItem.PartyMstData.BaseData.ParentId > 0)
                    {
                        // A group gets the group entry; a master gets the master entry only for
                        // the listed master types.
                        if (moveMasterItem.PartyMstData.BaseData.GroupId == 1)
                        {
                            parentsList.Add(newGroupTreeItem);
                        }
                        else if (((masterTypeId == Convert.ToInt32(MstTypeId.Employee))
                                   || (masterTypeId == Convert.ToInt32(MstTypeId.HumanResource))
                                   || (masterTypeId == Convert.ToInt32(MstTypeId.Customer))
                                   || (masterTypeId == Convert.ToInt32(MstTypeId.Supplier))
                                   || (masterTypeId == Convert.ToInt32(MstTypeId.Office)))
                                   || (masterTypeId == Convert.ToInt32(MstTypeId.Cashier)))
                        {
                            parentsList.Add(newMasterTreeItem);
                        }

                        // The visual Parent of a nested node is cast to AccountMstTreeViewItem.
                        // Its name is shown as the current parent and later tells
                        // MovingMasterToTheNewSelectedParent which collection to detach the node
                        // from.
                        oldParentName = ((AccountMstTreeViewItem)moveMasterItem.Parent).PartyMstData.BaseData.Name;

                        AccountMstTreeViewItem parentItem = ((AccountMstTreeViewItem)moveMasterItem.Parent);
                        // The current parent is dropped from the choices, since moving there would
                        // change nothing.
                        List<BaseMstTreeViewItem> dataList = parentsList.Where(x => x.BaseData.Id.Equals(parentItem.PartyMstData.BaseData.Id)).ToList();
                        if (dataList.Count > 0)
                        {
                            parentsList.Remove(dataList[0]);
                        }
                    }

                    // A selected group is itself added by the walk above, so it is removed here to
                    // keep a node from becoming its own parent.
                    List<BaseMstTreeViewItem> dataList2 = parentsList.Where(x => x.BaseData.Id.Equals(moveMasterItem.PartyMstData.BaseData.Id)).ToList();
                    if (dataList2.Count > 0)
                    {
                        parentsList.Remove(dataList2[0]);
                    }

                    MoveMastersWindow moveMasterWin = new MoveMastersWindow(parentsList);
                    moveMasterWin.txtMasterName.Text = moveMasterItem.PartyMstData.BaseData.Name;
                    moveMasterWin.txtCurrentParent.Text = oldParentName;
                    moveMasterWin.cwin.ShowDialog();

                    if (moveMasterWin.MoveMasterClicked)
                    {
                        BaseMstTreeViewItem newParentItem = moveMasterWin.NewParentBaseMstTreeItem;
                        // The window returns a BaseMstTreeViewItem, so the real tree node is
                        // looked up by Id in _accountMstTreeViewItemList; if none matches, the
                        // placeholder created next is used.
                        List<AccountMstTreeViewItem> list = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();

                        AccountMstTreeViewItem newParentTreeItem = new AccountMstTreeViewItem(0, String.Empty);
                        if (list.Count > 0)
                        {
                            newParentTreeItem = list[0];
                        }
                        if (newParentItem.BaseData.Name == newGroupTreeItem.BaseData.Name)
                        {
                            MovingMasterToTheNewSelectedParent(selectedItemId, oldParentName, newParentTreeItem);
                        }
                        else
                        {
                            MovingMasterToTheNewSelectedParent(selectedItemId, oldParentName, newParentTreeItem);
                        }
                    }
                    else
                    {
                        // When the dialog is closed with OK but without the move action, the whole
                        // process restarts for the current selection and rebuilds the choices.
                        if (moveMasterWin.cwin.OKClicked)
                        {
                            MoveMasterProcess();
                        }
                    }
                }
                // This also runs after a successful move, so the selection that
                // MovingMasterToTheNewSelectedParent sets on the moved node is cleared here.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select the Master");
            }
        }
        /// <summary>
        /// Recursively appends the group descendants of item, each child before its parent. The
        /// selection is re-read on every call, so this must run while the node being moved is
        /// selected.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(AccountMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            AccountMstTreeViewItem selectedItem = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (AccountMstTreeViewItem item2 in item.Items)
                {
                    if (item2.PartyMstData.BaseData.GroupId == 1)
                    {
                        // A child group whose ParentId is the selected node's Id is skipped with
                        // its whole subtree, so the selected node's own descendants never become
                        // targets. Example: with top-level group A holding selected group B, which
                        // holds group C, C is skipped, then B and A are added; MoveMasterProcess
                        // later removes B as itself and A as the current parent.
                        if (item2.PartyMstData.BaseData.ParentId != selectedItem.PartyMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(item2, mstTreeItemList);
                            BaseMstTreeViewItem mstTreeViewItem = new BaseMstTreeViewItem(0, String.Empty);
                            mstTreeViewItem.BaseData = item2.PartyMstData.BaseData;
                            mstTreeItemList.Add(mstTreeViewItem);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sends the new ParentId for mstId to the database. Once an empty result reports success,
        /// it re-parents the selected node in the visible tree and in the cached list without
        /// reloading.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, AccountMstTreeViewItem newParentTreeItem)
        {
            try
            {
                XElement xupdateParam1 = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute("MstId", mstId),
                        new XAttribute("ParentId", newParentTreeItem.PartyMstData.BaseData.Id)
                    )
                );

                string updateResult = dch.GetResultFromDataBase(SPName.SpMst.ToString(), xupdateParam1, TransType.MaintenceUpdatesDataProcess.ToString());
                //------moving the Master to the Parent we selected, if updation is completed
                if (string.IsNullOrEmpty(updateResult))
                {
                    // The node to move is taken from the current selection, not looked up by
                    // mstId, so the caller must keep the moved node selected until here.
                    AccountMstTreeViewItem selectedItem = ((AccountMstTreeViewItem)masterTreeView.SelectedItem);

                    //-----Removing the Selected Item from the Tree.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        // An empty oldParentName is how MoveMasterProcess marks a top-level node,
                        // which is detached from masterTreeView.Items instead. Detaching must come
                        // before the Add below, because a WPF element can sit in only one Items
                        // collection at a time.
                        AccountMstTreeViewItem oldParentItem = ((AccountMstTreeViewItem)selectedItem.Parent);

                        oldParentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }

                    //--------Retrieving the _treeViewItem from treeList, so that we can change its Parent.
                    var resultfromlist = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(mstId)).ToList();
                    // The cached entry for mstId is expected to exist. Its ParentId is kept in
                    // step with the database so that later lookups by ParentId, such as search
                    // expansion and the group combo, see the new parent.
                    resultfromlist[0].PartyMstData.BaseData.ParentId = newParentTreeItem.PartyMstData.BaseData.Id;

                    //------Placing it to the new Master as a Child Node------
                    if (newParentTreeItem.PartyMstData.BaseData.Id != 0)
                    {
                        // A nonzero parent Id adds the node under that tree item; Id 0 puts it at
                        // the root level of masterTreeView.
                        newParentTreeItem.Items.Add(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Add(selectedItem);
                    }
                    // Reselecting keeps the moved node highlighted, although MoveMasterProcess
                    // clears the selection again right after.
                    selectedItem.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void txtMobileNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled stops any non-numeric character from reaching the text
            // box.
            e.Handled = !AreAllValidNumericChars(e.Text);
        }
        /// <summary>
        /// Char.IsNumber accepts any Unicode numeric character, not only 0 to 9. An empty string
        /// returns true because the loop never runs.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            foreach (Char c in str)
            {
                if (!Char.IsNumber(c))
                {
                    return false;
                }
            }
            return true;
        }

        #region IMaster Members
        /// <summary>
        /// Prepares the form for a new group: refresh, mark as not a master, apply the new-record
        /// defaults, then set GroupId to 1. GroupId is set last, so it overrides whatever
        /// ApplyCreateNewMasterData assigns. Finally the current tree selection is cleared.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            isMaster = false;
            ApplyCreateNewMasterData();

            _viewModel._partyMstData.BaseData.GroupId = 1;     //------- 1 is For Groups, 2 is For Masters------
            if (masterTreeView.SelectedItem != null)
            {
                AccountMstTreeViewItem selectedItem = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
        }

        public void CreateMaster()
        {
           
            // Here isMaster is set before RefreshProcess, unlike in CreateGroup. GroupId is not
            // touched, so it keeps whatever ApplyCreateNewMasterData leaves.
            isMaster = true;
            RefreshProcess();

            if (masterTreeView.SelectedItem != null)
            {
                AccountMstTreeViewItem selectedItem = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }
        #endregion
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TreeViewLeftButtonClickProcess();
        }
        /// <summary>
        /// The group combo's index is cleared first. Then, for groups and masters alike, the
        /// GroupList entry whose Id equals the selected node's ParentId becomes the form's
        /// GroupData. If no entry matches, GroupData keeps its previous value.
        /// </summary>
        private void TreeViewLeftButtonClickProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                AccountMstTreeViewItem selectedItem = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.SelectedIndex = -1;
                if (selectedItem.PartyMstData.BaseData.GroupId == 1)
                {
                    List<MstType> list = _viewModel.GroupList.Where(x => x.Id.Equals((selectedItem).PartyMstData.BaseData.ParentId)).ToList();
                    if (list.Count > 0)
                    {
                        _viewModel._partyMstData.GroupData = list[0];
                    }
                }
                else
                {
                    long parentId = selectedItem.PartyMstData.BaseData.ParentId;
                    List<MstType> list = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (list.Count > 0)
                    {
                        _viewModel._partyMstData.GroupData = list[0];
                    }
                }
            }
        }
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Right-click configures the shared context menu according to whether the selected
            // node is a group (GroupId 1) or a master; with no selection, the menu items are
            // collapsed through ContextMenuHelper.
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                AccountMstTreeViewItem selItem = (AccountMstTreeViewItem)masterTreeView.SelectedItem;

                if (selItem.PartyMstData.BaseData.GroupId == 1)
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
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // This does the same preparation as CreateGroup, but without RefreshProcess and with
            // ClearAndFocus, and then goes straight into group creation.
            isMaster = false;
            ApplyCreateNewMasterData();
            ClearAndFocus();
            _viewModel._partyMstData.BaseData.GroupId = 1;    //------- 1 is For Groups, 2 is For Masters------
            this.CreateNewGroup();
        }
        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.CreateNewMaster();
        }
        public void CreateNewGroup()
        {
            // editMode is cleared before the shared creation or update routine runs, so that
            // routine handles the data as a new group.
            editMode = false;
            GroupCreationORUpdationProcess();
        }
        public void CreateNewMaster()
        {
            // The form is reset first. Then the selected node's name, whether group or master, is
            // written into the group combo as its text.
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
        /// Finds nodes in _treeList whose Name contains the trimmed search text, ignoring case, and
        /// selects one. Repeating the same text steps to the next match and wraps around. Example:
        /// with three matches, presses one to four select indexes 0, 1 and 2, then 0 again, because
        /// searchCount reaches 3 and is reset.
        /// </summary>
        public void SearchTheMaster()
        {
                if (!String.IsNullOrEmpty(txtSearch.Text.Trim()))
                {
                    List<AccountMstTreeViewItem> data = _treeList.Where(x => x.PartyMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                    if (data.Count > 0)
                    {
                        // searchText holds the last trimmed text, and both sides are lowercased,
                        // so a change in letter case alone still counts as the same search and
                        // advances.
                        if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                        {
                            searchCount++;
                        }
                        else
                        {
                            searchCount = 0;
                        }
                        // This also keeps the index in range when the match list has shrunk since
                        // the previous search.
                        if (searchCount >= data.Count)
                        {
                            searchCount = 0;
                        }
                        SelectTheSearchItem(data[searchCount]);
                        searchText = txtSearch.Text.Trim();
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "No matching names were found.");
                        // With no matches, the current selection is cleared as well.
                        if (masterTreeView.SelectedItem != null)
                        {
                            AccountMstTreeViewItem selectedItem = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                            selectedItem.IsSelected = false;
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Enter the Text.");

                    if (masterTreeView.SelectedItem != null)
                    {
                        AccountMstTreeViewItem selectedItem = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                        selectedItem.IsSelected = false;
                    }
                }
        }
        /// <summary>
        /// Selects the match, expands its ancestors, and focuses the item before returning focus to
        /// txtSearch. Pressing Return again then moves to the next match through
        /// txtSearch_PreviewKeyDown.
        /// </summary>
        public void SelectTheSearchItem(AccountMstTreeViewItem searchItem)
        {
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem);
            searchItem.Focus();
            txtSearch.Focus();
        }
        /// <summary>
        /// Walks up by ParentId through _treeList, expanding each ancestor that has items. It
        /// recurses only while the parent itself has a parent in _treeList. Example: for C under B
        /// under A, where A's ParentId matches nothing, the call for C expands B, then the call for
        /// B expands A and stops. The item itself is never expanded.
        /// </summary>
        public void SelectedItemParent(AccountMstTreeViewItem item)
        {
            List<AccountMstTreeViewItem> parentList = _treeList.Where(x => x.PartyMstData.BaseData.Id.Equals(item.PartyMstData.BaseData.ParentId)).ToList();
            if (parentList.Count > 0)
            {
                List<AccountMstTreeViewItem> parentList1 = _treeList.Where(x => x.PartyMstData.BaseData.Id.Equals(parentList[0].PartyMstData.BaseData.ParentId)).ToList();
                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }
                if (parentList1.Count > 0)
                {
                    SelectedItemParent(parentList[0]);
                }
            }
        }
        #endregion Search

        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
        }
        public bool GetServerValidationForMasterProperties()
        {
            // ModeHelper decides; on false the user is told they have no rights, and the caller
            // gets the same bool.
            bool isValidserver = new ModeHelper().GetServerValidation();
            if (isValidserver)
            {
                return true;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "You dont have any rights.");
                return false;
            }
        }

        #region Tax Details Gridview
        private void dgTaxes_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
        }
        private void dgclTaxesRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }
        #endregion

        private void comboReferedBy_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // When EnableDMS is off, text typed into the referred-by combo is handled by ch's
            // shared master lookup for customers, with ReferedByCustomersList as the source.
            if (!LoginUserOptions.EnableDMS)
                ch.comboCommonMstPreviewTextInput((MstTypeId)Convert.ToInt64(MstTypeId.Customer), sender as ComboBox, e, _viewModel.ReferedByCustomersList, MasterType.Customer);
        }
        private void btnImage_Click(object sender, RoutedEventArgs e)
        {
            // Only images under the application's base directory are accepted; the folder is
            // created if missing, and the dialog opens there.
            string sourcePath = System.AppDomain.CurrentDomain.BaseDirectory;
            DirectoryInfo info = new DirectoryInfo(sourcePath);
            if (!info.Exists)
                info.Create();

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.InitialDirectory = sourcePath;
            // The dialog's result is not read; a cancelled dialog leaves FileName empty, so
            // nothing below runs.
            dlg.ShowDialog();
            if (!string.IsNullOrEmpty(dlg.FileName))
            {
                // The current image is cleared as soon as any file is picked, so a rejected choice
                // still leaves the photo empty.
                ClearImage();
                // StartsWith is a case-sensitive prefix check of the full file name against the
                // base directory path.
                if (dlg.FileName.StartsWith(sourcePath))
                {
                    if (File.Exists(dlg.FileName))
                    {
                        // The stored path is the full absolute file name, and the displayed bitmap
                        // is loaded from that same file.
                        _viewModel._partyMstData.ImagePath = dlg.FileName;
                        BitmapImage bitmap = new BitmapImage(new Uri(dlg.FileName));
                        imgPhoto.Source = bitmap;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Image not Exists");
                    }

                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Proper Image.");
                }
            }
        }
        private void btnClearImage_Click(object sender, RoutedEventArgs e)
        {
            ClearImage();
        }
        public void ClearImage()
        {
            // Both the displayed image and the stored ImagePath are reset together, so the form
            // and the data agree.
            imgPhoto.Source = new BitmapImage();
            _viewModel._partyMstData.ImagePath = string.Empty;
        }
        #region Stores Gridview
        private void dgStores_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The grid sits inside svdgStores, so wheel movement is applied to that scroll viewer.
            // A positive Delta (wheel up) lowers the offset: an offset of 300 with Delta 120
            // becomes 180.
            svdgStores.ScrollToVerticalOffset((svdgStores.VerticalOffset - e.Delta));
            dgStores.Focus();
        }
        private void dgclStoresRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the row-number column switches to full-row selection and selects the row of
            // the current cell.
            dgStores.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgStores.SelectedItem = dgStores.CurrentCell.Item as UserRoleApplicableBranchesData;
        }
        private void DeleteStoresMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteStoresDataGridRowData();
        }
        /// <summary>
        /// Deletes the current cell's row after confirmation while keeping a blank row at the end
        /// of StoresDataSource. Selection is switched to FullRow for the work and set back to
        /// CellOrRowHeader at the end.
        /// </summary>
        private void DeleteStoresDataGridRowData()
        {
            var tobedleted = dgStores.CurrentCell;
            dgStores.SelectionUnit = DataGridSelectionUnit.FullRow;
            // With an empty source, nothing is deleted; only the selection mode and focus are
            // restored.
            if (_viewModel._partyMstData.StoresDataSource.Count > 0)
            {
                CustomerAccountsStoresData item = dgStores.CurrentCell.Item as CustomerAccountsStoresData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    var lastRow = _viewModel._partyMstData.StoresDataSource[_viewModel._partyMstData.StoresDataSource.Count - 1];
                    // The last row is deleted by removing it and appending a fresh one, so the
                    // grid still ends with an empty row. Other deletions renumber the row headers
                    // to the new count.
                    if (item == lastRow)
                    {
                        _viewModel._partyMstData.StoresDataSource.Remove(item);
                        _viewModel._partyMstData.StoresDataSource.Add(new CustomerAccountsStoresData());
                    }
                    else
                    {
                        _viewModel._partyMstData.StoresDataSource.Remove(item);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgStores, _viewModel._partyMstData.StoresDataSource.Count);
                    }
                    CanAddNewRowForStores();
                    var lastrow = _viewModel._partyMstData.StoresDataSource[_viewModel._partyMstData.StoresDataSource.Count - 1];
                    // After CanAddNewRowForStores, one more blank row is appended when the last
                    // row already has a store chosen (Store.Id above 0) and no "*" error label, so
                    // a free row stays available for typing.
                    if (lastrow.Store.Id > 0 && lastrow.ErrorLabel != "*")
                    {
                       _viewModel._partyMstData.StoresDataSource.Add(new CustomerAccountsStoresData());
                    }
                     msh.MessageBox(MessageType.Information, "Row deleted successfully");
                }
            }
            // Restores cell-level selection and returns focus to the grid.
            dgStores.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgStores.Focus();
        }
        #endregion        
    }
}
