/*
 * Holds an employee's tax and registration identifiers as seven bindable strings. Each setter
 * stores its value and then raises PropertyChanged with the property's name, which is skipped when
 * nothing is subscribed. No field is checked for length, format or case, and each starts empty
 * rather than null.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TalleTor;
using BrivaVio;
using TalleTor.Constants;

namespace PrivoLia
{
    public class EmployeeRegistrationInfoData : INotifyPropertyChanged
    {
        private string pan = string.Empty;
        private string tin = string.Empty;
        private string gst = string.Empty;
        private string cst = string.Empty;
        private string licenceNo = string.Empty;
        private string ceNo = string.Empty;
        private string ceDivision = string.Empty;

        public EmployeeRegistrationInfoData()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The name passed must match the property exactly, for example "CENo" and not "CeNo", or
        /// bound controls will not refresh.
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

        /// <summary>
        /// Stored as typed, with no uppercase conversion or format check.
        /// </summary>
        public string PAN
        {
            get { return pan; }
            // Every assignment notifies, even if the value is unchanged, and a null value is
            // stored as null.
            set
            {
                pan = value;
                FirePropertyChanged("PAN");
            }
        }

        public string TIN
        {
            get { return tin; }
            set
            {
                tin = value;
                FirePropertyChanged("TIN");
            }
        }

        public string GST
        {
            get { return gst; }
            set
            {
                gst = value;
                FirePropertyChanged("GST");
            }
        }

        public string CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        /// <summary>
        /// This is free text, and nothing here checks it for uniqueness across employees.
        /// </summary>
        public string LicenceNo
        {
            get { return licenceNo; }
            set
            {
                licenceNo = value;
                FirePropertyChanged("LicenceNo");
            }
        }

        public string CENo
        {
            get { return ceNo; }
            set
            {
                ceNo = value;
                FirePropertyChanged("CENo");
            }
        }

        /// <summary>
        /// A plain string rather than a lookup object, so no null replacement applies to it.
        /// </summary>
        public string CEDivision
        {
            get { return ceDivision; }
            set
            {
                ceDivision = value;
                FirePropertyChanged("CEDivision");
            }
        }







    }
}
