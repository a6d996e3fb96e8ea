/*
 * Builds the layout description for a product search panel as an FTransFeaturesData with two
 * header sections and one body grid. Section H1 holds four product lookup fields: product, code,
 * EAN and PLU. Section H2 holds the Find, Clear and Refresh entries. Body B is a grid of product
 * columns: code, EAN, PLU, rate and price columns, available quantity and quantity. A "Delete"
 * context menu item is attached to the grid only when the constructor received an object
 * implementing IFContextMenu.
 */
using GarlaRex.Rules;


using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;


using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;


using System;
using System.Linq;

namespace ZensaTro.Transactions
{
    public struct SMSearchPanelDesign
    {
        /// <summary>
        /// Set through an `as` cast, so it is null when the constructor argument does not implement
        /// IFContextMenu. It is also null for a default-constructed struct. In both cases the grid
        /// gets no menu.
        /// </summary>
        private IFContextMenu _iContextMenu;

        public SMSearchPanelDesign(object iContextMenu)
        {
            _iContextMenu = iContextMenu as IFContextMenu;
        }

        public FTransFeaturesData GetSearchPanelCols()
        {
            FTransFeaturesData _selPanelConfigData = new FTransFeaturesData() { DefaultVS = FTransDefaultValueStates.SO.ToString() };

            HFD fid0 = new HFD() { MaxHeaderHeight = 500, GridLength = 12, GBName = "Search Panel", address = FTabs.H1.ToString(), RowDefinitions = 0, ColumnDefinitions = 0, RequiredValidation = false };
            // Each column's position is the list's current count, so positions follow the order of
            // the Add calls. H1 takes 0–3, and because H2 shares HeaderColsList its columns
            // continue at 4–6. Moving an Add line reorders the columns.
            _selPanelConfigData.HeaderColsList.Add(new SMProduct(_selPanelConfigData.HeaderColsList.Count(), fid0.address).colData);
            _selPanelConfigData.HeaderColsList.Add(new SMProductCode(_selPanelConfigData.HeaderColsList.Count(), fid0.address).colData);
            _selPanelConfigData.HeaderColsList.Add(new SMProductEAN(_selPanelConfigData.HeaderColsList.Count(), fid0.address).colData);
            _selPanelConfigData.HeaderColsList.Add(new SMProductPLU(_selPanelConfigData.HeaderColsList.Count(), fid0.address).colData);

            // Columns are tied to this section only through the address string (H2), not through
            // the HfdList order below.
            HFD fid1 = new HFD() { MaxHeaderHeight = 300, GridLength = 10, address = FTabs.H2.ToString(), RequiredValidation = false, RowDefinitions = 0, ColumnDefinitions = 1 };
            _selPanelConfigData.HeaderColsList.Add(new Find(_selPanelConfigData.HeaderColsList.Count(), fid1.address).colData);
            _selPanelConfigData.HeaderColsList.Add(new Clear(_selPanelConfigData.HeaderColsList.Count(), fid1.address).colData);
            _selPanelConfigData.HeaderColsList.Add(new Refresh(_selPanelConfigData.HeaderColsList.Count(), fid1.address).colData);

            _selPanelConfigData.HfdList.Add(fid0);
            _selPanelConfigData.HfdList.Add(fid1);


            BFD fdh = new BFD() { DontRequiredDefaultRow = 1, TabName = "Search Panel", address = FTabs.B.ToString() };
            fdh.RequiredFooter = 1;


            // With no context menu, _menuItemsList is left as the BFD had it.
            if (_iContextMenu != null)
            {
                fdh._menuItemsList = new GarlaRex.ControlFactory.CustomMenuItem[]
                {
                    new GarlaRex.ControlFactory.CustomMenuItem(_iContextMenu, "Delete") { address = fdh.address},


                };
            }

            // Body positions are counted on bodyColsList separately from the header, so they run
            // 0–10 from FIProduct to FIQty.
            fdh.bodyColsList.Add(new ZendaVan.FusilDesigner.FIProduct(fdh.bodyColsList.Count(), fdh.address).colData);
            fdh.bodyColsList.Add(new SMCode(fdh.bodyColsList.Count(), fdh.address, true, false).colData);
            fdh.bodyColsList.Add(new SMEAN(fdh.bodyColsList.Count(), fdh.address, true, false).colData);
            fdh.bodyColsList.Add(new SMPLU(fdh.bodyColsList.Count(), fdh.address, true, false).colData);
            fdh.bodyColsList.Add(new SMRate(fdh.bodyColsList.Count(), fdh.address, true).colData);
            fdh.bodyColsList.Add(new SMMRP(fdh.bodyColsList.Count(), fdh.address, true).colData);
            fdh.bodyColsList.Add(new SMRSP(fdh.bodyColsList.Count(), fdh.address, true).colData);
            fdh.bodyColsList.Add(new SMRSPDiscRate(fdh.bodyColsList.Count(), fdh.address, true, true).colData);
            fdh.bodyColsList.Add(new SMWSP(fdh.bodyColsList.Count(), fdh.address, true, true).colData);
            fdh.bodyColsList.Add(new SMSPAvlQty(fdh.bodyColsList.Count(), fdh.address, true).colData);
            fdh.bodyColsList.Add(new ZendaVan.FusilDesigner.FIQty(fdh.bodyColsList.Count(), fdh.address).colData);



            _selPanelConfigData.BfdList.Add(fdh);
            return _selPanelConfigData;
        }
    }
}
