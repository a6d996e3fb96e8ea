using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// One row of the stock movement report.
    /// </summary>
    public class StockMovementReportData : INotifyPropertyChanged
    {
        private decimal _opening = decimal.Zero;
        private decimal _purchaseIn = decimal.Zero;
        private decimal _salesIn = decimal.Zero;
        private decimal _othersIN = decimal.Zero;
        private decimal _purchaseOut = decimal.Zero;
        private decimal _salesOut = decimal.Zero;
        private decimal _othersOut = decimal.Zero;
        private decimal _closing = decimal.Zero;
        private int _sZBS = 0;
        private DateTime _fromDate = DateTime.Now;
        private DateTime _toDate = DateTime.Now;

        public decimal Opening { get { return _opening; } set { _opening = value; FirePropertyChanged("Opening"); } }
        public decimal PurchaseIn { get { return _purchaseIn; } set { _purchaseIn = value; FirePropertyChanged("PurchaseIn"); } }
        public decimal SalesIn { get { return _salesIn; } set { _salesIn = value; FirePropertyChanged("SalesIn"); } }
        public decimal OthersIN { get { return _othersIN; } set { _othersIN = value; FirePropertyChanged("OthersIN"); } }
        public decimal PurchaseOut { get { return _purchaseOut; } set { _purchaseOut = value; FirePropertyChanged("PurchaseOut"); } }
        public decimal SalesOut { get { return _salesOut; } set { _salesOut = value; FirePropertyChanged("SalesOut"); } }
        public decimal OthersOut { get { return _othersOut; } set { _othersOut = value; FirePropertyChanged("OthersOut"); } }
        public decimal Closing { get { return _closing; } set { _closing = value; FirePropertyChanged("Closing"); } }
        public int SZBS { get { return _sZBS; } set { _sZBS = value; FirePropertyChanged("SZBS"); } }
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
