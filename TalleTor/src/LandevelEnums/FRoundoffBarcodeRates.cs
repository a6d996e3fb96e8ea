/*
 * Barcode rate rounding choices numbered 1 to 3, each carrying Description text.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum FRoundoffBarcodeRates
    {
        [Description("Nearest Ten")]
        NearestTen = 1,
        [Description("Nearest Five")]
        NearestFive = 2,
        [Description("Nearest Nine")]
        NearestNine = 3
    }
}
