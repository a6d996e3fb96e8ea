namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The ad hoc statements that the Excel configuration for statements screen lists (the value
    /// is the statement's menu id, shown by Description). No member is declared: the list stays
    /// empty until the statements are known.
    /// </summary>
    public enum AdhocStatemts
    {
    }
}
