namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// User role ids as LoginUserSession._userRoleId holds them; role 1 is the super administrator
    /// that the screens check for by number.
    /// </summary>
    public enum UserRole
    {
        SuperAdmin = 1
    }
}
