namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Parent ids that reports give to account rows they build themselves. Closing stock rows of
    /// the profit and loss report go under parent 31, as the branch-wise profit and loss report
    /// re-parents its closing stock rows.
    /// </summary>
    public enum MstParentId
    {
        CloseStockProfitAndLoss = 31
    }
}
