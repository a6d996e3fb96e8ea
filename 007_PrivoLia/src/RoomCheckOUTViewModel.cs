using PrivoLia.HotelManagementModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// The room check-out: its record, the rooms checked out (and, on the modify screen, their
    /// editable rows) and the day count of each room.
    /// </summary>
    public class RoomCheckOUTViewModel
    {
        public RoomCheckOUTData _headerData;
        public ObservableCollection<RoomCheckOutBodyData> _roomCheckOutDataSource = new ObservableCollection<RoomCheckOutBodyData>();
        public ObservableCollection<RoomCheckOutBodyDataModify> _roomCheckOutModifyDataSource = new ObservableCollection<RoomCheckOutBodyDataModify>();
        public bool _editMode;
        public bool _isEditModeFilling;
        public int _menuItemId;
        public long _transId;

        public RoomCheckOUTViewModel(int menuItemId, long transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _headerData = new RoomCheckOUTData(this);
        }

        /// <summary>
        /// Each room's days from its check-in to the check-out, with its grace minutes.
        /// </summary>
        public void GetDaysByDateDiffAndTimeDiffForBody()
        {
            foreach (RoomCheckOutBodyData row in _roomCheckOutDataSource)
                row.CheckIndays = HotelStayHelper.GetDaysWithGrace(_headerData.CheckOutDate, _headerData.CheckOutTime, row.CheckInDate, row.CheckInTime, row.Grace);
            foreach (RoomCheckOutBodyDataModify row in _roomCheckOutModifyDataSource)
                row.CheckIndays = HotelStayHelper.GetDaysWithGrace(_headerData.CheckOutDate, _headerData.CheckOutTime, row.CheckInDate, row.CheckInTime, row.Grace);
        }

        // The lists and voucher fields the check-out screen reads and fills, as on the hall check-out.
        public long _pendingId;
        public long _transferNewCheckInTransId;
        public bool isAdhoc;
        public RoomCheckOUTData _summaryData { get { return _headerData; } }
        public Dictionary<long, long> _roomAndTransIdList = new Dictionary<long, long>();
        public List<CommonMstData> _roomsList = new List<CommonMstData>();
        public List<CommonMstData> AllRoomsList = new List<CommonMstData>();
        public List<CommonMstData> _roomTypeList = new List<CommonMstData>();
        public List<HotelRoomTypesMstData> RoomTypeList = new List<HotelRoomTypesMstData>();
        public List<string> CheckInVoucherList = new List<string>();
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public List<PartyMstData> CashAccountList = new List<PartyMstData>();
        public List<PartyMstData> CardAccountList = new List<PartyMstData>();
        public List<PartyMstData> IncomeAccountList = new List<PartyMstData>(new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().IncomesAccountsGroup));
        public List<PartyMstData> CustomerAccountList = new List<PartyMstData>(new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroupWithCashBankODAccounts));
        public List<CommonMstData> GenderList = new ListHelper().GetCommonMstDataList(MstTypeId.Sex);
        public List<CommonMstData> ExecutiveList = new ListHelper().GetCommonMstDataList(MstTypeId.Executive);
        public List<CommonMstData> TaxClassList = new ListHelper().GetCommonMstDataList(MstTypeId.TaxClass);
        public List<CommonMstData> PurposeList = new ListHelper().GetCommonMstDataList(MstTypeId.Purpose);
        public List<CommonMstData> IdProofList = new ListHelper().GetCommonMstDataList(MstTypeId.IDProofType);
    }
}
