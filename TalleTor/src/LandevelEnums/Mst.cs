namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Attribute names of the master XML that is sent to the database (the member's name is written).
    /// </summary>
    public enum Mst
    {
        TypeId = 1,
        MstData,
        Mst
    }
}
