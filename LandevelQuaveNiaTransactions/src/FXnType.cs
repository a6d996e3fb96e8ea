namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// Short names of the stock transactions, used as a design's default view setting (DefaultVS)
    /// as the other designs write "SO", "PV" or "ST".
    /// </summary>
    public enum FXnType
    {
        SC
    }
}
