/*
 * Collects chassis numbers, each with engine, key, battery, wheel and narration details, for one
 * vehicle model line, up to the quantity it was opened with. The constructor copies the incoming
 * rows into the grid's collection, binds the entry panels to the shared `data` object and wires
 * events. Enter in the chassis box or the Add button sends a typed number through
 * ChassisNoAddingProcess, then ChassisNoAddingProcessForPVAndOS, then ChassisNoAddedToDataGrid.
 * That last step checks for duplicates in the grid, in every ChassisDataSource collection read by
 * reflection from the body rows, and in the database. The auto-increment route generates
 * series-plus-number values and feeds each through the same checks, while deletion removes a row
 * from the grid and from the body collections.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using System.Reflection;
using TalleTor;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    public partial class ChassisNoUC : UserControl
    {
        /// <summary>
        /// Set from the constructor argument in ConstructorLoadingProcess.
        /// </summary>
        public int _menuItemId = 0;
        public long vehicleModelId = 0;
        public long colorId = 0;
        /// <summary>
        /// The most rows the grid may hold; every add path compares _dataSource.Count against it.
        /// </summary>
        public int vehicleModelQty = 0;
        public int qtyCount = 0;
        private bool _editMode = false;
        /// <summary>
        /// Sent as TransId to the edit-mode database check in GivenChassisNoExistsOrNotAtEditMode.
        /// </summary>
        private long _editedTransId = 0;
        /// <summary>
        /// Entry object bound to wpHeader and wpHeader1. Each added row copies its fields, and
        /// after a successful add only ChassisNo is cleared.
        /// </summary>
        private ChassisData data;        
        /// <summary>
        /// Rows shown in dgBody. Its count drives the "x of y" label and the quantity limit.
        /// </summary>
        public ObservableCollection<ChassisData> _dataSource;
        /// <summary>
        /// Gets the same object instances as _dataSource at construction, but later adds and
        /// deletes change only _dataSource.
        /// </summary>
        public ObservableCollection<ChassisData> _tempDataSource;
        public IEnumerable<object> _bodyDataSource;
        /// <summary>
        /// Bound to wpAutoIncrementChassisData. It holds the series, starting number, increment
        /// rate, number of chassis and the auto-increment flag read by btnAdd_Click.
        /// </summary>
        public AutoIncrementChassisData _chassisIncrementData;
        public ObservableCollection<ChassisData> _deletingDataSource;
        private List<ChassisData> chassisNoDataList;
        private List<String> chassisSearchList;
        private ConfigurationHelper ch;
        private MSGHelper msh;
        private DataConnHelper dch;
        public CustomWindow cwin;
        /// <summary>
        /// Counts successful adds. AutoIncrementationChassisData resets it and uses it as its loop
        /// bound, so a rejected duplicate does not use up one of the requested slots.
        /// </summary>
        private int autoIncCount = 0;
        /// <summary>
        /// The order matters: the collections must exist before ConstructorLoadingProcess fills
        /// them, and _bodyDataSource must be assigned before GetPendigTypeIdFromBodyDataSource
        /// enumerates it.
        /// </summary>
        public ChassisNoUC(int menuItemId, long vmId, long clrId, decimal qty, ObservableCollection<ChassisData> dataSource, IEnumerable<object> bodyDataSource, Boolean editMode, long editedTransId)
        {
            InitializeComponent();
            this.data = new ChassisData();
            this.msh = new MSGHelper();
            this._editMode = editMode;
            this._editedTransId = editedTransId;
            this._chassisIncrementData = new AutoIncrementChassisData();
            this._dataSource = new ObservableCollection<ChassisData>();
            this._tempDataSource = new ObservableCollection<ChassisData>();
            this.chassisNoDataList = new List<ChassisData>();
            this.chassisSearchList = new List<String>();
            this.colorId = clrId;
            // Wraps this control in a CustomWindow sized 1200 by 600.
            cwin = new CustomWindow(this, "Ok", "Cancel", "Vehicle Chassis No's", true);            
            cwin.Width = 1200;
            cwin.Height = 600;
            ch = new ConfigurationHelper();
            this.dch = new DataConnHelper();
            ConstructorLoadingProcess(menuItemId, vmId, qty, dataSource);
            _bodyDataSource = bodyDataSource;
            // The Boolean result is ignored here; the call matters only for its side effect of
            // locking the inputs.
            GetPendigTypeIdFromBodyDataSource();
            GotFocusEvents();

        }
        /// <summary>
        /// Only loads the XAML. None of the collections, helpers or handlers set up by the other
        /// constructor exist on an instance built this way.
        /// </summary>
        public ChassisNoUC(Boolean configuration)
        {
            InitializeComponent();
        }
        /// <summary>
        /// Reads each body item's PendingTypeId property by reflection. On the first item whose
        /// value equals Without_Payment_With_Stock_Adjustment, it disables chassis entry, the
        /// auto-increment checkbox and editing of the detail columns, then returns false. It
        /// returns true when no item matches, including when the body source is empty.
        /// </summary>
        private Boolean GetPendigTypeIdFromBodyDataSource()
        {
            foreach (var item in _bodyDataSource)
            {
                PropertyInfo[] properties = item.GetType().GetProperties();
                foreach (PropertyInfo property in properties)
                {
                    if (property.Name.Equals("PendingTypeId"))
                    {
                        // Unboxing to Int32 requires the property's runtime value to be an int;
                        // any other type throws InvalidCastException.
                        Int32 pendingTypeId = (Int32)property.GetValue(item, null);
                        if (pendingTypeId > 0 && pendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.Without_Payment_With_Stock_Adjustment))
                        {
                            txtChassisNo.IsEnabled = false;
                            chbxChassisNoAutoIncrmentation.IsEnabled = false;
                            dgtcBatteryNo.IsReadOnly = true;
                            dgtcBatteryMake.IsReadOnly = true;
                            dgtcEngineNo.IsReadOnly = true;
                            dgtcKeyNo.IsReadOnly = true;
                            dgtcWheelType.IsReadOnly = true;
                            dgtmpMfgDate.IsReadOnly = true;
                            // Each new style is based on the column's existing cell style, so its
                            // setters are kept and only IsEnabled false is added.
                            dgtmpMfgDate.CellStyle = new Style(typeof(DataGridCell), dgtmpMfgDate.CellStyle) { Setters = { new Setter(UIElement.IsEnabledProperty, false) } };
                            dgtcAutoStart.CellStyle = new Style(typeof(DataGridCell), dgtcAutoStart.CellStyle) { Setters = { new Setter(UIElement.IsEnabledProperty, false) } };
                            dgtcDisc.CellStyle = new Style(typeof(DataGridCell), dgtcDisc.CellStyle) { Setters = { new Setter(UIElement.IsEnabledProperty, false) } };
                            if (dgtmpMfgDate.CellTemplate != null)
                            {
                                DatePicker dataPicker = dgtmpMfgDate.CellTemplate.LoadContent() as DatePicker;
                                if (dataPicker != null)
                                {
                                    dataPicker.IsEnabled = false;
                                    dataPicker.IsHitTestVisible = false;
                                    dataPicker.Focusable = false;
                                }
                            }
                            if (dgtcAutoStart.CellTemplate != null)
                            {
                                CheckBox cb = dgtcAutoStart.CellTemplate.LoadContent() as CheckBox;
                                if (cb != null)
                                {
                                    cb.IsEnabled = false;
                                    cb.IsHitTestVisible = false;
                                    cb.Focusable = false;
                                }
                            }
                            if (dgtcDisc.CellTemplate != null)
                            {
                                CheckBox cb = dgtcDisc.CellTemplate.LoadContent() as CheckBox;
                                if (cb != null)
                                {
                                    cb.IsEnabled = false;
                                    cb.IsHitTestVisible = false;
                                    cb.Focusable = false;
                                }
                            }
                            // Returns on the first match, so the remaining body items are not
                            // examined.
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Every handler wired here selects the box's whole text on focus, so typing replaces the
        /// old value instead of appending to it.
        /// </summary>
        private void GotFocusEvents()
        {
            this.txtEngineNo.GotFocus += new RoutedEventHandler(txtEngineNo_GotFocus);
            this.txtKeyNo.GotFocus += new RoutedEventHandler(txtKeyNo_GotFocus);
            this.txtBatteryNo.GotFocus += new RoutedEventHandler(txtBatteryNo_GotFocus);
            this.txtNarration.GotFocus += new RoutedEventHandler(txtNarration_GotFocus);
            this.txtWheelType.GotFocus += new RoutedEventHandler(txtWheelType_GotFocus);
            this.txtNoOfChassis.GotFocus += new RoutedEventHandler(txtNoOfChassis_GotFocus);
            this.txtStartingNo.GotFocus += new RoutedEventHandler(txtStartingNo_GotFocus);
            this.txtIncrementRate.GotFocus += new RoutedEventHandler(txtIncrementRate_GotFocus);
            this.txtChassisSeries.GotFocus += new RoutedEventHandler(txtChassisSeries_GotFocus);

            this.txtEngineNo1.GotFocus += new RoutedEventHandler(txtEngineNo1_GotFocus);
            this.txtKeyNo1.GotFocus += new RoutedEventHandler(txtKeyNo1_GotFocus);
            this.txtBatteryNo1.GotFocus += new RoutedEventHandler(txtBatteryNo1_GotFocus);
            this.txtBatteryMake1.GotFocus += new RoutedEventHandler(txtBatteryMake1_GotFocus);
            this.txtNarration1.GotFocus += new RoutedEventHandler(txtNarration1_GotFocus);
            this.txtWheelType1.GotFocus += new RoutedEventHandler(txtWheelType1_GotFocus);
        }

        private void txtBatteryMake1_GotFocus(object sender, RoutedEventArgs e)
        {
           this.txtBatteryMake1.SelectAll();
        }

        private void txtNarration1_GotFocus(object sender, RoutedEventArgs e)
        {
           this.txtNarration1.SelectAll();
        }

        private void txtWheelType1_GotFocus(object sender, RoutedEventArgs e)
        {
           this.txtWheelType1.SelectAll();
        }

        private void txtBatteryNo1_GotFocus(object sender, RoutedEventArgs e)
        {
           this.txtBatteryNo1.SelectAll();
        }

        private void txtKeyNo1_GotFocus(object sender, RoutedEventArgs e)
        {
           this.txtKeyNo1.SelectAll();
        }

        private void txtEngineNo1_GotFocus(object sender, RoutedEventArgs e)
        {
           this.txtEngineNo1.SelectAll();
        }

        private void txtChassisSeries_GotFocus(object sender, RoutedEventArgs e)
        {
           this.txtChassisSeries.SelectAll();
        }

        private void txtNarration_GotFocus(object sender, RoutedEventArgs e)
        {
           this.txtNarration.SelectAll();
        }

        private void txtNoOfChassis_GotFocus(object sender, RoutedEventArgs e)
        {
           this.txtNoOfChassis.SelectAll();
        }

        private void txtStartingNo_GotFocus(object sender, RoutedEventArgs e)
        {
           this.txtStartingNo.SelectAll();
        }

        private void txtWheelType_GotFocus(object sender, RoutedEventArgs e)
        {
           this.txtWheelType.SelectAll();
        }

        private void txtBatteryNo_GotFocus(object sender, RoutedEventArgs e)
        {
           this.txtBatteryNo.SelectAll();
        }

        private void txtKeyNo_GotFocus(object sender, RoutedEventArgs e)
        {
           this.txtKeyNo.SelectAll();
        }

        private void txtIncrementRate_GotFocus(object sender, RoutedEventArgs e)
        {
           this.txtIncrementRate.SelectAll();
        }

        private void txtEngineNo_GotFocus(object sender, RoutedEventArgs e)
        {
           this.txtEngineNo.SelectAll();
        }
        /// <summary>
        /// Copies each incoming row field by field into a new ChassisData, so editing in this grid
        /// does not change the caller's objects. The same new instance goes into both _dataSource
        /// and _tempDataSource. After copying, it binds the panels and grid and subscribes the
        /// handlers.
        /// </summary>
        public void ConstructorLoadingProcess(Int32 menuItemId, Int64 vmId, Decimal qty, ObservableCollection<ChassisData> dataSource)
        {
            _menuItemId = menuItemId;
            vehicleModelId = vmId;
            // The explicit decimal-to-int conversion truncates toward zero, so a quantity of 3.7
            // allows 3 rows.
            vehicleModelQty = (Int32)qty;
            foreach (ChassisData item in dataSource)
            {
                ChassisData obj = new ChassisData();
                obj.ChassisNo = item.ChassisNo;
                obj.VoucherNo = item.VoucherNo;
                obj.Date = item.Date;
                obj.EngineNo = item.EngineNo;
                obj.KeyNo = item.KeyNo;
                obj.ManufacturingDate = item.ManufacturingDate;
                obj.WheelType = item.WheelType;
                obj.AutoStart = item.AutoStart;
                obj.Disc = item.Disc;
                obj.BatteryNo = item.BatteryNo;
                obj.BatteryMake = item.BatteryMake;
                obj.Narration = item.Narration;
                obj.AgainstTransId = item.AgainstTransId;
                obj.Rate = item.Rate;
                _dataSource.Add(obj);
                _tempDataSource.Add(obj);
            }
            // For example, 2 copied rows with a quantity of 5 show "2 of 5".
            GetNoOfItemsQty();
            this.wpHeader.DataContext = this.data;
            this.wpHeader1.DataContext = this.data;
            this.wpAutoIncrementChassisData.DataContext = this._chassisIncrementData;
            this.dgBody.ItemsSource = _dataSource;
            // These subscriptions use +=, so each further call of this public method adds another
            // handler as well as appending the rows again.
            this.dgBody.LoadingRow += new System.EventHandler<System.Windows.Controls.DataGridRowEventArgs>(this.dgBody_LoadingRow);
            this.txtChassisNo.PreviewKeyDown += new KeyEventHandler(txtChassisNo_PreviewKeyDown);
            this.Loaded += new RoutedEventHandler(ChassisNoUC_Loaded);
            // Date and voucher number columns are always hidden in this control.
            this.dgtcDate.Visibility = Visibility.Collapsed;
            this.dgtcVoucherNo.Visibility = Visibility.Collapsed;
        }

        private void ChassisNoUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtChassisNo.Focus();
            txtChassisNo.SelectAll();
        }

        /// <summary>
        /// PreviewKeyDown sees Enter before the TextBox does. Enter always takes the manual route,
        /// whatever the auto-increment flag is.
        /// </summary>
        private void txtChassisNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ChassisNoAddingProcess();
            }
        }
        /// <summary>
        /// Row headers are 1-based positions. LoadingRow fires only as rows are realized, so
        /// DeleteProcess refreshes the headers itself after a removal.
        /// </summary>
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Looks up the row whose ChassisNo equals the typed value after trimming it. The match is
        /// exact and case-sensitive, unlike the lower-cased comparison used when adding, and only
        /// the first match is deleted. With an empty grid nothing happens and no message is shown.
        /// Otherwise the typed number is cleared whichever branch ran.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_dataSource.Count > 0)
            {
                List<ChassisData> chassisData = _dataSource.Where(x => x.ChassisNo.Equals(data.ChassisNo.Trim())).ToList();
                if (chassisData != null && chassisData.Count > 0)
                {
                    ChassisData objchassisData = chassisData[0];
                    DeleteProcess(objchassisData);
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Invalid Chassis Number.");
                    txtChassisNo.Focus();
                    txtChassisNo.SelectAll();
                }
                data.ChassisNo = String.Empty;
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
            }
        }
        public void GetNoOfItemsQty()
        {
            // Produces text such as "4 of 10": current grid rows against vehicleModelQty.
            lblNoOfItemsQty.Text = _dataSource.Count.ToString() + " of " + vehicleModelQty.ToString();
        }
        /// <summary>
        /// Checking shows the auto-increment panel and hides the inventory group; it also clears
        /// and disables the manual chassis box. Unchecking reverses this and resets the series,
        /// starting number and rate, but leaves NoOfChassis as it was.
        /// </summary>
        private void chbxChassisNoAutoIncrmentation_Click(object sender, RoutedEventArgs e)
        {
            if (chbxChassisNoAutoIncrmentation.IsChecked == true)
            {
                this.spAutoIncrementChassis.Visibility = Visibility.Visible;
                this.data.ChassisNo = string.Empty;
                this.txtChassisNo.IsEnabled = false;
                this.lblNoOfChassis.Visibility = Visibility.Visible;
                this.txtNoOfChassis.Visibility = Visibility.Visible;
                this.wpHeader1.Visibility = Visibility.Visible;
                this.gbInventory.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.spAutoIncrementChassis.Visibility = Visibility.Collapsed;
                this.lblNoOfChassis.Visibility = Visibility.Collapsed;
                this.txtNoOfChassis.Visibility = Visibility.Collapsed;
                this.txtChassisNo.IsEnabled = true;
                this._chassisIncrementData.ChassisSeries = string.Empty;
                this._chassisIncrementData.StartingNo = 0;
                this._chassisIncrementData.IncrementRate = 0;
                this.wpHeader1.Visibility = Visibility.Collapsed;
                this.gbInventory.Visibility = Visibility.Visible;
            }

        }        
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // The route is chosen by the flag on _chassisIncrementData, not by reading the
            // checkbox's IsChecked.
            if (_chassisIncrementData.ChassisNoAutoIncrmentation == 1)
            {
                AutoIncrementationChassisData();
            }
            else
            {
                ChassisNoAddingProcess();
            }
            
        }
        /// <summary>
        /// With the flag at 1 and an empty ChassisNo under the limit, the first branch still
        /// passes. ChassisNoAddingProcessForPVAndOS then reports the empty number. At or over the
        /// limit, a non-empty number reaches the third branch, and so does an empty one with the
        /// flag at 1.
        /// </summary>
        public void ChassisNoAddingProcess()
        {                        
            if ((!string.IsNullOrEmpty(data.ChassisNo) || _chassisIncrementData.ChassisNoAutoIncrmentation == 1) && _dataSource.Count < vehicleModelQty)
            {
                ChassisNoAddingProcessForPVAndOS();
            }
            else if (string.IsNullOrEmpty(data.ChassisNo) && _chassisIncrementData.ChassisNoAutoIncrmentation == 0)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Chassis Number should not be Empty.");
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
            }
            else if (!(_dataSource.Count < vehicleModelQty))
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "All Chassis Numbers are Added");
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
            }            
        }

        
        /// <summary>
        /// Called directly by the auto-increment loop for each generated number, so it repeats the
        /// empty and limit checks itself. At the limit it shows the "Serial Numbers" message, not
        /// the "Chassis Numbers" one.
        /// </summary>
        public void ChassisNoAddingProcessForPVAndOS()
        {
            if (!string.IsNullOrEmpty(data.ChassisNo) && _dataSource.Count < vehicleModelQty)
            {
                ChassisNoAddedToDataGrid();
            }
            else if (string.IsNullOrEmpty(data.ChassisNo))
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Chassis Number should not be Empty.");
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
            }
            else if (!(_dataSource.Count < vehicleModelQty))
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "All Serial Numbers are Added");
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
            }
        }
        /// <summary>
        /// Runs three duplicate checks and adds the row only if all three pass. First, the trimmed,
        /// lower-cased input must not be among the lower-cased numbers in the body rows'
        /// ChassisDataSource collections. Second, it must not match any grid row, with both sides
        /// trimmed and lower-cased. Third, the database check for the current mode must report the
        /// number as not found. The database query runs even when a local check has already failed.
        /// </summary>
        public void ChassisNoAddedToDataGrid()
        {
            List<ChassisData> chassisData = new List<ChassisData>();
            List<ObservableCollection<ChassisData>> datalist = new List<ObservableCollection<ChassisData>>();
            List<string> chassisNoList = new List<string>();
            Boolean chassisNoListNOtExits = true;
            datalist = GetObservableCollectionChassisDataList();
            chassisNoList = GetChassisNoList(datalist);
            // Stored values are lower-cased but not trimmed, while the input is trimmed. For
            // example, a stored "AB12 " becomes "ab12 " and does not match an input of " ab12".
            if (chassisNoList.Contains(data.ChassisNo.Trim().ToLower()))
            {
                chassisNoListNOtExits = false;
            }
            chassisData = _dataSource.Where(x => x.ChassisNo.Trim().ToLower().Equals(data.ChassisNo.Trim().ToLower())).ToList();
            Boolean chassisNoExits = false;
            if (_editMode == false)
            {
                // The database check receives data.ChassisNo as typed, without trimming.
                chassisNoExits = GivenChassisNoExistsOrNot(data.ChassisNo);
            }
            else
            {
                chassisNoExits = GivenChassisNoExistsOrNotAtEditMode(data.ChassisNo);
            }
            if ((chassisData != null && chassisData.Count == 0 && chassisNoExits == false) && chassisNoListNOtExits == true)
            {
                ChassisData obj = new ChassisData();
                obj.ChassisNo = data.ChassisNo.Trim();
                obj.ChassisNo = data.ChassisNo;
                obj.VoucherNo = data.VoucherNo;
                obj.Date = data.Date;
                obj.EngineNo = data.EngineNo;
                obj.KeyNo = data.KeyNo;
                obj.ManufacturingDate = data.ManufacturingDate;
                obj.WheelType = data.WheelType;
                obj.AutoStart = data.AutoStart;
                obj.Disc = data.Disc;
                obj.BatteryNo = data.BatteryNo;
                obj.BatteryMake = data.BatteryMake;
                obj.Narration = data.Narration;
                obj.AgainstTransId = data.AgainstTransId;
                obj.Rate = data.Rate;
                obj.Narration = data.Narration;
                // A new object is added, so later edits to `data` for the next entry do not change
                // this row. Only ChassisNo is cleared below; the other detail fields carry over to
                // the next entry.
                this._dataSource.Add(obj);
                GetNoOfItemsQty();
                data.ChassisNo = String.Empty;
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
                // This increment happens for both manual and generated adds.
                // AutoIncrementationChassisData relies on it to know how many of its numbers were
                // accepted.
                autoIncCount = autoIncCount + 1;
            }
            else
            {
                // The same message is shown whichever of the three checks found the duplicate.
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Serial Number Already Exists");
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
            }
        }
        /// <summary>
        /// Sends the number and the PurchaseVoucher, OpeningStock and VehicleReceipts menu item ids
        /// as XML attributes to the CheckChassisExistsOrnot procedure. Only a result of exactly "0"
        /// counts as not existing; any other string, including null or empty, counts as existing
        /// and blocks the add.
        /// </summary>
        private Boolean GivenChassisNoExistsOrNot(String chassisNo)
        {
            XElement Xelement = new XElement("ChassisNoData", new XAttribute("ChassisNo", chassisNo),
                new XAttribute("PVMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PurchaseVoucher)),
                new XAttribute("OSMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.OpeningStock)),
                new XAttribute("VReceiptsMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.VehicleReceipts)));
            String result = this.dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.CheckChassisExistsOrnot.ToString(), Xelement, TalleTor.LandevelEnums.TransType.Inventory.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                if (result == "0")
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Same result rule as GivenChassisNoExistsOrNot, but it calls the edit-mode procedure and
        /// sends the number with the edited transaction id as TransId.
        /// </summary>
        private Boolean GivenChassisNoExistsOrNotAtEditMode(String chassisNo)
        {
            XElement Xelement = new XElement("ChassisNoData", new XAttribute("ChassisNo", chassisNo), new XAttribute("TransId", _editedTransId));
            String result = this.dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.CheckChassisExistsOrnotAtEditMode.ToString(), Xelement, TalleTor.LandevelEnums.TransType.InventoryAtEdit.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                if (result == "0")
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Needs a non-null series, a non-zero rate, and room for NoOfChassis more rows under
        /// vehicleModelQty. It generates series plus number, starting at StartingNo and stepping by
        /// IncrementRate. The loop stops when NoOfChassis numbers have been accepted or the number
        /// reaches StartingNo + NoOfChassis × rate. For example, series "CH", start 100, rate 5 and
        /// count 3 give an end of 115 and try CH100, CH105 and CH110. If CH105 is a duplicate, only
        /// 2 rows are added when the number reaches 115. It always returns false.
        /// </summary>
        public Boolean AutoIncrementationChassisData()
        {
            // An empty series passes this null check, so the generated numbers are then just the
            // digits.
            if (_chassisIncrementData.ChassisSeries != null && _chassisIncrementData.IncrementRate != 0)
            {
                if (!((_dataSource.Count + _chassisIncrementData.NoOfChassis) > vehicleModelQty))
                {
                    Int32 ChassisNo = 0;
                    autoIncCount = 0;
                    Int32 EndingNo = _chassisIncrementData.StartingNo + (_chassisIncrementData.NoOfChassis * _chassisIncrementData.IncrementRate);
                    ChassisNo = _chassisIncrementData.StartingNo;

                    while (autoIncCount < _chassisIncrementData.NoOfChassis && ChassisNo != EndingNo)
                    {
                        // Overwrites whatever was in the shared entry object. If the last
                        // generated number is rejected, it stays in data.ChassisNo after the loop,
                        // because only a successful add clears it.
                        data.ChassisNo = _chassisIncrementData.ChassisSeries + ChassisNo.ToString();

                        if (!string.IsNullOrEmpty(data.ChassisNo))
                        {
                            ChassisNoAddingProcessForPVAndOS();
                        }
                        ChassisNo = ChassisNo + _chassisIncrementData.IncrementRate;
                    }                    
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Enter Valid NoofChassis");
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Enter ChassisSeries And ChassisIncrementRate");
            }
            return false;
        }

        /// <summary>
        /// Reads the ChassisDataSource property of each body item by reflection. Items without that
        /// property contribute nothing. The cast requires the value to be an
        /// ObservableCollection&lt;ChassisData&gt;.
        /// </summary>
        private List<ObservableCollection<ChassisData>> GetObservableCollectionChassisDataList()
        {
            List<ObservableCollection<ChassisData>> listdatalist = new List<ObservableCollection<ChassisData>>();
            foreach (var item in _bodyDataSource)
            {
                PropertyInfo[] properties = item.GetType().GetProperties();
                foreach (PropertyInfo property in properties)
                {
                    if (property.Name.Equals("ChassisDataSource"))
                    {
                        ObservableCollection<ChassisData> datalist = (ObservableCollection<ChassisData>)property.GetValue(item, null);
                        listdatalist.Add(datalist);
                    }
                }
            }
            return listdatalist;
        }
        /// <summary>
        /// Flattens all collections into one list of chassis numbers, lower-cased but not trimmed.
        /// A null or empty outer list gives an empty result.
        /// </summary>
        private List<string> GetChassisNoList(List<ObservableCollection<ChassisData>> chassisNoList)
        {
            List<string> chassiList = new List<string>();
            if (chassisNoList != null && chassisNoList.Count > 0)
            {
                foreach (ObservableCollection<ChassisData> item in chassisNoList)
                {
                    chassiList.AddRange(item.Select(x => x.ChassisNo.ToLower()).ToList());
                }
            }
            return chassiList;
        }
        /// <summary>
        /// Deletes the item of the grid's current cell, after switching selection to full rows. The
        /// chassis box is refocused even when the grid is empty and nothing is deleted.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {            
            DataGridCellInfo cell = dgBody.CurrentCell;
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_dataSource.Count > 0)
            {
                ChassisData chassis = dgBody.CurrentCell.Item as ChassisData;
                DeleteProcess(chassis);
            }
            txtChassisNo.Focus();
            txtChassisNo.SelectAll();
        }

        /// <summary>
        /// Acts only if the user answers Yes. It removes the row from the grid and every row with
        /// the same number from the body collections. It then renumbers the row headers, confirms,
        /// and updates the count label.
        /// </summary>
        private void DeleteProcess(ChassisData chassis)
        {
            if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No"))
            {
                this._dataSource.Remove(chassis);
                DeleteChassisDataSource(GetObservableCollectionChassisDataList(), chassis);
                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _dataSource.Count);
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Row deleted successfully.");
                GetNoOfItemsQty();
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
            }
        }
        /// <summary>
        /// Matching is exact and case-sensitive on ChassisNo. Null or empty outer lists and inner
        /// collections are skipped.
        /// </summary>
        private void DeleteChassisDataSource(List<ObservableCollection<ChassisData>> chassislist, ChassisData chassis)
        {
            if (chassislist != null && chassislist.Count > 0)
            {
                foreach (ObservableCollection<ChassisData> item in chassislist)
                {
                    if (item != null && item.Count > 0)
                    {
                        // The matches are copied into a separate list first, because removing
                        // items from an ObservableCollection while enumerating it throws.
                        List<ChassisData> removelist = item.Where(x => x.ChassisNo.Equals(chassis.ChassisNo)).Select(x => x).ToList();
                        if (removelist != null && removelist.Count > 0)
                        {
                            foreach (ChassisData removechassis in removelist)
                            {
                                item.Remove(removechassis);
                            }
                        }
                    }
                }
            }
        }

        private void btnSearch_Click_1(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// When a Disc checkbox loads, it takes focus and flips its value only if the pointer is
        /// over it at that moment. A checkbox loaded without the mouse over it keeps its value.
        /// </summary>
        private void chbxDisc_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox focuscontrol = sender as CheckBox;
            focuscontrol.Focus();
            if (focuscontrol.IsMouseOver && focuscontrol.IsChecked != true)
            {
                focuscontrol.IsChecked = true;
            }
            else if (focuscontrol.IsMouseOver && focuscontrol.IsChecked == true)
            {
                focuscontrol.IsChecked = false;
            }
        }

        /// <summary>
        /// Same focus and toggle behaviour as chbxDisc_Loaded, applied to the AutoStart checkbox.
        /// </summary>
        private void chbxAutoStart_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox focuscontrol = sender as CheckBox;
            focuscontrol.Focus();
            if (focuscontrol.IsMouseOver && focuscontrol.IsChecked != true)
            {
                focuscontrol.IsChecked = true;
            }
            else if (focuscontrol.IsMouseOver && focuscontrol.IsChecked == true)
            {
                focuscontrol.IsChecked = false;
            }
        }
    }
}
