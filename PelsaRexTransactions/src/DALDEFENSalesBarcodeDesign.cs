/*
 * Runs a modal pop-up where the user picks serial-number barcodes for one transaction row and
 * writes the result back to that row. The constructor builds the column layout, applies the saved
 * screen configuration for the user's role, and fills the barcode combo from the database, leaving
 * out barcodes passed in as already used. Rows already on the transaction row are loaded, and the
 * window is then shown with ShowDialog, so the constructor returns only after it closes. Add,
 * Delete and OK keep the grid, the selectable combo list and the "No of Items" label in step. On
 * OK the chosen barcodes become a comma-separated text on the row and fill the public
 * barcodesList.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using PelsaRex;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PelsaRex.Transactions
{
    /// <summary>
    /// Works as a landevel transaction screen and as a sub-window whose configuration can be
    /// edited, saved and reloaded through GetConfigData.
    /// </summary>
    public class DALDEFENSalesBarcodeDesign : LandevelBaseTrans, IFSubWindowConfig
    {
        CustomGrid mainGrid;
        LandevelTransDesigner _dh;
        FTransDynamicData _rowData;
        FCustomLabel serialNolbl;
        public FICustomWindow cwin;
        /// <summary>
        /// Result list read by the caller after the dialog closes; filled only by
        /// AssignBarcodesToNarration.
        /// </summary>
        public List<CommonMstData> barcodesList;
        /// <summary>
        /// Current combo source: shrinks when a barcode is added to the grid and grows again when a
        /// row is deleted.
        /// </summary>
        List<CommonMstData> combobarcodeslist;
        /// <summary>
        /// Key into _rowData whose decimal value is the number of barcodes required.
        /// </summary>
        string _qtyName;
        long _productId = 0;
        long _binId = 0;
        bool _isHeaderVisible = false;
        /// <summary>
        /// Barcodes passed in as already used; AssignBarcodeComboValues leaves their Ids out of the
        /// combo.
        /// </summary>
        List<CommonMstData> _existedBarcodesList=new List<CommonMstData>();

        FIDevExpHelper _dexph;
        public DALDEFENSalesBarcodeDesign(FTransDynamicData rowData, long productId,List<CommonMstData> existedBarcodesList,long binId, string qtyName, bool isHeaderVisible)
        {
            _rowData = rowData;
            _productId = productId;
            _qtyName = qtyName;
            _existedBarcodesList = existedBarcodesList;
            _binId = binId;
            _isHeaderVisible = isHeaderVisible;
            // The built-in layout comes first so the role-specific configuration can be applied on
            // top of it.
            _configData = GetSystemDefinedColumns(isHeaderVisible);

            _configData = (new FApplyScreenConfigHelper()).ApplyConfiguration(Convert.ToInt32(FOtherTabs.DALDEFENBarcodesWindow), LoginUserSession._userRoleId,_configData);

            _dh = new LandevelTransDesigner(this);

            barcodesList = new List<CommonMstData>();

            // The grid must be designed before the combo is filled and the label is looked up,
            // since those elements are created by the header design.
            MainGridProcess();
          
            FTransValuesData comboBoxData = _configData._headerData.GetValue(FCols.Barcodes.ToString());
            combobarcodeslist=AssignBarcodeComboValues(productId,existedBarcodesList,binId);
             (new FIComboBoxEvents()).AssignBarcodesListToComboBox(comboBoxData, combobarcodeslist, this);

            // Loads barcodes already stored on the row into the grid before the count label is
            // first drawn, so the label shows the current count.
            GetExistingData(rowData);

            List<TransColumnPropertiesData> barcodeQtyCols = _configData.HeaderColsList.Where(x => x.ColumnName.Equals(FCols.NoOfItems.ToString())).ToList();
            // The NoOfItems column is always added by GetSystemDefinedColumns, but its element is
            // used only when it is an FCustomLabel.
            if (barcodeQtyCols != null && barcodeQtyCols.Count() > 0)
            {
                if (barcodeQtyCols[0].Element != null && barcodeQtyCols[0].Element is FCustomLabel)
                {
                    serialNolbl = barcodeQtyCols[0].Element as FCustomLabel;
                    if (serialNolbl != null)
                        GetNoOfItemsQty(serialNolbl);
                }
            }

            cwin = new FICustomWindow(mainGrid, "Ok", "Close", "Products DALDEFEN", false, this);

            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            cwin.Loaded += new RoutedEventHandler(cwin_Loaded);
            cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(btnOk_Click);
            // Blocks until the window closes; the caller can read barcodesList once the
            // constructor returns.
            cwin.ShowDialog();

        }

        void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            (new FControlsFocusHelper()).ScreenOpenFirstControlGotFocus(_configData);
            
        }
        /// <summary>
        /// Fills in defaults only for unset sizes: a height of 0 becomes 400 and a width of 0
        /// becomes 500, while saved nonzero sizes stay as they are.
        /// </summary>
        FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 400;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 500;

            return configdata;
        }
        /// <summary>
        /// Reads every barcode-transaction row joined to its barcode master for this product and
        /// bin, and keeps only those whose BarcodeId is not in existedBarcodesList. For example,
        /// rows with Ids 7, 8 and 9 and an existing list holding Id 8 give a combo of 7 and 9.
        /// Returns an empty list when the query gives no rows.
        /// </summary>
        List<CommonMstData> AssignBarcodeComboValues(long productId,List<CommonMstData> existedBarcodesList, long binId)
        {
            List<CommonMstData> comboLst = new List<CommonMstData>();
            string sqlQuery = "select * from dbo." + FTables.T_FBarcodeTrans.ToString() + " a Join dbo.FBarcodeMst b on a.BarcodeId = b.BarcodeId ";
            sqlQuery = sqlQuery + " Where b.ProductId = " + productId.ToString() + " and a.BinId = " + binId.ToString();
            DataTable dt = (new GetDataBaseResultHelper()).GetDataTableByQuery(sqlQuery);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    CommonMstData cmb = new CommonMstData();
                    cmb.Id =(long) dt.Rows[i]["BarcodeId"];

                    cmb.Name = (string)dt.Rows[i]["Barcode"];

                    List<CommonMstData> exists = existedBarcodesList.Where(x => x.Id.Equals(cmb.Id)).ToList();

                    if (exists != null && exists.Count() == 0)
                        comboLst.Add(cmb);
                }
            }
            return comboLst;
        }


        /// <summary>
        /// The dialog closes only when validation passes; otherwise it stays open so the user can
        /// add the missing barcodes.
        /// </summary>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (OKCLickValidation())
            {
                cwin.OKClicked = true;
                this.AssignBarcodesToNarration();
                cwin.Close();
            }
           
        }
        /// <summary>
        /// Joins the barcode names of all grid rows in grid order, with a comma between them and
        /// none after the last, e.g. "A,B,C". Each barcode is also appended to barcodesList, and
        /// the joined text is stored under the Barcodes key of the caller's row.
        /// </summary>
        public void AssignBarcodesToNarration()
        {
            string narration = string.Empty;
            BFD _bfd = (new LandevelDesignerHelper()).GetBFD(FTabs.DALDEFENProducts.ToString(), _configData);
            List<FTransDynamicData> rowsList = _dexph.GetBodyDataSource(_bfd).ToList();
            for (int i = 0; i < rowsList.Count(); i++)
            {
                if (i == rowsList.Count() - 1)
                {
                    narration += rowsList[i].GetCMDTValue(FCols.Barcodes.ToString()).Name;
                    barcodesList.Add(rowsList[i].GetCMDTValue(FCols.Barcodes.ToString()));
                }
                else
                {
                    narration = narration + rowsList[i].GetCMDTValue(FCols.Barcodes.ToString()).Name + ",";
                    barcodesList.Add(rowsList[i].GetCMDTValue(FCols.Barcodes.ToString()));
                }  
            }
            _rowData.AssignKeyValue(FCols.Barcodes.ToString(), narration);
        }

        /// <summary>
        /// Blocks OK while the grid has fewer rows than the required quantity, e.g. quantity 4 with
        /// 3 rows shows a message and returns false. A row whose ProductTypeId equals the
        /// AppleIPhone pending type skips this check.
        /// </summary>
        bool OKCLickValidation()
        {
            BFD _bfd = (new LandevelDesignerHelper()).GetBFD(FTabs.DALDEFENProducts.ToString(), _configData);

            if (!_rowData.GetStringTValue(FCols.ProductTypeId.ToString()).Equals(Convert.ToInt64(PendingType.AppleIPhone).ToString()))
            {
                if (_dexph.GetRowsCountOfBody(_bfd) < _rowData.GetDecimalTValue(_qtyName))
                {

                    CustomMessageBox cmb = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Info, "Add Remaining Serail No's of Qty.");
                    cmb.ShowDialog();

                    return false;
                }
            }
            else
                return true;
            return true;
        }

        /// <summary>
        /// Adds one grid row per barcode already held on the row, each starting from the body's
        /// default values.
        /// </summary>
        void GetExistingData(FTransDynamicData rowData)
        {
            List<CommonMstData> idList = _dexph.GetBarcodeList(rowData);
            if (idList.Count() > 0)
            {
                BFD _bfd = (new LandevelDesignerHelper()).GetBFD(FTabs.DALDEFENProducts.ToString(), _configData);

                for (int i = 0; i < idList.Count(); i++)
                {
                    FTransDynamicData data = new FTransDynamicData((new FV2DesignerHelper()).GetDefaultDictionary(_dexph.GetBodyDict(_bfd)));
                    data.AssignKeyValue(FCols.Barcodes.ToString(), idList[i]);

                    _dexph.AddItemsToSource(_bfd, data);
                }
            }
        }


        /// <summary>
        /// Shows the required quantity against the current grid row count, e.g. " No of Items 3 of
        /// 2". When the decimal text ends in "00", its last three characters are removed, so "3.00"
        /// is shown as "3".
        /// </summary>
        public void GetNoOfItemsQty(FCustomLabel lbl)
        {
            BFD _bfd = (new LandevelDesignerHelper()).GetBFD(FTabs.DALDEFENProducts.ToString(), _configData);
            string decVal = _rowData.GetDecimalTValue(_qtyName).ToString();
            if (decVal.EndsWith("00"))
            {
                decVal = decVal.Remove(decVal.Length - 3);
            }
            lbl.Text = " No of Items " + decVal + " of " + _dexph.GetRowsCountOfBody(_bfd);
           
            serialNolbl.FontWeight = FontWeights.Bold;
        }

        #region Screen Design

        /// <summary>
        /// Three rows: header, a second auto row, then the body, which takes the remaining height.
        /// In WPF the numbers given with Auto do not affect sizing.
        /// </summary>
        void MainGridProcess()
        {
            mainGrid = new CustomGrid();


            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());

            mainGrid.RowDefinitions[0].Height = new GridLength(5, GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new GridLength(45, GridUnitType.Auto);
            mainGrid.RowDefinitions[2].Height = new GridLength(50, GridUnitType.Star);

            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }


        /// <summary>
        /// Builds the built-in layout. The barcode combo and Add button are part of the header only
        /// when isHeaderVisible is true, while the NoOfItems label is always added. The body is a
        /// single tab with one barcode column and a Delete menu item. Each column gets the current
        /// list count as its index, so the order of adds sets the column order.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(bool isHeaderVisible)
        {
            FTransFeaturesData _configData = new FTransFeaturesData();
            _configData.LoadWindowConfig = (int)TransWindowOptions.PopUpWindow;
            _configData.DefaultVS = "SO";
            HFD _hfc = new HFD();

            _hfc.MaxHeaderHeight = 200;
            _hfc.address = FTransHeaders.H1.ToString();
            _hfc.RowDefinitions = 0;
            _hfc.ColumnDefinitions = 0;
            _hfc.GridLength = 100;

            if (isHeaderVisible)
            {
                _configData.HeaderColsList.Add((new EHABBarcodes(_configData.HeaderColsList.Count(), _hfc.address)).colData);
                _configData.HeaderColsList.Add((new DALDEFENAdd(_configData.HeaderColsList.Count(), _hfc.address)).colData);
            }
            _configData.HeaderColsList.Add((new DALDEFENNoOfItems(_configData.HeaderColsList.Count(), _hfc.address)).colData);


            _configData.HfdList.Add(_hfc);

            BFD _bfc = new BFD();
            _bfc.TabName = "General";
            _bfc.address = FTabs.DALDEFENProducts.ToString();
            _bfc.DontRequiredDefaultRow = 1;
            CustomMenuItem rowDeleteMenuItem = new CustomMenuItem(this, "Delete");
            rowDeleteMenuItem.address = _bfc.address;
            _bfc._menuItemsList = new CustomMenuItem[1];
            _bfc._menuItemsList[0] = rowDeleteMenuItem;

            _bfc.bodyColsList.Add((new DALDEFENStrBBarcode(_bfc.bodyColsList.Count(), _bfc.address)).colData);

            _configData.BfdList.Add(_bfc);

            return _configData;
        }

        #endregion

        /// <summary>
        /// Only an "Add" button click is handled here; every call is also passed on to the base
        /// class.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                Button btn = sender as Button;

                if (btn != null)
                {
                    switch (columnData.ColumnName)
                    {
                        case "Add":
                            AddButtonClickProcess();
                            break;
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, rowData);

        }

        /// <summary>
        /// Runs only after a barcode is selected in the header combo; the barcode type then picks
        /// the adding path.
        /// </summary>
        void AddButtonClickProcess()
        {
          if (Validation())
            {
                int barcodeType = _rowData.GetIntTValue(FCols.BarcodeType.ToString());
                BarcodeAddingProcess(barcodeType);
            }
        }

        /// <summary>
        /// Both the SERIALNO case and the default case use the serial-number path, and the method
        /// always returns false.
        /// </summary>
        bool BarcodeAddingProcess(int barcodeType)
        {
            BFD _bfd = (new LandevelDesignerHelper()).GetBFD(FTabs.DALDEFENProducts.ToString(), _configData);
            switch (barcodeType)
            {
               

                case (int)Barcodes.SERIALNO:
              
                        AddSerialNoProducts(_bfd);
                    break;

                default:
                    AddSerialNoProducts(_bfd);
                    break;

            }

            return false;
        }

        /// <summary>
        /// Adds while the grid holds fewer rows than the quantity, e.g. quantity 3 with 2 rows adds
        /// a third. Once the quantity is reached, a message is shown and the header combo selection
        /// is cleared.
        /// </summary>
        void AddSerialNoProducts(BFD bfd)
        {
            
                if (_dexph.GetRowsCountOfBody(bfd) < _rowData.GetDecimalTValue(_qtyName))
                {
                    SerialNoAddedToDataGrid(bfd);
                    if (serialNolbl != null)
                        GetNoOfItemsQty(serialNolbl);
                }
                else
                {
                    CustomMessageBox cmb = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Info, "All Barcodes Added");
                    cmb.ShowDialog();
                    GetSerialNoFocus();
                    _configData._headerData.AssignKeyValue(FCols.Barcodes.ToString(), null);
                }
           
        }

        /// <summary>
        /// A selected barcode is required, meaning an Id above zero.
        /// </summary>
        bool Validation()
        {
            if (_configData._headerData.GetCMDTValue(FCols.Barcodes.ToString()).Id > 0)
            {
               
                    return true;
               
            }
            else
            {
                CustomMessageBox cmb = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Info, "Serial Number should not be Empty.");
                cmb.ShowDialog();
                GetSerialNoFocus();
                return false;
            }
        }

        /// <summary>
        /// Rejects a barcode whose Id is already in the grid. Otherwise it adds a row with that
        /// barcode and passes the value to Remove on the combo source, so the combo no longer
        /// offers it.
        /// </summary>
        public void SerialNoAddedToDataGrid(BFD bfd)
        {
            List<FTransDynamicData> rowsCount = (_dexph.GetBodyDataSource(bfd)).ToList();
            if (rowsCount != null)
            {
                // Compares only by Id against the header combo's current selection.
                FTransDynamicData[] serialNoExists = rowsCount.Where(x => x.GetCMDTValue(FCols.Barcodes.ToString()).Id.Equals(_configData._headerData.GetCMDTValue(FCols.Barcodes.ToString()).Id)).ToArray();
                if (serialNoExists != null && serialNoExists.Count() == 0)
                {
                    FTransDynamicData data = new FTransDynamicData((new FV2DesignerHelper()).GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                    data.AssignKeyValue(FCols.Barcodes.ToString(), _configData._headerData.GetCMDTValue(FCols.Barcodes.ToString()));

                    _dexph.AddItemsToSource(bfd, data);

                    combobarcodeslist.Remove(data.GetCMDTValue(FCols.Barcodes.ToString()));

                    GetSerialNoFocus();
                }
                else
                {
                    CustomMessageBox cmb = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Info, "Barcode Already Exists");
                    cmb.ShowDialog();
                    GetSerialNoFocus();
                }

            }

        }
        /// <summary>
        /// Returns focus to the barcode combo with the current list, after every add, rejection or
        /// delete.
        /// </summary>
        void GetSerialNoFocus()
        {
            FTransValuesData comboBoxData = _configData._headerData.GetValue(FCols.Barcodes.ToString());
            (new FIComboBoxEvents()).FocusToComboBox(comboBoxData, combobarcodeslist);
        }

        /// <summary>
        /// Every call runs the add path, whatever the sender or column data.
        /// </summary>
        public override int ForLocalSelfEventsProcess(object sender, object colData)
        {
            AddButtonClickProcess();

            return 0;
        }

        /// <summary>
        /// On Delete, removes the row through the designer, refreshes the count label and puts the
        /// deleted barcode back into the combo list. Always returns null.
        /// </summary>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem cmb = sender as CustomMenuItem;
                if (cmb != null)
                {
                    if (cmb.Header.Equals("Delete"))
                    {
                        FTransDynamicData rowData = _dh.RowDeleteProcess(cmb, _configData, this);

                        if (serialNolbl != null)
                            GetNoOfItemsQty(serialNolbl);

                        // No barcode goes back into the combo when the designer returns no deleted
                        // row.
                        if (rowData != null)
                        {
                            combobarcodeslist.Add(rowData.GetCMDTValue(FCols.Barcodes.ToString()));
                        }

                        GetSerialNoFocus();
                    }
                }
            }
            return null;
        }


        #region Config Window Events

        /// <summary>
        /// After the sub-window configuration is saved, the window is closed and rebuilt with the
        /// same inputs. The new instance shows its own modal dialog, and its configuration, window
        /// and result list are copied onto this instance once that dialog closes.
        /// </summary>
        public void GetConfigData(object sender)
        {
            if ((new FConfigHelper()).AssignSubWindowConfiguration(FOtherTabs.DALDEFENBarcodesWindow, _configData, this))
            {

                cwin.Close();
                DALDEFENSalesBarcodeDesign reopened = new DALDEFENSalesBarcodeDesign(_rowData, _productId, _existedBarcodesList, _binId, _qtyName,_isHeaderVisible);
                this._configData = reopened._configData;
                this.cwin = reopened.cwin;
                this.barcodesList = reopened.barcodesList;
            }
        }

        /// <summary>
        /// Gives the built-in layout without default sizes, for the configuration editor.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            FTransFeaturesData _configData = GetSystemDefinedColumns(_isHeaderVisible);

            return _configData;
        }

        /// <summary>
        /// Restoring gives the built-in layout with the default 400 by 500 size applied.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData _configData = GetSystemDefinedColumns(_isHeaderVisible);
            _configData = SetWindowHeightWidth(_configData);
            return _configData;
        }
        #endregion


    }

}
