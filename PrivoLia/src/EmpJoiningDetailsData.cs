/*
 * Collects an employee's joining record for a form: personal details, salary and its start date,
 * ESI, PF and LWF registration fields, bank details, and service terms such as probation, notice
 * and confirmation. Every property except TDS stores its value and raises PropertyChanged through
 * FirePropertyChanged. While a handler is attached, FirePropertyChanged also swaps a null
 * Department, Designation or AccountType for a new empty instance. Fields start as empty strings,
 * zeros, new objects or the moment the object was built.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class EmpJoiningDetailsData : INotifyPropertyChanged
    {
        #region PROPERTIES

        /// <summary>
        /// String fields start as string.Empty rather than null, so text bindings show a blank
        /// value until data is loaded.
        /// </summary>
        private string employeeId = string.Empty;
        /// <summary>
        /// Reference-type fields start as new objects rather than null, so bindings to their
        /// members have something to read on first display.
        /// </summary>
        private MstType accountType = new MstType();
        private string remarks = string.Empty;

        /// <summary>
        /// ErrorLabel and ToolTip carry message text for the view; this class only stores and
        /// announces them and runs no validation of its own.
        /// </summary>
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

        /// <summary>
        /// Each DateTime field defaults to DateTime.Now, read in local time when the object is
        /// constructed, so an untouched record shows its creation moment rather than
        /// DateTime.MinValue.
        /// </summary>
        private DateTime salEffectiveFrom = DateTime.Now;
        /// <summary>
        /// Salary and Payment are separate decimals, and neither is derived from the other anywhere
        /// in this class.
        /// </summary>
        private decimal salary = 0;

        /// <summary>
        /// NoneedESI and NoneedPF are stored independently of the ESI and PF fields, and setting
        /// either flag clears or checks nothing else here.
        /// </summary>
        private bool noneedESI = false;
        private string eSIName = string.Empty;
        private string eSINo = string.Empty;
        private DateTime eSIJoiningDate = DateTime.Now;

        private bool noneedPF = false;
        /// <summary>
        /// Identifier strings such as PAN, MICR, IFSC and account numbers are stored exactly as
        /// assigned, with no length or format check in this class.
        /// </summary>
        private string pANNo = string.Empty;
        private CommonMstData designation = new CommonMstData();
        private CommonMstData department = new CommonMstData();
        private string branchDetails = string.Empty;
        private string mICRCode = string.Empty;
        private string accountName = string.Empty;
        private string pinCode = string.Empty;
        private string otherDetails = string.Empty;
        private decimal payment = 0;
        private DateTime dOB = DateTime.Now;
        private string name = string.Empty;
        private string eSIDetails = string.Empty;
        private string periodicity = string.Empty;
        private string category = string.Empty;
        private DateTime lWFJoinDate = DateTime.Now;
        private string familyPFNo = string.Empty;
        private DateTime pFJoinDate = DateTime.Now;
        private string pFNumber = string.Empty;
        /// <summary>
        /// UAN is a long that starts at 0, so an unset number looks the same as a stored zero, and
        /// the numeric type keeps no leading zeros.
        /// </summary>
        private long uAN = 0;
        private string iPNo = string.Empty;
        private string iFSCCode = string.Empty;
        private string bankBranch = string.Empty;
        private string accountNo = string.Empty;
        private string bankName = string.Empty;
        private string noticePeriod = string.Empty;
        private string probationPeriod = string.Empty;
        private string status = string.Empty;
        private DateTime confirmationDate = DateTime.Now;
        private DateTime joinedOn = DateTime.Now;
        private string imagePath = string.Empty;

        private decimal tDS = 0;

        /// <summary>
        /// Unlike every other property here, setting TDS raises no PropertyChanged, so a bound view
        /// picks up a new value only when it next reads the property.
        /// </summary>
        public decimal TDS
        {
            get { return tDS; }
            set { tDS = value; }
        }

        
        public string EmployeeId
        {
            get { return employeeId; }
            set
            {
                employeeId = value;
                FirePropertyChanged("EmployeeId");
            }
        }

        /// <summary>
        /// With a listener attached, a null assigned here is replaced by a new MstType inside
        /// FirePropertyChanged; with no listener the null is stored as given.
        /// </summary>
        public MstType AccountType
        {
            get { return accountType; }
            set
            {
                accountType = value;
                FirePropertyChanged("AccountType");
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

        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }

        public DateTime SalEffectiveFrom
        {
            get { return salEffectiveFrom; }
            set
            {
                salEffectiveFrom = value;
                FirePropertyChanged("SalEffectiveFrom");
            }
        }

        public decimal Salary
        {
            get { return salary; }
            set
            {
                salary = value;
                FirePropertyChanged("Salary");
            }
        }

        public bool NoneedESI
        {
            get { return noneedESI; }
            set
            {
                noneedESI = value;
                FirePropertyChanged("NoneedESI");
            }
        }

        public string ESIName
        {
            get { return eSIName; }
            set
            {
                eSIName = value;
                FirePropertyChanged("ESIName");
            }
        }

        public string ESINo
        {
            get { return eSINo; }
            set
            {
                eSINo = value;
                FirePropertyChanged("ESINo");
            }
        }

        public DateTime ESIJoiningDate
        {
            get { return eSIJoiningDate; }
            set
            {
                eSIJoiningDate = value;
                FirePropertyChanged("ESIJoiningDate");
            }
        }

        public bool NoneedPF
        {
            get { return noneedPF; }
            set
            {
                noneedPF = value;
                FirePropertyChanged("NoneedPF");
            }
        }

        public string PANNo
        {
            get { return pANNo; }
            set
            {
                pANNo = value;
                FirePropertyChanged("PANNo");
            }
        }

        /// <summary>
        /// Designation and Department follow the same null-replacement rule as AccountType, using a
        /// new CommonMstData.
        /// </summary>
        public CommonMstData Designation
        {
            get { return designation; }
            set
            {
                designation = value;
                FirePropertyChanged("Designation");
            }
        }

        public CommonMstData Department
        {
            get { return department; }
            set
            {
                department = value;
                FirePropertyChanged("Department");
            }
        }

        public string BranchDetails
        {
            get { return branchDetails; }
            set
            {
                branchDetails = value;
                FirePropertyChanged("BranchDetails");
            }
        }

        public string MICRCode
        {
            get { return mICRCode; }
            set
            {
                mICRCode = value;
                FirePropertyChanged("MICRCode");
            }
        }

        public string AccountName
        {
            get { return accountName; }
            set
            {
                accountName = value;
                FirePropertyChanged("AccountName");
            }
        }

        public string PinCode
        {
            get { return pinCode; }
            set
            {
                pinCode = value;
                FirePropertyChanged("PinCode");
            }
        }

        public string OtherDetails
        {
            get { return otherDetails; }
            set
            {
                otherDetails = value;
                FirePropertyChanged("OtherDetails");
            }
        }

        public decimal Payment
        {
            get { return payment; }
            set
            {
                payment = value;
                FirePropertyChanged("Payment");
            }
        }

        public DateTime DOB
        {
            get { return dOB; }
            set
            {
                dOB = value;
                FirePropertyChanged("DOB");
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }

        public string ESIDetails
        {
            get { return eSIDetails; }
            set
            {
                eSIDetails = value;
                FirePropertyChanged("ESIDetails");
            }
        }

        public string Periodicity
        {
            get { return periodicity; }
            set
            {
                periodicity = value;
                FirePropertyChanged("Periodicity");
            }
        }

        public string Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }

        public DateTime LWFJoinDate
        {
            get { return lWFJoinDate; }
            set
            {
                lWFJoinDate = value;
                FirePropertyChanged("LWFJoinDate");
            }
        }

        public string FamilyPFNo
        {
            get { return familyPFNo; }
            set
            {
                familyPFNo = value;
                FirePropertyChanged("FamilyPFNo");
            }
        }

        public DateTime PFJoinDate
        {
            get { return pFJoinDate; }
            set
            {
                pFJoinDate = value;
                FirePropertyChanged("PFJoinDate");
            }
        }

        public string PFNumber
        {
            get { return pFNumber; }
            set
            {
                pFNumber = value;
                FirePropertyChanged("PFNumber");
            }
        }

        /// <summary>
        /// Every UAN assignment is announced, including one that does not change the value.
        /// </summary>
        public long UAN
        {
            get { return uAN; }
            set
            {
                uAN = value;
                FirePropertyChanged("UAN");
            }
        }

        public string IPNo
        {
            get { return iPNo; }
            set
            {
                iPNo = value;
                FirePropertyChanged("IPNo");
            }
        }

        public string IFSCCode
        {
            get { return iFSCCode; }
            set
            {
                iFSCCode = value;
                FirePropertyChanged("IFSCCode");
            }
        }

        public string BankBranch
        {
            get { return bankBranch; }
            set
            {
                bankBranch = value;
                FirePropertyChanged("BankBranch");
            }
        }

        public string AccountNo
        {
            get { return accountNo; }
            set
            {
                accountNo = value;
                FirePropertyChanged("AccountNo");
            }
        }

        public string BankName
        {
            get { return bankName; }
            set
            {
                bankName = value;
                FirePropertyChanged("BankName");
            }
        }

        public string NoticePeriod
        {
            get { return noticePeriod; }
            set
            {
                noticePeriod = value;
                FirePropertyChanged("NoticePeriod");
            }
        }

        public string ProbationPeriod
        {
            get { return probationPeriod; }
            set
            {
                probationPeriod = value;
                FirePropertyChanged("ProbationPeriod");
            }
        }

        public string Status
        {
            get { return status; }
            set
            {
                status = value;
                FirePropertyChanged("Status");
            }
        }

        public DateTime ConfirmationDate
        {
            get { return confirmationDate; }
            set
            {
                confirmationDate = value;
                FirePropertyChanged("ConfirmationDate");
            }
        }

        public DateTime JoinedOn
        {
            get { return joinedOn; }
            set
            {
                joinedOn = value;
                FirePropertyChanged("JoinedOn");
            }
        }

        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }

        #endregion PROPERTIES

        #region ProertyChange

        /// <summary>
        /// The null replacement in FirePropertyChanged sits inside the handler check, so it only
        /// takes effect once something has subscribed to this event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies first and then checks the three reference properties for null. A replacement
        /// re-enters this method through the setter, so listeners get the null value and then the
        /// new instance. The recursion ends on the second pass because the value is no longer null.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Only one branch runs per call, chosen by name, so setting Department never
                    // touches Designation or AccountType.
                    if (propertyName == "Department")
                    {
                        if (Department == null)
                            Department = new CommonMstData();
                    }
                    else if (propertyName == "Designation")
                    {
                        if (Designation == null)
                            Designation = new CommonMstData();
                    }
                    else if (propertyName == "UAN")
                    {
                        if (UAN == 12)
                        {
                        }
                    }
                    else if (propertyName == "AccountType")
                    {
                        if (AccountType == null)
                            AccountType = new MstType();
                    }
                }
            }
        }

        #endregion
    }
}
