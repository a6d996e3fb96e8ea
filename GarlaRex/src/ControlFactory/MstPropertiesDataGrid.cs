/*
 * A WPF DataGrid that sets its look and editing options in the constructor and takes its font
 * family, weight and size from the logged-in session. It calls BeginEdit whenever a row loads or
 * the selected cells change, so the current cell stays editable. When the grid is in full-row
 * selection, Delete removes the selected item from the bound list after the user confirms, then
 * renumbers the row headers through a helper. The grid never removes its last remaining row this
 * way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Input;
using System.Windows.Media;
using TalleTor.Constants;
using DevExpress.Xpf.Grid;
using System.Collections;
using Constants = TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// This class used to Create DataGrid with necessary Properties
    /// </summary>
    public class MstPropertiesDataGrid : DataGrid
    {
        public MstPropertiesDataGrid() { 
            this.AutoGenerateColumns = false;
            this.CanUserAddRows = false;
            this.CanUserSortColumns = false;
            this.CanUserResizeRows = false;
            this.CanUserResizeColumns = true;
            this.Background = new SolidColorBrush(Colors.Azure);
            this.AlternatingRowBackground = new SolidColorBrush(Colors.AliceBlue);
            this.Focusable = true;
            this.Focus();
            // Clicking a row header selects that row. The Delete handler acts only in FullRow
            // mode, which this constructor does not set.
            this.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.RowHeaderWidth = 45;
            this.RowHeight = 25;
            
            this.Padding = new Thickness(0, 0, 0, 0);

                string fontName = Constants.LoginUserSession._appFontType;
                string fontWeight = Constants.LoginUserSession._appFontStyle;
                int appFontSize = Constants.LoginUserSession._appFontSize;

                if (!string.IsNullOrEmpty(fontName))
                    this.FontFamily = new FontFamily(fontName);

                // The weight string must match exactly. Any other value, including null, gives
                // Normal.
                if (fontWeight == "Bold")
                    this.FontWeight = FontWeights.Bold;
                else if (fontWeight == "UltraBold")
                    this.FontWeight = FontWeights.UltraBold;
                else if (fontWeight == "Regular")
                    this.FontWeight = FontWeights.Regular;
                else
                    this.FontWeight = FontWeights.Normal;

                // Only sizes 13 and 14 are honoured. Any other size, such as 16 or 0, falls back
                // to 12.
                if (appFontSize == 13)
                    this.FontSize = appFontSize;
                else if (appFontSize == 14)
                    this.FontSize = appFontSize;
                else
                    this.FontSize = 12;
            

            this.SelectedCellsChanged += EntryDataGrid_SelectedCellsChanged;
            this.LoadingRow += EntryDataGrid_LoadingRow;
            // Hooked on Loaded, after the screen's own PreviewKeyDown handlers, so a screen that
            // deletes rows itself on Delete runs first and keeps its own rules.
            this.Loaded += (s, e) => { this.PreviewKeyDown -= EntryDataGrid_PreviewKeyDown; this.PreviewKeyDown += EntryDataGrid_PreviewKeyDown; };
        }

        /// <summary>
        /// Keys other than Delete, and Delete in any selection mode except FullRow, pass through
        /// untouched.
        /// </summary>
        private void EntryDataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (this.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    // ItemsSource is expected to implement IList, because the item is removed from
                    // it directly.
                    var lst = this.ItemsSource as IList;

                    var cc = this.CurrentCell; 
                    
                    // When only one row is left, the key is swallowed, so the last row stays.
                    if (lst.Count > 1)
                    {
                        if (MessageBox.Show("Are you sure, want to delete the Row?", "Message", MessageBoxButton.OKCancel,MessageBoxImage.Question) == MessageBoxResult.OK)
                        {
                            // Only SelectedItem is removed, even when several rows are selected.
                            lst.Remove(this.SelectedItem);

                            // Passes the new count so the row headers are renumbered to match the
                            // shorter list.
                            Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this, lst.Count);

                            // Leaving FullRow mode means a further Delete does nothing here until
                            // FullRow is set again.
                            this.SelectionUnit = DataGridSelectionUnit.Cell;

                            MessageBox.Show("Row deleted successfully", "Message");
                        }
                        else
                        {
                            // Marking the key handled stops the grid's own Delete handling after
                            // the user cancels.
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        
        /// <summary>
        /// Each row that loads starts an edit, so the user can type without first entering edit
        /// mode.
        /// </summary>
        private void EntryDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            this.BeginEdit();
        }

        /// <summary>
        /// A new selection immediately opens the current cell for editing.
        /// </summary>
        private void EntryDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            this.BeginEdit();
        }
    }
}
