using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// The balance calculation below a bank reconciliation statement: the uncleared debits and
    /// credits of this period and of earlier ones, and the balance as per bank as text with its
    /// " Dr" / " Cr" suffix ("0.00" when nil) and as a value. Written from its callers.
    /// </summary>
    public class BRSBalanceCalculationData : INotifyPropertyChanged
    {
        private decimal unclearedDebits, unclearedDebitsInCC, unclearedCredits, unclearedCreditsInCC, previousUnclearedDebits, previousUnclearedCredits, balanceAsPerBankValue;
        private string balanceAsPerBank = "0.00", balanceAsPerBankInCC = "0.00";
        public decimal UnclearedDebits { get { return unclearedDebits; } set { unclearedDebits = value; FirePropertyChanged("UnclearedDebits"); } }
        public decimal UnclearedDebitsInCC { get { return unclearedDebitsInCC; } set { unclearedDebitsInCC = value; FirePropertyChanged("UnclearedDebitsInCC"); } }
        public decimal UnclearedCredits { get { return unclearedCredits; } set { unclearedCredits = value; FirePropertyChanged("UnclearedCredits"); } }
        public decimal UnclearedCreditsInCC { get { return unclearedCreditsInCC; } set { unclearedCreditsInCC = value; FirePropertyChanged("UnclearedCreditsInCC"); } }
        public decimal PreviousUnclearedDebits { get { return previousUnclearedDebits; } set { previousUnclearedDebits = value; FirePropertyChanged("PreviousUnclearedDebits"); } }
        public decimal PreviousUnclearedCredits { get { return previousUnclearedCredits; } set { previousUnclearedCredits = value; FirePropertyChanged("PreviousUnclearedCredits"); } }
        public string BalanceAsPerBank { get { return balanceAsPerBank; } set { balanceAsPerBank = value; FirePropertyChanged("BalanceAsPerBank"); } }
        public string BalanceAsPerBankInCC { get { return balanceAsPerBankInCC; } set { balanceAsPerBankInCC = value; FirePropertyChanged("BalanceAsPerBankInCC"); } }
        public decimal BalanceAsPerBankValue { get { return balanceAsPerBankValue; } set { balanceAsPerBankValue = value; FirePropertyChanged("BalanceAsPerBankValue"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
