using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace GarlaRex.Export
{
    /// <summary>
    /// Writes mapped statement values into a new sheet of an existing workbook: a caption row of
    /// the rows' public property names, then one row per item, and saves the workbook. Nothing is
    /// written when Excel can't be started or the file can't be opened.
    /// </summary>
    public class ExportMappingValuesToExcel
    {
        public void AddNewSheetToExistingExcelFileForPL(string filePath, IEnumerable<Object> rows, string sheetName)
        {
            Excel.Application excelApp = null;
            try
            {
                List<object> list = rows == null ? new List<object>() : rows.ToList();
                var properties = list.Count == 0 ? new System.Reflection.PropertyInfo[0] : list[0].GetType().GetProperties();
                excelApp = new Excel.Application();
                Excel.Workbook book = excelApp.Workbooks.Open(filePath);
                Excel.Worksheet ws = (Excel.Worksheet)book.Worksheets.Add();
                ws.Name = sheetName;
                for (int c = 0; c < properties.Length; c++)
                    ws.Cells[1, c + 1] = properties[c].Name;
                for (int r = 0; r < list.Count; r++)
                    for (int c = 0; c < properties.Length; c++)
                        ws.Cells[r + 2, c + 1] = properties[c].GetValue(list[r], null);
                book.SaveAs(filePath);
                book.Close();
            }
            catch
            {
            }
            finally
            {
                if (excelApp != null)
                    excelApp.Quit();
            }
        }
    }
}
