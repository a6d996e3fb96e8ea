using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// The summary row of the sales and purchase analysis reports: the period and the years compared.
    /// </summary>
    public class SalesAnalysisReportData : INotifyPropertyChanged
    {
        private string _year = string.Empty;
        private string _anotherYear = string.Empty;
        private DateTime _fromDate = DateTime.Now;
        private DateTime _toDate = DateTime.Now;

        public string Year { get { return _year; } set { _year = value; FirePropertyChanged("Year"); } }
        public string AnotherYear { get { return _anotherYear; } set { _anotherYear = value; FirePropertyChanged("AnotherYear"); } }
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
