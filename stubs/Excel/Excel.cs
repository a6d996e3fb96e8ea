// Stand-in for Microsoft.Office.Interop.Excel. Excel is a host program that isn't on these
// machines: starting it fails as the interop fails where Excel is not installed (class not
// registered), and the program takes its own "Excel cannot be started" path. The other types hold
// the members that the program calls on Excel's objects; none of them exists without Excel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public class _Application
    {
        internal _Application()
        {
            throw new COMException("Excel is not installed on this machine.", unchecked((int)0x80040154));
        }

        public Workbooks Workbooks { get; }
        public bool Visible { get; set; }
        public string DefaultFilePath { get; set; }
        public Worksheet ActiveSheet { get; }
        public Sheets Worksheets { get; }

        public void Quit() { }
    }

    public class Application : _Application
    {
    }

    public class Workbooks : IEnumerable<Workbook>
    {
        internal Workbooks() { }

        public Workbook Add(object template = null) { throw new NotSupportedException(); }
        public Workbook Open(string fileName, params object[] options) { throw new NotSupportedException(); }

        public IEnumerator<Workbook> GetEnumerator() { throw new NotSupportedException(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class _Workbook
    {
        internal _Workbook() { }

        public Sheets Worksheets { get; }
        public Sheets Sheets { get; }
        public Worksheet ActiveSheet { get; }

        public void SaveAs(object filename = null, object fileFormat = null, object password = null,
            object writeResPassword = null, object readOnlyRecommended = null, object createBackup = null,
            XlSaveAsAccessMode accessMode = XlSaveAsAccessMode.xlNoChange, object conflictResolution = null,
            object addToMru = null, object textCodepage = null, object textVisualLayout = null, object local = null)
        {
            throw new NotSupportedException();
        }

        public void Close(object saveChanges = null, object filename = null, object routeWorkbook = null) { }
    }

    public class Workbook : _Workbook
    {
    }

    public class Sheets : IEnumerable<Worksheet>
    {
        internal Sheets() { }

        [System.Runtime.CompilerServices.IndexerName("Sheet")]
        public Worksheet this[object index] { get { throw new NotSupportedException(); } }

        public object get_Item(object index) { return this[index]; }
        public object get__Default(object index) { return this[index]; }

        public object Add(object Before = null, object After = null, object Count = null, object Type = null) { throw new NotSupportedException(); }

        public IEnumerator<Worksheet> GetEnumerator() { throw new NotSupportedException(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class _Worksheet
    {
        internal _Worksheet() { }

        public string Name { get; set; }
        public Range Cells { get; }
        public Range Range { get; }
        public Range Rows { get; }
        public Range Columns { get; }
        public Range UsedRange { get; }

        public Range get_Range(object cell1, object cell2 = null) { throw new NotSupportedException(); }
    }

    public class Worksheet : _Worksheet
    {
    }

    public class Range
    {
        internal Range() { }

        public int Count { get; }
        public Range Cells { get; }
        public Range Rows { get; }
        public Range Columns { get; }
        public Font Font { get; }
        public Interior Interior { get; }
        public Borders Borders { get; }
        public object HorizontalAlignment { get; set; }
        public object VerticalAlignment { get; set; }
        public object NumberFormat { get; set; }
        public object NumberFormatLocal { get; set; }
        public object ColumnWidth { get; set; }
        public object MergeCells { get; set; }
        public object Value { get; set; }
        public object Value2 { get; set; }
        public RangeResize Resize { get; }

        /// <summary>A cell by row and column, or the range between two cells or addresses.</summary>
        public dynamic this[object index1, object index2 = null]
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public void set_Value(object rangeValueDataType, object value) { throw new NotSupportedException(); }
        public Range get_Resize(object rowSize, object columnSize) { throw new NotSupportedException(); }
        public object Merge(object across = null) { throw new NotSupportedException(); }
        public object AutoFit() { throw new NotSupportedException(); }
        public object Copy(object destination = null) { throw new NotSupportedException(); }
    }

    /// <summary>The Resize[rows, columns] accessor of a range.</summary>
    public class RangeResize
    {
        internal RangeResize() { }

        public Range this[object rowSize, object columnSize = null] { get { throw new NotSupportedException(); } }
    }

    public class Font
    {
        internal Font() { }

        public object Bold { get; set; }
        public object Size { get; set; }
        public object Color { get; set; }
    }

    public class Interior
    {
        internal Interior() { }

        public object Color { get; set; }
    }

    public class Borders
    {
        internal Borders() { }

        public object Weight { get; set; }
    }

    public enum XlVAlign { xlVAlignCenter = -4108 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlExclusive = 3 }
    public enum XlBorderWeight { xlThin = 2 }
}
