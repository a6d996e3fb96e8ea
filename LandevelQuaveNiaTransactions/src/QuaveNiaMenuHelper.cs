/*
 * Picks the transaction screen control to show for a menu item. A user-defined transaction whose
 * BaseMenuItemId is above zero is resolved by that base id within its sub-module. Inventory and
 * Purchase items map to stock audit, stock conversion or the generic purchase transaction, and
 * Sales items map to the sales invoice or the generic sales transaction. Other items with a base
 * id use that base id in place of their own id. The final switch then maps the chosen id to a
 * concrete screen, and an unknown id returns null.
 */
using TalleTor.Constants;
using System.Windows.Controls;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaMenuHelper
    {
        public UserControl GetUCData(LandevelMenuItemData userMenuItemData)
        {
            // Starts as the item's own id and is replaced by BaseMenuItemId only for items that
            // have a base id but are not user transactions.
            int MenuSelectedId = userMenuItemData.MenuItemId;
            if (userMenuItemData.BaseMenuItemId > 0)
            {
                if (userMenuItemData.UserTransaction)
                {
                    // SubModule is compared with case-sensitive string equality, so "inventory"
                    // does not match. A user transaction in another sub-module goes on to the
                    // switch below using its own MenuItemId.
                    if (userMenuItemData.SubModule.Equals("Inventory") || userMenuItemData.SubModule.Equals("Purchase"))
                    {
                        // Only stock audit and stock conversion have dedicated controls here; any
                        // other base id in these sub-modules opens the generic purchase
                        // transaction.
                        switch (userMenuItemData.BaseMenuItemId)
                        {
                            case (int)FTransactions.Stock_Audit_Trans:
                                return new QuaveNiaStockAuditUC(userMenuItemData);
                            case (int)FTransactions.Stock_Conversion_Trans:
                                return new QuaveNiaStockConversionUC(userMenuItemData);
                            default:
                                return new QuaveNiaPurchaseMasterTransaction(userMenuItemData);
                        }
                    }
                    if (userMenuItemData.SubModule.Equals("Sales"))
                    {
                        // Only the sales invoice base id has its own control; every other Sales
                        // base id opens the generic sales transaction.
                        switch (userMenuItemData.BaseMenuItemId)
                        {
                            case (int)FTransactions.Sales_Invoice_Trans:
                                return new QuaveNiaSalesInvoicesUC(userMenuItemData);
                            default:
                                return new QuaveNiaSalesMasterTransaction(userMenuItemData);
                        }
                    }
                }
                else   MenuSelectedId = userMenuItemData.BaseMenuItemId;
            }
            // Example: a non-user item whose BaseMenuItemId equals MaterialReceipts_Trans opens
            // the material receipts screen even though its own id differs. An item with a base id
            // of 0 uses its own id.
            switch (MenuSelectedId)
            {
                case (int)FTransactions.Opening_stock_Trans:
                    // Returning from inside a using block calls Dispose on the control before the
                    // caller receives it, and this holds for every case below.
                    using (QuaveNiaOpeningStockUC OpeningStockObj = new QuaveNiaOpeningStockUC(userMenuItemData))
                    {
                        return OpeningStockObj;
                    }
                case (int)FTransactions.Shortages_Trans:
                    using (QuaveNiaShortagesUC ShortagesObj = new QuaveNiaShortagesUC(userMenuItemData))
                    {
                        return ShortagesObj;
                    }
                case (int)FTransactions.StockTransfers_Trans:
                    using (QuaveNiaStockTransfersUC StockTransfersObj = new QuaveNiaStockTransfersUC(userMenuItemData))
                    {
                        return StockTransfersObj;
                    }
                // Stock audit is also reached here by non-user items and by items whose base id is
                // 0, not only through the sub-module branch above.
                case (int)FTransactions.Stock_Audit_Trans:
                    using (QuaveNiaStockAuditUC StockAuditObj = new QuaveNiaStockAuditUC(userMenuItemData))
                    {
                        return StockAuditObj;
                    }
                case (int)FTransactions.Stock_Conversion_Trans:
                    using (QuaveNiaStockConversionUC StockConvObj = new QuaveNiaStockConversionUC(userMenuItemData))
                    {
                        return StockConvObj;
                    }
                case (int)FTransactions.PurchaseOrders_Trans:
                    using (QuaveNiaPurchaseOrdersUC PurchaseOrders = new QuaveNiaPurchaseOrdersUC(userMenuItemData))
                    {
                        return PurchaseOrders;
                    }
                case (int)FTransactions.MaterialReceipts_Trans:
                    using (QuaveNiaMaterialReceiptsUC MaterialReceipts = new QuaveNiaMaterialReceiptsUC(userMenuItemData))
                    {
                        return MaterialReceipts;
                    }
                case (int)FTransactions.PurchaseVouchers_Trans:
                    using (QuaveNiaPurchaseVouchersUC PurchaseVouchers = new QuaveNiaPurchaseVouchersUC(userMenuItemData))
                    {
                        return PurchaseVouchers;
                    }
                case (int)FTransactions.Purchase_Orders_Cancel_Trans:

                    using (QuaveNiaPurchaseOrdersCancellationUC PurchaseOrdersCancel = new QuaveNiaPurchaseOrdersCancellationUC(userMenuItemData))
                    {
                        return PurchaseOrdersCancel;
                    }
                case (int)FTransactions.Material_Returns_Trans:

                    using (QuaveNiaMaterialReturnsUC MaterialReturns = new QuaveNiaMaterialReturnsUC(userMenuItemData))
                    {
                        return MaterialReturns;
                    }
                case (int)FTransactions.Purchase_Returns_Trans:

                    using (QuaveNiaPurchaseReturnsUC PurchaseReturns = new QuaveNiaPurchaseReturnsUC(userMenuItemData))
                    {
                        return PurchaseReturns;
                    }
                case (int)FTransactions.Stock_Transfer_To_Branch_Trans:

                    using (QuaveNiaStockTransferToBranchUC StockTransferToBranch = new QuaveNiaStockTransferToBranchUC(userMenuItemData))
                    {
                        return StockTransferToBranch;
                    }
                case (int)FTransactions.Stock_Received_From_Branch_Trans:

                    using (QuaveNiaStockReceivedFromBranchUC StockReceivedFromBranch = new QuaveNiaStockReceivedFromBranchUC(userMenuItemData))
                    {
                        return StockReceivedFromBranch;
                    }
                case (int)FTransactions.Sales_Orders_Trans:

                    using (QuaveNiaSalesOrdersUC SalesOrders = new QuaveNiaSalesOrdersUC(userMenuItemData))
                    {
                        return SalesOrders;
                    }
                case (int)FTransactions.Deliveries_Trans:

                    using (QuaveNiaDeliveriesUC Deliveries = new QuaveNiaDeliveriesUC(userMenuItemData))
                    {
                        return Deliveries;
                    }
                // Sales invoices reach this case when the item is not a user transaction in the
                // Sales sub-module; that path is handled above.
                case (int)FTransactions.Sales_Invoice_Trans:

                    using (QuaveNiaSalesInvoicesUC SalesInvoice = new QuaveNiaSalesInvoicesUC(userMenuItemData))
                    {
                        return SalesInvoice;
                    }
                case (int)FTransactions.Sales_Order_Cancel_Trans:

                    using (QuaveNiaSalesOrdersCancellationUC SalesOrdersCancel = new QuaveNiaSalesOrdersCancellationUC(userMenuItemData))
                    {
                        return SalesOrdersCancel;
                    }
                case (int)FTransactions.Delivery_Returns_Trans:

                    using (QuaveNiaDeliveryReturnsUC DeliveryReturns = new QuaveNiaDeliveryReturnsUC(userMenuItemData))
                    {
                        return DeliveryReturns;
                    }
                case (int)FTransactions.Sales_Returns_Trans:

                    using (QuaveNiaSalesReturnsUC SalesReturns = new QuaveNiaSalesReturnsUC(userMenuItemData))
                    {
                        return SalesReturns;
                    }
                // An id that matches no case returns null, so callers must handle a menu item with
                // no screen.
                default:
                    return null;
            }
        }
    }
}
