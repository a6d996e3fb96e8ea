namespace RalbeFen
{
    /// <summary>
    /// The answers of ConfigurationHelper's cancellation and deletion look-ups
    /// (TransactionsCancellationProcess, TransactionsDeletionProcessForAccounting): 1 the user
    /// confirmed, 3 no voucher was found for the series and number, so the prompt opens again.
    /// </summary>
    public enum ResponseMessage
    {
        Reference_Check_Success = 1,
        Reference_Check_Unsuccess_General = 3
    }
}
