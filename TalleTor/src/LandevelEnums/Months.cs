/*
 * Maps calendar months to the numbers 1 through 12, each tagged with its English name through a
 * Description attribute for display.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum Months
    {
        /// <summary>
        /// Numbering starts at 1, so default(Months), which is 0, matches no named member.
        /// </summary>
        [Description("January")]
        January = 1,
        [Description("February")]
        February = 2,
        [Description("March")]
        March = 3,
        [Description("April")]
        April = 4,
        [Description("May")]
        May = 5,
        [Description("June")]
        June = 6,
        [Description("July")]
        July = 7,
        [Description("August")]
        August = 8,
        [Description("September")]
        September = 9,
        [Description("October")]
        October = 10,
        [Description("November")]
        November = 11,
        [Description("December")]
        December = 12
    }
}
