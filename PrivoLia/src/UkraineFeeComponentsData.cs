using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The details of a fee component master: its account, currency, due days, interest and whether it is posted to the accounts.
    /// </summary>
    public class UkraineFeeComponentsData : INotifyPropertyChanged
    {
        private PartyMstData _account = new PartyMstData();
        private string _currency = string.Empty;
        private int _dueDays = 0;
        private decimal _interest = decimal.Zero;
        private int _requiredFinancialPosting = 0;

        public PartyMstData Account { get { return _account; } set { _account = value; FirePropertyChanged("Account"); } }
        public string Currency { get { return _currency; } set { _currency = value; FirePropertyChanged("Currency"); } }
        public int DueDays { get { return _dueDays; } set { _dueDays = value; FirePropertyChanged("DueDays"); } }
        public decimal Interest { get { return _interest; } set { _interest = value; FirePropertyChanged("Interest"); } }
        public int RequiredFinancialPosting { get { return _requiredFinancialPosting; } set { _requiredFinancialPosting = value; FirePropertyChanged("RequiredFinancialPosting"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
