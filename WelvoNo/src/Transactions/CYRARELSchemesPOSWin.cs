/*
 * Builds a popup that shows scheme details for a product in a grid whose defined columns are all
 * read-only. The constructor creates a designer bound to this control and builds the column
 * configuration with GetSchemesCols. It then wraps the grid in a panel through FusilTransProcess,
 * lets Design lay out header and body from that configuration, and finally hosts the panel in an
 * FICustomWindow. The configuration holds one header group with product and quantity columns and
 * one body tab, "Products", with a free product column and three free-quantity columns. The
 * private helpers each return one column description.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WelvoNo.Transactions
{
    public class CYRARELSchemesPOSWin : FBaseIFControls
    {
        /// <summary>
        /// Designer created with this control as its owner; Design uses it to turn _configData into
        /// the header and body layout on mainGrid.
        /// </summary>
        FusilTransDesigner _dh;
        /// <summary>
        /// Grid that the designer fills; Design replaces this reference with whatever grid
        /// BodyDesignProcess returns.
        /// </summary>
        CustomGrid mainGrid;
        public FTransFeaturesData _configData;
        public FICustomWindow cwin;
        /// <summary>
        /// Panel returned by MainGridProcess for the grid created at the start of the constructor;
        /// it is what the window displays.
        /// </summary>
        CustomGrid mainGridPanel;
        public FusilTransProcess _oth;

        public CYRARELSchemesPOSWin(CommonMstData productData, decimal qty)
        {
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();
            _configData = GetSchemesCols();
            _oth = new FusilTransProcess();
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            // Design reads the _configData built by GetSchemesCols, so it must come after that
            // call; it runs after mainGridPanel was already obtained from the grid created at the
            // start.
            Design();
            // The window hosts the panel with OK and Close buttons under the title Schemes; its
            // size is then set to 650 wide by 450 high.
            cwin = new FICustomWindow(mainGridPanel, "OK", "Close", "Schemes", true);
            cwin.Height = 450;
            cwin.Width = 650;
        }

        void Design()
        {
            // The header is laid out first, then the body; the header call's return value is not
            // kept, while the body call's result replaces mainGrid.
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        /// <summary>
        /// Scheme header and free product columns
        /// </summary>
        /// <returns></returns>
        public FTransFeaturesData GetSchemesCols()
        {
            FTransFeaturesData configData = new FTransFeaturesData(0);

            // One header group, named Scheme and placed at the A1 tab address, with zero row and
            // column definitions; its address is passed to each header column so both land in this
            // group.
            HFD glHfd = new HFD(0);
            glHfd.MaxHeaderHeight = 300;
            glHfd.GridLength = 100;
            glHfd.GBName = "Scheme";
            glHfd.address = FTabs.A1.ToString();
            glHfd.RowDefinitions = 0;
            glHfd.ColumnDefinitions = 0;
            // Because k is pre-incremented, the header columns get positions 1 and 2.
            int k = 0;
            configData.HeaderColsList.Add(GetSchemeProduct(++k, glHfd.address));
            configData.HeaderColsList.Add(GetSchemeQty(++k, glHfd.address));
            configData.HfdList.Add(glHfd);

            BFD bfd0 = new BFD(1);
            bfd0.TabName = "Products";
            bfd0.address = FTabs.A10.ToString();
            bfd0.RequiredFooter = 1;
            bfd0.DontRequiredDefaultRow = 1;
            // Body positions come from the list count before each add, so they are zero-based
            // (free product 0, free qty 1, eligible 2, given 3), unlike the 1-based header
            // positions.
            bfd0.bodyColsList.Add(GetFreeProduct(bfd0.bodyColsList.Count(), bfd0.address));
            bfd0.bodyColsList.Add(GetSchemeFreeQty(bfd0.bodyColsList.Count(), bfd0.address));
            bfd0.bodyColsList.Add(GetEligibleFreeQty(bfd0.bodyColsList.Count(), bfd0.address));
            bfd0.bodyColsList.Add(GetGivenFreeQty(bfd0.bodyColsList.Count(), bfd0.address));
            // The header group and the body tab go into separate lists on the returned
            // configuration, which the constructor stores in _configData.
            configData.BfdList.Add(bfd0);
            return configData;
        }


        private TransColumnPropertiesData GetSchemeProduct(int position, string address)
        {
            // Product picker limited to the PRODUCT master group and marked read-only, so the
            // scheme's product is shown here but cannot be chosen.
            TransColumnPropertiesData tcData = new TransColumnPropertiesData
            {
                ColumnName = FCols.PRODUCTID.ToString(),
                DataType = FDataTypes.ENTPICK.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.PRODUCT) },
                Caption = "Product",
                Position = position,
                Address = address,
                IsReadOnly = true
            };

            return tcData;
        }

        /// <summary>
        /// Get Product
        /// </summary>
        /// <param name="position"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        private TransColumnPropertiesData GetHProduct(int position, string address)
        {
            TransColumnPropertiesData tcData = new TransColumnPropertiesData
            {
                ColumnName = FCols.PRODUCTID.ToString(),
                DataType = FDataTypes.ENTPICK.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.PRODUCT) },
                Caption = "Product",
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 190,
            };

            return tcData;
        }



        /// <summary>
        /// Get Scheme Qty
        /// </summary>
        /// <param name="position"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        private TransColumnPropertiesData GetSchemeQty(int position, string address)
        {
            // Read-only decimal quantity shown in the header group next to the product.
            TransColumnPropertiesData tcData = new TransColumnPropertiesData
            {
                ColumnName = FCols.QTY.ToString(),
                DataType = FDataTypes.DECIMAL.ToString(),
                Caption = "Qty",
                Position = position,
                Address = address,
                IsReadOnly = true
            };

            return tcData;
        }

        /// <summary>
        /// Plain string barcode column with DisableEnterKey set; unlike the other columns it has no
        /// read-only flag.
        /// </summary>
        private TransColumnPropertiesData GetSchemeProductBarcode(int position, string address)
        {
            TransColumnPropertiesData tcData = new TransColumnPropertiesData
            {
                ColumnName = FCols.BARCODE.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                Caption = "Barcode",
                Position = position,
                Address = address,
                DisableEnterKey = true
            };

            return tcData;
        }

        /// <summary>
        /// GetSchemeFreeQty
        /// </summary>
        /// <param name="position"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        private TransColumnPropertiesData GetSchemeFreeQty(int position, string address)
        {
            TransColumnPropertiesData tcData = new TransColumnPropertiesData
            {
                ColumnName = FCols.FREEQTY.ToString(),
                DataType = FDataTypes.DECIMAL.ToString(),
                Caption = "Free Qty",
                Position = position,
                Address = address,
                IsReadOnly = true
            };

            return tcData;
        }

        /// <summary>
        /// GetEligibleFreeQty
        /// </summary>
        /// <param name="position"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        private TransColumnPropertiesData GetEligibleFreeQty(int position, string address)
        {
            // The column name comes from CYRARELColNames rather than FCols, unlike the free
            // product and free qty columns.
            TransColumnPropertiesData tcData = new TransColumnPropertiesData
            {
                ColumnName = CYRARELColNames.EligibleFreeQty.ToString(),
                DataType = FDataTypes.DECIMAL.ToString(),
                Caption = "Eligible Free Qty",
                Position = position,
                Address = address,
                IsReadOnly = true
            };

            return tcData;
        }

        /// <summary>
        /// GiveFreeQty
        /// </summary>
        /// <param name="position"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        private TransColumnPropertiesData GetGivenFreeQty(int position, string address)
        {
            // Read-only decimal whose name also comes from CYRARELColNames.
            TransColumnPropertiesData tcData = new TransColumnPropertiesData
            {
                ColumnName = CYRARELColNames.GivenFreeQty.ToString(),
                DataType = FDataTypes.DECIMAL.ToString(),
                Caption = "Given Free Qty",
                Position = position,
                Address = address,
                IsReadOnly = true
            };

            return tcData;
        }
    
        /// <summary>
        /// GetFreeProduct
        /// </summary>
        /// <param name="position"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        private TransColumnPropertiesData GetFreeProduct(int position, string address)
        {
            // Uses the MSTTYPE data type instead of the ENTPICK used by the header product, though
            // both are limited to the PRODUCT master group.
            TransColumnPropertiesData tcData = new TransColumnPropertiesData
            {
                ColumnName = FCols.FREEPRODUCTID.ToString(),
                Caption = "Free Product",
                DataType = FDataTypes.MSTTYPE.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.PRODUCT) },
                Position = position,
                Address = address,
                IsReadOnly = true
            };

            return tcData;
        }
    }
}
