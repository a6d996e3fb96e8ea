/*
 * Row-menu and selection handlers for the scheme grids of SchemesAndOffersUC, plus the product
 * combo used for NSFRD rows. Six grids (dgNSQty, dgNSDiscount, dgNSQtyBase, dgBSDiscount,
 * dgCSDiscount, dgNSLMRPD) each pair with one view-model collection and follow one pattern. A
 * left-click on a cell switches the grid to full-row selection and selects that row. Insert places
 * a new SchemesAndOffersData at the selected index. Delete asks for confirmation, removes the
 * current row, may append a fresh row, then restores cell selection and focus. The combo handlers
 * choose Consignment, Product or FreeProduct from the scheme property type in
 * _viewModel._normalSchemesData and pass that choice to ch along with NSFRDProductList.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Documents;
using DevExpress.Xpf.Grid;
using DevExpress.Data;


using TalleTor;
using TalleTor.Helpers;
using TalleTor.Constants;
using PrivoLia.SchemesAndOffers;
#region Control_Factory
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
#endregion

namespace RalbeFen
{
    public partial class SchemesAndOffersUC
    {
        #region === ModuleEvents ===

        /// <summary>
        /// Runs when the product combo inside an NSFRD row loads. It focuses the combo and works
        /// out the starting list for the row bound through DataContext. If the DataContext is not a
        /// SchemesAndOffersData, nothing beyond the focus happens.
        /// </summary>
        private void comboNSFRDProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboProduct = (sender as ComboBox);

            if (comboProduct != null)
            {
                // Focus is set before the list is built, so the combo is already the keyboard
                // target when typing starts in the row.
                comboProduct.Focus();

                SchemesAndOffersData soDataObj = comboProduct.DataContext as SchemesAndOffersData;

                if (soDataObj != null)
                {
                    // Stays empty when the row already has a product (Id not 0), so in that case
                    // ch receives an empty filtered list together with the current product.
                    List<CommonMstData> filteredProductList = new List<CommonMstData>();  // === Filtered Product List For Manual ==='

                    // Only a row with no product yet (Id 0) gets a database list. For example, a
                    // new row in an External scheme gets the Consignment list, while a row that
                    // already holds a product skips the fetch.
                    if (soDataObj.Product.Id == 0)
                    {
                        // The property type picks the master type: External maps to Consignment,
                        // Internal maps to Product, and anything else, including a null property
                        // type, maps to FreeProduct. The key-down and text-input handlers below
                        // use the same mapping, so all three must change together.
                        if (_viewModel._normalSchemesData.SchemePropertyType != null
                            && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.External)))
                        {
                            filteredProductList = lh.GetTop50MastersFromDataBase(
                                                  TalleTor.LandevelEnums.MstTypeId.Consignment,
                                                  TalleTor.LandevelEnums.MasterType.Auto);
                        }
                        else if (_viewModel._normalSchemesData.SchemePropertyType != null
                            && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Internal)))
                        {
                            filteredProductList = lh.GetTop50MastersFromDataBase(
                                            TalleTor.LandevelEnums.MstTypeId.Product,
                                            TalleTor.LandevelEnums.MasterType.Auto);
                        }
                        else
                        {
                            // This fallback also covers the case where SchemePropertyType is null,
                            // because both earlier tests require it to be non-null.
                            filteredProductList = lh.GetTop50MastersFromDataBase(
                                            TalleTor.LandevelEnums.MstTypeId.FreeProduct,
                                            TalleTor.LandevelEnums.MasterType.Auto);
                        }
                    }

                    // Passes the combo, the row's current product, the shared NSFRDProductList and
                    // the filtered list chosen above to ch. The filtered list is empty when the
                    // row already had a product.
                    ch.GetMastersListInMasterLoadedEventForAllTypes(
                                comboProduct,
                                soDataObj.Product,
                                _viewModel.NSFRDProductList,
                                filteredProductList);
                }
            }
        }

        /// <summary>
        /// Key handling for the NSFRD product combo. It uses the same property-type mapping as the
        /// Loaded handler and always passes MasterType.Auto and a trailing 0. If the sender is not
        /// a ComboBox, a null combo is passed on.
        /// </summary>
        private void comboNSFRDProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The External test comes first; Internal is tested second, and everything else falls
            // through to FreeProduct.
            if (_viewModel._normalSchemesData.SchemePropertyType != null
                && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.External)))
            {
                ch.ComboMastersPreviewKeyDownForAuto(
                                TalleTor.LandevelEnums.MstTypeId.Consignment,
                                sender as ComboBox, e, _viewModel.NSFRDProductList,
                                TalleTor.LandevelEnums.MasterType.Auto, 0);
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null
                && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Internal)))
            {
                ch.ComboMastersPreviewKeyDownForAuto(
                                TalleTor.LandevelEnums.MstTypeId.Product,
                                sender as ComboBox, e, _viewModel.NSFRDProductList,
                                TalleTor.LandevelEnums.MasterType.Auto, 0);
            }
            else
            {
                // This branch is reached when SchemePropertyType is null or is neither External
                // nor Internal.
                ch.ComboMastersPreviewKeyDownForAuto(
                                TalleTor.LandevelEnums.MstTypeId.FreeProduct,
                                sender as ComboBox, e, _viewModel.NSFRDProductList,
                                TalleTor.LandevelEnums.MasterType.Auto, 0);
            }
        }

        /// <summary>
        /// Typed-text handling for the NSFRD product combo. It mirrors the key-down handler branch
        /// for branch, with the same master type per property type, the same NSFRDProductList and
        /// the same Auto and 0 arguments.
        /// </summary>
        private void comboNSFRDProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null
                && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.External)))
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(
                                TalleTor.LandevelEnums.MstTypeId.Consignment,
                                sender as ComboBox, e, _viewModel.NSFRDProductList,
                                TalleTor.LandevelEnums.MasterType.Auto, 0);
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null
                 && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Internal)))
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(
                                TalleTor.LandevelEnums.MstTypeId.Product,
                                sender as ComboBox, e, _viewModel.NSFRDProductList,
                                TalleTor.LandevelEnums.MasterType.Auto, 0);
            }
            else
            {
                // Same fallback as the key-down handler, so a scheme with no property type
                // searches FreeProduct masters.
                ch.MasterComboBoxPreviewTextInputNewForAuto(
                                TalleTor.LandevelEnums.MstTypeId.FreeProduct,
                                sender as ComboBox, e, _viewModel.NSFRDProductList,
                                TalleTor.LandevelEnums.MasterType.Auto, 0);
            }
        }

        /// <summary>
        /// Turns a cell click into a whole-row selection, so the row menu acts on the clicked row.
        /// </summary>
        private void dgclNSQty_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgNSQty.SelectionUnit = DataGridSelectionUnit.FullRow;
            // The switch to FullRow above has to come first: with cell-level selection, assigning
            // SelectedItem would not select the row. If the current item is not a
            // SchemesAndOffersData (for example, the grid's new-item placeholder), the cast yields
            // null and the selection is cleared.
            dgNSQty.SelectedItem = dgNSQty.CurrentCell.Item as SchemesAndOffersData;
        }

        /// <summary>
        /// Delete menu entry for the quantity grid; all the work is in DeleteNSQtyDataGridRowData.
        /// </summary>
        private void NSQtyDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteNSQtyDataGridRowData();
        }

        /// <summary>
        /// Removes the current row of dgNSQty after a yes/no prompt and then may append a fresh row
        /// (see the check after the removal). Whether or not anything is deleted, the grid is
        /// returned to CellOrRowHeader selection and refocused.
        /// </summary>
        private void DeleteNSQtyDataGridRowData()
        {
            var cell = dgNSQty.CurrentCell;  // === cell item ===

            // The grid is switched to row selection for the duration of the operation and switched
            // back at the end of the method.
            dgNSQty.SelectionUnit = DataGridSelectionUnit.FullRow;

            // This guard is needed because the last-row lookup below indexes at Count - 1, which
            // would throw on an empty collection. With zero rows, the method goes straight to
            // restoring selection and focus.
            if (_viewModel._normalSchemesQtyDataSource.Count > 0)
            {
                SchemesAndOffersData rowItem = dgNSQty.CurrentCell.Item as SchemesAndOffersData;

                // The row is removed only when the prompt returns true, which the Yes/No labels
                // tie to the Yes choice. On No, the collection is left unchanged.
                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // The row is read before removal so the code can tell whether the deleted row
                    // was the final one. For example, with rows [A, B, C], deleting C takes the
                    // first branch.
                    SchemesAndOffersData lastRow = _viewModel._normalSchemesQtyDataSource[_viewModel._normalSchemesQtyDataSource.Count - 1];

                    // Rows are compared with ==. When the final row is removed, the header refresh
                    // call is skipped; deleting any earlier row also calls it with the reduced
                    // count. For example, deleting B from [A, B, C] calls it with 2.
                    if (rowItem == lastRow)
                    {
                        _viewModel._normalSchemesQtyDataSource.Remove(rowItem);
                    }
                    else
                    {
                        _viewModel._normalSchemesQtyDataSource.Remove(rowItem);  // === deletion of row ===

                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSQty, _viewModel._normalSchemesQtyDataSource.Count); // === Refreshing Row header ===
                    }

                    // Checks the new tail of the list. LastOrDefault returns null once the only
                    // row has been removed.
                    SchemesAndOffersData checkLastRow = _viewModel._normalSchemesQtyDataSource.LastOrDefault();
                    // A fresh row is appended when the list is now empty, or when its last row has
                    // a product name, Qty above zero and FreeQty above zero. For example, a last
                    // row with a name, Qty 10 and FreeQty 2 gets a new row after it. If any of the
                    // three is missing or zero, no row is added.
                    if (checkLastRow == null || (!string.IsNullOrEmpty(checkLastRow.Product.Name) && checkLastRow.Qty > decimal.Zero && checkLastRow.FreeQty > decimal.Zero))
                    {
                        _viewModel._normalSchemesQtyDataSource.Add(new SchemesAndOffersData(_viewModel));
                    }

                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Row deleted successfully.");
                }
            }

            // Restores the cell-level selection that the click and insert handlers change to
            // FullRow.
            dgNSQty.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;

            dgNSQty.Focus();
        }

        /// <summary>
        /// Inserts a new SchemesAndOffersData above the current row of dgNSQty. Unlike the delete
        /// path, this handler leaves the grid in FullRow selection and does not refocus it.
        /// </summary>
        private void NSQtyInsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var cell = dgNSQty.CurrentCell;  // === cell item ===

            // FullRow must be set before the assignment below so that SelectedIndex reflects a
            // whole row.
            dgNSQty.SelectionUnit = DataGridSelectionUnit.FullRow;

            // Selecting the current cell's item makes SelectedIndex its position in the grid. If
            // the item is not a SchemesAndOffersData, the selection becomes null and SelectedIndex
            // becomes -1.
            dgNSQty.SelectedItem = dgNSQty.CurrentCell.Item as SchemesAndOffersData;

            if (_viewModel._normalSchemesQtyDataSource.Count > 0)
            {
                // SelectedIndex is used as the insertion position, so the grid's row order is
                // taken to match the collection's order.
                int getSelectedItemIndex = dgNSQty.SelectedIndex;

                // A value of -1 means no row is selected, and in that case nothing is inserted.
                if (getSelectedItemIndex >= 0)
                {
                    // Inserting at the selected index pushes the selected row down one place. For
                    // example, with 4 rows and index 2 selected, the new row takes index 2, the
                    // old row moves to 3, and the refresh below receives a count of 5.
                    _viewModel._normalSchemesQtyDataSource.Insert(getSelectedItemIndex, new SchemesAndOffersData(_viewModel));

                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSQty, _viewModel._normalSchemesQtyDataSource.Count); // === Refreshing Row header ===
                }
            }
        }

        /// <summary>
        /// Same click-to-row selection as the quantity grid, applied to dgNSDiscount.
        /// </summary>
        private void dgclNSDiscount_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgNSDiscount.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgNSDiscount.SelectedItem = dgNSDiscount.CurrentCell.Item as SchemesAndOffersData;
        }

        /// <summary>
        /// Inserts a new row above the selected row of _normalSchemesDiscountDataSource, in the
        /// same steps and with the same -1 guard as the quantity grid. Selection stays FullRow
        /// afterwards.
        /// </summary>
        private void NSDiscountInsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var cell = dgNSDiscount.CurrentCell;  // === cell item ===
            dgNSDiscount.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgNSDiscount.SelectedItem = dgNSDiscount.CurrentCell.Item as SchemesAndOffersData;
            if (_viewModel._normalSchemesDiscountDataSource.Count > 0)
            {
                int getSelectedItemIndex = dgNSDiscount.SelectedIndex;
                if (getSelectedItemIndex >= 0)
                {
                    // Example: with 3 rows and index 0 selected, the new row becomes the first row
                    // and the count passed below is 4.
                    _viewModel._normalSchemesDiscountDataSource.Insert(getSelectedItemIndex, new SchemesAndOffersData(_viewModel));
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSDiscount, _viewModel._normalSchemesDiscountDataSource.Count); // === Refreshing Row header ===
                }
            }
        }

        /// <summary>
        /// Delete menu entry for the discount grid; the work is in DeleteNSDiscountDataGridRowData.
        /// </summary>
        private void NSDiscountDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteNSDiscountDataGridRowData();
        }

        /// <summary>
        /// Confirmed delete for dgNSDiscount, following the quantity grid's steps: guard on a
        /// non-empty collection, prompt, remove, refresh the header unless the removed row was
        /// last, then the fresh-row check.
        /// </summary>
        private void DeleteNSDiscountDataGridRowData()
        {
            var cell = dgNSDiscount.CurrentCell;  // === cell item ===

            dgNSDiscount.SelectionUnit = DataGridSelectionUnit.FullRow;

            if (_viewModel._normalSchemesDiscountDataSource.Count > 0)
            {
                SchemesAndOffersData rowItem = dgNSDiscount.CurrentCell.Item as SchemesAndOffersData;

                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // Read before removal; requires Count > 0, which the enclosing check
                    // guarantees.
                    SchemesAndOffersData lastRow = _viewModel._normalSchemesDiscountDataSource[_viewModel._normalSchemesDiscountDataSource.Count - 1];

                    if (rowItem == lastRow)
                    {
                        _viewModel._normalSchemesDiscountDataSource.Remove(rowItem);
                    }
                    else
                    {
                        _viewModel._normalSchemesDiscountDataSource.Remove(rowItem);  // === deletion of row ===

                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSDiscount, _viewModel._normalSchemesDiscountDataSource.Count); // === Refreshing Row header ===
                    }

                    // Becomes null when the deleted row was the only one.
                    SchemesAndOffersData checkLastRow = _viewModel._normalSchemesDiscountDataSource.LastOrDefault();

                    // For this grid the filled-row test uses DiscPercentage instead of FreeQty.
                    // For example, a last row with a name, Qty 5 and DiscPercentage 10 gets a
                    // fresh row after it, while DiscPercentage 0 does not.
                    if (checkLastRow == null || (!string.IsNullOrEmpty(checkLastRow.Product.Name) && checkLastRow.Qty > decimal.Zero && checkLastRow.DiscPercentage > decimal.Zero))
                    {
                        _viewModel._normalSchemesDiscountDataSource.Add(new SchemesAndOffersData(_viewModel));
                    }

                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Row deleted successfully.");
                }
            }

            // Reset on every path, including when the user answers No or the collection was empty.
            dgNSDiscount.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;

            dgNSDiscount.Focus();
        }

        /// <summary>
        /// Click-to-row selection for dgNSQtyBase.
        /// </summary>
        private void dgclNSQtyBase_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgNSQtyBase.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgNSQtyBase.SelectedItem = dgNSQtyBase.CurrentCell.Item as SchemesAndOffersData;
        }

        /// <summary>
        /// Insert above the selected row of _normalSchemesQtyBaseDataSource, following the same
        /// steps as the other insert handlers.
        /// </summary>
        private void NSQtyBaseInsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var cell = dgNSQtyBase.CurrentCell;  // === cell item ===
            dgNSQtyBase.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgNSQtyBase.SelectedItem = dgNSQtyBase.CurrentCell.Item as SchemesAndOffersData;
            if (_viewModel._normalSchemesQtyBaseDataSource.Count > 0)
            {
                int getSelectedItemIndex = dgNSQtyBase.SelectedIndex;
                if (getSelectedItemIndex >= 0)
                {
                    _viewModel._normalSchemesQtyBaseDataSource.Insert(getSelectedItemIndex, new SchemesAndOffersData(_viewModel));
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSQtyBase, _viewModel._normalSchemesQtyBaseDataSource.Count); // === Refreshing Row header ===
                }
            }
        }

        /// <summary>
        /// Delete menu entry for dgNSQtyBase; it calls DeleteNSQtyBaseDiscountDataGridRowData.
        /// </summary>
        private void NSQtyBaseDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteNSQtyBaseDiscountDataGridRowData();
        }

        /// <summary>
        /// Confirmed delete for dgNSQtyBase and _normalSchemesQtyBaseDataSource, using the same
        /// sequence as the other delete handlers.
        /// </summary>
        private void DeleteNSQtyBaseDiscountDataGridRowData()
        {
            var cell = dgNSQtyBase.CurrentCell;  // === cell item ===

            dgNSQtyBase.SelectionUnit = DataGridSelectionUnit.FullRow;

            if (_viewModel._normalSchemesQtyBaseDataSource.Count > 0)
            {

                SchemesAndOffersData rowItem = dgNSQtyBase.CurrentCell.Item as SchemesAndOffersData;

                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    SchemesAndOffersData lastRow = _viewModel._normalSchemesQtyBaseDataSource[_viewModel._normalSchemesQtyBaseDataSource.Count - 1];

                    if (rowItem == lastRow)
                    {
                        _viewModel._normalSchemesQtyBaseDataSource.Remove(rowItem);
                    }
                    else
                    {
                        _viewModel._normalSchemesQtyBaseDataSource.Remove(rowItem);  // === deletion of row ===

                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSQtyBase, _viewModel._normalSchemesQtyBaseDataSource.Count); // === Refreshing Row header ===
                    }


                    SchemesAndOffersData checkLastRow = _viewModel._normalSchemesQtyBaseDataSource.LastOrDefault();

                    // As stated in the code, this grid's fresh-row test checks a product name, Qty
                    // above zero and DiscPercentage above zero.
                    if (checkLastRow == null || (!string.IsNullOrEmpty(checkLastRow.Product.Name) && checkLastRow.Qty > decimal.Zero && checkLastRow.DiscPercentage > decimal.Zero))
                    {
                        _viewModel._normalSchemesQtyBaseDataSource.Add(new SchemesAndOffersData(_viewModel));
                    }

                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Row deleted successfully.");
                }
            }

            dgNSQtyBase.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;

            dgNSQtyBase.Focus();
        }

        /// <summary>
        /// Click-to-row selection for dgBSDiscount, whose rows come from _billSchemesDataSource.
        /// </summary>
        private void dgclBSDiscount_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBSDiscount.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBSDiscount.SelectedItem = dgBSDiscount.CurrentCell.Item as SchemesAndOffersData;
        }

        /// <summary>
        /// Insert above the selected row of _billSchemesDataSource. Nothing is inserted when the
        /// collection is empty or no row is selected.
        /// </summary>
        private void BSDiscountInsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var cell = dgBSDiscount.CurrentCell;  // === cell item ===
            dgBSDiscount.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBSDiscount.SelectedItem = dgBSDiscount.CurrentCell.Item as SchemesAndOffersData;
            if (_viewModel._billSchemesDataSource.Count > 0)
            {
                int getSelectedItemIndex = dgBSDiscount.SelectedIndex;
                if (getSelectedItemIndex >= 0)
                {
                    _viewModel._billSchemesDataSource.Insert(getSelectedItemIndex, new SchemesAndOffersData(_viewModel));
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBSDiscount, _viewModel._billSchemesDataSource.Count); // === Refreshing Row header ===
                }
            }
        }

        private void BSDiscountDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteBSDiscountDataGridRowData();
        }

        /// <summary>
        /// Confirmed delete for dgBSDiscount, with the same guard, prompt, removal and
        /// header-refresh rule as the other delete handlers.
        /// </summary>
        private void DeleteBSDiscountDataGridRowData()
        {
            var cell = dgBSDiscount.CurrentCell;  // === cell item ===

            dgBSDiscount.SelectionUnit = DataGridSelectionUnit.FullRow;

            if (_viewModel._billSchemesDataSource.Count > 0)
            {
                SchemesAndOffersData rowItem = dgBSDiscount.CurrentCell.Item as SchemesAndOffersData;

                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    SchemesAndOffersData lastRow = _viewModel._billSchemesDataSource[_viewModel._billSchemesDataSource.Count - 1];

                    if (rowItem == lastRow)
                    {
                        _viewModel._billSchemesDataSource.Remove(rowItem);
                    }
                    else
                    {
                        _viewModel._billSchemesDataSource.Remove(rowItem);  // === deletion of row ===

                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBSDiscount, _viewModel._billSchemesDataSource.Count); // === Refreshing Row header ===
                    }

                    SchemesAndOffersData checkLastRow = _viewModel._billSchemesDataSource.LastOrDefault();

                    // Here the filled-row test uses Discount: a fresh row is appended when the
                    // list is empty or its last row has a name, Qty above zero and Discount above
                    // zero.
                    if (checkLastRow == null || (!string.IsNullOrEmpty(checkLastRow.Product.Name) && checkLastRow.Qty > decimal.Zero && checkLastRow.Discount > decimal.Zero))
                    {
                        _viewModel._billSchemesDataSource.Add(new SchemesAndOffersData(_viewModel));
                    }

                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Row deleted successfully.");
                }
            }

            dgBSDiscount.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;

            dgBSDiscount.Focus();
        }

        /// <summary>
        /// Click-to-row selection for dgCSDiscount, whose rows come from _comboSchemesDataSource.
        /// </summary>
        private void dgclCSDiscount_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgCSDiscount.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgCSDiscount.SelectedItem = dgCSDiscount.CurrentCell.Item as SchemesAndOffersData;
        }

        /// <summary>
        /// Named for CSQty, but it operates on dgCSDiscount and _comboSchemesDataSource, inserting
        /// above the selected row.
        /// </summary>
        private void CSQtyInsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var cell = dgCSDiscount.CurrentCell;  // === cell item ===
            dgCSDiscount.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgCSDiscount.SelectedItem = dgCSDiscount.CurrentCell.Item as SchemesAndOffersData;
            if (_viewModel._comboSchemesDataSource.Count > 0)
            {
                int getSelectedItemIndex = dgCSDiscount.SelectedIndex;
                if (getSelectedItemIndex >= 0)
                {
                    _viewModel._comboSchemesDataSource.Insert(getSelectedItemIndex, new SchemesAndOffersData(_viewModel));
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgCSDiscount, _viewModel._comboSchemesDataSource.Count); // === Refreshing Row header ===
                }
            }
        }

        private void CSQtyDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteCSDiscountDataGridRowData();
        }

        /// <summary>
        /// Confirmed delete for dgCSDiscount, reached from CSQtyDeleteMenuItem_Click.
        /// </summary>
        private void DeleteCSDiscountDataGridRowData()
        {
            var cell = dgCSDiscount.CurrentCell;  // === cell item ===

            dgCSDiscount.SelectionUnit = DataGridSelectionUnit.FullRow;

            if (_viewModel._comboSchemesDataSource.Count > 0)
            {
                SchemesAndOffersData rowItem = dgCSDiscount.CurrentCell.Item as SchemesAndOffersData;

                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    SchemesAndOffersData lastRow = _viewModel._comboSchemesDataSource[_viewModel._comboSchemesDataSource.Count - 1];

                    if (rowItem == lastRow)
                    {
                        _viewModel._comboSchemesDataSource.Remove(rowItem);
                    }
                    else
                    {
                        _viewModel._comboSchemesDataSource.Remove(rowItem);  // === deletion of row ===

                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgCSDiscount, _viewModel._comboSchemesDataSource.Count); // === Refreshing Row header ===
                    }

                    SchemesAndOffersData checkLastRow = _viewModel._comboSchemesDataSource.LastOrDefault();

                    // Uses the same test as the bill-scheme grid: name present, Qty above zero and
                    // Discount above zero, or an empty list.
                    if (checkLastRow == null || (!string.IsNullOrEmpty(checkLastRow.Product.Name) && checkLastRow.Qty > decimal.Zero && checkLastRow.Discount > decimal.Zero))
                    {
                        _viewModel._comboSchemesDataSource.Add(new SchemesAndOffersData(_viewModel));
                    }

                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Row deleted successfully.");
                }
            }

            dgCSDiscount.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;

            dgCSDiscount.Focus();
        }

        /// <summary>
        /// Click-to-row selection for dgNSLMRPD.
        /// </summary>
        private void dgclNSLMRPD_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgNSLMRPD.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgNSLMRPD.SelectedItem = dgNSLMRPD.CurrentCell.Item as SchemesAndOffersData;
        }

        /// <summary>
        /// Insert menu entry for dgNSLMRPD; unlike most grids here, the insert logic lives in its
        /// own method.
        /// </summary>
        private void NSLMRPDInsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            InsertNSLMRPDDataGridRowData();
        }

        private void NSLMRPDDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteNSLMRPDDataGridRowData();
        }

        /// <summary>
        /// Inserts a new row above the selected row of _normalSchemesLMRPDataSource. It leaves the
        /// grid in FullRow selection and does not refocus it.
        /// </summary>
        private void InsertNSLMRPDDataGridRowData()
        {
            var cell = dgNSLMRPD.CurrentCell;  // === cell item ===

            dgNSLMRPD.SelectionUnit = DataGridSelectionUnit.FullRow;

            dgNSLMRPD.SelectedItem = dgNSLMRPD.CurrentCell.Item as SchemesAndOffersData;

            if (_viewModel._normalSchemesLMRPDataSource.Count > 0)
            {
                int getSelectedItemIndex = dgNSLMRPD.SelectedIndex;

                // Skipped when the current item did not resolve to a SchemesAndOffersData and
                // SelectedIndex is therefore -1.
                if (getSelectedItemIndex >= 0)
                {
                    _viewModel._normalSchemesLMRPDataSource.Insert(getSelectedItemIndex, new SchemesAndOffersData(_viewModel));

                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSLMRPD, _viewModel._normalSchemesLMRPDataSource.Count); // === Refreshing Row header ===
                }
            }
        }

        /// <summary>
        /// Confirmed delete for dgNSLMRPD and _normalSchemesLMRPDataSource, following the same
        /// sequence as the quantity grid.
        /// </summary>
        private void DeleteNSLMRPDDataGridRowData()
        {
            var cell = dgNSLMRPD.CurrentCell;  // === cell item ===

            dgNSLMRPD.SelectionUnit = DataGridSelectionUnit.FullRow;

            if (_viewModel._normalSchemesLMRPDataSource.Count > 0)
            {
                SchemesAndOffersData rowItem = dgNSLMRPD.CurrentCell.Item as SchemesAndOffersData;

                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    SchemesAndOffersData lastRow = _viewModel._normalSchemesLMRPDataSource[_viewModel._normalSchemesLMRPDataSource.Count - 1];

                    if (rowItem == lastRow)
                    {
                        _viewModel._normalSchemesLMRPDataSource.Remove(rowItem);
                    }
                    else
                    {
                        _viewModel._normalSchemesLMRPDataSource.Remove(rowItem);  // === deletion of row ===

                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgNSLMRPD, _viewModel._normalSchemesLMRPDataSource.Count); // === Refreshing Row header ===
                    }

                    SchemesAndOffersData checkLastRow = _viewModel._normalSchemesLMRPDataSource.LastOrDefault();

                    // Uses the same rule as the quantity grid: a product name, Qty above zero and
                    // FreeQty above zero, or an empty list, triggers a fresh row.
                    if (checkLastRow == null || (!string.IsNullOrEmpty(checkLastRow.Product.Name) && checkLastRow.Qty > decimal.Zero && checkLastRow.FreeQty > decimal.Zero))
                    {
                        _viewModel._normalSchemesLMRPDataSource.Add(new SchemesAndOffersData(_viewModel));
                    }

                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Row deleted successfully.");
                }
            }
            // Runs on every path through the method, so the grid always leaves this method in
            // CellOrRowHeader mode.
            dgNSLMRPD.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;

            dgNSLMRPD.Focus();
        }

        /// <summary>
        /// Click-to-row selection for dgNSFRD, the grid whose product combo is handled at the top
        /// of this file.
        /// </summary>
        private void dgclNSFRD_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgNSFRD.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgNSFRD.SelectedItem = dgNSFRD.CurrentCell.Item as SchemesAndOffersData;
        }

        /// <summary>
        /// Insert menu entry for dgNSFRD; it calls InsertNSFRDDataGridRowData.
        /// </summary>
        private void NSFRDInsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            InsertNSFRDDataGridRowData();
        }

        /// <summary>
        /// Delete menu entry for dgNSFRD; it calls DeleteNSFRDDataGridRowData.
        /// </summary>
        private void NSFRDDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteNSFRDDataGridRowData();
        }

        #endregion === ModuleEvents ===
    }
}
