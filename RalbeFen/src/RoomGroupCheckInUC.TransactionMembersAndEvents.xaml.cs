using PrivoLia;
using PrivoLia.HotelManagementModel;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The group check-in's transaction members, header and grid events and the small helpers the
    /// other pieces call.
    /// </summary>
    public partial class RoomGroupCheckInUC
    {
        public int TransID { get; set; }
        public string TransName { get; set; }

        #region ITransaction

        public int SaveTransaction()
        {
            return TransUpdateProcess(false);
        }

        public bool PrintTransaction()
        {
            return TransUpdateProcess(true) > 0;
        }

        public bool ReprintTransaction() { return false; }

        public void PrintDesignTransaction() { }

        public void EditTransaction()
        {
            editMode = true;
        }

        public int CancelTransaction() { return 0; }

        public int DeleteTransaction() { return 0; }

        public void ViewTransaction() { }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._groupCheckInheaderdata.Date;
        }

        #endregion

        #region Lists and helpers

        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.Branch));
            _viewModel.RoomTypeList = _roomServiceHelper.GetRoomTypeList();
            comboExecutive.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Executive);
            comboAgent.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Agent);
            comboGender.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Sex);
            comboPurpose.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Purpose);
            comboIdProof.ItemsSource = lh.GetCommonMstDataList(MstTypeId.IDProofType);
            comboPriceList.ItemsSource = lh.GetCommonMstDataList(MstTypeId.PriceList);
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;
            comboCardAccount.ItemsSource = _viewModel.CardAccountList;
            ReassigningPartyMstDataItemSources();
        }

        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            comboAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            comboPurpose.TypeId = Convert.ToInt32(MstTypeId.Purpose);
            comboIdProof.TypeId = Convert.ToInt32(MstTypeId.IDProofType);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
        }

        /// <summary>
        /// The service and luxury tax slabs, kept for the rows' tax look-ups.
        /// </summary>
        private void GetLuxuryAndServiceTaxRates()
        {
            XElement taxParams = new XElement("Taxes", new XElement("TaxesData", new XAttribute("MenuItemId", _fmData.MenuItemId)));
            _viewModel._bodyData.TaxesResult = dch.GetResultFromDataBase(SPName.uspFillServiceTaxes.ToString(), taxParams, TransType.UspFillServiceTaxes.ToString());
        }

        /// <summary>
        /// The row's room type again from the list (its rates), and the row's rent from it.
        /// </summary>
        private void GetRoomType(RoomGroupCheckInBodydata data)
        {
            if (data.RoomType == null)
                return;
            HotelRoomTypesMstData roomType = _viewModel.RoomTypeList.FirstOrDefault(x => x.BaseData.Id == data.RoomType.BaseData.Id) ?? data.RoomType;
            if (data.OccupancyType != null)
                _viewModel.AssignRoomRatesByRoomType(data, roomType);
        }

        /// <summary>
        /// A typed time as "HH:mm": "9" gives "09:00", "930" gives "09:30", "9:5" gives "09:05".
        /// </summary>
        private string GetTimeInTimeFormat(string time)
        {
            if (string.IsNullOrWhiteSpace(time))
                return time;
            string t = time.Trim();
            if (!t.Contains(":"))
                t = t.Length <= 2 ? t + ":00" : t.Substring(0, t.Length - 2) + ":" + t.Substring(t.Length - 2);
            int mins = HotelStayHelper.GetTimeinMins(t);
            return string.Format("{0:00}:{1:00}", mins / 60, mins % 60);
        }

        private int GetDaysByDateDiffAndTimeDiffForBody(DateTime checkOutDate, DateTime checkInDate, string checkOutTime, string checkInTime)
        {
            return _viewModel.GetDaysByDateDiffAndTimeDiffForBody(checkOutDate, checkInDate, checkOutTime, checkInTime);
        }

        /// <summary>
        /// Every room row (the last, blank row aside) needs a room, and a room only once.
        /// </summary>
        private bool VerifyTheRoom()
        {
            List<RoomGroupCheckInBodydata> rows = _viewModel._bodyDataSource.Take(_viewModel._bodyDataSource.Count - 1).ToList();
            if (rows.Any(x => x.Room == null || x.Room.Id <= 0))
            {
                msh.MessageBox(MessageType.Error, "Please select the Room.");
                return false;
            }
            if (rows.GroupBy(x => x.Room.Id).Any(g => g.Count() > 1))
            {
                msh.MessageBox(MessageType.Error, "A Room is selected more than once.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// A guest found by mobile number: the name, address and contact fields of the record.
        /// </summary>
        private void CustomerInformationFillingAfterFirstTime(XElement item)
        {
            RoomGroupCheckInHeaderData h = _viewModel._groupCheckInheaderdata;
            h.Name = (string)item.Attribute("Name") ?? h.Name;
            h.LastName = (string)item.Attribute("LastName") ?? h.LastName;
            h.Address1 = (string)item.Attribute("Address1") ?? h.Address1;
            h.Address2 = (string)item.Attribute("Address2") ?? h.Address2;
            h.City = (string)item.Attribute("City") ?? h.City;
            h.Pin = (string)item.Attribute("Pin") ?? h.Pin;
            h.Phone = (string)item.Attribute("Phone") ?? h.Phone;
            h.Email = (string)item.Attribute("Email") ?? h.Email;
            h.ComingFrom = (string)item.Attribute("ComingFrom") ?? h.ComingFrom;
            if (item.Attribute("Age") != null)
                h.Age = Convert.ToInt32(item.Attribute("Age").Value);
        }

        private void ClearingHeaderValues()
        {
            RoomGroupCheckInHeaderData h = _viewModel._groupCheckInheaderdata;
            DateTime date = lh.GetServerDate();
            h.Date = date;
            h.CheckInDate = date;
            h.CheckInTime = lh.GetServerTime();
            h.Name = h.LastName = h.Address1 = h.Address2 = h.City = h.Pin = h.Phone = h.Email = h.Mobile = h.ComingFrom = h.Remarks = string.Empty;
            h.Age = h.Gents = h.Ladies = h.Children = 0;
            h.CapturedImagePath = string.Empty;
            h.Status = "Booked";
            h.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
        }

        #endregion

        #region Events

        private void GroupCheckInUC_Loaded(object sender, RoutedEventArgs e)
        {
            comboBranch.Focus();
        }

        private void comboPriceList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (RoomGroupCheckInBodydata row in _viewModel._bodyDataSource)
                GetRoomType(row);
        }

        private void comboResvNo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _resvNo = Convert.ToString(comboResvNo.SelectedItem);
            _viewModel._groupCheckInheaderdata.ResvNo = _resvNo;
        }

        private void txtCheckInTime_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !e.Text.All(c => char.IsDigit(c) || c == ':');
        }

        private void txtCheckInTime_LostFocus(object sender, RoutedEventArgs e)
        {
            _viewModel._groupCheckInheaderdata.CheckInTime = GetTimeInTimeFormat(_viewModel._groupCheckInheaderdata.CheckInTime);
            _viewModel.GetAvailNoofRoomsCount();
        }

        private void btnCapture_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog { Filter = "Images|*.jpg;*.jpeg;*.png;*.bmp" };
            if (dialog.ShowDialog() == true)
                _viewModel._groupCheckInheaderdata.CapturedImagePath = dialog.FileName;
        }

        private void btnClearCapture_Click(object sender, RoutedEventArgs e)
        {
            _viewModel._groupCheckInheaderdata.CapturedImagePath = string.Empty;
        }

        private void btnCustomerDetails_Click(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectedItem = (sender as FrameworkElement).DataContext;
        }

        private void dgComboRoomType_Loaded(object sender, RoutedEventArgs e)
        {
            BindRowCombo(sender, _viewModel.RoomTypeList, "RoomType");
        }

        private void dgComboRoom_Loaded(object sender, RoutedEventArgs e)
        {
            RoomGroupCheckInBodydata row = (sender as FrameworkElement).DataContext as RoomGroupCheckInBodydata;
            List<CommonMstData> rooms = row != null && row.RoomType != null ? _roomServiceHelper.GetAvailableRoomsList(Convert.ToInt32(row.RoomType.BaseData.Id)) : _viewModel.AvailableRoomsList;
            BindRowCombo(sender, rooms, "Room");
        }

        private void dgOccupancyType_Loaded(object sender, RoutedEventArgs e)
        {
            BindRowCombo(sender, lh.GetCommonMstDataList(MstTypeId.OccupancyTypes), "OccupancyType");
        }

        private void dgRoomPlanning_Loaded(object sender, RoutedEventArgs e)
        {
            BindRowCombo(sender, lh.GetCommonMstDataList(MstTypeId.RoomPlanning), "RoomPlanning");
        }

        private static void BindRowCombo(object sender, System.Collections.IEnumerable items, string property)
        {
            ComboBox combo = sender as ComboBox;
            combo.ItemsSource = items;
            combo.SetBinding(Selector.SelectedItemProperty, new Binding(property) { Mode = BindingMode.TwoWay });
        }

        #endregion
    }
}
