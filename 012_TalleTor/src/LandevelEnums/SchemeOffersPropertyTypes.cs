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
        ProductCategory= 3
    }
}
