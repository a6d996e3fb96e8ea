namespace TalleTor.FusilEnums
{
    /// <summary>
    /// The mode the voucher number display shows (VoucherSeriesNoDisplayHelper.VoucherSeriesDisplay:
    /// 0 the last voucher, 1 the voucher being edited).
    /// </summary>
    public enum VoucherAction
    {
        NEW = 0,
        EDIT = 1
    }
}
