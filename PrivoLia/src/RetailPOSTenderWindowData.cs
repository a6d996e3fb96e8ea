/*
 * Holds the amounts shown in the POS tender window and splits what is payable between credits,
 * card and cash without reference to a view model. Only Card, Cash and the five credit amounts
 * pass true to FirePropertyChanged, so they alone run OnPropertyChanged; BillValue and the other
 * totals simply store and notify. The split is computed from whatever BillValue holds at the time
 * a payment or credit is set, so BillValue should be in place first. The arithmetic follows the
 * summary data class, except that the shortfall goes to Balance, card overpayment clears Cash, and
 * the credit-excess path resets Card and Cash through their properties.
 */
using TalleTor;
using System;
using System.Windows;
using System.Windows.Controls;

namespace PrivoLia
{
    public class RetailPOSTenderWindowData: System.ComponentModel.INotifyPropertyChanged
    {
        #region Properties
        private string creditVoucherNo = string.Empty;
        public string CreditVoucherNo
        {
            set
            {
                creditVoucherNo = value;
                FirePropertyChanged("CreditVoucherNo", false);
            }
            get
            {
                return creditVoucherNo;
            }
        }

        private string cardNo = string.Empty;
        public string CardNo
        {
            set
            {
                cardNo = value;
                FirePropertyChanged("CardNo", false);
            }
            get
            {
                return cardNo;
            }
        }

        /// <summary>
        /// Setting Card re-splits the payment: cash is cleared when the card covers the remainder,
        /// and otherwise cash is set to the rest.
        /// </summary>
        private decimal card = 0;
        public decimal Card
        {
            set
            {
                card = value;
                FirePropertyChanged("Card", true);
            }
            get
            {
                return card;
            }
        }

        /// <summary>
        /// Shortfall still owed after cash, card and credits; unlike BillValue, the calculations
        /// write it rather than read it.
        /// </summary>
        private decimal balance = 0;
        public decimal Balance
        {
            set
            {
                balance = value;
                FirePropertyChanged("Balance", false);
            }
            get
            {
                return balance;
            }
        }

        /// <summary>
        /// Only notifies, so changing it does not re-split the tender; the next Cash, Card or
        /// credit set uses the new value.
        /// </summary>
        private decimal billValue = 0;
        public decimal BillValue
        {
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue", false);
            }
            get
            {
                return billValue;
            }
        }

        private decimal cash = 0;
        public decimal Cash
        {
            set
            {
                cash = value;
                FirePropertyChanged("Cash", true);
            }
            get
            {
                return cash;
            }
        }

        /// <summary>
        /// Charges, Deductions, Net, Roundoff, BillDiscRate and BillDisc only store and notify; no
        /// calculation in this class reads them.
        /// </summary>
        private decimal charges = 0;
        public decimal Charges
        {
            set
            {
                charges = value;
                FirePropertyChanged("Charges", false);
            }
            get
            {
                return charges;
            }
        }

        private decimal deductions = 0;
        public decimal Deductions
        {
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions", false);
            }
            get
            {
                return deductions;
            }
        }

        private decimal net = 0;
        public decimal Net
        {
            set
            {
                net = value;
                FirePropertyChanged("Net", false);
            }
            get
            {
                return net;
            }
        }

        private decimal roundoff = 0;
        public decimal Roundoff
        {
            set
            {
                roundoff = value;
                FirePropertyChanged("Roundoff", false);
            }
            get
            {
                return roundoff;
            }
        }

        /// <summary>
        /// One of the five credit amounts subtracted from BillValue; setting any of them resets
        /// Card to zero and assigns the remainder to Cash.
        /// </summary>
        private decimal creditVoucherAmount = 0;
        public decimal CreditVoucherAmount
        {
            set
            {
                creditVoucherAmount = value;
                FirePropertyChanged("CreditVoucherAmount", true);
            }
            get
            {
                return creditVoucherAmount;
            }
        }

        private decimal exchangeAmount = 0;
        public decimal ExchangeAmount
        {
            set
            {
                exchangeAmount = value;
                FirePropertyChanged("ExchangeAmount", true);
            }
            get
            {
                return exchangeAmount;
            }
        }

        private decimal couponsAmount = 0;
        public decimal CouponsAmount
        {
            set
            {
                couponsAmount = value;
                FirePropertyChanged("CouponsAmount", true);
            }
            get
            {
                return couponsAmount;
            }
        }

        private decimal redimValue = 0;
        public decimal RedimValue
        {
            set
            {
                redimValue = value;
                FirePropertyChanged("RedimValue", true);
            }
            get
            {
                return redimValue;
            }
        }

        /// <summary>
        /// Amount due back; written by the calculations but never read by them.
        /// </summary>
        private decimal refund = 0;
        public decimal Refund
        {
            set
            {
                refund = value;
                FirePropertyChanged("Refund", false);
            }
            get
            {
                return refund;
            }
        }

        private decimal billDiscRate = 0;
        public decimal BillDiscRate
        {
            set
            {
                billDiscRate = value;
                FirePropertyChanged("BillDiscRate", false);
            }
            get
            {
                return billDiscRate;
            }
        }

        private decimal billDisc = 0;
        public decimal BillDisc
        {
            set
            {
                billDisc = value;
                FirePropertyChanged("BillDisc", false);
            }
            get
            {
                return billDisc;
            }
        }

        /// <summary>
        /// Bill minus credits, floored at zero; stored without raising PropertyChanged.
        /// </summary>
        private decimal totalValue = 0;
        public decimal TotalValue
        {
            set
            {
                totalValue = value;
            }
            get
            {
                return totalValue;
            }
        }

        private string customer = string.Empty;
        public string Customer
        {
            set
            {
                customer = value;
                FirePropertyChanged("Customer", false);
            }
            get
            {
                return customer;
            }
        }

        private string mobileNo = string.Empty;
        public string MobileNo
        {
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo", false);
            }
            get
            {
                return mobileNo;
            }
        }

        private decimal totalQty = 0;
        public decimal TotalQty
        {
            set
            {
                totalQty = value;
                FirePropertyChanged("TotalQty", false);
            }
            get
            {
                return totalQty;
            }
        }

        private decimal gross = 0;
        public decimal Gross
        {
            set
            {
                gross = value;
                FirePropertyChanged("Gross", false);
            }
            get
            {
                return gross;
            }
        }

        private decimal itemsDisc = 0;
        public decimal ItemsDisc
        {
            set
            {
                itemsDisc = value;
                FirePropertyChanged("ItemsDisc", false);
            }
            get
            {
                return itemsDisc;
            }
        }

        private decimal giftVoucherAmount = 0;
        public decimal GiftVoucherAmount
        {
            set
            {
                giftVoucherAmount = value;
                FirePropertyChanged("GiftVoucherAmount", true);
            }
            get
            {
                return giftVoucherAmount;
            }
        }
        #endregion

        #region Constructor
        public RetailPOSTenderWindowData()
        {
        }

        #endregion

        #region Events
        /// <summary>
        /// The do-nothing initial handler keeps the delegate non-null, so raising the event needs
        /// no subscriber.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = new System.ComponentModel.PropertyChangedEventHandler((c, g) => { });

        /// <summary>
        /// Raises PropertyChanged for any non-empty name, and only when isProperty is true does it
        /// then run the recalculation.
        /// </summary>
        private void FirePropertyChanged(string propertyName, bool isProperty)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    if (isProperty)
                        OnPropertyChanged(propertyName);
                }
            }
        }
        #endregion

        #region For calculations
        /// <summary>
        /// Handles only payment and credit changes. Each branch assigns Card or Cash through their
        /// properties, so one set can run the other branches before it finishes.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (propertyName == "CouponsAmount" || propertyName == "RedimValue" || propertyName == "CreditVoucherAmount" || propertyName == "ExchangeAmount" || propertyName=="GiftVoucherAmount")
            {
                // The amount left after the five credits is also used for TotalValue, floored at
                // zero.
                if ((billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount) > 0)
                    TotalValue = (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount);
                else
                    TotalValue = 0;

                // When any credit is present, a positive remainder goes entirely to cash with the
                // card reset; with no credits, the same happens only when the remainder is
                // positive.
                if ((creditVoucherAmount > 0 || exchangeAmount > 0 || redimValue > 0 || couponsAmount > 0 || giftVoucherAmount>0))
                {
                    if ((billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount) > 0)
                    {
                        Card = 0;
                        Cash = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount - Card;
                    }
                    else
                    {
                        // Both are set through their properties, so the Card and Cash branches run
                        // and already compute the credit excess as Refund. For example, bill 500
                        // with a 600 gift voucher gives Refund 100 before the line below sets it
                        // again.
                        Card = 0; Cash = 0;
                        Refund = creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount - billValue;
                        TotalValue = 0;
                    }
                }
                else
                {
                    if ((billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount) > 0)
                    {
                        Card = 0;
                        Cash = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount - Card;
                    }
                }
            }
            else if (propertyName.Equals("Cash"))
            {
                if (billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount - giftVoucherAmount >= 0)
                {
                    // Equivalent to cash + card + credits being at least the bill. With bill 500,
                    // coupon 50 and card 200, cash 300 gives Refund 50, while cash 200 gives
                    // Balance 50.
                    if (cash >= (billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount - giftVoucherAmount - card))
                    {
                        Refund = cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount + card - billValue;
                        Balance = 0;
                    }
                    else if ((cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount + card) < billValue)
                    {
                        Refund = 0;
                        Balance = billValue - (cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount + card);
                    }
                }
                else
                {
                    // When the credits alone exceed the bill, the cash entered is added to the
                    // credit excess already due back.
                    Refund = cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount + card - billValue;
                    Balance = 0;
                }
            }
            else if (propertyName.Equals("Card"))
            {
                if (billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount - giftVoucherAmount >= 0)
                {
                    // When the card covers the remainder, Cash is cleared first. For example, bill
                    // 500, coupon 50 and card 500 give Cash 0 and Refund 50.
                    if (card >= billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount - giftVoucherAmount)
                    {
                        Cash = 0;
                        Refund = card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount - billValue;
                        Balance = 0;
                    }
                    else if ((card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount) < billValue)
                    {
                        // Cash takes the rest, for example 250 for bill 500, coupon 50 and card
                        // 200. This set runs the Cash branch, which leaves Refund and Balance at
                        // zero.
                        Cash = billValue - card - creditVoucherAmount - exchangeAmount - redimValue - couponsAmount - giftVoucherAmount;
                        Refund = 0;
                        Balance = 0;
                    }
                }
                else
                {
                    // The credits already exceed the bill, so Cash is cleared and the refund is
                    // the card amount plus the credit excess.
                    Cash = 0;
                    Refund = card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount - billValue;
                    Balance = 0;
                }
            }
        }
        #endregion
    }
}
