namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Attribute names of the master data XML (the member's name is written and read).
    /// </summary>
    public enum MstDataXML
    {
        MstId = 1,
        FeeStructureId = 2,
        SectionId = 3
    }
}
