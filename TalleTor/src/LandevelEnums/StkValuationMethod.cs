/*
 * Stock valuation choices numbered 1 and 2; the default value 0 is unnamed.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum StkValuationMethod
    {
        [Description("Wt Avg Method")]
        WtAvgMethod= 1,
        [Description("FIFO Method")]
        FIFOMethod=2
    }
}
