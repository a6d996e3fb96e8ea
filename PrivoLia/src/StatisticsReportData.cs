using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the statistics reports.
    /// </summary>
    public class StatisticsReportData : INotifyPropertyChanged
    {
        private string _menus = string.Empty;
        private int _menusCount = 0;
        private string _accounts = string.Empty;
        private int _accountsCount = 0;
        private DateTime _fromDate = DateTime.Now;
        private DateTime _toDate = DateTime.Now;

        public string Menus { get { return _menus; } set { _menus = value; FirePropertyChanged("Menus"); } }
        public int MenusCount { get { return _menusCount; } set { _menusCount = value; FirePropertyChanged("MenusCount"); } }
        public string Accounts { get { return _accounts; } set { _accounts = value; FirePropertyChanged("Accounts"); } }
        public int AccountsCount { get { return _accountsCount; } set { _accountsCount = value; FirePropertyChanged("AccountsCount"); } }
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
