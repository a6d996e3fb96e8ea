namespace TalleTor.FusilEnums
{
    /// <summary>
    /// The built-in user roles by their role id (LoginUserSession._userRoleId): role 1 holds the
    /// administrators, role 2 the super users, who also see and assign the administrator role.
    /// </summary>
    public enum UserRole
    {
        Administrator = 1,
        SuperUser = 2
    }
}
