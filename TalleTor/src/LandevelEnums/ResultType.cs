namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// What ConfigurationHelper.TransactionsCancellationProcess returns: 1 the voucher is found and
    /// its cancellation confirmed, 3 no such voucher (the prompt is shown again).
    /// </summary>
    public enum ResultType
    {
        Success = 1,
        TransactionError = 3
    }
}
