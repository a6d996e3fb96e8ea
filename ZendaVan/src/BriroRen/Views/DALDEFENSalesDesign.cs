/*
 * Presents a modal dialog for choosing serial-number barcodes for one transaction row. The
 * constructor builds the layout and fills the header combo with barcodes in current stock for the
 * given product and bin, skipping those in the passed list. It then preloads the grid from the
 * row's "BarcodesList" and blocks in ShowDialog. The Add button or Enter in the combo moves the
 * selected barcode from the combo list into the body grid, up to the row quantity, and the Delete
 * menu item puts it back. OK checks the count, then writes the joined serial names into the row's
 * Barcodes key and copies the entries into barcodesList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using System.Windows.Controls;
using System.Windows;
using ZendaVan.BriroRen.TransHelper;
using System.Xml.Linq;
using TalleTor.DataModel;
using GarlaRex.Helpers;
using System.Windows.Input;
using System.Data.SqlTypes;
using TalleTor.Helpers;
using TalleTor.Constants;
using System.Data;
using ZendaVan.BriroRen.Helpers;
using TalleTor.LandevelEnums;

namespace ZendaVan.BriroRen.Views
{
    public class DALDEFENSalesDesign : IMenuItem, ITransactionControls
    {
        #region Data
        /// <summary>
        /// Column and layout definition from GetSystemDefinedColumns; the helper looks up the
        /// header combo, the label and the body grid by column name in this object.
        /// </summary>
        private TransFeaturesData _configData;
        private CustomGrid mainGrid;
        private DesignerHelper _dh;
        /// <summary>
        /// Values bound to the header controls; its Barcode member holds the combo's current
        /// selection and is cleared to null after each add.
        /// </summary>
        private TransDynamicData _headerData;
        private TransDynamicData _rowData;
        private FCustomLabel serialNolbl;
        public CustomWindow cwin;
        /// <summary>
        /// Filled only when OK succeeds; callers read it after the constructor returns, because
        /// ShowDialog blocks until the window closes.
        /// </summary>
        public List<CommonMstData> barcodesList;
        /// <summary>
        /// Barcodes still offered in the combo; entries are removed as they are added to the grid
        /// and restored on delete.
        /// </summary>
        private List<CommonMstData> combobarcodeslist;
        /// <summary>
        /// Name of the row member holding the quantity, which caps how many serials the grid may
        /// hold.
        /// </summary>
        private string _qtyName;
        #endregion
        public DALDEFENSalesDesign(TransDynamicData rowData, long productId, List<CommonMstData> existedBarcodesList, long binId,string qtyName, bool isHeaderVisible)
        {
            #region local variables
            _rowData = rowData;
            _qtyName = qtyName;
            #endregion
            // The order matters: the config must exist before the grid is built, and
            // MainGridProcess must create the controls before the combo and label can be looked
            // up.
            _configData = GetSystemDefinedColumns(isHeaderVisible);
            _dh = new DesignerHelper(this);
            barcodesList = new List<CommonMstData>();
            MainGridProcess();
            ComboBox cb = GetBarcodeComboBox();
            // Existing barcodes passed in are excluded here, so a serial already used elsewhere is
            // not offered again.
            combobarcodeslist = AssignBarcodeComboValues(productId, existedBarcodesList, binId);
            if (cb != null)
                cb.ItemsSource = combobarcodeslist;
            // Preloading runs before the label is set up, so the "of" count includes rows the
            // transaction row already had.
            GetExistingData(rowData);
            object n = _dh.GetControlByColumnName(_dh.GetHeaderColumnsList(_configData), "NoOfItems");
            if (n != null)
            {
                serialNolbl = n as FCustomLabel;
                if (serialNolbl != null)
                    GetNoOfItemsQty(serialNolbl);
            }

            cwin = new CustomWindow(mainGrid, "Ok", "Close", "Products DALDEFEN", false);
            cwin.Width = 500;
            cwin.Height = 400;
            cwin.Loaded += cwin_Loaded;
            cwin.btnOk.Click += btnOk_Click;
            // Blocks until the dialog closes, so the constructor returns only after the user has
            // finished.
            cwin.ShowDialog();
        }
        
        private void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            FControlsFocusHelper ffh = new FControlsFocusHelper();
            ffh.ScreenOpenFirstControlGotFocus(_configData);
        }
        /// <summary>
        /// Runs a join of current stock and the barcode master for one product and bin, and keeps
        /// each row whose BarcodeId is not in existedBarcodesList. Example: stock barcodes 11, 12
        /// and 13 with 12 already used give a list of 11 and 13. An empty or null result gives an
        /// empty list.
        /// </summary>
        private List<CommonMstData> AssignBarcodeComboValues(long productId,List<CommonMstData> existedBarcodesList,long binId)
        {
            List<CommonMstData> tmpBarcodesList = new List<CommonMstData>();
            string barcodequery = "select * from dbo." + FTables.FCurrentStock.ToString() + " a Join dbo.FBarcodeMst b on a.BarcodeId = b.BarcodeId " + 
                " Where b.ProductId = " + productId.ToString() +" and a.BinId = " + binId.ToString();
            GetDataBaseResultHelper bresult = new GetDataBaseResultHelper();
            DataTable dt = bresult.GetDataTableByQuery(barcodequery);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    CommonMstData barcodeData = new CommonMstData();
                    barcodeData.Id = (long)dt.Rows[i]["BarcodeId"];
                    barcodeData.Name = (string)dt.Rows[i]["Barcode"];
                    List<CommonMstData> duplicateValues = existedBarcodesList.Where(x => x.Id.Equals(barcodeData.Id)).ToList();
                    // ToList never returns null, so in practice this keeps the barcode only when
                    // no duplicate was found.
                    if ((duplicateValues != null && duplicateValues.Count() == 0) || duplicateValues == null)
                        tmpBarcodesList.Add(barcodeData);
                }
            }
            return tmpBarcodesList;
        }

        private ComboBox GetBarcodeComboBox()
        {
            // Searches every header column group for the Barcode control; it is null when the
            // header was built without it.
            object txtbox = this._dh.GetControlByColumnName(_configData.TransHeaderColsList.SelectMany(x => x.headerColsList).ToArray(), FColumnNames.Barcode.ToString());
            if (txtbox != null && txtbox is ComboBox cb)
            {
                // Hooked here so that Enter in the combo acts like the Add button.
                cb.PreviewKeyDown += cb_PreviewKeyDown;
                return cb;
            }
            return null;
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // OKClicked is set only after validation passes; on failure the window stays open.
            if(OKCLickValidation())
            {
                cwin.OKClicked = true;
                AssignBarcodesToNarration();
                cwin.Close();
            }
        }

        /// <summary>
        /// Joins the Name of every grid row's barcode with commas and no trailing comma, so rows A1
        /// and B2 give "A1,B2". An empty grid stores an empty string. Each barcode is also appended
        /// to barcodesList.
        /// </summary>
        public void AssignBarcodesToNarration()
        {
            string ssNo = string.Empty;
            TransBodyFeaturesData bfd = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                if (i == bfd.dgBody._bodyDataSource.Count() - 1)
                {
                    ssNo = ssNo + bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.Barcode.ToString()).Name;
                    barcodesList.Add(bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.Barcode.ToString()));
                }
                else
                {
                    ssNo = ssNo + bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.Barcode.ToString()).Name + ",";
                    barcodesList.Add(bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.Barcode.ToString()));
                }
            }
            _rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), ssNo);
        }
        /// <summary>
        /// A row whose PendingTypeId equals PendingType.EHD skips the count check. Otherwise the
        /// grid must hold at least the row quantity: with a quantity of 3 and 2 rows, an error is
        /// shown and false is returned.
        /// </summary>
        private bool OKCLickValidation()
        {
            TransBodyFeaturesData bfd = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            if (_rowData.GetLongResultOfMember(FColumnNames.PendingTypeId.ToString()) == Convert.ToInt64(PendingType.EHD))
                return true;
            else if ((decimal)bfd.dgBody._bodyDataSource.Count < _rowData.GetDecimalResultOfMember(_qtyName))
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Add Remaining Serail No's of Qty.");
                cmb.ShowDialog();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads "BarcodesList" from the row and, if it is a non-empty List&lt;CommonMstData&gt;,
        /// adds one grid row per entry built on the body dictionary, then rebinds the grid.
        /// </summary>
        private void GetExistingData(TransDynamicData rowData)
        {
            if(rowData.GetObjectResultOfMember("BarcodesList") != null && rowData.GetObjectResultOfMember("BarcodesList") is List<CommonMstData>)
            {
                List<CommonMstData> existedBarcodesList = rowData.GetObjectResultOfMember("BarcodesList") as List<CommonMstData>;
                if(existedBarcodesList.Count() > 0)
                {
                    TransBodyFeaturesData bfd = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                    for (int i = 0; i < existedBarcodesList.Count(); i++)
                    {
                        TransDynamicData sd = new TransDynamicData(bfd.dgBody._bodyDict);
                        sd.AssignKeyValue(FColumnNames.Barcode.ToString(), existedBarcodesList[i]);
                        bfd.dgBody._bodyDataSource.Add(sd);
                    }
                    bfd.dgBody.ItemsSource = bfd.dgBody._bodyDataSource;
                }
            }
            
        }
        /// <summary>
        /// Formats the label as " No of Items {qty} of {rows}". When the quantity text ends in
        /// "00", the last three characters are cut, so 3.00 gives "3" and the label reads " No of
        /// Items 3 of 1" for one row.
        /// </summary>
        public void GetNoOfItemsQty(FCustomLabel lbl)
        {
            TransBodyFeaturesData bfd = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            string quantity = _rowData.GetDecimalResultOfMember(_qtyName).ToString();
            if (quantity.EndsWith("00"))
            {
                quantity = quantity.Remove(quantity.Length - 3);
            }
            lbl.Text = " No of Items " + quantity + " of " + bfd.dgBody._bodyDataSource.Count.ToString();
            serialNolbl.FontWeight = FontWeights.Bold;
        }

        private void MainGridProcess()
        {
            mainGrid = new CustomGrid();
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            // Rows 0 and 1 size to their content (header controls); row 2 is star-sized and takes
            // the remaining height for the body grid.
            mainGrid.RowDefinitions[0].Height = new GridLength(5, GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new GridLength(45, GridUnitType.Auto);
            mainGrid.RowDefinitions[2].Height = new GridLength(50, GridUnitType.Star);
            // The header helper returns the bound header data that the Add logic reads later.
            _headerData = _dh.GetHeaderDesignProcess(_configData, mainGrid, _headerData);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }
        
        /// <summary>
        /// Builds a one-group header layout and a single body tab B1. With isHeaderVisible the
        /// header has the Serial No combo and an Add button before the NoOfItems label; without it,
        /// only the label, so serials can be viewed and deleted but not added.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns(bool isHeaderVisible)
        {
            TransFeaturesData configData = new TransFeaturesData(0);
            configData.DefaultVS = "SO";
            var isHidden = false;
            TransHeaderFeaturesData headerData = new TransHeaderFeaturesData(0);
            headerData.MaxHeaderHeight = 200;
            headerData.address = "H1";
            headerData.ColumnDefinitions = 1;
            headerData.GridLength = 100;
            configData.TransHeaderColsList.Add(headerData);
            if (isHeaderVisible)
            {
                // Position is evaluated before Add, so the columns get positions 1, 2 and 3 in the
                // order they are added.
                headerData.headerColsList.Add(new TransColumnPropertiesData()
                { ColumnName = FColumnNames.Barcode.ToString(), DisableEnterKey = true, Caption = "Serial No", IsHidden = isHidden, Width = 250, DataType = "Combo", Address = headerData.address, Position = headerData.headerColsList.Count() + 1 });
                 headerData.headerColsList.Add(new TransColumnPropertiesData()
                {ColumnName = "Add", DataType = "Button", Address = headerData.address, IsHidden = isHidden, Position = headerData.headerColsList.Count() + 1});
            }
            headerData.headerColsList.Add(new TransColumnPropertiesData()
            { ColumnName = "NoOfItems", Caption = "No of Items :", Width = 200, DataType = "Label", IsHidden = isHidden, Address = headerData.address, Position = headerData.headerColsList.Count() + 1 });
             

            TransBodyFeaturesData bodyData = new TransBodyFeaturesData(0);
            bodyData.TabName = "General";
            bodyData.address = FTabs.B1.ToString();
            bodyData.DontRequiredDefaultRow = 1;
            // The "Delete" header text must match the check in MenuItemClickEvent.
            CustomMenuItem cmi1fb = new CustomMenuItem(this, "Delete");
            cmi1fb.address = bodyData.address;
            bodyData._menuItemsList.Add(cmi1fb);
            // Grid serials are read-only and required; rows are added only through the header
            // combo.
            bodyData.bodyColsList.Add(new TransColumnPropertiesData()
            { ColumnName = FColumnNames.Barcode.ToString(), Caption = "Serial No", DataType = "ComboString", IsReadOnly = true, Width = 250, IsRequired = true, Position = bodyData.bodyColsList.Count() + 1, Address = bodyData.address }); 
            configData.TransBodyColsList.Add(bodyData);

            return configData;
        }

        /// <summary>
        /// These interface handlers do nothing in this dialog and return 0.
        /// </summary>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        /// <summary>
        /// Only the "Add" column triggers work, and only when the sender is a Button.
        /// </summary>
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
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
            return 0;
        }

        /// <summary>
        /// Runs only when the header combo has a barcode with an Id above zero.
        /// </summary>
        private void AddButtonClickProcess()
        {
            if (Validation())
            {
                BarcodeAddingProcess(_rowData.GetIntResultOfMember("IsSerialNoProduct"));
            }
        }

        /// <summary>
        /// Both branches call AddSerialNoProducts, so the serial flag does not change behaviour.
        /// The false return value is not used by the caller.
        /// </summary>
        private bool BarcodeAddingProcess(int barcodeType)
        {
            TransBodyFeaturesData bfd = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            switch (barcodeType)
            {
                case 1:
                    AddSerialNoProducts(bfd);
                    break;
                default:
                    AddSerialNoProducts(bfd);
                    break;
            }
            return false;
        }

        private void AddSerialNoProducts(TransBodyFeaturesData bfd)
        {
            // Adds only while the row count is below the row quantity. When the limit is reached,
            // it reports "All Barcodes Added", refocuses and clears the selection.
            if ((decimal)bfd.dgBody._bodyDataSource.Count < _rowData.GetDecimalResultOfMember(_qtyName))
            {
                SerialNoAddedToDataGrid(bfd);
                if(serialNolbl !=null)
                GetNoOfItemsQty(serialNolbl);
            }
            else
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "All Barcodes Added");
                cmb.ShowDialog();
                GetSerialNoFocus();
                _headerData.AssignKeyValue(FColumnNames.Barcode.ToString(), null);
            }
        }
        #region Validation
        /// <summary>
        /// A selection whose Barcode Id is not above zero is treated as empty; focus returns to the
        /// combo.
        /// </summary>
        private bool Validation()
        {
            if (_headerData.GetCommonMstDataResultOfMember(FColumnNames.Barcode.ToString()).Id > 0)
                return true;
            CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Serial Number should not be Empty.");
            cmb.ShowDialog();
            GetSerialNoFocus();
            return false;
        }
        #endregion
        /// <summary>
        /// Rejects a barcode whose Id already appears in the grid. Otherwise it adds a row, drops
        /// the entry from the combo list, clears the selection and refocuses.
        /// </summary>
        public void SerialNoAddedToDataGrid(TransBodyFeaturesData bfd)
        {
            var tmpRow = bfd.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Barcode.ToString()).Id.Equals(_headerData.GetCommonMstDataResultOfMember(FColumnNames.Barcode.ToString()).Id)).ToArray();
            // ToArray never returns null, so this is simply a no-match test.
            if (tmpRow != null && tmpRow.Count() == 0)
            {
                TransDynamicData nsd = new TransDynamicData(bfd.dgBody._bodyDict);
                nsd.AssignKeyValue(FColumnNames.Barcode.ToString(), _headerData.GetCommonMstDataResultOfMember(FColumnNames.Barcode.ToString()));
                bfd.dgBody._bodyDataSource.Add(nsd);
                // Removal goes by List equality on the CommonMstData taken from the new row, which
                // is the object selected in the combo.
                combobarcodeslist.Remove(nsd.GetCommonMstDataResultOfMember(FColumnNames.Barcode.ToString()));
                _headerData.AssignKeyValue(FColumnNames.Barcode.ToString(), null);
                GetSerialNoFocus();
            }
            else
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Barcode Already Exists");
                cmb.ShowDialog();
                GetSerialNoFocus();
            }
        }
        private void GetSerialNoFocus()
        {
            object obj = _dh.GetControlByColumnName(_configData.TransHeaderColsList.SelectMany(x => x.headerColsList).ToArray(), FColumnNames.Barcode.ToString());
            if (obj != null && obj is ComboBox cb)
            {
                ComboBox tt = obj as ComboBox;
                if (tt != null)
                    tt.Focus();
                // The combo list is a plain List that sends no change notifications, so clearing
                // and reassigning ItemsSource makes the combo show the current entries.
                cb.ItemsSource = null;
                cb.ItemsSource = combobarcodeslist;
            }
        }
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            return 0;
        }

        /// <summary>
        /// Handles only the "Delete" menu item; the row removal is done by the helper, which
        /// returns the affected row.
        /// </summary>
        public int MenuItemClickEvent(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem mi = sender as CustomMenuItem;
                if (mi != null)
                {
                    if (mi.Header.Equals("Delete"))
                    {
                        // After a delete the label and combo are refreshed, and the serial of a row
                        // that really left the grid goes back into combobarcodeslist.
                        TransDynamicData rowData = _dh.RowDeleteProcess(mi, _configData);
                        CommonMstData deletedBarcode = rowData.GetCommonMstDataResultOfMember(FColumnNames.Barcode.ToString());
                        // The barcode goes back to the combo only if it has a real Id, its row is
                        // gone from the grid, and the combo does not already list that Id. This
                        // prevents duplicate entries.
                        if (deletedBarcode.Id > 0 && !_dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData).dgBody._bodyDataSource.Contains(rowData) && !combobarcodeslist.Any(x => x.Id.Equals(deletedBarcode.Id)))
                            combobarcodeslist.Add(deletedBarcode);
                        if (serialNolbl != null)
                            GetNoOfItemsQty(serialNolbl);
                        GetSerialNoFocus();
                    }
                }
            }
            return 0;
        }

        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }
        /// <summary>
        /// Enter in the combo runs the same validation and add path as the Add button.
        /// </summary>
        private void cb_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
            {
                AddButtonClickProcess();
            }
        }
    }
}
