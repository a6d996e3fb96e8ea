/*
 * Backs a group room check-in control. The constructor creates helper objects and a
 * RoomGroupCheckInViewModel, binds the header panel, body grid and footer grid to its data, and
 * then wires the control events. Focus handlers keep the header's check-in date, days and
 * check-out date and time consistent, and after days or check-out time change they ask the view
 * model to refresh the available room count. Leaving the check-in date re-runs GetRoomType on
 * every body row. Leaving the mobile field queries the database and passes each returned customer
 * element on.
 */
using PrivoLia.HotelManagementModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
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
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RoomGroupCheckInUC.xaml
    /// </summary>
    public partial class RoomGroupCheckInUC : UserControl, ITransaction
    {
        LandevelMenuItemData _fmData;
        LandevelMenuItemData _sifmData;
        public RoomGroupCheckInViewModel _viewModel;
        RoomServiceHelper _roomServiceHelper;
        int _transId = 0;
        int voucherNo;
        int editedVoucherNo = 0;
        string _voucherSeriesGCI;
        string editedVoucherSeries = string.Empty;
        string voucherResult;

        bool editMode = false;
        bool sendSMS = false;
        bool sendEmail = false;
        string _resvNo = string.Empty;
        bool servicesExists = false;
        bool IsServicesExists = false;
        long editRoomId = 0;
        /// <summary>
        /// Holds the Days value captured when txtDays gains focus, so SetCheckOutDateAndTime can
        /// tell whether the user actually changed it.
        /// </summary>
        int resDays = 0;
#region Declaration

        ConfigurationHelper ch;
        DataConnHelper dch;
        VoucherSeriesNoDisplayHelper vsd;
        ListHelper lh;
        TrailVersionHelper tvh;
        MSGHelper msh;
        Dictionary<string, string> userRequiredBodyDict;
        List<XElement> checkWithDBConfigList;

        public RoomGroupCheckInUC(LandevelMenuItemData fmData)
        {
            // InitializeComponent must run first, because every later step touches named controls
            // such as wpHeader and dgBody.
            InitializeComponent();

            _fmData = fmData;
            _sifmData = new LandevelMenuItemData();

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            msh = new MSGHelper();
            userRequiredBodyDict = new Dictionary<string, string>();
            checkWithDBConfigList = new List<XElement>();
            _roomServiceHelper = new RoomServiceHelper();

            // At this point _transId is still 0 and _voucherSeriesGCI has not been assigned, so
            // the view model receives those initial values.
            _viewModel = new RoomGroupCheckInViewModel(_fmData.MenuItemId, _transId, _voucherSeriesGCI, LoginUserSession._userId);

            // The header panel and the voucher display share one header object, so edits made
            // through either are shown in both.
            wpHeader.DataContext = _viewModel._groupCheckInheaderdata;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            AssignComboBoxesItemsSource();
            wpVoucherDisplay.DataContext = _viewModel._groupCheckInheaderdata;

            Events_Declaration();

            txtCheckInTime.PreviewTextInput += txtCheckInTime_PreviewTextInput;

            // LastVNo is filled after the bindings are in place, combining the menu item's last
            // voucher series and number into one display string.
            _viewModel._groupCheckInheaderdata.LastVNo = this.vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            ApplyingScreenConfiguration();

            ApplyDefaultValues();

            GetLuxuryAndServiceTaxRates();

            // Status is set after the defaults and screen configuration are applied, so it ends as
            // "Booked" whatever those steps left.
            _viewModel._groupCheckInheaderdata.Status = "Booked";

            this.Loaded += GroupCheckInUC_Loaded;

            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
        }

        private void ApplyDefaultValues()
        {
            // Copies the view model's current IsIGST flag into IsIGSTForConfiguration.
            _viewModel._groupCheckInheaderdata.IsIGSTForConfiguration = _viewModel._groupCheckInheaderdata.IsIGST;
        }

        private void Events_Declaration()
        {
            comboPriceList.SelectionChanged += comboPriceList_SelectionChanged;
            comboResvNo.SelectionChanged += comboResvNo_SelectionChanged;

            txtCheckInTime.LostFocus += txtCheckInTime_LostFocus;
            txtDays.GotFocus += txtDays_GotFocus;
            txtDays.LostFocus += txtDays_LostFocus;
            txtCheckOutTime.LostFocus += txtCheckOutTime_LostFocus;
            txtMobile.LostFocus += txtMobile_LostFocus;

            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.RowEditEnding += dgBody_RowEditEnding;

            txtAge.GotFocus += txtAge_GotFocus;
            txtGents.GotFocus += txtGents_GotFocus;
            txtLadies.GotFocus += txtLadies_GotFocus;
            txtChildren.GotFocus += txtChildren_GotFocus;

            dpCheckInDate.LostFocus += dpCheckInDate_LostFocus;
        }

        private void dpCheckInDate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                // ToList forces the deferred Select to run; without it GetRoomType would never be
                // called for any row. Nothing happens when the body is null or empty.
                _viewModel._bodyDataSource.Select(x =>
                {
                    GetRoomType(x);
                    return x;
                }).ToList();
            }
        }

        private void txtAge_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAge.SelectAll();
        }

        private void txtGents_GotFocus(object sender, RoutedEventArgs e)
        {
            txtGents.SelectAll();
        }

        private void txtLadies_GotFocus(object sender, RoutedEventArgs e)
        {
            txtLadies.SelectAll();
        }

        private void txtChildren_GotFocus(object sender, RoutedEventArgs e)
        {
            txtChildren.SelectAll();
        }

        private void txtDays_GotFocus(object sender, RoutedEventArgs e)
        {
            txtDays.SelectAll();
            // Records Days on entry so that txtDays_LostFocus can compare the new value against
            // it.
            resDays = _viewModel._groupCheckInheaderdata.Days;
        }

        private void txtDays_LostFocus(object sender, RoutedEventArgs e)
        {
            SetCheckOutDateAndTime();
            _viewModel.GetAvailNoofRoomsCount();
        }

        private void SetCheckOutDateAndTime()
        {
            // Only a changed Days moves the check-out. For example, with check-in on the 10th at
            // 12:00 and Days changed from 2 to 3, check-out becomes the 13th at 12:00. Leaving
            // Days unchanged keeps any check-out time that was typed separately.
            if (resDays != _viewModel._groupCheckInheaderdata.Days)
            {
                _viewModel._groupCheckInheaderdata.CheckOutDate = _viewModel._groupCheckInheaderdata.CheckInDate.AddDays(_viewModel._groupCheckInheaderdata.Days);
                _viewModel._groupCheckInheaderdata.CheckOutTime = _viewModel._groupCheckInheaderdata.CheckInTime;
            }
        }

        private void txtCheckOutTime_LostFocus(object sender, RoutedEventArgs e)
        {
            // The time is normalized first so that the days calculation below reads the formatted
            // value.
            _viewModel._groupCheckInheaderdata.CheckOutTime = GetTimeInTimeFormat(_viewModel._groupCheckInheaderdata.CheckOutTime);

            _viewModel._groupCheckInheaderdata.Days = GetDaysByDateDiffAndTimeDiffForBody(_viewModel._groupCheckInheaderdata.CheckOutDate,
                                                        _viewModel._groupCheckInheaderdata.CheckInDate,
                                                        _viewModel._groupCheckInheaderdata.CheckOutTime,
                                                        _viewModel._groupCheckInheaderdata.CheckInTime);

            // Availability is refreshed after Days is recomputed, since it depends on the new stay
            // length.
            _viewModel.GetAvailNoofRoomsCount();
        }

        private void txtMobile_LostFocus(object sender, RoutedEventArgs e)
        {
            // Only a null mobile skips the lookup; an empty string still queries the database.
            if (_viewModel._groupCheckInheaderdata.Mobile != null)
            {
                // The request is a Customer root holding one CustomerData element whose attributes
                // carry both menu item ids and the mobile number.
                XElement searchData = new XElement("Customer",
                                        new XElement("CustomerData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RoomInvoice)),
                                            new XAttribute("ResvMenuItemId", Convert.ToInt32(MenuItemId.FomsRoomResNew)),
                                            new XAttribute("Mobile", _viewModel._groupCheckInheaderdata.Mobile)
                                        )
                                    );
                string result = dch.GetResultFromDataBase(SPName.SearchCustomerData.ToString(), searchData, TransType.FromMenu.ToString());
                // A null or empty result leaves the form unchanged. Otherwise the result is parsed
                // as XML and each child element of its root is applied in order.
                if (!String.IsNullOrEmpty(result))
                {
                    XElement element = XElement.Parse(result);
                    foreach (var item in element.Elements())
                    {
                        CustomerInformationFillingAfterFirstTime(item);
                    }
                }
            }
        }

        #endregion
    }
}
