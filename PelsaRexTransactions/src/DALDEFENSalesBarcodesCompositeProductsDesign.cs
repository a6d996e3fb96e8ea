/*
 * Shows a modal dialog that lists the parts of one composite product on a sales row and lets the
 * user attach barcodes to each part. The constructor builds the layout from the system columns
 * plus the user role's screen design. It then fills body tab B1 from previously saved part rows
 * or, if there are none, from the product's bill of materials, and shows the window modally. The
 * per-row DALDEFEN button opens a barcode sub-window for that part. OK checks that every row has a
 * barcode count, rebuilds the caller's part list and writes all collected barcodes onto the
 * caller's row.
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
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace PelsaRex.Transactions
{
    public class DALDEFENSalesBarcodesCompositeProductsDesign : LandevelBaseTrans, IFSubWindowConfig
    {
        CustomGrid mainGrid;

        LandevelTransDesigner _dh;
        FCustomLabel serialNolbl;
        public FICustomWindow cwin;
        /// <summary>
        /// Holds the caller's list by reference: it is read once to rebuild the saved rows, then
        /// cleared and refilled on OK, so the caller sees the final grid contents. _binId is only
        /// passed on to each barcode sub-window.
        /// </summary>
        public List<FTransDynamicData> _daldefenBodyDataSource; long _binId = 0;
        public List<CommonMstData> barcodesList = new List<CommonMstData>();

        /// <summary>
        /// Passed unchanged to every barcode sub-window opened from this dialog.
        /// </summary>
        List<CommonMstData> _existedBarcodeList;
        string _qtyColName = "";
        string _compProductColName = ""; FTransDynamicData _rowData;
        string _productcolName = "";
        bool _isHeaderVisible;
        FIDevExpHelper _dexph;

        public DALDEFENSalesBarcodesCompositeProductsDesign(FTransDynamicData rowData, List<FTransDynamicData> cpBodyDataSource,
            List<CommonMstData> existedBarcodeList, long binId, bool isHeaderVisible, string productColName, string compositeProductColName, 
            string qtyColName)
        {
            _binId = binId;
            _productcolName = productColName;
            _compProductColName = compositeProductColName;
            _existedBarcodeList = existedBarcodeList;
            _daldefenBodyDataSource = cpBodyDataSource;
            _isHeaderVisible = isHeaderVisible;
            _rowData = rowData;
            _qtyColName = qtyColName;

            // The system layout comes first and the role's saved screen design is applied over it,
            // so user settings can override the defaults but never remove the base columns.
            _configData = GetSystemDefinedColumns();
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration((int)FOtherTabs.FScreenDesign, LoginUserSession._userRoleId, _configData);
            // The designer must exist before MainGridProcess, which draws the header and body
            // through it using _configData.
            _dh = new LandevelTransDesigner(this);

            MainGridProcess();
            // "B1" matches the body address defined in GetSystemDefinedColumns, so this is the
            // only body tab the rows are added to.
            BFD b = new LandevelDesignerHelper().GetBFD("B1", _configData);
            // Saved-rows path: for example, three saved part rows yield three new grid rows, and
            // the header product and quantity are taken once, from the first of them.
            if (cpBodyDataSource.Count() > 0)
            {
                for (int i = 0; i < cpBodyDataSource.Count(); i++)
                {
                    if(i == 0)
                    {
                        _configData._headerData.AssignKeyValue(FCols.ProductId.ToString(), cpBodyDataSource[i].GetCMDTValue(productColName));
                        // The quantity is the caller row's quantity, and the same value goes into
                        // the header and every part row.
                        _configData._headerData.AssignKeyValue(FCols.Qty.ToString(), rowData.GetDecimalTValue(qtyColName));
                    }
                    FTransDynamicData newRow = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(b)));
                    newRow.AssignKeyValue(DALDEFENColNames.CompositeProductId.ToString(), cpBodyDataSource[i].GetCMDTValue(compositeProductColName));
                    newRow.AssignKeyValue(FCols.Qty.ToString(), rowData.GetDecimalTValue(qtyColName));
                    newRow.AssignKeyValue(FCols.CompQty.ToString(), cpBodyDataSource[i].GetDecimalTValue(FCols.CompQty.ToString()));
                    newRow.AssignKeyValue(FCols.Barcodes.ToString(), cpBodyDataSource[i].GetTValue(FCols.Barcodes.ToString()));
                    newRow.AssignKeyValue(FCols.NoOfBarcodes.ToString(), cpBodyDataSource[i].GetStringTValue(FCols.NoOfBarcodes.ToString()));
                    newRow.AssignKeyValue(DALDEFENColNames.PRNo.ToString(), cpBodyDataSource[i].GetIntTValue(DALDEFENColNames.PRNo.ToString()));

                    _dexph.AddItemsToSource(b, newRow);
                }
            }
            else
            {
                // The bill of materials is queried only when the body has no rows yet, keyed by
                // the main product's id.
                int count = _dexph.GetRowsCountOfBody(b);
                if (count == 0)
                {
                    var comProducts = GetBOMProducts(rowData.GetCMDTValue(productColName).Id);
                    if (comProducts.Count() > 0)
                    {
                        _configData._headerData.AssignKeyValue(FCols.ProductId.ToString(), rowData.GetCMDTValue(productColName));
                        _configData._headerData.AssignKeyValue(FCols.Qty.ToString(), rowData.GetDecimalTValue(qtyColName));
                        // For example, a bill of materials with two raw materials gives two rows,
                        // each with the same Qty and main ProductId and its own part.
                        for (int j = 0; j < comProducts.Count(); j++)
                        {
                            // Every bill of materials part becomes a row.
                            if (j < comProducts.Count())
                            {
                                FTransDynamicData newRow = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(b)));
                                newRow.AssignKeyValue(DALDEFENColNames.CompositeProductId.ToString(), comProducts[j]);
                                newRow.AssignKeyValue(FCols.Qty.ToString(), rowData.GetDecimalTValue(qtyColName));
                                newRow.AssignKeyValue(FCols.ProductId.ToString(), rowData.GetCMDTValue(productColName));

                                _dexph.AddItemsToSource(b, newRow);
                            }
                        }
                    }
                }
            }

            // The dialog is passed as owner so that GetConfigData can be called back from the
            // window's configuration handling.
            cwin = new FICustomWindow(mainGrid, "Ok", "Close", "Products DALDEFEN", false, this);

            // Size is set after configuration so that a zero height or width from the saved design
            // is replaced by the defaults.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;

            cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(btnOk_Click);
            // ShowDialog blocks, so the constructor returns only after the window closes; callers
            // read cwin.OKClicked and barcodesList afterwards.
            cwin.ShowDialog();
        }

        /// <summary>
        /// Mutates and returns the same object, filling only the dimensions that are zero; explicit
        /// sizes are kept.
        /// </summary>
        FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = FilDim.FWWHeight300;

            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = FilDim.FWWWidth1000;
            return configdata;
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // When validation fails the window stays open so the user can add the missing
            // barcodes.
            if (Validation())
            {
                // The flag is set before closing so callers see it once ShowDialog returns.
                cwin.OKClicked = true;

                AssignBarcodesToNarration();

                cwin.Close();
            }
        }

        public void AssignBarcodesToNarration()
        {
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.FromDALDEFENSalesCompositeProducts.ToString(), _configData);
            // Clearing and refilling the caller's list replaces the saved part rows with one entry
            // per current grid row.
            _daldefenBodyDataSource.Clear();
            var cdDataSource = _dexph.GetBodyDataSource(bfd).ToList();
            for (int a = 0; a < cdDataSource.Count(); a++)
            {
                // Barcodes from every row are flattened into one list, which is stored on the
                // caller's row after the loop.
                this.barcodesList.AddRange(_dexph.GetBarcodeList(cdDataSource[a]));

                FTransDynamicData dict = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                // Each rebuilt row also carries the header's main product, added as a new member
                // rather than assigned.
                dict.AddMemberToDict(FCols.ProductId.ToString(), FDataTypes.FClassTypes.ToString(), _configData._headerData.GetCMDTValue(FCols.ProductId.ToString()));

                dict.AssignKeyValue(DALDEFENColNames.CompositeProductId.ToString(), cdDataSource[a].GetCMDTValue(DALDEFENColNames.CompositeProductId.ToString()));
                dict.AssignKeyValue(FCols.Qty.ToString(), cdDataSource[a].GetDecimalTValue(FCols.Qty.ToString()));

                dict.AssignKeyValue(FCols.NoOfBarcodes.ToString(), cdDataSource[a].GetTValue(FCols.NoOfBarcodes.ToString()));
                dict.AssignKeyValue(FCols.Barcodes.ToString(), cdDataSource[a].GetTValue(FCols.Barcodes.ToString()) as List<CommonMstData>);

                // PRNo is reset to 0 on every rebuilt row.
                dict.AddMemberToDict(DALDEFENColNames.PRNo.ToString(), FDataTypes.FIntType.ToString(), 0);

                _daldefenBodyDataSource.Add(dict);
            }

            _rowData.AssignKeyValue(FCols.Barcodes.ToString(), barcodesList);
        }

        /// <summary>
        /// Returns false with a warning at the first row whose barcode count is empty. It returns
        /// true only when at least one row exists and all rows have a count, and an empty grid
        /// returns false without a message.
        /// </summary>
        bool Validation()
        {
            bool isValid = false;
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.FromDALDEFENSalesCompositeProducts.ToString(), _configData);

            var cdDataSource = _dexph.GetBodyDataSource(bfd).ToList();
            for (int i = 0; i < cdDataSource.Count(); i++)
            {
                if (!string.IsNullOrEmpty(cdDataSource[i].GetTValue(FCols.NoOfBarcodes.ToString()).ToString()))
                {
                    isValid = true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Warning, "Please Add Barcodes.").ShowDialog();
                    return false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Builds one entry per bill of materials row, with the raw material id as Id and its name
        /// from dbo.MstName. The result is an empty list when the query gives null or no rows, and
        /// Id or Name stays unset when its column is absent.
        /// </summary>
        List<CommonMstData> GetBOMProducts(long productid)
        {
            List<CommonMstData> data = new List<CommonMstData>();
            // The numeric product id is formatted directly into the query text.
            string bomQueryProducts = "" +
                "  Select dbo.MstName(RawMaterialId) MstName, RawMaterialId as MstId " +
                "from dbo.MstBOM " +
                " Where MstId = " + productid.ToString();

            DataTable dtProduct = new GetDataBaseResultHelper().GetDataTableByQuery(bomQueryProducts);
            if (dtProduct != null && dtProduct.Rows.Count > 0)
            {
                for (int i = 0; i < dtProduct.Rows.Count; i++)
                {
                    CommonMstData model = new CommonMstData();
                    if (dtProduct.Columns.Contains("MstId")) model.Id = (long)dtProduct.Rows[i]["MstId"];
                    if (dtProduct.Columns.Contains("MstName")) model.Name = (string)dtProduct.Rows[i]["MstName"];

                    data.Add(model);
                }
            }
            return data;
        }

        /// <summary>
        /// Three rows are defined: two auto-height rows for the header areas and a star row that
        /// gives the body grid the remaining height.
        /// </summary>
        void MainGridProcess()
        {
            mainGrid = new CustomGrid();
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());


            mainGrid.RowDefinitions[0].Height = new GridLength(FilDim.FRHHeight5, GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new GridLength(FilDim.FRHHeight45, GridUnitType.Auto);
            mainGrid.RowDefinitions[2].Height = new GridLength(FilDim.FSRHStarHeight50, GridUnitType.Star);

            // The header is drawn into the grid in place, while the body step returns the grid and
            // it is reassigned.
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        /// <summary>
        /// Defines the system layout: a header with the main product and its quantity, and body tab
        /// B1 with the part, quantity, DALDEFEN button, barcodes and barcode list columns.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns()
        {
            FTransFeaturesData configure = new FTransFeaturesData();
            configure.DefaultVS = "SO";
            #region Header Column Definitions
            var hfd = new HFD(FilDim.FIndexOne);
            hfd.GBName = "Main Product Details";
            hfd.MaxHeaderHeight = 100.00;
            hfd.address = "H1";
            hfd.RowDefinitions = FilDim.FConDimZero;
            hfd.ColumnDefinitions = FilDim.FConDimZero;
            hfd.GridLength = 100;

            // Each column's index is the current list count, so column order follows the order of
            // the Add calls.
            configure.HeaderColsList.Add(
                new DALDEFENMainProduct(configure.HeaderColsList.Count(), hfd.address).colData);
            configure.HeaderColsList.Add(
                new EHAROQty(configure.HeaderColsList.Count(), hfd.address).colData);

            configure.HfdList.Add(hfd);

            #endregion

            BFD bfd = new BFD(FilDim.FIndexOne);
            bfd.TabName = "General";
            bfd.address = "B1";
            // B1 declares the body rows and the DALDEFEN button column that ButtonProcess handles
            // by name.
            bfd.DontRequiredDefaultRow = 1;
            bfd.MinDevExpGridHeight = FilDim.FCMinDGHeight150;

            #region Body Columns Definitions
            // Body columns get indexes 0 to 4 in this order: part, quantity, DALDEFEN button,
            // barcodes, barcode list.
            bfd.bodyColsList.Add(
                new DALDEFENCompositeProduct(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(
                new EHAROQty(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(
                new EHAEHA(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(
                new FIBarcodes(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(
                new DALDEFENBarcodesList(bfd.bodyColsList.Count(), bfd.address).colData);
            #endregion
            configure.BfdList.Add(bfd);
            return configure;
        }
        /// <summary>
        /// Only the body column named "DALDEFEN" is handled; clicks on header columns and other columns
        /// go straight to the base handler.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                Button b = sender as Button;
                if (b != null)
                {
                    // Header button clicks are not handled here.
                    if (columnData.Address.StartsWith(FConDesigner.FConStrH))
                    {
                      
                    }
                    else if (columnData.Address.StartsWith(FConDesigner.FConStrB))
                    {
                        if (rowData != null)
                        {
                            switch (columnData.ColumnName)
                            {
                                case "DALDEFEN":
                                    AddButtonClickProcess(rowData, columnData);
                                    break;
                            }
                        }
                    }
                }
            }
            // The base handler runs in every case, including after the DALDEFEN processing.
            return base.ButtonProcess(sender, columnData, rowData);
        }

        /// <summary>
        /// Opens the barcode window for the row's part, using Qty as the quantity column. The row's
        /// barcodes are replaced only when that window reports OK, so Close leaves the row
        /// unchanged.
        /// </summary>
        void AddButtonClickProcess(FTransDynamicData rowData, TransColumnPropertiesData columnData)
        {
            DALDEFENSalesBarcodeDesign subWin = new DALDEFENSalesBarcodeDesign(rowData, rowData.GetCMDTValue(DALDEFENColNames.CompositeProductId.ToString()).Id,
                _existedBarcodeList, _binId, FCols.Qty.ToString(), _isHeaderVisible);

            if (subWin.cwin.OKClicked)
            {
                rowData.AssignKeyValue(FCols.Barcodes.ToString(), subWin.barcodesList);
            }
        }

        /// <summary>
        /// When the new configuration is saved, this window closes and a new instance is built from
        /// the same inputs, which shows itself. Its configuration, window and barcodes are then
        /// copied back so that holders of this object see the reopened dialog's results.
        /// </summary>
        public void GetConfigData(object sender)
        {
            FConfigHelper cfh = new FConfigHelper();
            if (cfh.AssignSubWindowConfiguration(FOtherTabs.FScreenDesign, _configData, this))
            {
                cwin.Close();
                DALDEFENSalesBarcodesCompositeProductsDesign reopened = new DALDEFENSalesBarcodesCompositeProductsDesign(_rowData, _daldefenBodyDataSource, _existedBarcodeList, _binId, _isHeaderVisible,
                    _productcolName, _compProductColName, _qtyColName);
                this._configData = reopened._configData;
                this.cwin = reopened.cwin;
                this.barcodesList = reopened.barcodesList;
            }
        }

        /// <summary>
        /// Gives the configuration screen the bare system layout, without the role's overrides.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return GetSystemDefinedColumns();
        }

        /// <summary>
        /// Restore returns the system layout with the default window size filled in.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData configdata = GetSystemDefinedColumns();
            configdata = SetWindowHeightWidth(configdata);
            return configdata;
        }
    }
}
