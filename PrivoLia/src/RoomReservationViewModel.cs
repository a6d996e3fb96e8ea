using PrivoLia.HotelManagementModel;
using System;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The room reservation: its record and the look-ups it asks for (free and reserved rooms of
    /// the chosen type, room rates, service and luxury tax slabs).
    /// </summary>
    public class RoomReservationViewModel
    {
        public RoomReservationData _headerData;
        public int _menuItemId;
        public long _transId;

        public RoomReservationViewModel(int menuItemId, long transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _headerData = new RoomReservationData(this);
        }

        /// <summary>
        /// Rooms of the chosen type that nothing holds during the stay.
        /// </summary>
        public void GetAvailNoofRoomsCount()
        {
            _headerData.AvailNoofRooms = _headerData.RoomType == null || _headerData.RoomType.BaseData.Id <= 0 ? 0 : HotelStayHelper.GetRoomsOfType(_headerData.RoomType.BaseData.Id, _headerData.ReservationDate, _headerData.Days, false).Count;
        }

        /// <summary>
        /// Rooms of the chosen type that reservations hold during the stay.
        /// </summary>
        public void GetReservedRoomsCount()
        {
            _headerData.ReservedRooms = _headerData.RoomType == null || _headerData.RoomType.BaseData.Id <= 0 ? 0 : HotelStayHelper.GetRoomsOfType(_headerData.RoomType.BaseData.Id, _headerData.ReservationDate, _headerData.Days, true).Count;
        }

        /// <summary>
        /// The rent from the room type's rates of the price list and occupancy type, the latest
        /// EffectiveFrom first; none: rent and discount rate 0.
        /// </summary>
        public void AssignRoomRatesByRoomType(HotelRoomTypesMstData roomType)
        {
            ProductRatesData rate = roomType.RatesDataSource == null ? null : roomType.RatesDataSource.Where(x => x.PriceList.Id.Equals(_headerData.PriceList.Id) && x.OccupancyTypes.Id.Equals(_headerData.OccupancyType.Id)).OrderByDescending(x => x.EffectiveFrom).FirstOrDefault();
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
        /// Service tax slab of the rent after the per-day discount, on the reservation date; none
        /// (or IGST): rate 0 and the income account.
        /// </summary>
        public void GetServiceTaxRates(string taxesResult)
        {
            var slab = _headerData.IsIGST ? null : HotelStayHelper.GetTaxSlab(taxesResult, "ServiceTax", _headerData.ReservationDate, _headerData.RoomRentPerDay - _headerData.DiscPerDay);
            _headerData.STRate = HotelStayHelper.GetRate(slab);
            _headerData.STAccountId = HotelStayHelper.GetAccountId(slab, _headerData.IncomeAccount.BaseData.Id);
        }

        /// <summary>
        /// Luxury tax applies only to reservations before 1 July 2017, on the per-day rent.
        /// </summary>
        public void GetLuxuryTaxRates(string taxesResult)
        {
            var slab = _headerData.ReservationDate < new DateTime(2017, 7, 1) ? HotelStayHelper.GetTaxSlab(taxesResult, "LuxuryTax", _headerData.ReservationDate, _headerData.RoomRentPerDay) : null;
            _headerData.LuxuryTaxRate = HotelStayHelper.GetRate(slab);
            _headerData.luxuryTaxAccountId = HotelStayHelper.GetAccountId(slab, _headerData.IncomeAccount.BaseData.Id);
        }
    }
}
