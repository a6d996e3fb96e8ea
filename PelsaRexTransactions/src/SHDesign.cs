/*
 * Builds the layout and stock behaviour for a transaction screen. The constructor takes the menu
 * data and the context menu from the object it is given. GetSystemDefinedColumns fills the
 * caller's configuration with three header tabs and one body grid whose rows have Modify and
 * Delete menu items. Functionality then turns that configuration into a stock ledger description
 * that posts the body quantity as outgoing stock. It returns an entry only if the body grid has
 * already been added, so call GetSystemDefinedColumns first on the same configData.
 */
using System;
using System.Collections.Generic;
using GarlaRex.Rules;
using ZendaVan.BriroRen.Helpers;
using TalleTor.FusilEnums;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using ZendaVan.FusilDesigner;
using TalleTor.Constants;

namespace PelsaRex.Transactions
{
    /// <summary>
    /// Design for the stock issue screen. It has no ledger, tax or pending postings, and only
    /// records stock going out of the chosen bin.
    /// </summary>
    public struct SHDesign
    {
        /// <summary>
        /// Set by the constructor's cast and given to both row menu items. It is null when the
        /// constructor argument does not implement IFContextMenu.
        /// </summary>
        IFContextMenu _icontextMenu;
        /// <summary>
        /// Holds the menu data that Functionality uses to look up the barcode types for the stock
        /// ledger entry.
        /// </summary>
        FusilMenuItemData _fmData;
        /// <summary>
        /// A non-FusilBaseTrans argument gets empty menu data, so barcode types can still be read
        /// in Functionality.
        /// </summary>
        public SHDesign(Object obj)
        {
            // Both casts use as, so a null or mismatched argument leaves a null reference instead
            // of throwing. One object may satisfy both casts.
            FusilBaseTrans FTM = obj as FusilBaseTrans;
            _icontextMenu = obj as IFContextMenu;
            if (FTM != null)
                _fmData = FTM.FMData;
            else
                _fmData = new FusilMenuItemData();
        }
        /// <summary>
        /// Appends to configData and returns it. Repeated calls duplicate columns.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Overwrites any DefaultVS value already on configData.
            configData.DefaultVS = "SH";
            HFD hdTabFirst = new HFD(0);
            hdTabFirst.MaxHeaderHeight = 25;
            hdTabFirst.address = FTabs.TabB.ToString();
            // Each tab keeps its own counter, and += 1 increments before the value is used, so
            // column positions on each tab start at 1. Here TabB gets positions 1 and 2.
            int iArr = 0;
            configData.HeaderColsList.Add(new FInclusive(iArr += 1, hdTabFirst.address).colData);
            configData.HeaderColsList.Add(new DALDEFENDoNotAppendQty(iArr += 1, hdTabFirst.address).colData);
            HFD hdTabSecond = new HFD(0);
            hdTabSecond.MaxHeaderHeight = 300;
            hdTabSecond.GridLength = 45;
            hdTabSecond.GBName = "Header";
            hdTabSecond.RowDefinitions = 0;
            hdTabSecond.ColumnDefinitions = 0;
            hdTabSecond.address = FTabs.TabH.ToString();

            // The counter restarts for TabH, so its twelve fields take positions 1 to 12, from
            // date through remarks.
            int iAts = 0;
            configData.HeaderColsList.Add(new FIDate(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FIBranch(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new DALDEFENLocation(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new DALDEFENStorageBin(iAts += 1, hdTabSecond.address).colData);
            // Passes false where the purchase screen passes true for the same supplier-group
            // account field.
            configData.HeaderColsList.Add(new FIAccount(iAts += 1, hdTabSecond.address, false, Convert.ToInt32(MstTypeGroups.Supplier)).colData);
            configData.HeaderColsList.Add(new FITaxClass(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new DALDEFENPriceList(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FIExecutive(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(iAts += 1, hdTabSecond.address).colData);
            configData.HeaderColsList.Add(new FIRemarks(iAts += 1, hdTabSecond.address).colData);

            // Unlike TabH, this tab turns off required validation and uses one row definition
            // instead of zero.
            HFD hdTabThird = new HFD(0);
            hdTabThird.MaxHeaderHeight = 300;
            hdTabThird.GridLength = 35;
            hdTabThird.GBName = "Products";
            hdTabThird.address = FTabs.TabC.ToString();
            hdTabThird.RequiredValidation = false;
            hdTabThird.RowDefinitions = 1;
            hdTabThird.ColumnDefinitions = 0;

            // The six product entry fields on TabC take positions 1 to 6.
            int iBth = 0;
            configData.HeaderColsList.Add(new FProductAlias(iBth += 1, hdTabThird.address).colData);
            configData.HeaderColsList.Add(new FHeaderProduct(iBth += 1, hdTabThird.address).colData);
            configData.HeaderColsList.Add(new FIWOPQty(iBth += 1, hdTabThird.address).colData);
            configData.HeaderColsList.Add(new FIWOPRate(iBth += 1, hdTabThird.address).colData);
            configData.HeaderColsList.Add(new FIWOPMRP(iBth += 1, hdTabThird.address).colData);
            configData.HeaderColsList.Add(new DALDEFENOutAdd(iBth += 1, hdTabThird.address).colData);

            // Only three header tabs are added. No charges or collection tab exists here.
            configData.HfdList.Add(hdTabFirst);
            configData.HfdList.Add(hdTabSecond);
            configData.HfdList.Add(hdTabThird);

            // The body grid lives on TabJ, and Functionality later ties its stock posting to this
            // same tab name.
            BFD bdTabBfr = new BFD(1);
            bdTabBfr.TabName = "Products";
            bdTabBfr.RequiredFooter = 1;
            bdTabBfr.address = FTabs.TabJ.ToString();
            bdTabBfr.DontRequiredDefaultRow = 1;
            // Both menu items receive the context menu reference captured by the constructor,
            // which may be null.
            CustomMenuItem modifyItem = new CustomMenuItem(_icontextMenu, "Modify");
            modifyItem.address = bdTabBfr.address;
            CustomMenuItem deleteItem = new CustomMenuItem(_icontextMenu, "Delete");
            deleteItem.address = bdTabBfr.address;

            // The row menu holds Modify at index 0 and Delete at index 1, both on TabJ.
            bdTabBfr._menuItemsList = new CustomMenuItem[2];
            bdTabBfr._menuItemsList[0] = modifyItem;
            bdTabBfr._menuItemsList[1] = deleteItem;
            // The seventeen body columns take positions 1 to 17, so quantity is 2 and barcodes is
            // 16.
            int inTcr = 0;
            bdTabBfr.bodyColsList.Add(new FIProduct(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIQty(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new DALDEFENOutDALDEFEN(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIRate(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIGross(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIMRP(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIMRPAmount(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIAV(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FICGSTRate(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FICGST(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FISGSTRate(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FISGST(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIIGSTRate(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIIGST(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FINet(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FIBarcodes(inTcr += 1, bdTabBfr.address).colData);
            bdTabBfr.bodyColsList.Add(new FINarration(inTcr += 1, bdTabBfr.address).colData);

            // Adding this grid makes BfdList non-empty, which is the only condition Functionality
            // checks before it builds a stock ledger entry.
            configData.BfdList.Add(bdTabBfr);
            return configData;
        }

        /// <summary>
        /// Produces one stock ledger entry when a body grid exists, and an empty list otherwise.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> lstSPData = new List<ScreenLevelFunctionalityData>();
            // Only the count is checked. An empty configuration gives an empty list, and a
            // configuration filled twice still gives just one entry.
            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData objSPData = new ScreenLevelFunctionalityData(0);
                // Matches the body grid's TabJ address so that the entry applies to that grid.
                objSPData.address = FTabs.TabJ.ToString();
                FTransStockLedgerData tobjSPData = new FTransStockLedgerData(0);
                DALDEFENMenuHelper objMenu = new DALDEFENMenuHelper();
                // If the constructor got an object that was not a FusilBaseTrans, this lookup
                // reads the freshly created empty menu data.
                tobjSPData.TransBarcodeType = objMenu.GetTransBarcodeTypes(_fmData);
                // Key, BinId and BarcodeId hold column names taken from the FCols enum, not column
                // values. Key and OutputQty both name the quantity column.
                tobjSPData.Key = FCols.BQty.ToString();
                tobjSPData.BinId = FCols.RFIBin.ToString();
                tobjSPData.BarcodeId = FCols.BBarcodes.ToString();
                // The barcode and quantity lookups both point at TabJ, the only body grid defined
                // above.
                tobjSPData.BarcodeIdTabName = FTabs.TabJ.ToString();
                // The quantity is posted as OutputQty, which reduces stock, in contrast to
                // InputQty on purchase.
                tobjSPData.OutputQty = FCols.BQty.ToString();
                tobjSPData.OutputQtyTabName = FTabs.TabJ.ToString();
                // Each screen-level item here carries exactly one stock ledger description.
                objSPData._screenLevelStockLedgerList.Add(tobjSPData);
                lstSPData.Add(objSPData);
            }
            // The result holds zero or one item, depending on the body grid check above.
            return lstSPData;
        }
    }
}
