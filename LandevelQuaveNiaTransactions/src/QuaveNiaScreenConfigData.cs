/*
 * Chooses which designer supplies column definitions for a transaction screen or one of its
 * secondary tabs. GetTransactionColumns maps a menu item id to a designer whose
 * GetSystemDefinedColumns returns the updated config. GetOtherTabsColumnsInViewProcess maps a tab
 * id to a designer that builds a new config, then merges user-defined columns into it. Ids without
 * a case leave the incoming config without designer columns. The struct has no fields.
 */
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.Others;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaScreenConfigData
    {
        public FTransFeaturesData GetTransactionColumns(LandevelMenuItemData fmData, FTransFeaturesData configData, object uc)
        {
            // A positive BaseMenuItemId overrides MenuItemId, so a menu item with BaseMenuItemId
            // 8094 gets MRTDesign columns whatever its own id is.
            int menuItemId = fmData.MenuItemId;
            if (fmData.BaseMenuItemId > 0)
            {
                menuItemId = fmData.BaseMenuItemId;
            }
		    // Each case builds its designer with the caller's control object and replaces
		    // configData with what GetSystemDefinedColumns returns; an id that matches no case
		    // returns configData without designer columns.
		    switch(menuItemId)
		    {
                case 8041:
                    configData = new OSDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8043:
                    configData = new SHDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8046:
                    configData = new STDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8203:
                    configData = new STTBDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8205:
                    configData = new SRFBDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8061:
                    configData = new StockAuditDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8048:
                    configData = new StockConversionDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8090:
                    configData = new PVDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8096:
                    configData = new PRDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                // 8086, 8092 and 8094 select the same designers whose Functionality lists the
                // purchase orders, purchase orders cancellation and material returns screens build
                // in their constructors.
                case 8086:
                    configData = new PODesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8092:
                    configData = new POCDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8088:
                    configData = new MRDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8094:
                    configData = new MRTDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8126:
                    configData = new SODesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8128:
                    configData = new DLDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8130:
                    configData = new SIDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8132:
                    configData = new SOCDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8134:
                    configData = new DLRDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8136:
                    configData = new SRDesign(uc).GetSystemDefinedColumns(configData);
                    break;
            }
            // Only menu items with a BaseMenuItemId above zero take DefaultVS from the Tag's
            // string form, and only when Tag is set; otherwise DefaultVS stays as the designer
            // left it.
            if (fmData.BaseMenuItemId > 0)
            {
                if (fmData.Tag != null) configData.DefaultVS = fmData.Tag.ToString();
            }
            return configData;
        }

        /// <summary>
        /// Unlike GetTransactionColumns, matched cases discard the incoming configData and build a
        /// new one; transactionType reaches only the charges/deductions and payments designers.
        /// </summary>
        public FTransFeaturesData GetOtherTabsColumnsInViewProcess(int menuItemId, FTransFeaturesData configData, object uc, int transactionType)
        {
            bool isProcessed = false;
            switch (menuItemId)
            {
                // Cases 2, 9, 1 and 3 also attach a functionality list to the new config, while
                // cases 5 and 6 set columns only.
                case 2:
                    configData = new FChargesDeductionsDesign().GetChargesDeductionCols();
                    configData.screenFunctionalityList = new FChargesDeductionsDesign().GetFunctionality(configData, transactionType);
                    isProcessed = true;
                    break;
                case 9:
                    configData = new ImportCostsUCDesign().GetStandardColumns();
                    configData.screenFunctionalityList = new ImportCostsUCDesign().GetFunctionality();
                    isProcessed = true;
                    break;
                case 1:
                    configData = new FPaymentsDesign().GetPaymentsCols();
                    configData.screenFunctionalityList = new FPaymentsDesign().GetFunctionality(configData, transactionType);
                    isProcessed = true;
                    break;
                case 3:
                    // Case 3 first builds a list through FScreenConfigData and passes it to
                    // FBADesign to produce the columns.
                    var newList = new FScreenConfigData().BANewDesingAndFillingProcess();
                    configData = new FBADesign().GetBACols(newList);
                    configData.screenFunctionalityList = new FBADesign().GetFunctionality(configData);
                    isProcessed = true;
                    break;
                case 5:
                    configData = new FCCDesign().GetCustomerCreationCols();
                    isProcessed = true;
                    break;
                case 6:
                    configData = new FCCDesign().GetCustomerSearchCols();
                    isProcessed = true;
                    break;
            }
            // User-defined columns are merged only for recognised ids; for example, id 4 skips
            // this step and returns the caller's configData as given.
            if (isProcessed)
            {
                configData = new FApplyScreenConfigHelper().GetUserDefinedColumnsWithOtherCols(menuItemId, configData);
            }
            return configData;
        }
    }
}
