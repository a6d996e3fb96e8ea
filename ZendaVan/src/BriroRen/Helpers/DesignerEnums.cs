namespace ZendaVan.BriroRen.Helpers
{
    // Names the designer and screen files use. The code gives no values for them: they are
    // numbered in order (from 1 where the number is an id), and the names are the keys the code
    // writes and reads.
    public enum ButtonFeatureEnums { Address, Body, BodyColumns, BodyColumnsData, Caption, ColumnName, ColumnType, DataType, DontRequiredDefaultRow, Formula, Function, GBName, Header, HeaderColumns, HeaderColumnsData, IsHidden, IsReadOnly, IsRequired, MstType, Position, RequiredFooter, TabName, TableColumnName, TableName, Width, WindowHeight, WindowWidth }
    public enum FTransConfigurationConstants { Address, Background, BodyData, ButtonId, Caption, ColumnName, DefaultValue, EventType, FontFamily, FontSize, FontWeight, Foreground, GroupValue, HeaderData, Height, IsHidden, IsReadOnly, IsRequired, MstTypeGroup, Position, SendSMS, Unload, Width }
    /// <summary>
    /// Menu item ids of the side tabs whose layout is built in code.
    /// </summary>
    public enum TabMenus { Payments = 1, ChargesDeductions, BA, BuyBack, CustomerCreation, CustomerSearch, PartyCreation }
    public enum ReturnCodes { Success = 1 }
    /// <summary>
    /// GetDyn_Sp is the prefix of the stored procedures the procedure designer creates.
    /// </summary>
    public enum DynamicSPs { GetDyn_Sp }
    public enum DataBaseEnums { Data, GSPData }
    /// <summary>
    /// The first letter of a column's address: H for a header group, B for a body tab.
    /// </summary>
    public enum TabNames { H, B }
    public enum TemplateMast { H, B }
    public enum FtVariables { VoucherNo, VoucherSeries, VoucherSeriesNo }
    public enum FTypeOfTransaction { SalesInvoice = 1, SalesReturn }
    public enum FStockLedgerType { Inwards = 1, Outwards }
    public enum FTabNames { Header, General }
    public enum FVchTypes { SOC }
    public enum LandevelDefaultWindowTypes { TransViewWindow = 1 }
    public enum TransUIDesignModeEnum { Configuration = 1 }
    public enum FTransactionDefaultKeys { Product, Qty }
    public enum LandevelMenuItemPages { Delete }
    public enum AddOnButtonEnums { View, Clear }
    /// <summary>
    /// A column's NonPostingColumn flag: 1 marks a column that is not posted.
    /// </summary>
    public enum ColumnCategory { Posting = 0, Non_Posting = 1 }
    /// <summary>
    /// tbl is the prefix of the tables the column designer creates (tbl1, tbl2, ...).
    /// </summary>
    public enum DynamicTables { tbl }
    public enum ExpandersId { Payments = 1, ChargesDeductions }
    public enum TranClassificationType { S = 1, P }
    // Purchase screens pass 1 and sales screens 2 to the charges and payments windows.
    public enum TransTypes { Purchase = 1, Sales }
    public enum SysColTypes { Tax = 1 }
    public enum FPriceDisplayTypes { WTax = 1 }
    public enum FTypeNames { Roundoff = 1 }
    public enum FusilFunctionEnums { MValidation }
    public enum StockActionType { Batch = 1 }

    /// <summary>
    /// Captions of the grid menu items.
    /// </summary>
    public static class FMenuItemNames
    {
        public const string Delete = "Delete";
    }

    /// <summary>
    /// The data type names of transaction columns (TransColumnPropertiesData.DataType).
    /// </summary>
    public static class TransColTypes
    {
        public const string String = "String", Date = "Date", Int = "Int", Decimal = "Decimal", Amount = "Amount", Qty = "Qty", Rate = "Rate",
            Combo = "Combo", CustomCombo = "CustomCombo", ComboString = "ComboString", CheckBox = "CheckBox", ImportString = "ImportString";
    }
}
