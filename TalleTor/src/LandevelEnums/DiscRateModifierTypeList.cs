namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The discount rate modifiers that VoucherHelper lists for the set-prices and transaction
    /// configuration screens (keyed by value, shown by Description). No member is declared: the
    /// list it feeds stays empty until the modifiers are known.
    /// </summary>
    public enum DiscRateModifierTypeList
    {
    }
}
