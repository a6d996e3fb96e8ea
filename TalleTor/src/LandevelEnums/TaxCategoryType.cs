/*
 * Tax category codes with display text, numbered implicitly from A as 0 through T as 7, so A is
 * the default value.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum TaxCategoryType
    {
        [Description("Standard Rate")]
        A,
        [Description("MTVs")]
        B,
        [Description("Export")]
        C1,
        [Description("Privilege Person")]
        C2,
        [Description("Zero Rate")]
        C3,
        [Description("Exempt")]
        D,
        [Description("Insurance Levy")]
        I,
        [Description("Tourism levy")]
        T

    }
}
