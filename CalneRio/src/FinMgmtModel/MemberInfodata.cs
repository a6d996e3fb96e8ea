/*
 * Holds one member's personal details, contact details and two sets of address fields for binding,
 * along with display text in ErrorLabel and ToolTip. Every setter stores its value and then raises
 * PropertyChanged under the property's own name through FirePropertyChanged, with no validation or
 * conversion. The plain address fields and the Per-prefixed ones are separate fields, and no code
 * here copies one set into the other. Gender starts as a new CommonMstData while BaseData starts
 * null.
 */
using System.ComponentModel;
using TalleTor.Constants;
namespace CalneRio.FinMgmtModel
{
    public class MemberInfodata : INotifyPropertyChanged
    {
        /// <summary>
        /// Text fields start as empty strings rather than null, so a new instance can be shown or
        /// concatenated before anything is loaded.
        /// </summary>
        private string masterName = string.Empty;
        /// <summary>
        /// PIN is kept as text, so leading zeros are kept as entered.
        /// </summary>
        private string pin = string.Empty;
        private string mobile = string.Empty;
        private string altMobile = string.Empty;
        private string email = string.Empty;
        private string altEmail = string.Empty;
        /// <summary>
        /// age defaults to 0, so an unset age reads as 0.
        /// </summary>
        private int age = 0;
        /// <summary>
        /// gender is created up front and stays non-null until a caller assigns null, unlike
        /// baseData just below.
        /// </summary>
        private CommonMstData gender = new CommonMstData();
        private string occupation = string.Empty;
        private string fatherName = string.Empty;
        private string businessType = string.Empty;
        private string doorno = string.Empty;
        private string street = string.Empty;
        private string district = string.Empty;
        private string city = string.Empty;
        private string perDoorno = string.Empty;
        private string perStreet = string.Empty;
        private string perDistrict = string.Empty;
        private string perCity = string.Empty; 
        /// <summary>
        /// Has no initializer, so BaseData is null until it is assigned; callers must check it
        /// before reading its members.
        /// </summary>
        private CommonMstData baseData;
        public CommonMstData BaseData
        {
            get
            {
                return baseData;
            }
            set
            {
                baseData = value;
                // The event is raised on every assignment, including when the same reference is
                // set again.
                FirePropertyChanged("BaseData");
            }
        }

        private string errorLabel = string.Empty;
        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        private string toolTip = string.Empty;
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }

        #region Fields Property

        public string MasterName
        {
            get
            {
                return masterName;
            }
            set
            {
                masterName = value;
                FirePropertyChanged("MasterName");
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
                // The event string must equal the property name, here the all-capitals PIN, or
                // bindings on PIN won't refresh.
                FirePropertyChanged("PIN");
            }
        }
        public string Mobile
        {
            get
            {
                return mobile;
            }
            set
            {
                mobile = value;
                // Mobile and AltMobile are independent strings; nothing here fills one from the
                // other or checks their format.
                FirePropertyChanged("Mobile");
            }
        }
        public string AltMobile
        {
            get
            {
                return altMobile;
            }
            set
            {
                altMobile = value;
                FirePropertyChanged("AltMobile");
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
                // Email is stored as given with no format check, and AltEmail is kept separately.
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
        public int Age
        {
            get
            {
                return age;
            }
            set
            {
                age = value;
                // Age accepts any int, including negatives, because the setter stores the value
                // without checking it.
                FirePropertyChanged("Age");
            }
        }
        public CommonMstData Gender
        {
            get
            {
                return gender;
            }
            set
            {
                gender = value;
                // Replacing Gender raises an event for Gender only; changes made inside the
                // CommonMstData object raise nothing from this class.
                FirePropertyChanged("Gender");
            }
        }
        public string Occupation
        {
            get
            {
                return occupation;
            }
            set
            {
                occupation = value;
                FirePropertyChanged("Occupation");
            }
        }
        public string BusinessType
        {
            get
            {
                return businessType;
            }
            set
            {
                businessType = value;
                FirePropertyChanged("BusinessType");
            }
        }
        public string FatherName
        {
            get
            {
                return fatherName;
            }
            set
            {
                fatherName = value;
                FirePropertyChanged("FatherName");
            }
        }
        public string DoorNo
        {
            get
            {
                return doorno;
            }
            set
            {
                doorno = value;
                // First address set is DoorNo, Street, District and City; the field is spelled
                // doorno while the event uses DoorNo.
                FirePropertyChanged("DoorNo");
            }
        }
        public string Street
        {
            get
            {
                return street;
            }
            set
            {
                street = value;
                FirePropertyChanged("Street");
            }
        }
        public string District
        {
            get
            {
                return district;
            }
            set
            {
                district = value;
                FirePropertyChanged("District");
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
        public string PerDoorNo
        {
            get
            {
                return perDoorno;
            }
            set
            {
                perDoorno = value;
                // The Per-prefixed set matches DoorNo, Street, District and City field by field
                // but is stored separately, so setting DoorNo leaves PerDoorNo unchanged.
                FirePropertyChanged("PerDoorNo");
            }
        }
        public string PerStreet
        {
            get
            {
                return perStreet;
            }
            set
            {
                perStreet = value;
                FirePropertyChanged("PerStreet");
            }
        }
        public string PerDistrict
        {
            get
            {
                return perDistrict;
            }
            set
            {
                perDistrict = value;
                FirePropertyChanged("PerDistrict");
            }
        }
        public string PerCity
        {
            get
            {
                return perCity;
            }
            set
            {
                perCity = value;
                FirePropertyChanged("PerCity");
            }
        }
        #endregion

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Skips an empty name and returns quietly when no handler is attached; every setter in
        /// this class passes a non-empty literal.
        /// </summary>
        private void FirePropertyChanged(string PropertyName)
        {
            if (!string.IsNullOrEmpty(PropertyName))
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                }
            }
        }
        #endregion
    }
}
