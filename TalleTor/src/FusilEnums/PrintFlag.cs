namespace TalleTor.FusilEnums
{
    /// <summary>
    /// What a transaction screen's PrintMechanism is asked for: 1 a new print, 2 a reprint.
    /// </summary>
    public enum PrintFlag
    {
        New = 1,
        Reprint = 2
    }
}
