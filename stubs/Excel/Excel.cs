// Stand-in for Microsoft.Office.Interop.Excel. Excel is a host program that isn't on these
// machines: this keeps the workbooks, sheets and cell values that the program builds in memory,
// with the members that the program calls. Opening or saving a file needs Excel itself, so those
// calls throw, as the interop does where Excel is not installed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Microsoft.Office.Interop.Excel
{
    public class _Application
    {
        public _Application() { Workbooks = new Workbooks(); }

        public Workbooks Workbooks { get; }
        public bool Visible { get; set; }
        public string DefaultFilePath { get; set; }
        public Workbook ActiveWorkbook { get { return Workbooks.LastOrDefault(); } }
        public Worksheet ActiveSheet { get { return ActiveWorkbook?.ActiveSheet; } }
        public Sheets Worksheets { get { return ActiveWorkbook?.Worksheets; } }

        public void Quit() { Workbooks.Clear(); }
    }

    public class Application : _Application
    {
    }

    public class Workbooks : IEnumerable<Workbook>
    {
        private readonly List<Workbook> books = new List<Workbook>();

        public int Count { get { return books.Count; } }

        /// <summary>A new workbook with one sheet (the argument, a template, is not read).</summary>
        public Workbook Add(object template = null)
        {
            var book = new Workbook();
            books.Add(book);
            return book;
        }

        public Workbook Open(string fileName, params object[] options)
        {
            throw new NotSupportedException("Excel is not available to open " + fileName);
        }

        internal void Clear() { books.Clear(); }

        public IEnumerator<Workbook> GetEnumerator() { return books.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class _Workbook
    {
        public _Workbook()
        {
            Worksheets = new Sheets();
            Worksheets.Add(new Worksheet { Name = "Sheet1" });
        }

        public Sheets Worksheets { get; }
        public Sheets Sheets { get { return Worksheets; } }
        public Worksheet ActiveSheet { get { return Worksheets.FirstOrDefault(); } }

        public void SaveAs(object filename = null, object fileFormat = null, object password = null,
            object writeResPassword = null, object readOnlyRecommended = null, object createBackup = null,
            XlSaveAsAccessMode accessMode = XlSaveAsAccessMode.xlNoChange, object conflictResolution = null,
            object addToMru = null, object textCodepage = null, object textVisualLayout = null, object local = null)
        {
            throw new NotSupportedException("Excel is not available to save " + filename);
        }

        public void Close(object saveChanges = null, object filename = null, object routeWorkbook = null)
        {
        }
    }

    public class Workbook : _Workbook
    {
    }

    public class Sheets : IEnumerable<Worksheet>
    {
        private readonly List<Worksheet> sheets = new List<Worksheet>();

        public int Count { get { return sheets.Count; } }

        internal void Add(Worksheet sheet) { sheets.Add(sheet); }

        /// <summary>A sheet by its 1-based number or by its name.</summary>
        [System.Runtime.CompilerServices.IndexerName("Sheet")]
        public Worksheet this[object index]
        {
            get
            {
                return index is string name ? sheets.First(s => s.Name == name) : sheets[Convert.ToInt32(index) - 1];
            }
        }

        public object get_Item(object index) { return this[index]; }
        public object get__Default(object index) { return this[index]; }

        public IEnumerator<Worksheet> GetEnumerator() { return sheets.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class _Worksheet
    {
        internal readonly Dictionary<Tuple<int, int>, object> values = new Dictionary<Tuple<int, int>, object>();

        public string Name { get; set; }
        public Range Cells { get { return new Range(this, 1, 1, 1048576, 16384); } }
        public Range Range { get { return Cells; } }
        public Range Rows { get { return new Range(this, 1, 1, 1048576, 16384, RangeItems.Rows); } }
        public Range Columns { get { return new Range(this, 1, 1, 1048576, 16384, RangeItems.Columns); } }

        /// <summary>The rectangle from A1 to the last cell that holds a value.</summary>
        public Range UsedRange
        {
            get
            {
                int rows = values.Keys.Select(k => k.Item1).DefaultIfEmpty(1).Max();
                int columns = values.Keys.Select(k => k.Item2).DefaultIfEmpty(1).Max();
                return new Range(this, 1, 1, rows, columns);
            }
        }

        public Range get_Range(object cell1, object cell2 = null) { return Cells.Span(cell1, cell2); }
    }

    public class Worksheet : _Worksheet
    {
    }

    internal enum RangeItems { Cells, Rows, Columns }

    /// <summary>A rectangle of cells of one sheet (1-based rows and columns).</summary>
    public class Range
    {
        private readonly _Worksheet sheet;
        private readonly RangeItems items;

        internal Range(_Worksheet sheet, int row, int column, int lastRow, int lastColumn, RangeItems items = RangeItems.Cells)
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
            LastRow = lastRow;
            LastColumn = lastColumn;
            this.items = items;
            Font = new Font();
            Interior = new Interior();
            Borders = new Borders();
        }

        public int Row { get; }
        public int Column { get; }
        internal int LastRow { get; }
        internal int LastColumn { get; }
        public int Count { get { return items == RangeItems.Rows ? LastRow - Row + 1 : items == RangeItems.Columns ? LastColumn - Column + 1 : (LastRow - Row + 1) * (LastColumn - Column + 1); } }

        public Range Cells { get { return new Range(sheet, Row, Column, LastRow, LastColumn); } }
        public Range Rows { get { return new Range(sheet, Row, Column, LastRow, LastColumn, RangeItems.Rows); } }
        public Range Columns { get { return new Range(sheet, Row, Column, LastRow, LastColumn, RangeItems.Columns); } }
        public Font Font { get; }
        public Interior Interior { get; }
        public Borders Borders { get; }
        public object HorizontalAlignment { get; set; }
        public object VerticalAlignment { get; set; }
        public object NumberFormat { get; set; }
        public object NumberFormatLocal { get; set; }
        public object ColumnWidth { get; set; }
        public object MergeCells { get; set; }
        public RangeResize Resize { get { return new RangeResize(this); } }

        /// <summary>
        /// A cell by row and column relative to this range (a row or column of a Rows or Columns
        /// range when the second index is left out), or the span between two cells or addresses.
        /// </summary>
        public dynamic this[object index1, object index2 = null]
        {
            get
            {
                bool second = index2 != null && !(index2 is Missing);
                if (index1 is string || index1 is Range) return Span(index1, second ? index2 : null);
                int i = Convert.ToInt32(index1);
                if (!second)
                {
                    if (items == RangeItems.Columns) return new Range(sheet, Row, Column + i - 1, LastRow, Column + i - 1);
                    if (items == RangeItems.Rows) return new Range(sheet, Row + i - 1, Column, Row + i - 1, LastColumn);
                    int width = LastColumn - Column + 1;
                    return Cell(Row + (i - 1) / width, Column + (i - 1) % width);
                }
                return Cell(Row + i - 1, Column + Convert.ToInt32(index2) - 1);
            }
            set { ((Range)this[index1, index2]).Value2 = value; }
        }

        public object Value
        {
            get { return Value2; }
            set { Value2 = value; }
        }

        /// <summary>The value of the first cell; setting it fills every cell of the range.</summary>
        public object Value2
        {
            get
            {
                object value;
                return sheet.values.TryGetValue(Tuple.Create(Row, Column), out value) ? value : null;
            }
            set
            {
                for (int r = Row; r <= LastRow; r++)
                    for (int c = Column; c <= LastColumn; c++)
                        Store(r, c, value);
            }
        }

        public string Text { get { return Convert.ToString(Value2); } }

        /// <summary>Fills the range from a two-dimensional array, row by row.</summary>
        public void set_Value(object rangeValueDataType, object value)
        {
            var array = value as object[,];
            if (array == null) { Value2 = value; return; }
            for (int r = 0; r < array.GetLength(0) && Row + r <= LastRow; r++)
                for (int c = 0; c < array.GetLength(1) && Column + c <= LastColumn; c++)
                    Store(Row + r, Column + c, array[r, c]);
        }

        public Range get_Resize(object rowSize, object columnSize)
        {
            int rows = rowSize == null || rowSize is Missing ? LastRow - Row + 1 : Convert.ToInt32(rowSize);
            int columns = columnSize == null || columnSize is Missing ? LastColumn - Column + 1 : Convert.ToInt32(columnSize);
            return new Range(sheet, Row, Column, Row + rows - 1, Column + columns - 1);
        }

        public object Merge(object across = null) { MergeCells = true; return null; }

        public object AutoFit() { return null; }

        /// <summary>Copies the values of this range to the destination, starting at its first cell.</summary>
        public object Copy(object destination = null)
        {
            var target = destination as Range;
            if (target == null) return null;
            var copied = sheet.values.Where(v => v.Key.Item1 >= Row && v.Key.Item1 <= LastRow && v.Key.Item2 >= Column && v.Key.Item2 <= LastColumn).ToList();
            foreach (var v in copied)
                target.Store(target.Row + v.Key.Item1 - Row, target.Column + v.Key.Item2 - Column, v.Value);
            return null;
        }

        internal Range Span(object cell1, object cell2)
        {
            Range first = Locate(cell1);
            Range last = cell2 == null || cell2 is Missing ? first : Locate(cell2);
            return new Range(sheet, Math.Min(first.Row, last.Row), Math.Min(first.Column, last.Column),
                Math.Max(first.LastRow, last.LastRow), Math.Max(first.LastColumn, last.LastColumn));
        }

        private Range Cell(int row, int column) { return new Range(sheet, row, column, row, column); }

        private void Store(int row, int column, object value)
        {
            var key = Tuple.Create(row, column);
            if (value == null) sheet.values.Remove(key); else sheet.values[key] = value;
        }

        /// <summary>A range from an address such as "B3", "A1:G1" or "I:J", or a range itself.</summary>
        private Range Locate(object address)
        {
            var range = address as Range;
            if (range != null) return range;
            string[] parts = ((string)address).Replace("$", "").ToUpperInvariant().Split(':');
            Tuple<int, int> a = ParseCell(parts[0]), b = ParseCell(parts[parts.Length - 1]);
            return new Range(sheet, a.Item1 == 0 ? 1 : a.Item1, a.Item2 == 0 ? 1 : a.Item2,
                b.Item1 == 0 ? 1048576 : b.Item1, b.Item2 == 0 ? 16384 : b.Item2);
        }

        private static Tuple<int, int> ParseCell(string cell)
        {
            int column = 0, i = 0;
            for (; i < cell.Length && char.IsLetter(cell[i]); i++) column = column * 26 + (cell[i] - 'A' + 1);
            int row = i < cell.Length ? int.Parse(cell.Substring(i)) : 0;
            return Tuple.Create(row, column);
        }
    }

    /// <summary>The Resize[rows, columns] accessor of a range.</summary>
    public class RangeResize
    {
        private readonly Range range;
        internal RangeResize(Range range) { this.range = range; }
        public Range this[object rowSize, object columnSize = null] { get { return range.get_Resize(rowSize, columnSize); } }
    }

    public class Font
    {
        public object Bold { get; set; }
        public object Size { get; set; }
        public object Color { get; set; }
    }

    public class Interior
    {
        public object Color { get; set; }
    }

    public class Borders
    {
        public object Weight { get; set; }
    }

    public enum XlVAlign { xlVAlignCenter = -4108 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlExclusive = 3 }
    public enum XlBorderWeight { xlThin = 2 }
}
