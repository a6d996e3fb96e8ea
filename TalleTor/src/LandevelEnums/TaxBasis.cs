/*
 * Bases for tax calculation; Gross is 0 and so is the default.
 */
namespace TalleTor.LandevelEnums
{
    public enum TaxBasis
    {
        Gross,
        GrossMinusDiscount,
        Quantity,
        MRP
    }
}
