using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Listing report: the report grid (dgReport), its totals row (dgFooter) and the row count
    /// (lblTotalRowsCount). AddDataGridColumns builds the columns from the report's column
    /// XML; each column is named "dg" + its binding and carries a filter box and a filter-mode
    /// button in its header. Enter in a filter box leaves the box, its column name and its text in
    /// the static fields and sets enterKeyChecked, so the screen's PreviewKeyUp handler on
    /// dgReport runs its search.
    /// </summary>
    public class DynamicReportDataGrid : UserControl
    {
        public static TextBox ReportTextBox;
        public static bool enterKeyChecked;
        public static string textBoxName = string.Empty;
        public static string textBoxtest = string.Empty;
        private static readonly List<TextBox> filterTextBoxes = new List<TextBox>();

        private static readonly string[] textFilterModes = { "C", "S", "E", "D" };
        private static readonly string[] numericFilterModes = { "C", "=", ">", "<", "!", "D", "B", "N" };

        public StaticReportDataGrid dgReport = new StaticReportDataGrid();
        public ReportFooterDataGrid dgFooter = new ReportFooterDataGrid();
        public Label lblTotalRowsCount = new Label();

        public DynamicReportDataGrid()
        {
            NameScope.SetNameScope(dgReport, new NameScope());
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(dgFooter, 1);
            Grid.SetRow(lblTotalRowsCount, 2);
            grid.Children.Add(dgReport);
            grid.Children.Add(dgFooter);
            grid.Children.Add(lblTotalRowsCount);
            Content = grid;
        }

        /// <summary>
        /// Empties every filter box of the report and the remembered filter text.
        /// </summary>
        public static void FilterTextBoxClear()
        {
            foreach (TextBox textBox in filterTextBoxes)
                textBox.Text = string.Empty;
            textBoxName = string.Empty;
            textBoxtest = string.Empty;
        }

        /// <summary>
        /// Builds the report and footer columns from ReportConfigurationData/StandardColumns:
        /// hidden columns are left out, Caption (else ColumnName) is the header, master-data
        /// columns show the name, and the columns marked Total show their value in the footer.
        /// </summary>
        public void AddDataGridColumns(XElement xdata)
        {
            foreach (DataGridColumn old in dgReport.Columns)
            {
                if (old.Header is FrameworkElement)
                    dgReport.UnregisterName("dg" + ((FrameworkElement)old.Header).Tag);
            }
            dgReport.Columns.Clear();
            dgFooter.Columns.Clear();
            filterTextBoxes.Clear();

            foreach (XElement xcol in xdata.Elements("StandardColumns").Elements())
            {
                if (xcol.Attribute("ColumnName") == null || (string)xcol.Attribute("IsHidden") == "1")
                    continue;
                string binding = (string)xcol.Attribute("Binding") ?? string.Empty;
                string dataType = (string)xcol.Attribute("DataType") ?? "Text";
                string caption = (string)xcol.Attribute("Caption");
                string header = string.IsNullOrEmpty(caption) ? (string)xcol.Attribute("ColumnName") : caption;
                string path = binding;
                if (dataType == "PartyMstData")
                    path += ".BaseData.Name";
                else if (dataType == "CommonMstData")
                    path += ".Name";

                ReportDataGridTextColumnNew column = NewColumn(dataType);
                column.DesignName = (string)xcol.Attribute("ColumnName");
                column.DataType = dataType;
                column.Binding = new Binding(path) { Mode = BindingMode.OneWay };
                if (xcol.Attribute("Width") != null)
                    column.Width = Convert.ToDouble(xcol.Attribute("Width").Value);

                string name = binding.Replace(".", string.Empty);
                column.Header = NewHeader(column, header, name, dataType);
                dgReport.Columns.Add(column);
                dgReport.RegisterName("dg" + name, column);

                ReportDataGridTextColumnNew footerColumn = NewColumn(dataType);
                footerColumn.Width = column.Width;
                if ((string)xcol.Attribute("Total") == "1")
                    footerColumn.Binding = new Binding(path) { Mode = BindingMode.OneWay };
                dgFooter.Columns.Add(footerColumn);
            }
        }

        private static ReportDataGridTextColumnNew NewColumn(string dataType)
        {
            switch (dataType)
            {
                case "Amount":
                    return new ReportDataGridAmountColumnNew();
                case "Rate":
                    return new ReportDataGridRateColumnNew();
                case "Qty":
                    return new ReportDataGridQtyColumnNew();
                case "Int":
                    return new ReportDataGridIntColumnNew();
                default:
                    return new ReportDataGridTextColumnNew();
            }
        }

        /// <summary>
        /// Header of a column: its text, the filter box and the button that steps through the
        /// filter modes (ButtonContent) that ReportFilterHelper reads.
        /// </summary>
        private StackPanel NewHeader(ReportDataGridTextColumnNew column, string header, string name, string dataType)
        {
            string[] modes = (dataType == "Amount" || dataType == "Rate" || dataType == "Qty" || dataType == "Int") ? numericFilterModes : textFilterModes;
            StackPanel panel = new StackPanel { Tag = name };
            panel.Children.Add(new TextBlock { Text = header });

            ReportFilterTextBoxNew filterBox = new ReportFilterTextBoxNew { Name = "dg" + name, Tag = column, DesignName = header };
            filterBox.KeyDown += FilterBox_KeyDown;
            filterTextBoxes.Add(filterBox);

            ReportFilterButtonNew modeButton = new ReportFilterButtonNew { DesignName = header };
            modeButton.SetBinding(ContentControl.ContentProperty, new Binding("ButtonContent") { Source = column });
            modeButton.Click += (sender, e) =>
            {
                int next = (Array.IndexOf(modes, column.ButtonContent) + 1) % modes.Length;
                column.ButtonContent = modes[next];
            };

            DockPanel filterRow = new DockPanel();
            DockPanel.SetDock(modeButton, Dock.Left);
            filterRow.Children.Add(modeButton);
            filterRow.Children.Add(filterBox);
            panel.Children.Add(filterRow);
            return panel;
        }

        private void FilterBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;
            TextBox filterBox = (TextBox)sender;
            ReportTextBox = filterBox;
            textBoxName = filterBox.Name;
            textBoxtest = filterBox.Text;
            enterKeyChecked = true;
        }
    }
}
