namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Element names of the voucher, scheme and loyalty XML; the code writes a member's name (ToString()).
    /// </summary>
    public enum XMLELEMENT
    {
        Body = 1,
        Data = 2,
        Header = 3,
        LoyalityPoints = 4,
        LoyalityPointsData = 5,
        Scheme = 6,
        SchemeData = 7
    }
}
