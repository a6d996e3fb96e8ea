/*
 * One leave kind, LOP = 1, so the default value 0 matches no member.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum LeaveType
    {
        [Description("LOP")]
        LOP = 1
    }
}
