/*
 * Holds one check-in guest's details as bindable properties. Each setter stores its value, then
 * calls FirePropertyChanged with the property's name, which raises PropertyChanged for any
 * listener. Gender, Purpose and IdProof are CommonMstData objects that start as new instances. If
 * null is assigned to one of these three, FirePropertyChanged replaces it with a fresh instance,
 * so after each set they read as non-null.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    public class RoomCheckInCustomerDetailsData : INotifyPropertyChanged
    {
        string name = string.Empty;
        string lastName = string.Empty;
        private int age;
        /// <summary>
        /// Starts as an empty instance rather than null, as do purpose and idProof below;
        /// FirePropertyChanged keeps each of the three non-null after any assignment through its
        /// property.
        /// </summary>
        CommonMstData gender = new CommonMstData();
        string address1 = string.Empty;
        string address2 = string.Empty;
        string city = string.Empty;
        string pin = string.Empty;
        string mobile = string.Empty;
        string phone = string.Empty;
        string comingFrom = string.Empty;
        string email = string.Empty;
        CommonMstData purpose = new CommonMstData();
        CommonMstData idProof = new CommonMstData();
        string imagePath = string.Empty;
        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; FirePropertyChanged("ImagePath"); }
        }
        public string Name { get => name; set { name = value; FirePropertyChanged("Name"); } }
        public string LastName { get => lastName; set { lastName = value; FirePropertyChanged("LastName"); } }
        /// <summary>
        /// Any int is stored as given; Age enforces no range.
        /// </summary>
        public int Age { get => age; set { age = value; FirePropertyChanged("Age"); } }
        public CommonMstData Gender { get => gender; set { gender = value; FirePropertyChanged("Gender"); } }
        public string Address1 { get => address1; set { address1 = value; FirePropertyChanged("Address1"); } }
        public string Address2 { get => address2; set { address2 = value; FirePropertyChanged("Address2"); } }
        public string City { get => city; set { city = value; FirePropertyChanged("City"); } }
        public string Pin { get => pin; set { pin = value; FirePropertyChanged("Pin"); } }
        public string Phone { get => phone; set { phone = value; FirePropertyChanged("Phone"); } }
        public string Email { get => email; set { email = value; FirePropertyChanged("Email"); } }
        public string Mobile { get => mobile; set { mobile = value; FirePropertyChanged("Mobile"); } }
        public string ComingFrom { get => comingFrom; set { comingFrom = value; FirePropertyChanged("ComingFrom"); } }
        public CommonMstData Purpose { get => purpose; set { purpose = value; FirePropertyChanged("Purpose"); } }
        public CommonMstData IdProof { get => idProof; set { idProof = value; FirePropertyChanged("IdProof"); } }

        /// <summary>
        /// Initialized with a no-op handler, so the event has an invocation target before any
        /// listener subscribes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        /// <summary>
        /// Raises PropertyChanged for the named property; a null or empty name raises nothing and
        /// skips the null repair below.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    // The event is raised before the null check. Assigning null to Gender
                    // therefore first notifies while the value is null. The setter below then runs
                    // again and notifies a second time with the new empty instance. For example,
                    // Gender = null produces two Gender notifications: the first reads null, the
                    // second a non-null object.
                    if (propertyName == "Gender")
                    {
                        if (Gender == null)
                        {
                            Gender = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Purpose")
                    {
                        // Purpose gets the same repair: a null assignment is swapped for a new
                        // instance. That re-enters this method once more and stops there, because
                        // the value is no longer null.
                        if (Purpose == null)
                        {
                            Purpose = new CommonMstData();
                        }
                    }
                    else if (propertyName == "IdProof")
                    {
                        if (IdProof == null)
                        {
                            IdProof = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
