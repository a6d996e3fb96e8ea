/*
 * Builds fixed lists of account type codes, each taken from a LandevelEnums.MstTypeId member and
 * turned into its integer value, so callers can test or filter an account's type against a named
 * group. The constructor fills every list once, and each instance gets its own lists because
 * nothing here is static. Four of the CashBank properties hold no list of their own: they return
 * the matching CashBankOD lists, so both names reach one object. The class also holds three
 * integer group-id constants, and the file defines TaxClassData, a plain holder of rates for one
 * tax type.
 */
using System;
using System.Collections.Generic;
using TalleTor;

namespace PrivoLia
{
    /// <summary>
    /// Each group property has a private setter but hands out the List itself, so a caller that
    /// adds or removes a code changes that group for every later reader of the same instance. Order
    /// inside a list follows the Add calls, and no list is checked for duplicates.
    /// </summary>
    public class MstTypeGroup
    {
        /// <summary>
        /// Its only member is Cash; CashBankODAccountsGroup, BankCashAccountsGroup and
        /// AccountsGroup also hold it.
        /// </summary>
        public List<int> CashAccountsGroup { get; private set; }
        /// <summary>
        /// Holds Bank, BankOD and also Incomes, so it is BankAndODAccountsGroup plus one code and
        /// the two are not interchangeable.
        /// </summary>
        public List<int> BankODAssetsAccountsGroup { get; private set; }

        /// <summary>
        /// Cash, Bank and BankOD in that order; CashBankAccountsGroup returns this same object
        /// rather than a copy.
        /// </summary>
        public List<int> CashBankODAccountsGroup { get; private set; }
        public List<int> CustomerAccountsGroup { get; private set; }
        public List<int> SupplierAccountsGroup { get; private set; }
        /// <summary>
        /// Customer and Supplier, the union of the two single-code groups above, built as its own
        /// list so that changing one of them leaves this one alone.
        /// </summary>
        public List<int> PartiesGroup { get; private set; }
        /// <summary>
        /// Customer, Supplier, Cash, Bank, BankOD: the PartiesGroup codes followed by the three
        /// CashBankODAccountsGroup codes.
        /// </summary>
        public List<int> PartiesGroupWithCashBankODAccounts { get; private set; }
        public List<int> CustomerAccountsWithCashBankODAccounts { get; private set; }
        public List<int> SupplierAccountsWithCashBankODAccounts { get; private set; }
        public List<int> PurchaseAccountsGroup { get; private set; }
        public List<int> SalesAccountsGroup { get; private set; }
        /// <summary>
        /// Holds 21 codes, the widest group here; it contains every code used by the other account
        /// groups and adds Capital, Assets, CostOfGoodsSold and Loss, but it does not hold Student,
        /// InvestigationCategory, Doctors or Consultant.
        /// </summary>
        public List<int> AccountsGroup { get; private set; }
        /// <summary>
        /// Holds 15 codes; against AccountsGroup it has no ControlAccounts, Capital, Assets,
        /// CostOfGoodsSold, Loss or Profit, and it adds BankOD last instead of third.
        /// </summary>
        public List<int> AccountsWithBankODGroup { get; private set; }
        /// <summary>
        /// Holds 13 codes: the first 15 codes of AccountsGroup without Customer and Supplier, so it
        /// also leaves out SelrodorPurchaseID, Capital, Assets, CostOfGoodsSold, Loss and Profit.
        /// </summary>
        public List<int> NonPartiesAccountsGroup { get; private set; }
        public List<int> ControlAccountsGroup { get; private set; }
        /// <summary>
        /// Holds 9 codes: NonPartiesAccountsGroup without Cash, Bank, BankOD and ControlAccounts.
        /// </summary>
        public List<int> TaxAccountsGroup { get; private set; }
        /// <summary>
        /// Holds Taxes, Liabilities and Sales; neither the Incomes code nor the Income code is a
        /// member.
        /// </summary>
        public List<int> IncomesAccountsGroup { get; private set; }

        /// <summary>
        /// This group is the Purchase code plus SelrodorPurchaseID. PurchaseAccountsGroup holds
        /// only the Purchase code.
        /// </summary>
        public List<int> PurchaseAccountsWithInventoryGroup { get; private set; }

        /// <summary>
        /// StudentsGroup, InvestigationsGroup and DoctorsGroup hold codes found in no other group
        /// here, AccountsGroup included.
        /// </summary>
        public List<int> StudentsGroup { get; private set; }
        public List<int> InvestigationsGroup { get; private set; }
        /// <summary>
        /// Holds ControlAccounts and Profit; Loss is in AccountsGroup but not in this group.
        /// </summary>
        public List<int> ProfitAndLossGroup { get; private set; }
        /// <summary>
        /// Holds Cash then Bank, without BankOD, so it is CashBankODAccountsGroup minus its last
        /// code.
        /// </summary>
        public List<int> BankCashAccountsGroup { get; private set; }
        public List<int> DoctorsGroup { get; private set; }
        // The MstTypeGroups rows that 025's DefaultValuesInsertion writes give these groups the
        // same members as the ...CashBankOD... lists (Cash, Bank and BankOD).
        public List<int> CashBankAccountsGroup { get { return CashBankODAccountsGroup; } }
        public List<int> PartiesGroupWithCashBankAccounts { get { return PartiesGroupWithCashBankODAccounts; } }
        public List<int> CustomerAccountsWithCashBankAccounts { get { return CustomerAccountsWithCashBankODAccounts; } }
        public List<int> SupplierAccountsWithCashBankAccounts { get { return SupplierAccountsWithCashBankODAccounts; } }
        /// <summary>
        /// Holds Bank and BankOD, the part of CashBankODAccountsGroup that is left when Cash is
        /// taken out.
        /// </summary>
        public List<int> BankAndODAccountsGroup { get; private set; }

        /// <summary>
        /// Every group setter is private, so this constructor is the only place a group gets
        /// assigned, and the alias getters above return null unless the CashBankOD lists they read
        /// are set here.
        /// </summary>
        public MstTypeGroup()
        {
            //cash Account
            CashAccountsGroup = new List<int>();
            // Convert.ToInt32 on an enum member gives its numeric value, and that number is what
            // every group stores and is compared by.
            CashAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Cash));

            //Bank OD Assets Account
            BankODAssetsAccountsGroup = new List<int>();
            BankODAssetsAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Bank));
            BankODAssetsAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.BankOD));
            BankODAssetsAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Incomes));

            //Bank , BankOD Account
            BankAndODAccountsGroup = new List<int>();
            BankAndODAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Bank));
            BankAndODAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.BankOD));

            //Cash , Bank , BankOD Account
            CashBankODAccountsGroup = new List<int>();
            // CashBankAccountsGroup and its three sibling aliases read these CashBankOD lists, so
            // removing a code here also removes it from the alias names.
            CashBankODAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Cash));
            CashBankODAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Bank));
            CashBankODAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.BankOD));

            //Bank,Cash
            BankCashAccountsGroup = new List<int>();
            BankCashAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Cash));
            BankCashAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Bank));

            //Customer Account
            CustomerAccountsGroup = new List<int>();
            CustomerAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Customer));

            //Supplier Account
            SupplierAccountsGroup = new List<int>();
            SupplierAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Supplier));

            //Parties Account
            PartiesGroup = new List<int>();
            PartiesGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Customer));
            PartiesGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Supplier));

            //Parties & Cash + Bank Account
            PartiesGroupWithCashBankODAccounts = new List<int>();
            // The parties come first and the cash and bank codes after, the same order as
            // PartiesGroup followed by CashBankODAccountsGroup.
            PartiesGroupWithCashBankODAccounts.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Customer));
            PartiesGroupWithCashBankODAccounts.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Supplier));
            PartiesGroupWithCashBankODAccounts.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Cash));
            PartiesGroupWithCashBankODAccounts.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Bank));
            PartiesGroupWithCashBankODAccounts.Add(Convert.ToInt32(LandevelEnums.MstTypeId.BankOD));

            //Customer Accounts with Cash + Bank Account
            CustomerAccountsWithCashBankODAccounts = new List<int>();
            CustomerAccountsWithCashBankODAccounts.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Customer));
            CustomerAccountsWithCashBankODAccounts.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Cash));
            CustomerAccountsWithCashBankODAccounts.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Bank));
            CustomerAccountsWithCashBankODAccounts.Add(Convert.ToInt32(LandevelEnums.MstTypeId.BankOD));

            //Supplier Accounts with Cash + Bank Account
            SupplierAccountsWithCashBankODAccounts = new List<int>();
            SupplierAccountsWithCashBankODAccounts.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Supplier));
            SupplierAccountsWithCashBankODAccounts.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Cash));
            SupplierAccountsWithCashBankODAccounts.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Bank));
            SupplierAccountsWithCashBankODAccounts.Add(Convert.ToInt32(LandevelEnums.MstTypeId.BankOD));

            //Purchase A/c
            PurchaseAccountsGroup = new List<int>();
            PurchaseAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Purchase));

            //Sales A/c
            SalesAccountsGroup = new List<int>();
            SalesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Sales));

            //Control A/c
            ControlAccountsGroup = new List<int>();
            // The Clearing and ControlAccounts codes make up this group; ControlAccounts also
            // appears in ProfitAndLossGroup, while Clearing does not.
            ControlAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Clearing));
            ControlAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.ControlAccounts));

            //Purchase A/c with inventory
            PurchaseAccountsWithInventoryGroup = new List<int>();
            // Same first code as PurchaseAccountsGroup, but a separate list, so editing one group
            // leaves the other unchanged.
            PurchaseAccountsWithInventoryGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Purchase));
            // SelrodorPurchaseID is the only code that separates this group from the plain
            // purchase group.
            PurchaseAccountsWithInventoryGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.SelrodorPurchaseID));
            //All Accounts
            AccountsGroup = new List<int>();
            // Order is Cash, Bank, BankOD, then the parties, then the trading and ledger types;
            // any code that indexes into this list instead of searching it would depend on this
            // order.
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Cash));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Bank));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.BankOD));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Customer));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Supplier));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Purchase));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Sales));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Clearing));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.ControlAccounts));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Expenses));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Incomes));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Taxes));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Liabilities));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Income));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.TankUsageFuel));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Capital));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Assets));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.SelrodorPurchaseID));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.CostOfGoodsSold));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Loss));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Profit));

            //All Accounts
            AccountsWithBankODGroup = new List<int>();
            AccountsWithBankODGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Cash));
            AccountsWithBankODGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Bank));
            AccountsWithBankODGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Customer));
            AccountsWithBankODGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Supplier));
            AccountsWithBankODGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Purchase));
            AccountsWithBankODGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Sales));
            AccountsWithBankODGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Clearing));
            AccountsWithBankODGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Expenses));
            AccountsWithBankODGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Incomes));
            AccountsWithBankODGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Taxes));
            AccountsWithBankODGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Liabilities));
            AccountsWithBankODGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Income));
            AccountsWithBankODGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.TankUsageFuel));
            AccountsWithBankODGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.SelrodorPurchaseID));
            // BankOD is appended after every other code here, unlike in AccountsGroup where it
            // comes third.
            AccountsWithBankODGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.BankOD));

            //Non Aprties Account
            NonPartiesAccountsGroup = new List<int>();
            // Same first codes as AccountsGroup with Customer and Supplier skipped, stopping at
            // TankUsageFuel.
            NonPartiesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Cash));
            NonPartiesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Bank));
            NonPartiesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.BankOD));
            NonPartiesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Purchase));
            NonPartiesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Sales));
            NonPartiesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Clearing));
            NonPartiesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.ControlAccounts));
            NonPartiesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Expenses));
            NonPartiesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Incomes));
            NonPartiesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Taxes));
            NonPartiesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Liabilities));
            NonPartiesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Income));
            NonPartiesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.TankUsageFuel));


            //Tax A/c
            TaxAccountsGroup = new List<int>();
            TaxAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Purchase));
            TaxAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Sales));
            TaxAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Clearing));
            TaxAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Expenses));
            TaxAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Incomes));
            TaxAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Taxes));
            TaxAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Liabilities));
            TaxAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Income));
            TaxAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.TankUsageFuel));

            //Incomes A/c
            IncomesAccountsGroup = new List<int>();
            // Sales is the only code this group shares with the trading groups; Taxes and
            // Liabilities also sit in TaxAccountsGroup.
            IncomesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Taxes));
            IncomesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Liabilities));
            IncomesAccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Sales));

            //Student A/c
            StudentsGroup = new List<int>();
            StudentsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Student));

            //Investigation A/c
            InvestigationsGroup = new List<int>();
            InvestigationsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.InvestigationCategory));

            //Doctors/Consultants
            DoctorsGroup = new List<int>();
            // Two codes, Doctors then Consultant, so a consultant account matches this group as
            // well as a doctor account.
            DoctorsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Doctors));
            DoctorsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Consultant));


            //Profit & Loss A/c
            ProfitAndLossGroup = new List<int>();
            // ControlAccounts is listed before Profit; Loss is left out of this group.
            ProfitAndLossGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.ControlAccounts));
            ProfitAndLossGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Profit));
        }


        // Group ids named by the screens' labels, the number in each name being the id (the fee
        // collection screen sets the cash and card account label to 6 as a number).
        public const int __1__Ledgers_PenaltyAccount = 1;
        /// <summary>
        /// Being const, each value is copied into every calling assembly at compile time, so
        /// changing one needs those callers rebuilt to see it.
        /// </summary>
        public const int __6__Combo_Cash_Bank_OD_Acc = 6;
        /// <summary>
        /// Eleven is the id carried in the name, matching the pattern of the two constants above.
        /// </summary>
        public const int __11__Only_IncomesAccounts = 11;
    }
    /// <summary>
    /// Plain data holder for one tax type: an id, five decimal rates that each start at zero, and a
    /// CommonMstData made along with the object.
    /// </summary>
    public class TaxClassData
    {
        /// <summary>
        /// The initialiser creates a CommonMstData with each TaxClassData, so BaseData is not null
        /// unless a caller sets it to null.
        /// </summary>
        public PrivoLia.CommonMstData BaseData { get; set; } = new PrivoLia.CommonMstData();
        /// <summary>
        /// A public field rather than a property, left at 0 until a caller sets it.
        /// </summary>
        public int TaxTypeId;
        /// <summary>
        /// These initialisers give the same value as decimal's default, so a new instance reads 0
        /// for every rate until it is set.
        /// </summary>
        public decimal STRate = 0;
        public decimal EdCessRate = 0;
        public decimal SHEdCessRate = 0;
        public decimal VATRate = 0;
        public decimal CSTRate = 0;
    }
}
