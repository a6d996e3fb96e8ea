/*
 * Interest calculation bases: DayWise is 1 and MonthWise is 2.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum InterestCalcType
    {
        [Description("Day Wise")]
        DayWise = 1,
        [Description("Month Wise")]
        MonthWise = 2
    }
}
