namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The print variation of a saved voucher: PrintTransactionProcess reads 1 as the print right
    /// after saving and 2 as a reprint.
    /// </summary>
    public enum FIReportTypeName
    {
        PrintForLivePrint = 1,
        PrintForReprint = 2
    }
}
