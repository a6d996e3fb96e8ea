namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Account categories that a lookup column lists (its TypeId; 0 or less lists none); numbered
    /// from 1.
    /// </summary>
    public enum ProductMasterType
    {
        Cash = 1,
        Bank,
        CashBank,
        OD,
        Customer,
        Supplier,
        CustomerSupplier,
        CustomerSupplierWithCashBank,
        CustomerWithCashBank,
        SupplierWithCashBank,
        Purchase,
        Sale,
        Control,
        Inventory,
        AccountLedgers,
        AccountLedgersWithBankOD,
        NonParties,
        Tax,
        Others,
        OnlyPurchaseParties,
        OnlySalesParties,
        PurchaseWithInventory
    }
}
