namespace Landevel.FinERP.Transactions {
    /// <summary>
    /// Headers of the voucher grid's context menu items; a click is told apart by comparing the
    /// item's header with these names.
    /// </summary>
    public enum LandevelContextMenu {
        Delete,
        Insert
    }
}
