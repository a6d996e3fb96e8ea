/*
 * Builds the layout of a transaction window by filling a features object that the caller passes
 * in. GetSystemDefinedColumns appends header column definitions, spread over four header sections,
 * and then one product-line grid with a Delete context-menu item, and returns the same object.
 * Functionality later reads that object and, if at least one grid was added, returns one
 * stock-ledger setting that maps column names to the products grid. The menu reference set in the
 * constructor is reused by the grid's Delete item, and Functionality only produces output after
 * GetSystemDefinedColumns has run on the same object.
 */
using System;
using System.Linq;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using GarlaRex.ControlFactory;
using System.Collections.Generic;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.LandevelDesigner;

namespace Landevel.QuaveNia.Transactions
{
    public class DLRDesign
    {
        /// <summary>
        /// Set once in the constructor; it is null when the constructor argument is not an
        /// IFContextMenu.
        /// </summary>
        private IFContextMenu _icontextMenu;

        public DLRDesign(object obj)
        {
            // The "as" cast yields null instead of throwing on a wrong type, and that null then
            // goes into the Delete menu item.
            _icontextMenu = obj as IFContextMenu;
        }

        /// <summary>
        /// Used to define display columns of transaction.
        /// Used to do the user interface definition for the transaction window.
        /// </summary>
        /// <param name="configData" type="FTransFeaturesData">
        ///     <para>
        /// configData shows the user need features with related column names.
        ///     </para>
        /// </param>
        /// <returns>Returns FTransFeaturesData</returns>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Overwrites any DefaultVS already on the object; every list below is appended to
            // rather than cleared, so a second call on the same object would duplicate all columns
            // and sections.
            configData.DefaultVS = "DLR";
            // A section and its columns are linked by the address string, so each column below is
            // built with the address of the section it belongs to.
            HFD hfd0 = new HFD(0);
            hfd0.MaxHeaderHeight = 25;


            hfd0.address = FTabs.QuaveNiaSummaryTab.ToString();

            // Each column index is the list's current count, so numbering runs on across all four
            // sections: on an empty list these three get 0, 1 and 2, and FDate in the next section
            // gets 3; inserting or moving a line shifts every later index.
            configData.HeaderColsList.Add(new QuaveNiaChargesDeductions(configData.HeaderColsList.Count(), hfd0.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaInclusive(configData.HeaderColsList.Count(), hfd0.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count(), hfd0.address).colData);

            // Main header section: 300 high, grid length 30, and no row or column definitions.
            HFD hfd1 = new HFD(0);
            hfd1.MaxHeaderHeight = 300;
            hfd1.GridLength = 30;
            hfd1.GBName = "Header";               //  Show the groupbox proper name.
            hfd1.RowDefinitions = 0;
            hfd1.ColumnDefinitions = 0;
            hfd1.address = FTabs.Header.ToString();

            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count(), hfd1.address).colData);
            // Only the party column takes extra arguments, true and the Debtor group converted to
            // an integer with Convert.ToInt32.
            configData.HeaderColsList.Add(new FParty(configData.HeaderColsList.Count(), hfd1.address, true, Convert.ToInt32(MstTypeGroups.Debtor)).colData);
            configData.HeaderColsList.Add(new QuaveNiaSalesAccount(configData.HeaderColsList.Count(), hfd1.address, true).colData);
            configData.HeaderColsList.Add(new FCGSTAccount(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new FSGSTAccount(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new FIGSTAccount(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new FRoundoffAccount(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new FTaxClass(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count(), hfd1.address).colData);
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count(), hfd1.address).colData);

            // Footer summary section; unlike the header section it sets ColumnDefinitions to 1.
            HFD hfd2 = new HFD(0);
            hfd2.MaxHeaderHeight = 300;
            hfd2.GridLength = 10;
            hfd2.RowDefinitions = 0;
            hfd2.ColumnDefinitions = 1;
            hfd2.GBName = "Summary";               //  Show the groupbox proper name.

            hfd2.address = FTabs.Footer.ToString();

            // Totals are added in this fixed order, ending with the bill value, and their indexes
            // continue from the header section's last column.
            configData.HeaderColsList.Add(new AccERPCDCharges(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new AccERPCDDeductions(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new AccERPCDTotalCharges(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new AccERPBVBfrRoundoff(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FHRoundoffType(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FRoundoff(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FBillValue(configData.HeaderColsList.Count(), hfd2.address).colData);

            // Product-entry section; it is the only one that sets RequiredValidation, turning it
            // off, while the others keep whatever HFD(0) gives them.
            HFD hfd3 = new HFD(0);
            hfd3.MaxHeaderHeight = 300;
            hfd3.GridLength = 30;
            hfd3.GBName = "Products";               //  Show the groupbox proper name.

            hfd3.address = FTabs.Products.ToString();
            hfd3.RequiredValidation = false;
            hfd3.RowDefinitions = 1;
            hfd3.ColumnDefinitions = 0;

            configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count(), hfd3.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaProductCode(configData.HeaderColsList.Count(), hfd3.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count(), hfd3.address).colData);
            configData.HeaderColsList.Add(new FHQty(configData.HeaderColsList.Count(), hfd3.address).colData);
            configData.HeaderColsList.Add(new AccERPWOPRate(configData.HeaderColsList.Count(), hfd3.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count(), hfd3.address).colData);
            
            // Sections are registered only after all header columns exist, in the same order in
            // which their columns were appended.
            configData.HfdList.Add(hfd0);
            configData.HfdList.Add(hfd1);
            configData.HfdList.Add(hfd2);
            configData.HfdList.Add(hfd3);

            // The grid's address, ProductsGrid, is the same string Functionality uses for the
            // stock-ledger setting, so renaming one means renaming the other.
            BFD bfd10 = new BFD(0);
            
            bfd10.TabName = "Products";             //  Show the tab proper name.
            // RequiredFooter and DontRequiredDefaultRow are integer flags, both set to 1 here.
            bfd10.RequiredFooter = 1;
            bfd10.address = FTabs.ProductsGrid.ToString();
            bfd10.DontRequiredDefaultRow = 1;

            // The Delete item receives the shared context-menu reference and is tied to this grid
            // through its address; it is the only menu item on the grid.
            CustomMenuItem ContextMenu_Delete = new CustomMenuItem(_icontextMenu, "Delete");
            ContextMenu_Delete.address = bfd10.address;
            bfd10._menuItemsList = new CustomMenuItem[] { ContextMenu_Delete };

            // Grid columns are numbered by bodyColsList.Count, separately from the header
            // numbering: on an empty list FProduct is 0 and FNarration, the 24th column, is 23.
            bfd10.bodyColsList.Add(new FProduct(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FPendingVNo(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FPendingVNoDate(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FPendingRefBillNo(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FPendingRefBillDate(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FPendingBalanceQty(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FQty(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new AccERPNLC(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FRate(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FGross(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FMRP(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FMRPAmount(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FDiscRate(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FDisc(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FGMD(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FAV(bfd10.bodyColsList.Count(), bfd10.address).colData);

            bfd10.bodyColsList.Add(new FCGSTRate(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FCGST(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FSGSTRate(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FSGST(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FIGSTRate(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FIGST(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FNet(bfd10.bodyColsList.Count(), bfd10.address).colData);
            bfd10.bodyColsList.Add(new FNarration(bfd10.bodyColsList.Count(), bfd10.address).colData);
            // The grid is added only after its columns are filled; adding it is what makes
            // Functionality's count check succeed.
            configData.BfdList.Add(bfd10);

            // Returns the same instance it received, now changed in place.
            return configData;
        }

        /// <summary>
        /// Used to define control functions of FTrans count.
        /// </summary>
        /// <param name="configData" type="FTransFeaturesData">
        ///     <para>
        /// configData shows the user need features with related column names.
        ///     </para>
        /// </param>
        /// <returns>Returns a list of ScreenLevelFunctionalityData</returns>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            // Stays empty when the object holds no grid.
            List<ScreenLevelFunctionalityData> _lstvlfndt = new List<ScreenLevelFunctionalityData>();

            // Checks only that some grid exists, not which one; after GetSystemDefinedColumns has
            // run this is true, so one entry is returned.
            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData _dt = new ScreenLevelFunctionalityData(0);

                // Key and InputQty both point to the Qty column, and BarcodeId to the Product
                // column; the first two are paired with ProductsGrid tab names, while BinId gets
                // no tab name.
                FTransStockLedgerData _obj = new FTransStockLedgerData(0);
                _obj.Key = QuaveNiaColNames.Qty.ToString();
                _obj.BarcodeId = QuaveNiaColNames.Product.ToString();
                _obj.BarcodeIdTabName = FTabs.ProductsGrid.ToString();
                _obj.InputQty = QuaveNiaColNames.Qty.ToString();
                _obj.InputQtyTabName = FTabs.ProductsGrid.ToString();
                _obj.BinId = QuaveNiaColNames.StorageBin.ToString();
                // Binds this setting to the products grid through the same address string as
                // bfd10.
                _dt.address = FTabs.ProductsGrid.ToString();
                _dt._screenLevelStockLedgerList.Add(_obj);

                // At most one entry is ever added.
                _lstvlfndt.Add(_dt);
            }

            return _lstvlfndt;
        }
        
    }
}
