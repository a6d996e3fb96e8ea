/*
 * Collects the serial numbers for one product in a stock conversion, up to a set quantity, in a
 * grid bound to _dataSource. The constructor copies the incoming rows into _dataSource, binds the
 * entry panel to data and the grid to _dataSource, and wires the add and focus events. Entries
 * arrive through Enter or the Add button and pass through SerialNoAddingProcess, which picks a
 * unique or non-unique path from _isUnique and the product's barcode type. Both paths reject
 * serials already in this grid or in other products' rows, which are reached by reflection over
 * rmaDataSource. Deletes ask for confirmation, then move the row to _deletingDataSource and drop
 * the same serial from _tempDataSource and from other products' collections.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace RalbeFen.Helpers
{
    /// <summary>
    /// Interaction logic for StockConvertionBarcodeGenerationUC.xaml
    /// </summary>
    public partial class StockConvertionBarcodeGenerationUC : UserControl
    {
        #region Global Declaration
        /// <summary>
        /// Entry row bound to wpHeader; its SerialNo holds the typed serial and is cleared after
        /// each successful add.
        /// </summary>
        public RMAData data;
        public ObservableCollection<RMAData> _dataSource;
        /// <summary>
        /// Rows added during this session, not the copies made in the constructor; DeleteProcess
        /// removes the first row here with the same serial.
        /// </summary>
        public ObservableCollection<RMAData> _tempDataSource;
        /// <summary>
        /// Rows removed from the grid by DeleteProcess, kept in deletion order.
        /// </summary>
        public ObservableCollection<RMAData> _deletingDataSource;
        /// <summary>
        /// Body rows of the wider document, read only by reflection through their Product,
        /// RMADataSource and PendingTypeId properties.
        /// </summary>
        public IEnumerable<object> rmaDataSource;
        /// <summary>
        /// Rows that DeleteRMADataSource took out of other products' collections.
        /// </summary>
        public ObservableCollection<RMAData> _tempRowRMADataSource = new ObservableCollection<RMAData>();
        /// <summary>
        /// Target number of serials; the decimal quantity is truncated in the constructor, so 3.7
        /// gives 3.
        /// </summary>
        public int productQty = 0;
        private CommonMstData _product = new CommonMstData();
        private ConfigurationHelper ch;
        private ListHelper lh;
        private AccountBarcodeHelper abh;
        /// <summary>
        /// 1 selects the unique-serial path and shows the count label; 0 hides the label and allows
        /// only a single non-unique row.
        /// </summary>
        private int _isUnique = 0;
        private BarcodesValidationHelper bvh;
        private MSGHelper msh;
        /// <summary>
        /// When set, context-menu deletes are refused for rows whose stock has been partly used.
        /// </summary>
        private bool _editMode = false;
        #endregion Global Declaration

        #region Constructor
        public StockConvertionBarcodeGenerationUC(CommonMstData product, decimal qty, ObservableCollection<RMAData> dataSource, IEnumerable<object> bodyDataSource, int isUnique, bool editMode)
        {
            InitializeComponent();

            #region Initialization
            data = new RMAData();
            _dataSource = new ObservableCollection<RMAData>();
            _tempDataSource = new ObservableCollection<RMAData>();
            _deletingDataSource = new ObservableCollection<RMAData>();
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            abh = new AccountBarcodeHelper();
            bvh = new BarcodesValidationHelper();
            msh = new MSGHelper();
            #endregion Initialization
            _editMode = editMode;
            _product = product;
            // The explicit cast truncates toward zero and throws OverflowException when qty is
            // outside the int range.
            productQty = (int)qty;
            rmaDataSource = bodyDataSource;            
            _isUnique = isUnique;          
            // The count label is hidden for non-unique products; otherwise it is filled now and
            // again after the rows are copied.
            if (_isUnique.Equals(0))
                spNoOfItems.Visibility = Visibility.Collapsed;            
            else            
                GetNoOfItemsQty();                
            
            // The entry row is always marked unique, whatever isUnique was passed.
            data.IsUnique = 1;
            ConstructorLoadingProcess(dataSource);
        }

        /// <summary>
        /// Scans the body rows for a PendingTypeId equal to the Delivery pending type; on the first
        /// match it disables serial entry and returns false, otherwise it returns true. Rows
        /// without that property are skipped.
        /// </summary>
        private bool GetPendigTypeIdFromBodyDataSource()
        {
            foreach (var item in rmaDataSource)
            {
                var properties = item.GetType().GetProperties();
                foreach (var pr in properties)
                {
                    if (pr.Name.Equals("PendingTypeId"))
                    {
                        int value = (int)pr.GetValue(item, null);
                        if (value > 0 && value == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.Delivery))
                        {
                            #region DataGrid Components Enable/Disable
                            this.comboSerialNo.IsEnabled = false;
                            #endregion DataGrid Components Enable/Disable
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        public void ConstructorLoadingProcess(ObservableCollection<RMAData> dataSource)
        {
            #region copying Data
            // Only the listed fields are copied into new RMAData objects, so edits in the grid
            // leave the caller's rows unchanged and all other fields start at their defaults.
            foreach (RMAData rma in dataSource)
            {
                RMAData newRmaData = new RMAData();
                newRmaData.SerialNo = rma.SerialNo;
                newRmaData.VoucherNo = rma.VoucherNo;
                newRmaData.GetStock = rma.GetStock;
                newRmaData.IssueQty = rma.IssueQty;
                newRmaData.AgainstTransId = rma.AgainstTransId;
                newRmaData.ValidAvailableQty = rma.ValidAvailableQty;
                newRmaData.PreviousQty = rma.PreviousQty;
                _dataSource.Add(newRmaData);
            }
            #endregion copying Data
            // Called after the copy so the label counts the preloaded rows.
            GetNoOfItemsQty();
            wpHeader.DataContext = data;
            dgBody.ItemsSource = _dataSource;
            dgBody.LoadingRow += dgBody_LoadingRow;
            this.comboSerialNo.PreviewKeyDown += comboSerialNo_PreviewKeyDown;
            this.Loaded += new RoutedEventHandler(BarcodeGenerationUC_Loaded);
        }

        private void BarcodeGenerationUC_Loaded(object sender, RoutedEventArgs e)
        {
            comboSerialNo.Focus();
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion Constructor

        #region mainPanel Events
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SerialNoAddingProcess();
        }      
        private void comboSerialNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {            
            if (e.Key == Key.Return)            
                SerialNoAddingProcess();           
        }       
        #endregion mainPanel Events        

        #region Methods

        public void SerialNoAddingProcess()
        {
            // A non-empty serial is accepted only while fewer than productQty rows exist; with
            // productQty 2 and two rows, a third entry gets the "All Serial Numbers are Added"
            // message, and a productQty of 0 rejects every entry this way.
            if (!string.IsNullOrEmpty(data.SerialNo) && _dataSource.Count < productQty)
            {
                // Looks up the product's barcode type so Lot, Batch and Weight numbers are kept
                // off the unique path.
                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_product.Id);               

                // Unique products whose barcode type is not Lot, Batch or Weight take the
                // one-serial-per-row path.
                if (_isUnique.Equals(1) && !mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.Lot_No))
                    && !mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.Batch_No))
                    && !mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.Weight_No)))
                {
                    SerialNoAddedToDataGrid();
                }
                else if ((_isUnique.Equals(0) || bvh.ValidationForBatchBarcodeTypes(mstBaseUnitData.IsSerialNoProduct)) && _dataSource.Count == 0)
                {                    
                    // Non-unique and batch-type products may hold only one row. If _isUnique is 1
                    // and ValidationForBatchBarcodeTypes returns false, none of these branches
                    // runs and no message appears.
                    SerialNoAddedToDataGridForNonUniqueProducts();
                }
                else if ((_isUnique.Equals(0) || bvh.ValidationForBatchBarcodeTypes(mstBaseUnitData.IsSerialNoProduct)) && _dataSource.Count > 0)
                {
                    // A second entry for a single-row product is refused here.
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.OkOption, "Non Unique Serial Number Added.");
                    comboSerialNo.Focus();                    
                }
                
            }
            else if (string.IsNullOrEmpty(data.SerialNo))
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.OkOption, "Serial Number should not be Empty.");
                comboSerialNo.Focus();
            }
            else if (_dataSource.Count >= productQty)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.OkOption, "All Serial Numbers are Added");
                comboSerialNo.Focus();
            }
        }
        /// <summary>
        /// Adds the typed serial as a new row only when it is unused: not among other products'
        /// serials, not already in this grid (both compared trimmed and lowercased), and not
        /// reported by abh.GivenBarcodeExistorNot. A whitespace-only entry gets the valid-serial
        /// message.
        /// </summary>
        public void SerialNoAddedToDataGrid()
        {
            if (!string.IsNullOrEmpty(data.SerialNo.Trim()))
            {              
                List<RMAData> dataList = new List<RMAData>();
                List<String> SerialNoList = new List<string>();
                bool isProductSame = true;

                // Other products' serials come back lowercased, so the trimmed, lowercased input
                // is compared.
                SerialNoList = GetSerialNoList(GetObservableCollectionRMADataList());
                if (SerialNoList.Contains(data.SerialNo.Trim().ToLower()))
                {
                    isProductSame = false;
                }

                dataList = (from x in _dataSource
                            where x.SerialNo.Trim().ToLower().Equals(data.SerialNo.Trim().ToLower())
                            select x).ToList();
                if ((dataList != null && dataList.Count == 0 && !abh.GivenBarcodeExistorNot(data.SerialNo.Trim())) && isProductSame)
                {
                    // The new row carries only SerialNo; it goes into both _dataSource and
                    // _tempDataSource so a later delete can remove it from both.
                    RMAData newRmaData = new RMAData();
                    newRmaData.SerialNo = data.SerialNo.Trim();
                    _dataSource.Add(newRmaData);
                    _tempDataSource.Add(newRmaData);
                    // Clearing SerialNo empties the bound entry for the next scan.
                    data.SerialNo = string.Empty;
                    comboSerialNo.Focus();
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.OkOption, "Serial Number Already Exists");
                    comboSerialNo.Focus();
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.OkOption, "Please Enter the Valid Serial No.");
                comboSerialNo.Focus();
            }
        }
        /// <summary>
        /// Makes the same checks as SerialNoAddedToDataGrid except the abh barcode lookup, and the
        /// new row also takes the trimmed GetStock and IssueQty from the entry row.
        /// </summary>
        public void SerialNoAddedToDataGridForNonUniqueProducts()
        {
            if (!string.IsNullOrEmpty(data.SerialNo.Trim()))
            {
                List<RMAData> dataList = new List<RMAData>();
                List<string> SerialNoList = new List<string>();
                bool isProductSame = true;

                SerialNoList = GetSerialNoList(GetObservableCollectionRMADataList());
                if (SerialNoList.Contains(data.SerialNo.Trim().ToLower()))
                {
                    isProductSame = false;
                }

                dataList = (from x in _dataSource
                            where x.SerialNo.Trim().ToLower().Equals(data.SerialNo.Trim().ToLower())
                            select x).ToList();
                if ((dataList != null && dataList.Count == 0) && isProductSame)
                {
                    RMAData newRmaData = new RMAData();
                    newRmaData.SerialNo = data.SerialNo.Trim();
                    newRmaData.GetStock = data.GetStock.Trim();
                    newRmaData.IssueQty = data.IssueQty.Trim();                    
                    _dataSource.Add(newRmaData);
                    _tempDataSource.Add(newRmaData);
                    data.SerialNo = string.Empty;
                    comboSerialNo.Focus();
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.OkOption, "Serial Number Already Exists");
                    comboSerialNo.Focus();
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.OkOption, "Please Enter the Valid Serial No.");
                comboSerialNo.Focus();
            }
        }
        
        /// <summary>
        /// Removes every row whose serial equals rma.SerialNo from each collection and keeps the
        /// removed rows in _tempRowRMADataSource. The match is exact and case-sensitive. Null or
        /// empty collections are skipped.
        /// </summary>
        private void DeleteRMADataSource(List<ObservableCollection<RMAData>> rmalist, RMAData rma)
        {
            if (rmalist != null && rmalist.Count > 0)
            {
                foreach (ObservableCollection<RMAData> item in rmalist)
                {
                    if (item!=null && item.Count>0)
                    {
                        // Matches are gathered into a separate list first, so removing them from
                        // item does not change the collection being enumerated.
                        List<RMAData> rmaList = item.Where(x => x.SerialNo.Equals(rma.SerialNo)).Select(x => x).ToList();
                        if (rmaList != null && rmaList.Count > 0)
                        {
                            foreach (var row in rmaList)
                            {
                                _tempRowRMADataSource.Add(row);
                                item.Remove(row);
                            }
                        }
                    }
                }
            }
            
        }
        /// <summary>
        /// Flattens the serials of all collections into one list, lowercased but not trimmed; a
        /// null or empty list gives an empty result.
        /// </summary>
        private List<String> GetSerialNoList(List<ObservableCollection<RMAData>> rmalist)
        {
            List<String> serialNoList = new List<String>();
            if (rmalist != null && rmalist.Count > 0)
            {
                foreach (ObservableCollection<RMAData> rmaDataSource in rmalist)
                {
                    serialNoList.AddRange(rmaDataSource.Select(x => x.SerialNo.ToLower()).ToList());
                }
            }
            return serialNoList;
        }
        /// <summary>
        /// This overload returns serials as stored, without lowercasing.
        /// </summary>
        private List<String> GetSerialNoList(List<RMAData> rmalist)
        {
            List<String> serialNoList = new List<String>();
            if (rmalist != null && rmalist.Count > 0)
            {
                foreach (RMAData rmaData in rmalist)
                {
                    serialNoList.Add(rmaData.SerialNo);
                }
            }
            return serialNoList;
        }
        
        #endregion Methods

        #region toolpanel Events
        /// <summary>
        /// Deletes the first grid row whose serial equals the typed value, which is trimmed but
        /// compared case-sensitively. The entry is cleared whether or not a row matched, and
        /// nothing happens when the grid is empty. The edit-mode sold-out check in miDelete_Click
        /// is not applied on this path.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            #region Toolbar Functionality
            if (_dataSource.Count > 0)
            {                
                List<RMAData> dataList = (from x in _dataSource
                                          where x.SerialNo.Equals(data.SerialNo.Trim())
                                          select x).ToList();
                if (dataList != null && dataList.Count > 0)
                {
                    RMAData rma = dataList[0];
                    DeleteProcess(rma);                    
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.OkOption, "Invalid Serial Number.");
                    comboSerialNo.Focus();
                }
                data.SerialNo = string.Empty;
                comboSerialNo.Focus();
            }
            #endregion Toolbar Functionality
        }
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            
            if (_dataSource.Count > 0 && dgBody.CurrentCell.Item is RMAData)
            {                
                // The target is the row under the current cell, which may not be the row that was
                // right-clicked; nothing is deleted when no row's cell is current.
                RMAData rma = (dgBody.CurrentCell.Item as RMAData);
                if (_editMode)
                {
                    // For example, PreviousQty 1 and ValidAvailableQty 0 means stock under this
                    // barcode was used, so the row stays.
                    if (rma != null && rma.ValidAvailableQty < rma.PreviousQty)
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.OkOption, "You can't delete this row as the barcode sold out.");
                        return;
                    }
                }
        
                DeleteProcess(rma);                
            }
            comboSerialNo.Focus();
        }
        /// <summary>
        /// Runs only when the Yes/No prompt returns true. The row is moved to _deletingDataSource,
        /// and its serial is also dropped from _tempDataSource and from other products'
        /// collections.
        /// </summary>
        private void DeleteProcess(RMAData rma)
        {
            if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.OkOption, "Are you sure, want to delete the Row?", "Yes", "No"))
            {
                _dataSource.Remove(rma);
                _deletingDataSource.Add(rma);

                var dsRecord = _tempDataSource.Where(n => (n.SerialNo.Equals(rma.SerialNo)));
                var dsrecord = dsRecord.ToList<RMAData>();
                if (dsrecord != null && dsrecord.Count > 0)
                {
                    // Only the first matching session row is removed.
                    _tempDataSource.Remove(dsrecord[0]);
                }
                DeleteRMADataSource(GetObservableCollectionRMADataList(), rma);
                // Headers are set only as rows load, so the remaining rows are renumbered from the
                // new count.
                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _dataSource.Count);
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.OkOption, "Row deleted successfully.");
                comboSerialNo.Focus();
            }
        }       
        #endregion toolpanel Events

        #region Functions And Validation
        /// <summary>
        /// Writes the target first and the current count second: productQty 5 with 2 rows shows "5
        /// of 2". Does nothing for non-unique products.
        /// </summary>
        public void GetNoOfItemsQty()
        {
            if (_isUnique.Equals(1))
            {
                lblNoOfItemsQty.Text = productQty.ToString() + " of " + _dataSource.Count.ToString();
            }
        }
        /// <summary>
        /// Fills the grid with consecutive numeric serials starting at the typed value, and only
        /// while the grid is empty. Returns true after a numeric entry even when the grid was not
        /// empty; returns false for empty, non-numeric or clashing input.
        /// </summary>
        public bool VaidationForNumericData()
        {

            if (!string.IsNullOrEmpty(data.SerialNo))
            {
                long value = 0;
                bool result = long.TryParse(data.SerialNo, out value);
                if (result)
                {
                    if (_dataSource.Count.Equals(0))
                    {
                        // The first pass checks every value before any row is added, so one clash
                        // leaves the grid empty. Starting at 100 with productQty 3, it checks 100,
                        // 101 and 102.
                        for (int i = 0; i < productQty; i++)
                        {
                            if (DuplicatedataExistOrNot(value + i) && _dataSource.Count < productQty)
                            {
                                data.SerialNo = (value + i).ToString();
                            }
                            else
                            {
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.OkOption, "Serial Number Already Exists.");
                                comboSerialNo.Focus();
                                return false;
                            }

                        }
                        // The second pass sets SerialNo again each time because a successful add
                        // clears it. Each value goes through SerialNoAddingProcess, so a
                        // non-unique product gets only the first value and a message for each of
                        // the rest.
                        for (int i = 0; i < productQty; i++)
                        {
                            if (_dataSource.Count < productQty)
                            {
                                data.SerialNo = (value + i).ToString();
                                SerialNoAddingProcess();
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.OkOption, "Auto Increment Not Possible.");
                        comboSerialNo.Focus();
                    }
                    comboSerialNo.Focus();
                    return true;
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.OkOption, "Plese Enter Numeric Values.");
                    comboSerialNo.Focus();
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.OkOption, "Serial Number should not be Empty.");
                comboSerialNo.Focus();
            }
            return false;
        }
        /// <summary>
        /// Returns true when the value is free: not in other products' rows, not in this grid, and
        /// not reported by abh.GivenBarcodeExistorNot. Digits have no case, so the plain string
        /// form is compared.
        /// </summary>
        public bool DuplicatedataExistOrNot(long value)
        {
            List<RMAData> dataList = new List<RMAData>();
            List<String> SerialNoList = new List<string>();
            bool isProductSame = true;

            SerialNoList = GetSerialNoList(GetObservableCollectionRMADataList());
            if (SerialNoList.Contains(value.ToString()))
            {
                isProductSame = false;
            }

            dataList = (from x in _dataSource
                        where x.SerialNo.Trim().ToLower().Equals(value.ToString())
                        select x).ToList();
            if ((dataList != null && dataList.Count == 0 && !abh.GivenBarcodeExistorNot(value.ToString())) && isProductSame)            
                return true;            
            return false;
        }
        /// <summary>
        /// Collects the RMADataSource collections of every body row whose Product is non-null and
        /// has an Id different from this product's. It uses reflection, so any row type exposing
        /// those property names works. The current product is left out because its serials are
        /// checked against _dataSource instead.
        /// </summary>
        private List<ObservableCollection<RMAData>> GetObservableCollectionRMADataList()
        {
            List<ObservableCollection<RMAData>> rmalist = new List<ObservableCollection<RMAData>>();
            CommonMstData fcmd = new CommonMstData();
            foreach (var item in rmaDataSource)
            {
                fcmd = new CommonMstData();
                var properties = item.GetType().GetProperties();
                foreach (var pr in properties)
                {
                    if (pr.Name.Equals("Product"))
                    {
                        fcmd = (CommonMstData)pr.GetValue(item, null);
                        break;
                    }
                }
                if (fcmd != null)
                {
                    if (fcmd.Id != _product.Id)
                    {
                        foreach (var pr in properties)
                        {
                            if (pr.Name.Equals("RMADataSource"))
                            {
                                ObservableCollection<RMAData> rMADataSource = (ObservableCollection<RMAData>)pr.GetValue(item, null);
                                rmalist.Add(rMADataSource);
                                break;
                            }
                        }
                    }
                }
            }
            return rmalist;
        }
        #endregion Functions And Validation        
    }
}
