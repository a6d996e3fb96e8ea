using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using Microsoft.Win32;
using ZendaVan.BriroRen.Helpers;
using Excel = Microsoft.Office.Interop.Excel;

namespace ZendaVan.BriroRen.Import
{
    /// <summary>
    /// One column of a transaction's import layout: a header column imported into the header
    /// (IsHeader) or into each body row (IsBody), or a ticked (Select) body or voucher-criteria
    /// column.
    /// </summary>
    public struct ImportPropertiesData
    {
        public string ColumnName;
        public bool IsHeader;
        public bool IsBody;
        public bool Select;
    }

    /// <summary>
    /// The import layout saved for one menu item by the import columns designer
    /// (dbo.LandevelImporting): the header columns, the body columns and the columns whose values
    /// tell one imported voucher from the next.
    /// </summary>
    public struct ImportFeaturesData
    {
        public ImportPropertiesData[] headerList;
        public List<ImportPropertiesData> bodyList;
        public List<ImportPropertiesData> voucharCriteriaList;

        public ImportFeaturesData(object data)
        {
            headerList = new ImportPropertiesData[0];
            bodyList = new List<ImportPropertiesData>();
            voucharCriteriaList = new List<ImportPropertiesData>();
        }
    }

    /// <summary>
    /// Reads a menu item's import layout and the import file the user picks.
    /// </summary>
    public class LandevelImportHelper
    {
        /// <summary>
        /// The layout stored as JSON in the second column of the menu item's row; an empty layout
        /// when there is none.
        /// </summary>
        public ImportFeaturesData GetImportFeaturesData(long menuItemId)
        {
            ImportFeaturesData ifd = new ImportFeaturesData(0);
            DataTable dt = new DBHelper().GetDataTable("select * from dbo.LandevelImporting where MenuItemId = @MenuItemId", "@MenuItemId bigint", new SqlParameter("@MenuItemId", menuItemId));
            if (dt.Rows.Count > 0 && dt.Columns.Count > 1 && !string.IsNullOrEmpty(Convert.ToString(dt.Rows[0][1])))
            {
                JObject json = JObject.Parse(Convert.ToString(dt.Rows[0][1]));
                ifd.headerList = GetImportPropertiesList(json["headerList"]).ToArray();
                ifd.bodyList = GetImportPropertiesList(json["bodyList"]);
                ifd.voucharCriteriaList = GetImportPropertiesList(json["voucharCriteriaList"]);
            }
            return ifd;
        }

        List<ImportPropertiesData> GetImportPropertiesList(JToken rows)
        {
            List<ImportPropertiesData> list = new List<ImportPropertiesData>();
            if (rows != null)
            {
                foreach (JToken row in rows)
                {
                    list.Add(new ImportPropertiesData()
                    {
                        ColumnName = (string)row["ColumnName"],
                        IsHeader = (bool?)row["IsHeader"] ?? false,
                        IsBody = (bool?)row["IsBody"] ?? false,
                        Select = (bool?)row["Select"] ?? false
                    });
                }
            }
            return list;
        }

        public string ImportFilePath()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Excel files (*.xls;*.xlsx)|*.xls;*.xlsx";
            return ofd.ShowDialog() == true ? ofd.FileName : string.Empty;
        }

        /// <summary>
        /// The sheet named by the tab's address (the first sheet when there is none of that name):
        /// the first row gives the column names, each later row one data row of cell texts.
        /// </summary>
        public DataTable ReadExcelFile(string address, string filePath)
        {
            DataTable dt = new DataTable(address);
            Excel.Application app = new Excel.Application();
            Excel.Workbook workbook = app.Workbooks.Open(filePath);
            try
            {
                Excel.Worksheet sheet = workbook.Worksheets.Cast<Excel.Worksheet>().FirstOrDefault(x => x.Name == address) ?? (Excel.Worksheet)workbook.Worksheets[1];
                Excel.Range range = sheet.UsedRange;
                int rows = range.Rows.Count, cols = range.Columns.Count;
                for (int c = 1; c <= cols; c++)
                    dt.Columns.Add(CellText(range, 1, c));
                for (int r = 2; r <= rows; r++)
                {
                    DataRow row = dt.NewRow();
                    for (int c = 1; c <= cols; c++)
                        row[c - 1] = CellText(range, r, c);
                    dt.Rows.Add(row);
                }
            }
            finally
            {
                workbook.Close(false);
                app.Quit();
            }
            return dt;
        }

        static string CellText(Excel.Range range, int row, int column)
        {
            object value = ((Excel.Range)range.Cells[row, column]).Value2;
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
        }
    }
}
