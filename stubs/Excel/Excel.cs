// Stand-in for Microsoft.Office.Interop.Excel. Excel is a host program that isn't on these
// machines; this is a small working replacement that holds the members the program calls on
// Excel's objects and does their work on real .xlsx files through the ClosedXML package:
// workbooks are created, opened, filled, styled, merged, sized and saved without Excel.
// Cells read back as Excel gives them: Value2 holds numbers as double and dates as day numbers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class _Application
    {
        internal readonly List<Workbook> OpenBooks = new List<Workbook>();

        internal _Application()
        {
            Workbooks = new Workbooks(this);
            DefaultFilePath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        public Workbooks Workbooks { get; }

        /// <summary>The folder that a file name without a folder is saved in.</summary>
        public string DefaultFilePath { get; set; }

        public Sheets Worksheets { get { return OpenBooks.Last().Worksheets; } }

        /// <summary>Closes the workbooks still open, without saving them.</summary>
        public void Quit()
        {
            foreach (Workbook book in OpenBooks.ToList())
                book.Close(false);
        }
    }

    public class Application : _Application
    {
    }

    public class Workbooks
    {
        private readonly _Application app;

        internal Workbooks(_Application app) { this.app = app; }

        /// <summary>A new workbook with one sheet, Sheet1.</summary>
        public Workbook Add(object template = null)
        {
            XLWorkbook book = new XLWorkbook();
            book.AddWorksheet("Sheet1");
            return Opened(new Workbook(app, book, null));
        }

        public Workbook Open(string fileName, params object[] options)
        {
            return Opened(new Workbook(app, new XLWorkbook(fileName), fileName));
        }

        private Workbook Opened(Workbook book)
        {
            app.OpenBooks.Add(book);
            return book;
        }
    }

    public class _Workbook
    {
        private readonly _Application app;
        internal readonly XLWorkbook Book;
        private string path;
        internal IXLWorksheet Active;

        /// <summary>A cell or its format changed since the workbook was last saved.</summary>
        internal bool Changed;

        internal _Workbook(_Application app, XLWorkbook book, string path)
        {
            this.app = app;
            Book = book;
            this.path = path;
            Worksheets = new Sheets(this);
        }

        public Sheets Worksheets { get; }
        public Sheets Sheets { get { return Worksheets; } }
        public Worksheet ActiveSheet { get { return new Worksheet(this, Active ?? Book.Worksheet(1)); } }

        /// <summary>Saves the workbook as an .xlsx file; a name without a folder goes into the application's DefaultFilePath.</summary>
        public void SaveAs(object filename = null, object fileFormat = null, object password = null,
            object writeResPassword = null, object readOnlyRecommended = null, object createBackup = null,
            XlSaveAsAccessMode accessMode = XlSaveAsAccessMode.xlNoChange, object conflictResolution = null,
            object addToMru = null, object textCodepage = null, object textVisualLayout = null, object local = null)
        {
            string name = Convert.ToString(filename);
            path = Path.IsPathRooted(name) ? name : Path.Combine(app.DefaultFilePath.TrimEnd('\\', '/'), name);
            Book.SaveAs(path);
            Changed = false;
        }

        /// <summary>Closes the workbook; with saveChanges true, its changes are saved to its file (or filename) first.</summary>
        public void Close(object saveChanges = null, object filename = null, object routeWorkbook = null)
        {
            if (saveChanges is bool && (bool)saveChanges && Changed && (filename is string || path != null))
                SaveAs(filename is string ? filename : path);
            Book.Dispose();
            app.OpenBooks.Remove((Workbook)this);
        }
    }

    public class Workbook : _Workbook
    {
        internal Workbook(_Application app, XLWorkbook book, string path) : base(app, book, path) { }
    }

    public class Sheets : IEnumerable<Worksheet>
    {
        private readonly _Workbook book;

        internal Sheets(_Workbook book) { this.book = book; }

        public int Count { get { return book.Book.Worksheets.Count; } }

        /// <summary>A sheet by its position (from 1) or its name.</summary>
        [System.Runtime.CompilerServices.IndexerName("Sheet")]
        public Worksheet this[object index]
        {
            get
            {
                IXLWorksheet sheet = index is string ? book.Book.Worksheet((string)index) : book.Book.Worksheet(Convert.ToInt32(index));
                return new Worksheet(book, sheet);
            }
        }

        public object get_Item(object index) { return this[index]; }
        public object get__Default(object index) { return this[index]; }

        /// <summary>A new sheet before the sheet Before, after the sheet After, or else before the active sheet; it becomes the active sheet.</summary>
        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int position = After is _Worksheet ? ((_Worksheet)After).Sheet.Position + 1
                : Before is _Worksheet ? ((_Worksheet)Before).Sheet.Position
                : (book.Active ?? book.Book.Worksheet(1)).Position;
            int n = book.Book.Worksheets.Count + 1;
            while (book.Book.Worksheets.Contains("Sheet" + n))
                n++;
            book.Active = book.Book.Worksheets.Add("Sheet" + n, position);
            book.Changed = true;
            return new Worksheet(book, book.Active);
        }

        public IEnumerator<Worksheet> GetEnumerator()
        {
            return book.Book.Worksheets.Select(x => new Worksheet(book, x)).ToList().GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class _Worksheet
    {
        internal readonly _Workbook Book;
        internal readonly IXLWorksheet Sheet;

        internal _Worksheet(_Workbook book, IXLWorksheet sheet)
        {
            Book = book;
            Sheet = sheet;
        }

        public string Name
        {
            get { return Sheet.Name; }
            set { Sheet.Name = value; Book.Changed = true; }
        }

        private Range Whole(RangeKind kind) { return new Range(this, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber, kind); }

        public Range Cells { get { return Whole(RangeKind.Cells); } }
        /// <summary>Range[cell1, cell2]: the range between two cells or addresses.</summary>
        public Range Range { get { return Whole(RangeKind.Corners); } }
        public Range Rows { get { return Whole(RangeKind.Rows); } }
        public Range Columns { get { return Whole(RangeKind.Columns); } }

        /// <summary>From the first to the last cell that holds a value; A1 on an empty sheet.</summary>
        public Range UsedRange
        {
            get
            {
                IXLRange used = Sheet.RangeUsed();
                if (used == null)
                    return new Range(this, 1, 1, 1, 1, RangeKind.Cells);
                return new Range(this, used.RangeAddress.FirstAddress.RowNumber, used.RangeAddress.FirstAddress.ColumnNumber,
                    used.RangeAddress.LastAddress.RowNumber, used.RangeAddress.LastAddress.ColumnNumber, RangeKind.Cells);
            }
        }

        public Range get_Range(object cell1, object cell2 = null) { return Range[cell1, cell2]; }
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet(_Workbook book, IXLWorksheet sheet) : base(book, sheet) { }
    }

    /// <summary>How a range's indexer and Count read it: by cell, by row, by column, or (a sheet's Range) by corners.</summary>
    internal enum RangeKind { Cells, Rows, Columns, Corners }

    public class Range
    {
        private readonly _Worksheet sheet;
        private readonly int firstRow, firstColumn, lastRow, lastColumn;
        private readonly RangeKind kind;

        internal Range(_Worksheet sheet, int firstRow, int firstColumn, int lastRow, int lastColumn, RangeKind kind)
        {
            this.sheet = sheet;
            this.firstRow = firstRow;
            this.firstColumn = firstColumn;
            this.lastRow = lastRow;
            this.lastColumn = lastColumn;
            this.kind = kind;
        }

        private int RowCount { get { return lastRow - firstRow + 1; } }
        private int ColumnCount { get { return lastColumn - firstColumn + 1; } }
        private IXLRange XL { get { return sheet.Sheet.Range(firstRow, firstColumn, lastRow, lastColumn); } }
        private Range As(RangeKind asKind) { return new Range(sheet, firstRow, firstColumn, lastRow, lastColumn, asKind); }

        /// <summary>The style of the range; whole columns and rows keep it for the cells written later.</summary>
        internal IXLStyle Style
        {
            get
            {
                sheet.Book.Changed = true;
                if (firstRow == 1 && lastRow == XLHelper.MaxRowNumber)
                    return sheet.Sheet.Columns(firstColumn, lastColumn).Style;
                if (firstColumn == 1 && lastColumn == XLHelper.MaxColumnNumber)
                    return sheet.Sheet.Rows(firstRow, lastRow).Style;
                return XL.Style;
            }
        }

        public int Count
        {
            get { return kind == RangeKind.Rows ? RowCount : kind == RangeKind.Columns ? ColumnCount : RowCount * ColumnCount; }
        }

        public Range Cells { get { return As(RangeKind.Cells); } }
        public Range Rows { get { return As(RangeKind.Rows); } }
        public Range Columns { get { return As(RangeKind.Columns); } }
        public Font Font { get { return new Font(this); } }
        public Interior Interior { get { return new Interior(this); } }
        public Borders Borders { get { return new Borders(this); } }

        public object HorizontalAlignment
        {
            set { Style.Alignment.Horizontal = Convert.ToInt32(value) == (int)XlVAlign.xlVAlignCenter ? XLAlignmentHorizontalValues.Center : XLAlignmentHorizontalValues.General; }
        }

        public object VerticalAlignment
        {
            set { Style.Alignment.Vertical = Convert.ToInt32(value) == (int)XlVAlign.xlVAlignCenter ? XLAlignmentVerticalValues.Center : XLAlignmentVerticalValues.Bottom; }
        }

        /// <summary>An Excel number format, such as "@" for text or "0.00".</summary>
        public object NumberFormat
        {
            set { Style.NumberFormat.Format = Convert.ToString(value); }
        }

        public object NumberFormatLocal
        {
            set { NumberFormat = value; }
        }

        public object MergeCells
        {
            set
            {
                sheet.Book.Changed = true;
                if (Convert.ToBoolean(value))
                    XL.Merge();
                else
                    XL.Unmerge();
            }
        }

        /// <summary>
        /// An array fills the range from its first cell (a one-dimensional array fills a row);
        /// any other value goes into every cell.
        /// </summary>
        public object Value
        {
            set { Write(value); }
        }

        /// <summary>The first cell's value, null when it is empty; numbers as double, dates as Excel's day numbers.</summary>
        public object Value2
        {
            get
            {
                IXLCell cell = sheet.Sheet.Cell(firstRow, firstColumn);
                if (cell.IsEmpty())
                    return null;
                switch (cell.DataType)
                {
                    case XLDataType.Number:
                        return cell.GetDouble();
                    case XLDataType.Boolean:
                        return cell.GetBoolean();
                    case XLDataType.DateTime:
                        return cell.GetDateTime().ToOADate();
                    case XLDataType.TimeSpan:
                        return cell.GetTimeSpan().TotalDays;
                    default:
                        return cell.GetString();
                }
            }
        }

        public RangeResize Resize { get { return new RangeResize(this); } }

        /// <summary>
        /// On Cells, the cell at a row and column counted from the range's first cell; on Rows
        /// or Columns, one row or column of the range; on a sheet's Range, the range between two
        /// cells or addresses. Assigning writes the value into it.
        /// </summary>
        public dynamic this[object index1, object index2 = null]
        {
            get
            {
                switch (kind)
                {
                    case RangeKind.Rows:
                        int row = firstRow + Convert.ToInt32(index1) - 1;
                        return new Range(sheet, row, firstColumn, row, lastColumn, RangeKind.Cells);
                    case RangeKind.Columns:
                        int column = firstColumn + Convert.ToInt32(index1) - 1;
                        return new Range(sheet, firstRow, column, lastRow, column, RangeKind.Cells);
                    case RangeKind.Corners:
                        Range first = Corner(index1);
                        Range last = index2 == null || index2 == Type.Missing ? first : Corner(index2);
                        return new Range(sheet, Math.Min(first.firstRow, last.firstRow), Math.Min(first.firstColumn, last.firstColumn),
                            Math.Max(first.lastRow, last.lastRow), Math.Max(first.lastColumn, last.lastColumn), RangeKind.Cells);
                    default:
                        int r = firstRow + Convert.ToInt32(index1) - 1, c = firstColumn + Convert.ToInt32(index2) - 1;
                        return new Range(sheet, r, c, r, c, RangeKind.Cells);
                }
            }
            set { ((Range)this[index1, index2]).Write((object)value); }
        }

        private Range Corner(object corner)
        {
            if (corner is Range)
                return (Range)corner;
            IXLRangeAddress address = sheet.Sheet.Range(Convert.ToString(corner)).RangeAddress;
            return new Range(sheet, address.FirstAddress.RowNumber, address.FirstAddress.ColumnNumber,
                address.LastAddress.RowNumber, address.LastAddress.ColumnNumber, RangeKind.Cells);
        }

        public void set_Value(object rangeValueDataType, object value) { Write(value); }

        /// <summary>The range of that many rows and columns from this range's first cell.</summary>
        public Range get_Resize(object rowSize, object columnSize)
        {
            return new Range(sheet, firstRow, firstColumn, firstRow + Convert.ToInt32(rowSize) - 1, firstColumn + Convert.ToInt32(columnSize) - 1, RangeKind.Cells);
        }

        /// <summary>Widens the range's columns to fit the text of its cells.</summary>
        public object AutoFit()
        {
            sheet.Book.Changed = true;
            sheet.Sheet.Columns(firstColumn, lastColumn).AdjustToContents(firstRow, lastRow);
            return true;
        }

        private void Write(object value)
        {
            sheet.Book.Changed = true;
            Array values = value as Array;
            for (int r = 0; r < RowCount; r++)
            {
                for (int c = 0; c < ColumnCount; c++)
                {
                    object item = value;
                    if (values != null && values.Rank == 2)
                    {
                        if (r >= values.GetLength(0) || c >= values.GetLength(1))
                            continue;
                        item = values.GetValue(values.GetLowerBound(0) + r, values.GetLowerBound(1) + c);
                    }
                    else if (values != null)
                    {
                        if (c >= values.Length)
                            continue;
                        item = values.GetValue(values.GetLowerBound(0) + c);
                    }
                    IXLCell cell = sheet.Sheet.Cell(firstRow + r, firstColumn + c);
                    if (item == null)
                        cell.Clear(XLClearOptions.Contents);
                    else
                        cell.Value = item;
                }
            }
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
        private readonly Range range;

        internal Font(Range range) { this.range = range; }

        public object Bold { set { range.Style.Font.Bold = Convert.ToBoolean(value); } }
        public object Size { set { range.Style.Font.FontSize = Convert.ToDouble(value); } }
        /// <summary>An OLE colour, as ColorTranslator.ToOle gives it.</summary>
        public object Color { set { range.Style.Font.FontColor = XLColor.FromColor(System.Drawing.ColorTranslator.FromOle(Convert.ToInt32(value))); } }
    }

    public class Interior
    {
        private readonly Range range;

        internal Interior(Range range) { this.range = range; }

        /// <summary>An OLE colour, as ColorTranslator.ToOle gives it.</summary>
        public object Color { set { range.Style.Fill.BackgroundColor = XLColor.FromColor(System.Drawing.ColorTranslator.FromOle(Convert.ToInt32(value))); } }
    }

    public class Borders
    {
        private readonly Range range;

        internal Borders(Range range) { this.range = range; }

        /// <summary>Thin lines around and between the range's cells.</summary>
        public object Weight
        {
            set
            {
                range.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                range.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
            }
        }
    }

    public enum XlVAlign { xlVAlignCenter = -4108 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlExclusive = 3 }
    public enum XlBorderWeight { xlThin = 2 }
}
