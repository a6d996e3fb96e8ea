namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Account categories that a lookup column lists (its TypeId; 0 or less lists none). Where the
    /// code gives a label TypeId for the same group list (TransactionConfiguration.3 and
    /// .7: 1 accounts, 2 parties, 3 non-parties, 4 tax, 5 parties with cash and bank, 6 cash and
    /// bank, 11 incomes, 22 customers, 23 suppliers, 24 bank/OD, 25 control, 26 purchase with
    /// inventory) the member takes it; the others keep their place in order, and those whose
    /// place another member now holds take 27 to 31, numbers no label TypeId uses.
    /// </summary>
    public enum ProductMasterType
    {
        Cash = 27,
        Bank = 24,
        CashBank = 6,
        OD = 28,
        Customer = 29,
        Supplier = 30,
        CustomerSupplier = 2,
        CustomerSupplierWithCashBank = 5,
        CustomerWithCashBank = 22,
        SupplierWithCashBank = 23,
        Purchase = 31,
        Sale = 12,
        Control = 25,
        Inventory = 14,
        AccountLedgers = 1,
        AccountLedgersWithBankOD = 16,
        NonParties = 3,
        Tax = 4,
        Others = 11,
        OnlyPurchaseParties = 20,
        OnlySalesParties = 21,
        PurchaseWithInventory = 26
    }
}
