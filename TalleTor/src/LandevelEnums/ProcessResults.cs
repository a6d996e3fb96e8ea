namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The result of a delete: FTransDeleteHelper returns 1 when the transaction was deleted.
    /// </summary>
    public enum ProcessResults
    {
        Success = 1
    }
}
