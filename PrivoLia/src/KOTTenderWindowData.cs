using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One cash, card or cheque line of a restaurant bill's settlement (currency, rate, amount and
    /// the card or cheque details), and the tender window's totals. Written from its callers.
    /// </summary>
    public class KOTTenderWindowData : INotifyPropertyChanged
    {
        #region Tender line
        private CommonMstData currency = new CommonMstData();
        public CommonMstData Currency { get { return currency; } set { currency = value; FirePropertyChanged("Currency"); } }
        private CommonMstData exchangeRateType = new CommonMstData();
        public CommonMstData ExchangeRateType { get { return exchangeRateType; } set { exchangeRateType = value; FirePropertyChanged("ExchangeRateType"); } }
        private decimal exchangeRate = 1;
        public decimal ExchangeRate { get { return exchangeRate; } set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); } }
        private decimal amount;
        public decimal Amount { get { return amount; } set { amount = value; FirePropertyChanged("Amount"); } }
        private decimal amountInCC;
        public decimal AmountInCC { get { return amountInCC; } set { amountInCC = value; FirePropertyChanged("AmountInCC"); } }
        private string cardNo = string.Empty;
        public string CardNo { get { return cardNo; } set { cardNo = value; FirePropertyChanged("CardNo"); } }
        private string approvalNo = string.Empty;
        public string ApprovalNo { get { return approvalNo; } set { approvalNo = value; FirePropertyChanged("ApprovalNo"); } }
        private PartyMstData chequeAccount = new PartyMstData();
        public PartyMstData ChequeAccount { get { return chequeAccount; } set { chequeAccount = value; FirePropertyChanged("ChequeAccount"); } }
        private string insNo = string.Empty;
        public string InsNo { get { return insNo; } set { insNo = value; FirePropertyChanged("InsNo"); } }
        private DateTime insDate = DateTime.Today;
        public DateTime InsDate { get { return insDate; } set { insDate = value; FirePropertyChanged("InsDate"); } }
        private DateTime date = DateTime.Today;
        /// <summary>The day whose exchange rate the tender line takes.</summary>
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        #endregion

        #region Tender window totals
        private decimal billValue, gross, net, totalDisc, serviceCharges, roundoff, redimValue, cash, card, cheque, balance, refund;
        public decimal BillValue { get { return billValue; } set { billValue = value; FirePropertyChanged("BillValue"); } }
        public decimal Gross { get { return gross; } set { gross = value; FirePropertyChanged("Gross"); } }
        public decimal Net { get { return net; } set { net = value; FirePropertyChanged("Net"); } }
        public decimal TotalDisc { get { return totalDisc; } set { totalDisc = value; FirePropertyChanged("TotalDisc"); } }
        public decimal ServiceCharges { get { return serviceCharges; } set { serviceCharges = value; FirePropertyChanged("ServiceCharges"); } }
        public decimal Roundoff { get { return roundoff; } set { roundoff = value; FirePropertyChanged("Roundoff"); } }
        public decimal RedimValue { get { return redimValue; } set { redimValue = value; FirePropertyChanged("RedimValue"); } }
        public decimal Cash { get { return cash; } set { cash = value; FirePropertyChanged("Cash"); } }
        public decimal Card { get { return card; } set { card = value; FirePropertyChanged("Card"); } }
        public decimal Cheque { get { return cheque; } set { cheque = value; FirePropertyChanged("Cheque"); } }
        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
        public decimal Refund { get { return refund; } set { refund = value; FirePropertyChanged("Refund"); } }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
