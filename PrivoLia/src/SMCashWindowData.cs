/*
 * Holds the values shown by a cash-and-card payment window and raises PropertyChanged for each
 * property set through a setter other than CardNo's. Assigning Cash or Card recomputes Balance and
 * Refund against BalanceBillVaue. Whatever the payments fall short of the bill goes to Balance,
 * and any overpayment goes to Refund. BalanceBillVaue should be set before Cash or Card, because
 * changing it alone triggers no recalculation. BillValue and IntermediateBalance are stored and
 * announced but take no part in the calculation.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class SMCashWindowData : INotifyPropertyChanged
    {
        decimal billValue = 0;
        decimal balance = 0;
        /// <summary>
        /// Amount still owed that Cash and Card are measured against.
        /// </summary>
        decimal balanceBillVaue = 0;
        decimal refund = 0;
        decimal cash = 0;
        decimal card = 0;
        decimal intermediateBalance = 0;
        string customer = string.Empty;
        string mobileNo = string.Empty;
        string cardNo = string.Empty;

        public string Customer
        {
            get
            {
                return customer;
            }
            set
            {
                customer = value;
                FirePropertyChanged("Customer");
            }
        }
        public string MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }
        public decimal Refund
        {
            get
            {
                return refund;
            }
            set
            {
                refund = value;
                FirePropertyChanged("Refund");
            }
        }
        public decimal IntermediateBalance
        {
            get
            {
                return intermediateBalance;
            }
            set
            {
                intermediateBalance = value;
                FirePropertyChanged("IntermediateBalance");
            }
        }
        public decimal Card
        {
            get
            {
                return card;
            }
            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }
        public decimal BalanceBillVaue
        {
            get
            {
                return balanceBillVaue;
            }
            set
            {
                balanceBillVaue = value;
                FirePropertyChanged("BalanceBillVaue");
            }
        }
        public decimal BillValue
        {
            get
            {
                return billValue;
            }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }
        public decimal Cash
        {
            get
            {
                return cash;
            }
            set
            {
                cash = value;
                FirePropertyChanged("Cash");
            }
        }
        /// <summary>
        /// Unlike every other property here, its setter raises no change notification, so bound
        /// controls do not see new values.
        /// </summary>
        public string CardNo
        {
            get
            {
                return cardNo;
            }
            set
            {
                cardNo = value;
            }
        }

        /// <summary>
        /// The empty delegate gives the event a handler from the start. As a result, the null check
        /// below passes even when no outside handler is attached, and the Cash/Card recalculation
        /// still runs.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Only Cash and Card trigger a recalculation. Balance and Refund are set
                    // inside GetBalanceAndRefund, and their notifications fall through both
                    // branches, so there is no recursion.
                    if (propertyName == "Cash")
                    {
                        GetBalanceAndRefund();
                    }
                    else if (propertyName == "Card")
                    {
                        GetBalanceAndRefund();
                    }
                }
            }
        }

        /// <summary>
        /// Compares total paid with the amount owed and sets both results, so exactly one of
        /// Balance and Refund can be non-zero. With BalanceBillVaue 1000, Card 300 and Cash 500,
        /// Balance is 200 and Refund is 0. With Cash raised to 900, Balance is 0 and Refund is 200.
        /// </summary>
        void GetBalanceAndRefund()
        {
            // Exact payment counts as the first case and gives Balance 0 and Refund 0.
            if ((balanceBillVaue - (card + cash)) >= 0)
            {
                Balance = balanceBillVaue - card - cash;
                Refund = 0;
            }
            else
            {
                Balance = 0;
                // The whole overpayment, card included, is reported as Refund.
                Refund = cash + card - balanceBillVaue;
            }
        }
    }
}
