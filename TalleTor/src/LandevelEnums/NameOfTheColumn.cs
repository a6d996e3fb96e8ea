namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Element and attribute names of the voucher and master XML; the code writes a member's name (ToString()).
    /// </summary>
    public enum NameOfTheColumn
    {
        AreaId = 1,
        BeatId = 2,
        BinId = 3,
        CF = 4,
        Date1 = 5,
        Disc = 6,
        DiscRate = 7,
        ExchangeRate = 8,
        ExchangeRateTypeId = 9,
        ExecutiveId = 10,
        LocationId = 11,
        MarginRate = 12,
        Narration2 = 13,
        Narration3 = 14,
        PriceListId = 15,
        Qty = 16,
        RNo = 17,
        RackId = 18,
        Rate = 19,
        RatioWithVAT = 20,
        RatioWithoutVAT = 21,
        RefBillDate = 22,
        RefBillNo = 23,
        Remarks = 24,
        ReturnQty = 25,
        RouteId = 26,
        SDiscRate = 27,
        SHEdCessAccountId = 28,
        SchemeDiscRate = 29,
        SchemeQty = 30,
        StyleId = 31,
        StyleNo = 32,
        SubTypeId = 33,
        TaxClassId = 34,
        TypeId = 35,
        UPLUG = 36,
        VariantId = 37
    }
}
