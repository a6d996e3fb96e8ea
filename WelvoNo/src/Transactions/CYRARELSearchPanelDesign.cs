/*
 * Builds the layout for a product search screen: a header strip of filter fields and action
 * buttons, and a body grid listing the matching products with their pricing and quantity columns.
 * GetSearchPanelCols places the header fields on the Main address and the grid on the Payments
 * address, although the grid's visible tab name is "Search Panel". In both lists each column takes
 * its index from the list's count at the moment it is added, so the order of the Add calls sets
 * the column order. The grid gets a Delete context-menu item only when the constructor received an
 * IFContextMenu.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using Find = ZensaTro.Transactions.Find;
using Refresh = ZensaTro.Transactions.Refresh;
using FillQty = ZensaTro.Transactions.FillQty;
using ZendaVan;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using System.Linq;
using System.Windows.Controls;

namespace WelvoNo.Transactions
{
    public struct CYRARELSearchPanelDesign
    {
        /// <summary>
        /// A failed cast in the constructor, or default(), leaves this null, and the grid then has
        /// no context menu.
        /// </summary>
        IFContextMenu _iContextMenu;
        public CYRARELSearchPanelDesign(object iContextMenu)
        {
            _iContextMenu = iContextMenu as IFContextMenu;
        }
        public FTransFeaturesData GetSearchPanelCols()
        {
            var configData = new FTransFeaturesData(0);
            configData.DefaultVS = "SO";
            var headerData = new HFD(0);
            // The header is given a fixed maximum height and grid length, and no explicit row or
            // column definitions.
            headerData.MaxHeaderHeight = 500;
            headerData.GridLength = 100;
            headerData.GBName = "Search Panel";
            headerData.address = FTabs.Main.ToString();
            headerData.RowDefinitions = 0;
            headerData.ColumnDefinitions = 0;
            // Validation is switched off for the search header, so its filter fields can be left
            // empty.
            headerData.RequiredValidation = false;

            // Header columns go into configData.HeaderColsList, not into headerData, with indexes
            // running from FIAddProduct at 0 to FillQty at 11.
            configData.HeaderColsList.Add(new FIAddProduct(configData.HeaderColsList.Count(), headerData.address).colData);
            configData.HeaderColsList.Add(new FProductBarcode(configData.HeaderColsList.Count(), headerData.address).colData);
            // The filter columns in the header pass false, true, while the same column types in
            // the body pass true, true.
            configData.HeaderColsList.Add(new FIBrand(configData.HeaderColsList.Count(), headerData.address,false,true).colData);
            configData.HeaderColsList.Add(new FICategory(configData.HeaderColsList.Count(), headerData.address, false, true).colData);
            configData.HeaderColsList.Add(new FISubCategory(configData.HeaderColsList.Count(), headerData.address, false, true).colData);
            configData.HeaderColsList.Add(new FIType(configData.HeaderColsList.Count(), headerData.address, false, true).colData);
            configData.HeaderColsList.Add(new FIColour(configData.HeaderColsList.Count(), headerData.address, false, true).colData);
            configData.HeaderColsList.Add(new FISize(configData.HeaderColsList.Count(), headerData.address, false, true).colData);
            configData.HeaderColsList.Add(new FIPartNo(configData.HeaderColsList.Count(), headerData.address, false, true).colData);
            // Find, Refresh and FillQty come from the ZensaTro.Transactions namespace through the
            // aliases at the top of the file.
            configData.HeaderColsList.Add(new Find(configData.HeaderColsList.Count(), headerData.address).colData);
            configData.HeaderColsList.Add(new Refresh(configData.HeaderColsList.Count(), headerData.address).colData);
            configData.HeaderColsList.Add(new FillQty(configData.HeaderColsList.Count(), headerData.address).colData);

            // The header definition is registered only after all its columns have been added to
            // the shared list.
            configData.HfdList.Add(headerData);
            var bodyData = new BFD(1);
            // The grid is set to start without a default row.
            bodyData.DontRequiredDefaultRow = 1;
            bodyData.TabName = "Search Panel";
            // The body uses the Payments address while its tab name is "Search Panel", so every
            // body column and the menu item share that address.
            bodyData.address = FTabs.Payments.ToString();
            bodyData.RequiredFooter = 1;
            if (_iContextMenu != null)
            {
                CustomMenuItem mi = new CustomMenuItem(_iContextMenu, FContextMenu.Delete.ToString());
                mi.address = bodyData.address;
                bodyData._menuItemsList = new CustomMenuItem[1];
                bodyData._menuItemsList[0] = mi;
            }

            // CYRARELSelect is column 0, and the indexes then run up to FIQty at 23, so inserting
            // or removing a column renumbers every column after it.
            bodyData.bodyColsList.Add(new CYRARELSelect(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new FIProduct(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new FIBarcodes(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new FIBrand(bodyData.bodyColsList.Count(), bodyData.address,true,true).colData);
            bodyData.bodyColsList.Add(new FICategory(bodyData.bodyColsList.Count(), bodyData.address, true, true).colData);
            bodyData.bodyColsList.Add(new FISubCategory(bodyData.bodyColsList.Count(), bodyData.address, true, true).colData);
            bodyData.bodyColsList.Add(new FIType(bodyData.bodyColsList.Count(), bodyData.address, true, true).colData);
            bodyData.bodyColsList.Add(new FIColour(bodyData.bodyColsList.Count(), bodyData.address, true, true).colData);
            bodyData.bodyColsList.Add(new FISize(bodyData.bodyColsList.Count(), bodyData.address, true, true).colData);

            bodyData.bodyColsList.Add(new FIPartNo(bodyData.bodyColsList.Count(), bodyData.address, true, true).colData);
            bodyData.bodyColsList.Add(new FIStyleNo(bodyData.bodyColsList.Count(), bodyData.address, true, true).colData);
            bodyData.bodyColsList.Add(new FIDesignNo(bodyData.bodyColsList.Count(), bodyData.address, true, true).colData);

            bodyData.bodyColsList.Add(new RGFPRate(bodyData.bodyColsList.Count(), bodyData.address, true, true).colData);
            bodyData.bodyColsList.Add(new CYRARELDiscRate(bodyData.bodyColsList.Count(), bodyData.address, true, true).colData);
            bodyData.bodyColsList.Add(new CYRARELDisc(bodyData.bodyColsList.Count(), bodyData.address, true, true).colData);
            // From RGFMRP onward, the pricing columns take only one flag instead of two.
            bodyData.bodyColsList.Add(new RGFMRP(bodyData.bodyColsList.Count(), bodyData.address, true).colData);
            bodyData.bodyColsList.Add(new RGFRSP(bodyData.bodyColsList.Count(), bodyData.address, true).colData);
            bodyData.bodyColsList.Add(new RGFRSPDiscRate(bodyData.bodyColsList.Count(), bodyData.address, true).colData);
            bodyData.bodyColsList.Add(new RGFRSPDisc(bodyData.bodyColsList.Count(), bodyData.address, true).colData);
            bodyData.bodyColsList.Add(new RGFWSP(bodyData.bodyColsList.Count(), bodyData.address, true).colData);
            bodyData.bodyColsList.Add(new CYRARELTokenRate(bodyData.bodyColsList.Count(), bodyData.address, true).colData);
            bodyData.bodyColsList.Add(new CYRARELTokenAmt(bodyData.bodyColsList.Count(), bodyData.address, true).colData);

            // The available-quantity and quantity columns are added without flags, and FIQty stays
            // the last column.
            bodyData.bodyColsList.Add(new RGFSPAvlQty(bodyData.bodyColsList.Count(), bodyData.address).colData);

            bodyData.bodyColsList.Add(new FIQty(bodyData.bodyColsList.Count(), bodyData.address).colData);

            // This is the only body definition; the returned config holds one header definition
            // and one body definition.
            configData.BfdList.Add(bodyData);
            return configData;
        }
    }
}
