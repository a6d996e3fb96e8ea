namespace ZensaTro.Transactions
{
    /// <summary>
    /// The zero that the sales screens return from UpdateTransaction and compare the main grid's
    /// tab id with.
    /// </summary>
    public static class LandevelGenConstants
    {
        public const int Zero = 0;
    }

    public static class LandevelOtherConstants
    {
        public const int Zero = 0;
    }

    /// <summary>
    /// The names the search panel compares with: a column's data type and its buttons' column
    /// names (SMSearchPanelDesign's Find, Clear and Refresh).
    /// </summary>
    public static class FStringConstants
    {
        public static readonly string _Date = TalleTor.LandevelEnums.FDataTypes.Date.ToString();
    }

    public static class FTransStringConstants
    {
        public static readonly string _Find = SMColsNames.Find.ToString();
        public static readonly string _Clear = SMColsNames.Clear.ToString();
        public static readonly string _Refresh = SMColsNames.Refresh.ToString();
    }

    /// <summary>
    /// A search row's TFlag: above 0 the product is on sale (free sale, sale or exchange). The
    /// code gives no number, so they are numbered in order from 1.
    /// </summary>
    public enum FScreenFlags
    {
        _FLFreeSale = 1,
        _FLSales,
        _FLExch,
    }
}
