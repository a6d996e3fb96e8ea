using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The cash window of the point of sale.
    /// </summary>
    public class SMPOSCashWindowData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
