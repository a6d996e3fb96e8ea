using System.Collections.Generic;
using System.Xml.Linq;
using PrivoLia;

namespace TalleTor.DataModel
{
    /// <summary>
    /// One column of a user report's configuration: its binding name, caption, data type, place
    /// and width, whether it is hidden, and which totals and group totals it shows (flags held as
    /// 0/1, as the configuration XML stores them).
    /// </summary>
    public class LandevelReportColumnsData
    {
        public LandevelReportColumnsData()
        {
            //Initial values assigned
            ColumnName = Caption = DataType = TabName = Orderby = string.Empty;
            MstType = new MstType();
        }

        public string ColumnName { get; set; }
        public string Caption { get; set; }
        public string DataType { get; set; }
        public string TabName { get; set; }
        public int RNo { get; set; }
        public int Position { get; set; }
        public double Width { get; set; }
        public int IsHidden { get; set; }
        public int MultiSelection { get; set; }
        public int CustomReportOpt { get; set; }
        public int TypeId { get; set; }
        public string Orderby { get; set; }
        public int Total { get; set; }
        public int TotalSum { get; set; }
        public int TotalCount { get; set; }
        public int TotalAverage { get; set; }
        public int TotalMax { get; set; }
        public int TotalMin { get; set; }
        public int GroupSum { get; set; }
        public int GroupCount { get; set; }
        public int GroupAverage { get; set; }
        public int GroupMax { get; set; }
        public int GroupMin { get; set; }
        /// <summary>
        /// The master type whose list fills the column's selection box.
        /// </summary>
        public MstType MstType { get; set; }
        /// <summary>
        /// How the column takes part in a pivot (row, column or data field).
        /// </summary>
        public MstType PivotTypeCMD { get; set; }
        /// <summary>
        /// The masters listed in the column's multi-selection box.
        /// </summary>
        public List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> combocheckBoxList { get; set; } = new List<PrivoLia.ReportsModel.ReportSelectionCommonMstData>();
        /// <summary>
        /// The control that the report screen built for this column.
        /// </summary>
        public object UIElement { get; set; }
        /// <summary>
        /// The column and row colours of the report column, as the configuration XML holds them.
        /// </summary>
        public List<XElement> colorsColumnXEle { get; set; }
        /// <summary>
        /// Whether the column is a key or a value column of the report's pivot.
        /// </summary>
        public bool Keys { get; set; }
        public bool Values { get; set; }
    }
}
