/*
 * Builds the design of a book-incomes transaction screen and the postings that screen drives.
 * GetSystemDefinedColumns fills a FTransFeaturesData with three header groups, their columns, and
 * one body tab that has a Delete menu item and twelve columns. Functionality then reads that data
 * and returns one functionality entry per area. The header entry holds a roundoff ledger line and
 * a bill-based pending rule. The body entry holds four ledger lines keyed on the AV, CGST, SGST
 * and IGST columns. Call GetSystemDefinedColumns first, because Functionality only emits an area
 * whose list in configData already has entries.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using TalleTor;
using TalleTor.DataModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.Helpers;

namespace Landevel.FinERP.Transactions
{

    /// <summary>
    /// This segment is system designed interface
    /// </summary>
    public struct FinERPBookIncomesDesign
    {

        /// <summary>
        /// Context menu passed to every body menu item this struct builds; it is null when the
        /// constructor argument is not an IFContextMenu.
        /// </summary>
        private IFContextMenu _icontextMenu;

        /// <summary>
        /// The `as` cast never throws; an argument of another type just leaves the menu null.
        /// </summary>
        public FinERPBookIncomesDesign(Object obj)
        {
            _icontextMenu = obj as IFContextMenu;
        }

        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Sets the default to the literal "BI" before any column is added.
            configData.DefaultVS = "BI";

            // A small group addressed to DescTab2; its columns are added before the main header
            // group's, so they take the first indexes.
            var header1 = new HFD(0)
            {
                MaxHeaderHeight = 25,
                address = FTabs.DescTab2.ToString()
            };
            // Each column's index is the list's count at the moment it is added, so indexes follow
            // call order across all header groups. Reordering these lines renumbers every later
            // column.
            configData.HeaderColsList.Add(new FinBillsAdjustment(configData.HeaderColsList.Count(), header1.address).colData);
            configData.HeaderColsList.Add(new FinInclusive(configData.HeaderColsList.Count(), header1.address).colData);

            // The main header group. Its thirteen columns take the indexes that follow the
            // DescTab2 pair; from an empty list that means 2 for Date through 14 for Remarks.
            var header0 = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 40,
                GBName = "Header",
                RowDefinitions = 0,
                ColumnDefinitions = 0,
                address = FTabs.Header.ToString()
            };
            configData.HeaderColsList.Add(new FinDate(configData.HeaderColsList.Count(), header0.address).colData);
            configData.HeaderColsList.Add(new FinBranch(configData.HeaderColsList.Count(), header0.address).colData);
            // The party account column is the only one given a master type group, and it is
            // limited to parties.
            configData.HeaderColsList.Add(new FinAccount(configData.HeaderColsList.Count(), header0.address, TalleTor.LandevelEnums.MstTypeGroups.Party).colData);
            configData.HeaderColsList.Add(new FinRoundoffAccount(configData.HeaderColsList.Count(), header0.address).colData);
            configData.HeaderColsList.Add(new FinCGSTAccount(configData.HeaderColsList.Count(), header0.address).colData);
            configData.HeaderColsList.Add(new FinSGSTAccount(configData.HeaderColsList.Count(), header0.address).colData);
            configData.HeaderColsList.Add(new FinIGSTAccount(configData.HeaderColsList.Count(), header0.address).colData);
            configData.HeaderColsList.Add(new ValmeLinClass(configData.HeaderColsList.Count(), header0.address).colData);
            configData.HeaderColsList.Add(new FinVoucherType(configData.HeaderColsList.Count(), header0.address).colData);
            configData.HeaderColsList.Add(new FinExecutive(configData.HeaderColsList.Count(), header0.address).colData);
            configData.HeaderColsList.Add(new FinRefBillNo(configData.HeaderColsList.Count(), header0.address).colData);
            configData.HeaderColsList.Add(new FinRefBillDate(configData.HeaderColsList.Count(), header0.address).colData);
            configData.HeaderColsList.Add(new FinRemarks(configData.HeaderColsList.Count(), header0.address).colData);

            // The Summary group has ColumnDefinitions set to 1, while the main header group uses
            // 0.
            var header2 = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 10,
                GBName = "Summary",
                RowDefinitions = 0,
                ColumnDefinitions = 1,
                address = FTabs.Summary.ToString()
            };
            // Summary columns continue the same numbering; from an empty list Roundoff type gets
            // 15 and Balance gets 19.
            configData.HeaderColsList.Add(new FinRoundoffType(configData.HeaderColsList.Count(), header2.address).colData);
            configData.HeaderColsList.Add(new FinRoundoff(configData.HeaderColsList.Count(), header2.address).colData);
            configData.HeaderColsList.Add(new FinAdjusted(configData.HeaderColsList.Count(), header2.address).colData);
            configData.HeaderColsList.Add(new FinBillValue(configData.HeaderColsList.Count(), header2.address).colData);
            configData.HeaderColsList.Add(new FinBalance(configData.HeaderColsList.Count(), header2.address).colData);

            // Groups are registered in the order header, summary, DescTab2, which differs from the
            // order their columns were numbered in.
            configData.HfdList.Add(header0);
            configData.HfdList.Add(header2);
            configData.HfdList.Add(header1);

            // RequiredFooter is 1 only on the body tab; body columns are numbered in their own
            // list, apart from the header columns.
            var body = new BFD(0)
            {
                TabName = "Body",
                RequiredFooter = 1,
                address = FTabs.Body.ToString()
            };
            // The Delete item shares the body's address, so it is tied to the body tab.
            var _deleteMenItem = new CustomMenuItem(_icontextMenu, "Delete") { address = body.address };
            body._menuItemsList = new CustomMenuItem[] { _deleteMenItem };

            // From an empty body list these twelve columns get indexes 0 to 11, in the order
            // written.
            body.bodyColsList.Add(new FinROBodyAccount(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinContraAccount(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinAmountDr(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinAV(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinCGSTRate(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinCGST(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinSGSTRate(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinSGST(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinIGSTRate(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinIGST(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinNet(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinNarration(body.bodyColsList.Count(), body.address).colData);

            // The body tab is added only after all its columns and the menu are set.
            configData.BfdList.Add(body);

            return configData;
        }

        /// <summary>
        /// Walks no columns; it only checks whether any header groups and body tabs exist, so an
        /// empty configData returns an empty list.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            var funcList = new List<ScreenLevelFunctionalityData>();

            // Header functionality depends only on HfdList having an entry, not on which groups it
            // holds.
            if (configData.HfdList.Count() > 0)
            {
                var headerf = new ScreenLevelFunctionalityData(0)
                {
                    address = FTabs.Header.ToString()
                };

                // The ledger fields hold column names rather than values: a Roundoff row posts
                // from the Party account against the RoundoffAccount, with RoundoffDr and
                // RoundoffCr as the debit and credit sides. No tab name is set on any of its
                // fields.
                var headerf1L = new FTransLedgerData(0)
                {
                    Key = FinColNames.Roundoff.ToString(),
                    Date = FinColNames.Date.ToString(),
                    BranchId = FinColNames.Branch.ToString(),
                    AccountId = FinColNames.Party.ToString(),
                    ContraAccountId = FinColNames.RoundoffAccount.ToString(),
                    Debit = FinColNames.RoundoffDr.ToString(),
                    Credit = FinColNames.RoundoffCr.ToString(),
                    Narration = FinColNames.Remarks.ToString()
                };
                headerf._screenLevelLedgerList.Add(headerf1L);
                // Records a bill-based pending for each branch and party whose Balance column is
                // greater than "0"; the Balance column is both the key and the pending amount.
                var headerf4 = new TransPendingsData(0)
                {
                    PendingBranch = FinColNames.Branch.ToString(),
                    PendingBase = FinColNames.Party.ToString(),
                    Key = FinColNames.Balance.ToString(),
                    Condition = FConditions.GreaterThan.ToString(),
                    ConditionValue = "0",
                    PendingValue = FinColNames.Balance.ToString(),
                    PendingType = Convert.ToInt32(TalleTor.LandevelEnums.PendingType.BillBased)
                };
                headerf._screenLevelPendingsList.Add(headerf4);
                funcList.Add(headerf);
            }

            // The body entry is added only when at least one body tab exists.
            if (configData.BfdList.Count > 0){

                var detailf = new ScreenLevelFunctionalityData(0)
                {
                    address = FTabs.Body.ToString()
                };

                // The assessable-value line is the only one that names Body as the tab of its
                // contra account, because its contra account comes from the body row. Date, Branch
                // and Party carry no tab name.
                var detailf1 = new FTransLedgerData(0)
                {
                    Key = FinColNames.AV.ToString(),
                    Date = FinColNames.Date.ToString(),
                    BranchId = FinColNames.Branch.ToString(),
                    AccountId = FinColNames.Party.ToString(),
                    ContraAccountId = FinColNames.ContraAccount.ToString(),
                    ContraAccountIdTabName = FTabs.Body.ToString(),
                    Debit = FinColNames.AV.ToString(),
                    DebitTabName = FTabs.Body.ToString(),
                    Narration = FinColNames.Narration.ToString(),
                    NarrationTabName = FTabs.Body.ToString()
                };
                detailf._screenLevelLedgerList.Add(detailf1);

                // The CGST, SGST and IGST lines follow one pattern. The tax amount from the body
                // row is the debit, the tax account column is the contra account, and no contra
                // tab name is set.
                var detailf2 = new FTransLedgerData(0)
                {
                    Key = FinColNames.CGST.ToString(),
                    Date = FinColNames.Date.ToString(),
                    BranchId = FinColNames.Branch.ToString(),
                    AccountId = FinColNames.Party.ToString(),
                    ContraAccountId = FinColNames.CGSTAccount.ToString(),
                    Debit = FinColNames.CGST.ToString(),
                    DebitTabName = FTabs.Body.ToString(),
                    Narration = FinColNames.Narration.ToString(),
                    NarrationTabName = FTabs.Body.ToString()
                };
                detailf._screenLevelLedgerList.Add(detailf2);

                var detailf3 = new FTransLedgerData(0)
                {
                    Key = FinColNames.SGST.ToString(),
                    Date = FinColNames.Date.ToString(),
                    BranchId = FinColNames.Branch.ToString(),
                    AccountId = FinColNames.Party.ToString(),
                    ContraAccountId = FinColNames.SGSTAccount.ToString(),
                    Debit = FinColNames.SGST.ToString(),
                    DebitTabName = FTabs.Body.ToString(),
                    Narration = FinColNames.Narration.ToString(),
                    NarrationTabName = FTabs.Body.ToString()
                };
                detailf._screenLevelLedgerList.Add(detailf3);

                var detailf4 = new FTransLedgerData(0)
                {
                    Key = FinColNames.IGST.ToString(),
                    Date = FinColNames.Date.ToString(),
                    BranchId = FinColNames.Branch.ToString(),
                    AccountId = FinColNames.Party.ToString(),
                    ContraAccountId = FinColNames.IGSTAccount.ToString(),
                    Debit = FinColNames.IGST.ToString(),
                    DebitTabName = FTabs.Body.ToString(),
                    Narration = FinColNames.Narration.ToString(),
                    NarrationTabName = FTabs.Body.ToString()
                };
                detailf._screenLevelLedgerList.Add(detailf4);

                // Four ledger lines go into one body entry, one for each amount the body row
                // carries.
                funcList.Add(detailf);
            }

            // The list holds zero, one or two entries: header first, then body.
            return funcList;
        }
    }
}
