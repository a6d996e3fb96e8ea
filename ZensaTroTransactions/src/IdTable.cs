namespace ZensaTro.Transactions
{
    /// <summary>
    /// Ids of the ZensaTro transaction screens that SMMenuHelper opens: the supermarket menu rows
    /// of the set-up data (025's DefaultValuesInsertion.SuperMarketHospitalParkingMenus; VoucherHelper gives the
    /// same ids their voucher series). No row is a transfer within the branch, so
    /// StockTransferWithinBranch keeps its place in order.
    /// </summary>
    public static class IdTable
    {
        public enum MenuItem
        {
            PurchaseVouchers = 2565,
            PurchaseReturns = 2571,
            SalesInvoice = 2568, // POS
            SalesReturns = 2569, // POS Returns
            Shortage = 2574,
            StockTransferWithinBranch = 6,
            StockTransferToBranch = 2576, // Stock Transfer Out
            StockReceivedFromBranch = 2577, // Stock Transfer In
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
