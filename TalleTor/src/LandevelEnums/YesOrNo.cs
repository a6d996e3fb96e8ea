namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The 0/1 flags of the voucher header (CRS, DTEI, FPH, fill balance, manual voucher).
    /// </summary>
    public enum YesOrNo
    {
        No = 0,
        Yes = 1
    }
}
