using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the exchange rates report, and the report's date range (the summary row).
    /// </summary>
    public class AssignExchangeRatesReportData : INotifyPropertyChanged
    {
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string voucherNo = string.Empty;
        private string effectiveFrom = string.Empty;
        private string currency = string.Empty;
        private decimal exchangeRate = decimal.Zero;
        private string exchangeRateType = string.Empty;

        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanged("VoucherNo"); }
        }

        public string EffectiveFrom
        {
            get { return effectiveFrom; }
            set { effectiveFrom = value; FirePropertyChanged("EffectiveFrom"); }
        }

        public string Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanged("Currency"); }
        }

        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }

        public string ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; FirePropertyChanged("ExchangeRateType"); }
        }

        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }

        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
