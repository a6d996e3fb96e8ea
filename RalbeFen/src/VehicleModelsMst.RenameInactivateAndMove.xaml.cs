/*
 * Handles renaming, inactivating and moving masters in masterTreeView, and deleting rows from the
 * rates, taxes and colour grids of the vehicle models master screen. Rename, inactivate and move
 * each build a small Mst/MstData XML element and send it through dch.GetResultFromDataBase with
 * the ClsFMstQry procedure name and a TransType. Each treats an empty result string as success,
 * then updates the tree items to match. Items whose GroupId is 1 are also held in
 * _viewModel.GroupList, so those paths edit that list and rebind comboGroup. The three row
 * deletion methods share one pattern: switch to full-row selection, confirm, remove, renumber
 * headers, keep a trailing blank row, then restore cell selection and focus.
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
using GarlaRex.ControlFactory.MstTreeViewItems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleModelsMst.xaml
    /// </summary>
    public partial class VehicleModelsMst : UserControl, IMaster
    {
        #region TreeView and ComboBox Events
        /// <summary>
        /// Copies the group of the clicked tree item into the view model. It clears comboGroup,
        /// looks up the item's ParentId in GroupList and, when a match exists, assigns it to
        /// GroupData; both branches match on ParentId.
        /// </summary>
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                VehicleMstTreeViewItem selectedItem = (VehicleMstTreeViewItem)this.masterTreeView.SelectedItem;
                // Cleared before the lookup, so when no group matches, this handler leaves the
                // combo with no selection.
                this.comboGroup.SelectedIndex = -1;
                if (selectedItem.VehicleModelMstData.BaseData.GroupId == 1)
                {
                    List<MstType> selectedGroupList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.VehicleModelMstData.BaseData.ParentId)).ToList();
                    // Only the first match is used; with no match, GroupData keeps its previous
                    // value.
                    if (selectedGroupList.Count > 0)
                        _viewModel._vehicleModelMstData.GroupData = selectedGroupList[0];
                }
                else
                {
                    long selectedParentId = selectedItem.VehicleModelMstData.BaseData.ParentId;
                    List<MstType> selectedGroupList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedParentId)).ToList();
                    if (selectedGroupList.Count > 0)
                        _viewModel._vehicleModelMstData.GroupData = selectedGroupList[0];
                }
            }
        }


        /// <summary>
        /// F2 on the tree starts the same rename flow as the context menu item.
        /// </summary>
        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                RenameProcess();
            }
        }
        #endregion

        #region Rename Event and Process
        /// <summary>
        /// Context menu entry for renaming; delegates to RenameProcess.
        /// </summary>
        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }

        /// <summary>
        /// Opens RenameMastersWindow modally with the current header text and checks the new name
        /// with MstHelper.DuplicateMasterExists for the item's TypeId and Id. Only when no
        /// duplicate is reported is the rename sent to the database. On success the header,
        /// BaseData.Name and, for GroupId 1 items, the GroupList entry all take the new name.
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                if (this.masterTreeView.SelectedItem != null)
                {
                    // RefreshProcess runs first, as it does before inactivating and moving.
                    this.RefreshProcess();
                    VehicleMstTreeViewItem renamebleItem = (VehicleMstTreeViewItem)this.masterTreeView.SelectedItem;
                    RenameMastersWindow renameWindow = new RenameMastersWindow();
                    // The Id is captured before the dialog opens and is the one sent to the
                    // database.
                    long selectedRenamingItemId = renamebleItem.VehicleModelMstData.BaseData.Id;
                    renameWindow.txtCurrentName.Text = ((VehicleMstTreeViewItem)this.masterTreeView.SelectedItem).Header.ToString().Trim();
                    renameWindow.cwin.ShowDialog();
                    if (renameWindow.renameClicked)
                    {
                        MstHelper helper = new MstHelper();
                        // A true result means a duplicate exists; the rename is then dropped
                        // without any message from this method.
                        bool itemExistsorNot = helper.DuplicateMasterExists(renameWindow.NewName, renamebleItem.VehicleModelMstData.BaseData.TypeId, true, renamebleItem.VehicleModelMstData.BaseData.Id);
                        if (!itemExistsorNot)
                        {
                            string result = RenameDataProcess(selectedRenamingItemId, renameWindow.NewName);
                            // A null or empty string from RenameDataProcess counts as success; any
                            // other text leaves the tree and GroupList unchanged.
                            if (string.IsNullOrEmpty(result))
                            {
                                renamebleItem.Header = renameWindow.NewName;
                                renamebleItem.VehicleModelMstData.BaseData.Name = renameWindow.NewName;
                                if (renamebleItem.VehicleModelMstData.BaseData.GroupId == 1)
                                {
                                    // Expects the renamed group to be in GroupList; an empty match
                                    // throws at [0], and the catch below shows it.
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.VehicleModelMstData.BaseData.Id)).ToList()[0].Name = renameWindow.NewName;
                                    // Setting ItemsSource to null before assigning the same list
                                    // again makes the combo re-read its items, so the new name
                                    // shows.
                                    this.comboGroup.ItemsSource = null;
                                    this.comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }

                        }
                    }
                    else
                    {
                        // If the dialog was confirmed without the rename flag being set, the whole
                        // flow starts again with a new dialog, recursively.
                        if (renameWindow.cwin.OKClicked)
                        {
                            this.RenameProcess();
                        }
                    }
                    // The item is deselected after the dialog closes, on every outcome, so the
                    // next action needs a fresh selection.
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    this.msh.MessageBox(MessageType.Prompt, "Please Select the Master");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the dialog, the duplicate check or the list lookups are shown as
                // a message rather than propagated.
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }

        /// <summary>
        /// Builds &lt;Mst&gt;&lt;MstData MstId Name/&gt;&lt;/Mst&gt; and sends it with
        /// TransType.Rename; for example, Id 42 and name "Sedan" give MstId="42" Name="Sedan". The
        /// database result string is returned as is. On an exception it shows the message and
        /// returns an empty string.
        /// </summary>
        private string RenameDataProcess(long mstId, string newName)
        {
            try
            {
                XElement xelement = new XElement("Mst",
                                                  new XElement("MstData",
                                                        new XAttribute("MstId", mstId),
                                                        new XAttribute("Name", newName)));
                return dch.GetResultFromDataBase(SPName.ClsFMstQry.ToString(),
                                                xelement,
                                                TransType.Rename.ToString());

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
            return string.Empty;
        }
        #endregion

        #region Inactivation Event and Process
        /// <summary>
        /// Only leaf items can be inactivated. An item with children is refused with a message, and
        /// a leaf needs a Yes answer before RefreshProcess and InactivationProcess run.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                VehicleMstTreeViewItem selectedItem = (VehicleMstTreeViewItem)this.masterTreeView.SelectedItem;
                if (!selectedItem.HasItems)
                {
                    bool action = msh.MessageBox(MessageType.Prompt, "Are you sure Inactive the Master?", "Yes", "No");
                    if (action)
                    {
                        this.RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Prompt, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Prompt, "Please Select the Master");
            }
        }

        /// <summary>
        /// Sends the item's Id with TransType.Inactive. On an empty result it mirrors the change
        /// locally: Inactive becomes 1, GroupId 1 items leave GroupList and the combo rebinds, and
        /// the item is removed from its parent tree item or from the top level of the tree.
        /// </summary>
        private void InactivationProcess(VehicleMstTreeViewItem selectedItem)
        {
            try
            {

                long selectedItemId = selectedItem.VehicleModelMstData.BaseData.Id;
                XElement xelement = new XElement("Mst",
                                                  new XElement("MstData",
                                                        new XAttribute("MstId", selectedItemId)));
                string result = dch.GetResultFromDataBase(SPName.ClsFMstQry.ToString(),
                                                xelement,
                                                TransType.Inactive.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    selectedItem.VehicleModelMstData.BaseData.Inactive = 1;
                    if (selectedItem.VehicleModelMstData.BaseData.GroupId == 1)
                    {
                        // Expects the Id to be in GroupList; an empty match throws at [0] and is
                        // reported by the catch below.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.VehicleModelMstData.BaseData.Id)).ToList()[0]);
                        this.comboGroup.ItemsSource = null;
                        this.comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    // A ParentId above zero means the item sits under another tree item, so it
                    // must be removed from that item's Items collection, not the tree's.
                    if (selectedItem.VehicleModelMstData.BaseData.ParentId > 0)
                    {
                        VehicleMstTreeViewItem parentItem = (VehicleMstTreeViewItem)selectedItem.Parent;
                        parentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        this.masterTreeView.Items.Remove(selectedItem);
                    }
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }
        #endregion

        #region Moving the Master

        /// <summary>
        /// Context menu entry for moving; delegates to MoveMasterProcess.
        /// </summary>
        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.MoveMasterProcess();
        }

        /// <summary>
        /// Builds the list of possible new parents, shows MoveMastersWindow and moves the selected
        /// item under the chosen one. Candidates are every top-level item plus, recursively,
        /// GroupId 1 descendants of top-level GroupId 1 items. The item's current parent and the
        /// item itself are then taken out.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (this.masterTreeView.SelectedItem != null)
            {
                this.RefreshProcess();
                // Offered only when the item has a parent and GroupId 1. When chosen, it is
                // recognised by its display name.
                BaseMstTreeViewItem rootItem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");//ComboBox First/Root Item
                List<BaseMstTreeViewItem> mstTreeItemList = new List<BaseMstTreeViewItem>();// Treeviewitems for combobox items
                VehicleMstTreeViewItem moveMasterItem = (VehicleMstTreeViewItem)this.masterTreeView.SelectedItem;
                long mstId = moveMasterItem.VehicleModelMstData.BaseData.Id;
                string oldParentName = string.Empty;
                // GroupId 1 items with children add their qualifying descendants first, so
                // descendants come before their top-level ancestor in the list.
                foreach (VehicleMstTreeViewItem item in this.masterTreeView.Items)
                {
                    if (item.VehicleModelMstData.BaseData.GroupId == 1)//If Group == Models 
                    {
                        if (item.HasItems)
                            this.AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList);
                    }
                    // Wraps the item's BaseData in a new BaseMstTreeViewItem, the type the dialog
                    // list takes.
                    BaseMstTreeViewItem tempMstTreeitem = new BaseMstTreeViewItem(0, string.Empty);
                    tempMstTreeitem.BaseData = item.VehicleModelMstData.BaseData;
                    mstTreeItemList.Add(tempMstTreeitem);
                }
                // Only an item that already has a parent gets the root option and an old parent
                // name. For a top-level item oldParentName stays empty, which later tells
                // MovingMasterToTheNewSelectedParent to remove it from the tree's top level.
                if (moveMasterItem.VehicleModelMstData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.VehicleModelMstData.BaseData.GroupId == 1)
                        mstTreeItemList.Add(rootItem);
                    oldParentName = ((VehicleMstTreeViewItem)moveMasterItem.Parent).VehicleModelMstData.BaseData.Name;
                    VehicleMstTreeViewItem parentItem = (VehicleMstTreeViewItem)moveMasterItem.Parent;
                    // The parent is matched by Id against the candidate list, not by reference.
                    List<BaseMstTreeViewItem> parentMasterList = mstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem.VehicleModelMstData.BaseData.Id)).ToList();
                    if (parentMasterList.Count > 0)
                        mstTreeItemList.Remove(parentMasterList[0]);// Removing the Parent Item Otherwise Self Loop.  
                }
                // The item itself is removed so it cannot be chosen as its own parent.
                List<BaseMstTreeViewItem> selectedItemList = mstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.VehicleModelMstData.BaseData.Id)).ToList();
                if (selectedItemList.Count > 0)
                    mstTreeItemList.Remove(selectedItemList[0]);
                MoveMastersWindow moveWindow = new MoveMastersWindow(mstTreeItemList);
                moveWindow.txtMasterName.Text = moveMasterItem.VehicleModelMstData.BaseData.Name;
                moveWindow.txtCurrentParent.Text = oldParentName;
                moveWindow.cwin.ShowDialog();
                // The chosen entry's BaseData Id is resolved back to a VehicleMstTreeViewItem in
                // vehicleModelMstTreeViewItemList. If none matches, the blank
                // VehicleMstTreeViewItem created just above is passed on instead.
                if (moveWindow.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = moveWindow.NewParentBaseMstTreeItem;
                    List<VehicleMstTreeViewItem> newParentList = this.vehicleModelMstTreeViewItemList.Where(x => x.VehicleModelMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    VehicleMstTreeViewItem newParentTreeItem = new VehicleMstTreeViewItem(0, string.Empty);
                    if (newParentList.Count > 0)
                        newParentTreeItem = newParentList[0];
                    // Both branches make the same call; whether the item goes to the top level is
                    // decided inside from newParentTreeItem's Id.
                    if (newParentItem.BaseData.Name == rootItem.BaseData.Name)
                        this.MovingMasterToTheNewSelectedParent(mstId, oldParentName, newParentTreeItem);
                    else
                        this.MovingMasterToTheNewSelectedParent(mstId, oldParentName, newParentTreeItem);
                }
                else
                {
                    // As with rename, an OK without a move restarts the flow and rebuilds the
                    // candidate list.
                    if (moveWindow.cwin.OKClicked)
                        this.MoveMasterProcess();
                }
                moveMasterItem.IsSelected = false;
            }
            else
            {
                this.msh.MessageBox(MessageType.Prompt, "Please Select the Master");
            }
        }

        /// <summary>
        /// Walks item's children depth-first and appends each GroupId 1 child after that child's
        /// own qualifying descendants. Children of other groups are neither added nor searched. A
        /// child whose ParentId equals the selected item's Id is skipped with its whole subtree, so
        /// the moving item's children never become candidates.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(VehicleMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            // Read again at every recursion level, so the tree selection must stay on the moving
            // item while the list is built.
            VehicleMstTreeViewItem selectedItem = (VehicleMstTreeViewItem)this.masterTreeView.SelectedItem;
            //Loop will be continue till each group item has child items.
            if (item.HasItems)
            {
                foreach (VehicleMstTreeViewItem childItem in item.Items)
                {
                    if (childItem.VehicleModelMstData.BaseData.GroupId == 1)
                    {
                        if (childItem.VehicleModelMstData.BaseData.ParentId != selectedItem.VehicleModelMstData.BaseData.Id)//Avoiding the selected Item if the selected item is a child.
                        {
                            this.AddingMstTreeItemToMstTreeItemList(childItem, mstTreeItemList);

                            BaseMstTreeViewItem tempMstTreeitem = new BaseMstTreeViewItem(0, string.Empty);
                            tempMstTreeitem.BaseData = childItem.VehicleModelMstData.BaseData;
                            mstTreeItemList.Add(tempMstTreeitem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends MstId and the new ParentId with TransType.MoveToNewParent; for example, moving Id
        /// 42 under parent 7 sends MstId="42" ParentId="7". On an empty result it detaches the
        /// selected tree item and stores the new ParentId on its entry in
        /// vehicleModelMstTreeViewItemList. It then attaches the item under newParentTreeItem, or
        /// at the top level when that item's Id is 0.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, VehicleMstTreeViewItem newParentTreeItem)
        {
            try
            {
                XElement xelement = new XElement("Mst",
                                                      new XElement("MstData",
                                                            new XAttribute("MstId", mstId),
                                                            new XAttribute("ParentId", newParentTreeItem.VehicleModelMstData.BaseData.Id)));
                string result = dch.GetResultFromDataBase(SPName.ClsFMstQry.ToString(),
                                                          xelement,
                                                          TransType.MoveToNewParent.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    // Works on the current tree selection rather than looking up mstId, so the
                    // selection must still be the item being moved.
                    VehicleMstTreeViewItem selectedItem = (VehicleMstTreeViewItem)this.masterTreeView.SelectedItem;
                    // oldParentName is left empty for top-level items in MoveMasterProcess, so its
                    // emptiness decides where the item is detached from.
                    if (!string.IsNullOrEmpty(oldParentName))//Removing the Selected Item from its Parent
                    {
                        VehicleMstTreeViewItem parentitem = (VehicleMstTreeViewItem)selectedItem.Parent;
                        parentitem.Items.Remove(selectedItem);
                    }
                    else//Removing the Selected Item from TreeView's Parent
                    {
                        this.masterTreeView.Items.Remove(selectedItem);
                    }
                    // Updating ParentId on the stored entry keeps later moves and lookups in step
                    // with the new hierarchy.
                    this.vehicleModelMstTreeViewItemList.Where(x => x.VehicleModelMstData.BaseData.Id.Equals(mstId)).ToList()[0].VehicleModelMstData.BaseData.ParentId = newParentTreeItem.VehicleModelMstData.BaseData.Id;

                    // A parent Id of 0 sends the item back to the top level of the tree.
                    if (newParentTreeItem.VehicleModelMstData.BaseData.Id != 0)//Adding the Selected Item to the New Parent
                    {
                        this.vehicleModelMstTreeViewItemList.Where(x => x.VehicleModelMstData.BaseData.Id.Equals(mstId)).ToList()[0].VehicleModelMstData.BaseData.ParentId = newParentTreeItem.VehicleModelMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(selectedItem);
                    }
                    else
                    {
                        this.vehicleModelMstTreeViewItemList.Where(x => x.VehicleModelMstData.BaseData.Id.Equals(mstId)).ToList()[0].VehicleModelMstData.BaseData.ParentId = newParentTreeItem.VehicleModelMstData.BaseData.Id;
                        this.masterTreeView.Items.Add(selectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }

        #endregion

        #region DataGridProcess
        #region Rates 
        /// <summary>
        /// Context menu entry for the rates grid; delegates to DeleteRatesDataGridRowData.
        /// </summary>
        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteRatesDataGridRowData();
        }

        /// <summary>
        /// Deletes the current row of dgRates after confirmation, with the grid in full-row
        /// selection meanwhile and back in CellOrRowHeader at the end. If the deleted row was the
        /// only one, a blank ProductRatesData replaces it so the grid never empties. Otherwise the
        /// remaining row headers are renumbered.
        /// </summary>
        private void DeleteRatesDataGridRowData()
        {
            DataGridCellInfo cellInfo = this.dgRates.CurrentCell;
            this.dgRates.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._vehicleModelMstData.RatesDataSource.Count > 0)
            {
                ProductRatesData selectedItem = this.dgRates.CurrentCell.Item as ProductRatesData;
                if (msh.MessageBox(MessageType.Prompt, "Are you sure, want to delete the  Row?", "Yes", "No"))
                {
                    if (_viewModel._vehicleModelMstData.RatesDataSource.Count == 1)
                    {
                        _viewModel._vehicleModelMstData.RatesDataSource.Remove(selectedItem);
                        _viewModel._vehicleModelMstData.RatesDataSource.Add(new ProductRatesData());
                    }
                    else
                    {
                        _viewModel._vehicleModelMstData.RatesDataSource.Remove(selectedItem);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgRates, _viewModel._vehicleModelMstData.RatesDataSource.Count);
                    }
                    this.CanAddRatesNewRow();
                    ProductRatesData lastItem = _viewModel._vehicleModelMstData.RatesDataSource[_viewModel._vehicleModelMstData.RatesDataSource.Count - 1];
                    // For example, a last row with a price list name, rate 250 and no '*' label
                    // gets a blank row appended. A last row that is already blank has no name and
                    // gets none.
                    if (!string.IsNullOrEmpty(lastItem.PriceList.Name) && lastItem.Rate > 0 && lastItem.ErrorLabel != "*")//When the text changed the last item value wont be verified,.
                    {
                        _viewModel._vehicleModelMstData.RatesDataSource.Add(new ProductRatesData());//If Last item value verified its fine for adding new row.
                    }
                    msh.MessageBox(MessageType.Prompt, "Row Deleted Successfully");
                }
            }
            this.dgRates.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.dgRates.Focus();
        }
        #endregion

        #region Taxes
        /// <summary>
        /// Scrolls the surrounding ScrollViewer by the wheel delta directly; Delta 120 at offset
        /// 300 moves the offset to 180.
        /// </summary>
        private void dgTaxes_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            this.svdgTaxes.ScrollToVerticalOffset(this.svdgTaxes.VerticalOffset - e.Delta);
            this.dgTaxes.Focus();
        }

        /// <summary>
        /// Clicking a row-number cell switches to full-row selection and selects that row's item; a
        /// non-ProductTaxesData item gives null.
        /// </summary>
        private void dgclTaxesRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.dgTaxes.SelectionUnit = DataGridSelectionUnit.FullRow;
            this.dgTaxes.SelectedItem = this.dgTaxes.CurrentCell.Item as ProductTaxesData;
        }

        /// <summary>
        /// Context menu entry for the taxes grid; delegates to DeleteTaxesDataGridRowData.
        /// </summary>
        private void DeleteTaxesMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteTaxesDataGridRowData();
        }

        /// <summary>
        /// Same pattern as the rates grid, but the swap for a blank row happens when the deleted
        /// row is the last row rather than the only one. VerifytheProductTaxes runs before the new
        /// last row is checked.
        /// </summary>
        private void DeleteTaxesDataGridRowData()
        {
            DataGridCellInfo cellInfo = this.dgTaxes.CurrentCell;
            this.dgTaxes.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._vehicleModelMstData.TaxesDataSource.Count > 0)
            {
                ProductTaxesData selectedItem = this.dgTaxes.CurrentCell.Item as ProductTaxesData;
                if (msh.MessageBox(MessageType.Prompt, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    // Compared by reference with the grid's final row.
                    ProductTaxesData lastItem = _viewModel._vehicleModelMstData.TaxesDataSource[_viewModel._vehicleModelMstData.TaxesDataSource.Count - 1];
                    if (selectedItem == lastItem)
                    {
                        _viewModel._vehicleModelMstData.TaxesDataSource.Remove(selectedItem);
                        _viewModel._vehicleModelMstData.TaxesDataSource.Add(new ProductTaxesData());
                    }
                    else
                    {
                        _viewModel._vehicleModelMstData.TaxesDataSource.Remove(selectedItem);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgTaxes, _viewModel._vehicleModelMstData.TaxesDataSource.Count);
                    }
                    this.VerifytheProductTaxes();
                    ProductTaxesData laItem = _viewModel._vehicleModelMstData.TaxesDataSource[_viewModel._vehicleModelMstData.TaxesDataSource.Count - 1];
                    // For example, TaxClass Id 3, TaxRate Id 5 and no '*' label mean the last row
                    // is filled, so a blank row is appended for new input.
                    if (laItem.TaxClass.Id > 0 && laItem.TaxRate.Id > 0 && laItem.ErrorLabel != "*")//When the text changed the last item value wont be verified,.
                    {
                        _viewModel._vehicleModelMstData.TaxesDataSource.Add(new ProductTaxesData());//If Last item value verified its fine for adding new row.
                    }
                    msh.MessageBox(MessageType.Prompt, "Row deleted successfully");
                }
            }
            this.dgTaxes.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.dgTaxes.Focus();
        }
    
        /// <summary>
        /// Colour grid version of the same deletion. Deleting the last row swaps it for a blank
        /// VehicleModelColorData, and other rows are removed with headers renumbered.
        /// VerifytheProductColor then runs, and a blank row is appended when the last row has a
        /// Color Id above zero and no '*' label.
        /// </summary>
        private void DeleteColorsDataGridRowData()
        {
            DataGridCellInfo cellInfo = this.dgColor.CurrentCell;
            this.dgColor.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._vehicleModelMstData.ColorsDataSource.Count > 0)
            {
                VehicleModelColorData selectedItem = this.dgColor.CurrentCell.Item as VehicleModelColorData;
                if (msh.MessageBox(MessageType.Prompt, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    VehicleModelColorData lastItem = _viewModel._vehicleModelMstData.ColorsDataSource[_viewModel._vehicleModelMstData.ColorsDataSource.Count - 1];
                    if (selectedItem == lastItem)
                    {
                        _viewModel._vehicleModelMstData.ColorsDataSource.Remove(selectedItem);
                        _viewModel._vehicleModelMstData.ColorsDataSource.Add(new VehicleModelColorData());
                    }
                    else
                    {
                        _viewModel._vehicleModelMstData.ColorsDataSource.Remove(selectedItem);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgColor, _viewModel._vehicleModelMstData.ColorsDataSource.Count);
                    }
                    this.VerifytheProductColor();
                    VehicleModelColorData laItem = _viewModel._vehicleModelMstData.ColorsDataSource[_viewModel._vehicleModelMstData.ColorsDataSource.Count - 1];
                    if (laItem.Color.Id > 0 && laItem.ErrorLabel != "*")//When the text changed the last item value wont be verified,.
                    {
                        _viewModel._vehicleModelMstData.ColorsDataSource.Add(new VehicleModelColorData());//If Last item value verified its fine for adding new row.
                    }
                    msh.MessageBox(MessageType.Prompt, "Row deleted successfully");
                }
            }
            this.dgColor.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.dgColor.Focus();
        }
        #endregion
        #endregion

        #region Dg Color
        /// <summary>
        /// Same wheel handling as the taxes grid: the ScrollViewer offset moves by the wheel delta,
        /// then focus returns to the grid.
        /// </summary>
        private void dgColor_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            this.svdgColor.ScrollToVerticalOffset(this.svdgColor.VerticalOffset - e.Delta);
            this.dgColor.Focus();
        }

        /// <summary>
        /// Selects the whole row of the clicked row-number cell; a non-VehicleModelColorData item
        /// gives null.
        /// </summary>
        private void dgclColorRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.dgColor.SelectionUnit = DataGridSelectionUnit.FullRow;
            this.dgColor.SelectedItem = this.dgColor.CurrentCell.Item as VehicleModelColorData;
        }

        /// <summary>
        /// Context menu entry for the colour grid; delegates to DeleteColorsDataGridRowData.
        /// </summary>
        private void DeleteColorMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteColorsDataGridRowData();
        }
        #endregion
    }
}
