/*
 * Holds one currency entry: the chosen currency and rate type, an exchange rate that starts at 1,
 * and cash, amount and converted-amount figures that start at 0. Every setter stores its value and
 * then calls FirePropertyChanges. That method raises PropertyChanged and then applies a follow-up
 * rule: a null Currency or ExchangeRateType is replaced with a new CommonMstData, and setting Cash
 * copies it into Amount and recomputes AmountInCC. Only the Cash path recomputes AmountInCC;
 * setting ExchangeRate or Amount directly leaves it unchanged.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    public class CurrenciesData : INotifyPropertyChanged
    {
        private CommonMstData currency = new CommonMstData();
        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }

        private CommonMstData exchangeRateType = new CommonMstData();
        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set
            {
                exchangeRateType = value;
                FirePropertyChanges("ExchangeRateType");
            }
        }

        /// <summary>
        /// Defaults to 1, so before a rate is set the Cash path makes AmountInCC equal to Amount.
        /// </summary>
        private decimal exchangeRate = 1;
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }

        private decimal currencyValue = 0;
        public decimal CurrencyValue
        {
            get { return currencyValue; }
            set
            {
                currencyValue = value;
                FirePropertyChanges("CurrencyValue");
            }
        }

        private decimal cash = 0;
        public decimal Cash
        {
            get { return cash; }
            set
            {
                cash = value;
                FirePropertyChanges("Cash");
            }
        }

        private decimal amount = 0;
        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanges("Amount");
            }
        }

        private decimal amountInCC = 0;
        public decimal AmountInCC
        {
            get { return amountInCC; }
            set
            {
                amountInCC = value;
                FirePropertyChanges("AmountInCC");
            }
        }

        /// <summary>
        /// Represents the method that will handle the <see cref="E:System.ComponentModel.INotifyPropertyChanged.PropertyChanged"/> event raised when a property is changed on a component.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public CurrenciesData() { }

        /// <summary>
        /// Raises PropertyChanged for the named property before running that property's follow-up
        /// rule, so listeners see the new value first. Because an empty handler is attached where
        /// the event is declared, the null check at the top does not skip this work.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Assigning null re-enters the setter with a fresh CommonMstData, so listeners
                    // get two notifications: one with null, then one with the replacement. The
                    // second pass finds a non-null value and stops.
                    if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Cash"))
                    {
                        // Amount must be set before AmountInCC because the product reads the
                        // amount field. With Cash = 50 and ExchangeRate = 1.5, Amount becomes 50
                        // and AmountInCC becomes 75, and each raises its own notification.
                        Amount = cash;
                        AmountInCC = amount * exchangeRate;
                    }
                }
            }
        }
    }
}
