/*
 * Builds the payments tab layout and the ledger postings for it. GetPaymentsCols returns one
 * feature object holding a single B1 tab with eight body columns, numbered in the order they are
 * added, and adds a Delete menu item only when a context menu was supplied. GetFunctionality picks
 * a purchase or a sales ledger rule by transaction type. The two rules differ only in whether
 * Amount is posted as a debit or as a credit.
 */
using GarlaRex;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;
using System;
using Newtonsoft.Json;

namespace ZendaVan.LandevelDesigner
{
    public struct FIPaymentsDesign
    {
        /// <summary>
        /// Null when the constructor received an object that is not an IFContextMenu, or when the
        /// struct is default-constructed; in both cases the Delete menu is left out.
        /// </summary>
        private IFContextMenu _iContextMenu;
        public FIPaymentsDesign(object iContextMenu)
        {
            // The as cast yields null rather than throwing when the argument is null or of another
            // type.
            _iContextMenu = iContextMenu as IFContextMenu;
        }
        public FTransFeaturesData GetPaymentsCols()
        {
            FTransFeaturesData o = new FTransFeaturesData(0);
            o.DefaultVS = "SO";
            BFD n = new BFD(0);
            n.TabName = "Payments";
            n.address = FTabs.B1.ToString();
            n.RequiredFooter = 1;
            if (_iContextMenu != null)
            {
                var l = new ControlFactory.CustomMenuItem(_iContextMenu, "Delete");
                // The menu item carries the same tab address as the tab it belongs to.
                l.address = n.address;
                n._menuItemsList = new ControlFactory.CustomMenuItem[] { l };
            }
            // Each position is the list's count at that moment, so each column lands one past the
            // previous one; moving a line renumbers every column added after it.
            n.bodyColsList.Add(new PayAccount(n.bodyColsList.Count(), n.address).colData);
            n.bodyColsList.Add(new FIPayHeaderAccount(n.bodyColsList.Count(), n.address).colData);
            n.bodyColsList.Add(new PayAmount(n.bodyColsList.Count(), n.address).colData);
            n.bodyColsList.Add(new PayInstrumentType(n.bodyColsList.Count(), n.address).colData);
            n.bodyColsList.Add(new PayInstrumentNo(n.bodyColsList.Count(), n.address).colData);
            n.bodyColsList.Add(new PayInstrumentDate(n.bodyColsList.Count(), n.address).colData);
            n.bodyColsList.Add(new PayInstrumentDetails(n.bodyColsList.Count(), n.address).colData);
            n.bodyColsList.Add(new PayNarration(n.bodyColsList.Count(), n.address).colData);
            o.BfdList.Add(n);
            return o;
        }
        public List<ScreenLevelFunctionalityData> GetFunctionality(FTransFeaturesData configData, int transactionType)
        {
            // 1 selects the purchase rule and 2 the sales rule; any other value returns an empty
            // list rather than throwing.
            if (transactionType == 1)
                return GetPurchaseLedgerFunctionality(configData);
            else if (transactionType == 2)
                return GetSalesLedgerFunctionality(configData);
            return new List<ScreenLevelFunctionalityData>();
        }
        internal List<ScreenLevelFunctionalityData> GetSalesLedgerFunctionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> s = new List<ScreenLevelFunctionalityData>();
            ScreenLevelFunctionalityData main = new ScreenLevelFunctionalityData(0);
            main.address = FTabs.B1.ToString();
            FTransLedgerData l = new FTransLedgerData(0);
            l.Key = FCols.Amount.ToString();
            l.Date = FCols.Date.ToString();
            l.BranchId = FCols.BranchId.ToString();
            l.AccountId = FCols.AccountId.ToString();
            // The contra account is the PayAccount column on tab B1, while AccountId names the
            // FCols column.
            l.ContraAccountId = FColumnNames.PayAccount.ToString();
            l.ContraAccountIdTabName = FTabs.B1.ToString();
            // Sales posts the Amount column as a credit; the purchase rule below posts it as a
            // debit and is otherwise the same.
            l.Credit = FCols.Amount.ToString();
            l.Narration = FCols.Narration.ToString();
            l.NarrationTabName = FTabs.B1.ToString();
            l.CreditTabName = FTabs.B1.ToString();
            l.TabId = LedgerTabIds.DetailLevel.ToString();
            main._screenLevelLedgerList.Add(l);
            s.Add(main);
            return s;
        }
        internal List<ScreenLevelFunctionalityData> GetPurchaseLedgerFunctionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> s = new List<ScreenLevelFunctionalityData>();
            ScreenLevelFunctionalityData main = new ScreenLevelFunctionalityData(0);
            main.address = FTabs.B1.ToString();
            FTransLedgerData l = new FTransLedgerData(0);
            l.Key = FCols.Amount.ToString();
            l.Date = FCols.Date.ToString();
            l.BranchId = FCols.BranchId.ToString();
            l.AccountId = FCols.AccountId.ToString();
            l.ContraAccountId = FColumnNames.PayAccount.ToString();
            l.ContraAccountIdTabName = FTabs.B1.ToString();
            // Debit side, with DebitTabName set to B1, mirroring the Credit settings in the sales
            // rule.
            l.Debit = FCols.Amount.ToString();
            l.Narration = FCols.Narration.ToString();
            l.NarrationTabName = FTabs.B1.ToString();
            l.DebitTabName = FTabs.B1.ToString();
            l.TabId = LedgerTabIds.DetailLevel.ToString();
            main._screenLevelLedgerList.Add(l);
            s.Add(main);
            return s;
        }
    }
}
