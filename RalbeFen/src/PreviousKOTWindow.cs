/*
 * Shows PreviousKOTWindowData rows in a read-only grid with a one-row totals grid beneath, hosted
 * in a CustomWindow 700 wide by 350 high. The constructor builds the body and footer grids, sums
 * Qty and Amount into the footer row and stacks both in a three-row layout. It is set up the same
 * way as PendingKOTWindow, but has a Unit column in place of Table and no double-click handling.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace RalbeFen
{
    public class PreviousKOTWindow:Window
    {
        /// <summary>
        /// Gets its Source in the constructor, before the grid builders read styles from it by key.
        /// </summary>
        ResourceDictionary MyStyle = new ResourceDictionary();
        public CustomWindow cwin;
        public PreviousKOTWindow(List<PreviousKOTWindowData> previousKOTData)
        {
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", System.UriKind.RelativeOrAbsolute);

            DataGrid dg = GetBodyDataGrid();
            // The grid binds to the list it is given; when PendingKOTWindow opens this window,
            // Waiter and Unit in that list already hold names, not ids.
            dg.ItemsSource = previousKOTData;

            // Rows with Qty 1.5 and 2 and Amount 120 and 80 give one footer row with Qty 3.5 and
            // Amount 200.
            List<PreviousKOTWindowData> summaryData = GettingSummaryData(previousKOTData);

            DataGrid sg = GetSummaryDataGrid();
            sg.ItemsSource = summaryData;

            Grid grid = GetGridData();
            grid.Children.Add(dg);
            // The body stays in row 0 and the footer goes to row 1 under it; nothing is placed in
            // row 2.
            grid.Children.Add(sg); Grid.SetRow(sg, 1);

            GettingWindowData(grid);
        }

        /// <summary>
        /// Ok and Cancel captions at 700 by 350. Only Ok is wired, and it closes this window.
        /// </summary>
        private void GettingWindowData(Grid mainGrid)
        {
            cwin = new CustomWindow(mainGrid, "Ok", "Cancel",null);
            cwin.Height = 350;
            cwin.Width = 700;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Three star rows of 75, 6.5 and 15, giving the body about 78% of the height and the
        /// footer about 7%. Unlike the pending view, no EntryDataGrid is added, so the grid holds
        /// only what the constructor puts in.
        /// </summary>
        private Grid GetGridData()
        {
            Grid Bodygrid = new Grid();
            Bodygrid.Margin = new Thickness(5);
            RowDefinition BodygridRow1 = new RowDefinition();
            BodygridRow1.Height = new GridLength(75, GridUnitType.Star);
            RowDefinition BodygridRow3 = new RowDefinition();
            BodygridRow3.Height = new GridLength(6.5, GridUnitType.Star);
            RowDefinition BodygridRow4 = new RowDefinition();
            BodygridRow4.Height = new GridLength(15, GridUnitType.Star);

            Bodygrid.RowDefinitions.Add(BodygridRow1);
            Bodygrid.RowDefinitions.Add(BodygridRow3);
            Bodygrid.RowDefinitions.Add(BodygridRow4);

            return Bodygrid;
        }

        /// <summary>
        /// Single-item list for the footer binding. Qty and Amount are summed over all rows, and an
        /// empty list yields zeros.
        /// </summary>
        private List<PreviousKOTWindowData> GettingSummaryData(List<PreviousKOTWindowData> previousKOTData)
        {
            List<PreviousKOTWindowData> summaryData = new List<PreviousKOTWindowData>();
            PreviousKOTWindowData data = new PreviousKOTWindowData();
            data.Qty = previousKOTData.Sum(x => x.Qty);
            data.Amount = previousKOTData.Sum(x => x.Amount);
            summaryData.Add(data);

            return summaryData;

        }

        /// <summary>
        /// Columns are KOT No, Waiter, Product at 200, Unit, Qty at 60 and Amount. Qty and Amount
        /// are right-aligned and pass through their converters.
        /// </summary>
        private DataGrid GetBodyDataGrid()
        {
            DataGrid dg = new DataGrid();
            GetDataGridPropertiesData(dg);
            dg.ColumnHeaderStyle = (System.Windows.Style)MyStyle["DataGridColumnHeaderStyle"];
            dg.RowHeaderStyle = (System.Windows.Style)MyStyle["DataGridRowHeaderStyle"];
            dg.Style = (System.Windows.Style)MyStyle["DataGridStyle1"];

            DataGridTextColumn KOTNo = GetDataGridColumn("KOT No", "KOTNo", 80, false, true);
            DataGridTextColumn Waiter = GetDataGridColumn("Waiter", "Waiter", 120, false, true);
            DataGridTextColumn Product = GetDataGridColumn("Product", "Product", 200, false, true);
            DataGridTextColumn Unit = GetDataGridColumn("Unit", "Unit", 80, false, true);
            DataGridTextColumn Qty = GetDataGridColumn("Qty", "Qty", 60, true, true);
            DataGridTextColumn Amount = GetDataGridColumn("Amount", "Amount", 80, true, true);

            dg.Columns.Add(KOTNo);
            dg.Columns.Add(Waiter);
            dg.Columns.Add(Product);
            dg.Columns.Add(Unit);
            dg.Columns.Add(Qty);
            dg.Columns.Add(Amount);

            return dg;
        }

        /// <summary>
        /// Footer columns repeat the body's widths so the totals sit under Qty and Amount. The
        /// first four have no binding and stay blank, and only row headers are shown.
        /// </summary>
        private DataGrid GetSummaryDataGrid()
        {
            DataGrid sg = new DataGrid();
            GetDataGridPropertiesData(sg);
            sg.HeadersVisibility = DataGridHeadersVisibility.Row;
            sg.RowHeight = 25;
            sg.Style = (System.Windows.Style)MyStyle["FooterDataGridStyle"];
            sg.RowHeaderStyle = (System.Windows.Style)MyStyle["DataGridRowHeaderStyle"];
            sg.BorderThickness = new Thickness(0, 1, 1, 1);
            sg.BorderBrush = new SolidColorBrush(Colors.SteelBlue);
            sg.Background = new SolidColorBrush(Colors.AliceBlue);

            DataGridTextColumn KOTNo = GetDataGridColumn("KOT No", string.Empty, 80, false, false);
            DataGridTextColumn Waiter = GetDataGridColumn("Waiter", string.Empty, 120, false, false);
            DataGridTextColumn Product = GetDataGridColumn("Product", string.Empty, 200, false, false);
            DataGridTextColumn Unit = GetDataGridColumn("Unit", string.Empty, 80, false, false);
            DataGridTextColumn Qty = GetDataGridColumn("Qty", "Qty", 60, true, true);
            DataGridTextColumn Amount = GetDataGridColumn("Amount", "Amount", 80, true, true);

            sg.Columns.Add(KOTNo);
            sg.Columns.Add(Waiter);
            sg.Columns.Add(Product);
            sg.Columns.Add(Unit);
            sg.Columns.Add(Qty);
            sg.Columns.Add(Amount);

            return sg;
        }

        /// <summary>
        /// Same setup as in the pending view: read-only, explicit columns, and no sorting,
        /// reordering or resizing, so body and footer stay aligned. It also sets cell selection and
        /// removes Tab stops inside the grid.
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
            dg.SelectionUnit = DataGridSelectionUnit.Cell;
            KeyboardNavigation.SetTabNavigation(dg, KeyboardNavigationMode.None);

            return dg;
        }

        /// <summary>
        /// Builds a fixed-width text column with right alignment when numericColumn is true. Bound
        /// columns get AmountConverter or QtyConverter only for the exact paths Amount and Qty.
        /// When isBinding is false, no binding is created.
        /// </summary>
        private DataGridTextColumn GetDataGridColumn(string headerName, string bindingName, int width, bool numericColumn, bool isBinding)
        {
            DataGridTextColumn dataGridColumn = new DataGridTextColumn();

            dataGridColumn.Header = headerName;
            dataGridColumn.Width = width;

            if (numericColumn)
            {
                Setter s = new Setter();
                s.Property = TextBlock.TextAlignmentProperty;
                s.Value = TextAlignment.Right;
                Style cellstyle = new Style(typeof(TextBlock));
                cellstyle.Setters.Add(s);
                dataGridColumn.ElementStyle = cellstyle;
            }

            if (isBinding)
            {
                Binding b = new Binding(bindingName);
                b.Mode = BindingMode.TwoWay;
                b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                if (bindingName == "Amount")
                {
                    AmountConverter led = new AmountConverter();
                    b.Converter = led;
                }
                else if (bindingName == "Qty")
                {
                    QtyConverter led = new QtyConverter();
                    b.Converter = led;
                }

                dataGridColumn.Binding = b;
            }
            return dataGridColumn;
        }
    }

}
