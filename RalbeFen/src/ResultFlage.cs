namespace RalbeFen
{
    /// <summary>
    /// Results of ConfigurationHelper's cancellation and deletion processes: 1 the user confirmed
    /// (the voucher was cancelled or deleted), 3 no voucher stands under the series and number.
    /// </summary>
    public enum ResultFlage
    {
        Success = 1,
        VoucherDeleted = 3
    }
}
