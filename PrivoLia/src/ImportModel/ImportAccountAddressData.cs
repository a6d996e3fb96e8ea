/*
 * Holds one imported account address record for data binding. Each property setter stores its
 * string and raises PropertyChanged with the property's name. Setting Account also runs a check
 * that fills ErrorLabel and ToolTip, which raise their own notifications, so a bound view can flag
 * an empty account as soon as it is assigned. Every field starts as an empty string rather than
 * null, and Account is the only value that is checked.
 */
using System.ComponentModel;

using TalleTor.Constants;
using RalbeFen.Jewellery;

namespace PrivoLia.ImportModel
{
    /// <summary>
    /// INotifyPropertyChanged is implemented by hand. Every setter notifies even when the new value
    /// equals the old one, so assigning the same value again still reaches listeners.
    /// </summary>
    public class ImportAccountAddressData : INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// Starts empty, but the check in IsValid runs only from the Account setter. A new instance
        /// therefore shows no error marker until Account is assigned.
        /// </summary>
        private string account = string.Empty;
        
        /// <summary>
        /// errorLabel holds the marker text and toolTip the message. In this class only IsValid
        /// writes them, and it resets both to empty strings when an account is present.
        /// </summary>
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private string city = string.Empty;
        private string state = string.Empty;
        private string country = string.Empty;
        private string pin = string.Empty;
        private string mobileNo = string.Empty;
        private string altMobileNo = string.Empty;
        private string officeNo = string.Empty;
        private string residenceNo = string.Empty;
        private string contactPerson = string.Empty;
        private string email = string.Empty;
        private string altEmail = string.Empty;
       
        #endregion
        #region Public Properties
        /// <summary>
        /// The setter is public, so outside code can also overwrite the marker. The next Account
        /// assignment replaces it again.
        /// </summary>
        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        public string Account
        {
            get
            {
                return account;
            }
            set
            {
                account = value;
                // Order matters here. Listeners see the Account change first, then the ErrorLabel
                // and ToolTip changes from IsValid. A null or empty value produces the marker.
                // Whitespace such as a single space counts as present, because IsValid tests with
                // IsNullOrEmpty.
                FirePropertyChanged("Account"); IsValid(account);
            }
        }
        /// <summary>
        /// Address, city, PIN, phone and email values are stored exactly as given, with no trimming
        /// and no format check.
        /// </summary>
        public string Address1
        {
            get
            {
                return address1;
            }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }
        public string Address2
        {
            get
            {
                return address2;
            }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }
        public string Address3
        {
            get
            {
                return address3;
            }
            set
            {
                address3 = value;
                FirePropertyChanged("Address3");
            }
        }
        public string City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
                FirePropertyChanged("City");
            }
        }
        public string State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
                FirePropertyChanged("State");
            }
        }
        public string Country
        {
            get
            {
                return country;
            }
            set
            {
                country = value;
                FirePropertyChanged("Country");
            }
        }
        public string PIN
        {
            get
            {
                return pin;
            }
            set
            {
                pin = value;
                FirePropertyChanged("PIN");
            }
        }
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
        public string AltMobileNo
        {
            get
            {
                return altMobileNo;
            }
            set
            {
                altMobileNo = value;
                FirePropertyChanged("AltMobileNo");
            }
        }
        public string OfficeNo
        {
            get
            {
                return officeNo;
            }
            set
            {
                officeNo = value;
                FirePropertyChanged("OfficeNo");
            }
        }
        public string ResidenceNo
        {
            get
            {
                return residenceNo;
            }
            set
            {
                residenceNo = value;
                FirePropertyChanged("ResidenceNo");
            }
        }
        public string ContactPerson
        {
            get
            {
                return contactPerson;
            }
            set
            {
                contactPerson = value;
                FirePropertyChanged("ContactPerson");
            }
        }
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }
        public string AltEmail
        {
            get
            {
                return altEmail;
            }
            set
            {
                altEmail = value;
                FirePropertyChanged("AltEmail");
            }
        }

        #endregion

        #region Notify Property Changed
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached and the name is
        /// non-empty. The handler receives this instance as the sender.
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

        #region Validation

        /// <summary>
        /// Despite its name it returns nothing. It receives the account value, not a field name,
        /// and reports only through ErrorLabel and ToolTip. For example, "" gives "*" plus the
        /// empty-account message, and "A100" clears both to empty strings.
        /// </summary>
        private void IsValid(string fieldname)
        {
            if (string.IsNullOrEmpty(fieldname))
            {
                ErrorLabel = "*";
                ToolTip = "Account Should not be Empty";
            }
            else
            {
                ErrorLabel = "";
                ToolTip = "";
            }
        }



        #endregion

        #region Constructor

        /// <summary>
        /// No setup is needed because every field has an initializer.
        /// </summary>
        public ImportAccountAddressData()
        {
        }

        
        #endregion

    }
}
