/*
 * Rounding choices numbered 1 to 6, each with Description text.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum FRoundoffType
    {
        [Description("Nearest Rupee")]
        NearestRupee = 1,
        [Description("Nearest Next Rupee")]
        NearestNextRupee = 2,
        [Description("Lowest Rupee")]
        LowestRupee = 3,
        /// <summary>
        /// None is 4, so the default value 0 matches no member of this enum.
        /// </summary>
        [Description("None")]
        None = 4,
        [Description("Nearest 5 Rupee")]
        Nearest5Rupee = 5,
        [Description("Nearest Zero Rupee")]
        NearestZeroRupee = 6
    }
}
