/*
 * Builds the screen setup for a party receipts transaction: header columns grouped into three
 * header sections, one body grid with a Delete menu item, and the screen-level rules tied to them.
 * GetSystemDefinedColumns fills the passed FTransFeaturesData and returns it. Functionality then
 * reads HfdList and BfdList from that data to add a party-balance pending rule for the first
 * header section and two ledger postings for the body. Functionality adds entries only when those
 * lists are non-empty, so it depends on being given data that GetSystemDefinedColumns has already
 * filled.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.DataModel;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace Landevel.FinERP.Transactions
{
    /// <summary>
    /// As a struct, each copy holds the same menu reference, and a default instance leaves
    /// _icontextMenu null.
    /// </summary>
    public struct FinERPPartyReceiptsDesign
    {
        /// <summary>
        /// Handler target given to the body grid's Delete menu item.
        /// </summary>
        IFContextMenu _icontextMenu;

        public FinERPPartyReceiptsDesign(object obj)
        {
            // The `as` cast yields null instead of throwing when obj is not an IFContextMenu, and
            // that null then reaches the Delete item.
            _icontextMenu = obj as IFContextMenu;
        }

        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "PR";

            // Each column's index is the list count at the moment it is added, so indexes follow
            // insertion order across all sections: the two Roundoff columns get 0 and 1, Date gets
            // 2, Remarks 14 and Balance 19. Inserting or reordering lines shifts every later
            // index.
            HFD hfdRoundoff = new HFD(0) { MaxHeaderHeight = 25, address = FTabs.Roundoff.ToString() };
            // Columns are tied to their section only by the section's address string, not by the
            // order of HfdList.
            configData.HeaderColsList.Add(new FinBillsAdjustment(configData.HeaderColsList.Count(), hfdRoundoff.address).colData);
            configData.HeaderColsList.Add(new FinInclusive(configData.HeaderColsList.Count(), hfdRoundoff.address).colData);

            // General section holds the main entry fields, with no row or column definitions set.
            HFD hfdGeneral = new HFD(0) { MaxHeaderHeight = 300, GridLength = 30, GBName = "Header", RowDefinitions = 0, ColumnDefinitions = 0, address = FTabs.General.ToString() };
            configData.HeaderColsList.Add(new FinDate(configData.HeaderColsList.Count(), hfdGeneral.address).colData);
            configData.HeaderColsList.Add(new FinBranch(configData.HeaderColsList.Count(), hfdGeneral.address).colData);
            configData.HeaderColsList.Add(new FinParty(configData.HeaderColsList.Count(), hfdGeneral.address).colData);
            configData.HeaderColsList.Add(new FinRoundoffAccount(configData.HeaderColsList.Count(), hfdGeneral.address).colData);
            configData.HeaderColsList.Add(new FinCGSTAccount(configData.HeaderColsList.Count(), hfdGeneral.address).colData);
            configData.HeaderColsList.Add(new FinSGSTAccount(configData.HeaderColsList.Count(), hfdGeneral.address).colData);
            configData.HeaderColsList.Add(new FinIGSTAccount(configData.HeaderColsList.Count(), hfdGeneral.address).colData);
            configData.HeaderColsList.Add(new ValmeLinClass(configData.HeaderColsList.Count(), hfdGeneral.address).colData);
            configData.HeaderColsList.Add(new FinVoucherType(configData.HeaderColsList.Count(), hfdGeneral.address).colData);
            configData.HeaderColsList.Add(new FinExecutive(configData.HeaderColsList.Count(), hfdGeneral.address).colData);
            configData.HeaderColsList.Add(new FinRefBillNo(configData.HeaderColsList.Count(), hfdGeneral.address).colData);
            configData.HeaderColsList.Add(new FinRefBillDate(configData.HeaderColsList.Count(), hfdGeneral.address).colData);
            configData.HeaderColsList.Add(new FinRemarks(configData.HeaderColsList.Count(), hfdGeneral.address).colData);

            // Summary section uses one column definition and a shorter GridLength than General.
            HFD hfdSummary = new HFD(0) { MaxHeaderHeight = 300, GridLength = 10, GBName = "Summary", RowDefinitions = 0, ColumnDefinitions = 1, address = FTabs.Summary.ToString() };
            configData.HeaderColsList.Add(new FinRoundoffType(configData.HeaderColsList.Count(), hfdSummary.address).colData);
            configData.HeaderColsList.Add(new FinRoundoff(configData.HeaderColsList.Count(), hfdSummary.address).colData);
            configData.HeaderColsList.Add(new FinAdjusted(configData.HeaderColsList.Count(), hfdSummary.address).colData);
            configData.HeaderColsList.Add(new FinHAmount(configData.HeaderColsList.Count(), hfdSummary.address).colData);
            configData.HeaderColsList.Add(new FinBalance(configData.HeaderColsList.Count(), hfdSummary.address).colData);

            // The order of HfdList differs from the order columns were added. General must stay
            // first because Functionality binds the party-balance rule to HfdList[0].
            configData.HfdList.Add(hfdGeneral);
            configData.HfdList.Add(hfdSummary);
            configData.HfdList.Add(hfdRoundoff);

            // The body address PartyReceiptsBody is repeated as a literal in Functionality's
            // ledger entries, so changing it here needs the same change there.
            BFD bfdLines = new BFD(0) { TabName = "Body", RequiredFooter = 1, address = FTabs.PartyReceiptsBody.ToString() };

            // The item's address ties the Delete action to this body grid.
            CustomMenuItem itemDelete = new CustomMenuItem(_icontextMenu, "Delete") { address = bfdLines.address };
            bfdLines._menuItemsList = new CustomMenuItem[] { itemDelete };
            // Body column indexes come from the body list count in the same way, running from 0
            // for the account column to 17 for Narration.
            bfdLines.bodyColsList.Add(new FinROBodyAccount(bfdLines.bodyColsList.Count(), bfdLines.address).colData);
            bfdLines.bodyColsList.Add(new FinContraAccount(bfdLines.bodyColsList.Count(), bfdLines.address).colData);
            bfdLines.bodyColsList.Add(new FinAmountCr(bfdLines.bodyColsList.Count(), bfdLines.address).colData);
            bfdLines.bodyColsList.Add(new FinAV(bfdLines.bodyColsList.Count(), bfdLines.address).colData);
            bfdLines.bodyColsList.Add(new FinCGSTRate(bfdLines.bodyColsList.Count(), bfdLines.address).colData);
            bfdLines.bodyColsList.Add(new FinCGST(bfdLines.bodyColsList.Count(), bfdLines.address).colData);
            bfdLines.bodyColsList.Add(new FinSGSTRate(bfdLines.bodyColsList.Count(), bfdLines.address).colData);
            bfdLines.bodyColsList.Add(new FinSGST(bfdLines.bodyColsList.Count(), bfdLines.address).colData);
            bfdLines.bodyColsList.Add(new FinIGSTRate(bfdLines.bodyColsList.Count(), bfdLines.address).colData);
            bfdLines.bodyColsList.Add(new FinIGST(bfdLines.bodyColsList.Count(), bfdLines.address).colData);
            bfdLines.bodyColsList.Add(new FinNet(bfdLines.bodyColsList.Count(), bfdLines.address).colData);
            bfdLines.bodyColsList.Add(new FinInstrumentType(bfdLines.bodyColsList.Count(), bfdLines.address, true).colData);
            bfdLines.bodyColsList.Add(new FinInstrumentNo(bfdLines.bodyColsList.Count(), bfdLines.address, false).colData);
            bfdLines.bodyColsList.Add(new FinInstrumentDate(bfdLines.bodyColsList.Count(), bfdLines.address, false).colData);
            bfdLines.bodyColsList.Add(new FinInstrumentDetails(bfdLines.bodyColsList.Count(), bfdLines.address, true).colData);
            bfdLines.bodyColsList.Add(new FinChargesAccount(bfdLines.bodyColsList.Count(), bfdLines.address, true).colData);
            bfdLines.bodyColsList.Add(new FinCharges(bfdLines.bodyColsList.Count(), bfdLines.address, true).colData);
            bfdLines.bodyColsList.Add(new FinNarration(bfdLines.bodyColsList.Count(), bfdLines.address).colData);
            configData.BfdList.Add(bfdLines);
            return configData;
        }

        /// <summary>
        /// Returns at most two entries: a pending rule for the header and a ledger entry for the
        /// body. Each is added only if its matching list in configData is non-empty.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> screenLevelPendingsDataList = new List<ScreenLevelFunctionalityData>();
            // Checks only that some header section exists, not which one it is.
            if (configData.HfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData screenLevelPendingsData = new ScreenLevelFunctionalityData(0);
                // Pending rule keyed on the Balance column, with Branch and Party naming the
                // lookup columns and the condition "Balance equals 0".
                TransPendingsData partyBalanceData = new TransPendingsData(0);
                partyBalanceData.PendingBranch = FinColNames.Branch.ToString();
                partyBalanceData.PendingBase = FinColNames.Party.ToString();
                partyBalanceData.Key = FinColNames.Balance.ToString();
                partyBalanceData.Condition = FConditions.EqualsTo.ToString();
                partyBalanceData.ConditionValue = "0";
                partyBalanceData.PendingValue = FinColNames.Balance.ToString();
                // The enum value is stored as its integer form.
                partyBalanceData.PendingType = Convert.ToInt32(LandevelEnums.PendingType.Party_Balance);
                // Takes the first header section's address, which is General when the data comes
                // from GetSystemDefinedColumns.
                screenLevelPendingsData.address = configData.HfdList[0].address;
                screenLevelPendingsData._screenLevelPendingsList.Add(partyBalanceData);
                screenLevelPendingsDataList.Add(screenLevelPendingsData);
            }

            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData screenLevelLedgersData = new ScreenLevelFunctionalityData(0);
                // The address is a literal rather than being read from BfdList, so it only matches
                // the body grid while both use PartyReceiptsBody.
                screenLevelLedgersData.address = FTabs.PartyReceiptsBody.ToString();
                // Charges posting: uses the Party header column as the account, credits the body's
                // Charges column, and uses the body's ChargesAccount as the contra account.
                FTransLedgerData chargesLedgerData = new FTransLedgerData(0);
                chargesLedgerData.Key = FinColNames.Charges.ToString();
                chargesLedgerData.Date = FinColNames.Date.ToString();
                chargesLedgerData.BranchId = FinColNames.Branch.ToString();
                chargesLedgerData.AccountId = FinColNames.Party.ToString();
                chargesLedgerData.ContraAccountId = FinColNames.ChargesAccount.ToString();
                chargesLedgerData.ContraAccountIdTabName = FTabs.PartyReceiptsBody.ToString();
                chargesLedgerData.Credit = FinColNames.Charges.ToString();
                chargesLedgerData.CreditTabName = FTabs.PartyReceiptsBody.ToString();
                chargesLedgerData.Narration = FinColNames.Narration.ToString();
                chargesLedgerData.NarrationTabName = FTabs.PartyReceiptsBody.ToString();
                screenLevelLedgersData._screenLevelLedgerList.Add(chargesLedgerData);
                // Amount posting: same Party account, Date, Branch and Narration as the charges
                // posting, but it credits Amount against the body's ContraAccount.
                FTransLedgerData amountLedgerData = new FTransLedgerData(0);
                amountLedgerData.Key = FinColNames.Amount.ToString();
                amountLedgerData.Date = FinColNames.Date.ToString();
                amountLedgerData.BranchId = FinColNames.Branch.ToString();
                amountLedgerData.AccountId = FinColNames.Party.ToString();
                amountLedgerData.ContraAccountId = FinColNames.ContraAccount.ToString();
                amountLedgerData.ContraAccountIdTabName = FTabs.PartyReceiptsBody.ToString();
                amountLedgerData.Credit = FinColNames.Amount.ToString();
                amountLedgerData.CreditTabName = FTabs.PartyReceiptsBody.ToString();
                amountLedgerData.Narration = FinColNames.Narration.ToString();
                amountLedgerData.NarrationTabName = FTabs.PartyReceiptsBody.ToString();
                screenLevelLedgersData._screenLevelLedgerList.Add(amountLedgerData);
                // Both postings share one entry, so the returned list has the pending entry first
                // and the ledger entry second when both are present.
                screenLevelPendingsDataList.Add(screenLevelLedgersData);
            }
            // The list is empty when configData has no header sections and no body grids.
            return screenLevelPendingsDataList;
        }
    }
}
