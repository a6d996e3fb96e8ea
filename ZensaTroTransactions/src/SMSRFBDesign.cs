/*
 * Builds the layout and stock behaviour for one transaction screen. GetSystemDefinedColumns fills
 * a caller-owned FTransFeaturesData with two header groups (Branches and Header) and their
 * columns, plus one Products body grid with Modify and Delete menu items and its ordered columns.
 * Functionality then reads that same object and, when a body grid exists, returns one stock-ledger
 * setup that counts the Products Qty column as quantity coming in. The constructor captures the
 * host object's context menu and menu data, which the two methods share. Call
 * GetSystemDefinedColumns first on the same configData, or Functionality returns an empty list.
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
    public class SMSRFBDesign
    {
        /// <summary>
        /// Null when the host object does not implement IFContextMenu; it is handed unchanged to
        /// every CustomMenuItem built below.
        /// </summary>
        private IFContextMenu _icontextMenu;
        /// <summary>
        /// Never null after construction: falls back to a new LandevelMenuItemData when the host is
        /// not a LandevelBaseTrans, and feeds the barcode-type lookup in Functionality.
        /// </summary>
        private LandevelMenuItemData _fmData;
        /// <summary>
        /// Takes the host as object and probes it with two independent as-casts, so a host that
        /// matches neither cast still constructs without throwing.
        /// </summary>
        public SMSRFBDesign(object obj)
        {
            var fBase = obj as LandevelBaseTrans;
            _icontextMenu = obj as IFContextMenu;
            _fmData = fBase != null ? fBase.FMData : new LandevelMenuItemData();
        }
        /// <summary>
        /// Mutates and returns the same configData. Its lists are only appended to, so a second
        /// call on the same object adds every group and column again.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "SRB";
            HFD headerBranchesData = new HFD(WindowsDesignType.Tabular);
            headerBranchesData.MaxHeaderHeight = 25;
            headerBranchesData.address = FTabs.Branches.ToString();
            // Each group numbers its columns with its own counter, and the pre-increment starts
            // numbering at 1, so Inclusive gets 1 and DoNotAppendQty gets 2.
            var sincTab = 0;
            configData.HeaderColsList.Add(new FIInclusive(++sincTab, headerBranchesData.address).colData);
            configData.HeaderColsList.Add(new SMDoNotAppendQty(++sincTab, headerBranchesData.address).colData);
            HFD headerDetailsData = new HFD(WindowsDesignType.Tabular);
            headerDetailsData.MaxHeaderHeight = 300;
            headerDetailsData.GridLength = 45;
            headerDetailsData.GBName = "Header";
            headerDetailsData.RowDefinitions = 0;
            headerDetailsData.ColumnDefinitions = 0;
            headerDetailsData.address = FTabs.Header.ToString();
            // Header numbering restarts at 1, independent of the Branches counter; the 14 columns
            // below run from Date = 1 to Remarks = 14.
            var hetab = 0;
            configData.HeaderColsList.Add(new FIDate(++hetab, headerDetailsData.address).colData); //VocherDate
            configData.HeaderColsList.Add(new FITime(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new FIBranch(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new FILocation(++hetab, headerDetailsData.address).colData);//header
            configData.HeaderColsList.Add(new SMStorageBin(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add( new SMBranchTransfered(++hetab, headerDetailsData.address).colData);
            // The contra account column receives the label text and the integer value of
            // MstTypeGroups.PurchaseGroup, obtained through Convert.ToInt32 on the enum.
            configData.HeaderColsList.Add(new SMContraAccount(++hetab, headerDetailsData.address,true,"Purchase A/C",Convert.ToInt32(MstTypeGroups.PurchaseGroup)).colData);
            configData.HeaderColsList.Add(new FITaxClass(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new SMPriceList(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new FIExecutive(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(++hetab, headerDetailsData.address).colData);
            configData.HeaderColsList.Add(new FIRemarks(++hetab, headerDetailsData.address).colData);
            // Columns are tied to their groups only by the address string, so the groups can be
            // registered after their columns; HfdList receives Branches first, then Header.
            configData.HfdList.Add(headerBranchesData);
            configData.HfdList.Add(headerDetailsData);
            BFD bodyProductsData = new BFD(WindowsDesignType.Default);
            bodyProductsData.TabName = FTabs.Products.ToString();
            bodyProductsData.RequiredFooter = TrinaryLogic.True;
            bodyProductsData.address = FTabs.Products.ToString();
            bodyProductsData.DontRequiredDefaultRow = TrinaryLogic.True;
            // Both menu items carry the body's address so they belong to the Products grid; the
            // array is sized exactly for these two items.
            CustomMenuItem modifyContextMenuItem = new CustomMenuItem(_icontextMenu, "Modify");
            modifyContextMenuItem.address = bodyProductsData.address;
            CustomMenuItem removeContextMenuItem = new CustomMenuItem(_icontextMenu, "Delete");
            removeContextMenuItem.address = bodyProductsData.address;
            bodyProductsData._menuItemsList = new CustomMenuItem[2] {
                    modifyContextMenuItem,
                    removeContextMenuItem
            };
            // Body columns are numbered 1 to 29 in the order added: Product 1, Qty 12, Net 27,
            // Narration 29. Inserting a column shifts every later number.
            var bopCount = 0;
            
            bodyProductsData.bodyColsList.Add(new FIProduct(++bopCount, bodyProductsData.address).colData); // //1.Product
            // The classification columns from Brand through PartNo each pass two extra true flags
            // that the other body columns do not pass.
            bodyProductsData.bodyColsList.Add(new FIBrand(++bopCount, bodyProductsData.address, true, true).colData);
            bodyProductsData.bodyColsList.Add(new FICategory(++bopCount, bodyProductsData.address, true, true).colData);
            bodyProductsData.bodyColsList.Add(new FISubCategory(++bopCount, bodyProductsData.address, true, true).colData);
            bodyProductsData.bodyColsList.Add(new FIType(++bopCount, bodyProductsData.address, true, true).colData);
            bodyProductsData.bodyColsList.Add(new FIColour(++bopCount, bodyProductsData.address, true, true).colData);
            bodyProductsData.bodyColsList.Add(new FISize(++bopCount, bodyProductsData.address, true, true).colData);
            bodyProductsData.bodyColsList.Add(new FIPartNo(++bopCount, bodyProductsData.address, true, true).colData);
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

            // Functionality checks BfdList.Count, so this add is what makes the stock-ledger setup
            // appear.
            configData.BfdList.Add(bodyProductsData);
            return configData;
        }

        /// <summary>
        /// Returns a new list on every call. It holds one entry for the Products tab when
        /// configData has at least one body grid, and is empty otherwise.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> slfefsiList = new List<ScreenLevelFunctionalityData>();

            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData slfdATBody = new ScreenLevelFunctionalityData(0) { address = FTabs.Products.ToString() };

                // The ledger entry names columns through their FCols and FTabs names rather than
                // holding values. Qty serves as both the key and the input quantity, and barcode
                // and quantity are both read from the Products tab, so each Products row adds its
                // Qty as stock coming in.
                FTransStockLedgerData stk = new FTransStockLedgerData(0);
                // Barcode types come from the menu data captured in the constructor, which is the
                // empty fallback object when the host was not a LandevelBaseTrans.
                stk.TransBarcodeType = new SMMenuHelper().GetTransBarcodeTypes(_fmData);
                stk.BinId = FCols.BinId.ToString();
                stk.Key = FCols.Qty.ToString();
                stk.BinId = FCols.BinId.ToString();
                stk.BarcodeId = FCols.BarcodeId.ToString();
                stk.BarcodeIdTabName = FTabs.Products.ToString();
                stk.InputQty = FCols.Qty.ToString();
                stk.InputQtyTabName = FTabs.Products.ToString();
                slfdATBody._screenLevelStockLedgerList.Add(stk);

                slfefsiList.Add(slfdATBody);
            }
            return slfefsiList;
        }
    }
}
