namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Attribute names of the voucher and pending request XML (the member names are those names;
    /// ToString() gives the name); only the members the code names, numbered from 1.
    /// </summary>
    public enum LandevelParams
    {
        MenuItemId = 1,
        VS,
        VN,
        PendingId,
        PendingTypeId,
        PendingVNo,
        PendingDate,
        PendingValue,
        PendingSetoffValue,
        RefBillNo,
        RefBillDate
    }
}
