/*
 * Lists the kinds of thing a scheme or offer can be tied to, numbered from 1. Only Product,
 * ProductBrand and ProductCategory have set values and Description captions; every member after
 * them counts on by one, so Brand is 4 and Offer is 44.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Values start at 1, so zero never names a valid scheme target.
    /// </summary>
    public enum SchemeOffersPropertyTypes
    {
        [Description("Product")]
        Product = 1,
        [Description("Brand")]
        ProductBrand =2,
        [Description("Category")]
        ProductCategory= 3,
        /// <summary>
        /// Brand and Category are separate members from ProductBrand and ProductCategory: they hold
        /// 4 and 5, not 2 and 3.
        /// </summary>
        Brand,
        Category,
        Specific,
        Pro_rata,
        Manufacturer,
        Cum,
        Allproducts,
        AllCategories,
        Two,
        Three,
        SerialNoLevel,
        ProductWise,
        ProductLevel,
        One,
        Catgory,
        CategoryWise,
        BrandWise,
        BarcodeLevel,
        Internal,
        External,
        SpecificProdMultipleQty,
        Quantity,
        ProductBasedOffer,
        ProdCategory,
        EachprodNow3HasCode,
        CategoryBasedOffer,
        BrandBasedOffer,
        ItemwiseSchemeQtyBasedBaseQty,
        ItemwiseSchemeBillQty,
        AddtionalSellProducts,
        SchemeProductProptyId,
        TaxableProducts,
        ModelOffer,
        OneGetOne_Product,
        OneGetOne_Brand,
        BarcodeLevelPropertyType,
        LMRP,
        LabelLevelPropertyType,
        Qty,
        Scheme,
        Offer
    }
}
