/*
 * Holds one row of the room allocation report; HSPRoomAllocationsReportViewModel.GetReportData
 * builds it from an XML element's attributes. Most setters store the value and raise
 * PropertyChanged under their own name through FirePropertyChanged. RoomAmount, MobileNo and the
 * Formula properties store the value without raising anything. Strings default to empty and the
 * two dates to the local time at construction.
 */
using System;
using System.ComponentModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class HSPRoomAllocationsReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// RoomAmount is text, not a number, so the reflection loader stores the attribute exactly
        /// as written: "1500.50" stays "1500.50". Any arithmetic must parse it first.
        /// </summary>
        public string RoomAmount { get { return roomAmount; } set { roomAmount = value; } }
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; } }
        public string Formula1 { get { return formula1; } set { formula1 = value; } }
        public string Formula2 { get { return formula2; } set { formula2 = value; } }
        public string Formula3 { get { return formula3; } set { formula3 = value; } }
        public string Formula4 { get { return formula4; } set { formula4 = value; } }
        public string Formula5 { get { return formula5; } set { formula5 = value; } }

        public string TransferRoom { get { return transferRoom; } set { transferRoom = value; FirePropertyChanged("TransferRoom"); } }

        public DateTime FromDate { get { return fromDate; } set { fromDate = value; FirePropertyChanged("FromDate"); } }
        public DateTime ToDate { get { return toDate; } set { toDate = value; FirePropertyChanged("ToDate"); } }
        /// <summary>
        /// RNo is the only Int32 property here, so it is the only one the loader converts with
        /// Convert.ToInt32. As an auto-property it raises no change notification.
        /// </summary>
        public int RNo { get; set; }
        /// <summary>
        /// Read-only text built from FromDate on each read as a four-digit year, month and day
        /// joined by hyphens, with the time of day dropped.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        public string VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        public string Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        public string VS { get { return vs; } set { vs = value; FirePropertyChanged("VS"); } }
        public string VN { get { return vn; } set { vn = value; FirePropertyChanged("VN"); } }
        /// <summary>
        /// Time, Date, RefBillDate and the other descriptive values are kept as text exactly as
        /// received, with no parsing.
        /// </summary>
        public string Time { get { return time; } set { time = value; FirePropertyChanged("Time"); } }
        public string UserName { get { return userName; } set { userName = value; FirePropertyChanged("UserName"); } }
        public string Branch { get { return branch; } set { branch = value; FirePropertyChanged("Branch"); } }
        public string Room { get { return room; } set { room = value; FirePropertyChanged("Room"); } }
        public string RoomType { get { return roomType; } set { roomType = value; FirePropertyChanged("RoomType"); } }
        public string RefBillNo { get { return refbillNo; } set { refbillNo = value; FirePropertyChanged("RefBillNo"); } }
        public string RefBillDate { get { return refbillDate; } set { refbillDate = value; FirePropertyChanged("RefBillDate"); } }
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }
        public string Name { get { return name; } set { name = value; FirePropertyChanged("Name"); } }
        public string RegId { get { return regId; } set { regId = value; FirePropertyChanged("RegId"); } }

        /// <summary>
        /// Both dates start at the local time of construction, time of day included.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        string date = string.Empty;
        string voucherNo = string.Empty;
        string vs = string.Empty;
        string vn = string.Empty;
        string userName = string.Empty;
        string time = string.Empty;
        string branch = string.Empty;
        string room = string.Empty;
        string roomType = string.Empty;
        string refbillNo = string.Empty;
        string refbillDate = string.Empty;
        string remarks = string.Empty;
        string name = string.Empty;
        string regId = string.Empty;
        string transferRoom = string.Empty;

        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        string formula4 = string.Empty;
        string formula5 = string.Empty;

        string mobileNo = string.Empty;
        string roomAmount = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty. Rows
        /// fresh from GetReportData have no handler attached yet, so the loader's setter calls
        /// raise nothing.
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
