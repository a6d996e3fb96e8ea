/*
 * Holds one account's address, phone, contact and e-mail fields, plus an MstId and an MstType in
 * MstState, as a bindable object that tells subscribers about every property assignment. Each
 * setter stores the value first and then calls FirePropertyChanged with its own property name, so
 * handlers reading the property already see the new value. Setters never compare old and new
 * values, so assigning the same value again still raises the event. The only shared logic is in
 * FirePropertyChanged, which also refills MstState when it is set to null while anyone is
 * subscribed.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class AccountAddressData : INotifyPropertyChanged
    {
        #region Public Properties

        /// <summary>
        /// Defaults to 0 until assigned; no range or uniqueness checks are made here.
        /// </summary>
        private long mstId;

        public long MstId
        {
            get
            {
                return mstId;
            }
            set
            {
                mstId = value;
                // Raised with this instance as sender and the name exactly as written here, so the
                // string must match the property name for a binding to refresh.
                FirePropertyChanged("MstId");
            }
        }

        /// <summary>
        /// The string fields start as empty strings rather than null, but each setter accepts null
        /// and stores it unchanged.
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
                FirePropertyChanged("Address1");
            }
        }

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
                FirePropertyChanged("Address2");
            }
        }

        private string address3 = string.Empty;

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

        private string city = string.Empty;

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

        private string state = string.Empty;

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

        private string country = string.Empty;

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

        private string pin = string.Empty;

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

        private string mobileNo = string.Empty;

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

        private string altMobileNo = string.Empty;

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

        private string officeNo = string.Empty;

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

        private string residenceNo = string.Empty;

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

        private string contactPerson = string.Empty;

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

        private string email = string.Empty;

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

        private string altEmail = string.Empty;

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

        /// <summary>
        /// Starts as a fresh MstType, so a new instance never exposes null here; only an explicit
        /// null assignment can make it null, and that is undone only when PropertyChanged has a
        /// subscriber.
        /// </summary>
        private MstType mstState = new MstType();

        public MstType MstState
        {
            get
            {
                return mstState;
            }
            set
            {
                mstState = value;
                FirePropertyChanged("MstState");
            }
        }

        #endregion Public Properties

        /// <summary>
        /// Does nothing beyond the field initializers above.
        /// </summary>
        public AccountAddressData()
        {
        }

        #region NotifyChange Member

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the named property, but only when at least one handler is
        /// attached and the name is non-empty; otherwise it returns without effect.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers nothing else in this method runs, including the MstState null
            // repair below.
            if (this.PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this,
                    new PropertyChangedEventArgs(propertyName));

                    // The repair runs after the event, so handlers first observe MstState as null.
                    // Setting it to a new MstType re-enters the setter and this method, raising a
                    // second "MstState" notification; on that pass the value is not null, so the
                    // recursion stops. Example: MstState = null with one handler gives two events,
                    // first with null, then with a fresh MstType.
                    if (propertyName.Equals("MstState"))
                    {
                        if (this.MstState == null)
                        {
                            this.MstState = new MstType();
                        }
                    }
                }
            }
        }

        #endregion NotifyChange Member
    }
}
