/*
 * Builds the screen layout for the "ST" voucher and its stock-posting setup.
 * GetSystemDefinedColumns fills the FTransFeaturesData it is given: it creates three header groups
 * and one body group, appends each column to the shared header or body list tagged with its
 * group's FTabs address, and then registers the groups in HfdList and BfdList. Functionality reads
 * that result later. It returns the body stock-ledger setup only when BfdList already holds a body
 * group, so it has to run after GetSystemDefinedColumns.
 */
using GarlaRex.Rules;
using TalleTor.DataModel;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;

namespace Landevel.QuaveNia.Transactions
{
    public class STDesign
    {
        /// <summary>
        /// Context-menu handler passed to the body's Delete item; it stays null when the
        /// constructor argument does not implement IFContextMenu.
        /// </summary>
        GarlaRex.Rules.IFContextMenu _icontextMenu;

        public STDesign(object obj)
        {
            // The as cast yields null instead of throwing when obj is of another type, so a wrong
            // argument only shows up later as a null handler on the menu item.
            _icontextMenu = obj as IFContextMenu;
        }

        /// <summary>
        /// Changes configData in place and returns the same instance, so callers can either use the
        /// return value or keep their own reference.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "ST";

            #region Header
            #region Header Size    
            // Each column is tied to its group only through the shared address string, so a column
            // placed under the wrong address ends up in another group.
            HFD gbD0 = new HFD(H.Hgb00);
            gbD0.MaxHeaderHeight = 25;
            gbD0.address = FTabs.Header0.ToString();

            // Each column's index is the count of HeaderColsList just before it is added, and the
            // count runs on across all three header groups without restarting. With an empty list
            // these two get 0 and 1.
            configData.HeaderColsList.Add(new QuaveNiaInclusive(configData.HeaderColsList.Count(), gbD0.address).colData);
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

            // Continuing from the two Header0 columns, the fifteen columns here take indices 2 to
            // 16 when the list started empty. Inserting or moving a line shifts the index of every
            // header column after it.
            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new AccERPSTToBranch(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaToLocation(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaToStorageBin(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new FTaxClass(configData.HeaderColsList.Count(), gbS.address).colData);
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count(), gbS.address).colData);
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

            // The six product-entry header columns continue the shared numbering, taking 17 to 22
            // from an empty start.
            configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count(), gbP.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaProductCode(configData.HeaderColsList.Count(), gbP.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count(), gbP.address).colData);
            configData.HeaderColsList.Add(new FHQty(configData.HeaderColsList.Count(), gbP.address).colData);
            configData.HeaderColsList.Add(new FHeaderRate(configData.HeaderColsList.Count(), gbP.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count(), gbP.address).colData);
            #endregion

            // The groups are registered only after all their columns exist, and in the order
            // Header0, Header, Header2.
            configData.HfdList.Add(gbD0);
            configData.HfdList.Add(gbS);
            configData.HfdList.Add(gbP);
            #endregion
            #region Body
            // Body columns use bgb.bodyColsList's own count, so their numbering is independent of
            // the header indices.
            BFD bgb = new BFD(BG.Bgb0);
            bgb.TabName = "Products";
            bgb.RequiredFooter = 1;
            bgb.DontRequiredDefaultRow = 1;
            bgb.address = FTabs.Body.ToString();

            // The Delete item receives the same address as the body group, which places it on that
            // grid's context menu.
            CustomMenuItem cmi = new CustomMenuItem(_icontextMenu, "Delete");
            cmi.address = bgb.address;
            bgb._menuItemsList = new CustomMenuItem[] { cmi };

            // In this order the twenty-one body columns run from product and pending quantities,
            // through rate, discount and GST amounts, to net and narration.
            bgb.bodyColsList.Add(new FProduct(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FPendingVNo(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FPendingQty(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FPendingBalanceQty(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FQty(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FRate(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FGross(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FMRP(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FMRPAmount(bgb.bodyColsList.Count(), bgb.address).colData);

            bgb.bodyColsList.Add(new FDiscRate(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FDisc(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FGMD(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FAV(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FCGSTRate(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FCGST(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FSGSTRate(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FSGST(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FIGSTRate(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FIGST(bgb.bodyColsList.Count(), bgb.address).colData);

            bgb.bodyColsList.Add(new FNet(bgb.bodyColsList.Count(), bgb.address).colData);
            bgb.bodyColsList.Add(new FNarration(bgb.bodyColsList.Count(), bgb.address).colData);

            configData.BfdList.Add(bgb);
            #endregion

            return configData;
        }

        /// <summary>
        /// Builds one functionality entry for the body, holding two stock-ledger mappings that both
        /// read the body Qty column.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> list = new List<ScreenLevelFunctionalityData>();

            #region Body
            // The guard returns an empty list when no body group has been defined, which happens
            // if GetSystemDefinedColumns has not been run on this configData.
            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData tDetails = new ScreenLevelFunctionalityData(BG.Bgb0);
                tDetails.address = FTabs.Body.ToString();
                // This mapping posts Qty as OutputQty against the bin in the header StorageBin
                // column, with the barcode taken from the body row.
                FTransStockLedgerData _fstock = new FTransStockLedgerData(0);
                _fstock.Key = FColumnNames.Qty.ToString();
                _fstock.BarcodeId = FColumnNames.BarcodeId.ToString();
                _fstock.BinId = FColumnNames.StorageBin.ToString();
                _fstock.BinIdTabName = FTabs.Header.ToString();
                _fstock.BarcodeIdTabName = FTabs.Body.ToString();
                _fstock.OutputQty = FColumnNames.Qty.ToString();
                _fstock.OutputQtyTabName = FTabs.Body.ToString();
                tDetails._screenLevelStockLedgerList.Add(_fstock);
                // This mapping posts the same Qty as InputQty against the header TargetStorageBin
                // column, so each row's quantity is entered once as output from one bin and once
                // as input to the other.
                FTransStockLedgerData _fstock1 = new FTransStockLedgerData(0);
                _fstock1.Key = FColumnNames.Qty.ToString();
                _fstock1.BarcodeId = FColumnNames.BarcodeId.ToString();
                _fstock1.BinId = FColumnNames.TargetStorageBin.ToString();
                _fstock1.BinIdTabName = FTabs.Header.ToString();
                _fstock1.BarcodeIdTabName = FTabs.Body.ToString();
                _fstock1.InputQty = FColumnNames.Qty.ToString();
                _fstock1.InputQtyTabName = FTabs.Body.ToString();
                tDetails._screenLevelStockLedgerList.Add(_fstock1);

                list.Add(tDetails);
            }
            #endregion

            return list;
        }
    }
}
