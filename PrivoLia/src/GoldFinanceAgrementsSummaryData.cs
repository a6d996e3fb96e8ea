/*
 * Holds one row of a gold finance agreement summary as a bindable model. Each value sits in a
 * private field behind a property, and most setters store the value and then raise PropertyChanged
 * with the property's name. Subscribers attach through a custom event accessor that swaps a shared
 * delegate field with a compare-and-swap loop. FirePropertyChanged reads that same field to
 * deliver notifications. An instance is built with a GoldFinanceViewModel reference, which the
 * class stores and does not read back.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class GoldFinanceAgrementsSummaryData : INotifyPropertyChanged
    {
        #region ModelProperties

        /// <summary>
        /// Decimals start at zero and strings at empty rather than null, so a fresh row shows 0 and
        /// blank text until values are assigned.
        /// </summary>
        private int rNo;
        private string date = string.Empty;
        private string item = string.Empty;
        private decimal weight = new decimal(0);
        private decimal netWeight = new decimal(0);
        private decimal currentRate = new decimal(0);
        private decimal eligiblePercentage = new decimal(0);
        private decimal eligibleAmount = new decimal(0);
        private decimal amountGiven = new decimal(0);
        private decimal balanceAmount = new decimal(0);
        private decimal amount = new decimal(0);
        private decimal interest = new decimal(0);
        private string strFinanceDate = string.Empty;
        private string strFinanceDueDate = string.Empty;
        private int select = 0;
        private string imagePath = string.Empty;
        private decimal balance = new decimal(0);
        private decimal paidInterest = new decimal(0);
        private string currentFinanceDate = string.Empty;
        private long againestTransId = 0;
        private int againestRNo = 0;

        #endregion

        #region publicProperties

        /// <summary>
        /// The RNo setter stores the value without raising PropertyChanged, so a binding that has
        /// already read it is not told about a later change.
        /// </summary>
        public int RNo
        {
            get { return rNo; }
            set { rNo = value; }
        }
        /// <summary>
        /// Setters make no old-versus-new comparison, so assigning the same value again still
        /// raises a notification.
        /// </summary>
        public decimal PaidInterest
        {
            get { return paidInterest; }
            set
            {
                paidInterest = value;
                FirePropertyChanged("PaidInterest");
            }
        }

        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        /// <summary>
        /// ImagePath also stores its value with no notification.
        /// </summary>
        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; }
        }

        /// <summary>
        /// Select is an int, and the code puts no range on it.
        /// </summary>
        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        public string Item
        {
            get { return item; }
            set
            {
                item = value;
                FirePropertyChanged("Item");
            }
        }

        public string CurrentFinanceDate
        {
            get { return currentFinanceDate; }
            set
            {
                currentFinanceDate = value;
                FirePropertyChanged("CurrentFinanceDate");
            }
        }

        public decimal Weight
        {
            get { return weight; }
            set
            {
                weight = value;
                FirePropertyChanged("Weight");
            }
        }

        public decimal Interest
        {
            get { return interest; }
            set
            {
                interest = value;
                FirePropertyChanged("Interest");
            }
        }

        public decimal NetWeight
        {
            get { return netWeight; }
            set
            {
                netWeight = value;
                FirePropertyChanged("NetWeight");
            }
        }

        public decimal CurrentRate
        {
            get { return currentRate; }
            set
            {
                currentRate = value;
                FirePropertyChanged("CurrentRate");
            }
        }

        public decimal EligiblePercentage
        {
            get { return eligiblePercentage; }
            set
            {
                eligiblePercentage = value;
                FirePropertyChanged("EligiblePercentage");
            }
        }

        public decimal EligibleAmount
        {
            get { return eligibleAmount; }
            set
            {
                eligibleAmount = value;
                FirePropertyChanged("EligibleAmount");
            }
        }

        public decimal AmountGiven
        {
            get { return amountGiven; }
            set
            {
                amountGiven = value;
                FirePropertyChanged("AmountGiven");
            }
        }

        public decimal BalanceAmount
        {
            get { return balanceAmount; }
            set
            {
                balanceAmount = value;
                FirePropertyChanged("BalanceAmount");
            }
        }

        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }

        /// <summary>
        /// Each notification string must match its property name exactly, because bindings match on
        /// that text. For example, renaming AgainestTransId without updating the literal would
        /// leave bound views stale.
        /// </summary>
        public long AgainestTransId
        {
            get { return againestTransId; }
            set
            {
                againestTransId = value;
                FirePropertyChanged("AgainestTransId");
            }
        }

        public int AgainestRNo
        {
            get { return againestRNo; }
            set
            {
                againestRNo = value;
                FirePropertyChanged("AgainestRNo");
            }
        }


        #endregion
        #region Constructors

        /// <summary>
        /// Holds the reference supplied at construction; nothing in this class reads it afterwards.
        /// </summary>
        private GoldFinanceViewModel _viewModel;

        /// <summary>
        /// This is the only constructor, so a row cannot be created without a view model argument.
        /// The argument is stored as given, with no null check.
        /// </summary>
        public GoldFinanceAgrementsSummaryData(GoldFinanceViewModel viewModel)
        {
             _viewModel = viewModel;
        }

        #endregion


        #region PropertyChanged

        /// <summary>
        /// A single delegate holds every PropertyChanged subscriber, and null means there are none.
        /// Because delegates are immutable, the add and remove accessors replace it as a whole.
        /// </summary>
        System.ComponentModel.PropertyChangedEventHandler PropertyChangedSubscribers = null;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free add: build a combined delegate from the last value seen, and let
            // CompareExchange install it only if the field still holds that value. If another
            // thread changed the field meanwhile, CompareExchange returns the newer value and the
            // loop retries from it. Example: the field holds A while one thread adds B and another
            // adds C. One swap wins and stores A+B; the other gets A+B back and retries to produce
            // A+B+C.
            add
            {
                System.ComponentModel.PropertyChangedEventHandler oldhandler;
                System.ComponentModel.PropertyChangedEventHandler currenthandler = PropertyChangedSubscribers;
                do
                {
                    oldhandler = currenthandler;
                    System.ComponentModel.PropertyChangedEventHandler combinedhandler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine((System.Delegate)oldhandler, (System.Delegate)value);
                    currenthandler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref PropertyChangedSubscribers, combinedhandler, oldhandler);
                } while (currenthandler != oldhandler);
            }
            // Removal uses the same retry loop. Delegate.Remove returns the original delegate
            // unchanged when the handler is not subscribed, and returns null once the last
            // subscriber is removed.
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler oldhandler;
                System.ComponentModel.PropertyChangedEventHandler currenthandler = PropertyChangedSubscribers;
                do
                {
                    oldhandler = currenthandler;
                    System.ComponentModel.PropertyChangedEventHandler depriciatedhandler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove((System.Delegate)oldhandler, (System.Delegate)value);
                    currenthandler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref PropertyChangedSubscribers, depriciatedhandler, oldhandler);
                } while (currenthandler != oldhandler);
            }
        }
        /// <summary>
        /// Raises PropertyChanged only when at least one subscriber exists and the name is
        /// non-empty. A null or empty name is skipped rather than sent as an all-properties change.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChangedSubscribers != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Invokes a local copy of the delegate. The subscribers run synchronously on
                    // the caller's thread, in the order they were added.
                    System.ComponentModel.PropertyChangedEventHandler handler = PropertyChangedSubscribers;
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}
