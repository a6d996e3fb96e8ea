/*
 * Shows a modal dialog in which barcodes or serial numbers are entered for one transaction row,
 * checked against the database and the other rows, listed in a body grid, and written back to that
 * row when OK is pressed. The constructor builds the header (barcode box, Add button, item-count
 * label, unique checkbox) and a single body grid from GetManualBarcodeCols, reloads any
 * comma-separated barcodes already stored on the row, and then blocks in ShowDialog. Enter in the
 * barcode box or the Add button runs Validation and then BarcodeAddingProcess. The Delete menu and
 * the unique checkbox refresh the count label, and OK checks the count against the row quantity
 * before AssignBarcodesToNarration copies the list back.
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
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZensaTro.Transactions
{
    public class SMManualBarcodeProcessUC : LandevelBaseTrans
    {
        #region Defining Objects
        private LandevelTransDesigner _dh;
        private CustomGrid mainGrid;
        public FICustomWindow cwin;

        /// <summary>
        /// The parent transaction row being edited. Its BarcodeTypeId, quantity and product id are
        /// read from it, and the final barcode list is written back into it.
        /// </summary>
        private FTransDynamicData _rowData;
        private FCustomLabel serialNolbl;
        private FIDevExpHelper _dexph;
        /// <summary>
        /// Key in _rowData of the column that holds the required quantity.
        /// </summary>
        private string _qtyName;
        /// <summary>
        /// Filled only by AssignBarcodesToNarration and then stored on the row under
        /// _CheckBoxValues.
        /// </summary>
        private List<CommonMstData> barcodesList;
        /// <summary>
        /// Every row of the parent transaction, searched by CheckBarcodeInBodyDataSource so one
        /// barcode cannot be used on two rows.
        /// </summary>
        private ObservableCollection<FTransDynamicData> _bodyDataSource;
        #endregion

        /// <summary>
        /// The order of steps matters. _configData must exist before the designer builds the header
        /// and body, and existing rows are loaded only after the body exists. The label is set
        /// after that so its count includes them, and ShowDialog comes last, so the constructor
        /// returns only when the window closes.
        /// </summary>
        public SMManualBarcodeProcessUC(FTransDynamicData rowData, string qtyName,ObservableCollection<FTransDynamicData> bodyDataSource)
        {
            _qtyName = qtyName;
            _rowData = rowData;
            _bodyDataSource = bodyDataSource;
            barcodesList = new List<CommonMstData>();
            _dh = new LandevelTransDesigner(this);
            mainGrid = new CustomGrid();
            _configData = GetManualBarcodeCols();
            // Wraps mainGrid into the content that the window displays.
            var _winContent = new LandevelTransProcess().MainGridProcess(mainGrid);
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
            GetExistingData();

           // Finds the NoOfItems header column so its label element can show the running count.
           var serialNOlblVal = _configData.HeaderColsList.Where(x => x.ColumnName.Equals(SMColsNames.NoOfItems.ToString())).ToList();
            if(serialNOlblVal != null && serialNOlblVal.Count >0)
            {
                if(serialNOlblVal[0].Element != null && serialNOlblVal[0].Element is FCustomLabel)
                {
                    serialNolbl = serialNOlblVal[0].Element as FCustomLabel;
                    if(serialNolbl != null)
                    SetSerialNoText();
                }
            }
            // Only the OK button gets a handler here. It is attached before ShowDialog because
            // ShowDialog blocks.
            cwin = new FICustomWindow(_winContent, "OK", "Close", "MB", false);
            cwin.Height = 500;
            cwin.Width = 500;
            cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(cwin__ButtonOkClickEvent);
            cwin.ShowDialog();
        }

        /// <summary>
        /// If the row already has a barcode string, the grid is rebuilt with one row per stored
        /// barcode and the row's saved IsUnique flag is restored. If the row has no barcodes and
        /// its type is SerialNo, IsUnique defaults to true.
        /// </summary>
        private void GetExistingData()
        {
            if (!string.IsNullOrEmpty(_rowData.GetStringTValue(FCols.BarcodesList.ToString())))
            {
                var barcodeList = _dexph.GetBarcodeList(_rowData);
                if (barcodeList != null && barcodeList.Count() > 0)
                {
                    _configData._headerData.AssignKeyValue(FCols.IsUnique.ToString(), _rowData.GetBooleanTValue(FCols.IsUnique.ToString()));
                    var bfd = new LandevelDesignerHelper().GetBFD(FTabs.General.ToString(), _configData);
                    for (int i = 0; i < barcodeList.Count(); i++)
                    {
                        // Each new row starts from the default dictionary of the body columns, so
                        // every body column exists before the barcode is set.
                        var dc = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                        dc.AssignKeyValue(FCols.BarcodesList.ToString(), barcodeList[i]);
                        _dexph.AddItemsToSource(bfd, dc);
                    }
                }
            }
            else
            {

                if (_rowData.GetIntTValue(FCols.BarcodeTypeId.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.SerialNo)))
                {
                    _configData._headerData.AssignKeyValue(FCols.IsUnique.ToString(), true);
                }
            }
        }

        /// <summary>
        /// Builds the label "No of Items : X of Y", where Y is the current number of grid rows and
        /// X is the required count. X is the row quantity when unique is checked and 1 when it is
        /// not. For example, a quantity formatted as "5.00" ends with "00" and loses its last three
        /// characters to become "5", so with three rows and unique checked the label reads "No of
        /// Items : 5 of 3". For barcode types other than 1, 6, 9 and 13 the label is left
        /// unchanged.
        /// </summary>
        private void SetSerialNoText()
        {
            
            if(serialNolbl != null)
            {
             
                var bfd = new LandevelDesignerHelper().GetBFD(FTabs.General.ToString(), _configData);
                var barcodeTypeId = _rowData.GetIntTValue(FCols.BarcodeTypeId.ToString());
                var remainCount = _dexph.GetBodyDataSource(bfd).Count();
                var qty = _rowData.GetDecimalTValue(_qtyName).ToString();
                if (qty.EndsWith("00"))
                {
                    qty = qty.Remove(qty.Length - 3);
                }
                //Serial
                if (barcodeTypeId.Equals(1))
                {
                    if (_configData._headerData.GetBooleanTValue(FCols.IsUnique.ToString()))
                    {
                        serialNolbl.Text = "No of Items : " + qty +" of "+ remainCount.ToString();
                        serialNolbl.FontWeight = FontWeights.Bold;
                    }
                    else
                    {
                        serialNolbl.Text = "No of Items : "+ 1.ToString() + " of " + remainCount.ToString(); ;
                        serialNolbl.FontWeight = FontWeights.Bold;
                    }
                }
                else if (barcodeTypeId.Equals(6) || barcodeTypeId.Equals(9) || barcodeTypeId.Equals(13))
                {
                    if (!_configData._headerData.GetBooleanTValue(FCols.IsUnique.ToString()))
                    {
                        serialNolbl.Text = "No of Items : " + 1.ToString() + " of " + remainCount.ToString();
                        serialNolbl.FontWeight = FontWeights.Bold;
                    }
                    else
                    {
                        serialNolbl.Text = "No of Items : " + qty + " of " + remainCount.ToString();
                        serialNolbl.FontWeight = FontWeights.Bold;
                    }
                }
            }
        }
    
        #region Override Methods
        /// <summary>
        /// For the Delete item, the row is removed through the designer and the count label is
        /// refreshed. The base handler still runs for every item.
        /// </summary>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem item = sender as CustomMenuItem;
                if (item != null)
                {
                    if (item.Header.Equals("Delete"))
                    {
                        var delete = _dh.RowDeleteProcess(item,_configData, this);
                        SetSerialNoText();
                    }
                }
            }
            return base.MenuItemClick(sender);
        }


        #endregion

        #region Grid Cols Methods


        /// <summary>
        /// Each header column's index is the list count at the moment it is added (barcode box 0,
        /// Add 1, NoOfItems 2, IsUnique 3), and all of them are placed in header area H1.
        /// </summary>
        private FTransFeaturesData GetManualBarcodeCols()
        {
            var tfd = new FTransFeaturesData(0);
            var hfd = new HFD(1);
            hfd.MaxHeaderHeight = 200;
            hfd.address = "H1";
            hfd.RowDefinitions = 0;
            hfd.ColumnDefinitions = 0;
            hfd.GridLength = 100;
            tfd.HeaderColsList.Add(new SMStrBarcodes(tfd.HeaderColsList.Count,hfd.address).colData);
            tfd.HeaderColsList.Add(new SMAdd(tfd.HeaderColsList.Count, hfd.address).colData);
            tfd.HeaderColsList.Add(new SMNoOfItems(tfd.HeaderColsList.Count, hfd.address).colData);
            tfd.HeaderColsList.Add(new SMIsUnique(tfd.HeaderColsList.Count, hfd.address).colData);
            tfd.HfdList.Add(hfd);
            var bfd = new BFD(1);
           
            bfd.TabName = "General";
            // The body's address is the General tab name, so the GetBFD(FTabs.General) calls
            // elsewhere find this body.
            bfd.address = FTabs.General.ToString();
            bfd.DontRequiredDefaultRow = 1;
            var contextMenu = new CustomMenuItem(this, "Delete");
            contextMenu.address = bfd.address;
            bfd._menuItemsList = new CustomMenuItem[] { contextMenu };
            // The body has one column holding the barcode as a CommonMstData, and its Name is the
            // barcode text.
            bfd.bodyColsList.Add(new SMStrBBarcode(bfd.bodyColsList.Count,bfd.address).colData);
            tfd.BfdList.Add(bfd);
            return tfd;
        }

        #endregion

        #region Events
        /// <summary>
        /// Only when validation passes does this mark the window as OK, copy the barcodes back and
        /// close. Otherwise the dialog stays open.
        /// </summary>
        void cwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            if (ButtonOkClickValidation())
            {
                cwin.OKClicked = true;
                AssignBarcodesToNarration();
                cwin.Close();
            }
        }
        /// <summary>
        /// An empty grid is always rejected with a message. For types 1, 6, 9 and 13, unique mode
        /// needs at least the row quantity of rows and non-unique mode needs exactly one row. Any
        /// other type returns false, so OK cannot close the window for it.
        /// </summary>
        public bool ButtonOkClickValidation()
        {
            var bfd = new LandevelDesignerHelper().GetBFD(FTabs.General.ToString(), _configData);
            var isUnique = _configData._headerData.GetBooleanTValue(FCols.IsUnique.ToString());
            var bodySourcecount = _dexph.GetBodyDataSource(bfd).Count();
            if (bodySourcecount > 0)
            {

                var barcodeType = _rowData.GetIntTValue(FCols.BarcodeTypeId.ToString());
                //Serial
                if (barcodeType.Equals(1))
                {
                    if (isUnique)
                    {
                       return SerialNoBarcodeValidation(bodySourcecount);
                    }
                    else
                    {
                        return BarchBarcodeValidation(bodySourcecount);
                    }
                }
                else if (barcodeType.Equals(6) || barcodeType.Equals(9) || barcodeType.Equals(13))
                {
                    if (isUnique)
                    {
                        return SerialNoBarcodeValidation(bodySourcecount);
                    }
                    else
                    {
                        return BarchBarcodeValidation(bodySourcecount);
                    }
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Add Serail No of Qty.").ShowDialog();
                return false;
            }
            return false;
        }
        /// <summary>
        /// Compares the row count with the decimal quantity. With a quantity of 3, two rows fail
        /// and three pass.
        /// </summary>
        private bool SerialNoBarcodeValidation(int bodySourcecount)
        {
            if (bodySourcecount < _rowData.GetDecimalTValue(_qtyName))
            {
                new CustomMessageBox(MessageType.Information, "Add Remaining Serail No's of Qty.").ShowDialog();
                return false;
            }
            else
                return true;
            
        }
        /// <summary>
        /// In non-unique mode, one barcode stands for the whole quantity, so exactly one row is
        /// required.
        /// </summary>
        private bool BarchBarcodeValidation(int bodySourcecount)
        {
            if(bodySourcecount == 1)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Joins the row names with commas and no trailing comma. For example, rows A, B and C give
        /// "A,B,C", the format that GetExistingData reloads and GetBarcodeArray splits. It also
        /// stores the CommonMstData list and the current IsUnique flag on the row.
        /// </summary>
        public void AssignBarcodesToNarration()
        {
            var barcodesNarration = string.Empty;
            var bfd = new LandevelDesignerHelper().GetBFD(FTabs.General.ToString(), _configData);
            var bdc = _dexph.GetBodyDataSource(bfd).ToList();
            for (int i = 0; i < bdc.Count; i++)
            {
                var barcod = bdc[i].GetCMDTValue(FCols.BarcodesList.ToString());
                if (i == bdc.Count - 1)
                {
                    barcodesNarration += barcod.Name;
                    barcodesList.Add(barcod);
                }
                else
                {
                    barcodesNarration = barcodesNarration + barcod.Name + ",";
                    barcodesList.Add(barcod);
                }
            }
            _rowData.AssignKeyValue(FCols.BarcodesList.ToString(), barcodesNarration);
            _rowData.AddMemberToDict(FCols._CheckBoxValues.ToString(),
                FDataTypes.Tagged.ToString(), barcodesList);
            _rowData.AddMemberToDict(FCols.IsUnique.ToString(),
               FDataTypes.Bool.ToString(), _configData._headerData.GetBooleanTValue(FCols.IsUnique.ToString()));
        }
        /// <summary>
        /// A click on the "Add" header button runs the add flow. The base handler runs for every
        /// button.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                switch (columnData.ColumnName)
                {
                    case "Add":
                        AddButtonClickProcess();
                        break;
                }
            }
            return base.ButtonProcess(sender, columnData, rowData);
        }
        /// <summary>
        /// Toggling IsUnique changes the required count, so the label is rebuilt.
        /// </summary>
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                switch (columnData.ColumnName)
                {
                    case "IsUnique":
                        SetSerialNoText();
                        break;
                }
            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }
        #endregion

        #region Control Events

        /// <summary>
        /// Validation runs the database and duplicate checks first. The label is refreshed after
        /// the add attempt whether or not a row was added.
        /// </summary>
        private void AddButtonClickProcess()
        {
            if (Validation())
            {
                BarcodeAddingProcess(_rowData.GetIntTValue(FCols.BarcodeTypeId.ToString()));
                SetSerialNoText();
            }
        }
        /// <summary>
        /// Uses the same type and unique branching as ButtonOkClickValidation. Unique mode allows
        /// rows up to the row quantity, and non-unique mode allows at most one row.
        /// </summary>
        private bool BarcodeAddingProcess(int barcodeType)
        {

            var barcodeTypeId = _rowData.GetIntTValue(FCols.BarcodeTypeId.ToString());
            var isUnique = _configData._headerData.GetBooleanTValue(FCols.IsUnique.ToString());
            var bfd = new LandevelDesignerHelper().GetBFD(FTabs.General.ToString(), _configData);
            var sourceCount = _dexph.GetBodyDataSource(bfd).Count();
            //Serial
            if (barcodeTypeId.Equals(1))
            {
                if (isUnique)
                {
                   return SerialNoProductsAddProcess(sourceCount, bfd);
                }
                else
                {
                    return BarchProductsAddProcess(sourceCount, bfd);
                }
            }
            else if (barcodeTypeId.Equals(6) || barcodeTypeId.Equals(9) || barcodeTypeId.Equals(13))
            {
                if (isUnique)
                {
                   return SerialNoProductsAddProcess(sourceCount, bfd);
                }
                else
                {
                    return BarchProductsAddProcess(sourceCount, bfd);
                }
            }
            return false;
        }
        /// <summary>
        /// Adds only while there are fewer rows than the quantity. With a quantity of 2 and two
        /// rows, it shows "All Barcodes Added", refocuses and clears the entered value.
        /// </summary>
        private bool SerialNoProductsAddProcess(int sourceCount, BFD bfd)
        {
            if (sourceCount < _rowData.GetDecimalTValue(_qtyName))
            {
                SerialNoAddedToDataGrid(bfd);
                return true;
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "All Barcodes Added").ShowDialog();
                GetSerialNoFocus();
                _configData._headerData.AssignKeyValue(FCols.BarcodesList.ToString(), string.Empty);
                return false;
            }
        }
        /// <summary>
        /// Non-unique mode accepts a single row, so any second add is refused.
        /// </summary>
        private bool BarchProductsAddProcess(int sourceCount, BFD bfd)
        {
            if (sourceCount < 1)
            {
                SerialNoAddedToDataGrid(bfd);
                return true;
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "All Barcodes Added").ShowDialog();
                GetSerialNoFocus();
                _configData._headerData.AssignKeyValue(FCols.BarcodesList.ToString(), string.Empty);
                return false;
            }
        }
        /// <summary>
        /// Rejects a barcode whose text equals the Name of an existing grid row. A new row holds a
        /// CommonMstData with Id 0 and the typed text as its Name. After adding, the entered value
        /// is cleared and focus returns for the next entry.
        /// </summary>
        public void SerialNoAddedToDataGrid(BFD bfd)
        {
            var bodyDS = _dexph.GetBodyDataSource(bfd).ToList();
            if (bodyDS != null)
            {
                var presentItems = bodyDS.Where(x => x.GetCMDTValue(FCols.BarcodesList.ToString()).Name.Equals(_configData._headerData.GetStringTValue(FCols.BarcodesList.ToString()))).ToArray();
                if (presentItems != null && presentItems.Count() == 0)
                {
                    var dc = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                    dc.AssignKeyValue(FCols.BarcodesList.ToString(), new CommonMstData(0,
                        _configData._headerData.GetStringTValue(FCols.BarcodesList.ToString())));
                    _dexph.AddItemsToSource(bfd, dc);
                    SetSerialNoText();
                    _configData._headerData.AssignKeyValue(FCols.BarcodesList.ToString(), string.Empty);
                    GetSerialNoFocus();
                }
                else
                {
                    new CustomMessageBox(MessageType.Information, "Barcode Already Exists").ShowDialog();
                    GetSerialNoFocus();
                }
            }
        }

        /// <summary>
        /// The header value's Element is the control bound to BarcodesList, and it gets focus only
        /// when it is a TextBox.
        /// </summary>
        private void GetSerialNoFocus()
        {
            var serialValue = _configData._headerData.GetValue(FCols.BarcodesList.ToString());
            if (serialValue != null && serialValue.Element != null && serialValue.Element is TextBox)
            {
                var txt = serialValue.Element as TextBox;
                if (txt != null)
                    txt.Focus();
            }

        }
        /// <summary>
        /// Runs four checks in order and shows a message at the first failure. The database must
        /// not tie the barcode to another product, the value must not be empty, the barcode must
        /// not already be used in transactions (BarcodeValidation), and it must not appear in any
        /// row of the parent transaction. The product comes from ProductId when the row has that
        /// key, otherwise from FromProductId.
        /// </summary>
        private bool Validation()
        {
            var cusProductData = new CommonMstData();
            if (_rowData._MyDict.ContainsKey(FColumnNames.ProductId.ToString()))
                cusProductData = _rowData.GetCMDTValue(FColumnNames.ProductId.ToString());
            else
                cusProductData = _rowData.GetCMDTValue(FColumnNames.FromProductId.ToString());
            var productId = cusProductData.Id;
            var sNo = _configData._headerData.GetStringTValue(FCols.BarcodesList.ToString());
            // The query returns 0 when the barcode is not in FBarcodeMst or belongs to this row's
            // product, and otherwise returns the owning product id. For example, a barcode of
            // product 42 on a row of product 7 returns 42. Single quotes are doubled so the text
            // stays inside its literal.
            string query = "Declare @barProductId bigint set @barProductId = ISNULL((select ProductId from dbo.FBarcodeMst where Barcode like '" +
                (sNo ?? string.Empty).Replace("'", "''") + "'),0) if(@barProductId = " + productId +
                ") select 0 else if (@barProductId = 0) select 0  else  select @barProductId";
            var result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result) && result.Equals("0"))
            {
                if (!string.IsNullOrEmpty(sNo))
                {
                    if (BarcodeValidation(sNo))
                    {
                        if (CheckBarcodeInBodyDataSource(sNo))
                        {
                            return true;
                        }
                        else
                            new CustomMessageBox(MessageType.Information, "Barcode Already Exists In Current Souce. Please enter new barcode.").ShowDialog();
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Information, "Barcode Already Exists. Please enter new barcode.").ShowDialog();
                    }
                }
                else
                {
                    new CustomMessageBox(MessageType.Information, "Serial Number should not be Empty.").ShowDialog();
                    GetSerialNoFocus();
                }
            }
            else
            {
                // When the query returned nothing, the message shows an empty product name.
                string productName = string.Empty;
                if (!string.IsNullOrEmpty(result))
                {
                    var productQuery = "select Name from dbo.Mst where MstId = " + result;
                    productName = new GetDataBaseResultHelper().GetResultFromDB(productQuery);
                }
                new CustomMessageBox(MessageType.Information, "Barcode already exist for this product '" + productName + "'").ShowDialog();
            }
            return false;
        }
        /// <summary>
        /// Splits each parent row's comma list and requires an exact match. A row holding "A,B"
        /// makes "B" fail, but not "A,B" or "b". An empty barcode always passes.
        /// </summary>
        private bool CheckBarcodeInBodyDataSource(string barcode)
        {
            if (!string.IsNullOrEmpty(barcode))
            {
                var barcodeData = _bodyDataSource.Where(x => GetBarcodeArray(x.GetStringTValue(FCols.BarcodesList.ToString())).Contains(barcode)).ToArray();
                if (barcodeData != null && barcodeData.Count() > 0)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// An empty or null input yields a single empty string, so Contains matches only an empty
        /// barcode, which the caller already excludes.
        /// </summary>
        private string[] GetBarcodeArray(string barcode)
        {
            string[] barcodeArray = null;
            if (!string.IsNullOrEmpty(barcode))
            {
                barcodeArray = barcode.Split(',');
            }
            else
            {
                barcodeArray = new string[] { "" };
            }
            return barcodeArray;
        }
        /// <summary>
        /// Returns false when the barcode's BarcodeId from BarcodeMst appears in TransBarcodes. An
        /// empty result, or one that does not parse to a positive number, leaves q at 0 and returns
        /// true.
        /// </summary>
        private bool BarcodeValidation(string barcode)
        {
            var bQuery = " Select top(1) BarcodeId from dbo." + FTables.TransBarcodes.ToString() + " Where BarcodeId in ( " + Environment.NewLine +
                " Select BarcodeId as BarcodeId from dbo." + FTables.BarcodeMst.ToString() + " Where Barcode ='" + (barcode ?? string.Empty).Replace("'", "''") + "')";
            var id = new GetDataBaseResultHelper().GetResultFromDB(bQuery);
            if (!string.IsNullOrEmpty(id))
            {
                int q = 0;
                int.TryParse(id, out q);
                if (q > 0)
                    return false;
                else
                    return true;
            }
            return true;
        }


        #endregion
        #region KeyDownEvents
        /// <summary>
        /// Enter in the barcode box runs the same flow as the Add button, so a barcode can be added
        /// without clicking. The base handler still runs for every key.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (columnData.ColumnName.Equals(FCols.BarcodesList.ToString()))
                {
                    AddButtonClickProcess();
                }
            }

            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }
        #endregion
    }
}
