/*
 * Kinds of scheme and offer. The first seven have fixed values 1 to 7 and display text through
 * Description, so zero is not a named member.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum SchemeOffersTypes
    {      
        /// <summary>
        /// Values 1 to 7 are set explicitly, so reordering these lines leaves their numbers
        /// unchanged.
        /// </summary>
        [Description("Qty")]
        NormalQtyScheme =1,
        [Description("Discount")]
        NormalDiscountScheme=2,
        [Description("Combo Scheme")]
        ComboScheme=3,
        [Description("Bill Scheme")]
        BillScheme=4,
        [Description("Qty Base Discount")]
        NormalQtyBaseScheme=5,
        [Description("Least MRP Discount")]
        NormalLMRPDiscountScheme = 6,
        [Description("Fixed Rate")]
        NormalFixedRateDiscountScheme = 7,
        /// <summary>
        /// Numbering continues from the fixed block, so Discount is 8, QtyBaseDiscount is 9, and so
        /// on up to Quantity at 41. Inserting or reordering a member shifts every value after it.
        /// </summary>
        Discount,
        QtyBaseDiscount,
        QTy,
        NormalSchemeDiscount,
        NormalScheme,
        FixedRate,
        QunatityBasedDiscount,
        QtyWise,
        QtyBaseWise,
        NormalSchemeQtyBaseDiscount,
        NormalSchemeLMRPDiscount,
        NormalSchemeFixedRate,
        MRPAbove,
        LeastMRPDiscount,
        LMRPWise,
        FixedRateWise,
        DiscountWise,
        Combo,
        BuyXAndGetYscheme,
        BuyWithAccessAndFP,
        BuyAndGetQty,
        BillWise,
        BillDiscount,
        BillwiseSales_Offer,
        ComboSchemes,
        FRD,
        LMRPD,
        NormalSchemes_Discount,
        NormalSchemes_FR,
        NormalSchemes_LMRP,
        NormalSchemes_Qty,
        NormalSchemes_QtyBase,
        QtyBase,
        Quantity
    }
}
