/*
 * Manages seven scheme data grids on this user control and the form's save and clear actions, with
 * each grid bound to its own view-model collection of InfinitySchemesData. For each grid, an
 * insert method puts a blank row above the selected row. A matching delete method removes the
 * current row when a yes/no MessageBox call returns true, then keeps a blank entry row at the
 * bottom. Product combo text input picks a master type from the normal scheme's property type.
 * SaveProcess calls SaveMechanism only when some collection holds more than one row, and
 * ClearProcess resets every collection to one blank row, the state SaveProcess treats as empty.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace ZendaVan.InfinitySchemes
{
    /// <summary>
    /// Interaction logic for InfinitySchemesNewUC.xaml
    /// </summary>
    public partial class InfinitySchemesNewUC : UserControl
    {
        #region Normal Scheme Qty GridViewEvents

        //event for PreviewTextInput
        private void comboNSFRDProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            //Checking the free product type(For scheme qty based on BaseQty
            if (_viewModel._normalSchemesData.SchemePropertyType != null
                && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.ItemwiseSchemeQtyBasedBaseQty)))
                ch.MasterComboBoxPreviewTextInputNewForAuto(LandevelEnums.MstTypeId.ItemMasterItem, (sender as ComboBox), e, _viewModel.NSFRDProductList, LandevelEnums.MasterType.Product);

            else if (_viewModel._normalSchemesData.SchemePropertyType != null
                && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.ItemwiseSchemeBillQty)))
                ch.MasterComboBoxPreviewTextInputNewForAuto(LandevelEnums.MstTypeId.ItemMasterItemWithStock,
                    (sender as ComboBox), e, _viewModel.NSFRDProductList, LandevelEnums.MasterType.Product);

            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(LandevelEnums.MstTypeId.ItemMasterItemAndService, (sender as ComboBox), e, _viewModel.NSFRDProductList, LandevelEnums.MasterType.Product);
        }



        //Grid Row Insert
        private void NSQtyInsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The action applies to the row of the grid's CurrentCell, not to whatever was
            // selected before; the next lines turn that cell's row into the selection.
            DataGridCellInfo currentCell = dgNSQty.CurrentCell;

            // FullRow is set before SelectedItem is assigned, so the selection becomes a whole row
            // whose position can be read from SelectedIndex below.
            dgNSQty.SelectionUnit = DataGridSelectionUnit.FullRow;
            // If the current cell's item is not an InfinitySchemesData, the cast gives null,
            // SelectedItem becomes null and SelectedIndex reads -1, so nothing is inserted.
            dgNSQty.SelectedItem = dgNSQty.CurrentCell.Item as InfinitySchemesData;
            // An empty collection has no row to insert above, so the insert is skipped.
            if (_viewModel._normalSchemesQtyDataSource.Count > 0)
            {
                // The position of the row selected on the line above, counted from 0.
                int selectedRowIndex = dgNSQty.SelectedIndex;
                // A negative index means no row is selected; the empty branch leaves the
                // collection unchanged.
                if (selectedRowIndex < 0)
                { }
                else
                {
                    // Inserting at the selected index puts the blank row above the selected one;
                    // for example, rows A, B, C with B selected (index 1) become A, blank, B, C.
                    _viewModel._normalSchemesQtyDataSource.Insert(selectedRowIndex, new InfinitySchemesData(_viewModel));

                    // The helper that deletes also use is given the new count, so the row headers
                    // follow the rows that shifted down.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSQty, _viewModel._normalSchemesQtyDataSource.Count);
                }
            }
        }

        //Delete a Row
        private void DeleteNSQtyDataGridRowData()
        {
            // As in the insert methods, the row to act on comes from CurrentCell.
            DataGridCellInfo currentCell = dgNSQty.CurrentCell;

            // FullRow selection lasts only for this delete; the end of the method puts
            // CellOrRowHeader back on every path.
            dgNSQty.SelectionUnit = DataGridSelectionUnit.FullRow;

            //Grid row remove
            if (_viewModel._normalSchemesQtyDataSource.Count > 0)
            {
                // Read before the MessageBox call, so the row chosen is the one that was current
                // when delete was requested.
                var rowItem = dgNSQty.CurrentCell.Item as InfinitySchemesData;

                // Nothing is removed and no blank row is added unless this yes/no MessageBox call
                // returns true.
                if (msh.MessageBox(LandevelEnums.MessageType.MsgBoxInfo, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // Taken before removal, so it is the row that was last before this delete; the
                    // Count check above guarantees index Count - 1 is at least 0.
                    var LastItem = _viewModel._normalSchemesQtyDataSource[_viewModel._normalSchemesQtyDataSource.Count - 1];

                    // Removing the last row moves no other row, so only this branch skips the
                    // header refresh; removing an earlier row shifts every row after it up by one.
                    if (rowItem == LastItem)
                    {
                        // The trailing row is removed, and the remaining rows keep their positions
                        // and headers.
                        _viewModel._normalSchemesQtyDataSource.Remove(rowItem);
                    }
                    else
                    {
                        // A middle row is removed here; for example, deleting B from A, B, C
                        // leaves A, C, with C moved from index 2 to 1.
                        _viewModel._normalSchemesQtyDataSource.Remove(rowItem);
                        //Refreshing Row Header Index
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSQty, _viewModel._normalSchemesQtyDataSource.Count);
                    }

                    // Deleting the only row leaves the collection empty; item is then null and the
                    // grid gets its blank entry row back below.
                    var item = _viewModel._normalSchemesQtyDataSource.LastOrDefault();

                    // Re-adds a blank entry row when the grid is empty or the new last row is
                    // complete (product name, Qty and FreeQty all set), so the grid keeps one
                    // empty row at the bottom for typing.
                    if (item == null || (!string.IsNullOrEmpty(item.Product.Name) && item.Qty > 0 && item.FreeQty > 0))
                    {
                        // Example: rows B (Product named, Qty 5, FreeQty 1) and blank; deleting
                        // the blank makes B last, B passes the test, and a new blank row is added.
                        // Had B's FreeQty been 0, no row would be added.
                        _viewModel._normalSchemesQtyDataSource.Add(new InfinitySchemesData(_viewModel));
                    }

                    // Runs on every confirmed delete, after the blank-row check.
                    msh.MessageBox(LandevelEnums.MessageType.MsgBoxInfo, "Row deleted successfully.");
                }
            }
            // Restored even when the collection was empty or the MessageBox call returned false.
            dgNSQty.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            // Focus returns to the grid after any MessageBox calls, so keyboard entry can continue
            // there.
            dgNSQty.Focus();
        }

        #endregion

        #region Normal Scheme Discount GridViewEvents


        //Grid Row Insert
        private void NSDiscountInsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Same insert flow as the quantity grid, applied to dgNSDiscount and its discount
            // collection.
            DataGridCellInfo currentCell = dgNSDiscount.CurrentCell;

            dgNSDiscount.SelectionUnit = DataGridSelectionUnit.FullRow;
            // A failed cast leaves SelectedIndex at -1 below, and the insert is skipped.
            dgNSDiscount.SelectedItem = dgNSDiscount.CurrentCell.Item as InfinitySchemesData;
            if (_viewModel._normalSchemesDiscountDataSource.Count > 0)
            {
                int selectedRowIndex = dgNSDiscount.SelectedIndex;
                // With no selected row nothing is inserted.
                if (selectedRowIndex < 0)
                { }
                else
                {
                    // The blank row goes above the selected row, pushing that row and all rows
                    // after it down by one.
                    _viewModel._normalSchemesDiscountDataSource.Insert(selectedRowIndex, new InfinitySchemesData(_viewModel));

                    // The row headers are refreshed with the count that includes the new row.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSDiscount, _viewModel._normalSchemesDiscountDataSource.Count);
                }
            }
        }


        //Delete a Row
        private void DeleteNSDiscountDataGridRowData()
        {
            DataGridCellInfo currentCell = dgNSDiscount.CurrentCell;

            // Held at FullRow only until the end of this method.
            dgNSDiscount.SelectionUnit = DataGridSelectionUnit.FullRow;

            //Grid row remove
            if (_viewModel._normalSchemesDiscountDataSource.Count > 0)
            {
                var rowItem = dgNSDiscount.CurrentCell.Item as InfinitySchemesData;

                // The delete path runs only when this MessageBox call returns true.
                if (msh.MessageBox(LandevelEnums.MessageType.MsgBoxInfo, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // The last row before removal is captured so the code can tell whether the
                    // deleted row was the trailing one.
                    var LastItem = _viewModel._normalSchemesDiscountDataSource[_viewModel._normalSchemesDiscountDataSource.Count - 1];

                    // Deleting the trailing row needs no header refresh, because no remaining row
                    // changes position.
                    if (rowItem == LastItem)
                    {
                        _viewModel._normalSchemesDiscountDataSource.Remove(rowItem);
                    }
                    else
                    {
                        _viewModel._normalSchemesDiscountDataSource.Remove(rowItem);
                        //Refreshing Row Header Index
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSDiscount, _viewModel._normalSchemesDiscountDataSource.Count);
                    }

                    // As in the other grids, an emptied grid gets one blank row back. Otherwise the
                    // blank row is re-added here only when Qty and DiscPercentage are both greater
                    // than zero.
                    var item = _viewModel._normalSchemesDiscountDataSource.LastOrDefault();

                    // Example: a last row with a Product name, Qty 10 and DiscPercentage 0 fails
                    // the test, so no blank row is added; with DiscPercentage 5 it passes and one
                    // blank row follows. If the deleted row was not last, the last row is still
                    // the blank one with an empty name, so no second blank row appears.
                    if (item == null || (!string.IsNullOrEmpty(item.Product.Name) && item.Qty > 0 && item.DiscPercentage > 0))
                    {
                        _viewModel._normalSchemesDiscountDataSource.Add(new InfinitySchemesData(_viewModel));
                    }

                    msh.MessageBox(LandevelEnums.MessageType.MsgBoxInfo, "Row deleted successfully.");
                }
            }
            // Cell selection is restored whether or not anything was deleted.
            dgNSDiscount.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgNSDiscount.Focus();
        }

        #endregion

        #region Normal Scheme Qty Base GridViewEvents


        //Grid Row Insert
        private void NSQtyBaseInsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo currentCell = dgNSQtyBase.CurrentCell;

            dgNSQtyBase.SelectionUnit = DataGridSelectionUnit.FullRow;
            // The current cell's row becomes the selected row, whose index decides where the blank
            // row goes.
            dgNSQtyBase.SelectedItem = dgNSQtyBase.CurrentCell.Item as InfinitySchemesData;
            if (_viewModel._normalSchemesQtyBaseDataSource.Count > 0)
            {
                int selectedRowIndex = dgNSQtyBase.SelectedIndex;
                // A negative SelectedIndex means there is no row to insert above.
                if (selectedRowIndex < 0) { }
                else
                {
                    // The base-quantity collection gets a blank row at the selected position.
                    _viewModel._normalSchemesQtyBaseDataSource.Insert(selectedRowIndex, new InfinitySchemesData(_viewModel));

                    // The headers are refreshed after the insert.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSQtyBase, _viewModel._normalSchemesQtyBaseDataSource.Count);
                }
            }
        }


        //Delete a Row
        private void DeleteNSQtyBaseDiscountDataGridRowData()
        {
            DataGridCellInfo currentCell = dgNSQtyBase.CurrentCell;

            dgNSQtyBase.SelectionUnit = DataGridSelectionUnit.FullRow;

            //Grid row remove
            if (_viewModel._normalSchemesQtyBaseDataSource.Count > 0)
            {
                // The item under the current cell is the row this delete targets.
                var rowItem = dgNSQtyBase.CurrentCell.Item as InfinitySchemesData;

                // The rest of this block runs only when the MessageBox call returns true.
                if (msh.MessageBox(LandevelEnums.MessageType.MsgBoxInfo, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    var LastItem = _viewModel._normalSchemesQtyBaseDataSource[_viewModel._normalSchemesQtyBaseDataSource.Count - 1];

                    // A trailing-row delete skips the header refresh; any other delete refreshes
                    // it.
                    if (rowItem == LastItem)
                    {
                        _viewModel._normalSchemesQtyBaseDataSource.Remove(rowItem);
                    }
                    else
                    {
                        _viewModel._normalSchemesQtyBaseDataSource.Remove(rowItem);
                        //Refreshing Row Header Index
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSQtyBase, _viewModel._normalSchemesQtyBaseDataSource.Count);
                    }

                    // A grid emptied by the delete gets one blank row back below.
                    var item = _viewModel._normalSchemesQtyBaseDataSource.LastOrDefault();

                    // This grid checks DiscPercentage, like the discount grid, rather than
                    // FreeQty; a last row with Qty 4 and FreeQty 2 but DiscPercentage 0 gets no
                    // blank row after it.
                    if (item == null || (!string.IsNullOrEmpty(item.Product.Name) && item.Qty > 0 && item.DiscPercentage > 0))
                    {
                        _viewModel._normalSchemesQtyBaseDataSource.Add(new InfinitySchemesData(_viewModel));
                    }

                    msh.MessageBox(LandevelEnums.MessageType.MsgBoxInfo, "Row deleted successfully.");
                }
            }
            // The selection unit set at the start of the method is undone here.
            dgNSQtyBase.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgNSQtyBase.Focus();
        }

        #endregion

        #region Bill Scheme GridViewEvents


        //Grid Row Insert
        private void BSDiscountInsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo currentCell = dgBSDiscount.CurrentCell;

            dgBSDiscount.SelectionUnit = DataGridSelectionUnit.FullRow;
            // FullRow is already set, so the bill grid can take the whole row under the current
            // cell as its selection.
            dgBSDiscount.SelectedItem = dgBSDiscount.CurrentCell.Item as InfinitySchemesData;
            if (_viewModel._billSchemesDataSource.Count > 0)
            {
                int selectedRowIndex = dgBSDiscount.SelectedIndex;
                // Nothing is inserted without a selected row.
                if (selectedRowIndex < 0) { }
                else
                {
                    // The bill collection gets a blank row above the selected one.
                    _viewModel._billSchemesDataSource.Insert(selectedRowIndex, new InfinitySchemesData(_viewModel));

                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBSDiscount, _viewModel._billSchemesDataSource.Count);
                }
            }
        }


        //Delete a Row
        private void DeleteBSDiscountDataGridRowData()
        {
            DataGridCellInfo currentCell = dgBSDiscount.CurrentCell;

            dgBSDiscount.SelectionUnit = DataGridSelectionUnit.FullRow;

            //Grid row remove
            if (_viewModel._billSchemesDataSource.Count > 0)
            {
                // The bill row to delete comes from the current cell.
                var rowItem = dgBSDiscount.CurrentCell.Item as InfinitySchemesData;

                if (msh.MessageBox(LandevelEnums.MessageType.MsgBoxInfo, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // Captured before removal, to compare against the row being deleted.
                    var LastItem = _viewModel._billSchemesDataSource[_viewModel._billSchemesDataSource.Count - 1];

                    if (rowItem == LastItem)
                    {
                        _viewModel._billSchemesDataSource.Remove(rowItem);
                    }
                    else
                    {
                        _viewModel._billSchemesDataSource.Remove(rowItem);
                        //Refreshing Row Header Index
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBSDiscount, _viewModel._billSchemesDataSource.Count);
                    }

                    // A grid emptied by the delete gets one blank row back below.
                    var item = _viewModel._billSchemesDataSource.LastOrDefault();

                    // Bill rows count as complete on Discount, not on DiscPercentage or FreeQty;
                    // for example, Qty 2 with Discount 50 passes, and Discount 0 does not.
                    if (item == null || (!string.IsNullOrEmpty(item.Product.Name) && item.Qty > 0 && item.Discount > 0))
                    {
                        _viewModel._billSchemesDataSource.Add(new InfinitySchemesData(_viewModel));
                    }

                    msh.MessageBox(LandevelEnums.MessageType.MsgBoxInfo, "Row deleted successfully.");
                }
            }
            // The bill grid returns to cell selection and gets focus back.
            dgBSDiscount.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgBSDiscount.Focus();
        }

        #endregion

        #region Combo Scheme GridViewEvents


        //Insert MenuItem Click
        private void CSQtyInsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo currentCell = dgCSDiscount.CurrentCell;

            dgCSDiscount.SelectionUnit = DataGridSelectionUnit.FullRow;
            // The combo grid selects the current cell's row before reading its index.
            dgCSDiscount.SelectedItem = dgCSDiscount.CurrentCell.Item as InfinitySchemesData;
            if (_viewModel._comboSchemesDataSource.Count > 0)
            {
                int selectedRowIndex = dgCSDiscount.SelectedIndex;
                if (selectedRowIndex < 0) { }
                else
                {
                    // The blank combo row goes above the selected row, and the headers are
                    // refreshed straight after.
                    _viewModel._comboSchemesDataSource.Insert(selectedRowIndex, new InfinitySchemesData(_viewModel));
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgCSDiscount, _viewModel._comboSchemesDataSource.Count);
                }
            }
        }


        //Delete a Row
        private void DeleteCSDiscountDataGridRowData()
        {
            DataGridCellInfo currentCell = dgCSDiscount.CurrentCell;

            dgCSDiscount.SelectionUnit = DataGridSelectionUnit.FullRow;

            //Grid row remove
            if (_viewModel._comboSchemesDataSource.Count > 0)
            {
                // The combo row to delete is read before the MessageBox call.
                var rowItem = dgCSDiscount.CurrentCell.Item as InfinitySchemesData;

                if (msh.MessageBox(LandevelEnums.MessageType.MsgBoxInfo, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    var LastItem = _viewModel._comboSchemesDataSource[_viewModel._comboSchemesDataSource.Count - 1];

                    // Only a non-trailing delete refreshes the combo grid's headers.
                    if (rowItem == LastItem)
                    {
                        _viewModel._comboSchemesDataSource.Remove(rowItem);
                    }
                    else
                    {
                        _viewModel._comboSchemesDataSource.Remove(rowItem);
                        //Refreshing Row Header Index
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgCSDiscount, _viewModel._comboSchemesDataSource.Count);
                    }

                    // A grid emptied by the delete gets one blank row back below.
                    var item = _viewModel._comboSchemesDataSource.LastOrDefault();

                    // Combo rows use the same Discount test as the bill grid.
                    if (item == null || (!string.IsNullOrEmpty(item.Product.Name) && item.Qty > 0 && item.Discount > 0))
                    {
                        _viewModel._comboSchemesDataSource.Add(new InfinitySchemesData(_viewModel));
                    }

                    msh.MessageBox(LandevelEnums.MessageType.MsgBoxInfo, "Row deleted successfully.");
                }
            }
            // Cell selection is restored on every path through this method.
            dgCSDiscount.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgCSDiscount.Focus();
        }

        #endregion

        #region Normal Scheme LMRP GridViewEvents




        //Grid Row Insert
        private void InsertNSLMRPDDataGridRowData()
        {
            DataGridCellInfo currentCell = dgNSLMRPD.CurrentCell;

            dgNSLMRPD.SelectionUnit = DataGridSelectionUnit.FullRow;
            // The LMRP grid follows the same selection steps as the event-driven insert handlers.
            dgNSLMRPD.SelectedItem = dgNSLMRPD.CurrentCell.Item as InfinitySchemesData;
            if (_viewModel._normalSchemesLMRPDataSource.Count > 0)
            {
                int selectedRowIndex = dgNSLMRPD.SelectedIndex;
                // Nothing is inserted when no row is selected.
                if (selectedRowIndex < 0) { }
                else
                {
                    // The blank LMRP row is inserted at the selected index, above that row.
                    _viewModel._normalSchemesLMRPDataSource.Insert(selectedRowIndex, new InfinitySchemesData(_viewModel));

                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSLMRPD, _viewModel._normalSchemesLMRPDataSource.Count);
                }
            }
        }

        //Delete a Row
        private void DeleteNSLMRPDDataGridRowData()
        {
            DataGridCellInfo currentCell = dgNSLMRPD.CurrentCell;

            dgNSLMRPD.SelectionUnit = DataGridSelectionUnit.FullRow;

            //Grid row remove
            if (_viewModel._normalSchemesLMRPDataSource.Count > 0)
            {
                // The LMRP row to delete is taken from the current cell.
                var rowItem = dgNSLMRPD.CurrentCell.Item as InfinitySchemesData;

                if (msh.MessageBox(LandevelEnums.MessageType.MsgBoxInfo, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    var LastItem = _viewModel._normalSchemesLMRPDataSource[_viewModel._normalSchemesLMRPDataSource.Count - 1];

                    // A trailing-row delete skips the header refresh.
                    if (rowItem == LastItem)
                    {
                        _viewModel._normalSchemesLMRPDataSource.Remove(rowItem);
                    }
                    else
                    {
                        _viewModel._normalSchemesLMRPDataSource.Remove(rowItem);
                        //Refreshing Row Header Index
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSLMRPD, _viewModel._normalSchemesLMRPDataSource.Count);
                    }

                    // A grid emptied by the delete gets one blank row back below.
                    var item = _viewModel._normalSchemesLMRPDataSource.LastOrDefault();

                    // LMRP rows are judged on FreeQty, as in the quantity grid.
                    if (item == null || (!string.IsNullOrEmpty(item.Product.Name) && item.Qty > 0 && item.FreeQty > 0))
                    {
                        _viewModel._normalSchemesLMRPDataSource.Add(new InfinitySchemesData(_viewModel));
                    }

                    msh.MessageBox(LandevelEnums.MessageType.MsgBoxInfo, "Row deleted successfully.");
                }
            }
            // The LMRP grid returns to cell selection.
            dgNSLMRPD.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgNSLMRPD.Focus();
        }

        #endregion

        #region Normal Scheme FR GridViewEvents




        //Grid Row Insert
        private void InsertNSFRDDataGridRowData()
        {
            DataGridCellInfo currentCell = dgNSFRD.CurrentCell;

            dgNSFRD.SelectionUnit = DataGridSelectionUnit.FullRow;
            // The FR grid selects the current cell's row so its index can be read.
            dgNSFRD.SelectedItem = dgNSFRD.CurrentCell.Item as InfinitySchemesData;
            if (_viewModel._normalSchemesFRDataSource.Count > 0)
            {
                int selectedRowIndex = dgNSFRD.SelectedIndex;
                if (selectedRowIndex < 0) { }
                else
                {
                    // The blank FR row goes above the selected row.
                    _viewModel._normalSchemesFRDataSource.Insert(selectedRowIndex, new InfinitySchemesData(_viewModel));

                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSFRD, _viewModel._normalSchemesFRDataSource.Count);
                }
            }
        }

        //Delete a Row
        private void DeleteNSFRDDataGridRowData()
        {
            DataGridCellInfo currentCell = dgNSFRD.CurrentCell;

            dgNSFRD.SelectionUnit = DataGridSelectionUnit.FullRow;

            //Grid row remove
            if (_viewModel._normalSchemesFRDataSource.Count > 0)
            {
                // The FR row to delete comes from the current cell.
                var rowItem = dgNSFRD.CurrentCell.Item as InfinitySchemesData;

                if (msh.MessageBox(LandevelEnums.MessageType.MsgBoxInfo, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    var LastItem = _viewModel._normalSchemesFRDataSource[_viewModel._normalSchemesFRDataSource.Count - 1];

                    // Only a non-trailing delete refreshes the FR grid's headers.
                    if (rowItem == LastItem)
                    {
                        _viewModel._normalSchemesFRDataSource.Remove(rowItem);
                    }
                    else
                    {
                        _viewModel._normalSchemesFRDataSource.Remove(rowItem);
                        //Refreshing Row Header Index
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSFRD, _viewModel._normalSchemesFRDataSource.Count);
                    }

                    // A grid emptied by the delete gets one blank row back below.
                    var item = _viewModel._normalSchemesFRDataSource.LastOrDefault();

                    // FR rows are judged on FreeQty; Qty 3 with FreeQty 0 fails, so no blank row
                    // is added after such a row.
                    if (item == null || (!string.IsNullOrEmpty(item.Product.Name) && item.Qty > 0 && item.FreeQty > 0))
                    {
                        _viewModel._normalSchemesFRDataSource.Add(new InfinitySchemesData(_viewModel));
                    }

                    msh.MessageBox(LandevelEnums.MessageType.MsgBoxInfo, "Row deleted successfully.");
                }
            }
            // The FR grid returns to cell selection and gets focus back.
            dgNSFRD.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgNSFRD.Focus();
        }

        #endregion

        #region Events for BtnSave and BtnClear Actions

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Every Save click goes through the empty-form check in SaveProcess.
            SaveProcess();
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // Delegates the whole reset to ClearProcess.
            ClearProcess();
        }

        #endregion

        #region Methods for Save and Clear

        //SaveScheme
        private void SaveProcess()
        {
            // Count 1 is the single blank row each grid keeps, so this is true only when all seven
            // grids hold at most that row. Counts of 1 everywhere show the message, while a
            // quantity grid with one filled row plus its blank row (count 2) lets the save run.
            // Only counts are compared; row contents are not checked.
            if (_viewModel._normalSchemesQtyDataSource.Count <= 1 && _viewModel._normalSchemesDiscountDataSource.Count <= 1 && _viewModel._normalSchemesQtyBaseDataSource.Count <= 1
            && _viewModel._comboSchemesDataSource.Count <= 1 && _viewModel._billSchemesDataSource.Count <= 1 && _viewModel._normalSchemesLMRPDataSource.Count <= 1
            && _viewModel._normalSchemesFRDataSource.Count <= 1)
                msh.MessageBox(LandevelEnums.MessageType.MsgBoxInfo, "Please enter atleast one scheme.");

            else
            {
                // Reached when at least one collection has two or more rows.
                SaveMechanism();
            }
        }

        //Clear All, Except SchemeName...
        private void ClearProcess()
        {
            // The normal scheme's from and to dates are both set to the current moment, so the
            // range starts and ends at the same instant.
            _viewModel._normalSchemesData.FromDate = DateTime.Now;
            _viewModel._normalSchemesData.ToDate = DateTime.Now;

            //Normal Scheme
            AssignNormalQtyScheme();

            //Combo Scheme
            _viewModel._comboSchemesData.FromDate = DateTime.Now;
            // The combo scheme's dates are reset the same way.
            _viewModel._comboSchemesData.ToDate = DateTime.Now;

            //Bill Scheme
            _viewModel._billSchemesData.FromDate = DateTime.Now;
            // The bill scheme's dates are reset the same way.
            _viewModel._billSchemesData.ToDate = DateTime.Now;

            // Each collection is cleared and given exactly one blank row, leaving count 1, which
            // SaveProcess reads as no scheme entered and which gives each grid its entry row
            // again.
            _viewModel._normalSchemesQtyDataSource.Clear();
            _viewModel._normalSchemesQtyDataSource.Add(new InfinitySchemesData(_viewModel));

            // The same reset is applied to the discount collection.
            _viewModel._normalSchemesDiscountDataSource.Clear();
            _viewModel._normalSchemesDiscountDataSource.Add(new InfinitySchemesData(_viewModel));

            // The same reset is applied to the base-quantity collection.
            _viewModel._normalSchemesQtyBaseDataSource.Clear();
            _viewModel._normalSchemesQtyBaseDataSource.Add(new InfinitySchemesData(_viewModel));

            // The same reset is applied to the LMRP collection.
            _viewModel._normalSchemesLMRPDataSource.Clear();
            _viewModel._normalSchemesLMRPDataSource.Add(new InfinitySchemesData(_viewModel));

            // The same reset is applied to the FR collection.
            _viewModel._normalSchemesFRDataSource.Clear();
            _viewModel._normalSchemesFRDataSource.Add(new InfinitySchemesData(_viewModel));

            // The same reset is applied to the combo collection.
            _viewModel._comboSchemesDataSource.Clear();
            _viewModel._comboSchemesDataSource.Add(new InfinitySchemesData(_viewModel));

            // The same reset is applied to the bill collection.
            _viewModel._billSchemesDataSource.Clear();
            _viewModel._billSchemesDataSource.Add(new InfinitySchemesData(_viewModel));

            // The header barcode is emptied, and voucherEditXEle is set to null along with it.
            _viewModel._headerData.Barcode = string.Empty;
            voucherEditXEle = null;

            // SelectAll is set back to 1 on all three scheme data objects.
            _viewModel._normalSchemesData.SelectAll = 1;
            _viewModel._comboSchemesData.SelectAll = 1;
            _viewModel._billSchemesData.SelectAll = 1;

            // Branch selections are emptied in place; the list objects are cleared, not replaced,
            // so anything bound to them keeps the same instances.
            _viewModel._normalSchemesData.selectedBranchList.Clear();
            _viewModel._comboSchemesData.selectedCSBranchList.Clear();
            _viewModel._billSchemesData.selectedBSBranchList.Clear();
        }

        #endregion

    }
}
