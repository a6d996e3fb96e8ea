/*
 * Backs the product master screen's alternative-unit and reorder grids, its image picker, group
 * and master creation modes, the tree view's context menu and the EAN search. Both grids keep a
 * blank placeholder row at the end. Each Verify method re-marks every row's ErrorLabel and
 * ToolTip, recounts its error field and reports whether the last row fails. The row-edit and
 * delete handlers use that result to decide when to append a fresh row. The creation methods set
 * isMaster before HideMembers reads it, and the tree handlers and group creation use a GroupId of
 * 1 to mark a group.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for ProductsMst.xaml
    /// </summary>
    public partial class ProductsMst : UserControl, IMaster
    {
        /// <summary>
        /// Marks each alternative-unit row with ErrorLabel "*" and a ToolTip reason, or clears both
        /// when the row has a name, a positive conversion factor and no earlier row of the same
        /// name. Every row overwrites abortExecution, and the last row can never be the first of a
        /// duplicate group, so the result is true exactly when the last row fails. A blank trailing
        /// placeholder counts as failing even though its marks are cleared. An empty collection
        /// returns false with a count of 0.
        /// </summary>
        public bool VerifytheProductAlternativeUnits()
        {
            // Reset so that alternativeUnitsErrorCount reflects only this pass; it is incremented
            // once per marked row below.
            alternativeUnitsErrorCount = 0;
            bool abortExecution = false;
            int i = 0;
            foreach (ProductAlternativeUnitsData alternativeUnitsData in _viewModel._itemMstData.AlternativeUnitsDataSource)
            {
                // Case-insensitive match that includes the row itself, so a count of 1 means the
                // name is unique, and all blank names match each other. Example: rows "Box" and
                // "box" each get a count of 2.
                List<ProductAlternativeUnitsData> similarItemList = _viewModel._itemMstData.AlternativeUnitsDataSource.Where(x => x.AlternativeUnit.Name.ToLower().Equals(alternativeUnitsData.AlternativeUnit.Name.ToLower())).ToList();
                if (!string.IsNullOrEmpty(alternativeUnitsData.AlternativeUnit.Name) && alternativeUnitsData.ConversionFactor > 0 && similarItemList.Count <= 1)
                {
                    abortExecution = false;
                    alternativeUnitsData.ErrorLabel = "";
                    alternativeUnitsData.ToolTip = "";
                }
                else if (string.IsNullOrEmpty(alternativeUnitsData.AlternativeUnit.Name) && alternativeUnitsData.ConversionFactor <= 0)
                {
                    // Reached only when the name is empty and the factor is zero or less. This
                    // test comes before the duplicate test, so several blank rows are reported
                    // this way rather than as duplicates.
                    abortExecution = true;
                    alternativeUnitsData.ErrorLabel = "*";
                    alternativeUnitsData.ToolTip = "Alternative Unit should not be Empty & Conversion Factor should not be Zero";
                }
                else if (similarItemList.Count > 1)
                {
                    // Finds the 1-based position of this row among its same-name rows, in
                    // collection order. Only positions after the first are flagged, so the first
                    // occurrence keeps whatever ErrorLabel it had before this pass. Example: for
                    // "Box" then "box", the first row gets position 1 and is left alone, and the
                    // second gets 2 and is marked.
                    int selectedRowIndex = 0, index = 0;

                    foreach (ProductAlternativeUnitsData productAlternativeUnitsData in similarItemList)
                    {
                        index++;
                        if (productAlternativeUnitsData == alternativeUnitsData)
                        {
                            selectedRowIndex = index;
                        }
                    }

                    if (selectedRowIndex > 1)
                    {
                        abortExecution = true;
                        alternativeUnitsData.ErrorLabel = "*";
                        alternativeUnitsData.ToolTip = "There is Same Alternative Unit";
                    }
                }
                else if (string.IsNullOrEmpty(alternativeUnitsData.AlternativeUnit.Name) || alternativeUnitsData.ConversionFactor <= 0)
                {
                    // Exactly one of the two values is missing here, because both missing was
                    // handled above; the message names whichever one it is.
                    if (string.IsNullOrEmpty(alternativeUnitsData.AlternativeUnit.Name))
                    {
                        abortExecution = true;
                        alternativeUnitsData.ErrorLabel = "*";
                        alternativeUnitsData.ToolTip = "AlternativeUnit should not be Empty";
                    }
                    else
                    {
                        abortExecution = true;
                        alternativeUnitsData.ErrorLabel = "*";
                        alternativeUnitsData.ToolTip = "Conversion Factor should not be Zero";
                    }
                }
                else
                {
                    abortExecution = true;
                }

                //If Last Index Is Empty Then Remove Its Tooltip.
                i++;
                // After the last row, a row with no name and no positive factor is treated as the
                // placeholder for new entry, so its marks are cleared. abortExecution stays true
                // from that row's branch.
                if (i == _viewModel._itemMstData.AlternativeUnitsDataSource.Count)
                {
                    ProductAlternativeUnitsData lastAddedAlternativeUnitData = _viewModel._itemMstData.AlternativeUnitsDataSource[_viewModel._itemMstData.AlternativeUnitsDataSource.Count - 1];

                    if (string.IsNullOrEmpty(lastAddedAlternativeUnitData.AlternativeUnit.Name) && lastAddedAlternativeUnitData.ConversionFactor <= 0)
                    {
                        lastAddedAlternativeUnitData.ErrorLabel = "";
                        lastAddedAlternativeUnitData.ToolTip = "";
                    }
                }
                // The count is taken after the placeholder clearing, so the trailing blank row
                // never adds to alternativeUnitsErrorCount.
                if(alternativeUnitsData.ErrorLabel == "*")
                {
                    alternativeUnitsErrorCount++;
                }
            }

            return abortExecution;
        }

        private void DeleteAlternativeUnitsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteAlternativeUnitsDataGridRowData();
        }

        /// <summary>
        /// Deletes the row under the grid's current cell after confirmation. Selection switches to
        /// full rows for the duration and returns to CellOrRowHeader at the end on every path,
        /// before focus goes back to the grid.
        /// </summary>
        private void DeleteAlternativeUnitsDataGridRowData()
        {
            var curColl = dgAlternativeUnits.CurrentCell;
            dgAlternativeUnits.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._itemMstData.AlternativeUnitsDataSource.Count > 0)
            {
                ProductAlternativeUnitsData alternativeUnitsData = dgAlternativeUnits.CurrentCell.Item as ProductAlternativeUnitsData;

                if (msh.MessageBox(MessageType.Question, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    ProductAlternativeUnitsData lastAddedAlternativeUnitData = _viewModel._itemMstData.AlternativeUnitsDataSource[_viewModel._itemMstData.AlternativeUnitsDataSource.Count - 1];

                    // Deleting the last row replaces it with a new blank row, so the grid still
                    // ends with one. Any other deletion renumbers the row headers for the shorter
                    // count.
                    if (alternativeUnitsData == lastAddedAlternativeUnitData)
                    {
                        _viewModel._itemMstData.AlternativeUnitsDataSource.Remove(alternativeUnitsData);
                        _viewModel._itemMstData.AlternativeUnitsDataSource.Add(new ProductAlternativeUnitsData());
                    }
                    else
                    {
                        _viewModel._itemMstData.AlternativeUnitsDataSource.Remove(alternativeUnitsData);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgAlternativeUnits, _viewModel._itemMstData.AlternativeUnitsDataSource.Count);
                    }
                    // Re-running validation updates the remaining rows' marks, since removing a
                    // row can end a duplicate group or change which row is last.
                    VerifytheProductAlternativeUnits();

                    // Both branches above leave at least one row, so Count - 1 is a valid index.
                    // If the last row is now complete and unmarked, a blank row is appended so
                    // entry can continue after it.
                    lastAddedAlternativeUnitData = _viewModel._itemMstData.AlternativeUnitsDataSource[_viewModel._itemMstData.AlternativeUnitsDataSource.Count - 1];
                    if (!string.IsNullOrEmpty(lastAddedAlternativeUnitData.AlternativeUnit.Name) && lastAddedAlternativeUnitData.ConversionFactor > decimal.Zero
                       && lastAddedAlternativeUnitData.ErrorLabel != "*")
                    {
                        _viewModel._itemMstData.AlternativeUnitsDataSource.Add(new ProductAlternativeUnitsData());
                    }

                    msh.MessageBox(MessageType.Question, "Row deleted successfully");
                }
            }
            else
            {

            }
            dgAlternativeUnits.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgAlternativeUnits.Focus();
        }

        /// <summary>
        /// Delete removes a row only while the grid is in full-row selection; otherwise the key is
        /// left to the grid. Any other key goes through the helper's last-cell Tab handling and
        /// then puts the grid back into cell selection.
        /// </summary>
        private void dgReorder_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgReorder.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteReorderDataGridRowData();
                }
            }
            else
            {
                ProductReorderData reorderData = dgReorder.CurrentCell.Item as ProductReorderData;
                GarlaRex.Helpers.DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgReorder, e);
                dgReorder.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        private void dgReorder_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgReorderRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// VerifytheProductReorder returns false only when the last row is valid, so a fresh blank
        /// row is added and focused exactly when the user completes a valid entry in the final row.
        /// Example: filling the blank last row with location 3, branch 1 and level 10, with no
        /// duplicate, appends a new row.
        /// </summary>
        private void dgReorderRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            if (!VerifytheProductReorder())
            {
                _viewModel._itemMstData.ReorderDataSource.Add(new ProductReorderData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Marks each reorder row by testing in order: location set, branch set, reorder level not
        /// zero, then no earlier row with the same location and branch Ids. As with the alternative
        /// units, each row overwrites abortExecution, and the result is true exactly when the last
        /// row fails. A negative reorder level on a unique row fails the first test but none of the
        /// marked ones. It therefore reaches the final branch, which sets the flag without an
        /// ErrorLabel.
        /// </summary>
        public bool VerifytheProductReorder()
        {
            reorderErrorCount = 0;
            bool abortExecution = false;
            int i = 0;
            foreach (ProductReorderData reorderData in _viewModel._itemMstData.ReorderDataSource)
            {
                // Duplicates are rows that share both the location Id and the branch BaseData Id.
                // The row itself is included, so 1 means unique. Example: (location 3, branch 1,
                // level 10) and (location 3, branch 1, level 5) form a group of 2, and only the
                // second is marked "There is Same Reorder".
                List<ProductReorderData> similarItemList = _viewModel._itemMstData.ReorderDataSource.Where(x =>
                                                           x.Location.Id.Equals(reorderData.Location.Id)
                                                          && x.Branch.BaseData.Id.Equals(reorderData.Branch.BaseData.Id)).ToList();
                if (reorderData.Location.Id > 0 && reorderData.Branch.BaseData.Id > 0 && reorderData.ReorderLevel > 0 && similarItemList.Count <= 1)
                {
                    abortExecution = false;
                    reorderData.ErrorLabel = "";
                    reorderData.ToolTip = "";
                }
                else if (reorderData.Location.Id <= 0)
                {
                    abortExecution = true;
                    reorderData.ErrorLabel = "*";
                    reorderData.ToolTip = "Location should not be Empty";
                }
                else if (reorderData.Branch.BaseData.Id <= 0)
                {
                    abortExecution = true;
                    reorderData.ErrorLabel = "*";
                    reorderData.ToolTip = "Branch should not be Empty";
                }
                else if (reorderData.ReorderLevel == 0)
                {
                    abortExecution = true;
                    reorderData.ErrorLabel = "*";
                    reorderData.ToolTip = "Reorder Level should not be Zero";
                }
                else if (similarItemList.Count > 1)
                {
                    // Gives the 1-based position of this row in its duplicate group. The first
                    // occurrence is not marked and keeps its previous label.
                    int selectedRowIndex = 0, index = 0;

                    foreach (ProductReorderData productReorderData in similarItemList)
                    {
                        index++;
                        if (productReorderData == reorderData)
                        {
                            selectedRowIndex = index;
                        }
                    }

                    if (selectedRowIndex > 1)
                    {
                        abortExecution = true;
                        reorderData.ErrorLabel = "*";
                        reorderData.ToolTip = "There is Same Reorder";
                    }
                }
                else
                {
                    abortExecution = true;
                }

                //If Last Index Is Empty Then Remove Its Tooltip.
                i++;
                // A last row with no location, no branch and a zero level is the blank
                // placeholder, so its marks are cleared before counting.
                if (i == _viewModel._itemMstData.ReorderDataSource.Count)
                {
                    ProductReorderData lastAddedReorderData = _viewModel._itemMstData.ReorderDataSource[_viewModel._itemMstData.ReorderDataSource.Count - 1];

                    if (lastAddedReorderData.Location.Id <= 0 && lastAddedReorderData.Branch.BaseData.Id <= 0 && lastAddedReorderData.ReorderLevel == decimal.Zero)
                    {
                        lastAddedReorderData.ErrorLabel = "";
                        lastAddedReorderData.ToolTip = "";
                    }
                }

                // Counted after the clearing above, so the placeholder row never adds to
                // reorderErrorCount.
                if (reorderData.ErrorLabel == "*")
                {
                    reorderErrorCount++;
                }
            }

            return abortExecution;
        }


        /// <summary>
        /// Scrolls the outer scroll viewer rather than the grid. A positive Delta (wheel turned
        /// away from the user) lowers the offset; for example, one notch of 120 moves up by 120
        /// units. Focus then returns to the grid.
        /// </summary>
        private void dgReorder_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            svdgReorder.ScrollToVerticalOffset(svdgReorder.VerticalOffset - e.Delta);
            dgReorder.Focus();
        }

        private void DeleteReorderMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteReorderDataGridRowData();
        }

        /// <summary>
        /// Follows the same flow as the alternative-unit deletion. It removes only the row under
        /// the current cell, keeps a blank row at the end and re-validates. It then appends a blank
        /// row when the last remaining row is complete and unmarked.
        /// </summary>
        private void DeleteReorderDataGridRowData()
        {
            var curColl = dgReorder.CurrentCell;
            dgReorder.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._itemMstData.ReorderDataSource.Count > 0)
            {
                ProductReorderData reorderData = dgReorder.CurrentCell.Item as ProductReorderData;

                if (msh.MessageBox(MessageType.Question, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    ProductReorderData lastAddedReorderData = _viewModel._itemMstData.ReorderDataSource[_viewModel._itemMstData.ReorderDataSource.Count - 1];

                    if (reorderData == lastAddedReorderData)
                    {
                        _viewModel._itemMstData.ReorderDataSource.Remove(reorderData);
                        _viewModel._itemMstData.ReorderDataSource.Add(new ProductReorderData());
                    }
                    else
                    {
                        _viewModel._itemMstData.ReorderDataSource.Remove(reorderData);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgReorder, _viewModel._itemMstData.ReorderDataSource.Count);
                    }

                    VerifytheProductReorder();

                    // Both branches above leave at least one row, so this index is valid.
                    lastAddedReorderData = _viewModel._itemMstData.ReorderDataSource[_viewModel._itemMstData.ReorderDataSource.Count - 1];
                    if (lastAddedReorderData.Location.Id > 0 && lastAddedReorderData.Branch.BaseData.Id > 0 && lastAddedReorderData.ReorderLevel > decimal.Zero
                        && lastAddedReorderData.ErrorLabel != "*")
                    {
                        _viewModel._itemMstData.ReorderDataSource.Add(new ProductReorderData());
                    }

                    msh.MessageBox(MessageType.Question, "Row deleted successfully");
                }
            }
            else
            {

            }
            dgReorder.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgReorder.Focus();
        }

        /// <summary>
        /// Lets the user pick an image from inside the application's base directory and stores its
        /// full path on the item data. The dialog result is not checked; a cancelled dialog leaves
        /// FileName empty, so nothing changes.
        /// </summary>
        private void btnImage_Click(object sender, RoutedEventArgs e)
        {
            string str = AppDomain.CurrentDomain.BaseDirectory;

            var di = new DirectoryInfo(str);
            if (!di.Exists) di.Create();

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = str;
            dlg.ShowDialog();
            if (!string.IsNullOrEmpty(dlg.FileName))
            {
                // The existing image is cleared as soon as any file is chosen, so a rejected
                // choice still leaves the item with no image.
                ClearImage();
                // Only files whose path starts with the base directory text are accepted, and this
                // string comparison is case-sensitive.
                if (dlg.FileName.StartsWith(str))
                {
                    if (System.IO.File.Exists(dlg.FileName))
                    {
                        _viewModel._itemMstData.ImagePath = dlg.FileName;
                        // The stored path is the absolute file name, and the image is loaded from
                        // a file Uri built from that same name.
                        BitmapImage bitmapImage = new BitmapImage(new Uri(dlg.FileName));
                        imgPhoto.Source = bitmapImage;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Question, "Image not Exists");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Question, "Please Select Proper Image.");
                }
            }
        }

        private void btnClearImage_Click(object sender, RoutedEventArgs e)
        {
            ClearImage();
        }

        /// <summary>
        /// An empty BitmapImage replaces the displayed image and the stored path becomes empty, so
        /// both the view and the data show no image.
        /// </summary>
        public void ClearImage()
        {
            imgPhoto.Source = new BitmapImage();
            _viewModel._itemMstData.ImagePath = string.Empty;
        }

        /// <summary>
        /// Switches the form into group creation. After RefreshProcess, isMaster is cleared, the
        /// new-record data is applied and GroupId 1 marks the record as a group. Any selected tree
        /// item is then deselected, and HideMembers collapses the master-only panels.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            isMaster = false;
            ApplyCreateNewMasterData();
            _viewModel._itemMstData.BaseData.GroupId = 1;
            if (masterTreeView.SelectedItem != null)
            {
                FusilMastersTreeViewItem selectedItem = (FusilMastersTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            HideMembers();
        }

        /// <summary>
        /// In group mode every master-only panel collapses. In master mode the base unit panel
        /// always shows, while each other panel is made visible only when its configuration value
        /// is 0. Any other value leaves that panel's visibility as it was.
        /// </summary>
        public void HideMembers()
        {
            if (isMaster)
            {
                spBaseUnit.Visibility = Visibility.Visible;
                if(weightForConfiguration == 0) spWeight.Visibility = Visibility.Visible;
                if (isNonInventoryForConfiguration == 0) spIsNonInventory.Visibility = Visibility.Visible;
                if (isSerialNoProductForConfiguration == 0) spIsSerialNoProduct.Visibility = Visibility.Visible;
                if (hSNForConfiguration == 0) spHSN.Visibility = Visibility.Visible;
                if(eANForConfiguration == 0) spEANcode.Visibility = Visibility.Visible;
            }
            else
            {
                spBaseUnit.Visibility = Visibility.Collapsed;
                spWeight.Visibility = Visibility.Collapsed;
                spIsNonInventory.Visibility = Visibility.Collapsed;
                spIsSerialNoProduct.Visibility = Visibility.Collapsed;
                spHSN.Visibility = Visibility.Collapsed;
                spEANcode.Visibility= Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Master creation sets isMaster before RefreshProcess and deselects the tree item before
        /// applying the new-record data. HideMembers then shows the panels that the configuration
        /// allows.
        /// </summary>
        public void CreateMaster()
        {
            isMaster = true;
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                FusilMastersTreeViewItem selectedItem = (FusilMastersTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            ApplyCreateNewMasterData();
            HideMembers();
        }

        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TreeViewLeftButtonClickProcess();
        }

        /// <summary>
        /// Clears the group combo's selection and then sets GroupData to the group whose Id equals
        /// the selected item's ParentId; both branches do the same lookup. When no group matches,
        /// GroupData is left as it was while the combo shows no selection.
        /// </summary>
        private void TreeViewLeftButtonClickProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                FusilMastersTreeViewItem selectedItem = (FusilMastersTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.SelectedIndex = -1;
                if (selectedItem.BaseData.GroupId == 1)
                {
                    List<MstType> typeList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.BaseData.ParentId)).ToList();
                    if (typeList.Count > 0)
                    {
                        _viewModel._itemMstData.GroupData = typeList[0];                        
                    }
                }
                else
                {
                    long ParentId = selectedItem.BaseData.ParentId;
                    List<MstType> typeList = _viewModel.GroupList.Where(x => x.Id.Equals(ParentId)).ToList();
                    if (typeList.Count > 0)
                    {
                        _viewModel._itemMstData.GroupData = typeList[0]; 
                    }
                }               
            }
        }

        /// <summary>
        /// Configures the tree's context menu for a group item (GroupId 1) or a master item, and
        /// collapses its items when nothing is selected.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                FusilMastersTreeViewItem selectedItem = (FusilMastersTreeViewItem)masterTreeView.SelectedItem;
                if (selectedItem.BaseData.GroupId == 1)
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
        /// The inactive item is made visible only for an admin user. For other users its visibility
        /// is left unchanged rather than collapsed.
        /// </summary>
        public void GetContextMenuAllItemsVisible()
        {
            newGroupMenuItem.Visibility = Visibility.Visible;
            newMasterMenuItem.Visibility = Visibility.Visible;
            editMenuItem.Visibility = Visibility.Visible;
            if (UserValidationHelper.ValidationForAdminUser())
            {
                inactiveMenuItem.Visibility = Visibility.Visible;
            }
            moveMenuItem.Visibility = Visibility.Visible;
            refreshMenuItem.Visibility = Visibility.Visible;
            renameMenuItem.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hides the two creation items and shows the rest, with the same admin rule for the
        /// inactive item.
        /// </summary>
        public void GetContextMenuVisibleAndCollapsed()
        {
            newGroupMenuItem.Visibility = Visibility.Collapsed;
            newMasterMenuItem.Visibility = Visibility.Collapsed;
            editMenuItem.Visibility = Visibility.Visible;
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

        /// <summary>
        /// Prepares a new group. Group mode and panel hiding come first, then the new-record data,
        /// cleared fields and GroupId 1. CreateNewGroup then runs the group creation process
        /// outside edit mode.
        /// </summary>
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            isMaster = false;
            HideMembers();
            ApplyCreateNewMasterData();
            ClearAndFocus();
            _viewModel._itemMstData.BaseData.GroupId = 1;
            CreateNewGroup();
        }

        /// <summary>
        /// HideMembers uses the current isMaster value, which this handler does not change.
        /// </summary>
        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            HideMembers();
            CreateNewMaster();
        }

        public void CreateNewGroup()
        {
            editMode = false;
            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// Starts a new master outside edit mode. When a tree item is selected, it preselects the
        /// group whose Id equals that item's own Id, not its ParentId as the left-click handler
        /// uses. If GroupList has no such group, one is built from the item's Id and name and added
        /// first, so the lookup that follows finds it.
        /// </summary>
        public void CreateNewMaster()
        {
            editMode = false;
            ClearAndFocus();
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                FusilMastersTreeViewItem selectedItem = (FusilMastersTreeViewItem)masterTreeView.SelectedItem;

                // Setting ItemsSource to null before reassigning the same list makes the combo
                // re-read it; assigning the same instance again would not change the property.
                comboGroup.ItemsSource = null;
                comboGroup.ItemsSource = _viewModel.GroupList;
                List<MstType> listMstValue = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.BaseData.Id)).ToList();
                if (listMstValue != null && listMstValue.Count > 0)
                {
                    _viewModel._itemMstData.GroupData = listMstValue[0];
                }
                else
                {
                    MstType mstType = new MstType(selectedItem.BaseData.Id, selectedItem.BaseData.Name);
                    _viewModel.GroupList.Add(mstType);
                    comboGroup.ItemsSource = null;
                    comboGroup.ItemsSource = _viewModel.GroupList;
                    List<MstType> listMstValue1 = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.BaseData.Id)).ToList();
                    if (listMstValue1 != null && listMstValue1.Count > 0)
                    {
                        _viewModel._itemMstData.GroupData = listMstValue1[0];
                    }
                }
            }
        }

        /// <summary>
        /// IsChecked is a nullable bool, so only an explicit false runs the name search; a null
        /// (indeterminate) state runs the EAN search.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (cbEAN.IsChecked == false)
            {
                SearchTheMaster();
            }
            else
            {
                SearchTheMasterByEAN();
            }
        }

        /// <summary>
        /// Searches with the trimmed, lower-cased text and selects the first match, keeping the
        /// trimmed text in its original case in searchText. With no match or blank input it shows a
        /// message and deselects the current tree item. Whitespace-only input counts as blank.
        /// </summary>
        private void SearchTheMasterByEAN()
        {
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            { 
                List<FusilMastersTreeViewItem> searchedList = new List<FusilMastersTreeViewItem>();
                searchedList = GetEANSearchlist(txtSearch.Text.ToLower().Trim());
                if (searchedList.Count > 0)
                {
                    SelectTheSearchItem(searchedList[0]);
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(MessageType.Question, "No matching names were found.");
                    if (masterTreeView.SelectedItem != null)
                    {
                        FusilMastersTreeViewItem selectedItem = (FusilMastersTreeViewItem)masterTreeView.SelectedItem;
                        selectedItem.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Question, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    FusilMastersTreeViewItem selectedItem = (FusilMastersTreeViewItem)masterTreeView.SelectedItem;
                    selectedItem.IsSelected = false;
                }
            }
        }
    }
}
