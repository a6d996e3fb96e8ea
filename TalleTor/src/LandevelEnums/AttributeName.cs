namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Element and attribute names of the voucher and master XML; the code writes a member's name (ToString()).
    /// </summary>
    public enum AttributeName
    {
        AccountId = 1,
        AddlDuty = 2,
        AvailablePoints = 3,
        Barcode = 4,
        BranchId = 5,
        CSTRate = 6,
        CardNo = 7,
        ColorId = 8,
        ContraAccountId = 9,
        CurrencyId = 10,
        Date = 11,
        ExchangeRate = 12,
        ExecutiveId = 13,
        InvoiceCode = 14,
        InvoiceNumber = 15,
        LCardNo = 16,
        LineInfo = 17,
        MRP = 18,
        MenuItemId = 19,
        MstId = 20,
        OrderVNoId = 21,
        PRate = 22,
        ProductId = 23,
        ProjectId = 24,
        RedeemPoints = 25,
        SRMenuItemId = 26,
        SalesRate = 27,
        ServiceTaxRate = 28,
        SizeId = 29,
        TransId = 30,
        UnitId = 31,
        VATRate = 32,
        VN = 33,
        VS = 34,
        Value
    }
}
