/*
 * Configures a DataGrid for data entry: styles come from a shared resource dictionary, and the
 * font comes from the logged-in user's session settings. The grid starts a cell edit whenever it
 * gets keyboard focus, loads a row or changes its cell selection, so the current cell tends to sit
 * in edit mode. A few properties rename DataGrid settings for the screens' markup, and a handful
 * of plain settings are stored for other code to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TalleTor.Constants;
using System.Windows.Media;
namespace GarlaRex.ControlFactory
{
    public class EntryDataGrid : DataGrid
    {
        /// <summary>
        /// Holds the dictionary loaded from the resource library; the constructor reads its three
        /// grid styles by key.
        /// </summary>
        ResourceDictionary MyStyle;
        public EntryDataGrid()
        {
            MyStyle = new ResourceDictionary();
            // Setting Source loads the XAML at once, so if the referenced assembly or file cannot
            // be found, the constructor throws.
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            this.ColumnHeaderStyle = (Style)MyStyle["DataGridColumnHeaderStyle"];
            this.RowHeaderStyle = (Style)MyStyle["DataGridRowHeaderStyle"];
            this.Style = (Style)MyStyle["DataGridStyle1"];
            SnapsToDevicePixels = true;
            // Columns come only from code, and users cannot add, sort, resize or delete rows or
            // columns through the grid itself.
            AutoGenerateColumns = false;
            this.CanUserAddRows = false;
            this.CanUserSortColumns= false;
            this.CanUserResizeRows = false;
            this.CanUserResizeColumns = false;
            this.CanUserDeleteRows= false;
            this.Background = new SolidColorBrush(Colors.Azure);
            this.Focusable = true;
            this.Focus();
            // Clicking a cell selects just that cell, while clicking a row header selects the
            // whole row.
            this.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.RowHeaderWidth = 45;
            this.RowHeight = 25;
            this.Padding = new System.Windows.Thickness(0, 0, 0, 0);

            // The session values are read only here, so they must be set before the grid is
            // created; a later change does not reach an existing grid.
            string fontType = LoginUserSession._appFontType;
            string fontStyle = LoginUserSession._appFontStyle;
            int fontSize = LoginUserSession._appFontSize;

            if (!string.IsNullOrEmpty(fontType))
                this.FontFamily = new FontFamily(fontType);

            // The comparison is exact and case-sensitive: "bold" or null falls through to Normal.
            if (fontStyle == "Bold")
                this.FontWeight = System.Windows.FontWeights.Bold;
            else if (fontStyle == "UltraBold")
                this.FontWeight = System.Windows.FontWeights.UltraBold;
            else if (fontStyle == "Regular")
                this.FontWeight = System.Windows.FontWeights.Regular;
            else
                this.FontWeight = System.Windows.FontWeights.Normal;

            // Only 13 and 14 are used as given; any other size, such as 16 or 0, becomes 12.
            if (fontSize == 13)
                this.FontSize = fontSize;
            else if (fontSize == 14)
                this.FontSize = fontSize;
            else
                this.FontSize = 12;

            this.SelectedCellsChanged += new SelectedCellsChangedEventHandler(EntryDataGrid_SelectedCellsChanged);
            this.LoadingRow += new EventHandler<DataGridRowEventArgs>(EntryDataGrid_LoadingRow);
            this.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(EntryDataGrid_GotKeyboardFocus);
        }

        /// <summary>
        /// BeginEdit works on the current cell and does nothing when there is none, so focusing an
        /// empty grid starts no edit.
        /// </summary>
        void EntryDataGrid_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            BeginEdit();
        }

        void EntryDataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (this.SelectionUnit==DataGridSelectionUnit.FullRow)
                {
                    var list = this.ItemsSource as System.Collections.IList;
                    var item = this.CurrentCell;
                    if (list.Count > 1)
                    {
                        if (System.Windows.MessageBox.Show("Are you sure, want to delete the Row?", "Message", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question) == MessageBoxResult.OK)
                        {
                            list.Remove(this.SelectedItem);
                            Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this, list.Count);
                            this.SelectionUnit = DataGridSelectionUnit.Cell;
                            System.Windows.MessageBox.Show("Row deleted successfully", "Message");
                        }
                        else
                        {
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Whether the grid shows the blank row for a new item.
        /// </summary>
        public bool VisibleNewRow
        {
            // The constructor sets CanUserAddRows to false, so the blank new-item row stays hidden
            // until this is set to true.
            get { return CanUserAddRows; }
            set { CanUserAddRows = value; }
        }

        public bool HasItem { get { return HasItems; } }
        /// <summary>
        /// SelectedIndex is -1 when no row is selected.
        /// </summary>
        public bool IsSelectedIndex { get { return SelectedIndex >= 0; } }

        // Row settings of the screens that fill the grid themselves.
        public int MinRow { get; set; }
        /// <summary>
        /// The grid itself does not read these settings; they only hold values for the screens that
        /// use them.
        /// </summary>
        public bool AddMinRow { get; set; }
        public bool CanInsertNewRow { get; set; }

        public void ClearBinding()
        {
            // Only the binding on ItemsSource is removed, so the grid stops following the bound
            // collection.
            BindingOperations.ClearBinding(this, ItemsSourceProperty);
        }

        /// <summary>
        /// Ends the cell and row edit in progress without keeping it, so the rows can be cleared.
        /// </summary>
        public void ClearAndEndEditTransaction()
        {
            // The cell edit is cancelled first and then the row edit, so neither the edited value
            // nor the row's pending changes are kept.
            CancelEdit(DataGridEditingUnit.Cell);
            CancelEdit(DataGridEditingUnit.Row);
        }

        public void RefreshingDataGridRowHeaderByRowDeletion(int rowCount)
        {
            // Passes this grid and the given row count to the shared helper.
            Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this, rowCount);
        }

        void EntryDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // LoadingRow fires once for each row container the grid creates, so each new row tries
            // to restart the edit on the current cell.
            this.BeginEdit();
        }

        void EntryDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            // Moving the selection to another cell puts that cell straight into edit mode.
            this.BeginEdit();
        }

        /// <summary>
        /// The count of records the grid shows, as the view binds it.
        /// </summary>
        public static readonly DependencyProperty TotalRecordsProperty = DependencyProperty.Register("TotalRecords", typeof(int), typeof(EntryDataGrid));
        /// <summary>
        /// No default metadata is given, so TotalRecords reads 0 until set or bound.
        /// </summary>
        public int TotalRecords
        {
            get { return (int)GetValue(TotalRecordsProperty); }
            set { SetValue(TotalRecordsProperty, value); }
        }

        /// <summary>
        /// Whether the cells show their grid lines.
        /// </summary>
        public bool DisplayCellBorder
        {
            // Horizontal or Vertical lines also read as true, while setting true always switches
            // on All.
            get { return GridLinesVisibility != DataGridGridLinesVisibility.None; }
            set { GridLinesVisibility = value ? DataGridGridLinesVisibility.All : DataGridGridLinesVisibility.None; }
        }

        // Entry setting that the screens' markup gives the grid.
        public bool RowReorderEnabled { get; set; }
    }
}
