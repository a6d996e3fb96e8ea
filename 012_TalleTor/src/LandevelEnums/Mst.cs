namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Attribute names of the master XML that is sent to the database (the member's name is written).
    /// </summary>
    public enum Mst
    {
        TypeId = 1,
        // Members the code uses that the first commit does not declare.
        MstData,
        Mst
    }
}
