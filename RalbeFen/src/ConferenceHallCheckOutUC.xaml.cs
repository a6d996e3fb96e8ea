/*
 * Drives a conference hall check-out screen. The constructor creates helpers, wires input events
 * and runs the initialization routine, which builds the view model, binds the header, summary and
 * grid to it, and fills the check-in voucher, room and round-off lookup lists from the database.
 * Once the control loads, it shows the voucher series and may switch into edit, view, reprint or
 * delete as a report asks. Entering a mobile number looks up booked hall reservations to preset
 * the room. Choosing a room either loads its check-in voucher or resets the check-out state held
 * in the shared view model.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using System.Windows.Markup;
using FensaLia.Helpers;
using FenlaTra.Helpers;
using System.Data;
using Newtonsoft.Json;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen
{
    public partial class ConferenceHallCheckOutUC : UserControl, ITransaction
    {
        #region Global Variables
        /// <summary>
        /// Menu item data passed to the constructor; supplies the menu item id and the last voucher
        /// series and number shown on the screen.
        /// </summary>
        LandevelMenuItemData _fmData = null;
        string _voucherSeries;
        int voucherNo;
        int editedVoucherNo;

        /// <summary>
        /// Null until DoTransactionInitialization creates it; its header object is the binding
        /// context for most panels.
        /// </summary>
        public ConHallCheckOutViewModel _viewModel = null;
        ConfigurationHelper ch = null;
        MSGHelper msh;

        Dictionary<string, string> userRequiredBodyDict = null;
        RoomServiceHelper _roomServiceHelper = null;
        RoomServiceDetails uc = null;
        List<long> roomIdList = null;
        List<long> editRoomsList = null;
        
        /// <summary>
        /// Runs stored procedures that take an XML element and return XML text, or an empty string
        /// when there is nothing to return.
        /// </summary>
        DataConnHelper dch = null;
        VoucherSeriesNoDisplayHelper vsd = null;
        #endregion

        #region Constructor
        public ConferenceHallCheckOutUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            dch = new DataConnHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            ih = new ImportHelper();
            msh = default(MSGHelper);
            txtCheckOutTime.PreviewTextInput += txtCheckOutTime_PreviewTextInput;
            txtCheckOutTime.LostFocus += txtCheckOutTime_LostFocus;
            dpCheckOutDate.LostFocus += dpCheckOutDate_LostFocus;
            comboRCIVoucherNo.SelectionChanged += comboRCIVoucherNo_SelectionChanged;
            comboRoom.SelectionChanged += comboRoom_SelectionChanged;
            dgBody.LoadingRow += dgBody_LoadingRow;
            // Must run before the next line, because it creates both ch and _viewModel; swapping
            // the order would dereference null.
            DoTransactionInitialization();
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
        }
        /// <summary>
        /// Each handler selects the whole text on focus, so typing replaces the current value
        /// instead of appending to it.
        /// </summary>
        private void GotFocusForTextFields()
        {
            txtCard.GotFocus += txtCard_GotFocus;
            txtCash.GotFocus += txtCash_GotFocus;
            txtRemarks.GotFocus += txtRemarks_GotFocus;
            txtCheckOutTime.GotFocus += txtCheckOutTime_GotFocus;
            txtNameForPrinting.GotFocus += txtNameForPrinting_GotFocus;
        }
        private void txtNameForPrinting_GotFocus(object sender, RoutedEventArgs e)
        {
            txtNameForPrinting.SelectAll();
        }
        private void txtCheckOutTime_GotFocus(object sender, RoutedEventArgs e)
        {
            txtCheckOutTime.SelectAll();
        }

        private void txtRemarks_GotFocus(object sender, RoutedEventArgs e)
        {
            txtRemarks.SelectAll();
        }

        private void txtCash_GotFocus(object sender, RoutedEventArgs e)
        {
            txtCash.SelectAll();
        }

        private void txtCard_GotFocus(object sender, RoutedEventArgs e)
        {
            txtCard.SelectAll();
        }

        private void DoTransactionInitialization()
        {
            ch = new ConfigurationHelper();
            _roomServiceHelper = new RoomServiceHelper();
            roomIdList = new List<long>();
            editRoomsList = new List<long>();
            userRequiredBodyDict = new Dictionary<string, string>();

            _viewModel = new ConHallCheckOutViewModel(_fmData.MenuItemId, _voucherSeries, LoginUserSession._userId);

            // The header, summary and voucher display panels share one header object, so an edit
            // in one panel shows in the others.
            wpHeader.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._roomCheckOutDataSource;

            // Both lookup lists are loaded before GroupCheckinItemsources runs.
            _viewModel.CheckInVoucherList = GetAllCheckInVouchersList();
            _viewModel.AllRoomsList = _roomServiceHelper.GetAllRoomsDataList();

            GroupCheckinItemsources();

            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;

            ApplyingScreenConfiguration();
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            SetRoomId();
            // A new screen starts in Maintenance status and outside edit mode.
            _viewModel._headerData.Status = "Maintenance";

            _viewModel._editMode = false;
            // Combines the series and number from the menu item data into one display string.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            spRoom.Visibility = Visibility.Visible;

            txtMobile.LostFocus += txtMobile_LostFocus;

            GotFocusForTextFields();
            // Voucher display and report-driven loading are deferred to Loaded, when the control
            // is part of the visual tree.
            Loaded += ConferenceHallCheckOutUC_Loaded;
        }

        private void txtMobile_LostFocus(object sender, RoutedEventArgs e)
        {
            // Any exception from the query, parsing or dialog is caught and discarded without a
            // message, and the header keeps whatever was set before it.
            try
            {
                // An empty mobile number skips the lookup entirely.
                if (!string.IsNullOrEmpty(_viewModel._headerData.Mobile))
                {
                    //Getting Booked Customer Reservations
                    string status = "Booked";
                    // One CustomerData element carries the screen date, the conference hall
                    // booking menu item id, the mobile number and the Booked status.
                    XElement xEle = new XElement("Customer",
                                     new XElement("CustomerData",
                                     new XAttribute("Date", _viewModel._headerData.DateAsString),
                                     new XAttribute("ResvMenuItemId", Convert.ToInt32(MenuItemId.ConferenceHallBooking)),
                                     new XAttribute("Mobile", _viewModel._headerData.Mobile),
                                     new XAttribute("Status", status)));
                    string result = dch.GetResultFromDataBase(SPName.FGetCustomerReservationData.ToString(), xEle, TransType.Master.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        XElement resultEle = XElement.Parse(result);

                        ObservableCollection<KOTStatusUpdationData> kots = new ObservableCollection<KOTStatusUpdationData>();

                        // Each child element is one reservation whose RoomId attribute is resolved
                        // against the view model's room list.
                        foreach (XElement element in resultEle.Elements())
                        {
                            // With more than one reservation, every one becomes a row for the
                            // picker dialog; with exactly one, the room is set directly and the
                            // loop stops. With none, nothing changes.
                            if (resultEle.Elements().Count()>1)
                            {
                                KOTStatusUpdationData dataRow = new KOTStatusUpdationData();
                                dataRow.Room = _viewModel.lh.GetCommonMstDataByGivenList(element.Attribute("RoomId").Value, _viewModel._roomsList);
                                kots.Add(dataRow);
                            }
                            else
                            {
                                _viewModel._headerData.Room = _viewModel.lh.GetCommonMstDataByGivenList(element.Attribute("RoomId").Value, _viewModel._roomsList);
                                break;
                            }
                        }

                        // Several reservations mean the user must pick one in a small dialog
                        // instead of a room being chosen silently.
                        if (resultEle.Elements().Count()>1)
                        {
                            CHBVoucherDataUC ucc = new CHBVoucherDataUC(kots);
                            CustomWindow window = new CustomWindow(ucc, "OK", "Close", "Res VNo");
                            window.Width = 280;
                            window.Height = 180;
                            window.MinWidth = 280;
                            window.ShowDialog();
                            if (window.OKClicked)
                            {
                                // Rows with Status 1 are the ticked ones, and only the first is
                                // used; for example, with three rows and the second and third
                                // ticked, the second row's room is set.
                                List<CommonMstData> roomsList = ucc._voucherDataSource.Where(x => x.Status.Equals(1)).Select(x => x.Room).ToList();
                                if (roomsList.Count > 0)
                                _viewModel._headerData.Room = roomsList[0]; 
                            }
                        }
                    }
                }
            }
            catch { }
                                  
        }

        public List<string> GetAllCheckInVouchersList()
        {
            List<string> checkInVoucherList = new List<string>();
            // Limits the query to records of the conference hall booking menu item.
            XElement xEle = new XElement("Mst",
                           new XElement("MstData",
                           new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ConferenceHallBooking))));
            string result = dch.GetResultFromDataBase(SPName.FSelectMstData.ToString(), xEle, TransType.ConferenceHall.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultEle = XElement.Parse(result);
                List<string> checkinVoucherList = new List<string>();
                foreach (XElement element in resultEle.Elements())
                {
                    // Elements without a VoucherNo attribute are skipped.
                    if(element.Attribute("VoucherNo")!=null)
                    {
                        string vNo = element.Attribute("VoucherNo").Value;
                        checkinVoucherList.Add(vNo);
                    }                 
                }
                // Duplicate numbers are removed, so A, B, A becomes A, B.
                checkInVoucherList = checkinVoucherList.Distinct().ToList();
            }
            // Returns an empty list when the query returns nothing.
            return checkInVoucherList;
        }

        private void ConferenceHallCheckOutUC_Loaded(object sender, RoutedEventArgs e)
        {
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

            ScreenLoadingFromReport();
        }
        #endregion

        #region Screen Loading From Report
        private void ScreenLoadingFromReport()
        {
            // The first entry is passed on as a string and the second converted to an integer; a
            // null list, fewer than three entries or an unknown action in the third entry leaves
            // the screen unchanged.
            List<string> list = new ReportHelper().ScreenLoadingFromReport(_fmData);
            if (list != null)
            {
                if (list.Count > 2)
                {
                    if (list[2] == "Edit") { EditMechanism(list[0], Convert.ToInt32(list[1])); }
                    else if (list[2] == "View")
                    {
                        ViewMechanism(list[0], Convert.ToInt32(list[1]));
                        // View mode also hides the save and edit controls, so the loaded voucher
                        // cannot be changed.
                        new ReportHelper().HideSaveAndEditTransactionOnView(this);
                    }
                    else if (list[2] == "Print") { this.ReprintMechanism(list[0], Convert.ToInt32(list[1])); }
                    else if (list[2] == "Delete") { this.DeleteMechanism(list[0], Convert.ToInt32(list[1])); }
                }
            }
        }
        #endregion

        #region DataGrid Events
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Converts the zero-based row index into a one-based label, so index 0 shows as 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region Combo Box Events

        private void comboRoom_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The cast to object forces a plain reference null check that bypasses any overloaded
            // == on the room type; an Id of zero or less counts as no room.
            if ((object)_viewModel._headerData.Room != null && _viewModel._headerData.Room.Id > 0)
            {
                GetCheckInVoucherNo();
            }
            else
            {
                _viewModel.ClearValues();
                _viewModel._headerData.RCIVoucherNo = string.Empty;
                // Clearing the source first makes the combo rebind even though the same list
                // instance is assigned again.
                comboRCIVoucherNo.ItemsSource = null;
                comboRCIVoucherNo.ItemsSource = _viewModel.CheckInVoucherList; 
                // Empties the check-out grid, since it is bound to this collection.
                _viewModel._roomCheckOutDataSource.Clear();
            }
        }

        #endregion
    }
}
