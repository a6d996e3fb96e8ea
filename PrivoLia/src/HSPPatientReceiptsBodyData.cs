/*
 * Holds one patient receipt record: voucher numbering, dates, patient contact fields, an amount
 * and narration, and a set of CommonMstData lookups such as branch, accounts, room and insurance.
 * Most setters store the value and call FirePropertyChanged. That method raises PropertyChanged
 * and then, for ten of the lookup properties, replaces a null value with an empty CommonMstData,
 * so later reads get an object rather than null. The replacement only happens while a handler is
 * attached, because the event field is null otherwise. The date can also be read back as text in
 * three day, month and year orders.
 */
using PrivoLia.HospitalManagementModel;
using System;
using System.ComponentModel;
using Constants = TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// HSPPatientReceiptsBodyData
    /// </summary>
    public class HSPPatientReceiptsBodyData : HSPPatientBasicInfoData, INotifyPropertyChanged
    {


        /// <summary>
        /// import
        /// </summary>
        private int import = 0;
        /// <summary>
        /// manual voucher
        /// </summary>
        private int manualVoucher = 0;

        /// <summary>
        /// DataConnHelper
        /// </summary>
        TalleTor.Helpers.DataConnHelper dch = new TalleTor.Helpers.DataConnHelper();
        /// <summary>
        /// date
        /// </summary>
        DateTime date = DateTime.Now;
        /// <summary>
        /// /ref bill date
        /// </summary>
        DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// ref bill no
        /// </summary>
        string refBillNo = string.Empty;
        /// <summary>
        /// remarks
        /// </summary>
        string remarks = string.Empty;
        /// <summary>
        /// registration id
        /// </summary>
        string registrationId = string.Empty;
        /// <summary>
        /// mobile no
        /// </summary>
        string mobileNo = string.Empty;
        /// <summary>
        /// name
        /// </summary>
        string name = string.Empty;
        /// <summary>
        /// fullname
        /// </summary>
        string hName = string.Empty;
        /// <summary>
        /// last voucher no
        /// </summary>
        string lastVNo = string.Empty;
        /// <summary>
        /// transaction
        /// </summary>
        string transactedUser = string.Empty;

        /// <summary>
        /// branch
        /// </summary>
        PrivoLia.CommonMstData branch = new PrivoLia.CommonMstData();
        /// <summary>
        /// prce list
        /// </summary>
        PrivoLia.CommonMstData priceList = new PrivoLia.CommonMstData();
        /// <summary>
        /// sales account
        /// </summary>
        PrivoLia.CommonMstData salesAccount = new PrivoLia.CommonMstData();
        /// <summary>
        /// patient account
        /// </summary>
        PrivoLia.CommonMstData patientAccount = new PrivoLia.CommonMstData();
        /// <summary>
        /// lr date
        /// </summary>
        DateTime lRDate = DateTime.Now;
        /// <summary>
        /// lr no
        /// </summary>
        string lRNo = string.Empty;
        /// <summary>
        /// room
        /// </summary>
        PrivoLia.CommonMstData room = new PrivoLia.CommonMstData();
        /// <summary>
        /// room type
        /// </summary>
        PrivoLia.CommonMstData roomType = new PrivoLia.CommonMstData();
        /// <summary>
        /// cash account
        /// </summary>
        PrivoLia.CommonMstData cashAccount = new PrivoLia.CommonMstData();
        /// <summary>
        /// card account
        /// </summary>
        PrivoLia.CommonMstData cardAccount = new PrivoLia.CommonMstData();
        /// <summary>
        /// charges
        /// </summary>
        PrivoLia.CommonMstData charges = new PrivoLia.CommonMstData();
        /// <summary>
        /// amount
        /// </summary>
        decimal amount = decimal.Zero;
        /// <summary>
        /// narration
        /// </summary>
        string narration = string.Empty;
        /// <summary>
        /// paymentamount
        /// </summary>
        decimal paymentAmount = decimal.Zero;
        /// <summary>
        /// account
        /// </summary>
        PrivoLia.CommonMstData account = new PrivoLia.CommonMstData();
        /// <summary>
        /// insurance
        /// </summary>
        PrivoLia.CommonMstData insurance = new PrivoLia.CommonMstData();
        /// <summary>
        /// insurance account
        /// </summary>
        PrivoLia.CommonMstData insuranceAccount = new PrivoLia.CommonMstData();

        /// <summary>
        /// RNo
        /// </summary>
        int rNo = 0;

        

        /// <summary>
        /// Gets or sets RNo
        /// </summary>
        public int RNo
        {
            get
            {
                return rNo;
            }
            set
            {
                // RNo has no extra rule in FirePropertyChanged; setting it only raises the
                // notification.
                rNo = value;
                FirePropertyChanged("RNo");
            }
        }

        /// <summary>
        /// PartyEmail
        /// </summary>
        public string PartyEmail { get; set; }

        

        /// <summary>
        /// Insurance
        /// </summary>
        public PrivoLia.CommonMstData Insurance
        {
            get { return insurance; }
            // Setting null raises Insurance twice: once with null, then again after
            // FirePropertyChanged puts an empty CommonMstData in its place.
            set { insurance = value; FirePropertyChanged("Insurance"); }
        }

        /// <summary>
        /// Gets or sets insuranceAccount
        /// </summary>
        public PrivoLia.CommonMstData InsuranceAccount
        {
            get { return insuranceAccount; }
            // A null value is replaced the same way as for Insurance.
            set { insuranceAccount = value; FirePropertyChanged("InsuranceAccount"); }
        }


        /// <summary>
        /// PaymentAmount
        /// </summary>
        public decimal PaymentAmount
        {
            get { return paymentAmount; }
            // PaymentAmount and Amount are stored independently; no code here keeps one in step
            // with the other.
            set { paymentAmount = value; FirePropertyChanged("PaymentAmount"); }
        }


        /// <summary>
        /// Account
        /// </summary>
        public PrivoLia.CommonMstData Account
        {
            get { return account; }
            // A null value becomes an empty CommonMstData when a handler is attached.
            set { account = value; FirePropertyChanged("Account"); }
        }


        /// <summary>
        /// narration
        /// </summary>
        public string Narration
        {
            get { return narration; }
            set { narration = value; FirePropertyChanged("Narration"); }
        }


        /// <summary>
        /// Gets or sets CardAccount
        /// </summary>
        public PrivoLia.CommonMstData CardAccount
        {
            get { return cardAccount; }
            // CardAccount and CashAccount each fall back to an empty CommonMstData on null,
            // provided a handler is attached when they are set.
            set { cardAccount = value; FirePropertyChanged("CardAccount"); }
        }


        /// <summary>
        /// Gets or sets CashAccount
        /// </summary>
        public PrivoLia.CommonMstData CashAccount
        {
            get { return cashAccount; }
            set { cashAccount = value; FirePropertyChanged("CashAccount"); }
        }


        /// <summary>
        /// Gets or sets SalesAccount
        /// </summary>
        public PrivoLia.CommonMstData SalesAccount
        {
            get { return salesAccount; }
            // SalesAccount and PatientAccount below get the same null replacement.
            set { salesAccount = value; FirePropertyChanged("SalesAccount"); }
        }


        /// <summary>
        /// patient account
        /// </summary>
        public PrivoLia.CommonMstData PatientAccount
        {
            get { return patientAccount; }
            set { patientAccount = value; FirePropertyChanged("PatientAccount"); }
        }


        /// <summary>
        /// Stores the given final-bill view model in the public _viewModel field.
        /// </summary>
        public HSPPatientReceiptsBodyData(HospitalManagementModel.HSPFinalBillViewModel viewmodel)
        {
            _viewModel = viewmodel;
        }

        /// <summary>
        /// Leaves _viewModel null. All fields keep their initial values, with Date, RefBillDate and
        /// LRDate set to the creation time by their initializers.
        /// </summary>
        public HSPPatientReceiptsBodyData()
        {
        }


        /// <summary>
        /// LRDate
        /// </summary>
        public DateTime LRDate
        {
            get
            {
                return lRDate;
            }
            set
            {
                lRDate = value;
                FirePropertyChanged("LRDate");
            }
        }
        /// <summary>
        /// LRNo
        /// </summary>
        public string LRNo
        {
            get { return lRNo; }
            set { lRNo = value; FirePropertyChanged("LRNo"); }
        }


        /// <summary>
        /// room
        /// </summary>
        public PrivoLia.CommonMstData Room
        {
            get { return room; }
            // Room and RoomType are both in the null-replacement list of FirePropertyChanged.
            set { room = value; FirePropertyChanged("Room"); }
        }


        /// <summary>
        /// room type
        /// </summary>
        public PrivoLia.CommonMstData RoomType
        {
            get { return roomType; }
            set { roomType = value; FirePropertyChanged("RoomType"); }
        }


        /// <summary>
        /// price list
        /// </summary>
        public PrivoLia.CommonMstData PriceList
        {
            get { return priceList; }
            // PriceList is not in FirePropertyChanged's null list, so setting it to null leaves it
            // null.
            set { priceList = value; FirePropertyChanged("PriceList"); }
        }



        /// <summary>
        /// ManualVoucher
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
                // Any int is accepted; no range is checked and no other property depends on it.
                FirePropertyChanged("ManualVoucher");
            }
        }

        /// <summary>
        /// import
        /// </summary>
        public int Import
        {
            get
            {
                return import;
            }
            set
            {
                import = value;
                // Import only notifies; no rule in this class reacts to it.
                FirePropertyChanged("Import"); ;
            }
        }

        /// <summary>
        /// Gets or sets Branch
        /// </summary>
        public PrivoLia.CommonMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                // A null Branch is replaced by an empty CommonMstData when a handler is attached.
                FirePropertyChanged("Branch");
            }
        }
        /// <summary>
        /// TransactedUser
        /// </summary>
        public string TransactedUser
        {
            get
            {
                return transactedUser;
            }
            set
            {
                transactedUser = value;
                FirePropertyChanged("TransactedUser");
            }
        }
        /// <summary>
        /// VoucherSeries
        /// </summary>
        public string VoucherSeries { get; set; }
        /// <summary>
        /// VoucherNo
        /// </summary>
        public int VoucherNo { get; set; }
        /// <summary>
        /// VoucherSeriesNo
        /// </summary>
        public string VoucherSeriesNo { get; set; }
        /// <summary>
        /// last voucher no
        /// </summary>
        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                // Stored as text, independent of the VoucherNo and VoucherSeriesNo
                // auto-properties, which raise no notification.
                FirePropertyChanged("LastVNo");
            }
        }
        /// <summary>
        /// MobileNo
        /// </summary>
        public string MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }
        /// <summary>
        /// Gets or sets Name
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }
        /// <summary>
        /// Gets or sets FullName
        /// </summary>
        public string HName
        {
            get
            {
                return hName;
            }
            set
            {
                hName = value;
                FirePropertyChanged("HName");
            }
        }
        /// <summary>
        /// RegistrationId
        /// </summary>
        public string RegistrationId
        {
            get
            {
                return registrationId;
            }
            set
            {
                registrationId = value;
                FirePropertyChanged("RegistrationId");
            }
        }
        /// <summary>
        /// date
        /// </summary>
        public System.DateTime Date
        {
            // Date starts at the time of construction. The DateAs getters below format it but
            // raise no notification of their own when it changes, so bound text using them is not
            // refreshed by this setter.
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// ref bill date
        /// </summary>
        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }
        /// <summary>
        /// ref bill no
        /// </summary>
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }
        /// <summary>
        /// Remarks
        /// </summary>
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }
        /// <summary>
        /// charges
        /// </summary>
        public PrivoLia.CommonMstData Charges
        {
            get { return charges; }
            // Like PriceList, Charges is not replaced when set to null.
            set { charges = value; FirePropertyChanged("Charges"); }
        }
        /// <summary>
        /// Amount
        /// </summary>
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanged("Amount"); }
        }

        /// <summary>
        /// DateAsString
        /// </summary>
        public string DateAsString
        {
            // Four-digit year, then two-digit month and day, separated by hyphens; this gives the
            // same text as DateAsyyyyMMdd.
            get { return date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Gets DateAsddMMyyyy
        /// </summary>
        public string DateAsddMMyyyy
        {
            // Day and month padded to two digits, then the four-digit year, with hyphens between
            // them.
            get { return date.ToString("dd-MM-yyyy"); }
        }

        /// <summary>
        /// Gets DateAsMMddyyyy
        /// </summary>
        public string DateAsMMddyyyy
        {
            // Month first, then day, both padded to two digits, then the four-digit year.
            get { return date.ToString("MM-dd-yyyy"); }
        }

        /// <summary>
        /// Gets DateAsyyyyMMdd
        /// </summary>
        public string DateAsyyyyMMdd
        {
            // Same format string as DateAsString, so both always return the same text.
            get { return date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// view model
        /// </summary>
        public HSPFinalBillViewModel _viewModel;

        /// <summary>
        /// property changed context
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// firing property changed event
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanged(string propertyName)
        {
            // PropertyChanged has no initial handler, so with nothing attached nothing is raised
            // and none of the null replacements below take place.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The notification goes out before any fix-up, so a handler sees the null
                    // value first and then the replacement.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Branch")
                    {
                        // Assigning through the property re-enters this method with a new,
                        // non-null object, so the recursion stops after one level.
                        if (Branch == null)
                        {
                            Branch = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                        {
                            CashAccount = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "CardAccount")
                    {
                        if (CardAccount == null)
                        {
                            CardAccount = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "SalesAccount")
                    {
                        if (SalesAccount == null)
                        {
                            SalesAccount = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "PatientAccount")
                    {
                        if (PatientAccount == null)
                        {
                            PatientAccount = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "RoomType")
                    {
                        if (RoomType == null)
                        {
                            RoomType = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Room")
                    {
                        if (Room == null)
                        {
                            Room = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Account")
                    {
                        if (Account == null)
                        {
                            Account = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Insurance")
                    {
                        if (Insurance == null)
                        {
                            Insurance = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "InsuranceAccount")
                    {
                        if (InsuranceAccount == null)
                        {
                            InsuranceAccount = new PrivoLia.CommonMstData();
                        }
                    }
                }
            }
        }


    }
}
