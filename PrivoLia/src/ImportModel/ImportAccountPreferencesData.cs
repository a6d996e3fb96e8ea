using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.ImportModel
{
    /// <summary>
    /// Preferences of one account being imported (Account is the account's name).
    /// </summary>
    public class ImportAccountPreferencesData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private string account = string.Empty;
        public string Account { get { return account; } set { account = value; FirePropertyChanged("Account"); } }

        private CommonMstData agent = new CommonMstData();
        public CommonMstData Agent { get { return agent; } set { agent = value; FirePropertyChanged("Agent"); } }

        private decimal billDiscRate = 0;
        public decimal BillDiscRate { get { return billDiscRate; } set { billDiscRate = value; FirePropertyChanged("BillDiscRate"); } }

        private int creditDays = 0;
        public int CreditDays { get { return creditDays; } set { creditDays = value; FirePropertyChanged("CreditDays"); } }

        private decimal creditLimit = 0;
        public decimal CreditLimit { get { return creditLimit; } set { creditLimit = value; FirePropertyChanged("CreditLimit"); } }

        private CommonMstData currency = new CommonMstData();
        public CommonMstData Currency { get { return currency; } set { currency = value; FirePropertyChanged("Currency"); } }

        private CommonMstData discStructure = new CommonMstData();
        public CommonMstData DiscStructure { get { return discStructure; } set { discStructure = value; FirePropertyChanged("DiscStructure"); } }

        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive { get { return executive; } set { executive = value; FirePropertyChanged("Executive"); } }

        private int leadDays = 0;
        public int LeadDays { get { return leadDays; } set { leadDays = value; FirePropertyChanged("LeadDays"); } }

        private CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList { get { return priceList; } set { priceList = value; FirePropertyChanged("PriceList"); } }

        private CommonMstData transporter = new CommonMstData();
        public CommonMstData Transporter { get { return transporter; } set { transporter = value; FirePropertyChanged("Transporter"); } }
    }
}
