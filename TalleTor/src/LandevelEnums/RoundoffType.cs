/*
 * Rounding choices valued 1 to 5. None is 4, not 0, so default(RoundoffType) matches no member,
 * including None.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum RoundoffType
    {
        [Description("Nearest Rupee")]
        NearestRupee=1,
        [Description("Nearest Next Rupee")]
        NearestNextRupee=2,
        [Description("Lowest Rupee")]
        LowestRupee=3,
        [Description("None")]
        None=4,
        [Description("Nearest 5 Rupee")]
        Nearest5Rupee=5
    }
}
