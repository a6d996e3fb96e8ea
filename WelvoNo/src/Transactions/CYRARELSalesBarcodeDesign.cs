/*
 * Runs a barcode or serial-number picking dialog for one sales line, reading stock for the line's
 * product and bin from the database to fill a header combo and letting the user add picks as rows
 * to an item grid. The constructor builds the column configuration, applies role-based screen
 * settings, lays out the grid, loads the combo and any barcodes already on the line, and then
 * shows the window. Add, Enter-key and Delete handlers keep the grid, the combo's remaining
 * choices and the item-count label in step. On OK the grid is checked against the line quantity
 * and joined into the line's Barcode field and the public barcodesList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Data.SqlClient;
using FusilHL = TalleTor.Constants;
using DH = TalleTor.DataModel;
using FE = TalleTor.LandevelEnums;
using FTABS = ZendaVan.BriroRen.Helpers;
using TalleTor.DataModel;
using FToolLib = ZendaVan.LandevelDesigner;
using FControlfac =GarlaRex.Rules;
using FConfigTool = ZendaVan.BriroRen.Tool;
using ExtControl = GarlaRex.ControlFactory;
using Helper = GarlaRex.Helpers;
namespace WelvoNo.Transactions
{
    public class CYRARELSalesBarcodeDesign : FusilBaseTrans, FControlfac.IFSubWindowConfig
    {
        /// <summary>
        /// Layout root handed to the window; header controls and the item grid are placed into it
        /// by the designer.
        /// </summary>
        ExtControl.CustomGrid mainGrid;
        FusilTransDesigner _dh;
        FControlfac.FTransDynamicData _rowData;
        /// <summary>
        /// Label for the NoOfItems header column; it stays null when that column has no label
        /// element, and every refresh of the count checks for that.
        /// </summary>
        ExtControl.FCustomLabel serialNolbl = null;
        public ExtControl.FICustomWindow cwin;
        /// <summary>
        /// Filled only when OK succeeds, so callers can read the chosen barcodes after the dialog
        /// closes.
        /// </summary>
        public List<PrivoLia.CommonMstData> barcodesList;
        /// <summary>
        /// Barcodes still offered in the header combo: entries leave it when added as rows and come
        /// back when rows are deleted.
        /// </summary>
        List<PrivoLia.CommonMstData> combobarcodeslist;
        string _qtyName;
        long _productId;
        long _binId;
        List<PrivoLia.CommonMstData> _existedBarcodesList;
        Helper.FIDevExpHelper _dexph = new Helper.FIDevExpHelper();

        /// <summary>
        /// Mode flag read from the line's IsSerialNo column: 1 or 4 allow rows up to the line
        /// quantity, 6 or 13 allow exactly one row, and other values skip the count rules.
        /// </summary>
        int _isSerialNoProduct = 0;
        /// <summary>
        /// Order matters here: the config must exist before the designer and grid are built, and
        /// the grid body must exist before the combo is filled, existing rows are loaded or the
        /// label is counted. The window is created and shown only at the end, after every handler
        /// is attached.
        /// </summary>
        public CYRARELSalesBarcodeDesign(FControlfac.FTransDynamicData rowData, long productId, List<PrivoLia.CommonMstData> existedBarcodesList, long binId, string qtyName) {
            _rowData = rowData;
            _isSerialNoProduct = _rowData.GetIntTValue(FE.FCols.IsSerialNo.ToString());
            _productId = productId;
            _qtyName = qtyName;
            _existedBarcodesList = existedBarcodesList;
            _binId = binId;
            _configData = GetSystemDefinedColumns();
            // Overlays saved per-role screen settings for this sub-window on top of the built-in
            // columns, so the Barcode, Add and NoOfItems header fields may carry changed
            // properties.
            _configData = new FToolLib.FApplyScreenConfigHelper().ApplyConfiguration((int)FE.FOtherTabs.TransBarcodeDesign, TalleTor.Constants.LoginUserSession._userRoleId, _configData);
            _dh = new FusilTransDesigner(this);
            barcodesList = new List<PrivoLia.CommonMstData>();
            MainGridProcess();
            var headerDefinationfield = (_configData._headerData).GetValue(FE.FCols.Barcode.ToString());
            combobarcodeslist = AssignBarcodeComboValues(productId, existedBarcodesList, binId);
            new Helper.FIComboBoxEvents().AssignBarcodesListToComboBox(headerDefinationfield, combobarcodeslist, this);
            GetExistingData(rowData);
            // Looks up the count label by column name; when that column is absent the count is
            // never shown.
            var temp = _configData.HeaderColsList.Where(x => x.ColumnName.Equals("NoOfItems")).ToList();
            if (temp != null && temp.Count() > 0) { 
                if(temp[0].Element != null && temp[0].Element is ExtControl.FCustomLabel)
                {
                    serialNolbl = temp[0].Element as ExtControl.FCustomLabel;
                    if (serialNolbl != null)
                        GetNoOfItemsQty(serialNolbl);
                }
            }
            cwin = new ExtControl.FICustomWindow(mainGrid, "Ok", "Close", "Barcodes", false, this);
            // Width and height fall back to defaults only when the applied configuration left them
            // at zero.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            cwin.Loaded += cwin_Loaded;
            cwin._ButtonOkClickEvent += btnOk_Click;
            cwin.ShowDialog();
        }
        /// <summary>
        /// Three rows: two auto-sized rows for the header area and a star row that takes the
        /// remaining height for the item grid. The designer may return a new grid for the body, so
        /// the field is reassigned.
        /// </summary>
        private void MainGridProcess() {
            mainGrid = new ExtControl.CustomGrid();
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions[0].Height = new GridLength(5, GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new GridLength(45, GridUnitType.Auto);
            mainGrid.RowDefinitions[2].Height = new GridLength(50, GridUnitType.Star);
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }
        private void cwin_Loaded(object sender, RoutedEventArgs e) {
            new ZendaVan.BriroRen.TransHelper.FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
        }
        /// <summary>
        /// Reads the barcodes held in stock for this product in this bin and returns those whose Id
        /// is not in existedBarcodesList. The casts expect BarcodeId to come back as a 64-bit
        /// integer and Barcode as text. For example, stock ids 10, 11 and 12 with 11 already listed
        /// give a combo of 10 and 12. An empty or null result gives an empty list.
        /// </summary>
        private List<PrivoLia.CommonMstData> AssignBarcodeComboValues(long productId, List<PrivoLia.CommonMstData> existedBarcodesList, long binId) {
            List<PrivoLia.CommonMstData> list = new List<PrivoLia.CommonMstData>();
            string strQry = "select * from dbo." + ZendaVan.BriroRen.Helpers.FTables.BarcodeStock.ToString() + " a Join dbo.FBarcodeMst b on a.BarcodeId = b.BarcodeId " +
                    " Where b.ProductId = " + productId.ToString() + " and a.BinId = " + binId.ToString();
            var data = new TalleTor.Helpers.GetDataBaseResultHelper().GetDataTableByQuery(strQry);
            if (data != null && data.Rows.Count > 0) {
                for (int i = 0; i < data.Rows.Count; i++) {
                    PrivoLia.CommonMstData temp = new PrivoLia.CommonMstData();
                    temp.Id = (long)data.Rows[i]["BarcodeId"];
                    temp.Name = (string)data.Rows[i]["Barcode"];
                    var existedBarcodes = existedBarcodesList.Where(x => x.Id.Equals(temp.Id)).ToList();
                    if (existedBarcodes != null && existedBarcodes.Count() == 0)
                        list.Add(temp);
                }
            }
            return list;
        }
        /// <summary>
        /// Only zero counts as unset; e.g. a saved height of 0 and width of 640 become 400 by 640.
        /// </summary>
        private FControlfac.FTransFeaturesData SetWindowHeightWidth(FControlfac.FTransFeaturesData configdata) {
            if (configdata.WindowHeight == 0) {
                configdata.WindowHeight = 400;
            }
            if (configdata.WindowWidth == 0)
            {
                configdata.WindowWidth = 500;
            }
            return configdata;
        }
        /// <summary>
        /// The window closes only when validation passes; otherwise it stays open after the warning
        /// so the user can add more rows.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e) {
            if (OKCLickValidation()) {
                cwin.OKClicked = true;

                AssignBarcodesToNarration();
                cwin.Close();
            }
        }
        /// <summary>
        /// Joins the Name of each grid row's Barcode in grid order, with commas between, and writes
        /// the result into the line's Barcode column. For rows A, B and C the text is "A,B,C"; with
        /// no rows it is an empty string. Each row's value is also appended to barcodesList without
        /// clearing it first.
        /// </summary>
        public void AssignBarcodesToNarration() {
            string tempBarcodesssstr = string.Empty;
            var bfdTemp = new FusilDesignerHelper().GetBFD(FTABS.FTabs.ItemDetails.ToString(), _configData);
            var tempDict1 = _dexph.GetBodyDataSource(bfdTemp).ToList();
            for (int i = 0; i < tempDict1.Count(); i++) {
                if (i == tempDict1.Count() - 1) {
                    tempBarcodesssstr += tempDict1[i].GetCMDTValue(FE.FCols.Barcode.ToString()).Name;
                    barcodesList.Add(tempDict1[i].GetCMDTValue(FE.FCols .Barcode.ToString()));

                }
                else {
                    tempBarcodesssstr = tempBarcodesssstr + tempDict1[i].GetCMDTValue(FE.FCols.Barcode.ToString()).Name + ",";
                    barcodesList.Add(tempDict1[i].GetCMDTValue(FE.FCols.Barcode.ToString()));
                }
            }

            _rowData.AssignKeyValue(FE.FCols.Barcode.ToString(), tempBarcodesssstr);
        }
        /// <summary>
        /// When the line's PendingID equals the numeric value of SerialNumberPending, every count
        /// check is skipped and OK is allowed. Otherwise modes 1 and 4 need at least as many rows
        /// as the quantity (quantity 3 with 2 rows warns and returns false), and modes 6 and 13
        /// need exactly one row. Any other mode passes.
        /// </summary>
        private bool OKCLickValidation() {
            var bfd = new FusilDesignerHelper().GetBFD(FTABS.FTabs.ItemDetails.ToString(), _configData);
            int rowCount = _dexph.GetRowsCountOfBody(bfd);
            if (!_rowData.GetStringTValue(TalleTor.LandevelEnums.FCols.PendingID.ToString()).Equals(Convert.ToInt64(TalleTor.LandevelEnums.PendingType.SerialNumberPending).ToString())) {
                if (_isSerialNoProduct.Equals(1) || _isSerialNoProduct.Equals(4)) {
                    if (rowCount < _rowData.GetDecimalTValue(_qtyName)) {
                        new ExtControl.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Add Remaining Serail No's of Qty.").ShowDialog();
                        return false;
                    }
                    else {
                        return true;
                    }
                }
                else if (_isSerialNoProduct.Equals(6) || _isSerialNoProduct.Equals(13)) {
                    if (rowCount == 1) {
                        return true;
                    }
                    else {
                        new ExtControl.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Add Remaining Serail No's of Qty.").ShowDialog();
                        return false;
                    }
                }
                return true;
            }
            else return true;

        }
        /// <summary>
        /// Rebuilds grid rows from the barcodes already stored on the line. Each row starts from
        /// the body's default dictionary and gets only its Barcode value set.
        /// </summary>
        private void GetExistingData(FControlfac.FTransDynamicData rowData) {
            List<PrivoLia.CommonMstData> commonMstDatas = _dexph.GetBarcodeList(rowData);
            if (commonMstDatas.Count() > 0) {
                var bfd1 = new FusilDesignerHelper().GetBFD(FTABS.FTabs.ItemDetails.ToString(), _configData);
                for (int i = 0; i < commonMstDatas.Count(); i++) {
                    var tempDict1 = new Helper.FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd1));
                    FControlfac.FTransDynamicData fTransDynamicData = new FControlfac.FTransDynamicData(tempDict1);
                    fTransDynamicData.AssignKeyValue(FE.FCols.Barcode.ToString(), commonMstDatas[i]);
                    _dexph.AddItemsToSource(bfd1, fTransDynamicData);
                }
            }
        }
        /// <summary>
        /// Shows the required count against the rows entered. The quantity text loses its last
        /// three characters when it ends in "00", so a value printing as 3.00 is shown as 3, while
        /// 2.50 stays unchanged. Modes 6 and 13 always show a target of 1, and other modes leave
        /// the label as it is.
        /// </summary>
        public void GetNoOfItemsQty(ExtControl.FCustomLabel lbl) {
            var bfd = new FusilDesignerHelper().GetBFD(FTABS.FTabs.ItemDetails.ToString(), _configData);
            string noofitems = _rowData.GetDecimalTValue(_qtyName).ToString();
            if (noofitems.EndsWith("00")) {
                noofitems = noofitems.Remove(noofitems.Length - 3);
            }
            int totalnofItem = _dexph.GetRowsCountOfBody(bfd);
            if (_isSerialNoProduct.Equals(1) || _isSerialNoProduct.Equals(4)) {
                lbl.Text = " No of Items " + noofitems + " of " + totalnofItem.ToString();
                serialNolbl.FontWeight = FontWeights.Bold;
            }
            else if (_isSerialNoProduct.Equals(6) || _isSerialNoProduct.Equals(13)) {
                lbl.Text = " No of Items " + 1.ToString() + " of " + totalnofItem.ToString();
                serialNolbl.FontWeight = FontWeights.Bold;
            }
        }
        /// <summary>
        /// Builds the built-in layout: one header area holding the barcode combo, the Add button
        /// and the count label, and one body tab keyed by ItemDetails with a single read-only
        /// Barcode column. Every other method finds the grid through that ItemDetails key. Each
        /// column's position is the list count at the time it is added, so the order of the Add
        /// calls sets the column order.
        /// </summary>
        public FControlfac.FTransFeaturesData GetSystemDefinedColumns() {
            FControlfac.FTransFeaturesData _configData = new FControlfac.FTransFeaturesData(0);
            _configData.DefaultVS = "SO";
            #region Initializing rows and cloumns
            var hfd1 = new FControlfac.HFD(1);
            hfd1.MaxHeaderHeight = 200;
            hfd1.address = "H1";

            hfd1.RowDefinitions = 0;
            hfd1.ColumnDefinitions = 0;

            hfd1.GridLength = 100;
            #endregion
            #region Header Columns
            _configData.HeaderColsList.Add(new RGFBBarcodes(_configData.HeaderColsList.Count(), hfd1.address).colData);
            _configData.HeaderColsList.Add(new CYRARELAdd(_configData.HeaderColsList.Count(), hfd1.address).colData);
            _configData .HeaderColsList.Add(new CYRARELNoOfItems(_configData.HeaderColsList.Count(), hfd1.address).colData);
            #endregion
            #region Hfd list adding
            _configData.HfdList.Add(hfd1);
            #endregion
            var bfd3 = new FControlfac.BFD(1);
            bfd3.TabName = "General";
            bfd3.address = FTABS.FTabs.ItemDetails.ToString();
            // Suppresses the default blank row, so the row count equals the number of barcodes
            // added.
            bfd3.DontRequiredDefaultRow = 1;
            // Gives the grid a Delete context item whose handling is in MenuItemClick.
            var menu = new ExtControl.CustomMenuItem(this, "Delete");
            menu.address = bfd3.address;
            bfd3._menuItemsList = new ExtControl.CustomMenuItem[] { menu };

            #region Body columns
            bfd3.bodyColsList.Add(new CYRARELStrBBarcode(bfd3.bodyColsList.Count(), bfd3.address).colData);
            #endregion
            _configData.BfdList.Add(bfd3);
            return _configData;
        }
        /// <summary>
        /// Only an Add button click gets extra handling here; the base handler runs for every call,
        /// including ones with no column data.
        /// </summary>
        public override int ButtonProcess(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData, FControlfac.FTransDynamicData rowData) {
            if (columnData != null) {
                Button btn = sender as Button;
                if (btn != null) {
                    switch (columnData.ColumnName) {
                        case "Add":
                            AddButtonClickProcess();
                            break;
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, rowData);
        }
        /// <summary>
        /// Nothing is added unless a barcode is selected in the header combo.
        /// </summary>
        private void AddButtonClickProcess() {
            if(Validation())
                BarcodeAddingProcess(_rowData.GetIntTValue(TalleTor.LandevelEnums.FCols.IsSerialNo.ToString()));
        }
        /// <summary>
        /// Type 1 and every other type take the same path through AddSerialNoProducts. The returned
        /// value is not used by the caller.
        /// </summary>
        private bool BarcodeAddingProcess(int barcodeType) {
            var bfd = new FusilDesignerHelper().GetBFD(FTABS.FTabs.ItemDetails.ToString(), _configData);
            switch (barcodeType) {
                case 1:
                    AddSerialNoProducts(bfd);
                    break;
                default:
                    AddSerialNoProducts(bfd);
                    break;
            }
            return false;
        }
        /// <summary>
        /// When the count rule still allows a row, the selected barcode is added and the label is
        /// refreshed. Otherwise the user is warned, focus returns to the combo and the header
        /// selection is cleared.
        /// </summary>
        private void AddSerialNoProducts(FControlfac.BFD bfd) {
            if (AddDataToBodyValidation(bfd)) {
                SerialNoAddedToDataGrid(bfd);
                if (serialNolbl != null)
                    GetNoOfItemsQty(serialNolbl);
            }
            else {
                new ExtControl.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "All Barcodes Added").ShowDialog();
                GetSerialNoFocus();
                _configData._headerData.AssignKeyValue(FE.FCols.Barcode.ToString(), null);
            }
        }
        /// <summary>
        /// Modes 1 and 4 allow a new row while rows are fewer than the line quantity (quantity 2
        /// with 1 row allows one more). Modes 6 and 13 allow one only while the grid is empty.
        /// Every other mode blocks adding.
        /// </summary>
        private bool AddDataToBodyValidation(FControlfac.BFD bfd) {
            int rowCount = _dexph.GetRowsCountOfBody(bfd);
            if (_isSerialNoProduct.Equals(1) || _isSerialNoProduct.Equals(4)) {
                if (rowCount < _rowData.GetDecimalTValue(_qtyName)) {
                    return true;
                }
            }
            else if (_isSerialNoProduct.Equals(6) || _isSerialNoProduct.Equals(13)) {
                if (rowCount < 1) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A selected barcode is recognised by an Id above zero; a zero or negative Id triggers the
        /// warning.
        /// </summary>
        private bool Validation() {
            if(_configData._headerData.GetCMDTValue(FE.FCols.Barcode.ToString()).Id > 0) {
                return true;
            }
            else {
                new ExtControl.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Serial Number should not be Empty.").ShowDialog();
                GetSerialNoFocus();
                return false;
            }
        }
        /// <summary>
        /// Compares Ids so the same barcode cannot be added twice. A new row is created from the
        /// body's default dictionary, and its barcode is removed from the combo list. List.Remove
        /// relies on the type's equality, so the entry goes only if it matches an object held in
        /// combobarcodeslist.
        /// </summary>
        public void SerialNoAddedToDataGrid(FControlfac.BFD bfd) {
            var tempDictList = _dexph.GetBodyDataSource(bfd).ToList();
            if (tempDictList != null) {
                var barcodes = tempDictList.Where(x => x.GetCMDTValue(FE.FCols.Barcode.ToString()).Id.Equals(_configData._headerData.GetCMDTValue(FE.FCols.Barcode.ToString()).Id)).ToArray();
                if (barcodes != null && barcodes.Count() == 0) {
                    var tempDict1 = new Helper.FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd));
                    FControlfac.FTransDynamicData fTransDynamicData = new FControlfac.FTransDynamicData(tempDict1);
                    fTransDynamicData.AssignKeyValue(FE.FCols.Barcode.ToString(), _configData._headerData.GetCMDTValue(FE.FCols.Barcode.ToString()));
                    _dexph.AddItemsToSource(bfd, fTransDynamicData);
                    combobarcodeslist.Remove(fTransDynamicData.GetCMDTValue(TalleTor.LandevelEnums.FCols.Barcode.ToString()));
                    GetSerialNoFocus();
                }
                else {
                    new ExtControl.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Barcode Already Exists").ShowDialog();
                    GetSerialNoFocus();
                }
            }
        }
        /// <summary>
        /// Passes the current combo list along with the focus request, so the control works from
        /// the remaining choices.
        /// </summary>
        private void GetSerialNoFocus() {
            var headerDefinationfield = (_configData._headerData).GetValue(FE.FCols.Barcode.ToString());
            new Helper.FIComboBoxEvents().FocusToComboBox(headerDefinationfield, combobarcodeslist);
        }
        #region For Series
        /// <summary>
        /// Enter in the header follows the same path as the Add button.
        /// </summary>
        public override int ForLocalSelfEventsProcess(object sender, object colData) {
            AddButtonClickProcess();
            return 0;
        }
        #endregion
        /// <summary>
        /// After the designer deletes the row, the count is refreshed and the removed barcode goes
        /// back into the combo list so it can be picked again. Always returns null.
        /// </summary>
        public override GarlaRex.Rules.FTransDynamicData MenuItemClick(object sender) {
            if (sender != null) {
                ExtControl.CustomMenuItem menu = sender as ExtControl.CustomMenuItem;
                if (menu != null) {

                    if (menu.Header.Equals("Delete")) {
                        var dataobj = _dh.RowDeleteProcess(menu, _configData, this);
                        if(serialNolbl!=null)
                            GetNoOfItemsQty(serialNolbl);
                        if(dataobj!= null) { 
                            combobarcodeslist.Add(dataobj.GetCMDTValue(FE.FCols.Barcode.ToString()));
                        }
                        GetSerialNoFocus();
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// When the configuration tool reports a saved change, the window is closed and a new
        /// instance is built with the same inputs. Its configuration, window and chosen barcodes
        /// are then copied back into this instance.
        /// </summary>
        public void GetConfigData(object sender) {
            if (new FConfigTool.FConfigHelper().AssignSubWindowConfiguration(FE.FOtherTabs.TransBarcodeDesign, _configData, this)) {
                cwin.Close();
                CYRARELSalesBarcodeDesign reopened = new CYRARELSalesBarcodeDesign(_rowData, _productId, _existedBarcodesList, _binId, _qtyName);
                this._configData = reopened._configData;
                this.cwin = reopened.cwin;
                this.barcodesList = reopened.barcodesList;
            }
        }
        /// <summary>
        /// Offers the configuration tool the built-in columns without role settings applied.
        /// </summary>
        public override GarlaRex.Rules.FTransFeaturesData GetTransConfigBtnClick(object sender) {
            var tempConfigData = GetSystemDefinedColumns();
            return tempConfigData;
        }

        /// <summary>
        /// Restoring also fills in the default window size, because the built-in config leaves
        /// height and width at zero.
        /// </summary>
        public override GarlaRex.Rules.FTransFeaturesData GetTransConfigRestoreClick(object sender) {
            var tempConfigData = GetSystemDefinedColumns();
            tempConfigData = SetWindowHeightWidth(tempConfigData);
            return tempConfigData;
        }
        /// <summary>
        /// Read-only grid column that shows each added barcode value.
        /// </summary>
        public struct CYRARELStrBBarcode {
            public TransColumnPropertiesData colData;
            public CYRARELStrBBarcode(int position, string address) {
                colData = new TransColumnPropertiesData() {
                    ColumnName = FE.FCols.Barcode.ToString(),
                    DataType = FE.FDataTypes.cmdt_BARCODE.ToString(),
                    Position = position,
                    Address = address,
                    Width = 150,
                    IsReadOnly = true,
                };
            }
        }
        /// <summary>
        /// Header combo column for choosing from the stock barcodes; Enter is disabled on it.
        /// </summary>
        public struct RGFBBarcodes {
            public TransColumnPropertiesData colData;
            public RGFBBarcodes(int position, string address) {
                colData = new TransColumnPropertiesData() {
                    ColumnName = FE.FCols.Barcode.ToString(),
                    DataType = FE.FDataTypes.cmdt_RGFBARCODES.ToString(),
                    DisableEnterKey = true,
                    Width = 250,
                    Position = position,
                    Address = address
                };
            }
        }
        /// <summary>
        /// Text-typed Barcode column captioned "Serial No", with Enter disabled.
        /// </summary>
        public struct CYRARELStrBarcodes {
            public TransColumnPropertiesData colData;
            public CYRARELStrBarcodes(int position, string address) {
                colData = new TransColumnPropertiesData() {
                    ColumnName = FE.FCols.Barcode.ToString(),
                    DataType = FE.FDataTypes.str_BARCODE.ToString(),
                    DisableEnterKey = true,
                    Caption = "Serial No",
                    Width = 250,
                    Position = position, Address = address
                };
            }
        }
    }
}
