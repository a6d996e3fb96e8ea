namespace TalleTor.FusilEnums
{
    /// <summary>
    /// The role types a user role is saved with (UserRoleTypeId). The user rights screen hides
    /// the edit, delete and authorisation columns for type 0 and keeps those rights from "Check
    /// All" for the operator type, so the operator is type 0 (the "Normal Users" of the user role
    /// master).
    /// </summary>
    public enum UserRoleType
    {
        Operator_4_1 = 0
    }
}
