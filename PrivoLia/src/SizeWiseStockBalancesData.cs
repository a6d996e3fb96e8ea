using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the size-wise stock balances report.
    /// </summary>
    public class SizeWiseStockBalancesData : INotifyPropertyChanged
    {
        private decimal _receivedQty = decimal.Zero;
        private decimal _issuedQty = decimal.Zero;
        private decimal _balanceQty = decimal.Zero;

        public decimal ReceivedQty { get { return _receivedQty; } set { _receivedQty = value; FirePropertyChanged("ReceivedQty"); } }
        public decimal IssuedQty { get { return _issuedQty; } set { _issuedQty = value; FirePropertyChanged("IssuedQty"); } }
        public decimal BalanceQty { get { return _balanceQty; } set { _balanceQty = value; FirePropertyChanged("BalanceQty"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
