namespace WelvoNo.Transactions
{
    /// <summary>
    /// Names of the garment (CYRAREL) transaction columns, as their column layouts and the
    /// transaction code name them (ColumnName, and the keys the values are read and written under).
    /// </summary>
    public enum CYRARELColNames
    {
        APF,
        AmountReturn,
        BCPrint,
        BCQtyToFill,
        BCTotalQty,
        BaseSize,
        BillDisc,
        BillDiscAccId,
        BillDiscRate,
        CVAmount,
        CardAccId,
        CardAmt,
        CashAccId,
        CashAmt,
        ContraAccId,
        CopyMRPToRSP,
        CustAddress1,
        CustAddress2,
        CustAddress3,
        CustEmail,
        CustGSTN,
        CustMobileNo,
        CustName,
        CustomerId,
        DNAQWS,
        DiffAdd,
        DiffLess,
        DiffQty,
        DiffQtyInForStockPosting,
        DiffQtyOutForStockPosting,
        EFD,
        EFW,
        EligibleFreeQty,
        FreeProduct,
        FromSize,
        GivenFreeQty,
        LinkedId,
        MRPDecBy,
        MRPIncBy,
        MRPMargin,
        NetRSP,
        PCost,
        PDiscPerQty,
        PRateDecBy,
        PRateIncBy,
        PacketIdHBody,
        PlaningData,
        PlanningDate,
        PlanningName,
        RSPDecBy,
        RSPDisc,
        RSPDiscRate,
        RSPEFD,
        RSPIncBy,
        RSPMargin,
        RateConversion,
        Refund,
        RoundoffBarcodeRates,
        SPAvlQty,
        SchemeData,
        SchemeExists,
        Select,
        SystemQty,
        ToLocation,
        ToSize,
        TokenAmt,
        TokenEFD,
        TokenRate,
        UPI,
        UPIAccId,
        WSP,
        WSPDecBy,
        WSPEFD,
        WSPIncBy,
        WSPMargin
    }

    /// <summary>Tables of the garment transactions that the column layouts store into.</summary>
    public enum CYRARELTables
    {
        CYRARELProducts,
        CYRARELSalesHeader
    }

    /// <summary>Columns of the garment sales header that the payment and discount fields store into.</summary>
    public enum CYRARELTableColumns
    {
        BillDisc,
        BillDiscAccId,
        BillDiscRate,
        CVAmt,
        CardAccId,
        CardAmt,
        CashAccId,
        CashAmt,
        MB,
        UPI,
        UPIAccId
    }

    /// <summary>
    /// The sales screen hands Multi to its side tabs as their transaction type; numbered from 1,
    /// as the designer's TransTypes are, so the tabs set up the sales ledger postings.
    /// </summary>
    public enum ReportColsCount
    {
        Multi = 1
    }

    /// <summary>
    /// The garment menu items: the accounting module's transaction ids (FTransactions) moved up
    /// by 200, as CYRARELScreenConfigData lays them out. The three reports are numbered on in
    /// order, since the code gives no id for them, and may not match stored ids.
    /// </summary>
    public enum FMenuTypes
    {
        OpeningStock = 8241,
        Shortages = 8243,
        StockTransfers = 8246,
        StockTransferToOtherBranch = 8251,
        StockReceiveFromOtherBranch = 8253,
        StockPlanning = 8260,
        StockAuditExecution = 8261,
        PurchaseOrders = 8286,
        PurchaseReceipts = 8288,
        PurchaseInvoices = 8290,
        PurchaseOrdersCancel = 8292,
        StockReturns = 8294,
        PurchaseReturns = 8296,
        SalesOrders = 8326,
        DeliveryNotes = 8328,
        SalesCollectionInvoice = 8330,
        SalesOrderCancel = 8332,
        StockReceipt = 8334,
        SalesReturns = 8336,
        StockSearch,
        StockLedgerWithBarcode,
        StockLedger
    }
}
