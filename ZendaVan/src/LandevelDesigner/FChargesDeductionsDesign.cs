/*
 * Describes the charges-and-deductions grid and the ledger postings made from its rows.
 * GetChargesDeductionCols builds a body-only layout on tab B1 with fourteen columns: accounts,
 * charge and deduction amounts, tax rates and amounts, totals and narration. GetFunctionality
 * chooses the posting rules by transaction type. Sales and Purchase each return one
 * ScreenLevelFunctionalityData on B1 with four ledger definitions, three for taxes and one
 * combined charge/deduction entry, and the debit and credit sides are swapped between the two
 * types. Any other type gets an empty list.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;
using ChargesAndDeduction = ZendaVan.LandevelDesigner;

namespace ZendaVan.LandevelDesigner
{
    public struct FChargesDeductionsDesign
    {
        /// <summary>
        /// Context menu for the grid's Delete item. It is null when the constructor argument is not
        /// an IFContextMenu or when the struct was default-constructed.
        /// </summary>
        IFContextMenu _iContextMenu;

        /// <summary>
        /// The as cast yields null instead of throwing when the argument is null or of another
        /// type.
        /// </summary>
        public FChargesDeductionsDesign(object iContextMenu) => _iContextMenu = iContextMenu as IFContextMenu;

        #region Charges Deductions Cols

        /// <summary>
        /// No header definition is added, so HfdList keeps whatever FTransFeaturesData starts with.
        /// </summary>
        public FTransFeaturesData GetChargesDeductionCols()
        {
            var data = new FTransFeaturesData();

            #region Appearance

            data.DefaultVS = "SO";

            #endregion

            #region Body

            // Unlike the customer bodies, DontRequiredDefaultRow is not set here and keeps its
            // default value.
            var bd = new BFD()
            {
                TabName = "Charges Deductions",
                address = FTabs.B1.ToString(),
                RequiredFooter = 1,
            };

            if (_iContextMenu != null)
            {
                var cMenuItem = new CustomMenuItem(_iContextMenu, "Delete")
                {
                    address = bd.address
                };

                bd._menuItemsList = new CustomMenuItem[] { cMenuItem };
            }

            #region Body Cols

            // Columns are numbered by the running count: CDAccount 0, CDLedgerContraAccount 1,
            // CDCharges 2, CDDeductions 3, CharDedSum 4 and CDAV 5. Rate and amount pairs follow
            // for CGST (6, 7), SGST (8, 9) and IGST (10, 11), then CDTotalCharges 12 and
            // CDNarration 13.
            bd.bodyColsList.Add(new ChargesAndDeduction.CDAccount(bd.bodyColsList.Count(), bd.address).colData);

            bd.bodyColsList.Add(new ChargesAndDeduction.CDLedgerContraAccount(bd.bodyColsList.Count(), bd.address).colData);

            bd.bodyColsList.Add(new ChargesAndDeduction.CDCharges(bd.bodyColsList.Count(), bd.address).colData);

            bd.bodyColsList.Add(new ChargesAndDeduction.CDDeductions(bd.bodyColsList.Count(), bd.address).colData);

            // CharDedSum is also the Key of the combined charge/deduction ledger entry in both
            // functionality builders.
            bd.bodyColsList.Add(new ChargesAndDeduction.CharDedSum(bd.bodyColsList.Count(), bd.address).colData);

            bd.bodyColsList.Add(new ChargesAndDeduction.CDAV(bd.bodyColsList.Count(), bd.address).colData);

            bd.bodyColsList.Add(new ChargesAndDeduction.CDCGSTRate(bd.bodyColsList.Count(), bd.address).colData);

            bd.bodyColsList.Add(new ChargesAndDeduction.CDCGST(bd.bodyColsList.Count(), bd.address).colData);

            bd.bodyColsList.Add(new ChargesAndDeduction.CDSGSTRate(bd.bodyColsList.Count(), bd.address).colData);

            bd.bodyColsList.Add(new ChargesAndDeduction.CDSGST(bd.bodyColsList.Count(), bd.address).colData);

            bd.bodyColsList.Add(new ChargesAndDeduction.CDIGSTRate(bd.bodyColsList.Count(), bd.address).colData);

            bd.bodyColsList.Add(new ChargesAndDeduction.CDIGST(bd.bodyColsList.Count(), bd.address).colData);

            bd.bodyColsList.Add(new ChargesAndDeduction.CDTotalCharges(bd.bodyColsList.Count(), bd.address).colData);

            bd.bodyColsList.Add(new ChargesAndDeduction.CDNarration(bd.bodyColsList.Count(), bd.address).colData);

            #endregion

            data.BfdList.Add(bd);

            #endregion

            return data;
        }
        #endregion

        #region Screen Level Functionality

        /// <summary>
        /// The integer is compared against the TransTypes values, and configData is handed on to
        /// the chosen builder. Only Purchase and Sales produce postings. Any other value, for
        /// example a transfer type, returns an empty list rather than null, so callers can iterate
        /// over the result without a check.
        /// </summary>
        public List<ScreenLevelFunctionalityData> GetFunctionality(FTransFeaturesData configData, int transactionType)
        {
            if (transactionType == (int)TransTypes.Purchase)
            {
                return GetPurchaseLedgerFunctionality(configData);
            }
            else if (transactionType == (int)TransTypes.Sales)
            {
                return GetSalesLedgerFunctionality(configData);
            }
            else return new List<ScreenLevelFunctionalityData>();
        }

        /// <summary>
        /// Sales rules: four ledger definitions, all in ledger tab TLZeroThree. Each posts between
        /// the row's CDLedgerContraAccount (AccountId) and CDAccount (ContraAccountId), and the
        /// three tax entries take their amounts as debits.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> GetSalesLedgerFunctionality(FTransFeaturesData configData)
        {
            var list = new List<ScreenLevelFunctionalityData>();

            // One block holds every entry; its B1 address matches the body tab built by
            // GetChargesDeductionCols.
            var fT = new ScreenLevelFunctionalityData()
            {
                address = FTabs.B1.ToString()
            };

            #region Ledger

            #region CDSGST ADD

            // Date and BranchId name columns without a tab name, while every other column
            // reference here points at B1.
            var ledgerData = new FTransLedgerData()
            {
                Key = FColumnNames.CDSGST.ToString(),
                Date = FColumnNames.Date.ToString(),
                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.CDLedgerContraAccount.ToString(),
                AccountIdTabName = FTabs.B1.ToString(),
                ContraAccountId = FColumnNames.CDAccount.ToString(),
                ContraAccountIdTabName = FTabs.B1.ToString(),
                Debit = FColumnNames.CDSGST.ToString(),
                Narration = FColumnNames.Narration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),
                DebitTabName = FTabs.B1.ToString(),
                TabId = LedgerTabIds.TLZeroThree.ToString()
            };

            fT._screenLevelLedgerList.Add(ledgerData);

            #endregion

            #region CDCGST

            // Same shape as the SGST entry; only the Key and the debit column change.
            ledgerData = new FTransLedgerData()
            {
                Key = FColumnNames.CDCGST.ToString(),
                Date = FColumnNames.Date.ToString(),
                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.CDLedgerContraAccount.ToString(),
                AccountIdTabName = FTabs.B1.ToString(),
                ContraAccountId = FColumnNames.CDAccount.ToString(),
                ContraAccountIdTabName = FTabs.B1.ToString(),
                Debit = FColumnNames.CDCGST.ToString(),
                DebitTabName = FTabs.B1.ToString(),
                Narration = FColumnNames.Narration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),
                TabId = LedgerTabIds.TLZeroThree.ToString()
            };

            fT._screenLevelLedgerList.Add(ledgerData);

            #endregion

            #region CDIGST

            // Third tax entry, again changing only the Key and the debit column.
            ledgerData = new FTransLedgerData()
            {
                Key = FColumnNames.CDIGST.ToString(),
                Date = FColumnNames.Date.ToString(),
                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.CDLedgerContraAccount.ToString(),
                AccountIdTabName = FTabs.B1.ToString(),
                ContraAccountId = FColumnNames.CDAccount.ToString(),
                ContraAccountIdTabName = FTabs.B1.ToString(),
                Debit = FColumnNames.CDIGST.ToString(),
                DebitTabName = FTabs.B1.ToString(),
                Narration = FColumnNames.Narration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),
                TabId = LedgerTabIds.TLZeroThree.ToString()
            };

            fT._screenLevelLedgerList.Add(ledgerData);

            #endregion

            #region CDCharges

            // Charges and deductions share one entry keyed by CharDedSum: CDCharges is the debit
            // side and CDDeductions the credit side. Its narration comes from CDNarration, not
            // from Narration as in the tax entries.
            ledgerData = new FTransLedgerData()
            {
                Key = FColumnNames.CharDedSum.ToString(),
                Date = FColumnNames.Date.ToString(),
                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.CDLedgerContraAccount.ToString(),
                AccountIdTabName = FTabs.B1.ToString(),
                ContraAccountId = FColumnNames.CDAccount.ToString(),
                ContraAccountIdTabName = FTabs.B1.ToString(),
                Debit = FColumnNames.CDCharges.ToString(),
                DebitTabName = FTabs.B1.ToString(),
                Credit = FColumnNames.CDDeductions.ToString(),
                CreditTabName = FTabs.B1.ToString(),
                Narration = FColumnNames.CDNarration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),
                TabId = LedgerTabIds.TLZeroThree.ToString()
            };

            fT._screenLevelLedgerList.Add(ledgerData);

            #endregion

            #endregion

            // The result is a one-element list holding the single B1 block.
            list.Add(fT);

            return list;

        }

        /// <summary>
        /// Purchase rules mirror the sales rules, with the same keys, accounts, ledger tab and
        /// order. Each tax amount is a credit, and the charge/deduction entry swaps its sides.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> GetPurchaseLedgerFunctionality(FTransFeaturesData configData)
        {
            var list = new List<ScreenLevelFunctionalityData>();

            var fT = new ScreenLevelFunctionalityData()
            {
                address = FTabs.B1.ToString()
            };

            #region Ledger

            #region CDSGST ADD

            // Credit in place of Debit is the only difference from the sales SGST entry. For
            // example, a row's CDSGST amount posts as a debit for Sales and as a credit for
            // Purchase.
            var ledgerData = new FTransLedgerData()
            {
                Key = FColumnNames.CDSGST.ToString(),
                Date = FColumnNames.Date.ToString(),
                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.CDLedgerContraAccount.ToString(),
                AccountIdTabName = FTabs.B1.ToString(),
                ContraAccountId = FColumnNames.CDAccount.ToString(),
                ContraAccountIdTabName = FTabs.B1.ToString(),
                Credit = FColumnNames.CDSGST.ToString(),
                CreditTabName = FTabs.B1.ToString(),
                Narration = FColumnNames.Narration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),
                TabId = LedgerTabIds.TLZeroThree.ToString()
            };

            fT._screenLevelLedgerList.Add(ledgerData);

            #endregion

            #region CDCGST

            // As with SGST, the CGST amount is taken as a credit here.
            ledgerData = new FTransLedgerData()
            {
                Key = FColumnNames.CDCGST.ToString(),
                Date = FColumnNames.Date.ToString(),
                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.CDLedgerContraAccount.ToString(),
                AccountIdTabName = FTabs.B1.ToString(),
                ContraAccountId = FColumnNames.CDAccount.ToString(),
                ContraAccountIdTabName = FTabs.B1.ToString(),
                Credit = FColumnNames.CDCGST.ToString(),
                CreditTabName = FTabs.B1.ToString(),
                Narration = FColumnNames.Narration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),
                TabId = LedgerTabIds.TLZeroThree.ToString()
            };

            fT._screenLevelLedgerList.Add(ledgerData);

            #endregion

            #region CDIGST

            ledgerData = new FTransLedgerData()
            {
                Key = FColumnNames.CDIGST.ToString(),
                Date = FColumnNames.Date.ToString(),
                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.CDLedgerContraAccount.ToString(),
                AccountIdTabName = FTabs.B1.ToString(),
                ContraAccountId = FColumnNames.CDAccount.ToString(),
                ContraAccountIdTabName = FTabs.B1.ToString(),
                Credit = FColumnNames.CDIGST.ToString(),
                CreditTabName = FTabs.B1.ToString(),
                Narration = FColumnNames.Narration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),
                TabId = LedgerTabIds.TLZeroThree.ToString()
            };

            fT._screenLevelLedgerList.Add(ledgerData);

            #endregion

            #region CDCharges

            // The sides are reversed from the sales entry: CDDeductions is debited and CDCharges
            // credited.
            ledgerData = new FTransLedgerData()
            {
                Key = FColumnNames.CharDedSum.ToString(),
                Date = FColumnNames.Date.ToString(),
                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.CDLedgerContraAccount.ToString(),
                AccountIdTabName = FTabs.B1.ToString(),
                ContraAccountId = FColumnNames.CDAccount.ToString(),
                ContraAccountIdTabName = FTabs.B1.ToString(),
                Debit = FColumnNames.CDDeductions.ToString(),
                DebitTabName = FTabs.B1.ToString(),
                Credit = FColumnNames.CDCharges.ToString(),
                CreditTabName = FTabs.B1.ToString(),
                Narration = FColumnNames.CDNarration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),
                TabId = LedgerTabIds.TLZeroThree.ToString()
            };

            fT._screenLevelLedgerList.Add(ledgerData);

            #endregion

            #endregion

            // Returns a one-element list, like the sales builder.
            list.Add(fT);

            return list;

        }
        #endregion
    }
}
