namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Element names of the voucher request XML (the member names are those names; ToString()
    /// gives the name); only the members the code names, numbered from 1.
    /// </summary>
    public enum LandevelXml
    {
        Voucher = 1,
        VoucherData
    }
}
