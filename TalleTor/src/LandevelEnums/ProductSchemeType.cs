namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The scheme type of a free-product scheme (the SchemeType attribute of the scheme): only the
    /// member the code names, numbered from 1; it may not match the stored id.
    /// </summary>
    public enum ProductSchemeType
    {
        Product = 1
    }
}
