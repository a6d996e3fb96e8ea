using System.Collections.Generic;
using PrivoLia;
using TalleTor.Constants;

namespace TalleTor.DataModel
{
    /// <summary>
    /// Settings of one column (or header field) of a voucher screen: the name it is bound and
    /// saved under, caption, data type, the table and table column it is saved to, its place on
    /// the screen, how it looks, and the rules that the designer applies to it (hidden, read-only,
    /// required, edit category, dependencies, formula, inbound function).
    /// </summary>
    public class TransColumnPropertiesData
    {
        public TransColumnPropertiesData()
        {
            //Initial values assigned
            Caption = DataType = ColumnType = TableName = TableColumnName = Address = EditCatogery = FontFamily = FontWeight = Foreground = Background = string.Empty;
            MstTypeGroup = new MstType();
            CommonMst = new CommonMstData();
            DefaultGroupValuesList = new List<PrivoLia.ReportsModel.ReportSelectionCommonMstData>();
            Function = new FunctionData();
            Button = new CommonMstData();
            Transaction = new FusilMenuItemData();
        }

        public string ColumnName { get; set; }
        public string Caption { get; set; }
        public string DataType { get; set; }
        public string ColumnType { get; set; }
        public string BindingMember { get; set; }
        public string DisplayMemberPath { get; set; }
        public string TableName { get; set; }
        public string TableColumnName { get; set; }
        public string TabName { get; set; }
        public string TabItemName { get; set; }
        public int OtherTabId { get; set; }
        public int Position { get; set; }
        public string Address { get; set; }
        public int ColIndex { get; set; }
        public long ColumnId { get; set; }
        public int ConfigTypeId { get; set; }
        public string Module { get; set; }
        public string SubModule { get; set; }

        public bool IsHidden { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsRequired { get; set; }
        public bool IsRowModified { get; set; }
        public bool IsTotalInFooter { get; set; }
        public bool DisableEnterKey { get; set; }
        public bool DoNotEnableHeaderCheckBox { get; set; }
        public bool DoestRequiredLable { get; set; }
        public bool IsLable { get; set; }
        public bool Unload { get; set; }
        public bool dontRecallLostFocus { get; set; }
        public int NonPostingColumn { get; set; }
        public int RequiredFooter { get; set; }
        public int DonotRequiredDefaultRow { get; set; }
        /// <summary>
        /// The member name of EditCatogery (Editable, ReadOnly, ...) that decides when the column
        /// may be changed.
        /// </summary>
        public string EditCatogery { get; set; }

        public double Width { get; set; }
        public double Height { get; set; }
        public int FontSize { get; set; }
        public string FontFamily { get; set; }
        public string FontWeight { get; set; }
        public string Foreground { get; set; }
        public string Background { get; set; }
        public string HorizontalContentAlignment { get; set; }
        public string VerticalContentAlignment { get; set; }
        public string Style { get; set; }
        public string ToolTip { get; set; }

        /// <summary>
        /// The master type group whose masters a lookup column lists.
        /// </summary>
        public MstType MstTypeGroup { get; set; }
        public CommonMstData CommonMst { get; set; }
        /// <summary>
        /// Comma separated master type ids that a lookup column lists.
        /// </summary>
        public string GroupValue { get; set; }
        public List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> DefaultGroupValuesList { get; set; }

        public string Formula { get; set; }
        public FunctionData Function { get; set; }
        public string[] funParametersArray { get; set; }
        public string InboundColCode { get; set; }
        public string InboundColFunName { get; set; }
        public string[] InboundColParameters { get; set; }
        public string EventType { get; set; }
        public string ActionType { get; set; }
        public string BtnName { get; set; }
        public string URIString { get; set; }
        public CommonMstData Button { get; set; }
        public FusilMenuItemData Transaction { get; set; }

        public string DependencyColumnName { get; set; }
        public string DependenctyDependent { get; set; }
        public string DependencyQuery { get; set; }
        public int DependencyDonotFillTopOne { get; set; }
        public string ParentColumnName { get; set; }
        public string Property { get; set; }
        public List<string> ColumnList { get; set; }
        public List<TransColumnPropertiesData> LinkedColumnsList { get; set; }

        /// <summary>
        /// The control built for the column, and the control of the column it is linked to.
        /// </summary>
        public object Element { get; set; }
        public object ParentElement { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>
    /// The function that fills a column: its id, code, name and parameter text.
    /// </summary>
    public class FunctionData
    {
        public long FunctionId { get; set; }
        public string FunctionCode { get; set; }
        public string FunctionName { get; set; }
        public string FunctionParameter { get; set; }
    }
}
