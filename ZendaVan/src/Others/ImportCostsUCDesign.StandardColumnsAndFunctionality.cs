/*
 * Builds the screen setup for the import costs tab at address B1. It produces the column layout,
 * an optional Delete menu item, and ledger descriptors that map the tab's columns to account,
 * contra account, debit, credit and narration fields. An instance holds only the context menu
 * given to its constructor, and GetStandardColumns reads it to decide whether to add the menu. The
 * two ledger methods depend on neither that field nor each other. Each returns a one-element list
 * whose entry holds all of its descriptors for tab B1.
 */
using System.Collections.Generic;
using System.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.Others
{
    public partial struct ImportCostsUCDesign
    {
        /// <summary>
        /// This is null when the constructor argument is not an IFContextMenu, or when the struct
        /// is created with default instead of this constructor. In both cases GetStandardColumns
        /// adds no Delete item.
        /// </summary>
        IFContextMenu _iContextMenu;
        public ImportCostsUCDesign(object iContextMenu)
        {
            // The as cast gives null instead of throwing when the argument is of another type.
            _iContextMenu = iContextMenu as IFContextMenu;
        }

        /// <summary>
        /// Returns a feature set with a single BFD for tab B1 that requires a footer and has five
        /// body columns.
        /// </summary>
        public FTransFeaturesData GetStandardColumns()
        {
            FTransFeaturesData configData = new FTransFeaturesData(0);
            BFD bfd = new BFD(0);
            bfd.TabName = "Import Costs";
            bfd.address = FTabs.B1.ToString();
            bfd.RequiredFooter = 1;
            // Without a menu object, no Delete item is assigned and the BFD keeps the menu list
            // its constructor set up.
            if (_iContextMenu != null)
            {
                CustomMenuItem m = new CustomMenuItem(_iContextMenu, "Delete");
                // The menu item is bound to the same tab address as the BFD it belongs to.
                m.address = bfd.address;
                bfd._menuItemsList = new CustomMenuItem[] { m };
            }

            // Each column is created with the list's current count as its position, then added.
            // The order of these lines therefore fixes the positions: Account 0, ContraAccount 1,
            // Amount 2, Executive 3, Narration 4. Inserting or moving a line shifts every later
            // position.
            FICAccount c = new FICAccount(bfd.bodyColsList.Count(), bfd.address);
            bfd.bodyColsList.Add(c.colData);
            FICContraAccount cc1 = new FICContraAccount(bfd.bodyColsList.Count(), bfd.address);
            bfd.bodyColsList.Add(cc1.colData);
            FICAmount g = new FICAmount(bfd.bodyColsList.Count(), bfd.address);
            bfd.bodyColsList.Add(g.colData);
            FICExecutive h = new FICExecutive(bfd.bodyColsList.Count(), bfd.address);
            bfd.bodyColsList.Add(h.colData);
            FICNarration n = new FICNarration(bfd.bodyColsList.Count(), bfd.address);
            bfd.bodyColsList.Add(n.colData);
            configData.BfdList.Add(bfd);
            return configData;
        }
        /// <summary>
        /// Describes one ledger posting for tab B1, keyed on the Amount column. Account supplies
        /// the account, ContraAccount the contra account, and Amount the credit.
        /// </summary>
        public List<ScreenLevelFunctionalityData> GetFunctionality()
        {
            List<ScreenLevelFunctionalityData> result = new List<ScreenLevelFunctionalityData>();
            ScreenLevelFunctionalityData sldata = new ScreenLevelFunctionalityData(0);
            sldata.address = FTabs.B1.ToString();

            FTransLedgerData pData = new FTransLedgerData(0);
            pData.Key = FCols.Amount.ToString();
            pData.Date = FColumnNames.Date.ToString();
            pData.BranchId = FColumnNames.Branch.ToString();
            pData.AccountId = FCols.Account.ToString();
            pData.AccountIdTabName = FTabs.B1.ToString();
            pData.ContraAccountId = FCols.ContraAccount.ToString();
            pData.ContraAccountIdTabName = FTabs.B1.ToString();
            pData.Credit = FCols.Amount.ToString();
            pData.CreditTabName = FTabs.B1.ToString();
            pData.Narration = FColumnNames.Narration.ToString();
            pData.NarrationTabName = FTabs.B1.ToString();
            // This entry names a debit tab but assigns no Debit column, so the amount comes
            // through Credit alone.
            pData.DebitTabName = FTabs.B1.ToString();
            // This entry posts under MasterLedger1_Tax2, while the descriptors in
            // GetPurchaseLedgerFunctionality use MasterLedger1.
            pData.TabId = LedgerTabIds.MasterLedger1_Tax2.ToString();
            sldata._screenLevelLedgerList.Add(pData);
            result.Add(sldata);

            return result;
        }
        /// <summary>
        /// Builds four ledger descriptors for tab B1 and wraps them in one
        /// ScreenLevelFunctionalityData.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> GetPurchaseLedgerFunctionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> result = new List<ScreenLevelFunctionalityData>();

            ScreenLevelFunctionalityData sldata = new ScreenLevelFunctionalityData(0);
            sldata.address = FTabs.B1.ToString();

            FTransLedgerData sgstLedgerData = new FTransLedgerData(0);
            sgstLedgerData.Key = FColumnNames.CDSGST.ToString();
            sgstLedgerData.Date = FColumnNames.Date.ToString();
            sgstLedgerData.BranchId = FColumnNames.Branch.ToString();
            // The CDContraAccount column fills AccountId and CDAccount fills ContraAccountId. The
            // CDCGST, CDIGST and CharDedSum entries below use the same pairing.
            sgstLedgerData.AccountId = FColumnNames.CDContraAccount.ToString();
            sgstLedgerData.AccountIdTabName = FTabs.B1.ToString();
            sgstLedgerData.ContraAccountId = FColumnNames.CDAccount.ToString();
            sgstLedgerData.ContraAccountIdTabName = FTabs.B1.ToString();
            // Each tax entry uses its own column as both key and credit, so CDSGST, CDCGST and
            // CDIGST each post as a separate credit line.
            sgstLedgerData.Credit = FColumnNames.CDSGST.ToString();
            sgstLedgerData.CreditTabName = FTabs.B1.ToString();
            sgstLedgerData.Narration = FColumnNames.Narration.ToString();
            sgstLedgerData.NarrationTabName = FTabs.B1.ToString();
            sgstLedgerData.TabId = LedgerTabIds.MasterLedger1.ToString();
            sldata._screenLevelLedgerList.Add(sgstLedgerData);

            FTransLedgerData CGSTLedgerData = new FTransLedgerData(0);
            CGSTLedgerData.Key = FColumnNames.CDCGST.ToString();
            CGSTLedgerData.Date = FColumnNames.Date.ToString();
            CGSTLedgerData.BranchId = FColumnNames.Branch.ToString();
            CGSTLedgerData.AccountId = FColumnNames.CDContraAccount.ToString();
            CGSTLedgerData.AccountIdTabName = FTabs.B1.ToString();
            CGSTLedgerData.ContraAccountId = FColumnNames.CDAccount.ToString();
            CGSTLedgerData.ContraAccountIdTabName = FTabs.B1.ToString();
            CGSTLedgerData.Credit = FColumnNames.CDCGST.ToString();
            CGSTLedgerData.CreditTabName = FTabs.B1.ToString();
            CGSTLedgerData.Narration = FColumnNames.Narration.ToString();
            CGSTLedgerData.NarrationTabName = FTabs.B1.ToString();
            CGSTLedgerData.TabId = LedgerTabIds.MasterLedger1.ToString();
            sldata._screenLevelLedgerList.Add(CGSTLedgerData);

            FTransLedgerData IGSTLedgerData = new FTransLedgerData(0);
            IGSTLedgerData.Key = FColumnNames.CDIGST.ToString();
            IGSTLedgerData.Date = FColumnNames.Date.ToString();
            IGSTLedgerData.BranchId = FColumnNames.Branch.ToString();
            IGSTLedgerData.AccountId = FColumnNames.CDContraAccount.ToString();
            IGSTLedgerData.AccountIdTabName = FTabs.B1.ToString();
            IGSTLedgerData.ContraAccountId = FColumnNames.CDAccount.ToString();
            IGSTLedgerData.ContraAccountIdTabName = FTabs.B1.ToString();
            IGSTLedgerData.Credit = FColumnNames.CDIGST.ToString();
            IGSTLedgerData.CreditTabName = FTabs.B1.ToString();
            IGSTLedgerData.Narration = FColumnNames.Narration.ToString();
            IGSTLedgerData.NarrationTabName = FTabs.B1.ToString();
            IGSTLedgerData.TabId = LedgerTabIds.MasterLedger1.ToString();
            sldata._screenLevelLedgerList.Add(IGSTLedgerData);

            // Unlike the tax entries, this one sets both sides: CDDeductions as debit and
            // CDCharges as credit, keyed on CharDedSum. It uses CDNarration instead of the shared
            // Narration column.
            FTransLedgerData ledduData = new FTransLedgerData(0);
            ledduData.Key = FColumnNames.CharDedSum.ToString();
            ledduData.Date = FColumnNames.Date.ToString();
            ledduData.BranchId = FColumnNames.Branch.ToString();
            ledduData.AccountId = FColumnNames.CDContraAccount.ToString();
            ledduData.AccountIdTabName = FTabs.B1.ToString();
            ledduData.ContraAccountId = FColumnNames.CDAccount.ToString();
            ledduData.ContraAccountIdTabName = FTabs.B1.ToString();
            ledduData.Debit = FColumnNames.CDDeductions.ToString();
            ledduData.DebitTabName = FTabs.B1.ToString();
            ledduData.Credit = FColumnNames.CDCharges.ToString();
            ledduData.CreditTabName = FTabs.B1.ToString();
            ledduData.Narration = FColumnNames.CDNarration.ToString();
            ledduData.NarrationTabName = FTabs.B1.ToString();
            ledduData.TabId = LedgerTabIds.MasterLedger1.ToString();
            sldata._screenLevelLedgerList.Add(ledduData);
            // The single element returned carries the descriptors in the order CDSGST, CDCGST,
            // CDIGST, CharDedSum.
            result.Add(sldata);
            return result;
        }
    }
}
