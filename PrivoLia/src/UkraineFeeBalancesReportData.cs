using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One student's row of the fee balances report: fee, amount received and balance.
    /// </summary>
    public class UkraineFeeBalancesReportData : INotifyPropertyChanged
    {
        private decimal _balance = decimal.Zero;
        private decimal _feeAmountInRs = decimal.Zero;
        private decimal _receivedAmount = decimal.Zero;

        public decimal Balance { get { return _balance; } set { _balance = value; FirePropertyChanged("Balance"); } }
        public decimal FeeAmountInRs { get { return _feeAmountInRs; } set { _feeAmountInRs = value; FirePropertyChanged("FeeAmountInRs"); } }
        public decimal ReceivedAmount { get { return _receivedAmount; } set { _receivedAmount = value; FirePropertyChanged("ReceivedAmount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
