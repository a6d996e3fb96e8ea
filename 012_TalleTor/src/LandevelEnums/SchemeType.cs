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
        // Members the code uses that the first commit does not declare.
        QtyBased,
        BodyWiseScheme,
        QtyBaseDiscount,
        FreeProduct,
        Discount,
        D,
        ComboProducts,
        CD,
        B
    }
}
