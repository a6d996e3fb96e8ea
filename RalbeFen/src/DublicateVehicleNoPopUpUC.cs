/*
 * Shows a modal list of duplicate vehicle entries, built from the given XML elements with one grid
 * row per element, and lets the user pick one. The constructor fills the rows, binds the grid,
 * wires the handlers and opens the wrapping window only when there is at least one row. Pressing
 * Enter or clicking OK clears every row's Select flag, flags the current row and calls OkClicked.
 * OkClicked finds the source element whose attributes equal that row's values, stores it in xEle
 * for the caller and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using GarlaRex;
using TalleTor;
using System.Xml.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using GarlaRex.Helpers;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DublicateVehicleNoPopUpUC.xaml
    /// </summary>
    public partial class DublicateVehicleNoPopUpUC : UserControl
    {
        /// <summary>
        /// Row model for the grid. Every setter raises PropertyChanged so bound cells refresh,
        /// except VoucherSeriesNo, which raises nothing.
        /// </summary>
        public class DublicateVehicleNoData : INotifyPropertyChanged
        {
            string vehicleNo = string.Empty;
            string voucherSeriesNo = string.Empty;
            /// <summary>
            /// The DateTime.Now default is overwritten with the parsed "Date" attribute when the
            /// rows are built.
            /// </summary>
            DateTime checkInDate = DateTime.Now;
            string checkInTime = string.Empty;
            int vehicleType = 0;
            Int64 cInTransId = 0;
            bool select = false;
            string checkInDateString = string.Empty;

            public string CheckInDateString
            {
                get { return checkInDateString; }
                set { checkInDateString = value; FirePropertyChanged("CheckInDateString"); }
            }
            

            public bool Select
            {
                get { return select; }
                set { select = value; FirePropertyChanged("Select"); }
            }
           
           

            public Int64 CInTransId
            {
                get { return cInTransId; }

                set { cInTransId = value; FirePropertyChanged("CInTransId"); }
            }

            public int VehicleType
            {
                get { return vehicleType; }

                set { vehicleType = value; FirePropertyChanged("VehicleType"); }
            }

            public string CheckInTime
            {
                get { return checkInTime; }

                set { checkInTime = value; FirePropertyChanged("CheckInTime"); }
            }

            public DateTime CheckInDate
            {
                get { return checkInDate; }

                set { checkInDate = value; FirePropertyChanged("CheckInDate"); }
            }

            /// <summary>
            /// Formatted read-only views of CheckInDate, year first here and day first below. They
            /// raise no change event of their own.
            /// </summary>
            public string CheckINDateAsYYYYMMDD
            {
                get { return checkInDate.ToString("yyyy-MM-dd"); }
            }

            public string CheckINDateAsDDMMYYYY
            {
                get { return checkInDate.ToString("dd-MM-yyyy"); }
            }

            public string VoucherSeriesNo
            {
                get { return voucherSeriesNo; }

                set { voucherSeriesNo = value; }
            }

            public string VehicleNo
            {
                get { return vehicleNo; }

                set { vehicleNo = value; FirePropertyChanged("VehicleNo"); }
            }

            

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises the event only when there is a subscriber and the name is non-empty.
            /// </summary>
            void FirePropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    if (!string.IsNullOrEmpty(propertyName))
                        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Holds one entry per element of the constructor's list, in the same order, so grid row N
        /// comes from element N.
        /// </summary>
        public ObservableCollection<DublicateVehicleNoData> _duplicateVehicleDataSource;
        public ControlFactory.CustomWindow _cwin;
        /// <summary>
        /// Holds the chosen element. It stays null unless a row is confirmed and a matching element
        /// is found.
        /// </summary>
        public XElement xEle;
        MSGHelper msh = new MSGHelper();
        /// <summary>
        /// The rows are filled before ItemsSource is set and all handlers are attached before
        /// ShowDialog. An empty list returns without showing any window.
        /// </summary>
        public DublicateVehicleNoPopUpUC(List<XElement> xEleList)
        {
            InitializeComponent();
            _duplicateVehicleDataSource = new ObservableCollection<DublicateVehicleNoData>();
            // Kept so that OkClicked can map the chosen row back to its source element.
            _xEleList = xEleList;
            SetDuplicateVehicleNoData(xEleList);

            dgBody.ItemsSource = _duplicateVehicleDataSource;
            this.Loaded += new RoutedEventHandler(DublicateVehicleNoPopUpUC_Loaded);
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgReport_LoadingRow);
            dgBody.PreviewKeyDown += new KeyEventHandler(dgBody_PreviewKeyDown);
            // The window's OK button is wired to btnOk_Click, so the button and the Enter key take
            // the same path.
            _cwin = new ControlFactory.CustomWindow(this, "", "Close", "Duplicate vehicleNo");
            _cwin.Height = 350;
            _cwin.Width = 800;
            _cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            if (_duplicateVehicleDataSource.Count > 0)
                _cwin.ShowDialog();
        }

        /// <summary>
        /// Row headers are 1-based: the row at index 0 shows "1".
        /// </summary>
        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void DublicateVehicleNoPopUpUC_Loaded(object sender, RoutedEventArgs e)
        {
            if (_duplicateVehicleDataSource != null)
            {
                if (_duplicateVehicleDataSource.Count > 0)
                {
                    // Focuses the cell in row 0, column 1 and selects the first row, so Enter
                    // works without a click first.
                    DataGridCell cell = DataGridHelper.GetCell(dgBody, 0, 1);
                    if (cell != null)
                    {
                        cell.Focus();
                    }
                    DataGridRow row = DataGridHelper.GetRow(dgBody, 0);
                    if (row != null)
                    {
                        row.IsSelected = true;
                    }
                }
            }
        }

        void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter confirms the row that holds the current item, as the OK button does.
            if (e.Key == Key.Return)
            {
                if (dgBody != null)
                {
                    if (dgBody.CurrentItem != null)
                    {
                        var row = dgBody.CurrentItem as DublicateVehicleNoData;
                        if (row != null)
                        {
                            // Clearing the flags first leaves exactly one flagged row, so
                            // OkClicked's use of the first selected row picks this one.
                            DeSelectRows();
                            row.Select = true;
                            // Set before OkClicked runs, because OkClicked may close the window.
                            _cwin.OKClicked = true;
                            this.OkClicked();
                        }
                    }
                }
            }
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (dgBody != null)
            {
                if (dgBody.CurrentItem != null)
                {
                    var row = dgBody.CurrentItem as DublicateVehicleNoData;
                    if (row != null)
                    {
                        DeSelectRows();
                        row.Select = true;
                        _cwin.OKClicked = true;
                        this.OkClicked(); 
                    }
                }
            }
        }

        void DeSelectRows()
        {
            if (_duplicateVehicleDataSource != null)
            {
                if (_duplicateVehicleDataSource.Count > 0)
                {
                    foreach (var row in _duplicateVehicleDataSource)
                    {
                        row.Select = false;
                    }
                }
            }
        }

        /// <summary>
        /// A row matches an element when VehicleNo, VoucherNo and CheckInTime are equal ignoring
        /// case via ToLower, and VType, CInTransId and Date, parsed as in
        /// SetDuplicateVehicleNoData, are equal too. The first match is kept. The window closes
        /// even when nothing matches. Any exception is swallowed, so an exception thrown before
        /// Close leaves xEle unchanged and the window open.
        /// </summary>
        void OkClicked()
        {
            try
            {
                List<DublicateVehicleNoData> selectedDataList = GetSelectedDataList();
                if (selectedDataList != null && selectedDataList.Count > 0)
                {
                    List<XElement> list = _xEleList.Where(x => x.Attribute("VehicleNo").Value.ToLower().Equals(selectedDataList[0].VehicleNo.ToLower()) && x.Attribute("VoucherNo").Value.ToLower().Equals(selectedDataList[0].VoucherSeriesNo.ToLower()) && x.Attribute("CheckInTime").Value.ToLower().Equals(selectedDataList[0].CheckInTime.ToLower()) && Convert.ToInt32(x.Attribute("VType").Value).Equals(selectedDataList[0].VehicleType) && Convert.ToInt64(x.Attribute("CInTransId").Value).Equals(selectedDataList[0].CInTransId) && Convert.ToDateTime(x.Attribute("Date").Value).Equals(selectedDataList[0].CheckInDate)).ToList();
                    if (list != null && list.Count > 0)
                    {
                        xEle = list[0];
                    }
                    _cwin.Close();
                }
                else
                {
                    // Reached when no row is flagged. The window stays open.
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please select atleast one row.");
                }
            }catch{}
        }

        /// <summary>
        /// Collects the flagged rows in grid order. It returns an empty list, never null, when none
        /// are flagged.
        /// </summary>
        List<DublicateVehicleNoData> GetSelectedDataList()
        {
            List<DublicateVehicleNoData> list = new List<DublicateVehicleNoData>();
            foreach (var row in _duplicateVehicleDataSource)
            {
                if (row.Select)
                {
                    list.Add(row);
                }
            }
            return list;
        }

        /// <summary>
        /// Each element must carry all six attributes. A missing one makes .Value throw a
        /// NullReferenceException, and an unparsable VType, CInTransId or Date makes Convert throw.
        /// Both propagate out of the constructor.
        /// </summary>
        void SetDuplicateVehicleNoData(List<XElement> xEleList)
        {
            foreach (var xEle in xEleList)
            {
                DublicateVehicleNoData rowData = new DublicateVehicleNoData();
                rowData.VehicleNo = xEle.Attribute("VehicleNo").Value;
                rowData.VoucherSeriesNo = xEle.Attribute("VoucherNo").Value;
                rowData.CheckInDate = Convert.ToDateTime(xEle.Attribute("Date").Value);
                rowData.CheckInTime = xEle.Attribute("CheckInTime").Value;
                rowData.VehicleType = Convert.ToInt32(xEle.Attribute("VType").Value);
                rowData.CInTransId = Convert.ToInt64(xEle.Attribute("CInTransId").Value);
                _duplicateVehicleDataSource.Add(rowData);
            }
        }

        /// <summary>
        /// This initial list is replaced in the constructor by the caller's own list.
        /// </summary>
        List<XElement> _xEleList = new List<XElement>();
    }
}
