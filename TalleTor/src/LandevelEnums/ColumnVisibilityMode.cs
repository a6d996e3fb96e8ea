namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The mode in which a sales screen lists its other tabs' columns. The screen config data reads
    /// 2 as the sales ledger rules, the value the sales master transaction passes for the same call.
    /// </summary>
    public enum ColumnVisibilityMode
    {
        Add = 2
    }
}
