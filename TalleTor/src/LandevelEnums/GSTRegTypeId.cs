/*
 * Registration types numbered 1 to 3, each with matching Description text.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum GSTRegTypeId
    {
        [Description("Composition")]
        Composition = 1,
        [Description("Regular")]
        Regular = 2,
        [Description("Unregistered")]
        Unregistered = 3
    }
}
