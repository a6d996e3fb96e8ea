using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the purchase reports (goods receipts, returns, stock transfers in and pending transfers out).
    /// </summary>
    public class SMPurchaseReportData : INotifyPropertyChanged
    {
        private decimal _balanceQty = decimal.Zero;
        private decimal _qty = decimal.Zero;
        private string _uPT = string.Empty;
        private DateTime _fromDate = DateTime.Now;
        private DateTime _toDate = DateTime.Now;

        public decimal BalanceQty { get { return _balanceQty; } set { _balanceQty = value; FirePropertyChanged("BalanceQty"); } }
        public decimal Qty { get { return _qty; } set { _qty = value; FirePropertyChanged("Qty"); } }
        public string UPT { get { return _uPT; } set { _uPT = value; FirePropertyChanged("UPT"); } }
        public DateTime FromDate { get { return _fromDate; } set { _fromDate = value; FirePropertyChanged("FromDate"); } }
        public DateTime ToDate { get { return _toDate; } set { _toDate = value; FirePropertyChanged("ToDate"); } }
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
