using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// Footer of the other services request: totals of the rows and the collection.
    /// </summary>
    public class OtherServicesSummaryData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private decimal gross = 0;
        public decimal Gross { get { return gross; } set { gross = value; FirePropertyChanged("Gross"); } }

        private decimal disc = 0;
        public decimal Disc { get { return disc; } set { disc = value; FirePropertyChanged("Disc"); } }

        private decimal grossMinusDisc = 0;
        public decimal GrossMinusDisc { get { return grossMinusDisc; } set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); } }

        private decimal amount = 0;
        public decimal Amount { get { return amount; } set { amount = value; FirePropertyChanged("Amount"); } }

        private decimal totalAmount = 0;
        public decimal TotalAmount { get { return totalAmount; } set { totalAmount = value; FirePropertyChanged("TotalAmount"); } }

        private CommonMstData roundoffType = new CommonMstData();
        public CommonMstData RoundoffType { get { return roundoffType; } set { roundoffType = value; FirePropertyChanged("RoundoffType"); } }

        private decimal roundoff = 0;
        public decimal Roundoff { get { return roundoff; } set { roundoff = value; FirePropertyChanged("Roundoff"); } }

        private decimal net = 0;
        public decimal Net { get { return net; } set { net = value; FirePropertyChanged("Net"); } }

        private decimal billValue = 0;
        public decimal BillValue { get { return billValue; } set { billValue = value; FirePropertyChanged("BillValue"); } }

        private decimal cash = 0;
        public decimal Cash { get { return cash; } set { cash = value; FirePropertyChanged("Cash"); } }

        private decimal card = 0;
        public decimal Card { get { return card; } set { card = value; FirePropertyChanged("Card"); } }

        private decimal refund = 0;
        public decimal Refund { get { return refund; } set { refund = value; FirePropertyChanged("Refund"); } }

        private decimal balance = 0;
        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
    }
}
