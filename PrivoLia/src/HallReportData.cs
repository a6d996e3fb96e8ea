/*
 * Holds one row of hall-report data, with the report's date range, check-in and check-out details,
 * tax figures and free-text formula strings, as plain fields behind get/set properties. No
 * property validates its value or computes it from another, except the two date-string getters,
 * which format FromDate and ToDate on each read. Only FromDate, ToDate and UserName raise
 * PropertyChanged, through FirePropertyChanged. Every other setter just stores its value, so a
 * bound view shows a change to those other properties only when it reads them again.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class HallReportData : INotifyPropertyChanged
    {
        #region vars
        /// <summary>
        /// Both range ends are taken from the clock at construction, time of day included, so on a
        /// new object FromDate and ToDate fall on the same day until callers set them.
        /// </summary>
        private DateTime fromDate = DateTime.Now, toDate = DateTime.Now;
        /// <summary>
        /// Text fields start as empty strings rather than null and numbers start at zero, so a row
        /// read before it is filled yields "" or 0 instead of null.
        /// </summary>
        private string date = string.Empty, month = string.Empty;
        private string vs = string.Empty, vn = string.Empty, voucherNo = string.Empty;
        private string pNRNo = string.Empty, customerName = string.Empty, mobileNo = string.Empty;
        private int noOfHours = 0, noOfPersons = 0;
        private decimal amount = 0.00m;
        private string remarks = string.Empty, lineInfo = string.Empty;
        #endregion
        #region Properties
        public DateTime FromDate
        {
            get { return fromDate; }
            // A bound date control can react to this change, but FromDateAsyyyyMMdd gets no
            // notification of its own, so a binding on it updates only when it is read again.
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }

        /// <summary>
        /// Read-only and recomputed on every read; month and day are zero-padded to two digits and
        /// the time part is dropped.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }

        /// <summary>
        /// Uses the same formatting as FromDateAsyyyyMMdd, so the string alone cannot tell an end
        /// at 00:00 from one at 23:59 on the same day.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Date and Month are stored strings, not derived from FromDate or ToDate; nothing here
        /// parses or checks them.
        /// </summary>
        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        public string Month
        {
            get { return month; }
            set { month = value; }
        }

        public string VS
        {
            get { return vs; }
            set { vs = value; }
        }

        public string VN
        {
            get { return vn; }
            set { vn = value; }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        public string PNRNo
        {
            get { return pNRNo; }
            set { pNRNo = value; }
        }

        public string CustomerName
        {
            get { return customerName; }
            set { customerName = value; }
        }

        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; }
        }

        /// <summary>
        /// Counts are stored as given with no range check, so zero or negative values are kept.
        /// </summary>
        public int NoOfPersons
        {
            get { return noOfPersons; }
            set { noOfPersons = value; }
        }

        public int NoOfHours
        {
            get { return noOfHours; }
            set { noOfHours = value; }
        }

        /// <summary>
        /// Amount is independent of TotalAmount, FinalAmount, PaidAmount and BalanceAmount; no
        /// setter updates any of the others.
        /// </summary>
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }
        #endregion
        #region CheckIn CheckOut
        private string checkInDate = string.Empty;
        /// <summary>
        /// Both default times are captured in 24-hour "HH:mm" form when the object is built, for
        /// example 14:05, and do not change afterwards. The matching dates start empty, so a new
        /// object has a time but no date.
        /// </summary>
        private string checkInTime = string.Format("{0:HH:mm}", DateTime.Now);
        private string checkInUserName = string.Empty;
        private string checkOutDate = string.Empty;
        private string checkOutTime = string.Format("{0:HH:mm}", DateTime.Now);
        /// <summary>
        /// duartion backs Duration as a decimal, while totalDuration backs TotalDuration as an int;
        /// the class keeps no relation between the two.
        /// </summary>
        private decimal duartion = 0.00m;
        private int totalDuration = 0;
        private decimal totalAmount = 0.00m;
        private string checkOutUserName = string.Empty;
        private string checkInVoucherNo = string.Empty;
        private string settlement = string.Empty;
        private long userId = 0;
        private decimal settledAmount = 0.00m;
        /// <summary>
        /// SettledAmount and PendingAmount are separate fields; nothing here keeps their sum equal
        /// to TotalAmount or any other figure.
        /// </summary>
        private decimal pendingAmount = 0.00m;
        private string settledDate = string.Empty;
        private long shiftId = 0;
        private string shift = string.Empty;
        private string time = string.Empty;
        private int personsInCount = 0;
        private int personsOutCount = 0;

        public string CheckInDate
        {
            get { return checkInDate; }
            set { checkInDate = value; }
        }

        public string CheckInTime
        {
            get { return checkInTime; }
            set { checkInTime = value; }
        }

        public string CheckInUserName
        {
            get { return checkInUserName; }
            set { checkInUserName = value; }
        }

        public string CheckOutDate
        {
            get { return checkOutDate; }
            set { checkOutDate = value; }
        }

        public string CheckOutTime
        {
            get { return checkOutTime; }
            set { checkOutTime = value; }
        }

        public decimal Duration
        {
            get { return duartion; }
            set { duartion = value; }
        }

        public int TotalDuration
        {
            get { return totalDuration; }
            set { totalDuration = value; }
        }

        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; }
        }

        public string CheckOutUserName
        {
            get { return checkOutUserName; }
            set { checkOutUserName = value; }
        }

        public string CheckInVoucherNo
        {
            get { return checkInVoucherNo; }
            set { checkInVoucherNo = value; }
        }

        public string Settlement
        {
            get { return settlement; }
            set { settlement = value; }
        }

        public long UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        public decimal SettledAmount
        {
            get { return settledAmount; }
            set { settledAmount = value; }
        }

        public decimal PendingAmount
        {
            get { return pendingAmount; }
            set { pendingAmount = value; }
        }

        public string SettledDate
        {
            get { return settledDate; }
            set { settledDate = value; }
        }

        public long ShiftId
        {
            get { return shiftId; }
            set { shiftId = value; }
        }

        public string Shift
        {
            get { return shift; }
            set { shift = value; }
        }

        public string Time
        {
            get { return time; }
            set { time = value; }
        }

        public int PersonsInCount
        {
            get { return personsInCount; }
            set { personsInCount = value; }
        }

        public int PersonsOutCount
        {
            get { return personsOutCount; }
            set { personsOutCount = value; }
        }
        #endregion
        #region GST
        /// <summary>
        /// These tax figures are stored only; FinalAmount is not computed from AssVal, CGST, SGST
        /// and Roundoff here, so callers must set each one.
        /// </summary>
        private decimal assVal = 0.00m;
        private decimal cGST = 0.00m;
        private decimal sGST = 0.00m;
        private decimal roundoff = 0.00m;
        private decimal finalAmt = 0.00m;

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; }
        }

        public decimal CGST
        {
            get { return cGST; }
            set { cGST = value; }
        }

        public decimal SGST
        {
            get { return sGST; }
            set { sGST = value; }
        }

        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; }
        }

        public decimal FinalAmount
        {
            get { return finalAmt; }
            set { finalAmt = value; }
        }
        #endregion
        #region Report
        private string userName = string.Empty;
        private decimal balanceAmount = 0.00m;
        private decimal paidAmount = 0.00m;
        /// <summary>
        /// The five formula strings have default private access and are reachable only through
        /// Formula1 to Formula5, which raise no notification.
        /// </summary>
        string formula1 = string.Empty, formula2 = string.Empty, formula3 = string.Empty, formula4 = string.Empty, formula5 = string.Empty;

        public decimal PaidAmount
        {
            get { return paidAmount; }
            set { paidAmount = value; }
        }

        public decimal BalanceAmount
        {
            get { return balanceAmount; }
            set { balanceAmount = value; }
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


        public string UserName
        {
            get { return userName; }
            // Along with FromDate and ToDate, this is one of the three setters that raise
            // PropertyChanged.
            set { userName = value; FirePropertyChanged("UserName"); }
        }
        #endregion
        #region VType
        int vType = 0;

        /// <summary>
        /// VType is a plain int that starts at 0; no value is checked here.
        /// </summary>
        public int VType
        {
            get
            {
                return vType;
            }

            set
            {
                vType = value;
            }
        }        
        #endregion
        #region Events
        /// <summary>
        /// No handler is attached by default, so the event stays null until something subscribes,
        /// and until then FirePropertyChanged does nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region  Custom FirePropertyChanged()

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached and the name is
        /// non-empty. A null or empty name is dropped silently instead of going out as the
        /// all-properties-changed signal.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
        #endregion
    }
}
