namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Attribute names of the XML sent to the database (the member's name is written).
    /// </summary>
    public enum BaseData
    {
        UserRoleId,
        SplitId,
        ServiceTransId
    }
}
