using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// One other-cost line (freight, handling and the like) of a purchase.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class OtherCostsData : INotifyPropertyChanged
    {
        private CommonMstData account = new CommonMstData();
        private decimal amount = decimal.Zero;
        private decimal amountInCC = decimal.Zero;
        private int byQty = 0;
        private int byValue = 0;
        private decimal exchangeRate = decimal.Zero;
        private CommonMstData executive = new CommonMstData();
        private string lineInfo = string.Empty;

        public CommonMstData Account
        {
            get { return account; }
            set { account = value; FirePropertyChanged("Account"); }
        }

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanged("Amount"); }
        }

        public decimal AmountInCC
        {
            get { return amountInCC; }
            set { amountInCC = value; FirePropertyChanged("AmountInCC"); }
        }

        public int ByQty
        {
            get { return byQty; }
            set { byQty = value; FirePropertyChanged("ByQty"); }
        }

        public int ByValue
        {
            get { return byValue; }
            set { byValue = value; FirePropertyChanged("ByValue"); }
        }

        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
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
