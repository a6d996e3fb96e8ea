/*
 * Lists tax regimes as enum numbers. The members with a Description caption, from None to
 * LevyAndVAT, end at 15. Every member after them counts on by one from there, so the uncaptioned
 * names run from 16 to 77.
 */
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
        LevyAndVAT = 15,
        /// <summary>
        /// Cess is 16 because it follows LevyAndVAT. Inserting a member anywhere above shifts the
        /// number of every member below it.
        /// </summary>
        Cess,
        /// <summary>
        /// Vat differs from VAT only in letter case but holds 17, not 1, so the two never compare
        /// equal.
        /// </summary>
        Vat,
        UtTax,
        TNTaxMAT,
        TNTax,
        NoTax,
        Vat_InclusiveCess,
        VAT_5,
        VATLocalPreviousCST15,
        VATLocalCurrentCST15,
        SOFTECH,
        InclusiveVat_Cess,
        IGSTWITHTAX,
        GSTNonAdmitted,
        ExciseCess,
        Excise,
        Composition,
        Cess_CENVAT,
        CentralisedSalesTax,
        CST_CENVAT,
        WHTVAT,
        Value_Added_Tax,
        VCess,
        VAT_UAE,
        VAT_SA,
        VAT_LEVEL_2_IN,
        VAT_LEVEL_2_3_IN,
        TaxInclusive,
        TaxExclusive,
        TLC,
        TDS,
        SwatchBharatTax,
        StWithCess,
        ServiceTax,
        SemiConverterCVD,
        SalesCess,
        SEZ,
        Regular,
        OutputIGST,
        NonTDS,
        KrishiKalyanTax,
        IntegratedTax,
        InputIGST,
        IGSTImport,
        IGSTExport,
        GSTWithCompositionNotLiableForTax,
        GSTWithCompositionLiableForTax,
        GSTIntra,
        GSTInter,
        GSTIN,
        FullConverterCVD,
        Exempted,
        CustomDuty,
        Consignment_Returnable,
        Consignment,
        CessRate,
        CessAmount,
        Central_Sales_Tax,
        CenVAT,
        CGST_SGST_UTGST,
        BCess,
        APVAT
    }
}
