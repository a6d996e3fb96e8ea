/*
 * Fuel levels numbered 1 to 5; the Description text writes the fractions as "One/Fourth" and
 * "Three/Fourth".
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum FuelStatus
    {
        [Description("Full")]
        Full = 1,
        [Description("Half")]
        Half = 2,
        [Description("One/Fourth")]
        OnebyFourth = 3,
        [Description("Three/Fourth")]
        ThreebyFourth = 4,
        [Description("Empty")]
        Empty = 5
    }
}
