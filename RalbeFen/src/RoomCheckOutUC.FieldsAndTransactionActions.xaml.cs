using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using RalbeFen.Helpers;
using TransType = TalleTor.LandevelEnums.TransType;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// The room check-out's fields, constructor, transaction actions (ITransaction) and the small
    /// steps the other pieces call, as on the hall check-out.
    /// </summary>
    public partial class RoomCheckOutUC : UserControl, ITransaction
    {
        LandevelMenuItemData _fmData = null;
        string _voucherSeries;
        int voucherNo;
        int editedVoucherNo;

        public RoomCheckOUTViewModel _viewModel = null;
        ConfigurationHelper ch = null;
        MSGHelper msh;
        ListHelper lh;
        DataConnHelper dch = null;
        VoucherSeriesNoDisplayHelper vsd = null;
        RoomServiceHelper _roomServiceHelper = null;
        List<long> roomIdList = null;
        List<long> editRoomsList = null;
        List<RoomReceiptsDetailsBodyData> _rrcList = new List<RoomReceiptsDetailsBodyData>();
        RoomReceiptsDetailsUC ucrr = null;

        public RoomCheckOutUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            _roomServiceHelper = new RoomServiceHelper();
            roomIdList = new List<long>();
            editRoomsList = new List<long>();

            _viewModel = new RoomCheckOUTViewModel(_fmData.MenuItemId, 0);
            wpHeader.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._roomCheckOutDataSource;

            _viewModel.AllRoomsList = _roomServiceHelper.GetAllRoomsDataList();
            GroupCheckinItemsources();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();

            ApplyingScreenConfiguration();
            SetRoomId();
            _viewModel._headerData.Status = "Maintenance";
            _viewModel._editMode = false;
            _viewModel._headerData.CheckOutTime = string.Format("{0:HH:mm}", DateTime.Now);
            SetColorToTheLastVoucherNo();
        }

        #region ITransaction

        public void EditTransaction()
        {
            NewEditTransactionWindow vw = new NewEditTransactionWindow(_fmData);
            vw.txtVoucherNo.Focus();
            vw.cwin.ShowDialog();
            if (vw.cwin.OKClicked && vw.VoucherNo > 0 && !string.IsNullOrEmpty(vw.VoucherSeries))
            {
                EditMechanism(vw.VoucherSeries, vw.VoucherNo);
            }
        }

        /// <summary>
        /// The room check-out has no print layout of its own to design.
        /// </summary>
        public void PrintDesignTransaction()
        {
        }

        /// <summary>
        /// Saves the check-out; true when it was saved.
        /// </summary>
        public bool PrintTransaction()
        {
            return SaveTransaction() > 0;
        }

        public bool ReprintTransaction()
        {
            ReprintWindow _reprintWindow = new ReprintWindow(_fmData.MenuItemId);
            _reprintWindow.txtVoucherSeries.Focus();
            _reprintWindow.cwin.ShowDialog();
            if (_reprintWindow.cwin.OKClicked && _reprintWindow.VoucherNo > 0 && !string.IsNullOrEmpty(_reprintWindow.VoucherSeries))
            {
                isReprint = true;
                ViewMechanism(_reprintWindow.VoucherSeries, _reprintWindow.VoucherNo);
                isReprint = false;
            }
            return true;
        }

        public bool ConfigureTransaction()
        {
            return new RalbeFen.Helpers.ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>
        /// A room with at least one row to check out, a branch and the accounts must be chosen.
        /// </summary>
        public bool ValidTransaction()
        {
            if (_viewModel._headerData.Room == null || _viewModel._headerData.Room.Id <= 0 || _viewModel._roomCheckOutDataSource.Count == 0)
            {
                msh.MessageBox(MessageType.Stop, "Please select a Room to check out.");
                return false;
            }
            if (_viewModel._headerData.Branch == null || _viewModel._headerData.Branch.BaseData.Id <= 0)
            {
                msh.MessageBox(MessageType.Stop, "Please select a Branch.");
                return false;
            }
            if (_viewModel._headerData.CashAccount == null || _viewModel._headerData.CardAccount == null || _viewModel._headerData.CustomerAccount == null)
            {
                msh.MessageBox(MessageType.Stop, "Please select the Cash, Card and Customer accounts.");
                return false;
            }
            return true;
        }

        public void RefreshTransaction()
        {
            _viewModel._roomsList = GetCheckinRooms();
            comboRoom.ItemsSource = _viewModel._roomsList;
        }

        public void ClearTransaction()
        {
            ClearingTheTransactionValues();
        }

        public int DeleteTransaction()
        {
            NewDeleteTransactionWindow _deleteWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            _deleteWindow.txtVoucherNo.Focus();
            _deleteWindow.cwin.ShowDialog();
            if (_deleteWindow.cwin.OKClicked && _deleteWindow.VoucherNo > 0 && !string.IsNullOrEmpty(_deleteWindow.VoucherSeries))
            {
                ch.TransactionsDeletionProcess(_fmData, _deleteWindow.VoucherSeries, _deleteWindow.VoucherNo, SPName.ProcTransInfo.ToString());
            }
            return 1;
        }

        public int CancelTransaction()
        {
            return 1;
        }

        /// <summary>
        /// No statement report exists for the room check-out.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            return 0;
        }

        public void ViewTransaction()
        {
            NewEditTransactionWindow _viewTransWindow = new NewEditTransactionWindow(_fmData, "View Transaction");
            _viewTransWindow.txtVoucherNo.Focus();
            _viewTransWindow.cwin.ShowDialog();
            if (_viewTransWindow.cwin.OKClicked && _viewTransWindow.VoucherNo > 0 && !string.IsNullOrEmpty(_viewTransWindow.VoucherSeries))
            {
                ViewMechanism(_viewTransWindow.VoucherSeries, _viewTransWindow.VoucherNo);
            }
        }

        public int ManualVoucherTransaction()
        {
            if (_viewModel._editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                _viewModel._editMode = false;
            }
            return 1;
        }

        /// <summary>
        /// Check-outs are not imported.
        /// </summary>
        public int ImportTransaction()
        {
            return 0;
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #endregion ITransaction

        #region Voucher actions

        private void ApplyingScreenConfiguration()
        {
            XElement masterElement = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (masterElement != null && masterElement.Attribute("SendSMS") != null)
            {
                sendSMS = Convert.ToBoolean(Convert.ToInt32(masterElement.Attribute("SendSMS").Value));
            }
        }

        /// <summary>
        /// Loads a saved check-out for editing, as the ad hoc reload does, with its saved rent.
        /// </summary>
        private void EditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement xeleVoucher = new XElement("Voucher", new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                        new XAttribute("VS", voucherSeries_Edit),
                                        new XAttribute("VN", voucherNo_Edit)));
            string resultString = dch.GetResultFromDataBase(SPName.God_USP_Voucher_Fill.ToString(), xeleVoucher, TransType.FillSpecificVoucher.ToString());
            if (string.IsNullOrEmpty(resultString))
            {
                msh.MessageBox(MessageType.Hand, "Please enter valid Voucher No.");
                return;
            }
            ClearingTheTransactionValues();
            _viewModel._isEditModeFilling = true;
            _viewModel._headerData.Room = new CommonMstData();
            XElement xElemVoucher = XElement.Parse(resultString);
            _viewModel._editMode = true;
            _viewModel._roomsList = GetCheckinRooms();
            editFillBody = true;
            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xElemVoucher, true, _viewModel._editMode);
            editFillBody = false;
            ReassigningPartyMstDataItemSources();
            editedRoomId = _viewModel._headerData.Room.Id;
            originalPayment = _viewModel._headerData.Payment;
            editedVoucherNo = voucherNo_Edit;
            _viewModel._headerData.LastVNo = xElemVoucher.Element("Voucher").Attribute("VoucherNo").Value;
            editedVoucherSeries = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.LastVNo)[0];
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
            _viewModel._isEditModeFilling = false;
            LoadSevicesAndCompanyServicesDetailsDataSource();
            spRoom.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Loads the voucher read only: edit mode stays off so it is not saved again.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            EditMechanism(viewVoucherSeries, viewVoucherNo);
            _viewModel._editMode = false;
        }

        /// <summary>
        /// Saves the loaded voucher again under its own number; true when the database accepted it.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            if (ValidTransaction())
            {
                string updateMessage = dch.GetResultFromDataBase(SPName.INSERT.ToString(), GetXElementForSave(), TransType.EDIT.ToString());
                if (string.IsNullOrEmpty(updateMessage))
                {
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    msh.MessageBox(MessageType.Hand, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo) + "' updated successfully.");
                    UpdateRoomStatusTables();
                    result = true;
                    _viewModel._transId = 0;
                }
            }
            return result;
        }

        /// <summary>
        /// Saves a loaded voucher whose payment split was changed (modify mode).
        /// </summary>
        private bool ModifyUpdateMechanism(bool printMode)
        {
            if (_viewModel._roomCheckOutModifyDataSource.Count == 0 && _viewModel._roomCheckOutDataSource.Count == 0)
                return false;
            return UpdateMechanism(printMode);
        }

        private void ClearingTheTransactionValues()
        {
            _viewModel.ClearValues();
            _viewModel._roomCheckOutDataSource.Clear();
            _viewModel._roomCheckOutModifyDataSource.Clear();
            _viewModel._editMode = false;
            modifyMode = false;
            roomIdList = new List<long>();
            editRoomsList = new List<long>();
            _rrcList.Clear();
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        private void UnSetReadOnlyFields()
        {
            comboBranch.IsEnabled = true;
            comboCashAccount.IsEnabled = true;
            comboCardAccount.IsEnabled = true;
            comboRoom.IsEnabled = true;
            dpCheckOutDate.IsEnabled = true;
            txtCheckOutTime.IsEnabled = true;
        }

        private void ReassigningPartyMstDataItemSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboCustomerAccount.ItemsSource = _viewModel.CustomerAccountList;
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;
            comboCardAccount.ItemsSource = _viewModel.CardAccountList;
            comboIncomeAccount.ItemsSource = _viewModel.IncomeAccountList;
            comboRoom.ItemsSource = _viewModel._roomsList;
        }

        /// <summary>
        /// The room services of the loaded check-out, shown again under their rooms.
        /// </summary>
        private void LoadSevicesAndCompanyServicesDetailsDataSource()
        {
            _viewModel.FillingOfVoucherDetails();
        }

        private long GetCheckInTransIdByVoucherNo()
        {
            return _viewModel._headerData.CheckinTransId;
        }

        /// <summary>
        /// Fills the check-out from the chosen check-in voucher: a new check-out takes every room
        /// still checked in, edit mode only the rooms left in roomIdList.
        /// </summary>
        private void FillingProcessWhereVoucherChanged()
        {
            if (string.IsNullOrEmpty(_viewModel._headerData.RCIVoucherNo))
                return;
            string[] voucherNoform = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.RCIVoucherNo);
            XElement data = new XElement("Room",
                new XElement("RoomData", new XAttribute("VS", voucherNoform[0]),
                new XAttribute("VN", voucherNoform[1]),
                new XAttribute("ReceiptMenuItemId", Convert.ToInt32(MenuItemId.MI_ROOM_RECEIPT)),
                new XAttribute("CheckInMenuItemId", Convert.ToInt32(MenuItemId.MI_ROOM_CHECKIN_REGISTER)),
                new XAttribute("CheckOutMenuItemId", _fmData.MenuItemId),
                new XAttribute("RoomServiceMenuItemId", Convert.ToInt32(MenuItemId.MI_TENANT_BILLING))));
            string result = dch.GetResultFromDataBase(SPName.spGetListOrData.ToString(), data, PrivoLia.TransType.ROOM_CHECKIN_REGISTER_BY_VOUCHERNO.ToString());
            if (!_viewModel._editMode)
            {
                FillRoomCheckOutValues(result);
                return;
            }
            if (string.IsNullOrEmpty(result) || roomIdList == null || roomIdList.Count == 0)
                return;
            XElement dataXele = XElement.Parse(result);
            foreach (XElement subData in dataXele.Elements().Elements())
            {
                if (subData.Name.ToString() == "Header")
                {
                    foreach (XElement headerXele in subData.Elements())
                        HeaderFillingValues(headerXele);
                }
                else if (subData.Name.ToString() == "RoomCheckIn")
                {
                    foreach (long roomId in roomIdList)
                    {
                        foreach (XElement roomDataXEle in subData.Elements().Where(x => Convert.ToInt64(x.Attribute("RoomId").Value).Equals(roomId)))
                        {
                            RoomCheckOutBodyData bodyData = new RoomCheckOutBodyData(_viewModel);
                            FillingOfGroupCheckinDetailsAtEditMode(roomDataXEle, bodyData);
                            GetGraceBasedOnRoomTypeForGivenData(bodyData);
                            _viewModel._roomCheckOutDataSource.Add(bodyData);
                        }
                    }
                }
            }
        }

        #endregion Voucher actions

        #region Events

        private void comboRoom_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Room == null || _viewModel._headerData.Room.Id <= 0)
            {
                _viewModel._headerData.RCIVoucherNo = string.Empty;
                _viewModel._roomCheckOutDataSource.Clear();
            }
        }

        /// <summary>
        /// A chosen check-in voucher fills the rooms to check out and their voucher details.
        /// </summary>
        private void comboRCIVoucherNo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_viewModel._editMode)
            {
                _viewModel._roomCheckOutDataSource.Clear();
                FillingProcessWhereVoucherChanged();
                GetGraceBasedOnRoomType();
            }
            else
            {
                FillingProcessWhereVoucherChangedAtEditMode();
            }
            _viewModel.GetDaysByDateDiffAndTimeDiffForBody();
            _viewModel.FillingOfVoucherDetails();
            if (_viewModel._roomCheckOutDataSource.Count == 1)
                _viewModel._roomCheckOutDataSource[0].Select = 1;
        }

        #endregion Events
    }
}
