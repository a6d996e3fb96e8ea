/*
 * Fills a cash-receipt transaction configuration and then derives its ledger posting rules from
 * it. GetSystemDefinedColumns writes the voucher code "CR", three header groups with their
 * columns, and one body grid with its columns and a Delete menu item into the passed
 * FTransFeaturesData, then returns it. Functionality reads that same object afterwards. Only when
 * the object holds a body grid does it return one screen-level record for the sled tab, carrying
 * five ledger posting entries. The context-menu object given to the constructor is used only to
 * build the body's Delete item.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using Microsoft.Win32;
using System.Collections.Generic;

using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using ZendaVan.BriroRen.Helpers;

namespace Landevel.FinERP.Transactions
{
    public struct FinERPCashReceiptsDesign
    {
        /// <summary>
        /// Set from the constructor argument with an as cast, so it is null when that object does
        /// not implement IFContextMenu, or when the struct is created without that constructor; the
        /// Delete menu item then receives that null.
        /// </summary>
        IFContextMenu _icontextMenu;
        public FinERPCashReceiptsDesign(object obj)
        {
            _icontextMenu = (obj as IFContextMenu);
        }

        /// <summary>
        /// Mutates configData in place and returns the same instance. All header columns share
        /// configData.HeaderColsList, and each takes the list's count at the moment it is added as
        /// its index, so numbering runs on across the three groups. With an empty list,
        /// FinInclusive gets 0, FinDate 1, FinRemarks 13, FinRoundoffType 14 and FinBillValue 16,
        /// so adding, removing or reordering a line shifts every index after it.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "CR";

            #region Header Data Implementations

            // First header group, addressed by FTabs.abra, holding a single column and limited to
            // a header height of 25.
            var hfd = new HFD(0)
            {
                MaxHeaderHeight = 25,
                address = FTabs.abra.ToString()
            };
            // Only the colData of each new column object is stored in the list.
            configData.HeaderColsList.Add(new FinInclusive(configData.HeaderColsList.Count(), hfd.address).colData);

            // Main header group: the thirteen columns from the date through the remarks all carry
            // the HCM address, which is what ties them to this group.
            var hfdHCM = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 30,
                GBName = "Header",
                RowDefinitions = 0,
                ColumnDefinitions = 0,
                address = FTabs.HCM.ToString()
            };
            configData.HeaderColsList.Add(new FinDate(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinBranch(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinCashAccount(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinRoundoffAccount(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinCGSTAccount(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinSGSTAccount(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinIGSTAccount(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new ValmeLinClass(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinVoucherType(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinExecutive(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinRefBillNo(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinRefBillDate(configData.HeaderColsList.Count(), hfdHCM.address).colData);
            configData.HeaderColsList.Add(new FinRemarks(configData.HeaderColsList.Count(), hfdHCM.address).colData);


            // Summary group for the round-off and bill value columns, addressed by SCM; unlike the
            // main group it sets ColumnDefinitions to 1 and GridLength to 10.
            var hfdRound = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 10,
                GBName = "Summary",
                RowDefinitions = 0,
                ColumnDefinitions = 1,
                address = FTabs.SCM.ToString()
            };
            configData.HeaderColsList.Add(new FinRoundoffType(configData.HeaderColsList.Count(), hfdRound.address).colData);
            configData.HeaderColsList.Add(new FinRoundoff(configData.HeaderColsList.Count(), hfdRound.address).colData);
            configData.HeaderColsList.Add(new FinBillValue(configData.HeaderColsList.Count(), hfdRound.address).colData);
            
            // Groups are registered only after their columns are added, in the order abra, HCM,
            // SCM; each column refers to its group by the address string it was given.
            configData.HfdList.Add(hfd);
            configData.HfdList.Add(hfdHCM);
            configData.HfdList.Add(hfdRound);

            #endregion

            #region Body Data Implementation

            //Body Data Implementation
            var bfd = new BFD(0)
            {
                TabName = "Body",
                RequiredFooter = 1,
                address = FTabs.sled.ToString(),
            };
            // The Delete item receives _icontextMenu, which may be null as noted on that field,
            // and is given the body's sled address.
            CustomMenuItem custhisMI = new CustomMenuItem(_icontextMenu, "Delete");
            custhisMI.address = bfd.address;
            bfd._menuItemsList = new CustomMenuItem[] { custhisMI };

            // Body columns are numbered from bfd.bodyColsList's count in the same way as the
            // header, so with an empty list they run from 0 for FinROCashAccount to 17 for
            // FinNarration.
            bfd.bodyColsList.Add(new FinROCashAccount(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FinContraAccount(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FinAmountDr(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FinAV(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FinCGSTRate(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FinCGST(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FinSGSTRate(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FinSGST(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FinIGSTRate(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FinIGST(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FinNet(bfd.bodyColsList.Count(), bfd.address).colData);
            // These six instrument and charges columns pass a third argument of true, which the
            // other body columns do not pass.
            bfd.bodyColsList.Add(new FinInstrumentType(bfd.bodyColsList.Count(), bfd.address,true).colData);
            bfd.bodyColsList.Add(new FinInstrumentNo(bfd.bodyColsList.Count(), bfd.address, true).colData);
            bfd.bodyColsList.Add(new FinInstrumentDate(bfd.bodyColsList.Count(), bfd.address, true).colData);
            bfd.bodyColsList.Add(new FinInstrumentDetails(bfd.bodyColsList.Count(), bfd.address, true).colData);
            bfd.bodyColsList.Add(new FinChargesAccount(bfd.bodyColsList.Count(), bfd.address, true).colData);
            bfd.bodyColsList.Add(new FinCharges(bfd.bodyColsList.Count(), bfd.address, true).colData);
            bfd.bodyColsList.Add(new FinNarration(bfd.bodyColsList.Count(), bfd.address).colData);
            configData.BfdList.Add(bfd);
            #endregion

            return configData;
        }

        /// <summary>
        /// Must be given the configData that GetSystemDefinedColumns has filled; if BfdList is
        /// empty the returned list is empty. Each ledger entry refers to its fields by FinColNames
        /// strings, not by column index.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> sldList = new List<ScreenLevelFunctionalityData>();

            if (configData.HfdList.Count() > 0)
            {
            }
            if (configData.BfdList.Count > 0)
            {
                // One record for the sled tab collects all five posting entries, added in the
                // order Charges, AV, CGST, SGST, IGST.
                ScreenLevelFunctionalityData sld = new ScreenLevelFunctionalityData(0);
                sld.address = FTabs.sled.ToString();

                /* Ledger Posting Data */
                FTransLedgerData tld1 = new FTransLedgerData(0);
                // Charges entry pairs the cash account with the charges account and debits the
                // Charges field; Date, Branch and the cash account carry no tab name, while the
                // contra, debit and narration fields name sled.
                tld1.Key = FinColNames.Charges.ToString();
                tld1.Date = FinColNames.Date.ToString();
                tld1.BranchId = FinColNames.Branch.ToString();
                tld1.AccountId = FinColNames.CashAccount.ToString();
                tld1.ContraAccountId = FinColNames.ChargesAccount.ToString();
                tld1.ContraAccountIdTabName = FTabs.sled.ToString();
                tld1.Debit = FinColNames.Charges.ToString();
                tld1.DebitTabName = FTabs.sled.ToString();
                tld1.Narration = FinColNames.Narration.ToString();
                tld1.NarrationTabName = FTabs.sled.ToString();
                sld._screenLevelLedgerList.Add(tld1);

                FTransLedgerData tld2 = new FTransLedgerData(0);
                // Same shape as the charges entry, except that the AV value is debited against the
                // row's contra account.
                tld2.Key = FinColNames.AV.ToString();
                tld2.Date = FinColNames.Date.ToString();
                tld2.BranchId = FinColNames.Branch.ToString();
                tld2.AccountId = FinColNames.CashAccount.ToString();
                tld2.ContraAccountId = FinColNames.ContraAccount.ToString();
                tld2.ContraAccountIdTabName = FTabs.sled.ToString();
                tld2.Debit = FinColNames.AV.ToString();
                tld2.DebitTabName = FTabs.sled.ToString();
                tld2.Narration = FinColNames.Narration.ToString();
                tld2.NarrationTabName = FTabs.sled.ToString();
                sld._screenLevelLedgerList.Add(tld2);

                FTransLedgerData tld3 = new FTransLedgerData(0);
                // The three tax entries differ from the first two: they fill Credit and
                // CreditTabName instead of Debit, pairing the cash account with the CGST, SGST or
                // IGST account.
                tld3.Key = FinColNames.CGST.ToString();
                tld3.Date = FinColNames.Date.ToString();
                tld3.BranchId = FinColNames.Branch.ToString();
                tld3.AccountId = FinColNames.CashAccount.ToString();
                tld3.ContraAccountId = FinColNames.CGSTAccount.ToString();
                tld3.Credit = FinColNames.CGST.ToString();
                tld3.CreditTabName = FTabs.sled.ToString();
                tld3.Narration = FinColNames.Narration.ToString();
                tld3.NarrationTabName = FTabs.sled.ToString();
                sld._screenLevelLedgerList.Add(tld3);

                FTransLedgerData tld4 = new FTransLedgerData(0);
                tld4.Key = FinColNames.SGST.ToString();
                tld4.Date = FinColNames.Date.ToString();
                tld4.BranchId = FinColNames.Branch.ToString();
                tld4.AccountId = FinColNames.CashAccount.ToString();
                tld4.ContraAccountId = FinColNames.SGSTAccount.ToString();
                tld4.Credit = FinColNames.SGST.ToString();
                tld4.CreditTabName = FTabs.sled.ToString();
                tld4.Narration = FinColNames.Narration.ToString();
                tld4.NarrationTabName = FTabs.sled.ToString();
                sld._screenLevelLedgerList.Add(tld4);

                FTransLedgerData tld5 = new FTransLedgerData(0);
                tld5.Key = FinColNames.IGST.ToString();
                tld5.Date = FinColNames.Date.ToString();
                tld5.BranchId = FinColNames.Branch.ToString();
                tld5.AccountId = FinColNames.CashAccount.ToString();
                tld5.ContraAccountId = FinColNames.IGSTAccount.ToString();
                tld5.Credit = FinColNames.IGST.ToString();
                tld5.CreditTabName = FTabs.sled.ToString();
                tld5.Narration = FinColNames.Narration.ToString();
                tld5.NarrationTabName = FTabs.sled.ToString();
                sld._screenLevelLedgerList.Add(tld5);

                sldList.Add(sld);
            }
            return sldList;
        }
    }
}
