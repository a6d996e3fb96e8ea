namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Approval levels of the session (LoginUserSession._approval); numbered from 1.
    /// </summary>
    public enum AplicationApproval
    {
        Approval = 1,
        AdvApproval
    }
}
