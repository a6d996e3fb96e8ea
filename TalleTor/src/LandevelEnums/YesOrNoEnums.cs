namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// A master's yes/no flags (its GroupId and Inactive columns): 0 no, 1 yes.
    /// </summary>
    public enum EnumYesOrNo
    {
        No = 0,
        Yes = 1
    }

    /// <summary>
    /// A master record's GroupId: 0 a master, 1 a group.
    /// </summary>
    public enum MstGroup
    {
        Master = 0,
        Group = 1
    }
}
