using System;
using System.ComponentModel;

namespace PrivoLia.HotelManagementModel
{
    public class StockAdjustmentHeaderData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
