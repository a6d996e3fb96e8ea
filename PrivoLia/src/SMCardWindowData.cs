/*
 * Holds the values shown by a card-payment window and raises PropertyChanged for each property set
 * through its setter, so bound controls can refresh. Assigning Amount also recomputes Balance as
 * IntermediateBalance minus Amount, floored at zero. Balance is recomputed only when Amount is
 * assigned, so IntermediateBalance must be set first for the result to use it.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class SMCardWindowData : INotifyPropertyChanged
    {
        string cardNo = string.Empty;
        string approvalNo = string.Empty;
        decimal amount = 0;
        decimal balance = 0;
        decimal billValue = 0;
        decimal cash = 0;
        /// <summary>
        /// Base figure that Amount is subtracted from. Changing it alone does not update Balance.
        /// </summary>
        decimal intermediateBalance = 0;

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

        public string ApprovalNo
        {
            get
            {
                return approvalNo;
            }
            set
            {
                approvalNo = value;
                FirePropertyChanged("ApprovalNo");
            }
        }

        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }

        public string CardNo
        {
            get
            {
                return cardNo;
            }
            set
            {
                cardNo = value;
                FirePropertyChanged("CardNo");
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
        /// <summary>
        /// Stored and announced only. It takes no part in the Balance calculation here.
        /// </summary>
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


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event for the named property, then handles Amount specially. Because
        /// everything sits inside the null check, Balance is not recomputed while no handler is
        /// attached to PropertyChanged.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Amount")
                    {
                        
                        // With IntermediateBalance 500 and Amount 120, Balance becomes 380. With
                        // Amount 600, Balance becomes 0 rather than -100. Setting Balance
                        // re-enters this method under the name "Balance", which does not recurse.
                        if (intermediateBalance > amount)
                            Balance = intermediateBalance - amount;
                        else
                            Balance = 0;
                    }
                }
            }
        }
    }
}
