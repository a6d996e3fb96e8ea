namespace TalleTor.FusilEnums
{
    /// <summary>
    /// What ConfigurationHelper's cancellation and deletion return, as LandevelEnums.ResultType:
    /// 1 the voucher is found and confirmed, 3 no such voucher (the prompt is shown again).
    /// </summary>
    public enum BusinessStatus
    {
        Transaction = 1,
        StatementView = 3
    }
}
