/*
 * Holds the values for one room-transfer report: a FromDate/ToDate range a caller sets, plus
 * per-row text and amount fields. It is a bindable object with no logic beyond storing and
 * formatting values. Most setters store the value and then call FirePropertyChanged, which raises
 * PropertyChanged only when a listener has subscribed, while the block-bodied properties near the
 * top store silently. FromDateAsyyyyMMdd and ToDateAsyyyyMMdd render the two dates as text on each
 * read, so they always reflect the latest values set, and no member depends on any call order.
 */
using System;
using System.ComponentModel;
namespace PrivoLia
{
    public class HSPRoomTransfersReportData : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Each instance reads the local clock separately for fromDate and toDate, so both start at
        /// the moment of construction including time of day and may differ by a few ticks; the
        /// formatted date strings drop the time, so that difference does not show there.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
private DateTime toDate = DateTime.Now;
/// <summary>
/// String fields start as empty rather than null so a reader can use them before any setter runs; a
/// setter given null still stores null, since none of the setters check their input.
/// </summary>
private string date = string.Empty;
private string voucherNo = string.Empty;
private string vs = string.Empty;
private string vn = string.Empty;
private string userName = string.Empty;
private string time = string.Empty;
private string branch = string.Empty;
private string room = string.Empty;
private string transferRoom = string.Empty;
private string roomType = string.Empty;
private string refbillNo = string.Empty;
private string refbillDate = string.Empty;
private string remarks = string.Empty;
private string name = string.Empty;
private string regId = string.Empty;
private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;
    private string mobileNo = string.Empty;
        private string fromRoomType = string.Empty;
        /// <summary>
        /// Both amounts start at zero and are independent: nothing in the class computes one from
        /// the other or from the room type fields.
        /// </summary>
        private decimal fromRoomAmount = 0;
        private decimal roomAmount = 0;
        private string cID = string.Empty;
        private string cIT = string.Empty;
        private string cOD = string.Empty;
        private string checkOutTime = string.Empty;

        private string noDays = string.Empty;
        #endregion
        
        #region properties
        /// <summary>
        /// The properties in this region (the two amounts, FromRoomType, MobileNo and Formula1 to
        /// Formula5) store values without calling FirePropertyChanged, so a bound view will not
        /// refresh when they change after binding.
        /// </summary>
        public decimal RoomAmount
        {
            get
            {
                return roomAmount;
            }
            set
            {
                roomAmount = value;
            }
        }
        public decimal FromRoomAmount
        {
            get
            {
                return fromRoomAmount;
            }
            set
            {
                fromRoomAmount = value;
            }
        }
        public string FromRoomType
        {
            get
            {
                return fromRoomType;
            }
            set
            {
                fromRoomType = value;
            }
        }
        
        public string MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
            }
        }
        public string Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
            }
        }
        public string Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
            }
        }
        public string Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
            }
        }
        public string Formula4
        {
            get
            {
                return formula4;
            }
            set
            {
                formula4 = value;
            }
        }
        public string Formula5
        {
            get
            {
                return formula5;
            }
            set
            {
                formula5 = value;
            }
        }
        #endregion
        
        #region Events
        /// <summary>
        /// Stays null until a listener subscribes; FirePropertyChanged checks for that before
        /// raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name and does nothing when there are no
        /// subscribers or the name is null or empty; it fires even when the new value equals the
        /// old one, because the setters do not compare.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
        /// <summary>
        /// Setting FromDate raises a change for "FromDate" only, not for FromDateAsyyyyMMdd, so a
        /// view bound to the formatted string will not update from this setter alone.
        /// </summary>
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }
        /// <summary>
        /// Auto-property with no backing field and no change notification; it starts at zero.
        /// </summary>
        public int RNo { get; set; }
        /// <summary>
        /// Formats with a four-digit year, two-digit month and two-digit day joined by hyphens,
        /// dropping the time; no culture is passed, so the current culture's calendar supplies the
        /// numbers.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Each one-line property from here down stores the value and then raises PropertyChanged
        /// with its own name, so a handler reading the property sees the new value.
        /// </summary>
        public string VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        public string Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        
        public string VS { get { return vs; } set { vs = value; FirePropertyChanged("VS"); } }
        
        public string VN { get { return vn; } set { vn = value; FirePropertyChanged("VN"); } }
        public string Time { get { return time; } set { time = value; FirePropertyChanged("Time"); } }
        public string UserName { get { return userName; } set { userName = value; FirePropertyChanged("UserName"); } }
        public string Branch { get { return branch; } set { branch = value; FirePropertyChanged("Branch"); } }
        public string Room { get { return room; } set { room = value; FirePropertyChanged("Room"); } }
        public string TransferRoom { get { return transferRoom; } set { transferRoom = value; FirePropertyChanged("TransferRoom"); } }
        public string RoomType { get { return roomType; } set { roomType = value; FirePropertyChanged("RoomType"); } }
        public string RefBillNo { get { return refbillNo; } set { refbillNo = value; FirePropertyChanged("RefBillNo"); } }
        public string RefBillDate { get { return refbillDate; } set { refbillDate = value; FirePropertyChanged("RefBillDate"); } }
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }
        public string Name { get { return name; } set { name = value; FirePropertyChanged("Name"); } }
        public string RegId { get { return regId; } set { regId = value; FirePropertyChanged("RegId"); } }
        public string CID { get { return cID; } set { cID = value; FirePropertyChanged("CID"); } }
        public string CIT { get { return cIT; } set { cIT = value; FirePropertyChanged("CIT"); } }
        public string COD { get { return cOD; } set { cOD = value; FirePropertyChanged("COD"); } }
        public string CheckOutTime { get { return checkOutTime; } set { checkOutTime = value; FirePropertyChanged("CheckOutTime"); } }
        public string NoDays { get { return noDays; } set { noDays = value; FirePropertyChanged("NoDays"); } }
        
    }
}
