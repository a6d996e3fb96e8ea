using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// One row of the customer sales and supplier purchases versus balances reports.
    /// </summary>
    public class CustomerGroupWiseSalesAgeingReportData : INotifyPropertyChanged
    {
        private decimal _hAge1 = decimal.Zero;
        private decimal _hAge2 = decimal.Zero;
        private decimal _hAge3 = decimal.Zero;
        private string _date = string.Empty;
        private decimal _age1 = decimal.Zero;
        private decimal _age2 = decimal.Zero;
        private decimal _age3 = decimal.Zero;
        private decimal _age4 = decimal.Zero;
        private decimal _balance = decimal.Zero;
        private DateTime _fromDate = DateTime.Now;
        private DateTime _toDate = DateTime.Now;

        public decimal HAge1 { get { return _hAge1; } set { _hAge1 = value; FirePropertyChanged("HAge1"); } }
        public decimal HAge2 { get { return _hAge2; } set { _hAge2 = value; FirePropertyChanged("HAge2"); } }
        public decimal HAge3 { get { return _hAge3; } set { _hAge3 = value; FirePropertyChanged("HAge3"); } }
        public string Date { get { return _date; } set { _date = value; FirePropertyChanged("Date"); } }
        public decimal Age1 { get { return _age1; } set { _age1 = value; FirePropertyChanged("Age1"); } }
        public decimal Age2 { get { return _age2; } set { _age2 = value; FirePropertyChanged("Age2"); } }
        public decimal Age3 { get { return _age3; } set { _age3 = value; FirePropertyChanged("Age3"); } }
        public decimal Age4 { get { return _age4; } set { _age4 = value; FirePropertyChanged("Age4"); } }
        public decimal Balance { get { return _balance; } set { _balance = value; FirePropertyChanged("Balance"); } }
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
