/*
 * Maps a screen identifier to the design class that supplies that screen's columns.
 * GetTransactionColumns passes the incoming configuration through one of several design classes
 * chosen by menu item. GetOtherTabsColumnsInViewProcess instead replaces the configuration
 * outright with columns for a secondary tab and then merges in user-defined columns. The struct
 * holds no fields, so each call depends only on its arguments and on the design classes it
 * creates.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.FusilDesigner;
using System.Windows.Controls;
using ZendaVan.BriroRen.Helpers;

namespace WelvoNo.Transactions
{
    public struct CYRARELScreenConfigData
    {
        /// <summary>
        /// GetTransactionColumns
        /// </summary>
        /// <param name="fmData"></param>
        /// <param name="configData"></param>
        /// <returns></returns>
        public FTransFeaturesData GetTransactionColumns(FusilMenuItemData fmData, FTransFeaturesData configData, object uc)
        {
            // A positive base menu item takes precedence: MenuItemId 9000 with BaseMenuItemId 8243
            // routes to RGFSHDesign, while BaseMenuItemId 0 keeps 9000, which matches no case.
            int menuItemId = fmData.MenuItemId;
            if (fmData.BaseMenuItemId > 0)
            {
                menuItemId = fmData.BaseMenuItemId;
            }

            // Each matched design is constructed with uc and receives the current configData; an
            // unmatched id falls through the switch and returns configData as it was passed in.
            switch (menuItemId)
            {
                case 8241:
                    configData = new RGFOSDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8243:
                    configData = new RGFSHDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8246:
                    configData = new RGFSTDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8251:
                    configData = new RGFSTTBDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8253:
                    configData = new RGFSRFBDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8260:
                    configData = new RGFSPDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8261:
                    configData = new RGFSAEDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8286:
                    configData = new RGFPODesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8288:
                    configData = new RGFMRDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8290:
                    configData = new RGFPVDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8292:
                    configData = new RGFPOCDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8294:
                    configData = new RGFMRTDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8296:
                    configData = new RGFPRDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8326:
                    configData = new RGFSODesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8328:
                    configData = new RGFDLDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8330:
                    configData = new RGFSIDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8332:
                    configData = new RGFSOCDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8334:
                    configData = new RGFDLRDesign(uc).GetSystemDefinedColumns(configData);
                    break;
                case 8336:
                    configData = new RGFSRDesign(uc).GetSystemDefinedColumns(configData);
                    break;
            }

            // This check runs after the switch, so DefaultVS is taken from Tag whenever a base id
            // is set, even if no design case matched; a null Tag leaves DefaultVS as it was.
            if (fmData.BaseMenuItemId > 0)
            {
                if (fmData.Tag != null)
                    configData.DefaultVS = fmData.Tag.ToString();
            }

            return configData;
        }
        /// <summary>
        /// Unlike GetTransactionColumns, the matched cases here discard the incoming configData and
        /// build a fresh one from the design class.
        /// </summary>
        public FTransFeaturesData GetOtherTabsColumnsInViewProcess(int menuItemId, FTransFeaturesData configData, object uc, int transactionType)
        {
            // Set only by the cases that build columns, so case 4 and unknown ids return the input
            // unchanged and skip the user-defined merge.
            bool IsSysDefinedColsFound = false;

            switch (menuItemId)
            {
                case 2://FChargesDeductionsDesign
                    configData = new FChargesDeductionsDesign().GetChargesDeductionCols();
                    // A second FChargesDeductionsDesign instance computes the functionality from
                    // the columns just built and from the transaction type.
                    configData.screenFunctionalityList = new FChargesDeductionsDesign().GetFunctionality(configData, transactionType);
                    IsSysDefinedColsFound = true;
                    break;
                case 1:
                    configData = new FPaymentsDesign().GetPaymentsCols();
                    configData.screenFunctionalityList = new FPaymentsDesign().GetFunctionality(configData, transactionType);
                    IsSysDefinedColsFound = true;
                    break;
                case 3:
                    // Customer account columns are derived from the configuration that
                    // BANewDesingAndFillingProcess returns; the functionality call in this case
                    // takes no transaction type.
                    var glcustomerConfigData = new FScreenConfigData().BANewDesingAndFillingProcess();
                    configData = new FBADesign().GetBACols(glcustomerConfigData);
                    configData.screenFunctionalityList = new FBADesign().GetFunctionality(configData);
                    IsSysDefinedColsFound = true;
                    break;
                case 5:
                    // Customer creation and search set columns only, leaving
                    // screenFunctionalityList as the design returned it.
                    configData = new FCCDesign().GetCustomerCreationCols();
                    IsSysDefinedColsFound = true;
                    break;
                case 6:
                    configData = new FCCDesign().GetCustomerSearchCols();
                    IsSysDefinedColsFound = true;
                    break;
                case 31://creditvauchers
                    configData = new CYRARELCreditVoucherDesign().GetSystemDefinedColumns();
                    configData.screenFunctionalityList = new CYRARELCreditVoucherDesign().Functionality(configData);
                    IsSysDefinedColsFound = true;
                    break;
                case 4:
                    break;
            }

            // Merges the user-defined columns for this id into the system-defined ones; this runs
            // after screenFunctionalityList was set, so functionality was computed from the system
            // columns alone.
            if (IsSysDefinedColsFound)
                configData = new FApplyScreenConfigHelper().GetUserDefinedColumnsWithOtherCols(menuItemId, configData);

            return configData;
        }
    }
}
