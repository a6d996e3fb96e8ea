namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The tab id of a voucher's ledger lines: 1 for charges and deductions lines, 2 for the
    /// payment lines, as the production job work voucher numbers them.
    /// </summary>
    public enum ChargesDeductionsType
    {
        ChargesDeductions = 1,
        Cash = 2
    }
}
