/*
 * Holds the amounts of a retail cash payment window and recomputes cash, refund and balance when
 * Cash or Card is set. Those two setters pass a flag that sends control into OnPropertyChanges,
 * which works out the amount still due: the bill less exchange, credit voucher, redeem value,
 * coupons, adjustment and gift voucher. These deduction amounts raise no event and trigger no
 * recalculation, so they must be set before Cash or Card for the results to include them. Setting
 * Card can set Cash, which reruns the cash calculation before the card branch writes its own
 * Refund and Balance.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class RetailPOSCashWindowData : INotifyPropertyChanged
    {
        private decimal billValue = decimal.Zero;

        private decimal balance = decimal.Zero;

        private decimal refund = decimal.Zero;

        private decimal cash = decimal.Zero;

        private decimal card = decimal.Zero;

        private string customer = string.Empty;

        private string mobileNo = string.Empty;

        private decimal creditVoucherAmount = decimal.Zero;
        private decimal redimValue = decimal.Zero;
        private decimal exchangeAmount = decimal.Zero;

        private decimal couponsAmount = decimal.Zero;

        private decimal adjusted = decimal.Zero;

        private decimal giftVoucherAmount = decimal.Zero;

        public string Customer
        {
            get
            {
                return customer;
            }
            set
            {
                customer = value;
                FirePropertyChanged("Customer", false);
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
                FirePropertyChanged("MobileNo", false);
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
                FirePropertyChanged("Refund", false);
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
                FirePropertyChanged("Card", true);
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
                FirePropertyChanged("Balance", false);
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
                FirePropertyChanged("BillValue", false);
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
                FirePropertyChanged("Cash", true);
            }
        }

        public decimal CreditVoucherAmount
        {
            get
            {
                return creditVoucherAmount;
            }
            set
            {
                creditVoucherAmount = value;
            }
        }

        public decimal RedimValue
        {
            get
            {
                return redimValue;
            }
            set
            {
                redimValue = value;
            }
        }

        public decimal ExchangeAmount
        {
            get
            {
                return exchangeAmount;
            }
            set
            {
                exchangeAmount = value;
            }
        }

        public decimal CouponsAmount
        {
            get
            {
                return couponsAmount;
            }
            set
            {
                couponsAmount = value;
            }
        }

        public decimal Adjusted
        {
            get
            {
                return adjusted;
            }
            set
            {
                adjusted = value;
            }
        }

        public decimal GiftVoucherAmount
        {
            get
            {
                return giftVoucherAmount;
            }
            set
            {
                giftVoucherAmount = value;
            }
        }

        /// <summary>
        /// Starts with an empty handler, so the event is non-null even with no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        
        /// <summary>
        /// The event is raised before recalculation, so handlers see the new Cash or Card value
        /// before Refund and Balance are updated.
        /// </summary>
        private void FirePropertyChanged(string propertyName, bool isProperty)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (isProperty)
                        OnPropertyChanges(propertyName);
                }
            }
        }

        private void OnPropertyChanges(string propertyName)
        {
            if (propertyName.Equals("Cash"))
            {
                // The net due is the bill less all deductions. If it is negative, the deductions
                // already exceed the bill, so the whole cash amount is refunded and the balance is
                // zero.
                if (billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount - adjusted - giftVoucherAmount >= decimal.Zero)
                {
                    // Cash covers what remains after the card payment. For example, bill 100,
                    // coupons 10, card 30 and cash 70 leave 60 due, so Refund = 70+10+30-100 = 10.
                    if (cash >= billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount - adjusted - giftVoucherAmount - card)
                    {
                        Refund = cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount + card - billValue;
                        Balance = decimal.Zero;
                    }
                    else if (cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount + card < billValue)
                    {
                        // The else-if condition is the exact complement of the check above, so one
                        // of the two branches always runs. For example, bill 100, card 30 and cash
                        // 50 give a balance of 20.
                        Refund = decimal.Zero;
                        Balance = billValue - (cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount + card);
                    }
                }
                else { Refund = cash; Balance = decimal.Zero; }
            }
            else if (propertyName.Equals("Card"))
            {
                // The card branch ignores any existing cash. If the net due is negative, Cash is
                // reset and the whole card amount is refunded.
                if (billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount - adjusted - giftVoucherAmount >= decimal.Zero)
                {
                    // When the card covers the net due, the cash is cleared. Setting Cash to zero
                    // reruns the cash calculation, and its Refund and Balance are then overwritten
                    // here. For example, bill 100 and card 120 give a refund of 20.
                    if (card >= billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount - adjusted - giftVoucherAmount)
                    {
                        Cash = decimal.Zero;
                        Refund = card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount - billValue;
                        Balance = decimal.Zero;
                    }
                    else if (card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount< billValue)
                    {
                        // When the card falls short, Cash is filled with the remainder. For
                        // example, bill 100, coupons 10 and card 50 give Cash = 40. That set
                        // reruns the cash calculation, which yields zero refund and zero balance;
                        // both are then set to zero again explicitly.
                        Cash = billValue - card - creditVoucherAmount - exchangeAmount - redimValue - couponsAmount - adjusted - giftVoucherAmount ;
                        Refund = decimal.Zero;
                        Balance = decimal.Zero;
                    }
                }
                else { Cash = decimal.Zero; Refund = card; Balance = decimal.Zero; }
            }
        }
    }
}
