namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The ad hoc statements that the Excel configuration for statements screen lists (the value
    /// is the statement's menu id, shown by Description). The first commit names no member of it
    /// anywhere, so none is declared here: the list stays empty until the statements are known.
    /// </summary>
    public enum AdhocStatemts
    {
    }
}
