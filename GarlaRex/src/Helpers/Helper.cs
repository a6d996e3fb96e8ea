/*
 * Holds WPF helpers for DevExpress grids and a tree view of masters.
 * GridControlStartEditingService moves a grid to a given row and opens the editor in its first
 * visible column. FIMstTreeViewHelper renames, inactivates, moves and searches the item selected
 * in uc.masterTreeView. Rename, inactivate and move send an XML request to FIMstSP through
 * DataConnHelper and change the tree only when the returned string is null or empty. The tree
 * view's selection, uc.treeViewItemList (a flat list used for Id and ParentId lookups) and
 * groupList (entries for GroupId 1 masters) are the state these methods share. FRGFHelper shows a
 * context menu on a grid only when the current column is Barcodes.
 */
using DevExpress.Mvvm.UI;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.PivotGrid;


namespace GarlaRex.Helpers
{
    /// <summary>
    /// Service that starts editing a given row of the bound GridControl.
    /// </summary>
    public class GridControlStartEditingService : ServiceBase, IStartEditingService
    {
        public GridControl GridControl
        {
            get { return (GridControl)GetValue(GridControlProperty); }
            set { SetValue(GridControlProperty, value); }
        }

        /// <summary>
        /// Defaults to null, and StartEditing dereferences GridControl, so this must be bound
        /// before any call.
        /// </summary>
        public static readonly DependencyProperty GridControlProperty =
            DependencyProperty.Register("GridControl", typeof(GridControl), typeof(GridControlStartEditingService), new PropertyMetadata(null));

        /// <summary>
        /// The cast needs a TableView, and First() throws when the view has no visible columns.
        /// </summary>
        public void StartEditing(object dataItem)
        {
            GridControl.CurrentItem = dataItem;
            var view = (TableView)GridControl.View;
            GridControl.CurrentColumn = GridControl.View.VisibleColumns.First();
            // ShowEditor is queued at Input priority rather than run now, so the editor opens only
            // after the dispatcher has handled the new current item and column.
            GridControl.Dispatcher.BeginInvoke(new Action(view.ShowEditor), System.Windows.Threading.DispatcherPriority.Input);
        }
    }
    /// <summary>
    /// Holds no fields, so every method takes the tree control and lists it works on as parameters.
    /// </summary>
    public struct FIMstTreeViewHelper
    {
        /// <summary>
        /// Opens the rename dialog for the selected item, checks for a duplicate name within the
        /// item's TypeId while passing its own Id, then saves. Only an empty database reply updates
        /// the header, BaseData.Name and, for GroupId 1, the groupList entry. A duplicate name or a
        /// non-empty reply changes nothing and shows nothing here. Exceptions are shown in an error
        /// box.
        /// </summary>
        public void MasterRenameMenuItemProcess(FIMstTreeViewDesignUC uc, List<MstType> groupList)
        {
            try
            {
                if (uc.masterTreeView.SelectedItem != null)
                {
                    var renamebleItem = (FMstTreeViewItem)uc.masterTreeView.SelectedItem;
                    var rmm = new RenameMastersWindow();
                    var mstId = renamebleItem.BaseData.Id;
                    string name = ((FMstTreeViewItem)uc.masterTreeView.SelectedItem).Header.ToString();
                    rmm.txtCurrentName.Text = name.Trim();
                    rmm.cwin.ShowDialog();
                    if (rmm.renameClicked)
                    {
                        var hlpr = new MstHelper();
                        if (!hlpr.DuplicateMasterExists(rmm.NewName, renamebleItem.BaseData.TypeId,true,renamebleItem.BaseData.Id))
                        {
                            var result = RenameDataProcess(mstId, rmm.NewName);
                            if (string.IsNullOrEmpty(result))
                            {
                                renamebleItem.Header = rmm.NewName;
                                renamebleItem.BaseData.Name = rmm.NewName;
                                if (renamebleItem.BaseData.GroupId == 1)
                                {
                                    // The first groupList entry with the same Id is renamed. If no
                                    // entry matches, the [0] index throws and the catch below
                                    // reports it.
                                    var selMstType = groupList.Where(x => x.Id.Equals(renamebleItem.BaseData.Id)).ToList()[0];
                                    selMstType.Name = rmm.NewName;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The dialog closed through OK without a rename, so the dialog is reopened
                        // by recursion. Each retry adds a stack frame until rename or cancel.
                        if (rmm.cwin.OKClicked)
                        {
                            MasterRenameMenuItemProcess(uc, groupList);
                        }
                    }
                    // Runs on every path through the dialog, so the item is deselected after
                    // success, duplicate or cancel.
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    new CustomMessageBox(LandevelEnums.MessageType.Information, "Please Select the Master").ShowDialog();
                }
            }
            catch (Exception ex)
            {
                new CustomMessageBox(LandevelEnums.MessageType.Error, ex.Message).ShowDialog();
            }
        }

        /// <summary>
        /// Sends &lt;Mst&gt;&lt;MstData MstId Name/&gt;&lt;/Mst&gt; with the RenameMst transaction
        /// type and returns the reply as it is. The caller treats null or empty as success.
        /// </summary>
        private string RenameDataProcess(long mstId, string newName)
        {
            var mstForRenameRe = new XElement("Mst",
                                                     new XElement("MstData",
                                                    new XAttribute("MstId", mstId),
                                                    new XAttribute("Name", newName)
                                                    ));
            var rslts = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.FIMstSP.ToString(), mstForRenameRe, LandevelEnums.TransType.RenameMst.ToString());
            return rslts;
        }

        /// <summary>
        /// Only a leaf item can be inactivated, and only after the Yes/No prompt returns true.
        /// </summary>
        public void InactiveMasterProcess(FIMstTreeViewDesignUC uc, List<MstType> groupList)
        {
            if (uc.masterTreeView.SelectedItem != null)
            {
                var selectedItem = (FMstTreeViewItem)uc.masterTreeView.SelectedItem;
                if (!selectedItem.HasItems)
                {
                    var messageBox = new MSGHelper();
                    if (messageBox.MessageBox(LandevelEnums.MessageType.Information, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        InactivationProcess(selectedItem, uc, groupList);
                    }
                }
                else
                {
                    new CustomMessageBox(LandevelEnums.MessageType.Information, "Do not Inactive the Master,Because Child Masters are there").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(LandevelEnums.MessageType.Information, "Please Select the Master").ShowDialog();
            }
        }

        /// <summary>
        /// Sends only the MstId with the InActiveMst transaction type. On an empty reply it sets
        /// Inactive to 1, drops the groupList entry for group masters, and removes the item from
        /// the tree.
        /// </summary>
        private void InactivationProcess(FMstTreeViewItem selectedItem, FIMstTreeViewDesignUC uc, List<MstType> groupList)
        {
            try
            {
                var mstIdForInactiveRe = selectedItem.BaseData.Id;
                var mstForInactive = new XElement("Mst",
                                                  new XElement("MstData",
                                                  new XAttribute("MstId", mstIdForInactiveRe)));
                var statementResult = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.FIMstSP.ToString(), mstForInactive, LandevelEnums.TransType.InActiveMst.ToString());
                if (string.IsNullOrEmpty(statementResult))
                {
                    selectedItem.BaseData.Inactive = 1;
                    if (selectedItem.BaseData.GroupId == 1)
                    {

                        var selMstType = groupList.Where(x => x.Id.Equals(selectedItem.BaseData.Id)).ToList()[0];
                        groupList.Remove(selMstType);
                    }
                    // ParentId, not the visual tree, decides where the item is removed from: a
                    // parent item's Items when above 0, otherwise the tree's root Items.
                    if (selectedItem.BaseData.ParentId > 0)
                    {
                        FMstTreeViewItem parentItem = (FMstTreeViewItem)selectedItem.Parent;
                        parentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        uc.masterTreeView.Items.Remove(selectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                new CustomMessageBox(LandevelEnums.MessageType.Error, ex.Message).ShowDialog();
            }
        }

        /// <summary>
        /// Builds the list of parents the selected master may move to, shows MoveMastersWindow, and
        /// applies the choice. Candidates are every root item plus the group descendants of group
        /// roots, leaving out the moved master, its subtree and its current parent.
        /// </summary>
        public void MoveMenuItemMaster(FIMstTreeViewDesignUC uc)
        {
            if (uc.masterTreeView.SelectedItem != null)
            {
                var mstWindNewParent = new BaseMstTreeViewItem(0, "Add this Master as a direct Parent");
                var mstTreeItemList = new List<BaseMstTreeViewItem>();
                var moveMasterItem = (FMstTreeViewItem)uc.masterTreeView.SelectedItem;
                var moveMasterId = moveMasterItem.BaseData.Id;
                var oldParentName = string.Empty;
                // Each root item is cast to FMstTreeViewItem. For group roots the descendants are
                // added first, so a root follows its own descendants in the list.
                foreach (FMstTreeViewItem item in uc.masterTreeView.Items)
                {
                    if (item.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList, uc);
                        }
                    }

                    // Every root is added whatever its GroupId, including the moved master when it
                    // is a root. That entry is removed below.
                    var mstTreeItem = new BaseMstTreeViewItem(0, string.Empty);
                    mstTreeItem.BaseData = item.BaseData;
                    mstTreeItemList.Add(mstTreeItem);
                }
                if (moveMasterItem.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.BaseData.GroupId == 1)
                    {
                        // The direct-parent entry is offered only to nested group masters. A root
                        // master is already at top level.
                        mstTreeItemList.Add(mstWindNewParent);
                    }
                    oldParentName = ((FMstTreeViewItem)moveMasterItem.Parent).BaseData.Name;
                    var parentItem = (FMstTreeViewItem)moveMasterItem.Parent;
                    // Takes the current parent out so it cannot be chosen again. The lookup is by
                    // Id because the list holds new BaseMstTreeViewItem wrappers, not the tree
                    // items.
                    var result = mstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem.BaseData.Id)).ToList();
                    if (result.Count > 0)
                    {
                        mstTreeItemList.Remove(result[0]);
                    }
                }
                var removemasterItem = mstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.BaseData.Id)).ToList();
                if (removemasterItem.Count > 0)
                {
                    mstTreeItemList.Remove(removemasterItem[0]);
                }
                var moveMasterWindow = new MoveMastersWindow(mstTreeItemList);
                moveMasterWindow.txtMasterName.Text = moveMasterItem.BaseData.Name;
                moveMasterWindow.txtCurrentParent.Text = oldParentName;
                moveMasterWindow.cwin.ShowDialog();
                if (moveMasterWindow.MoveMasterClicked)
                {

                    var newParent = moveMasterWindow.NewParentBaseMstTreeItem;

                    // The chosen entry is matched back to the real tree item by Id. When nothing
                    // matches, the placeholder built next is passed on, and the move method treats
                    // a parent Id of 0 as the root.
                    var lstItemList = uc.treeViewItemList.Where(x => x.BaseData.Id.Equals(newParent.BaseData.Id)).ToList();
                    FMstTreeViewItem newParentItem = new FMstTreeViewItem(0, string.Empty);
                    if (lstItemList.Count > 0)
                    {
                        newParentItem = lstItemList[0];
                    }
                    if (newParent.BaseData.Name == mstWindNewParent.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterId, oldParentName, newParentItem, uc);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterId, oldParentName, newParentItem, uc);
                    }
                }
                else
                {
                    // As with rename, OK without a move reopens the dialog recursively.
                    if (moveMasterWindow.cwin.OKClicked)
                    {
                        MoveMenuItemMaster(uc);
                    }
                }

                moveMasterItem.IsSelected = false;
            }
            else
            {
                new CustomMessageBox(LandevelEnums.MessageType.Information, "Please Select the Master").ShowDialog();
            }
        }

        /// <summary>
        /// Walks the tree depth-first and adds group children after their own descendants. A child
        /// whose ParentId is the moved master's Id is skipped together with its subtree. Moving A
        /// with group child B under it, which has child C, leaves both B and C out, so a master
        /// cannot be moved under its own descendant.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(FMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList, FIMstTreeViewDesignUC uc)
        {
            var moveMasterItem = (FMstTreeViewItem)uc.masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (FMstTreeViewItem itm in item.Items)
                {
                    if (itm.BaseData.GroupId == 1)
                    {
                        if (itm.BaseData.ParentId != moveMasterItem.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(itm, mstTreeItemList, uc);
                            var mstTreeItem = new BaseMstTreeViewItem(0, string.Empty);
                            mstTreeItem.BaseData = itm.BaseData;
                            mstTreeItemList.Add(mstTreeItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends MstId and the new ParentId with the MoveTheMst transaction type. On an empty reply
        /// it moves the selected item in the tree and updates its ParentId in treeViewItemList. It
        /// works on whatever is selected at this moment, which must still be the master that was
        /// moved.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, FMstTreeViewItem newParentTreeItem, FIMstTreeViewDesignUC uc)
        {
            try
            {
                var mstMove = new XElement("Mst",
                                                     new XElement("MstData",
                                                    new XAttribute("MstId", mstId),
                                                    new XAttribute("ParentId", newParentTreeItem.BaseData.Id)
                                                    ));
                var result = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.FIMstSP.ToString(), mstMove, LandevelEnums.TransType.MoveTheMst.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    var selectedItem = (FMstTreeViewItem)uc.masterTreeView.SelectedItem;
                    // An empty oldParentName marks a root master, so the item is taken from the
                    // root Items. The item is detached before it is added elsewhere because a WPF
                    // element can have only one logical parent.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {

                        FMstTreeViewItem oldParent = (FMstTreeViewItem)selectedItem.Parent;
                        oldParent.Items.Remove(selectedItem);
                    }
                    else
                    {
                        uc.masterTreeView.Items.Remove(selectedItem);
                    }
                    // The entry in treeViewItemList must carry the new ParentId, because search
                    // and ancestor expansion read ParentId from that list.
                    uc.treeViewItemList.Where(x => x.BaseData.Id.Equals(mstId)).ToList()[0].BaseData.ParentId = newParentTreeItem.BaseData.Id;
                    // A parent Id of 0 means the master goes back to the root Items.
                    if (newParentTreeItem.BaseData.Id != 0)
                    {
                        uc.treeViewItemList.Where(x => x.BaseData.Id.Equals(mstId)).ToList()[0].BaseData.ParentId = newParentTreeItem.BaseData.Id;
                        newParentTreeItem.Items.Add(selectedItem);
                    }
                    else
                    {
                        uc.treeViewItemList.Where(x => x.BaseData.Id.Equals(mstId)).ToList()[0].BaseData.ParentId = newParentTreeItem.BaseData.Id;
                        uc.masterTreeView.Items.Add(selectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                new CustomMessageBox(LandevelEnums.MessageType.Error, ex.Message).ShowDialog();
            }
        }

        /// <summary>
        /// Selects the next master whose name contains the trimmed text, ignoring case. The caller
        /// keeps the returned text and passes it back next time. searchCount is a value parameter
        /// and is not returned, so the position comes from the current selection. searchText must
        /// not be null once matches exist.
        /// </summary>
        public string SearchTheMaster(CustomTextBox txtSearch, FIMstTreeViewDesignUC uc, int searchCount, string searchText)
        {
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                var itemList = uc.treeViewItemList.Where(x => x.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                if (itemList.Count > 0)
                {
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        // Repeating the same text steps past the selected match. With 3 matches
                        // and the third selected, the index becomes 2+1=3, which wraps to 0. If
                        // the selection is not a match, searchCount+1 is used instead.
                        var currentIndex = itemList.IndexOf(uc.masterTreeView.SelectedItem as FMstTreeViewItem);
                        searchCount = (currentIndex >= 0 ? currentIndex : searchCount) + 1;
                    }
                    else
                    {
                        // New text always starts from the first match.
                        searchCount = 0;
                    }
                    if (searchCount >= itemList.Count)
                    {
                        searchCount = 0;
                    }
                    SelectTheSearchItem(itemList[searchCount], txtSearch, uc);
                    // Stored only after a successful selection. On no match or empty input, the
                    // previous text is returned unchanged.
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    new CustomMessageBox(LandevelEnums.MessageType.Information, "No matching names were found.").ShowDialog();
                    if (uc.masterTreeView.SelectedItem != null)
                    {
                        var selectedItem = (FMstTreeViewItem)uc.masterTreeView.SelectedItem;
                        selectedItem.IsSelected = false;
                    }
                }
            }
            else
            {
                new CustomMessageBox(LandevelEnums.MessageType.Information, "Enter the Text.").ShowDialog();
                if (uc.masterTreeView.SelectedItem != null)
                {
                    var selectedItem = (FMstTreeViewItem)uc.masterTreeView.SelectedItem;
                    selectedItem.IsSelected = false;
                }
            }
            return searchText;
        }

        /// <summary>
        /// Expands every ancestor so the match is visible. Focusing the item and then the search
        /// box leaves keyboard focus in the box for the next search.
        /// </summary>
        private void SelectTheSearchItem(FMstTreeViewItem searchItem, CustomTextBox txtSearch, FIMstTreeViewDesignUC uc)
        {
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem, uc);
            searchItem.Focus();
            txtSearch.Focus();
        }

        /// <summary>
        /// Climbs ParentId links through treeViewItemList and expands each ancestor that has items.
        /// For C under B under root A, it expands B, recurses on B, expands A, then stops because
        /// A's parent is not found.
        /// </summary>
        private void SelectedItemParent(FMstTreeViewItem item, FIMstTreeViewDesignUC uc)
        {
            var parentList = uc.treeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.ParentId)).ToList();
            if (parentList.Count > 0)
            {
                var nextParentList = uc.treeViewItemList.Where(x => x.BaseData.Id.Equals(parentList[0].BaseData.ParentId)).ToList();
                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }
                // Recurses only when a grandparent exists, since a call for an item without a
                // listed parent would expand nothing.
                if (nextParentList.Count > 0)
                {
                    SelectedItemParent(parentList[0], uc);
                }
            }
        }
    }

    /// <summary>
    /// Because this is a struct, subscribing its instance method boxes a copy. That copy holds
    /// whatever _cyrarelContextMenu contained at the moment of subscription.
    /// </summary>
    public struct FRGFHelper
    {
        /// <summary>
        /// Menu that is shown only over the Barcodes column.
        /// </summary>
        ContextMenu _cyrarelContextMenu;
        /// <summary>
        /// The menu is stored before the handler is attached so that the copy subscribed to the
        /// event already holds it. The handler is attached only for DevExpress grids of type
        /// TransDevExpGridControl.
        /// </summary>
        public void AddContextMenuToGrid(BFD bfd, ContextMenu cyrarelContextMenu)
        {
            _cyrarelContextMenu = cyrarelContextMenu;
            if (bfd.DevExpGrid)
            {
                var tdevExpGrid = bfd.DevExpGC as TransDevExpGridControl;
                if (tdevExpGrid != null)
                {
                    tdevExpGrid.PreviewMouseRightButtonDown += gc_PreviewMouseRightButtonDown;
                }
            }
        }

        /// <summary>
        /// Reads the grid's current column and row as they stand when this preview event arrives,
        /// not the cell under the pointer. If no column is current, the menu is left as it is.
        /// </summary>
        void gc_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var _gridControl = sender as DevExpress.Xpf.Grid.GridControl;
            if (_gridControl != null)
            {
                {
                    var _selectedColumn = _gridControl.CurrentColumn as GridColumn;
                    string columnName = string.Empty;
                    if (_selectedColumn != null)
                    {
                        // A FieldName of "Barcodes.Code" gives "Barcodes", and a plain "Barcodes"
                        // is used whole. Split never returns null, so the null check never fails.
                        var splits = _selectedColumn.FieldName.Split('.');
                        if (splits != null)
                        {
                            if (splits.Count() > 1)
                                columnName = splits[0];
                            else
                                columnName = _selectedColumn.FieldName;
                        }
                        if (columnName.Equals("Barcodes"))
                        {
                            if (_gridControl.CurrentItem != null)
                            {
                                // The Tag carries the current row so menu item handlers can tell
                                // which record was clicked.
                                _gridControl.ContextMenu = _cyrarelContextMenu;
                                _gridControl.ContextMenu.Tag = _gridControl.CurrentItem;
                                _gridControl.ContextMenu.Visibility = Visibility.Visible;
                            }
                        }
                        else
                        {
                            // For any other column, a menu already set on the grid is collapsed so
                            // it does not open there.
                            if (_gridControl.ContextMenu != null)
                                _gridControl.ContextMenu.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

    }
}
