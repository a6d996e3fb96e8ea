using TalleTor;
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
    {
    /// <summary>
    /// Header record for an outpatient booking. Every notifying setter goes through
    /// FirePropertyChanged, which also keeps the eight CommonMstData members from staying null.
    /// </summary>
    public class HSPAppointmentsBookingsHeaderData: HospitalManagementModel.HSPPatientBasicInfoData, INotifyPropertyChanged
        {
        #region member variable declaration
        /// <summary>
        /// Each DateTime.Now default is read separately when the object is built, so the defaults
        /// can differ slightly. Each one includes the local time of day, which the text properties
        /// below drop.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime bookedDate = DateTime.Now;
        /// <summary>
        /// Reference members start as new empty records. FirePropertyChanged swaps a null assigned
        /// later back to an empty record, so reads through these properties stay non-null.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private string refBillNo = string.Empty;
        private DateTime refBillDate = DateTime.Now;
        private string remarks = string.Empty;
        private string lastVNo = string.Empty;
        private CommonMstData doctor = new CommonMstData();
        private DateTime visitDate = DateTime.Now;
        private string visitTime = string.Empty;
        private int tokenNo = 0;
        private string transactedUser = string.Empty;
        private int manualVoucher = 0;
        private string followUp = string.Empty;
        private string instructions = string.Empty;        
        private CommonMstData patients = new CommonMstData();
        private CommonMstData patientAccount = new CommonMstData();
        private CommonMstData cashAccount = new CommonMstData();
        private CommonMstData cardAccount = new CommonMstData();
        private CommonMstData salesAccount = new CommonMstData();
        /// <summary>
        /// These three fields are public, so code that writes them directly changes the value
        /// without raising PropertyChanged. Only writes through DoctorWiseAppointments,
        /// BookedDateWiseAppointments and Import notify bound screens. BookedDateWiseAppointments
        /// starts at 1 and the others at 0.
        /// </summary>
        public int doctorWiseAppointments = 0;
        public int bookedDateWiseAppointments = 1;
        public int import = 0;
        private DateTime appointmentBookingDate = DateTime.Now;
        private int select = 0;
        private string appointmentVoucherNo = string.Empty;
        private string patient = string.Empty;
        private int rNo = 0;
        private int cb = 0;
        private Int64 absPatientTransId = 0;
        private int pendingTypeId = 0;
        private Int64 pendingId = 0;
        /// <summary>
        /// Held as decimal so that fractional quantities are kept exactly.
        /// </summary>
        private decimal qty = 0;
        /// <summary>
        /// Unlike the other dates, this starts at the session's default date instead of the current
        /// time. NextVisitDate and its text forms show that date until a value is assigned.
        /// </summary>
        private DateTime nextVisitDate = LoginUserSession._defaultDate;
        private CommonMstData referenceDoctor = new CommonMstData();
        private bool cardChecked = false;
        private DateTime lastVisitedDate = DateTime.Now;
        private string appVNo = string.Empty;
        private int numberOfVisits = 0;
        #endregion
        /// <summary>
        /// Starts with an empty handler, so the event is not null before any screen subscribes and
        /// FirePropertyChanged can raise it without one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = new PropertyChangedEventHandler((c, g) => { });

        /// <summary>
        /// Model Property Having Number of Visit to the Doctor
        /// </summary>
        public int NumberOfVisits
            {
            get { return numberOfVisits; }
            set
                {
                // This setter, like every notifying setter here, raises the event on each
                // assignment, even when the new value equals the old one.
                numberOfVisits = value;
                FirePropertyChanged("NumberOfVisits");
                }
            }
        /// <summary>
        /// Model Property Having AppVNo(Appointment Voucher No)
        /// </summary>
        public string AppVNo
            {
            get { return appVNo; }
            set
                {
                appVNo = value;
                FirePropertyChanged("AppVNo");
                }
            }
        /// <summary>
        /// Model Property Having LastVisitedDate
        /// </summary>
        public DateTime LastVisitedDate
            {
            get { return lastVisitedDate; }
            set
                {
                lastVisitedDate = value;
                FirePropertyChanged("LastVisitedDate");
                }
            }
        /// <summary>
        /// Model Property Having LastVisitedDateAsString 
        /// </summary>
        public string LastVisitedDateAsString
            {
            // Gives the same text as LastVisitedDateAsyyyyMMdd. For example, 5 March 2024 gives
            // "2024-03-05".
            get { return lastVisitedDate.ToString("yyyy-MM-dd"); }
            }
        /// <summary>
        /// Model Property Having LastVisitedDateAsyyyyMMdd 
        /// </summary>
        public string LastVisitedDateAsyyyyMMdd
            {
            get { return lastVisitedDate.ToString("yyyy-MM-dd"); }
            }
        /// <summary>
        /// Model Property Having LastVisitedDateAsddMMyyyy
        /// </summary>
        public string LastVisitedDateAsddMMyyyy
            {
            // "MM" is the month and "mm" would be minutes, so changing the case changes the
            // output. For example, 5 March 2024 gives "05-03-2024" here and "03-05-2024" from the
            // MM-dd-yyyy form. The hyphen is written literally, and the year follows the current
            // culture's calendar.
            get { return lastVisitedDate.ToString("dd-MM-yyyy"); }
            }
        /// <summary>
        /// Model Property Having LastVisitedDateAsMMddyyyy 
        /// </summary>
        public string LastVisitedDateAsMMddyyyy
            {
            get { return lastVisitedDate.ToString("MM-dd-yyyy"); }
            }
        /// <summary>
        /// Model Property Having CardChecked
        /// </summary>
        public bool CardChecked
            {
            get { return cardChecked; }
            set
                {
                cardChecked = value;
                FirePropertyChanged("CardChecked");
                }
            }
        /// <summary>
        /// Model Property Having Reference Doctor
        /// </summary>
        public CommonMstData ReferenceDoctor
            {
            get { return referenceDoctor; }
            set
                {
                referenceDoctor = value;
                FirePropertyChanged("ReferenceDoctor");
                }
            }
        /// <summary>
        /// Model Property Having NextVisitDate
        /// </summary>
        public DateTime  NextVisitDate
            {
            get { return nextVisitDate; }
            set
                {
                nextVisitDate = value;
                FirePropertyChanged("NextVisitDate");
                }
            }
        /// <summary>
        /// Model Property Having NextVisitDateAsString
        /// </summary>
        public string NextVisitDateAsString
            {
            // Gives the same text as NextVisitDateAsyyyyMMdd. While the date is still the session
            // default, that default is what gets formatted.
            get { return nextVisitDate.ToString("yyyy-MM-dd"); }
            }
        /// <summary> 
        /// Model Property Having NextVisitDateAsyyyyMMdd
        /// </summary>
        public string NextVisitDateAsyyyyMMdd
            {
            get { return nextVisitDate.ToString("yyyy-MM-dd"); }
            }
        /// <summary>
        /// Model Property Having NextVisitDateAsddMMyyyy
        /// </summary>
        public string NextVisitDateAsddMMyyyy
            {
            get { return nextVisitDate.ToString("dd-MM-yyyy"); }
            }
        /// <summary>
        /// Model Property Having NextVisitDateAsMMddyyyy 
        /// </summary>
        public string NextVisitDateAsMMddyyyy
            {
            get { return nextVisitDate.ToString("MM-dd-yyyy"); }
            }    
        /// <summary>
        /// Model Property Having Qty
        /// </summary>
        public decimal Qty
            {
            get { return qty; }
            set
                {
                qty = value;
                FirePropertyChanged("Qty");
                }
            }
        /// <summary>
        /// Model Property Having PendingId
        /// </summary>
        public Int64 PendingId
            {
            get { return pendingId; }
            set
                {
                pendingId = value;
                FirePropertyChanged("PendingId");
                }
            }
        /// <summary>
        /// Model Property Having PendingTypeId
        /// </summary>
        public int PendingTypeId
            {
            get { return pendingTypeId; }
            set
                {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
                }
            }
        /// <summary>
        /// Model Property Having CB
        /// </summary>
        public int CB
            {
            get { return cb; }
            set
                {
                cb = value;
                FirePropertyChanged("CB");
                }
            }
        /// <summary>
        /// Model Property Having AbsPatientTransId
        /// </summary>
        public Int64 AbsPatientTransId
            {
            get { return absPatientTransId; }
            set
                {
                absPatientTransId = value;
                FirePropertyChanged("AbsPatientTransId");
                }
            }
        /// <summary>
        /// Model Property Having RNo
        /// </summary>
        public int RNo
            {
            get { return rNo; }
            set
                {
                rNo = value;
                FirePropertyChanged("RNo");
                }
            }
        /// <summary>
        /// Model Property Having PatientAsString
        /// </summary>
        public string Patient
            {
            get { return patient; }
            set
                {
                patient = value;
                FirePropertyChanged("Patient");
                }
            }
        /// <summary>
        /// Model Property Having AppointmentVoucherNo
        /// </summary>
        public string AppointmentVoucherNo
            {
            get { return appointmentVoucherNo; }
            set
                {
                appointmentVoucherNo = value;
                FirePropertyChanged("AppointmentVoucherNo");
                }
            }
        /// <summary>
        /// Model Property Having Select
        /// </summary>
        public int Select
            {
            get { return select; }
            set
                {
                select = value;
                FirePropertyChanged("Select");
                }
            }
        /// <summary>
        /// Model Property Having AppointmentBookingDate
        /// </summary>
        public DateTime AppointmentBookingDate
            {
            get { return appointmentBookingDate; }
            set
                {
                appointmentBookingDate = value;
                FirePropertyChanged("AppointmentBookingDate");
                }
            }
        /// <summary>
        /// Model Property Having BookedDateWiseAppointments
        /// </summary>
        public int BookedDateWiseAppointments
            {
            get { return bookedDateWiseAppointments; }
            set
                {
                bookedDateWiseAppointments = value;
                FirePropertyChanged("BookedDateWiseAppointments");
                }
            }
        /// <summary>
        /// Model Property Having DoctorWiseAppointments For Checking The Patient Is Need To Be Absent
        /// </summary>
        public int DoctorWiseAppointments
            {
            get { return doctorWiseAppointments; }
            set
                {
                doctorWiseAppointments = value;
                FirePropertyChanged("DoctorWiseAppointments");
                }
            }
        /// <summary>
        /// Model Property Having Patient
        /// </summary>
        public CommonMstData Patients
            {
            get { return patients; }
            set
                {
                // The null is stored as given here. The replacement with an empty record happens
                // afterwards in FirePropertyChanged, after listeners have already seen null.
                patients = value;
                FirePropertyChanged("Patients");
                }
            }
        /// <summary>
        /// Model Property Having PatientAccount(Patient Account Mode)
        /// </summary>
        public CommonMstData PatientAccount
            {
            get { return patientAccount; }
            set
                {
                patientAccount = value;
                FirePropertyChanged("PatientAccount");
                }
            }
        /// <summary>
        /// Model Property Having CashAccount(Cash Account Mode)
        /// </summary>
        public CommonMstData CashAccount
            {
            get { return cashAccount; }
            set
                {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
                }
            }
        /// <summary>
        /// Model Property Having CardAccount(Card Account Mode)
        /// </summary>
        public CommonMstData CardAccount
            {
            get { return cardAccount; }
            set
                {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
                }
            }
        /// <summary>
        /// Model Property Having FollowUp
        /// </summary>
        public string FollowUp
            {
            get { return followUp; }
            set
                {
                followUp = value;
                FirePropertyChanged("FollowUp");
                }
            }
        /// <summary>
        /// Model Property Having Instructions
        /// </summary>
        public string Instructions
            {
            get { return instructions; }
            set
                {
                instructions = value;
                FirePropertyChanged("Instructions");
                }
            }
        /// <summary>
        /// Model Property Having ManualVoucher
        /// </summary>
        public int ManualVoucher
            {
            get { return manualVoucher; }
            set
                {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
                }
            }
        /// <summary>
        /// Model Property Having TransactedUser
        /// </summary>
        public string TransactedUser
            {
            get { return transactedUser; }
            set
                {
                transactedUser = value;
                FirePropertyChanged("TransactedUser");
                }
            }
        /// <summary>
        /// Model Property Having TokenNo
        /// </summary>
        public int TokenNo
            {
            get { return tokenNo; }
            set
                {
                tokenNo = value;
                FirePropertyChanged("TokenNo");
                }
            }
        /// <summary>
        /// Model Property Having VisitTime
        /// </summary>
        public string VisitTime
            {
            get { return visitTime; }
            set
                {
                visitTime = value;
                FirePropertyChanged("VisitTime");
                }
            }
        /// <summary>
        /// Model Property Having Doctor
        /// </summary>
        public CommonMstData Doctor
            {
            get { return doctor; }
            set
                {
                doctor = value;
                FirePropertyChanged("Doctor");
                }
            }
        /// <summary>
        /// Model Having Date
        /// </summary>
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
        /// Model Property Having DateAsString
        /// </summary>
        public string DateAsString
            {
            // Gives the same text as DateAsyyyyMMdd. This and every other text property here is
            // read-only and raises no event of its own, so a screen bound to it is not told when
            // the underlying date changes.
            get { return date.ToString("yyyy-MM-dd"); }
            }
        /// <summary>
        /// Model Property Having DateAsyyyyMMdd
        /// </summary>
        public string DateAsyyyyMMdd
            {
            get { return date.ToString("yyyy-MM-dd"); }
            }
        /// <summary>
        /// Model Property Having DateAsddMMyyyy
        /// </summary>
        public string DateAsddMMyyyy
            {
            get { return date.ToString("dd-MM-yyyy"); }
            }
        /// <summary>
        /// Model Property Having DateAsMMddyyyy
        /// </summary>
        public string DateAsMMddyyyy
            {
            get { return date.ToString("MM-dd-yyyy"); }
            }
        /// <summary>
        /// Model Property Having VisitDate
        /// </summary>
        public DateTime VisitDate
            {
            get { return visitDate; }
            set
                {
                visitDate = value;
                FirePropertyChanged("VisitDate");
                }
            }
        /// <summary>
        /// Model Property Having VisitDateAsString
        /// </summary>
        public string VisitDateAsString
            {
            // Gives the same text as VisitDateAsyyyyMMdd.
            get { return visitDate.ToString("yyyy-MM-dd"); }
            }
        /// <summary>
        /// Model Property Having VisitDateAsyyyyMMdd
        /// </summary>
        public string VisitDateAsyyyyMMdd
            {
            get { return visitDate.ToString("yyyy-MM-dd"); }
            }
        /// <summary>
        /// Model Property Having VisitDateAsddMMyyyy
        /// </summary>
        public string VisitDateAsddMMyyyy
            {
            get { return visitDate.ToString("dd-MM-yyyy"); }
            }
        /// <summary>
        /// Model Property Having VisitDateAsMMddyyyy
        /// </summary>
        public string VisitDateAsMMddyyyy
            {
            get { return visitDate.ToString("MM-dd-yyyy"); }
            }
        /// <summary>
        /// Model Having Branch
        /// </summary>
        public CommonMstData Branch
            {
            get { return branch; }
            set
                {
                branch = value;
                FirePropertyChanged("Branch");
                }
            }
        /// <summary>
        /// Model Having RefBillNo
        /// </summary>
        public string RefBillNo
            {
            get { return refBillNo; }
            set
                {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
                }
            }
        /// <summary>
        /// Model Property Having RefBillDate
        /// </summary>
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
        /// Model Property Having RefBillDateAsString
        /// </summary>
        public string RefBillDateAsString
            {
            // Gives the same text as RefBillDateAsyyyyMMdd.
            get { return refBillDate.ToString("yyyy-MM-dd"); }
            }
        /// <summary>
        /// Model Property Having RefBilDateAsddMMyyyy
        /// </summary>
        public string RefBillDateAsddMMyyyy
            {
            get { return refBillDate.ToString("dd-MM-yyyy"); }
            }
        /// <summary>
        /// Model Property Having RefBillDateAsMMddyyyy
        /// </summary>
        public string RefBillDateAsMMddyyyy
            {
            get { return refBillDate.ToString("MM-dd-yyyy"); }
            }
        /// <summary>
        /// Model Property Having RefBillDateAsyyyyMMdd
        /// </summary>
        public string RefBillDateAsyyyyMMdd
            {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
            }
        /// <summary>
        /// Model Having Remarks
        /// </summary>
        public string Remarks
            {
            get { return remarks; }
            set
                {
                remarks = value;
                FirePropertyChanged("Remarks");
                }
            }
        /// <summary>
        /// Model Property VoucherSeries
        /// </summary>
        public string VoucherSeries { get; set; }
        /// <summary>
        /// Model Having VoucherNo
        /// </summary>
        public int VoucherNo { get; set; }
        /// <summary>
        /// Model Property VoucherSeriesNo 
        /// </summary>
        public string VoucherSeriesNo { get; set; }
        /// <summary>
        /// Model Having Last VNo
        /// </summary>
        public string LastVNo
            {
            // Unlike VoucherSeries, VoucherNo and VoucherSeriesNo just above, which are plain
            // auto-properties with no change event, this setter notifies bound screens.
            get { return lastVNo; }
            set
                {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
                }
            }
        /// <summary>
        /// Model Having Booked Date
        /// </summary>
        public DateTime BookedDate
            {
            get { return bookedDate; }
            set
                {
                bookedDate = value;
                FirePropertyChanged("BookedDate");
                }
            }
        /// <summary>
        /// Model Having Sales Account
        /// </summary>
        public CommonMstData SalesAccount
            {
            get { return salesAccount; }
            set
                {
                salesAccount = value;
                FirePropertyChanged("SalesAccount");
                }
            }
        /// <summary>
        /// Model Property Having Import
        /// </summary>
        public int Import
            {
            get { return import; }
            set
                {
                import = value;
                FirePropertyChanged("Import");
                }
            }
        /// <summary>
        /// Method To Fire ProeprtyChanged Events
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanged(string propertyName)
            {
            if (PropertyChanged != null)
                {
                // A null or empty name raises nothing and skips the null replacement below. A
                // misspelt name still raises the event but matches none of the checks, so a null
                // record would then be kept.
                if (!string.IsNullOrEmpty(propertyName))
                    {
                    // The event is raised before a null reference is swapped for an empty record,
                    // so listeners first see null. The swap goes through the property setter,
                    // which calls this method again and raises a second event for the same name.
                    // On that pass the value is no longer null, so the recursion stops after one
                    // level.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    //this indicate to create a new instance when ever its null.if not ,just return that value.The following just call a default constructor
                    //else return particular Property's value
                    if (propertyName == "Branch") { if (Branch == null) { Branch = new CommonMstData() { }; } }

                    // These checks, and the unnumbered Branch check above, read and write the
                    // property rather than the field, so each replacement is itself notified. Only
                    // these eight reference properties are guarded. A string property set to null
                    // stays null.
                    if (propertyName == "Doctor") { if (Doctor == null) { Doctor = new CommonMstData() { }; } }

                    if (propertyName == "Patients") { if (Patients == null) { Patients = new CommonMstData() { }; } }

                    if (propertyName == "PatientAccount") { if (PatientAccount == null) { PatientAccount = new CommonMstData() { }; } }

                    if (propertyName == "CashAccount") { if (CashAccount == null) { CashAccount = new CommonMstData() { }; } }

                    if (propertyName == "CardAccount") { if (CardAccount == null) { CardAccount = new CommonMstData() { }; } }

                    if (propertyName == "SalesAccount") { if (SalesAccount == null) { SalesAccount = new CommonMstData() { }; } }

                    if (propertyName == "ReferenceDoctor") { if (ReferenceDoctor == null) { ReferenceDoctor = new CommonMstData() { }; } }

                    }
                }
            }
        }

    }
