/*
 * Instrument types numbered 1 to 6; Cash is 1 here, unlike FIPaymentMode, where Cash is 10.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum InstrumentType
    {
        [Description("Cash")]
        Cash = 1,
        [Description("Cheque")]
        Cheque = 2,
        [Description("RTGS")]
        RTGS = 3,
        [Description("Debit Card")]
        DebitCard = 4,
        [Description("Credit Card")]
        CreditCard = 5,
        [Description("NEFT")]
        NEFT = 6
    }
}
