/*
 * Payment methods numbered from 0, so default(PaymentMode), which is 0, is Cash.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum PaymentMode
    {
        [Description("Cash")]
        Cash =0,
        [Description("Card")]
        Card=1,
        [Description("Cheque")]
        Cheque=2,
        [Description("Electronic Transfer")]
        ElectronicTransfer=3,
    }
}
