// Stand-in for the DevExpress WPF grid (DevExpress.Xpf.Grid): the grid control, its views,
// columns, bands and summaries, with the members that this program calls. Rows are the items of
// ItemsSource; a row handle is the row's index in it. Grouping and printing are not done here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Printing;

namespace DevExpress.Xpf.Grid
{
    public abstract class DataControlBase : Control
    {
        public const int InvalidRowHandle = int.MinValue;

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(DataControlBase));

        private DataViewBase view;

        protected DataControlBase()
        {
            Columns = new GridColumnCollection();
        }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public GridColumnCollection Columns { get; }
        public IEnumerable ColumnsSource { get; set; }
        public DataTemplateSelector ColumnGeneratorTemplateSelector { get; set; }
        public AutoGenerateColumnsMode AutoGenerateColumns { get; set; }
        public bool EnableSmartColumnsGeneration { get; set; }
        public MultiSelectMode SelectionMode { get; set; }
        public GridColumn CurrentColumn { get; set; }
        public object CurrentItem { get; set; }
        public object SelectedItem { get; set; }

        public DataViewBase View
        {
            get { return view; }
            set { view = value; if (value != null) value.DataControl = this; }
        }

        /// <summary>The value of the current column in the current row.</summary>
        public object CurrentCellValue
        {
            get { return CurrentColumn == null ? null : RowValues.Get(CurrentItem, CurrentColumn.FieldName); }
        }

        public int VisibleRowCount { get { return Rows.Count; } }

        /// <summary>The column that the rows are sorted by (see DataViewBase.SortBy), if any.</summary>
        internal ColumnBase SortColumn { get; set; }
        internal bool SortDescending { get; set; }

        internal IList Rows
        {
            get
            {
                var source = ItemsSource is IListSource ? ((IListSource)ItemsSource).GetList() : ItemsSource;
                var rows = source as IList ?? (source as IEnumerable)?.Cast<object>().ToList() ?? (IList)new object[0];
                if (SortColumn == null) return rows;
                var sorted = rows.Cast<object>().OrderBy(r => RowValues.Get(r, SortColumn.FieldName), Comparer<object>.Default);
                return (SortDescending ? sorted.Reverse() : sorted).ToList();
            }
        }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < Rows.Count ? Rows[rowHandle] : null;
        }

        public int GetRowHandleByListIndex(int listIndex) { return listIndex; }

        public int GetRowVisibleIndexByHandle(int rowHandle) { return rowHandle; }

        public bool IsGroupRowHandle(int rowHandle) { return rowHandle < 0 && rowHandle != InvalidRowHandle; }

        public void SelectItem(int rowHandle) { SelectedItem = GetRow(rowHandle); }

        public object GetRowValue(object row, string fieldName) { return RowValues.Get(row, fieldName); }

        internal object GetCellValue(int rowHandle, string fieldName) { return RowValues.Get(GetRow(rowHandle), fieldName); }

        public void SetCellValue(int rowHandle, string fieldName, object value) { RowValues.Set(GetRow(rowHandle), fieldName, value); }

        public string GetCellDisplayText(int rowHandle, string fieldName)
        {
            return Convert.ToString(GetCellValue(rowHandle, fieldName));
        }

        public string GetCellDisplayTextByListIndex(int listIndex, string fieldName)
        {
            return GetCellDisplayText(GetRowHandleByListIndex(listIndex), fieldName);
        }

        public object GetFocusedRow() { return GetRow(View == null ? 0 : View.FocusedRowHandle); }

        public object GetFocusedRowCellValue(string fieldName) { return RowValues.Get(GetFocusedRow(), fieldName); }
    }

    public class GridControl : DataControlBase
    {
        public GridControl()
        {
            Bands = new ObservableCollection<GridControlBand>();
            TotalSummary = new GridSummaryItemCollection();
            GroupSummary = new GridSummaryItemCollection();
        }

        public ObservableCollection<GridControlBand> Bands { get; }
        public GridSummaryItemCollection TotalSummary { get; }
        public GridSummaryItemCollection GroupSummary { get; }

        /// <summary>This stand-in does not group rows.</summary>
        public bool IsGrouped { get { return false; } }

        public event CustomSummaryEventHandler CustomSummary;
        public event GridColumnDataEventHandler CustomUnboundColumnData;
        public event RoutedEventHandler EndGrouping;
        public event RoutedEventHandler FilterChanged;
        public event RowEventHandler GroupRowExpanded;

        public int GetChildRowCount(int rowHandle) { return 0; }

        public int GetChildRowHandle(int rowHandle, int childIndex) { return InvalidRowHandle; }

        public void CollapseAllGroups() { }

        /// <summary>Rows are not grouped here, so a row's handle is its visible index.</summary>
        public int GetRowHandleByVisibleIndex(int visibleIndex) { return visibleIndex; }

        /// <summary>Nothing is drawn by this stand-in, so there is nothing to redraw.</summary>
        public void RefreshRow(int rowHandle) { }

        /// <summary>
        /// Runs the custom total summaries: a start, every row's value of the item's field, and a
        /// finish, all on one argument object that carries the total.
        /// </summary>
        public void UpdateTotalSummary()
        {
            if (CustomSummary == null) return;
            foreach (GridSummaryItem item in TotalSummary.Where(s => s.SummaryType == SummaryItemType.Custom))
            {
                var args = new CustomSummaryEventArgs { Item = item, SummaryProcess = CustomSummaryProcess.Start };
                CustomSummary(this, args);
                args.SummaryProcess = CustomSummaryProcess.Calculate;
                for (int i = 0; i < Rows.Count; i++)
                {
                    args.RowHandle = i;
                    args.FieldValue = RowValues.Get(Rows[i], item.FieldName);
                    CustomSummary(this, args);
                }
                args.SummaryProcess = CustomSummaryProcess.Finalize;
                CustomSummary(this, args);
            }
        }
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        public GridColumn GetColumnByFieldName(string fieldName)
        {
            return this.FirstOrDefault(c => c.FieldName == fieldName);
        }

        /// <summary>The column bound to the field, or null.</summary>
        public GridColumn this[string fieldName]
        {
            get { return GetColumnByFieldName(fieldName); }
        }
    }

    /// <summary>Reads and writes a field of a row object (a data row, a dictionary or a property).</summary>
    internal static class RowValues
    {
        public static object Get(object row, string field)
        {
            if (row == null || field == null) return null;
            if (row is DataRowView) return ((DataRowView)row)[field];
            if (row is IDictionary) return ((IDictionary)row)[field];
            var property = TypeDescriptor.GetProperties(row)[field];
            return property?.GetValue(row);
        }

        public static void Set(object row, string field, object value)
        {
            if (row == null || field == null) return;
            if (row is DataRowView) { ((DataRowView)row)[field] = value; return; }
            if (row is IDictionary) { ((IDictionary)row)[field] = value; return; }
            var property = TypeDescriptor.GetProperties(row)[field];
            if (property != null) property.SetValue(row, value == null ? null : Convert.ChangeType(value, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType));
        }
    }

    public abstract class DataViewBase : Control, IPrintableControl
    {
        public DataControlBase DataControl { get; internal set; }
        public bool AllowEditing { get; set; }
        public bool AllowLeaveFocusOnTab { get; set; }
        public bool AllowSorting { get; set; }
        public bool AllowPerPixelScrolling { get; set; }
        public EditorShowMode EditorShowMode { get; set; }
        public Style RowStyle { get; set; }
        public Style CellStyle { get; set; }
        public GridColumn FocusedColumn { get; set; }
        public object FocusedRow { get; set; }
        public int FocusedRowHandle { get; set; }
        public object CurrentItem { get { return DataControl?.CurrentItem; } }

        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event EditorEventHandler ShownEditor;
        public event EditorEventHandler HiddenEditor;

        /// <summary>The visible columns in their display order.</summary>
        public IList<GridColumn> VisibleColumns
        {
            get
            {
                if (DataControl == null) return new List<GridColumn>();
                return DataControl.Columns.Where(c => c.Visible)
                    .Select((c, i) => new { c, i })
                    .OrderBy(x => x.c.VisibleIndex < 0 ? int.MaxValue : x.c.VisibleIndex).ThenBy(x => x.i)
                    .Select(x => x.c).ToList();
            }
        }

        public bool IsRowSelected(int rowHandle) { return DataControl != null && DataControl.SelectedItem != null && DataControl.SelectedItem == DataControl.GetRow(rowHandle); }

        public void MoveNextRow() { MoveRow(1); }
        public void MovePrevRow() { MoveRow(-1); }
        public void MoveNextCell() { MoveCell(1); }
        public void MovePrevCell() { MoveCell(-1); }

        public void ShowEditor() { }

        /// <summary>Sorts the rows by the column; sorting by the same column again reverses the order.</summary>
        public void SortBy(ColumnBase column)
        {
            if (DataControl == null) return;
            DataControl.SortDescending = DataControl.SortColumn == column && !DataControl.SortDescending;
            DataControl.SortColumn = column;
        }

        public FrameworkElement GetCellElementByRowHandleAndColumn(int rowHandle, ColumnBase column)
        {
            return new LightweightCellEditor { Column = column as GridColumn, Content = DataControl?.GetCellValue(rowHandle, column.FieldName) };
        }

        /// <summary>Print preview: printing is not done by this stand-in.</summary>
        public void ShowPrintPreview(FrameworkElement owner) { }

        private void MoveRow(int step)
        {
            if (DataControl == null) return;
            int handle = Math.Max(0, Math.Min(DataControl.VisibleRowCount - 1, FocusedRowHandle + step));
            FocusedRowHandle = handle;
            FocusedRow = DataControl.CurrentItem = DataControl.GetRow(handle);
        }

        private void MoveCell(int step)
        {
            var columns = VisibleColumns;
            int index = columns.IndexOf(DataControl?.CurrentColumn) + step;
            if (index < 0 || index >= columns.Count) { MoveRow(step); index = step > 0 ? 0 : columns.Count - 1; }
            if (index < 0 || index >= columns.Count) return;
            var old = FocusedColumn;
            FocusedColumn = DataControl.CurrentColumn = columns[index];
            FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(this, old, FocusedColumn));
        }

    }

    public abstract class GridViewBase : DataViewBase
    {
        public GridControl Grid { get { return DataControl as GridControl; } }
        public bool AllowGrouping { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowTotalSummary { get; set; }
        public bool AllowColumnMoving { get; set; }
        public bool AllowResizing { get; set; }
        public bool AllowBestFit { get; set; }
        public bool AllowCascadeUpdate { get; set; }
        public bool AllowGroupSummaryCascadeUpdate { get; set; }
        public bool AllowMoveColumnToDropArea { get; set; }
        public bool AllowScrollHeaders { get; set; }
        public bool AllowHorizontalScrollingVirtualization { get; set; }
        public GroupSummaryDisplayMode GroupSummaryDisplayMode { get; set; }

        public event CellValueChangedEventHandler CellValueChanging;
        public event FilterPopupEventHandler ShowFilterPopup;
    }

    public class TableView : GridViewBase
    {
        public bool AutoWidth { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowBandsPanel { get; set; }
        public bool ShowBandsInCustomizationForm { get; set; }
        public bool AllowBandMoving { get; set; }
        public bool AllowBandResizing { get; set; }
        public bool AllowChangeBandParent { get; set; }
        public bool AllowChangeColumnParent { get; set; }
        public bool AllowAdvancedHorizontalNavigation { get; set; }
        public DataTemplate DataRowTemplate { get; set; }
        public UseLightweightTemplates UseLightweightTemplates { get; set; }
    }

    public class TreeListView : DataViewBase
    {
        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }
        public bool AutoExpandAllNodes { get; set; }
        public bool PrintAllNodes { get; set; }

        public event DevExpress.Xpf.Grid.TreeList.TreeListCustomSummaryEventHandler CustomSummary;

        /// <summary>Printing is not done by this stand-in.</summary>
        public void Print() { }

        public void ExportToXlsx(Stream stream)
        {
            throw new NotSupportedException("Export to xlsx is not available in this DevExpress stand-in.");
        }
    }

    public abstract class ColumnBase : FrameworkContentElement
    {
        public ColumnBase() { Visible = true; VisibleIndex = -1; }

        public string FieldName { get; set; }
        public object Header { get; set; }
        public object HeaderCaption { get { return Header ?? FieldName; } set { Header = value; } }
        public object ActualColumnChooserHeaderCaption { get { return HeaderCaption; } }
        public BaseEditSettings EditSettings { get; set; }
        public BindingBase Binding { get; set; }
        public Style CellStyle { get; set; }
        public DataTemplate CellTemplate { get; set; }
        public DataTemplate HeaderTemplate { get; set; }
        public HorizontalAlignment HorizontalHeaderContentAlignment { get; set; }
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; }
        public bool TabStop { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public double Width { get; set; }
        public double ActualDataWidth { get { return Width; } }
        public bool AllowAutoFilter { get; set; }
        public DefaultBoolean AllowColumnFiltering { get; set; }
        public DefaultBoolean ShowAllTableValuesInCheckedFilterPopup { get; set; }
        public FilterPopupMode FilterPopupMode { get; set; }
        public UnboundColumnType UnboundType { get; set; }
    }

    public class GridColumn : ColumnBase
    {
    }

    public class GridControlBand : FrameworkContentElement
    {
        public GridControlBand()
        {
            Visible = true;
            Columns = new ObservableCollection<GridColumn>();
            Bands = new ObservableCollection<GridControlBand>();
        }

        public object Header { get; set; }
        public bool Visible { get; set; }
        public FixedStyle Fixed { get; set; }
        public HorizontalAlignment HorizontalHeaderContentAlignment { get; set; }
        public ObservableCollection<GridColumn> Columns { get; }
        public ObservableCollection<GridControlBand> Bands { get; }
    }

    public class GridSummaryItem : SummaryItemBase
    {
        public string ShowInColumn { get; set; }
    }

    public class GridSummaryItemCollection : ObservableCollection<GridSummaryItem>
    {
        /// <summary>Adds a summary of the given kind over the field and returns it.</summary>
        public GridSummaryItem Add(SummaryItemType summaryType, string fieldName)
        {
            var item = new GridSummaryItem { SummaryType = summaryType, FieldName = fieldName };
            Add(item);
            return item;
        }
    }

    public class EditorEventArgs : RoutedEventArgs
    {
        public BaseEdit Editor { get; set; }
        public GridColumn Column { get; set; }
    }

    public delegate void EditorEventHandler(object sender, EditorEventArgs e);

    public class RowData : DependencyObject
    {
        public object Row { get; set; }
    }

    public class RowControl : Control
    {
        public RowControl(RowData rowData) { RowData = rowData; }
        public RowData RowData { get; }
    }

    public class GridRowContent : ContentControl
    {
    }

    /// <summary>The header cell at the left of a table view row.</summary>
    public class TableRowHeaderControl : Control
    {
    }

    /// <summary>A row header element in the grid's visual tree.</summary>
    public class RowHeader : Control
    {
    }

    public class LightweightCellEditor : ContentPresenter
    {
        public GridColumn Column { get; set; }
    }

    public class GridCellData
    {
        public object Value { get; set; }
        public GridColumn Column { get; set; }
        public RowData RowData { get; set; }
    }

    public class EditGridCellData : GridCellData
    {
    }

    /// <summary>An item of a column's filter list: the value and the text shown for it.</summary>
    public class CustomComboBoxItem
    {
        public object EditValue { get; set; }
        public object DisplayValue { get; set; }
    }

    public class CellValueChangedEventArgs : RoutedEventArgs
    {
        public GridColumn Column { get; set; }
        public GridCellData Cell { get; set; }
        public object OldValue { get; set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class GridColumnDataEventArgs : EventArgs
    {
        public GridColumn Column { get; set; }
        public bool IsGetData { get; set; }
        public bool IsSetData { get; set; }
        public int ListSourceRowIndex { get; set; }
        public object Value { get; set; }
    }

    public delegate void GridColumnDataEventHandler(object sender, GridColumnDataEventArgs e);

    public class RowEventArgs : RoutedEventArgs
    {
        public int RowHandle { get; set; }
    }

    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class FocusedColumnChangedEventArgs : RoutedEventArgs
    {
        public FocusedColumnChangedEventArgs(object source, ColumnBase oldColumn, ColumnBase newColumn)
        {
            Source = source;
            OldColumn = oldColumn;
            NewColumn = newColumn;
        }

        public ColumnBase OldColumn { get; }
        public ColumnBase NewColumn { get; }
    }

    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    public class FilterPopupEventArgs : RoutedEventArgs
    {
        public GridColumn Column { get; set; }
        public ComboBoxEdit ComboBoxEdit { get; set; }
    }

    public delegate void FilterPopupEventHandler(object sender, FilterPopupEventArgs e);

    public enum FilterPopupMode { Default, List }

    public enum UseLightweightTemplates { All, None }

    public enum GroupSummaryDisplayMode { Default, AlignByColumns }

    public enum AutoGenerateColumnsMode { AddNew, None }

    public enum MultiSelectMode { Row, Cell }

    public enum FixedStyle { None, Left }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    public class TreeListNode
    {
        public int Level { get; set; }
    }

    public class TreeListCustomSummaryEventArgs : CustomSummaryEventArgs
    {
        public TreeListNode Node { get; set; }
    }

    public delegate void TreeListCustomSummaryEventHandler(object sender, TreeListCustomSummaryEventArgs e);
}
