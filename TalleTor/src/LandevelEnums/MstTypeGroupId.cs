namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Groups of account masters that a master list is filtered by; the code compares a type id
    /// against a member's integer value. The numbers are the label TypeIds that the first
    /// commit's TransactionConfiguration.3 and .7 turn into the same group lists (3 non-parties,
    /// 4 tax, 5 parties with cash and bank, 6 cash and bank, 11 incomes, 22 customers, 23
    /// suppliers, 24 bank/OD/assets, 25 control, 26 purchase with inventory).
    /// </summary>
    public enum MstTypeGroupId
    {
        AccountsAndCashBankAcc = 5,
        BankODAssetsAccounts = 24,
        CashBankAcc = 6,
        ControlAccounts = 25,
        CustomerAccounts = 22,
        IncomesAccounts = 11,
        NonPartiesAccounts = 3,
        PurchaseAccounts = 26,
        SupplierAccounts = 23,
        TaxAccounts = 4
    }
}
