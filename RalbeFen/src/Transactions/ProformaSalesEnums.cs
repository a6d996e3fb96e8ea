namespace RalbeFen.Transactions
{
    /// <summary>
    /// Return codes of the cancellation and deletion calls (ConfigurationHelper): a confirmed
    /// cancellation returns 1; the licence-expired code is not returned by them.
    /// </summary>
    public enum ReturnValuesFromDatabase
    {
        TransactionCancelled = 1,
        ZalnobexLicenseExpired = 4
    }

    /// <summary>The voucher display modes of VoucherSeriesNoDisplayHelper (2 shows "Viewing").</summary>
    public enum ButtonEnum
    {
        View = 2
    }

    /// <summary>Button captions of the dialog windows.</summary>
    public enum DefaultButtonNames
    {
        Ok,
        Close
    }
}
