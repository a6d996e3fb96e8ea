namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Element names of the XML the point-of-sale returns sends to and reads back from the
    /// database (the code uses them only through ToString); the code names the members below,
    /// numbered from 1.
    /// </summary>
    public enum VoucherType
    {
        Voucher = 1
    }

    public enum QueryDataTypeName
    {
        VoucherData = 1,
        ProductsBarcodesData
    }

    public enum NameOfTheTable
    {
        Voucher = 1,
        Header,
        Products,
        LoyalityPoints,
        LoyalityPointsData,
        LoyalityRedeemValue,
        LoyalityRedeemPoints,
        BarcodeData
    }

    public enum ActionType
    {
        LoyalityPoints = 1,
        Barcode
    }
}
