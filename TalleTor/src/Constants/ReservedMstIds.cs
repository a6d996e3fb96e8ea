namespace TalleTor.Constants
{
    /// <summary>
    /// Master ids with a fixed meaning; None is the parent id that restricts nothing (the masters
    /// helpers' default of 0).
    /// </summary>
    public enum ReservedMstIds
    {
        None = 0
    }
}
