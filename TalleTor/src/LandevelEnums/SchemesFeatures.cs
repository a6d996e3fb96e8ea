namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Attribute names of a scheme's XML elements (the product or brand the scheme covers, whether
    /// it takes every product, and its discount); only the names are read.
    /// </summary>
    public enum SchemesFeatures
    {
        ProductId,
        BrandId,
        SelectAll,
        Discount
    }
}
