/*
 * Reporting period choices. The first five have labels and fixed values 1 to 5, while Yearly,
 * Weekly, Monthly and Daily follow as 6 to 9 with no label.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum PeriodType
    {
        [Description("Current Date")]
        CurrentDate=1,
        [Description("Current Month")]
        CurrentMonth=2,
        [Description("AsAtDate")]
        AsAtDate=3,
        [Description("Current Week")]
        CurrentWeek=4,
        [Description("Current Year")]
        CurrentYear = 5,
        Yearly,
        Weekly,
        Monthly,
        Daily
    }
}
