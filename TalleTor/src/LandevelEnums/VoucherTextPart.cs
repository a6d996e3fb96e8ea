namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The caption mode of the voucher number display (VoucherSeriesNoDisplayHelper.VoucherSeriesDisplay:
    /// 1 shows "Editing Voucher No"); the edit process names it as VoucherText.
    /// </summary>
    public enum VoucherTextPart
    {
        VoucherText = 1
    }
}
