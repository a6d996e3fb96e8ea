using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// This helper class is used to maintain the WPF DataGrid.
    /// </summary>
    public static class DataGridHelper
    {
        /// <summary>
        /// This method is used to Refresh DataGridRow Header By Row Deletion
        /// </summary>
        public static void RefreshingDataGridRowHeaderByRowDeletion(DataGrid dataGrid, int rowCount)
        {
            for (int i = 0; i < rowCount; i++)
            {
                // Only rows with generated containers are renumbered; virtualized rows keep their
                // old headers until they are realized.
                var row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(i);

                if (row != null)
                {
                    row.Header = (row.GetIndex() + 1).ToString();
                }
            }
        }

        /// <summary>
        /// To do custom routine to Handle Last Cell Tab Key Behaviour in Datagrid
        /// </summary>
        public static void DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(this DataGrid dataGrid, KeyEventArgs e)
        {
            // CurrentColumn is assumed non-null; with no current cell this throws.
            if (dataGrid.CurrentColumn.DisplayIndex == dataGrid.Columns.Count - 1)
            {
                if (e.Key == Key.Tab)
                {
                    // Tab from the last column commits the whole row and is swallowed, so focus
                    // does not leave the grid.
                    dataGrid.CommitEdit(DataGridEditingUnit.Row, true);
                    e.Handled = true;
                }
            }

        }

        /// <summary>
        /// This method is used to set focus to the first cell of the newly added row
        /// </summary>
        public static void DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(this DataGrid dataGrid, DataGridRowEditEndingEventArgs e)
        {
            try
            {
                dataGrid.Focus();
                int intColIndex;
                for (intColIndex = 0; intColIndex < dataGrid.Columns.Count; intColIndex++)
                {
                    if ((dataGrid.Columns[intColIndex].Visibility == Visibility.Visible))
                    {
                        // Moves to the row after the edited one. On the last item the index goes
                        // out of range and the empty catch drops the whole step.
                        dataGrid.CurrentCell = new DataGridCellInfo(dataGrid.Items[e.Row.GetIndex() + 1],
                            dataGrid.Columns[intColIndex]);
                        break;
                    }
                }
                if (dataGrid.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    // Full-row selection would reject single-cell selection, so the unit is
                    // switched before a cell is selected.
                    dataGrid.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
                dataGrid.SelectedCells.Clear();
                var gridCell = dataGrid.CurrentCell;
                dataGrid.SelectedCells.Add(dataGrid.CurrentCell);
                dataGrid.BeginEdit();
            }
            catch { }

        }

        /// <summary>
        /// This method is used to set focus to the first cell row and column.
        /// </summary>
        public static void FirstRowFocusToFirstColumn(DataGrid dataGrid, int rowindex)
        {
            try
            {
                dataGrid.Focus();
                int intColIndex;
                for (intColIndex = 0; intColIndex < dataGrid.Columns.Count; intColIndex++)
                {
                    if ((dataGrid.Columns[intColIndex].Visibility == Visibility.Visible))
                    {
                        dataGrid.CurrentCell = new DataGridCellInfo(dataGrid.Items[rowindex],
                            dataGrid.Columns[intColIndex]);
                        break;
                    }
                }
                if (dataGrid.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    dataGrid.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
                dataGrid.SelectedCells.Clear();
                var gridCell = dataGrid.CurrentCell;
                dataGrid.SelectedCells.Add(dataGrid.CurrentCell);
                dataGrid.BeginEdit();
            }
            catch { }

        }

        /// <summary>
        /// This method is used to set the DataGrid Cell's ReadOnly style.
        /// </summary>
        public static void SetDataGridCellReadOnlyStyle(DataGridColumn dgColumn)
        {

            var dicResourceStyle = new ResourceDictionary();
            dicResourceStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/DataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            dgColumn.IsReadOnly = true;
            dgColumn.CellStyle = (Style)dicResourceStyle["DataGridCellReadOnlyStyle"];

        }

        /// <summary>
        /// This method is used to set focus to the current cell.
        /// </summary>
        public static void SettingFocusToTheCurrentCellOfTheDataGrid(DataGrid dataGrid, UserControl transactionUC)
        {
            int colIndex = 0;
            // Despite the name, this takes the last item, the new or last row, with the first
            // column.
            var firstItem = dataGrid.Items[dataGrid.Items.Count - 1];
            var firstCol = dataGrid.Columns[colIndex];
            int rowIndex = dataGrid.Items.IndexOf(firstItem);
            dataGrid.SelectedCells.Clear();
            dataGrid.SelectedCells.Add(new DataGridCellInfo(firstItem, firstCol));

            // Focusing runs at Background priority so the row and cell containers exist before
            // GetCell looks them up.
            transactionUC.Dispatcher.BeginInvoke(
                new System.Windows.Threading.DispatcherOperationCallback(param =>
                {
                    var curCell = GetCell(dataGrid, rowIndex, colIndex);
                    // GetCell can return null when the containers are not generated, in which
                    // case focusing is skipped.
                    if (curCell == null)
                    {
                        return null;
                    }
                    curCell.Focus();
                    dataGrid.BeginEdit();

                    return null;
                }
                ), System.Windows.Threading.DispatcherPriority.Background, new object[] { null });
        }

        /// <summary>
        /// This method is used to get DataGridCell.
        /// </summary>
        public static DataGridCell GetCell(DataGrid dataGrid, int row, int column)
        {
            //Get the DataGridRow from the row index
            var rowContainer = GetRow(dataGrid, row);

            if (rowContainer != null)
            {
                //get the primitive presenter of the row
                var presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);

                if (presenter != null)
                {
                    // obtain the DataGridCell from the cell's index
                    var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);


                    if (cell == null)
                    {
                        // The cell may be virtualized, so it is scrolled into view and looked up
                        // once more.
                        dataGrid.ScrollIntoView(rowContainer, dataGrid.Columns[column]);
                        cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                    }


                    return cell;
                }
            }

            return null;
        }

        /// <summary>
        /// This method is used to get DataGridRow.
        /// </summary>
        public static DataGridRow GetRow(this DataGrid dataGrid, int index)
        {
            //get the DataGridRow where index is specified.
            var row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(index);

            if (row == null)
            {
                // An index past the end still throws in ScrollIntoView; the count check only
                // guards an empty grid.
                if (dataGrid.Items.Count > 0)
                {
                    //may be virtualized, bring intoview and try again
                    dataGrid.ScrollIntoView(dataGrid.Items[index]);

                    // UpdateLayout forces the container to be generated before the second lookup.
                    dataGrid.UpdateLayout();
                    row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(index);
                }
            }

            return row;
        }

        /// <summary>
        /// This method is used to get DataGridCell.
        /// </summary>
        public static DataGridCell GetCell(DataGrid dataGrid1, DataGridRow row, int column)
        {
            if (row != null)
            {
                var presenter = GetVisualChild<DataGridCellsPresenter>(row);
                if (presenter == null)
                {
                    dataGrid1.ScrollIntoView(row, dataGrid1.Columns[column]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(row);
                }
                // If the presenter is still null after scrolling, this throws.
                var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);

                return cell;
            }

            return null;
        }

        /// <summary>
        /// This method is used to get DataGridCellsPresenter visual children.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            // Depth-first search that returns the first match, which may be nested several levels
            // down.
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }

            return child;
        }

        /// <summary>
        /// This method is used to find parent of DataGrid.
        /// </summary>
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject == null)
            {
                return null;
            }

            if (parentObject is T)
            {
                return (T)parentObject;
            }

            // Walks the visual tree only, so elements that have only a logical parent return null.
            return TryFindParent<T>(parentObject);
        }

        /// <summary>
        /// The member that a grid column's binding reads (its path); an empty name when the column
        /// has no binding.
        /// </summary>
        public static BindingMemberData GetBindingMember(DataGridColumn column)
        {
            System.Windows.Data.Binding binding = (column as DataGridBoundColumn)?.Binding as System.Windows.Data.Binding;
            return new BindingMemberData { Name = binding != null && binding.Path != null ? binding.Path.Path : string.Empty };
        }
    }

    /// <summary>
    /// The bound member of a grid column, as DataGridHelper.GetBindingMember finds it.
    /// </summary>
    public class BindingMemberData
    {
        public string Name { get; set; }
    }
}
