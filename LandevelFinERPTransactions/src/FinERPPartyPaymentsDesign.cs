/*
 * Describes the party-payment voucher screen as data, in two steps. GetSystemDefinedColumns adds
 * the following to configData: a voucher-series code, three header layout blocks holding twenty
 * header columns, and a body tab with eighteen columns and a Delete menu item. Functionality then
 * reads that data and adds a pendings lookup for the header and two ledger-posting mappings for
 * the body. Functionality depends on the list order set by GetSystemDefinedColumns, because the
 * pendings entry takes its address from the first HfdList item. The only stored state is the
 * context-menu handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using GarlaRex.Rules;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;

namespace Landevel.FinERP.Transactions
{
    public struct FinERPPartyPaymentsDesign
    {
        /// <summary>
        /// Handler for the body tab's Delete item; null when the constructor's argument is not an
        /// IFContextMenu, since the as-cast does not throw.
        /// </summary>
        private IFContextMenu _icontextMenu;

        public FinERPPartyPaymentsDesign(object obj)
        {
            _icontextMenu = obj as IFContextMenu;
        }

        /// <summary>
        /// Each column's index is HeaderColsList.Count or bodyColsList.Count when it is added, so
        /// the order of the Add calls fixes the indices. With empty lists, FinBillsAdjustment and
        /// FinInclusive get 0 and 1, the thirteen Address columns 2 to 14, and the five Footer
        /// columns 15 to 19. The body columns get 0 to 17.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "PP";

            #region HEADER

            // Compact block at the Header address. Its two columns are added before any other
            // header column and so take the lowest indices.
            HFD header = new HFD(0);
            header.MaxHeaderHeight = 25;
            header.address = FTabs.Header.ToString();

            configData.HeaderColsList.Add(new FinBillsAdjustment(configData.HeaderColsList.Count(), header.address).colData);
            configData.HeaderColsList.Add(new FinInclusive(configData.HeaderColsList.Count(), header.address).colData);

            // Main group box at the Address address. It receives the date, branch, party,
            // tax-account, reference and remarks columns.
            HFD headerProps = new HFD(0);
            headerProps.MaxHeaderHeight = 300;
            headerProps.GridLength = 30;
            headerProps.GBName = "Header";
            headerProps.RowDefinitions = 0;
            headerProps.ColumnDefinitions = 0;
            headerProps.address = FTabs.Address.ToString();

            configData.HeaderColsList.Add(new FinDate(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinBranch(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinParty(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinRoundoffAccount(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinCGSTAccount(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinSGSTAccount(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinIGSTAccount(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new ValmeLinClass(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinVoucherType(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinExecutive(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinRefBillNo(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinRefBillDate(configData.HeaderColsList.Count(), headerProps.address).colData);
            configData.HeaderColsList.Add(new FinRemarks(configData.HeaderColsList.Count(), headerProps.address).colData);

            // Summary block at the Footer address, the only block here with ColumnDefinitions set
            // to 1. It receives the five columns added next.
            HFD footer = new HFD(0);
            footer.MaxHeaderHeight = 300;
            footer.GridLength = 10;
            footer.GBName = "Summary";
            footer.RowDefinitions = 0;
            footer.ColumnDefinitions = 1;
            footer.address = FTabs.Footer.ToString();

            configData.HeaderColsList.Add(new FinRoundoffType(configData.HeaderColsList.Count(), footer.address).colData);
            configData.HeaderColsList.Add(new FinRoundoff(configData.HeaderColsList.Count(), footer.address).colData);
            configData.HeaderColsList.Add(new FinAdjusted(configData.HeaderColsList.Count(), footer.address).colData);
            configData.HeaderColsList.Add(new FinHAmount(configData.HeaderColsList.Count(), footer.address).colData);
            configData.HeaderColsList.Add(new FinBalance(configData.HeaderColsList.Count(), footer.address).colData);

            // HfdList order is headerProps, footer, header. Functionality reads
            // HfdList[0].address, so with an empty list on entry the pendings lookup is bound to
            // the Address block. Reordering these Adds would move it.
            configData.HfdList.Add(headerProps);
            configData.HfdList.Add(footer);
            configData.HfdList.Add(header);

            #endregion HEADER

            #region TABS

            #region TABS ThreeArea

            BFD Body = new BFD(0);
            Body.TabName = "Body";
            Body.RequiredFooter = 1;
            Body.address = FTabs.Body.ToString();


            // The Delete item is tied to the body tab through the tab's address, the same way as
            // the opening-balance layout.
            CustomMenuItem cBodyDelete = new CustomMenuItem(_icontextMenu, "Delete");
            cBodyDelete.address = Body.address;

            Body._menuItemsList = new CustomMenuItem[] { cBodyDelete };
            
            Body.bodyColsList.Add(new FinROBodyAccount(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new FinContraAccount(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new FinAmountDr(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new FinAV(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new FinCGSTRate(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new FinCGST(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new FinSGSTRate(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new FinSGST(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new FinIGSTRate(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new FinIGST(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new FinNet(Body.bodyColsList.Count(), Body.address).colData);
            Body.bodyColsList.Add(new FinInstrumentType(Body.bodyColsList.Count(), Body.address, true).colData);
            Body.bodyColsList.Add(new FinInstrumentNo(Body.bodyColsList.Count(), Body.address, false).colData);
            Body.bodyColsList.Add(new FinInstrumentDate(Body.bodyColsList.Count(), Body.address, false).colData);
            Body.bodyColsList.Add(new FinInstrumentDetails(Body.bodyColsList.Count(), Body.address, true).colData);
            Body.bodyColsList.Add(new FinChargesAccount(Body.bodyColsList.Count(), Body.address, true).colData);
            Body.bodyColsList.Add(new FinCharges(Body.bodyColsList.Count(), Body.address, true).colData);
            Body.bodyColsList.Add(new FinNarration(Body.bodyColsList.Count(), Body.address).colData);

            // Body is the only BFD added, so Functionality's BfdList check passes once this has
            // run.
            configData.BfdList.Add(Body);
            
            #endregion TABS ThreeArea
            
            #endregion TABS

            return configData;
        }

        #region FUNCTIONALITY

        /// <summary>
        /// Builds at most two entries: a header pendings entry if HfdList has any block, and a body
        /// ledger entry if BfdList has any tab. When both lists are empty it returns an empty list.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> sldL = new List<ScreenLevelFunctionalityData>();

            #region PENDINGS

            if (configData.HfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData Header = new ScreenLevelFunctionalityData(0);

                // The pendings lookup is described by column names. Pendings are grouped by the
                // Branch and Party columns, with Balance as both key and value and the condition
                // Min with value "0". PendingType.Debtors is stored as its integer value.
                TransPendingsData b1 = new TransPendingsData(0);
                b1.PendingBranch = FinColNames.Branch.ToString();
                b1.PendingBase = FinColNames.Party.ToString();
                b1.Key = FinColNames.Balance.ToString();
                b1.Condition = FConditions.Min.ToString(); ;
                b1.ConditionValue = "0";
                b1.PendingValue = FinColNames.Balance.ToString();
                b1.PendingType = Convert.ToInt32(PendingType.Debtors);
                // Unlike the body entry, this address comes from the first HfdList item rather
                // than a fixed tab name. It therefore depends on what HfdList held before
                // GetSystemDefinedColumns ran.
                Header.address = configData.HfdList[0].address;
                Header._screenLevelPendingsList.Add(b1);

                sldL.Add(Header);
            }

            #endregion PENDINGS

            #region LEDGERS

            if (configData.BfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData Body = new ScreenLevelFunctionalityData(0);

                Body.address = FTabs.Body.ToString();

                // First mapping posts the Charges column as a debit against the ChargesAccount
                // column, with Party as the account. No Credit field is set.
                FTransLedgerData bfd1 = new FTransLedgerData(0);

                bfd1.Key = FinColNames.Charges.ToString();
                bfd1.Date = FinColNames.Date.ToString();
                bfd1.BranchId = FinColNames.Branch.ToString();
                bfd1.AccountId = FinColNames.Party.ToString();
                bfd1.ContraAccountId = FinColNames.ChargesAccount.ToString();
                bfd1.ContraAccountIdTabName = FTabs.Body.ToString();
                bfd1.Debit = FinColNames.Charges.ToString();
                bfd1.DebitTabName = FTabs.Body.ToString();
                bfd1.Narration = FinColNames.Narration.ToString();
                bfd1.NarrationTabName = FTabs.Body.ToString();

                Body._screenLevelLedgerList.Add(bfd1);

                // Second mapping posts the Amount column as a debit against ContraAccount. Both
                // mappings share the Date, Branch, Party and Narration columns and go into the
                // same Body entry, charges first.
                FTransLedgerData bfd2 = new FTransLedgerData(0);

                bfd2.Key = FinColNames.Amount.ToString();
                bfd2.Date = FinColNames.Date.ToString();
                bfd2.BranchId = FinColNames.Branch.ToString();
                bfd2.AccountId = FinColNames.Party.ToString();
                bfd2.ContraAccountId = FinColNames.ContraAccount.ToString();
                bfd2.ContraAccountIdTabName = FTabs.Body.ToString();
                bfd2.Debit = FinColNames.Amount.ToString();
                bfd2.DebitTabName = FTabs.Body.ToString();
                bfd2.Narration = FinColNames.Narration.ToString();
                bfd2.NarrationTabName = FTabs.Body.ToString();

                Body._screenLevelLedgerList.Add(bfd2);

                // The body entry is added after the header entry, so when both exist the pendings
                // entry is at index 0 of the result.
                sldL.Add(Body);
            }

            #endregion LEDGERS

            return sldL;
        }

        #endregion FUNCTIONALITY
    }

}
