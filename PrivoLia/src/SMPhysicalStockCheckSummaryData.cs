using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The totals row of a physical stock check.
    /// </summary>
    public class SMPhysicalStockCheckSummaryData : INotifyPropertyChanged
    {
        private decimal _qty = decimal.Zero;
        private decimal _dQty = decimal.Zero;
        private decimal _pQty = decimal.Zero;

        public decimal Qty { get { return _qty; } set { _qty = value; FirePropertyChanged("Qty"); } }
        public decimal DQty { get { return _dQty; } set { _dQty = value; FirePropertyChanged("DQty"); } }
        public decimal PQty { get { return _pQty; } set { _pQty = value; FirePropertyChanged("PQty"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
