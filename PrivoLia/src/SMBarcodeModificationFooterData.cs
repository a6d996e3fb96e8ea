using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The totals row of the barcode modification screen.
    /// </summary>
    public class SMBarcodeModificationFooterData : INotifyPropertyChanged
    {
        private decimal _qty = decimal.Zero;
        private decimal _gross = decimal.Zero;
        private decimal _disc1 = decimal.Zero;
        private decimal _disc2 = decimal.Zero;
        private decimal _cPValue = decimal.Zero;
        private decimal _net = decimal.Zero;

        public decimal Qty { get { return _qty; } set { _qty = value; FirePropertyChanged("Qty"); } }
        public decimal Gross { get { return _gross; } set { _gross = value; FirePropertyChanged("Gross"); } }
        public decimal Disc1 { get { return _disc1; } set { _disc1 = value; FirePropertyChanged("Disc1"); } }
        public decimal Disc2 { get { return _disc2; } set { _disc2 = value; FirePropertyChanged("Disc2"); } }
        public decimal CPValue { get { return _cPValue; } set { _cPValue = value; FirePropertyChanged("CPValue"); } }
        public decimal Net { get { return _net; } set { _net = value; FirePropertyChanged("Net"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
