/*
 * Picks the column and functionality definitions for a transaction screen or an auxiliary tab by
 * switching on a menu identifier. Each known identifier is handed to its own design class. Both
 * methods are stateless and return the config the caller should use. Identifiers that match no
 * case return the config passed in, unchanged.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using System.Collections.Generic;
using ZendaVan.FusilDesigner;

namespace ZensaTro.Transactions
{
    using GarlaRex.Helpers;
    using GarlaRex.Rules;
    using ZendaVan.BriroRen.TransHelper;

    public struct SMScreenConfigData
    {
        public FTransFeaturesData GetTransactionColumns(FusilMenuItemData fmData, FTransFeaturesData configData, object uc)
        {
            // A positive BaseMenuItemId takes priority over MenuItemId. For example, MenuItemId 57
            // with BaseMenuItemId 3 selects the design for 3.
            int tid = fmData.MenuItemId;
            if (fmData.BaseMenuItemId > 0)
            {
                tid = fmData.BaseMenuItemId;
            }

            switch (tid)
            {
                // Each case passes the incoming config to the design, which returns the config
                // that replaces it. The uc object is given to each design's constructor.
                case (int)TransactionTypeMenus.SalesInvoice:

                    configData = new SMSHDesign(uc).GetSystemDefinedColumns(configData); break;
                case (int)TransactionTypeMenus.SalesOrder:
                    configData = new SMSTDesign(uc).GetSystemDefinedColumns(configData); break;
                case (int)TransactionTypeMenus.SalesTransferToNewBranch:
                    configData = new SMSTTBDesign(uc).GetSystemDefinedColumns(configData); break;
                case (int)TransactionTypeMenus.SalesRedispatchFRomBranch:
                    configData = new SMSRFBDesign(uc).GetSystemDefinedColumns(configData); break;
                case (int)TransactionTypeMenus.PurchaseVoucher:
                    configData = new SMPVDesign(uc).GetSystemDefinedColumns(configData); break;
                case (int)TransactionTypeMenus.PurchaseReturn:
                    configData = new SMPRDesign(uc).GetSystemDefinedColumns(configData); break;
                case (int)TransactionTypeMenus.StockIssue:
                    configData = new SMSIDesign(uc).GetSystemDefinedColumns(configData); break;

                case (int)TransactionTypeMenus.StockReceipt:
                    configData = new SMSRDesign(uc).GetSystemDefinedColumns(configData); break;

            }
            // DefaultVS is taken from Tag only for items with a base menu item and a non-null Tag.
            // Otherwise the value from the design or the caller is kept.
            if (fmData.BaseMenuItemId > 0)
            {
                if (fmData.Tag != null) configData.DefaultVS = fmData.Tag.ToString();
            }
            return configData;
        }

        /// <summary>
        /// OtherTabs Columns In View Process
        /// </summary>
        public FTransFeaturesData GetOtherTabsColumnsInViewProcess(int menuItemId, FTransFeaturesData configData, object uc, int transactionType)
        {
            // This is set only by matched cases, so an unknown menuItemId skips the user-defined
            // column merge.
            bool UDCols = false;
            switch (menuItemId)
            {
                case (int)FOtherTabs.CD:
                    // Each matched case builds a new config and ignores the one passed in. Only
                    // the CD and RM cases use transactionType.
                    configData = new FChargesDeductionsDesign().GetChargesDeductionCols();
                    configData.screenFunctionalityList = new FChargesDeductionsDesign().GetFunctionality(configData, transactionType);
                    UDCols = true;
                    break;
                case (int)FOtherTabs.RM:
                    configData = new FPaymentsDesign().GetPaymentsCols();
                    configData.screenFunctionalityList = new FPaymentsDesign().GetFunctionality(configData, transactionType);
                    UDCols = true;
                    break;
                case (int)FOtherTabs.BA:
                    // The barcode tab first builds its combined column list, then passes it to the
                    // BA design.
                    List<TransColumnPropertiesData> barcodeWthOtherColData = new FScreenConfigData().BANewDesingAndFillingProcess();
                    configData = new FBADesign().GetBACols(barcodeWthOtherColData);
                    configData.screenFunctionalityList = new FBADesign().GetFunctionality(configData);
                    UDCols = true;
                    break;
                case (int)FOtherTabs.CC:
                    // The customer creation and search tabs set no screenFunctionalityList.
                    configData = new FCCDesign().GetCustomerCreationCols();
                    UDCols = true;
                    break;
                case (int)FOtherTabs.CS:
                    configData = new FCCDesign().GetCustomerSearchCols();
                    UDCols = true;
                    break;
                case (int)FOtherTabs.SC:
                    configData = new SMCreditVoucherDesign().GetSystemDefinedColumns();
                    configData.screenFunctionalityList = new SMCreditVoucherDesign().Functionality(configData);
                    UDCols = true;
                    break;
            }
            // User-defined columns are merged after the system columns and functionality are in
            // place, keyed by the same menuItemId.
            if (UDCols) configData = new FApplyScreenConfigHelper().GetUserDefinedColumnsWithOtherCols(menuItemId, configData);
            return configData;
        }
    }
}
