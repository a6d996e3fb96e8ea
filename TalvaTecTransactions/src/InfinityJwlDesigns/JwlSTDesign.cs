/*
 * Builds the layout configuration and stock-ledger settings for one transaction screen. The
 * constructor keeps the host's context-menu interface and menu data, falling back to empty menu
 * data when the host is not a FusilBaseTrans. GetSystemDefinedColumns fills the passed
 * configuration with three header groups and one products grid, numbering columns from 1 within
 * each group. Functionality then reads that configuration and, only when a body grid is present,
 * returns two ledger definitions for the products grid: quantity out of the header bin and the
 * same quantity into each row's new rack.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalvaTec.Transactions.InfinityJwlColumns;
using System;
using System.Collections.Generic;
using TalleTor.DataModel;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.FusilDesigner;
using TalleTor.FusilEnums;

namespace TalvaTec.Transactions.InfinityJwlDesigns
{
    public class JwlSTDesign
    {
        /// <summary>
        /// Null when the host object does not implement IFContextMenu; it is passed unchanged to
        /// the Delete menu item of the products grid.
        /// </summary>
        IFContextMenu _icontextMenu;
        /// <summary>
        /// Never null once the constructor finishes; Functionality passes it to JwlMenuHelper to
        /// get the barcode types for both ledger entries.
        /// </summary>
        FusilMenuItemData _fmData;
        /// <summary>
        /// Both casts use "as", so a host of any other type yields nulls rather than an exception.
        /// </summary>
        public JwlSTDesign(object obj)
        {
            var fb = obj as FusilBaseTrans;
            _icontextMenu = obj as IFContextMenu;
            if (fb != null) _fmData = fb.FMData; else _fmData = new FusilMenuItemData();
        }

        /// <summary>
        /// Adds to the lists of the same configData instance it is given and returns that instance,
        /// so calling it twice on one object appends every group and column again.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            try
            {
                configData.DefaultVS = "ST";
                // Each column takes ++pos, giving 1-based positions in call order; pos is reset
                // before each group, so positions restart per group.
                var pos = 0;

                #region Header

                // The main-tab group holds a single column, FIInclusive, at position 1.
                var HH1 = new HFD(0)
                {
                    MaxHeaderHeight = 25,
                    address = FTabs.TMain.ToString(),
                };
                // Columns are tied to their group only through the address string passed in, here
                // HH1.address.
                configData.HeaderColsList.Add(new FIInclusive(++pos, HH1.address).colData);

                var HH2 = new HFD(0)
                {
                    MaxHeaderHeight = 300,
                    GridLength = 45,
                    GBName = "Header",
                    RowDefinitions = 0,
                    ColumnDefinitions = 0,
                    address = FTabs.Header.ToString()
                };
                // The Header group gets positions 1 to 16, from FIDate to FIBBrowse; inserting a
                // column in the middle shifts every later position by one.
                pos = 0;
                configData.HeaderColsList.Add(new FIDate(++pos, HH2.address).colData);
                configData.HeaderColsList.Add(new FIBranch(++pos, HH2.address).colData);
                configData.HeaderColsList.Add(new JwlLocation(++pos, HH2.address).colData);
                configData.HeaderColsList.Add(new JwlStorageBin(++pos, HH2.address).colData);

                // Destination branch, location and storage bin follow the source ones at positions
                // 5 to 7.
                configData.HeaderColsList.Add(new JwlSTToBranch(++pos, HH2.address).colData);
                configData.HeaderColsList.Add(new JwlToLocation(++pos, HH2.address).colData);
                configData.HeaderColsList.Add(new JwlToStorageBin(++pos, HH2.address).colData);

                // Position 8; unlike its neighbours it also takes a flag, a "Sales A/C" label and
                // the integer value of MstTypeGroups.Accounts.
                configData.HeaderColsList.Add(new JwlContraAccount(++pos, HH2.address, true, "Sales A/C", Convert.ToInt32(MstTypeGroups.Accounts)).colData);
                configData.HeaderColsList.Add(new FITaxClass(++pos, HH2.address).colData);
                configData.HeaderColsList.Add(new JwlPriceList(++pos, HH2.address).colData);

                configData.HeaderColsList.Add(new FIVoucherType(++pos, HH2.address).colData);
                configData.HeaderColsList.Add(new FIExecutive(++pos, HH2.address).colData);
                configData.HeaderColsList.Add(new FIRefBillNo(++pos, HH2.address).colData);

                configData.HeaderColsList.Add(new FIRefBillDate(++pos, HH2.address).colData);
                configData.HeaderColsList.Add(new FIRemarks(++pos, HH2.address).colData);
                configData.HeaderColsList.Add(new FIBBrowse(++pos, HH2.address).colData);
                #endregion

                #region Products Header
                // Unlike the Header group, this group sets RequiredValidation to false and
                // RowDefinitions to 1.
                var HH3 = new HFD(0)
                {
                    MaxHeaderHeight = 300,
                    GridLength = 30,
                    GBName = "Products",
                    address = FTabs.JProducts.ToString(),
                    RequiredValidation = false,
                    RowDefinitions = 1,
                    ColumnDefinitions = 0
                };

                // Products entry columns restart at 1 and run to 3.
                pos = 0;
                configData.HeaderColsList.Add(new JwlProductOutBarcode(++pos, HH3.address).colData);
                configData.HeaderColsList.Add(new FHeaderProduct(++pos, HH3.address).colData);
                configData.HeaderColsList.Add(new JwlAdd(++pos, HH3.address).colData);

                #endregion

                #region Transaction
                // The groups are registered only after their columns are built; their order in
                // HfdList is main, Header, Products.
                configData.HfdList.Add(HH1);
                configData.HfdList.Add(HH2);
                configData.HfdList.Add(HH3);
                #endregion

                #region Body

                // Its address string is the same FTabs value that Functionality uses for the
                // products-grid tab names, so the two must stay in step.
                var BB1 = new BFD(1)
                {
                    TabName = "Products",
                    RequiredFooter = 1,
                    address = FTabs.Siniticks_T_Products.ToString(),
                    DontRequiredDefaultRow = 1
                };

                // The Delete item gets the same address as the grid and the possibly null
                // context-menu reference.
                var delrow = new CustomMenuItem(_icontextMenu, "Delete") { address = BB1.address };
                BB1._menuItemsList = new CustomMenuItem[] { delrow };

                // Body columns run from FIProduct at 1 to FINarration at 39.
                pos = 0;
                BB1.bodyColsList.Add(new FIProduct(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new FIColour(++pos, BB1.address, true, true).colData);
                BB1.bodyColsList.Add(new FISize(++pos, BB1.address, true, true).colData);

                // JwlRack and JwlNewRack differ in their first flag, true for the existing rack
                // and false for the new one.
                BB1.bodyColsList.Add(new JwlRack(++pos, BB1.address, true, false).colData);
                BB1.bodyColsList.Add(new JwlNewRack(++pos, BB1.address, false, false).colData);

                BB1.bodyColsList.Add(new FIPartNo(++pos, BB1.address, false, true).colData);
                BB1.bodyColsList.Add(new FIStyleNo(++pos, BB1.address, false, true).colData);
                BB1.bodyColsList.Add(new FPendingBalanceQty(++pos, BB1.address).colData);

                // Position 9; the Quantity column that both ledger entries in Functionality use as
                // key and quantity.
                BB1.bodyColsList.Add(new FIQty(++pos, BB1.address).colData);

                BB1.bodyColsList.Add(new JwlWeight(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new JwlGrossWeight(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new JwlGivenPecentage(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new JwlActualWeight(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new JwlRate(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new JwlGoldAmt(++pos, BB1.address).colData);

                BB1.bodyColsList.Add(new JwlWstPercentage(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new JwlWstGrams(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new JwlWstAmt(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new JwlTotalWstAmt(++pos, BB1.address).colData);

                BB1.bodyColsList.Add(new JwlMakingCharges(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new JwlTotalMakingCharges(++pos, BB1.address).colData);

                BB1.bodyColsList.Add(new JwlStonesDetails(++pos, BB1.address).colData);

                BB1.bodyColsList.Add(new JwlCarat(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new JwlStonesWeight(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new JwlStonesCharges(++pos, BB1.address).colData);

                BB1.bodyColsList.Add(new JwlGoldWstWeight(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new JwlTotalWeight(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new JwlTotalAmt(++pos, BB1.address).colData);

                BB1.bodyColsList.Add(new FIGMD(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new FIAV(++pos, BB1.address).colData);

                BB1.bodyColsList.Add(new FICGSTRate(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new FICGST(++pos, BB1.address).colData);

                BB1.bodyColsList.Add(new FISGSTRate(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new FISGST(++pos, BB1.address).colData);

                BB1.bodyColsList.Add(new FIIGSTRate(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new FIIGST(++pos, BB1.address).colData);

                BB1.bodyColsList.Add(new FINet(++pos, BB1.address).colData);

                BB1.bodyColsList.Add(new FIBarcodes(++pos, BB1.address).colData);
                BB1.bodyColsList.Add(new FINarration(++pos, BB1.address).colData);
                // Adding the grid here is what makes Functionality produce ledger data for this
                // configuration.
                configData.BfdList.Add(BB1);
                #endregion


            }
            catch { }
            return configData;
        }
        /// <summary>
        /// Returns an empty list when configData has no body grid, otherwise a list with exactly
        /// one entry for the products grid.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            var screenLevelDataList = new List<ScreenLevelFunctionalityData>();
            if (configData.BfdList.Count > 0)
            {
                var slfd = new ScreenLevelFunctionalityData(0);
                slfd.address = FTabs.Siniticks_T_Products.ToString();
                // Output side: the product and quantity come from each products row, while the bin
                // is read from BinId_Header on the Header tab.
                var IMEIsld = new FTransStockLedgerData(0);
                // Each ledger entry gets its barcode types from a separate JwlMenuHelper call on
                // the same _fmData.
                IMEIsld.TransBarcodeType = new JwlMenuHelper().GetTransBarcodeTypes(_fmData);
                IMEIsld.Key = FCols.Quantity.ToString();
                IMEIsld.BarcodeId = FCols.ProductId.ToString();
                IMEIsld.BinId = FCols.BinId_Header.ToString();
                IMEIsld.BinIdTabName = FTabs.Header.ToString();
                IMEIsld.BarcodeIdTabName = FTabs.Siniticks_T_Products.ToString();
                IMEIsld.OutputQty = FCols.Quantity.ToString();
                IMEIsld.OutputQtyTabName = FTabs.Siniticks_T_Products.ToString();

                // The output entry is added before the input entry in the ledger list.
                slfd._screenLevelStockLedgerList.Add(IMEIsld);

                // Input side: product, quantity and bin all come from the products grid.
                var inputRackSL = new FTransStockLedgerData(0);
                inputRackSL.TransBarcodeType = new JwlMenuHelper().GetTransBarcodeTypes(_fmData);
                inputRackSL.Key = FCols.Quantity.ToString();
                inputRackSL.BarcodeId = FCols.ProductId.ToString();
                // The bin is NewRackId, read from the Products grid where that column is added.
                inputRackSL.BinId = FCols.NewRackId.ToString();
                inputRackSL.BinIdTabName = FTabs.Siniticks_T_Products.ToString();
                inputRackSL.BarcodeIdTabName = FTabs.Siniticks_T_Products.ToString();
                // Uses the same Quantity column as OutputQty, so a row with quantity 5 yields 5
                // out of the header bin and 5 into that row's new rack.
                inputRackSL.InputQty = FCols.Quantity.ToString();
                inputRackSL.InputQtyTabName = FTabs.Siniticks_T_Products.ToString();
                slfd._screenLevelStockLedgerList.Add(inputRackSL);

                screenLevelDataList.Add(slfd);
            }
            return screenLevelDataList;
        }
    }
}
