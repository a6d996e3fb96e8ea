/*
 * Payment modes with Description text; Cash is 10, while Card, Cheque and ElectronicTransfer are 1
 * to 3.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum FIPaymentMode
    {
        [Description("Cash")]
        Cash = 10,
        [Description("Card")]
        Card = 1,
        [Description("Cheque")]
        Cheque = 2,
        [Description("Electronic Transfer")]
        ElectronicTransfer = 3
    }
}
