using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the inventory report.
    /// </summary>
    public class SMInventoryReportData : INotifyPropertyChanged
    {


        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
