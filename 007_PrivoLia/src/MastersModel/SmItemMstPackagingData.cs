using System;
using System.ComponentModel;

namespace PrivoLia.MastersModel
{
    /// <summary>
    /// One packaging row of a product master.
    /// </summary>
    public class SmItemMstPackagingData : INotifyPropertyChanged
    {


        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
