/*
 * Holds the header of a discharge summary: dates, branch, doctor and reference doctor, reference
 * bill details, clinical and advice text, voucher fields, amount and pending ids, on top of the
 * inherited patient basic info. Most setters store the value and call the private
 * FirePropertyChanged, which raises PropertyChanged. For Branch, Doctor and ReferenceDoctor, it
 * also swaps a null value for a new CommonMstData. The voucher series and number properties are
 * auto-properties that raise nothing. The DateAs properties format the Date field into strings on
 * every read.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
   public class HSPDischargeSummaryHeaderData : HospitalManagementModel.HSPPatientBasicInfoData, INotifyPropertyChanged
    {
        #region Variables
        /// <summary>
        /// Each date field is set from the local clock when the object is built. Because they are
        /// read one after another, the three values can differ by a few ticks.
        /// </summary>
        DateTime date = System.DateTime.Now;
        DateTime admittedDate = System.DateTime.Now;
        /// <summary>
        /// Branch, Doctor and ReferenceDoctor start as empty CommonMstData objects, so bindings to
        /// their members work before any selection is made.
        /// </summary>
        CommonMstData branch = new CommonMstData();
        CommonMstData doctor = new CommonMstData();
        DateTime refBillDate = System.DateTime.Now;
        string refBillNo = string.Empty;
        string clinicalDetails = string.Empty;

        string dischargeStatus = string.Empty;
        string dischargeAdvice = string.Empty;

        string diet = string.Empty;
        string followUpAdvice = string.Empty;
        string instructions = string.Empty;
        string remarks = string.Empty;
        string lastVNo = string.Empty;
        /// <summary>
        /// Import and ManualVoucher are plain ints starting at 0; this class gives them no meaning
        /// beyond storing and notifying.
        /// </summary>
        int import = 0;
        string transactedUser = string.Empty;
        int manualVoucher = 0;
        decimal amount = decimal.Zero;
        CommonMstData referenceDoctor = new CommonMstData();

        /// <summary>
        /// Both pending ids start at 0 and are only changed by callers through their setters.
        /// </summary>
        long pendingId = 0;
        long finalPendingId = 0;
        #endregion Variables

        #region Constructor

        public HSPDischargeSummaryHeaderData()
        {
        }

        #endregion Constructor

        #region PropertyAccessors

        public long FinalPendingId
        {
            get { return finalPendingId; }
            set
            {
                finalPendingId = value;
                FirePropertyChanged("FinalPendingId");
            }
        }

        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        public CommonMstData ReferenceDoctor
        {
            get { return referenceDoctor; }
            set
            {
                // Stored before the notification; a null here is replaced only when a handler is
                // attached (see FirePropertyChanged).
                referenceDoctor = value;
                FirePropertyChanged("ReferenceDoctor");
            }
        }

        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }
      
        public DateTime Date
        {
            get { return date; }
            set
            {
                // Only "Date" is raised here, so bindings to the DateAs string properties get no
                // change notice of their own when Date changes.
                date = value;
                FirePropertyChanged("Date");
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

        public CommonMstData Doctor
        {
            get { return doctor; }
            set
            {
                doctor = value;
                FirePropertyChanged("Doctor");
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

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        public string ClinicalDetails
        {
            get { return clinicalDetails; }
            set
            {
                clinicalDetails = value;
                FirePropertyChanged("ClinicalDetails");
            }
        }

        public string DischargeStatus
        {
            get { return dischargeStatus; }
            set
            {
                dischargeStatus = value;
                FirePropertyChanged("DischargeStatus");
            }
        }

        public string DischargeAdvice
        {
            get { return dischargeAdvice; }
            set
            {
                dischargeAdvice = value;
                FirePropertyChanged("DischargeAdvice");
            }
        }

        public string Diet
        {
            get { return diet; }
            set
            {
                diet = value;
                FirePropertyChanged("Diet");
            }
        }

        public string FollowUpAdvice
        {
            get { return followUpAdvice; }
            set
            {
                followUpAdvice = value;
                FirePropertyChanged("FollowUpAdvice");
            }
        }

        public string Instructions
        {
            get { return instructions; }
            set
            {
                instructions = value;
                FirePropertyChanged("Instructions");
            }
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

        /// <summary>
        /// VoucherSeries, VoucherNo and VoucherSeriesNo are auto-properties without notification,
        /// so bound views do not refresh when code changes them.
        /// </summary>
        public string VoucherSeries
        {
            get;
            set;
        }

        public int VoucherNo
        {
            get;
            set;
        }

        public string VoucherSeriesNo
        {
            get;
            set;
        }

        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public int Import
        {
            get { return import; }
            set
            {
                import = value;
                FirePropertyChanged("Import");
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
       
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }
       
        public DateTime AdmittedDate
        {
            get { return admittedDate; }
            set
            {
                admittedDate = value;
                FirePropertyChanged("AdmittedDate");
            }
        }

        public string DateAsString
        {
            // Reads the field on each call, so the result always follows the current Date; year
            // first, e.g. a four-digit year, then "-07-05" for the fifth day of the seventh month.
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsddMMyyyy
        {
            // Day first: the fifth day of the seventh month gives "05-07-" followed by the
            // four-digit year.
            get { return date.ToString("dd-MM-yyyy"); }
        }

        public string DateAsMMddyyyy
        {
            // Month first: the same day gives "07-05-" followed by the four-digit year.
            get { return date.ToString("MM-dd-yyyy"); }
        }

        public string DateAsyyyyMMdd
        {
            // Uses the same pattern as DateAsString, so the two properties always return identical
            // text.
            get { return date.ToString("yyyy-MM-dd"); }
        }
        #endregion PropertyaAcessors

        #region INotifyPropertyChanged Members

        /// <summary>
        /// function used to fire the property changed event to the handler        
        /// </summary>
        /// <param name="propertyName">string: parameter with the property name to be fired</param>
        private void FirePropertyChanged(string propertyName)
        {
            // With no handler attached nothing happens, including the null replacement for the
            // three CommonMstData properties below.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Handlers are notified before any null replacement, so they may read a null
                    // Branch, Doctor or ReferenceDoctor during this first notification.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Only one branch of this chain can match a given name. Each replacement goes
                    // through its setter, which calls back into this method once more; that pass
                    // finds a non-null value and stops.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            // For example, Branch = null with a subscriber raises "Branch" with
                            // null, then this line sets a new CommonMstData and "Branch" is raised
                            // a second time.
                            Branch = new CommonMstData();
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
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
