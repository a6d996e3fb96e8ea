/*
 * Maps a menu item to the transaction screen or barcode mode it opens. GetUCData first routes
 * user-defined transactions, which have a base item, by submodule. Otherwise a derived item falls
 * back to its base id before the switch picks a control, and unknown ids give null.
 * GetReportUCData has no cases and always returns null. GetTransBarcodeTypes resolves the base id
 * the same way and returns AllBarcodes for every listed screen except purchase vouchers, which get
 * OnlyCartonBarcodes, and an empty string for any other id.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Windows.Controls;
using FA = GarlaRex.Helpers;
using FE = TalleTor.LandevelEnums;
namespace ZensaTro.Transactions
{
    /// <summary>
    /// Has no fields, so a default instance works for every call.
    /// </summary>
    public struct SMMenuHelper
    {
        #region For Users

        /// <summary>
        /// Gets the UC data.
        /// </summary>
        /// <param name="userMenuItemData">The user menu item data.</param>
        /// <returns></returns>
        public UserControl GetUCData(LandevelMenuItemData userMenuItemData)
        {
            int menuItemId = userMenuItemData.MenuItemId;
            if (userMenuItemData.BaseMenuItemId > 0)
            {
                // A user transaction picks its class by SubModule. Sales invoices get the invoice
                // screen and other sales get the generic sales master. If no submodule matches,
                // the switch below runs with the item's own MenuItemId.
                if (userMenuItemData.UserTransaction)
                {
                    if (userMenuItemData.SubModule.Equals("Inventory") || userMenuItemData.SubModule.Equals("Purchase"))
                        return new SMPurchaseMasterTransaction(userMenuItemData);
                    if (userMenuItemData.SubModule.Equals("Sales"))
                    {
                        if (userMenuItemData.BaseMenuItemId == (int)IdTable.MenuItem.SalesInvoice)
                            return new SMSalesInvoicesUC(userMenuItemData);
                        return new SMSalesMasterTransaction(userMenuItemData);
                    }
                }
                else
                {
                    // A non-user item derived from a base item opens the same screen as its base.
                    menuItemId = userMenuItemData.BaseMenuItemId;
                }
            }
            switch (menuItemId)
            {
                #region Purchase
                case (int)IdTable.MenuItem.PurchaseVouchers:
                    using (var op = new SMPurchaseVouchersUC(userMenuItemData))
                        return op;
                case (int)IdTable.MenuItem.PurchaseReturns:
                    using (var re = new SMPurchaseReturnsUC(userMenuItemData))
                        return re;
                #endregion

                #region Sales
                case (int)IdTable.MenuItem.SalesInvoice:
                    using (var ic = new SMSalesInvoicesUC(userMenuItemData))
                        return ic;
                case (int)IdTable.MenuItem.SalesReturns:
                    using (var sr = new SMSalesReturnsUC(userMenuItemData))
                        return sr;
                #endregion

                #region Shortage

                case (int)IdTable.MenuItem.Shortage:
                    using (var sh = new SMShortagesUC(userMenuItemData))
                        return sh;
                #endregion

                #region Stock Transfers

                case (int)IdTable.MenuItem.StockTransferWithinBranch:
                    using (var ts = new SMStockTransfersUC(userMenuItemData))
                        return ts;
                case (int)IdTable.MenuItem.StockTransferToBranch:
                    using (var ts = new SMStockTransferToBranchUC(userMenuItemData))
                        return ts;
                case (int)IdTable.MenuItem.StockReceivedFromBranch:
                    using (var ts = new SMStockReceivedFromBranchUC(userMenuItemData))
                        return ts;
                #endregion

                // Ids not listed here open no screen.
                default:
                    return null;
            }

        }

        public UserControl GetReportUCData(LandevelMenuItemData userMenuItemData)
        {
            switch (userMenuItemData.MenuItemId)
            {
                default:
                    return null;
            }

        }
        #endregion

        public string GetTransBarcodeTypes(LandevelMenuItemData fmData)
        {
            int menuItemId = fmData.MenuItemId;
            // Here the base id wins whenever it is positive, even for user transactions, unlike in
            // GetUCData.
            if (fmData.BaseMenuItemId > 0)
            {
                menuItemId = fmData.BaseMenuItemId;
            }
            switch (menuItemId)
            {
                case (int)IdTable.MenuItem.Shortage:
                    return FA.TransBarcodeTypes.AllBarcodes.ToString();
                case (int)IdTable.MenuItem.StockTransferWithinBranch:
                    return FA.TransBarcodeTypes.AllBarcodes.ToString();
                case (int)IdTable.MenuItem.StockTransferToBranch:
                    return FA.TransBarcodeTypes.AllBarcodes.ToString();
                case (int)IdTable.MenuItem.StockReceivedFromBranch:
                    return FA.TransBarcodeTypes.AllBarcodes.ToString();
                case (int)IdTable.MenuItem.PurchaseVouchers:
                    return FA.TransBarcodeTypes.OnlyCartonBarcodes.ToString();
                case (int)IdTable.MenuItem.PurchaseReturns:
                    return FA.TransBarcodeTypes.AllBarcodes.ToString();
                case (int)IdTable.MenuItem.SalesInvoice:
                    return FA.TransBarcodeTypes.AllBarcodes.ToString();
                case (int)IdTable.MenuItem.SalesReturns:
                    return FA.TransBarcodeTypes.AllBarcodes.ToString();

                // Ids not listed here have no barcode mode.
                default:
                    return string.Empty;
            }

        }
    }
}
