/*
 * Holds one row of a NAPSA and PAYE report as plain settable values: the period (month, year,
 * account), a person's identifiers and names, wage and deduction amounts, a serial number and five
 * free-text formula slots. Each property passes straight through to its backing field with no
 * validation or conversion, so a reader gets back exactly what a caller stored. The setters only
 * store values and raise no change notification.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class NapsaAndPayeReportData : INotifyPropertyChanged
    {
        #region Member Variables
        /// <summary>
        /// Month and year are kept as strings, so no range check applies. Any text, including an
        /// empty one, is accepted and returned as is.
        /// </summary>
        private string month = string.Empty;
        private string year = string.Empty;
        private string accountNo = string.Empty;

        /// <summary>
        /// Identifier and name fields start as string.Empty rather than null, so a row that was
        /// never filled still gives readers empty text instead of a null.
        /// </summary>
        private string ssNo = string.Empty;
        private string nrcNo = string.Empty;
        private string surname = string.Empty;

        private string empName = string.Empty;
        private string otherName = string.Empty;
        private string dob = string.Empty;

        /// <summary>
        /// Money fields start at 0.00m. The literal carries a scale of two, so an untouched amount
        /// formats as 0.00 rather than 0.
        /// </summary>
        private decimal grossWage = 0.00m;
        private decimal employeeShare = 0.00m;

        private string activityIndicator = string.Empty;
        /// <summary>
        /// The serial number stays 0 until a caller assigns one. Nothing here keeps it unique
        /// across rows.
        /// </summary>
        private int sNo = 0;
        private string identityType = string.Empty;
        private string identityNo = string.Empty;
        private string employementType = string.Empty;

        /// <summary>
        /// The two gross figures are stored separately. Nothing here derives one from the other or
        /// from GrossWage, so callers must keep the three consistent themselves.
        /// </summary>
        private decimal grossWithOT = 0.00m;
        private decimal grossWithOutOT = 0.00m;
        private decimal payeAmount = 0.00m;

        /// <summary>
        /// Stored as given. Nothing here subtracts it from PayeAmount, so any netting of credit
        /// against tax happens outside this class.
        /// </summary>
        private decimal taxCredit = 0.00m;

        /// <summary>
        /// Five free-text slots. Each starts empty and holds whatever string is assigned; nothing
        /// here parses or evaluates it.
        /// </summary>
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every field at its initializer, so a new instance is an empty row with zero
        /// amounts and a serial number of 0.
        /// </summary>
        public NapsaAndPayeReportData()
        {

        } 
        #endregion

        #region Properties
        public string Month
        {
            get
            {
                return month;
            }
            set
            {
                month = value;
            }
        }

        public string Year
        {
            get
            {
                return year;
            }
            set
            {
                year = value;
            }
        }

        public string AccountNo
        {
            get
            {
                return accountNo;
            }
            set
            {
                accountNo = value;
            }
        }

        public string SSNo
        {
            get
            {
                return ssNo;
            }
            set
            {
                ssNo = value;
            }
        }

        public string NRCNo
        {
            get
            {
                return nrcNo;
            }
            set
            {
                nrcNo = value;
            }
        }

        public string Surname
        {
            get
            {
                return surname;
            }
            set
            {
                surname = value;
            }
        }

        public string EmpName
        {
            get
            {
                return empName;
            }
            set
            {
                empName = value;
            }
        }

        public string OtherName
        {
            get
            {
                return otherName;
            }
            set
            {
                otherName = value;
            }
        }

        public string DOB
        {
            get
            {
                return dob;
            }
            set
            {
                dob = value;
            }
        }

        /// <summary>
        /// Plain pass-through. Negative or very large amounts are stored unchanged because no check
        /// is made.
        /// </summary>
        public decimal GrossWage
        {
            get
            {
                return grossWage;
            }
            set
            {
                grossWage = value;
            }
        }

        public decimal EmployeeShare
        {
            get
            {
                return employeeShare;
            }
            set
            {
                employeeShare = value;
            }
        }

        public string ActivityIndicator
        {
            get
            {
                return activityIndicator;
            }
            set
            {
                activityIndicator = value;
            }
        }

        public string IdentityType
        {
            get
            {
                return identityType;
            }
            set
            {
                identityType = value;
            }
        }

        public string IdentityNo
        {
            get
            {
                return identityNo;
            }
            set
            {
                identityNo = value;
            }
        }

        public string EmployementType
        {
            get
            {
                return employementType;
            }
            set
            {
                employementType = value;
            }
        }

        public decimal GrossWithOT
        {
            get
            {
                return grossWithOT;
            }
            set
            {
                grossWithOT = value;
            }
        }

        public decimal GrossWithOutOT
        {
            get
            {
                return grossWithOutOT;
            }
            set
            {
                grossWithOutOT = value;
            }
        }

        public decimal PayeAmount
        {
            get
            {
                return payeAmount;
            }
            set
            {
                payeAmount = value;
            }
        }

        public decimal TaxCredit
        {
            get
            {
                return taxCredit;
            }
            set
            {
                taxCredit = value;
            }
        }

        /// <summary>
        /// Unlike the text identifiers, the serial number is an int, so callers cannot store
        /// leading zeros or non-digit characters in it.
        /// </summary>
        public int SNo
        {
            get
            {
                return sNo;
            }
            set
            {
                sNo = value;
            }
        }

        public string Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
            }
        }

        public string Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
            }
        }

        public string Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
            }
        }

        public string Formula4
        {
            get
            {
                return formula4;
            }
            set
            {
                formula4 = value;
            }
        }

        public string Formula5
        {
            get
            {
                return formula5;
            }
            set
            {
                formula5 = value;
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Declared without an initial handler, so it is null until something subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a subscriber exists and the name is non-empty. A null
        /// or empty name is dropped rather than sent as the all-properties signal.
        /// </summary>
        private void FireProperyChanged(string propertyName)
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
