/*
 * Builds FTransFeaturesData column configuration for transaction screens and their secondary tabs.
 * GetTransactionColumns picks a design class by menu id, using the base id for derived items, and
 * lets that class extend the supplied configuration; it then sets a default from the menu item's
 * Tag. GetOtherTabsColumnsInViewProcess instead replaces the configuration with the columns of an
 * auxiliary tab chosen by id. It attaches that tab's screen functionality where its designer
 * provides one and finally merges user-defined columns through FApplyScreenConfigHelper.
 */
using System.Collections.Generic;
using GarlaRex.Rules;
using TalleTor.Constants;

namespace TalvaTec.Transactions
{
    public struct JwlScreenConfigData
    {
        /// <summary>
        /// uc is handed to each design constructor. configData goes in, and the design's returned
        /// version comes out.
        /// </summary>
        public FTransFeaturesData GetTransactionColumns(LandevelMenuItemData fmData, FTransFeaturesData configData, object uc)
        {

            int _MenuId = fmData.MenuItemId;
            // A positive BaseMenuItemId always wins, so a derived item gets the same columns as
            // its base. The listed ids match those in GetUCData in JwlMenuHelper.
            if (fmData.BaseMenuItemId > 0)
            {
                _MenuId = fmData.BaseMenuItemId;
            }
            switch (_MenuId)
            {
                case 9403:
                    JwlPVDesign pPV = new JwlPVDesign(uc);
                    configData = pPV.GetSystemDefinedColumns(configData);
                    break;
                case 9404:
                    Transactions.InfinityJwlDesigns.JwlSTDesign pST = new Transactions.InfinityJwlDesigns.JwlSTDesign(uc);
                    configData = pST.GetSystemDefinedColumns(configData);
                    break;
                case 9405:
                    Transactions.InfinityJwlDesigns.JwlSODesign pSO = new Transactions.InfinityJwlDesigns.JwlSODesign(uc);
                    configData = pSO.GetSystemDefinedColumns(configData);
                    break;
                case 9407:
                    JwlSIDesign pSI = new JwlSIDesign(uc);
                    configData = pSI.GetSystemDefinedColumns(configData);
                    break;
                case 9410:
                    Transactions.InfinityJwlDesigns.JwlSRDesign pSR = new Transactions.InfinityJwlDesigns.JwlSRDesign(uc);
                    configData = pSR.GetSystemDefinedColumns(configData);
                    break;
                case 9413:
                    Transactions.InfinityJwlDesigns.JwlPRDesign pPR = new Transactions.InfinityJwlDesigns.JwlPRDesign(uc);
                    configData = pPR.GetSystemDefinedColumns(configData);
                    break;
                case 9414:
                    JwlOGCVDesign pCV = new JwlOGCVDesign(uc);
                    configData = pCV.GetSystemDefinedColumns(configData);
                    break;
                case 9419:
                    GoldRateAssignDesign pGRA = new GoldRateAssignDesign(uc);
                    configData = pGRA.GetSystemDefinedColumns(configData);
                    break;
                // An unlisted id leaves configData exactly as it was passed in.
                default:
                    break;
            }
            // Only derived items set DefaultVS, taking it from Tag's string form. A null Tag
            // leaves any existing DefaultVS untouched.
            if (fmData.BaseMenuItemId > 0)
            {
                if (fmData.Tag != null) 
                    configData.DefaultVS = fmData.Tag.ToString();
            }
            return configData;
        }

        /// <summary>
        /// Here menuItemId identifies an auxiliary tab, not a menu entry. In each handled case the
        /// incoming configData is discarded and replaced by the designer's output. transactionType
        /// reaches only the functionality of ids 2, 1 and 61.
        /// </summary>
        public FTransFeaturesData GetOtherTabsColumnsInViewProcess(int menuItemId, FTransFeaturesData configData, object uc, int transactionType)
        {
            bool Process = false;
            switch (menuItemId)
            {
                case 2:
                    ZendaVan.LandevelDesigner.FChargesDeductionsDesign _cdDsPro = new ZendaVan.LandevelDesigner.FChargesDeductionsDesign();
                    configData = _cdDsPro.GetChargesDeductionCols();
                    // A second designer instance supplies the functionality for the columns just
                    // built. The payments, bank and credit voucher cases follow the same pattern.
                    _cdDsPro = new ZendaVan.LandevelDesigner.FChargesDeductionsDesign();
                    configData.screenFunctionalityList = _cdDsPro.GetFunctionality(configData, transactionType);
                    Process = true;
                    break;
                case 1:
                    ZendaVan.LandevelDesigner.FPaymentsDesign _pmDsPro = new ZendaVan.LandevelDesigner.FPaymentsDesign();
                    configData = _pmDsPro.GetPaymentsCols();
                    _pmDsPro = new ZendaVan.LandevelDesigner.FPaymentsDesign();
                    configData.screenFunctionalityList = _pmDsPro.GetFunctionality(configData, transactionType);
                    Process = true;
                    break;
                case 3:
                    ZendaVan.BriroRen.TransHelper.FScreenConfigData _bDsPro = new ZendaVan.BriroRen.TransHelper.FScreenConfigData();
                    // The explicit cast throws InvalidCastException if the returned object is not
                    // a List of TransColumnPropertiesData. That list feeds the bank column design.
                    var bankData = (List<TalleTor.DataModel.TransColumnPropertiesData>)_bDsPro.BANewDesingAndFillingProcess();
                    ZendaVan.FusilDesigner.FBADesign _bADsPro = new ZendaVan.FusilDesigner.FBADesign();
                    configData = _bADsPro.GetBACols(bankData);
                    _bADsPro = new ZendaVan.FusilDesigner.FBADesign();
                    configData.screenFunctionalityList = _bADsPro.GetFunctionality(configData);
                    Process = true;
                    break;
                case 5:
                    // Customer creation and customer search (ids 5 and 6) get columns only, with
                    // no functionality list assigned here.
                    ZendaVan.LandevelDesigner.FCCDesign _ccDsPro = new ZendaVan.LandevelDesigner.FCCDesign();
                    configData = _ccDsPro.GetCustomerCreationCols();
                    Process = true;
                    break;
                case 6:
                    ZendaVan.LandevelDesigner.FCCDesign _cscDsPro = new ZendaVan.LandevelDesigner.FCCDesign();
                    configData = _cscDsPro.GetCustomerSearchCols();
                    Process = true;
                    break;
                case 61:
                    JwlStonesDetailsDesign _sdDsPro = new JwlStonesDetailsDesign();
                    configData = _sdDsPro.GetSystemDefinedColumns(false);
                    // _cdDsPro is declared in the case 2 section, but all C# switch sections share
                    // one scope. This line reuses that variable and assigns it a fresh charges and
                    // deductions designer to supply the stones tab's functionality.
                    _cdDsPro = new ZendaVan.LandevelDesigner.FChargesDeductionsDesign();
                    configData.screenFunctionalityList = _cdDsPro.GetFunctionality(configData, transactionType);
                    Process = true;
                    break;
                case 63:
                    Transactions.JwlOtherTabs.JwlOGCreditVoucherDesign _ogDsPro = new Transactions.JwlOtherTabs.JwlOGCreditVoucherDesign();
                    configData = _ogDsPro.GetSystemDefinedColumns();
                    _ogDsPro = new Transactions.JwlOtherTabs.JwlOGCreditVoucherDesign();
                    configData.screenFunctionalityList = _ogDsPro.Functionality(configData);
                    Process = true;
                    break;
            }
            // User-defined columns are merged only for handled ids; any other id returns
            // configData unchanged.
            if (Process)
            {
                ZendaVan.LandevelDesigner.FApplyScreenConfigHelper _scDsPro = new ZendaVan.LandevelDesigner.FApplyScreenConfigHelper();
                configData = _scDsPro.GetUserDefinedColumnsWithOtherCols(menuItemId, configData);
            }
            return configData;
        }
    }
}
