/*
 * Lists the four credit voucher states, numbered 1 to 4, each tagged with a Description display
 * text.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace PrivoLia.Constants
{
    public enum CreditVoucherTypeEnums
    {
        [Description("Refunded")]
        Refunded = 1,
        [Description("Consume")]
        Consume = 2,
        [Description("Partial Consume")]
        PartialConsume = 3,
        [Description("Pending")]
        Pending = 4
    }
}
