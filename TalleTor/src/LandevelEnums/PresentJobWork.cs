/*
 * Job work state with a single member, Booked, valued 1. The default value 0 matches no member.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum PresentJobWork
    {
        [Description("Booked")]
        Booked =1,
    }
}
