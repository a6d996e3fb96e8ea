using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A currency master: its master record, symbol and country.
    /// </summary>
    public class CurrencyMstData : INotifyPropertyChanged
    {
        private CommonMstData baseData = new CommonMstData();
        private string currencySymbol = string.Empty;
        private string currencyCountry = string.Empty;

        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        public string CurrencySymbol
        {
            get { return currencySymbol; }
            set { currencySymbol = value; FirePropertyChanged("CurrencySymbol"); }
        }

        public string CurrencyCountry
        {
            get { return currencyCountry; }
            set { currencyCountry = value; FirePropertyChanged("CurrencyCountry"); }
        }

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
