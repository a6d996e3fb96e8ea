/*
 * Builds the screen layout for the transaction type tagged "DL" and describes its stock postings.
 * The constructor keeps a context-menu target and the transaction's menu data from one object.
 * GetSystemDefinedColumns fills a caller-supplied FTransFeaturesData with a one-column Defaults
 * strip, a ten-field Header group, a Products grid with Modify and Delete menu items, and a
 * Composite Products grid. Functionality then reads BfdList and, if it has entries, describes
 * barcode-driven stock postings for the Products grid using the kept menu data, so it should run
 * after GetSystemDefinedColumns on the same configData.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;

namespace PelsaRex.Transactions
{
    public struct DLDesign
    {
        /// <summary>
        /// Null unless the object passed to the constructor implements IFContextMenu; given to both
        /// Products menu items.
        /// </summary>
        IFContextMenu _icontextMenu;
        /// <summary>
        /// Read by Functionality to choose the barcode types for the stock posting.
        /// </summary>
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Menu data comes from the owning transaction when there is one; any other object gets an
        /// empty LandevelMenuItemData, so _fmData is never null.
        /// </summary>
        public DLDesign(object obj)
        {
            var objFTran = obj as LandevelBaseTrans;
            _icontextMenu = obj as IFContextMenu;
            if (objFTran != null) _fmData = objFTran.FMData;
            else _fmData = new LandevelMenuItemData();
        }
        /// <summary>
        /// Adds two header groups and two body grids to configData and returns configData;
        /// Functionality later depends on the BfdList entries this call adds.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "DL";

            #region "Header Data"

            #region "Notation Defaults"
            HFD _hDefaults = new HFD(0);
            _hDefaults.MaxHeaderHeight = 25.0;
            _hDefaults.address = FTabs.Defaults.ToString();

            // Only one column sits in the Defaults strip here, at position 1.
            int defaultvisibleindx = 0;
            configData.HeaderColsList.Add(new DALDEFENDoNotAppendQty(++defaultvisibleindx, _hDefaults.address).colData);
            #endregion

            #region "Default Header Fields"

            HFD _hFields = new HFD(0);
            _hFields.MaxHeaderHeight = 300.0;
            _hFields.GridLength = 45;
            _hFields.GBName = "Header";
            _hFields.RowDefinitions = 0;
            _hFields.ColumnDefinitions = 0;
            _hFields.address = FTabs.Header.ToString();
            // Header positions run 1 to 10 on their own counter, independent of the Defaults
            // strip; the two groups are told apart by address.
            int headervisibleindx = 0;
            configData.HeaderColsList.Add(new FIDate(++headervisibleindx, _hFields.address).colData);
            
            configData.HeaderColsList.Add(new FIBranch(++headervisibleindx, _hFields.address).colData);

            configData.HeaderColsList.Add(new DALDEFENLocation(++headervisibleindx, _hFields.address).colData);

            configData.HeaderColsList.Add(new DALDEFENStorageBin(++headervisibleindx, _hFields.address).colData);
            
            // The account column is given true and the DEBTORS group converted to an integer; what
            // these arguments control is decided inside FIAccount.
            configData.HeaderColsList.Add(new FIAccount(++headervisibleindx, _hFields.address, true, Convert.ToInt32(MstTypeGroups.DEBTORS)).colData);

            configData.HeaderColsList.Add(new FIVoucherType(++headervisibleindx, _hFields.address).colData);

            configData.HeaderColsList.Add(new FIExecutive(++headervisibleindx, _hFields.address).colData);
            
            configData.HeaderColsList.Add(new FIRefBillNo(++headervisibleindx, _hFields.address).colData);

            configData.HeaderColsList.Add(new FIRefBillDate(++headervisibleindx, _hFields.address).colData);
            
            configData.HeaderColsList.Add(new FIRemarks(++headervisibleindx, _hFields.address).colData);

            #endregion

            configData.HfdList.Add(_hDefaults);
            configData.HfdList.Add(_hFields);

            #endregion

            #region "Column Field Related"

            BFD cField = new BFD(1);
            cField.TabName = "Products";
            cField.RequiredFooter = 1;
            cField.address = FTabs.BodyActual.ToString();
            cField.DontRequiredDefaultRow = 1;

            // Both items point at the Products grid through its address; the composite grid below
            // gets no menu items.
            CustomMenuItem cmdi = new CustomMenuItem(_icontextMenu, "Modify");
            cmdi.address = cField.address;

            CustomMenuItem cmdi1 = new CustomMenuItem(_icontextMenu, "Delete");
            cmdi1.address = cField.address;

            cField._menuItemsList = new CustomMenuItem[] { cmdi, cmdi1 };


            // The Products grid takes 26 columns at positions 1 through 26, in the order they are
            // added below.
            int actualvisibleindx = 0;
            cField.bodyColsList.Add(new FIProduct(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FPendingVNo(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FPendingVNoDate(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FPendingRefBillNo(++actualvisibleindx, cField.address).colData);

            
            cField.bodyColsList.Add(new FPendingRefBillDate(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FPendingBalanceQty(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FIQty(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new EHADLEHA(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FINLC(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FIRate(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FIGross(++actualvisibleindx, cField.address).colData);


            cField.bodyColsList.Add(new FIMRP(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FIMRPAmount(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FIDiscRate(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FIDisc(++actualvisibleindx, cField.address).colData);
            cField.bodyColsList.Add(new FIGMD(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FIAV(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FICGSTRate(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FICGST(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FISGSTRate(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FISGST(++actualvisibleindx, cField.address).colData);


            cField.bodyColsList.Add(new FIIGSTRate(++actualvisibleindx, cField.address).colData);

            
            cField.bodyColsList.Add(new FIIGST(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FINet(++actualvisibleindx, cField.address).colData);

            // FIBarcodes is also added to the composite grid; each instance carries its own grid
            // address, so they are separate columns.
            cField.bodyColsList.Add(new FIBarcodes(++actualvisibleindx, cField.address).colData);

            cField.bodyColsList.Add(new FINarration(++actualvisibleindx, cField.address).colData);

            configData.BfdList.Add(cField);


            // Composite Products Table

            BFD cField1 = new BFD(1);
            // Second body grid for composite products, registered under its own BodyComposite
            // address.
            cField1.TabName = "Composite Products";
            cField1.RequiredFooter = 1;
            cField1.address = FTabs.BodyComposite.ToString();
            cField1.DontRequiredDefaultRow = 1;
            // CheckBody is set off for this grid only; the Products grid keeps whatever BFD(1)
            // sets.
            cField1.CheckBody = false;
            // Own counter, so composite columns run 1 to 5, with the PR number column at 4.
            int compositevisibleindx = 0;
            cField1.bodyColsList.Add(new DALDEFENComboStringProduct(++compositevisibleindx, cField1.address).colData);

            cField1.bodyColsList.Add(new DALDEFENCompositeProduct(++compositevisibleindx, cField1.address).colData);

            cField1.bodyColsList.Add(new DALDEFENCompositeQty(++compositevisibleindx, cField1.address).colData);

            cField1.bodyColsList.Add(new DALDEFENCompositePRNo(++compositevisibleindx, cField1.address).colData);

            cField1.bodyColsList.Add(new FIBarcodes(++compositevisibleindx, cField1.address).colData);
            configData.BfdList.Add(cField1);

            #endregion
            return configData;
        }

        /// <summary>
        /// Emits at most one entry, even though GetSystemDefinedColumns adds two body grids: a
        /// stock-ledger description for the Products grid only. Returns an empty list when BfdList
        /// is empty.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> screenLevelFun = new List<ScreenLevelFunctionalityData>();

            #region "Body - Actual"

            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData ssf = new ScreenLevelFunctionalityData(0);
                ssf.address = FTabs.BodyActual.ToString();

                FTransStockLedgerData obj = new FTransStockLedgerData(0);
                DALDEFENMenuHelper objHelper = new DALDEFENMenuHelper();
                // Barcode types come from the menu data captured in the constructor, which is an
                // empty LandevelMenuItemData when no transaction object was supplied.
                obj.TransBarcodeType = objHelper.GetTransBarcodeTypes(_fmData);
                obj.BarcodeList = FCols.BarcodeTL.ToString();
                // The Qty column serves as both the key and the output quantity, and both the
                // barcode and output lookups point at the Products grid.
                obj.Key = FCols.Qty.ToString();
                obj.BarcodeId = FCols.BarcodeID.ToString();
                obj.BarcodeIdTabName = FTabs.BodyActual.ToString();
                obj.OutputQty = FCols.Qty.ToString();
                obj.OutputQtyTabName = FTabs.BodyActual.ToString();

                ssf.address = FTabs.BodyActual.ToString();

                ssf._screenLevelStockLedgerList.Add(obj);
                screenLevelFun.Add(ssf);
            }
            #endregion
            return screenLevelFun;
        }
    }
}
