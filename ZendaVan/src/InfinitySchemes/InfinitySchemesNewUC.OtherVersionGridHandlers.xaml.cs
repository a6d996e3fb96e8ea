/*
 * Event handlers for the scheme grids of the InfinitySchemesNewUC control. Each grid's rows live
 * in an ObservableCollection on the shared viewModel, and these handlers add, remove or reset rows
 * there. Label clicks and Delete menu items find the clicked row by scanning the collection for an
 * item that Equals it, then remove the item at that index. Product combo handlers fill a combo
 * from a view-model product list and write the chosen product into the row and into the shared
 * _normalSchemesData.Product, so the combo that loaded or changed last decides that value. A
 * committed edit in the slab config grid appends a Qty row, and the product button resets the
 * selected tab's grid to one blank row.
 */
using GarlaRex;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZendaVan.InfinitySchemes
{
    /// <summary>
    /// Interaction logic for InfinitySchemesNewUC.xaml
    /// </summary>
    public partial class InfinitySchemesNewUC : UserControl
    {

        #region Normal Schemes Events

        #region Qty Based

        #region dgclNSQty_MouseLeftButtonUp

        /// <summary>
        /// Removes the Qty row whose label was clicked. The loop counts items until one Equals the
        /// label's DataContext, then removes at that count, so when two items are equal only the
        /// first goes. A label with no DataContext does nothing. The clicked row must be in
        /// _normalSchemesQtyDataSource when this runs.
        /// </summary>
        private void dgclNSQty_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ControlFactory.CustomLabel lbl = ((ControlFactory.CustomLabel)sender);
            if (lbl.DataContext != null)
            {
                int index = 0;
                // Example: with rows [A, B, C] and DataContext B, the loop breaks with index 1,
                // and RemoveAt(1) leaves [A, C].
                foreach (var item in viewModel._normalSchemesQtyDataSource)
                {
                    if (item.Equals(lbl.DataContext))
                        break;
                    index++;
                }
                viewModel._normalSchemesQtyDataSource.RemoveAt(index);
            }
        }

        #endregion
        #region NSQtyInsertMenuItem_Click
        #endregion
        #region NSQtyDeleteMenuItem_Click

        /// <summary>
        /// Same removal as the label click above, started from the row's context menu; the menu
        /// item's DataContext is taken as the row to drop from _normalSchemesQtyDataSource.
        /// </summary>
        private void NSQtyDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ControlFactory.CustomMenuItem menuitem = ((ControlFactory.CustomMenuItem)sender);
            if (menuitem.DataContext != null)
            {
                int index = 0;
                foreach (var item in viewModel._normalSchemesQtyDataSource)
                {
                    if (item.Equals(menuitem.DataContext))
                        break;
                    index++;
                }
                viewModel._normalSchemesQtyDataSource.RemoveAt(index);
            }
        }

        #endregion

        #region comboNSProduct_Loaded

        /// <summary>
        /// Every Qty row's product combo runs this when it loads. Each run sets the shared
        /// _normalSchemesData.Product to the row's product, or to the first list entry when the row
        /// holds none from the list. NSQtyProductList must hold at least one item by then.
        /// </summary>
        private void comboNSProduct_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = (ControlFactory.ProductComboBox)sender;
            if (combo.DataContext != null)
            {
                var row = combo.DataContext as InfinitySchemesData;
                // The row's product is matched to the list by Id, not by reference. A row whose
                // Product has Id 7 selects the list entry with Id 7 even when the two are
                // different objects. A DataContext that is not an InfinitySchemesData gives a null
                // row and takes the fallback.
                viewModel._normalSchemesData.Product = (row != null && row.Product != null && viewModel.NSQtyProductList.Any(t => t.Id == row.Product.Id))
                    ? viewModel.NSQtyProductList.First(t => t.Id == row.Product.Id)
                    : viewModel.NSQtyProductList[0];
                combo.ItemsSource = viewModel.NSQtyProductList;
                // The selection is made by Id through SelectedValue rather than by object through
                // SelectedItem.
                combo.SelectedValue = viewModel._normalSchemesData.Product.Id;
            }
        }

        #endregion
        #region comboNSProduct_PreviewTextInput


        #endregion
        #region comboNSProduct_PreviewKeyDown


        #endregion
        #region comboNSProduct_SelectionChanged

        /// <summary>
        /// Runs when a Qty row's product combo changes its selection. It does nothing unless the
        /// combo is bound to a row and the Qty collection has at least one row. It asks the view
        /// model to reload the row's ComboCheckBoxProductList, then copies the selected product
        /// into the row and into the shared _normalSchemesData.Product.
        /// </summary>
        private void comboNSProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combo = (ControlFactory.ProductComboBox)sender;
            if (combo.DataContext != null)
            {
                if (viewModel._normalSchemesQtyDataSource.Any())
                {
                    // GetBranchAndCategoryWiselist fills the row's check-box list only for the two
                    // scheme property types it tests, and for those it reads the row's Product.Id,
                    // so the row must already hold a product.
                    viewModel.GetBranchAndCategoryWiselist(((ControlFactory.ProductComboBox)sender).DataContext as InfinitySchemesData);
                    ControlFactory.ProductComboBox lc = (ControlFactory.ProductComboBox)sender;
                    if (lc.SelectedValue != null)
                    {
                        int strId = 0;
                        // SelectedValue carries the product Id and is converted to long for the
                        // lookup. Example: if SelectedValue is 42 and entry 3 of NSQtyProductList
                        // has Id 42, strId becomes 3 and both the row and the shared data get that
                        // entry.
                        var list = viewModel.NSQtyProductList.Where(t => t.Id == Convert.ToInt64(lc.SelectedValue)).ToList();
                        if (list.Any())
                        {
                            strId = viewModel.NSQtyProductList.IndexOf(list.FirstOrDefault());
                            // The row is located with IndexOf on the collection, so it must still
                            // be present for the write below.
                            int idex = viewModel._normalSchemesQtyDataSource.IndexOf(lc.DataContext as InfinitySchemesData);
                            viewModel._normalSchemesQtyDataSource[idex].Product = list.FirstOrDefault();
                        }
                        // When no list entry has the selected Id, strId stays 0. The shared
                        // product then falls back to the first list entry while the row's Product
                        // is left as it was.
                        viewModel._normalSchemesData.Product = viewModel.NSQtyProductList[strId];
                    }

                }
            }
        }
        #endregion

        #region comboChkProduct_Loaded
        /// <summary>
        /// Points a check-box combo at the product list stored on its own row, the list
        /// GetBranchAndCategoryWiselist fills when the row's product changes. DataContext is cast
        /// directly to InfinitySchemesData, so the combo must be bound to such a row.
        /// </summary>
        private void comboChkProduct_Loaded(object sender, RoutedEventArgs e)
        {
            if (((ControlFactory.CustomComboCheckBox)sender).DataContext != null)
            {
                ((ControlFactory.CustomComboCheckBox)sender).ItemsSource = (System.Collections.IList)(((InfinitySchemesData)((ControlFactory.CustomComboCheckBox)sender).DataContext)).ComboCheckBoxProductList;
            }
        }
        #endregion
        #endregion

        #region Free Qty Based

        #region comboNSFreeProduct_Loaded
        #endregion
        #region comboNSFreeProduct_PreviewTextInput
        #endregion
        #region comboNSFreeProduct_PreviewKeyDown
        #endregion
        #endregion

        #region Discount Based

        #region dgclNSDiscount_MouseLeftButtonUp

        /// <summary>
        /// Removes the clicked row from _normalSchemesDiscountDataSource with the same Equals scan
        /// the Qty grid uses. The row must be in that collection.
        /// </summary>
        private void dgclNSDiscount_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ControlFactory.CustomLabel lbl = ((ControlFactory.CustomLabel)sender);
            if (lbl.DataContext != null)
            {
                int index = 0;
                foreach (var item in viewModel._normalSchemesDiscountDataSource)
                {
                    if (item.Equals(lbl.DataContext))
                        break;
                    index++;
                }
                viewModel._normalSchemesDiscountDataSource.RemoveAt(index);
            }
        }
        #endregion
        #region NSDiscountInsertMenuItem_Click
        #endregion
        #region NSDiscountDeleteMenuItem_Click

        /// <summary>
        /// Context-menu form of the Discount row removal; the menu item's DataContext picks the
        /// row.
        /// </summary>
        private void NSDiscountDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ControlFactory.CustomMenuItem menuitem = ((ControlFactory.CustomMenuItem)sender);
            if (menuitem.DataContext != null)
            {
                int index = 0;
                foreach (var item in viewModel._normalSchemesDiscountDataSource)
                {
                    if (item.Equals(menuitem.DataContext))
                        break;
                    index++;
                }
                viewModel._normalSchemesDiscountDataSource.RemoveAt(index);
            }
        }

        #endregion

        #region comboNSDiscountProduct_Loaded

        #endregion
        #region comboNSDiscountProduct_PreviewTextInput


        #endregion
        #region comboNSDiscountProduct_PreviewKeyDown

        #endregion
        #endregion

        #region Qty Based DiscRate

        #region dgclNSQtyBase(DiscRate)_MouseLeftButtonUp

        /// <summary>
        /// Removes the clicked row from _normalSchemesQtyBaseDataSource with the same Equals scan.
        /// </summary>
        private void dgclNSQtyBase_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ControlFactory.CustomLabel lbl = ((ControlFactory.CustomLabel)sender);
            if (lbl.DataContext != null)
            {
                int index = 0;
                foreach (var item in viewModel._normalSchemesQtyBaseDataSource)
                {
                    if (item.Equals(lbl.DataContext))
                        break;
                    index++;
                }
                viewModel._normalSchemesQtyBaseDataSource.RemoveAt(index);
            }
        }
        #endregion
        #region NSQtyBaseInsertMenuItem_Click
        #endregion
        #region NSQtyBaseDeleteMenuItem_Click

        /// <summary>
        /// Context-menu form of the Qty Base row removal.
        /// </summary>
        private void NSQtyBaseDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ControlFactory.CustomMenuItem menuitem = ((ControlFactory.CustomMenuItem)sender);
            if (menuitem.DataContext != null)
            {
                int index = 0;
                foreach (var item in viewModel._normalSchemesQtyBaseDataSource)
                {
                    if (item.Equals(menuitem.DataContext))
                        break;
                    index++;
                }
                viewModel._normalSchemesQtyBaseDataSource.RemoveAt(index);
            }
        }

        #endregion

        #region comboNSQtyBaseProduct_Loaded
        #endregion
        #region comboNSQtyBaseProduct_PreviewTextInput
        #endregion
        #region comboNSQtyBaseProduct_PreviewKeyDown
        #endregion
        #endregion

        #region Least MRPDisc

        #region dgclNSLMRPD_MouseLeftButtonUp

        /// <summary>
        /// Removes the clicked row from _normalSchemesLMRPDataSource with the same Equals scan.
        /// </summary>
        private void dgclNSLMRPD_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ControlFactory.CustomLabel lbl = ((ControlFactory.CustomLabel)sender);
            if (lbl.DataContext != null)
            {
                int index = 0;
                foreach (var item in viewModel._normalSchemesLMRPDataSource)
                {
                    if (item.Equals(lbl.DataContext))
                        break;
                    index++;
                }
                viewModel._normalSchemesLMRPDataSource.RemoveAt(index);
            }
        }
        #endregion
        #region NSLMRPDInsertMenuItem_Click
        /// <summary>
        /// Appends one blank row at the end of the LMRP collection, not at the position of the row
        /// the menu was opened on. The DataContext check only stops a menu with no bound row from
        /// adding. As with every row built here, the new row is given the view model.
        /// </summary>
        private void NSLMRPDInsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ControlFactory.CustomMenuItem menuitem = ((ControlFactory.CustomMenuItem)sender);
            if (menuitem.DataContext != null)
            {
                viewModel._normalSchemesLMRPDataSource.Add(new InfinitySchemesData(viewModel));
            }
        }
        #endregion
        #region NSLMRPDDeleteMenuItem_Click

        /// <summary>
        /// Context-menu form of the LMRP row removal.
        /// </summary>
        private void NSLMRPDDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ControlFactory.CustomMenuItem menuitem = ((ControlFactory.CustomMenuItem)sender);
            if (menuitem.DataContext != null)
            {
                int index = 0;
                foreach (var item in viewModel._normalSchemesLMRPDataSource)
                {
                    if (item.Equals(menuitem.DataContext))
                        break;
                    index++;
                }
                viewModel._normalSchemesLMRPDataSource.RemoveAt(index);
            }
        }

        #endregion

        #region comboNSLMRPDProduct_Loaded

        #endregion
        #region comboNSLMRPDProduct_PreviewKeyDown

        #endregion

        #region comboNSLMRPDProduct_PreviewTextInput


        #endregion

        #region comboNSLMRPDFreeProduct_Loaded

        /// <summary>
        /// Fills an LMRP free-product combo and selects the first entry of NSLMRPDFreeProductList.
        /// That entry is also written to the shared _normalSchemesData.Product. The row's own
        /// product is not read. The list must hold at least one item when the combo loads.
        /// </summary>
        private void comboNSLMRPDFreeProduct_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = (ControlFactory.ProductComboBox)sender;
            if (combo.DataContext != null)
            {
                viewModel._normalSchemesData.Product = viewModel.NSLMRPDFreeProductList[0];
                combo.ItemsSource = viewModel.NSLMRPDFreeProductList;
                combo.SelectedValue = viewModel._normalSchemesData.Product.Id;
            }
        }
        #endregion

        #region comboNSLMRPDFreeProduct_PreviewKeyDown

        /// <summary>
        /// Marks Space and Delete as handled in the preview phase, so the combo never receives
        /// them. Every other key, Backspace included, passes through.
        /// </summary>
        private void comboNSLMRPDFreeProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Space || e.Key == Key.Delete))
            {
                e.Handled = true;
            }
        }
        #endregion

        #region comboNSLMRPDFreeProduct_PreviewTextInput

        /// <summary>
        /// Suppresses typed '.', 'e', 'E' and '+'. Any other text, such as digits or '-', is left
        /// unhandled and reaches the combo. The whole composition text is compared, so input that
        /// carries several characters at once is not matched by these cases.
        /// </summary>
        private void comboNSLMRPDFreeProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            switch (e.Text)
            {
                case ".":
                case "e":
                case "E":
                case "+":
                    e.Handled = true;
                    break;
                default:
                    e.Handled = false;
                    break;
            }
        }

        #endregion

        #endregion

        #region Fixed Rate Discount (AKA) Recalculate the Discount

        #region dgclNSFRD_MouseLeftButtonUp
        /// <summary>
        /// Removes the clicked row from _normalSchemesFRDataSource with the same Equals scan.
        /// </summary>
        private void dgclNSFRD_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ControlFactory.CustomLabel lbl = ((ControlFactory.CustomLabel)sender);
            if (lbl.DataContext != null)
            {
                int index = 0;
                foreach (var item in viewModel._normalSchemesFRDataSource)
                {
                    if (item.Equals(lbl.DataContext))
                        break;
                    index++;
                }
                viewModel._normalSchemesFRDataSource.RemoveAt(index);
            }
        }
        #endregion

        #region NSFRDInsertMenuItem_Click
        /// <summary>
        /// Appends a blank row at the end of the FR collection, whichever row the menu was opened
        /// on.
        /// </summary>
        private void NSFRDInsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ControlFactory.CustomMenuItem menuitem = ((ControlFactory.CustomMenuItem)sender);
            if (menuitem.DataContext != null)
            {
                viewModel._normalSchemesFRDataSource.Add(new InfinitySchemesData(viewModel));
            }
        }
        #endregion

        #region NSFRDDeleteMenuItem_Click
        /// <summary>
        /// Context-menu form of the FR row removal.
        /// </summary>
        private void NSFRDDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ControlFactory.CustomMenuItem menuitem = ((ControlFactory.CustomMenuItem)sender);
            if (menuitem.DataContext != null)
            {
                int index = 0;
                foreach (var item in viewModel._normalSchemesFRDataSource)
                {
                    if (item.Equals(menuitem.DataContext))
                        break;
                    index++;
                }
                viewModel._normalSchemesFRDataSource.RemoveAt(index);
            }
        }
        #endregion

        #region comboNSFRDProduct_Loaded
        #endregion

        #region comboNSFRDProduct_PreviewKeyDown
        #endregion

        #region comboNSFRDProduct_PreviewTextInput
        #endregion
        #endregion

        #endregion

        #region Combo Scheme Events

        #region dgclCSDiscount_MouseLeftButtonUp

        /// <summary>
        /// Removes the clicked row from _comboSchemesDataSource with the same Equals scan.
        /// </summary>
        private void dgclCSDiscount_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ControlFactory.CustomLabel lbl = ((ControlFactory.CustomLabel)sender);
            if (lbl.DataContext != null)
            {
                int index = 0;
                foreach (var item in viewModel._comboSchemesDataSource)
                {
                    if (item.Equals(lbl.DataContext))
                        break;
                    index++;
                }
                viewModel._comboSchemesDataSource.RemoveAt(index);
            }
        }
        #endregion
        #region CSQtyInsertMenuItem_Click
        #endregion
        #region CSQtyDeleteMenuItem_Click

        /// <summary>
        /// Context-menu form of the combo-scheme row removal.
        /// </summary>
        private void CSQtyDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ControlFactory.CustomMenuItem menuitem = ((ControlFactory.CustomMenuItem)sender);
            if (menuitem.DataContext != null)
            {
                int index = 0;
                foreach (var item in viewModel._comboSchemesDataSource)
                {
                    if (item.Equals(menuitem.DataContext))
                        break;
                    index++;
                }
                viewModel._comboSchemesDataSource.RemoveAt(index);
            }
        }

        #endregion

        #region comboCSProduct_Loaded

        #endregion
        #region comboCSProduct_PreviewTextInput


        #endregion
        #region comboCSProduct_PreviewKeyDown

        #endregion
        #endregion

        #region Normal Schemes Events

        #region Normal Schemes Events BillDiscount
        #region dgclBSDiscount_MouseLeftButtonUp

        /// <summary>
        /// Removes the clicked row from _billSchemesDataSource with the same Equals scan.
        /// </summary>
        private void dgclBSDiscount_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ControlFactory.CustomLabel lbl = ((ControlFactory.CustomLabel)sender);
            if (lbl.DataContext != null)
            {
                int index = 0;
                foreach (var item in viewModel._billSchemesDataSource)
                {
                    if (item.Equals(lbl.DataContext))
                        break;
                    index++;
                }
                viewModel._billSchemesDataSource.RemoveAt(index);
            }
        }
        #endregion
        #region BSDiscountInsertMenuItem_Click
        #endregion
        #region BSDiscountDeleteMenuItem_Click

        /// <summary>
        /// Context-menu form of the bill-scheme row removal.
        /// </summary>
        private void BSDiscountDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ControlFactory.CustomMenuItem menuitem = ((ControlFactory.CustomMenuItem)sender);
            if (menuitem.DataContext != null)
            {
                int index = 0;
                foreach (var item in viewModel._billSchemesDataSource)
                {
                    if (item.Equals(menuitem.DataContext))
                        break;
                    index++;
                }
                viewModel._billSchemesDataSource.RemoveAt(index);
            }
        }

        #endregion

        #endregion

        #endregion

        #region Confing and TabItem Events

        #region dgSlabConfig_CellEditEnding
        /// <summary>
        /// Acts only on a committed edit in the column shown at display index 3; a cancelled edit
        /// or any other column does nothing. The entered text is parsed as a long, and each Qty row
        /// with a non-zero Discount.SlNo at or above it raises its own message box. Whatever the
        /// check finds, the shared Discount.SlNo is then set and a blank Qty row is appended.
        /// </summary>
        private void dgSlabConfig_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.Column.DisplayIndex == 3 && e.EditAction == DataGridEditAction.Commit)
            {
                var itemControl = sender as DataGrid;
                if (itemControl.DataContext != null)
                {
                    // EditingElement is cast to CustomTextBox, so that column must edit through
                    // that control.
                    ControlFactory.CustomTextBox control = (ControlFactory.CustomTextBox)e.EditingElement;
                    long enteredSlNo;
                    // Text that is not a whole number leaves hasSlNo false: no message appears,
                    // but the steps below still run.
                    bool hasSlNo = long.TryParse(control.Text, out enteredSlNo);
                    foreach (var item in viewModel._normalSchemesQtyDataSource)
                    {
                        // Example: rows with SlNo 1, 0 and 3 and an entered 2 give one message,
                        // from the row holding 3. The row holding 0 is skipped and the row holding
                        // 1 is below 2.
                        if (item.Discount.SlNo != 0)
                            if (hasSlNo && enteredSlNo <= item.Discount.SlNo)
                                Validation.Instance.ShowMessageBox("Current entered Slno is less than or equal to previous slNo");
                    }
                    // Computed before the Add below: with 3 rows this sets SlNo to 4, and the grid
                    // then holds 4 rows.
                    viewModel._normalSchemesData.Discount.SlNo = viewModel._normalSchemesQtyDataSource.Count + 1;
                    viewModel._normalSchemesQtyDataSource.Add(new InfinitySchemesData(viewModel));
                }
            }
        }
        #endregion
        #region btnProductButton_Click
        /// <summary>
        /// Resets the grid of the tab currently selected in the enclosing TabControl to a single
        /// blank row. The control must sit in a Grid inside a Grid inside that TabControl, or the
        /// casts fail. Tabs 0, 2, 3, 5 and 6 map to the Qty, Discount, Qty Base, LMRP and FR
        /// collections. Any other index changes nothing, and the combo and bill collections are
        /// never reset here.
        /// </summary>
        private void btnProductButton_Click(object sender, RoutedEventArgs e)
        {
            TabControl parentControl = (TabControl)((Grid)((Grid)this.Parent).Parent).Parent;
            int sindex = parentControl.SelectedIndex;
            if (sindex.Equals(0))
            {
                // Clear followed by Add leaves exactly one empty row, the same state the view
                // model's constructor gives this collection.
                viewModel._normalSchemesQtyDataSource.Clear();
                viewModel._normalSchemesQtyDataSource.Add(new InfinitySchemesData(viewModel));
            }
            else if (sindex.Equals(2))
            {
                viewModel._normalSchemesDiscountDataSource.Clear();
                viewModel._normalSchemesDiscountDataSource.Add(new InfinitySchemesData(viewModel));
            }
            else if (sindex.Equals(3))
            {
                viewModel._normalSchemesQtyBaseDataSource.Clear();
                viewModel._normalSchemesQtyBaseDataSource.Add(new InfinitySchemesData(viewModel));
            }
            else if (sindex.Equals(5))
            {
                viewModel._normalSchemesLMRPDataSource.Clear();
                viewModel._normalSchemesLMRPDataSource.Add(new InfinitySchemesData(viewModel));
            }
            else if (sindex.Equals(6))
            {
                viewModel._normalSchemesFRDataSource.Clear();
                viewModel._normalSchemesFRDataSource.Add(new InfinitySchemesData(viewModel));
            }
        }
        #endregion

        #region btnProductButton_Loaded
        private void btnProductButton_Loaded(object sender, RoutedEventArgs e)
        {

        }
        #endregion
        #endregion
    }
}
