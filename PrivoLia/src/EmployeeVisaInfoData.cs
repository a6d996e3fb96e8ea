/*
 * Holds an employee's visa type and its issue and expiry dates for binding, with yyyy-MM-dd string
 * forms of both dates. Setters store their value and notify, and the string forms are computed
 * fresh on each read.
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
    public class EmployeeVisaInfoData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both dates start at construction time, including the time of day.
        /// </summary>
        private DateTime issuedDate = DateTime.Now;
        private DateTime expiryDate = DateTime.Now;
        private string visaType = string.Empty;

        public EmployeeVisaInfoData()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;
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
        /// Recomputed from issuedDate on each read, with the time dropped. It has no notification
        /// of its own, so bindings to it are not refreshed by the IssuedDate setter.
        /// </summary>
        public string IssuedDateAsyyyyMMdd
        {
            get
            {

                return issuedDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Not compared with the issue date, so an earlier expiry is stored as given.
        /// </summary>
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }

        public string ExpiryDateAsyyyyMMdd
        {
            get
            {

                return expiryDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Free text, not limited to a set of visa kinds.
        /// </summary>
        public string VisaType
        {
            get { return visaType; }
            set
            {
                visaType = value;
                FirePropertyChanged("VisaType");
            }
        }
    }
}
