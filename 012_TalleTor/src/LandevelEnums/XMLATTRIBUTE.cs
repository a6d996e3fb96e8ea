namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Element and attribute names of the voucher and master XML; the code writes a member's name (ToString()).
    /// </summary>
    public enum XMLATTRIBUTE
    {
        Address1 = 1,
        Address2 = 2,
        Address3 = 3,
        AvailablePoints = 4,
        BillValue = 5,
        CardNo = 6,
        CustomerName = 7,
        Date = 8,
        Email = 9,
        ForSaleValue = 10,
        LCardNo = 11,
        MinPoints = 12,
        MobileNo = 13,
        MstId = 14,
        PointValue = 15,
        Points = 16,
        Qty = 17,
        RefBillNo = 18,
        Refund = 19,
        SchemeType = 20,
        SendEmail = 21,
        SendSMS = 22,
        VoucherNo = 23
    }
}
