namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Element and attribute names of the voucher and master XML; the code writes a member's name (ToString()).
    /// </summary>
    public enum MasterXAtt
    {
        Code = 1,
        Description = 2,
        GroupId = 3,
        Inactive = 4,
        MstId = 5,
        Name = 6,
        ParentId = 7,
        RoleId = 8,
        TypeId = 9
    }
}
