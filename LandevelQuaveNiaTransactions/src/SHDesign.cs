/*
 * Builds the layout for a transaction screen by filling a supplied FTransFeaturesData with three
 * header groups and one body grid. Each column records its group's tab address and its position in
 * its list. Functionality then reads the body grid list of that same configuration to return a
 * stock ledger mapping for the grid's product, quantity and storage bin columns. Run
 * GetSystemDefinedColumns first: on a fresh configuration Functionality returns an empty list.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using ZendaVan;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Landevel.QuaveNia.Transactions
{
    public class SHDesign
    {
        /// <summary>
        /// Null when the constructor's argument is not an IFContextMenu, and it is still passed to
        /// the grid's Delete menu item.
        /// </summary>
        private IFContextMenu _icontextMenu;
        private LandevelDesignerHelper _fdh;

        public SHDesign(object obj)
        {
            // The as-cast yields null instead of throwing on an object of another type.
            _icontextMenu = obj as IFContextMenu;
        }

        /// <summary>
        /// Creating System Defined Columns
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "SH";

            #region Header

            // This group holds only the QuaveNiaDoNotAppendQty column on the HDT tab, and its
            // address is the enum member's name.
            HFD hfd1 = new HFD((int)FTabs.HDT);
            hfd1.MaxHeaderHeight = 25;
            hfd1.address = FTabs.HDT.ToString();

            // Each column's index is the header list count before it is added, so numbering runs
            // across all three groups. If the list starts empty, this column is 0, the date is 1
            // and the remarks is 11.
            configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count(), hfd1.address).colData);

            HFD hfd2 = new HFD(0);
            hfd2.MaxHeaderHeight = 300;
            hfd2.GridLength = 45;
            hfd2.GBName = "Header";
            hfd2.RowDefinitions = 0;
            hfd2.ColumnDefinitions = 0;
            hfd2.address = FTabs.GM1.ToString();

            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count(), hfd2.address).colData);
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count(), hfd2.address).colData);

            // With that empty start, the products group continues the shared numbering, so the
            // alias column gets 12 and the add column gets 17.
            HFD hfd3 = new HFD(0);
            hfd3.MaxHeaderHeight = 300;
            hfd3.GridLength = 30;
            hfd3.GBName = "Products";
            hfd3.address = FTabs.GM.ToString();
            hfd3.RequiredValidation = false;
            hfd3.RowDefinitions = 1;
            hfd3.ColumnDefinitions = 0;

            configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count(), hfd3.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaProductCode(configData.HeaderColsList.Count(), hfd3.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count(), hfd3.address).colData);
            configData.HeaderColsList.Add(new FHQty(configData.HeaderColsList.Count(), hfd3.address).colData);
            configData.HeaderColsList.Add(new FHeaderRate(configData.HeaderColsList.Count(), hfd3.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count(), hfd3.address).colData);

            // Groups are added after their columns, in the order HDT, GM1, GM.
            configData.HfdList.Add(hfd1);
            configData.HfdList.Add(hfd2);
            configData.HfdList.Add(hfd3);
            #endregion

            #region Body
            // The body grid numbers its columns from its own list, so on a new grid they run from
            // product at 0 to narration at 4.
            BFD bd1 = new BFD(0);
            bd1.TabName = "Products";
            bd1.RequiredFooter = 1;
            bd1.address = FTabs.GMGRID.ToString();
            bd1.DontRequiredDefaultRow = 1;

            // The Delete item gets the grid's address so it acts on this grid, and it uses the
            // possibly null menu from the constructor.
            CustomMenuItem cm = new CustomMenuItem(_icontextMenu, "Delete");
            cm.address = bd1.address;
            bd1._menuItemsList = new CustomMenuItem[] { cm };

            bd1.bodyColsList.Add(new FProduct(bd1.bodyColsList.Count(), bd1.address).colData);
            bd1.bodyColsList.Add(new FQty(bd1.bodyColsList.Count(), bd1.address).colData);
            bd1.bodyColsList.Add(new FRate(bd1.bodyColsList.Count(), bd1.address).colData);
            bd1.bodyColsList.Add(new FGross(bd1.bodyColsList.Count(), bd1.address).colData);
            bd1.bodyColsList.Add(new FNarration(bd1.bodyColsList.Count(), bd1.address).colData);
            configData.BfdList.Add(bd1);
            #endregion
            return configData;
        }

        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> _screenLevelFunctionalityList = new List<ScreenLevelFunctionalityData>();
            // Without a body grid there is no tab to bind, so an empty list is returned.
            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData _screenLevelFunctionalityData = new ScreenLevelFunctionalityData(0);
                FTransStockLedgerData _transStockLedgerData = new FTransStockLedgerData(0);
                // The key and the output quantity both name the Qty column on GMGRID, and the
                // product column serves as the barcode id.
                _transStockLedgerData.Key = QuaveNiaColNames.Qty.ToString();
                _transStockLedgerData.BarcodeId = QuaveNiaColNames.Product.ToString();
                _transStockLedgerData.BarcodeIdTabName = FTabs.GMGRID.ToString();
                _transStockLedgerData.OutputQty = QuaveNiaColNames.Qty.ToString();
                _transStockLedgerData.OutputQtyTabName = FTabs.GMGRID.ToString();
                // The bin column gets no tab name, unlike the barcode and quantity columns.
                _transStockLedgerData.BinId = QuaveNiaColNames.StorageBin.ToString();

                _screenLevelFunctionalityData._screenLevelStockLedgerList.Add(_transStockLedgerData);
                // The functionality entry is bound to the same grid address the body group uses.
                _screenLevelFunctionalityData.address = FTabs.GMGRID.ToString();
                _screenLevelFunctionalityList.Add(_screenLevelFunctionalityData);
            }
            return _screenLevelFunctionalityList;
        }
    }
}
