using System;
using System.ComponentModel;

namespace PrivoLia.MastersModel
{
    public class FinancialYearMstData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
