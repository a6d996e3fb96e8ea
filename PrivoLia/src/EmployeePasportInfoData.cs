/*
 * Holds an employee's passport details and a contact address as bindable properties: plain
 * strings, plus three dates with read-only yyyy-MM-dd string forms. Each setter stores the value
 * and raises PropertyChanged with the property's name. Nothing is validated or cross-checked, so
 * an expiry date earlier than the issue date is kept as given.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TalleTor;
using BrivaVio;
using TalleTor.Constants;

namespace PrivoLia
{
    public class EmployeePasportInfoData : INotifyPropertyChanged
    {
        /// <summary>
        /// Strings start empty rather than null, but the setters accept and store null.
        /// </summary>
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        private string state = string.Empty;
        private string country = string.Empty;
        private string postCode = string.Empty;
        private string phone = string.Empty;
        private string passPortNo = string.Empty;
        private string placeOfIssue = string.Empty;
        private string issueCountry = string.Empty;
        private string placeOfBirth = string.Empty;
        private string fatherName = string.Empty;
        /// <summary>
        /// All three dates start at the moment of construction, time of day included. Nothing here
        /// records whether a date was ever set, so an unentered date reads as today.
        /// </summary>
        private DateTime issuedDate = DateTime.Now;
        private DateTime dob = DateTime.Now;
        private DateTime expiryDate = DateTime.Now;

        public EmployeePasportInfoData()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Notification is skipped when there are no subscribers or the name is null or empty. The
        /// string passed must match the property name exactly for bindings to refresh.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!(string.IsNullOrEmpty(propertyName)))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public string FatherName
        {
            get { return fatherName; }
            // Every assignment notifies, even when the value is the same as before.
            set
            {
                fatherName = value;
                FirePropertyChanged("FatherName");
            }
        }

        public string PlaceOfBirth
        {
            get { return placeOfBirth; }
            set
            {
                placeOfBirth = value;
                FirePropertyChanged("PlaceOfBirth");
            }
        }

        public string IssueCountry
        {
            get { return issueCountry; }
            set
            {
                issueCountry = value;
                FirePropertyChanged("IssueCountry");
            }
        }

        public string PlaceOfIssue
        {
            get { return placeOfIssue; }
            set
            {
                placeOfIssue = value;
                FirePropertyChanged("PlaceOfIssue");
            }
        }

        public string PassPortNo
        {
            get { return passPortNo; }
            set
            {
                passPortNo = value;
                FirePropertyChanged("PassPortNo");
            }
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
        /// Computed from dob on each read. It has no setter and raises no notification of its own,
        /// so a binding to it is not refreshed by the DOB setter's "DOB" notification.
        /// </summary>
        public string DOBAsyyyyMMdd
        {
            get
            {

                // The custom format drops the time of day and zero-pads, so month 3, day 9 render
                // as "03" and "09". The resulting text sorts in date order.
                return dob.ToString("yyyy-MM-dd");
            }
        }

        public DateTime IssuedDate
        {
            get { return issuedDate; }
            set
            {
                issuedDate = value;
                FirePropertyChanged("IssuedDate");
            }
        }

        /// <summary>
        /// Works the same way as the DOB form: it reads issuedDate, drops the time and is not
        /// announced on change.
        /// </summary>
        public string IssuedDateAsyyyyMMdd
        {
            get
            {

                return issuedDate.ToString("yyyy-MM-dd");
            }
        }

        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }

        /// <summary>
        /// Works the same way as the other two date forms, reading expiryDate.
        /// </summary>
        public string ExpiryDateAsyyyyMMdd
        {
            get
            {

                return expiryDate.ToString("yyyy-MM-dd");
            }
        }


        /// <summary>
        /// The address fields are independent strings: none is required, trimmed or checked for
        /// format.
        /// </summary>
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

        public string PostCode
        {
            get { return postCode; }
            set
            {
                postCode = value;
                FirePropertyChanged("PostCode");
            }
        }

        /// <summary>
        /// Phone is free text, with no digits-only or length check.
        /// </summary>
        public string Phone
        {
            get { return phone; }
            set
            {
                phone = value;
                FirePropertyChanged("Phone");
            }
        }
    }
}
