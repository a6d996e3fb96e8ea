/*
 * Holds the name, registration, constitution and address fields of a business record as bindable
 * properties that raise PropertyChanged on every assignment. Each setter stores the value and then
 * calls the shared OnPropertyChanged helper, which notifies listeners and, when the new value is
 * null, assigns a replacement through the same setter. String properties start as empty strings
 * and the two CommonMstData properties start as fresh instances, so a newly created object returns
 * no nulls. The replacement step runs only while at least one handler is attached to
 * PropertyChanged.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Implements INotifyPropertyChanged so a bound view refreshes whenever any of the eleven
    /// properties is assigned, even when the new value equals the old one, because no setter
    /// compares old and new values.
    /// </summary>
    public class SearchGSTData : INotifyPropertyChanged
    {

        #region legalNameofBusiness : string
        /// <summary>
        /// LegalNameofBusiness
        /// </summary>
        private string legalNameofBusiness = string.Empty;

        public string LegalNameofBusiness
        {
            get
            {
                return legalNameofBusiness;
            }
            set
            {
                legalNameofBusiness = value;
                // The name passed here must match the property name exactly, because
                // OnPropertyChanged picks the null replacement by comparing this string; a
                // mismatched name would notify listeners under that name and skip the reset.
                OnPropertyChanged("LegalNameofBusiness");
            }
        }
        #endregion

        #region tradeName : string
        /// <summary>
        /// Trade Name
        /// </summary>
        private string tradeName = string.Empty;

        public string TradeName
        {
            get
            {
                return tradeName;
            }
            set
            {
                tradeName = value;
                OnPropertyChanged("TradeName");
            }
        }
        #endregion

        #region gstIN : string
        /// <summary>
        /// GSTIN
        /// </summary>
        private string gstIN = string.Empty;

        public string GSTIN
        {
            get
            {
                return gstIN;
            }
            set
            {
                gstIN = value;
                OnPropertyChanged("GSTIN");
            }
        }
        #endregion

        #region constofBusiness : string
        /// <summary>
        /// Constitution of Business
        /// </summary>
        private string constofBusiness = string.Empty;

        public string ConstofBusiness
        {
            get
            {
                return constofBusiness;
            }
            set
            {
                constofBusiness = value;
                OnPropertyChanged("ConstofBusiness");
            }
        }
        #endregion

        #region Address1 : string
        /// <summary>
        /// Address1
        /// </summary>
        private string address1 = string.Empty;

        public string Address1
        {
            get
            {
                return address1;
            }
            set
            {
                address1 = value;
                OnPropertyChanged("Address1");
            }
        }
        #endregion

        #region Address2 : string
        /// <summary>
        /// Address2
        /// </summary>
        private string address2 = string.Empty;

        public string Address2
        {
            get
            {
                return address2;
            }
            set
            {
                address2 = value;
                OnPropertyChanged("Address2");
            }
        }
        #endregion

        #region district : string
        /// <summary>
        /// District
        /// </summary>
        private string district = string.Empty;

        public string District
        {
            get
            {
                return district;
            }
            set
            {
                district = value;
                OnPropertyChanged("District");
            }
        }
        #endregion

        #region pinCode : string
        /// <summary>
        /// pinCode
        /// </summary>
        private string pinCode = string.Empty;

        public string Pincode
        {
            get
            {
                return pinCode;
            }
            set
            {
                pinCode = value;
                // The property is Pincode while the field is pinCode; the raised name follows the
                // property, which is what bindings and the Pincode branch in OnPropertyChanged
                // compare against.
                OnPropertyChanged("Pincode");
            }
        }
        #endregion

        #region Location : string
        /// <summary>
        /// Location
        /// </summary>
        private string location = string.Empty;

        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                OnPropertyChanged("Location");
            }
        }
        #endregion

        #region State : CommonMstData
        /// <summary>
        /// state
        /// </summary>
        private CommonMstData state = new CommonMstData();

        /// <summary>
        /// Starts as a new CommonMstData so anything that reads nested members of State has an
        /// object to read before the first assignment.
        /// </summary>
        public CommonMstData State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
                OnPropertyChanged("State");
            }
        }
        #endregion

        #region GSTRegType : CommonMstData
        /// <summary>
        /// gSTRegType
        /// </summary>
        private CommonMstData gSTRegType = new CommonMstData();

        public CommonMstData GSTRegType
        {
            get
            {
                return gSTRegType;
            }
            set
            {
                gSTRegType = value;
                OnPropertyChanged("GSTRegType");
            }
        }
        #endregion

        /// <summary>
        /// Raises PropertyChanged for the given name first, then checks whether that property now
        /// holds null and, if so, assigns an empty string or a new CommonMstData through its
        /// setter. That assignment re-enters this method: setting TradeName to null with one
        /// handler attached raises "TradeName" with the value null, then sets TradeName to
        /// string.Empty, which raises "TradeName" a second time; on that pass the value is not
        /// null, so the recursion stops after one extra call.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {

            // With no handler attached the method returns at once, so a null assigned while
            // nothing is subscribed is stored as is and not replaced.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and triggers no replacement.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the null check, so they observe the null value
                    // once before the replacement notification follows.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Only the branch matching the raised name runs; a name without a branch is
                    // notified with no follow-up.
                    if (propertyName.Equals("LegalNameofBusiness"))
                    {
                        if (LegalNameofBusiness == null)
                        {
                            LegalNameofBusiness = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("TradeName"))
                    {
                        if (TradeName == null)
                        {
                            TradeName = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("GSTIN"))
                    {
                        if (GSTIN == null)
                        {
                            GSTIN = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("ConstofBusiness"))
                    {
                        if (ConstofBusiness == null)
                        {
                            ConstofBusiness = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("Address1"))
                    {
                        if (Address1 == null)
                        {
                            Address1 = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("Address2"))
                    {
                        if (Address2 == null)
                        {
                            Address2 = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("District"))
                    {
                        if (District == null)
                        {
                            District = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("Pincode"))
                    {
                        if (Pincode == null)
                        {
                            Pincode = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("Location"))
                    {
                        if (Location == null)
                        {
                            Location = string.Empty;
                        }
                    }
                    else if (propertyName == "State")
                    {
                        // The two CommonMstData branches compare names with == rather than Equals;
                        // both are ordinal string comparisons, so the outcome is the same.
                        if (State == null)
                        {
                            // A fresh instance replaces null, so each reset gives State its own
                            // new object.
                            State = new CommonMstData();
                        }
                    }
                    else if (propertyName == "GSTRegType")
                    {
                        if (GSTRegType == null)
                        {
                            GSTRegType = new CommonMstData();
                        }
                    }
                }

            }
        }

        /// <summary>
        /// A handler attached here receives two notifications for a property set to null: one while
        /// the value is null and one after the default is restored.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
