/*
 * Handles the conference hall check-out screen: it loads checked-in rooms and their grace periods
 * from the database, fills the header and grid rows from a saved room record, and recomputes the
 * charged days whenever the check-out date or time loses focus. GetCheckinRooms fills both
 * `_viewModel._roomsList` and the room-to-transaction map, and the grid-row enabling, the
 * modify-mode filling and the room combo all read that list, so it must be loaded first.
 * SaveTransaction runs either a fresh save, an update or a payment-limited modify. After any
 * successful save it reloads the room list, clears the grid and resets the screen for the next
 * check-out.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows;
using System.Xml.Linq;

using DevExpress.Xpf.Grid;

using PrivoLia;

using GarlaRex;
using GarlaRex.Helpers;

using FensaLia;

using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;

using ValdaVio;
using ZendaVan;
using Newtonsoft.Json.Linq;

#endregion

namespace RalbeFen
{
    public partial class ConferenceHallCheckOutUC : UserControl, ITransaction
    {
        private string editedVoucherSeries = string.Empty;

        private bool sendSMS = false;

        /// <summary>
        /// Read in SaveMechanism: when set, an SMS is sent through SMSHelper after a successful
        /// save.
        /// </summary>
        private bool sendEmail = false;
        private long editedRoomId = 0;
        /// <summary>
        /// Chooses the payment-limited path in SaveTransaction when the screen is already in edit
        /// mode.
        /// </summary>
        private bool modifyMode = false;
        // If already modified, situation is to limit the payment only to previous payment
        private decimal originalPayment = 0;

        /// <summary>
        /// Copies one saved room record into a grid row (`data`) and into the shared header.
        /// Attributes read without a null check must be present, because `Attribute(...)` returns
        /// null when missing and `.Value` would then throw. Attributes read inside an `if` are
        /// optional and leave the row's existing value when absent.
        /// </summary>
        private void FillingOfGroupCheckinDetailsAtModifyMode(XElement roomDataXEle, ConHallCheckOutBodyDataModify data)
        {
            long roomId = Convert.ToInt64(roomDataXEle.Attribute("RoomId").Value);
            // The room is looked up first among currently checked-in rooms and otherwise in the
            // full room list, so a room that has since been checked out still resolves to a name.
            List<CommonMstData> lstCheckinrooms = _viewModel._roomsList.Where(x => x.Id.Equals(roomId)).ToList();
            if (lstCheckinrooms != null && lstCheckinrooms.Count > 0)
            {
                data.Room = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel._roomsList);
            }
            else
            {
                data.Room = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomId").Value, _viewModel.AllRoomsList);
            }
            data.RoomType = _viewModel.lh.GetCommonMstDataByGivenList(roomDataXEle.Attribute("RoomTypeId").Value, _viewModel._roomTypeList);
            data.CheckIndays = Convert.ToInt32(roomDataXEle.Attribute("Days").Value);
            if (roomDataXEle.Attribute("RoomRentPerDay") != null)
                data.RoomRentPerDay = Convert.ToDecimal(roomDataXEle.Attribute("RoomRentPerDay").Value);
            data.DiscRate = Convert.ToDecimal(roomDataXEle.Attribute("DiscRate").Value);
            if (roomDataXEle.Attribute("DiscPerDay") != null)
                data.DiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("DiscPerDay").Value);
            data.STRate = Convert.ToDecimal(roomDataXEle.Attribute("STRate").Value);
            if (roomDataXEle.Attribute("LuxuryTaxRate") != null)
                data.LuxuryTaxRate = Convert.ToDecimal(roomDataXEle.Attribute("LuxuryTaxRate").Value);
            if (roomDataXEle.Attribute("FinalDiscRate") != null)
                data.FinalDiscRate = Convert.ToDecimal(roomDataXEle.Attribute("FinalDiscRate").Value);
            if (roomDataXEle.Attribute("LuxuryTaxPerDay") != null)
                data.LuxuryTaxPerDay = Convert.ToDecimal(roomDataXEle.Attribute("LuxuryTaxPerDay").Value);
            if (roomDataXEle.Attribute("FinalDiscPerDay") != null)
                data.FinalDiscPerDay = Convert.ToDecimal(roomDataXEle.Attribute("FinalDiscPerDay").Value);
            if (roomDataXEle.Attribute("STPerDay") != null)
                data.STPerDay = Convert.ToDecimal(roomDataXEle.Attribute("STPerDay").Value);
            if (roomDataXEle.Attribute("TotalAmountPerDay") != null)
                data.TotalAmountPerDay = Convert.ToDecimal(roomDataXEle.Attribute("TotalAmountPerDay").Value);
            // Advance paid, customer account, mobile and the other header fields are overwritten
            // by each call, so when several records are filled the last one wins in the header.
            _viewModel._headerData.AdvancePaid = Convert.ToDecimal(roomDataXEle.Attribute("AdvancePaid").Value);

            data.Mobile = roomDataXEle.Attribute("Mobile").Value;
            data.Name = roomDataXEle.Attribute("Name").Value;
            _viewModel._headerData.CustomerAccount = _viewModel.lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            data.CustomerAccount = _viewModel.lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("CompanyId").Value, _viewModel.CustomerAccountList);
            data.Name = roomDataXEle.Attribute("Name").Value;
            // The stored check-in date is reformatted to the short date form of the current
            // culture before being kept as a string on the row.
            DateTime date = Convert.ToDateTime(roomDataXEle.Attribute("CheckInDate").Value);
            data.CheckInDate = date.ToShortDateString();
            data.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;

            _viewModel._headerData.Mobile = roomDataXEle.Attribute("Mobile").Value;
            _viewModel._headerData.IncomeAccount = _viewModel.lh.GetPartyMstDataByGivenList(roomDataXEle.Attribute("AdvanceAccountId").Value, _viewModel.IncomeAccountList);
            _viewModel._headerData.Name = roomDataXEle.Attribute("Name").Value;
            _viewModel._headerData.Gender = _viewModel.lh.GetCommonMstData(roomDataXEle.Attribute("GenderId").Value);
            _viewModel._headerData.Age = Convert.ToInt32(roomDataXEle.Attribute("Age").Value);
            _viewModel._headerData.Email = roomDataXEle.Attribute("Email").Value;
            _viewModel._headerData.LastName = roomDataXEle.Attribute("LastName").Value;
            // The printed name is first name and last name joined by one space, e.g. "Asha" and
            // "Rao" give "Asha Rao".
            _viewModel._headerData.NameForPrinting = _viewModel._headerData.Name + " " + _viewModel._headerData.LastName;
            _viewModel._headerData.CheckInTime = roomDataXEle.Attribute("CheckInTime").Value;

            _viewModel._headerData.Phone = roomDataXEle.Attribute("Phone").Value;
            _viewModel._headerData.City = roomDataXEle.Attribute("City").Value;
            _viewModel._headerData.Pin = roomDataXEle.Attribute("Pin").Value;
            _viewModel._headerData.Address1 = roomDataXEle.Attribute("Address1").Value;
            _viewModel._headerData.Address2 = roomDataXEle.Attribute("Address2").Value;
            // Only child elements named StatusData are read; their numeric Status becomes a label,
            // e.g. "3" gives "Checked Out" and "0" gives "Checked In".
            if (roomDataXEle.HasElements)
            {
                foreach (XElement ele in roomDataXEle.Elements())
                {
                    if (ele.Name.ToString() == "StatusData")
                    {
                        data.Status = Convert.ToInt64(ele.Attribute("Status").Value).ToString();
                        if (data.Status != "0")
                        {
                            data.Status = "Checked Out";
                        }
                        else
                        {
                            data.Status = "Checked In";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks the database for the grace minutes of the row's room type and stores the first
        /// returned value on the row. An empty result, or a result without RoomData elements,
        /// leaves `data.Grace` unchanged. A non-numeric Grace attribute makes Convert.ToInt32
        /// throw.
        /// </summary>
        private void GetGraceBasedOnRoomTypeForGivenDataModifyMode(ConHallCheckOutBodyDataModify data)
        {
            XElement xEleForRoomType = new XElement(FusilEnums.MstXmlTags.RoomType.ToString(),
                                            new XElement(FusilEnums.MstXmlTags.RoomTypeData.ToString(),
                                                new XAttribute(PrivoLia.Attributes.RoomTypeId.ToString(), data.RoomType.Id)));
            string graceData = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.zSP_Hall_Sync_Dropdown_Operations.ToString(), xEleForRoomType, TalleTor.LandevelEnums.TransType.ConHallRoomTypeGrace.ToString());
            if (!string.IsNullOrEmpty(graceData))
            {
                XElement graceEle = XElement.Parse(graceData);
                List<int> lstgrace = graceEle.Elements(FusilEnums.MstXmlTags.RoomData.ToString()).Select(x => Convert.ToInt32(x.Attribute(PrivoLia.Attributes.Grace.ToString()).Value)).ToList();
                if (lstgrace != null && lstgrace.Count > 0)
                {
                    data.Grace = lstgrace[0];
                }
            }
        }

        /// <summary>
        /// Walks every grid row and disables the ones that must not be checked out. It makes sure a
        /// row container exists first, scrolling the grid and forcing a layout pass when
        /// virtualization has not created it yet. The result is the change to `row.IsEnabled` and
        /// `data.isRoomTransfer`; the return value carries nothing.
        /// </summary>
        private DataGridCell GetPreviousRowAndCellValues()
        {
            int i = 0;
            foreach (ConHallCheckOutBodyData data in _viewModel._roomCheckOutDataSource)
            {
                if (i <= _viewModel._roomCheckOutDataSource.Count())
                {
                    DataGridRow dgRowContainer = (DataGridRow)this.dgBody.ItemContainerGenerator.ContainerFromIndex(i);
                    if (dgRowContainer == null)
                    {
                        dgBody.UpdateLayout();
                        dgBody.ScrollIntoView(dgBody.Items[i]);
                        dgRowContainer = (DataGridRow)this.dgBody.ItemContainerGenerator.ContainerFromIndex(i);
                    }

                    if (dgRowContainer != null)
                    {
                        DataGridRowsPresenter dgRowsPresenter = GetVisualChild<DataGridRowsPresenter>(dgBody);
                        if (dgRowsPresenter == null)
                        {
                            dgBody.ScrollIntoView(i, dgBody.Columns[0]);
                            dgRowsPresenter = GetVisualChild<DataGridRowsPresenter>(dgBody);
                        }
                        if (dgRowsPresenter != null)
                        {
                            if (dgRowContainer != null)
                            {
                                DataGridRow row = dgRowContainer;
                                if (row != null)
                                {
                                    // In transfer mode, a row whose room is no longer checked in
                                    // is disabled and flagged as a transfer. A row for the
                                    // header's current room is also disabled and flagged, even
                                    // when that room is still checked in.
                                    if (_viewModel._transferNewCheckInTransId > 0)
                                    {
                                        List<CommonMstData> lstCheckinrooms = _viewModel._roomsList.Where(x => Convert.ToInt64(x.Id).Equals(data.Room.Id)).ToList();
                                        if (lstCheckinrooms != null && lstCheckinrooms.Count > 0)
                                        {
                                            if (_viewModel._headerData.CurrentRoomId == data.Room.Id)
                                            {
                                                row.IsEnabled = false;
                                                data.isRoomTransfer = 1;
                                            }
                                        }
                                        else
                                        {
                                            row.IsEnabled = false;
                                            data.isRoomTransfer = 1;
                                        }

                                    }
                                    else
                                    {
                                        // Outside transfer mode, only rows whose room is missing
                                        // from the checked-in list are disabled; rows for
                                        // checked-in rooms keep their enabled state.
                                        List<CommonMstData> lstCheckinrooms = _viewModel._roomsList.Where(x => Convert.ToInt64(x.Id).Equals(data.Room.Id)).ToList();
                                        if (lstCheckinrooms != null && lstCheckinrooms.Count > 0)
                                        {

                                        }
                                        else
                                        {
                                            row.IsEnabled = false;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
                i++;
            }

            return null;
        }

        /// <summary>
        /// Searches the visual tree depth first and returns the first descendant of type T,
        /// checking each child before that child's own subtree. It returns null when nothing
        /// matches or when `parent` has no children.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Check-out day counts are recomputed first and the voucher details are refilled
        /// afterwards, both through the view model.
        /// </summary>
        private void dpCheckOutDate_LostFocus(object sender, RoutedEventArgs e)
        {
            _viewModel.GetDaysByDateDiffAndTimeDiffForBody();
            _viewModel.FillingOfVoucherDetails();
        }

        /// <summary>
        /// Normalises the check-out time to "HH:mm" before recalculating days. An empty value, a
        /// value without a colon, or one with an empty hour or minute part is replaced by the
        /// current time.
        /// </summary>
        private void txtCheckOutTime_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.CheckOutTime))
            {
                if (_viewModel._headerData.CheckOutTime.Contains(":"))
                {
                    string[] time = _viewModel._headerData.CheckOutTime.Split(':');
                    if (time.Count() > 1)
                    {
                        if (!string.IsNullOrEmpty(time[0]) && !string.IsNullOrEmpty(time[1]))
                        {
                            int hour = 0;
                            bool isValid = int.TryParse(time[0], out hour);
                            int min = 0;
                            bool isValidNumber = int.TryParse(time[1], out min);
                            // Only parts above the limits are rejected: "25:10" or "10:61" become
                            // the current time, while "24:60" is kept. A non-numeric part parses
                            // to 0 and is also kept.
                            if (hour > 24 || min > 60)
                            {
                                _viewModel._headerData.CheckOutTime = string.Empty;
                                _viewModel._headerData.CheckOutTime = string.Format("{0:HH:mm}", DateTime.Now);
                            }
                        }
                        else
                        {
                            _viewModel._headerData.CheckOutTime = string.Empty;
                            _viewModel._headerData.CheckOutTime = string.Format("{0:HH:mm}", DateTime.Now);
                        }
                    }
                    else
                    {
                        _viewModel._headerData.CheckOutTime = string.Empty;
                        _viewModel._headerData.CheckOutTime = string.Format("{0:HH:mm}", DateTime.Now);
                    }
                }
                else
                {
                    _viewModel._headerData.CheckOutTime = string.Empty;
                    _viewModel._headerData.CheckOutTime = string.Format("{0:HH:mm}", DateTime.Now);
                }
            }
            else
            {
                // An empty time is filled with the current time, so the later day calculation
                // always has a value to split.
                _viewModel._headerData.CheckOutTime = string.Format("{0:HH:mm}", DateTime.Now);
            }

            _viewModel.GetDaysByDateDiffAndTimeDiffForBody();
            _viewModel.FillingOfVoucherDetails();
        }

        /// <summary>
        /// Setting `e.Handled` to true blocks the typed text from reaching the box.
        /// </summary>
        private void txtCheckOutTime_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = AllAreValidNumericValues(e.Text);
        }

        /// <summary>
        /// Only the first character decides the result, because every branch returns on the first
        /// pass. A digit or the text ":" gives false and is let through; any other leading
        /// character gives true and is blocked. Empty text gives false.
        /// </summary>
        private bool AllAreValidNumericValues(string text)
        {
            foreach (char c in text)
            {
                if (!char.IsNumber(c))
                {
                    if (text.Equals(":"))
                        return false;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }


        /// <summary>
        /// Binds the combo boxes to the view model lists and reloads branches, room types and
        /// checked-in rooms. The room-type list keeps only each entry's BaseData, which is the list
        /// used for room-type lookups when rows are filled.
        /// </summary>
        private void GroupCheckinItemsources()
        {
            _viewModel.BranchList = ch.GetBranchesListBranchWise();

            comboBranch.ItemsSource = _viewModel.BranchList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCustomerAccount.ItemsSource = _viewModel.CustomerAccountList;
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;
            comboCardAccount.ItemsSource = _viewModel.CardAccountList;
            comboGender.ItemsSource = _viewModel.GenderList;
            comboIncomeAccount.ItemsSource = _viewModel.IncomeAccountList;
            _viewModel.RoomTypeList = _roomServiceHelper.GetRoomTypeList();
            if (_viewModel.RoomTypeList != null && _viewModel.RoomTypeList.Count > 0)
            {
                _viewModel._roomTypeList = _viewModel.RoomTypeList.Select(x => x.BaseData).ToList();
            }
            // GetCheckinRooms also rebuilds `_roomAndTransIdList`, so room and transaction ids
            // stay in step with the combo's items.
            _viewModel._roomsList = GetCheckinRooms();
            comboRCIVoucherNo.ItemsSource = _viewModel.CheckInVoucherList;
            comboRoom.ItemsSource = _viewModel._roomsList;
        }

        /// <summary>
        /// `_fmData.Tag` can carry a room id passed in when the screen opens. It is cleared once it
        /// matches a checked-in room, so it is applied only once; an id with no match leaves the
        /// tag in place.
        /// </summary>
        private void SetRoomId()
        {
            if (_fmData.Tag != null)
            {
                string RoomId = _fmData.Tag.ToString();
                CommonMstData itmSource = _viewModel.lh.GetCommonMstDataByGivenList(RoomId, _viewModel._roomsList);
                if (itmSource != null && itmSource.Id > 0)
                {
                    _fmData.Tag = null;
                    _viewModel._headerData.Room = itmSource; ;
                }
            }
        }

        #region Others IGNORE

        /// <summary>
        /// The configuration constructor only builds the controls and tags the labels with their
        /// master type ids; it loads no data.
        /// </summary>
        public ConferenceHallCheckOutUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Companies);
            lblExecutive.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Employees);
            lblCashAccount.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CashBank);
            lblCardAccount.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CardGateways);
            lblCustomerAccount.TypeId = 2;
            lblRoundoffType.TypeId = 10;
        }



        /// <summary>
        /// Runs the same grace lookup as GetGraceBasedOnRoomTypeForGivenData for every row in the
        /// check-out grid, making one database call per row.
        /// </summary>
        private void GetGraceBasedOnRoomType()
        {
            foreach (ConHallCheckOutBodyData data in _viewModel._roomCheckOutDataSource)
            {
                XElement xEleForRoomType = new XElement(FusilEnums.MstXmlTags.RoomType.ToString(),
                                                        new XElement(FusilEnums.MstXmlTags.RoomTypeData.ToString(),
                                                            new XAttribute(PrivoLia.Attributes.RoomTypeId.ToString(), data.RoomType.Id)));
                string graceData = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.zSP_Hall_Sync_Dropdown_Operations.ToString(), xEleForRoomType, TalleTor.LandevelEnums.TransType.ConHallRoomTypeGrace.ToString());
                if (!string.IsNullOrEmpty(graceData))
                {
                    XElement graceEle = XElement.Parse(graceData);
                    List<int> lstgrace = graceEle.Elements(FusilEnums.MstXmlTags.RoomData.ToString()).Select(x => Convert.ToInt32(x.Attribute(PrivoLia.Attributes.Grace.ToString()).Value)).ToList();
                    if (lstgrace != null && lstgrace.Count > 0)
                    {
                        data.Grace = lstgrace[0];
                    }
                }
            }
        }
        private void GetGraceBasedOnRoomTypeForGivenData(ConHallCheckOutBodyData data)
        {
            XElement xEleForRoomType = new XElement(FusilEnums.MstXmlTags.RoomType.ToString(),
                                            new XElement(FusilEnums.MstXmlTags.RoomTypeData.ToString(),
                                                new XAttribute(PrivoLia.Attributes.RoomTypeId.ToString(), data.RoomType.Id)));
            string graceData = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.zSP_Hall_Sync_Dropdown_Operations.ToString(), xEleForRoomType, TalleTor.LandevelEnums.TransType.ConHallRoomTypeGrace.ToString());
            if (!string.IsNullOrEmpty(graceData))
            {
                XElement graceEle = XElement.Parse(graceData);
                List<int> lstgrace = graceEle.Elements(FusilEnums.MstXmlTags.RoomData.ToString()).Select(x => Convert.ToInt32(x.Attribute(PrivoLia.Attributes.Grace.ToString()).Value)).ToList();
                if (lstgrace != null && lstgrace.Count > 0)
                {
                    data.Grace = lstgrace[0];
                }
            }
        }

        /// <summary>
        /// Counts the days to charge from the header's check-in and check-out. It starts from the
        /// whole-day difference, and a later check-out time adds one more day. Example with 30
        /// grace minutes: check-in 10th 12:00 (720) and check-out 12th 13:00 (780) gives 720+30
        /// &lt; 780, so 2+1 = 3 days. Check-out at 12:20 (740) fails that test and stays at 2.
        /// </summary>
        private void GetDaysByDateDiffAndTimeDiff()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.CheckInDate))
            {
                DateTime chkInDate = Convert.ToDateTime(_viewModel._headerData.CheckInDate);
                // CheckOutDate is already a DateTime, so subtracting gives a TimeSpan directly;
                // `Days` is the whole-day part only.
                TimeSpan timeSpan = _viewModel._headerData.CheckOutDate - chkInDate;  // Conversion is not reqd incase of TimeSpan be careful
                int days = timeSpan.Days;
                int dateDiffDays = days;

                DateTime dtChkOut = chkInDate.Date;

                int ingraceperiodMinutes = GetTimeinMins(_viewModel._headerData.CheckInTime);
                int outgraceperiodMinutes = GetTimeinMins(_viewModel._headerData.CheckOutTime);

                // On the same date grace is not applied: check-in 10:00 (600) and check-out 12:00
                // (720) gives 0+1 = 1 day, and an equal or earlier time gives 0.
                if (_viewModel._headerData.CheckOutDate.Date == Convert.ToDateTime(_viewModel._headerData.CheckInDate).Date)
                {
                    if (ingraceperiodMinutes < outgraceperiodMinutes)
                    {
                        _viewModel._headerData.CheckIndays = dateDiffDays + 1;
                    }
                    else if (ingraceperiodMinutes == outgraceperiodMinutes)
                    {
                        _viewModel._headerData.CheckIndays = dateDiffDays;
                    }
                    else if (ingraceperiodMinutes > outgraceperiodMinutes)
                    {
                        _viewModel._headerData.CheckIndays = dateDiffDays;
                    }
                }
                else if (_viewModel._headerData.CheckOutDate.Date > Convert.ToDateTime(_viewModel._headerData.CheckInDate).Date)
                {
                    if (ingraceperiodMinutes + _viewModel._headerData.Grace < outgraceperiodMinutes)
                    {
                        _viewModel._headerData.CheckIndays = dateDiffDays + 1;
                    }
                    else
                    {
                        if (!(ingraceperiodMinutes + _viewModel._headerData.Grace < outgraceperiodMinutes))
                        {
                            _viewModel._headerData.CheckIndays = dateDiffDays;
                        }
                    }
                }
                else if (_viewModel._headerData.CheckOutDate.Date < Convert.ToDateTime(_viewModel._headerData.CheckInDate).Date)
                {
                    // A check-out date before the check-in date is charged zero days.
                    _viewModel._headerData.CheckIndays = 0;
                }
            }
        }
        /// <summary>
        /// Turns "H:mm" into minutes since midnight: "9:30" gives 570, "9" gives 540, and any
        /// unparsable part counts as 0. `time` must not be null, because Trim is called on it
        /// directly.
        /// </summary>
        private int GetTimeinMins(string time)
        {
            int minin = 0;
            string[] splitTime = time.Trim().Split(':');
            int hour = 0;
            int mins = 0;
            if (splitTime.Count() > 1)
            {
                bool isHrValid = int.TryParse(splitTime[0], out hour);

                bool isMinValid = int.TryParse(splitTime[1], out mins);
            }
            else
            {
                bool isHrValid = int.TryParse(splitTime[0], out hour);
            }
            minin = (hour * 60) + mins;

            return minin;
        }
        #endregion

        /// <summary>
        /// Loads the rooms checked in through the conference check-in menu. Each returned RoomId is
        /// matched against AllRoomsList, and rooms not found there are skipped. When a RoomId
        /// repeats, the first TransId wins in `_roomAndTransIdList`. The result is sorted by room
        /// name.
        /// </summary>
        private List<CommonMstData> GetCheckinRooms()
        {
            _viewModel._roomAndTransIdList = new Dictionary<long, long>();
            XElement rootXele = new XElement(FusilEnums.MstXmlTags.Mst.ToString(),
                                   new XElement(FusilEnums.MstXmlTags.MstData.ToString(),
                                       new XAttribute(PrivoLia.Attributes.MenuItemId.ToString(), Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ConferenceCheckInUC))));

            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.zSP_CommonMst_Ops.ToString(), rootXele, TalleTor.LandevelEnums.TransType.zMst_ConHall_CheckInRoomsList.ToString());
            // When the query returns nothing, `_roomsList` keeps its previous contents and is only
            // re-sorted below, while the room-to-transaction map is left empty.
            if (!string.IsNullOrEmpty(result))
            {
                XElement xEle = XElement.Parse(result);
                _viewModel._roomsList = new List<CommonMstData>();
                List<CommonMstData> allRoomsList = _viewModel.AllRoomsList;
                foreach (XElement xele in xEle.Elements())
                {
                    List<CommonMstData> lstCheckinrooms = allRoomsList.Where(x => x.Id.Equals(Convert.ToInt64(xele.Attribute("RoomId").Value))).ToList();
                    if (lstCheckinrooms != null && lstCheckinrooms.Count > 0)
                    {
                        _viewModel._roomsList.AddRange(lstCheckinrooms);
                        if (!_viewModel._roomAndTransIdList.ContainsKey(Convert.ToInt64(xele.Attribute("RoomId").Value)))
                        {
                            _viewModel._roomAndTransIdList.Add(Convert.ToInt64(xele.Attribute("RoomId").Value), Convert.ToInt64(xele.Attribute("TransId").Value));
                        }
                    }
                }
            }
            _viewModel._roomsList = _viewModel._roomsList.OrderBy(x => x.Name).ToList();
            return _viewModel._roomsList;
        }

        #region Saving
        public int TransID { get; set; }
        public string TransName { get; set; }
        /// <summary>
        /// Fetches the pending id for the selected branch, then picks a path. A fresh save runs
        /// when not editing. In edit mode, UpdateMechanism runs when modifyMode is off. Otherwise
        /// ModifyUpdateMechanism runs, and only if the payment total is unchanged.
        /// </summary>
        public int SaveTransaction()
        {
            int result = 0;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id);
            if (!_viewModel._editMode)
            {
                result = Convert.ToInt32(SaveMechanism());
            }
            else
            {
                if (!modifyMode)
                {
                    result = Convert.ToInt32(UpdateMechanism(false));
                }
                else
                {
                    // The total paid may be re-split but not changed: with an original 1000, cash
                    // 600 plus card 400 is accepted, while 700 plus 400 stops with a message and
                    // `result` stays 0.
                    if (originalPayment == (_viewModel._headerData.Cash + _viewModel._headerData.Card))
                    {
                        result = Convert.ToInt32(ModifyUpdateMechanism(false));
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Stop, "You Can Split The Previous Amount b/w Cash And Card But Cant Change Total Paid Value");
                    }
                }

                if (result > 0)
                {
                    _viewModel._editMode = false;
                    spRoom.Visibility = Visibility.Visible;
                }
            }

            // After any successful save the room list is reloaded, because the checked-out room
            // has left it. The grid and transaction values are then cleared, and the check-out
            // time is reset to now for the next entry.
            if (result > 0)
            {
                // Get Updated rooms List
                _viewModel._roomsList = GetCheckinRooms();

                _viewModel._roomCheckOutDataSource.Clear();
                ClearingTheTransactionValues();

                UpdateFooterData();
                spRoom.Visibility = Visibility.Visible;
                UnSetReadOnlyFields();
                RefreshTransaction();
                SetColorToTheLastVoucherNo();
                _viewModel._headerData.CheckOutTime = string.Format("{0:HH:mm}", DateTime.Now);
            }

            return 1;
        }

        /// <summary>
        /// Validates the form, then takes the next transaction id for the branch as last id plus
        /// one. It re-checks the room's status, sends the check-out XML to the database, and treats
        /// a positive integer reply as the new voucher number.
        /// </summary>
        public bool SaveMechanism()
        {
            string resultString = string.Empty;
            bool isValid = false;
            if (ValidTransaction())
            {
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id) + 1;
                // A non-zero status from OnSaveRoomCheckoutValidation means the room was already
                // checked out or changed. No save is sent, so `resultString` stays empty and the
                // parse below fails into the "check the entered values" branch.
                if (OnSaveRoomCheckoutValidation() == 0)
                {
                    XElement xEle = GetXElementForSave();
                    resultString = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.zSP_Hall_Sync_Dropdown_Operations.ToString(), xEle, TalleTor.LandevelEnums.TransType.ConHallRoomCheckOut.ToString());
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Stop, "Already Room '" + _viewModel._headerData.Room.Name + "' Checkedout Or status changed.\nPlease select another Room.");
                }
                isValid = Int32.TryParse(resultString, out voucherNo);

                if (isValid && voucherNo > 0)
                {
                    UpdateRoomStatusTables();
                    isValid = true;
                    // The voucher number is combined with `_voucherSeries` into the displayed
                    // voucher label. The series and number are stored on `_fmData` as the last
                    // voucher.
                    _viewModel._summaryData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Stop, "Transaction saved successfully with VoucherNo " + _viewModel._summaryData.LastVNo);
                    if (sendSMS)
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, null);
                    vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Stop, "Please check the entered values.");
                }
            }
            return isValid;
        }
        /// <summary>
        /// Returns the room's current status code from the database, where 0 lets the save proceed.
        /// With no room selected, or a room id of 0, it returns 0 without querying.
        /// </summary>
        private int OnSaveRoomCheckoutValidation()
        {
            int validateCheckOutSave = 0;
            if (_viewModel._headerData.Room != null && _viewModel._headerData.Room.Id > 0)
            {
                validateCheckOutSave = ch.GetRoomCurrentStatusToCheckout(_viewModel._headerData.Room.Id, _viewModel._headerData.CheckinTransId);
            }
            return validateCheckOutSave;
        }
        #endregion
    }
}
