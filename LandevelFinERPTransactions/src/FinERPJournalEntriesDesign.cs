/*
 * Builds the screen layout and ledger mapping for the journal-entry form. GetSystemDefinedColumns
 * adds the information-tab columns, registers the information and header tabs, and adds a body
 * grid of account, contra account, debit, credit, DrCrSum and narration. Each column takes its
 * position in its list as index. Functionality then reads the same configuration and, when a body
 * tab is present, returns one ledger mapping for the body rows. Call GetSystemDefinedColumns
 * before Functionality, or the result is empty.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System.Linq;

namespace Landevel.FinERP.Transactions
{
    public struct FinERPJournalEntriesDesign
    {
        private IFContextMenu _icontextMenu;

        public FinERPJournalEntriesDesign(object obj)
        {
            // The as cast leaves the handler null rather than throwing when obj is not an
            // IFContextMenu.
            _icontextMenu = obj as IFContextMenu;
        }

        /// <summary>
        /// Fills configData's lists in place and returns it. Each header column takes the list's
        /// current count as index, so from an empty list FinDate is 0 and FinRemarks 7.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            //================================ Tab TransDate
            configData.DefaultVS = "JE";
            //================================ Tab Header
            var tabDataHeader = new HFD(0)
            {
                MaxHeaderHeight = 25,
                address = FTabs.HeaderControls.ToString(),
            };

            //============== Tab Information
            var tabDataInfo = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 45,
                GBName = "Header",
                RowDefinitions = 0,
                ColumnDefinitions = 0,
                address = FTabs.InformationControls.ToString(),
            };

            configData.HeaderColsList.Add(new FinDate(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            configData.HeaderColsList.Add(new FinBranch(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            // The account picker here is limited to the Bank group, unlike the Customer group in
            // the debit-note design.
            configData.HeaderColsList.Add(new FinAccount(configData.HeaderColsList.Count(), tabDataInfo.address, MstTypeGroups.Bank).colData);
            configData.HeaderColsList.Add(new FinVoucherType(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            configData.HeaderColsList.Add(new FinExecutive(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            configData.HeaderColsList.Add(new FinRefBillNo(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            configData.HeaderColsList.Add(new FinRefBillDate(configData.HeaderColsList.Count(), tabDataInfo.address).colData);
            configData.HeaderColsList.Add(new FinRemarks(configData.HeaderColsList.Count(), tabDataInfo.address).colData);

            //================================ Tab Body
            configData.HfdList.Add(tabDataInfo);
            // The header tab is registered after the information tab and receives no columns of
            // its own.
            configData.HfdList.Add(tabDataHeader);

            var tabDataBody = new BFD(0)
            {
                TabName = "Body",
                RequiredFooter = 1,
                address = FTabs.BodyControls.ToString(),
            };

            // The Delete menu item carries the body address so it belongs to the body grid.
            var ContextMenu = new CustomMenuItem(_icontextMenu, "Delete");
            ContextMenu.address = tabDataBody.address;
            tabDataBody._menuItemsList = new CustomMenuItem[] { ContextMenu };

            // Body indices count from the new BFD's list: if empty, FinROBodyAccount is 0,
            // FinDebit 2, DrCrSum 4 and FinNarration 5.
            tabDataBody.bodyColsList.Add(new FinROBodyAccount(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new FinContraAccount(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new FinDebit(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new FinCredit(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new DrCrSum(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);
            tabDataBody.bodyColsList.Add(new FinNarration(tabDataBody.bodyColsList.Count(), tabDataBody.address).colData);

            configData.BfdList.Add(tabDataBody);
            return configData;
        }

        /// <summary>
        /// Unlike the debit-note design, this builds no pending check; it produces only the body
        /// ledger mapping, and only when BfdList is non-empty.
        /// </summary>
        internal System.Collections.Generic.List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            var returnList = new System.Collections.Generic.List<ScreenLevelFunctionalityData>();
            //========================= Screen level Ledger properties =========================================================
            if (configData.BfdList.Count > 0)
            {
                var screenLevelFunctionality = new ScreenLevelFunctionalityData(0);
                screenLevelFunctionality.address = FTabs.BodyControls.ToString();
                var data = new FTransLedgerData(0);
                // The single entry is keyed on the DrCrSum body column and uses Date, Branch and
                // Party as shared columns.
                data.Key = FinColNames.DrCrSum.ToString();
                data.Date = FinColNames.Date.ToString();
                data.BranchId = FinColNames.Branch.ToString();
                data.AccountId = FinColNames.Party.ToString();

                data.ContraAccountId = FinColNames.ContraAccount.ToString();
                data.ContraAccountIdTabName = FTabs.BodyControls.ToString();
                // The entry's Credit field names the body's Debit column, and its Debit field
                // names the Credit column, both read from the body tab.
                data.Credit = FinColNames.Debit.ToString();
                data.CreditTabName = FTabs.BodyControls.ToString();
                data.Debit = FinColNames.Credit.ToString();
                data.DebitTabName = FTabs.BodyControls.ToString();
                data.Narration = FinColNames.Narration.ToString();
                data.NarrationTabName = FTabs.BodyControls.ToString();
                screenLevelFunctionality._screenLevelLedgerList.Add(data);

                returnList.Add(screenLevelFunctionality);
            }
            // Empty when no body tab was registered, otherwise one item with one ledger entry.
            return returnList;
        }
    }
}
