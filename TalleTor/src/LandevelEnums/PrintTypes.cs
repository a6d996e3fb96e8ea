namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The print variation a screen hands to LandevelTransPrintProcess.PrintTransactionProcess,
    /// which reads 1 as a print (2 is a reprint).
    /// </summary>
    public enum PrintTypes
    {
        Print = 1
    }
}
