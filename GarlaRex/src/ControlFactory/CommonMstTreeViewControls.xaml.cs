/*
 * Shows a hierarchy of master records in a WPF tree: the constructor fetches every record for the
 * menu item's type as XML through DataConnHelper, turns each into a CommonMstTreeViewItem in the
 * flat treeViewItemList, derives the group list from it and then nests the active records under
 * their parents. Right-clicking sets which context menu entries are visible, depending on whether
 * the selection is a group. Menu clicks, mouse actions and F2 hand their work to MstConfigHelper
 * and to the IMasterTreeViewProperties callbacks, and do nothing when no callback object was
 * given. Searching matches names in the flat list, steps through repeated matches and expands
 * ancestors so the hit can be seen.
 */
using GarlaRex.Helpers;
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

namespace GarlaRex.ControlFactory
{
    public partial class CommonMstTreeViewControls : UserControl
    {
        private DataConnHelper dch;
        private ListHelper lh;
        private ConfigurationHelper ch;
        /// <summary>
        /// Index into the current match list for the last search; it grows by one each time the
        /// same text is searched again and wraps to 0 past the last match.
        /// </summary>
        private int searchCount = 0;
        /// <summary>
        /// Trimmed text of the previous search, compared case-insensitively with the new text to
        /// decide whether to step to the next match or restart at the first.
        /// </summary>
        private string searchText = string.Empty;
        private LandevelMenuItemData _fmData;
        private IMasterTreeViewProperties _iMasterTreeViewProp;
        /// <summary>
        /// Flat list of every fetched record, inactive ones included; the tree, the group list and
        /// the search all read from it.
        /// </summary>
        public List<CommonMstTreeViewItem> treeViewItemList;
        /// <summary>
        /// Records whose GroupId is 1, reduced to Id and Name, and handed to the inactive and
        /// rename processes.
        /// </summary>
        public List<MstType> _groupList;
        private MstConfigHelper mch;
        private MSGHelper msh;


        public CommonMstTreeViewControls(LandevelMenuItemData fmData, IMasterTreeViewProperties iMasterTreeViewProp)
        {
            // Must run first, because inactiveMenuItem, masterTreeView and the other named
            // elements are created by the XAML loading here.
            InitializeComponent();
            ch = new ConfigurationHelper();
            ch.ValidationForInactiveMaster(inactiveMenuItem);
            _iMasterTreeViewProp = iMasterTreeViewProp;
            _fmData = fmData;
            lh = new ListHelper();
            msh = new MSGHelper();
            dch = new DataConnHelper();
            mch = new MstConfigHelper();
            // The item list must be filled before GetGroupList runs, since that method reads this
            // field rather than taking a parameter.
            treeViewItemList = GetCommonMstTreeViewItemList();
            _groupList = GetGroupList();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, treeViewItemList);
        }

        /// <summary>
        /// Asks the database for all masters of the menu item's type and flattens the nested reply
        /// into one list. The reply root holds one element per type with a TypeId attribute, and
        /// each of those holds one element per record. An empty or null reply yields an empty list.
        /// Any exception, such as unparsable XML or a missing attribute, is shown in a message box,
        /// and the records read so far are returned.
        /// </summary>
        private List<CommonMstTreeViewItem> GetCommonMstTreeViewItemList()
        {
            List<CommonMstTreeViewItem> _mstTreeViewItemList = new List<CommonMstTreeViewItem>();
            try
            {
                XElement xeInput = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", _fmData.MenuItemId)));
                string result = dch.GetResultFromDataBase(SPName.FN_GET_ALL_MASTER_LIST.ToString(), xeInput, TransType.Retrieve.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement mstElement = XElement.Parse(result);
                    foreach (XElement xeMstTypeId in mstElement.Elements())
                    {
                        int typeId = Convert.ToInt32(xeMstTypeId.Attribute("TypeId").Value);

                        foreach (XElement eMst in xeMstTypeId.Elements())
                        {
                            CommonMstTreeViewItem selectedMstTreeViewItem = new MstTreeHelper().GetCommonMstTreeViewItem(eMst, typeId);
                            // For a record with GroupId 0, the group it belongs to is taken from
                            // its ParentId attribute, and the group's name is looked up through
                            // ListHelper.
                            if(selectedMstTreeViewItem.BaseData.GroupId == 0)
                            {
                                selectedMstTreeViewItem.BaseData.Group.Id = Convert.ToInt64(eMst.Attribute("ParentId").Value);
                                CommonMstData mstData = lh.GetCommonMstData(selectedMstTreeViewItem.BaseData.Group.Id);
                                selectedMstTreeViewItem.BaseData.Group.Name = mstData.Name;
                            }

                            _mstTreeViewItemList.Add(selectedMstTreeViewItem);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.CATCH, ex.Message);
            }
            return _mstTreeViewItemList;
        }

        public CommonMstTreeViewItem GetCommonMstTreeViewItem(CommonMstData data)
        {
            CommonMstTreeViewItem mstTreeViewItem = new CommonMstTreeViewItem(data.Id, data.Name);
            mstTreeViewItem.BaseData = data;
            return mstTreeViewItem;
        }

        /// <summary>
        /// Picks the records flagged with GroupId 1 as groups and copies only their Id and Name
        /// into MstType objects, keeping list order.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            List<MstType> gList = new List<MstType>();
            List<CommonMstTreeViewItem> tempGList = treeViewItemList.Where(x => x.BaseData.GroupId == 1).ToList();
            foreach (CommonMstTreeViewItem item in tempGList)
            {
                MstType group = new MstType();
                group.Id = item.BaseData.Id;
                group.Name = item.BaseData.Name;
                gList.Add(group);
            }
            return gList;
        }

        /// <summary>
        /// On a null or empty list this does nothing, so the tree already shown stays as it is;
        /// otherwise the tree is cleared and rebuilt.
        /// </summary>
        public void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<CommonMstTreeViewItem> mstTreeViewList)
        {
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewList);
            }
        }

        /// <summary>
        /// Roots are records with ParentId 0. Each active root is added, and its descendants are
        /// attached recursively. An inactive record is skipped together with its whole subtree, and
        /// a record whose ParentId matches no added item never appears. Records with a GroupId
        /// other than 0 are shown in bold.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<CommonMstTreeViewItem> mstTreeViewList)
        {
            try
            {
                // Detaches the old roots; child items are detached by the Items.Clear in the child
                // step. Both are needed because a WPF element cannot be added to a second parent
                // while the first still holds it.
                treeView.Items.Clear();

                List<CommonMstTreeViewItem> parentList = mstTreeViewList.Where(x => x.BaseData.ParentId.Equals(0)).ToList();

                foreach (CommonMstTreeViewItem parentItem in parentList)
                {
                    if (parentItem.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        List<CommonMstTreeViewItem> childList = mstTreeViewList.Where(x => x.BaseData.ParentId.Equals(parentItem.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }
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
                msh.MessageBox(MessageType.CATCH, ex.Message);
            }
        }

        /// <summary>
        /// Adds each active child under parentItem and recurses with the full list to find
        /// grandchildren. Example: for A (ParentId 0) &gt; B &gt; C, there is a call for A with
        /// [B], then a call for B with [C]; C has no children, so recursion stops there. An
        /// exception is reported and ends only the level where it occurs, while the caller's loop
        /// goes on.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(CommonMstTreeViewItem parentItem, List<CommonMstTreeViewItem> childList, List<CommonMstTreeViewItem> list)
        {
            try
            {
                parentItem.Items.Clear();
                foreach (CommonMstTreeViewItem item in childList)
                {
                    if (item.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);

                        List<CommonMstTreeViewItem> childChildList = list.Where(x => x.BaseData.ParentId.Equals(item.BaseData.Id)).ToList();
                        if (childChildList != null && childChildList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childChildList, list);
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
                msh.MessageBox(MessageType.CATCH, ex.Message);
            }
        }

        /// <summary>
        /// With nothing selected, every entry is collapsed. A selected group (GroupId 1) gets the
        /// full menu, and any other record gets the menu without the two "new" entries.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                CommonMstTreeViewItem item = (CommonMstTreeViewItem)masterTreeView.SelectedItem;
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
        /// Menu for a group: new group, new master, edit, move, refresh and rename are shown.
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
        /// Used when the right-click leaves no selection; it hides every entry.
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

        public void GetContextMenuVisibleAndCollapsed()
        {
            newGroupMenuItem.Visibility = Visibility.Collapsed;
            newMasterMenuItem.Visibility = Visibility.Collapsed;
            editMenuItem.Visibility = Visibility.Visible;
            // Shown for admin users and role id 2; for others the previous visibility stays.
            if (UserValidationHelper.ValidationForAdminUser() || LoginUserSession._userRoleId == 2)
            {
                inactiveMenuItem.Visibility = Visibility.Visible;
            }
            moveMenuItem.Visibility = Visibility.Visible;
            refreshMenuItem.Visibility = Visibility.Visible;
            renameMenuItem.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// This handler and those below do nothing when no IMasterTreeViewProperties was passed to
        /// the constructor; otherwise each calls the matching method on it.
        /// </summary>
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_iMasterTreeViewProp != null)
            {
                int result = _iMasterTreeViewProp.MouseLeftButtonUp();
            }
        }

        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_iMasterTreeViewProp != null)
            {
                int result = _iMasterTreeViewProp.MasterDoubleClick();
            }
        }

        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (_iMasterTreeViewProp != null)
            {
                int result = _iMasterTreeViewProp.NewGroup();
            }
        }

        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (_iMasterTreeViewProp != null)
            {
                int result = _iMasterTreeViewProp.NewMaster();
            }
        }

        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (_iMasterTreeViewProp != null)
            {
                int result = _iMasterTreeViewProp.EditMaster();
            }
        }

        /// <summary>
        /// The MstConfigHelper process runs with this control and the group list before the
        /// callback is called.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (_iMasterTreeViewProp != null)
            {
                mch.InactiveMasterProcess(this, _groupList);
                int result = _iMasterTreeViewProp.InactiveMaster();
            }
        }

        /// <summary>
        /// Move and rename also need a selected item; without one the click does nothing.
        /// </summary>
        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (_iMasterTreeViewProp != null)
            {
                if (masterTreeView.SelectedItem != null)
                {
                    mch.MoveMenuItemMaster(this);
                    int result = _iMasterTreeViewProp.MoveMaster();
                }
            }
        }

        /// <summary>
        /// After the callback runs, the tree is rebuilt from treeViewItemList; if that list is
        /// empty, the current tree is left untouched.
        /// </summary>
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (_iMasterTreeViewProp != null)
            {
                int result = _iMasterTreeViewProp.RefreshMaster();
                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, treeViewItemList);
            }
        }

        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (_iMasterTreeViewProp != null)
            {
                if (masterTreeView.SelectedItem != null)
                {
                    mch.MasterRenameMenuItemProcess(this, _groupList);
                    int result = _iMasterTreeViewProp.RenameMaster();
                }
            }
        }

        /// <summary>
        /// Enter in the search box runs the same local search that the button runs first; other
        /// keys pass through.
        /// </summary>
        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_iMasterTreeViewProp != null)
            {
                if (e.Key == Key.Enter)
                {
                    SearchTheMaster();
                }
            }
        }

        /// <summary>
        /// Runs the local search, which updates searchCount and searchText. It then passes the box,
        /// this control and those values to MstConfigHelper and stores the string it returns as the
        /// new searchText.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (_iMasterTreeViewProp != null)
            {
                SearchTheMaster();
                string currentText = mch.SearchTheMaster(txtSearch, this, searchCount, searchText);
                searchText = currentText;
            }
        }

        /// <summary>
        /// Performs a case-insensitive substring match on record names over the flat list.
        /// Repeating the same text walks through the matches: with three matches for "ab", the
        /// first search selects index 0, the second 1 and the third 2, while the fourth reaches 3,
        /// which wraps to 0. Changing the text restarts at 0. An empty or whitespace-only box, or a
        /// search with no match, shows an error and clears any selection.
        /// </summary>
        public void SearchTheMaster()
        {
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                List<CommonMstTreeViewItem> searchList = treeViewItemList.Where(x => x.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                if (searchList.Count > 0)
                {
                    // searchText is stored trimmed but keeps its case, so both sides are lowered
                    // before comparing.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount = searchCount + 1;
                    }
                    else
                    {
                        searchCount = 0;
                    }

                    // Also covers a match list that has shrunk since the last search, which would
                    // otherwise be indexed past its end.
                    if (searchCount >= searchList.Count)
                    {
                        searchCount = 0;
                    }

                    SelectTheSearchItem(searchList[searchCount]);
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(MessageType.ERROR, "No matching names were found.");
                    if (masterTreeView.SelectedItem != null)
                    {
                        CommonMstTreeViewItem item = (CommonMstTreeViewItem)masterTreeView.SelectedItem;
                        item.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.ERROR, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    CommonMstTreeViewItem item = (CommonMstTreeViewItem)masterTreeView.SelectedItem;
                    item.IsSelected = false;
                }
            }
            
        }

        /// <summary>
        /// Selects the hit and expands its ancestors so it is visible. Keyboard focus then goes
        /// back to the search box, so pressing Enter steps to the next match.
        /// </summary>
        public void SelectTheSearchItem(CommonMstTreeViewItem searchItem)
        {
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem);
            searchItem.Focus();
            txtSearch.Focus();
        }

        /// <summary>
        /// Walks up through ParentId links and expands each ancestor that has children. It stops
        /// when the parent's own parent is not in the list, as for a root with ParentId 0. Example:
        /// for C under B under A, B is expanded, the call repeats for B, and A is expanded; A's
        /// ParentId 0 matches no record, so the walk ends. Only the first record with a matching Id
        /// is used.
        /// </summary>
        public void SelectedItemParent(CommonMstTreeViewItem item)
        {
            List<CommonMstTreeViewItem> parentList = treeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.ParentId)).ToList();
            if (parentList.Count > 0)
            {
                List<CommonMstTreeViewItem> checkingForParentList = treeViewItemList.Where(x => x.BaseData.Id.Equals(parentList[0].BaseData.ParentId)).ToList();
                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }
                if(checkingForParentList.Count > 0)
                {
                    SelectedItemParent(parentList[0]);
                }
            }
        }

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
