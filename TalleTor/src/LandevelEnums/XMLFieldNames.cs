namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Element and attribute names of the master XML; a member's name is the XML name. The code
    /// names these five, numbered from 1.
    /// </summary>
    public enum XMLFieldNames
    {
        Mst = 1,
        MstData,
        TypeId,
        MstId,
        Name
    }
}
