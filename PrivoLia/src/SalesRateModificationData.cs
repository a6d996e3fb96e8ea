using System;
using System.ComponentModel;
using TalleTor.DataModel;

namespace PrivoLia
{
    /// <summary>
    /// The rates shown by the sales rate modification screen.
    /// </summary>
    public class SalesRateModificationData : INotifyPropertyChanged
    {
        private decimal _ratioWithVAT = decimal.Zero;
        private decimal _ratioWithoutVAT = decimal.Zero;
        private decimal _pRate = decimal.Zero;
        private decimal _exchangeRate = decimal.Zero;
        private decimal _newExchangeRate = decimal.Zero;
        private string _profitPerc = string.Empty;
        private CommonMstData _currency = new CommonMstData();
        private decimal _salesRate = decimal.Zero;

        public decimal RatioWithVAT { get { return _ratioWithVAT; } set { _ratioWithVAT = value; FirePropertyChanged("RatioWithVAT"); } }
        public decimal RatioWithoutVAT { get { return _ratioWithoutVAT; } set { _ratioWithoutVAT = value; FirePropertyChanged("RatioWithoutVAT"); } }
        public decimal PRate { get { return _pRate; } set { _pRate = value; FirePropertyChanged("PRate"); } }
        public decimal ExchangeRate { get { return _exchangeRate; } set { _exchangeRate = value; FirePropertyChanged("ExchangeRate"); } }
        public decimal NewExchangeRate { get { return _newExchangeRate; } set { _newExchangeRate = value; FirePropertyChanged("NewExchangeRate"); } }
        public string ProfitPerc { get { return _profitPerc; } set { _profitPerc = value; FirePropertyChanged("ProfitPerc"); } }
        public CommonMstData Currency { get { return _currency; } set { _currency = value; FirePropertyChanged("Currency"); } }
        public decimal SalesRate { get { return _salesRate; } set { _salesRate = value; FirePropertyChanged("SalesRate"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
