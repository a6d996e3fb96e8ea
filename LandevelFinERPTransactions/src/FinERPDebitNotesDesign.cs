/*
 * Builds the screen layout and posting rules for the debit-note transaction form.
 * GetSystemDefinedColumns fills the caller's configuration with three header tabs (header,
 * information, summary) and one body grid. Each column gets the index it will hold in its list and
 * the address string of the tab it belongs to. Functionality then reads that same configuration.
 * When the tabs and grid are present, it returns a party-balance pending check and five ledger
 * mappings that tie body amounts to the party account. Call GetSystemDefinedColumns first; on an
 * unfilled configuration Functionality returns an empty list.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System.Linq;

namespace Landevel.FinERP.Transactions
{
    /// <summary>
    /// The struct holds only the context-menu handler; a default instance leaves it null, the same
    /// as constructing it with an object that is not an IFContextMenu.
    /// </summary>
    public struct FinERPDebitNotesDesign
    {
        private IFContextMenu _icontextMenu;

        public FinERPDebitNotesDesign(object obj)
        {
            // The as cast yields null instead of throwing when obj does not implement
            // IFContextMenu, so construction does not fail on a wrong argument type.
            _icontextMenu = obj as IFContextMenu;
        }

        /// <summary>
        /// Mutates the lists inside configData in place and also returns configData, so callers get
        /// the updated value whether the type is copied or shared. Each column constructor receives
        /// the list's current count as its index, so indices follow insertion order.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            //================================ Tab TransDate
            configData.DefaultVS = "DN";
            //================================ Tab Header
            var tabDataHeader = new HFD(0)
            {
                MaxHeaderHeight = 25,
                address = FTabs.HeaderControls.ToString(),
            };

            // With an empty HeaderColsList on entry, FinBillsAdjustment gets index 0 and
            // FinInclusive 1, both addressed to the header tab.
            configData.HeaderColsList.Add(new FinBillsAdjustment(configData.HeaderColsList.Count(), tabDataHeader.address).colData);
            configData.HeaderColsList.Add(new FinInclusive(configData.HeaderColsList.Count(), tabDataHeader.address).colData);

            //============== Tab Information
            var tabDataInfo = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 30,
                GBName = "Header",
                RowDefinitions = 0,
                ColumnDefinitions = 0,
                address = FTabs.InformationControls.ToString(),
            };

            // Information-tab columns continue the same count: from an empty start FinDate is 2
            // and FinRemarks is 14. Inserting, removing or reordering a line shifts the index of
            // every column added after it.
            configData.HeaderColsList.Add(new FinDate(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            configData.HeaderColsList.Add(new FinBranch(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            // The account picker is limited to the Customer group here, while the journal design
            // passes Bank.
            configData.HeaderColsList.Add(new FinAccount(configData.HeaderColsList.Count(), tabDataInfo.address, MstTypeGroups.Customer).colData);
            configData.HeaderColsList.Add(new FinRoundoffAccount(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            // The CGST, SGST and IGST account columns live in the Information tab, not the body;
            // the tax ledger mappings in Functionality name them as contra accounts.
            configData.HeaderColsList.Add(new FinCGSTAccount(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            configData.HeaderColsList.Add(new FinSGSTAccount(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            configData.HeaderColsList.Add(new FinIGSTAccount(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            configData.HeaderColsList.Add(new ValmeLinClass(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            configData.HeaderColsList.Add(new FinVoucherType(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            configData.HeaderColsList.Add(new FinExecutive(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            configData.HeaderColsList.Add(new FinRefBillNo(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            configData.HeaderColsList.Add(new FinRefBillDate(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            configData.HeaderColsList.Add(new FinRemarks(configData.HeaderColsList.Count(), tabDataInfo.address).colData);

            //============== Tab Summary
            var tabDataSummary = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 10,
                GBName = "Summary",
                RowDefinitions = 0,
                ColumnDefinitions = 1,
                address = FTabs.SummaryControls.ToString(),
            };

            // Summary columns carry on the count, so from an empty start FinRoundoffType is 15 and
            // FinBalance 19.
            configData.HeaderColsList.Add(new FinRoundoffType(configData.HeaderColsList.Count(), tabDataSummary.address).colData);
            configData.HeaderColsList.Add(new FinRoundoff(configData.HeaderColsList.Count(), tabDataSummary.address).colData);
            configData.HeaderColsList.Add(new FinAdjusted(configData.HeaderColsList.Count(), tabDataSummary.address).colData);
            configData.HeaderColsList.Add(new FinBillValue(configData.HeaderColsList.Count(), tabDataSummary.address).colData);
            configData.HeaderColsList.Add(new FinBalance(configData.HeaderColsList.Count(), tabDataSummary.address).colData);

            //================================ Tab Body
            configData.HfdList.Add(tabDataHeader);
            // Tabs join HfdList only after their columns were added. Columns are tied to a tab
            // through the shared address string, not through the HFD object. A non-empty HfdList
            // is what switches on the pending check in Functionality.
            configData.HfdList.Add(tabDataInfo);
            configData.HfdList.Add(tabDataSummary);

            // A single body grid with a footer row requested; its address ties the body columns,
            // the menu item and the ledger mappings together.
            var tabDataBody = new BFD(0)
            {
                TabName = "Body",
                RequiredFooter = 1,
                address = FTabs.BodyControls.ToString(),
            };

            // The one Delete menu item gets the body address so it acts on the body grid; the
            // handler passed in is whatever the constructor stored, possibly null.
            var ContextMenu = new CustomMenuItem(_icontextMenu, "Delete");
            ContextMenu.address = tabDataBody.address;
            tabDataBody._menuItemsList = new CustomMenuItem[] { ContextMenu };

            // Body indices count from the new BFD's own list: if it starts empty, FinROBodyAccount
            // is 0, FinAV 3 and FinNarration 17.
            tabDataBody.bodyColsList.Add(new FinROBodyAccount(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new FinContraAccount(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new FinAmountDr(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new FinAV(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new FinCGSTRate(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new FinCGST(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new FinSGSTRate(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new FinSGST(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new FinIGSTRate(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new FinIGST(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new FinNet(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new FinInstrumentType(tabDataBody.bodyColsList.Count(), tabDataBody.address, true).colData);
            tabDataBody.bodyColsList.Add(new FinInstrumentNo(tabDataBody.bodyColsList.Count(), tabDataBody.address, false).colData);
            tabDataBody.bodyColsList.Add(new FinInstrumentDate(tabDataBody.bodyColsList.Count(), tabDataBody.address, false).colData);
            tabDataBody.bodyColsList.Add(new FinInstrumentDetails(tabDataBody.bodyColsList.Count(), tabDataBody.address, true).colData);
            tabDataBody.bodyColsList.Add(new FinChargesAccount(tabDataBody.bodyColsList.Count(), tabDataBody.address, true).colData);
            tabDataBody.bodyColsList.Add(new FinCharges(tabDataBody.bodyColsList.Count(), tabDataBody.address, true).colData);
            tabDataBody.bodyColsList.Add(new FinNarration(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);

            // Adding the body tab is what lets Functionality build the ledger mappings.
            configData.BfdList.Add(tabDataBody);
            return configData;
        }

        /// <summary>
        /// Derives screen-level rules from a configuration already filled by
        /// GetSystemDefinedColumns. It returns zero, one or two ScreenLevelFunctionalityData items,
        /// depending on whether HfdList and BfdList hold anything.
        /// </summary>
        internal System.Collections.Generic.List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            //========================= Screen level pendings =========================================================
            var returnList = new System.Collections.Generic.List<ScreenLevelFunctionalityData>();
            // Skipped when no header tabs were registered, so calling this before
            // GetSystemDefinedColumns yields no pending check.
            if (configData.HfdList.Count() > 0)
            {
                var screenLevelFunctionality = new ScreenLevelFunctionalityData(0);
                screenLevelFunctionality.address = FTabs.InformationControls.ToString();

                // A CheckPartyBalance pending, scoped by the Branch and Party columns. It applies
                // while the Balance column is not equal to the string "0".
                var data = new TransPendingsData(0);
                data.PendingBranch = FinColNames.Branch.ToString();
                data.PendingBase = FinColNames.Party.ToString();
                data.Key = FinColNames.Balance.ToString();
                data.Condition = FConditions.NotEquals.ToString();
                data.ConditionValue = "0";
                data.PendingValue = FinColNames.Balance.ToString();
                // Convert.ToInt32 stores the enum's underlying number, since the field takes an
                // int.
                data.PendingType = System.Convert.ToInt32(PendingType.CheckPartyBalance);
                screenLevelFunctionality._screenLevelPendingsList.Add(data);

                returnList.Add(screenLevelFunctionality);
            }
            //========================= Screen level Ledger properties =========================================================
            if (configData.BfdList.Count > 0)
            {
                // Ledger mappings hang off the body address; each entry below reads one body
                // amount column.
                var screenLevelFunctionality = new ScreenLevelFunctionalityData(0);
                screenLevelFunctionality.address = FTabs.BodyControls.ToString();
                // Every entry shares the Date, Branch and Party columns and varies only Key,
                // amount column and contra account. Here the Charges amount is debited against the
                // ChargesAccount body column.
                var data = new FTransLedgerData(0);
                data.Key = FinColNames.Charges.ToString();
                data.Date = FinColNames.Date.ToString();
                data.BranchId = FinColNames.Branch.ToString();
                data.AccountId = FinColNames.Party.ToString();

                data.ContraAccountId = FinColNames.ChargesAccount.ToString();
                data.ContraAccountIdTabName = FTabs.BodyControls.ToString();
                data.Debit = FinColNames.Charges.ToString();
                data.DebitTabName = FTabs.BodyControls.ToString();
                data.Narration = FinColNames.Narration.ToString();
                data.NarrationTabName = FTabs.BodyControls.ToString();
                screenLevelFunctionality._screenLevelLedgerList.Add(data);

                // A fresh instance per entry keeps fields set for the previous entry, such as its
                // tab names, from carrying into this one.
                data = new FTransLedgerData(0);
                data.Key = FinColNames.AV.ToString();
                data.Date = FinColNames.Date.ToString();
                data.BranchId = FinColNames.Branch.ToString();
                data.AccountId = FinColNames.Party.ToString();

                // AV is debited against the row's ContraAccount column, both taken from the body.
                data.ContraAccountId = FinColNames.ContraAccount.ToString();
                data.ContraAccountIdTabName = FTabs.BodyControls.ToString();
                data.Debit = FinColNames.AV.ToString();
                data.DebitTabName = FTabs.BodyControls.ToString();
                data.Narration = FinColNames.Narration.ToString();
                data.NarrationTabName = FTabs.BodyControls.ToString();
                screenLevelFunctionality._screenLevelLedgerList.Add(data);

                data = new FTransLedgerData(0);
                data.Key = FinColNames.CGST.ToString();
                data.Date = FinColNames.Date.ToString();
                data.BranchId = FinColNames.Branch.ToString();
                data.AccountId = FinColNames.Party.ToString();

                // ContraAccountIdTabName is left unset for the three tax entries, whose account
                // columns sit in the Information tab rather than the body.
                data.ContraAccountId = FinColNames.CGSTAccount.ToString();
                data.Debit = FinColNames.CGST.ToString();
                data.DebitTabName = FTabs.BodyControls.ToString();
                data.Narration = FinColNames.Narration.ToString();
                data.NarrationTabName = FTabs.BodyControls.ToString();
                screenLevelFunctionality._screenLevelLedgerList.Add(data);

                data = new FTransLedgerData(0);
                data.Key = FinColNames.SGST.ToString();
                data.Date = FinColNames.Date.ToString();
                data.BranchId = FinColNames.Branch.ToString();
                data.AccountId = FinColNames.Party.ToString();

                data.ContraAccountId = FinColNames.SGSTAccount.ToString();
                data.Debit = FinColNames.SGST.ToString();
                data.DebitTabName = FTabs.BodyControls.ToString();
                data.Narration = FinColNames.Narration.ToString();
                data.NarrationTabName = FTabs.BodyControls.ToString();
                screenLevelFunctionality._screenLevelLedgerList.Add(data);

                data = new FTransLedgerData(0);
                data.Key = FinColNames.IGST.ToString();
                data.Date = FinColNames.Date.ToString();
                data.BranchId = FinColNames.Branch.ToString();
                data.AccountId = FinColNames.Party.ToString();

                data.ContraAccountId = FinColNames.IGSTAccount.ToString();
                data.Debit = FinColNames.IGST.ToString();
                data.DebitTabName = FTabs.BodyControls.ToString();
                data.Narration = FinColNames.Narration.ToString();
                data.NarrationTabName = FTabs.BodyControls.ToString();
                screenLevelFunctionality._screenLevelLedgerList.Add(data);

                returnList.Add(screenLevelFunctionality);
            }
            // Holds the pending item first and the ledger item second when both conditions held.
            return returnList;
        }
    }
}
