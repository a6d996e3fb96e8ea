/*
 * Vehicle types: O is 1 with Description "ODC", and R is 2.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum GSPVehicleType
    {
        [Description("ODC")] O = 1,
        [Description("Regular")] R = 2
    }
}
