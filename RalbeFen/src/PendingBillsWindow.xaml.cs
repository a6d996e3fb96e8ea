/*
 * Builds a pending-bills dialog entirely in code, with no XAML. The constructor loads a style
 * dictionary and fills a body grid with one row per bill. It fills a summary grid with a single
 * row holding the total bill value and stacks both grids in a three-row layout. That layout is
 * then passed to a CustomWindow with Ok and Cancel buttons. The grid builders look up styles by
 * key in MyStyle, so the dictionary source must be set before they run.
 */
using PrivoLia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace RalbeFen
{
    public class PendingBillsWindow : Window
    {
        public GarlaRex.ControlFactory.CustomWindow cwin;
        private ResourceDictionary MyStyle = new ResourceDictionary();
        public PendingBillsWindow(List<PendingBillsWindowData> pendingBillsData)
        {
            // This has to come first because GetBodyDataGrid and GetSummaryDataGrid read styles
            // from this dictionary.
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            DataGrid bodyDataGrid = GetBodyDataGrid();
            bodyDataGrid.ItemsSource = pendingBillsData;

            List<PendingBillsWindowData> SummaryDataGrid = GettingSummaryData(pendingBillsData);
            DataGrid summaryDataGrid = GetSummaryDataGrid();
            summaryDataGrid.ItemsSource = SummaryDataGrid;

            Grid MainGrid = GetGridData();
            MainGrid.Children.Add(bodyDataGrid);
            MainGrid.Children.Add(summaryDataGrid);

            // The body grid keeps the default row 0, and the summary sits below it in row 1. Row 2
            // is left empty.
            Grid.SetRow(summaryDataGrid, 1);
            GettingWindowData(MainGrid);
        }

        private Grid GetGridData()
        {
            Grid grid = new Grid();
            grid.Margin = new Thickness(5);
            RowDefinition row1 = new RowDefinition();
            // Star heights are shares of the free space. With 75, 6.5 and 15, which add up to
            // 96.5, the rows get about 78%, 7% and 15.5% of the height.
            row1.Height = new GridLength(75, GridUnitType.Star);
            RowDefinition row2 = new RowDefinition();
            row2.Height = new GridLength(6.5, GridUnitType.Star);
            RowDefinition row3 = new RowDefinition();
            row3.Height = new GridLength(15, GridUnitType.Star);
            grid.RowDefinitions.Add(row1);
            grid.RowDefinitions.Add(row2);
            grid.RowDefinitions.Add(row3);
            return grid;
        }

        private void GettingWindowData(Grid mainGrid)
        {
            // The layout grid becomes the content of this CustomWindow. Only its Ok button is
            // given a handler here.
            cwin = new GarlaRex.ControlFactory.CustomWindow(mainGrid, "Ok", "Cancel", null);
            cwin.Height = 350;
            cwin.Width = 550;
            cwin.btnOk.Click += btnOk_Click;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Returns a one-item list whose only set field is BillValue, the sum over all bills. For
        /// example, bills of 100 and 250.5 give one row of 350.5. An empty input list gives a total
        /// of 0, and every other field keeps its default.
        /// </summary>
        private List<PendingBillsWindowData> GettingSummaryData(List<PendingBillsWindowData> pendingBillData)
        {
            List<PendingBillsWindowData> Title = new List<PendingBillsWindowData>();
            PendingBillsWindowData data = new PendingBillsWindowData();
            data.BillValue = pendingBillData.Sum(x => x.BillValue);
            Title.Add(data);
            return Title;
        }
        private DataGrid GetBodyDataGrid()
        {
            DataGrid itemDataGrid = new DataGrid();
            GetDataGridPropertiesData(itemDataGrid);
            itemDataGrid.ColumnHeaderStyle = (Style)MyStyle["DataGridColumnHeaderStyle"];
            itemDataGrid.RowHeaderStyle = (Style)MyStyle["DataGridRowHeaderStyle"];
            itemDataGrid.Style = (Style)MyStyle["DataGridStyle1"];

            DataGridTextColumn BillNoColumn = GetDataGridColumn("Bill No", "BillNo", 80, false,true);
            DataGridTextColumn TabelNo = GetDataGridColumn("Table", "TableNo", 120, false, true);
            DataGridTextColumn Waiter = GetDataGridColumn("Waiter", "Waiter", 120, false, true);
            DataGridTextColumn BillValue = GetDataGridColumn("Bill Value", "BillValue", 80, true, true);

            itemDataGrid.Columns.Add(BillNoColumn);
            itemDataGrid.Columns.Add(TabelNo);
            itemDataGrid.Columns.Add(Waiter);
            itemDataGrid.Columns.Add(BillValue);

            return itemDataGrid;
        }
        private DataGrid GetSummaryDataGrid()
        {
            DataGrid itemDataGrid = new DataGrid();
            GetDataGridPropertiesData(itemDataGrid);
            // Showing row headers only, with no column headers, makes this grid read as a footer
            // under the body grid.
            itemDataGrid.HeadersVisibility = DataGridHeadersVisibility.Row;
            itemDataGrid.RowHeight = 25;
            itemDataGrid.Style = (Style)MyStyle["FooterDataGridStyle"];
            itemDataGrid.RowHeaderStyle = (Style)MyStyle["DataGridRowHeaderStyle"];
            itemDataGrid.BorderThickness = new Thickness(0, 1, 1, 1);
            itemDataGrid.BorderBrush = new SolidColorBrush(Colors.SteelBlue);
            itemDataGrid.Background = new SolidColorBrush(Colors.AliceBlue);            
            // These columns use the same widths as the body grid (80, 120, 120, 80), so the total
            // lines up under the Bill Value column. Passing false for binding leaves the first
            // three cells blank.
            DataGridTextColumn BillNoColumn = GetDataGridColumn("Bill No", "BillNo", 80, false, false);
            DataGridTextColumn TabelNo = GetDataGridColumn("Table", "TableNo", 120, false, false);
            DataGridTextColumn Waiter = GetDataGridColumn("Waiter", "Waiter", 120, false, false);
            DataGridTextColumn BillValue = GetDataGridColumn("Bill Value", "BillValue", 80, true, true);

            itemDataGrid.Columns.Add(BillNoColumn);
            itemDataGrid.Columns.Add(TabelNo);
            itemDataGrid.Columns.Add(Waiter);
            itemDataGrid.Columns.Add(BillValue);

            return itemDataGrid;
        }

        /// <summary>
        /// Applies the shared read-only, fixed-layout settings to the grid in place. It returns the
        /// same instance, which the callers do not use.
        /// </summary>
        private DataGrid GetDataGridPropertiesData(DataGrid dg)
        {
            dg.IsReadOnly = true;
            dg.AutoGenerateColumns = false;
            dg.CanUserAddRows = false;
            dg.CanUserDeleteRows = false;
            dg.CanUserReorderColumns = false;
            dg.CanUserResizeColumns = false;
            dg.CanUserResizeRows = false;
            dg.CanUserSortColumns = false;
            // Selection is per cell rather than per row, and Tab navigation into the grid is
            // turned off.
            dg.SelectionUnit = DataGridSelectionUnit.Cell;
            KeyboardNavigation.SetTabNavigation(dg, KeyboardNavigationMode.None);
            return dg;
        }
        /// <summary>
        /// The numericColumn flag only controls right alignment, which is done through a TextBlock
        /// element style. The isBinding flag decides whether the column is bound to the property
        /// named by bindingName at all.
        /// </summary>
        private DataGridTextColumn GetDataGridColumn(string headerName, string bindingName, int width, bool numericColumn,bool isBinding)
        {
            DataGridTextColumn column = new DataGridTextColumn();
            column.Header = headerName;
            column.Width = width;

            if (numericColumn)
            {
                Setter align = new Setter();
                align.Property = TextBlock.TextAlignmentProperty;
                align.Value = TextAlignment.Right;

                Style rightAlignColumn = new Style(typeof(TextBlock));
                rightAlignColumn.Setters.Add(align);

                column.ElementStyle = rightAlignColumn;
            }
            if (isBinding)
            {
                Binding dataBind = new Binding(bindingName);
                dataBind.Mode = BindingMode.TwoWay;
                dataBind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

                // The amount converter is chosen by the property name, not by the numericColumn
                // flag, so only the BillValue column is formatted this way.
                if (bindingName == "BillValue")
                {
                    GarlaRex.ControlFactory.AmountConverter con = new GarlaRex.ControlFactory.AmountConverter();
                    dataBind.Converter = con;
                }
                column.Binding = dataBind;
            }
            return column;
        }
    }
}
