namespace ZensaTro.Transactions
{
    /// <summary>
    /// How a stock design lays out a part: the header as plain tabular groups (HFD 0) and the body
    /// as the grid the other SM designs use (BFD 1).
    /// </summary>
    public static class WindowsDesignType
    {
        public const int Tabular = 0;
        public const int Default = 1;
    }

    /// <summary>
    /// The yes value of a body's footer and default-row settings, which read 1 as "yes".
    /// </summary>
    public static class TrinaryLogic
    {
        public const int True = 1;
    }
}
