/*
 * Builds fixed sets of integer type ids from the MstTypeId enum, each held as a List<int> and
 * filled once in the constructor, for callers to check a type id against a whole category at once.
 * Every instance creates its own lists, and each list keeps the order its ids were added in. Many
 * sets are unions or subsets of others, so a type added to one category may also have to be added
 * by hand to the related lists. A single constant at the end names one product type taken from a
 * different enum namespace than the one the lists use.
 */
using System;
using System.Collections.Generic;
using TalleTor.FusilEnums;
namespace TalleTor
{

    public class MstTypeGroup
    {
        /// <summary>
        /// Setters are private, so only the constructor assigns each list, but the List&lt;int&gt;
        /// itself is handed out, so a caller's Add or Remove changes the contents every later
        /// reader of the same instance sees.
        /// </summary>
        public List<int> CashAccountsGroup { get; private set; }
        public List<int> BankODAssetsAccountsGroup { get; private set; }
        public List<int> CashBankODAccountsGroup { get; private set; }
        public List<int> CustomerAccountsGroup { get; private set; }
        public List<int> SupplierAccountsGroup { get; private set; }
        public List<int> PartiesGroup { get; private set; }
        public List<int> PartiesGroupWithCashBankODAccounts { get; private set; }
        public List<int> CustomerAccountsWithCashBankODAccounts { get; private set; }
        public List<int> SupplierAccountsWithCashBankODAccounts { get; private set; }
        public List<int> PurchaseAccountsGroup { get; private set; }
        public List<int> SalesAccountsGroup { get; private set; }
        public List<int> AccountsGroup { get; private set; }
        public List<int> AccountsWithBankODGroup { get; private set; }
        public List<int> NonPartiesAccountsGroup { get; private set; }
        public List<int> ControlAccountsGroup { get; private set; }
        public List<int> TaxAccountsGroup { get; private set; }
        public List<int> IncomesAccountsGroup { get; private set; }
        public List<int> PurchaseAccountsWithInventoryGroup { get; private set; }
        public List<int> StudentsGroup { get; private set; }
        public List<int> InvestigationsGroup { get; private set; }
        public List<int> ProfitAndLossGroup { get; private set; }
        public List<int> BankCashAccountsGroup { get; private set; }
        public List<int> DoctorsGroup { get; private set; }
        /// <summary>
        /// Each block creates a new list and adds enum members, so no list object is shared between
        /// properties, and an id that belongs to several groups is stored once in each of them.
        /// </summary>
        public MstTypeGroup()
        {
            // Convert.ToInt32 on an enum member yields its underlying integer value, so these
            // lists hold plain numbers; an enum value must be converted the same way before it is
            // compared against them.
            this.CashAccountsGroup = new List<int>();
            this.CashAccountsGroup.Add(Convert.ToInt32(MstTypeId.CashAccounts));

            // BankAccounts, BankODAccounts and Assets, three entries; CashAccounts is not among
            // them, unlike in CashBankODAccountsGroup below.
            this.BankODAssetsAccountsGroup = new List<int>();
            this.BankODAssetsAccountsGroup.Add(Convert.ToInt32(MstTypeId.BankAccounts));
            this.BankODAssetsAccountsGroup.Add(Convert.ToInt32(MstTypeId.BankODAccounts));
            this.BankODAssetsAccountsGroup.Add(Convert.ToInt32(MstTypeId.Assets));

            // CashAccounts, BankAccounts and BankODAccounts; this same triple is repeated in the
            // groups below that carry CashBankOD in their names.
            this.CashBankODAccountsGroup = new List<int>();
            this.CashBankODAccountsGroup.Add(Convert.ToInt32(MstTypeId.CashAccounts));
            this.CashBankODAccountsGroup.Add(Convert.ToInt32(MstTypeId.BankAccounts));
            this.CashBankODAccountsGroup.Add(Convert.ToInt32(MstTypeId.BankODAccounts));

            // Same as CashBankODAccountsGroup without BankODAccounts: two entries, with cash
            // first.
            this.BankCashAccountsGroup = new List<int>();
            this.BankCashAccountsGroup.Add(Convert.ToInt32(MstTypeId.CashAccounts));
            this.BankCashAccountsGroup.Add(Convert.ToInt32(MstTypeId.BankAccounts));

            this.CustomerAccountsGroup = new List<int>();
            this.CustomerAccountsGroup.Add(Convert.ToInt32(MstTypeId.CustomerAccounts));

            this.SupplierAccountsGroup = new List<int>();
            this.SupplierAccountsGroup.Add(Convert.ToInt32(MstTypeId.SupplierAccounts));

            // Customer and supplier ids only; several groups below combine this pair with the cash
            // and bank ids.
            this.PartiesGroup = new List<int>();
            this.PartiesGroup.Add(Convert.ToInt32(MstTypeId.CustomerAccounts));
            this.PartiesGroup.Add(Convert.ToInt32(MstTypeId.SupplierAccounts));

            // Union of PartiesGroup and CashBankODAccountsGroup, five ids, with the parties first.
            this.PartiesGroupWithCashBankODAccounts = new List<int>();
            this.PartiesGroupWithCashBankODAccounts.Add(Convert.ToInt32(MstTypeId.CustomerAccounts));
            this.PartiesGroupWithCashBankODAccounts.Add(Convert.ToInt32(MstTypeId.SupplierAccounts));
            this.PartiesGroupWithCashBankODAccounts.Add(Convert.ToInt32(MstTypeId.CashAccounts));
            this.PartiesGroupWithCashBankODAccounts.Add(Convert.ToInt32(MstTypeId.BankAccounts));
            this.PartiesGroupWithCashBankODAccounts.Add(Convert.ToInt32(MstTypeId.BankODAccounts));

            // One party type followed by the three cash and bank ids; the supplier group below
            // mirrors it, and both must stay in step with CashBankODAccountsGroup if that triple
            // changes.
            this.CustomerAccountsWithCashBankODAccounts = new List<int>();
            this.CustomerAccountsWithCashBankODAccounts.Add(Convert.ToInt32(MstTypeId.CustomerAccounts));
            this.CustomerAccountsWithCashBankODAccounts.Add(Convert.ToInt32(MstTypeId.CashAccounts));
            this.CustomerAccountsWithCashBankODAccounts.Add(Convert.ToInt32(MstTypeId.BankAccounts));
            this.CustomerAccountsWithCashBankODAccounts.Add(Convert.ToInt32(MstTypeId.BankODAccounts));

            this.SupplierAccountsWithCashBankODAccounts = new List<int>();
            this.SupplierAccountsWithCashBankODAccounts.Add(Convert.ToInt32(MstTypeId.SupplierAccounts));
            this.SupplierAccountsWithCashBankODAccounts.Add(Convert.ToInt32(MstTypeId.CashAccounts));
            this.SupplierAccountsWithCashBankODAccounts.Add(Convert.ToInt32(MstTypeId.BankAccounts));
            this.SupplierAccountsWithCashBankODAccounts.Add(Convert.ToInt32(MstTypeId.BankODAccounts));


            this.PurchaseAccountsGroup = new List<int>();
            this.PurchaseAccountsGroup.Add(Convert.ToInt32(MstTypeId.PurchaseAccounts));

            this.SalesAccountsGroup = new List<int>();
            this.SalesAccountsGroup.Add(Convert.ToInt32(MstTypeId.SalesAccounts));

            // SuspenseAccounts and ControlAccounts; ControlAccounts also appears in
            // ProfitAndLossGroup at the end.
            this.ControlAccountsGroup = new List<int>();
            this.ControlAccountsGroup.Add(Convert.ToInt32(MstTypeId.SuspenseAccounts));
            this.ControlAccountsGroup.Add(Convert.ToInt32(MstTypeId.ControlAccounts));


            // PurchaseAccounts plus StockAccounts, so a check against this list also accepts stock
            // type ids, which PurchaseAccountsGroup alone rejects.
            this.PurchaseAccountsWithInventoryGroup = new List<int>();
            this.PurchaseAccountsWithInventoryGroup.Add(Convert.ToInt32(MstTypeId.PurchaseAccounts));
            this.PurchaseAccountsWithInventoryGroup.Add(Convert.ToInt32(MstTypeId.StockAccounts));

            // Widest account set, 21 ids: the first fifteen run cash, bank, BankOD, customer,
            // supplier, then the same order as NonPartiesAccountsGroup from PurchaseAccounts on,
            // followed by the six opening, closing, stock and appropriation types.
            this.AccountsGroup = new List<int>();
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.CashAccounts));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.BankAccounts));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.BankODAccounts));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.CustomerAccounts));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.SupplierAccounts));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.PurchaseAccounts));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.SalesAccounts));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.SuspenseAccounts));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.ControlAccounts));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.Liabilities));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.Assets));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.Incomes));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.OtherIncomes));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.Expenses));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.OtherExpenses));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.OpeningStockAssets));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.ClosingStockAssets));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.StockAccounts));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.OpeningStockTrading));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.ClosingStockTrading));
            this.AccountsGroup.Add(Convert.ToInt32(MstTypeId.ProfitandLossAppropriation));

            // Fifteen ids: AccountsGroup's first fifteen minus ControlAccounts, plus
            // StockAccounts, with BankODAccounts moved to the end; the opening, closing and
            // appropriation types are left out. The order matters only to callers that iterate the
            // list.
            this.AccountsWithBankODGroup = new List<int>();
            this.AccountsWithBankODGroup.Add(Convert.ToInt32(MstTypeId.CashAccounts));
            this.AccountsWithBankODGroup.Add(Convert.ToInt32(MstTypeId.BankAccounts));
            this.AccountsWithBankODGroup.Add(Convert.ToInt32(MstTypeId.CustomerAccounts));
            this.AccountsWithBankODGroup.Add(Convert.ToInt32(MstTypeId.SupplierAccounts));
            this.AccountsWithBankODGroup.Add(Convert.ToInt32(MstTypeId.PurchaseAccounts));
            this.AccountsWithBankODGroup.Add(Convert.ToInt32(MstTypeId.SalesAccounts));
            this.AccountsWithBankODGroup.Add(Convert.ToInt32(MstTypeId.SuspenseAccounts));
            this.AccountsWithBankODGroup.Add(Convert.ToInt32(MstTypeId.Liabilities));
            this.AccountsWithBankODGroup.Add(Convert.ToInt32(MstTypeId.Assets));
            this.AccountsWithBankODGroup.Add(Convert.ToInt32(MstTypeId.Incomes));
            this.AccountsWithBankODGroup.Add(Convert.ToInt32(MstTypeId.OtherIncomes));
            this.AccountsWithBankODGroup.Add(Convert.ToInt32(MstTypeId.Expenses));
            this.AccountsWithBankODGroup.Add(Convert.ToInt32(MstTypeId.OtherExpenses));
            this.AccountsWithBankODGroup.Add(Convert.ToInt32(MstTypeId.StockAccounts));
            this.AccountsWithBankODGroup.Add(Convert.ToInt32(MstTypeId.BankODAccounts));

            // Thirteen ids: AccountsGroup's first fifteen with CustomerAccounts and
            // SupplierAccounts removed, so, for example, a customer type id fails a check against
            // this list while CashAccounts passes it.
            this.NonPartiesAccountsGroup = new List<int>();
            this.NonPartiesAccountsGroup.Add(Convert.ToInt32(MstTypeId.CashAccounts));
            this.NonPartiesAccountsGroup.Add(Convert.ToInt32(MstTypeId.BankAccounts));
            this.NonPartiesAccountsGroup.Add(Convert.ToInt32(MstTypeId.BankODAccounts));
            this.NonPartiesAccountsGroup.Add(Convert.ToInt32(MstTypeId.PurchaseAccounts));
            this.NonPartiesAccountsGroup.Add(Convert.ToInt32(MstTypeId.SalesAccounts));
            this.NonPartiesAccountsGroup.Add(Convert.ToInt32(MstTypeId.SuspenseAccounts));
            this.NonPartiesAccountsGroup.Add(Convert.ToInt32(MstTypeId.ControlAccounts));
            this.NonPartiesAccountsGroup.Add(Convert.ToInt32(MstTypeId.Liabilities));
            this.NonPartiesAccountsGroup.Add(Convert.ToInt32(MstTypeId.Assets));
            this.NonPartiesAccountsGroup.Add(Convert.ToInt32(MstTypeId.Incomes));
            this.NonPartiesAccountsGroup.Add(Convert.ToInt32(MstTypeId.OtherIncomes));
            this.NonPartiesAccountsGroup.Add(Convert.ToInt32(MstTypeId.Expenses));
            this.NonPartiesAccountsGroup.Add(Convert.ToInt32(MstTypeId.OtherExpenses));

            // Nine ids: NonPartiesAccountsGroup without the cash, bank, BankOD and control types,
            // leaving purchase, sales and suspense plus the members from Liabilities to
            // OtherExpenses.
            this.TaxAccountsGroup = new List<int>();
            this.TaxAccountsGroup.Add(Convert.ToInt32(MstTypeId.PurchaseAccounts));
            this.TaxAccountsGroup.Add(Convert.ToInt32(MstTypeId.SalesAccounts));
            this.TaxAccountsGroup.Add(Convert.ToInt32(MstTypeId.SuspenseAccounts));
            this.TaxAccountsGroup.Add(Convert.ToInt32(MstTypeId.Liabilities));
            this.TaxAccountsGroup.Add(Convert.ToInt32(MstTypeId.Assets));
            this.TaxAccountsGroup.Add(Convert.ToInt32(MstTypeId.Incomes));
            this.TaxAccountsGroup.Add(Convert.ToInt32(MstTypeId.OtherIncomes));
            this.TaxAccountsGroup.Add(Convert.ToInt32(MstTypeId.Expenses));
            this.TaxAccountsGroup.Add(Convert.ToInt32(MstTypeId.OtherExpenses));

            // Includes SalesAccounts alongside the two income types, so sales ids pass an income
            // check against this list.
            this.IncomesAccountsGroup = new List<int>();
            this.IncomesAccountsGroup.Add(Convert.ToInt32(MstTypeId.Incomes));
            this.IncomesAccountsGroup.Add(Convert.ToInt32(MstTypeId.OtherIncomes));
            this.IncomesAccountsGroup.Add(Convert.ToInt32(MstTypeId.SalesAccounts));

            // This and the next two groups hold enum members that are never added to
            // AccountsGroup, each wrapping one or two ids.
            this.StudentsGroup = new List<int>();
            this.StudentsGroup.Add(Convert.ToInt32(MstTypeId.EduMgmtStudents));

            this.InvestigationsGroup = new List<int>();
            this.InvestigationsGroup.Add(Convert.ToInt32(MstTypeId.Investigations));

            // Two ids, Doctors and ReferenceDoctors, so a check against this list matches either
            // kind.
            this.DoctorsGroup = new List<int>();
            this.DoctorsGroup.Add(Convert.ToInt32(MstTypeId.Doctors));
            this.DoctorsGroup.Add(Convert.ToInt32(MstTypeId.ReferenceDoctors));

            // ControlAccounts and ProfitandLossAppropriation; both also appear in AccountsGroup,
            // while only ControlAccounts is in ControlAccountsGroup.
            this.ProfitAndLossGroup = new List<int>();
            this.ProfitAndLossGroup.Add(Convert.ToInt32(MstTypeId.ControlAccounts));
            this.ProfitAndLossGroup.Add(Convert.ToInt32(MstTypeId.ProfitandLossAppropriation));
        }

        /// <summary>The without-serial-number products that the sales return screen's product combos list.</summary>
        public const TalleTor.LandevelEnums.MstTypeId MarkInProductsWSProductGroup = TalleTor.LandevelEnums.MstTypeId.WSProduct;
    }

}
