using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using PrivoLia.HotelManagementModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The conference hall check-out: its record, the halls checked out (and, on the modify
    /// screen, their editable rows), each hall's days and the voucher's totals of the halls.
    /// </summary>
    public class ConHallCheckOutViewModel
    {
        public ConHallCheckOutData _headerData;
        public ObservableCollection<ConHallCheckOutBodyData> _roomCheckOutDataSource = new ObservableCollection<ConHallCheckOutBodyData>();
        public ObservableCollection<ConHallCheckOutBodyDataModify> _roomCheckOutModifyDataSource = new ObservableCollection<ConHallCheckOutBodyDataModify>();
        public ListHelper lh = new ListHelper();
        public bool _editMode;
        public bool _isEditModeFilling;
        public int _menuItemId;
        public long _transId;
        public long _pendingId;
        public long _transferNewCheckOutTransId;
        public long _transferNewCheckInTransId;
        public ConHallCheckOutData _summaryData;
        public Dictionary<long, long> _roomAndTransIdList = new Dictionary<long, long>();
        public List<CommonMstData> _roomsList = new List<CommonMstData>();
        public List<CommonMstData> AllRoomsList = new List<CommonMstData>();
        public List<CommonMstData> _roomTypeList = new List<CommonMstData>();
        public List<HotelRoomTypesMstData> RoomTypeList = new List<HotelRoomTypesMstData>();
        public List<string> CheckInVoucherList = new List<string>();
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public List<PartyMstData> CashAccountList = new List<PartyMstData>();
        public List<PartyMstData> CardAccountList = new List<PartyMstData>();
        public List<PartyMstData> IncomeAccountList = new List<PartyMstData>();
        public List<PartyMstData> CustomerAccountList = new List<PartyMstData>();
        public List<CommonMstData> GenderList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> TaxClassList;
        private string _vs;
        private long _userId;

        public ConHallCheckOutViewModel(int menuItemId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            _vs = vs;
            _userId = userId;
            _headerData = new ConHallCheckOutData(this);
            _summaryData = _headerData;
            GenderList = lh.GetCommonMstDataList(MstTypeId.Sex);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);
            IncomeAccountList.AddRange(lh.GetTop50PartyMstDataList(new MstTypeGroup().IncomesAccountsGroup));
            CustomerAccountList.AddRange(lh.GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroupWithCashBankODAccounts));
        }

        /// <summary>
        /// Clears the halls and the voucher's figures of the check-in chosen before.
        /// </summary>
        public void ClearValues()
        {
            _roomCheckOutDataSource.Clear();
            _roomCheckOutModifyDataSource.Clear();
            _headerData.RCIVoucherNo = string.Empty;
            _headerData.RoomRent = 0.0m;
            _headerData.Disc = 0.0m;
            _headerData.FinalDisc = 0.0m;
            _headerData.ST = 0.0m;
            _headerData.VAT = 0.0m;
            _headerData.LuxuryTax = 0.0m;
            _headerData.TotalAmount = 0.0m;
            _headerData.AdvancePaid = 0.0m;
            _headerData.Cash = 0.0m;
            _headerData.Card = 0.0m;
            _headerData.Refund = 0.0m;
            _headerData.Balance = 0.0m;
        }

        /// <summary>
        /// Each hall's days from its check-in to the check-out, with its grace minutes.
        /// </summary>
        public void GetDaysByDateDiffAndTimeDiffForBody()
        {
            foreach (ConHallCheckOutBodyData row in _roomCheckOutDataSource)
                row.CheckIndays = HotelStayHelper.GetDaysWithGrace(_headerData.CheckOutDate, _headerData.CheckOutTime, row.CheckInDate, row.CheckInTime, row.Grace);
            foreach (ConHallCheckOutBodyDataModify row in _roomCheckOutModifyDataSource)
                row.CheckIndays = HotelStayHelper.GetDaysWithGrace(_headerData.CheckOutDate, _headerData.CheckOutTime, row.CheckInDate, row.CheckInTime, row.Grace);
        }

        /// <summary>
        /// The voucher's rent, discounts, taxes and total are the sums of the halls'.
        /// </summary>
        public void FillingOfVoucherDetails()
        {
            _headerData.RoomRent = _roomCheckOutDataSource.Sum(x => x.RoomRent);
            _headerData.Disc = _roomCheckOutDataSource.Sum(x => x.Disc);
            _headerData.FinalDisc = _roomCheckOutDataSource.Sum(x => x.FinalDisc);
            _headerData.ST = _roomCheckOutDataSource.Sum(x => x.ST);
            _headerData.VAT = _roomCheckOutDataSource.Sum(x => x.VAT);
            _headerData.LuxuryTax = _roomCheckOutDataSource.Sum(x => x.LuxuryTax);
            _headerData.TotalAmount = _roomCheckOutDataSource.Sum(x => x.TotalAmount);
        }
    }
}
