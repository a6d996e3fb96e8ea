/*
 * Holds the header of an operations booking for data binding: patient, doctor, visit and operation
 * dates, accounts, price list and voucher fields, most of which raise change notifications. Each
 * date also has read-only string forms in fixed yyyy-MM-dd, dd-MM-yyyy and MM-dd-yyyy layouts.
 * FirePropertyChanged swaps null CommonMstData values for empty ones. When the header was built
 * with the view model, it also reaches into that view model: a PriceList change reprices each body
 * line, and a Doctor change resets the footer total from the doctor's address record. As with the
 * body lines, these follow-up steps run only while PropertyChanged has a subscriber.
 */
using TalleTor.DataModel;
using System;
using System.ComponentModel;
using System.Linq;
using TalleTor.Constants;
using System.Data;
using PrivoLia.HospitalManagementModel;
namespace PrivoLia
{
    /// <summary>
    /// The view model passed to the constructor is the only link to the body lines and the footer.
    /// With the parameterless constructor, PriceList and Doctor changes affect this object alone.
    /// </summary>
    public class HSPOperationsBookingsHeaderData : HSPPatientBasicInfoData, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by the one-argument constructor, and every use below checks it for null first.
        /// </summary>
        HSPOperationsBookingsViewModel _viewModel;

        /// <summary>
        /// Plain auto-property, so assigning it raises no change notification.
        /// </summary>
        public string PartyEmail { get; set; }


        CommonMstData referenceDoctor = new CommonMstData();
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

        /// <summary>
        /// VisitDateAsString and VisitDateAsyyyyMMdd return the same text. Like every string form
        /// in this class, they are computed on each read and raise no notification of their own, so
        /// a binding to them is not refreshed when VisitDate changes.
        /// </summary>
        public string VisitDateAsString
        {
            get { return visitDate.ToString("yyyy-MM-dd"); }
        }
        public string VisitDateAsyyyyMMdd
        {
            get { return visitDate.ToString("yyyy-MM-dd"); }
        }
        public string VisitDateAsddMMyyyy
        {
            get { return visitDate.ToString("dd-MM-yyyy"); }
        }
        public string VisitDateAsMMddyyyy
        {
            get { return visitDate.ToString("MM-dd-yyyy"); }
        }


        /// <summary>
        /// Starts at LoginUserSession._defaultDate, while the other dates in this class start at
        /// DateTime.Now.
        /// </summary>
        DateTime nextVisitDate = LoginUserSession._defaultDate;
        public DateTime NextVisitDate
        {
            get
            {
                return nextVisitDate;
            }
            set
            {
                nextVisitDate = value;
                FirePropertyChanged("NextVisitDate");
            }
        }

        /// <summary>
        /// NextVisitDateAsString and NextVisitDateAsyyyyMMdd give the same text.
        /// </summary>
        public string NextVisitDateAsString
        {
            get { return nextVisitDate.ToString("yyyy-MM-dd"); }
        }
        public string NextVisitDateAsyyyyMMdd
        {
            get { return nextVisitDate.ToString("yyyy-MM-dd"); }
        }
        public string NextVisitDateAsddMMyyyy
        {
            get { return nextVisitDate.ToString("dd-MM-yyyy"); }
        }
        public string NextVisitDateAsMMddyyyy
        {
            get { return nextVisitDate.ToString("MM-dd-yyyy"); }
        }

        CommonMstData insurance = new CommonMstData();
        public CommonMstData Insurance
        {
            get
            {
                return insurance;
            }
            set
            {
                insurance = value;
                FirePropertyChanged("Insurance");
            }
        }

        CommonMstData insuranceAccount = new CommonMstData();
        public CommonMstData InsuranceAccount
        {
            get
            {
                return insuranceAccount;
            }
            set
            {
                insuranceAccount = value;
                FirePropertyChanged("InsuranceAccount");
            }
        }

        int select = 0;
        public int Select
        {
            get
            {
                return select;
            }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }


        /// <summary>
        /// Patients holds a CommonMstData item and Patient holds a plain string; setting one does
        /// not change the other.
        /// </summary>
        CommonMstData patients = new CommonMstData();
        public CommonMstData Patients
        {
            get
            {
                return patients;
            }
            set
            {
                patients = value;
                FirePropertyChanged("Patients");
            }
        }

        long absPatientTransId = 0;

        public long AbsPatientTransId
        {
            get
            {
                return absPatientTransId;
            }
            set
            {
                absPatientTransId = value;
                FirePropertyChanged("AbsPatientTransId");
            }
        }

        string doctorsVisitVoucherNo = string.Empty;

        public string DoctorsVisitVoucherNo
        {
            get
            {
                return doctorsVisitVoucherNo;
            }
            set
            {
                doctorsVisitVoucherNo = value;
                FirePropertyChanged("DoctorsVisitVoucherNo");
            }
        }

        /// <summary>
        /// Starts at 0, unlike the body line's Qty of 1, and no other member of this class uses it.
        /// </summary>
        decimal qty = 0;

        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        long pendingId = 0;

        public long PendingId
        {
            get
            {
                return pendingId;
            }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        int pendingTypeId = 0;

        public int PendingTypeId
        {
            get
            {
                return pendingTypeId;
            }
            set
            {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
            }
        }

        string patient = string.Empty;
        public string Patient
        {
            get
            {
                return patient;
            }
            set
            {
                patient = value;
                FirePropertyChanged("Patient");
            }
        }

        int doctorWiseAppointments = 0;
        public int DoctorWiseAppointments
        {
            get
            {
                return doctorWiseAppointments;
            }
            set
            {
                doctorWiseAppointments = value;
                FirePropertyChanged("DoctorWiseAppointments");
            }
        }

        /// <summary>
        /// VisitDate, OperationDate, LRDate, Date and RefBillDate each capture DateTime.Now,
        /// including the time of day, when the header object is constructed.
        /// </summary>
        DateTime visitDate = DateTime.Now;
        public DateTime VisitDate
        {
            get
            {
                return visitDate;
            }
            set
            {
                visitDate = value;
                FirePropertyChanged("VisitDate");
            }
        }

        string visitTime = string.Empty;
        public string VisitTime
        {
            get
            {
                return visitTime;
            }
            set
            {
                visitTime = value;
                FirePropertyChanged("VisitTime");
            }
        }

        string followUp = string.Empty;
        public string FollowUp
        {
            get
            {
                return followUp;
            }
            set
            {
                followUp = value;
                FirePropertyChanged("FollowUp");
            }
        }

        string instructions = string.Empty;
        public string Instructions
        {
            get
            {
                return instructions;
            }
            set
            {
                instructions = value;
                FirePropertyChanged("Instructions");
            }
        }

        CommonMstData doctor = new CommonMstData();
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

        DateTime operationDate = DateTime.Now;
        public DateTime OperationDate
        {
            get
            {
                return operationDate;
            }
            set
            {
                operationDate = value;
                FirePropertyChanged("OperationDate");
            }
        }

        /// <summary>
        /// OperationDateAsString and OperationDateAsyyyyMMdd give the same text, formatted afresh
        /// from the field on each read.
        /// </summary>
        public string OperationDateAsString
        {
            get { return operationDate.ToString("yyyy-MM-dd"); }
        }
        public string OperationDateAsyyyyMMdd
        {
            get { return operationDate.ToString("yyyy-MM-dd"); }
        }
        public string OperationDateAsddMMyyyy
        {
            get { return operationDate.ToString("dd-MM-yyyy"); }
        }
        public string OperationDateAsMMddyyyy
        {
            get { return operationDate.ToString("MM-dd-yyyy"); }
        }

        string operationTime = string.Empty;
        public string OperationTime
        {
            get
            {
                return operationTime;
            }
            set
            {
                operationTime = value;
                FirePropertyChanged("OperationTime");
            }
        }

        CommonMstData cardAccount = new CommonMstData();
        public CommonMstData CardAccount
        {
            get
            {
                return cardAccount;
            }
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }

        CommonMstData cashAccount = new CommonMstData();
        public CommonMstData CashAccount
        {
            get
            {
                return cashAccount;
            }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }

        CommonMstData salesAccount = new CommonMstData();
        public CommonMstData SalesAccount
        {
            get
            {
                return salesAccount;
            }
            set
            {
                salesAccount = value;
                FirePropertyChanged("SalesAccount");
            }
        }

        CommonMstData patientAccount = new CommonMstData();
        public CommonMstData PatientAccount
        {
            get
            {
                return patientAccount;
            }
            set
            {
                patientAccount = value;
                FirePropertyChanged("PatientAccount");
            }
        }

        DateTime lRDate = DateTime.Now;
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

        string lRNo = string.Empty;
        public string LRNo
        {
            get
            {
                return lRNo;
            }
            set
            {
                lRNo = value;
                FirePropertyChanged("LRNo");
            }
        }

        /// <summary>
        /// Assigning a price list, even the same one again, reprices the body lines through the
        /// PriceList branch of FirePropertyChanged.
        /// </summary>
        CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList
        {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }

        int manualVoucher = 0;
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

        int import = 0;
        public int Import
        {
            get
            {
                return import;
            }
            set
            {
                import = value;
                FirePropertyChanged("Import");
            }
        }

        CommonMstData branch = new CommonMstData();
        public CommonMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        string transactedUser = string.Empty;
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

        //voucher series
        public string VoucherSeries { get; set; }

        //voucher no
        public int VoucherNo { get; set; }

        /// <summary>
        /// VoucherSeries, VoucherNo and VoucherSeriesNo are auto-properties, so assigning them
        /// raises no change notification and bound views are not refreshed.
        /// </summary>
        public string VoucherSeriesNo { get; set; }

        string lastVNo = string.Empty;

        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        string mobileNo = string.Empty;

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

        string name = string.Empty;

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

        string hName = string.Empty;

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

        string registrationId = string.Empty;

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
        /// Has no follow-up branch in FirePropertyChanged, so assigning it only raises the
        /// notification and does not reprice body lines.
        /// </summary>
        DateTime date = DateTime.Now;
        public DateTime Date
        {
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

        DateTime refBillDate = DateTime.Now;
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

        string refBillNo = string.Empty;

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

        string remarks = string.Empty;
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
        /// DateAsString and DateAsyyyyMMdd use the same layout, and each read formats the date
        /// field afresh.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }
        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }
        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Leaves _viewModel null, so the PriceList and Doctor branches below skip every view-model
        /// step.
        /// </summary>
        public HSPOperationsBookingsHeaderData()
        { }

        /// <summary>
        /// Keeps the view model so that PriceList and Doctor changes can reach its body lines and
        /// its footer.
        /// </summary>
        public HSPOperationsBookingsHeaderData(HSPOperationsBookingsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged and then runs the follow-up for that property. With no
        /// subscriber, or with a null or empty name, it returns at once, so the null replacement
        /// and the view-model updates below do not happen. Assignments inside a branch go back
        /// through the setter and re-enter this method. For a CommonMstData property set to null,
        /// the inner call sees the new empty item, and the outer call then finishes its branch.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!(string.IsNullOrEmpty(propertyName)))
                {
                    // Subscribers are notified before the follow-up runs, so a handler sees the
                    // new value but not yet the repriced lines or footer total that the branch
                    // then produces.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Branch, CashAccount, CardAccount, SalesAccount, PatientAccount, Insurance,
                    // InsuranceAccount and ReferenceDoctor get only this null-to-empty
                    // replacement, so their Id can be read without a null check once the header is
                    // bound.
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

                        // This holds after the swap above, so every PriceList assignment reprices
                        // the lines of a header made with the view model.
                        if (PriceList != null)
                        {
                            // With no list, or an empty one, there is nothing to reprice. Each
                            // line decides for itself, through its own
                            // SetAmountByChangeOfProductOrUnitForServices, whether its view model
                            // allows the rate lookup.
                            if (_viewModel != null && _viewModel._operationsbodyDataSource != null)
                            {
                                if (_viewModel._operationsbodyDataSource.Count > 0)
                                {
                                    // Select is lazy, so ToList is what makes the call run for
                                    // each line, and the returned list is discarded. A repriced
                                    // line raises its own Amount and DiscRate changes, which
                                    // refresh the footer from that line when the line is bound and
                                    // has a view model.
                                    _viewModel._operationsbodyDataSource.Select(x =>
                                    {
                                        x.SetAmountByChangeOfProductOrUnitForServices();
                                        return x;
                                    }).ToList();
                                }
                            }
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
                    else if (propertyName == "Doctor")
                    {
                        // Clearing the doctor zeroes the footer total first. The empty replacement
                        // then re-enters this handler and looks up the address for its Id. Only a
                        // header made with the view model has a footer to set.
                        if (Doctor == null)
                        {
                            if (_viewModel != null)
                                _viewModel._operationsfooterData.TotalAmount = 0;
                            Doctor = new CommonMstData();
                        }

                        if (Doctor != null && _viewModel != null)
                        {
                            // If there is no address record or AltEmail is empty, the footer
                            // total stays at 0 rather than keeping the previous doctor's amount.
                            _viewModel._operationsfooterData.TotalAmount = 0;
                            // A fresh helper reads the address record stored for the doctor's Id.
                            // After a null Doctor, this is the Id of the empty replacement.
                            var ad = new PrivoLia.MasterPropertiesHelper().GetMstAddressDataByGivenId(Doctor.Id);
                            if (ad != null)
                            {
                                // AltEmail is read as an amount here. Text of 250.50 sets the
                                // footer total to 250.50 under the current culture's number
                                // format, while text that does not parse leaves the total at 0.
                                if (!string.IsNullOrEmpty(ad.AltEmail))
                                {
                                    decimal amount = 0;
                                    // TryParse also writes 0 to amount on failure, so the else
                                    // branch only restates the zero already in place.
                                    if (decimal.TryParse(ad.AltEmail, out amount))
                                    {
                                        _viewModel._operationsfooterData.TotalAmount = amount;
                                    }
                                    else
                                    {
                                        _viewModel._operationsfooterData.TotalAmount = 0;
                                    }
                                }
                            }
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
    }
}
