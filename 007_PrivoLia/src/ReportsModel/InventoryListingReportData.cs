using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    public class InventoryListingReportData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
