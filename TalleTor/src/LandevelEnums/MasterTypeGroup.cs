/*
 * Account group kinds numbered 1 to 19 with Description text; 4 is skipped, so the enum has 18
 * members and no value 4.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum MasterTypeGroup
    {
        [Description("CashAccounts Group")]
        CashAccountsGroup = 1,
        [Description("BankODAssets Accounts Group")]
        BankODAssetsAccountsGroup = 2,
        [Description("CashBankAccounts Group")]
        CashBankAccountsGroup = 3,
        /// <summary>
        /// Because 4 is unused, CustomerAccountsGroup is 5, and casting 4 to this type yields a
        /// value that matches no member.
        /// </summary>
        [Description("CustomerAccounts Group")]
        CustomerAccountsGroup = 5,
        [Description("SupplierAccounts Group")]
        SupplierAccountsGroup = 6,
        [Description("Parties Group")]
        PartiesGroup = 7,
        /// <summary>
        /// From here through 10, the Description names a combined set, such as parties together
        /// with cash and bank accounts.
        /// </summary>
        [Description("PartiesGroupWithCashBank Accounts")]
        PartiesGroupWithCashBankAccounts = 8,
        [Description("CustomerAccounts With CashBankAccounts")]
        CustomerAccountsWithCashBankAccounts = 9,
        [Description("SupplierAccounts With CashBankAccounts")]
        SupplierAccountsWithCashBankAccounts = 10,
        [Description("PurchaseAccounts Group")]
        PurchaseAccountsGroup = 11,
        [Description("SalesAccounts Group")]
        SalesAccountsGroup = 12,
        [Description("ControlAccounts Group")]
        ControlAccountsGroup = 13,
        /// <summary>
        /// Values 14 to 17 likewise name sets joined or split by kind, such as purchase accounts
        /// with inventory or non-party accounts.
        /// </summary>
        [Description("PurchaseAccounts With InventoryGroup")]
        PurchaseAccountsWithInventoryGroup = 14,
        [Description("Accounts Group")]
        AccountsGroup = 15,
        [Description("Accounts With BankOD Group")]
        AccountsWithBankODGroup = 16,
        [Description("NonParties Accounts Group")]
        NonPartiesAccountsGroup = 17,
        [Description("Tax Accounts Group")]
        TaxAccountsGroup = 18,
        [Description("Incomes Accounts Group")]
        IncomesAccountsGroup = 19
    }
}
