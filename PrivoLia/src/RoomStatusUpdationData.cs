using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A room status update: the room, its new status and who made it.
    /// </summary>
    public class RoomStatusUpdationData : INotifyPropertyChanged
    {
        private PartyMstData _branch = new PartyMstData();
        private CommonMstData _executive = new CommonMstData();
        private long _checkOutTransId = 0;
        private string _remarks = string.Empty;
        private CommonMstData _room = new CommonMstData();
        private string _status = string.Empty;
        private CommonMstData _roomType = new CommonMstData();
        private DateTime _date = DateTime.Now;

        public string DateAsStringyyyyMMdd { get { return Date.ToString("yyyy-MM-dd"); } }
        public PartyMstData Branch { get { return _branch; } set { _branch = value; FirePropertyChanged("Branch"); } }
        public CommonMstData Executive { get { return _executive; } set { _executive = value; FirePropertyChanged("Executive"); } }
        public long CheckOutTransId { get { return _checkOutTransId; } set { _checkOutTransId = value; FirePropertyChanged("CheckOutTransId"); } }
        public string Remarks { get { return _remarks; } set { _remarks = value; FirePropertyChanged("Remarks"); } }
        public CommonMstData Room { get { return _room; } set { _room = value; FirePropertyChanged("Room"); } }
        public string Status { get { return _status; } set { _status = value; FirePropertyChanged("Status"); } }
        public CommonMstData RoomType { get { return _roomType; } set { _roomType = value; FirePropertyChanged("RoomType"); } }
        public DateTime Date { get { return _date; } set { _date = value; FirePropertyChanged("Date"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
