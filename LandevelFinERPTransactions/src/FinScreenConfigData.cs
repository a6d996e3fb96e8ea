/*
 * Builds the column and feature configuration for finance transaction screens.
 * GetTransactionColumns picks a design class by menu item id, preferring the base item's id, and
 * lets that class fill the configuration for the given control. GetOtherTabsColumnsInViewProcess
 * does the same for the bill allocation tab and then merges in user-defined columns. Ids with no
 * case return the configuration that was passed in.
 */
using System.Collections.Generic;
using GarlaRex.Rules;
using ZendaVan.LandevelDesigner;
using TalleTor.DataModel;
using TalleTor.Constants;
using System.Windows;
using ZendaVan.BriroRen.TransHelper;

namespace Landevel.FinERP.Transactions
{
    public struct FinScreenConfigData
    {

        /// <summary>
        /// Uses the same ids as the menu screen lookup, so a screen and its columns match. Unlike
        /// that lookup, any positive BaseMenuItemId replaces the item's own id, whether or not the
        /// item is a user transaction.
        /// </summary>
        public FTransFeaturesData GetTransactionColumns(LandevelMenuItemData fmData, FTransFeaturesData configData, object uc)
        {
            var menuItemId = fmData.MenuItemId;
            if(fmData.BaseMenuItemId > 0) {
                menuItemId = fmData.BaseMenuItemId;
            }

            // Each case replaces configData with whatever the design's GetSystemDefinedColumns
            // returns for it; the default case leaves it unchanged.
            switch (menuItemId) {
                case 8002:
                    configData = new FinERPPartyReceiptsDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8003:
                    configData = new FinERPPartyPaymentsDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8004:
                    configData = new FinERPCashReceiptsDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8005:
                    configData = new FinERPCashPaymentsDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8008:
                    configData = new FinERPBankReceiptsDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8009:
                    configData = new FinERPBankPaymentsDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8022:
                    configData = new FinERPDebitNotesDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8024:
                    configData = new FinERPCreditNotesDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8016:
                    configData = new FinERPJournalEntriesDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8018:
                    configData = new FinERPContraEntriesDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8012:
                    configData = new FinERPBookExpensesDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8014:
                    configData = new FinERPBookIncomesDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8028:
                    configData = new FinERPOpeningBalancesDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                default:
                    break;
            }
            // Derived items with a non-null Tag set DefaultVS to the tag's text. This runs after
            // the design, so the design's value for it is overwritten.
            if (fmData.BaseMenuItemId > 0) {
                if (fmData.Tag != null)
                    configData.DefaultVS = fmData.Tag.ToString();
            }
            return configData;
        }

        /// <summary>
        /// Only id 3, bill allocations, is handled. For that id the configData passed in is
        /// discarded and rebuilt from scratch.
        /// </summary>
        public FTransFeaturesData GetOtherTabsColumnsInViewProcess(int menuItemId, FTransFeaturesData configData, object uc)
        {
            bool isFinanceTransactions = false;
            List<TransColumnPropertiesData> tcData;
            // Finance Transactions
            switch (menuItemId) {
                // Bill Allocations
                case 3:
                    // The column list comes from FScreenConfigData. FBADesign then turns it into
                    // the configuration and derives the screen functionality list from that
                    // configuration.
                    tcData = new FScreenConfigData().BANewDesingAndFillingProcess();
                    configData = new FBADesign().GetBACols(tcData);
                    configData.screenFunctionalityList = new FBADesign().GetFunctionality(configData);
                    isFinanceTransactions = true;
                    break;
                default:
                    break;
            }

            // User-defined columns are merged only for a handled id, keyed by the same menu item
            // id.
            if (isFinanceTransactions) {
                configData = new FApplyScreenConfigHelper().GetUserDefinedColumnsWithOtherCols(menuItemId, configData);
            }
            return configData;
        }
    }
}
