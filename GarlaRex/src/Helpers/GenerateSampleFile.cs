using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Excel = Microsoft.Office.Interop.Excel;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// Writes the sample workbooks that the import screens hand out: one sheet for each grid
    /// (a transaction's body, charges, payments … or a master screen's tabs), named after the
    /// grid's tab or the file, with the headings of the grid's visible columns in the first row
    /// in the order ImportHelper reads them back. The columns the user cannot enter (read-only)
    /// are left out unless the screen asks for them. The error file repeats the rows that failed
    /// to import under the same headings. The user chooses where the workbook is saved.
    /// </summary>
    public class GenerateSampleFile
    {
        public void GenerateSampleFileForTransactionsWithTabs(List<DataGrid> grids, string fileName)
        {
            WriteWorkbook(grids.Select(g => new Sheet(g, g.Name)).ToList(), fileName, false);
        }

        public void GenerateSampleFileForTransactionsWithTabsAccountingPOS(List<DataGrid> grids, string fileName)
        {
            GenerateSampleFileForTransactionsWithTabs(grids, fileName);
        }

        public void GenerateSampleFileForTransactionsWithTabsReadOnlyAllow(List<DataGrid> grids, string fileName)
        {
            WriteWorkbook(grids.Select(g => new Sheet(g, g.Name)).ToList(), fileName, true);
        }

        /// <summary>
        /// The grid held by the transaction screen's scroll viewer.
        /// </summary>
        public void GenerateMastersSampleFileForTransactions(ScrollViewer svDataGrid, string fileName)
        {
            WriteWorkbook(new List<Sheet> { new Sheet(FindGrid(svDataGrid), fileName) }, fileName, false);
        }

        public void GenerateMastersSampleFileForRetailERPOpneningStock(ScrollViewer svDataGrid, string fileName)
        {
            GenerateMastersSampleFileForTransactions(svDataGrid, fileName);
        }

        /// <summary>
        /// One sheet for each tab of the master screen, named after the tab.
        /// </summary>
        public void GenerateMastersSampleFile(TabControl tabControl, string fileName)
        {
            List<Sheet> sheets = tabControl.Items.OfType<TabItem>()
                .Select(t => new Sheet(FindGrid(t), Convert.ToString(t.Header)))
                .Where(s => s.Grid != null).ToList();
            WriteWorkbook(sheets, fileName, false);
        }

        /// <summary>
        /// The rows that could not be imported, on the sheet of their tab.
        /// </summary>
        /// <summary>
        /// The sample file of a report grid's import: one sheet with the visible columns' captions.
        /// </summary>
        public void GenerateMastersSampleFile(DevExpress.Xpf.Grid.GridColumnCollection columns, string fileName)
        {
            SaveFileDialog sfd = new SaveFileDialog { FileName = fileName, DefaultExt = "xlsx", Filter = "Excel files (*.xlsx)|*.xlsx" };
            if (sfd.ShowDialog() != true)
                return;
            Excel.Application excelApp = new Excel.Application();
            Excel.Workbook book = excelApp.Workbooks.Add();
            Excel.Worksheet ws = (Excel.Worksheet)book.Worksheets[1];
            ws.Name = fileName;
            List<DevExpress.Xpf.Grid.GridColumn> visible = columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            for (int col = 0; col < visible.Count; col++)
                ws.Cells[1, col + 1] = Convert.ToString(visible[col].HeaderCaption);
            book.SaveAs(sfd.FileName);
            book.Close();
            excelApp.Quit();
        }

        public void GenerateErrorsSampleFile(TabItem tabItem, IEnumerable errorRows)
        {
            string name = Convert.ToString(tabItem.Header);
            WriteWorkbook(new List<Sheet> { new Sheet(FindGrid(tabItem), name) { Rows = errorRows } }, name + " Errors", false);
        }

        /// <summary>
        /// The rows that could not be imported, from the grid of a screen without tabs.
        /// </summary>
        public void GenerateErrorsSampleFile(DataGrid grid, IEnumerable errorRows, string name)
        {
            WriteWorkbook(new List<Sheet> { new Sheet(grid, name) { Rows = errorRows } }, name + " Errors", false);
        }

        private class Sheet
        {
            public Sheet(DataGrid grid, string name) { Grid = grid; Name = name; }
            public DataGrid Grid;
            public string Name;
            public IEnumerable Rows;
        }

        private void WriteWorkbook(List<Sheet> sheets, string fileName, bool withReadOnly)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = fileName;
            sfd.DefaultExt = "xlsx";
            sfd.Filter = "Excel files (*.xlsx)|*.xlsx";
            if (sheets.Count == 0 || sfd.ShowDialog() != true)
                return;

            Excel.Application excelApp = new Excel.Application();
            Excel.Workbook book = excelApp.Workbooks.Add();
            Excel.Worksheet previous = null;
            foreach (Sheet sheet in sheets)
            {
                Excel.Worksheet ws = previous == null ? (Excel.Worksheet)book.Worksheets[1] : (Excel.Worksheet)book.Worksheets.Add(After: previous);
                if (!string.IsNullOrEmpty(sheet.Name))
                    ws.Name = sheet.Name;
                List<DataGridColumn> columns = sheet.Grid.Columns
                    .Where(c => c.Visibility == Visibility.Visible && (withReadOnly || !c.IsReadOnly))
                    .OrderBy(c => c.DisplayIndex).ToList();
                for (int col = 0; col < columns.Count; col++)
                    ws.Cells[1, col + 1] = Convert.ToString(columns[col].Header);

                int row = 2;
                foreach (object item in sheet.Rows ?? new object[0])
                {
                    for (int col = 0; col < columns.Count; col++)
                    {
                        string member = DataGridHelper.GetBindingMember(columns[col]).Name;
                        object value = string.IsNullOrEmpty(member) ? null : ReadPath(item, member);
                        ws.Cells[row, col + 1] = Convert.ToString(value);
                    }
                    row++;
                }
                previous = ws;
            }
            book.SaveAs(sfd.FileName);
            book.Close();
            excelApp.Quit();
        }

        private static object ReadPath(object item, string path)
        {
            foreach (string part in path.Split('.'))
            {
                if (item == null)
                    return null;
                var property = item.GetType().GetProperty(part);
                item = property == null ? null : property.GetValue(item, null);
            }
            return item;
        }

        private static DataGrid FindGrid(DependencyObject parent)
        {
            if (parent is DataGrid)
                return (DataGrid)parent;
            ContentControl content = parent as ContentControl;
            if (content != null && content.Content is DependencyObject)
                return FindGrid((DependencyObject)content.Content);
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                DependencyObject d = child as DependencyObject;
                DataGrid found = d == null ? null : FindGrid(d);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
