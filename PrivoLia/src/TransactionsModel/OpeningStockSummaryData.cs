using System;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// The totals row of a stock transfer: quantity, weights and gross value.
    /// </summary>
    public class OpeningStockSummaryData : INotifyPropertyChanged
    {
        private decimal _qty = decimal.Zero;
        private decimal _unitWeight = decimal.Zero;
        private decimal _totalWeight = decimal.Zero;
        private decimal _gross = decimal.Zero;
        private decimal _grossInCC = decimal.Zero;

        public decimal Qty { get { return _qty; } set { _qty = value; FirePropertyChanged("Qty"); } }
        public decimal UnitWeight { get { return _unitWeight; } set { _unitWeight = value; FirePropertyChanged("UnitWeight"); } }
        public decimal TotalWeight { get { return _totalWeight; } set { _totalWeight = value; FirePropertyChanged("TotalWeight"); } }
        public decimal Gross { get { return _gross; } set { _gross = value; FirePropertyChanged("Gross"); } }
        public decimal GrossInCC { get { return _grossInCC; } set { _grossInCC = value; FirePropertyChanged("GrossInCC"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
