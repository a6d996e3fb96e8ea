using PrivoLia.HotelManagementModel;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The room receipt: its record, the room's stays to be received (with each stay's days)
    /// and the voucher's totals of them.
    /// </summary>
    public class RoomReceiptsViewModel
    {
        public RoomReceiptsData _headerData;
        public ObservableCollection<RoomReceiptsBodyData> _roomCheckOutDataSource = new ObservableCollection<RoomReceiptsBodyData>();
        public bool _editMode;
        public int _menuItemId;
        public long _transId;

        public RoomReceiptsViewModel(int menuItemId, long transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _headerData = new RoomReceiptsData(this);
        }

        /// <summary>
        /// The chosen room's check-in voucher number.
        /// </summary>
        public void GetCheckInVoucherNo()
        {
            string voucherNo = HotelStayHelper.GetCheckInVoucherNo(_headerData.Room.Id);
            if (voucherNo != null)
                _headerData.RCIVoucherNo = voucherNo;
        }

        /// <summary>
        /// Clears what belonged to the room chosen before (the room itself stays).
        /// </summary>
        public void ClearValues()
        {
            _headerData.RCIVoucherNo = string.Empty;
            _headerData.Name = string.Empty;
            _headerData.RoomRent = 0.0m;
            _headerData.Disc = 0.0m;
            _headerData.FinalDisc = 0.0m;
            _headerData.GuestCharge = 0.0m;
            _headerData.ServicesAmount = 0.0m;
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
        /// Each stay's days from its check-in to the check-out, with its grace minutes.
        /// </summary>
        public void GetDaysByDateDiffAndTimeDiffForBody()
        {
            foreach (RoomReceiptsBodyData row in _roomCheckOutDataSource)
                row.CheckIndays = HotelStayHelper.GetDaysWithGrace(_headerData.CheckOutDate, _headerData.CheckOutTime, row.CheckInDate, row.CheckInTime, row.Grace);
        }

        /// <summary>
        /// The voucher's rent, charges, discounts, taxes and total are the sums of the stays'.
        /// </summary>
        public void FillingOfVoucherDetails()
        {
            _headerData.RoomRent = _roomCheckOutDataSource.Sum(x => x.RoomRent);
            _headerData.Disc = _roomCheckOutDataSource.Sum(x => x.Disc);
            _headerData.FinalDisc = _roomCheckOutDataSource.Sum(x => x.FinalDisc);
            _headerData.GuestCharge = _roomCheckOutDataSource.Sum(x => x.GuestCharge);
            _headerData.ServicesAmount = _roomCheckOutDataSource.Sum(x => x.ServicesAmount);
            _headerData.ComplimentaryAmount = _roomCheckOutDataSource.Sum(x => x.ComplimentaryAmount);
            _headerData.EPCharges = _roomCheckOutDataSource.Sum(x => x.EPCharges);
            _headerData.EBCharges = _roomCheckOutDataSource.Sum(x => x.EBCharges);
            _headerData.ST = _roomCheckOutDataSource.Sum(x => x.ST);
            _headerData.VAT = _roomCheckOutDataSource.Sum(x => x.VAT);
            _headerData.LuxuryTax = _roomCheckOutDataSource.Sum(x => x.LuxuryTax);
            _headerData.TotalAmount = _roomCheckOutDataSource.Sum(x => x.TotalAmount);
        }
    }
}
