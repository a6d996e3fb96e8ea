/*
 * Shows a modal dialog that lists hall check-in records read from XML elements, lets the user pick
 * one, and stores the matching element for the caller. The constructor turns each element into a
 * row object and binds the rows to the grid. It wires the grid and window events, then opens the
 * dialog only when at least one row exists. ShowDialog blocks, so the choice is already made when
 * the constructor returns. The window's button or the Enter key marks the current row as the only
 * selected one. OkClicked then finds the source element whose attributes match that row, assigns
 * it to xEle and closes the window.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace AlneVel
{
    /// <summary>
    /// Interaction logic for MultipleHallBookingWindowUC.xaml
    /// </summary>
    public partial class MultipleHallBookingWindowUC : UserControl
    {
        #region Events and Delegates/Methods
        #endregion

        #region Properties and Fields
        /// <summary>
        /// Rows shown in dgBody, one per input element and in input order; each row's Select flag
        /// marks the pick.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<DuplicateHallInData> _duplicateBookingDataSource;
        /// <summary>
        /// Host window; its OKClicked flag is set to true just before a pick is handled.
        /// </summary>
        public CustomWindow _cwin;
        /// <summary>
        /// Result for the caller: the input element matching the picked row, or null if the dialog
        /// closed without a pick or nothing matched.
        /// </summary>
        public XElement xEle = null;
        /// <summary>
        /// Input elements are kept so OkClicked can map the picked row back to its XElement.
        /// </summary>
        List<XElement> _xEleList = new List<XElement>();
        MSGHelper msh;
        #endregion

        #region Constructor
        public MultipleHallBookingWindowUC(List<XElement> xEleList)
        {
            InitializeComponent();

            _duplicateBookingDataSource = new System.Collections.ObjectModel.ObservableCollection<DuplicateHallInData>();

            _xEleList = xEleList;

            // Must run before the row count check below, since the dialog opens only when this
            // adds at least one row.
            this.SetDuplicateVehicleNoData(xEleList);

            dgBody.ItemsSource = _duplicateBookingDataSource;

            this.Loaded += new RoutedEventHandler(MultipleHallBookingWindowUC_Loaded);
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            dgBody.PreviewKeyDown += new KeyEventHandler(dgBody_PreviewKeyDown);

            _cwin = new CustomWindow(this, "", "Close", "Hall In Details");

            _cwin.Height = 350;

            _cwin.Width = 800;

            // The window's btnOk confirms the grid's current row through btnOk_Click.
            _cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            // With an empty list the window is never shown and xEle stays null.
            if (_duplicateBookingDataSource.Count > 0)
            {
                // Blocks until the window closes, so the constructor returns only after the user
                // is done.
                _cwin.ShowDialog();
            }
        }

        #endregion

        #region UI/Control Events
        /// <summary>
        /// Confirms the grid's current item, the row with keyboard focus, rather than any row
        /// flagged earlier.
        /// </summary>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (dgBody != null && dgBody.CurrentItem != null)
            {
                DuplicateHallInData dupHI = dgBody.CurrentItem as DuplicateHallInData;

                if (dupHI != null)
                {
                    // Clearing every flag first leaves exactly one flagged row, so OkClicked reads
                    // that row at index 0.
                    DeSelectRows();

                    dupHI.Select = true;

                    this._cwin.OKClicked = true;

                    this.OkClicked();
                }
            }
        }

        /// <summary>
        /// Enter in the grid confirms the current row the same way the button does; PreviewKeyDown
        /// sees the key before the grid handles it.
        /// </summary>
        void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (dgBody != null && dgBody.CurrentItem != null)
                {
                    DuplicateHallInData dupHI = dgBody.CurrentItem as DuplicateHallInData;

                    if (dupHI != null)
                    {
                        DeSelectRows();

                        dupHI.Select = true;

                        this._cwin.OKClicked = true;

                        this.OkClicked();
                    }
                }
            }
        }

        /// <summary>
        /// Clears Select on every row; a null or empty source is skipped.
        /// </summary>
        void DeSelectRows()
        {
            if (_duplicateBookingDataSource != null)
            {
                if (_duplicateBookingDataSource.Count > 0)
                {
                    foreach (DuplicateHallInData duphalldata in _duplicateBookingDataSource)
                    {
                        duphalldata.Select = false;
                    }
                }
            }
        }

        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based numbers, so the row at index 0 gets "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Once loaded, focuses the cell the helper returns for row 0, column 1 and selects row 0,
        /// so Enter works without a click first.
        /// </summary>
        void MultipleHallBookingWindowUC_Loaded(object sender, RoutedEventArgs e)
        {
            if (_duplicateBookingDataSource != null)
            {
                if (_duplicateBookingDataSource.Count > 0)
                {
                    DataGridCell dgCell = DataGridHelper.GetCell(dgBody, 0, 1);
                    if (dgCell != null)
                    {
                        dgCell.Focus();
                    }

                    DataGridRow dgRow = DataGridHelper.GetRow(dgBody, 0);
                    if (dgRow != null)
                    {
                        dgRow.IsSelected = true;
                    }
                }
            }
        }
        #endregion

        #region Datagrid Data Setting Methods
        /// <summary>
        /// Each element needs PNRNo, MobileNo, VoucherNo, CheckInDate, CheckInTime and CInTransId
        /// attributes. A missing one throws NullReferenceException on .Value, and an unparsable
        /// date or number makes Convert throw FormatException out of the constructor.
        /// </summary>
        private void SetDuplicateVehicleNoData(List<XElement> xEleList)
        {
            foreach (XElement xEle in xEleList)
            {
                DuplicateHallInData dup = new DuplicateHallInData();
                dup.PNRNo = xEle.Attribute("PNRNo").Value;
                dup.MobileNo = xEle.Attribute("MobileNo").Value;
                dup.VoucherSeriesNo = xEle.Attribute("VoucherNo").Value;
                // Convert.ToDateTime parses with the current culture; OkClicked parses the same
                // way, so the comparison there stays consistent.
                dup.CheckInDate = Convert.ToDateTime(xEle.Attribute("CheckInDate").Value);
                dup.CheckInTime = xEle.Attribute("CheckInTime").Value;
                dup.CInTransId = Convert.ToInt64(xEle.Attribute("CInTransId").Value);
                _duplicateBookingDataSource.Add(dup);
            }
        }
        #endregion

        #region OkClicked
        private void OkClicked()
        {
            try
            {
                List<DuplicateHallInData> SelectedDataRow = this.GetSelectedDataList();

                if (SelectedDataRow != null && SelectedDataRow.Count > 0)
                {
                    // Maps the picked row back to its element. PNRNo, VoucherNo and CheckInTime
                    // are compared after lowercasing both sides, and CInTransId and CheckInDate
                    // after the same conversions used to build the rows. MobileNo is not compared.
                    // Example: a row with PNRNo "ab12" matches an element whose PNRNo is "AB12".
                    var EleData = from Car in _xEleList
                                  where Car.Attribute("PNRNo").Value.ToLower().Equals(SelectedDataRow[0].PNRNo.ToLower()) &&
                                  Car.Attribute("VoucherNo").Value.ToLower().Equals((SelectedDataRow[0].VoucherSeriesNo.ToLower())) &&
                                  Car.Attribute("CheckInTime").Value.ToLower().Equals((SelectedDataRow[0].CheckInTime.ToLower())) &&
                                  Convert.ToInt64(Car.Attribute("CInTransId").Value).Equals(SelectedDataRow[0].CInTransId) &&
                                  Convert.ToDateTime(Car.Attribute("CheckInDate").Value).Equals(SelectedDataRow[0].CheckInDate)
                                  select Car;

                    // The query is deferred, so each ToList call runs it again; when several
                    // elements match, the first in input order wins.
                    if (EleData != null && EleData.ToList().Count > 0)
                    {
                        xEle = EleData.ToList()[0];
                    }
                    // Closing ends ShowDialog and returns control to the constructor's caller,
                    // even when no element matched and xEle stays null.
                    this._cwin.Close();
                    
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please select atleast one row.");
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Collects the rows whose Select flag is true, in grid order; it returns an empty list
        /// when none are flagged.
        /// </summary>
        private List<DuplicateHallInData> GetSelectedDataList()
        {
            List<DuplicateHallInData> SelectedDataRow = new List<DuplicateHallInData>();
            foreach (DuplicateHallInData vehOptInfo in _duplicateBookingDataSource)
            {
                if (vehOptInfo.Select == true)
                {
                    SelectedDataRow.Add(vehOptInfo);
                }
            }
            return SelectedDataRow;
        }
        #endregion

        #region Nested Classes
        /// <summary>
        /// Row model for the grid; setters raise PropertyChanged so bound cells refresh, for
        /// example when DeSelectRows clears Select.
        /// </summary>
        public class DuplicateHallInData : INotifyPropertyChanged
        {
            private string pNRNo = string.Empty; public string PNRNo { get { return pNRNo; } set { pNRNo = value; FirePropertyChanged("PNRNo"); } }
            private string voucherSeriesNo = string.Empty; public string VoucherSeriesNo { get { return voucherSeriesNo; } set { voucherSeriesNo = value; } }
            private string mobileNo = string.Empty; public string MobileNo { get { return mobileNo; } set { mobileNo = value; FirePropertyChanged("MobileNo"); } }
            private DateTime checkInDate = DateTime.Now; public DateTime CheckInDate { get { return checkInDate; } set { checkInDate = value; FirePropertyChanged("CheckInDate"); } }
            /// <summary>
            /// Read-only formatted views of CheckInDate; they raise no change notice of their own
            /// when the date changes.
            /// </summary>
            public string CheckINDateAsYYYYMMDD { get { return checkInDate.ToString("yyyy-MM-dd"); } }
            public string CheckINDateAsDDMMYYYY { get { return checkInDate.ToString("dd-MM-yyyy"); } }
            private string checkInTime = string.Empty; public string CheckInTime { get { return checkInTime; } set { checkInTime = value; FirePropertyChanged("CheckInTime"); } }
            private Int64 cInTransId = 0; public Int64 CInTransId { get { return cInTransId; } set { cInTransId = value; FirePropertyChanged("CInTransId"); } }
            private bool select = false; public bool Select { get { return select; } set { select = value; FirePropertyChanged("Select"); } }
            private string checkInDateString = string.Empty; public string CheckInDateString { get { return checkInDateString; } set { checkInDateString = value; FirePropertyChanged("CheckInDateString"); } }
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises the event only when a handler is attached and the name is non-empty.
            /// </summary>
            private void FirePropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    if (propertyName != null && !string.IsNullOrEmpty(propertyName))
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }
        }
        #endregion
    }
}
