/*
 * Shows a master data tree for one menu entry and forwards the user's tree actions to an optional
 * IFMstTreeViewProperties handler. The constructor loads a flat list of items from the database,
 * takes the group items out of it, and nests the active ones under their parents by ParentId.
 * Right-clicks decide which context menu entries are shown, based on the selected item's GroupId
 * and the user's role. Menu clicks and keys call the FIMstTreeViewHelper and the handler, and do
 * nothing when no handler was given. The search cycles through name matches in the flat list,
 * expanding ancestors so the match is visible.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace GarlaRex.Rules
{
    /// <summary>
    /// Interaction logic for FIMstTreeViewDesignUC.xaml
    /// </summary>
    public partial class FIMstTreeViewDesignUC : UserControl
    {
        /// <summary>
        /// Supplies MenuItemId, which is sent to the database as the TypeId that picks which master
        /// data to load.
        /// </summary>
        private LandevelMenuItemData _fmData;
        /// <summary>
        /// Optional handler for every tree action. When it is null, each event handler below does
        /// nothing.
        /// </summary>
        private IFMstTreeViewProperties _iMasterTreeViewProp;
        /// <summary>
        /// Flat list of every loaded item, inactive ones included. The tree is built from it, and
        /// search, ancestor expansion and refresh all read it again.
        /// </summary>
        public List<FMstTreeViewItem> treeViewItemList;
        /// <summary>
        /// Items whose GroupId is 1, passed to the helper's inactive and rename processes.
        /// </summary>
        public List<MstType> _groupList;
        FIMstTreeViewHelper mch;

        /// <summary>
        /// Index of the current match among the matches for searchText. Repeating the same search
        /// moves it forward by one.
        /// </summary>
        private int searchCount = 0;
        /// <summary>
        /// Last searched text, stored trimmed and compared without regard to case to decide whether
        /// a search is a repeat.
        /// </summary>
        private string searchText = string.Empty;
        /// <summary>
        /// Order matters: GetGroupList reads the treeViewItemList field, so that field must be
        /// assigned first or the Where call gets null. InitializeComponent must run before
        /// inactiveMenuItem and masterTreeView are used.
        /// </summary>
        public FIMstTreeViewDesignUC(LandevelMenuItemData fmData, IFMstTreeViewProperties iMasterTreeViewProp)
        {
            InitializeComponent();
            ValidationForInactiveMaster(inactiveMenuItem);

            _iMasterTreeViewProp = iMasterTreeViewProp;
            _fmData = fmData;
            
            mch = new FIMstTreeViewHelper();
            treeViewItemList = GetFMstTreeViewItemList();
            _groupList = GetGroupList();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, treeViewItemList);
        }

        /// <summary>
        /// Collapses the given menu item when the helper reports a non-admin user whose role id is
        /// not 2. Otherwise its visibility is left unchanged.
        /// </summary>
        public void ValidationForInactiveMaster(CustomMenuItem menuItem)
        {
            if (UserValidationHelper.ValidationForNonAdminUser() && LoginUserSession._userRoleId != 2)
            {
                menuItem.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Sends a request shaped as Mst/MstData with a TypeId attribute and parses the XML reply.
        /// Each top-level element gives the typeId, and each of its children becomes one tree item.
        /// An empty reply gives an empty list. On any exception an error box is shown and the items
        /// collected so far are returned.
        /// </summary>
        private List<FMstTreeViewItem> GetFMstTreeViewItemList()
        {
            List<FMstTreeViewItem> treeViewList = new List<FMstTreeViewItem>();

            try
            {
                var content = new XElement("Mst",
                               new XElement("MstData",
                                    new XAttribute("TypeId", _fmData.MenuItemId)));

                var query_1 = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.TransactionData.ToString(),
                content, LandevelEnums.TransType.GetMstDataNotInactive.ToString());

                if (!string.IsNullOrEmpty(query_1))
                {
                    XElement tranDoc = XElement.Parse(query_1);

                    foreach (XElement groupItem in tranDoc.Elements())
                    {
                        int typeId = Convert.ToInt32(groupItem.Attribute("TypeId").Value);

                        foreach (XElement item in groupItem.Elements())
                        {
                            FMstTreeViewItem treeItem = new MstTreeHelper().GetFMstTreeViewItem(item, typeId);

                            // Items with GroupId 0 take their group id from the ParentId
                            // attribute, and the group name comes from a lookup of that id.
                            if (treeItem.BaseData.GroupId == 0)
                            {
                                treeItem.BaseData.Group.Id = Convert.ToInt64(item.Attribute("ParentId").Value);
                                CommonMstData commonMstData = new ListHelper().GetCommonMstData(treeItem.BaseData.Group.Id);
                                treeItem.BaseData.Group.Name = commonMstData.Name;
                            }

                            treeViewList.Add(treeItem);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                new CustomMessageBox(LandevelEnums.MessageType.Error, ex.Message).ShowDialog();
            }
            return treeViewList;
        }

        /// <summary>
        /// Wraps existing master data in a new tree item that uses its Id and Name, with the data
        /// itself as BaseData.
        /// </summary>
        public FMstTreeViewItem GetFMstTreeViewItem(CommonMstData data)
        {
            FMstTreeViewItem treeItem = new FMstTreeViewItem(data.Id, data.Name);
            treeItem.BaseData = data;
            return treeItem;
        }

        /// <summary>
        /// Copies Id and Name from every item whose GroupId is 1 into a new MstType. The result is
        /// empty when no such item exists.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            List<MstType> mstTypeList = new List<MstType>();

            List<FMstTreeViewItem> items = treeViewItemList.Where(x => x.BaseData.GroupId == 1).ToList();

            foreach (var item in items)
            {
                MstType mstType = new MstType();
                mstType.Id = item.BaseData.Id;
                mstType.Name = item.BaseData.Name;
                mstTypeList.Add(mstType);
            }

            return mstTypeList;
        }


        /// <summary>
        /// This function is used to show the data in the tree view.
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="mstTreeViewList"></param>
        public void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<FMstTreeViewItem> mstTreeViewList)
        {
            // With a null or empty list the tree is not cleared, because Clear is only reached
            // inside AddingMstTreeViewItemsToTreeView.
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewList);
            }
        }

        /// <summary>
        /// This function is used to Add Mst Tree View Items to the tree.
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="mstTreeViewList"></param>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<FMstTreeViewItem> mstTreeViewList)
        {
            try
            {
                // Clearing first lets refresh add the same item objects again without duplicating
                // them.
                treeView.Items.Clear();
                // Roots are the items whose ParentId is 0. Only roots with Inactive 0 are added,
                // and children are reached only through added items. An inactive item therefore
                // hides its whole subtree.
                var parentItemList = mstTreeViewList.Where(x => x.BaseData.ParentId.Equals(0)).ToList();

                foreach (FMstTreeViewItem parentItem in parentItemList)
                {
                    if (parentItem.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        var childItemList = mstTreeViewList.Where(x => x.BaseData.ParentId.Equals(parentItem.BaseData.Id)).ToList();

                        if (childItemList != null && childItemList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childItemList, mstTreeViewList);
                        }

                        // GroupId 0 shows in normal weight, and any other GroupId shows in bold.
                        if (parentItem.BaseData.GroupId == 0)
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
                new CustomMessageBox(LandevelEnums.MessageType.Error, ex.Message).ShowDialog();
            }
        }

        /// <summary>
        /// This function is used to Add Child Items To the Parent TreeView Item.
        /// </summary>
        /// <param name="parentItem"></param>
        /// <param name="childList"></param>
        private void AddingChildItemsToParentTreeViewItem(FMstTreeViewItem parentItem, List<FMstTreeViewItem> childList, List<FMstTreeViewItem> list)
        {
            try
            {
                // Drops children left from an earlier build so that a refresh re-adds each child
                // exactly once.
                parentItem.Items.Clear();

                foreach (FMstTreeViewItem item in childList)
                {
                    if (item.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        var childItemList = list.Where(x => x.BaseData.ParentId.Equals(item.BaseData.Id)).ToList();

                        if (childItemList != null && childItemList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childItemList, list);
                        }

                        if (item.BaseData.GroupId == 0)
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
                new CustomMessageBox(LandevelEnums.MessageType.Error, ex.Message).ShowDialog();
            }
        }

        /// <summary>
        /// A selected group (GroupId 1) gets the full menu, and any other selected item gets the
        /// menu without the two "new" entries. With nothing selected, all entries are collapsed.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                FMstTreeViewItem item = (FMstTreeViewItem)masterTreeView.SelectedItem;
                if (item.BaseData.GroupId == 1)
                {
                    GetContextMenuAllItemsVisible();
                }
                else
                {
                    GetContextMenuVisibleAndCollapsed();
                }
            }
            else
            {
                GetContextMenuAllItemsCollapsed();
            }
        }

        /// <summary>
        /// Shows every entry except Inactive. Inactive is collapsed for admin users and otherwise
        /// keeps the visibility set earlier.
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
        /// Hides every entry, so with no selection the menu has nothing to act on.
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

        /// <summary>
        /// Hides both "new" entries, since a non-group item is not offered them here, and shows the
        /// others.
        /// </summary>
        public void GetContextMenuVisibleAndCollapsed()
        {
            newGroupMenuItem.Visibility = Visibility.Collapsed;
            newMasterMenuItem.Visibility = Visibility.Collapsed;
            editMenuItem.Visibility = Visibility.Visible;

            // Admins and role id 2 get Inactive shown here. For others the visibility is left as it was,
            // which may be collapsed from the constructor or from an earlier right-click.
            if (UserValidationHelper.ValidationForAdminUser() || LoginUserSession._userRoleId == 2)
            {
                inactiveMenuItem.Visibility = Visibility.Visible;
            }
            moveMenuItem.Visibility = Visibility.Visible;
            refreshMenuItem.Visibility = Visibility.Visible;
            renameMenuItem.Visibility = Visibility.Visible;
        }

        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            /// <ScriptTag>Select / LoadData</ScriptTag>
            int result = 0;
            // Only forwards the click to the handler. Selection itself is left to the TreeView.
            if (_iMasterTreeViewProp != null)
            {
                result = _iMasterTreeViewProp.MouseLeftButtonUp();
            }
        }

        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            /// <ScriptTag>Double Click</ScriptTag>
            int result = 0;
            if (_iMasterTreeViewProp != null)
            {
                result = _iMasterTreeViewProp.MasterDoubleClick();
            }
        }

        /// <summary>
        /// The new group and new master entries are only made visible for group items, so these
        /// handlers normally run with a group selected.
        /// </summary>
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            /// <ScriptTag>NewGroup</ScriptTag>
            int result = 0;
            if (_iMasterTreeViewProp != null)
            {
                result = _iMasterTreeViewProp.NewGroup();
            }
        }

        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            /// <ScriptTag>NewMaster</ScriptTag>
            int result = 0;
            if (_iMasterTreeViewProp != null)
            {
                result = _iMasterTreeViewProp.NewMaster();
            }
        }

        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            /// <ScriptTag>Edit</ScriptTag>
            int result = 0;
            if (_iMasterTreeViewProp != null)
            {
                result = _iMasterTreeViewProp.EditMaster();
            }
        }

        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            /// <ScriptTag>Inactive</ScriptTag>
            int result = 0;
            // The helper's inactive process runs with the group list before the handler's
            // InactiveMaster is called.
            if (_iMasterTreeViewProp != null)
            {
                mch.InactiveMasterProcess(this, _groupList);
                result = _iMasterTreeViewProp.InactiveMaster();
            }
        }

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            /// <ScriptTag>Move</ScriptTag>
            int result = 0;
            if (_iMasterTreeViewProp != null)
            {
                // Move needs a selected item. The helper's move process runs before the handler's
                // MoveMaster.
                if (masterTreeView.SelectedItem != null)
                {
                    mch.MoveMenuItemMaster(this);
                    result = _iMasterTreeViewProp.MoveMaster();
                }
            }
        }

        /// <summary>
        /// After the handler's RefreshMaster, the tree is rebuilt from the in-memory
        /// treeViewItemList. The database is not queried again here.
        /// </summary>
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            /// <ScriptTag>Refresh</ScriptTag>
            int result = 0;
            if (_iMasterTreeViewProp != null)
            {
                result = _iMasterTreeViewProp.RefreshMaster();
                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, treeViewItemList);
            }
        }

        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            /// <ScriptTag>Rename</ScriptTag>
            int result = 0;
            if (_iMasterTreeViewProp != null)
            {
                // Rename needs a selected item. The helper's rename process runs with the group
                // list before the handler's RenameMaster.
                if (masterTreeView.SelectedItem != null)
                {
                    mch.MasterRenameMenuItemProcess(this, _groupList);
                    result = _iMasterTreeViewProp.RenameMaster();
                }
            }
        }

        /// <summary>
        /// Enter runs only the local search. The button also calls the helper's search afterwards.
        /// </summary>
        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_iMasterTreeViewProp != null)
            {
                if (e.Key == Key.Return)
                {
                    SearchTheMaster();
                }
            }
        }

        /// <summary>
        /// The local search runs first, so the helper receives the already updated searchCount and
        /// searchText. The text it returns then replaces searchText.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (_iMasterTreeViewProp != null)
            {
                SearchTheMaster();
                string result = mch.SearchTheMaster(txtSearch, this, searchCount, searchText);
                searchText = result;
            }
        }

        /// <summary>
        /// Matching is a case-insensitive substring test against the names in treeViewItemList
        /// rather than against the displayed tree. Example: after searching "ab", searching "AB"
        /// counts as a repeat and selects the second match. Searching "abc" resets to the first
        /// match. Blank input or no match shows a message and clears the current selection.
        /// </summary>
        public void SearchTheMaster()
        {
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                List<FMstTreeViewItem> items = treeViewItemList.Where(x => x.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                if (items.Count > 0)
                {
                    // searchText holds the trimmed text of the last successful search, so a
                    // different text, or the first search, starts again from match zero.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount++;
                    }
                    else
                    {
                        searchCount = 0;
                    }

                    // When the counter reaches or passes the number of matches it wraps to zero, so
                    // repeated searches for the same text cycle through every match and start over.
                    // With three matches, the fourth search selects the first match again.
                    if (searchCount >= items.Count)
                    {
                        searchCount = 0;
                    }

                    SelectTheSearchItem(items[searchCount]);

                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    new CustomMessageBox(LandevelEnums.MessageType.Information, "No matching names were found.").ShowDialog();
                    if (masterTreeView.SelectedItem != null)
                    {
                        var item = (FMstTreeViewItem)masterTreeView.SelectedItem;
                        item.IsSelected = false;
                    }
                }
            }
            else
            {
                new CustomMessageBox(LandevelEnums.MessageType.Information, "Enter the Text.").ShowDialog();
                if (masterTreeView.SelectedItem != null)
                {
                    var item = (FMstTreeViewItem)masterTreeView.SelectedItem;
                    item.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Selects the match and expands its ancestors so it is visible. Focus then goes back to
        /// the search box so that pressing Enter again moves on to the next match.
        /// </summary>
        public void SelectTheSearchItem(FMstTreeViewItem searchItem)
        {
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem);
            searchItem.Focus();
            txtSearch.Focus();
        }

        /// <summary>
        /// Walks up by ParentId, expanding each ancestor that has children. Example: C under B
        /// under root A: the call for C expands B. The call for B expands A, then stops because A's
        /// ParentId 0 matches no item. With duplicate ids the first match in the list is used.
        /// </summary>
        public void SelectedItemParent(FMstTreeViewItem item)
        {
            var parentList = treeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.ParentId)).ToList();
            if (parentList.Count > 0)
            {
                var pList = treeViewItemList.Where(x => x.BaseData.Id.Equals(parentList[0].BaseData.ParentId)).ToList();

                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }
                if (pList.Count > 0)
                {
                    SelectedItemParent(parentList[0]);
                }
            }
        }

        /// <summary>
        /// Runs the same helper and handler rename sequence as the rename menu entry, but is
        /// reached from the keyboard.
        /// </summary>
        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (_iMasterTreeViewProp != null)
            {
                if (masterTreeView.SelectedItem != null && e.Key == Key.F2)
                {
                    // Pressing F2 while an item is selected starts the rename process.
                    mch.MasterRenameMenuItemProcess(this, _groupList);
                    int result = _iMasterTreeViewProp.RenameMaster();
                }
            }
        }
    }
}
