/*
 * Holds the header fields of a hospital final bill and raises PropertyChanged when most of them
 * are set, so bound views can refresh. Each notifying setter stores its value first and then calls
 * FirePropertyChanged. After notifying, that method can also act: it swaps a null master-data
 * reference for an empty CommonMstData, and when the check-out date or time changes it recounts
 * stay days and stamps them onto open room-charge rows in the shared view model. None of this
 * extra work happens unless at least one PropertyChanged handler is attached.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace PrivoLia
{
    public class HSPFinalBillHeaderData : HospitalManagementModel.HSPPatientBasicInfoData, INotifyPropertyChanged
    {
        /// <summary>
        /// View model passed to the constructor and shared with it. FirePropertyChanged reads its
        /// room-charge lists and its hmh helper, and calls its UpdateSummary. It is never
        /// null-checked, so the Date and check-out branches need it set.
        /// </summary>
        HospitalManagementModel.HSPFinalBillViewModel _viewModel;
        /// <summary>
        /// Plain auto-property: setting it raises no PropertyChanged, unlike most other members
        /// here.
        /// </summary>
        public string PartyEmail { get; set; }
        /// <summary>
        /// Changing this value, or CheckOutDate, re-stamps the open room-charge rows and refreshes
        /// the bill summary. See the check-out branch in FirePropertyChanged.
        /// </summary>
        public string CheckOutTime
        {
            get {
                return this.checkOutTime;
            }
            set {
                this.checkOutTime = value;
            FirePropertyChanged("CheckOutTime");
            }
        }
        public DateTime CheckOutDate 
        { 
            get { 
                return this.checkOutDate; 
            } 
            set {
                this.checkOutDate = value;
                FirePropertyChanged("CheckOutDate");
            } 
        }
        public string CheckInTime { 
            get {
                return this.checkInTime;
            } 
            set { 
                this.checkInTime = value;
                FirePropertyChanged("CheckInTime");
            }
        }
        /// <summary>
        /// The check-out recount only checks that this string is non-empty. The day count itself is
        /// computed from CheckInDateField, so both must be kept in step by whoever sets them.
        /// </summary>
        public string CheckInDate {
            get {
                return this.checkInDate;
            }
            set {
                this.checkInDate = value;
            FirePropertyChanged("CheckInDate");
            }
        }
        /// <summary>
        /// DateTime form of the check-in date. GetDaysCount reads this, not the CheckInDate string.
        /// </summary>
        public DateTime CheckInDateField
        {
            get
            {
                return this.checkInDateField;
            }
            set
            {
                this.checkInDateField = value;
                FirePropertyChanged("CheckInDateField");
            }
        }
        private int import = 0;
        private int manualVoucher = 0;
        private DateTime admittedDate = DateTime.Now;
        private DateTime date = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        /// <summary>
        /// Check-in date and time start empty. Because of this, changing the check-out values does
        /// no recount until both CheckInDate and CheckInTime have been given text.
        /// </summary>
        private string checkInDate = string.Empty;
        private DateTime checkInDateField = DateTime.Now;
        private string checkInTime = string.Empty;
        private DateTime checkOutDate = DateTime.Now;
        /// <summary>
        /// Starts as the construction-time clock in 24-hour form, for example 14:05. This means
        /// CheckOutTime is already non-empty before anyone sets it.
        /// </summary>
        private string checkOutTime = string.Format("{0:HH:mm}", DateTime.Now);
        private string lastVNo = string.Empty;
        private string transactedUser = string.Empty;
        private CommonMstData branch = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData salesAccount = new CommonMstData();
        private CommonMstData patientAccount = new CommonMstData();
        private DateTime lRDate = DateTime.Now;
        private string lRNo = string.Empty;
        private CommonMstData cashAccount = new CommonMstData();
        private CommonMstData cardAccount = new CommonMstData();
        private CommonMstData insuranceAccount = new CommonMstData();
        private CommonMstData insurance = new CommonMstData();
        private long inPatientPendingId = 0;
        private bool cardChecked = false;
        private string registrationId = string.Empty;
        private string inPatientNo = string.Empty;
        private CommonMstData doctor = new CommonMstData();
        private CommonMstData referenceDoctor = new CommonMstData();
        private DateTime inPatientAdmittedTime = DateTime.Now;

        /// <summary>
        /// Only stores the view model; all fields keep the defaults set above, with dates set to
        /// the moment of construction.
        /// </summary>
        public HSPFinalBillHeaderData(HospitalManagementModel.HSPFinalBillViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name, then runs a follow-up step chosen by that
        /// name. If no handler is attached, or the name is null or empty, it returns without doing
        /// anything. In that case a null assigned to Branch or a similar property stays null, and
        /// no room-charge recount happens.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the follow-up step runs. For a null assignment
                    // they first see the null, then a second notification with the replacement.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Null guard for master-data properties. Setting Branch to null stores null
                    // and raises "Branch". This check then assigns a new CommonMstData through the
                    // setter, which raises "Branch" again. On that second pass the value is not
                    // null, so it stops after one extra round.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }
                   
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                        {
                            CashAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CardAccount")
                    {
                        if (CardAccount == null)
                        {
                            CardAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SalesAccount")
                    {
                        if (SalesAccount == null)
                        {
                            SalesAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PatientAccount")
                    {
                        if (PatientAccount == null)
                        {
                            PatientAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Date")
                    {
                        if (_viewModel._finalAmountOfRoomChargesDataSource != null && _viewModel._finalAmountOfRoomChargesDataSource.Count > 0)
                        {
                           
                        }
                        if (_viewModel._roomChargesBodyDatasource != null && _viewModel._roomChargesBodyDatasource.Count > 0)
                        {
                           
                        }
                    }
                   
                    else if (propertyName == "Insurance")
                    {
                        if (Insurance == null)
                        {
                            Insurance = new CommonMstData();
                        }
                    }
                    else if (propertyName == "InsuranceAccount")
                    {
                        if (InsuranceAccount == null)
                        {
                            InsuranceAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Doctor")
                    {
                        if (Doctor == null)
                        {
                            Doctor = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ReferenceDoctor")
                    {
                        if (ReferenceDoctor == null)
                        {
                            ReferenceDoctor = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CheckOutDate" || propertyName == "CheckOutTime")
                    {
                        if (!string.IsNullOrEmpty(CheckInDate)
                            && !string.IsNullOrEmpty(CheckInTime)
                            && !string.IsNullOrEmpty(CheckOutTime))
                        {
                            // Count() here is the LINQ extension, which gives the same empty check
                            // as the Count property tested on the other list above.
                            if (_viewModel._roomChargesBodyDatasource != null && _viewModel._roomChargesBodyDatasource.Count ()> 0)
                            {
                           // One day count is worked out once from check-in and check-out and
                           // shared by every open row. How days are counted is up to
                           // hmh.GetDaysCount.
                           int daysCount = _viewModel.hmh.GetDaysCount(CheckInDateField, CheckInTime, CheckOutDate, CheckOutTime);
                          
                                    foreach (var item in _viewModel._roomChargesBodyDatasource)
                                    {
                                        // Only rows with RoomStatus 0 are updated. Rows with any
                                        // other status keep their own check-out date, time and
                                        // days.
                                        if(item.RoomStatus == 0)
                                        {
                                            // The row gets the date as day-month-year text, for
                                            // example day 5 of month 3 becomes 05-03-yyyy.
                                            // TransferDate gets the same DateTime unformatted.
                                            item.CheckOutDate = checkOutDate.ToString("dd-MM-yyyy");
                                            item.TransferDate = checkOutDate;
                                            item.CheckOutTime = checkOutTime;
                                            item.Days = daysCount;
                                        }
                                    }

                                    // Called after every open row is updated, so the summary is
                                    // rebuilt from the new day counts.
                                    _viewModel.UpdateSummary();

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like the other notifying setters below, this assigns the field before raising the event,
        /// so handlers read the new value. Setting an equal value still raises the event.
        /// </summary>
        public long InPatientPendingId
        {
            get
            {
                return this.inPatientPendingId;
            }
            set
            {
                this.inPatientPendingId = value;
                FirePropertyChanged("InPatientPendingId");
            }
        }

        /// <summary>
        /// One of the master-data properties that FirePropertyChanged refills with an empty
        /// CommonMstData when set to null while a handler is attached.
        /// </summary>
        public CommonMstData InsuranceAccount
        {
            get
            {
                return this.insuranceAccount;
            }
            set
            {
                this.insuranceAccount = value;
                FirePropertyChanged("InsuranceAccount");
            }
        }


        public CommonMstData Insurance
        {
            get
            {
                return this.insurance;
            }
            set
            {
                this.insurance = value;
                FirePropertyChanged("Insurance");
            }
        }


        /// <summary>
        /// Date of admission. Its text form for display is InpatientAdmtDateAsddMMyyyy.
        /// </summary>
        public DateTime InPatientAdmittedDate
        {
            get
            {
                return this.admittedDate;
            }
            set
            {
                this.admittedDate = value;
                FirePropertyChanged("InPatientAdmittedDate");
            }
        }

        public CommonMstData CardAccount
        {
            get
            {
                return this.cardAccount;
            }
            set
            {
                this.cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }

        public CommonMstData CashAccount
        {
            get
            {
                return this.cashAccount;
            }
            set
            {
                this.cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }

        public CommonMstData SalesAccount
        {
            get
            {
                return this.salesAccount;
            }
            set
            {
                this.salesAccount = value;
                FirePropertyChanged("SalesAccount");
            }
        }

        public CommonMstData PatientAccount
        {
            get
            {
                return this.patientAccount;
            }
            set
            {
                this.patientAccount = value;
                FirePropertyChanged("PatientAccount");
            }
        }

        public DateTime LRDate
        {
            get
            {
                return this.lRDate;
            }
            set
            {
                this.lRDate = value;
                FirePropertyChanged("LRDate");
            }
        }

        public string LRNo
        {
            get
            {
                return this.lRNo;
            }
            set
            {
                this.lRNo = value;
                FirePropertyChanged("LRNo");
            }
        }

        public CommonMstData PriceList
        {
            get
            {
                return this.priceList;
            }
            set
            {
                this.priceList = value;
                FirePropertyChanged("PriceList");
            }
        }


        public int ManualVoucher
        {
            get
            {
                return this.manualVoucher;
            }
            set
            {
                this.manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }

        public int Import
        {
            get
            {
                return this.import;
            }
            set
            {
                this.import = value;
                FirePropertyChanged("Import");
            }
        }

        /// <summary>
        /// Setting Branch to null with a handler attached ends with an empty CommonMstData here and
        /// two "Branch" notifications.
        /// </summary>
        public CommonMstData Branch
        {
            get
            {
                return this.branch;
            }
            set
            {
                this.branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public string TransactedUser
        {
            get
            {
                return this.transactedUser;
            }
            set
            {
                this.transactedUser = value;
                FirePropertyChanged("TransactedUser");
            }
        }


        /// <summary>
        /// VoucherSeries, VoucherNo and VoucherSeriesNo are plain auto-properties with no change
        /// notification. Nothing here keeps VoucherSeriesNo in step with the other two.
        /// </summary>
        public string VoucherSeries { get; set; }

        public int VoucherNo { get; set; }

        public string VoucherSeriesNo { get; set; }

        public string  LastVNo
        {
            get
            {
                return this.lastVNo;
            }
            set
            {
                this.lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }
        /// <summary>
        /// Raising "Date" enters its own branch in FirePropertyChanged, which reads the view
        /// model's room-charge lists and so needs _viewModel set. It raises nothing for the text
        /// forms of the date below.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
                FirePropertyChanged("Date");
            }
        }
        public DateTime RefBillDate
        {
            get
            {
                return this.refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }
        public string RefBillNo
        {
            get
            {
                return this.refBillNo;
            }
            set
            {
                this.refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

    
         public string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
                FirePropertyChanged("Remarks");
            }
         }

        /// <summary>
        /// Text forms of Date, computed each time they are read. Because no event is raised for
        /// their names, a bound view only sees the new text if it re-reads after the "Date"
        /// notification. This one and DateAsyyyyMMdd give the same year-month-day text.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Day first: day 5 of month 3 gives 05-03-yyyy.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get
            {
                return this.date.ToString("dd-MM-yyyy");

            }
        }
        /// <summary>
        /// Month first: the same date gives 03-05-yyyy.
        /// </summary>
        public string DateAsMMddyyyy
        {
            get
            {
                return this.date.ToString("MM-dd-yyyy");

            }
        }

        public string DateAsyyyyMMdd
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");

            }
        }

        /// <summary>
        /// Like Branch, a null assigned here is replaced by an empty CommonMstData when a handler
        /// is attached.
        /// </summary>
        public CommonMstData Doctor {
            get
            {
                return this.doctor;
            }
            set
            {
                this.doctor = value;
                FirePropertyChanged("Doctor");
            }
        }
        public CommonMstData ReferenceDoctor
        {
            get
            {
                return this.referenceDoctor;
            }
            set
            {
                this.referenceDoctor = value;
                FirePropertyChanged("ReferenceDoctor");
            }
        }

        /// <summary>
        /// Stored apart from InPatientAdmittedDate. Only its time of day is shown, through
        /// InpatientAdmtTimeAsHHmmss.
        /// </summary>
        public DateTime InPatientAdmittedTime
        {
            get
            {
                return this.inPatientAdmittedTime;
            }
            set
            {
                this.inPatientAdmittedTime = value;
                FirePropertyChanged("InPatientAdmittedTime");
            }
        }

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
        /// A plain notifying flag. Nothing in this class reads it, and it does not affect
        /// CardAccount.
        /// </summary>
        public bool CardChecked
        {
            get
            {
                return cardChecked;
            }
            set
            {
                cardChecked = value;
                FirePropertyChanged("CardChecked");
            }
        }

        public string InPatientNo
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
        /// <summary>
        /// Uses the same day-month-year format as the row check-out dates, so admission and
        /// check-out text line up.
        /// </summary>
        public string InpatientAdmtDateAsddMMyyyy
        {
            get
            {
                return this.InPatientAdmittedDate.ToString("dd-MM-yyyy");

            }
        }

        /// <summary>
        /// 24-hour clock with seconds: 2:05:09 in the afternoon gives 14:05:09. Like the other text
        /// forms, no event is raised for it when InPatientAdmittedTime changes.
        /// </summary>
        public string InpatientAdmtTimeAsHHmmss
        {
            get
            {
                return this.InPatientAdmittedTime.ToString("HH:mm:ss");

            }
        }
    }
}
