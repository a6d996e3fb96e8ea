/*
 * Holds header fields for a registration record, extending the patient basic info with branch,
 * price list, accounts, room, doctors, insurance, check-in, reference bill and voucher details.
 * Most setters store the value and then call FirePropertyChanged, which raises PropertyChanged so
 * a bound view can refresh. For each CommonMstData property declared here, FirePropertyChanged
 * also swaps a null value for a new empty instance after the notification. Listeners can therefore
 * briefly observe null, and they receive a second change event for the replacement. Fields start
 * with non-null defaults, so a fresh instance needs no setup before binding.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.Helpers;
using PrivoLia.HospitalManagementModel;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged so data binding can observe edits made through the
    /// notifying setters.
    /// </summary>
    public class HSPIPRegistrationHeaderData : HSPPatientBasicInfoData,INotifyPropertyChanged
    {
        /// <summary>
        /// DateTime.Now is read once, when the object is built; it is not a live clock, and the
        /// same applies to refBillDate, checkInDate and checkInTime.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Starting every CommonMstData field as an empty instance lets callers read nested members
        /// without a null check until a setter assigns null.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData salesAccount = new CommonMstData();
        private CommonMstData patientAccount = new CommonMstData();
        private CommonMstData room = new CommonMstData();
        private CommonMstData roomType = new CommonMstData();
        private CommonMstData cashAccount = new CommonMstData();
        private CommonMstData cardAccount = new CommonMstData();
        private string lastVNo = string.Empty;
        private string transactedUser = string.Empty;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private DateTime refBillDate = DateTime.Now;
        private CommonMstData doctor = new CommonMstData();
        private CommonMstData referenceDoctor = new CommonMstData();
        private string registrationId = string.Empty;
        private CommonMstData insurance = new CommonMstData();
        private CommonMstData insuranceAccount= new CommonMstData();
        private decimal roomAmount = 0;
        private string inPatientNo = string.Empty;
        private DateTime checkInDate = DateTime.Now;
        /// <summary>
        /// Uses 24-hour hours and minutes with no seconds, so 2:05 in the afternoon is stored as
        /// "14:05".
        /// </summary>
        private string checkInTime = string.Format("{0:HH:mm}",DateTime.Now);
        private int manualVoucher = 0;
        private ListHelper lh;

        /// <summary>
        /// Kept as text rather than as part of CheckInDate, so the time and the date are set and
        /// bound separately.
        /// </summary>
        public string CheckInTime { 
            get
            {
                return checkInTime;

            }
            set
            {
                checkInTime = value;
                FirePropertyChanged("CheckInTime");
            } 
        }

        public DateTime CheckInDate
        {
            get
            {
                return checkInDate;
            }
            set
            {
                checkInDate = value;
                FirePropertyChanged("CheckInDate");
            }
        }

        public String InPatientNo
        {
            get
            {
                return inPatientNo;
            }
            set
            {
                inPatientNo = value;
                FirePropertyChanged("InPatientNo");
            }
        }

        public decimal RoomAmount
        {
            get { return roomAmount; }
            set
            {
                roomAmount = value;
                FirePropertyChanged("RoomAmount");

            }
        }

        public CommonMstData Insurance
        {
            get { return insurance; }
            set
            {
                insurance = value;
                FirePropertyChanged("Insurance");

            }
        }

        public CommonMstData InsuranceAccount
        {
            get { return insuranceAccount; }
            set
            {
                insuranceAccount = value;
                FirePropertyChanged("InsuranceAccount");

            }
        }

        public string RegistrationId { get { return registrationId; } set { registrationId = value; FirePropertyChanged("RegistrationId"); } }

        public CommonMstData Doctor { get { return doctor; } set { doctor = value; FirePropertyChanged("Doctor"); } }
        public CommonMstData ReferenceDoctor { get { return referenceDoctor; } set { referenceDoctor = value; FirePropertyChanged("ReferenceDoctor"); } }

        /// <summary>
        /// This auto-property raises no change notification, so a bound view is not told when it
        /// changes.
        /// </summary>
        public string PartyEmail { get; set; }
        /// <summary>
        /// The date is formatted as a four-digit year, two-digit month and two-digit day joined by
        /// hyphens; the time part is dropped. This property has no setter and raises no event of
        /// its own, so a listener must react to "Date" to pick up a new value.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }


        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        /// <summary>
        /// Uses the same text format as DateAsString. It is only refreshed for a view when
        /// "RefBillDate" is raised.
        /// </summary>
        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        public string TransactedUser
        {
            get { return transactedUser; }
            set
            {
                transactedUser = value;
                FirePropertyChanged("TransactedUser");
            }
        }


        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Holds an int that starts at 0; nothing in this class gives other values a meaning.
        /// </summary>
        public int ManualVoucher
        {
            get
            {
                return manualVoucher;
            }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");

            }
        }

        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public CommonMstData CardAccount
        {
            get { return cardAccount; }
            set { cardAccount = value; FirePropertyChanged("CardAccount");}
        }

        public CommonMstData CashAccount
        {
            get { return cashAccount; }
            set { cashAccount = value; FirePropertyChanged("CashAccount");}
        }

        public CommonMstData SalesAccount
        {
            get { return salesAccount; }
            set { salesAccount = value; FirePropertyChanged("SalesAccount"); }
        }

        public CommonMstData PatientAccount
        {
            get { return patientAccount; }
            set { patientAccount = value; FirePropertyChanged("PatientAccount"); }
        }

        public CommonMstData Room
        {
            get { return room; }
            set { room = value; FirePropertyChanged("Room"); }
        }

        public CommonMstData RoomType
        {
            get { return roomType; }
            set { roomType = value; FirePropertyChanged("RoomType"); }
        }

        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }

        /// <summary>
        /// These three voucher properties are auto-properties and raise no PropertyChanged, unlike
        /// LastVNo below.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }

        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        /// <summary>
        /// All defaults come from the field initializers, so this constructor has nothing left to
        /// set.
        /// </summary>
        public HSPIPRegistrationHeaderData()
        {

        }

        /// <summary>
        /// Starting with an empty delegate means invoking the event with no subscribers does not
        /// throw.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Every notifying setter funnels through here, so any change to notification behaviour
        /// affects all of them at once.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name skips both the notification and the null replacement below.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Subscribers run before the null check, so a handler for a CommonMstData
                    // property may see null in the property it was told about.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Only names in this chain get null replacement; the string, date, decimal and
                    // int properties keep whatever value was assigned. Assigning a property
                    // re-enters its setter, which calls this method again.
                    if (propertyName == "Branch")
                    {
                        // Trace for Branch = null: the setter stores null and raises "Branch", and
                        // this check then assigns a new CommonMstData. That assignment raises
                        // "Branch" a second time, now with a non-null value, so the recursion
                        // stops after one extra level. The branches below follow the same pattern.
                        if (Branch == null)
                            Branch = new CommonMstData();
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                            PriceList = new CommonMstData();
                    }
                    else if (propertyName == "ReferenceDoctor")
                    {
                        if (ReferenceDoctor == null)
                            ReferenceDoctor = new CommonMstData();
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                            CashAccount = new CommonMstData();
                    }
                    else if (propertyName == "CardAccount")
                    {
                        if (CardAccount == null)
                            CardAccount = new CommonMstData();
                    }
                    else if (propertyName == "SalesAccount")
                    {
                        if (SalesAccount == null)
                            SalesAccount = new CommonMstData();
                    }
                    else if (propertyName == "PatientAccount")
                    {
                        if (PatientAccount == null)
                            PatientAccount = new CommonMstData();
                    }
                    else if (propertyName == "RoomType")
                    {
                        if (RoomType == null)
                            RoomType = new CommonMstData();
                    }
                    else if (propertyName == "Room")
                    {
                        if (Room == null)
                            Room = new CommonMstData();
                    }
                    else if (propertyName == "Doctor")
                    {
                        if (Doctor == null)
                            Doctor = new CommonMstData();
                    }
                    else if (propertyName == "Insurance")
                    {
                        if (Insurance == null)
                            Insurance = new CommonMstData();
                    }
                    else if (propertyName == "InsuranceAccount")
                    {
                        // This is the last entry in the chain, so a CommonMstData property added
                        // to this class is not null-repaired unless its name is also added here.
                        if (InsuranceAccount == null)
                            InsuranceAccount = new CommonMstData();
                    }
                }
            }
        }
    }
}
