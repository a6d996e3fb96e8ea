// Part of the DevExpress stand-in: the grid and pivot grid exports, written as an Open XML (xlsx)
// workbook by ClosedXML (an .xls path gets the same xlsx content).
using System.Collections.Generic;
using System.IO;
using ClosedXML.Excel;

namespace DevExpress.Xpf.Grid
{
    internal static class XlsxFile
    {
        /// <summary>One sheet: the headers in the first row, then a row for each line of values.</summary>
        public static void Write(Stream stream, IList<string> headers, IEnumerable<object[]> lines)
        {
            using (var book = new XLWorkbook())
            {
                var sheet = book.Worksheets.Add("Sheet1");
                for (int c = 0; c < headers.Count; c++) sheet.Cell(1, c + 1).Value = headers[c];
                sheet.Row(1).Style.Font.Bold = true;
                int r = 2;
                foreach (var line in lines)
                {
                    for (int c = 0; c < line.Length; c++)
                        if (line[c] != null) sheet.Cell(r, c + 1).Value = line[c];
                    r++;
                }
                book.SaveAs(stream);
            }
        }
    }
}
