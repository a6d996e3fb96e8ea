using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the sales invoices with payment details report.
    /// </summary>
    public class DynamicSalesOrderPaymentReportData : INotifyPropertyChanged
    {
        private DateTime _fromDate = DateTime.Now;
        private DateTime _toDate = DateTime.Now;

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
