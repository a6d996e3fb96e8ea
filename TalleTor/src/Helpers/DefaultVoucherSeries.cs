namespace TalleTor.Helpers
{
    /// <summary>
    /// The default voucher series lookup that the delete-transaction windows name:
    /// VoucherHelper's GetDefaultVoucherSeries, under the name they use.
    /// </summary>
    public class DefaultVoucherSeries : VoucherHelper
    {
    }
}
