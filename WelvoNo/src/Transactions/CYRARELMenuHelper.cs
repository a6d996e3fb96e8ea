/*
 * Maps a menu item to what opens for it. GetUCData picks a transaction user control,
 * GetReportUCData picks a report control together with its design, and GetTransBarcodeTypes gives
 * a barcode mode name for the same transaction ids. GetUCData and GetTransBarcodeTypes both switch
 * on a resolved id: a positive BaseMenuItemId replaces MenuItemId, so a derived menu item behaves
 * like the base item it points to. User transactions in the Inventory, Purchase or Sales
 * submodules skip that switch and get a generic master transaction control instead. The struct has
 * no fields, so a default instance gives the same answers as any other, and ids that match no case
 * give null or an empty string.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;

namespace WelvoNo.Transactions
{
    public struct CYRARELMenuHelper
    {
        /// <summary>
        /// Resolves the id in two steps. A user transaction in one of the three submodules returns
        /// at once. Otherwise the switch below runs on the resolved id. Example: an item with its
        /// own MenuItemId, a BaseMenuItemId equal to PurchaseOrders and UserTransaction false
        /// switches on the base id and gets the purchase orders control. The same item with
        /// UserTransaction true and SubModule "Purchase" gets the generic purchase master control,
        /// whatever its base id is.
        /// </summary>
        public System.Windows.Controls.UserControl GetUCData(FusilMenuItemData userMenuItemData)
        {
            var mid = userMenuItemData.MenuItemId;
            // Only a positive base id changes the lookup; with zero or a negative base id the item
            // is matched on its own MenuItemId.
            if (userMenuItemData.BaseMenuItemId > 0)
            {
                // A user transaction whose submodule is none of the three falls through to the
                // switch with its own MenuItemId, not its base id; a non-user item switches on its
                // base id.
                if (userMenuItemData.UserTransaction)
                {
                    // SubModule is compared by exact, case-sensitive equality with the enum names,
                    // and Equals is called on it, so it must not be null here. Inventory and
                    // Purchase share the purchase master control.
                    if (userMenuItemData.SubModule.Equals(FSubModules.Inventory.ToString())
                        || userMenuItemData.SubModule.Equals(FSubModules.Purchase.ToString()))
                    {
                        var basemenuid = userMenuItemData.BaseMenuItemId;
                        mid = (int)basemenuid;
                        return new CYRARELPurchaseMasterTransaction(userMenuItemData);
                    }
                    
                    // In Sales, a user transaction whose base is the collection invoice keeps the
                    // dedicated invoice control; every other Sales base gets the generic sales
                    // master control.
                    if (userMenuItemData.SubModule.Equals(FSubModules.Sales.ToString()))
                    {
                        var basemenuid = userMenuItemData.BaseMenuItemId;
                        mid = (int)basemenuid;
                        switch (mid)
                        {
                            case (int)FMenuTypes.SalesCollectionInvoice:
                                return new CYRARELSalesInvoicesUC(userMenuItemData);
                        }
                        return new CYRARELSalesMasterTransaction(userMenuItemData);
                    }
                }
                else
                    mid = userMenuItemData.BaseMenuItemId;
            }
            // The region labels give the id range of each group. An id matching none of the cases
            // ends in the null return at the bottom.
            switch (mid)
            {
                #region Inventory : 8240 - 8261

                case (int)FMenuTypes.OpeningStock:
                    using (var ucData = new CYRARELOpeningStockUC(userMenuItemData))
                    {
                        return ucData;
                    }
                case (int)FMenuTypes.Shortages:
                    using (var ucData = new CYRARELShortagesUC(userMenuItemData))
                    {
                        return ucData;
                    }

                case (int)FMenuTypes.StockTransfers:
                    using (var ucData = new CYRARELStockTransfersUC(userMenuItemData))
                    {
                        return ucData;
                    }

                case (int)FMenuTypes.StockTransferToOtherBranch:
                    using (var ucData = new CYRARELStockTransferToBranchUC(userMenuItemData))
                    {
                        return ucData;
                    }

                case (int)FMenuTypes.StockReceiveFromOtherBranch:
                    using (var ucData = new CYRARELStockReceivedFromBranchUC(userMenuItemData))
                    {
                        return ucData;
                    }

                case (int)FMenuTypes.StockPlanning:
                    using (var ucData = new CYRARELStockPlanningUC(userMenuItemData))
                    {
                        return ucData;
                    }

                case (int)FMenuTypes.StockAuditExecution:
                    using (var ucData = new CYRARELStockAuditExecutionUC(userMenuItemData))
                    {
                        return ucData;
                    }

                #endregion Inventory

                #region Purchase : 8285 - 8299

                case (int)FMenuTypes.PurchaseOrders:
                    using (var ucData = new CYRARELPurchaseOrdersUC(userMenuItemData))
                    {
                        return ucData;
                    }

                case (int)FMenuTypes.PurchaseReceipts:
                    using (var ucData = new CYRARELMaterialReceiptsUC(userMenuItemData))
                    {
                        return ucData;
                    }

                case (int)FMenuTypes.PurchaseInvoices:
                    using (var ucData = new CYRARELPurchaseVoucherUC(userMenuItemData))
                    {
                        return ucData;
                    }

                case (int)FMenuTypes.PurchaseOrdersCancel:
                    using (var ucData = new CYRARELPurchaseOrdersCancellationUC(userMenuItemData))
                    {
                        return ucData;
                    }

                case (int)FMenuTypes.StockReturns:
                    using (var ucData = new CYRARELMaterialReturnsUC(userMenuItemData))
                    {
                        return ucData;
                    }

                case (int)FMenuTypes.PurchaseReturns:
                    using (var ucData = new CYRARELPurchaseReturnsUC(userMenuItemData))
                    {
                        return ucData;
                    }

                #endregion Purchase

                #region Sales : 8325 - 8339

                case (int)FMenuTypes.SalesOrders:
                    using (var ucData = new CYRARELSalesOrdersUC(userMenuItemData))
                    {
                        return ucData;
                    }

                case (int)FMenuTypes.DeliveryNotes:
                    using (var ucData = new CYRARELDeliveriesUC(userMenuItemData))
                    {
                        return ucData;
                    }

                // Reached by non-user items whose resolved id is the collection invoice, and by
                // user transactions outside the three submodules whose own id is the collection
                // invoice. User Sales items with that base were already handled above.
                case (int)FMenuTypes.SalesCollectionInvoice:
                    using (var ucData = new CYRARELSalesInvoicesUC(userMenuItemData))
                    {
                        return ucData;
                    }

                case (int)FMenuTypes.SalesOrderCancel:
                    using (var ucData = new CYRARELSalesOrdersCancellationUC(userMenuItemData))
                    {
                        return ucData;
                    }

                // The StockReceipt id opens the delivery returns control and sits in the Sales
                // group.
                case (int)FMenuTypes.StockReceipt:
                    using (var ucData = new CYRARELDeliveryReturnsUC(userMenuItemData))
                    {
                        return ucData;
                    }

                case (int)FMenuTypes.SalesReturns:
                    using (var ucData = new CYRARELSalesReturnsUC(userMenuItemData))
                    {
                        return ucData;
                    }

                    #endregion Sales
            }
            return null;
        }

        /// <summary>
        /// Switches on MenuItemId only and ignores BaseMenuItemId, so an item whose own id is not
        /// one of these three gets null. Each report control receives a design built for that same
        /// id.
        /// </summary>
        public System.Windows.Controls.UserControl GetReportUCData(FusilMenuItemData userMenuItemData)
        {
            switch (userMenuItemData.MenuItemId)
            {
                case (int)FMenuTypes.StockSearch:
                    using (var ucData = new StockSearchReportUC(userMenuItemData, 
                        new StockSearchReportDesign().ReportDesign(userMenuItemData.MenuItemId)))
                    {
                        return ucData;
                    }
                case (int)FMenuTypes.StockLedgerWithBarcode:
                    using (var ucData = new CYRARELStockLedgerWithBarcodeReportUC(userMenuItemData,
                        new StockLedgerWithBarcodeReportDesign().ReportDesign(userMenuItemData.MenuItemId)))
                    {
                        return ucData;
                    }
                case (int)FMenuTypes.StockLedger:
                    using (var ucData = new CYRARELStockLedgerReportUC(userMenuItemData,
                        new StockLedgerReportDesign().ReportDesign(userMenuItemData.MenuItemId)))
                    {
                        return ucData;
                    }
            }
            return null;
        }

        /// <summary>
        /// Uses the same base-id rule as GetUCData but has no user-transaction branch, so a user
        /// transaction is matched on its base id here. Opening stock, purchase receipts and
        /// purchase invoices give Custom; every other listed id gives Existing.
        /// </summary>
        public string GetTransBarcodeTypes(FusilMenuItemData fmData)
        {
            var mid = fmData.MenuItemId;
            if (fmData.BaseMenuItemId > 0)
            {
                mid = fmData.BaseMenuItemId;
            }

            switch (mid)
            {
                case (int)FMenuTypes.OpeningStock:
                    return GarlaRex.Helpers.TransBarcodeTypes.Custom.ToString();

                case (int)FMenuTypes.Shortages:
                    return GarlaRex.Helpers.TransBarcodeTypes.Existing.ToString();

                case (int)FMenuTypes.StockTransfers:
                    return GarlaRex.Helpers.TransBarcodeTypes.Existing.ToString();

                case (int)FMenuTypes.StockTransferToOtherBranch:
                    return GarlaRex.Helpers.TransBarcodeTypes.Existing.ToString();

                case (int)FMenuTypes.StockReceiveFromOtherBranch:
                    return GarlaRex.Helpers.TransBarcodeTypes.Existing.ToString();

                case (int)FMenuTypes.StockAuditExecution:
                    return GarlaRex.Helpers.TransBarcodeTypes.Existing.ToString();

                case (int)FMenuTypes.PurchaseOrders:
                    return GarlaRex.Helpers.TransBarcodeTypes.Existing.ToString();

                case (int)FMenuTypes.PurchaseReceipts:
                    return GarlaRex.Helpers.TransBarcodeTypes.Custom.ToString();

                case (int)FMenuTypes.PurchaseInvoices:
                    return GarlaRex.Helpers.TransBarcodeTypes.Custom.ToString();

                case (int)FMenuTypes.PurchaseOrdersCancel:
                    return GarlaRex.Helpers.TransBarcodeTypes.Existing.ToString();

                case (int)FMenuTypes.StockReturns:
                    return GarlaRex.Helpers.TransBarcodeTypes.Existing.ToString();

                case (int)FMenuTypes.PurchaseReturns:
                    return GarlaRex.Helpers.TransBarcodeTypes.Existing.ToString();

                case (int)FMenuTypes.SalesOrders:
                    return GarlaRex.Helpers.TransBarcodeTypes.Existing.ToString();

                case (int)FMenuTypes.DeliveryNotes:
                    return GarlaRex.Helpers.TransBarcodeTypes.Existing.ToString();

                case (int)FMenuTypes.SalesCollectionInvoice:
                    return GarlaRex.Helpers.TransBarcodeTypes.Existing.ToString();

                case (int)FMenuTypes.SalesOrderCancel:
                    return GarlaRex.Helpers.TransBarcodeTypes.Existing.ToString();

                case (int)FMenuTypes.StockReceipt:
                    return GarlaRex.Helpers.TransBarcodeTypes.Existing.ToString();

                case (int)FMenuTypes.SalesReturns:
                    return GarlaRex.Helpers.TransBarcodeTypes.Existing.ToString();
            }
            // Ids with no case, such as StockPlanning, which does have a control in GetUCData,
            // return an empty string rather than null.
            return string.Empty;
        }
    }
}
