/*
 * Builds the layout of a stock-handling transaction screen and the stock-ledger settings for its
 * product grid. The constructor keeps the hosting object's context-menu interface and menu data.
 * GetSystemDefinedColumns fills the caller's configuration with three header groups, one product
 * body grid and their columns, then returns that same object. Functionality reads the
 * configuration back and adds a ledger mapping only when a body grid exists, so it should receive
 * a configData that GetSystemDefinedColumns has already filled.
 */
using System.Collections.Generic;

namespace ZensaTro.Transactions
{
    using TalleTor.Constants;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using GarlaRex.Rules;
    using TalleTor.LandevelEnums;
    using ZendaVan.LandevelDesigner;
    using ZendaVan.BriroRen.Helpers;

    /*
     * Purpose: Hold the design of Stock Handling transaction
     * Abstract Class: no
     * Inherits: no
     * Implements: no
     */
    public class SMSHDesign
    {
        /// <summary>
        /// Null when the hosting object does not implement IFContextMenu; it is passed unchanged to
        /// both body-grid menu items.
        /// </summary>
        IFContextMenu _icontextMenu;
        /// <summary>
        /// Menu data from the hosting transaction, or a fresh default instance, so it is never null
        /// after construction; Functionality uses it to pick barcode types.
        /// </summary>
        LandevelMenuItemData _fmData;

        public SMSHDesign(object obj)
        {
            var baseTrans = obj as LandevelBaseTrans;
            _icontextMenu = obj as IFContextMenu;
            if (baseTrans != null) _fmData = baseTrans.FMData;
            else _fmData = new LandevelMenuItemData();
        }
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Overwrites whatever DefaultVS the caller's configuration already held.
            configData.DefaultVS = "SH";
            var hfd1 = new HFD(0) { MaxHeaderHeight = 25, address = FTabs.TabProductBalance.ToString() };
            // Each group has its own counter that is pre-incremented, so its first column gets 1;
            // here the single column is numbered 1.
            var colCounthfd1 = 0;
            configData.HeaderColsList.Add(new SMDoNotAppendQty(++colCounthfd1, hfd1.address).colData);

            var hfd2 = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 45,
                GBName = "Header",
                RowDefinitions = 0,
                ColumnDefinitions = 0,
                address = FTabs.TabHeader.ToString()
            };
            var colCounthfd2 = 0;
            // Columns link to a group through the address string, not an object reference, so they
            // must use the same address as the group they belong to; these eleven get numbers 1 to
            // 11 in the order written, so reordering the lines renumbers them.
            configData.HeaderColsList.Add(new FIDate(++colCounthfd2, hfd2.address).colData);
            configData.HeaderColsList.Add(new FITime(++colCounthfd2, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIBranch(++colCounthfd2, hfd2.address).colData);
            configData.HeaderColsList.Add(new FILocation(++colCounthfd2, hfd2.address).colData);
            configData.HeaderColsList.Add(new SMStorageBin(++colCounthfd2, hfd2.address).colData);
            configData.HeaderColsList.Add(new SMPriceList(++colCounthfd2, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(++colCounthfd2, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIExecutive(++colCounthfd2, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(++colCounthfd2, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(++colCounthfd2, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIRemarks(++colCounthfd2, hfd2.address).colData);

            var hfd3 = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 30,
                GBName = "Products",
                address = FTabs.TabProduct.ToString(),
                RequiredValidation = false,
                RowDefinitions = 1,
                ColumnDefinitions =0,

            };
            int colCounthfd3 = 0;
            // The four product-group columns are numbered 1 to 4 in their own sequence,
            // independent of the other groups.
            configData.HeaderColsList.Add(new SMProductOutBarcode(++colCounthfd3, hfd3.address).colData);
            configData.HeaderColsList.Add(new FHeaderProduct(++colCounthfd3, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPQty(++colCounthfd3, hfd3.address).colData);
            configData.HeaderColsList.Add(new SMOutAdd(++colCounthfd3, hfd3.address).colData);
            // Groups are added to HfdList only after their columns, in the order product balance,
            // header, products.
            configData.HfdList.Add(hfd1);
            configData.HfdList.Add(hfd2);
            configData.HfdList.Add(hfd3);

            var bfd = new BFD(1)
            {
                TabName = "Products",
                RequiredFooter = 1,
                address = FTabs.TabBodyProducts.ToString(),
                DontRequiredDefaultRow = 1
            };
            // Both menu items carry the grid's address so their actions apply to the product body
            // grid.
            var menuItem1 = new CustomMenuItem(_icontextMenu, "Modify") { address = bfd.address };
            var menuItem2 = new CustomMenuItem(_icontextMenu, "Delete") { address = bfd.address };
            bfd._menuItemsList = new[] { menuItem1, menuItem2 };
            // Body columns are numbered 1 to 15; FIBrand through FIDesignNo are the ten that pass
            // two extra true arguments.
            var colCounterbfd = 0;
            bfd.bodyColsList.Add(new FIProduct(++colCounterbfd, bfd.address).colData);
            bfd.bodyColsList.Add(new FIBrand(++colCounterbfd, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FICategory(++colCounterbfd, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FISubCategory(++colCounterbfd, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIType(++colCounterbfd, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIColour(++colCounterbfd, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FISize(++colCounterbfd, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIPartNo(++colCounterbfd, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIStyleNo(++colCounterbfd, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIDesignNo(++colCounterbfd, bfd.address, true, true).colData);
            bfd.bodyColsList.Add(new FIQty(++colCounterbfd, bfd.address).colData);
            bfd.bodyColsList.Add(new FIRate(++colCounterbfd, bfd.address).colData);
            bfd.bodyColsList.Add(new FIGross(++colCounterbfd, bfd.address).colData);
            bfd.bodyColsList.Add(new FIBarcodes(++colCounterbfd, bfd.address).colData);
            bfd.bodyColsList.Add(new FINarration(++colCounterbfd, bfd.address).colData);
            // This is the only body grid added here, and Functionality checks BfdList to decide
            // whether to produce ledger settings.
            configData.BfdList.Add(bfd);
            return configData;
        }
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> screenLevelFunctionalityDataList = new List<ScreenLevelFunctionalityData>();
            // With no body grid the method returns an empty list rather than null.
            if (configData.BfdList.Count > 0)
            {
                var screenLevelFunctionalityData = new ScreenLevelFunctionalityData(0)
                {
                    address = FTabs.TabBodyProducts.ToString()
                };
                var menuHelper = default(SMMenuHelper);
                // Ledger fields are given as column-name strings; the barcode and output quantity
                // are both read from the product body tab, which matches the body grid's address
                // set above.
                var fTransStockLedgerData = new FTransStockLedgerData(0)
                {
                    TransBarcodeType = menuHelper.GetTransBarcodeTypes(_fmData),
                    BinId = FCols.StorageBinId.ToString(),
                    Key = FCols.UUID.ToString(),
                    BarcodeId = FCols.BarcodeId.ToString(),
                    BarcodeIdTabName = FTabs.TabBodyProducts.ToString(),
                    OutputQty = FCols.Qty.ToString(),
                    OutputQtyTabName =  FTabs.TabBodyProducts.ToString()
                };
                // One functionality entry, holding one ledger mapping, is returned for the product
                // body tab.
                screenLevelFunctionalityData._screenLevelStockLedgerList.Add(fTransStockLedgerData);
                screenLevelFunctionalityDataList.Add(screenLevelFunctionalityData);
            }
            return screenLevelFunctionalityDataList;
        }
    }
}
