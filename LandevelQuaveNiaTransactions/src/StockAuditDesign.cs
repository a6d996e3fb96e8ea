/*
 * Builds the screen layout for the "SA" voucher and its stock-posting setup.
 * GetSystemDefinedColumns fills the FTransFeaturesData it is given with three header groups and
 * one body group. Each column gets the current count of its list as its index and its group's
 * FTabs address. Functionality then adds a single stock-ledger mapping on the body's difference
 * quantities, but only when BfdList already holds a body group, so it has to run after
 * GetSystemDefinedColumns.
 */
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Landevel.QuaveNia.Transactions
{
    public class StockAuditDesign
    {
        GarlaRex.Rules.IFContextMenu _icontextMenu;
        LandevelDesignerHelper _fdh;

        public StockAuditDesign(object obj)
        {
            // The as cast leaves the handler null instead of throwing when obj does not implement
            // IFContextMenu.
            _icontextMenu = obj as IFContextMenu;
        }

        /// <summary>
        /// Changes configData in place and returns the same instance.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "SA";

            #region Header
            #region Header Size    
            HFD gbD0 = new HFD(H.Hgb00);
            gbD0.MaxHeaderHeight = 25;
            gbD0.address = FTabs.Header0.ToString();

            // Header0 holds a single column here, so it takes index 0 when HeaderColsList started
            // empty.
            configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count(), gbD0.address).colData);
            #endregion

            #region Sales
            HFD gbS = new HFD(H.Hgb00);
            gbS.MaxHeaderHeight = 300;
            gbS.GridLength = 45;
            gbS.GBName = "Header";
            gbS.RowDefinitions = 0;
            gbS.ColumnDefinitions = 0;
            gbS.address = FTabs.Header.ToString();

            // Header indices carry on across groups: these ten columns take 1 to 10 from an empty
            // start, and the four product columns below take 11 to 14.
            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count(), gbS.address).colData);
            #endregion

            #region Products
            HFD gbP = new HFD(H.Hgb00);
            gbP.MaxHeaderHeight = 300;
            gbP.GridLength = 30;
            gbP.GBName = "Products";
            gbP.address = FTabs.Header2.ToString();
            gbP.RequiredValidation = false;
            gbP.RowDefinitions = 1;
            gbP.ColumnDefinitions = 0;

            configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count(), gbP.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count(), gbP.address).colData);
            configData.HeaderColsList.Add(new FHQty(configData.HeaderColsList.Count(), gbP.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count(), gbP.address).colData);
            #endregion

            // The groups are added after their columns and in the order Header0, Header, Header2;
            // columns find their group only through the matching address string.
            configData.HfdList.Add(gbD0);
            configData.HfdList.Add(gbS);
            configData.HfdList.Add(gbP);
            #endregion

            #region Body
            BFD bgb = new BFD(BG.Bgb0);
            bgb.TabName = "Products";
            bgb.RequiredFooter = 1;
            bgb.DontRequiredDefaultRow = 1;
            bgb.address = FTabs.Body.ToString();

            // The Delete item shares the body group's address, which places it on that grid's
            // context menu.
            CustomMenuItem cmi = new CustomMenuItem(_icontextMenu, "Delete");
            cmi.address = bgb.address;
            bgb._menuItemsList = new CustomMenuItem[] { cmi };

            // Body indices come from bgb.bodyColsList's own count and are independent of the
            // header numbering. From an empty start the seven columns take 0 to 6.
            bgb.bodyColsList.Add(new FProduct(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FPhysicalQty(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FSystemQty(bgb.bodyColsList.Count(), bgb.address).colData);

            bgb.bodyColsList.Add(new FDiffQty(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FDiffAdd(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FDiffLess(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FNarration(bgb.bodyColsList.Count(), bgb.address).colData);

            configData.BfdList.Add(bgb);
            #endregion

            return configData;
        }

        /// <summary>
        /// Returns an empty list when no body group exists. Otherwise it returns one body entry
        /// with a single stock-ledger mapping.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> list = new List<ScreenLevelFunctionalityData>();

            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData _body = new ScreenLevelFunctionalityData(BG.Bgb0);
                _body.address = FTabs.Body.ToString();
                // One mapping covers both directions: DiffQty is the key, the Product column
                // supplies the item, and the two DiffQty…ForStockPosting columns give the
                // quantities posted as input and as output against the StorageBin column.
                FTransStockLedgerData _fstock = new FTransStockLedgerData(0);
                _fstock.Key = QuaveNiaColNames.DiffQty.ToString();
                _fstock.BarcodeId = QuaveNiaColNames.Product.ToString();
                _fstock.BarcodeIdTabName = FTabs.Body.ToString();
                _fstock.InputQty = QuaveNiaColNames.DiffQtyInForStockPosting.ToString();
                _fstock.InputQtyTabName = FTabs.Body.ToString();
                _fstock.OutputQty = QuaveNiaColNames.DiffQtyOutForStockPosting.ToString();
                _fstock.OutputQtyTabName = FTabs.Body.ToString();
                _fstock.BinId = QuaveNiaColNames.StorageBin.ToString();
                _body._screenLevelStockLedgerList.Add(_fstock);

                list.Add(_body);
            }
            
            return list;
        }
    }
}
