namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Master type categories: a master type id below Employee takes the Employee role, one from
    /// Employee up is its own role.
    /// </summary>
    public enum MstCategoryId
    {
        Employee = MstRoleId.Employee
    }
}
