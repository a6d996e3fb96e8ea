/*
 * Holds two bindable cost models: one allocated-cost line with an account, an amount, an exchange
 * rate and the converted amount, and a summary of totals and ratios. Every property setter stores
 * its value and then raises PropertyChanged. On the line model, setting Amount or AmountInCC
 * recalculates the other one through the exchange rate. A reentrancy flag stops these two updates
 * from triggering each other in a loop. Setting ExchangeRate alone recalculates neither amount.
 */
using TalleTor.Constants;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Transactions;

namespace PrivoLia
{
    public class AllocatedCostData : INotifyPropertyChanged
    {
        public ObservableCollection<AllocatedCostData> _allocatedCostsDataSource;

        /// <summary>
        /// Only raises the change event, so a new rate affects the amounts only when Amount or
        /// AmountInCC is set afterwards.
        /// </summary>
        public decimal ExchangeRate { get => exchangeRate; set { exchangeRate = value; FirePropertyChanged(nameof(ExchangeRate)); } }

        public CommonMstData Account { get => account; set { account = value; FirePropertyChanged(nameof(Account)); } }

        public decimal Amount { get => amount; set { amount = value; FirePropertyChanged(nameof(Amount)); } }

        public decimal AmountInCC { get => amountInCC; set { amountInCC = value; FirePropertyChanged(nameof(AmountInCC)); } }

        public int IsVAT { get => isVAT; set { isVAT = value; FirePropertyChanged(nameof(IsVAT)); } }

        public int IsBasis { get => isBasis; set { isBasis = value; FirePropertyChanged(nameof(IsBasis)); } }

        decimal exchangeRate = 0;

        CommonMstData account = new CommonMstData();

        decimal amount = 0;

        decimal amountInCC = 0;

        int isVAT = 0;

        int isBasis = 0;

        /// <summary>
        /// Set while one amount is updating the other, so the nested setter's event does not
        /// recalculate back.
        /// </summary>
        bool isEntered = false;

        /// <summary>
        /// Starts as an empty handler, so the event can be raised even when nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        public AllocatedCostData()
        {
        }

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // A null Account is replaced with an empty instance. This calls the setter
                    // again, and that second event finds a non-null value and stops.
                    if (propertyName == "Account")
                    {
                        if (Account == null)
                        {
                            Account = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Amount")
                    {
                        // For example, Amount 100 at rate 1.5 sets AmountInCC to 150. The
                        // AmountInCC event then sees the flag set and leaves Amount unchanged.
                        if (!isEntered)
                        {
                            isEntered = true;

                            // A zero or negative Amount gives AmountInCC 0 but leaves Amount as it
                            // was entered.
                            if (Amount > 0)
                            {
                                AmountInCC = amount * exchangeRate;
                            }
                            else
                            {
                                AmountInCC = 0;
                            }

                            isEntered = false;
                        }
                    }
                    else if (propertyName == "AmountInCC")
                    {
                        if (!isEntered)
                        {
                            isEntered = true;

                            // A positive rate is required so the division never divides by zero.
                            // Otherwise Amount becomes 0, for example 150 at rate 1.5 gives 100.
                            if (AmountInCC > 0 && ExchangeRate > 0)
                            {
                                Amount = amountInCC / exchangeRate;
                            }
                            else
                            {
                                Amount = 0;
                            }
                            isEntered = false;
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Unlike the line model, this summary derives nothing from its values; whoever sets them must
    /// keep them consistent.
    /// </summary>
    public class AllocatedCostsSummaryData : INotifyPropertyChanged
    {
        public decimal Amount { get => amount; set { amount = value; FirePropertyChanged(nameof(Amount)); } }

        public decimal AmountInCC { get => amountInCC; set { amountInCC = value; FirePropertyChanged(nameof(AmountInCC)); } }

        public decimal RatioWithVAT { get => ratioWithVAT; set { ratioWithVAT = value; FirePropertyChanged(nameof(RatioWithVAT)); } }

        public decimal RatioWithoutVAT { get => ratioWithoutVAT; set { ratioWithoutVAT = value; FirePropertyChanged(nameof(RatioWithoutVAT)); } }

        decimal amount = 0;

        decimal amountInCC = 0;

        decimal ratioWithVAT = 0;

        decimal ratioWithoutVAT = 0;

        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        public AllocatedCostsSummaryData()
        {
        }

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
