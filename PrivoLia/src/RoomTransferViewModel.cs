using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using PrivoLia.HotelManagementModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The room transfer: the record of the old room (unprefixed members) and the new room
    /// (Avail members) and the look-ups it asks for (days, the new room's rent, tax slabs and
    /// which room takes the transfer day's income). The header also carries the voucher's
    /// summary (last voucher number).
    /// </summary>
    public class RoomTransferViewModel
    {
        public RoomTransferData _headerData;
        public RoomTransferData _summaryData;
        public bool _editMode;
        public int _menuItemId;
        public long _transId;
        public long _pendingId;
        public long _checkOutTransId;
        public Dictionary<long, long> _roomAndTransIdList = new Dictionary<long, long>();
        public List<CommonMstData> _roomsList = new List<CommonMstData>();
        public List<CommonMstData> AvailRoomsList = new List<CommonMstData>();
        public List<CommonMstData> _roomTypeList;
        public List<CommonMstData> RoomPlanningList;
        public List<CommonMstData> GenderList;
        public List<PartyMstData> IncomeAccountList = new List<PartyMstData>();
        public List<PartyMstData> CustomerAccountList = new List<PartyMstData>();
        private ListHelper lh = new ListHelper();

        public RoomTransferViewModel(int menuItemId, long transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _headerData = new RoomTransferData(this);
            _summaryData = _headerData;
            _roomTypeList = lh.GetCommonMstDataList(MstTypeId.HotelRoomTypes);
            RoomPlanningList = lh.GetCommonMstDataList(MstTypeId.RoomPlanning);
            GenderList = lh.GetCommonMstDataList(MstTypeId.Sex);
            IncomeAccountList.AddRange(lh.GetTop50PartyMstDataList(new MstTypeGroup().IncomesAccountsGroup));
            CustomerAccountList.AddRange(lh.GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroupWithCashBankODAccounts));
        }

        /// <summary>
        /// The old room's days run from the check-in to the transfer, the new room's from the
        /// transfer to the check-out; the grace minutes are allowed past the check-in time before
        /// the old room counts another day.
        /// </summary>
        public void GetDaysByDateDiffAndTimeDiffForBody()
        {
            _headerData.EffectiveCheckIndays = HotelStayHelper.GetDaysWithGrace(_headerData.IntermediateDate, _headerData.IntermediateTime, _headerData.CheckInDate, _headerData.CheckInTime, _headerData.Grace);
            _headerData.AvailDays = HotelStayHelper.GetDays(_headerData.CheckOutDate, _headerData.IntermediateDate, _headerData.CheckOutTime, _headerData.IntermediateTime);
        }

        /// <summary>
        /// The transfer day's income goes to the room of the higher rent per day (the new room on
        /// a tie); the new room's days are then counted again.
        /// </summary>
        public void CheckWhetherToPostToFromRoomOrToRoom()
        {
            _headerData.PostIncomeTo = _headerData.RoomRentPerDay > _headerData.AvailRoomRentPerDay ? "FromRoom" : "ToRoom";
            _headerData.FirePropertyChanged("AvailDays");
        }

        /// <summary>
        /// The new room's rent from its type's rates of the price list and the new occupancy
        /// type, the latest EffectiveFrom first; none: rent and discount rate 0.
        /// </summary>
        public void SetAvailRoomRentOnPriceListChanged(HotelRoomTypesMstData roomType)
        {
            ProductRatesData rate = roomType == null || roomType.RatesDataSource == null ? null : roomType.RatesDataSource.Where(x => x.PriceList.Id.Equals(_headerData.PriceList.Id) && x.OccupancyTypes.Id.Equals(_headerData.AvailOccupancyType.Id)).OrderByDescending(x => x.EffectiveFrom).FirstOrDefault();
            _headerData.AvailRoomRentPerDay = rate != null ? rate.Rate : 0.0m;
            _headerData.AvailDiscRate = rate != null ? rate.DiscRate : 0.0m;
        }

        /// <summary>
        /// Service tax slab of the new room's rent after its per-day discount, on the transfer
        /// date (0 without a slab).
        /// </summary>
        public void GetServiceTaxRates(string taxesResult)
        {
            _headerData.AvailSTRate = HotelStayHelper.GetRate(HotelStayHelper.GetTaxSlab(taxesResult, "ServiceTax", _headerData.IntermediateDate, _headerData.AvailRoomRentPerDay - _headerData.AvailDiscPerDay));
        }

        /// <summary>
        /// Luxury tax applies only before 1 July 2017, on the new room's rent per day.
        /// </summary>
        public void GetLuxuryTaxRates(string taxesResult)
        {
            _headerData.AvailLTRate = _headerData.IntermediateDate < new DateTime(2017, 7, 1) ? HotelStayHelper.GetRate(HotelStayHelper.GetTaxSlab(taxesResult, "LuxuryTax", _headerData.IntermediateDate, _headerData.AvailRoomRentPerDay)) : decimal.Zero;
        }
    }
}
