/*
 * Holds one employee's labour-card and contract details as bindable state. Each settable property
 * stores its value in a private field and then calls FirePropertyChanged with its own name, which
 * raises PropertyChanged only when something is subscribed. Four read-only string properties
 * format the four dates as year-month-day text on every read, from the same fields the date
 * setters write. Strings start empty, the designation starts as a fresh CommonMstData, and every
 * date starts at the moment the instance is constructed.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class EmployeeLabourCardInfoData : INotifyPropertyChanged
    {
        #region Private Member variables for the public properties

        /// <summary>
        /// Every string starts empty rather than null, but the setters accept null, so a reader can
        /// still get null after an assignment.
        /// </summary>
        private string labourCardNo = string.Empty;
        private string nationality = string.Empty;
        private string issuedBy = string.Empty;
        private string comments = string.Empty;
        private string contractType = string.Empty;
        private string description = string.Empty;

        private CommonMstData joiningDesignation = new CommonMstData();
        /// <summary>
        /// DateTime.Now is read separately for each field when the object is created, so the four
        /// dates hold local creation time until set and are not guaranteed to be equal to the tick.
        /// </summary>
        private DateTime issueDate = DateTime.Now;
        private DateTime expiryDate = DateTime.Now;
        private DateTime dateOfContract = DateTime.Now;
        private DateTime contractExpiryDate = DateTime.Now;

        #endregion Private Member variables for the public properties

        #region Public Property Definition

        public DateTime ExpiryDate
        {
            get
            {
                return expiryDate;
            }
            set
            {
                // No comparison with the old value is made, so assigning the same date again still
                // raises the notification.
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }
        /// <summary>
        /// The format gives a four-digit year and a zero-padded two-digit month and day. No
        /// notification is raised under this name, so a bound listener must re-read it after the
        /// ExpiryDate notification.
        /// </summary>
        public string ExpiryDateAsyyyyMMdd
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }
        public DateTime DateOfContract
        {
            get
            {
                return dateOfContract;
            }
            set
            {
                dateOfContract = value;
                FirePropertyChanged("DateOfContract");
            }
        }

        /// <summary>
        /// Same formatting and same lack of its own notification as ExpiryDateAsyyyyMMdd, read from
        /// dateOfContract.
        /// </summary>
        public string DateOfContractAsyyyyMMdd
        {
            get
            {
                return dateOfContract.ToString("yyyy-MM-dd");
            }
        }

        public DateTime ContractExpiryDate
        {
            get
            {
                return contractExpiryDate;
            }
            set
            {
                contractExpiryDate = value;
                FirePropertyChanged("ContractExpiryDate");
            }
        }
        /// <summary>
        /// Derived from contractExpiryDate; refresh it after a ContractExpiryDate notification.
        /// </summary>
        public string ContractExpiryDateAsyyyyMMdd
        {
            get
            {
                return contractExpiryDate.ToString("yyyy-MM-dd");
            }
        }

        public DateTime IssueDate
        {
            get
            {
                return issueDate;
            }
            set
            {
                issueDate = value;
                FirePropertyChanged("IssueDate");
            }
        }

        /// <summary>
        /// Derived from issueDate; refresh it after an IssueDate notification.
        /// </summary>
        public string IssueDateAsyyyyMMdd
        {
            get
            {
                return issueDate.ToString("yyyy-MM-dd");
            }
        }

        public CommonMstData JoiningDesignation
        {
            get
            {
                return joiningDesignation;
            }
            set
            {
                // Stored as given, so null replaces the default instance and nothing here restores
                // it.
                joiningDesignation = value;
                FirePropertyChanged("JoiningDesignation");
            }
        }

        public string LabourCardNo
        {
            get
            {
                return labourCardNo;
            }
            set
            {
                labourCardNo = value;
                FirePropertyChanged("LabourCardNo");
            }
        }
        public string Nationality
        {
            get
            {
                return nationality;
            }
            set
            {
                nationality = value;
                FirePropertyChanged("Nationality");
            }
        }

        public string IssuedBy
        {
            get
            {
                return issuedBy;
            }
            set
            {
                issuedBy = value;
                FirePropertyChanged("IssuedBy");
            }
        }

        public string ContractType
        {
            get
            {
                return contractType;
            }
            set
            {
                contractType = value;
                FirePropertyChanged("ContractType");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }

        public string Comments
        {
            get
            {
                return comments;
            }
            set
            {
                comments = value;
                FirePropertyChanged("Comments");
            }
        }

        #endregion Public Property Definition

        #region ctor

        /// <summary>
        /// Does nothing; all defaults come from the field initializers, which run before this body.
        /// </summary>
        public EmployeeLabourCardInfoData()
        {
        }

        #endregion ctor

        #region PropertyChange

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Skips silently when no handler is attached or the name is null or empty. Setters pass
        /// literal names, so renaming a property without updating its string leaves listeners that
        /// match by name without notice of its changes.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

        }

        #endregion
    }
}
