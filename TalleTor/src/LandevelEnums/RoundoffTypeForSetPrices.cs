/*
 * The first three rounding choices of RoundoffType, with the same names, labels and values 1 to 3.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum RoundoffTypeForSetPrices
    {
        [Description("Nearest Rupee")]
        NearestRupee=1,
        [Description("Nearest Next Rupee")]
        NearestNextRupee=2,
        [Description("Lowest Rupee")]
        LowestRupee = 3
    }
}
