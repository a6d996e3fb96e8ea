/*
 * Code-behind event handlers for a WPF transaction screen whose data grid rows are filled through
 * combo boxes placed in grid cells. As the user types, each combo re-filters its items against the
 * typed text. Return or Tab then writes the selected entity's Id into a fixed column of the row at
 * RowIndex. Most row handlers do nothing unless RowIndex is zero or more and btnEdit is enabled,
 * so edits only land while the screen is in edit mode. Loaded handlers attach lookup lists or
 * defaults when AppMode is 0, and two toolbar buttons open branch stock distribution and
 * return-merchandise panels, enabled by permission lookups.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GarlaRex;
using System.Threading.Tasks;
using FensaLia;
using PrivoLia;
using System.Windows.Input;
using PrivoLia.TransactionsModel;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Rules;
using ValdaVio;
using ICommand = System.Windows.Input.ICommand;
using System.Windows.Documents;
using BrivaVio;

namespace RalbeFen.Transactions
{
    public partial class ExcessUC : UserControl, ITransaction
    {
        public ExcessUC()
        {
            // Builds the XAML-declared elements (dataGrid, gridView, btnEdit and the rest); every
            // handler below reads these named fields, so this must run before any of them can
            // fire.
            InitializeComponent();
        }
        /// <summary>
        /// Adds a new row to the grid view and scrolls near the current row, then re-sorts so the
        /// grid order stays by column 2.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // RowIndex below zero means no current row, and a disabled btnEdit means the screen is
            // not in edit mode; either way nothing is added.
            if (RowIndex < 0 || !btnEdit.IsEnabled)
                return;
            int index = RowIndex;
            // Maps the current row to a scroll position: RowIndex 0 gives 0, and RowIndex 3 gives
            // 4, so the scroll target below becomes Items[3].
            index = index - 1 < 0 ? 0 : index + 1;
            gridView.AddNewRow();
            // Moves the grid view's first visual child into grid row 0 of its parent Grid.
            Grid.SetRow(VisualTreeHelper.GetChild(gridView, 0) as UIElement, 0);
            dataGrid.View.ScrollIntoView(dataGrid.Items[index - 1]);
            // Sorting runs after the row is added and scrolled to, so the new row takes its place
            // in ascending column 2 order.
            dataGrid.Sort(dataGrid.Columns[2], ListSortDirection.Ascending);
        }
        private async void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            if (AppMode != 0 || loaded)
                return;
        }
        /// <summary>
        /// Free-text product search: the dropdown opens and keeps any product where the typed text
        /// appears anywhere in one of its attribute names or its code.
        /// </summary>
        private async void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            combo.IsDropDownOpen = true;
            // The filter lambda captures the combo and reads combo.Text each time it runs, so the
            // check uses whatever text the box holds when the view re-evaluates its items.
            combo.Items.Filter = (i =>
            {
                Product product = (Product)i;
                // Matching is a case-insensitive substring test made by lowering both sides, e.g.
                // typing "red" keeps a product whose Color.Name is "Dark Red" even if no other
                // field matches; the product Code takes part here as well.
                return product.Brand.Name.ToLower().Contains(combo.Text.ToLower()) || product.Category.Name.ToLower().Contains(combo.Text.ToLower()) || product.SubCategory.Name.ToLower().Contains(combo.Text.ToLower()) || product.Type.Name.ToLower().Contains(combo.Text.ToLower()) || (product.SubType.Name.ToLower().Contains(combo.Text.ToLower()) || product.Style.Name.ToLower().Contains(combo.Text.ToLower())) || (product.Variant.Name.ToLower().Contains(combo.Text.ToLower()) || product.Color.Name.ToLower().Contains(combo.Text.ToLower()) || product.Rack.Name.ToLower().Contains(combo.Text.ToLower())) || product.Code.ToLower().Contains(combo.Text.ToLower());
            });
        }
        /// <summary>
        /// On Return, copies the Id of every attribute of the chosen product into its own cell of
        /// the current row, then runs the shared lost-focus stock handler.
        /// </summary>
        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Keys other than Return, no current row, or a disabled btnEdit all leave the row
            // untouched.
            if (RowIndex < 0 || !btnEdit.IsEnabled || e.Key != Key.Return)
                return;
            ComboBox comboBox = sender as ComboBox;
            Product product = (Product)comboBox.SelectedItem;
            // With no selected product the cells are left as they are, but the stock handler below
            // still runs.
            if (product != null)
            {
                // Attribute Ids go to odd-numbered columns in a fixed order: Brand 13, Category
                // 15, SubCategory 17, Type 19, SubType 21, Style 23, Variant 25, Color 27, Rack
                // 29.
                DataGridCell cell1 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 13);
                // FindDataGridCell can return null, for example when that cell is not available,
                // so each write is skipped independently rather than aborting the rest.
                if (cell1 != null)
                    cell1.Value = product.Brand.Id;
                DataGridCell cell2 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 15);
                if (cell2 != null)
                    cell2.Value = product.Category.Id;
                DataGridCell cell3 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 17);
                if (cell3 != null)
                    cell3.Value = product.SubCategory.Id;
                DataGridCell cell4 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 19);
                if (cell4 != null)
                    cell4.Value = product.Type.Id;
                DataGridCell cell5 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 21);
                if (cell5 != null)
                    cell5.Value = product.SubType.Id;
                DataGridCell cell6 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 23);
                if (cell6 != null)
                    cell6.Value = product.Style.Id;
                DataGridCell cell7 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 25);
                if (cell7 != null)
                    cell7.Value = product.Variant.Id;
                DataGridCell cell8 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 27);
                if (cell8 != null)
                    cell8.Value = product.Color.Id;
                DataGridCell cell9 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 29);
                if (cell9 != null)
                    cell9.Value = product.Rack.Id;
            }
            // The stock handler is passed a null event argument because it is called directly
            // rather than raised by an event.
            combo_LostFocus_w_OStock(sender, null);
        }
        /// <summary>
        /// Same substring search as the alias combo, across brand, category, subcategory, type,
        /// subtype, style, variant, color and rack names, but without matching the product code.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            combo.IsDropDownOpen = true;
            combo.Items.Filter = (i =>
            {
                Product product = (Product)i;
                return product.Brand.Name.ToLower().Contains(combo.Text.ToLower()) || product.Category.Name.ToLower().Contains(combo.Text.ToLower()) || product.SubCategory.Name.ToLower().Contains(combo.Text.ToLower()) || product.Type.Name.ToLower().Contains(combo.Text.ToLower()) || (product.SubType.Name.ToLower().Contains(combo.Text.ToLower()) || product.Style.Name.ToLower().Contains(combo.Text.ToLower())) || (product.Variant.Name.ToLower().Contains(combo.Text.ToLower()) || product.Color.Name.ToLower().Contains(combo.Text.ToLower()) || product.Rack.Name.ToLower().Contains(combo.Text.ToLower()));
            });
        }
        /// <summary>
        /// Return and Tab commit through the stock handler; the combo is made editable again only
        /// if that call returns true or the key is any other key.
        /// </summary>
        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                case Key.Tab:
                // A false result returns early, so IsReadOnly keeps whatever value it had.
                if (combo_LostFocus_w_OStock(sender, null))
                        break;
                return;
            }
            comboProduct.IsReadOnly = false;
        }
        /// <summary>
        /// Reacts to a product choice, or to typed text with no match, by handing the combo to
        /// populateProduct.
        /// </summary>
        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (RowIndex < 0)
                return;
            ComboBox cbTemp = sender as ComboBox;
            // SelectedIndex -1 means the text matched no item; only short entries of up to five
            // characters go on to populateProduct, longer ones stop here.
            if (cbTemp.SelectedIndex == -1)
            {
                if (cbTemp.Text.Length > 5)
                    return;
                // Text containing any Cyrillic letter is rewritten with
                // Utils.ConvertToLatinLetters before lookup, so a short code typed in a Cyrillic
                // keyboard layout can still be resolved.
                if (Regex.IsMatch(cbTemp.Text, "\\p{IsCyrillic}"))
                    cbTemp.Text = Utils.ConvertToLatinLetters(cbTemp.Text);
            }
            populateProduct(sender as ComboBox);
            // Marking the event handled stops this SelectionChanged from bubbling further up, for
            // example to the containing grid.
            e.Handled = true;
        }
        /// <summary>
        /// Binds the brand lookup list to the combo when AppMode is 0; other modes leave its
        /// ItemsSource as set elsewhere.
        /// </summary>
        private async void crBrand_Loaded(object sender, RoutedEventArgs e)
        {
            if (AppMode != 0)
                return;
            (sender as ComboBox).ItemsSource = productBrand;
        }
        /// <summary>
        /// Brand filter keeps names that start with the typed text, ignoring case, e.g. "sa" keeps
        /// "Samsung" but not "Pisa".
        /// </summary>
        private void dgComboBrand_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            combo.IsDropDownOpen = true;
            combo.Items.Filter = (i => ((ProductBrand)i).Name.ToLower().StartsWith(combo.Text.ToLower()));
        }
        /// <summary>
        /// Brand cell editing: Return writes the selected brand Id to column 13, Tab writes it only
        /// if something is selected, and any other key puts column 13 into edit mode.
        /// </summary>
        private void dgComboBrand_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (RowIndex < 0 || !btnEdit.IsEnabled)
                return;
            ComboBox comboBox = sender as ComboBox;
            switch (e.Key)
            {
                case Key.Return:
                    DataGridCell cell1 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 13);
                    if (cell1 == null)
                        break;
                    // SelectedItem is cast with "as" and its Id read directly, so this path
                    // expects a brand to be selected when Return is pressed.
                    cell1.Value = (comboBox.SelectedItem as ProductBrand).Id;
                    break;
                case Key.Tab:
                    // Tab with SelectedIndex -1 (nothing chosen) leaves the cell value unchanged
                    // and lets focus move on.
                    if (comboBox.SelectedIndex >= 0)
                    {
                        DataGridCell cell2 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 13);
                        if (cell2 == null)
                            break;
                        cell2.Value = (comboBox.SelectedItem as ProductBrand).Id;
                        break;
                    }
                    break;
                default:
                    // Any other key opens the brand cell for editing, so typing continues inside
                    // the cell's editor.
                    DataGridCell cell3 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 13);
                    if (cell3 == null)
                        break;
                    cell3.SetIsInEditMode(true);
                    break;
            }
        }
        private async void dgComboCategory_Loaded(object sender, RoutedEventArgs e)
        {
            if (AppMode != 0 || productCategory != null)
                return;
        }
        /// <summary>
        /// Category filter uses the same case-insensitive prefix rule as the brand filter.
        /// </summary>
        private void dgComboCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            combo.IsDropDownOpen = true;
            combo.Items.Filter = (i => ((ProductCategory)i).Name.ToLower().StartsWith(combo.Text.ToLower()));
        }
        /// <summary>
        /// Category counterpart of the brand key handler, targeting column 15 with the same Return,
        /// Tab and other-key rules.
        /// </summary>
        private void dgComboCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (RowIndex < 0 || !btnEdit.IsEnabled)
                return;
            ComboBox comboBox = sender as ComboBox;
            switch (e.Key)
            {
                case Key.Return:
                    DataGridCell cell1 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 15);
                    if (cell1 == null)
                        break;
                    cell1.Value = (comboBox.SelectedItem as ProductCategory).Id;
                    break;
                case Key.Tab:
                    if (comboBox.SelectedIndex >= 0)
                    {
                        DataGridCell cell2 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 15);
                        if (cell2 == null)
                            break;
                        cell2.Value = (comboBox.SelectedItem as ProductCategory).Id;
                        break;
                    }
                    break;
                default:
                    DataGridCell cell3 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 15);
                    if (cell3 == null)
                        break;
                    cell3.SetIsInEditMode(true);
                    break;
            }
        }
        private async void dgComboSubCategory_Loaded(object sender, RoutedEventArgs e)
        {
            if (AppMode != 0 || productSubCategory != null)
                return;
            (sender as ComboBox).ItemsSource = productSubCategory;
        }
        /// <summary>
        /// SubCategory filter keeps names starting with the typed text, ignoring case.
        /// </summary>
        private void dgComboSubCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            combo.IsDropDownOpen = true;
            combo.Items.Filter = (i => ((ProductSubCategory)i).Name.ToLower().StartsWith(combo.Text.ToLower()));
        }
        /// <summary>
        /// SubCategory counterpart of the brand key handler, targeting column 17.
        /// </summary>
        private void dgComboSubCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (RowIndex < 0 || !btnEdit.IsEnabled)
                return;
            ComboBox comboBox = sender as ComboBox;
            switch (e.Key)
            {
                case Key.Return:
                    DataGridCell cell1 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 17);
                    if (cell1 == null)
                        break;
                    cell1.Value = (comboBox.SelectedItem as ProductSubCategory).Id;
                    break;
                case Key.Tab:
                    if (comboBox.SelectedIndex >= 0)
                    {
                        DataGridCell cell2 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 17);
                        if (cell2 == null)
                            break;
                        cell2.Value = (comboBox.SelectedItem as ProductSubCategory).Id;
                        break;
                    }
                    break;
                default:
                    DataGridCell cell3 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 17);
                    if (cell3 == null)
                        break;
                    cell3.SetIsInEditMode(true);
                    break;
            }
        }
        /// <summary>
        /// Type counterpart of the brand key handler, targeting column 19; SelectedItem is read as
        /// a ProductType.
        /// </summary>
        private void dgComboType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (RowIndex < 0 || !btnEdit.IsEnabled)
                return;
            ComboBox comboBox = sender as ComboBox;
            switch (e.Key)
            {
                case Key.Return:
                    DataGridCell cell1 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 19);
                    if (cell1 == null)
                        break;
                    cell1.Value = (comboBox.SelectedItem as ProductType).Id;
                    break;
                case Key.Tab:
                    if (comboBox.SelectedIndex >= 0)
                    {
                        DataGridCell cell2 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 19);
                        if (cell2 == null)
                            break;
                        cell2.Value = (comboBox.SelectedItem as ProductType).Id;
                        break;
                    }
                    break;
                default:
                    DataGridCell cell3 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 19);
                    if (cell3 == null)
                        break;
                    cell3.SetIsInEditMode(true);
                    break;
            }
        }
        /// <summary>
        /// SubType filter keeps names starting with the typed text, ignoring case.
        /// </summary>
        private void dgComboSubType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            combo.IsDropDownOpen = true;
            combo.Items.Filter = (i => ((ProductSubType)i).Name.ToLower().StartsWith(combo.Text.ToLower()));
        }
        /// <summary>
        /// SubType counterpart of the brand key handler, targeting column 21.
        /// </summary>
        private void dgComboSubType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (RowIndex < 0 || !btnEdit.IsEnabled)
                return;
            ComboBox comboBox = sender as ComboBox;
            switch (e.Key)
            {
                case Key.Return:
                    DataGridCell cell1 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 21);
                    if (cell1 == null)
                        break;
                    cell1.Value = (comboBox.SelectedItem as ProductSubType).Id;
                    break;
                case Key.Tab:
                    if (comboBox.SelectedIndex >= 0)
                    {
                        DataGridCell cell2 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 21);
                        if (cell2 == null)
                            break;
                        cell2.Value = (comboBox.SelectedItem as ProductSubType).Id;
                        break;
                    }
                    break;
                default:
                    DataGridCell cell3 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 21);
                    if (cell3 == null)
                        break;
                    cell3.SetIsInEditMode(true);
                    break;
            }
        }
        /// <summary>
        /// Style filter keeps names starting with the typed text, ignoring case.
        /// </summary>
        private void dgComboStyle_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            combo.IsDropDownOpen = true;
            combo.Items.Filter = (i => ((ProductStyle)i).Name.ToLower().StartsWith(combo.Text.ToLower()));
        }
        /// <summary>
        /// Style counterpart of the brand key handler, targeting column 23.
        /// </summary>
        private void dgComboStyle_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (RowIndex < 0 || !btnEdit.IsEnabled)
                return;
            ComboBox comboBox = sender as ComboBox;
            switch (e.Key)
            {
                case Key.Return:
                    DataGridCell cell1 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 23);
                    if (cell1 == null)
                        break;
                    cell1.Value = (comboBox.SelectedItem as ProductStyle).Id;
                    break;
                case Key.Tab:
                    if (comboBox.SelectedIndex >= 0)
                    {
                        DataGridCell cell2 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 23);
                        if (cell2 == null)
                            break;
                        cell2.Value = (comboBox.SelectedItem as ProductStyle).Id;
                        break;
                    }
                    break;
                default:
                    DataGridCell cell3 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 23);
                    if (cell3 == null)
                        break;
                    cell3.SetIsInEditMode(true);
                    break;
            }
        }
        /// <summary>
        /// Variant filter keeps names starting with the typed text, ignoring case.
        /// </summary>
        private void dgComboVariant_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            combo.IsDropDownOpen = true;
            combo.Items.Filter = (i => ((ProductVariant)i).Name.ToLower().StartsWith(combo.Text.ToLower()));
        }
        /// <summary>
        /// Variant counterpart of the brand key handler, targeting column 25.
        /// </summary>
        private void dgComboVariant_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (RowIndex < 0 || !btnEdit.IsEnabled)
                return;
            ComboBox comboBox = sender as ComboBox;
            switch (e.Key)
            {
                case Key.Return:
                    DataGridCell cell1 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 25);
                    if (cell1 == null)
                        break;
                    cell1.Value = (comboBox.SelectedItem as ProductVariant).Id;
                    break;
                case Key.Tab:
                    if (comboBox.SelectedIndex >= 0)
                    {
                        DataGridCell cell2 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 25);
                        if (cell2 == null)
                            break;
                        cell2.Value = (comboBox.SelectedItem as ProductVariant).Id;
                        break;
                    }
                    break;
                default:
                    DataGridCell cell3 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 25);
                    if (cell3 == null)
                        break;
                    cell3.SetIsInEditMode(true);
                    break;
            }
        }
        private async void dgComboColor_Loaded(object sender, RoutedEventArgs e)
        {
            if (AppMode != 0 || productColor != null)
                return;
            (sender as ComboBox).ItemsSource = productColor;
        }
        /// <summary>
        /// Color filter keeps names starting with the typed text, ignoring case, e.g. "bl" keeps
        /// "Black" and "Blue" but not "Navy Blue".
        /// </summary>
        private void dgComboColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            combo.IsDropDownOpen = true;
            combo.Items.Filter = (i => ((ProductColor)i).Name.ToLower().StartsWith(combo.Text.ToLower()));
        }
        /// <summary>
        /// Color counterpart of the brand key handler, targeting column 27.
        /// </summary>
        private void dgComboColor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (RowIndex < 0 || !btnEdit.IsEnabled)
                return;
            ComboBox comboBox = sender as ComboBox;
            switch (e.Key)
            {
                case Key.Return:
                    DataGridCell cell1 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 27);
                    if (cell1 == null)
                        break;
                    cell1.Value = (comboBox.SelectedItem as ProductColor).Id;
                    break;
                case Key.Tab:
                    if (comboBox.SelectedIndex >= 0)
                    {
                        DataGridCell cell2 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 27);
                        if (cell2 == null)
                            break;
                        cell2.Value = (comboBox.SelectedItem as ProductColor).Id;
                        break;
                    }
                    break;
                default:
                    DataGridCell cell3 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 27);
                    if (cell3 == null)
                        break;
                    cell3.SetIsInEditMode(true);
                    break;
            }
        }
        /// <summary>
        /// Binds the size lookup list when AppMode is 0.
        /// </summary>
        private async void dgComboSize_Loaded(object sender, RoutedEventArgs e)
        {
            if (AppMode != 0)
                return;
            (sender as ComboBox).ItemsSource = productSize;
        }
        /// <summary>
        /// Size filter keeps names starting with the typed text, ignoring case.
        /// </summary>
        private void dgComboSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            combo.IsDropDownOpen = true;
            combo.Items.Filter = (i => ((ProductSize)i).Name.ToLower().StartsWith(combo.Text.ToLower()));
        }
        /// <summary>
        /// Size counterpart of the brand key handler, writing the selected size Id to column 29.
        /// </summary>
        private void dgComboSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (RowIndex < 0 || !btnEdit.IsEnabled)
                return;
            ComboBox comboBox = sender as ComboBox;
            switch (e.Key)
            {
                case Key.Return:
                    DataGridCell cell1 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 29);
                    if (cell1 == null)
                        break;
                    cell1.Value = (comboBox.SelectedItem as ProductSize).Id;
                    break;
                case Key.Tab:
                    if (comboBox.SelectedIndex >= 0)
                    {
                        DataGridCell cell2 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 29);
                        if (cell2 == null)
                            break;
                        cell2.Value = (comboBox.SelectedItem as ProductSize).Id;
                        break;
                    }
                    break;
                default:
                    DataGridCell cell3 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 29);
                    if (cell3 == null)
                        break;
                    cell3.SetIsInEditMode(true);
                    break;
            }
        }
        /// <summary>
        /// Binds the rack lookup list when AppMode is 0.
        /// </summary>
        private async void dgComboRack_Loaded(object sender, RoutedEventArgs e)
        {
            if (AppMode != 0)
                return;
            (sender as ComboBox).ItemsSource = productRack;
        }
        /// <summary>
        /// Rack filter keeps names starting with the typed text, ignoring case.
        /// </summary>
        private void dgComboRack_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            combo.IsDropDownOpen = true;
            combo.Items.Filter = (i => ((ProductRack)i).Name.ToLower().StartsWith(combo.Text.ToLower()));
        }
        /// <summary>
        /// Rack counterpart of the brand key handler, writing the selected rack Id to column 31.
        /// </summary>
        private void dgComboRack_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (RowIndex < 0 || !btnEdit.IsEnabled)
                return;
            ComboBox comboBox = sender as ComboBox;
            switch (e.Key)
            {
                case Key.Return:
                    DataGridCell cell1 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 31);
                    if (cell1 == null)
                        break;
                    cell1.Value = (comboBox.SelectedItem as ProductRack).Id;
                    break;
                case Key.Tab:
                    if (comboBox.SelectedIndex >= 0)
                    {
                        DataGridCell cell2 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 31);
                        if (cell2 == null)
                            break;
                        cell2.Value = (comboBox.SelectedItem as ProductRack).Id;
                        break;
                    }
                    break;
                default:
                    DataGridCell cell3 = FindDataGridCell(dataGrid.GetRowElementByIndex(RowIndex), 31);
                    if (cell3 == null)
                        break;
                    cell3.SetIsInEditMode(true);
                    break;
            }
        }
        /// <summary>
        /// Binds the constant product unit list when AppMode is 0.
        /// </summary>
        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            if (AppMode != 0)
                return;
            (sender as ComboBox).ItemsSource = PrivoLia.TELREMEXConstants.PRODUCT_UNIT;
        }
        /// <summary>
        /// Defaults an expiry date picker to the current moment when AppMode is 0.
        /// </summary>
        private void dpExpiryDate_Loaded(object sender, RoutedEventArgs e)
        {
            if (AppMode != 0)
                return;
            DatePicker datePicker = sender as DatePicker;
            // SelectedDate is nullable: a null date compares unequal to DateTime.MinValue and so
            // is left null, and only an explicit MinValue gets replaced.
            if (!(datePicker.SelectedDate == DateTime.MinValue))
                return;
            // DateTime.Now carries the time of day as well as the date.
            datePicker.SelectedDate = DateTime.Now;
        }

        /// <summary>
        /// Loads the branch stock distribution off the UI thread, then shows it in dataGridBSD
        /// inside a wait indicator.
        /// </summary>
        private void btnBSD_Click(object sender, RoutedEventArgs e)
        {
            // BeginWait is dispatched to the UI thread first, so the wait state is visible before
            // the background fetch starts.
            Dispatcher.Invoke((Action)(() => BeginWait()));
            Task.Run(() =>
            {
                // The service call runs inside Task.Run using the login's access token and account
                // id, so a slow response does not freeze the window.
                FensaLia.ModelLayer.BranchStockDistribution branchStockDistribution = gspObsSettingGetBranchStockDistribution.getBranchStockDistribution(PrivoLia.TELREMEXConstants.Transactions, loginData.AccessToken, loginData.AccountID);
                // A null result keeps the earlier BranchStockDistributionData rather than
                // replacing it with nothing.
                if (branchStockDistribution != null)
                    BranchStockDistributionData = Mapper.Map(branchStockDistribution);
                // Dispatcher.Invoke is synchronous, so the field written on the background thread
                // above is already set when this UI-thread block reads it.
                Dispatcher.Invoke((Action)(() =>
                {
                    // Clears any previous search text before the panel is shown again.
                    BranchStockDistributionData.Search = "";
                    SearchPanelBSD searchPanelBSD = new SearchPanelBSD();
                    searchPanelBSD.DataContext = BranchStockDistributionData;
                    // Rows come from the first gspObsBranchStockDistributionData entry whose
                    // Branch.Id equals the login's BranchId; ToList gives the grid its own list.
                    if (BranchStockDistributionData != null)
                        dataGridBSD.ItemsSource = gspObsBranchStockDistributionData.Where(q => q.Branch.Id == loginData.BranchId).FirstOrDefault().BranchStockDistributionData.ToList();
                    gridBSD.Visibility = Visibility.Visible;
                }));
                // EndWait is dispatched only after the display block has finished, because both
                // Invoke calls block the background task in turn.
                Dispatcher.Invoke((Action)(() => EndWait()));
            });
        }

        /// <summary>
        /// Enables the branch stock distribution button according to the user's permission for that
        /// transaction.
        /// </summary>
        private void btnBSD_Loaded(object sender, RoutedEventArgs e)
        {
            // Outside ApplicationMode.User the button is disabled regardless of permissions.
            if (AppMode != ApplicationMode.User)
            {
                (sender as Button).IsEnabled = false;
            }
            else
            {
                // Looks up the first permission entry for Transaction.BranchStockDistribution;
                // FullAccess, EditOnly and ReadOnly all enable the button, Denied disables it, and
                // a value outside these four cases leaves IsEnabled as it is.
                switch (TELREMEXConstants.LookupPermissions.Where(x => x.PermissionId == (int?)Transaction.BranchStockDistribution).Select(x => x.IsPermitted).FirstOrDefault())
                {
                    case PrivoLia.Account.Access.FullAccess:
                        (sender as Button).IsEnabled = true;
                        break;
                    case PrivoLia.Account.Access.EditOnly:
                        (sender as Button).IsEnabled = true;
                        break;
                    case PrivoLia.Account.Access.ReadOnly:
                        (sender as Button).IsEnabled = true;
                        break;
                    case PrivoLia.Account.Access.Denied:
                        (sender as Button).IsEnabled = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Toggles the return-merchandise panel: the first click shows it and loads matching
        /// records, the next click hides it and disables its controls.
        /// </summary>
        private void btnRMA_Click(object sender, RoutedEventArgs e)
        {
            // RMAon is flipped before anything else, so the branch below acts on the new state,
            // e.g. false becomes true and the panel opens.
            RMAon = !RMAon;
            BeginWait();

            if (RMAon)
            {
                // Called from the click handler on the UI thread, so this Invoke runs the block at
                // once before the query below.
                Dispatcher.Invoke(() =>
                {
                    gridRMA.Visibility = Visibility.Visible;

                    txtRMA_SEARCH.Text = "";

                    btnRMA.Opacity = 10.0;
                    cbRMAStatus.IsEnabled = true;
                    btnRMASearch.IsEnabled = true;
                    // Print stays disabled on opening, even while search and status are enabled.
                    btnRMAPrint.IsEnabled = false;
                    RMAPanel.IsEnabled = true;

                });

                // Collects Ids of gspObsReturnMercData entries whose EntityType.Id is 75 and whose
                // branch is the login branch.
                var RMAIds = gspObsReturnMercData.Where(q => q.EntityType.Id.Value.Equals(75L) && q.Branch.Id == loginData.BranchId).Select(x => x.Id.Value).ToList();
                // The query stays unexecuted here; InactiveAndActive is applied to it before
                // ToList below runs it.
                IQueryable<ReturnMerch> _returnMercs = syncDbContextRead.Set<ReturnMerch>().Where(x => RMAIds.Contains(x.Id)).InactiveAndActive();

                // ToList runs the query against syncDbContextRead and hands the grid a concrete
                // list; RefreshData then redraws it.
                dataGridFromToRMA.ItemsSource = _returnMercs.ToList();
                dataGridFromToRMA.RefreshData();
            }
            else
            {
                // Closing collapses the panel first, then turns every RMA control off and restores
                // the button's opacity to 1.0.
                gridRMA.Visibility = Visibility.Collapsed;

                Dispatcher.Invoke(() =>
                {
                    btnRMA.Opacity = 1.0;
                    cbRMAStatus.IsEnabled = false;
                    btnRMASearch.IsEnabled = false;
                    btnRMAPrint.IsEnabled = false;
                    RMAPanel.IsEnabled = false;
                });
            }
            // EndWait runs on both branches, pairing with the BeginWait above.
            EndWait();

        }

        /// <summary>
        /// Enables the RMA button according to the user's Return_Merchandise_Authorization
        /// permission.
        /// </summary>
        private void btnRMA_Loaded(object sender, RoutedEventArgs e)
        {
            // Any AppMode other than 0 disables the button.
            if (AppMode != 0)
            {
                (sender as Button).IsEnabled = false;
            }
            else
            {
                // Same mapping as the branch stock button: FullAccess, EditOnly and ReadOnly
                // enable, Denied disables, and a value outside these four cases leaves IsEnabled
                // as it is.
                switch (TELREMEXConstants.LookupPermissions.Where(x => x.PermissionId == (int?)Transaction.Return_Merchandise_Authorization).Select(x => x.IsPermitted).FirstOrDefault())
                {
                    case PrivoLia.Account.Access.FullAccess:
                        (sender as Button).IsEnabled = true;
                        break;
                    case PrivoLia.Account.Access.EditOnly:
                        (sender as Button).IsEnabled = true;
                        break;
                    case PrivoLia.Account.Access.ReadOnly:
                        (sender as Button).IsEnabled = true;
                        break;
                    case PrivoLia.Account.Access.Denied:
                        (sender as Button).IsEnabled = false;
                        break;
                }
            }
        }





    }
}
