namespace ZensaTro.Transactions
{
    /// <summary>
    /// Default view settings (DefaultVS) of the SM panels, written by name as the other designs
    /// write "SO".
    /// </summary>
    public enum FTransDefaultValueStates
    {
        SO,
        POSHold
    }
}
