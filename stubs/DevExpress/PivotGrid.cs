// Stand-in for the DevExpress WPF pivot grid (DevExpress.Xpf.PivotGrid), with the members that this
// program calls. It groups the rows of DataSource by the row-area fields (with a subtotal for each
// outer group and a grand total) and the columns by the column-area fields, totals each data-area
// field (its sum; a count where its values are not numbers), colours the cells as the screen's
// CustomCellAppearance says, shows the table in a WPF DataGrid and exports it through ClosedXML. Printing is not done here (a printer is a device).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.PivotGrid
{
    public class PivotGridControl : Control, IPrintableControl
    {
        private static readonly ControlTemplate DefaultTemplate = BuildTemplate();

        private object dataSource;
        private FieldRowTotalsLocation rowTotalsLocation;
        private bool showRowTotals = true;
        private DataGrid grid;
        private List<string> headers = new List<string>();
        private List<PivotGridField> shownFields = new List<PivotGridField>();
        private List<PivotLine> lines = new List<PivotLine>();

        public PivotGridControl()
        {
            Template = DefaultTemplate;
            Fields.CollectionChanged += (s, e) => Build();
        }

        public object DataSource { get { return dataSource; } set { dataSource = value; Build(); } }
        public ObservableCollection<PivotGridField> Fields { get; } = new ObservableCollection<PivotGridField>();

        /// <summary>Where a group's subtotal stands: before its rows (Near) or after them.</summary>
        public FieldRowTotalsLocation RowTotalsLocation { get { return rowTotalsLocation; } set { rowTotalsLocation = value; Build(); } }

        /// <summary>Whether the outer row groups get subtotals.</summary>
        public bool ShowRowTotals { get { return showRowTotals; } set { showRowTotals = value; Build(); } }

        public event PivotCustomCellAppearanceEventHandler CustomCellAppearance;
        public event PivotCustomValueAppearanceEventHandler CustomValueAppearance;

        /// <summary>Printing is not done by this stand-in.</summary>
        public void ShowPrintPreview(FrameworkElement owner) { }

        /// <summary>Printing is not done by this stand-in.</summary>
        public void PrintDirect() { }

        /// <summary>Writes the pivot table to the file (text as shown, or the values).</summary>
        public void ExportToXls(string filePath, XlsExportOptions options)
        {
            bool text = options == null || options.TextExportMode == TextExportMode.Text;
            using (var stream = new FileStream(filePath, FileMode.Create))
                XlsxFile.Write(stream, headers, lines.Select(l => text ? l.Values.Select((v, i) => (object)Summaries.Format(v, shownFields[i]?.CellFormat)).ToArray() : l.Values));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            grid = GetTemplateChild("PART_Grid") as DataGrid;
            Show();
        }

        /// <summary>Groups and totals the rows by the fields' areas.</summary>
        private void Build()
        {
            var source = dataSource is IListSource ? ((IListSource)dataSource).GetList() : dataSource;
            var rows = (source as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
            var fields = Fields.Where(f => !string.IsNullOrEmpty(f.FieldName) && f.Area != FieldArea.FilterArea).ToList();
            var rowFields = fields.Where(f => f.Area == FieldArea.RowArea).ToList();
            var columnFields = fields.Where(f => f.Area == FieldArea.ColumnArea).ToList();
            var dataFields = fields.Where(f => f.Area == FieldArea.DataArea).ToList();
            Func<object, string> columnKey = r => string.Join(" | ", columnFields.Select(f => Convert.ToString(RowValues.Get(r, f.FieldName))));
            var columnKeys = columnFields.Count == 0 ? new List<string> { null } : rows.Select(columnKey).Distinct().OrderBy(k => k).ToList();
            if (columnFields.Count > 0) columnKeys.Add(null);

            headers = rowFields.Select(Caption).ToList();
            shownFields = rowFields.Select(f => (PivotGridField)null).ToList();
            foreach (var key in columnKeys)
                foreach (var field in dataFields)
                {
                    string name = key == null ? (columnFields.Count > 0 ? "Grand Total" : null) : key;
                    headers.Add(name == null ? Caption(field) : dataFields.Count > 1 ? name + " - " + Caption(field) : name);
                    shownFields.Add(field);
                }

            Func<List<object>, object[]> line = group =>
            {
                var values = new List<object>(new object[rowFields.Count]);
                foreach (var key in columnKeys)
                    foreach (var field in dataFields)
                        values.Add(Total(key == null ? group : group.Where(r => columnKey(r) == key), field));
                return values.ToArray();
            };
            var table = new List<object[]>();
            AddGroups(table, rows, 0, rowFields, line, ShowRowTotals, RowTotalsLocation == FieldRowTotalsLocation.Near);
            var grandTotal = line(rows);
            if (rowFields.Count > 0) grandTotal[0] = "Grand Total";
            table.Add(grandTotal);
            lines = table.Select(Appearance).ToList();
            Show();
        }

        /// <summary>The line with each data cell's background, as the screen's CustomCellAppearance sets it.</summary>
        private PivotLine Appearance(object[] values)
        {
            var line = new PivotLine(values);
            for (int i = 0; i < values.Length; i++)
            {
                if (shownFields[i] == null || CustomCellAppearance == null) continue;
                var args = new PivotCustomCellAppearanceEventArgs { Value = values[i], DataField = shownFields[i] };
                CustomCellAppearance(this, args);
                line.Backgrounds[i] = args.Background;
            }
            return line;
        }

        private static void AddGroups(List<object[]> table, List<object> rows, int level, List<PivotGridField> rowFields, Func<List<object>, object[]> line, bool subtotals, bool near)
        {
            if (level >= rowFields.Count) return;
            foreach (var group in rows.GroupBy(r => Convert.ToString(RowValues.Get(r, rowFields[level].FieldName))).OrderBy(g => g.Key))
            {
                var members = group.ToList();
                bool inner = level == rowFields.Count - 1;
                object[] values = line(members);
                values[level] = inner ? group.Key : group.Key + " Total";
                if (inner) { table.Add(values); continue; }
                if (subtotals && near) table.Add(values);
                AddGroups(table, members, level + 1, rowFields, line, subtotals, near);
                if (subtotals && !near) table.Add(values);
            }
        }

        /// <summary>The data field's sum over the rows; where its values are not numbers, their count.</summary>
        private static object Total(IEnumerable<object> rows, PivotGridField field)
        {
            var values = rows.Select(r => RowValues.Get(r, field.FieldName)).ToList();
            return values.Any(v => Summaries.ToNumber(v).HasValue)
                ? Summaries.Compute(DevExpress.Data.SummaryItemType.Sum, values)
                : Summaries.Compute(DevExpress.Data.SummaryItemType.Count, values);
        }

        private static string Caption(PivotGridField field) { return field.Caption ?? field.FieldName; }

        private void Show()
        {
            if (grid == null) return;
            grid.Columns.Clear();
            for (int i = 0; i < headers.Count; i++)
            {
                string format = shownFields[i]?.CellFormat;
                var binding = new Binding("Values[" + i + "]") { Mode = BindingMode.OneWay };
                if (!string.IsNullOrEmpty(format)) binding.StringFormat = format.Contains("{") ? format : "{0:" + format + "}";
                var column = new DataGridTextColumn { Header = headers[i], Binding = binding };
                if (lines.Any(l => l.Backgrounds[i] != null))
                {
                    column.CellStyle = new Style(typeof(DataGridCell), grid.TryFindResource(typeof(DataGridCell)) as Style);
                    column.CellStyle.Setters.Add(new Setter(BackgroundProperty, new Binding("Backgrounds[" + i + "]")));
                }
                grid.Columns.Add(column);
            }
            grid.ItemsSource = lines;
        }

        private static ControlTemplate BuildTemplate()
        {
            var table = new FrameworkElementFactory(typeof(DataGrid), "PART_Grid");
            table.SetValue(DataGrid.AutoGenerateColumnsProperty, false);
            table.SetValue(DataGrid.IsReadOnlyProperty, true);
            table.SetValue(DataGrid.CanUserAddRowsProperty, false);
            var template = new ControlTemplate(typeof(PivotGridControl)) { VisualTree = table };
            template.Seal();
            return template;
        }
    }

    /// <summary>A line of the pivot table: its values and each cell's background.</summary>
    internal sealed class PivotLine
    {
        public PivotLine(object[] values)
        {
            Values = values;
            Backgrounds = new Brush[values.Length];
        }

        public object[] Values { get; }
        public Brush[] Backgrounds { get; }
    }

    public class PivotGridField : FrameworkContentElement
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public FieldArea Area { get; set; }
        public string CellFormat { get; set; }
    }

    public class PivotCustomCellAppearanceEventArgs : RoutedEventArgs
    {
        public object Value { get; set; }
        public PivotGridField DataField { get; set; }
        public Brush Background { get; set; }
    }

    public class PivotCustomValueAppearanceEventArgs : RoutedEventArgs
    {
    }

    public delegate void PivotCustomCellAppearanceEventHandler(object sender, PivotCustomCellAppearanceEventArgs e);
    public delegate void PivotCustomValueAppearanceEventHandler(object sender, PivotCustomValueAppearanceEventArgs e);

    public enum FieldArea { RowArea, ColumnArea, FilterArea, DataArea }

    public enum FieldRowTotalsLocation { Near, Far,
        Tree
    }
}
