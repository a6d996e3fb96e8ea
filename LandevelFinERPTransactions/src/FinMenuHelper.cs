/*
 * Chooses the screen user control to open for a finance menu item. An item derived from a base
 * item opens the generic FinanceMasterTransaction screen when it is a user transaction of the
 * finance sub-module; otherwise it is dispatched by its base item's id. All other items are
 * dispatched by their own id, and ids with no matching screen give null.
 */
using TalleTor.Constants;
using System.Windows.Controls;

namespace Landevel.FinERP.Transactions
{
    public struct FinMenuHelper
    {
        public UserControl GetUCData(LandevelMenuItemData userMenuItemData)
        {
            var menuItemId = userMenuItemData.MenuItemId;
            UserControl uc;
            // A positive BaseMenuItemId marks an item derived from another menu item.
            if (userMenuItemData.BaseMenuItemId > 0) {
                // A user transaction whose SubModule is not "FI Finance" matches no case here. It
                // falls through to the id switch below with its own MenuItemId, not the base id.
                if (userMenuItemData.UserTransaction) {
                    // Defining which UC is empty entry in various modules
                    switch (userMenuItemData.SubModule) {
                        case "FI Finance":
                            uc = new FinanceMasterTransaction(userMenuItemData);
                            return uc;
                    }
                }
                else {
                    // Other derived items open the same screen as their base item.
                    menuItemId = userMenuItemData.BaseMenuItemId;
                }
            }
            // Each known id builds its screen from the passed menu item data, so a derived item
            // still carries its own data into its base item's screen.
            switch (menuItemId) {
                case 8002:
                    using (FinERPPartyReceiptsUC prUC = new FinERPPartyReceiptsUC(userMenuItemData)) {
                        uc = prUC;
                    }
                    return uc;
                case 8003:
                    using (FinERPPartyPaymentsUC pmUC = new FinERPPartyPaymentsUC(userMenuItemData)) {
                        uc = pmUC;
                    }
                    return uc;
                case 8004:
                    using (FinERPCashReceiptsUC crUC = new FinERPCashReceiptsUC(userMenuItemData)) {
                        uc = crUC;
                    }
                    return uc;
                case 8005:
                    using (FinERPCashPaymentsUC cpUC = new FinERPCashPaymentsUC(userMenuItemData)) {
                        uc = cpUC;
                    }
                    return uc;
                case 8008:
                    using (FinERPBankReceiptsUC brUC = new FinERPBankReceiptsUC(userMenuItemData)) {
                        uc = brUC;
                    }
                    return uc;
                case 8009:
                    using (FinERPBankPaymentsUC bpUC = new FinERPBankPaymentsUC(userMenuItemData)) {
                        uc = bpUC;
                    }
                    return uc;
                case 8022:
                    using (FinERPDebitNoteUC dnUC = new FinERPDebitNoteUC(userMenuItemData)) {
                        uc = dnUC;
                    }
                    return uc;
                case 8024:
                    using (FinERPCreditNoteUC dnUC = new FinERPCreditNoteUC(userMenuItemData)) {
                        uc = dnUC;
                    }
                    return uc;
                case 8016:
                    using (FinERPJournalEntriesUC jvUC = new FinERPJournalEntriesUC(userMenuItemData)) {
                        uc = jvUC;
                    }
                    return uc;
                case 8018:
                    using (FinERPContraEntriesUC ceUC = new FinERPContraEntriesUC(userMenuItemData)) {
                        uc = ceUC;
                    }
                    return uc;
                case 8012:
                    using (FinERPBookExpensesUC beUC = new FinERPBookExpensesUC(userMenuItemData)) {
                        uc = beUC;
                    }
                    return uc;
                case 8014:
                    using (FinERPBookIncomesUC biUC = new FinERPBookIncomesUC(userMenuItemData)) {
                        uc = biUC;
                    }
                    return uc;
                case 8028:
                    using (FinERPOpeningBalancesUC obUC = new FinERPOpeningBalancesUC(userMenuItemData))
                    {
                        uc = obUC;
                    }
                    return uc;
                // Ids with no finance screen return null rather than throwing.
                default:
                    return null;
            }
        }
    }
}
