/*
 * Report-side data shapes: a user report's configuration, the link from a report row to a
 * transaction, and the four pivot areas named by DXPivotType.
 */
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;

namespace GarlaRex.UserReports
{
    #region Structs
    public struct ReportFeaturesData
    {
        public XElement FormulaEle;
        /// <summary>
        /// keysList and valuesList are separate lists, and nothing here ties their lengths
        /// together.
        /// </summary>
        public List<String> keysList, valuesList;
        public List<ReportConfigConditionsData> conditionsList;
        public LandevelReportColumnsData[] configColumnsList, configOptionsList;
        public XElement AllColorColsXEle;
        public int EnableMsgBox, ApplyAll;
    }
    /// <summary>
    /// Identifies the transaction to open from a report row by TransId and MenuItemId, with
    /// numbering fields and the chosen context-menu item name.
    /// </summary>
    public struct FReportToTransData
    {
        public string VSNo, VS, ContextMenuItemName;
        public Int32 VNo, MenuItemId;
        public Int64 TransId;
    }
    public enum DXPivotType
    {
        [Description("Row Fields")]
        RowFields,
        [Description("Column Fields")]
        ColumnFields,
        [Description("Filter Fields")]
        FilterFields,
        [Description("Summary Fields")]
        SummaryFields
    }
    #endregion
}
