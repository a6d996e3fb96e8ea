namespace TalleTor.FusilEnums
{
    /// <summary>
    /// The approval levels a login can hold (LoginUserSession._approval): values 1 and 2 mark the
    /// operators and reviewers, whose entries wait for approval.
    /// </summary>
    public enum UserApproval
    {
        Operator = 1,
        Reviewer = 2
    }
}
