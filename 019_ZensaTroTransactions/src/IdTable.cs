namespace ZensaTro.Transactions
{
    /// <summary>
    /// Ids of the ZensaTro transaction screens that SMMenuHelper opens. The code gives no number,
    /// so they are numbered in order and may not match stored menu item ids.
    /// </summary>
    public static class IdTable
    {
        public enum MenuItem
        {
            PurchaseVouchers = 1,
            PurchaseReturns,
            SalesInvoice,
            SalesReturns,
            Shortage,
            StockTransferWithinBranch,
            StockTransferToBranch,
            StockReceivedFromBranch,
        }
    }

    /// <summary>
    /// The same screens under the names by which SMScreenConfigData picks each one's design (its
    /// voucher series in the comment), so a screen and its design share one id.
    /// </summary>
    public enum TransactionTypeMenus
    {
        SalesInvoice = IdTable.MenuItem.Shortage, // SH
        SalesOrder = IdTable.MenuItem.StockTransferWithinBranch, // ST
        SalesTransferToNewBranch = IdTable.MenuItem.StockTransferToBranch, // STB
        SalesRedispatchFRomBranch = IdTable.MenuItem.StockReceivedFromBranch, // SRB
        PurchaseVoucher = IdTable.MenuItem.PurchaseVouchers, // PV
        PurchaseReturn = IdTable.MenuItem.PurchaseReturns, // PR
        StockIssue = IdTable.MenuItem.SalesInvoice, // POS
        StockReceipt = IdTable.MenuItem.SalesReturns, // POSRT
    }
}
