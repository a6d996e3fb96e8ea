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
}
