/*
 * Holds one record of text, amount, count, id and duration values as a bindable object. Each
 * public property wraps a private field, and every setter stores the value and then calls
 * FireProperyChanged with the property's own name. That single helper raises PropertyChanged for
 * attached listeners and, for the Qty name only, copies the quantity into BQuantity, so it is the
 * one place where one property changes another. Two read-only properties derive yyyy-MM-dd text
 * from FromDate and ToDate. No setter validates, locks or compares with the old value, so every
 * assignment notifies and any value is kept, null strings included.
 */
namespace PrivoLia.CloakRoomAndLockerModel
{
    using TalleTor.Constants;
    using System;
    using System.ComponentModel;

    /// <summary>
    /// The class has no constructor, so a new instance starts from the field initialisers below:
    /// strings read as empty, numbers as zero and both dates as the moment of creation.
    /// </summary>
    public class CRAndLRReportData : INotifyPropertyChanged
    {
        #region Private Variables
        // Private Variable Declarations
        string date = string.Empty;
        string month = string.Empty;
        /// <summary>
        /// DateTime.Now is read once per field during construction, so FromDate and ToDate carry
        /// the time of day and may differ by a few ticks. Their yyyy-MM-dd text is the same day
        /// unless construction straddles midnight.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        string vS = string.Empty;
        string vN = string.Empty;
        string voucherNo = string.Empty;
        string rackNo = string.Empty;
        string userName = string.Empty;
        string time = string.Empty;
        string branch = string.Empty;
        string customerName = string.Empty;
        string addressandCityName = string.Empty;
        string mobileNo = string.Empty;
        string proof = string.Empty;
        string narration = string.Empty;
        string bookingDate = string.Empty;
        string bookingTime = string.Empty;
        string shorts = string.Empty;
        string description = string.Empty;
        /// <summary>
        /// qty and bQuantity both start at zero, so they agree until BQuantity is assigned
        /// directly. After that they stay apart until Qty is set again.
        /// </summary>
        decimal qty = 0;
        decimal bQuantity = 0;
        decimal rate = 0;
        decimal amount = 0;
        decimal duration = 0;
        int totalDuration = 0;
        string bookingvoucherNo = string.Empty;
        string shift = string.Empty;
        string settlement = string.Empty;
        string settledDate = string.Empty;
        decimal settledAmount = 0;
        int bookingCount =0;
        int deliveryCount = 0;
        decimal pendingAmount = 0;
        string remarks = string.Empty;
        long userId = 0;
        long shiftId = 0;
        decimal weight = 0;
        /// <summary>
        /// cROrLocker starts as a new CommonMstData, so CROrLocker is non-null on a fresh instance;
        /// only assigning the property replaces it.
        /// </summary>
        CommonMstData cROrLocker = new CommonMstData();
        string cloakType = string.Empty;
        long voucherTypeId = 0;
        long transId = 0;
        string hNarration = string.Empty;
        string bNarration = string.Empty;
        /// <summary>
        /// durtime is a double, duration is a decimal, and durationHrs, durationMins and
        /// totalDuration are ints; no setter converts or updates any of the others.
        /// </summary>
        double durtime = 0;
        int durationHrs=0;
        int durationMins=0;
        string kgsorCms=string.Empty;
        int divisionId = 0;
        #endregion

        #region Public Variables
        // Public Variables
        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                // Every setter keeps this order: store the field first, then notify, so a listener
                // that reads the property inside its handler already sees the new value. No
                // comparison with the old value is made, so assigning the same value again still
                // raises a notice.
                date = value;
                FireProperyChanged("Date");
            }
        }
        public string Month
        {
            get
            {
                return month;
            }
            set
            {
                month = value;
                FireProperyChanged("Month");
            }
        }
        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }
        public DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }
       
        /// <summary>
        /// The custom pattern yyyy-MM-dd drops the time part of FromDate and zero-pads month and
        /// day to two digits, so month 2 and day 9 give a string ending in -02-09. Setting FromDate
        /// raises a notice only under the name FromDate, so a binding to this property shows new
        /// text only when it is read again.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// ToDate gets the same yyyy-MM-dd formatting while itself keeping its time of day, and
        /// nothing here checks that it is not before FromDate.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        public string VS
        {
            get
            {
                return vS;
            }
            set
            {
                vS = value;
                FireProperyChanged("VS");
            }
        }

        public string VN
        {
            get
            {
                return vN;
            }
            set
            {
                vN = value;
                FireProperyChanged("VN");
            }
        }

        /// <summary>
        /// VoucherNo and BookingVoucherNo are separate fields; setting one does not touch the
        /// other.
        /// </summary>
        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
                FireProperyChanged("VoucherNo");
            }
        }

        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
                FireProperyChanged("UserName");
            }
        }

        public string Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
                FireProperyChanged("Time");
            }
        }

        public string Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FireProperyChanged("Branch");
            }
        }

        public string RackNo
        {
            get
            {
                return rackNo;
            }
            set
            {
                rackNo = value;
                FireProperyChanged("RackNo");
            }
        }

        public string CustomerName
        {
            get
            {
                return customerName;
            }
            set
            {
                customerName = value;
                FireProperyChanged("CustomerName");
            }
        }

        public string AddressandCityName
        {
            get
            {
                return addressandCityName;
            }
            set
            {
                addressandCityName = value;
                FireProperyChanged("AddressandCityName");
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
                FireProperyChanged("MobileNo");
            }
        }

        public string Proof
        {
            get
            {
                return proof;
            }
            set
            {
                proof = value;
                FireProperyChanged("Proof");
            }
        }

        public string Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
                FireProperyChanged("Narration");
            }
        }

        public string BookingDate
        {
            get
            {
                return bookingDate;
            }
            set
            {
                bookingDate = value;
                FireProperyChanged("BookingDate");
            }
        }

        public string BookingTime
        {
            get
            {
                return bookingTime;
            }
            set
            {
                bookingTime = value;
                FireProperyChanged("BookingTime");
            }
        }

        public string Shorts
        {
            get
            {
                return shorts;
            }
            set
            {
                shorts = value;
                FireProperyChanged("Shorts");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FireProperyChanged("Description");
            }
        }

        /// <summary>
        /// Assigning Qty also overwrites BQuantity through FireProperyChanged. For example, setting
        /// Qty to 3 leaves BQuantity at 3 as well, whether or not a listener is attached.
        /// </summary>
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FireProperyChanged("Qty");
            }
        }

        /// <summary>
        /// BQuantity is set by callers directly or, through FireProperyChanged, after every Qty
        /// assignment. Assigning it directly leaves Qty unchanged, and its own notice name does not
        /// match Qty, so the copy cannot loop back. With Qty 2 and BQuantity 5, setting Qty to 7
        /// raises Qty, then runs this setter, which makes BQuantity 7 and raises BQuantity.
        /// </summary>
        public decimal BQuantity
        {
            get
            {
                return bQuantity;
            }
            set
            {
                bQuantity = value;
                FireProperyChanged("BQuantity");
            }
        }

        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
                FireProperyChanged("Rate");
            }
        }

        /// <summary>
        /// Amount is stored as given; nothing here computes it from Qty or Rate, so a caller that
        /// changes either must also set Amount if the values are to agree.
        /// </summary>
        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
                FireProperyChanged("Amount");
            }
        }

        public decimal Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
                FireProperyChanged("Duration");
            }
        }
        public int TotalDuration
        {
            get
            {
                return totalDuration;
            }
            set
            {
                totalDuration = value;
                FireProperyChanged("TotalDuration");
            }
        }
        public string BookingVoucherNo
        {
            get
            {
                return bookingvoucherNo;
            }
            set
            {
                bookingvoucherNo = value;
                FireProperyChanged("BookingVoucherNo");
            }
        }
        public string Shift
        {
            get
            {
                return shift;
            }
            set
            {
                shift = value;
                FireProperyChanged("Shift");
            }
        }
        public string Settlement
        {
            get
            {
                return settlement;
            }
            set
            {
                settlement = value;
                FireProperyChanged("Settlement");
            }
        }
        public string SettledDate
        {
            get
            {
                return settledDate;
            }
            set
            {
                settledDate = value;
                FireProperyChanged("SettledDate");
            }
        }
        /// <summary>
        /// SettledAmount and PendingAmount are independent stored values; this class does not
        /// subtract one from the other or from Amount.
        /// </summary>
        public decimal SettledAmount
        {
            get
            {
                return settledAmount;
            }
            set
            {
                settledAmount = value;
                FireProperyChanged("SettledAmount");
            }
        }
        /// <summary>
        /// BookingCount and DeliveryCount are plain ints with no lower bound, so negative counts
        /// are kept as given.
        /// </summary>
        public int BookingCount
        {
            get
            {
                return bookingCount;
            }
            set
            {
                bookingCount = value;
                FireProperyChanged("BookingCount");
            }
        }
        public int DeliveryCount
        {
            get
            {
                return deliveryCount;
            }
            set
            {
                deliveryCount = value;
                FireProperyChanged("DeliveryCount");
            }
        }
        public decimal PendingAmount
        {
            get
            {
                return pendingAmount;
            }
            set
            {
                pendingAmount = value;
                FireProperyChanged("PendingAmount");
            }
        }
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FireProperyChanged("Remarks");
            }
        }
        public long UserId
        {
            get
            {
                return userId;
            }
            set
            {
                userId = value;
                FireProperyChanged("UserId");
            }
        }
        public long ShiftId
        {
            get
            {
                return shiftId;
            }
            set
            {
                shiftId = value;
                FireProperyChanged("ShiftId");
            }
        }
        public decimal Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
                FireProperyChanged("Weight");
            }
        }
        /// <summary>
        /// Only reassigning the reference raises the CROrLocker notice. This class does not
        /// subscribe to the held object, so changes made inside it send nothing from here.
        /// </summary>
        public CommonMstData CROrLocker
        {
            get
            {
                return cROrLocker;
            }
            set
            {
                cROrLocker = value;
                FireProperyChanged("CROrLocker");
            }
        }
        public string CloakType
        {
            get
            {
                return cloakType;
            }
            set
            {
                cloakType = value;
                FireProperyChanged("CloakType");
            }
        }
        public long VoucherTypeId
        {
            get
            {
                return voucherTypeId;
            }
            set
            {
                voucherTypeId = value;
                FireProperyChanged("VoucherTypeId");
            }
        }
        public long TransId
        {
            get
            {
                return transId;
            }
            set
            {
                transId = value;
                FireProperyChanged("TransId");
            }
        }
        public string HNarration
        {
            get
            {
                return hNarration;
            }
            set
            {
                hNarration = value;
                FireProperyChanged("HNarration");
            }
        }
        public string BNarration
        {
            get
            {
                return bNarration;
            }
            set
            {
                bNarration = value;
                FireProperyChanged("BNarration");
            }
        }
        public double Durtime
        {
            get
            {
                return durtime;
            }
            set
            {
                durtime = value;
                FireProperyChanged("Durtime");
            }
        }
        /// <summary>
        /// DurationHrs and DurationMins are not normalised: setting DurationMins to 90 keeps 90 and
        /// leaves DurationHrs unchanged.
        /// </summary>
        public int DurationHrs
        {
            get
            {
                return durationHrs;
            }
            set
            {
                durationHrs = value;
                FireProperyChanged("DurationHrs");
            }
        }
        public int DurationMins
        {
            get
            {
                return durationMins;
            }
            set
            {
                durationMins = value;
                FireProperyChanged("DurationMins");
            }
        }
        public string KgsorCms
        {
            get
            {
                return kgsorCms;
            }
            set
            {
                kgsorCms = value;
                FireProperyChanged("KgsorCms");
            }
        }
        public int DivisionId
        {
            get
            {
                return divisionId;
            }
            set
            {
                divisionId = value;
                FireProperyChanged("DivisionId");
            }
        }
        #endregion
        #region Notifying Property
        /// <summary>
        /// This is a field-like event that stays null until the first handler is added, which is
        /// why FireProperyChanged tests it before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter shares this helper. The name passed in must match the property name
        /// exactly, because listeners match on that text and the Qty test below compares it with an
        /// exact, case-sensitive check.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // The notice below is raised only while at least one listener is attached. The Qty
            // copy into BQuantity runs either way.
            if (PropertyChanged != null)
            {
                // Every caller passes a non-empty literal, so this test never filters a call made
                // from this class.
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            // "Qty".Equals is an ordinal, case-sensitive comparison that returns false for null,
            // so only the exact name Qty triggers the copy. Renaming the Qty property without
            // changing its literal both in the setter and here would stop BQuantity from following
            // it.
            if ("Qty".Equals(propertyName))
            {
               // This runs after the Qty notice, so a handler reacting to Qty still reads the old
               // BQuantity. Going through the BQuantity setter rather than the field gives
               // listeners a second notice, for BQuantity.
               BQuantity = qty;
            }

        }
        #endregion
    }
}
