using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// One row of the stock balances report, and the summary row with its display options.
    /// </summary>
    public class StockBalancesReportData : INotifyPropertyChanged
    {
        private int _sZBS = 0;
        private int _gAP = 0;
        private string _product = string.Empty;
        private string _baseUnit = string.Empty;
        private string _description = string.Empty;
        private decimal _receivedQty = decimal.Zero;
        private decimal _issuedQty = decimal.Zero;
        private decimal _balanceQty = decimal.Zero;

        public int SZBS { get { return _sZBS; } set { _sZBS = value; FirePropertyChanged("SZBS"); } }
        public int GAP { get { return _gAP; } set { _gAP = value; FirePropertyChanged("GAP"); } }
        public string Product { get { return _product; } set { _product = value; FirePropertyChanged("Product"); } }
        public string BaseUnit { get { return _baseUnit; } set { _baseUnit = value; FirePropertyChanged("BaseUnit"); } }
        public string Description { get { return _description; } set { _description = value; FirePropertyChanged("Description"); } }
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
