/*
 * Menu item ids for SMS configuration entries. Each has a fixed explicit value, so the order of
 * the members doesn't affect the numbers.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum SMSConfigurationMenuItemId
    {
        [Description("Loyality Points Redumption  For POS")]
        LoyalityPointsRedumptionForPOS = 21311,
        [Description("CV Default SMS Consuption For POS")]
        CVDefaultSMSConsuptionForPOS = 21312,


    }
}
