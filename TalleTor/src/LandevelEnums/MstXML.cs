namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Element names of the master XML that is sent to the database (the member's name is written).
    /// </summary>
    public enum MstXML
    {
        Mst = 1,
        MstData = 2
    }
}
