/*
 * Statuses 1 to 4 carry Description text; MaterialMissing follows implicitly as 5 without one.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum MIStatus
    {
        [Description("NA")]
        NA = 1,
        [Description("Pending")]
        Pending = 2,
        [Description("Issued")]
        Issued = 3,
        [Description("NA/RP")]
        NA_RP = 4,
        MaterialMissing
    }
}
