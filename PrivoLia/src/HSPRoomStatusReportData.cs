/*
 * Holds one row of the room status report as a bindable object. Most setters store the value and
 * raise PropertyChanged under their own name through FirePropertyChanged. MobileNo and the Formula
 * properties store the value without raising anything. Text starts empty, Days at zero and the
 * dates at the local time of construction.
 */
using System;
using System.ComponentModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class HSPRoomStatusReportData : INotifyPropertyChanged
    {
        
        /// <summary>
        /// MobileNo and the five Formula setters raise no change notification, so a bound view sees
        /// a new value only when it reads the property again.
        /// </summary>
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; } }
        public string Formula1 { get { return formula1; } set { formula1 = value; } }
        public string Formula2 { get { return formula2; } set { formula2 = value; } }
        public string Formula3 { get { return formula3; } set { formula3 = value; } }
        public string Formula4 { get { return formula4; } set { formula4 = value; } }
        public string Formula5 { get { return formula5; } set { formula5 = value; } }

        /// <summary>
        /// Days is a whole number that defaults to 0, so an unset count looks the same as a real
        /// zero.
        /// </summary>
        public int Days { get { return days; } set { days = value; FirePropertyChanged("Days"); } }

        public DateTime FromDate { get { return fromDate; } set { fromDate = value; FirePropertyChanged("FromDate"); } }
        public DateTime ToDate { get { return toDate; } set { toDate = value; FirePropertyChanged("ToDate"); } }
        /// <summary>
        /// RNo is an auto-property and raises no change notification.
        /// </summary>
        public int RNo { get; set; }
        /// <summary>
        /// Computed from FromDate on each read as a four-digit year, month and day joined by
        /// hyphens, with the time of day dropped. It has no setter.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        public string VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        public string Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        public string VS { get { return vs; } set { vs = value; FirePropertyChanged("VS"); } }
        public string VN { get { return vn; } set { vn = value; FirePropertyChanged("VN"); } }
        public string Time { get { return time; } set { time = value; FirePropertyChanged("Time"); } }
        public string UserName { get { return userName; } set { userName = value; FirePropertyChanged("UserName"); } }
        public string Name { get { return name; } set { name = value; FirePropertyChanged("Name"); } }
        public string RegId { get { return regId; } set { regId = value; FirePropertyChanged("RegId"); } }
        public string Room { get { return room; } set { room = value; FirePropertyChanged("Room"); } }
        public string RoomType { get { return roomType; } set { roomType = value; FirePropertyChanged("RoomType"); } }
        

        /// <summary>
        /// Both dates default to DateTime.Now at construction, clock time included.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        string date = string.Empty;
        string voucherNo = string.Empty;
        string vs = string.Empty;
        string vn = string.Empty;
        string userName = string.Empty;
        string time = string.Empty;
        string name = string.Empty;
        string regId = string.Empty;

        string room = string.Empty;
        string roomType = string.Empty;
        int days = 0;

        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        string formula4 = string.Empty;
        string formula5 = string.Empty;
        string mobileNo = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Skips raising when no handler is attached or when the name is null or empty, since an
        /// empty name would tell listeners that every property changed.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
