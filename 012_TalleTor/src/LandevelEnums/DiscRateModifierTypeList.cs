namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The discount rate modifiers that VoucherHelper lists for the set-prices and transaction
    /// configuration screens (keyed by value, shown by Description). The first commit names no
    /// member of it anywhere, so none is declared here: the list it feeds stays empty until the
    /// modifiers are known.
    /// </summary>
    public enum DiscRateModifierTypeList
    {
    }
}
