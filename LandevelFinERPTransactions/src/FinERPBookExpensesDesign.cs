/*
 * Describes a book-expenses transaction screen as data. One method fills a feature configuration
 * with header sections, a body grid and their columns. A second method derives header and body
 * ledger rules and a pending rule from that configuration. Columns, sections and rules are linked
 * only by a shared address string taken from an FTabs value. Functionality checks HfdList and
 * BfdList, which GetSystemDefinedColumns fills, so it yields an empty list for a configuration
 * whose lists are still empty.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System.Windows.Controls.Primitives;

namespace Landevel.FinERP.Transactions
{
    /// <summary>
    /// The struct's only state is the context-menu reference captured at construction; both methods
    /// otherwise work on the configuration passed in.
    /// </summary>
    public struct FinERPBookExpensesDesign
    {
        /// <summary>
        /// Null when the constructor argument does not implement IFContextMenu, because the
        /// assignment uses an as-cast rather than a direct cast; it is handed to the body's Delete
        /// menu item.
        /// </summary>
        IFContextMenu _icontextMenu;

        public FinERPBookExpensesDesign(object obj)
        {
            _icontextMenu = obj as IFContextMenu;
        }
        #region Columns
        /// <summary>
        /// Adds to the lists already present on configData and never clears them first, so anything
        /// already in HeaderColsList, HfdList or BfdList stays ahead of these entries.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "BE";

            #region Header
            #region Header Initialization
            // Section for the two controls placed at the Header address, at most 25 high; its
            // columns are added before all others, though the section itself is registered last in
            // HfdList.
            HFD headerS1Data = new HFD(0)
            {
                MaxHeaderHeight = 25,
                address = FTabs.Header.ToString()
            };

            // Each column's first argument is the column count before the add, so with an empty
            // list the bill-adjustment column gets 0 and the inclusive column 1; later sections
            // continue from 2 because all header sections share one HeaderColsList.
            configData.HeaderColsList.Add(new FinBillsAdjustment(configData.HeaderColsList.Count(), headerS1Data.address).colData);
            configData.HeaderColsList.Add(new FinInclusive(configData.HeaderColsList.Count(), headerS1Data.address).colData);

            // Main header group box with no extra row or column definitions; every column from
            // FinDate to FinRemarks is placed in it through its Header1 address.
            HFD headerT1Data = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 40,
                GBName = "Header",
                RowDefinitions = 0,
                ColumnDefinitions = 0,
                address = FTabs.Header1.ToString()
            };
            #endregion
            configData.HeaderColsList.Add(new FinDate(configData.HeaderColsList.Count(), headerT1Data.address).colData);
            configData.HeaderColsList.Add(new FinBranch(configData.HeaderColsList.Count(), headerT1Data.address).colData);
            // The account column is restricted with MstTypeGroups.Cash, the only header column
            // here given a third constructor argument.
            configData.HeaderColsList.Add(new FinAccount(configData.HeaderColsList.Count(), headerT1Data.address,MstTypeGroups.Cash).colData);
            configData.HeaderColsList.Add(new FinRoundoffAccount(configData.HeaderColsList.Count(), headerT1Data.address).colData);
            configData.HeaderColsList.Add(new FinCGSTAccount(configData.HeaderColsList.Count(), headerT1Data.address).colData);
            configData.HeaderColsList.Add(new FinSGSTAccount(configData.HeaderColsList.Count(), headerT1Data.address).colData);
            configData.HeaderColsList.Add(new FinIGSTAccount(configData.HeaderColsList.Count(), headerT1Data.address).colData);
            configData.HeaderColsList.Add(new ValmeLinClass(configData.HeaderColsList.Count(), headerT1Data.address).colData);
            configData.HeaderColsList.Add(new FinVoucherType(configData.HeaderColsList.Count(), headerT1Data.address).colData);
            configData.HeaderColsList.Add(new FinExecutive(configData.HeaderColsList.Count(), headerT1Data.address).colData);
            configData.HeaderColsList.Add(new FinRefBillNo(configData.HeaderColsList.Count(), headerT1Data.address).colData);
            configData.HeaderColsList.Add(new FinRefBillDate(configData.HeaderColsList.Count(), headerT1Data.address).colData);
            configData.HeaderColsList.Add(new FinRemarks(configData.HeaderColsList.Count(), headerT1Data.address).colData);

            #region Header Initialization
            // Summary box at Header2 with one column definition, holding the round-off and totals
            // columns that follow.
            HFD headerT2Data = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength =10,
                GBName= "Summary",
                RowDefinitions=0,
                ColumnDefinitions=1,
                address = FTabs.Header2.ToString()
            };
            #endregion
            // Given an empty HeaderColsList on entry, these five columns receive 15 to 19, after 2
            // Header columns and 13 Header1 columns.
            configData.HeaderColsList.Add(new FinRoundoffType(configData.HeaderColsList.Count(), headerT2Data.address).colData);
            configData.HeaderColsList.Add(new FinRoundoff(configData.HeaderColsList.Count(), headerT2Data.address).colData);
            configData.HeaderColsList.Add(new FinAdjusted(configData.HeaderColsList.Count(), headerT2Data.address).colData);
            configData.HeaderColsList.Add(new FinBillValue(configData.HeaderColsList.Count(), headerT2Data.address).colData);
            configData.HeaderColsList.Add(new FinBalance(configData.HeaderColsList.Count(), headerT2Data.address).colData);

            #region IMP:Don't remove this
            //Change address property if address fails to match with footerData address property.
            //IMP: Don't Shuffle this order
            configData.HfdList.Add(headerT1Data);
            configData.HfdList.Add(headerT2Data);
            // The Header section goes in last even though its columns came first, so a section's
            // position in HfdList does not follow its columns' indexes.
            configData.HfdList.Add(headerS1Data);
            #endregion

            #endregion

            #region Body & Footer
            #region Body & Footer Initialization
            //While Creating a control u have to use its address properties
            var bodyData = new BFD(0)
            {
                TabName = "Body",
                RequiredFooter = 1,
                address = FTabs.Body.ToString()
            };
            // The Delete item gets the body's address, tying it to this grid, and receives the
            // captured context menu, which may be null.
            var menuItem = new CustomMenuItem(_icontextMenu, "Delete") { address = bodyData.address };
            bodyData._menuItemsList = new CustomMenuItem[] { menuItem };
            #endregion           

            // Body columns are numbered in their own bodyColsList, apart from the header indexes;
            // starting from an empty list, FinROBodyAccount is 0 and FinNarration is 11.
            bodyData.bodyColsList.Add(new FinROBodyAccount(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new FinContraAccount(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new FinAmountCr(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new FinAV(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new FinCGSTRate(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new FinCGST(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new FinSGSTRate(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new FinSGST(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new FinIGSTRate(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new FinIGST(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new FinNet(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new FinNarration(bodyData.bodyColsList.Count(), bodyData.address).colData);

            #region IMP:Don't remove this
            //Change address property if address fails to match  with footerData address property.
            //IMP: Don't Shuffle this order
            configData.BfdList.Add(bodyData);

            #endregion
            #endregion
            return configData;
        }
        #endregion

        #region Functionality
        /// <summary>
        /// Builds at most one functionality entry per area, header and body, each holding rules
        /// whose fields name columns through FinColNames strings rather than carrying amounts.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            //You can attch fucntionalaties at Column Level (ie) Element,Header,Body Level here in Screen Level.
            var lst = new List<ScreenLevelFunctionalityData>();

            #region Header
            if (configData.HfdList.Count() > 0)
            {               
                // Header rules are registered under Header1, the main header address, not under
                // Header or Header2.
                var scNet_Hd = new ScreenLevelFunctionalityData(0) { address = FTabs.Header1.ToString() };

                // Round-off posting keyed on the Roundoff column: it debits RoundoffDr and credits
                // RoundoffCr between the Party account and the RoundoffAccount contra, with
                // Remarks as narration, and sets no tab names, unlike the body rules.
                var LHd1 = new FTransLedgerData(0) { Key = FinColNames.Roundoff.ToString(), Date = FinColNames.Date.ToString(), BranchId = FinColNames.Branch.ToString(), AccountId = FinColNames.Party.ToString(), ContraAccountId = FinColNames.RoundoffAccount.ToString(), Debit = FinColNames.RoundoffDr.ToString(), Credit = FinColNames.RoundoffCr.ToString(), Narration = FinColNames.Remarks.ToString() };
                scNet_Hd._screenLevelLedgerList.Add(LHd1);

                // Pending entry for the branch and party keyed on Balance, with condition Equals,
                // value "0" and type CashSubPendings converted to its integer value.
                var P1 = new TransPendingsData(0) { PendingBranch = FinColNames.Branch.ToString(), PendingBase = FinColNames.Party.ToString(), Key = FinColNames.Balance.ToString(), Condition = FConditions.Equals.ToString(), ConditionValue = "0", PendingValue = FinColNames.Balance.ToString(), PendingType = Convert.ToInt32(PendingType.CashSubPendings) };
                scNet_Hd._screenLevelPendingsList.Add(P1);

                lst.Add(scNet_Hd);
            }
            #endregion

            #region Body
            // Body rules are added only if a body section was registered; each of the four credits
            // a body column and takes Narration from the body.
            if (configData.BfdList.Count > 0)
            {              
                var scNet_Bd = new ScreenLevelFunctionalityData(0) { address = FTabs.Body.ToString() };

                // The AV rule alone also sets ContraAccountIdTabName to Body; the three tax rules
                // leave it unset for their CGSTAccount, SGSTAccount and IGSTAccount contra
                // columns.
                var LBd1 = new FTransLedgerData(0) { Key = FinColNames.AV.ToString(), Date = FinColNames.Date.ToString(),BranchId = FinColNames.Branch.ToString(), AccountId = FinColNames.Party.ToString(), ContraAccountId = FinColNames.ContraAccount.ToString(), ContraAccountIdTabName=FTabs.Body.ToString(),Credit=FinColNames.AV.ToString(),CreditTabName=FTabs.Body.ToString(), Narration=FinColNames.Narration.ToString(),NarrationTabName= FTabs.Body.ToString()};
                scNet_Bd._screenLevelLedgerList.Add(LBd1);
                // Each tax rule uses its tax column both as Key and as the credited amount, just
                // as the AV rule does with AV.
                var LBd2 = new FTransLedgerData(0) { Key = FinColNames.CGST.ToString(), Date = FinColNames.Date.ToString(), BranchId = FinColNames.Branch.ToString(), AccountId = FinColNames.Party.ToString(), ContraAccountId = FinColNames.CGSTAccount.ToString(), Credit = FinColNames.CGST.ToString(), CreditTabName = FTabs.Body.ToString(), Narration = FinColNames.Narration.ToString(), NarrationTabName = FTabs.Body.ToString() };
                scNet_Bd._screenLevelLedgerList.Add(LBd2);
                var LBd3 = new FTransLedgerData(0) { Key = FinColNames.SGST.ToString(), Date = FinColNames.Date.ToString(), BranchId = FinColNames.Branch.ToString(), AccountId = FinColNames.Party.ToString(), ContraAccountId = FinColNames.SGSTAccount.ToString(), Credit = FinColNames.SGST.ToString(), CreditTabName = FTabs.Body.ToString(), Narration = FinColNames.Narration.ToString(), NarrationTabName = FTabs.Body.ToString() };
                scNet_Bd._screenLevelLedgerList.Add(LBd3);
                var LBd4 = new FTransLedgerData(0) { Key = FinColNames.IGST.ToString(), Date = FinColNames.Date.ToString(), BranchId = FinColNames.Branch.ToString(), AccountId = FinColNames.Party.ToString(), ContraAccountId = FinColNames.IGSTAccount.ToString(), Credit = FinColNames.IGST.ToString(), CreditTabName = FTabs.Body.ToString(), Narration = FinColNames.Narration.ToString(), NarrationTabName = FTabs.Body.ToString() };
                scNet_Bd._screenLevelLedgerList.Add(LBd4);

                lst.Add(scNet_Bd);
            }
            #endregion
            // Holds zero, one or two entries: the header entry first when present, then the body
            // entry.
            return lst;
        }
        #endregion
    }
}
