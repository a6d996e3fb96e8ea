namespace TalleTor.Constants
{
    /// <summary>
    /// Element and attribute names of the day end report: its layout, its filter and the sections
    /// of the report data the database returns. Each name is the text written or read.
    /// </summary>
    public static class GeneralData
    {
        public const string BillValue = "BillValue";
        public const string BranchId = "BranchId";
        public const string BranchesData = "BranchesData";
        public const string CST = "CST";
        public const string CSTRate = "CSTRate";
        public const string CashAccountId = "CashAccountId";
        public const string CashAccountsData = "CashAccountsData";
        public const string ColumnColor = "ColumnColor";
        public const string Columns = "Columns";
        public const string ColumnsData = "ColumnsData";
        public const string Conditions = "Conditions";
        public const string Coupon = "Coupon";
        public const string Coupons = "Coupons";
        public const string FormulaColumn = "FormulaColumn";
        public const string FromDate = "FromDate";
        public const string GroupByData = "GroupByData";
        public const string GroupByKeys = "GroupByKeys";
        public const string GroupByValues = "GroupByValues";
        public const string Options = "Options";
        public const string POSMenuItemId = "POSMenuItemId";
        public const string POSReturnsMenuItemId = "POSReturnsMenuItemId";
        public const string ReportData = "ReportData";
        public const string RowColor = "RowColor";
        public const string StandardColumns = "StandardColumns";
        public const string ToDate = "ToDate";
        public const string Total = "Total";
        public const string User = "User";
        public const string UserWiseSales = "UserWiseSales";
        public const string VAT = "VAT";
        public const string VATRate = "VATRate";
    }
}
