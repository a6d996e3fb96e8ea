/*
 * Declares the layout and behaviour of a transaction screen. There are three header sections, the
 * last of which holds product, quantity and rate entry fields. The screen also has one product
 * grid with a Delete context menu and a footer. Every column is created with its position in its
 * list and the address of the section it belongs to. The section descriptors are then appended to
 * `HfdList` or `BfdList`. `Functionality` looks up the grid by its `FBG01` address, so it yields
 * nothing unless `GetSystemDefinedColumns` has already added that grid to the same `configData`.
 * From that grid it builds the pending-document rules and stock-ledger rules.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;

namespace Landevel.QuaveNia.Transactions
{
    public class STTBDesign
    {
        /// <summary>
        /// Set from the constructor argument with `as`, so it is null when that object does not
        /// implement `IFContextMenu`. It is handed to the grid's Delete menu item.
        /// </summary>
        IFContextMenu _icontextMenu;

        public STTBDesign(object obj)
        {
            _icontextMenu = obj as IFContextMenu;
        }

        #region System Defined Columns
        /// <summary>
        /// Only appends to the lists of `configData` and returns the same instance. Calling it
        /// twice on one instance adds every column and section a second time.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "STB";
            HFD newAttributes = new HFD();
            newAttributes.MaxHeaderHeight = 25;
            newAttributes.address = FTabs.FHSP01.ToString();
            // The index passed is `HeaderColsList.Count()` taken before the add, so indices run on
            // across all three header sections instead of restarting in each. The two `FHSP01`
            // columns get 0 and 1.
            configData.HeaderColsList.Add(new QuaveNiaInclusive(configData.HeaderColsList.Count(), newAttributes.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count(), newAttributes.address).colData);

            HFD newAttributes1 = new HFD();
            // Maximum header height is 30 × 10 = 300 for this section, against 25 for `FHSP01`.
            newAttributes1.MaxHeaderHeight = 30 * 10;
            newAttributes1.GridLength = 45;
            newAttributes1.GBName = "Header";
            newAttributes1.RowDefinitions = 0;
            newAttributes1.ColumnDefinitions = 0;
            newAttributes1.address = FTabs.FHSP02.ToString();
            // The 17 columns from Date through Remarks take indices 2 to 18, in the order they are
            // added here.
            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count(), newAttributes1.address).colData);
            configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count(), newAttributes1.address).colData);
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count(), newAttributes1.address).colData);
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count(), newAttributes1.address).colData);
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count(), newAttributes1.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaToBranch(configData.HeaderColsList.Count(), newAttributes1.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaSalesAccount(configData.HeaderColsList.Count(), newAttributes1.address, false).colData);
            configData.HeaderColsList.Add(new FCGSTAccount(configData.HeaderColsList.Count(), newAttributes1.address).colData);
            configData.HeaderColsList.Add(new FSGSTAccount(configData.HeaderColsList.Count(), newAttributes1.address).colData);
            configData.HeaderColsList.Add(new FIGSTAccount(configData.HeaderColsList.Count(), newAttributes1.address).colData);
            configData.HeaderColsList.Add(new FTaxClass(configData.HeaderColsList.Count(), newAttributes1.address).colData);
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count(), newAttributes1.address).colData);
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count(), newAttributes1.address).colData);
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count(), newAttributes1.address).colData);
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count(), newAttributes1.address).colData);
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count(), newAttributes1.address).colData);
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count(), newAttributes1.address).colData);

            // The `FHSP03` section turns off required validation and uses `RowDefinitions` 1,
            // whereas `FHSP02` uses 0.
            HFD newAttributes2 = new HFD();
            newAttributes2.MaxHeaderHeight = 30 * 10;
            newAttributes2.GridLength = 30;
            newAttributes2.GBName = "Products";
            newAttributes2.address = FTabs.FHSP03.ToString();
            newAttributes2.RequiredValidation = false;
            newAttributes2.RowDefinitions = 1;
            newAttributes2.ColumnDefinitions = 0;
            // These six entry columns, from the product alias to the add column, take header
            // indices 19 to 24.
            configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count(), newAttributes2.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaProductCode(configData.HeaderColsList.Count(), newAttributes2.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count(), newAttributes2.address).colData);
            configData.HeaderColsList.Add(new FHQty(configData.HeaderColsList.Count(), newAttributes2.address).colData);
            configData.HeaderColsList.Add(new FHeaderRate(configData.HeaderColsList.Count(), newAttributes2.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count(), newAttributes2.address).colData);
            // Sections are registered only after all their columns are added, in the order
            // `FHSP01`, `FHSP02`, `FHSP03`.
            configData.HfdList.Add(newAttributes);
            configData.HfdList.Add(newAttributes1);
            configData.HfdList.Add(newAttributes2);

            BFD newBodyAttributes = new BFD();
            newBodyAttributes.TabName = "Products";
            // `RequiredFooter` and `DontRequiredDefaultRow` are integer flags, both set to 1 here.
            newBodyAttributes.RequiredFooter = 1;
            newBodyAttributes.address = FTabs.FBG01.ToString();
            newBodyAttributes.DontRequiredDefaultRow = 1;
            CustomMenuItem deleteMenuItem = new CustomMenuItem(_icontextMenu, "Delete");
            // Giving the menu item the grid's address ties the Delete command to the `FBG01` grid.
            deleteMenuItem.address = newBodyAttributes.address;
            newBodyAttributes._menuItemsList = new CustomMenuItem[] { deleteMenuItem };
            // Grid columns are indexed by `bodyColsList.Count()`, which counts separately from the
            // header list. The 22 columns run from 0 for the product to 21 for the narration, and
            // their order here is their index order.
            newBodyAttributes.bodyColsList.Add(new FProduct(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FPendingVNo(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FPendingQty(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FPendingBalanceQty(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FQty(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new AccERPNLC(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FRate(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FGross(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FMRP(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FMRPAmount(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FDiscRate(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FDisc(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FGMD(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FAV(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FCGSTRate(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FCGST(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FSGSTRate(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FSGST(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FIGSTRate(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FIGST(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FNet(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            newBodyAttributes.bodyColsList.Add(new FNarration(newBodyAttributes.bodyColsList.Count(), newBodyAttributes.address).colData);
            configData.BfdList.Add(newBodyAttributes);
            return configData;
        }
        #endregion
        /// <summary>
        /// Returns an empty list when no body section has the `FBG01` address. Otherwise it builds
        /// one entry from the first match.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> screenLevelData = new List<ScreenLevelFunctionalityData>();
            BFD[] bodyData = configData.BfdList.Where(x => x.address.Equals(FTabs.FBG01.ToString())).ToArray();
            if (bodyData != null && bodyData.Count() > 0)
            {
                ScreenLevelFunctionalityData screenLevelFunctionData = new ScreenLevelFunctionalityData();

                // The pending rule names the columns, by their keys, that hold the branch, voucher
                // format, item, pending quantity and destination branch. The pending type is
                // stored as the integer value of `PendingType.BAEOI`.
                TransPendingsData obj1 = new TransPendingsData();
                obj1.PendingBranch = FColumnNames.Branch.ToString();
                obj1.PendingBase = FColumnNames.VoucherFormat.ToString();
                obj1.PendingItem = FColumnNames.Product.ToString();
                obj1.PendingValue = FColumnNames.PendingQty.ToString();
                obj1.PendingType = Convert.ToInt32(PendingType.BAEOI);
                obj1.PendingToBranch = QuaveNiaColNames.ToBranch.ToString();

                screenLevelFunctionData.address = bodyData[0].address;
                screenLevelFunctionData._screenLevelPendingsList.Add(obj1);

                // The stock ledger reads its product and its output quantity from the `FBG01`
                // grid, and `Qty` serves as both the `Key` and the `OutputQty` column. The bin
                // comes from the `StorageBin` column key.
                FTransStockLedgerData ledger = new FTransStockLedgerData();
                ledger.Key = QuaveNiaColNames.Qty.ToString();
                ledger.BarcodeId = QuaveNiaColNames.Product.ToString();
                ledger.BarcodeIdTabName = FTabs.FBG01.ToString();
                ledger.OutputQty = QuaveNiaColNames.Qty.ToString();
                ledger.OutputQtyTabName = FTabs.FBG01.ToString();
                ledger.BinId = QuaveNiaColNames.StorageBin.ToString();
                // The second assignment writes the same `FBG01` address, because `bodyData` only
                // holds sections with that address.
                screenLevelFunctionData.address = FTabs.FBG01.ToString();
                screenLevelFunctionData._screenLevelStockLedgerList.Add(ledger);

                // A single functionality entry carries both the pending list and the stock-ledger
                // list for the grid.
                screenLevelData.Add(screenLevelFunctionData);
            }
            return screenLevelData;
        }
    }
}
