using System;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    public class GRNVouchersSummeryData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
