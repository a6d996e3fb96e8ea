/*
 * Holds the header fields of a cloak room and locker entry: customer details, token, booking and
 * checkout times, durations, tax class and rounding choice. Each notifying setter raises a change
 * notification through one shared helper. That helper also pushes some changes into the owning
 * view model. A change to the inclusive flag or the tax class makes every body row with a positive
 * item id recompute its tax rates, and a change to the rounding type makes the view model's footer
 * data recompute its round-off. Proof, TaxClass and RoundoffType are kept non-null by swapping a
 * null for a new empty object, and all of these side effects run only while PropertyChanged has a
 * subscriber.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.CloakRoomAndLockerModel
{
    /// <summary>
    /// The view model is needed because the notification helper reads its body rows and footer
    /// data. A null view model fails only once an Inclusive, TaxClass or RoundoffType change is
    /// notified.
    /// </summary>
    public class CloakRoomAndLockerHeaderData : INotifyPropertyChanged
    {
        //constructor
        public CloakRoomAndLockerHeaderData(CloakRoomAndLockerViewModel viewModel)
        {
            _viewmodel = viewModel;
            // Assigns the backing field directly, so no notification fires. The field initializer
            // has already set an empty object, and this replaces it with another.
            proof = new CommonMstData();
        }
        //events
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// PropertyChanged is raised first and the side effects run after it, so subscribers see
        /// the new value before tax rates or round-off are recomputed. With no subscriber nothing
        /// happens at all, including the null replacements below.
        /// </summary>
        private void FirePropertyChanges(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Proof")
                    {
                        // A null Proof is replaced through the setter, which re-enters this method
                        // once with a non-null value. Subscribers therefore get two Proof
                        // notifications, the first one carrying null.
                        if (Proof == null)
                        {
                            Proof = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Rows with no item, or with an item id of 0 or less, are left untouched.
                        if (_viewmodel._bodyDataSource != null && _viewmodel._bodyDataSource.Count > 0)
                        {
                            foreach (CloakRoomAndLockerBodyData data in _viewmodel._bodyDataSource)
                            {
                                if (data.Item != null && data.Item.Id > 0)
                                {
                                    data.SetTaxRates();
                                }
                            }
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        // This is the same null replacement as for Proof. The nested setter call
                        // runs the row loop below once for the new empty object, and the outer
                        // call then runs it again.
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                        // Unlike the Inclusive branch there is no count check, but a foreach over
                        // an empty list does nothing.
                        if (TaxClass != null && _viewmodel._bodyDataSource != null)
                        {
                            foreach (CloakRoomAndLockerBodyData data in _viewmodel._bodyDataSource)
                            {
                                if (data.Item != null && data.Item.Id > 0)
                                {
                                    data.SetTaxRates();
                                }
                            }
                        }
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        if (RoundoffType == null)
                        {
                            // After this replacement the nested call recomputes the footer
                            // round-off, and the outer call below does it again.
                            RoundoffType = new MstType();
                        }
                        if (RoundoffType != null)
                        {
                            _viewmodel._footerData.RoundoffCalculationUsingRoundoffType();
                        }
                    }
                }
            }
        }

        //fields
        #region "Fields"
        private CloakRoomAndLockerViewModel _viewmodel;

        private String rackNo = string.Empty;
        private int todayTokens = 0;
        private int luggage = 0;

        private String customerName = string.Empty;
        private String address = string.Empty;
        private String mobileNo = string.Empty;
        private CommonMstData proof = new CommonMstData();

        private String narration = string.Empty;
        private String transactedUser = string.Empty;
        private int manualVoucher = 0;
        private String lastVNo = string.Empty;

        /// <summary>
        /// The dates and time strings default to the moment this object is created. The times use
        /// 24-hour HH:mm text, for example 14:05.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime bookingdate = DateTime.Now;
        private string bookingTime = string.Format("{0:HH:mm}", DateTime.Now);

        private String tokenOrMobileNo = string.Empty;
        private String tokenSeriesNo = string.Empty;
        private long bookInTransId = 0;
        private double duartion = 0;
        private int totalDuration = 0;
        private decimal totalAmount = decimal.Zero;

        //CheckOut
        private String checkOutTime = String.Format("{0:HH:mm}", DateTime.Now);
        private DateTime checkOutDate = DateTime.Now;
        private String tokenMobileNo = String.Empty;
        private String shift = String.Empty;
        private CommonMstData cROrLocker = new CommonMstData();


        private string code = string.Empty;
        private int durationHrs = 0;
        private int durationMins = 0;
        private double durtime = 0;
        private CommonMstData taxClass = new CommonMstData();
        private MstType roundoffType = new MstType();
        private bool inclusive = false;
        #endregion

        #region "Properties"
        public string RackNo
        {
            get { return rackNo; }
            set { rackNo = value; FirePropertyChanges("RackNo"); }
        }

        public int TodayTokens
        {
            get { return todayTokens; }
            set { todayTokens = value; FirePropertyChanges("TodayTokens"); }
        }

        public int Luggage
        {
            get { return luggage; }
            set { luggage = value; FirePropertyChanges("Luggage"); }
        }

        public String CustomerName
        {
            get { return customerName; }
            set { customerName = value; FirePropertyChanges("CustomerName"); }
        }

        public String Address
        {
            get { return address; }
            set { address = value; FirePropertyChanges("Address"); }
        }

        public String MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FirePropertyChanges("MobileNo"); }
        }

        public CommonMstData Proof
        {
            get { return proof; }
            set { proof = value; FirePropertyChanges("Proof"); }
        }

        public String Narration
        {
            get { return narration; }
            set { narration = value; FirePropertyChanges("Narration"); }
        }

        public String LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanges("LastVNo"); }
        }

        public int ManualVoucher
        {
            get { return manualVoucher; }
            set { manualVoucher = value; FirePropertyChanges("ManualVoucher"); }
        }

        public string TransactedUser
        {
            get { return transactedUser; }
            set { transactedUser = value; FirePropertyChanges("TransactedUser"); }
        }

        /// <summary>
        /// These three are plain auto-properties, so setting them raises no PropertyChanged and
        /// bound controls are not told of changes.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanges("Date"); }
        }

        public DateTime Bookingdate
        {
            get { return bookingdate; }
            set { bookingdate = value; FirePropertyChanges("Bookingdate"); }
        }

        /// <summary>
        /// Stored as a string rather than a time value, so nothing here checks that it holds a
        /// valid HH:mm time.
        /// </summary>
        public string BookingTime
        {
            get { return bookingTime; }
            set { bookingTime = value; FirePropertyChanges("BookingTime"); }
        }

        public String TokenOrMobileNo
        {
            get { return tokenOrMobileNo; }
            set { tokenOrMobileNo = value; FirePropertyChanges("TokenOrMobileNo"); }
        }

        public long BookInTransId
        {
            get { return bookInTransId; }
            set { bookInTransId = value; FirePropertyChanges("BookInTransId"); }
        }

        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; FirePropertyChanges("TotalAmount"); }
        }

        public double Duration
        {
            get { return duartion; }
            set { duartion = value; FirePropertyChanges("Duration"); }
        }

        public int TotalDuration
        {
            get { return totalDuration; }
            set { totalDuration = value; FirePropertyChanges("TotalDuration"); }
        }

        public String CheckOutTime
        {
            get { return checkOutTime; }
            set { checkOutTime = value; FirePropertyChanges("CheckOutTime"); }
        }

        public DateTime CheckOutDate
        {
            get { return checkOutDate; }
            set { checkOutDate = value; FirePropertyChanges("CheckOutDate"); }
        }

        public String TokenMobileNo
        {
            get { return tokenMobileNo; }
            set { tokenMobileNo = value; FirePropertyChanges("TokenMobileNo"); }
        }

        public String Shift
        {
            get { return shift; }
            set { shift = value; FirePropertyChanges("Shift"); }
        }

        public CommonMstData CROrLocker
        {
            get { return cROrLocker; }
            set { cROrLocker = value; FirePropertyChanges("CROrLocker"); }
        }

        public string Code
        {
            get { return code; }
            set { code = value; FirePropertyChanges("Code"); }
        }

        public int DurationHrs
        {
            get { return durationHrs; }
            set { durationHrs = value; FirePropertyChanges("DurationHrs"); }
        }

        public int DurationMins
        {
            get { return durationMins; }
            set { durationMins = value; FirePropertyChanges("DurationMins"); }
        }

        public double Durtime
        {
            get { return durtime; }
            set { durtime = value; FirePropertyChanges("Durtime"); }
        }

        /// <summary>
        /// Setting null is allowed. The helper replaces it with an empty object before the rows
        /// recompute, but only if PropertyChanged has a subscriber.
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; FirePropertyChanges("TaxClass"); }
        }

        public MstType RoundoffType
        {
            get { return roundoffType; }
            set { roundoffType = value; FirePropertyChanges("RoundoffType"); }
        }

        /// <summary>
        /// No setter compares the old and new values. Assigning the same flag again still makes
        /// every row with a positive item id recompute its tax rates.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; FirePropertyChanges("Inclusive"); }
        }
        #endregion
    }
}
