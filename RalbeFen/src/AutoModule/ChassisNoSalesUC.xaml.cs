using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.AutoModule
{
    /// <summary>
    /// The chassis numbers of one vehicle sales row: the chassis of the row's model and colour in
    /// the storage bin (spGetChassisNosForTransId, as the vehicle sales import reads them) are
    /// picked up to the row's quantity. The caller handles OK and Cancel: _bodyDataSource holds the
    /// picked chassis, _tempDataSource the row's chassis as they were when the window opened. The
    /// one-argument constructor only gives the grid's columns (the Excel import reads them).
    /// </summary>
    public partial class ChassisNoSalesUC : UserControl
    {
        public CustomWindow cwin;
        public ObservableCollection<ChassisData> _bodyDataSource = new ObservableCollection<ChassisData>();
        public ObservableCollection<ChassisData> _tempDataSource = new ObservableCollection<ChassisData>();
        List<ChassisData> availableList = new List<ChassisData>();
        decimal vehicleModelQty;
        MSGHelper msh = new MSGHelper();

        public ChassisNoSalesUC(bool isFromExcel)
        {
            InitializeComponent();
        }

        public ChassisNoSalesUC(LandevelMenuItemData fmData, long vmId, long clrId, long binId, decimal qty, ObservableCollection<ChassisData> dataSource,
            IEnumerable<object> bodyDataSource, long transId, bool editMode, int import)
        {
            InitializeComponent();
            vehicleModelQty = qty;
            foreach (ChassisData item in dataSource)
            {
                _bodyDataSource.Add(item);
                _tempDataSource.Add(item);
            }
            availableList = GetChassisNosList(fmData.MenuItemId, vmId, clrId, binId, transId);
            comboChassisNo.ItemsSource = availableList;
            dgBody.ItemsSource = _bodyDataSource;
            GetNoOfItemsQty();
            cwin = new CustomWindow(this, "Ok", "Cancel", "Vehicle Chassis No's", true);
            cwin.Width = 1000;
            cwin.Height = 500;
        }

        /// <summary>The chassis of the model and colour in stock in the bin.</summary>
        List<ChassisData> GetChassisNosList(int menuItemId, long vmId, long clrId, long binId, long transId)
        {
            List<ChassisData> list = new List<ChassisData>();
            XElement input = new XElement("VehicleChassis", new XElement("VehicleChassisData",
                new XAttribute("ModelId", vmId),
                new XAttribute("TransId", transId),
                new XAttribute("StorageBinId", binId),
                new XAttribute("SIMenuItemId", menuItemId),
                new XAttribute("PVMenuItemId", Convert.ToInt32(MenuItemId.VEHICLE_PURCHASE)),
                new XAttribute("ReceiptsMenuItemId", Convert.ToInt32(MenuItemId.VEHICLE_RECEIPTS)),
                new XAttribute("OSMenuItemId", Convert.ToInt32(MenuItemId.VEHICLE_OPENING_STOCK)),
                new XAttribute("ColorId", clrId)));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.spGetChassisNosForTransId.ToString(), input, TransType.GET.ToString());
            if (string.IsNullOrEmpty(result))
                return list;
            foreach (XElement x in XElement.Parse(result).Elements())
            {
                ChassisData data = new ChassisData();
                data.ChassisNo = (string)x.Attribute("ChassisNo") ?? string.Empty;
                data.EngineNo = (string)x.Attribute("EngNo") ?? string.Empty;
                data.KeyNo = (string)x.Attribute("KeyNo") ?? string.Empty;
                if (x.Attribute("ManufacturingDate") != null)
                    data.ManufacturingDate = Convert.ToDateTime(x.Attribute("ManufacturingDate").Value);
                data.BatteryNo = (string)x.Attribute("BatteryNo") ?? string.Empty;
                data.BatteryMake = (string)x.Attribute("BatteryMake") ?? string.Empty;
                data.WheelType = (string)x.Attribute("WheelType") ?? string.Empty;
                data.Disc = Convert.ToInt32((string)x.Attribute("Disc") ?? "0");
                data.AutoStart = Convert.ToInt32((string)x.Attribute("AutoStart") ?? "0");
                data.Narration = (string)x.Attribute("Narration") ?? string.Empty;
                if (x.Attribute("AgainstTransId") != null)
                    data.AgainstTransId = Convert.ToInt64(x.Attribute("AgainstTransId").Value);
                list.Add(data);
            }
            return list;
        }

        void GetNoOfItemsQty()
        {
            lblNoOfItemsQty.Text = _bodyDataSource.Count + " of " + vehicleModelQty;
        }

        void comboChassisNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                ChassisNoAddingProcess();
        }

        void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            ChassisNoAddingProcess();
        }

        /// <summary>
        /// The chosen (or typed) chassis must be one in stock and not picked already, and no more
        /// chassis than the row's quantity are taken.
        /// </summary>
        void ChassisNoAddingProcess()
        {
            string chassisNo = (comboChassisNo.SelectedItem as ChassisData) != null ? (comboChassisNo.SelectedItem as ChassisData).ChassisNo : comboChassisNo.Text.Trim();
            ChassisData data = availableList.FirstOrDefault(x => x.ChassisNo.Equals(chassisNo, StringComparison.OrdinalIgnoreCase));
            if (data == null)
                msh.MessageBox(MessageType.Error, "Invalid Chassis Number.");
            else if (_bodyDataSource.Any(x => x.ChassisNo.Equals(data.ChassisNo)))
                msh.MessageBox(MessageType.Error, "Chassis Number already added.");
            else if (_bodyDataSource.Count >= vehicleModelQty)
                msh.MessageBox(MessageType.Error, "Chassis Numbers exceed the Qty.");
            else
            {
                _bodyDataSource.Add(data);
                GetNoOfItemsQty();
            }
            comboChassisNo.SelectedItem = null;
            comboChassisNo.Text = string.Empty;
            comboChassisNo.Focus();
        }

        void miDelete_Click(object sender, RoutedEventArgs e)
        {
            ChassisData data = dgBody.CurrentItem as ChassisData;
            if (data != null)
            {
                _bodyDataSource.Remove(data);
                GetNoOfItemsQty();
            }
        }

        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
    }
}
