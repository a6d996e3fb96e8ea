namespace Landevel.FinERP.Transactions {
    /// <summary>
    /// The default of a menu item's numeric settings: WithoutPostings at zero means the voucher
    /// posts to the ledgers.
    /// </summary>
    public enum DefaultValue {
        Zero = 0
    }
}
