/*
 * Shows pending KOT rows in a read-only grid with a one-row totals grid under it, hosted in a
 * CustomWindow 750 wide by 350 high. The constructor loads the shared style dictionary, builds
 * both grids, sums Qty and Amount into the totals row and stacks the grids in a three-row layout.
 * Double-clicking a body cell reads that row's table id and sends a Pending select request for
 * that table through the database helper. It turns the returned XML into PreviousKOTWindowData
 * rows and opens them modally in PreviousKOTWindow. An empty reply shows an information message
 * instead.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public class PendingKOTWindow:Window
    {
        /// <summary>
        /// Style dictionary read by the grid builders; they look up DataGridStyle1,
        /// FooterDataGridStyle and the header styles by key in it.
        /// </summary>
        ResourceDictionary MyStyle = new ResourceDictionary();
        public CustomWindow cwin;
        ConfigurationHelper ch = new ConfigurationHelper();
        /// <summary>
        /// lh turns waiter and unit ids into names in PreviousKOTList; dch runs the select request
        /// in GetTableData.
        /// </summary>
        ListHelper lh = new ListHelper();
        DataConnHelper dch = new DataConnHelper();

        public PendingKOTWindow(List<PendingKOTWindowData> pendingKOTData)
        {
            // The Source must be set before GetBodyDataGrid and GetSummaryDataGrid run, or their
            // style lookups by key find nothing to read.
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", System.UriKind.RelativeOrAbsolute);

            DataGrid dg = GetBodyDataGrid();
            dg.ItemsSource= pendingKOTData;

            // The totals are computed once from the list as passed in. For example, rows with Qty
            // 2 and 3 and Amount 100 and 50 give one summary row with Qty 5 and Amount 150.
            List<PendingKOTWindowData> summaryData = GettingSummaryData(pendingKOTData);

            DataGrid sg = GetSummaryDataGrid();
            sg.ItemsSource = summaryData;            

            Grid grid = GetGridData();
            grid.Children.Add(dg);
            // The body grid stays in row 0 by default; the summary goes in the thin row 1,
            // directly under the body columns.
            grid.Children.Add(sg); Grid.SetRow(sg, 1);

            GettingWindowData(grid);
            // The handler is attached only to the body grid, so double-clicks on the totals row
            // open nothing.
            dg.MouseDoubleClick += new MouseButtonEventHandler(dg_MouseDoubleClick);
        }

        private void dg_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DirectlyOver is the element under the pointer. Only when that element's logical
            // parent is a DataGridCell, as with the text inside a body cell, is the click taken as
            // a row pick; double-clicks on headers or blank space fall through and do nothing.
            IInputElement source = e.MouseDevice.DirectlyOver;
            if (source != null && source is FrameworkElement)
            {
                if ((source as FrameworkElement).Parent is DataGridCell)
                {
                    DataGridCell senderCell = (source as FrameworkElement).Parent as DataGridCell;
                    // The cell's DataContext is the row item, so its TableNo.Id says which table's
                    // KOTs to load.
                    PendingKOTWindowData data = senderCell.DataContext as PendingKOTWindowData;
                    GetTableData(data.TableNo.Id);
                }
            }
        }


        private void GetTableData(long tableId)
        {
            List<PreviousKOTWindowData> previousKOTList = new List<PreviousKOTWindowData>();

            // Request shape: one KOTData element under a KOT root, with MenuItemId set to the
            // integer value of MenuItemId.Pending and TableNoId set to the clicked table id.
            XElement xe = new XElement("KOT", new XElement("KOTData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Pending)), new XAttribute("TableNoId", tableId)));
            // The stored-procedure name and the transaction type are passed as their enum names
            // through ToString; the reply comes back as an XML string.
            string selectString = dch.GetResultFromDataBase(SPName.PrevoiusKOT.ToString(), xe, TransType.Select.ToString());
            // A null or empty reply is treated as a table with nothing on it and takes the message
            // branch instead of opening the detail window.
            if (!string.IsNullOrEmpty(selectString))
            {
                XElement XElements = XElement.Parse(selectString);

                previousKOTList = PreviousKOTList(XElements);

                PreviousKOTWindow prw = new PreviousKOTWindow(previousKOTList);
                // ShowDialog blocks until the detail window closes, so this window opens at most
                // one table's details at a time.
                prw.ShowDialog();
            }
            else
            {
                MSGHelper msg = new MSGHelper();
                msg.MessageBox(MessageType.Information, "This Table is Empty");
                return;
            }

        }

        /// <summary>
        /// Maps each direct child of the reply root to one PreviousKOTWindowData, in document
        /// order. Every child must carry WaiterId, KOTNo, UnitId, Qty and Gross attributes; if one
        /// is missing, Attribute returns null and the Value read throws. Waiter and Unit hold names
        /// looked up through lh, not the raw ids, and Amount is taken from Gross.
        /// </summary>
        public List<PreviousKOTWindowData> PreviousKOTList(XElement XElement)
        {
            List<PreviousKOTWindowData> previousKOTList = new List<PreviousKOTWindowData>();

            foreach (XElement item in XElement.Elements())
            {
                PreviousKOTWindowData data = new PreviousKOTWindowData();
                data.Waiter = lh.GetCommonMstData(item.Attribute("WaiterId").Value).Name;
                data.KOTNo = item.Attribute("KOTNo").Value;
                data.Unit = lh.GetCommonMstData(item.Attribute("UnitId").Value).Name;
                // Parsed with the invariant culture, so "12.50" reads the same under any culture.
                data.Qty = Convert.ToDecimal(item.Attribute("Qty").Value, CultureInfo.InvariantCulture);
                data.Amount = Convert.ToDecimal(item.Attribute("Gross").Value, CultureInfo.InvariantCulture);

                previousKOTList.Add(data);
            }
            return previousKOTList;
        }

        /// <summary>
        /// Builds the outer layout with three star rows of 75, 6.5 and 15. Out of a 96.5-part
        /// total, the body row gets about 78% of the height, the summary row about 7% and the last
        /// row about 16%. An EntryDataGrid is added first as a child in row 0, and the constructor
        /// then adds the body grid to the same row.
        /// </summary>
        private Grid GetGridData()
        {
            EntryDataGrid MainGrid = new EntryDataGrid();

            Grid bodyGrid = new Grid();
            bodyGrid.Margin = new Thickness(5);
            RowDefinition BodygridRow1 = new RowDefinition();
            BodygridRow1.Height = new GridLength(75, GridUnitType.Star);
            RowDefinition BodygridRow2 = new RowDefinition();
            BodygridRow2.Height = new GridLength(6.5, GridUnitType.Star);
            RowDefinition BodygridRow3 = new RowDefinition();
            BodygridRow3.Height = new GridLength(15, GridUnitType.Star);

            bodyGrid.RowDefinitions.Add(BodygridRow1);
            bodyGrid.RowDefinitions.Add(BodygridRow2);
            bodyGrid.RowDefinitions.Add(BodygridRow3);
            bodyGrid.Children.Add(MainGrid);

            return bodyGrid;
        }

        /// <summary>
        /// Runs when the CustomWindow's Ok button is clicked and calls Close on this
        /// PendingKOTWindow.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Wraps the layout in a CustomWindow with Ok and Cancel captions at a fixed 750 by 350.
        /// Only its Ok button is wired here.
        /// </summary>
        private void GettingWindowData(Grid mainGrid)
        {
            cwin = new CustomWindow(mainGrid, "Ok", "Cancel",null); 
            cwin.Height = 350;
            cwin.Width = 750;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
        }

        /// <summary>
        /// Returns a single-item list so the summary DataGrid can bind to it like the body grid
        /// does. Only Amount and Qty are filled, so the other columns stay blank. An empty input
        /// gives zero for both, since Sum over no items is zero.
        /// </summary>
        private List<PendingKOTWindowData> GettingSummaryData(List<PendingKOTWindowData> previousKOTData)
        {
            List<PendingKOTWindowData> summaryData = new List<PendingKOTWindowData>();
            PendingKOTWindowData data = new PendingKOTWindowData();
            data.Amount = previousKOTData.Sum(x => x.Amount);
            data.Qty = previousKOTData.Sum(x => x.Qty);
            summaryData.Add(data);

            return summaryData;

        }

        /// <summary>
        /// Body columns bind to the row item's properties. The Table column uses the nested path
        /// TableNo.Name, so it shows the table name, while the double-click handler reads
        /// TableNo.Id from the same object.
        /// </summary>
        private DataGrid GetBodyDataGrid()
        {
            DataGrid dg = new DataGrid();
            GetDataGridPropertiesData(dg);
            dg.ColumnHeaderStyle = (System.Windows.Style)MyStyle["DataGridColumnHeaderStyle"];
            dg.RowHeaderStyle = (System.Windows.Style)MyStyle["DataGridRowHeaderStyle"];
            dg.Style = (System.Windows.Style)MyStyle["DataGridStyle1"];

            DataGridTextColumn KOTNo = GetDataGridColumn("KOT No", "KOTNo", 80, false, true);
            DataGridTextColumn TableNo = GetDataGridColumn("Table", "TableNo.Name", 120, false, true);
            DataGridTextColumn Waiter = GetDataGridColumn("Waiter", "Waiter", 120, false, true);
            DataGridTextColumn Product = GetDataGridColumn("Product", "Product", 120, false, true);
            DataGridTextColumn Qty = GetDataGridColumn("Qty", "Qty", 80, true, true);
            DataGridTextColumn Amount = GetDataGridColumn("Amount", "Amount", 80, true, true);

            dg.Columns.Add(KOTNo);
            dg.Columns.Add(TableNo);
            dg.Columns.Add(Waiter);
            dg.Columns.Add(Product);
            dg.Columns.Add(Qty);
            dg.Columns.Add(Amount);

            return dg;
        }

        /// <summary>
        /// Footer grid with the same headers and widths as the body grid, so the totals line up
        /// under Qty and Amount. The first four columns are created without bindings and stay
        /// empty. Row-only header visibility hides the column header row, leaving the body's
        /// headers as the only labels.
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
            DataGridTextColumn TableNo = GetDataGridColumn("Table", string.Empty, 120, false, false);
            DataGridTextColumn Waiter = GetDataGridColumn("Waiter", string.Empty, 120, false, false);
            DataGridTextColumn Product = GetDataGridColumn("Product", string.Empty, 120, false, false);
            DataGridTextColumn Qty = GetDataGridColumn("Qty", "Qty", 80, true, true);
            DataGridTextColumn Amount = GetDataGridColumn("Amount", "Amount", 80, true, true);

            sg.Columns.Add(KOTNo);
            sg.Columns.Add(TableNo);
            sg.Columns.Add(Waiter);
            sg.Columns.Add(Product);
            sg.Columns.Add(Qty);
            sg.Columns.Add(Amount);

            return sg;
        }

        /// <summary>
        /// Shared setup for both grids: read-only, with columns only from the explicit list, no
        /// sorting, reordering or resizing. This keeps the fixed widths of body and footer aligned.
        /// It also sets cell selection and turns off Tab navigation inside the grid, then returns
        /// the same grid it was given.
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
        /// Creates a fixed-width text column. numericColumn right-aligns the cell text through a
        /// TextBlock style. When isBinding is false, no binding is made and bindingName is ignored.
        /// A bound column gets AmountConverter or QtyConverter only when bindingName is exactly
        /// Amount or Qty; any other path, such as TableNo.Name, binds without a converter.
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
