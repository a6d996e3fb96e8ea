/*
 * Builds the layout and behaviour settings for a transaction screen that has a default view code
 * of "OS". GetSystemDefinedColumns fills a caller's FTransFeaturesData in place with three header
 * sections and one grid. The header sections are an outer strip, a header block and a
 * product-entry block, and the grid holds product rows. Functionality then reads that filled
 * object and, once a grid exists, builds a stock-ledger mapping that points at the grid's Product
 * and Qty columns. The context menu captured by the constructor is used only for the grid's Delete
 * menu item.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Landevel.QuaveNia.Transactions
{
    public class OSDesign
    {
        /// <summary>
        /// Holds null when the constructor's argument does not implement IFContextMenu, because the
        /// cast uses "as". The value is still handed unchanged to the grid's Delete menu item.
        /// </summary>
        private IFContextMenu _icontextMenu;
        public OSDesign(object obj)
        {
            _icontextMenu = obj as IFContextMenu;
        }

        /// <summary>
        /// Changes configData in place and returns the same instance. Each call appends to every
        /// list without clearing it, so calling twice on one object duplicates all sections, fields
        /// and the grid.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "OS";

            #region address-0
            // Each field joins its section by sharing this section's address string, not by
            // holding a reference to the HFD object.
            HFD HFD_0 = new HFD(0) { 
                MaxHeaderHeight = 25,
                address = FTabs.OuterTab.ToString(),
                };

            // Each field gets a position equal to the list's current Count, so its index is its
            // position in HeaderColsList. Inserting or reordering Add calls shifts the index of
            // every later field.
            configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count, HFD_0.address).colData);
            #endregion address-0

            #region address-1
            HFD HFD_1 = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 45,
                GBName = "Header",
                RowDefinitions = 0,
                ColumnDefinitions = 0,
                address = FTabs.HeaderTab.ToString()
            };

            // Indices continue from whatever HeaderColsList already holds. If it is empty on
            // entry, the outer field takes 0, and the thirteen header fields take 1 (Date) through
            // 13 (Remarks).
            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count, address: HFD_1.address).colData);
            configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count, address: HFD_1.address).colData);
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count, address: HFD_1.address).colData);
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count, address: HFD_1.address).colData);
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count, address: HFD_1.address).colData);
            // Party selection is limited to the group whose enum value is converted to an int
            // here.
            configData.HeaderColsList.Add(new FParty(configData.HeaderColsList.Count, address: HFD_1.address, true, Convert.ToInt32(MstTypeGroups.PartyGroup)).colData);
            configData.HeaderColsList.Add(new QuaveNiaContraAccount(configData.HeaderColsList.Count, address: HFD_1.address,isRequired: true).colData);
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count, address: HFD_1.address).colData);
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count, address: HFD_1.address).colData);
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count, address: HFD_1.address).colData);
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count, address: HFD_1.address).colData);
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count, address: HFD_1.address).colData);
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count, address: HFD_1.address).colData);
           
            #endregion address-1

            #region address-2

            HFD HFD_2 = new HFD(0) {
                MaxHeaderHeight = 300,
                GridLength = 30,
                GBName = "Products",
                address = FTabs.ProductTab.ToString(),
                RequiredValidation = false,
                RowDefinitions = 1,
                ColumnDefinitions = 0
            };

            // With an empty starting list, the six product-entry fields take indices 14 through
            // 19, in order from Alias to Add.
            configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count, address: HFD_2.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaProductCode(configData.HeaderColsList.Count, address: HFD_2.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count, address: HFD_2.address).colData);
            configData.HeaderColsList.Add(new FHQty(configData.HeaderColsList.Count,address: HFD_2.address).colData);

            configData.HeaderColsList.Add(new FHeaderRate(configData.HeaderColsList.Count, address: HFD_2.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count, address: HFD_2.address).colData);

            #endregion address-2

            // The sections are registered only after their fields are added, in the same order:
            // outer, header, product.
            configData.HfdList.Add(HFD_0);
            configData.HfdList.Add(HFD_1);
            configData.HfdList.Add(HFD_2);

            #region grid-column

            // The Delete menu item carries the grid's address, so the menu and the columns refer
            // to the same grid tab.
            BFD BFD_10 = new BFD(0) {
                TabName = "Products",
                RequiredFooter = 1,
                address = FTabs.GridColumn.ToString(),
                DontRequiredDefaultRow = 1,
                _menuItemsList=new CustomMenuItem[] { new CustomMenuItem(_icontextMenu, "Delete") { address= FTabs.GridColumn.ToString() } },
            };

            // Grid columns also take their position from bodyColsList.Count, so this order sets each
            // column's index. Product comes first, and Narration comes last.
            BFD_10.bodyColsList.Add(new FProduct(BFD_10.bodyColsList.Count, address: BFD_10.address).colData);
            // If the new BFD starts with an empty column list, the columns take indices 0
            // (Product) through 10 (Narration). Qty is at 1, Rate at 2, Gross at 3 and Net at 9.
            BFD_10.bodyColsList.Add(new FQty(BFD_10.bodyColsList.Count, address: BFD_10.address).colData);
            BFD_10.bodyColsList.Add(new FRate(BFD_10.bodyColsList.Count, address: BFD_10.address).colData);
            BFD_10.bodyColsList.Add(new FGross(BFD_10.bodyColsList.Count, address: BFD_10.address).colData);
            BFD_10.bodyColsList.Add(new FMRP(BFD_10.bodyColsList.Count, address: BFD_10.address).colData);
            BFD_10.bodyColsList.Add(new FMRPAmount(BFD_10.bodyColsList.Count, address: BFD_10.address).colData);
            BFD_10.bodyColsList.Add(new FDiscRate(BFD_10.bodyColsList.Count, address: BFD_10.address).colData);
            BFD_10.bodyColsList.Add(new FDisc(BFD_10.bodyColsList.Count, address: BFD_10.address).colData);
            BFD_10.bodyColsList.Add(new FGMD(BFD_10.bodyColsList.Count, address: BFD_10.address).colData);
            BFD_10.bodyColsList.Add(new FNet(BFD_10.bodyColsList.Count, address: BFD_10.address).colData);
            BFD_10.bodyColsList.Add(new FNarration(BFD_10.bodyColsList.Count, address: BFD_10.address).colData);
            // Functionality later checks BfdList, so adding this grid is what makes it produce a
            // stock-ledger entry.
            configData.BfdList.Add(BFD_10);
            #endregion grid-column

            return configData;
        }

        /// <summary>
        /// Expects configData to have been filled by GetSystemDefinedColumns first. Otherwise
        /// BfdList is normally empty, and an empty list is returned.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> _screenLevelFunctionality = new List<ScreenLevelFunctionalityData>();
            // Any grid at all is enough here. The mapping below names GridColumn directly and does
            // not read the grid's actual columns.
            if (configData.BfdList.Count > 0)
            {
                #region address-10
                ScreenLevelFunctionalityData SLFD_10 = new ScreenLevelFunctionalityData(0);

                // Both the ledger key and the input quantity come from the grid's Qty column. The
                // item is identified by the grid's Product column. BinId gives a column name but
                // sets no tab name.
                var qty = new FTransStockLedgerData(0)
                {
                    Key = QuaveNiaColNames.Qty.ToString(),
                    BarcodeId = QuaveNiaColNames.Product.ToString(),
                    BarcodeIdTabName = FTabs.GridColumn.ToString(),                    
                    InputQty = QuaveNiaColNames.Qty.ToString(),
                    InputQtyTabName = FTabs.GridColumn.ToString(),
                    BinId=QuaveNiaColNames.StorageBin.ToString()
                };
               
                SLFD_10._screenLevelStockLedgerList.Add(qty);

                // The address ties this functionality entry to the same GridColumn tab that the
                // grid and its columns use.
                SLFD_10.address = FTabs.GridColumn.ToString();

                _screenLevelFunctionality.Add(SLFD_10);
                #endregion address-10


            }

            // Holds at most one entry, and none when configData has no grid.
            return _screenLevelFunctionality;
        }
    }
}
