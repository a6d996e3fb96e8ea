/*
 * Transport modes numbered 1 to 4, each with matching Description text.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum GSPModeOfTransportation
    {
        [Description("Road")] Road = 1,
        [Description("Rail")] Rail = 2,
        [Description("Air")] Air = 3,
        [Description("Ship")] Ship = 4
    }
}
