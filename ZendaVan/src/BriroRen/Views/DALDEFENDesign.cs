/*
 * Runs a modal dialog for entering serial numbers (stored as barcodes) for one transaction row, up
 * to the row's Qty. The constructor builds a fixed layout in code: a header with a serial-number
 * text box, an Add button and a count label, above a one-column body grid. It reloads any
 * comma-separated list already stored on the row, then blocks in ShowDialog until the window
 * closes. Enter or Add checks the typed value against stock records, other rows and this grid
 * before appending it. OK accepts only once the grid holds at least Qty entries, and writes the
 * list back to the row as both a comma-joined string and a List<string>.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Helpers;
using System.Collections.ObjectModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.TransHelper;
namespace ZendaVan.BriroRen.Views
{
    public class DALDEFENDesign:IMenuItem,ITransactionControls
    {
        private GarlaRex.Helpers.TransFeaturesData _configData = default;
        private GarlaRex.ControlFactory.CustomGrid mainGrid;
        private DesignerHelper _dh = null;
        private TransDynamicData _headerData = null;
        private TransDynamicData _rowData = null;
        private FCustomLabel serialNolbl = null;
        public CustomWindow cwin;
        /// <summary>
        /// Filled only when OK is accepted; because the constructor blocks in ShowDialog, callers
        /// can read it once construction returns.
        /// </summary>
        public List<string> barcodesList = null;
        private TransColumnPropertiesData _columnData = null;
        /// <summary>
        /// The rows of the outer transaction, used only to stop one barcode being assigned to two
        /// rows.
        /// </summary>
        private ObservableCollection<TransDynamicData> _bodyDataSource = null;
        /// <summary>
        /// The order matters: the config must exist before the grid is designed, GetExistingData
        /// and BasicProcess need the controls that MainGridProcess created, and the event handlers
        /// must be attached before ShowDialog, which does not return until the window closes.
        /// </summary>
        public DALDEFENDesign(TransDynamicData rowData, TransColumnPropertiesData columnData,ObservableCollection<TransDynamicData> bodyDataSource)
        {
            _bodyDataSource = bodyDataSource;
            _configData = GetSystemDefinedColumns();
            _dh = new DesignerHelper((ITransactionControls)this);
            barcodesList = new List<string>();
            _rowData = rowData;
            _columnData = columnData;
            MainGridProcess();
            GetExistingData();
            BasicProcess();
            cwin = new CustomWindow((System.Windows.Controls.Grid)mainGrid, "Ok", "Close", "Products DALDEFEN", false);
            cwin.Width = 500;
            cwin.Height = 500;
            cwin.btnOk.Click += btnOk_Click;
            cwin.Loaded += cwin_Loaded;
            cwin.ShowDialog();
        }

        void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            FControlsFocusHelper ch = new FControlsFocusHelper();
            // Moves focus to the first input control of the config once the window has been laid
            // out.
            ch.ScreenOpenFirstControlGotFocus(_configData);
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            OKClickProcess();
        }
        /// <summary>
        /// cwin.OKClicked is set only when validation passes, so a caller can tell a confirmed
        /// dialog from one that was closed.
        /// </summary>
        public void OKClickProcess()
        {
            if (ButtonOkClickValidation())
            {
                cwin.OKClicked = true;
                AssignBarcodesToNarration();
                cwin.Close();
            }
        }
        /// <summary>
        /// Compares the number of grid rows with the row's decimal Qty. For example, with Qty 3 and
        /// two serial numbers it shows a message and returns false; three or more rows pass. An
        /// empty grid gets its own message.
        /// </summary>
        public bool ButtonOkClickValidation()
        {
            GarlaRex.Helpers.TransBodyFeaturesData transBodyData = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            if (transBodyData.dgBody._bodyDataSource.Count > 0)
            {
                if (transBodyData.dgBody._bodyDataSource.Count < _rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()))
                {
                    CustomMessageBox cs = new CustomMessageBox(MessageType.Information, "Add Remaining Serail No's of Qty.");
                    cs.ShowDialog();
                    return false;
                }
                else return true;
            }
            else
            {
                CustomMessageBox cs = new CustomMessageBox(MessageType.Information, "Add Serail No of Qty.");
                cs.ShowDialog();
                return false;
            }
        }
        /// <summary>
        /// Joins the grid's barcodes with commas and no trailing separator, so rows A, B and C give
        /// "A,B,C". The same order is appended to barcodesList.
        /// </summary>
        public void AssignBarcodesToNarration()
        {
            string bd = string.Empty;
            GarlaRex.Helpers.TransBodyFeaturesData transBodyData = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int i = 0; i < transBodyData.dgBody._bodyDataSource.Count(); i++)
            {
                if (i == transBodyData.dgBody._bodyDataSource.Count() - 1)
                {
                    bd = bd + transBodyData.dgBody._bodyDataSource[i].GetStringResultOfMember(FColumnNames.Barcode.ToString());
                    barcodesList.Add(transBodyData.dgBody._bodyDataSource[i].GetStringResultOfMember(FColumnNames.Barcode.ToString()));
                }
                else
                {
                    bd = bd + transBodyData.dgBody._bodyDataSource[i].GetStringResultOfMember(FColumnNames.Barcode.ToString()) + ",";
                    barcodesList.Add(transBodyData.dgBody._bodyDataSource[i].GetStringResultOfMember(FColumnNames.Barcode.ToString()));
                }
            }
            // This format is the one GetExistingData splits on a comma when the dialog is opened
            // again for the same row.
            _rowData.AssignKeyValue("Barcodes", bd);
            _rowData.AssignKeyValue("BarcodesList", barcodesList);
        }
        /// <summary>
        /// Rebuilds the grid from the row's stored comma-separated Barcodes value, with one grid
        /// row per element. The grid stays empty when nothing is stored.
        /// </summary>
        private void GetExistingData()
        {
            if (!string.IsNullOrEmpty(_rowData.GetStringResultOfMember(FColumnNames.Barcodes.ToString())))
            {
                GarlaRex.Helpers.TransBodyFeaturesData transBodyData = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                // Split on a non-empty string always returns at least one element, so the loop
                // runs at least once.
                string[] barcodes = _rowData.GetStringResultOfMember(FColumnNames.Barcodes.ToString()).Split(',');
                if (barcodes != null && barcodes.Count() > 0)
                {
                    for (int i = 0; i < barcodes.Count(); i++)
                    {
                        // Each new row is built on the grid's own _bodyDict, so it has the same
                        // members as rows added through the Add button.
                        TransDynamicData serialNoData = new TransDynamicData(transBodyData.dgBody._bodyDict);
                        serialNoData.AssignKeyValue(FColumnNames.Barcode.ToString(), barcodes[i]);
                        transBodyData.dgBody._bodyDataSource.Add(serialNoData);
                    }
                    transBodyData.dgBody.ItemsSource = transBodyData.dgBody._bodyDataSource;
                }
            }
        }
        /// <summary>
        /// Finds the NoOfItems label that the header design created and fills in its first count
        /// text.
        /// </summary>
        private void BasicProcess()
        {
            object lblCtrl = _dh.GetControlByColumnName(_configData.TransHeaderColsList.SelectMany(x => x.headerColsList).ToArray(), "NoOfItems");
            if (lblCtrl != null)
            {
                serialNolbl = lblCtrl as FCustomLabel;
                SetSerialNoText();
            }
        }
        /// <summary>
        /// Shows "No of Items : Qty of count" on the label. Callers run it after each add or delete
        /// so the count stays current.
        /// </summary>
        private void SetSerialNoText()
        {
            if (serialNolbl != null)
            {
                GarlaRex.Helpers.TransBodyFeaturesData transBodyData = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                string qty=_rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()).ToString();
                // Trims the last three characters when the decimal text ends in "00", so a Qty
                // printed as 5.00 is shown as 5.
                if (qty.EndsWith("00"))
                {
                    qty = qty.Remove(qty.Length - 3);
                }
                serialNolbl.Text = "No of Items : " + qty + " of " + transBodyData.dgBody._bodyDataSource.Count + "";
                serialNolbl.FontWeight = FontWeights.Bold;

            }
        }
        /// <summary>
        /// Adds the untrimmed Qty and the current row count to whatever text the label already
        /// holds.
        /// </summary>
        public void GetNoOfItemsQty(FCustomLabel lbl)
        {
            GarlaRex.Helpers.TransBodyFeaturesData transBodyData = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            lbl.Text = lbl.Text + " " + _rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()).ToString() + " of " + transBodyData.dgBody._bodyDataSource.Count + "";
        }
        /// <summary>
        /// Creates three grid rows: two sized to their content for the header, and one star-sized
        /// row that takes the remaining height for the body grid. The header is designed before the
        /// body, and the body design returns the grid that is kept.
        /// </summary>
        private void MainGridProcess()
        {
            mainGrid = new CustomGrid();
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions[0].Height = new GridLength(5, GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new GridLength(45, GridUnitType.Auto);
            mainGrid.RowDefinitions[2].Height = new GridLength(50, GridUnitType.Star);
            _headerData = _dh.GetHeaderDesignProcess(_configData, mainGrid, _headerData);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }
        /// <summary>
        /// Builds the whole layout in code and not from stored configuration. Header H1 holds the
        /// Barcode text box, the Add button and the NoOfItems label, with positions 1, 2 and 3
        /// taken from the list count at each insertion. Body B1 holds one read-only, required
        /// Barcode column, plus a Delete context menu item that routes back to MenuItemClickEvent
        /// on this instance.
        /// </summary>
        public GarlaRex.Helpers.TransFeaturesData GetSystemDefinedColumns()
        {
            GarlaRex.Helpers.TransFeaturesData _configData = new GarlaRex.Helpers.TransFeaturesData(0);
            _configData.DefaultVS = "SO";
            GarlaRex.Helpers.TransHeaderFeaturesData hd1 = new GarlaRex.Helpers.TransHeaderFeaturesData(0);
            hd1.MaxHeaderHeight = 200;
            hd1.address = FTabs.H1.ToString();
            hd1.ColumnDefinitions = 1;
            hd1.GridLength = 100;
            // DisableEnterKey is set on this field, and TextBoxPreviewKeyDown treats Return as
            // pressing Add.
            hd1.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName=FColumnNames.Barcode.ToString(),DisableEnterKey=true,Caption="Serial No",Width=250,DataType="String", Address = hd1.address, Position = hd1.headerColsList.Count() + 1
            });
            hd1.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = "Add",
                DataType="Button",
                Address = hd1.address,
                Position = hd1.headerColsList.Count() + 1
            });
            hd1.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = "NoOfItems",
                Caption="No of Items :",
                Width=200,
                DataType="Label",
                Address = hd1.address,
                Position = hd1.headerColsList.Count() + 1
            });
            _configData.TransHeaderColsList.Add(hd1);
            GarlaRex.Helpers.TransBodyFeaturesData b1 = new GarlaRex.Helpers.TransBodyFeaturesData(0);
            b1.TabName = "General";
            b1.address = FTabs.B1.ToString();
            b1.DontRequiredDefaultRow = 1;
            CustomMenuItem cm = new CustomMenuItem(this, "Delete");
            cm.address = b1.address;
            b1._menuItemsList.Add(cm);
            b1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Barcode.ToString(),
                Caption = "Serial No", DataType = "String", IsReadOnly = true, Width = 250, IsRequired = true,
                Position = b1.bodyColsList.Count + 1,
                Address = b1.address
            });
            _configData.TransBodyColsList.Add(b1);
            return _configData;
        }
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
        /// Only the "Add" column name does anything here; every other button is ignored. The return
        /// value is always 0.
        /// </summary>
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                Button item = sender as Button;
                if (item != null)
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
        /// Adds a serial number only after Validation passes. The label is refreshed afterwards
        /// even when the add is refused because Qty has been reached.
        /// </summary>
        private void AddButtonClickProcess()
        {
            if (Validation())
            {
                BarcodeAddingProcess(_rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()));
                SetSerialNoText();
            }
        }
        /// <summary>
        /// Appends a row only while the grid holds fewer rows than Qty. For example, with Qty 2 and
        /// two rows already, it reports that all barcodes are added, clears the input and returns
        /// false.
        /// </summary>
        private bool BarcodeAddingProcess(int barcodeType)
        {
                GarlaRex.Helpers.TransBodyFeaturesData transBodyData = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                if (transBodyData.dgBody._bodyDataSource.Count < _rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()))
                {
                    SerialNoAddedToDataGrid(transBodyData);
                    return true;
                }
                else
                {
                    CustomMessageBox cs = new CustomMessageBox(MessageType.Information, "All Barcodes Added");
                    cs.ShowDialog();
                    GetSerialNoFocus();
                    _headerData.AssignKeyValue(FColumnNames.Barcode.ToString(), string.Empty);
                    return false;
                }
        }
        /// <summary>
        /// Checks in order: the input is not empty, the barcode has no stock-ledger entry, and no
        /// other transaction row already lists it. It returns true only when all three pass, and
        /// each failure shows its own message.
        /// </summary>
        private bool Validation()
        {
            string barcode = _headerData.GetStringResultOfMember(FColumnNames.Barcode.ToString());
            if (!string.IsNullOrEmpty(barcode))
            {
                if (BarcodeValidation(barcode))
                {
                    if(CheckBarcodeInBodyDataSource(barcode))
                    {
                        return true;
                    }
                    else
                    {
                        CustomMessageBox mbs = new CustomMessageBox(MessageType.Information, "Barcode Already Exists In Current Souce. Please enter new barcode.");
                        mbs.ShowDialog();  
                    }
                   
                }
                else
                {
                    CustomMessageBox mbs = new CustomMessageBox(MessageType.Information, "Barcode Already Exists. Please enter new barcode.");
                    mbs.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox mbs = new CustomMessageBox(MessageType.Information, "Serial Number should not be Empty.");
                mbs.ShowDialog();
                GetSerialNoFocus();
                
            }
            return false;
        }
        /// <summary>
        /// Returns false when any row of the outer transaction has the barcode in its
        /// comma-separated Barcodes value; the match must be exact.
        /// </summary>
        private bool CheckBarcodeInBodyDataSource(string barcode)
        {
            if (!string.IsNullOrEmpty(barcode))
            {
                TransDynamicData[] bodyData = _bodyDataSource.Where(x => GetBarcodeArray(x.GetStringResultOfMember(FColumnNames.Barcodes.ToString())).Contains(barcode)).ToArray();
                if (bodyData != null && bodyData.Count() > 0)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// An empty value gives a one-element array holding an empty string, so a non-empty barcode
        /// never matches it.
        /// </summary>
        private string[] GetBarcodeArray(string barcode)
        {
            string[] barcodes = null;
            if (!string.IsNullOrEmpty(barcode))
            {
                barcodes = barcode.Split(',');
            }
            else
            {
                barcodes = new string[] { "" };
            }
            return barcodes;
        }
        /// <summary>
        /// Looks up whether the barcode, by way of its BarcodeId in the barcode master, appears in
        /// the stock ledger. A positive id means it is already in use and gives false. No result,
        /// or text that does not parse to a positive number, gives true.
        /// </summary>
        private bool BarcodeValidation(string barcode)
        {
            // Single quotes are doubled because the value is placed straight into the SQL text as
            // a literal.
            string safeBarcode = barcode == null ? barcode : barcode.Replace("'", "''");
            string query = @" Select top(1) BarcodeId from dbo." + FTables.FStockLedger.ToString() + @" Where BarcodeId in ( " + Environment.NewLine +
                                @" Select BarcodeId as BarcodeId from dbo." + FTables.FBarcodeMst.ToString() + @" Where Barcode ='" + safeBarcode + "')";
            string retVal = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(retVal))
            {
                int barcodeId = 0;
                int.TryParse(retVal, out barcodeId);
                if(barcodeId>0)return false;
                else return true;
            }
            return true;
        }

        /// <summary>
        /// Checks for a duplicate only within this dialog's grid, comparing each row's Barcode with
        /// the current header input. On success it adds the row, refreshes the label, clears the
        /// input and returns focus to it so the next serial number can be scanned.
        /// </summary>
        public void SerialNoAddedToDataGrid(GarlaRex.Helpers.TransBodyFeaturesData bfd)
        {
            var checkIfExists = bfd.dgBody._bodyDataSource.Where(x => x.GetStringResultOfMember(FColumnNames.Barcode.ToString()).Equals(_headerData.GetStringResultOfMember(FColumnNames.Barcode.ToString()))).ToArray();
            if (checkIfExists != null && checkIfExists.Count() == 0)
            {
                TransDynamicData serialNoData = new TransDynamicData(bfd.dgBody._bodyDict);
                serialNoData.AssignKeyValue(FColumnNames.Barcode.ToString(), _headerData.GetStringResultOfMember(FColumnNames.Barcode.ToString()));
                bfd.dgBody._bodyDataSource.Add(serialNoData);
                SetSerialNoText();
                _headerData.AssignKeyValue(FColumnNames.Barcode.ToString(), string.Empty);
                GetSerialNoFocus();
            }
            else
            {
                CustomMessageBox cs = new CustomMessageBox(MessageType.Information, "Barcode Already Exists");
                cs.ShowDialog();
                GetSerialNoFocus();
            }
        }
        /// <summary>
        /// Focus is given only when the control found for the Barcode column is a TextBox.
        /// </summary>
        private void GetSerialNoFocus()
        {
            object controlObj = _dh.GetControlByColumnName(_configData.TransHeaderColsList.SelectMany(x => x.headerColsList).ToArray(), FColumnNames.Barcode.ToString());
            if (controlObj != null)
            {
                TextBox cbCtrl = controlObj as TextBox;
                if (cbCtrl != null)
                    cbCtrl.Focus();
            }
        }
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, GarlaRex.Helpers.TransBodyFeaturesData bfd)
        {
            return 0;
        }
        /// <summary>
        /// Deleting a row changes the count, so the label is refreshed after the helper removes the
        /// row.
        /// </summary>
        public int MenuItemClickEvent(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem item = sender as CustomMenuItem;
                if (item != null)
                {
                    if (item.Header.Equals("Delete"))
                    {
                        _dh.RowDeleteProcess(item, _configData);
                        SetSerialNoText();
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Return runs the same path as the Add button, including validation, so serial numbers can
        /// be entered one after another from the keyboard.
        /// </summary>
        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                AddButtonClickProcess();
            }
            return 0;
        }
        
    }
}
