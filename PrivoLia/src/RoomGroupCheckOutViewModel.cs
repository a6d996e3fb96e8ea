using PrivoLia.HotelManagementModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// The group check-out: its rooms, its record (the room check-out's header data) and, for the
    /// room a row takes, that room's check-in voucher, services and payments.
    /// </summary>
    public class RoomGroupCheckOutViewModel
    {
        public RoomCheckOUTData _groupCheckOutHeaderData;
        public ObservableCollection<RoomGroupCheckOutBodyData> _bodyDataSource = new ObservableCollection<RoomGroupCheckOutBodyData>();
        RoomGroupCheckOutBodyData _currentRow;

        public RoomGroupCheckOutViewModel(RoomCheckOUTData headerData)
        {
            _groupCheckOutHeaderData = headerData;
        }

        /// <summary>
        /// The check-in voucher of the row's room; the row is the one the amounts below are for.
        /// </summary>
        public void GetCheckInVoucherNo(RoomGroupCheckOutBodyData row)
        {
            _currentRow = row;
            row.RCIVoucherNo = HotelStayHelper.GetCheckInVoucherNo(row.Room.Id) ?? string.Empty;
        }

        public decimal GetServiceAmount()
        {
            return GetAmountByRoom(TransType.GetServiceAmountByRoom, "ServiceAmount");
        }

        public decimal GetPaidAmountByRoom()
        {
            return GetAmountByRoom(TransType.GetPaidAmountByRoom, "PaidAmount");
        }

        /// <summary>
        /// The sum of one amount over the rows the database returns for the room's check-in.
        /// </summary>
        decimal GetAmountByRoom(TransType transType, string attribute)
        {
            if (_currentRow == null)
                return decimal.Zero;
            XElement xele = new XElement("Room", new XElement("RoomData",
                new XAttribute("RoomId", _currentRow.Room.Id),
                new XAttribute("CheckInVNo", _currentRow.RCIVoucherNo ?? string.Empty)));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.MsSp_GetAllinsertedDatasByGivenId.ToString(), xele, transType.ToString());
            if (string.IsNullOrEmpty(result))
                return decimal.Zero;
            return XElement.Parse(result).Elements().Sum(x => (decimal?)x.Attribute(attribute) ?? decimal.Zero);
        }

        /// <summary>
        /// The row's days from its check-in to its check-out, with its grace minutes.
        /// </summary>
        public void GetDaysByDateDiffAndTimeDiffForBody(RoomGroupCheckOutBodyData row)
        {
            row.CheckIndays = HotelStayHelper.GetDaysWithGrace(row.CheckOutDate, row.CheckOutTime, row.CheckInDate, row.CheckInTime, row.Grace);
        }

        /// <summary>
        /// The record's rent, discount, total and paid amounts are the sums of the rooms ticked for
        /// check-out.
        /// </summary>
        public void UpdateFooterData()
        {
            var rows = _bodyDataSource.Where(x => x.Select == 1).ToList();
            _groupCheckOutHeaderData.RoomRent = rows.Sum(x => x.RoomRent);
            _groupCheckOutHeaderData.Disc = rows.Sum(x => x.Disc);
            _groupCheckOutHeaderData.AdvancePaid = rows.Sum(x => x.PaidAmount);
            _groupCheckOutHeaderData.TotalAmount = rows.Sum(x => x.TotalAmount);
        }
    }
}
