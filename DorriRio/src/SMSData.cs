/*
 * Holds a mobile number, an SMS URI string and an integer status, and raises PropertyChanged after
 * each setter stores its value so that bound listeners can refresh. No value is checked, and
 * assigning the current value raises the event again.
 */
using System.ComponentModel;

namespace DorriRio
{
    public class SMSData : INotifyPropertyChanged
    {
        #region Public Properties

        public string MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
                // The field is written first, so a handler that reads MobileNo sees the new value.
                FirePropertyChanged("MobileNo");
            }
        }

        public string SMSURI
        {
            get
            {
                return sMSURI;
            }
            set
            {
                sMSURI = value;
                FirePropertyChanged("SMSURI");
            }
        }

        public int Status
        {
            get
            {
                return status;
            }
            set
            {
                // Any int is accepted.
                status = value;
                FirePropertyChanged("Status");
            }
        }

        #endregion Public Properties

        #region Private Data Members

        /// <summary>
        /// These defaults keep the getters non-null until a caller assigns null.
        /// </summary>
        private string mobileNo = string.Empty;
        private string sMSURI = string.Empty;
        private int status = 0;

        #endregion Private Data Members

        #region Event Handler
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Event Handler

        #region Private Methods

        private void FirePropertyChanged(string propertyName)
        {
            // Without subscribers, setters only store the value.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion Private Methods
    }
}
