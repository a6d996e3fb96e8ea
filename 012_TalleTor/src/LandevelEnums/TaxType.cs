using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// None, VAT and CST take 0 to 2; GST jumps to 12, leaving 3 to 11 unused.
    /// </summary>
    public enum TaxType
    {
        [Description("None")]
        None,
        [Description("VAT")]
        VAT,
        [Description("CST")]
        CST,
        [Description("GST")]
        GST = 12,
        [Description("IGST")]
        IGST=13,
        [Description("VAT + WHT")]
        VATAndWHT = 14,
        [Description("Levy + VAT")]
        LevyAndVAT = 15

    }
}
