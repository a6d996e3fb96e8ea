/*
 * Item states: TakeUp is 1 and Prepared is 2, each with Description text.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum KOTProductStatus
    {
        [Description("Take Up")]
        TakeUp = 1,
        [Description("Prepared")]
        Prepared = 2
    }
}
