using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One cheque of a cheque deposit.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class ChequeDepositsBodyData : INotifyPropertyChanged
    {
        private ChequeDepositsViewModel _viewModel;

        private decimal amount = decimal.Zero;
        private string bank = string.Empty;
        private string chequeNo = string.Empty;
        private string currencyNote = string.Empty;
        private string drawer = string.Empty;
        private decimal qty = decimal.Zero;
        private int rNo = 0;
        private decimal rate = decimal.Zero;
        private string town = string.Empty;

        public ChequeDepositsBodyData(ChequeDepositsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanged("Amount"); }
        }

        public string Bank
        {
            get { return bank; }
            set { bank = value; FirePropertyChanged("Bank"); }
        }

        public string ChequeNo
        {
            get { return chequeNo; }
            set { chequeNo = value; FirePropertyChanged("ChequeNo"); }
        }

        public string CurrencyNote
        {
            get { return currencyNote; }
            set { currencyNote = value; FirePropertyChanged("CurrencyNote"); }
        }

        public string Drawer
        {
            get { return drawer; }
            set { drawer = value; FirePropertyChanged("Drawer"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        public int RNo
        {
            get { return rNo; }
            set { rNo = value; FirePropertyChanged("RNo"); }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }

        public string Town
        {
            get { return town; }
            set { town = value; FirePropertyChanged("Town"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
