using System;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    public class GRNVouchersBodyData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
