using PrivoLia.HotelManagementModel;
using System;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The conference hall booking: its record and the look-ups it asks for (free halls of the
    /// chosen type, the day count, the hall's rates and the service tax slab).
    /// </summary>
    public class ConHallBookingViewModel
    {
        public ConHallBookingData _headerData;
        public int _menuItemId;
        public long _transId;

        public ConHallBookingViewModel(int menuItemId, long transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _headerData = new ConHallBookingData(this);
        }

        public int GetDaysByDateDiffAndTimeDiffForBody(DateTime checkOutDate, DateTime reservDate, string checkOutTime, string reservTime)
        {
            return HotelStayHelper.GetDays(checkOutDate, reservDate, checkOutTime, reservTime);
        }

        /// <summary>
        /// Halls of the chosen type that nothing holds during the booking.
        /// </summary>
        public void GetAvailNoofRoomsCount()
        {
            _headerData.AvailNoofRooms = _headerData.ConferenceHallType == null || _headerData.ConferenceHallType.BaseData.Id <= 0 ? 0 : HotelStayHelper.GetRoomsOfType(_headerData.ConferenceHallType.BaseData.Id, _headerData.ReservationDate, _headerData.Days, false).Count;
        }

        /// <summary>
        /// The rent from the hall type's rates of the price list, the latest EffectiveFrom first;
        /// none: rent and discount rate 0.
        /// </summary>
        public void AssignRoomRatesByRoomType(HotelRoomTypesMstData hallType)
        {
            ProductRatesData rate = hallType.RatesDataSource == null ? null : hallType.RatesDataSource.Where(x => x.PriceList.Id.Equals(_headerData.PriceList.Id)).OrderByDescending(x => x.EffectiveFrom).FirstOrDefault();
            if (rate == null)
            {
                _headerData.RoomRentPerDay = 0.0m;
                _headerData.RoomRent = 0.0m;
                _headerData.DiscRate = 0.0m;
                _headerData.TotalAmount = 0.0m;
                return;
            }
            _headerData.RoomRentPerDay = rate.Rate;
            _headerData.RoomRent = _headerData.Days > 0 && rate.Rate > 0 ? _headerData.Days * rate.Rate : rate.Rate;
            _headerData.DiscRate = rate.DiscRate;
        }

        /// <summary>
        /// Service tax slab of the rent after the per-day discount, on the booking date; none:
        /// rate 0 and the income account.
        /// </summary>
        public void GetServiceTaxRates(string taxesResult)
        {
            var slab = HotelStayHelper.GetTaxSlab(taxesResult, "ServiceTax", _headerData.ReservationDate, _headerData.RoomRentPerDay - _headerData.DiscPerDay);
            _headerData.STRate = HotelStayHelper.GetRate(slab);
            _headerData.STAccountId = HotelStayHelper.GetAccountId(slab, _headerData.IncomeAccount.BaseData.Id);
        }
    }
}
