namespace ZensaTro.Transactions
{
    /// <summary>
    /// The yes value of a body's footer and default-row settings, which read 1 as "yes".
    /// </summary>
    public enum FRequired
    {
        Yes = 1
    }
}
