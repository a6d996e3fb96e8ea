/*
 * Holds the header fields of one luggage booking or checkout: rack, customer details, proof,
 * voucher numbering, booking and checkout date and time, duration, total and shift. Each notifying
 * setter stores the value and then raises PropertyChanged for it through FirePropertyChanges. The
 * only extra rule is that a null Proof is replaced with an empty CommonMstData. Time fields are
 * plain strings, seeded at construction with the current time in 24-hour HH:mm form.
 */
using TalleTor;
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class LuggageBookingHeaderData : INotifyPropertyChanged
    {
        LuggageViewModel _viewmodel;
        private string rackNo = String.Empty;
        public string RackNo { get { return rackNo; } set { rackNo = value; FirePropertyChanges("RackNo"); } }

        private int todayTokens = 0;
        public int TodayTokens { get { return todayTokens; } set { todayTokens = value; FirePropertyChanges("TodayTokens"); } }
        
        private int luggage = 0;
        public int Luggage { get { return luggage; } set { luggage = value; FirePropertyChanges("Luggage"); } }

        private string customerName = String.Empty;
        public string CustomerName { get { return customerName; } set { customerName = value; FirePropertyChanges("CustomerName"); } }

        private string address = String.Empty;
        public string Address { get { return address; } set { address = value; FirePropertyChanges("Address"); } }

        private string mobileNo = String.Empty;
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; FirePropertyChanges("MobileNo"); } }
        /// <summary>
        /// Seeded by the initializer and again in the constructor, so a new header starts with a
        /// non-null Proof.
        /// </summary>
        private CommonMstData proof = new CommonMstData();
        public CommonMstData Proof { get {return proof; } set { proof = value; FirePropertyChanges("Proof"); } }

        private string narration = String.Empty;
        public string Narration { get { return narration; } set { narration = value; FirePropertyChanges("Narration"); } }

        private string transactedUser = String.Empty;
        public string TransactedUser { get { return transactedUser; } set { transactedUser = value; FirePropertyChanges("TransactedUser"); } }

        private int manualVoucher = 0;
        public int ManualVoucher { get { return manualVoucher; } set { manualVoucher = value; FirePropertyChanges("ManualVoucher"); } }

        private string lastVNo = String.Empty;
        public string LastVNo { get { return lastVNo; } set { lastVNo = value; FirePropertyChanges("LastVNo"); } }

        /// <summary>
        /// The three voucher properties below are auto-properties and raise no change notice, so
        /// bound views are not told when they change.
        /// </summary>
        public string VoucherSeries { get; set; }

        public int VoucherNo { get; set; }

        public string VoucherSeriesNo { get; set; }

        /// <summary>
        /// Date, Bookingdate and CheckOutDate each take the clock reading at construction,
        /// including the time of day, not just the date.
        /// </summary>
        private DateTime date = DateTime.Now;
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanges("Date"); } }

        private DateTime bookingdate = DateTime.Now;
        public DateTime Bookingdate { get { return bookingdate; } set { bookingdate = value; FirePropertyChanges("Bookingdate"); } }

        /// <summary>
        /// Formatted as 24-hour hours and minutes, so a quarter past two in the afternoon becomes
        /// 14:15. Later values are stored as given, with no format check.
        /// </summary>
        private string bookingTime = string.Format("{0:HH:mm}", DateTime.Now);
        public string BookingTime {get { return bookingTime; }set { bookingTime = value; FirePropertyChanges("BookingTime"); }}

        private string tokenOrMobileNo = String.Empty;
        public string TokenOrMobileNo { get { return tokenOrMobileNo; } set { tokenOrMobileNo = value; FirePropertyChanges("TokenOrMobileNo"); } }

        private string tokenSeriesNo = String.Empty;

        private Int64 bookInTransId = 0;
        public Int64 BookInTransId { get { return bookInTransId; } set { bookInTransId = value; FirePropertyChanges("BookInTransId"); } }

        private decimal totalAmount = 0;
        public decimal TotalAmount { get { return  totalAmount; } set { totalAmount = value; FirePropertyChanges("TotalAmount"); } }

        /// <summary>
        /// Duration is a double while TotalDuration is an int, and neither is derived from the
        /// booking and checkout times in this class.
        /// </summary>
        private double duartion = 0;
        public double Duration { get { return duartion; } set { duartion = value; FirePropertyChanges("Duration"); } }

        
        private int totalDuration = 0;
        public int TotalDuration { get { return totalDuration; } set { totalDuration = value; FirePropertyChanges("TotalDuration"); } }

        private string checkOutTime =string.Format("{0:HH:mm}",DateTime.Now);
        public string CheckOutTime {get { return checkOutTime; }set { checkOutTime = value; FirePropertyChanges("CheckOutTime"); }}

        private DateTime checkOutDate = DateTime.Now;
        public DateTime CheckOutDate { get { return checkOutDate; } set { checkOutDate = value; FirePropertyChanges("CheckOutDate"); } }

        private string tokenMobileNo = String.Empty;
        public string TokenMobileNo { get { return tokenMobileNo; } set { tokenMobileNo = value; FirePropertyChanges("TokenMobileNo"); } }

        private string shift = String.Empty;
        public string Shift { get { return shift; } set { shift = value; FirePropertyChanges("Shift"); } }

        /// <summary>
        /// No default handler: with no subscriber, setters only store values and the Proof null
        /// replacement below does not run.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public LuggageBookingHeaderData(LuggageViewModel viewModel)
        {
            _viewmodel = viewModel;
            proof = new CommonMstData();
        }
        void FirePropertyChanges(string propertyName)
        {
                if (PropertyChanged != null)
                {
                    if (!String.IsNullOrEmpty(propertyName))
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Listeners first see Proof as null. The setter then swaps in a new
                    // CommonMstData, which raises a second Proof notice and stops there because
                    // the value is no longer null.
                    if (propertyName == "Proof")
                    {
                        if (this.Proof == null)
                        {
                            this.Proof = new CommonMstData();
                        }
                    }
                }
                }
        }
    }
}
