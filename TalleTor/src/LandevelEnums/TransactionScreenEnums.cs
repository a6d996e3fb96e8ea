namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// A transaction screen's print call: 1 the voucher just saved, 2 a reprint (as the built
    /// purchase screens pass PrintMechanism(1) and PrintMechanism(2)).
    /// </summary>
    public enum PrintVariations
    {
        New = 1,
        Regular = 2,
        DoTransactionPrint = 1,
        DoReprint = 2
    }

    /// <summary>
    /// The configuration button's call when the screen has no base menu data (the value is not
    /// read by ConfigurationHelper.ConfigurationInTransactions; numbered from 1).
    /// </summary>
    public enum ConfigBtnVariation
    {
        BaseMenuDataNotReceived = 1
    }

    /// <summary>
    /// The codes ConfigurationHelper.TransactionsDeletionProcessForAccounting returns: 1 deleted,
    /// 2 declined, 3 not found.
    /// </summary>
    public enum VoucherDataEnum
    {
        VoucherNoNotExists = 3
    }

    /// <summary>
    /// The mode a screen passes to VoucherSeriesNoDisplayHelper.VoucherSeriesDisplay, whose mode 2
    /// shows "Viewing Voucher No".
    /// </summary>
    public enum UMVoucherSeriesTypeId
    {
        ViewTransaction = 2
    }
}
