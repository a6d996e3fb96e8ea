using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The header of a physical stock check.
    /// </summary>
    public class SMPhysicalStockCheckHeaderData : INotifyPropertyChanged
    {
        private CommonMstData _branch = new CommonMstData();
        private CommonMstData _location = new CommonMstData();
        private CommonMstData _currency = new CommonMstData();
        private decimal _exchangeRate = decimal.Zero;
        private CommonMstData _storageBin = new CommonMstData();
        private DateTime _date = DateTime.Now;

        public CommonMstData Branch { get { return _branch; } set { _branch = value; FirePropertyChanged("Branch"); } }
        public CommonMstData Location { get { return _location; } set { _location = value; FirePropertyChanged("Location"); } }
        public CommonMstData Currency { get { return _currency; } set { _currency = value; FirePropertyChanged("Currency"); } }
        public decimal ExchangeRate { get { return _exchangeRate; } set { _exchangeRate = value; FirePropertyChanged("ExchangeRate"); } }
        public CommonMstData StorageBin { get { return _storageBin; } set { _storageBin = value; FirePropertyChanged("StorageBin"); } }
        public DateTime Date { get { return _date; } set { _date = value; FirePropertyChanged("Date"); } }
        public string DateAsyyyyMMdd { get { return Date.ToString("yyyy-MM-dd"); } }
        public string DateAsString { get { return Date.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
