using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Numbered from 1, so a default of zero matches neither scheme type.
    /// </summary>
    public enum SchemeType
    {
        [Description("Qty Based Scheme")]
        QtyBasedScheme=1,
        [Description("Value Based Scheme")]
        ValueBasedScheme=2,
        // FreeProduct, Discount and ComboProducts take the scheme types 1, 2 and 3 that
        // AccPOSUC's copy of the same scheme reads sends; QtyBased moves off 3 to 12.
        QtyBased = 12,
        BodyWiseScheme = 4,
        QtyBaseDiscount,
        FreeProduct = 1,
        Discount = 2,
        D = 8,
        ComboProducts = 3,
        CD = 10,
        B
    }
}
