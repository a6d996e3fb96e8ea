/*
 * Chooses the column configuration for a transaction screen or one of its auxiliary tabs by
 * switching on a menu item id and handing the work to a per-screen design class.
 * GetTransactionColumns maps a derived menu entry to its base id, replaces the configuration for
 * recognised screens, and for derived entries copies the menu Tag into DefaultVS.
 * GetOtherTabsColumnsInViewProcess builds columns for a tab, often with a functionality list, then
 * merges user-defined columns only when a tab matched. The struct has no fields, so calls share no
 * state. If no case matches, the configData passed in comes back, apart from the DefaultVS step.
 */
using TalleTor.Constants;
using STTBDesign = Landevel.QuaveNia.Transactions.STTBDesign;
using STDesign = Landevel.QuaveNia.Transactions.STDesign;
using SRFBDesign = Landevel.QuaveNia.Transactions.SRFBDesign;
using SRDesign = Landevel.QuaveNia.Transactions.SRDesign;
using PRDesign = Landevel.QuaveNia.Transactions.PRDesign;
using OSDesign = Landevel.QuaveNia.Transactions.OSDesign;

namespace PelsaRex.Transactions
{
    public struct DALDEFENScreenConfigData
    {
        /// <summary>
        /// Replaces the column settings with the system-defined ones for the menu entry; entries
        /// not listed keep the configData passed in.
        /// </summary>
        public GarlaRex.Rules.FTransFeaturesData GetTransactionColumns(LandevelMenuItemData fmData, GarlaRex.Rules.FTransFeaturesData configData, object uc)
        {
            // Start from the entry's own id; it is kept when BaseMenuItemId is zero or negative.
            int menuItemId = fmData.MenuItemId;
            // A positive base id wins, so a derived entry gets its base screen's columns:
            // MenuItemId 12000 with BaseMenuItemId 9386 is handled as a sale invoice.
            if (fmData.BaseMenuItemId > NumericValues.Zero)
            {
                menuItemId = fmData.BaseMenuItemId;
            }
            switch (menuItemId)
            {
                //User defined Transaction that is already there in view
                case 9351: // Opening stock
                    // Each design case receives the current configData and the returned value
                    // replaces it, so whatever the design returns is what later steps and the
                    // caller see.
                    configData = new OSDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 9353: // Shortages
                    configData = new SHDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 9357: // Stock transfers
                    configData = new STDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 9358: // Stock transfer to branch
                    configData = new STTBDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 9359: // Stock received from branch
                    configData = new SRFBDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 9368: // Purchase vouchers
                    configData = new PVDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 9374: // Purchase returns
                    configData = new PRDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 9384: // Deliveries
                    configData = new DLDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 9386: // Sale invoices
                    configData = new DALDEFENSaleInvoiceDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 9393: // Sales returns
                    configData = new SRDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 9395: // Card settlement
                    configData = new CSDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                //Other tabs Transaction that are not there in Design
                case (int)Tabs.ChargesandDeductions:
                    // Unlike the numbered cases, this one ignores the incoming configData and
                    // builds charges and deductions columns from scratch.
                    configData = new ZendaVan.LandevelDesigner.FChargesDeductionsDesign(uc).GetChargesDeductionCols();
                    break;
            }
            // For derived entries the menu Tag, when set, gives the default view setting.
            if (fmData.BaseMenuItemId > NumericValues.Zero)
            {
                // Only a non-null Tag is used; its string overwrites any DefaultVS the design case
                // set, and a null Tag leaves DefaultVS as it was.
                if (fmData.Tag != null)
                    configData.DefaultVS = fmData.Tag.ToString();
            }
            return configData;
        }

        /// <summary>
        /// Builds column settings for auxiliary tabs; user-defined columns are merged in only when
        /// a known tab matched.
        /// </summary>
        public GarlaRex.Rules.FTransFeaturesData GetOtherTabsColumnsInViewProcess(int menuItemId, GarlaRex.Rules.FTransFeaturesData configData, object uc, int transactionType)
        {
            // Records whether a tab case replaced configData; it alone decides whether the
            // user-defined merge below runs.
            bool screenSettingsApplied = false;
            switch (menuItemId)
            {
                case (int)Tabs.Buyback:
                    configData = new ZendaVan.LandevelDesigner.FBuyBackDesign(uc).GetBuyBackCols();
                    screenSettingsApplied = true;
                    break;
                case (int)Tabs.Payments:
                    configData = new ZendaVan.LandevelDesigner.FPaymentsDesign().GetPaymentsCols();
                    // The functionality list is derived from the columns just built plus
                    // transactionType, so the column assignment must come first; a second design
                    // instance does this work.
                    configData.screenFunctionalityList = new ZendaVan.LandevelDesigner.FPaymentsDesign().GetFunctionality(configData, transactionType);
                    screenSettingsApplied = true;
                    break;
                case (int)Tabs.ChargesandDeductions:
                    configData = new ZendaVan.LandevelDesigner.FChargesDeductionsDesign().GetChargesDeductionCols();
                    configData.screenFunctionalityList = new ZendaVan.LandevelDesigner.FChargesDeductionsDesign().GetFunctionality(configData, transactionType);
                    screenSettingsApplied = true;
                    break;
                case (int)Tabs.BrandAmount:
                    // The brand amount columns are built from a data source that is filled first.
                    var dataSource = new ZendaVan.BriroRen.TransHelper.FScreenConfigData().BANewDesingAndFillingProcess();
                    // The brand amount columns need the data source filled on the line above, and
                    // the functionality list is then computed from these columns.
                    configData = new ZendaVan.FusilDesigner.FBADesign().GetBACols(dataSource);
                    configData.screenFunctionalityList = new ZendaVan.FusilDesigner.FBADesign().GetFunctionality(configData);
                    screenSettingsApplied = true;
                    break;
                case (int)Tabs.Exchange:
                    configData = new FExchangeDesign(uc).GetExchangeCols();
                    // As with payments, functionality comes from the freshly built exchange
                    // columns, so the order of these two lines matters.
                    configData.screenFunctionalityList = new FExchangeDesign(uc).GetFunctionality(configData);
                    screenSettingsApplied = true;
                    break;
                case (int)Tabs.CustomerInformation:
                    // The customer creation and search tabs use the same design class with
                    // different column sets, and neither sets a functionality list.
                    configData = new ZendaVan.LandevelDesigner.FCCDesign().GetCustomerCreationCols();
                    screenSettingsApplied = true;
                    break;
                case (int)Tabs.Search:
                    configData = new ZendaVan.LandevelDesigner.FCCDesign().GetCustomerSearchCols();
                    screenSettingsApplied = true;
                    break;
            }
            if (screenSettingsApplied)
            {
                // The merge is keyed by the tab id and applied to the columns just built; an
                // unmatched id skips it, so an unknown tab gets back the configData passed in.
                configData = new ZendaVan.LandevelDesigner.FApplyScreenConfigHelper().GetUserDefinedColumnsWithOtherCols(menuItemId, configData);
            }
            return configData;
        }
    }
}
