/*
 * Holds the header of an other-services request and raises PropertyChanged from each notifying
 * setter through one FirePropertyChanged method. While a listener is attached, that method swaps a
 * null Branch, PriceList, account or insurance value for an empty CommonMstData. On a PriceList
 * change, it also reprices every line in the view model's _servicesbodyDataSource through each
 * line's SetAmountByChangeOfProductOrUnitForServices. Those lines read the date and price list
 * back from _viewModel._headerData, so state is shared through the view model. The view model
 * constructor must be used before PriceList is set on a bound instance.
 */
using System;
using System.Linq;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// Header of an other-services request: patient, accounts, doctors, price list and voucher
    /// details. Changing PriceList reprices every body line.
    /// </summary>
    public class HSPOtherServicesRequestHeaderData : HSPPatientBasicInfoData, INotifyPropertyChanged
    {
        #region Variables
        /// <summary>
        /// Set only by the view model constructor and read only in the PriceList branch of
        /// FirePropertyChanged.
        /// </summary>
        private HSPOtherServicesRequestViewModel _viewModel;
        /// <summary>
        /// Import and ManualVoucher notify listeners but have no branch in FirePropertyChanged, and
        /// nothing here checks their values.
        /// </summary>
        int import = 0;
        int manualVoucher = 0;
        /// <summary>
        /// Date and the other dates default to the moment of construction, time of day included.
        /// Body lines compare rate EffectiveFrom against this full value.
        /// </summary>
        DateTime date = DateTime.Now;
        DateTime refBillDate = DateTime.Now;
        string refBillNo = string.Empty;
        string remarks = string.Empty;
        string registrationId = string.Empty;
        string name = string.Empty;
        string hName = string.Empty;
        string lastVNo = string.Empty;
        string transactedUser = string.Empty;

        /// <summary>
        /// The master fields start as empty instances rather than null, so reads such as
        /// PriceList.Id from body lines work before anything is assigned.
        /// </summary>
        CommonMstData branch = new CommonMstData();
        CommonMstData priceList = new CommonMstData();
        CommonMstData salesAccount = new CommonMstData();
        CommonMstData patientAccount = new CommonMstData();
        /// <summary>
        /// LRDate and LRNo only notify; no other header value or body line depends on them here.
        /// </summary>
        DateTime lRDate = DateTime.Now;
        string lRNo = string.Empty;

        CommonMstData cashAccount = new CommonMstData();
        CommonMstData cardAccount = new CommonMstData();
        CommonMstData insurance = new CommonMstData();
        CommonMstData insuranceAccount = new CommonMstData();
        CommonMstData doctor = new CommonMstData();
        CommonMstData referenceDoctor = new CommonMstData();
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves _viewModel null, which is fine until PriceList is set while a handler is
        /// attached.
        /// </summary>
        public HSPOtherServicesRequestHeaderData()
        {
        }
        /// <summary>
        /// Needed whenever PriceList may change while bound, because repricing goes through the
        /// view model's body list.
        /// </summary>
        public HSPOtherServicesRequestHeaderData(HSPOtherServicesRequestViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        #endregion

        #region Prperties
        /// <summary>
        /// Plain auto-property with no change notification, unlike the properties below.
        /// </summary>
        public string PartyEmail { get; set; }
        /// <summary>
        /// ReferenceDoctor and Doctor have no null-replacement branch, so unlike the account fields
        /// they can hold null after assignment.
        /// </summary>
        public CommonMstData ReferenceDoctor
        {
            get
            {
                return referenceDoctor;
            }
            set
            {
                referenceDoctor = value;
                FirePropertyChanged("ReferenceDoctor");
            }
        }

        public CommonMstData Doctor
        {
            get
            {
                return doctor;
            }
            set
            {
                doctor = value;
                FirePropertyChanged("Doctor");
            }
        }

        public CommonMstData Insurance
        {
            get { return this.insurance; }
            set
            {
                this.insurance = value;
                this.FirePropertyChanged("Insurance");
            }
        }
        public CommonMstData InsuranceAccount
        {
            get { return this.insuranceAccount; }
            set
            {
                this.insuranceAccount = value;
                this.FirePropertyChanged("InsuranceAccount");
            }
        }
        public CommonMstData CardAccount
        {
            get { return this.cardAccount; }
            set
            {
                this.cardAccount = value;
                this.FirePropertyChanged("CardAccount");
            }
        }
        public CommonMstData CashAccount
        {
            get { return this.cashAccount; }
            set
            {
                this.cashAccount = value;
                this.FirePropertyChanged("CashAccount");
            }
        }
        public CommonMstData SalesAccount
        {
            get { return this.salesAccount; }
            set
            {
                this.salesAccount = value;
                this.FirePropertyChanged("SalesAccount");
            }
        }
        public CommonMstData PatientAccount
        {
            get { return this.patientAccount; }
            set
            {
                this.patientAccount = value;
                this.FirePropertyChanged("PatientAccount");
            }
        }
        public DateTime LRDate
        {
            get { return this.lRDate; }
            set
            {
                this.lRDate = value;
                this.FirePropertyChanged("LRDate");
            }
        }
        public string LRNo
        {
            get { return this.lRNo; }
            set
            {
                this.lRNo = value;
                this.FirePropertyChanged("LRNo");
            }
        }
        /// <summary>
        /// There is no equality check, so assigning the same price list again still notifies
        /// listeners and reprices every body line.
        /// </summary>
        public CommonMstData PriceList
        {
            get { return this.priceList; }
            set
            {
                this.priceList = value;
                this.FirePropertyChanged("PriceList");
            }
        }
        public int ManualVoucher
        {
            get { return this.manualVoucher; }
            set
            {
                this.manualVoucher = value;
                this.FirePropertyChanged("ManualVoucher");
            }
        }
        public int Import
        {
            get { return this.import; }
            set
            {
                this.import = value;
                this.FirePropertyChanged("Import");
            }
        }
        /// <summary>
        /// Branch is only normalised when null; changing it does not reprice lines or touch any
        /// other header value.
        /// </summary>
        public CommonMstData Branch
        {
            get { return this.branch; }
            set
            {
                this.branch = value;
                this.FirePropertyChanged("Branch");
            }
        }
        public string TransactedUser
        {
            get { return this.transactedUser; }
            set
            {
                this.transactedUser = value;
                this.FirePropertyChanged("TransactedUser");
            }
        }
        /// <summary>
        /// The voucher series and number properties raise no change notification, so bindings see
        /// only their values at load time.
        /// </summary>
        public string VoucherSeries { get; set; }
        /// <summary>
        /// Nothing in this class keeps VoucherSeries, VoucherNo, VoucherSeriesNo and LastVNo
        /// consistent with each other.
        /// </summary>
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        public string LastVNo
        {
            get { return this.lastVNo; }
            set
            {
                this.lastVNo = value;
                this.FirePropertyChanged("LastVNo");
            }
        }
        public string Name
        {
            get { return this.name; }
            set
            {
                this.name = value;
                this.FirePropertyChanged("Name");
            }
        }
        public string HName
        {
            get { return this.hName; }
            set
            {
                this.hName = value;
                this.FirePropertyChanged("HName");
            }
        }
        public string RegistrationId
        {
            get { return this.registrationId; }
            set
            {
                this.registrationId = value;
                this.FirePropertyChanged("RegistrationId");
            }
        }
        /// <summary>
        /// Changing Date reprices nothing, so lines keep rates picked for the old date until
        /// PriceList or their own Services is set again.
        /// </summary>
        public DateTime Date
        {
            get { return this.date; }
            set
            {
                this.date = value;
                this.FirePropertyChanged("Date");
            }
        }
        public DateTime RefBillDate
        {
            get { return this.refBillDate; }
            set
            {
                this.refBillDate = value;
                this.FirePropertyChanged("RefBillDate");
            }
        }
        public string RefBillNo
        {
            get { return this.refBillNo; }
            set
            {
                this.refBillNo = value;
                this.FirePropertyChanged("RefBillNo");
            }
        }
        public string Remarks
        {
            get { return this.remarks; }
            set
            {
                this.remarks = value;
                this.FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// Same yyyy-MM-dd text as DateAsyyyyMMdd. These read-only formats raise no notification of
        /// their own, so bindings do not refresh when Date changes.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");
            }
        }

        public string DateAsddMMyyyy
        {
            get
            {
                return this.date.ToString("dd-MM-yyyy");
            }
        }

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
        #endregion

        #region INotify Interface Methods
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Side effects run only while something listens. Null account and master values are
        /// replaced with an empty CommonMstData, and that assignment re-enters this method once.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told first, so after a null assignment they see the null value
                    // and then a second notification carrying the empty replacement.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            // The replacement re-enters with a non-null Branch and falls straight
                            // through, so the recursion stops after one level.
                            Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            // This assignment re-enters the method and reprices all lines with the
                            // empty list. The outer call then finds PriceList non-null and
                            // reprices them a second time. With an empty list's id at 0 or below,
                            // each line's Amount and DiscRate become 0.
                            PriceList = new CommonMstData();
                        }
                        // Each line reads the price list from _viewModel._headerData, not from
                        // this instance, and _viewModel must be set at this point.
                        if (PriceList != null && _viewModel._servicesbodyDataSource.Count > 0)
                        {
                            // ToList forces the lazy Select to run so every line is repriced; the
                            // resulting list is not used.
                            var col = _viewModel._servicesbodyDataSource.Select(x =>
                            {
                                // A line changes only when the view model's
                                // SetRateAndMRPByChangeOfProductOrUnit accepts its service. Each
                                // Amount and DiscRate assignment inside it refreshes the footer,
                                // so a list of n lines can trigger up to 2n footer updates.
                                x.SetAmountByChangeOfProductOrUnitForServices();
                                // The line is returned unchanged only to satisfy Select; all of
                                // the work happens in the call above.
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        // The account branches follow the Branch pattern: null becomes an empty
                        // CommonMstData, and nothing else is updated.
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
                        // SalesAccount has no link to the price list or to body lines here, so
                        // changing it does not reprice anything.
                        if (SalesAccount == null)
                        {
                            SalesAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PatientAccount")
                    {
                        // PatientAccount is normalised like the others; nothing here reconciles it
                        // with the patient fields of the base class.
                        if (PatientAccount == null)
                        {
                            PatientAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Insurance")
                    {
                        // Insurance and InsuranceAccount are normalised separately, and neither is
                        // kept in step with the other here.
                        if (Insurance == null)
                        {
                            Insurance = new CommonMstData();
                        }
                    }
                    else if (propertyName == "InsuranceAccount")
                    {
                        if (InsuranceAccount == null)
                        {
                            // As with the other branches, the replacement re-enters once, finds a
                            // non-null value and stops.
                            InsuranceAccount = new CommonMstData();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
