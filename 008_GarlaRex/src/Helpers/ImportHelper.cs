using Microsoft.Win32;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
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

        public ItemMstData GetMstSerialNumberTypeWithColumnIndexChecking(Excel.Range range, int row, int columnIndex, List<ItemMstData> list)
        {
            string name = CellText(range, row, columnIndex);
            return list.FirstOrDefault(x => SameName(x.Name, name)) ?? new ItemMstData();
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
