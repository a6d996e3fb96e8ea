using PrivoLia.HotelManagementModel;
using GarlaRex;
using RoomTransferViewModel = PrivoLia.RoomTransferViewModel;
using RoomTransferData = PrivoLia.RoomTransferData;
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
using System.Windows.Input;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RoomShiftUC (room transfer)
    /// </summary>
    public partial class RoomShiftUC : UserControl, ITransaction
    {
        public enum DBMethod { DisplayList, RoomStatusUpdation, RoomReservation, RoomServices, RoomReceipts, RoomRetrieval }

        LandevelMenuItemData _fmData;
        LandevelMenuItemData _checkInFmData;
        LandevelMenuItemData _checkOutFmData;
        public RoomTransferViewModel _viewModel;
        RoomServiceHelper _roomServiceHelper;
        int voucherNo;
        int editedVoucherNo = 0;
        string _voucherSeries = string.Empty;
        string _voucherSeries1 = string.Empty;
        string _voucherSeries2 = string.Empty;
        string editedVoucherSeries = string.Empty;
        bool editMode = false;
        bool updatecheck = false;
        bool sendSMS = false;

        ConfigurationHelper ch;
        DataConnHelper dch;
        VoucherSeriesNoDisplayHelper vsd;
        ListHelper lh;
        MSGHelper msh;

        public DBMethod Mode { get; set; }

        public RoomShiftUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _checkInFmData = new LandevelMenuItemData();
            _checkOutFmData = new LandevelMenuItemData();

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            _roomServiceHelper = new RoomServiceHelper();

            _viewModel = new RoomTransferViewModel(_fmData.MenuItemId, 0);
            _viewModel._roomsList = GetCheckinRooms();
            _viewModel.AvailRoomsList = GetAvailRoomsList();
            ControlsBinding(this, "RoomTransfer");
            SetColorToTheLastVoucherNo();
        }

        private void ControlsLogic(UserControl uc, string name)
        {
            TransName = name;
            comboRoom.ItemsSource = null;
            _viewModel._roomsList = GetCheckinRooms();
            comboRoom.ItemsSource = _viewModel._roomsList;
        }

        private void ControlsBinding(UserControl uc, string name)
        {
            wpHeader.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._summaryData;
            comboRoom.ItemsSource = _viewModel._roomsList;
            comboAvailRooms.ItemsSource = _viewModel.AvailRoomsList;
            comboRoomPlanning.ItemsSource = _viewModel.RoomPlanningList;
            comboGender.ItemsSource = _viewModel.GenderList;
            comboIncomeAccount.ItemsSource = _viewModel.IncomeAccountList;
            comboCustomerAccount.ItemsSource = _viewModel.CustomerAccountList;
        }

        private void NavigationListShowError(string message)
        {
            msh.MessageBox(MessageType.Error, message);
        }

        private void chbxRRA_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.RRA = true;
        }

        private void chbxRRA_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.RRA = false;
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, comboBranch.ItemsSource as IEnumerable<object>, MasterType.Option);
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._summaryData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVNo);
        }

        private void ClearingTheTransactionValues()
        {
            string lastVNo = _viewModel._summaryData.LastVNo;
            _viewModel._headerData = new RoomTransferData(_viewModel);
            _viewModel._summaryData = _viewModel._headerData;
            _viewModel._headerData.LastVNo = lastVNo;
            ControlsBinding(this, TransName);
        }

        private XElement GetXElementForSave()
        {
            RoomTransferData h = _viewModel._headerData;
            return new XElement("Trans",
                new XElement("Voucher", new XElement("VoucherData",
                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                    new XAttribute("VS", editMode ? editedVoucherSeries : _voucherSeries ?? string.Empty),
                    new XAttribute("VN", editMode ? editedVoucherNo : voucherNo),
                    new XAttribute("TransId", _viewModel._transId),
                    new XAttribute("CheckOutTransId", _viewModel._checkOutTransId),
                    new XAttribute("PendingId", _viewModel._pendingId))),
                new XElement("Header", new XElement("HeaderData",
                    new XAttribute("Date", h.Date),
                    new XAttribute("BranchId", h.Branch != null ? h.Branch.BaseData.Id : 0),
                    new XAttribute("ExecutiveId", h.Executive != null ? h.Executive.Id : 0),
                    new XAttribute("CheckinTransId", h.CheckinTransId),
                    new XAttribute("FromRoomId", h.Room != null ? h.Room.Id : 0),
                    new XAttribute("ToRoomId", h.AvailRoom != null ? h.AvailRoom.Id : 0),
                    new XAttribute("TransferDate", h.IntermediateDate),
                    new XAttribute("TransferTime", h.IntermediateTime ?? string.Empty),
                    new XAttribute("Days", h.EffectiveCheckIndays),
                    new XAttribute("AvailDays", h.AvailDays),
                    new XAttribute("AvailRoomRentPerDay", h.AvailRoomRentPerDay),
                    new XAttribute("AvailDiscRate", h.AvailDiscRate),
                    new XAttribute("AvailSTRate", h.AvailSTRate),
                    new XAttribute("AvailLTRate", h.AvailLTRate),
                    new XAttribute("AvailTotalAmount", h.AvailTotalAmount),
                    new XAttribute("PostIncomeTo", h.PostIncomeTo ?? string.Empty),
                    new XAttribute("PostedIncome", h.PostedIncome),
                    new XAttribute("FinalAmount", h.FinalAmount),
                    new XAttribute("Balance", h.Balance),
                    new XAttribute("CustomerAccountId", h.CustomerAccount != null ? h.CustomerAccount.BaseData.Id : 0),
                    new XAttribute("IncomeAccountId", h.IncomeAccount != null ? h.IncomeAccount.BaseData.Id : 0),
                    new XAttribute("RRA", h.RRA),
                    new XAttribute("GSTNumber", h.GSTNumber ?? string.Empty),
                    new XAttribute("Remarks", h.Remarks ?? string.Empty),
                    new XAttribute("UserId", LoginUserSession._userId))));
        }

        private void UpdateRoomStatusAndRoomCollectionTable()
        {
            RoomTransferData h = _viewModel._headerData;
            XElement xele = new XElement("Room",
                new XElement("RoomData", new XAttribute("RoomId", h.Room.Id),
                    new XAttribute("CheckinTransId", h.CheckinTransId), new XAttribute("CheckoutTransId", _viewModel._checkOutTransId)),
                new XElement("RoomData", new XAttribute("RoomId", h.AvailRoom.Id),
                    new XAttribute("CheckinTransId", _viewModel._transId), new XAttribute("CheckoutTransId", 0)));
            dch.GetResultFromDataBase(SPName.INSERT.ToString(), xele, TransType.UpdateRoomStatus.ToString());
        }

        private void UpdateRoomStatusAndRoomCollectionTable1()
        {
            UpdateRoomStatusAndRoomCollectionTable();
        }

        private void UpDatingStatusOnEdit(long transId)
        {
            XElement xele = new XElement("Trans", new XElement("TransData", new XAttribute("TransId", transId)));
            dch.GetResultFromDataBase(SPName.INSERT.ToString(), xele, TransType.UpdateRoomStatus.ToString());
        }

        #region ITransaction

        public void EditTransaction()
        {
            editMode = true;
        }

        public void PrintDesignTransaction() { }

        public bool PrintTransaction() { return false; }

        public bool ReprintTransaction() { return false; }

        public bool ConfigureTransaction() { return false; }

        public bool ValidTransaction()
        {
            if (_viewModel._headerData.Room == null || _viewModel._headerData.Room.Id <= 0)
            {
                msh.MessageBox(MessageType.Error, "Please select the Room.");
                comboRoom.Focus();
                return false;
            }
            if (_viewModel._headerData.AvailRoom == null || _viewModel._headerData.AvailRoom.Id <= 0)
            {
                msh.MessageBox(MessageType.Error, "Please select the Room to shift to.");
                comboAvailRooms.Focus();
                return false;
            }
            return true;
        }

        public void RefreshTransaction()
        {
            ClearingTheTransactionValues();
            editMode = false;
        }

        public void ClearTransaction()
        {
            ClearingTheTransactionValues();
        }

        public int CancelTransaction() { return 0; }

        public int DeleteTransaction() { return 0; }

        public int GenerateStatementOfTransaction() { return 0; }

        public void ViewTransaction() { }

        public int ManualVoucherTransaction() { return 0; }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        public int ImportTransaction() { return 0; }

        #endregion
    }
}
