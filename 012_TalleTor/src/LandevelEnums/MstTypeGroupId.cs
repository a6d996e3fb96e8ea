namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Groups of account masters that a master list is filtered by; the code compares a type id
    /// against a member's integer value.
    /// </summary>
    public enum MstTypeGroupId
    {
        AccountsAndCashBankAcc = 1,
        BankODAssetsAccounts = 2,
        CashBankAcc = 3,
        ControlAccounts = 4,
        CustomerAccounts = 5,
        IncomesAccounts = 6,
        NonPartiesAccounts = 7,
        PurchaseAccounts = 8,
        SupplierAccounts = 9,
        TaxAccounts = 10
    }
}
