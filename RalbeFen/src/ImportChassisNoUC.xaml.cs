/*
 * Collects chassis numbers, with engine, key, battery and other details, for one vehicle model
 * line in a popup hosted by a CustomWindow, up to a quantity passed in. The constructor copies any
 * existing rows into the grid, adding the model prefix where it is missing, and locks entry when a
 * body row carries the goods-receipt VR pending type. Numbers are entered one at a time, through
 * Enter or the Add button, or generated as a batch from a series, a start and a step. Both paths
 * end in ChassisNoAddedToDataGrid, which rejects numbers already in this grid, in other body rows'
 * ChassisDataSource collections, or reported by a stored-procedure lookup. Deleting a row removes
 * it from the grid and from every body row's collection.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    public partial class ImportChassisNoUC : UserControl
    {

        #region Variable Declaration

        /// <summary>
        /// Menu item that opened the popup; the constructor compares it with OSPendingQuantityPopUp
        /// to choose the layout.
        /// </summary>
        public int _menuItemId = 0;
        public long vehicleModelId = 0;
        public long colorId = 0;
        /// <summary>
        /// Upper limit on rows in the grid; every add path checks _dataSource.Count against it.
        /// </summary>
        public int vehicleModelQty = 0;
        public int qtyCount = 0;
        /// <summary>
        /// Chooses which stored-procedure duplicate check ChassisNoAddedToDataGrid runs.
        /// </summary>
        private bool _editMode = false;
        /// <summary>
        /// Sent as TransId to the edit-mode duplicate check.
        /// </summary>
        private long _editedTransId = 0;
        /// <summary>
        /// Entry row bound to both header panels; its ChassisNo and detail fields are read when a
        /// row is added and cleared after each success.
        /// </summary>
        private ImportChassisData data;
        /// <summary>
        /// Rows shown in dgBody; this is the collection that add and delete change.
        /// </summary>
        public ObservableCollection<ImportChassisData> _dataSource;
        /// <summary>
        /// Holds the same row objects that were loaded in the constructor, not the rows added
        /// later.
        /// </summary>
        public ObservableCollection<ImportChassisData> _tempDataSource;

        /// <summary>
        /// Parent body rows, read only by reflection through their PendingTypeId and
        /// ChassisDataSource properties.
        /// </summary>
        public IEnumerable<dynamic> _bodyDataSource;

        /// <summary>
        /// Bound to the auto-increment panel; supplies the series, starting number, step, batch
        /// size and the mode flag.
        /// </summary>
        public AutoIncrementChassisData _chassisIncrementData;

        /// <summary>
        /// Counts successful adds; AutoIncrementationChassisData resets it and uses it to stop its
        /// loop.
        /// </summary>
        private int autoIncCount = 0;

        public ObservableCollection<ImportChassisData> _deletingDataSource = new ObservableCollection<ImportChassisData>();

        private List<ImportChassisData> chassisNoDataList;
        private List<string> chassisSearchList;
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        private MSGHelper msh;
        /// <summary>
        /// Window wrapping this control with Ok and Cancel buttons.
        /// </summary>
        public CustomWindow cwin;

        #endregion

        public ImportChassisNoUC(int menuItemId, long vmId, long clrId, decimal qty, ObservableCollection<ImportChassisData> dataSource, IEnumerable<dynamic> bodyDataSource, bool editMode, long editedTransId)
        {
            // The order here matters: data and both collections must exist before
            // ConstructorLoadingProcess, which calls data.GetChassisPrefixBasedonModel and fills
            // the collections, and _bodyDataSource must be set before
            // GetPendigTypeIdFromBodyDataSource reads it.
            InitializeComponent();
            data = new ImportChassisData();
            _editMode = editMode;
            _editedTransId = editedTransId;
            _chassisIncrementData = new AutoIncrementChassisData();
            _dataSource = new ObservableCollection<ImportChassisData>();
            _tempDataSource = new ObservableCollection<ImportChassisData>();
            chassisNoDataList = new List<ImportChassisData>();
            msh = new MSGHelper();
            chassisSearchList = new List<string>();
            colorId = clrId;
            cwin = new CustomWindow(this, "Ok", "Cancel", "Vehicle Chassis No's", true);
            cwin.Width = 1000;
            cwin.Height = 550;
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            ConstructorLoadingProcess(menuItemId, vmId, qty, dataSource);
            _bodyDataSource = bodyDataSource;
            GetPendigTypeIdFromBodyDataSource();
            GotFocusEvents();
            gbInventory1.Visibility = Visibility.Collapsed;
            // For the OS pending-quantity popup the inventory group is hidden and the window is
            // shortened from 550 to 350.
            if (menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.OSPendingQuantityPopUp))
            {
                gbInventory.Visibility = Visibility.Collapsed;
                cwin.Height = 350;
            }
            wpAutoIncrementChassisData.Visibility = Visibility.Collapsed;
        }

        #region Constructor with bool configuration parameter
        /// <summary>
        /// Only the XAML is loaded; the collections, helpers and window stay unset.
        /// </summary>
        public ImportChassisNoUC(bool configuration)
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Scans every property of every body row by reflection and looks for PendingTypeId. The
        /// value is unboxed straight to int, so the property must hold an int. At the first row
        /// with the goods-receipt VR pending type, it disables manual and auto-increment entry,
        /// makes the detail columns read-only and returns false; if no row has that type it returns
        /// true.
        /// </summary>
        private bool GetPendigTypeIdFromBodyDataSource()
        {
            foreach (object d in _bodyDataSource)
            {
                PropertyInfo[] pis = d.GetType().GetProperties();
                foreach (PropertyInfo pi in pis)
                {
                    if (pi.Name.Equals("PendingTypeId"))
                    {
                        int pendingTypeId = (int)pi.GetValue(d, null);

                        if (pendingTypeId > 0)
                        {
                            if (pendingTypeId == Convert.ToInt32(LandevelEnums.PendingType.GoodsReceiptVRPendingNote))
                            {
                                txtChassisNo.IsEnabled = false;
                                chbxChassisNoAutoIncrmentation.IsEnabled = false;

                                dgtcBatteryNo.IsReadOnly = true;
                                dgtcBatteryMake.IsReadOnly = true;
                                dgtcEngineNo.IsReadOnly = true;
                                dgtcKeyNo.IsReadOnly = true;
                                dgtcWheelType.IsReadOnly = true;
                                dgtmpMfgDate.IsReadOnly = true;
                                // DatePicker and CheckBox columns have no IsReadOnly effect on
                                // their template controls, so a derived cell style that turns
                                // IsEnabled off is layered over each column's existing style.
                                dgtmpMfgDate.CellStyle = new Style(typeof(DataGridCell), dgtmpMfgDate.CellStyle) { Setters = { new Setter(UIElement.IsEnabledProperty, false) } };
                                dgtcAutoStart.CellStyle = new Style(typeof(DataGridCell), dgtcAutoStart.CellStyle) { Setters = { new Setter(UIElement.IsEnabledProperty, false) } };
                                dgtcDisc.CellStyle = new Style(typeof(DataGridCell), dgtcDisc.CellStyle) { Setters = { new Setter(UIElement.IsEnabledProperty, false) } };
                                if (dgtmpMfgDate.CellTemplate != null)
                                {
                                    // LoadContent builds a new instance from the template, and the
                                    // flags below are set on that instance.
                                    DatePicker dp = dgtmpMfgDate.CellTemplate.LoadContent() as DatePicker;

                                    if (dp != null)
                                    {
                                        dp.IsEnabled = false;
                                        dp.IsHitTestVisible = false;
                                        dp.Focusable = false;
                                    }
                                }
                                if (dgtcAutoStart.CellTemplate != null)
                                {
                                    CheckBox dgtAutoStart = dgtcAutoStart.CellTemplate.LoadContent() as CheckBox;

                                    if (dgtAutoStart != null)
                                    {
                                        dgtAutoStart.IsEnabled = false;
                                        dgtAutoStart.IsHitTestVisible = false;
                                        dgtAutoStart.Focusable = false;
                                    }
                                }
                                if (dgtcDisc.CellTemplate != null)
                                {
                                    CheckBox dgtDisc = dgtcDisc.CellTemplate.LoadContent() as CheckBox;

                                    if (dgtDisc != null)
                                    {
                                        dgtDisc.IsEnabled = false;
                                        dgtDisc.IsHitTestVisible = false;
                                        dgtDisc.Focusable = false;
                                    }
                                }
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Every text box wired here selects its whole text on focus, so typing replaces the old
        /// value instead of appending to it.
        /// </summary>
        private void GotFocusEvents()
        {
            txtEngineNo.GotFocus += new RoutedEventHandler(txtEngineNo_GotFocus);
            txtKeyNo.GotFocus += new RoutedEventHandler(txtKeyNo_GotFocus);
            txtBatteryNo.GotFocus += new RoutedEventHandler(txtBatteryNo_GotFocus);
            txtNarration.GotFocus += new RoutedEventHandler(txtNarration_GotFocus);
            txtWheelType.GotFocus += new RoutedEventHandler(txtWheelType_GotFocus);

            //auto inc
            txtNoOfChassis.GotFocus += new RoutedEventHandler(txtNoOfChassis_GotFocus);
            txtStartingNo.GotFocus += new RoutedEventHandler(txtStartingNo_GotFocus);
            txtIncrementRate.GotFocus += new RoutedEventHandler(txtIncrementRate_GotFocus);
            txtChassisSeries.GotFocus += new RoutedEventHandler(txtChassisSeries_GotFocus);
            txtEngineNo1.GotFocus += new RoutedEventHandler(txtEngineNo1_GotFocus);
            txtKeyNo1.GotFocus += new RoutedEventHandler(txtKeyNo1_GotFocus);
            txtBatteryNo1.GotFocus += new RoutedEventHandler(txtBatteryNo1_GotFocus);
            txtBatteryMake1.GotFocus += new RoutedEventHandler(txtBatteryMake1_GotFocus);
            txtNarration1.GotFocus += new RoutedEventHandler(txtNarration1_GotFocus);
            txtWheelType1.GotFocus += new RoutedEventHandler(txtWheelType1_GotFocus);
        }

        private void txtBatteryMake1_GotFocus(object sender, RoutedEventArgs e)
        {
            txtBatteryMake1.SelectAll();
        }

        private void txtNarration1_GotFocus(object sender, RoutedEventArgs e)
        {
            txtNarration1.SelectAll();
        }

        private void txtWheelType1_GotFocus(object sender, RoutedEventArgs e)
        {
            txtWheelType1.SelectAll();
        }

        private void txtBatteryNo1_GotFocus(object sender, RoutedEventArgs e)
        {
            txtBatteryNo1.SelectAll();
        }

        private void txtKeyNo1_GotFocus(object sender, RoutedEventArgs e)
        {
            txtKeyNo1.SelectAll();
        }

        private void txtEngineNo1_GotFocus(object sender, RoutedEventArgs e)
        {
            txtEngineNo1.SelectAll();
        }

        private void txtChassisSeries_GotFocus(object sender, RoutedEventArgs e)
        {
            txtChassisSeries.SelectAll();
        }

        private void txtNarration_GotFocus(object sender, RoutedEventArgs e)
        {
            txtNarration.SelectAll();
        }

        private void txtNoOfChassis_GotFocus(object sender, RoutedEventArgs e)
        {
            txtNoOfChassis.SelectAll();
        }

        private void txtStartingNo_GotFocus(object sender, RoutedEventArgs e)
        {
            txtStartingNo.SelectAll();
        }

        private void txtWheelType_GotFocus(object sender, RoutedEventArgs e)
        {
            txtWheelType.SelectAll();
        }

        private void txtBatteryNo_GotFocus(object sender, RoutedEventArgs e)
        {
            txtBatteryNo.SelectAll();
        }

        private void txtKeyNo_GotFocus(object sender, RoutedEventArgs e)
        {
            txtKeyNo.SelectAll();
        }

        private void txtIncrementRate_GotFocus(object sender, RoutedEventArgs e)
        {
            txtIncrementRate.SelectAll();
        }

        private void txtEngineNo_GotFocus(object sender, RoutedEventArgs e)
        {
            txtEngineNo.SelectAll();
        }

        /// <summary>
        /// Copies each incoming row into a new ImportChassisData rather than reusing it, and puts
        /// the same copy into both _dataSource and _tempDataSource. The decimal quantity is
        /// truncated by the int cast, so 3.7 becomes a limit of 3.
        /// </summary>
        public void ConstructorLoadingProcess(int menuItemId, long vmId, decimal qty, ObservableCollection<ImportChassisData> dataSource)
        {
            _menuItemId = menuItemId;
            vehicleModelId = vmId;
            vehicleModelQty = (int)qty;
            foreach (var item in dataSource)
            {
                ImportChassisData cData = new ImportChassisData();
                // The prefix is looked up again for every row even though vmId does not change
                // inside the loop.
                cData.ChassisPrefix = data.GetChassisPrefixBasedonModel(vmId);
                // Contains accepts the prefix anywhere in the number. With prefix "AB", "123"
                // becomes "AB123", while "AB123" and "XAB1" are kept as they are.
                if (item.ChassisNo.Trim().Contains(cData.ChassisPrefix.Trim()))
                {
                    cData.ChassisNo = item.ChassisNo.Trim();
                }
                else
                {
                    cData.ChassisNo = cData.ChassisPrefix.Trim() + item.ChassisNo.Trim();
                }
                cData.EngineNo = item.EngineNo;
                cData.KeyNo = item.KeyNo;
                cData.ManufacturingDate = item.ManufacturingDate;
                cData.WheelType = item.WheelType;
                cData.AutoStart = item.AutoStart;
                cData.Disc = item.Disc;
                cData.BatteryNo = item.BatteryNo;
                cData.BatteryMake = item.BatteryMake;
                cData.Narration = item.Narration;
                cData.AgainstTransId = item.AgainstTransId;
                cData.Rate = item.Rate;

                _dataSource.Add(cData);
                _tempDataSource.Add(cData);
            }
            // Called once after the loop so the counter shows the loaded rows, for example "2 of
            // 5".
            GetNoOfItemsQty();
            wpHeader.DataContext = data;
            wpHeader1.DataContext = data;
            wpAutoIncrementChassisData.DataContext = _chassisIncrementData;
            dgBody.ItemsSource = _dataSource;
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            // PreviewKeyDown sees Return before the text box handles it, so Enter in the chassis
            // box adds a row the same way the Add button does in manual mode.
            txtChassisNo.PreviewKeyDown += new KeyEventHandler(txtChassisNo_PreviewKeyDown);
            // Focus is set on Loaded rather than in the constructor, because the text box cannot
            // take focus until it is in the visual tree.
            Loaded += ChassisNoUC_Loaded;
        }

        private void ChassisNoUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtChassisNo.Focus();
            txtChassisNo.SelectAll();
        }

        private void txtChassisNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ChassisNoAddingProcess();
            }
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based, so index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Deletes by the number typed in the header box. The match is an exact, case-sensitive
        /// Equals against stored numbers, which already carry the model prefix, so the typed value
        /// must include it; only the first match is deleted.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_dataSource.Count > 0)
            {
                List<ImportChassisData> chassisData = _dataSource
                                                          .Where(x => x.ChassisNo.Equals(data.ChassisNo.Trim()))
                                                          .ToList();
                if (chassisData != null && chassisData.Count > 0)
                {
                    ImportChassisData chassisData1 = chassisData[0];
                    DeleteProcess(chassisData1);
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Invalid Chassis Number.");
                    txtChassisNo.Focus();
                    txtChassisNo.SelectAll();
                }

                // The box is cleared and focused whether or not a match was found.
                data.ChassisNo = string.Empty;
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
            }
        }

        /// <summary>
        /// Shows the row count against the limit; add and delete both call it so the label stays
        /// current.
        /// </summary>
        public void GetNoOfItemsQty()
        {
            lblNoOfItemsQty.Text = _dataSource.Count.ToString() + " of " + vehicleModelQty.ToString();
        }

        #region chbxChassisNoAutoIncrmentation_Click

        /// <summary>
        /// Checking the box switches to batch mode: manual entry is disabled, the batch-size field
        /// and second header appear and inventory is hidden. Unchecking restores manual entry and
        /// resets series, start and step, but leaves NoOfChassis as it was.
        /// </summary>
        private void chbxChassisNoAutoIncrmentation_Click(object sender, RoutedEventArgs e)
        {
            if (chbxChassisNoAutoIncrmentation.IsChecked == true)
            {
                spAutoIncrementChassis.Visibility = Visibility.Visible;
                data.ChassisNo = string.Empty;
                txtChassisNo.IsEnabled = false;
                lblNoOfChassis.Visibility = Visibility.Visible;
                txtNoOfChassis.Visibility = Visibility.Visible;
                wpHeader1.Visibility = Visibility.Visible;
                gbInventory.Visibility = Visibility.Collapsed;
            }
            else
            {
                spAutoIncrementChassis.Visibility = Visibility.Collapsed;
                lblNoOfChassis.Visibility = Visibility.Collapsed;
                txtNoOfChassis.Visibility = Visibility.Collapsed;
                txtChassisNo.IsEnabled = true;
                _chassisIncrementData.ChassisSeries = string.Empty;
                _chassisIncrementData.StartingNo = 0;
                _chassisIncrementData.IncrementRate = 0;
                wpHeader1.Visibility = Visibility.Collapsed;
                gbInventory.Visibility = Visibility.Visible;
            }
        }

        #endregion

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // A flag value of 1 selects batch generation; any other value adds the single typed
            // number.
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
        /// Manual-entry gate. It goes on when there is a number, or batch mode is on, and room is
        /// left. The inner method repeats the empty check, so batch mode with an empty number still
        /// ends in the empty-number message.
        /// </summary>
        public void ChassisNoAddingProcess()
        {
            if ((!string.IsNullOrEmpty(data.ChassisNo) || _chassisIncrementData.ChassisNoAutoIncrmentation == 1) && _dataSource.Count < vehicleModelQty)
            {
                ChassisNoAddingProcessForPVAndOS();
            }
            else if (string.IsNullOrEmpty(data.ChassisNo) && _chassisIncrementData.ChassisNoAutoIncrmentation == 0)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, "Chassis Number should not be Empty.");
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
            }
            else if (!(_dataSource.Count < vehicleModelQty))
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, "All Chassis Numbers are Added");
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
            }
        }

        /// <summary>
        /// Second gate used by both entry paths; AutoIncrementationChassisData calls it directly
        /// for each generated number, so the limit check here is what stops a batch once the grid
        /// is full.
        /// </summary>
        public void ChassisNoAddingProcessForPVAndOS()
        {
            if (!string.IsNullOrEmpty(data.ChassisNo) && _dataSource.Count < vehicleModelQty)
            {
                ChassisNoAddedToDataGrid();
            }
            else if (string.IsNullOrEmpty(data.ChassisNo))
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, "Chassis Number should not be Empty.");
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
            }
            else if (!(_dataSource.Count < vehicleModelQty))
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, "All Serial Numbers are Added");
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
            }
        }

        /// <summary>
        /// Runs three duplicate checks and adds the row only when all pass: the trimmed,
        /// lower-cased number must not be in any body row's ChassisDataSource, must not match a
        /// grid row with or without the model prefix, and must not be reported by the database
        /// check. A new row copies every detail from the entry row, so the engine, key and battery
        /// values stay for the next add and only ChassisNo is cleared.
        /// </summary>
        public void ChassisNoAddedToDataGrid()
        {
            List<ImportChassisData> chassisData = new List<ImportChassisData>();
            List<string> errorCheckChassisDataList = new List<string>();
            bool errorCheckForExistingChassisData = true;
            errorCheckChassisDataList = GetChassisNoList(GetObservableCollectionChassisDataList());
            // This list holds the numbers of every body row, including the ones for this model,
            // and the compared value is the typed number without the prefix.
            if (errorCheckChassisDataList.Contains(data.ChassisNo.Trim().ToLower()))
            {
                errorCheckForExistingChassisData = false;
            }

            // Duplicate check within this popup compares trimmed, lower-cased values, both as typed
            // and with the model prefix added.
            string prefixedChassisNo = (data.GetChassisPrefixBasedonModel(vehicleModelId).Trim() + data.ChassisNo.Trim()).ToLower();
            chassisData = _dataSource
                       .Where(x => x.ChassisNo.Trim().ToLower().Equals(data.ChassisNo.Trim().ToLower()) || x.ChassisNo.Trim().ToLower().Equals(prefixedChassisNo))
                       .ToList();
            bool validationBool = false;
            if (!_editMode)
            {
                // Both database checks receive the number as typed, before any prefix is added.
                validationBool = GivenChassisNoExistsOrNot(data.ChassisNo);
            }
            else
            {
                validationBool = GivenChassisNoExistsOrNotAtEditMode(data.ChassisNo);
            }

            // Any failure gives the same message, so the user is not told which check rejected the
            // number.
            if ((chassisData != null && chassisData.Count == 0 && !validationBool) && errorCheckForExistingChassisData)
            {
                ImportChassisData cData = new ImportChassisData();
                cData.ChassisPrefix = data.GetChassisPrefixBasedonModel(vehicleModelId);
                // Same prefix rule as in the constructor, so a typed "123" with prefix "AB" is
                // stored as "AB123".
                if (data.ChassisNo.Trim().Contains(cData.ChassisPrefix.Trim()))
                {
                    cData.ChassisNo = data.ChassisNo.Trim();
                }
                else
                {
                    cData.ChassisNo = cData.ChassisPrefix.Trim() + data.ChassisNo.Trim();
                }
                cData.EngineNo = data.EngineNo;
                cData.KeyNo = data.KeyNo;
                cData.ManufacturingDate = data.ManufacturingDate;
                cData.WheelType = data.WheelType;
                cData.AutoStart = data.AutoStart;
                cData.Disc = data.Disc;
                cData.BatteryNo = data.BatteryNo;
                cData.BatteryMake = data.BatteryMake;
                cData.Narration = data.Narration;
                cData.AgainstTransId = data.AgainstTransId;
                cData.Rate = data.Rate;
                cData.Narration = data.Narration;

                _dataSource.Add(cData);
                GetNoOfItemsQty();
                data.ChassisNo = string.Empty;
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
                // Lets the batch loop count only numbers that were actually added.
                autoIncCount++;
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, "Serial Number Already Exists");
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
            }
        }

        /// <summary>
        /// returns True if ChassisNo is already occupied.
        /// </summary>
        private bool GivenChassisNoExistsOrNot(string chassisNo)
        {
            XElement xe = new XElement("ChassisNoData",
                                new XAttribute("ChassisNo", chassisNo),
                                new XAttribute("PVMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ImportsChassisNoPopUp)),
                                new XAttribute("OSMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ImportsOSPendingQuantityPopUp)),
                                new XAttribute("VReceiptsMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ImportGoodsReceiptVRPendingNotePopUp))
                                      );
            string result = dch.GetResultFromDataBase(LandevelEnums.SPName.GetVehicleInventoryByCHassisNoPopup.ToString(), xe, LandevelEnums.TransType.MCDJSon.ToString());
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
        /// Edit-mode version of the check; it sends the edited transaction id instead of menu ids
        /// and reads the result in the same way, where only "0" means free.
        /// </summary>
        private bool GivenChassisNoExistsOrNotAtEditMode(string chassisNo)
        {
            XElement xe = new XElement("ChassisNoData",
                                new XAttribute("ChassisNo", chassisNo),
                                new XAttribute("TransId", _editedTransId)
                                      );
            string result = dch.GetResultFromDataBase(LandevelEnums.SPName.GetVehicleInventoryByCHassisNoPopupAtEditMode.ToString(), xe, LandevelEnums.TransType.MCDJSonBefourTransactionEdit.ToString());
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
        /// Generates a batch of numbers from the series, start and step, and sends each through the
        /// normal add path with its duplicate checks. An empty series is allowed; only a null
        /// series or a zero step is refused. The method returns false on every path.
        /// </summary>
        public bool AutoIncrementationChassisData()
        {
            if (_chassisIncrementData.ChassisSeries != null && _chassisIncrementData.IncrementRate != 0)
            {
                // The whole batch must fit: with 4 rows and a limit of 10, a batch of 6 passes and
                // a batch of 7 is refused before anything is added.
                if (_dataSource.Count + _chassisIncrementData.NoOfChassis <= vehicleModelQty)
                {
                    int serNo = 0;
                    autoIncCount = 0;
                    // etr is the first number past the batch; for example StartingNo 100,
                    // NoOfChassis 3 and IncrementRate 5 give 115, while the numbers tried are 100,
                    // 105 and 110.
                    int etr = _chassisIncrementData.StartingNo + (_chassisIncrementData.NoOfChassis * _chassisIncrementData.IncrementRate);
                    serNo = _chassisIncrementData.StartingNo;
                    // The loop stops when autoIncCount, bumped by each successful add, reaches
                    // NoOfChassis, or when the series reaches etr; a number rejected as a
                    // duplicate does not count, so fewer rows are added.
                    while (autoIncCount < _chassisIncrementData.NoOfChassis && serNo != etr)
                    {
                        // The generated text is series plus number, for example "CH" and 105 give
                        // "CH105"; the model prefix is added later if it is missing.
                        data.ChassisNo = _chassisIncrementData.ChassisSeries + serNo.ToString();
                        if (!string.IsNullOrEmpty(data.ChassisNo))
                        {
                            ChassisNoAddingProcessForPVAndOS();
                        }
                        serNo = serNo + _chassisIncrementData.IncrementRate;
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Please Enter Valid NoofChassis");
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, "Please Enter ChassisSeries And ChassisIncrementRate");
            }
            return false;
        }

        /// <summary>
        /// Collects, from each body row, the value of any property named ChassisDataSource, cast to
        /// an ObservableCollection of ImportChassisData. A body row without that property adds
        /// nothing to the list.
        /// </summary>
        private List<ObservableCollection<ImportChassisData>> GetObservableCollectionChassisDataList()
        {
            List<ObservableCollection<ImportChassisData>> chassisNoDataList = new List<ObservableCollection<ImportChassisData>>();
            foreach (object d in _bodyDataSource)
            {
                PropertyInfo[] pis = d.GetType().GetProperties();
                foreach (PropertyInfo pi in pis)
                {
                    if (pi.Name.Equals("ChassisDataSource"))
                    {
                        ObservableCollection<ImportChassisData> chassisNoData = (ObservableCollection<ImportChassisData>)pi.GetValue(d, null);
                        chassisNoDataList.Add(chassisNoData);
                    }
                }
            }
            return chassisNoDataList;
        }

        /// <summary>
        /// Flattens the collections into one list of lower-cased numbers for the duplicate check; a
        /// null or empty input gives an empty list.
        /// </summary>
        private List<string> GetChassisNoList(List<ObservableCollection<ImportChassisData>> chassisNoList)
        {
            List<string> chassisSearchList = new List<string>();
            if (chassisNoList != null && chassisNoList.Count > 0)
            {
                foreach (ObservableCollection<ImportChassisData> c in chassisNoList)
                {
                    chassisSearchList.AddRange(c.Select(x => x.ChassisNo.ToLower()).ToList());
                }
            }
            return chassisSearchList;
        }

        #region MenuItem Comands

        /// <summary>
        /// Deletes the row under the grid's current cell. Item is not an ImportChassisData when
        /// there is no current cell or the new-item row is current, and then nothing is deleted.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var item = dgBody.CurrentCell;
            // Switches the grid to full-row selection as part of the delete.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_dataSource.Count > 0)
            {
                ImportChassisData chassisData = dgBody.CurrentCell.Item as ImportChassisData;
                if (chassisData != null)
                {
                    DeleteProcess(chassisData);
                }
            }

            txtChassisNo.Focus();
            txtChassisNo.SelectAll();
        }

        /// <summary>
        /// Asks for confirmation first; answering No changes nothing. On Yes the row leaves the
        /// grid and every body row's collection, and the headers are renumbered from the new count.
        /// </summary>
        private void DeleteProcess(ImportChassisData chassis)
        {
            if (msh.MessageBox(LandevelEnums.MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No"))
            {
                _dataSource.Remove(chassis);
                DeleteChassisDataSource(GetObservableCollectionChassisDataList(), chassis);
                // The helper is given the new count so the remaining headers are numbered from 1
                // again.
                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _dataSource.Count);
                msh.MessageBox(LandevelEnums.MessageType.Error, "Row deleted successfully.");
                GetNoOfItemsQty();
                txtChassisNo.Focus();
                txtChassisNo.SelectAll();
            }
        }

        /// <summary>
        /// Removes matching rows from every body collection, skipping null or empty ones. The
        /// matches are gathered into a list first because removing from an ObservableCollection
        /// while enumerating it would throw; the match is an exact, case-sensitive ChassisNo
        /// comparison.
        /// </summary>
        private void DeleteChassisDataSource(List<ObservableCollection<ImportChassisData>> chassislist, ImportChassisData chassis)
        {
            if (chassislist != null && chassislist.Count > 0)
            {
                foreach (ObservableCollection<ImportChassisData> chasisoc in chassislist)
                {
                    if (chasisoc != null && chasisoc.Count > 0)
                    {
                        List<ImportChassisData> chassisList = chasisoc.Where(x => x.ChassisNo.Equals(chassis.ChassisNo))
                                                     .Select(x => x)
                                                     .ToList();
                        if (chassisList != null && chassisList.Count > 0)
                        {
                            foreach (ImportChassisData chasData in chassisList)
                            {
                                chasisoc.Remove(chasData);
                            }
                        }
                    }
                }
            }
        }
        #endregion

    }
}
