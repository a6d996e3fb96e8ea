using GarlaRex.ControlFactory;
using PrivoLia;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using Excel = Microsoft.Office.Interop.Excel;

namespace GarlaRex.Export
{
    /// <summary>
    /// The report exporters of ReportHelper. Each writes the report into a new Excel workbook: its
    /// header lines, a caption row, then one row per report row and per footer row, and saves it.
    /// The file's path comes back, or an empty string when Excel can't be started or the save fails.
    /// </summary>
    public class ExportReportDataToExcel
    {
        public string GenerateReport(List<string> excelHeaderColumnsList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, int rowCount)
        {
            return Export(reportName, null, new List<string> { reportName }, excelHeaderColumnsList.Select(x => new KeyValuePair<string, string>(x, x)), reportDataCollection, reportFooterDataCollection, null);
        }

        public string GenerateReport(Dictionary<string, string> columnsDataMembersDict, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, int rowCount)
        {
            return Export(reportName, null, new List<string> { reportName }, columnsDataMembersDict, reportDataCollection, reportFooterDataCollection, null);
        }

        protected static IEnumerable<KeyValuePair<string, string>> Columns(List<ExportColumnsData> columnsDataMembersList)
        {
            return columnsDataMembersList.Select(x => new KeyValuePair<string, string>(x.DesignName, x.BindingPath));
        }

        /// <summary>The report name, then the text of each option shown on the report screen.</summary>
        protected static List<string> HeaderLines(string reportName, StackPanel spOptions)
        {
            List<string> lines = new List<string> { reportName };
            if (spOptions != null)
                AddOptionTexts(spOptions, lines);
            return lines;
        }

        static void AddOptionTexts(Panel panel, List<string> lines)
        {
            foreach (object child in panel.Children)
            {
                if (child is Panel)
                    AddOptionTexts((Panel)child, lines);
                else if (child is TextBlock && !string.IsNullOrEmpty(((TextBlock)child).Text))
                    lines.Add(((TextBlock)child).Text);
                else if (child is ComboBox && !string.IsNullOrEmpty(((ComboBox)child).Text))
                    lines.Add(((ComboBox)child).Text);
                else if (child is DatePicker && !string.IsNullOrEmpty(((DatePicker)child).Text))
                    lines.Add(((DatePicker)child).Text);
            }
        }

        /// <summary>Reads a property path such as "BaseData.Name" from a row; null where a step is missing.</summary>
        static object Value(object row, string path)
        {
            foreach (string name in (path ?? string.Empty).Split('.'))
            {
                if (row == null)
                    return null;
                var property = row.GetType().GetProperty(name);
                row = property == null ? null : property.GetValue(row, null);
            }
            return row;
        }

        protected string Export(string reportName, string sheetName, List<string> headerLines, IEnumerable<KeyValuePair<string, string>> columns, IEnumerable<Object> rows, IEnumerable<Object> footerRows, string filePath)
        {
            Excel.Application excelApp = null;
            try
            {
                if (string.IsNullOrEmpty(filePath))
                    filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), reportName + ".xlsx");
                var cols = columns.ToList();
                excelApp = new Excel.Application();
                Excel.Workbook book = excelApp.Workbooks.Add();
                Excel.Worksheet ws = (Excel.Worksheet)book.ActiveSheet;
                if (!string.IsNullOrEmpty(sheetName))
                    ws.Name = sheetName;
                int r = 1;
                foreach (string line in headerLines)
                    ws.Cells[r++, 1] = line;
                for (int c = 0; c < cols.Count; c++)
                    ws.Cells[r, c + 1] = cols[c].Key;
                foreach (object row in (rows ?? Enumerable.Empty<object>()).Concat(footerRows ?? Enumerable.Empty<object>()))
                {
                    r++;
                    for (int c = 0; c < cols.Count; c++)
                        ws.Cells[r, c + 1] = Value(row, cols[c].Value);
                }
                book.SaveAs(filePath);
                book.Close();
                return filePath;
            }
            catch
            {
                return string.Empty;
            }
            finally
            {
                if (excelApp != null)
                    excelApp.Quit();
            }
        }
    }

    /// <summary>A listing: every public property of the rows, under its own name.</summary>
    public class ExportFinanceListingReportDataToExcel : ExportReportDataToExcel
    {
        public string GenerateReport(string reportName, IEnumerable<Object> reportCollectionList, int rowCount)
        {
            object first = reportCollectionList == null ? null : reportCollectionList.FirstOrDefault();
            var columns = first == null ? new List<KeyValuePair<string, string>>() : first.GetType().GetProperties().Select(x => new KeyValuePair<string, string>(x.Name, x.Name));
            return Export(reportName, null, new List<string> { reportName }, columns, reportCollectionList, null, null);
        }
    }

    public class ExportReportDataToExcelForNewStructure : ExportReportDataToExcel
    {
        public string GenerateReport(List<ExportColumnsData> columnsDataMembersList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, int rowCount)
        {
            return GenerateReportAsExcelFile(columnsDataMembersList, reportName, reportDataCollection, reportFooterDataCollection);
        }

        public string GenerateReportAsExcelFile(List<ExportColumnsData> columnsDataMembersList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection)
        {
            return Export(reportName, null, new List<string> { reportName }, Columns(columnsDataMembersList), reportDataCollection, reportFooterDataCollection, null);
        }
    }

    public class ExportDayWiseReportDataToExcel : ExportReportDataToExcel
    {
        public string GenerateReportAsExcelFile(List<ExportColumnsData> columnsDataMembersList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, bool isProtect)
        {
            return Export(reportName, null, new List<string> { reportName }, Columns(columnsDataMembersList), reportDataCollection, reportFooterDataCollection, null);
        }
    }

    /// <summary>The exports whose header carries the options chosen on the report screen.</summary>
    public class ExportReportDataWithHeaderAndFooterValuesToExcel : ExportReportDataToExcel
    {
        public string GenerateReportAsExcelFile(List<ExportColumnsData> columnsDataMembersList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, object headerData, StackPanel spOptions)
        {
            return Export(reportName, null, HeaderLines(reportName, spOptions), Columns(columnsDataMembersList), reportDataCollection, reportFooterDataCollection, null);
        }

        public string GenerateReportAsExcelFileForStatements(List<ExportColumnsData> columnsDataMembersList, string reportName, string sheetName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, object headerData, StackPanel spOptions)
        {
            return Export(reportName, sheetName, HeaderLines(reportName, spOptions), Columns(columnsDataMembersList), reportDataCollection, reportFooterDataCollection, null);
        }

        /// <summary>The branch columns follow the report's own columns.</summary>
        public string GenerateReportAsExcelFileForBranchWiseTrialBalance(List<ExportColumnsData> columnsDataMembersList, List<ExportColumnsData> subColumnsDataMembersList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, object headerData, StackPanel spOptions, int menuItemId)
        {
            return Export(reportName, null, HeaderLines(reportName, spOptions), Columns(columnsDataMembersList).Concat(Columns(subColumnsDataMembersList ?? new List<ExportColumnsData>())), reportDataCollection, reportFooterDataCollection, null);
        }

        public string GenerateReportAsExcelFileForDefaultorsReport(DevExpDynamicReportGridControl dynamicReport, List<ExportColumnsData> columnsDataMembersList, List<ExportColumnsData> subColumnsDataMembersList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, object headerData, StackPanel spOptions, int menuItemId)
        {
            return GenerateReportAsExcelFileForBranchWiseTrialBalance(columnsDataMembersList, subColumnsDataMembersList, reportName, reportDataCollection, reportFooterDataCollection, headerData, spOptions, menuItemId);
        }

        /// <summary>The header lines are the caller's; the file goes where the caller names.</summary>
        public string GenerateReportAsExcelFileNew(List<ExportColumnsData> columnsDataMembersList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, object headerData, StackPanel spOptions, List<string> headerOptionsList, string exportedFilePath)
        {
            return Export(reportName, null, headerOptionsList ?? HeaderLines(reportName, spOptions), Columns(columnsDataMembersList), reportDataCollection, reportFooterDataCollection, exportedFilePath);
        }
    }
}
