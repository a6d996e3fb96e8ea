using Microsoft.Win32;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Excel = Microsoft.Office.Interop.Excel;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// Reads the sheets that the import screens fill their grids from: the file is chosen with
    /// OpenDialogBox, the columns are found by their heading in the first row (GetColumnIndex,
    /// validColumn), and each cell is read as text, number, date or as the master of that name
    /// in the screen's list. A column that is not in the sheet (index 0) or an empty cell gives
    /// the empty value.
    /// </summary>
    public class ImportHelper
    {
        private MSGHelper msh = new MSGHelper();

        public string OpenDialogBox()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Excel files (*.xls;*.xlsx)|*.xls;*.xlsx";
            return ofd.ShowDialog() == true ? ofd.FileName : string.Empty;
        }

        /// <summary>
        /// The column whose heading in the first row is columnName (case and outer spaces
        /// ignored); 0 when there is none.
        /// </summary>
        public int GetColumnIndex(Excel.Range range, string columnName)
        {
            int columns = range.Columns.Count;
            for (int col = 1; col <= columns; col++)
            {
                if (string.Equals(CellText(range, 1, col), columnName.Trim(), StringComparison.OrdinalIgnoreCase))
                    return col;
            }
            return 0;
        }

        public bool validColumn(int columnIndex, string columnName)
        {
            if (columnIndex > 0)
                return true;
            msh.MessageBox(MessageType.Warning, "Column '" + columnName + "' is not found in the file.");
            return false;
        }

        public string GetEmptyStringDataFromExcellByColumnIndex(Excel.Range range, int row, int columnIndex)
        {
            return CellText(range, row, columnIndex);
        }

        public string GetStringValuesWithColumnIndexChecking(Excel.Range range, int row, int columnIndex)
        {
            return CellText(range, row, columnIndex);
        }

        public decimal GetDecimalValueWithColumnIndexChecking(Excel.Range range, int row, int columnIndex)
        {
            decimal value;
            return decimal.TryParse(CellText(range, row, columnIndex), NumberStyles.Any, CultureInfo.InvariantCulture, out value) ? value : 0M;
        }

        public int GetIntegerValueWithColumnIndexChecking(Excel.Range range, int row, int columnIndex)
        {
            return Convert.ToInt32(GetDecimalValueWithColumnIndexChecking(range, row, columnIndex));
        }

        /// <summary>
        /// A date cell holds Excel's day number; a text cell is parsed. Today when the cell is
        /// empty or not a date.
        /// </summary>
        public DateTime GetDateValueWithColumnIndexChecking(Excel.Range range, int row, int columnIndex)
        {
            string text = CellText(range, row, columnIndex);
            double days;
            DateTime date;
            if (double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out days))
                return DateTime.FromOADate(days);
            return DateTime.TryParse(text, out date) ? date : DateTime.Today;
        }

        public DateTime GetExpiryDateValueWithColumnIndexChecking(Excel.Range range, int row, int columnIndex)
        {
            return GetDateValueWithColumnIndexChecking(range, row, columnIndex);
        }

        public CommonMstData GetCommonMstDataWithColumnIndexChecking(Excel.Range range, int row, int columnIndex, List<CommonMstData> list)
        {
            string name = CellText(range, row, columnIndex);
            return list.FirstOrDefault(x => SameName(x.Name, name)) ?? new CommonMstData();
        }

        public PartyMstData GetPartyMstDataWithColumnIndexChecking(Excel.Range range, int row, int columnIndex, List<PartyMstData> list)
        {
            string name = CellText(range, row, columnIndex);
            return list.FirstOrDefault(x => SameName(x.BaseData.Name, name)) ?? new PartyMstData();
        }

        public MstType GetMstTypeWithColumnIndexChecking(Excel.Range range, int row, int columnIndex, List<MstType> list)
        {
            string name = CellText(range, row, columnIndex);
            return list.FirstOrDefault(x => SameName(x.Name, name)) ?? new MstType();
        }

        public PrivoLia.MstTypeAccountsData GetMstSerialNumberTypeWithColumnIndexChecking(Excel.Range range, int row, int columnIndex, List<PrivoLia.MstTypeAccountsData> list)
        {
            string name = CellText(range, row, columnIndex);
            return list.FirstOrDefault(x => SameName(x.Name, name)) ?? new PrivoLia.MstTypeAccountsData();
        }

        /// <summary>
        /// One row object for each filled sheet row under the headings: each row starts as a copy
        /// of templateRow (which carries the screen's header values), and each visible column of
        /// dataGrid whose heading is in the sheet sets the property it is bound to: text, number,
        /// date, or the master of that name. An empty cell takes the value of emptyValues that
        /// fits the property's type. The range is the sheet that the screen opened (fileName,
        /// sheetName).
        /// </summary>
        public List<object> GetDataFromExcel(string fileName, Excel.Range range, DataGrid dataGrid, object templateRow, object[] emptyValues, string sheetName)
        {
            return ReadRows(range, dataGrid, templateRow, emptyValues, null, null);
        }

        /// <summary>
        /// As GetDataFromExcel, for the transaction and master screens that import a sheet for
        /// the header's branch (the rows are the screen's rows, built for its view model, so
        /// they carry it): a master named in a cell is first looked for among the masters of
        /// the account types (partyTypes) and master types (mstTypes) the screen names, each a
        /// type id or a list of them, then among all the session's masters. emptyValues is one
        /// value or an array of them.
        /// </summary>
        public List<object> GetDataFromExcelBranchWise(string fileName, Excel.Range range, DataGrid dataGrid, object templateRow, object emptyValues, string sheetName, object branch, object partyTypes, object mstTypes)
        {
            return ReadRows(range, dataGrid, templateRow, EmptyValues(emptyValues), TypeIds(partyTypes, mstTypes), null);
        }

        /// <summary>
        /// As GetDataFromExcelBranchWise, for the auto module's sheets, whose headings are given
        /// by the menu item's mapping file (bound member, sheet heading); a column the file does
        /// not map is found by its grid heading.
        /// </summary>
        public List<object> GetDataFromExcelBranchWiseForAuto(string fileName, Excel.Range range, DataGrid dataGrid, object templateRow, object emptyValues, string sheetName, object branch, object partyTypes, object mstTypes, Dictionary<string, string> headings)
        {
            return ReadRows(range, dataGrid, templateRow, EmptyValues(emptyValues), TypeIds(partyTypes, mstTypes), headings);
        }

        /// <summary>
        /// The sheet row 'row' read into templateRow, as GetDataFromExcel reads each row; null
        /// when the row is empty.
        /// </summary>
        public object GetImportColumnsData(Excel.Range range, DataGrid dataGrid, object templateRow, int row)
        {
            var columns = SheetColumns(range, dataGrid, templateRow.GetType(), null);
            if (columns.All(c => string.IsNullOrEmpty(CellText(range, row, c.Key))))
                return null;
            FillRow(range, row, columns, templateRow, null, null);
            return templateRow;
        }

        /// <summary>
        /// The sample workbook of an import screen: one sheet, named name, with the headings of
        /// the grid's visible columns (read-only columns too when withReadOnly).
        /// </summary>
        public void GenerateSampleExcelFile(LandevelMenuItemData fmData, DataGrid dataGrid, string name, bool withReadOnly)
        {
            GenerateSampleFile gsf = new GenerateSampleFile();
            if (withReadOnly)
                gsf.GenerateSampleFileForTransactionsWithTabsReadOnlyAllow(new List<DataGrid> { dataGrid }, name);
            else
                gsf.GenerateSampleFileForTransactionsWithTabs(new List<DataGrid> { dataGrid }, name);
        }

        private List<object> ReadRows(Excel.Range range, DataGrid dataGrid, object templateRow, object[] emptyValues, List<int> typeIds, Dictionary<string, string> headings)
        {
            MethodInfo copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            var columns = SheetColumns(range, dataGrid, templateRow.GetType(), headings);
            List<object> rows = new List<object>();
            int rowCount = range.Rows.Count;
            for (int row = 2; row <= rowCount; row++)
            {
                if (columns.All(c => string.IsNullOrEmpty(CellText(range, row, c.Key))))
                    continue;
                object item = copy.Invoke(templateRow, null);
                FillRow(range, row, columns, item, emptyValues, typeIds);
                rows.Add(item);
            }
            return rows;
        }

        private List<KeyValuePair<int, PropertyInfo>> SheetColumns(Excel.Range range, DataGrid dataGrid, Type rowType, Dictionary<string, string> headings)
        {
            var columns = new List<KeyValuePair<int, PropertyInfo>>();
            foreach (DataGridColumn col in dataGrid.Columns.Where(c => c.Visibility == Visibility.Visible))
            {
                string member = GetBindingMember(col).Name;
                if (string.IsNullOrEmpty(member))
                    member = col.SortMemberPath;
                PropertyInfo property = string.IsNullOrEmpty(member) ? null : rowType.GetProperty(member.Split('.')[0]);
                string heading;
                if (headings == null || string.IsNullOrEmpty(member) || !headings.TryGetValue(member, out heading))
                    heading = Convert.ToString(col.Header);
                int index = GetColumnIndex(range, heading);
                if (property != null && property.CanWrite && index > 0)
                    columns.Add(new KeyValuePair<int, PropertyInfo>(index, property));
            }
            return columns;
        }

        private void FillRow(Excel.Range range, int row, List<KeyValuePair<int, PropertyInfo>> columns, object item, object[] emptyValues, List<int> typeIds)
        {
            foreach (var col in columns)
            {
                object value = CellValue(range, row, col.Key, col.Value.PropertyType, emptyValues, typeIds);
                if (value != null)
                    col.Value.SetValue(item, value, null);
            }
        }

        private static object[] EmptyValues(object values)
        {
            return values == null ? null : values as object[] ?? new object[] { values };
        }

        private static List<int> TypeIds(params object[] types)
        {
            List<int> ids = new List<int>();
            foreach (object t in types)
            {
                if (t is IEnumerable<int>)
                    ids.AddRange((IEnumerable<int>)t);
                else if (t is int)
                    ids.Add((int)t);
            }
            return ids;
        }

        private object CellValue(Excel.Range range, int row, int columnIndex, Type type, object[] emptyValues, List<int> typeIds)
        {
            string text = CellText(range, row, columnIndex);
            if (string.IsNullOrEmpty(text))
                return (emptyValues ?? new object[0]).FirstOrDefault(v => v != null && type.IsInstanceOfType(v));
            if (type == typeof(string))
                return text;
            if (type == typeof(DateTime))
                return GetDateValueWithColumnIndexChecking(range, row, columnIndex);
            if (type == typeof(bool))
                return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase) || text.Equals("yes", StringComparison.OrdinalIgnoreCase);
            if (type == typeof(CommonMstData))
            {
                List<CommonMstData> named = LoginUserSession._LoginMstDataList.Where(x => SameName(x.Name, text)).ToList();
                return named.FirstOrDefault(x => typeIds != null && typeIds.Contains(x.TypeId)) ?? named.FirstOrDefault() ?? new CommonMstData();
            }
            if (type.IsPrimitive || type == typeof(decimal))
                return Convert.ChangeType(GetDecimalValueWithColumnIndexChecking(range, row, columnIndex), type, CultureInfo.InvariantCulture);
            return null;
        }

        public BindingMemberData GetBindingMember(DataGridColumn column)
        {
            return DataGridHelper.GetBindingMember(column);
        }

        private static bool SameName(string a, string b)
        {
            return !string.IsNullOrEmpty(b) && string.Equals((a ?? string.Empty).Trim(), b, StringComparison.OrdinalIgnoreCase);
        }

        private static string CellText(Excel.Range range, int row, int columnIndex)
        {
            if (columnIndex <= 0)
                return string.Empty;
            object value = ((Excel.Range)range.Cells[row, columnIndex]).Value2;
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
        }
    }
}
