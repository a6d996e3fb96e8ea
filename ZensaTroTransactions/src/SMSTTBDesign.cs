/*
 * Builds the layout of a transaction screen whose default voucher series is "STB", and the pending
 * and stock-ledger settings that go with it. The constructor takes the context-menu handler and
 * the menu item data from the owning screen. GetSystemDefinedColumns adds three header groups (TH,
 * FH, PG) and one body tab, T1, to the passed configuration. Functionality then reads that
 * configuration back and builds settings only for T1. Run GetSystemDefinedColumns first: if T1 is
 * not yet in BfdList, Functionality returns an empty list.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using System;
using System.Collections.Generic;
using System.Linq;
using FTabs = ZendaVan.BriroRen.Helpers.FTabs;

namespace ZensaTro.Transactions
{
    public class SMSTTBDesign
    {
        /// <summary>
        /// Null when the owner does not implement IFContextMenu; it is handed to the Modify and
        /// Delete menu items of tab T1.
        /// </summary>
        private GarlaRex.Rules.IFContextMenu _icontextMenu;
        /// <summary>
        /// Read in Functionality to choose the barcode types for the stock ledger.
        /// </summary>
        private LandevelMenuItemData _fmData;

        /// <summary>
        /// The function used to load design data and functionality
        /// </summary>
        /// <param name="obj"></param>
        public SMSTTBDesign(object obj)
        {
            // The caller may be any object; when it is not a LandevelBaseTrans, an empty menu item
            // data object is used so later calls that read _fmData never see null.
            ZendaVan.LandevelDesigner.LandevelBaseTrans o = obj as ZendaVan.LandevelDesigner.LandevelBaseTrans;

            _icontextMenu = obj as IFContextMenu;
            if (o != null)
                _fmData = o.FMData;
            else
                _fmData = new LandevelMenuItemData();
        }

        /// <summary>
        /// Method to design the header and body portion
        /// </summary>
        /// <param name="configData"></param>
        /// <returns></returns>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Sets the default voucher series on the shared configuration before any columns are
            // added.
            configData.DefaultVS = "STB"; 
            // Each group has its own counter starting at zero, so column positions restart at 1 in
            // every group; here TH gets positions 1 and 2.
            int c = 0;

            // Top header group, 25 high, holding only the two flag columns added below.
            HFD toHFD = new HFD(0);
            toHFD.MaxHeaderHeight = 25;
            toHFD.address = FTabs.TH.ToString();
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIInclusive(++c, toHFD.address).colData);
            configData.HeaderColsList.Add(new SMDoNotAppendQty(++c, toHFD.address).colData);

            // Main header group; fh numbers its fourteen columns 1 to 14, from date down to the
            // browse column.
            HFD fromHFD = new HFD(0);
            fromHFD.MaxHeaderHeight = 300;
            fromHFD.GridLength = 45;
            fromHFD.GBName = "Header";
            fromHFD.RowDefinitions = 0;
            fromHFD.ColumnDefinitions = 0;
            fromHFD.address = FTabs.FH.ToString();
            int fh = 0;
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIDate(++fh, fromHFD.address).colData);
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIBranch(++fh, fromHFD.address).colData);
            configData.HeaderColsList.Add(new FILocation(++fh, fromHFD.address).colData);
            configData.HeaderColsList.Add(new SMStorageBin(++fh, fromHFD.address).colData);

            configData.HeaderColsList.Add(new SMToBranch(++fh, fromHFD.address).colData);
            // Contra account column labelled "Sales A/C" and limited to the Sales master type
            // group, passed as its integer value.
            configData.HeaderColsList.Add(new SMContraAccount(++fh, fromHFD.address, true, "Sales A/C", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeGroups.Sales)).colData);
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FITaxClass(++fh, fromHFD.address).colData);
            configData.HeaderColsList.Add(new SMPriceList(++fh, fromHFD.address).colData);

            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIVoucherType(++fh, fromHFD.address).colData);
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIExecutive(++fh, fromHFD.address).colData);
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIRefBillNo(++fh, fromHFD.address).colData);
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIRefBillDate(++fh, fromHFD.address).colData);
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIRemarks(++fh, fromHFD.address).colData);
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FIBBrowse(++fh, fromHFD.address).colData);

            // Product entry group in the header; it is added with RequiredValidation off and
            // carries the barcode, product, quantity and add columns.
            HFD productGrp = new HFD(0);
            productGrp.MaxHeaderHeight = 300;
            productGrp.GridLength = 30;

            productGrp.GBName = "Products";
            productGrp.address = FTabs.PG.ToString();
            productGrp.RequiredValidation = false;
            productGrp.RowDefinitions = 1;
            productGrp.ColumnDefinitions = 0;
            int pg = 0;
            // Positions run 1 to 4 in the order the columns are added here.
            configData.HeaderColsList.Add(new SMProductOutBarcode(++pg, productGrp.address).colData);
            configData.HeaderColsList.Add(new ZendaVan.LandevelDesigner.FHeaderProduct(++pg, productGrp.address).colData);
            configData.HeaderColsList.Add(new ZendaVan.FusilDesigner.FIWOPQty(++pg, productGrp.address).colData);
            configData.HeaderColsList.Add(new SMOutAdd(++pg, productGrp.address).colData);

            // Groups are registered after their columns; each column already carries its group's
            // address string.
            configData.HfdList.Add(toHFD);
            configData.HfdList.Add(fromHFD);
            configData.HfdList.Add(productGrp);

            // The single body tab; its address T1 is what Functionality searches for.
            BFD t1 = new BFD(1);
            t1.TabName = "Products";
            t1.RequiredFooter = 1;
            t1.address = FTabs.T1.ToString();
            t1.DontRequiredDefaultRow = 1;

            // Both menu items carry T1's address and the same context-menu handler, which may be
            // null.
            GarlaRex.ControlFactory.CustomMenuItem columnMod = new GarlaRex.ControlFactory.CustomMenuItem(_icontextMenu, "Modify");
            columnMod.address = t1.address;

            GarlaRex.ControlFactory.CustomMenuItem deleteMod = new GarlaRex.ControlFactory.CustomMenuItem(_icontextMenu, "Delete");
            deleteMod.address = t1.address;

            // Array size of two matches the two items created above.
            t1._menuItemsList = new GarlaRex.ControlFactory.CustomMenuItem[2] { columnMod, deleteMod };

            // t11 numbers the body columns 1 to 31 in the order added, so inserting a column
            // shifts every position after it.
            int t11 = 0;
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FIProduct(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.LandevelDesigner.FIBrand(++t11, t1.address, true, true).colData);
            t1.bodyColsList.Add(new ZendaVan.LandevelDesigner.FICategory(++t11, t1.address, true, true).colData);
            t1.bodyColsList.Add(new ZendaVan.LandevelDesigner.FISubCategory(++t11, t1.address, true, true).colData);
            t1.bodyColsList.Add(new ZendaVan.LandevelDesigner.FIType(++t11, t1.address, true, true).colData);
            t1.bodyColsList.Add(new ZendaVan.LandevelDesigner.FIColour(++t11, t1.address, true, true).colData);
            t1.bodyColsList.Add(new ZendaVan.LandevelDesigner.FISize(++t11, t1.address, true, true).colData);
            t1.bodyColsList.Add(new ZendaVan.LandevelDesigner.FIPartNo(++t11, t1.address, true, true).colData);
            t1.bodyColsList.Add(new ZendaVan.LandevelDesigner.FIStyleNo(++t11, t1.address, true, true).colData);
            t1.bodyColsList.Add(new ZendaVan.LandevelDesigner.FIDesignNo(++t11, t1.address, true, true).colData);
            // The three pending columns sit between the descriptive attributes and quantity.
            t1.bodyColsList.Add(new ZendaVan.LandevelDesigner.FPendingVNo(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.LandevelDesigner.FPendingQty(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.LandevelDesigner.FPendingBalanceQty(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FIQty(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FIRate(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FIGross(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FIMRP(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FIMRPAmount(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FIDiscRate(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FIDisc(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FIGMD(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FIAV(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FICGSTRate(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FICGST(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FISGSTRate(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FISGST(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FIIGSTRate(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FIIGST(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FINet(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FIBarcodes(++t11, t1.address).colData);
            t1.bodyColsList.Add(new ZendaVan.FusilDesigner.FINarration(++t11, t1.address).colData);

            // T1 must be in BfdList for Functionality to return any settings.
            configData.BfdList.Add(t1);
            // The same instance that was passed in is returned, changed in place.
            return configData;
        }

        /// <summary>
        /// The function which is used to find screen level pendings and stock ledger data
        /// </summary>
        /// <param name="configData"></param>
        /// <returns></returns>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            // Stays empty when no T1 tab is configured.
            List<ScreenLevelFunctionalityData> dataList = new List<ScreenLevelFunctionalityData>();

            // Only the first match is used if several tabs share the T1 address.
            BFD[] bfd = configData.BfdList.Where(x => x.address.Equals(FTabs.T1.ToString())).ToArray();

            if (bfd != null && bfd.Count() > 0 && bfd[0].address == FTabs.T1.ToString())
            {
                // One functionality entry for T1, holding one pending setting and one stock-ledger
                // setting.
                ScreenLevelFunctionalityData data = new ScreenLevelFunctionalityData(0);

                // Pending columns are named by FCols enum strings: branch B, base BASE, item IID,
                // value Q.
                TransPendingsData pendingData = new TransPendingsData(0);
                pendingData.PendingBranch = TalleTor.LandevelEnums.FCols.B.ToString();
                pendingData.PendingBase = TalleTor.LandevelEnums.FCols.BASE.ToString();
                pendingData.PendingItem = TalleTor.LandevelEnums.FCols.IID.ToString();
                pendingData.PendingValue = TalleTor.LandevelEnums.FCols.Q.ToString();
                // The pending type is stored as the integer value of the enum member.
                pendingData.PendingType = Convert.ToInt32(TalleTor.LandevelEnums.PendingType.FromSTTopendings);

                // The destination branch for pendings is read from the HtoB column.
                pendingData.PendingToBranch = TalleTor.LandevelEnums.FCols.HtoB.ToString();
                
                data.address = bfd[0].address;
                data._screenLevelPendingsList.Add(pendingData);

                // Stock-ledger setting: barcode types come from the menu data, and Q serves as
                // both the key and the output quantity.
                FTransStockLedgerData ledgerObj = new FTransStockLedgerData(0);
                SMMenuHelper mh = new SMMenuHelper();
                // Uses _fmData, which the constructor sets to an empty object when the owner is
                // not a LandevelBaseTrans.
                ledgerObj.TransBarcodeType = mh.GetTransBarcodeTypes(_fmData);
                ledgerObj.Key = TalleTor.LandevelEnums.FCols.Q.ToString();
                ledgerObj.BarcodeId = TalleTor.LandevelEnums.FCols.IID.ToString();

                // The barcode id and the output quantity are both read from tab T1.
                ledgerObj.BarcodeIdTabName = FTabs.T1.ToString();
                ledgerObj.OutputQty = TalleTor.LandevelEnums.FCols.Q.ToString();
                ledgerObj.OutputQtyTabName = FTabs.T1.ToString();
                data._screenLevelStockLedgerList.Add(ledgerObj);
                dataList.Add(data);
            }

            // Holds at most one entry, since only the first T1 tab is used.
            return dataList;
        }
    }
}
