using TalleTor.Helpers;
using PrivoLia.HotelManagementModel;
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
        private string _vs;
        private long _userId;

        public ConHallCheckOutViewModel(int menuItemId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            _vs = vs;
            _userId = userId;
            _headerData = new ConHallCheckOutData(this);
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
