/*
 * Describes the Charges Deductions tab of a sales or purchase transaction screen in two parts: the
 * grid layout and the ledger postings. GetChargesDeductionCols returns one tab definition with
 * fourteen body columns, running from account and contra account through charges, deductions, tax
 * rates and tax amounts to narration. It also adds an optional Delete row menu item.
 * GetFunctionality chooses a posting set by transaction type: the sales set maps the Charges,
 * IGST, SGST and CGST columns to debit, and the purchase set maps the same columns to credit. Both
 * outputs use the tab address built from FTabs.ChargesDeductions, so the layout and the postings
 * point at the same grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZendaVan;
using GarlaRex.ControlFactory;
using GarlaRex;
using GarlaRex.Rules;
using GarlaRex.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Because this is a struct, a default instance made without calling the constructor has a null
    /// context menu field, and its tab then gets no Delete menu item.
    /// </summary>
    public struct CYRARELChargesDeductionsDesign
    {
        /// <summary>
        /// The menu host used to create row menu items. It is null when nothing was passed in or
        /// when the object passed in is not an IFContextMenu.
        /// </summary>
        IFContextMenu _iContextMenu;

        public CYRARELChargesDeductionsDesign(object iContextMenu)
        {
            // The as cast gives null instead of throwing when the argument has another type, and
            // GetChargesDeductionCols checks for that null before building the menu.
            _iContextMenu = iContextMenu as IFContextMenu;
        }

        //This function is called by the common Charges Deductions Transaction for Sales/Purchase.
        public FTransFeaturesData GetChargesDeductionCols()
        {
            // Each call builds a new container, tab and column set, so one call's result holds
            // none of the objects built by another call.
            FTransFeaturesData transFeaturesData = new FTransFeaturesData(0);

            // "SO" is set whichever transaction type will later use the tab, since nothing in this
            // method depends on sales or purchase.
            transFeaturesData.DefaultVS = "SO";

            BFD tabCols = new BFD(0);


            tabCols.TabName = "Charges Deductions";
            // The tab address is the enum member's name. The Delete item, every column and both
            // ledger functionality builders use this same string, so renaming the enum member
            // changes all of them together.
            tabCols.address = FTabs.ChargesDeductions.ToString();
            tabCols.RequiredFooter = 1;


            // Without a menu host this block is skipped, the tab keeps the menu list that BFD
            // starts with, and no Delete item is added.
            if (_iContextMenu != null)
            {
                CustomMenuItem deleteRow = new CustomMenuItem(_iContextMenu, "Delete");
                deleteRow.address = tabCols.address;
                // The menu list is replaced rather than appended to and holds only the Delete
                // item, tied to this tab through the shared address.
                tabCols._menuItemsList = new CustomMenuItem[] { deleteRow };
            }
            //Adding columns

            //body

            //Account
            tabCols.bodyColsList.Add(new CDAccount(tabCols.bodyColsList.Count(), tabCols.address).colData);

            //ContraAccount
            tabCols.bodyColsList.Add(new CDLedgerContraAccount(tabCols.bodyColsList.Count(), tabCols.address).colData);
            
            //Charges
            tabCols.bodyColsList.Add(new CDCharges(tabCols.bodyColsList.Count(), tabCols.address).colData);

            //Deductions
            tabCols.bodyColsList.Add(new CDDeductions(tabCols.bodyColsList.Count(), tabCols.address).colData);
            
            //Sum
            tabCols.bodyColsList.Add(new CharDedSum(tabCols.bodyColsList.Count(), tabCols.address).colData);
            
            //AV
            tabCols.bodyColsList.Add(new CDAV(tabCols.bodyColsList.Count(), tabCols.address).colData);
            
            //CGST Rate
            tabCols.bodyColsList.Add(new CDCGSTRate(tabCols.bodyColsList.Count(), tabCols.address).colData);

            //CGST
            tabCols.bodyColsList.Add(new CDCGST(tabCols.bodyColsList.Count(), tabCols.address).colData);
            
            //SGST Rate
            tabCols.bodyColsList.Add(new CDSGSTRate(tabCols.bodyColsList.Count(), tabCols.address).colData);
            
            //SGST
            tabCols.bodyColsList.Add(new CDSGST(tabCols.bodyColsList.Count(), tabCols.address).colData);

            //IGST Rate
            tabCols.bodyColsList.Add(new CDIGSTRate(tabCols.bodyColsList.Count(), tabCols.address).colData);

            //IGST
            tabCols.bodyColsList.Add(new CDIGST(tabCols.bodyColsList.Count(), tabCols.address).colData);
            
            //Total
            tabCols.bodyColsList.Add(new CDTotalCharges(tabCols.bodyColsList.Count(), tabCols.address).colData);
            
            //Narration
            tabCols.bodyColsList.Add(new CDNarration(tabCols.bodyColsList.Count(), tabCols.address).colData);



            // Each body column was given the list's current count as its index, so order of adding
            // sets the index: Account is 0, ContraAccount 1, Charges 2, Deductions 3, on to
            // Narration at 13. Inserting a column in the middle shifts the index of every column
            // after it.
            transFeaturesData.BfdList.Add(tabCols);

            // The returned container holds exactly one tab, the Charges Deductions grid.
            return transFeaturesData;
        }

        /// <summary>
        /// Returns the posting mappings for this tab: a list with one screen-level entry when
        /// transactionType is 1 (purchase) or 2 (sales).
        /// </summary>
        public List<ScreenLevelFunctionalityData> GetFunctionality(FTransFeaturesData configData, int transactionType)
        {
            if (transactionType == 1)
            {
                return GetPurchaseLedgerFunctionality(configData);
            }
            else if (transactionType == 2)
            {
                return GetSalesLedgerFunctionality(configData);
            }

            // Any other transaction type gets an empty list rather than an exception, so that
            // screen gets no postings from this tab.
            return new List<ScreenLevelFunctionalityData>();
        }

        /// <summary>
        /// Builds four ledger mappings that name grid columns rather than hold values. Key and
        /// Debit point at the same amount column, while account, contra account and narration come
        /// from this tab's Account, ContraAccount and Narration columns. Only Charges, IGST, SGST
        /// and CGST are mapped; Deductions, AV, Sum and Total appear in the grid but have no
        /// posting here.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> GetSalesLedgerFunctionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> screenLevelFunctionalityList = new List<ScreenLevelFunctionalityData>();
            ScreenLevelFunctionalityData screenLevelFunctionality = new ScreenLevelFunctionalityData(0);
            // This address matches the one in GetChargesDeductionCols, which ties these postings
            // to that grid.
            screenLevelFunctionality.address = FTabs.ChargesDeductions.ToString();

            FTransLedgerData ledger11 = new FTransLedgerData(0);
            ledger11.Key = FColumnNames.Charges.ToString();
            // Date and BranchId are given column names only, with no tab name, unlike the account,
            // contra account, debit and narration fields.
            ledger11.Date = FColumnNames.Date.ToString();
            ledger11.BranchId = FColumnNames.BranchId.ToString();
            ledger11.AccountId = FColumnNames.Account.ToString();
            ledger11.AccountIdTabName = FTabs.ChargesDeductions.ToString();
            ledger11.ContraAccountId = FColumnNames.ContraAccount.ToString();
            ledger11.ContraAccountIdTabName = FTabs.ChargesDeductions.ToString();
            ledger11.Debit = FColumnNames.Charges.ToString();
            ledger11.Narration = FColumnNames.Narration.ToString();
            ledger11.NarrationTabName = FTabs.ChargesDeductions.ToString();
            ledger11.DebitTabName = FTabs.ChargesDeductions.ToString();
            // TabId comes from LedgerTabIds, an enum separate from FTabs, so both enums need a
            // ChargesDeductions member for this code to compile.
            ledger11.TabId = LedgerTabIds.ChargesDeductions.ToString();
            screenLevelFunctionality._screenLevelLedgerList.Add(ledger11);

            FTransLedgerData ledger12 = new FTransLedgerData(0);
            // Each tax mapping copies the charges mapping and changes only Key and Debit, so each
            // tax column posts its own amount against the same account and contra account pair.
            ledger12.Key = FColumnNames.IGST.ToString();
            ledger12.Date = FColumnNames.Date.ToString();
            ledger12.BranchId = FColumnNames.BranchId.ToString();
            ledger12.AccountId = FColumnNames.Account.ToString();
            ledger12.AccountIdTabName = FTabs.ChargesDeductions.ToString();
            ledger12.ContraAccountId = FColumnNames.ContraAccount.ToString();
            ledger12.ContraAccountIdTabName = FTabs.ChargesDeductions.ToString();
            ledger12.Debit = FColumnNames.IGST.ToString();
            ledger12.DebitTabName = FTabs.ChargesDeductions.ToString();
            ledger12.Narration = FColumnNames.Narration.ToString();
            ledger12.NarrationTabName = FTabs.ChargesDeductions.ToString();
            ledger12.TabId = LedgerTabIds.ChargesDeductions.ToString();
            screenLevelFunctionality._screenLevelLedgerList.Add(ledger12);

            FTransLedgerData ledger13 = new FTransLedgerData(0);
            ledger13.Key = FColumnNames.SGST.ToString();
            ledger13.Date = FColumnNames.Date.ToString();
            ledger13.BranchId = FColumnNames.BranchId.ToString();
            ledger13.AccountId = FColumnNames.Account.ToString();
            ledger13.AccountIdTabName = FTabs.ChargesDeductions.ToString();
            ledger13.ContraAccountId = FColumnNames.ContraAccount.ToString();
            ledger13.ContraAccountIdTabName = FTabs.ChargesDeductions.ToString();
            ledger13.Debit = FColumnNames.SGST.ToString();
            ledger13.DebitTabName = FTabs.ChargesDeductions.ToString();
            ledger13.Narration = FColumnNames.Narration.ToString();
            ledger13.NarrationTabName = FTabs.ChargesDeductions.ToString();
            ledger13.TabId = LedgerTabIds.ChargesDeductions.ToString();
            screenLevelFunctionality._screenLevelLedgerList.Add(ledger13);

            FTransLedgerData ledger14 = new FTransLedgerData(0);
            ledger14.Key = FColumnNames.CGST.ToString();
            ledger14.Date = FColumnNames.Date.ToString();
            ledger14.BranchId = FColumnNames.BranchId.ToString();
            ledger14.AccountId = FColumnNames.Account.ToString();
            ledger14.AccountIdTabName = FTabs.ChargesDeductions.ToString();
            ledger14.ContraAccountId = FColumnNames.ContraAccount.ToString();
            ledger14.ContraAccountIdTabName = FTabs.ChargesDeductions.ToString();
            ledger14.Debit = FColumnNames.CGST.ToString();
            ledger14.DebitTabName = FTabs.ChargesDeductions.ToString();
            ledger14.Narration = FColumnNames.Narration.ToString();
            ledger14.NarrationTabName = FTabs.ChargesDeductions.ToString();
            ledger14.TabId = LedgerTabIds.ChargesDeductions.ToString();
            screenLevelFunctionality._screenLevelLedgerList.Add(ledger14);

            // All four mappings sit under a single screen-level entry, and that entry is the only
            // item in the returned list.
            screenLevelFunctionalityList.Add(screenLevelFunctionality);
            return screenLevelFunctionalityList;
        }

        /// <summary>
        /// Matches the sales version entry for entry, using Credit and CreditTabName where the
        /// sales version uses Debit and DebitTabName. Purchase charges and taxes therefore post to
        /// the opposite side of the ledger from sales.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> GetPurchaseLedgerFunctionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> screenLevelFunctionalityList = new List<ScreenLevelFunctionalityData>();
            ScreenLevelFunctionalityData screenLevelFunctionality = new ScreenLevelFunctionalityData(0);
            screenLevelFunctionality.address = FTabs.ChargesDeductions.ToString();

            FTransLedgerData ledger11 = new FTransLedgerData(0);
            ledger11.Key = FColumnNames.Charges.ToString();
            ledger11.Date = FColumnNames.Date.ToString();
            ledger11.BranchId = FColumnNames.BranchId.ToString();
            ledger11.AccountId = FColumnNames.Account.ToString();
            ledger11.AccountIdTabName = FTabs.ChargesDeductions.ToString();
            ledger11.ContraAccountId = FColumnNames.ContraAccount.ToString();
            ledger11.ContraAccountIdTabName = FTabs.ChargesDeductions.ToString();
            // Only Credit is assigned, and Debit keeps whatever value FTransLedgerData(0) gives
            // it.
            ledger11.Credit = FColumnNames.Charges.ToString();
            ledger11.CreditTabName = FTabs.ChargesDeductions.ToString();
            ledger11.Narration = FColumnNames.Narration.ToString();
            ledger11.NarrationTabName = FTabs.ChargesDeductions.ToString();
            ledger11.TabId = LedgerTabIds.ChargesDeductions.ToString();
            screenLevelFunctionality._screenLevelLedgerList.Add(ledger11);

            FTransLedgerData ledger12 = new FTransLedgerData(0);
            ledger12.Key = FColumnNames.IGST.ToString();
            ledger12.Date = FColumnNames.Date.ToString();
            ledger12.BranchId = FColumnNames.BranchId.ToString();
            ledger12.AccountId = FColumnNames.Account.ToString();
            ledger12.AccountIdTabName = FTabs.ChargesDeductions.ToString();
            ledger12.ContraAccountId = FColumnNames.ContraAccount.ToString();
            ledger12.ContraAccountIdTabName = FTabs.ChargesDeductions.ToString();
            ledger12.Credit = FColumnNames.IGST.ToString();
            ledger12.CreditTabName = FTabs.ChargesDeductions.ToString();
            ledger12.Narration = FColumnNames.Narration.ToString();
            ledger12.NarrationTabName = FTabs.ChargesDeductions.ToString();
            ledger12.TabId = LedgerTabIds.ChargesDeductions.ToString();
            screenLevelFunctionality._screenLevelLedgerList.Add(ledger12);

            FTransLedgerData ledger13 = new FTransLedgerData(0);
            ledger13.Key = FColumnNames.SGST.ToString();
            ledger13.Date = FColumnNames.Date.ToString();
            ledger13.BranchId = FColumnNames.BranchId.ToString();
            ledger13.AccountId = FColumnNames.Account.ToString();
            ledger13.AccountIdTabName = FTabs.ChargesDeductions.ToString();
            ledger13.ContraAccountId = FColumnNames.ContraAccount.ToString();
            ledger13.ContraAccountIdTabName = FTabs.ChargesDeductions.ToString();
            ledger13.Credit = FColumnNames.SGST.ToString();
            ledger13.CreditTabName = FTabs.ChargesDeductions.ToString();
            ledger13.Narration = FColumnNames.Narration.ToString();
            ledger13.NarrationTabName = FTabs.ChargesDeductions.ToString();
            ledger13.TabId = LedgerTabIds.ChargesDeductions.ToString();
            screenLevelFunctionality._screenLevelLedgerList.Add(ledger13);

            // The mapping order is Charges, IGST, SGST, CGST, the same as in the sales version, so
            // the two lists line up entry for entry.
            FTransLedgerData ledger14 = new FTransLedgerData(0);
            ledger14.Key = FColumnNames.CGST.ToString();
            ledger14.Date = FColumnNames.Date.ToString();
            ledger14.BranchId = FColumnNames.BranchId.ToString();
            ledger14.AccountId = FColumnNames.Account.ToString();
            ledger14.AccountIdTabName = FTabs.ChargesDeductions.ToString();
            ledger14.ContraAccountId = FColumnNames.ContraAccount.ToString();
            ledger14.ContraAccountIdTabName = FTabs.ChargesDeductions.ToString();
            ledger14.Credit = FColumnNames.CGST.ToString();
            ledger14.CreditTabName = FTabs.ChargesDeductions.ToString();
            ledger14.Narration = FColumnNames.Narration.ToString();
            ledger14.NarrationTabName = FTabs.ChargesDeductions.ToString();
            ledger14.TabId = LedgerTabIds.ChargesDeductions.ToString();
            screenLevelFunctionality._screenLevelLedgerList.Add(ledger14);

            // As with sales, one screen-level entry holds the four mappings and is the list's only
            // item.
            screenLevelFunctionalityList.Add(screenLevelFunctionality);
            return screenLevelFunctionalityList;
        }

    }
}
