/*
 * Maps a menu item to the transaction control it opens and to the barcode category its
 * transactions use. Items with a positive BaseMenuItemId are derived from a base item. GetUCData
 * resolves them either by submodule into a master transaction control or by falling back to the
 * base id, whereas GetTransBarcodeTypes always falls back to the base id. Unknown ids yield null
 * or an empty string, and GetReportUCData returns null for every input.
 */
using System;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Windows.Controls;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalvaTec.Transactions.Sales;

namespace TalvaTec.Transactions
{
    public struct JwlMenuHelper
    {
        /// <summary>
        /// The routing order matters. Derived user transactions are matched by SubModule first and
        /// reach the switch only when the submodule is none of Inventory, Purchase or Sales; in
        /// that case the switch sees the item's own MenuItemId. Example: MenuItemId 12001 with
        /// BaseMenuItemId 9407 and UserTransaction false switches on 9407 and yields
        /// JwlSalesInvoiceUC.
        /// </summary>
        public UserControl GetUCData(LandevelMenuItemData userMenuItemData)
        {
            int _MenuId = userMenuItemData.MenuItemId;
            UserControl uc;
            if (userMenuItemData.BaseMenuItemId > 0)
            {
                if (userMenuItemData.UserTransaction)
                {
                    // Inventory and Purchase share the purchase master control. The string
                    // comparison is case-sensitive.
                    if (userMenuItemData.SubModule.Equals("Inventory") || userMenuItemData.SubModule.Equals("Purchase"))
                    {
                        uc = new JwlPurchaseMasterTransaction(userMenuItemData);
                        return uc;
                    }
                    if (userMenuItemData.SubModule.Equals("Sales"))
                    {
                        uc = new JwlSalesMasterTransaction(userMenuItemData);
                        return uc;
                    }
                }
                else _MenuId = userMenuItemData.BaseMenuItemId;
            }
            switch (_MenuId)
            {
                case 9403:
                    using (JwlPurchaseVoucherUC pv = new JwlPurchaseVoucherUC(userMenuItemData)) { uc = pv; }
                    break;
                case 9404:
                    using (TalvaTec.Transactions.Inventory.JwlStockTransfersUC st = new TalvaTec.Transactions.Inventory.JwlStockTransfersUC(userMenuItemData)) { uc = st; }
                    break;
                case 9405:
                    using (TalvaTec.Transactions.Sales.JwlSalesOrdersUC so = new TalvaTec.Transactions.Sales.JwlSalesOrdersUC(userMenuItemData)) { uc = so; }
                    break;
                case 9407:
                    using (JwlSalesInvoiceUC si = new JwlSalesInvoiceUC(userMenuItemData)) { uc = si; }
                    break;
                case 9410:
                    using (TalvaTec.Transactions.Sales.JwlSalesReturnsUC sr = new TalvaTec.Transactions.Sales.JwlSalesReturnsUC(userMenuItemData)) { uc = sr; }
                    break;
                case 9413:
                    using (TalvaTec.Transactions.Purchase.JwlPurchaseReturnsUC pr = new TalvaTec.Transactions.Purchase.JwlPurchaseReturnsUC(userMenuItemData)) { uc = pr; }
                    break;
                case 9414:
                    using (JwlOldGoldCreditVoucherUC vr = new JwlOldGoldCreditVoucherUC(userMenuItemData)) { uc = vr; }
                    break;
                case 9419:
                    using (GoldRateAssignUC uc1 = new GoldRateAssignUC(userMenuItemData)) { uc = uc1; }
                    break;
                // Ids without a case give null, and so does any derived item whose base id is not
                // listed.
                default:
                    uc = null;
                    break;
            }
            return uc;
        }

        public UserControl GetReportUCData(LandevelMenuItemData userMenuItemData)
        {
            int _MenuId = userMenuItemData.MenuItemId;

            return null;

        }

        /// <summary>
        /// Unlike GetUCData, a positive BaseMenuItemId replaces the id whether or not the item is a
        /// user transaction. 9403 maps to Inventory, the other listed ids map to Sales, and
        /// anything else, including 9419, maps to an empty string.
        /// </summary>
        public string GetTransBarcodeTypes(LandevelMenuItemData fmData)
        {
            int _MenuId = fmData.MenuItemId;
            if (fmData.BaseMenuItemId > 0)
            {
                _MenuId = fmData.BaseMenuItemId;
            }

            switch (_MenuId)
            {
                case 9403:
                    return TransBarcodeTypes.Inventory.ToString();
                case 9404:
                    return TransBarcodeTypes.Sales.ToString();
                case 9405:
                    return TransBarcodeTypes.Sales.ToString();
                case 9407:
                    return TransBarcodeTypes.Sales.ToString();
                case 9410:
                    return TransBarcodeTypes.Sales.ToString();
                case 9413:
                    return TransBarcodeTypes.Sales.ToString();
                case 9414:
                    return TransBarcodeTypes.Sales.ToString();
                default:
                    return string.Empty;
            }
        }
    }
}
