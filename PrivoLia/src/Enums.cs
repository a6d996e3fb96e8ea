/*
 * Declares the enumerations for tax kinds, state codes, service and scheme kinds, stock valuation,
 * tax basis, task targets and grid column kinds. Many members carry a System.ComponentModel
 * Description attribute, whose text can be read by reflection in place of the member name. Members
 * without one have only their name. Where explicit values stop, later members count on by one from
 * the last explicit value. Their numbers therefore follow their position, so inserting or
 * reordering members changes the number of every implicit member after them.
 */
using System;
using System.Web;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;

namespace PrivoLia
{
    /// <summary>
    /// The explicit values jump from 2 to 12, so an integer from 3 to 11 casts to TaxType without
    /// error but matches no named member.
    /// </summary>
    public enum TaxType
    {
        [Description("None")]
        None = 0,
        [Description("VAT")]
        VAT = 1,
        [Description("CST")]
        CST = 2,
        [Description("GST")]
        GST = 12,
        [Description("IGST")]
        IGST = 13,
        [Description("VAT + WHT")]
        VATAndWHT = 14,
        /// <summary>
        /// Implicit numbering resumes after VATAndWHT = 14, so this member is 15 and the next is
        /// 16. The count runs on to Cst = 65, Cess = 66 and BasedOnState = 67. None of these
        /// members has a Description.
        /// </summary>
        CST_10_P_D2DIV_1_AT_L5_E_D2DIV_2YEARSAC,
        CST_10_P_D2DIV_1,
        Integrated,
        CentralTax_PlusState,
        SCESS,
        GST_IGST,
        GST_CGST_SGST,
        EduCess,
        CGSTSGST,
        CGST,
        CESS,
        AddnlEduCess,
        Zero_Rated_Sales,
        ValueAddedTax,
        VAT_WHT,
        VATWithCessWithST,
        VATWithCess,
        VATCessOnVAT,
        TaxOnVAT,
        TaxOnNVAT,
        TaxIncludingCess,
        TaxExcludingCess,
        TaxCumCST,
        TaxCum,
        TaxCreditForSalesRt,
        TaxCreditForSales,
        SpecialEconomicZone,
        SaleExclusiveCess,
        SGST,
        ReverseCharge,
        RegularTax,
        MRPMRP,
        MRPCSDRMRP,
        Local_Sales,
        LocalSales_GST,
        LocalPurchase_GST,
        LST,
        InclusiveCess,
        IncludingTax,
        GoodsAndServiceTaxIntra,
        GoodsAndServiceTaxInter,
        GST_VAT,
        GST_CST,
        Forward,
        Foreign_Sales,
        FW_Vat,
        Exempted_Sales,
        ExemptedStates,
        EXCISEPERFECT,
        EXCISE,
        Cst,
        Cess,
        BasedOnState
    }

    /// <summary>
    /// Each value equals the two-digit prefix of its Description, for example Maharashtra = 27 with
    /// "27-Maharashtra". Nothing is assigned 0, 28 or 38 to 96, so casting 28 gives an unnamed
    /// value, and default(State) names no state.
    /// </summary>
    public enum State
    {
        [Description("01-Jammu & Kashmir")]
        JammuAndKashmir = 1,
        [Description("02-Himachal Pradesh")]
        HimachalPradesh = 2,
        [Description("03-Punjab")]
        Punjab = 3,
        [Description("04-Chandigarh")]
        Chandigarh = 4,
        [Description("05-Uttarakhand")]
        Uttarakhand = 5,
        [Description("06-Haryana")]
        Haryana = 6,
        [Description("07-Delhi")]
        Delhi = 7,
        [Description("08-Rajasthan")]
        Rajasthan = 8,
        [Description("09-Uttar Pradesh")]
        UttarPradesh = 9,
        [Description("10-Bihar")]
        Bihar = 10,
        [Description("11-Sikkim")]
        Sikkim = 11,
        [Description("12-Arunachal Pradesh")]
        ArunachalPradesh = 12,
        [Description("13-Nagaland")]
        Nagaland = 13,
        [Description("14-Manipur")]
        Manipur = 14,
        [Description("15-Mizoram")]
        Mizoram = 15,
        [Description("16-Tripura")]
        Tripura = 16,
        [Description("17-Meghalaya")]
        Meghalaya = 17,
        [Description("18-Assam")]
        Assam = 18,
        [Description("19-West Bengal")]
        WestBengal = 19,
        [Description("20-Jharkhand")]
        Jharkhand = 20,
        [Description("21-Odisha")]
        Odisha = 21,
        [Description("22-Chhattisgarh")]
        Chhattisgarh = 22,
        [Description("23-Madhya Pradesh")]
        MadhyaPradesh = 23,
        [Description("24-Gujarat")]
        Gujarat = 24,
        [Description("25-Daman & Diu")]
        DamanAndDiu = 25,
        [Description("26-Dadra & Nagar Haveli")]
        DadraAndNagarHaveli = 26,
        [Description("27-Maharashtra")]
        Maharashtra = 27,
        [Description("29-Karnataka")]
        Karnataka = 29,
        [Description("30-Goa")]
        Goa = 30,
        [Description("31-Lakshdweep")]
        Lakshdweep = 31,
        [Description("32-Kerala")]
        Kerala = 32,
        [Description("33-Tamil Nadu")]
        TamilNadu = 33,
        [Description("34-Pondicherry")]
        Pondicherry = 34,
        [Description("35-Andaman & Nicobar Islands")]
        AndamanAndNicobarIslands = 35,
        [Description("36-Telangana")]
        Telangana = 36,
        [Description("37-Andhra Pradesh")]
        AndhraPradesh = 37,
        [Description("97-Other Territory")]
        OtherTerritory = 97,
    }

    /// <summary>
    /// Numbering starts at 1, so default(ServiceType), which is 0, names no member. The same holds
    /// for StkValuationMethod, SchemeType, SchemeOffersTypes, SchemeOffersPropertyTypes and
    /// TaskTypes.
    /// </summary>
    public enum ServiceType
    {
        [Description("Free")]
        Free = 1,
        [Description("Paid")]
        Paid = 2,
        [Description("Accidental")]
        Accidental = 3,
    }

    public enum StkValuationMethod
    {
        [Description("Wt Avg Method")]
        WtAvgMethod = 1,
        [Description("FIFO Method")]
        FIFOMethod = 2,
    }

    public enum SchemeType
    {
        [Description("Qty Based Scheme")]
        QtyBasedScheme = 1,
        [Description("Value Based Scheme")]
        ValueBasedScheme = 2,
        /// <summary>
        /// Implicit numbering after ValueBasedScheme = 2 gives QtyBased the value 3 and
        /// BodyWiseScheme the value 4. Neither has a Description.
        /// </summary>
        QtyBased,
        BodyWiseScheme
    }

    public enum SchemeOffersTypes
    {
        [Description("Qty")]
        NormalQtyScheme = 1,
        [Description("Discount")]
        NormalDiscountScheme = 2,
        [Description("Combo Scheme")]
        ComboScheme = 3,
        [Description("Bill Scheme")]
        BillScheme = 4,
        [Description("Qty Base Discount")]
        NormalQtyBaseScheme = 5,
        [Description("Least MRP Discount")]
        NormalLMRPDiscountScheme = 6,
        [Description("Fixed Rate")]
        NormalFixedRateDiscountScheme = 7,
        /// <summary>
        /// These continue from NormalFixedRateDiscountScheme = 7 and take 8 to 12. ComboSchemes (8)
        /// and BillSchemes (12) are distinct values from ComboScheme = 3 and BillScheme = 4 despite
        /// the similar names.
        /// </summary>
        ComboSchemes,
        NormalShemesLMRP,
        NormalSchemesFixedRate,
        NormalQtyBaseDiscount,
        BillSchemes
    }

    public enum SchemeOffersPropertyTypes
    {
        [Description("Product")]
        Product = 1,
        [Description("Brand")]
        ProductBrand = 2,
        [Description("Category")]
        ProductCategory = 3,
        /// <summary>
        /// These take 4 to 11 after ProductCategory = 3. Category is 4, which differs from
        /// ProductCategory, and Brand is 5, which differs from ProductBrand = 2.
        /// </summary>
        Category,
        Brand,
        OnqtyProductWise,
        OnqtyCategoryWise,
        OnqtyBrandWise,
        ProductWise,
        CategoryWise,
        BrandWise
    }

    /// <summary>
    /// Numbering starts at 0, so default(TaxBasis) is Gross. No member has a Description.
    /// </summary>
    public enum TaxBasis
    {
        Gross = 0,
        GrossMinusDiscount = 1,
        Quantity = 2,
        MRP = 3,
    }

    /// <summary>
    /// Values run from 1 to 10 without gaps, and each member has a Description.
    /// </summary>
    public enum TaskTypes
    {
        [Description("Sales Value")]
        SalesValue = 1,
        [Description("Sales Quantity")]
        SalesQuantity = 2,
        [Description("Number Of Customers")]
        NumberOfCustomers = 3,
        [Description("Average Sales Per Invoice")]
        AverageSalesPerInvoice = 4,
        [Description("Collection Vs Sales")]
        CollectionVsSales = 5,
        [Description("Outstanding Vs Sales")]
        OutstandingVsSales = 6,
        [Description("Average Score Per Shop")]
        AverageScorePerShop = 7,
        [Description("Number Of Shop Visits")]
        NumberOfShopVisits = 8,
        [Description("Shop Performace")]
        ShopPerformace = 9,
        [Description("Manual")]
        Manual = 10,
    }

    /// <summary>
    /// With no explicit values, String is 0 and the default, Rate is 1 and Amount is 2.
    /// </summary>
    public enum TransDataGridColumnType
    {
        String,
        Rate,
        Amount
    }
}
