using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The customer details entered at the point of sale.
    /// </summary>
    public class SMCustomerInfoData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
