/*
 * Four split labels, A to D, numbered 1 to 4, each with a Description matching its name.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum KOTSplit
    {
        [Description("A")]
        A = 1,
        [Description("B")]
        B = 2,
        [Description("C")]
        C = 3,
        [Description("D")]
        D = 4
    }
}
