/*
 * Shows a modal search panel that finds barcodes by product attributes and lists them in a body
 * grid. The constructor builds the layout from design columns adjusted by role-based screen
 * configuration, stores the bin and date in the header data, and opens the dialog. Header buttons
 * go through ButtonProcess to search, clear or fill quantities. A search runs a named query with
 * the header values and maps each result row onto body columns. AddAllProductsToBody either adds a
 * scanned quantity to a matching row or builds a new row and recalculates its rates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using BribeVo;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    public class CYRARELSearchPanelUC : FusilBaseTrans, GarlaRex.Rules.IFSubWindowConfig
    {
        #region Variable declaration
        // Variable declarations
        FIDevExpHelper _dexph;
        /// <summary>
        /// Designer that turns the configuration into the header and body layout; it is created
        /// with this panel as its owner.
        /// </summary>
        FusilTransDesigner _dh = null;
        GarlaRex.ControlFactory.CustomGrid mainGrid;
        public FICustomWindow cwin;
        /// <summary>
        /// Bin, menu item and date are kept so that GetConfigData can rebuild the panel with the
        /// same arguments. The menu item id also selects the query text in GetQuery.
        /// </summary>
        CommonMstData _binId = null;
        FusilDesignerHelper _fdh = new FusilDesignerHelper();
        FRGFHelper _cyrarelHelp = new FRGFHelper();
        #region ContextMenu Variables
        /// <summary>
        /// Context menu attached to the body grid; GetMenuItem fills it before it is attached.
        /// </summary>
        CustomContextMenu _contextMenu;
        int _menuItemId;
        DateTime _date;
        #endregion
        #endregion

        /// <summary>
        /// Everything runs in the constructor, and the dialog is opened at its end. Any state the
        /// window or its handlers need must be set before the ShowDialog call.
        /// </summary>
        public CYRARELSearchPanelUC(CommonMstData binId, int menuItemId, DateTime date)
        {
            #region Initialize values
            _menuItemId = menuItemId;
            _contextMenu = new CustomContextMenu();
            _binId = binId;
            _date = date;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();
            #endregion
            #region BodyProcess
            CYRARELSearchPanelDesign rsd = new CYRARELSearchPanelDesign(this);
            // Design columns come first, and then the role's saved settings for the SearchPanel
            // tab are applied over them. The order matters because user configuration overrides
            // the defaults.
            _configData = rsd.GetSearchPanelCols();
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration((int)FOtherTabs.SearchPanel, LoginUserSession._userRoleId, this._configData);
            GarlaRex.ControlFactory.CustomGrid cg = new FusilTransProcess().MainGridProcess(mainGrid);
            // The header is designed before the body. The body call returns the grid that later
            // lookups of the body definition work on.
            _dh.GetHeaderDesignProcess(this._configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(this._configData, mainGrid);
            // The body definition is fetched after the body design so that the context menu is
            // attached to the grid that was just built.
            BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
            GetMenuItem();
            _cyrarelHelp.AddContextMenuToGrid(bfd, _contextMenu);
            // Bin and date are placed in the header data so that the search query can substitute
            // them along with the attribute values.
            _configData._headerData.AddMemberToDict(FCols.BinID.ToString(), FDataTypes.CommMstData.ToString(), binId);
            _configData._headerData.AddMemberToDict(FCols.Date.ToString(), FDataTypes.DateTime.ToString(), date);
            this.cwin = new GarlaRex.ControlFactory.FICustomWindow(cg, "OK", "Close", "Search Panel", false, this); ;
            // A configured height or width of 0 falls back to 700 by 1200 before the window is
            // sized.
            this._configData = SetWindowHeightWidth(_configData);
            this.cwin.Height = this._configData.WindowHeight;
            this.cwin.Width = this._configData.WindowWidth;
            // Focus is set only on Loaded, once the window's controls exist. OK is routed to
            // btnOk_Click.
            this.cwin.Loaded += new RoutedEventHandler(cwin_Loaded);
            cwin._ButtonOkClickEvent += new GarlaRex.ControlFactory.FICustomWindow.ButtonOkRoutedEventHandler(btnOk_Click);
            cwin.ShowDialog();
            #endregion
        }
        #region Context Menu

        /// <summary>
        /// The menu is cleared first so that calling this method again rebuilds the three items
        /// instead of appending duplicates.
        /// </summary>
        private void GetMenuItem()
        {
            _contextMenu.Items.Clear();
            MenuItem _barCodeRename = new MenuItem();
            _barCodeRename.Header = "Barcode Rename";
            _barCodeRename.Click += rgfbarRenameMi_Click;
            MenuItem _barRatesUpdation = new MenuItem();
            _barRatesUpdation.Header = "Barcode Rates Updation";
            _barRatesUpdation.Click += rgfbarRatesUpdationMi_Click;
            MenuItem _barAttributesUpdation = new MenuItem();
            _barAttributesUpdation.Header = "Barcode Attributes Updation";
            _barAttributesUpdation.Click += rgfbarAttributesUpdationMi_Click;

            _contextMenu.Items.Add(_barCodeRename);
            _contextMenu.Items.Add(_barRatesUpdation);
            _contextMenu.Items.Add(_barAttributesUpdation);
        }

        private void rgfbarAttributesUpdationMi_Click(object sender, RoutedEventArgs e)
        {
        }
        private void rgfbarRatesUpdationMi_Click(object sender, RoutedEventArgs e)
        {
        }

        private void rgfbarRenameMi_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion



        /// <summary>
        /// This method will set the default window height and width.
        /// </summary>
        /// <param name="configdata"></param>
        /// <returns></returns>

        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            // Only zero counts as unset. Other values, including negative ones, are kept. For
            // example, height 0 and width 900 give a 700 by 900 window.
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 700;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 1200;
            return configdata;
        }

        #region Configuration implementation
        /// <summary>
        /// Properties or Header - Developer can change the properties or header through subwindow developer mode.
        /// Configured data will get saved in the form of XML in the database.
        /// </summary>
        /// <param name="sender"></param>
        public void GetConfigData(object sender)
        {
            FConfigHelper configHelper = new FConfigHelper();
            // When the sub-window configuration reports a saved change, the current window is
            // closed and a new panel is built with the same bin, menu item and date. Its
            // configuration and window are then taken over, so later calls work on the reopened
            // dialog.
            if (configHelper.AssignSubWindowConfiguration(FOtherTabs.SearchPanel, this._configData, this))
            {
                cwin.Close();
                CYRARELSearchPanelUC reopened = new CYRARELSearchPanelUC(_binId, _menuItemId, _date);
                this._configData = reopened._configData;
                this.cwin = reopened.cwin;
            }
        }
        #endregion
        #region Events
        void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
        }
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // OKClicked is set before Close so that code reading the window after the dialog ends
            // can tell OK from Close.
            cwin.OKClicked = true;
            cwin.Close();
        }
        #endregion

        #region ItemSelecter
        public GarlaRex.Rules.FTransDynamicData AddAllProductsToBody(GarlaRex.Rules.FTransDynamicData rowData, FTransFeaturesData configData)
        {         
            // The body definition is looked up from the configuration passed in, not from this
            // panel's own field.
            GarlaRex.Rules.BFD bfd = new FusilDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);
            // Merging with an existing row is tried only when the user option allows appending
            // quantity while scanning. Otherwise every scan adds a new row.
            if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
            {
                var bodySource = _dexph.GetBodyDataSource(bfd);
                if (bodySource != null && bodySource.Count > 0)
                {
                    // A row matches when it has the same product id (compared as text), a positive
                    // quantity and the same barcode. Only the first match is used.
                    var sameDocs = bodySource.Where(x =>x.GetCMDTValue(FCols.Product.ToString()).Id.ToString().Equals(rowData.GetCMDTValue(FCols.Product.ToString()).Id.ToString()) && x.GetDecimalTValue(FCols.Quantity.ToString()) > 0 && x.GetStringTValue(FCols.Barcode.ToString()).Equals((rowData.GetStringTValue(FCols.Barcode.ToString())))).ToList();
                    if (sameDocs != null && sameDocs.Count() > 0)
                    {
                        decimal qty = Convert.ToDecimal(sameDocs[0].GetEditTValue(FCols.Quantity.ToString()));
                        decimal qty1 = sameDocs[0].GetDecimalTValue(FCols.Quantity.ToString());
                        decimal spAvlQty = (rowData.GetDecimalTValue("SPAvlQty"));
                        // The existing row grows only while the difference between its absolute
                        // quantity and its edit value stays below the available quantity, and that
                        // quantity is not zero. For example, quantity 5 and edit value 3 give 2,
                        // which is below an available 4, so the scan is added. An available 0
                        // always gives the message.
                        if ((Math.Abs(qty1) - qty) < spAvlQty && spAvlQty != 0)
                        {
                            sameDocs[0].AssignKeyValue(FCols.Quantity.ToString(), sameDocs[0].GetDecimalTValue(FCols.Quantity.ToString()) + rowData.GetDecimalTValue(FCols.Quantity.ToString()));
                            CYRARELCalculationHelper rgfc = new CYRARELCalculationHelper();
                            // The merged row is recalculated with only the last flag on, and then
                            // the body totals are refreshed.
                            rgfc.CYRARELCalculations(sameDocs[0], configData._headerData, false, false, false, true);
                            _dexph.UpdateBodySummaryData(bfd);
                            return sameDocs[0];
                        }
                        else
                        {
                            new GarlaRex.ControlFactory.CustomMessageBox(MessageType.information, "Already scanned or Qty exceeded.").ShowDialog();
                            // Null tells the caller that nothing was added or changed.
                            return null;
                        }
                    }
                    else
                    {
                        return AddProductsToBody(bfd, rowData, configData);
                    }
                }
                else
                {
                    return AddProductsToBody(bfd, rowData, configData);
                }
            }
            else
            {
                return AddProductsToBody(bfd, rowData, configData);
            }
        }

        /// <summary>
        /// Builds a row from the body's default column values, copies the product fields into it,
        /// then appends it to the grid source and refreshes the totals.
        /// </summary>
        private GarlaRex.Rules.FTransDynamicData AddProductsToBody(BFD bfd, GarlaRex.Rules.FTransDynamicData rowData, FTransFeaturesData configData)
        {
            GarlaRex.Rules.FTransDynamicData bodyData = new GarlaRex.Rules.FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
            bodyData = AddProducts(rowData, bodyData, configData);
            _dexph.AddItemsToSource(bfd, bodyData);
            _dexph.UpdateBodySummaryData(bfd);
            return bodyData;
        }

        /// <summary>
        /// Copies the product's attributes, rates and quantity from the search row into the new
        /// body row. WSP is copied only when that option is enabled.
        /// </summary>
        private GarlaRex.Rules.FTransDynamicData AddProducts(GarlaRex.Rules.FTransDynamicData rowData, GarlaRex.Rules.FTransDynamicData bodyData, FTransFeaturesData configData)
        {
            bodyData.AssignKeyValue(FCols.Product.ToString(), rowData.GetCMDTValue(FCols.Product.ToString()));
            bodyData.AssignKeyValue(FCols.Barcode.ToString(), rowData.GetStringTValue(FCols.Barcode.ToString()));
            bodyData.AssignKeyValue(FCols.InventoryModel.ToString(), rowData.GetCMDTValue(FCols.InventoryModel.ToString()));
            bodyData.AssignKeyValue(FCols.InventoryModelCategory.ToString(), rowData.GetCMDTValue(FCols.InventoryModelCategory.ToString()));
            bodyData.AssignKeyValue(FCols.Department.ToString(), rowData.GetCMDTValue(FCols.Department.ToString()));
            bodyData.AssignKeyValue(FCols.Group.ToString(), rowData.GetCMDTValue(FCols.Group.ToString()));
            bodyData.AssignKeyValue(FCols.Section.ToString(), rowData.GetCMDTValue(FCols.Section.ToString()));
            bodyData.AssignKeyValue(FCols.SubSection.ToString(), rowData.GetCMDTValue(FCols.SubSection.ToString()));
            bodyData.AssignKeyValue(FCols.Collection.ToString(), rowData.GetStringTValue(FCols.Collection.ToString()));
            bodyData.AssignKeyValue(FCols.BarSize.ToString(), rowData.GetStringTValue(FCols.BarSize.ToString()));
            bodyData.AssignKeyValue(FCols.Colour.ToString(), rowData.GetStringTValue(FCols.Colour.ToString()));
            bodyData.AssignKeyValue(FCols.StockPoint.ToString(), rowData.GetDecimalTValue(FCols.StockPoint.ToString()));        
            bodyData.AssignKeyValue(FCols.MRP.ToString(), rowData.GetDecimalTValue(FCols.MRP.ToString()));
            bodyData.AssignKeyValue(FCols.Discount.ToString(), rowData.GetDecimalTValue(FCols.Discount.ToString()));
            bodyData.AssignKeyValue(FCols.CF_MRPDiscount.ToString(), rowData.GetDecimalTValue(FCols.CF_MRPDiscount.ToString()));
            bodyData.AssignKeyValue(FCols.RSP.ToString(), rowData.GetDecimalTValue(FCols.RSP.ToString()));
            bodyData.AssignKeyValue(CYRARELColNames.RSPDiscRate.ToString(), rowData.GetDecimalTValue(CYRARELColNames.RSPDiscRate.ToString()));
            bodyData.AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), rowData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));
            bodyData.AssignKeyValue(CYRARELColNames.TokenRate.ToString(), rowData.GetDecimalTValue(CYRARELColNames.TokenRate.ToString()));
            bodyData.AssignKeyValue(CYRARELColNames.TokenAmt.ToString(), rowData.GetDecimalTValue(CYRARELColNames.TokenAmt.ToString()));
            if (LoginUserOptions.EnableWSP)
                bodyData.AssignKeyValue(CYRARELColNames.WSP.ToString(), rowData.GetDecimalTValue(CYRARELColNames.WSP.ToString()));
            bodyData.AssignKeyValue(FCols.Quantity.ToString(), rowData.GetDecimalTValue(FCols.Quantity.ToString()));
            // The product category is added as a new int member, because the default body
            // dictionary is built only from the body columns.
            bodyData.AddMemberToDict(FCols.ProdCategory.ToString(), FDataTypes.Int.ToString(), rowData.GetTValue(FCols.ProdCategory.ToString()));
            List<CommonMstData> list = new List<CommonMstData>();
            CommonMstData _prodCategory = new CommonMstData();
            _prodCategory.Id = bodyData.GetIntTValue(FCols.ProdCategory.ToString());
            // The category list holds one entry whose id is the product category and whose name is
            // the barcode.
            _prodCategory.Name = bodyData.GetStringTValue(FCols.Barcode.ToString());
            list.Add(_prodCategory);
            bodyData.AddMemberToDict(FCols.ProdCatList.ToString(), FDataTypes.CommMstDataList.ToString(), list);            
            // With no positive stock point, the product's rates are assigned first (the first
            // switch on), as on the SM search panel. Every other setting stays the same.
            if (rowData.GetDecimalTValue(FCols.StockPoint.ToString()) > 0)
            {
                CYRARELCalculationHelper cyrarelC = new CYRARELCalculationHelper();
                cyrarelC.CYRARELCalculations(bodyData, configData._headerData, false, true, true, false);
            }
            else
            {
                CYRARELCalculationHelper cyrarelC = new CYRARELCalculationHelper();
                cyrarelC.CYRARELCalculations(bodyData, configData._headerData, true, true, true, false);
            }
            return bodyData;
        }

        #endregion


        #region Button Process

        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                // Header buttons are recognised by an address starting with the first letter of
                // the Header tab name. Button names not listed here fall through to the base
                // handling, which always runs afterwards.
                if (columnData.Address.StartsWith(FTabs.Header.ToString().Substring(0, 1)))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Find":
                            FindProcess();
                            break;
                        case "Refresh":
                            ClearProcess();
                            break;
                        case "FillQty":
                            QtyFillingProcess();
                            break;

                    }
                }
            }
            return base.ButtonProcess(sender, columnData, rowData);
        }
        #endregion

        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            // Only body cells are checked. Their address starts with the first letter of the Body
            // tab name.
            if (columnData != null && columnData.Address.StartsWith(FTabs.Body.ToString().Substring(0, 1)))
            {
                BFD F_Body = _fdh.GetBFD(columnData.Address, _configData);
                if (rowData != null)
                {
                    switch (columnData.ColumnName)
                    {
                        case "Qty":
                            // A typed quantity above the available quantity is reset to 0 rather
                            // than capped. For example, available 3 and typed 5 give 0.
                            if (rowData.GetDecimalTValue(CYRARELColNames.SPAvlQty.ToString()) < rowData.GetDecimalTValue(FCols.Quantity.ToString()))
                                rowData.AssignKeyValue(FCols.Quantity.ToString(), 0);
                            break;
                    }
                }
            }
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }

        /// <summary>
        /// Sets every body row's quantity to its available quantity and refreshes the body totals
        /// after each row.
        /// </summary>
        private void QtyFillingProcess()
        {
            BFD F_Body = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
            var lstBodyRowData = _dexph.GetBodyDataSource(F_Body);
            if (lstBodyRowData != null && lstBodyRowData.Count() > 0)
            {
                for (int i = 0; i < lstBodyRowData.Count(); i++)
                {
                    lstBodyRowData[i].AssignKeyValue(FCols.Quantity.ToString(), lstBodyRowData[i].GetDecimalTValue(CYRARELColNames.SPAvlQty.ToString()));
                    _dexph.UpdateBodySummaryData(F_Body);
                }
            }
        }

        private void ClearProcess()
        {
            // Header values are cleared before the body rows.
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }

        private void FindProcess()
        {
            GetQuery();
        }

        private void GetQuery()
        {
            // A search needs at least one master attribute with a positive id, or a non-empty
            // collection or product name. With none of these, only the prompt is shown and the
            // body is left as it is.
            if (_configData._headerData.GetCMDTValue(FCols.Product.ToString()).Id > 0 ||
            _configData._headerData.GetCMDTValue(FCols.InventoryModel.ToString()).Id > 0 ||
            _configData._headerData.GetCMDTValue(FCols.InventoryModelCategory.ToString()).Id > 0 ||
            _configData._headerData.GetCMDTValue(FCols.Department.ToString()).Id > 0 ||
            _configData._headerData.GetCMDTValue(FCols.Group.ToString()).Id > 0 ||
            _configData._headerData.GetCMDTValue(FCols.Section.ToString()).Id > 0 ||
            _configData._headerData.GetCMDTValue(FCols.SubSection.ToString()).Id > 0 ||
            !string.IsNullOrEmpty(_configData._headerData.GetStringTValue(FCols.Collection.ToString()))||  !string.IsNullOrEmpty(_configData._headerData.GetStringTValue(FCols.ProductName.ToString())))
            {

                // The body is cleared before the query runs, so a search with no results leaves
                // the grid empty.
                _fdh.BodyClearProcess(_configData);
                // The query text is looked up by name for this menu item. Its placeholders are
                // then filled from the header data, which includes the bin and date.
                string query = new GetFusilQueiresHelper().GetLandevelQueriesData(CYRARELQueriesEnum.fsp_CYRAREL_GetSearchPanelByAttributes.ToString(), _menuItemId);
                DataTable dt = new GetFusilQueiresHelper().ReplaceValuesAndExecuteQuery(query, _configData._headerData, null);
                if (dt != null && dt.Rows.Count > 0)
                {
                    BFD F_Body = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                    BodyFillingProcessByBarcode(dt, F_Body);
                    // After filling, focus moves to the first row.
                    _dexph.AssignGridControlRowFocusByIndex(F_Body, 0);
                }
                else
                {
                    new CustomMessageBox(MessageType.information, "There are no barcodes for selected attributies.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.information, "Please select atleast one Attribute.").ShowDialog();
            }
        }
       
        /// <summary>
        /// Turns each result row into a new body row and appends it to the grid source. Columns are
        /// matched by name.
        /// </summary>
        public void BodyFillingProcessByBarcode(DataTable dt, BFD bfd)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    GarlaRex.Rules.FTransDynamicData bodyData = new GarlaRex.Rules.FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                    // ProdCategory and Qty are added with 0, so every row has them even when the
                    // result has no such column.
                    bodyData.AddMemberToDict(FCols.ProdCategory.ToString(), FDataTypes.Int.ToString(), 0);
                    bodyData.AddMemberToDict(FCols.Qty.ToString(), FDataTypes.Int.ToString(), 0);
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        DataColumn dc = dt.Columns[j];
                        // With an empty body column list, no values are copied, but each row is
                        // still added with its defaults.
                        if (bfd.bodyColsList.Count() > 0)
                        {
                            // A result column named like a body column's table column is stored
                            // under that grid column's name as text. For example, a result column
                            // that is the table column of the Barcode grid column fills Barcode.
                            // An unmatched column keeps its own name and raw value.
                            var mapCol = bfd.bodyColsList.Where(x => x.TableColumnName.Equals(dc.ColumnName)).ToArray();
                            if (mapCol != null && mapCol.Count() > 0)
                            {
                                string value = dt.Rows[i][dc].ToString();
                                bodyData.AssignKeyValue(mapCol[0].ColumnName, value);
                            }
                            else
                            {
                                bodyData.AssignKeyValue(dc.ColumnName, dt.Rows[i][dc]);
                            }
                        }
                    }
                    _dexph.AddItemsToSource(bfd, bodyData);
                }
            }
        }
        #region Configuration implementation Below
        //Sending default data to the developer mode.  Configuration implementation - Developer can see the properties through this method in the widow.
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            // Returns the panel's design defaults without the role's saved screen settings.
            // Developer mode sees them through this method.
            return new CYRARELSearchPanelDesign(this).GetSearchPanelCols();
        }

        //Restoring configured property to default property
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            // Restoring gives the design defaults with the default 700 by 1200 window size filled
            // in. The constructor sizes the window the same way.
            FTransFeaturesData configdata = new CYRARELSearchPanelDesign(this).GetSearchPanelCols();
            configdata = SetWindowHeightWidth(configdata);
            return configdata;
        }
        #endregion
    }
}
