using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The totals row of an inventory voucher.
    /// </summary>
    public class SMInventorySummaryData : INotifyPropertyChanged
    {
        private decimal _qty = decimal.Zero;
        private decimal _cPValue = decimal.Zero;
        private decimal _net = decimal.Zero;
        private decimal _packagQty = decimal.Zero;
        private decimal _finalQty = decimal.Zero;

        public decimal Qty { get { return _qty; } set { _qty = value; FirePropertyChanged("Qty"); } }
        public decimal CPValue { get { return _cPValue; } set { _cPValue = value; FirePropertyChanged("CPValue"); } }
        public decimal Net { get { return _net; } set { _net = value; FirePropertyChanged("Net"); } }
        public decimal PackagQty { get { return _packagQty; } set { _packagQty = value; FirePropertyChanged("PackagQty"); } }
        public decimal FinalQty { get { return _finalQty; } set { _finalQty = value; FirePropertyChanged("FinalQty"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
