using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia.HotelManagementModel
{
    /// <summary>
    /// The stay's day count and the tax slab look-up that the hotel view models written from
    /// their callers share, done as RoomGroupReservationViewModel does them.
    /// </summary>
    public static class HotelStayHelper
    {
        /// <summary>
        /// Nights between check-in and check-out: the whole days between the dates, plus one when
        /// the check-out time is later than the check-in time; a check-in time of 24:00 or later
        /// ("25:30") is compared past midnight. Empty times or a check-out before the check-in
        /// give 0.
        /// </summary>
        public static int GetDays(DateTime checkOutDate, DateTime checkInDate, string checkOutTime, string checkInTime)
        {
            if (string.IsNullOrEmpty(checkInTime) || string.IsNullOrEmpty(checkOutTime) || checkOutDate.Date < checkInDate.Date)
                return 0;
            int dateDiff = (checkOutDate.Date - checkInDate.Date).Days;
            int tm1 = GetTimeinMins(checkInTime);
            int tm2 = GetTimeinMins(checkOutTime);
            if (checkOutDate.Date > checkInDate.Date && tm1 >= 1440)
                return (tm1 - 1440) < tm2 ? dateDiff : (dateDiff > 1 ? dateDiff - 1 : 0);
            return tm1 < tm2 ? dateDiff + 1 : dateDiff;
        }

        /// <summary>
        /// A stay's days from its check-in (date as text) to the check-out, the grace minutes
        /// being allowed past the check-in time before another day counts; a check-in date that
        /// does not parse gives 0.
        /// </summary>
        public static int GetDaysWithGrace(DateTime checkOutDate, string checkOutTime, string checkInDate, string checkInTime, int grace)
        {
            DateTime inDate;
            if (!DateTime.TryParse(checkInDate, out inDate) || string.IsNullOrEmpty(checkOutTime))
                return 0;
            int outMins = Math.Max(GetTimeinMins(checkOutTime) - grace, 0);
            return GetDays(checkOutDate, inDate, (outMins / 60) + ":" + (outMins % 60).ToString("00"), checkInTime);
        }

        /// <summary>
        /// The voucher number of a room's check-in (the last row of the look-up that carries
        /// one), as the conference hall check-out looks it up; null when there is none.
        /// </summary>
        public static string GetCheckInVoucherNo(long roomId)
        {
            XElement dataXele = new XElement("Room", new XElement("RoomData", new XAttribute("RoomId", roomId), new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.New_Checkin))));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.MsSp_GetParentIdByChildId.ToString(), dataXele, TransType.GetCheckInVoucherNo.ToString());
            if (string.IsNullOrEmpty(result))
                return null;
            XElement row = XElement.Parse(result).Elements().LastOrDefault(x => x.Attribute("VoucherNo") != null);
            return row != null ? row.Attribute("VoucherNo").Value : null;
        }

        /// <summary>
        /// "H:mm" as minutes from midnight; a part that does not parse counts as 0.
        /// </summary>
        public static int GetTimeinMins(string time)
        {
            string[] tmsplit = time.Trim().Split(':');
            int h1 = 0, m1 = 0;
            Int32.TryParse(tmsplit[0], out h1);
            if (tmsplit.Length > 1)
                Int32.TryParse(tmsplit[1], out m1);
            return (h1 * 60) + m1;
        }

        /// <summary>
        /// The tax slab of a type ("ServiceTax", "LuxuryTax") from the rate table (elements with
        /// TaxType, EffectiveFrom, FromValue, TaxRate, TaxAccountId): among the slabs in force on
        /// the date, the highest FromValue not above the value; among those of that FromValue
        /// the latest EffectiveFrom. Null when none applies.
        /// </summary>
        public static XElement GetTaxSlab(string taxesResult, string taxType, DateTime date, decimal value)
        {
            if (string.IsNullOrEmpty(taxesResult))
                return null;
            List<XElement> slabs = XElement.Parse(taxesResult).Elements().Where(x => x.Attribute("TaxType").Value.Equals(taxType) && Convert.ToDateTime(x.Attribute("EffectiveFrom").Value) <= date.Date).ToList();
            XElement fromValue = slabs.Where(x => Convert.ToDecimal(x.Attribute("FromValue").Value) <= value).OrderByDescending(x => Convert.ToDecimal(x.Attribute("FromValue").Value)).FirstOrDefault();
            if (fromValue == null)
                return null;
            return slabs.Where(x => Convert.ToDecimal(x.Attribute("FromValue").Value).Equals(Convert.ToDecimal(fromValue.Attribute("FromValue").Value))).OrderByDescending(x => Convert.ToDateTime(x.Attribute("EffectiveFrom").Value)).First();
        }

        /// <summary>
        /// A slab's rate (0 without a slab).
        /// </summary>
        public static decimal GetRate(XElement slab)
        {
            return slab != null ? Convert.ToDecimal(slab.Attribute("TaxRate").Value) : decimal.Zero;
        }

        /// <summary>
        /// A slab's own account when it has one (TaxAccountId above 0), else the income account.
        /// </summary>
        public static long GetAccountId(XElement slab, long incomeAccountId)
        {
            if (slab != null && Convert.ToInt64(slab.Attribute("TaxAccountId").Value) > 0)
                return Convert.ToInt64(slab.Attribute("TaxAccountId").Value);
            return incomeAccountId;
        }
            /// <summary>
        /// The rooms (ListHelper's rooms for reservation, the room type id in Tag) of a type that
        /// no booking or reservation of the stay view holds during the given days; with
        /// reservedOnly, the rooms of the type that a reservation holds then. A record holds a
        /// room from its CheckInDate (booked) or ReservationDate (reserved) for its Days.
        /// </summary>
        public static List<CommonMstData> GetRoomsOfType(long roomTypeId, DateTime from, int days, bool reservedOnly)
        {
            List<CommonMstData> rooms = new ListHelper().GetAllRoomsDataListForRoomReservation().Where(x => x.Tag != null && x.Tag.ToString().Equals(roomTypeId.ToString())).ToList();
            string result = new DataConnHelper().GetResultFromDataBase(SPName.SP_F_GetStayView_HotelManagement.ToString(), new XElement("Data"), TransType.RoomReservation.ToString());
            List<XElement> stays = string.IsNullOrEmpty(result) ? new List<XElement>() : XElement.Parse(result).Elements().Where(x => x.Attribute("Status").Value.Equals("Reservation") || (!reservedOnly && x.Attribute("Status").Value.Equals("Booked"))).ToList();
            DateTime to = from.Date.AddDays(Math.Max(days, 1));
            Func<CommonMstData, bool> held = room => stays.Any(x =>
            {
                if (Convert.ToInt64(x.Attribute("RoomId").Value) != room.Id)
                    return false;
                DateTime start = Convert.ToDateTime(x.Attribute(x.Attribute("Status").Value.Equals("Booked") ? "CheckInDate" : "ReservationDate").Value).Date;
                return start < to && from.Date < start.AddDays(Math.Max(Convert.ToInt32(x.Attribute("Days").Value), 1));
            });
            return rooms.Where(x => reservedOnly ? held(x) : !held(x)).ToList();
        }
    }
}
