/*
 * Implicitly numbered, so Credit is 0 and is also the default value.
 */
namespace TalleTor.LandevelEnums
{
    public enum FinanceType
    {
        Credit,
        Debit,
        Both,
        None
    }
}
