namespace TalleTor.FusilEnums
{
    /// <summary>
    /// The mode the voucher number display shows, as VoucherAction under the payslip screen's
    /// names (VoucherSeriesNoDisplayHelper.VoucherSeriesDisplay: 0 the last voucher, 1 the voucher
    /// being edited, 2 the voucher being viewed).
    /// </summary>
    public enum VoucherTransInformation
    {
        ClearMode = 0,
        EditMode = 1,
        ViewMode = 2
    }
}
