/*
 * Builds the screen layout and stock behaviour for the transaction whose default voucher series is
 * "OS". GetSystemDefinedColumns fills the passed FTransFeaturesData with three header groups and
 * one product grid. Each column is tagged with its group's address string and a 1-based position
 * within that group. Functionality then reads the filled data and returns the grid's stock-ledger
 * settings, so it returns an empty list if called before any body has been added. The
 * constructor's argument supplies the context-menu handler that the grid's Modify and Delete items
 * are bound to.
 */
using System.Collections.Generic;
using TalleTor.Constants;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using GarlaRex.Rules;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public class SMOSDesign
    {
        IFContextMenu _icontextMenu;
        private LandevelMenuItemData _fmData;

        /// <summary>
        /// The argument may be any object. If it is not a LandevelBaseTrans, an empty
        /// LandevelMenuItemData is used, so _fmData is never null. If it is not an IFContextMenu,
        /// _icontextMenu stays null and the grid menu items get a null handler.
        /// </summary>
        public SMOSDesign(object obj)
        {
            LandevelBaseTrans frm = obj as LandevelBaseTrans;
            _icontextMenu = obj as IFContextMenu;
            _fmData = frm != null ? frm.FMData : new LandevelMenuItemData();
        }


        /// <summary>
        /// Mutates and returns the same configData instance. It appends to HeaderColsList, HfdList
        /// and BfdList rather than replacing them, so those lists must already exist, and a second
        /// call on the same object adds every group and column again.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            //Ad Hoc
            configData.DefaultVS = "OS";


            //Header
            HFD h0 = new HFD(0);
            h0.MaxHeaderHeight = 25;
            // The address string ties each column below to this group. Every column is constructed
            // with it instead of being nested inside the group object.
            h0.address = FTabs.H0.ToString();

            // Each group keeps its own counter, and the pre-increment makes positions start at 1:
            // the search panel gets 1, the footwear switch gets 3.
            int d1 = 0;
            configData.HeaderColsList.Add(new SMSearchPanel(++d1, h0.address).colData);
            configData.HeaderColsList.Add(new FIBC(++d1, h0.address).colData);
            configData.HeaderColsList.Add(new SMEnableFootWear(++d1, h0.address).colData);
            //Header Group 1

            HFD h1 = new HFD(0);
            h1.MaxHeaderHeight = 300;
            h1.GridLength = 45;
            h1.GBName = "Header";
            h1.RowDefinitions = 0;
            h1.ColumnDefinitions = 0;
            h1.address = FTabs.Header.ToString();

            // Positions restart for this group, running from 1 for the date to 14 for the remarks.
            int d2 = 0;
            configData.HeaderColsList.Add(new FIDate(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FITime(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FIBranch(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FILocation(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new SMStorageBin(++d2, h1.address).colData);
            // The supplier group id limits the account picker. The contra account uses the
            // purchase accounts group with its own caption.
            configData.HeaderColsList.Add(new FIAccount(++d2, h1.address, true, (int)MstTypeGroups.SupplierGroup).colData);
            configData.HeaderColsList.Add(new SMContraAccount(++d2, h1.address, true, "Purchase A/C", (int)MstTypeGroups.PurchaseAccountsGroup).colData);
            configData.HeaderColsList.Add(new SMPriceList(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new SMBarcodePolicy(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FIExecutive(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(++d2, h1.address).colData);
            configData.HeaderColsList.Add(new FIRemarks(++d2, h1.address).colData);


            //Header Group 3
            HFD h3 = new HFD(0);
            h3.MaxHeaderHeight = 300;
            h3.GridLength = 30;
            h3.GBName = "Products";
            // This product-entry panel uses the Collection tab address while the grid uses Body1,
            // so its four columns are grouped apart from the grid's columns.
            h3.address = FTabs.Collection.ToString();
            h3.RequiredValidation = false;
            h3.RowDefinitions = 1;
            h3.ColumnDefinitions = 0;

            int m = 0;
            configData.HeaderColsList.Add(new FProductBarcode(++m, h3.address).colData);
            configData.HeaderColsList.Add(new FHeaderProduct(++m, h3.address).colData);
            configData.HeaderColsList.Add(new FIWOPQty(++m, h3.address).colData);
            configData.HeaderColsList.Add(new SMAddProducts(++m, h3.address).colData);


            // Groups are registered in the order h0, h1, h3, and this layout has no h2. The
            // columns were already added to HeaderColsList above and link to these groups only
            // through their address strings.
            configData.HfdList.Add(h0);
            configData.HfdList.Add(h1);
            configData.HfdList.Add(h3);

            //Body
            BFD b5 = new BFD(1);
            b5.TabName = "Products";
            b5.RequiredFooter = 1;
            b5.address = FTabs.Body1.ToString();

            // Both items share the single handler taken in the constructor and carry the grid's
            // address, so both are tied to Body1.
            CustomMenuItem i0 = new CustomMenuItem(_icontextMenu, "Modify");
            i0.address = b5.address;
            CustomMenuItem i1 = new CustomMenuItem(_icontextMenu, "Delete");
            i1.address = b5.address;
            b5._menuItemsList = new CustomMenuItem[2] { i0, i1 };

            // DontRequiredDefaultRow and copy-paste rows apply only to this grid. The PO layout
            // sets the former but not the latter.
            b5.DontRequiredDefaultRow = 1;
            b5.EnableCopyPasteRows = true;

            // Grid columns run from 1 (product) to 22 (barcode-uniqueness flag). Inserting a
            // column shifts the position of every column after it.
            int d6 = 0;
            b5.bodyColsList.Add(new FIProduct(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIBrand(++d6, b5.address, false, true).colData);
            b5.bodyColsList.Add(new FICategory(++d6, b5.address, false, true).colData);
            b5.bodyColsList.Add(new FISubCategory(++d6, b5.address, false, true).colData);
            b5.bodyColsList.Add(new FIType(++d6, b5.address, false, true).colData);
            b5.bodyColsList.Add(new FIColour(++d6, b5.address, false, true).colData);
            b5.bodyColsList.Add(new FISize(++d6, b5.address, false, true).colData);
            b5.bodyColsList.Add(new FIPartNo(++d6, b5.address, false, true).colData);
            b5.bodyColsList.Add(new FIMBAdd(++d6, b5.address, true).colData);
            b5.bodyColsList.Add(new FIQty(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIRate(++d6, b5.address).colData);
            b5.bodyColsList.Add(new SMRateConversion(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIGross(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIMRP(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIMRPAmount(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIRSP(++d6, b5.address, false).colData);
            b5.bodyColsList.Add(new FIGMD(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FINet(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FIBarcodes(++d6, b5.address).colData);
            b5.bodyColsList.Add(new FINarration(++d6, b5.address).colData);
            b5.bodyColsList.Add(new SMBCPrint(++d6, b5.address).colData);
            b5.bodyColsList.Add(new SMIsBarcodeUnique(++d6, b5.address).colData);

            configData.BfdList.Add(b5);


            return configData;
        }

        /// <summary>
        /// Returns a new list on each call. The test checks for any body, not for the Body1
        /// address, yet the entry is always addressed to Body1. With the layout above this gives
        /// exactly one entry, and an empty BfdList gives an empty list.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> addedList = new List<ScreenLevelFunctionalityData>();



            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData screenLevelFunOl1 = new ScreenLevelFunctionalityData(0);
                screenLevelFunOl1.address = FTabs.Body1.ToString();
                // The ledger entry names grid columns by their FCols strings. Qty serves as both
                // the key and the input quantity, and both the barcode and the input quantity are
                // read from the Body1 tab.
                FTransStockLedgerData stkLed = new FTransStockLedgerData(0);
                stkLed.BinId = FCols.BinId.ToString();
                stkLed.Key = FCols.Qty.ToString();
                stkLed.BarcodeId = FCols.BarCode.ToString();
                stkLed.BarcodeIdTabName = FTabs.Body1.ToString();
                stkLed.InputQty = FCols.Qty.ToString();
                stkLed.InputQtyTabName = FTabs.Body1.ToString();

                screenLevelFunOl1._screenLevelStockLedgerList.Add(stkLed);
                addedList.Add(screenLevelFunOl1);
            }



            return addedList;

        }
    }
}
