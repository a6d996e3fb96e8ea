/*
 * Maps a menu entry to the user control that displays it. GetUCData uses BaseMenuItemId in place
 * of MenuItemId when the base id is positive, and switches on the chosen id to build a new
 * control. Every listed control receives the menu data except the one for 1572.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using System.Windows.Controls;

namespace CyviRex.Helpers
{
    public class ToolsViewsHelper
    {
        /// <summary>
        /// Each call constructs a new control instance. Ids without a case return null, so callers
        /// must check the result before showing it.
        /// </summary>
        public UserControl GetUCData(LandevelMenuItemData userMenuItemData)
        {
            int menuItemId = userMenuItemData.MenuItemId;
            // A positive base id lets a derived entry reuse its base's screen. For example,
            // MenuItemId 5000 with BaseMenuItemId 9368 selects PurchaseVoucherJSON. A base id of 0
            // or below leaves MenuItemId in use.
            if(userMenuItemData.BaseMenuItemId > 0)
            {
                menuItemId = userMenuItemData.BaseMenuItemId;
            }
            switch (menuItemId)
            {
                case 1572:
                    // Unlike the other cases, this control is built without the menu data.
                    return new ZendaVan.InfinitySchemes.InfinitySchemesNewUC();

                case 2130:
                    return new ZendaVan.BriroRen.Views.SalesInvoiceUC(userMenuItemData);

                case 9351:
                    return new ZendaVan.BriroRen.Views.OpeningStockJSONUC(userMenuItemData);

                case 9353:
                    return new ZendaVan.BriroRen.Views.Inventory.DALDEFENShortagesJSON(userMenuItemData);

                case 9357:
                    return new ZendaVan.BriroRen.Views.Inventory.StockTransfersJSON(userMenuItemData);
                    
                case 9358:
                    return new ZendaVan.BriroRen.Views.StockTransferToBranchJSON(userMenuItemData);

                case 9359:
                    return new ZendaVan.BriroRen.Views.StockReceivedFromBranchJSON(userMenuItemData);

                case 9368:
                    return new ZendaVan.BriroRen.Views.PurchaseVoucherJSON(userMenuItemData);

                case 9374:
                    return new ZendaVan.BriroRen.Views.PurchaseReturnsJSONUC(userMenuItemData);
                    
                case 9382:
                    return new ZendaVan.BriroRen.Views.SalesOrdersJSONUC(userMenuItemData);

                case 9384:
                    return new ZendaVan.BriroRen.Views.Sales.DALDEFENDeliveriesJSON(userMenuItemData);                    

                case 9386:
                    return new ZendaVan.BriroRen.Views.AccountingPOSJSON(userMenuItemData);
                    
                case 9389:
                    return new ZendaVan.BriroRen.Views.SalesOrdersCancellationJSONUC(userMenuItemData);
                    
                case 9393:
                    return new ZendaVan.BriroRen.Views.POSReturnsJSONUC(userMenuItemData);

                case 9395:
                    return new ZendaVan.BriroRen.Views.Sales.DALDEFENCardSettlementUC(userMenuItemData);

                case 9853:
                    return new ZendaVan.Security.ESDRegistrationUC(userMenuItemData);

                case 9860:
                    return new ZendaVan.EInvoiceReports.EWBTaxProSettingsUC(userMenuItemData);

                case 9861:
                    return new ZendaVan.EInvoiceReports.EInvoiceSettingsUC(userMenuItemData);
                  
                case 9920:
                    return new ZendaVan.BriroRen.UserTransactionPropertiesUC(userMenuItemData);
                    
                case 9924:
                    return new ZendaVan.Tools.TCSConfigUC(userMenuItemData);
                // Case order has no effect; each id maps to exactly one control.
                case 9914:
                    return new ZendaVan.BriroRen.Tool.FTransConfigUC(userMenuItemData);

            }
            // Reached for any id not listed above, including 0.
            return null;
        }
    }
}
