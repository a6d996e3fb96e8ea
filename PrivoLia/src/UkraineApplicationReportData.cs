using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the applications report with its admission status.
    /// </summary>
    public class UkraineApplicationReportData : INotifyPropertyChanged
    {
        private string _status = string.Empty;

        public string Status { get { return _status; } set { _status = value; FirePropertyChanged("Status"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
