// Stand-in for the DevExpress WPF pivot grid (DevExpress.Xpf.PivotGrid), with the members that this
// program calls. Printing and export are not done here.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.PivotGrid
{
    public class PivotGridControl : Control, IPrintableControl
    {
        public object DataSource { get; set; }
        public ObservableCollection<PivotGridField> Fields { get; } = new ObservableCollection<PivotGridField>();
        public FieldRowTotalsLocation RowTotalsLocation { get; set; }
        public bool ShowRowTotals { get; set; }

        public event PivotCustomCellAppearanceEventHandler CustomCellAppearance;
        public event PivotCustomValueAppearanceEventHandler CustomValueAppearance;

        /// <summary>Printing is not done by this stand-in.</summary>
        public void ShowPrintPreview(FrameworkElement owner) { }

        /// <summary>Printing is not done by this stand-in.</summary>
        public void PrintDirect() { }

        public void ExportToXls(string filePath, XlsExportOptions options)
        {
            throw new NotSupportedException("Export to xls is not available in this DevExpress stand-in.");
        }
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
        public System.Windows.Media.Brush Background { get; set; }
    }

    public class PivotCustomValueAppearanceEventArgs : RoutedEventArgs
    {
    }

    public delegate void PivotCustomValueAppearanceEventHandler(object sender, PivotCustomValueAppearanceEventArgs e);

    public delegate void PivotCustomCellAppearanceEventHandler(object sender, PivotCustomCellAppearanceEventArgs e);

    public enum FieldArea { RowArea, ColumnArea, FilterArea, DataArea }

    public enum FieldRowTotalsLocation { Near, Far,
        // Members the code uses that the first commit does not declare.
        Tree
    }
}
