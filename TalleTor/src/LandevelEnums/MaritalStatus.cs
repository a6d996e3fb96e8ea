/*
 * Marital states: Married is 1 and UnMarried is 2.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum MaritalStatus
    {
        [Description("Married")]
        Married = 1,
        [Description("UnMarried")]
        UnMarried = 2
    }
}
