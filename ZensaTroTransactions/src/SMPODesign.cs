/*
 * Builds the layout and pending-quantity tracking for the transaction whose default voucher series
 * is "PO". GetSystemDefinedColumns appends four header groups and one tax-aware product grid to
 * the supplied FTransFeaturesData. Every column is tagged with its group's address and a 1-based
 * position in that group. Functionality then looks up the Body1 grid in that data and returns a
 * pending-quantity rule for it. The constructor's argument supplies the handler bound to the
 * grid's Modify and Delete items, and Functionality yields a rule only once a Body1 grid has been
 * added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Constants;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using GarlaRex.Rules;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public class SMPODesign
    {
        IFContextMenu _icontextMenu;
        private LandevelMenuItemData _fmData;

        /// <summary>
        /// The argument may be any object. If it is not a LandevelBaseTrans, an empty
        /// LandevelMenuItemData is used. If it is not an IFContextMenu, the grid menu items get a
        /// null handler.
        /// </summary>
        public SMPODesign(object obj)
        {
            LandevelBaseTrans frm = obj as LandevelBaseTrans;
            _icontextMenu = obj as IFContextMenu;
            _fmData = frm != null ? frm.FMData : new LandevelMenuItemData();
        }

        /// <summary>
        /// Appends to the caller's lists and returns the same object. configData and its lists must
        /// therefore be non-null, and calling twice duplicates every group and column.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            //Ad Hoc
            configData.DefaultVS = "PO";


            //Header
            HFD h0 = new HFD(0);
            h0.MaxHeaderHeight = 25;
            h0.address = FTabs.H0.ToString();

            // Pre-increment gives the inclusive-tax switch position 1 and the
            // do-not-append-quantity switch position 2.
            int d1 = 0;
            configData.HeaderColsList.Add(new FIInclusive(++d1, h0.address).colData);
            configData.HeaderColsList.Add(new SMDoNotAppendQty(++d1, h0.address).colData);

            //Header Group 1

            HFD h1 = new HFD(0);
            h1.MaxHeaderHeight = 300;
            h1.GridLength = 40;
            h1.GBName = "Header";
            h1.RowDefinitions = 0;
            h1.ColumnDefinitions = 0;
            h1.address = FTabs.Header.ToString();

            int d2 = 0;
            configData.HeaderColsList.Add(new FIDate(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FITime(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FIBranch(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FILocation(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new SMStorageBin(++d2, h1.address).colData);
            // Unlike the OS layout, the account picker here is limited to the purchase return
            // accounts group. The contra account still uses the purchase accounts group.
            configData.HeaderColsList.Add(new FIAccount(++d2, h1.address, true, (int)MstTypeGroups.PurchaseReturnAccountsGroup).colData);
            configData.HeaderColsList.Add(new SMContraAccount(++d2, h1.address, true, "Purchase A/C", (int)MstTypeGroups.PurchaseAccountsGroup).colData);
            // The CGST, SGST and IGST accounts, the round-off account and the tax class take
            // positions 8 to 12. Remarks end the group at 18.
            configData.HeaderColsList.Add(new FICGSTAccount(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FISGSTAccount(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FIIGSTAccount(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffAccount(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FITaxClass(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new SMPriceList(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FIExecutive(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FIRemarks(++d2, h1.address).colData);
            //Header Group 2
            HFD h2 = new HFD(0);
            h2.MaxHeaderHeight = 300;
            h2.GridLength = 10;
            h2.RowDefinitions = 0;
            // This group sets ColumnDefinitions to 1 where the others use 0. It holds the bill
            // totals: value before round-off, round-off type, round-off amount, then the bill
            // value at position 4.
            h2.ColumnDefinitions = 1;
            h2.GBName = "Collection";
            h2.address = FTabs.Collection.ToString();

            int d3 = 0;
            configData.HeaderColsList.Add(new FIBVBfrRoundoff(++d3, h2.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffType(++d3, h2.address).colData);
            configData.HeaderColsList.Add(new FIRoundoff(++d3, h2.address).colData);
            configData.HeaderColsList.Add(new FIBillValue(++d3, h2.address).colData);
            //Header Group 3
            HFD h3 = new HFD(0);
            h3.MaxHeaderHeight = 300;
            h3.GridLength = 30;
            h3.GBName = "Products";
            // This entry panel uses the Products tab address rather than Collection as in the OS
            // layout, since Collection here already belongs to the totals group above.
            h3.address = FTabs.Products.ToString();
            h3.RequiredValidation = false;
            h3.RowDefinitions = 1;
            h3.ColumnDefinitions = 0;

            int d4 = 0;
            configData.HeaderColsList.Add(new FHeaderProduct(++d4, h3.address).colData);
            configData.HeaderColsList.Add(new FHQty(++d4, h3.address).colData);
            configData.HeaderColsList.Add(new FHeaderRate(++d4, h3.address).colData);
            configData.HeaderColsList.Add(new FAdd(++d4, h3.address).colData);


            // All four groups are registered in order from h0 to h3.
            configData.HfdList.Add(h0);
            configData.HfdList.Add(h1);
            configData.HfdList.Add(h2);
            configData.HfdList.Add(h3);

            //Body
            BFD b5 = new BFD(1);
            b5.TabName = "Products";
            b5.RequiredFooter = 1;
            b5.address = FTabs.Body1.ToString();

            CustomMenuItem i0 = new CustomMenuItem(_icontextMenu, "Modify");
            i0.address = b5.address;
            CustomMenuItem i1 = new CustomMenuItem(_icontextMenu, "Delete");
            i1.address = b5.address;
            // As in the OS layout, Modify and Delete share one handler and are both addressed to
            // Body1.
            b5._menuItemsList = new CustomMenuItem[2] { i0, i1 };

            b5.DontRequiredDefaultRow = 1;

            // Grid columns run from 1 (product) to 18 (narration). Between the assessable value at
            // 10 and the net at 17, each GST component has a rate column followed by its amount
            // column.
            int d6 = 0;
            b5.bodyColsList.Add(new FIProduct(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIQty(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIRate(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIGross(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIMRP(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIMRPAmount(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIDiscRate(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIDisc(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIGMD(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIAV(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FICGSTRate(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FICGST(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FISGSTRate(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FISGST(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIIGSTRate(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIIGST(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FINet(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FINarration(++d6, b5.address).colData);

            configData.BfdList.Add(b5);





            return configData;
        }
        /// <summary>
        /// Builds a new list on each call. Unlike the OS version, it looks for a grid addressed to
        /// Body1 rather than for any grid.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> addedList = new List<ScreenLevelFunctionalityData>();

            // ToArray yields an empty array when nothing matches, and then the returned list is
            // empty. When several bodies match, only the first one's address is used.
            var getBodies = configData.BfdList.Where(x => x.address.Equals(FTabs.Body1.ToString())).ToArray();
            if (getBodies != null && getBodies.Count() > 0)
            {
                ScreenLevelFunctionalityData screenLevelFunOl1 = new ScreenLevelFunctionalityData(0);
                // The pending rule is keyed by the branch, voucher series and barcode column
                // names, with Qty as the tracked value. The PendingType enum is stored as its int
                // value.
                TransPendingsData pendingORQty = new TransPendingsData(0);
                pendingORQty.PendingBranch = FCols.BranchRecId.ToString();
                pendingORQty.PendingBase = FCols.VoucherSeriesId.ToString();
                pendingORQty.PendingItem = FCols.BarCode.ToString();
                pendingORQty.PendingValue = FCols.Qty.ToString();
                pendingORQty.PendingType = Convert.ToInt32(PendingType.PurchaseOrderPendingQty);
                screenLevelFunOl1.address = getBodies[0].address;
                screenLevelFunOl1._screenLevelPendingsList.Add(pendingORQty);
                addedList.Add(screenLevelFunOl1);
            }
            return addedList;
        }
    }
}
