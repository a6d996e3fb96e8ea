// Stand-in for the DevExpress WPF grid (DevExpress.Xpf.Grid): the grid control, its views,
// columns, bands and summaries, with the members that this program calls. The grid shows its rows
// (the items of ItemsSource) in a WPF DataGrid with the columns the screen defines, and its total
// summaries below it; a row handle is the row's position as shown. Rows are not grouped and
// printing is not done here (a printer is a device); exports are written by ClosedXML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Dynamic;
using System.Globalization;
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
        private const int InvalidRowHandle = int.MinValue;

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(DataControlBase),
                new PropertyMetadata((d, e) => ((DataControlBase)d).OnItemsSourceChanged(e.OldValue, e.NewValue)));

        /// <summary>The grid's look: the rows in a WPF DataGrid, the total summaries below it.</summary>
        private static readonly ControlTemplate DefaultTemplate = BuildTemplate();

        private DataViewBase view;
        private IEnumerable columnsSource;
        private IList source = new object[0];
        private DataGrid grid;
        private TextBlock summaryText;
        private object currentItem;
        private object selectedItem;
        private GridColumn currentColumn;
        private bool columnsPending;
        private bool rowsPending;

        protected DataControlBase()
        {
            Columns = new GridColumnCollection(this);
            Template = DefaultTemplate;
        }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public GridColumnCollection Columns { get; }
        public DataTemplateSelector ColumnGeneratorTemplateSelector { get; set; }
        public AutoGenerateColumnsMode AutoGenerateColumns { get; set; }
        public bool EnableSmartColumnsGeneration { get; set; }
        public MultiSelectMode SelectionMode { get; set; }

        /// <summary>
        /// The screen's column models: each gets a column from the template that
        /// ColumnGeneratorTemplateSelector picks for it, with the model as its data context.
        /// </summary>
        public IEnumerable ColumnsSource
        {
            get { return columnsSource; }
            set
            {
                columnsSource = value;
                if (value == null || ColumnGeneratorTemplateSelector == null) return;
                foreach (object item in value)
                {
                    var column = ColumnGeneratorTemplateSelector.SelectTemplate(item, this)?.LoadContent() as GridColumn;
                    if (column == null) continue;
                    column.DataContext = item;
                    Columns.Add(column);
                }
            }
        }

        public DataViewBase View
        {
            get { return view; }
            set
            {
                if (view != null) RemoveLogicalChild(view);
                view = value;
                if (value == null) return;
                value.DataControl = this;
                AddLogicalChild(value);
            }
        }

        public GridColumn CurrentColumn
        {
            get { return currentColumn; }
            set { currentColumn = value; ShowCurrent(); }
        }

        public object CurrentItem
        {
            get { return currentItem; }
            set { currentItem = value; ShowCurrent(); }
        }

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                if (grid != null) grid.SelectedItem = value;
            }
        }

        /// <summary>The value of the current column in the current row.</summary>
        public object CurrentCellValue
        {
            get { return CurrentColumn == null ? null : GetCellValue(CurrentItem, CurrentColumn); }
        }

        public int VisibleRowCount { get { return Rows.Count; } }

        /// <summary>The rows in the order shown (the DataGrid's, once it shows them).</summary>
        internal IList Rows { get { return grid != null && grid.ItemsSource != null ? (IList)grid.Items : source; } }

        /// <summary>The shown columns: visible ones of the grid and its visible bands, by VisibleIndex.</summary>
        internal IList<GridColumn> ShownColumns
        {
            get
            {
                var bands = (this as GridControl)?.Bands ?? new ObservableCollection<GridControlBand>();
                return Columns.Concat(BandColumns(bands)).Distinct().Where(c => c.Visible)
                    .Select((c, i) => new { c, i })
                    .OrderBy(x => x.c.VisibleIndex < 0 ? int.MaxValue : x.c.VisibleIndex).ThenBy(x => x.i)
                    .Select(x => x.c).ToList();
            }
        }

        public event GridColumnDataEventHandler CustomUnboundColumnData;

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < Rows.Count ? Rows[rowHandle] : null;
        }

        /// <summary>The handle (shown position) of the row at this index of ItemsSource.</summary>
        public int GetRowHandleByListIndex(int listIndex)
        {
            return listIndex >= 0 && listIndex < source.Count ? Rows.IndexOf(source[listIndex]) : InvalidRowHandle;
        }

        public int GetRowVisibleIndexByHandle(int rowHandle) { return rowHandle; }

        public bool IsGroupRowHandle(int rowHandle) { return rowHandle < 0 && rowHandle != InvalidRowHandle; }

        public void SetCellValue(int rowHandle, string fieldName, object value)
        {
            object row = GetRow(rowHandle);
            var column = Columns[fieldName];
            if (column != null && column.UnboundType != UnboundColumnType.Bound)
                CustomUnboundColumnData?.Invoke(this, new GridColumnDataEventArgs { Column = column, IsSetData = true, ListSourceRowIndex = source.IndexOf(row), Value = value });
            else
                RowValues.Set(row, fieldName, value);
        }

        public string GetCellDisplayText(int rowHandle, string fieldName)
        {
            return Convert.ToString(GetCellValue(GetRow(rowHandle), fieldName));
        }

        public string GetCellDisplayTextByListIndex(int listIndex, string fieldName)
        {
            return GetCellDisplayText(GetRowHandleByListIndex(listIndex), fieldName);
        }

        public object GetFocusedRow() { return CurrentItem; }

        public object GetFocusedRowCellValue(string fieldName) { return GetCellValue(CurrentItem, fieldName); }

        internal object GetCellValue(object row, string fieldName)
        {
            var column = Columns[fieldName];
            return column == null ? RowValues.Get(row, fieldName) : GetCellValue(row, column);
        }

        /// <summary>A cell's value: an unbound column asks the screen through CustomUnboundColumnData.</summary>
        internal object GetCellValue(object row, ColumnBase column)
        {
            if (row == null || column.UnboundType == UnboundColumnType.Bound) return RowValues.Get(row, column.FieldName);
            var args = new GridColumnDataEventArgs { Column = column as GridColumn, IsGetData = true, ListSourceRowIndex = source.IndexOf(row) };
            CustomUnboundColumnData?.Invoke(this, args);
            return args.Value;
        }

        /// <summary>Writes the shown columns, the rows and the total summaries to an xlsx sheet.</summary>
        internal void ExportToXlsx(Stream stream)
        {
            var rows = Rows.Cast<object>().ToList();
            var columns = ShownColumns;
            var headers = columns.Select(c => Convert.ToString(c.HeaderCaption)).ToList();
            var lines = rows.Select(r => columns.Select(c => GetCellValue(r, c)).ToArray()).ToList();
            if (columns.Count == 0 && rows.Count > 0)
            {
                var properties = TypeDescriptor.GetProperties(rows[0]).Cast<PropertyDescriptor>().ToList();
                headers = properties.Select(p => p.Name).ToList();
                lines = rows.Select(r => properties.Select(p => p.GetValue(r)).ToArray()).ToList();
            }
            var totals = (this as GridControl)?.Totals;
            if (totals != null && totals.Count > 0)
                lines.Add(columns.Select(c => (object)string.Join(" ", totals.Where(t => (t.Key.ShowInColumn ?? t.Key.FieldName) == c.FieldName).Select(t => t.Value))).ToArray());
            XlsxFile.Write(stream, headers, lines);
        }

        /// <summary>Shows the grid's columns again (after a column changes), once per change burst.</summary>
        internal void RefreshColumns()
        {
            if (columnsPending) return;
            columnsPending = true;
            Dispatcher.BeginInvoke(new Action(() => { columnsPending = false; ShowColumns(); }));
        }

        /// <summary>Reads the shown row's cells from the row again.</summary>
        internal void ShowRowAgain(object row)
        {
            var shown = grid?.ItemContainerGenerator.ContainerFromItem(row) as DataGridRow;
            if (shown == null) return;
            foreach (var column in grid.Columns)
            {
                var cell = column.GetCellContent(shown);
                if (cell == null) continue;
                BindingOperations.GetBindingExpressionBase(cell, TextBlock.TextProperty)?.UpdateTarget();
                BindingOperations.GetBindingExpressionBase(cell, ContentPresenter.ContentProperty)?.UpdateTarget();
            }
        }

        internal void ShowSummary(string text)
        {
            if (summaryText == null) return;
            summaryText.Text = text;
            summaryText.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
        }

        protected virtual void OnRowsChanged() { }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            grid = GetTemplateChild("PART_Grid") as DataGrid;
            summaryText = GetTemplateChild("PART_Summary") as TextBlock;
            if (grid == null) return;
            grid.CanUserAddRows = false;
            grid.CanUserDeleteRows = false;
            grid.SelectionChanged += (s, e) => { if (e.OriginalSource == grid) selectedItem = grid.SelectedItem; };
            grid.CurrentCellChanged += (s, e) => OnCurrentCellChanged();
            grid.PreparingCellForEdit += (s, e) => View?.OnShownEditor(Column(e.Column), e.Row.Item, e.EditingElement);
            grid.CellEditEnding += (s, e) =>
                Dispatcher.BeginInvoke(new Action(() => { View?.OnHiddenEditor(Column(e.Column)); OnRowsChanged(); }));
            ShowColumns();
            grid.ItemsSource = ItemsSource == null ? null : source;
            OnRowsChanged();
        }

        private void OnItemsSourceChanged(object oldValue, object newValue)
        {
            if (oldValue is INotifyCollectionChanged) ((INotifyCollectionChanged)oldValue).CollectionChanged -= OnSourceCollectionChanged;
            if (newValue is INotifyCollectionChanged) ((INotifyCollectionChanged)newValue).CollectionChanged += OnSourceCollectionChanged;
            var list = newValue is IListSource ? ((IListSource)newValue).GetList() : newValue;
            source = list as IList ?? (list as IEnumerable)?.Cast<object>().ToList() ?? (IList)new object[0];
            if (grid != null) grid.ItemsSource = newValue == null ? null : source;
            OnRowsChanged();
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) { RowsChangedLater(); }

        /// <summary>Rows (or summaries) added or removed: the totals follow once the DataGrid shows the change.</summary>
        internal void RowsChangedLater()
        {
            if (rowsPending) return;
            rowsPending = true;
            Dispatcher.BeginInvoke(new Action(() => { rowsPending = false; OnRowsChanged(); }));
        }

        private void ShowColumns()
        {
            if (grid == null) return;
            grid.Columns.Clear();
            var columns = ShownColumns;
            grid.AutoGenerateColumns = columns.Count == 0 && AutoGenerateColumns == AutoGenerateColumnsMode.AddNew;
            foreach (var column in columns)
            {
                column.Shown = column.CellTemplate != null
                    ? new DataGridTemplateColumn { CellTemplate = CellTemplate(column) }
                    : (DataGridColumn)new DataGridTextColumn { Binding = CellBinding(column), ElementStyle = column.EditSettings?.HorizontalContentAlignment == EditSettingsHorizontalAlignment.Right ? RightAligned : null };
                column.Shown.Header = column.HeaderCaption;
                column.Shown.IsReadOnly = column.ReadOnly || column.UnboundType != UnboundColumnType.Bound;
                column.Shown.Width = column.Width > 0 ? new DataGridLength(column.Width) : DataGridLength.Auto;
                grid.Columns.Add(column.Shown);
            }
        }

        /// <summary>
        /// The binding of a text cell: the column's own (a DevExpress cell binds through
        /// RowData.Row, a DataGrid cell to the row itself), the field, or the unbound value; a
        /// read-only cell shows the editor settings' display text.
        /// </summary>
        private BindingBase CellBinding(ColumnBase column)
        {
            var own = column.Binding as Binding;
            string path = own?.Path?.Path ?? column.FieldName ?? string.Empty;
            if (path.StartsWith("RowData.Row.")) path = path.Substring("RowData.Row.".Length);
            if (column.UnboundType != UnboundColumnType.Bound)
                return new Binding { Mode = BindingMode.OneWay, Converter = new CellConverter(this, column, false) };
            if (!column.ReadOnly && own != null && own.Path?.Path == path) return own;
            var binding = new Binding(path) { Mode = column.ReadOnly ? BindingMode.OneWay : BindingMode.TwoWay };
            if (column.ReadOnly && column.EditSettings?.DisplayTextConverter != null) binding.Converter = column.EditSettings.DisplayTextConverter;
            else if (!string.IsNullOrEmpty(column.EditSettings?.DisplayFormat)) binding.StringFormat = column.EditSettings.DisplayFormat.Contains("{") ? column.EditSettings.DisplayFormat : "{0:" + column.EditSettings.DisplayFormat + "}";
            return binding;
        }

        /// <summary>The column's cell template, given the cell's data (value, column and row) as a DevExpress cell is.</summary>
        private DataTemplate CellTemplate(ColumnBase column)
        {
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetBinding(ContentPresenter.ContentProperty, new Binding { Mode = BindingMode.OneWay, Converter = new CellConverter(this, column, true) });
            content.SetValue(ContentPresenter.ContentTemplateProperty, column.CellTemplate);
            return new DataTemplate { VisualTree = content };
        }

        private void ShowCurrent()
        {
            if (grid == null) return;
            grid.SelectedItem = currentItem;
            if (currentItem != null) grid.ScrollIntoView(currentItem);
            if (currentItem != null && currentColumn?.Shown != null && grid.Columns.Contains(currentColumn.Shown))
                grid.CurrentCell = new DataGridCellInfo(currentItem, currentColumn.Shown);
        }

        private void OnCurrentCellChanged()
        {
            var old = currentColumn;
            currentItem = grid.CurrentCell.Item == DependencyProperty.UnsetValue ? grid.CurrentItem : grid.CurrentCell.Item;
            currentColumn = Column(grid.CurrentCell.Column) ?? currentColumn;
            if (old != currentColumn) View?.OnFocusedColumnChanged(old, currentColumn);
        }

        private GridColumn Column(DataGridColumn shown)
        {
            return shown == null ? null : ShownColumns.FirstOrDefault(c => c.Shown == shown);
        }

        private static IEnumerable<GridColumn> BandColumns(IEnumerable<GridControlBand> bands)
        {
            return bands.Where(b => b.Visible).SelectMany(b => b.Columns.Concat(BandColumns(b.Bands)));
        }

        private static readonly Style RightAligned = RightAlignedStyle();

        private static Style RightAlignedStyle()
        {
            var style = new Style(typeof(TextBlock));
            style.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Right));
            style.Seal();
            return style;
        }

        private static ControlTemplate BuildTemplate()
        {
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            var summary = new FrameworkElementFactory(typeof(TextBlock), "PART_Summary");
            summary.SetValue(DockPanel.DockProperty, Dock.Bottom);
            summary.SetValue(FrameworkElement.MarginProperty, new Thickness(4, 2, 4, 2));
            panel.AppendChild(summary);
            panel.AppendChild(new FrameworkElementFactory(typeof(DataGrid), "PART_Grid"));
            var template = new ControlTemplate(typeof(DataControlBase)) { VisualTree = panel };
            template.Seal();
            return template;
        }

        /// <summary>A cell's value (or, for a cell template, its cell data) from the row.</summary>
        private sealed class CellConverter : IValueConverter
        {
            private readonly DataControlBase owner;
            private readonly ColumnBase column;
            private readonly bool cellData;

            public CellConverter(DataControlBase owner, ColumnBase column, bool cellData)
            {
                this.owner = owner;
                this.column = column;
                this.cellData = cellData;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                object cell = owner.GetCellValue(value, column);
                return cellData ? new EditGridCellData { Value = cell, Column = column as GridColumn, RowData = new RowData { Row = value } } : cell;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return Binding.DoNothing;
            }
        }
    }

    public class GridControl : DataControlBase
    {
        public GridControl()
        {
            Bands = new ObservableCollection<GridControlBand>();
            TotalSummary = new GridSummaryItemCollection();
            GroupSummary = new GridSummaryItemCollection();
            Bands.CollectionChanged += (s, e) => RefreshColumns();
            TotalSummary.CollectionChanged += (s, e) => RowsChangedLater();
        }

        public ObservableCollection<GridControlBand> Bands { get; }
        public GridSummaryItemCollection TotalSummary { get; }
        public GridSummaryItemCollection GroupSummary { get; }

        /// <summary>This stand-in does not group rows.</summary>
        public bool IsGrouped { get { return false; } }

        /// <summary>The last computed total of each total summary item.</summary>
        internal Dictionary<GridSummaryItem, string> Totals { get; } = new Dictionary<GridSummaryItem, string>();

        public event CustomSummaryEventHandler CustomSummary;
        public event RoutedEventHandler EndGrouping;
        public event RoutedEventHandler FilterChanged;
        public event RowEventHandler GroupRowExpanded;

        public int GetChildRowCount(int rowHandle) { return 0; }

        public int GetChildRowHandle(int rowHandle, int childIndex) { return int.MinValue; }

        public void CollapseAllGroups() { }

        /// <summary>Rows are not grouped here, so a row's handle is its visible index.</summary>
        public int GetRowHandleByVisibleIndex(int visibleIndex) { return visibleIndex; }

        /// <summary>Shows the row's values again (those of unbound columns too).</summary>
        public void RefreshRow(int rowHandle)
        {
            var row = GetRow(rowHandle);
            if (row != null) ShowRowAgain(row);
        }

        /// <summary>
        /// Computes every total summary from the shown rows (Sum, Count, Min, Max, Average) and
        /// shows them below the rows. A custom one is the screen's: CustomSummary gets a start,
        /// every row's value of the item's field, and a finish, all on one argument object that
        /// carries the total.
        /// </summary>
        public void UpdateTotalSummary()
        {
            Totals.Clear();
            var rows = Rows.Cast<object>().ToList();
            foreach (GridSummaryItem item in TotalSummary)
            {
                object total;
                if (item.SummaryType == SummaryItemType.Custom)
                {
                    var args = new CustomSummaryEventArgs { Item = item, SummaryProcess = CustomSummaryProcess.Start };
                    CustomSummary?.Invoke(this, args);
                    args.SummaryProcess = CustomSummaryProcess.Calculate;
                    for (int i = 0; i < rows.Count; i++)
                    {
                        args.RowHandle = i;
                        args.FieldValue = GetCellValue(rows[i], item.FieldName);
                        CustomSummary?.Invoke(this, args);
                    }
                    args.SummaryProcess = CustomSummaryProcess.Finalize;
                    CustomSummary?.Invoke(this, args);
                    total = args.TotalValue;
                }
                else total = Summaries.Compute(item.SummaryType, rows.Select(r => GetCellValue(r, item.FieldName)));
                Totals[item] = Summaries.Format(total, item.DisplayFormat);
            }
            ShowSummary(string.Join("    ", Totals.Select(t => (Columns[t.Key.ShowInColumn ?? t.Key.FieldName]?.HeaderCaption ?? t.Key.FieldName)
                + (t.Key.SummaryType == SummaryItemType.Custom ? "" : " " + t.Key.SummaryType) + ": " + t.Value)));
        }

        protected override void OnRowsChanged()
        {
            UpdateTotalSummary();
        }
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        private readonly DataControlBase owner;

        public GridColumnCollection(DataControlBase owner) { this.owner = owner; }

        public GridColumn GetColumnByFieldName(string fieldName)
        {
            return this.FirstOrDefault(c => c.FieldName == fieldName);
        }

        /// <summary>The column bound to the field, or null.</summary>
        public GridColumn this[string fieldName]
        {
            get { return GetColumnByFieldName(fieldName); }
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.Owner = owner;
            base.InsertItem(index, item);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            owner.RefreshColumns();
        }
    }

    /// <summary>The totals of a summary: computed over a column's values, and shown in a format.</summary>
    internal static class Summaries
    {
        public static object Compute(SummaryItemType type, IEnumerable<object> values)
        {
            var all = values.ToList();
            if (type == SummaryItemType.Count) return all.Count;
            var numbers = all.Select(ToNumber).Where(n => n.HasValue).Select(n => n.Value).ToList();
            var present = all.Where(v => v != null && v != DBNull.Value).ToList();
            // Values that are not all numbers compare as themselves when of one type, else as text.
            var ordered = numbers.Count == present.Count ? numbers.Cast<object>().OrderBy(v => v).ToList()
                : present.Select(v => v.GetType()).Distinct().Count() == 1 ? present.OrderBy(v => v).ToList()
                : present.OrderBy(v => Convert.ToString(v), StringComparer.CurrentCulture).ToList();
            switch (type)
            {
                case SummaryItemType.Sum: return numbers.Sum();
                case SummaryItemType.Average: return numbers.Count == 0 ? (object)null : numbers.Average();
                case SummaryItemType.Min: return ordered.FirstOrDefault();
                case SummaryItemType.Max: return ordered.LastOrDefault();
                default: return null;
            }
        }

        /// <summary>The value as a number: a number, or text that reads as one; else null.</summary>
        public static decimal? ToNumber(object value)
        {
            if (value == null || value is DateTime || value is bool) return null;
            decimal number;
            return decimal.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Any, CultureInfo.CurrentCulture, out number) ? number : (decimal?)null;
        }

        /// <summary>A format such as "N2" or "{0:N2}" applied to the value.</summary>
        public static string Format(object value, string format)
        {
            if (string.IsNullOrEmpty(format) || value == null) return Convert.ToString(value);
            if (format.Contains("{")) return string.Format(format, value);
            return value is IFormattable ? ((IFormattable)value).ToString(format, CultureInfo.CurrentCulture) : Convert.ToString(value);
        }
    }

    /// <summary>Reads and writes a field of a row object (a data row, a dictionary, a dynamic object or a property; a dotted field walks the path).</summary>
    internal static class RowValues
    {
        public static object Get(object row, string field)
        {
            if (row == null || string.IsNullOrEmpty(field)) return null;
            if (row is DataRowView) return ((DataRowView)row).Row.Table.Columns.Contains(field) ? ((DataRowView)row)[field] : null;
            if (row is IDictionary) return ((IDictionary)row)[field];
            object value;
            if (row is DynamicObject && ((DynamicObject)row).TryGetMember(new Member(field), out value)) return value;
            var property = TypeDescriptor.GetProperties(row)[field];
            if (property != null) return property.GetValue(row);
            int dot = field.IndexOf('.');
            return dot > 0 ? Get(Get(row, field.Substring(0, dot)), field.Substring(dot + 1)) : null;
        }

        public static void Set(object row, string field, object value)
        {
            if (row == null || string.IsNullOrEmpty(field)) return;
            if (row is DataRowView) { ((DataRowView)row)[field] = value ?? DBNull.Value; return; }
            if (row is IDictionary) { ((IDictionary)row)[field] = value; return; }
            if (row is DynamicObject && ((DynamicObject)row).TrySetMember(new Setting(field), value)) return;
            var property = TypeDescriptor.GetProperties(row)[field];
            if (property != null) property.SetValue(row, value == null ? null : Convert.ChangeType(value, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType));
        }

        private sealed class Member : GetMemberBinder
        {
            public Member(string name) : base(name, false) { }

            public override DynamicMetaObject FallbackGetMember(DynamicMetaObject target, DynamicMetaObject errorSuggestion) { return errorSuggestion; }
        }

        private sealed class Setting : SetMemberBinder
        {
            public Setting(string name) : base(name, false) { }

            public override DynamicMetaObject FallbackSetMember(DynamicMetaObject target, DynamicMetaObject value, DynamicMetaObject errorSuggestion) { return errorSuggestion; }
        }
    }

    public abstract class DataViewBase : Control, IPrintableControl
    {
        internal DataControlBase DataControl { get; set; }
        public bool AllowEditing { get; set; }
        public bool AllowLeaveFocusOnTab { get; set; }
        public bool AllowSorting { get; set; }
        public bool AllowPerPixelScrolling { get; set; }
        public EditorShowMode EditorShowMode { get; set; }
        public Style RowStyle { get; set; }
        public Style CellStyle { get; set; }
        public object CurrentItem { get { return DataControl?.CurrentItem; } }

        public GridColumn FocusedColumn
        {
            get { return DataControl?.CurrentColumn; }
            set { if (DataControl != null) DataControl.CurrentColumn = value; }
        }

        public object FocusedRow
        {
            get { return DataControl?.CurrentItem; }
            set { if (DataControl != null) DataControl.CurrentItem = value; }
        }

        /// <summary>The focused row's position as shown (a handle no row has focuses none).</summary>
        public int FocusedRowHandle
        {
            get { return DataControl == null || DataControl.CurrentItem == null ? int.MinValue : DataControl.Rows.IndexOf(DataControl.CurrentItem); }
            set { FocusedRow = DataControl?.GetRow(value); }
        }

        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event EditorEventHandler ShownEditor;
        public event EditorEventHandler HiddenEditor;

        /// <summary>The visible columns in their display order.</summary>
        public IList<GridColumn> VisibleColumns
        {
            get { return DataControl == null ? new List<GridColumn>() : DataControl.ShownColumns; }
        }

        public bool IsRowSelected(int rowHandle) { return DataControl != null && DataControl.SelectedItem != null && DataControl.SelectedItem == DataControl.GetRow(rowHandle); }

        public void MoveNextRow() { MoveRow(1); }
        public void MovePrevRow() { MoveRow(-1); }
        public void MoveNextCell() { MoveCell(1); }
        public void MovePrevCell() { MoveCell(-1); }

        /// <summary>Starts editing the focused cell.</summary>
        public void ShowEditor()
        {
            var grid = DataControl?.Template?.FindName("PART_Grid", DataControl) as DataGrid;
            grid?.BeginEdit();
        }

        public FrameworkElement GetCellElementByRowHandleAndColumn(int rowHandle, ColumnBase column)
        {
            return new LightweightCellEditor { Column = column as GridColumn, Content = DataControl?.GetCellValue(DataControl.GetRow(rowHandle), column) };
        }

        /// <summary>Print preview: printing is not done by this stand-in.</summary>
        public void ShowPrintPreview(FrameworkElement owner) { }

        internal void OnFocusedColumnChanged(ColumnBase oldColumn, ColumnBase newColumn)
        {
            FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(this, oldColumn, newColumn));
        }

        /// <summary>
        /// A cell's editor is shown: ShownEditor, and CellValueChanging on every change of the
        /// value typed in it.
        /// </summary>
        internal void OnShownEditor(GridColumn column, object row, FrameworkElement editor)
        {
            ShownEditor?.Invoke(this, new EditorEventArgs { Column = column, Editor = editor as BaseEdit });
            var box = editor as TextBox;
            if (box == null || column == null) return;
            object old = DataControl.GetCellValue(row, column);
            box.TextChanged += (s, e) => OnCellValueChanging(new CellValueChangedEventArgs
            {
                Column = column,
                OldValue = old,
                Cell = new GridCellData { Value = box.Text, Column = column, RowData = new RowData { Row = row } },
            });
        }

        internal void OnHiddenEditor(GridColumn column)
        {
            HiddenEditor?.Invoke(this, new EditorEventArgs { Column = column });
        }

        internal virtual void OnCellValueChanging(CellValueChangedEventArgs e) { }

        private void MoveRow(int step)
        {
            if (DataControl == null) return;
            FocusedRowHandle = Math.Max(0, Math.Min(DataControl.VisibleRowCount - 1, FocusedRowHandle + step));
        }

        private void MoveCell(int step)
        {
            var columns = VisibleColumns;
            int index = columns.IndexOf(DataControl?.CurrentColumn) + step;
            if (index < 0 || index >= columns.Count) { MoveRow(step); index = step > 0 ? 0 : columns.Count - 1; }
            if (index < 0 || index >= columns.Count) return;
            var old = FocusedColumn;
            FocusedColumn = columns[index];
            OnFocusedColumnChanged(old, FocusedColumn);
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

        internal override void OnCellValueChanging(CellValueChangedEventArgs e)
        {
            CellValueChanging?.Invoke(this, e);
        }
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

    /// <summary>The tree list view: its rows are shown as a flat list (nodes are not indented).</summary>
    public class TreeListView : DataViewBase
    {
        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }
        public bool AutoExpandAllNodes { get; set; }
        public bool PrintAllNodes { get; set; }

        public event DevExpress.Xpf.Grid.TreeList.TreeListCustomSummaryEventHandler CustomSummary;

        /// <summary>Printing is not done by this stand-in (a printer is a device).</summary>
        public void Print() { }

        /// <summary>Writes the rows (all nodes) with the shown columns and totals as an xlsx workbook.</summary>
        public void ExportToXlsx(Stream stream)
        {
            DataControl?.ExportToXlsx(stream);
        }
    }

    public abstract class ColumnBase : FrameworkContentElement
    {
        /// <summary>Dependency properties, so that a column template can bind them to its column model.</summary>
        public static readonly DependencyProperty FieldNameProperty = Register(nameof(FieldName), typeof(string), null);
        public static readonly DependencyProperty HeaderProperty = Register(nameof(Header), typeof(object), null);
        public static readonly DependencyProperty ReadOnlyProperty = Register(nameof(ReadOnly), typeof(bool), false);
        public static readonly DependencyProperty WidthProperty = Register(nameof(Width), typeof(double), 0.0);

        private static DependencyProperty Register(string name, Type type, object value)
        {
            return DependencyProperty.Register(name, type, typeof(ColumnBase),
                new PropertyMetadata(value, (d, e) => ((ColumnBase)d).Owner?.RefreshColumns()));
        }

        private bool visible = true;
        private int visibleIndex = -1;

        /// <summary>The grid that holds the column, told when what it shows changes.</summary>
        internal DataControlBase Owner { get; set; }

        /// <summary>The DataGrid column that shows it.</summary>
        internal DataGridColumn Shown { get; set; }

        public string FieldName { get { return (string)GetValue(FieldNameProperty); } set { SetValue(FieldNameProperty, value); } }
        public object Header { get { return GetValue(HeaderProperty); } set { SetValue(HeaderProperty, value); } }
        public object HeaderCaption { get { return Header ?? FieldName; } set { Header = value; } }
        public object ActualColumnChooserHeaderCaption { get { return HeaderCaption; } }
        public BaseEditSettings EditSettings { get; set; }
        public BindingBase Binding { get; set; }
        public Style CellStyle { get; set; }
        public DataTemplate CellTemplate { get; set; }
        public DataTemplate HeaderTemplate { get; set; }
        public HorizontalAlignment HorizontalHeaderContentAlignment { get; set; }
        public bool ReadOnly { get { return (bool)GetValue(ReadOnlyProperty); } set { SetValue(ReadOnlyProperty, value); } }
        public bool AllowFocus { get; set; }
        public bool TabStop { get; set; }
        public bool Visible { get { return visible; } set { visible = value; Owner?.RefreshColumns(); } }
        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; Owner?.RefreshColumns(); } }
        public double Width { get { return (double)GetValue(WidthProperty); } set { SetValue(WidthProperty, value); } }

        /// <summary>The width shown (as the user resized it), else the width set.</summary>
        public double ActualDataWidth { get { return Shown != null && Shown.ActualWidth > 0 ? Shown.ActualWidth : Width; } }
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
        }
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
