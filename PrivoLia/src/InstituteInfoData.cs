using System;
using System.Windows;
using System.ComponentModel;
using BrivaVio;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// This class has properties for the data displayed in Institute module
    /// </summary> 
    public class InstituteInfoData : INotifyPropertyChanged
    {

        string instituteName = string.Empty;
        /// <summary>
        /// This property gets or sets the value for InstituteName. 
        /// </summary> 
        public string InstituteName
        {
            get { return instituteName; }
            set { instituteName = value; FirePropertyChanged("InstituteName"); }
        }

        /// <summary>
        /// InstituteType, InstituteMedium, State, City and Area start as empty records. The
        /// notifier also replaces a later null with an empty record, as long as a listener is
        /// attached. Bindings to their members therefore see an empty record instead of null.
        /// </summary>
        CommonMstData instituteType = new CommonMstData();
        /// <summary>
        /// This property gets or sets the value for InstituteType. 
        /// </summary> 
        public CommonMstData InstituteType
        {
            get { return instituteType; }
            set { instituteType = value; FirePropertyChanged("InstituteType"); }
        }

        CommonMstData instituteMedium = new CommonMstData();
        /// <summary>
        /// This property gets or sets the value for InstituteMedium. 
        /// </summary> 
        public CommonMstData InstituteMedium
        {
            get { return instituteMedium; }
            set { instituteMedium = value; FirePropertyChanged("InstituteMedium"); }
        }

        string code = string.Empty;
        /// <summary>
        /// This property gets or sets the value for Code. 
        /// </summary> 
        public string Code
        {
            get { return code; }
            set { code = value; FirePropertyChanged("Code"); }
        }

        /// <summary>
        /// The text fields from here on start as empty strings and are stored as given, with no
        /// trimming or format checks. Assigning null to any of them keeps null, because only the
        /// five lookup records get a replacement.
        /// </summary>
        string address1 = string.Empty;
        /// <summary>
        /// This property gets or sets the value for Address1. 
        /// </summary> 
        public string Address1
        {
            get { return address1; }
            set { address1 = value; FirePropertyChanged("Address1"); }
        }

        string address2 = string.Empty;
        /// <summary>
        /// This property gets or sets the value for Address2. 
        /// </summary> 
        public string Address2
        {
            get { return address2; }
            set { address2 = value; FirePropertyChanged("Address2"); }
        }

        CommonMstData state = new CommonMstData();
        /// <summary>
        /// This property gets or sets the value for State. 
        /// </summary> 
        public CommonMstData State
        {
            get { return state; }
            set { state = value; FirePropertyChanged("State"); }
        }

        CommonMstData city = new CommonMstData();
        /// <summary>
        /// This property gets or sets the value for City. 
        /// </summary> 
        public CommonMstData City
        {
            get { return city; }
            set { city = value; FirePropertyChanged("City"); }
        }

        CommonMstData area = new CommonMstData();
        /// <summary>
        /// This property gets or sets the value for Area. 
        /// </summary> 
        public CommonMstData Area
        {
            get { return area; }
            set { area = value; FirePropertyChanged("Area"); }
        }


        string pincode = string.Empty;
        /// <summary>
        /// This property gets or sets the value for PINCode. 
        /// </summary> 
        public string PINCode
        {
            get { return pincode; }
            set { pincode = value; FirePropertyChanged("PINCode"); }
        }

        string phoneNumber = string.Empty;
        /// <summary>
        /// This property gets or sets the value for PhoneNumber. 
        /// </summary> 
        public string PhoneNumber
        {
            get { return phoneNumber; }
            set { phoneNumber = value; FirePropertyChanged("PhoneNumber"); }
        }

        string mobileNumber = string.Empty;
        /// <summary>
        /// This property gets or sets the value for MobileNumber. 
        /// </summary> 
        public string MobileNumber
        {
            get { return mobileNumber; }
            set { mobileNumber = value; FirePropertyChanged("MobileNumber"); }
        }

        string fax = string.Empty;
        /// <summary>
        /// This property gets or sets the value for FAX. 
        /// </summary> 
        public string FAX
        {
            get { return fax; }
            set { fax = value; FirePropertyChanged("FAX"); }
        }

        string email = string.Empty;
        /// <summary>
        /// This property gets or sets the value for EMail. 
        /// </summary> 
        public string EMail
        {
            get { return email; }
            set { email = value; FirePropertyChanged("EMail"); }
        }

        string website = string.Empty;
        /// <summary>
        /// This property gets or sets the value for Website. 
        /// </summary> 
        public string Website
        {
            get { return website; }
            set { website = value; FirePropertyChanged("Website"); }
        }

        string registrationNumber = string.Empty;
        /// <summary>
        /// This property gets or sets the value for RegistrationNumber. 
        /// </summary> 
        public string RegistrationNumber
        {
            get { return registrationNumber; }
            set { registrationNumber = value; FirePropertyChanged("RegistrationNumber"); }
        }

        /// <summary>
        /// Taken once at construction and includes the time of day. A new record therefore shows
        /// the day it was created until a stored date is assigned.
        /// </summary>
        DateTime registrationDate = DateTime.Now;
        /// <summary>
        /// This property gets or sets the value for RegistrationDate. 
        /// </summary> 
        public DateTime RegistrationDate
        {
            get { return registrationDate; }
            set { registrationDate = value; FirePropertyChanged("RegistrationDate"); }
        }
        /// <summary>
        /// This property gets the value for RegistrationDateAsString
        /// </summary> 
        public string RegistrationDateAsString
        {
            // Read-only text form of RegistrationDate as a four-digit year, two-digit month and
            // two-digit day joined by hyphens. The time of day is dropped.
            get { return registrationDate.ToString("yyyy-MM-dd"); }
        }

        string panNumber = string.Empty;
        /// <summary>
        /// This property gets or sets the value for PANNumber. 
        /// </summary> 
        public string PANNumber
        {
            get { return panNumber; }
            set { panNumber = value; FirePropertyChanged("PANNumber"); }
        }

        /// <summary>
        /// Kept only as text; no file is opened or checked here.
        /// </summary>
        string imagePath = string.Empty;
        /// <summary>
        /// This property gets or sets the value for ImagePath. 
        /// </summary> 
        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; FirePropertyChanged("ImagePath"); }
        }
        /// <summary>
        /// This is an event definition for property changed event
        /// </summary> 
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This function fires on property changes.
        /// </summary>
        /// <param name="propertyName">Name of property that has been changed</param>
        private void FirePropertyChanged(string propertyName)
        {
            // Events and null replacement happen only when PropertyChanged has a subscriber and
            // the name is non-empty. Without a listener a null lookup record stays null.
            if (PropertyChanged != null) 
            { 
                if (!string.IsNullOrEmpty(propertyName)) 
                {
                    // The change is raised before any replacement, so listeners can briefly see
                    // null. Assigning the empty record re-enters the setter, raising the same
                    // property name a second time. That second pass finds a non-null value and
                    // stops.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Only the five lookup records are covered; every other property only raises
                    // its change.
                    if (propertyName == "InstituteType")
                    {
                        if (InstituteType == null) { InstituteType = new CommonMstData(); }
                    }
                    else if (propertyName == "InstituteMedium")
                    {
                        if (InstituteMedium == null) { InstituteMedium = new CommonMstData(); }
                    }
                    else if (propertyName == "State")
                    {
                        if (State == null) { State = new CommonMstData(); }
                    }
                    else if (propertyName == "City")
                    {
                        if (City == null) { City = new CommonMstData(); }
                    }
                    else if (propertyName == "Area")
                    {
                        if (Area == null) { Area = new CommonMstData(); }
                    }
                } 
            }
        }
    }
}
