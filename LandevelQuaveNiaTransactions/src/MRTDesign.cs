/*
 * Builds the screen layout for one transaction type and then the pending and stock-ledger rules
 * that act on that layout. The context-menu handler is passed to the constructor and stored in a
 * field. GetSystemDefinedColumns uses it for the product grid's Delete item, while it fills the
 * caller's configuration with four header groups and one body grid. Functionality reads that
 * configuration back and finds the body grid by its PRD address. So it must be called on a
 * configuration that GetSystemDefinedColumns has already filled, or it returns an empty list.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Landevel.QuaveNia.Transactions
{
    public class MRTDesign
    {
        /// <summary>
        /// Holds the handler given to the constructor; it is null if that object does not implement
        /// IFContextMenu.
        /// </summary>
        IFContextMenu _icontextMenu;
        public MRTDesign(object obj)
        {
            // The as-cast does not throw on a wrong type or null; it leaves the field null, and
            // that null then goes to the Delete menu item.
            _icontextMenu = obj as IFContextMenu;
        }
        /// <summary>
        /// Appends to the lists of the configuration it is given and returns that same object, so
        /// calling it twice on one instance adds every column and group twice.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Overwrites any DefaultVS value the caller had already set.
            configData.DefaultVS = "MRT";

            // Each column's index is the header list's Count when the column is created, so the
            // index equals its position in the one shared list. On an empty list the three Start
            // columns get 0, 1 and 2, and FDate gets 3; reordering or inserting a line shifts
            // every later index.
            HFD HfdStart = new HFD(); HfdStart.MaxHeaderHeight = 25; HfdStart.address = FTabs.Start.ToString();
            configData.HeaderColsList.Add(new QuaveNiaChargesDeductions(configData.HeaderColsList.Count, HfdStart.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaInclusive (configData.HeaderColsList.Count, HfdStart.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty (configData.HeaderColsList.Count, HfdStart.address).colData);

            HFD Hfd01 = new HFD(); Hfd01.MaxHeaderHeight = 300; Hfd01.GridLength = 40; Hfd01.GBName = "Header"; Hfd01.RowDefinitions = 0; Hfd01.ColumnDefinitions = 0;
            Hfd01.address = FTabs.Header.ToString();
            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count, Hfd01.address).colData);
            configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count, Hfd01.address).colData);
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count, Hfd01.address).colData);
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count, Hfd01.address).colData);
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count, Hfd01.address).colData);
            // The Party column takes an extra true flag and the account-type group, converted from
            // the enum to an int.
            configData.HeaderColsList.Add(new FParty(configData.HeaderColsList.Count, Hfd01.address, true, Convert.ToInt32(MstTypeGroups.AccountType)).colData);
            // Unlike the Party column, the purchase account column is created with false for its
            // flag.
            configData.HeaderColsList.Add(new FPurchaseAccount(configData.HeaderColsList.Count, Hfd01.address, false).colData);
            configData.HeaderColsList.Add(new FCGSTAccount(configData.HeaderColsList.Count, Hfd01.address).colData);
            configData.HeaderColsList.Add(new FSGSTAccount(configData.HeaderColsList.Count, Hfd01.address).colData);
            configData.HeaderColsList.Add(new FIGSTAccount(configData.HeaderColsList.Count, Hfd01.address).colData);
            configData.HeaderColsList.Add(new FRoundoffAccount(configData.HeaderColsList.Count, Hfd01.address).colData);
            configData.HeaderColsList.Add(new FTaxClass(configData.HeaderColsList.Count, Hfd01.address).colData);
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count, Hfd01.address).colData);
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count, Hfd01.address).colData);
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count, Hfd01.address).colData);
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count, Hfd01.address).colData);
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count, Hfd01.address).colData);
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count, Hfd01.address).colData);

            // The Summary group differs from the Header group only in grid length, name, address
            // and a ColumnDefinitions value of 1 instead of 0.
            HFD Hfd02 = new HFD(); Hfd02.MaxHeaderHeight = 300; Hfd02.GridLength = 10; Hfd02.RowDefinitions = 0; Hfd02.ColumnDefinitions = 1; Hfd02.GBName = "Summary";
            Hfd02.address = FTabs.Summary.ToString();
            configData.HeaderColsList.Add(new AccERPCDCharges(configData.HeaderColsList.Count, Hfd02.address).colData);
            configData.HeaderColsList.Add(new AccERPCDDeductions(configData.HeaderColsList.Count, Hfd02.address).colData);
            configData.HeaderColsList.Add(new AccERPCDTotalCharges(configData.HeaderColsList.Count, Hfd02.address).colData);
            configData.HeaderColsList.Add(new AccERPBVBfrRoundoff(configData.HeaderColsList.Count, Hfd02.address).colData);
            configData.HeaderColsList.Add(new FHRoundoffType(configData.HeaderColsList.Count, Hfd02.address).colData);
            configData.HeaderColsList.Add(new FRoundoff(configData.HeaderColsList.Count, Hfd02.address).colData);
            configData.HeaderColsList.Add(new FBillValue(configData.HeaderColsList.Count, Hfd02.address).colData);

            // Products is the only header group that turns RequiredValidation off and sets
            // RowDefinitions to 1.
            HFD Hfd03 = new HFD(); Hfd03.MaxHeaderHeight = 300; Hfd03.GridLength = 30; Hfd03.GBName = "Products"; Hfd03.address = FTabs.Products.ToString();
            Hfd03.RequiredValidation = false; Hfd03.RowDefinitions = 1; Hfd03.ColumnDefinitions = 0;
            configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count, Hfd03.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaProductCode(configData.HeaderColsList.Count, Hfd03.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count, Hfd03.address).colData);
            configData.HeaderColsList.Add(new FHQty(configData.HeaderColsList.Count, Hfd03.address).colData);
            configData.HeaderColsList.Add(new FHeaderRate(configData.HeaderColsList.Count, Hfd03.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count, Hfd03.address).colData);

            // The group definitions are registered only after all their columns are added; columns
            // are tied to a group through its address string, not through the group object.
            configData.HfdList.Add(HfdStart);
            configData.HfdList.Add(Hfd01);
            configData.HfdList.Add(Hfd02);
            configData.HfdList.Add(Hfd03);

            // The single body grid: its PRD address is the key that Functionality filters on, so
            // changing it here cuts off the pending and stock-ledger setup.
            BFD Bfd01 = new BFD(); Bfd01.TabName = "Products";
            Bfd01.RequiredFooter = 1;
            Bfd01.address = FTabs.PRD.ToString(); Bfd01.DontRequiredDefaultRow = 1;
            //----Context Menu---
            CustomMenuItem x = new CustomMenuItem(_icontextMenu, "Delete");
            // The Delete item is given the grid's address, which binds it to this PRD grid.
            x.address = Bfd01.address;
            // Replaces any menu list on the grid with an array holding only the Delete item.
            Bfd01._menuItemsList = new CustomMenuItem[1] { x };
            //----Context Menu---
            Bfd01.bodyColsList.Add(new FProduct(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FPendingVNo(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FPendingQty(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FPendingBalanceQty(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FQty(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FRate(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FGross(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FMRP(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FMRPAmount(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FDiscRate(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FDisc(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FGMD(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FAV(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FCGSTRate(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FCGST(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FSGSTRate(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FSGST(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FIGSTRate(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FIGST(Bfd01.bodyColsList.Count, Bfd01.address).colData);

            // The net column comes after all the tax columns, and narration is last.
            Bfd01.bodyColsList.Add(new FNet(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            Bfd01.bodyColsList.Add(new FNarration(Bfd01.bodyColsList.Count, Bfd01.address).colData);
            // This is the only entry added to BfdList here, so one PRD grid is what Functionality
            // will find.
            configData.BfdList.Add(Bfd01);
            return configData;
        }
        /// <summary>
        /// Returns one entry for quantity pendings and one for the stock ledger, both addressed to
        /// PRD, or an empty list when no body grid has the PRD address.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            //Main/Screen Level Functionality Data
            List<ScreenLevelFunctionalityData> _screenLevelFunctionalityList = new List<ScreenLevelFunctionalityData>();
            //Main Data Validation Pendings
            BFD[] _PendingSettings = configData.BfdList.Where(x => x.address.Equals(FTabs.PRD.ToString())).ToArray();
            // ToArray never returns null, so in practice this depends only on whether some grid in
            // BfdList has the PRD address.
            if (_PendingSettings != null && _PendingSettings.Count() > 0)
            {
                //STEP-01 : Main Data Validation BFD
                ScreenLevelFunctionalityData _mainBFD = new ScreenLevelFunctionalityData();
                // The pending rule is keyed by party, branch and product, tracks Qty, and uses the
                // quantity pending type; these are column-name strings that have to match the
                // grid's column names.
                TransPendingsData _tpd = new TransPendingsData();
                _tpd.PendingBase = QuaveNiaColNames.Party.ToString();
                _tpd.PendingBranch = QuaveNiaColNames.Branch.ToString();
                _tpd.PendingItem = QuaveNiaColNames.Product.ToString();
                _tpd.PendingValue = QuaveNiaColNames.Qty.ToString();
                _tpd.PendingType = Convert.ToInt32(PendingType.Quantity);
                // Only the first matching grid's address is used; any later grids with the PRD
                // address are ignored.
                _mainBFD.address = _PendingSettings[0].address;
                _mainBFD._screenLevelPendingsList.Add(_tpd);
                _screenLevelFunctionalityList.Add(_mainBFD);

                //STEP-02 : STOCK LEDGER :
                ScreenLevelFunctionalityData _mslf = new ScreenLevelFunctionalityData();
                // Key and OutputQty both point at the Qty column of PRD, and the barcode comes
                // from the Product column of the same tab.
                FTransStockLedgerData slddPPD = new FTransStockLedgerData();
                slddPPD.Key = QuaveNiaColNames.Qty.ToString();
                slddPPD.BarcodeId = QuaveNiaColNames.Product.ToString();
                slddPPD.BarcodeIdTabName = FTabs.PRD.ToString();

                slddPPD.OutputQty = QuaveNiaColNames.Qty.ToString();
                slddPPD.OutputQtyTabName = FTabs.PRD.ToString();
                // Unlike the barcode and output quantity, BinId is given no tab name.
                slddPPD.BinId = QuaveNiaColNames.StorageBin.ToString();
                _mslf._screenLevelStockLedgerList.Add(slddPPD);
                // Set from the literal PRD address and not from _PendingSettings, which holds the
                // same value because of the filter.
                _mslf.address = FTabs.PRD.ToString();
                _screenLevelFunctionalityList.Add(_mslf);
            }
            // Empty when the guard above fails; otherwise the pending entry comes first and the
            // stock-ledger entry second.
            return _screenLevelFunctionalityList;
        }
    }
}
