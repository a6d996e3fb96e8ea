using System;
using System.Collections.Generic;
using System.IO;
using ClosedXML.Excel;
using GarlaRex.Helpers;
using PrivoLia;
using Xunit;
using ZendaVan.BriroRen.Import;

namespace Tests.Excel
{
    public class ExcelExportImportTests
    {
        [Fact]
        public void AReportExportsItsTitleCaptionsRowsAndFooterToAWorkbook()
        {
            string reportName = "Sales Register " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var columns = new List<ExportColumnsData>
            {
                new ExportColumnsData { DesignName = "Party", BindingPath = "Party" },
                new ExportColumnsData { DesignName = "Amount", BindingPath = "Amount" }
            };
            var rows = new List<object> { new { Party = "Ravi Traders", Amount = 1250.50M }, new { Party = "Asha Stores", Amount = 99M } };
            var footer = new List<object> { new { Party = "Total", Amount = 1349.50M } };

            string path = new ReportHelper().ExportReportProcess(columns, reportName, rows, footer);
            try
            {
                Assert.True(File.Exists(path), "no file at '" + path + "'");
                using (var book = new XLWorkbook(path))
                {
                    IXLWorksheet sheet = book.Worksheet(1);
                    Assert.Equal(reportName, sheet.Cell(1, 1).GetString());
                    Assert.Equal(new[] { "Party", "Amount" }, new[] { sheet.Cell(2, 1).GetString(), sheet.Cell(2, 2).GetString() });
                    Assert.Equal("Ravi Traders", sheet.Cell(3, 1).GetString());
                    Assert.Equal(1250.50, sheet.Cell(3, 2).GetDouble());
                    Assert.Equal("Asha Stores", sheet.Cell(4, 1).GetString());
                    Assert.Equal("Total", sheet.Cell(5, 1).GetString());
                    Assert.Equal(1349.50, sheet.Cell(5, 2).GetDouble());
                    Assert.Equal(5, sheet.LastRowUsed().RowNumber());
                }
            }
            finally
            {
                if (!string.IsNullOrEmpty(path))
                    File.Delete(path);
            }
        }

        [Fact]
        public void AnImportFileIsReadIntoRowsUnderItsFirstRowsHeadings()
        {
            string path = Path.Combine(Path.GetTempPath(), "import-" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (var book = new XLWorkbook())
            {
                // The import reads the sheet named after the body grid, B1, not the first one.
                book.AddWorksheet("Notes").Cell(1, 1).Value = "not imported";
                IXLWorksheet sheet = book.AddWorksheet("B1");
                sheet.Cell(1, 1).Value = "Product";
                sheet.Cell(1, 2).Value = "Qty";
                sheet.Cell(1, 3).Value = "Rate";
                sheet.Cell(2, 1).Value = "Pen";
                sheet.Cell(2, 2).Value = 10;
                sheet.Cell(2, 3).Value = 12.5;
                sheet.Cell(3, 1).Value = " Pencil ";
                sheet.Cell(3, 2).Value = 4;
                book.SaveAs(path);
            }
            try
            {
                var table = new LandevelImportHelper().ReadExcelFile("B1", path);
                Assert.Equal(new[] { "Product", "Qty", "Rate" }, new[] { table.Columns[0].ColumnName, table.Columns[1].ColumnName, table.Columns[2].ColumnName });
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal(new object[] { "Pen", "10", "12.5" }, table.Rows[0].ItemArray);
                // Cell texts are trimmed; an empty cell reads as the empty string.
                Assert.Equal(new object[] { "Pencil", "4", "" }, table.Rows[1].ItemArray);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
