/*
 * Holds a customer's personal and contact details: marital and spouse data, birth and anniversary
 * dates, three address lines with city, state, country and PIN, phone numbers, e-mails, a group
 * and a base CommonMstData record. Each setter stores the value and calls FirePropertyChanged,
 * which raises PropertyChanged and, for BaseData, replaces a null value with a new CommonMstData.
 * Each DateTime has a read-only string companion that is formatted on every read and raises no
 * notification of its own.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class CustomerCreationForHotelData : INotifyPropertyChanged
    {
        /// <summary>
        /// String fields start as empty strings rather than null, so they stay non-null until a
        /// caller assigns null to them.
        /// </summary>
        private string wifeOrHusband = string.Empty;
        private string martialStatus = string.Empty;
        /// <summary>
        /// Every date field starts at the shared LoginUserSession._defaultDate rather than
        /// DateTime's default, so an unset date equals that value and can be detected by comparing
        /// against it.
        /// </summary>
        private DateTime wifeOrHusbandDOB = LoginUserSession._defaultDate;

        private DateTime dob = LoginUserSession._defaultDate;
        private DateTime child1DOB = LoginUserSession._defaultDate;
        private DateTime child2DOB = LoginUserSession._defaultDate;
        private DateTime marriageAnniversary = LoginUserSession._defaultDate;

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

        /// <summary>
        /// GroupData has no null replacement, unlike BaseData, so after an assignment of null it
        /// stays null.
        /// </summary>
        private MstType groupData = new MstType();
        private CommonMstData baseData;

        /// <summary>
        /// The constructor creates baseData so that BaseData is non-null from the start, like the
        /// field initialisers used for the other members.
        /// </summary>
        public CustomerCreationForHotelData()
        {
            baseData = new CommonMstData();
        }

        public MstType GroupData
        {
            get { return groupData; }
            set
            {
                groupData = value;
                FirePropertyChanged("GroupData");
            }
        }

        /// <summary>
        /// While a handler is attached, setting this to null does not stick: FirePropertyChanged
        /// assigns a new CommonMstData, which raises a second BaseData notification.
        /// </summary>
        public CommonMstData BaseData
        {
            get { return baseData; }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }

        public string MartialStatus
        {
            get { return martialStatus; }
            set
            {
                martialStatus = value;
                FirePropertyChanged("MartialStatus");
            }
        }

        public string WifeOrHusband
        {
            get { return wifeOrHusband; }
            set
            {
                wifeOrHusband = value;
                FirePropertyChanged("WifeOrHusband");
            }
        }
        public DateTime WifeOrHusbandDOB
        {
            get { return wifeOrHusbandDOB; }
            set
            {
                wifeOrHusbandDOB = value;
                FirePropertyChanged("WifeOrHusbandDOB");
            }
        }
        /// <summary>
        /// Formats with hyphens as a four-digit year, two-digit month and two-digit day. Setting
        /// WifeOrHusbandDOB raises only "WifeOrHusbandDOB", so a binding to this string is not told
        /// of the change.
        /// </summary>
        public string WifeOrHusbandDOBAsyyyyMMdd
        {
            get { return wifeOrHusbandDOB.ToString("yyyy-MM-dd"); }
        }

        public DateTime DOB
        {
            get { return dob; }
            set
            {
                dob = value;
                FirePropertyChanged("DOB");
            }
        }

        /// <summary>
        /// Uses the same hyphenated year-month-day format as the other date strings and is computed
        /// from the dob field on each read.
        /// </summary>
        public string DOBAsyyyyMMdd
        {
            get { return dob.ToString("yyyy-MM-dd"); }
        }

        public DateTime Child1DOB
        {
            get { return child1DOB; }
            set
            {
                child1DOB = value;
                FirePropertyChanged("Child1DOB");
            }
        }

        public string Child1DOBAsyyyyMMdd
        {
            get { return child1DOB.ToString("yyyy-MM-dd"); }
        }

        public DateTime Child2DOB
        {
            get { return child2DOB; }
            set
            {
                child2DOB = value;
                FirePropertyChanged("Child2DOB");
            }

        }

        /// <summary>
        /// Recomputed on every read, so it reflects the current child2DOB even though no
        /// notification names it.
        /// </summary>
        public string Child2DOBAsyyyyMMdd
        {
            get { return child2DOB.ToString("yyyy-MM-dd"); }
        }

        public DateTime MarriageAnniversary
        {
            get { return marriageAnniversary; }
            set
            {
                marriageAnniversary = value;
                FirePropertyChanged("MarriageAnniversary");
            }
        }
        public string MarriageAnniversaryAsyyyyMMdd
        {
            get { return marriageAnniversary.ToString("yyyy-MM-dd"); }
        }
        public string Address1
        {
            get { return address1; }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }
        public string Address2
        {
            get { return address2; }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }

        public string Address3
        {
            get { return address3; }
            set
            {
                address3 = value;
                FirePropertyChanged("Address3");
            }
        }
        public string City
        {
            get { return city; }
            set
            {
                city = value;
                FirePropertyChanged("City");
            }
        }
        public string State
        {
            get { return state; }
            set
            {
                state = value;
                FirePropertyChanged("State");
            }
        }
        public string Country
        {
            get { return country; }
            set
            {
                country = value;
                FirePropertyChanged("Country");
            }
        }
        public string PIN
        {
            get { return pin; }
            set
            {
                pin = value;
                FirePropertyChanged("PIN");
            }
        }

        public string MobileNo
        {
            get { return mobileNo; }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }
        public string AltMobileNo
        {
            get { return altMobileNo; }
            set
            {
                altMobileNo = value;
                FirePropertyChanged("AltMobileNo");
            }
        }
        public string OfficeNo
        {
            get { return officeNo; }
            set
            {
                officeNo = value;
                FirePropertyChanged("OfficeNo");
            }
        }
        public string ResidenceNo
        {
            get { return residenceNo; }
            set
            {
                residenceNo = value;
                FirePropertyChanged("ResidenceNo");
            }
        }
        public string ContactPerson
        {
            get { return contactPerson; }
            set
            {
                contactPerson = value;
                FirePropertyChanged("ContactPerson");
            }
        }
        public string Email
        {
            get { return email; }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }
        public string AltEmail
        {
            get { return altEmail; }
            set
            {
                altEmail = value;
                FirePropertyChanged("AltEmail");
            }
        }

        /// <summary>
        /// No handler is attached at declaration, so the event is null until a listener subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing while PropertyChanged is null or the name is empty. As a result, the
        /// BaseData null replacement below takes effect only once at least one handler is attached;
        /// with no listeners, setting BaseData to null leaves it null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // The notification is raised before this check, so listeners first see
                    // BaseData as null. They then receive a second event for the new instance from
                    // the recursive setter call.
                    if (propertyName == nameof(BaseData))
                    {
                        if (BaseData == null)
                        {
                            BaseData = new CommonMstData();
                        }
                    }
                }
            }
        }
    }

}
