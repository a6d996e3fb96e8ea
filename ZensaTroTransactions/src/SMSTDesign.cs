/*
 * Builds the layout and stock behaviour for a screen that moves stock from one bin to another.
 * GetSystemDefinedColumns fills the caller's FTransFeaturesData with three header groups
 * (Branches, Header and a Barcodes entry panel), their columns, and one Products body grid; the
 * whole build runs inside a try block, so a failure part-way returns configData filled only up to
 * that point. Functionality then reads that object and, if a body grid was added, returns two
 * stock-ledger records driven by the same Products Qty: one taking it out at the BinId column and
 * one putting it in at the ToBinId column. The constructor captures the host's context menu and
 * menu data for both methods.
 */
using System;
using System.Collections.Generic;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
namespace ZensaTro.Transactions
{
    public class SMSTDesign
    {
        /// <summary>
        /// Null when the host does not implement IFContextMenu; it is passed unchanged into both
        /// body menu items.
        /// </summary>
        private IFContextMenu _icontextMenu;
        /// <summary>
        /// Falls back to a new LandevelMenuItemData when the host is not a LandevelBaseTrans, so
        /// the barcode-type lookups in Functionality always receive an object.
        /// </summary>
        private LandevelMenuItemData _fmData;
        /// <summary>
        /// Probes the untyped host with two independent as-casts; one host may satisfy either cast,
        /// both, or neither.
        /// </summary>
        public SMSTDesign(object obj)
        {
            var fBase = obj as LandevelBaseTrans;
            _icontextMenu = obj as IFContextMenu;
            _fmData = fBase != null ? fBase.FMData : new LandevelMenuItemData();
        }
        /// <summary>
        /// Appends to configData's lists and returns the same object, so calling it twice on one
        /// object duplicates every group and column.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Any exception below is caught and discarded, leaving whatever groups and columns
            // were already added. If it fires before the body grid is added, Functionality later
            // sees an empty BfdList and returns no ledger records.
            try { 
            configData.DefaultVS = "ST";
            // Branch columns are numbered from 1 by pre-increment: Inclusive is 1 and
            // DoNotAppendQty is 2.
            var sincTab = 0;
            HFD headerBranchesData = new HFD(WindowsDesignType.Tabular);
            headerBranchesData.MaxHeaderHeight = 25;
            headerBranchesData.address = FTabs.Branches.ToString();
            
            configData.HeaderColsList.Add(new FIInclusive(++sincTab, headerBranchesData.address).colData);
            configData.HeaderColsList.Add(new SMDoNotAppendQty(++sincTab, headerBranchesData.address).colData);
            

            // Unlike the other groups, this one is constructed from the literal 0 instead of a
            // named WindowsDesignType value.
            HFD headerDetailsData = new HFD(0);
            headerDetailsData.MaxHeaderHeight = 300;
            headerDetailsData.GridLength = 45;
            headerDetailsData.GBName = "Header";
            headerDetailsData.RowDefinitions = 0;
            headerDetailsData.ColumnDefinitions = 0;
            headerDetailsData.address = FTabs.Header.ToString();
            var hetab = 0;

            // A third header group on the Barcodes tab, labelled Products, with validation turned
            // off and one row definition. Its four columns are numbered by their own counter,
            // bahtbadCount, from 1 to 4.
            HFD badData = new HFD(WindowsDesignType.Tabular);
            badData.MaxHeaderHeight = 300;
            badData.GridLength = 30;
            badData.GBName = "Products";
            badData.address = FTabs.Barcodes.ToString();
            badData.RequiredValidation = false;
            badData.RowDefinitions = 1;
            badData.ColumnDefinitions = 0;

            var bahtbadCount = 0;
            // Header columns run from Date = 1 to BBrowse = 16 on hetab. The four Barcodes columns
            // that follow share HeaderColsList but restart at 1, because they use a different
            // counter and address.
            configData.HeaderColsList.Add(new FIDate(++hetab, headerDetailsData.address).colData); //VocherDate
            configData.HeaderColsList.Add(new FIBranch(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new FILocation(++hetab, headerDetailsData.address).colData);//header
            configData.HeaderColsList.Add(new SMStorageBin(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add( new SMSTToBranch(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new SMToLocation(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new SMToStorageBin(++hetab, headerDetailsData.address).colData);
            // Passes the label text and the integer value of MstTypeGroups.SalesGroup, obtained
            // with Convert.ToInt32.
            configData.HeaderColsList.Add(new SMContraAccount(++hetab, headerDetailsData.address,true,"Sales A/C",Convert.ToInt32(MstTypeGroups.SalesGroup)).colData);
            configData.HeaderColsList.Add(new FITaxClass(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new SMPriceList(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new FIExecutive(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new FIRemarks(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new FIBBrowse(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new SMProductOutBarcode(++bahtbadCount, badData.address).colData);
            configData.HeaderColsList.Add(new FHeaderProduct(++bahtbadCount, badData.address).colData);
            configData.HeaderColsList.Add(new FIWOPQty(++bahtbadCount, badData.address).colData);
            configData.HeaderColsList.Add(new SMOutAdd(++bahtbadCount, badData.address).colData);
             // Groups are matched to columns by address, so they can be registered after their
             // columns; HfdList ends up in the order Branches, Header, Barcodes.
             configData.HfdList.Add(headerBranchesData);
            configData.HfdList.Add(headerDetailsData);
            configData.HfdList.Add(badData);

            var bopCount = 0;
            BFD bodyProductsData = new BFD(WindowsDesignType.Default);
            bodyProductsData.TabName = FTabs.Products.ToString();
            bodyProductsData.RequiredFooter = TrinaryLogic.True;
            bodyProductsData.address = FTabs.Products.ToString();
            bodyProductsData.DontRequiredDefaultRow = TrinaryLogic.True;
            // Both menu items carry the Products address and the context menu captured at
            // construction.
            CustomMenuItem modifyContextMenuItem = new CustomMenuItem(_icontextMenu, "Modify");
            modifyContextMenuItem.address = bodyProductsData.address;
            CustomMenuItem removeContextMenuItem = new CustomMenuItem(_icontextMenu, "Delete");
            removeContextMenuItem.address = bodyProductsData.address;
            bodyProductsData._menuItemsList = new CustomMenuItem[2] {
                    modifyContextMenuItem,
                    removeContextMenuItem
            };

            
            // Body columns are numbered 1 to 31: Product 1, StyleNo 9, DesignNo 10, Qty 14, Net
            // 29, Narration 31. Adding or removing a column shifts all later numbers.
            bodyProductsData.bodyColsList.Add(new FIProduct(++bopCount, bodyProductsData.address).colData); // //1.Product
            bodyProductsData.bodyColsList.Add(new FIBrand(++bopCount, bodyProductsData.address, true, true).colData);
            bodyProductsData.bodyColsList.Add(new FICategory(++bopCount, bodyProductsData.address, true, true).colData);
            bodyProductsData.bodyColsList.Add(new FISubCategory(++bopCount, bodyProductsData.address, true, true).colData);
            bodyProductsData.bodyColsList.Add(new FIType(++bopCount, bodyProductsData.address, true, true).colData);
            bodyProductsData.bodyColsList.Add(new FIColour(++bopCount, bodyProductsData.address, true, true).colData);
            bodyProductsData.bodyColsList.Add(new FISize(++bopCount, bodyProductsData.address, true, true).colData);
            bodyProductsData.bodyColsList.Add(new FIPartNo(++bopCount, bodyProductsData.address, true, true).colData);
            bodyProductsData.bodyColsList.Add(new FIStyleNo(++bopCount, bodyProductsData.address, true, true).colData);
            bodyProductsData.bodyColsList.Add(new FIDesignNo(++bopCount, bodyProductsData.address, true, true).colData);
            bodyProductsData.bodyColsList.Add(new FPendingVNo(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FPendingQty(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FPendingBalanceQty(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FIQty(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FIRate(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FIGross(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FIMRP(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FIMRPAmount(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FIDiscRate(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FIDisc(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FIGMD(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FIAV(++bopCount, bodyProductsData.address).colData);

            bodyProductsData.bodyColsList.Add(new FICGSTRate(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FICGST(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FISGSTRate(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FISGST(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FIIGSTRate(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FIIGST(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FINet(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FIBarcodes(++bopCount, bodyProductsData.address).colData);
            bodyProductsData.bodyColsList.Add(new FINarration(++bopCount, bodyProductsData.address).colData);

            // The BfdList.Count check in Functionality depends on this add, which only happens
            // when nothing above threw.
            configData.BfdList.Add(bodyProductsData);
}catch { }
            return configData;
        }

        /// <summary>
        /// Returns a fresh list: empty when configData has no body grid, otherwise one Products
        /// entry holding two ledger records.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> slfefsiList = new List<ScreenLevelFunctionalityData>();

            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData slfdATBody = new ScreenLevelFunctionalityData(0) { address = FTabs.Products.ToString() };

                // The outgoing record: each Products row's Qty is taken as output quantity from
                // the bin named by the BinId column on the Header tab, with the barcode read from
                // the Products row.
                FTransStockLedgerData stk = new FTransStockLedgerData(0);
                FTransStockLedgerData stk1;
                stk.TransBarcodeType = new SMMenuHelper().GetTransBarcodeTypes(_fmData);
                stk.Key = FCols.Qty.ToString();
                stk.BarcodeId = FCols.BarcodeId.ToString();
                stk.BinId = FCols.BinId.ToString();
                stk.BinIdTabName = FTabs.Header.ToString();
                stk.BarcodeIdTabName = FTabs.Products.ToString();
                stk.OutputQty = FCols.Qty.ToString();
                stk.OutputQtyTabName = FTabs.Products.ToString();
                slfdATBody._screenLevelStockLedgerList.Add(stk);
                // The incoming record mirrors the outgoing one on the same Qty and barcode
                // columns, but points BinId at the ToBinId column and treats Qty as input
                // quantity. One row therefore moves the same amount out of one bin and into the
                // other.
                stk1 = new FTransStockLedgerData(0);
                // Each record gets its own barcode-type list from a separate SMMenuHelper call on
                // the same menu data.
                stk1.TransBarcodeType = new SMMenuHelper().GetTransBarcodeTypes(_fmData);
                stk.BinId = FCols.BinId.ToString();
                stk1.Key = FCols.Qty.ToString();
                stk1.BarcodeId = FCols.BarcodeId.ToString();
                stk1.BinId = FCols.ToBinId.ToString();
                stk1.BinIdTabName = FTabs.Header.ToString();
                stk1.BarcodeIdTabName = FTabs.Products.ToString();
                stk1.InputQty = FCols.Qty.ToString();
                stk1.InputQtyTabName = FTabs.Products.ToString();
                slfdATBody._screenLevelStockLedgerList.Add(stk1);

                // Both records go into the single Products entry, outgoing first, then incoming.
                slfefsiList.Add(slfdATBody);
            }
            return slfefsiList;
        }
    }
}
