/*
 * Carries one row of luggage booking, delivery and settlement reports, mostly as preformatted
 * strings plus a few numeric totals and the date range the row belongs to. Every setter stores its
 * value and calls FireProperyChanged. That method notifies listeners when any exist and then, for
 * Qty only, copies the quantity into BQuantity as an int. FromDateAsyyyyMMdd and ToDateAsyyyyMMdd
 * are read-only text forms of the range.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One report row for booking and settlement listings. Most values arrive already formatted as
    /// strings. Setting Qty also sets BQuantity, whether or not a listener is attached.
    /// </summary>
    public class LuggageBookingsReportData: INotifyPropertyChanged
    {
        /// <summary>
        /// Date and Month are text, so any formatting or parsing happens wherever the row is
        /// filled.
        /// </summary>
        private string date = string.Empty;
        public string Date { get { return date; }set { date = value; FireProperyChanged("Date"); } }

        private string month = string.Empty;
        public string Month { get { return month; } set { month = value; FireProperyChanged("Month"); } }

        /// <summary>
        /// Both range ends default to the clock reading at construction, time of day included.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        public DateTime FromDate { get { return fromDate; } set { fromDate = value; FireProperyChanged("FromDate"); } }

        private DateTime toDate = DateTime.Now;
        public DateTime ToDate { get { return toDate; } set { toDate = value; FireProperyChanged("ToDate"); } }
        /// <summary>
        /// Uses a four-digit year, two-digit month and two-digit day joined by dashes, dropping the
        /// time. No change notice is raised for these two, so a view bound to them is not told when
        /// FromDate or ToDate changes.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// VS and VN are kept apart from VoucherNo, and this class does not join or check them.
        /// </summary>
        private string vS = string.Empty;
        public string VS { get { return vS; } set { vS = value; FireProperyChanged("VS"); } }

        private string vN = string.Empty;
        public string VN { get { return vN; } set { vN = value; FireProperyChanged("VN"); } }

        private string voucherNo = string.Empty;
        public string VoucherNo { get { return voucherNo; } set { voucherNo = value; FireProperyChanged("VoucherNo"); } }

        private string rackNo = string.Empty;
        public string RackNo { get { return rackNo; } set { rackNo = value; FireProperyChanged("RackNo"); } }

        private string userName = string.Empty;
        public string UserName { get { return userName; } set { userName = value; FireProperyChanged("UserName"); } }

        private string time = string.Empty;
        public string Time { get { return time; } set { time = value; FireProperyChanged("Time"); } }

        private string branch = string.Empty;
        public string Branch { get { return branch; } set { branch = value; FireProperyChanged("Branch"); } }

        private string customerName = string.Empty;
        public string CustomerName { get { return customerName; } set { customerName = value; FireProperyChanged("CustomerName"); } }

        private string addressandCityName = string.Empty;
        public string AddressandCityName { get { return addressandCityName; } set { addressandCityName = value; FireProperyChanged("AddressandCityName"); } }

        private string mobileNo = string.Empty;
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; FireProperyChanged("MobileNo"); } }

        private string proof = string.Empty;
        public string Proof { get { return proof; } set { proof = value; FireProperyChanged("Proof"); } }

        private string narration = string.Empty;
        public string Narration { get { return narration; } set { narration = value; FireProperyChanged("Narration"); } }

        private string bookingDate = string.Empty;
        public string BookingDate { get { return bookingDate; } set { bookingDate = value; FireProperyChanged("BookingDate"); } }

        private string bookingTime = string.Empty;
        public string BookingTime { get { return bookingTime; } set { bookingTime = value; FireProperyChanged("BookingTime"); } }

        private string shorts = string.Empty;
        public string Shorts { get { return shorts; } set { shorts = value; FireProperyChanged("Shorts"); } }

        /// <summary>
        /// Normally written through Qty. Setting it directly does not change Qty, so the two can
        /// then differ.
        /// </summary>
        private int bQuantity = 0;
        public int BQuantity { get { return bQuantity; } set { bQuantity = value; FireProperyChanged("BQuantity"); } }

        private string description = string.Empty;
        public string Description { get { return description; } set { description = value; FireProperyChanged("Description"); } }

        private decimal qty = 0;
        public decimal Qty { get { return qty; } set { qty = value; FireProperyChanged("Qty"); } }

        private decimal rate = 0;
        public decimal Rate { get { return rate; } set { rate = value; FireProperyChanged("Rate"); } }

        /// <summary>
        /// Stored as given. Unlike LuggageBodyData, nothing here recomputes it from Qty and Rate.
        /// </summary>
        private decimal amount = 0;
        public decimal Amount { get { return amount; } set { amount = value; FireProperyChanged("Amount"); } }

        /// <summary>
        /// A decimal here, while TotalDuration is an int, and neither is derived from the other.
        /// </summary>
        private decimal duration = 0;
        public decimal Duration { get { return duration; } set { duration = value; FireProperyChanged("Duration"); } }

        private int totalDuration = 0;
        public int TotalDuration { get { return totalDuration; } set { totalDuration = value; FireProperyChanged("TotalDuration"); } }

        private string bookingvoucherNo = string.Empty;
        public string BookingVoucherNo { get { return bookingvoucherNo; } set { bookingvoucherNo = value; FireProperyChanged("BookingVoucherNo"); } }

        private string shift = string.Empty;
        public string Shift { get { return shift; } set { shift = value; FireProperyChanged("Shift"); } }

        private string settlement = string.Empty;
        public string Settlement { get { return settlement; } set { settlement = value; FireProperyChanged("Settlement"); } }

        /// <summary>
        /// Settlement fields are filled independently, and SettledAmount is not checked against
        /// Amount or PendingAmount.
        /// </summary>
        private string settledDate = string.Empty;
        public string SettledDate { get { return settledDate; } set { settledDate = value; FireProperyChanged("SettledDate"); } }

        private decimal settledAmount = 0;
        public decimal SettledAmount { get { return settledAmount; } set { settledAmount = value; FireProperyChanged("SettledAmount"); } }

        /// <summary>
        /// Counts and PendingAmount are plain stored totals, and no method here adds them up.
        /// </summary>
        private int bookingCount = 0;
        public int BookingCount { get { return bookingCount; } set { bookingCount = value; FireProperyChanged("BookingCount"); } }

        private int deliveryCount = 0;
        public int DeliveryCount { get { return deliveryCount; } set { deliveryCount = value; FireProperyChanged("DeliveryCount"); } }

        private decimal pendingAmount=0;
        public decimal PendingAmount { get { return pendingAmount; } set { pendingAmount = value; FireProperyChanged("PendingAmount"); } }

        private string remarks = string.Empty;
        public string Remarks { get { return remarks; } set { remarks = value; FireProperyChanged("Remarks"); } }

        /// <summary>
        /// UserId and ShiftId are long values kept beside the UserName and Shift text, and the
        /// class does not keep each pair in step.
        /// </summary>
        private long userId = 0;
        public long UserId { get { return userId; } set { userId = value; FireProperyChanged("UserId"); } }

        private long shiftId = 0;
        public long ShiftId { get { return shiftId; } set { shiftId = value; FireProperyChanged("ShiftId"); } }

        /// <summary>
        /// There is no default handler. With no subscriber, the check below skips the
        /// notification; the BQuantity sync runs either way.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void FireProperyChanged(string propertyName)
        {
            // An empty name is not sent to listeners but still reaches the Qty check below, which
            // it does not match.
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            // Convert.ToInt32 rounds a decimal to the nearest whole number, with halves going to
            // the even neighbour: 2.7 gives 3, 2.5 gives 2, 3.5 gives 4. A value beyond the int
            // range throws OverflowException.
            if ("Qty".Equals(propertyName))
            {
                // Setting BQuantity raises its own notice but does not come back here as Qty, so
                // there is no loop.
                BQuantity = Convert.ToInt32(qty);
            }
        }
    }
}
