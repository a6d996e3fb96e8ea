/*
 * Maps a menu item to the user control that opens its transaction screen, and to the barcode type
 * name that screen accepts. Both methods switch on a menu item id, and a positive BaseMenuItemId
 * marks a derived item. GetUCData sends derived user transactions to a master transaction screen
 * chosen by SubModule, while other derived items use the base id. GetTransBarcodeTypes uses the
 * base id whenever one is set.
 */
using TalleTor.Constants;
using System.Windows.Controls;

namespace PelsaRex.Transactions
{
    public struct DALDEFENMenuHelper
    {
        /// <summary>
        /// Returns null when the resolved id is not one of the cases below.
        /// </summary>
        public UserControl GetUCData(LandevelMenuItemData userMenuItemData)
        {
            int menuItemId = userMenuItemData.MenuItemId;
            // For example, a derived item with BaseMenuItemId 9386 and UserTransaction false
            // resolves to 9386 and opens the sale invoice control.
            if (userMenuItemData.BaseMenuItemId > NumericValues.Zero)
            {
                if (userMenuItemData.UserTransaction)
                {
                    // SubModule is compared case-sensitively, and Inventory and Purchase share the
                    // purchase master screen. A user transaction in any other sub-module skips
                    // this branch and is switched on its own MenuItemId, not the base id.
                    if (userMenuItemData.SubModule.Equals("Inventory") || userMenuItemData.SubModule.Equals("Purchase"))
                    {
                        return new DALDEFENPurchaseMasterTransaction(userMenuItemData);
                    }
                    else if (userMenuItemData.SubModule.Equals("Sales"))
                    {
                        return new DALDEFENMasterTransaction(userMenuItemData);
                    }
                }
                else
                    menuItemId = userMenuItemData.BaseMenuItemId;
            }
            // Each case passes the original userMenuItemData to the control, not data for the base
            // item, even when the id came from BaseMenuItemId.
            switch (menuItemId)
            {
                case 9351: // Opening stock
                    using (DALDEFENOpeningStockUC openingStockUC = new DALDEFENOpeningStockUC(userMenuItemData))
                    {
                        return openingStockUC;
                    }
                case 9353: // Shortages
                    using (DALDEFENShortagesUC shortagesUC = new DALDEFENShortagesUC(userMenuItemData))
                    {
                        return shortagesUC;
                    }
                case 9357: // Stock transfers
                    using (DALDEFENStockTransfersUC stockTransfersUC = new DALDEFENStockTransfersUC(userMenuItemData))
                    {
                        return stockTransfersUC;
                    }
                case 9358: // Stock transfer to branch
                    using (DALDEFENStockTransferToBranchUC stockTransferToBranchUC = new DALDEFENStockTransferToBranchUC(userMenuItemData))
                    {
                        return stockTransferToBranchUC;
                    }
                case 9359: // Stock received from branch
                    using (DALDEFENStockReceivedFromBranchUC stockReceivedFromBranchUC = new DALDEFENStockReceivedFromBranchUC(userMenuItemData))
                    {
                        return stockReceivedFromBranchUC;
                    }
                case 9368: // Purchase vouchers
                    using (DALDEFENPurchaseVouchesUC purchaseVouchesUC = new DALDEFENPurchaseVouchesUC(userMenuItemData))
                    {
                        return purchaseVouchesUC;
                    }
                case 9374: // Purchase returns
                    using (DALDEFENPurchaseReturnsUC purchaseReturnsUC = new DALDEFENPurchaseReturnsUC(userMenuItemData))
                    {
                        return purchaseReturnsUC;
                    }
                case 9384: // Deliveries
                    using (DALDEFENDeliveriesUC deliveriesUC = new DALDEFENDeliveriesUC(userMenuItemData))
                    {
                        return deliveriesUC;
                    }
                case 9386: // Sale invoices
                    using (DALDEFENSalesInviocesUC salesInviocesUC = new DALDEFENSalesInviocesUC(userMenuItemData))
                    {
                        return salesInviocesUC;
                    }
                case 9393: // Sales returns
                    using (DALDEFENSalesReturnsUC salesReturnsUC = new DALDEFENSalesReturnsUC(userMenuItemData))
                    {
                        return salesReturnsUC;
                    }
                case 9395: // Card settlement
                    using (DALDEFENCardSettlementUC cardSettlementUC = new DALDEFENCardSettlementUC(userMenuItemData))
                    {
                        return cardSettlementUC;
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the name of a TransBarcodeTypes member: All for opening stock and purchase
        /// vouchers, Serial_No for the other listed ids. Unlike GetUCData, UserTransaction and
        /// SubModule play no part here.
        /// </summary>
        public string GetTransBarcodeTypes(LandevelMenuItemData fmData)
        {
            int menuItemId = fmData.MenuItemId;
            if (fmData.BaseMenuItemId > NumericValues.Zero)
            {
                menuItemId = fmData.BaseMenuItemId;
            }
            switch (menuItemId)
            {
                //User defined Transaction that is already there in view
                case 9351: // Opening stock
                    return GarlaRex.Helpers.TransBarcodeTypes.All.ToString();
                case 9353: // Shortages
                    return GarlaRex.Helpers.TransBarcodeTypes.Serial_No.ToString();
                case 9357: // Stock transfers
                    return GarlaRex.Helpers.TransBarcodeTypes.Serial_No.ToString();
                case 9358: // Stock transfer to branch
                    return GarlaRex.Helpers.TransBarcodeTypes.Serial_No.ToString();
                case 9359: // Stock received from branch
                    return GarlaRex.Helpers.TransBarcodeTypes.Serial_No.ToString();
                case 9368: // Purchase vouchers
                    return GarlaRex.Helpers.TransBarcodeTypes.All.ToString();
                case 9374: // Purchase returns
                    return GarlaRex.Helpers.TransBarcodeTypes.Serial_No.ToString();
                case 9384: // Deliveries
                    return GarlaRex.Helpers.TransBarcodeTypes.Serial_No.ToString();
                case 9386: // Sale invoices
                    return GarlaRex.Helpers.TransBarcodeTypes.Serial_No.ToString();
                case 9393: // Sales returns
                    return GarlaRex.Helpers.TransBarcodeTypes.Serial_No.ToString();
            }
            // Unlisted ids get an empty string, including card settlement (9395), which GetUCData
            // does list.
            return string.Empty;
        }
    }
}
