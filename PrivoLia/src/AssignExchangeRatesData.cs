using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Row of the currency exchange rate assignment: the currency, rate type and rate from a date
    /// on; the header row holds the date and the last voucher shown.
    /// </summary>
    public class AssignExchangeRatesData : INotifyPropertyChanged
    {
        private DateTime effectiveFrom = DateTime.Today;
        private string lastVNo = string.Empty;
        private CommonMstData currency = new CommonMstData();
        private CommonMstData exchangeRateType = new CommonMstData();
        private decimal exchangeRate;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

        public DateTime EffectiveFrom { get { return effectiveFrom; } set { effectiveFrom = value; FirePropertyChanged("EffectiveFrom"); } }
        public string EffectiveFromDateAsString { get { return EffectiveFrom.ToString("yyyy-MM-dd"); } }
        public string LastVNo { get { return lastVNo; } set { lastVNo = value; FirePropertyChanged("LastVNo"); } }
        public CommonMstData Currency { get { return currency; } set { currency = value; FirePropertyChanged("Currency"); } }
        public CommonMstData ExchangeRateType { get { return exchangeRateType; } set { exchangeRateType = value; FirePropertyChanged("ExchangeRateType"); } }
        public decimal ExchangeRate { get { return exchangeRate; } set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); } }
        public string ErrorLabel { get { return errorLabel; } set { errorLabel = value; FirePropertyChanged("ErrorLabel"); } }
        public string ToolTip { get { return toolTip; } set { toolTip = value; FirePropertyChanged("ToolTip"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
