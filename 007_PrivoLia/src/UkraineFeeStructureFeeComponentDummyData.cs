using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One fee component row of a fee structure as saved.
    /// </summary>
    public class UkraineFeeStructureFeeComponentDummyData : INotifyPropertyChanged
    {


        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
