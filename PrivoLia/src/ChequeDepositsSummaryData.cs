using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Footer of a cheque deposit: the totals of the cheque rows.
    /// </summary>
    public class ChequeDepositsSummaryData : INotifyPropertyChanged
    {
        private decimal qty = decimal.Zero;
        private decimal amount = decimal.Zero;

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanged("Amount"); }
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
