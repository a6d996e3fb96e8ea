/*
 * Pay component kinds numbered 1 to 4. The labels "Emplr Earnings" and "Emp Earnings" add spaces
 * to the member names.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum PayComponentType
    {
        [Description("Earnings")]
        Earnings = 1,
        [Description("Deductions")]
        Deductions = 2,
        [Description("Emplr Earnings")]
        EmplrEarnings = 3,
        [Description("Emp Earnings")]
        EmpEarnings = 4
    }
}
