using PrivoLia.HotelManagementModel;
using System;
using System.Collections.ObjectModel;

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
    }
}
