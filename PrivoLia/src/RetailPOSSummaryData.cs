/*
 * Keeps the running totals of a retail POS bill and its tender split, and recalculates dependent
 * values whenever certain of them change. Each setter stores its field and calls
 * FirePropertyChanged, and when the flag passed there is true it also runs OnPropertyChanged. That
 * method changes Net, discount, charges, deductions and roundoff type into a rounded BillValue,
 * and changes BillValue, cash, card and the five credit amounts into Cash, Refund, BalanceTotal
 * and loyalty points. Branches assign other recalculating properties, so one set can cascade
 * through several branches. The view model passed to the constructor supplies the row list, header
 * exchange rate and loyalty definition the calculations read.
 */
using TalleTor;
using System;
using System.Windows;
using System.Windows.Controls;

namespace PrivoLia 
{
   /// <summary>
   /// The second argument each setter passes to FirePropertyChanged decides whether a set only
   /// notifies listeners or also starts a recalculation; only Cash, Card, Net, AfterRoundoff,
   /// BillValue, the five credit amounts, RoundoffType, BillDiscRate, BillDisc, Charges and
   /// Deductions pass true.
   /// </summary>
   public class RetailPOSSummaryData : System.ComponentModel.INotifyPropertyChanged
    {

        private decimal qty = 0;
        public decimal Qty
        {
            set
            {
                qty = value;
                FirePropertyChanged("Qty", false);
            }
            get
            {
                return qty;
            }
        }
        
        /// <summary>
        /// Setting Cash recomputes Refund and BalanceTotal against BillValue, card and all credits.
        /// The Card, BillValue and credit branches assign it as well, so the class itself often
        /// writes this value.
        /// </summary>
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
        /// Setting Card tests whether the card covers what remains after credits; if it does not,
        /// Cash is set to the remainder so card plus cash plus credits equals the bill.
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

        private decimal disc = 0;
        public decimal Disc
        {
            set
            {
                disc = value;
                FirePropertyChanged("Disc", false);
            }
            get
            {
                return disc;
            }
        }

        private decimal gMD = 0;
        public decimal GMD
        {
            set
            {
                gMD = value;
                FirePropertyChanged("GMD", false);
            }
            get
            {
                return gMD;
            }
        }

        private decimal vat = 0;
        public decimal VAT
        {
            set
            {
                vat = value;
                FirePropertyChanged("VAT", false);
            }
            get
            {
                return vat;
            }
        }

        private decimal cst = 0;
        public decimal CST
        {
            set
            {
                cst = value;
                FirePropertyChanged("CST", false);
            }
            get
            {
                return cst;
            }
        }

        /// <summary>
        /// Changing Net rescales BillDisc from the current BillDiscRate, spreads it over the rows
        /// and recomputes BillValue, so the rate rather than the discount amount is held fixed when
        /// Net moves.
        /// </summary>
        private decimal net = 0;
        public decimal Net
        {
            set
            {
                net = value;
                FirePropertyChanged("Net", true);
            }
            get
            {
                return net;
            }
        }

        private decimal assVal = 0;
        public decimal AssVal
        {
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal", false);
            }
            get
            {
                return assVal;
            }
        }

        /// <summary>
        /// BillValue minus the unrounded total, written only by the roundoff calculation; it is
        /// negative when the total is rounded down.
        /// </summary>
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
        /// Setting this reruns the roundoff calculation; its own value is not used by that
        /// calculation.
        /// </summary>
        private decimal afterRoundoff = 0;
        public decimal AfterRoundoff
        {
            set
            {
                afterRoundoff = value;
                FirePropertyChanged("AfterRoundoff", true);
            }
            get
            {
                return afterRoundoff;
            }
        }

        /// <summary>
        /// Amount payable after rounding. The roundoff calculation writes it, and every set
        /// re-splits the tender into cash, card and refund and recomputes loyalty points.
        /// </summary>
        private decimal billValue = 0;
        public decimal BillValue
        {
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue", true);
            }
            get
            {
                return billValue;
            }
        }

        /// <summary>
        /// Amount due back to the customer; the calculations here write it but do not read it.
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

        private string lastVNo = string.Empty;
        public string LastVno
        {
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVno", false);
            }
            get
            {
                return lastVNo;
            }
        }

        /// <summary>
        /// Stored without raising PropertyChanged.
        /// </summary>
        private string creditVoucherNo = string.Empty;
        public string CreditVoucherNo
        {
            set
            {
                creditVoucherNo = value;
            }
            get
            {
                return creditVoucherNo;
            }
        }

        /// <summary>
        /// One of the five credit amounts (with exchange, redeem, coupons and gift voucher)
        /// subtracted from BillValue before cash or card are counted; setting any of them re-splits
        /// the remainder.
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

        /// <summary>
        /// Stored without raising PropertyChanged.
        /// </summary>
        private long pendingId = 0;
        public long PendingId 
        {
            set
            {
                pendingId = value;
            }
            get
            {
                return pendingId;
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
        /// Stored without raising PropertyChanged, and no calculation here reads it.
        /// </summary>
        private bool inclusive = false;
        public bool Inclusive
        {
            set
            {
                inclusive = value;
            }
            get
            {
                return inclusive;
            }
        }

        /// <summary>
        /// The setter turns null into a new MstType, so the field is never null and the roundoff
        /// calculation reads Name without a check; every set reruns that calculation.
        /// </summary>
        private PrivoLia.MstType roundoffType = new PrivoLia.MstType(); 
        public PrivoLia.MstType RoundoffType
        {
            set
            {
                roundoffType = value != null ? value : new PrivoLia.MstType();
                FirePropertyChanged("RoundoffType", true);
            }
            get
            {
                return roundoffType;
            }
        }

        private decimal availbleLoyalityPoints = 0;
        public decimal AvailableLoyalityPoints
        {
            set
            {
                availbleLoyalityPoints = value;
                FirePropertyChanged("AvailableLoyalityPoints", false);
            }
            get
            {
                return availbleLoyalityPoints;
            }
        }

        private decimal redimLoyalityPoints = 0;
        public decimal RedimLoyalityPoints
        {
            set
            {
                redimLoyalityPoints = value;
                FirePropertyChanged("RedimLoyalityPoints", false);
            }
            get
            {
                return redimLoyalityPoints;
            }
        }

        private decimal inclGross = 0;
        public decimal InclGross 
        {
            set
            {
                inclGross = value;
                FirePropertyChanged("InclGross", false);
            }
            get
            {
                return inclGross;
            }
        }
        
        private decimal mrpAmount = 0;
        public decimal MRPAmount
        {
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount", false);
            }
            get
            {
                return mrpAmount;
            }
        }

        #region New Bill Discount for multiple discounts
        /// <summary>
        /// Bill minus the five credits, floored at zero; stored without raising PropertyChanged.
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

        /// <summary>
        /// Percentage of Net; setting it recomputes BillDisc as Net times rate over 100, so Net
        /// 1000 at rate 10 gives 100.
        /// </summary>
        private decimal billDiscRate = 0;
        public decimal BillDiscRate 
        {
            set
            {
                billDiscRate = value;
                FirePropertyChanged("BillDiscRate", true);
            }
            get
            {
                return billDiscRate;
            }
        }

        /// <summary>
        /// Setting the amount back-computes the rate when Net is positive, so 50 on Net 1000 gives
        /// rate 5; with Net zero the rate keeps its old value.
        /// </summary>
        private decimal billDisc = 0;
        public decimal BillDisc
        {
            set
            {
                billDisc = value;
                FirePropertyChanged("BillDisc", true);
            }
            get
            {
                return billDisc;
            }
        }

        /// <summary>
        /// Derived from BillValue by the BillValue branch when loyalty points are enabled.
        /// </summary>
        private decimal loyalityPoints = 0;
        public decimal LoyalityPoints
        {
            set
            {
                loyalityPoints = value;
                FirePropertyChanged("LoyalityPoints", false);
            }
            get
            {
                return loyalityPoints;
            }
        }

        private decimal grossInCC = 0;
        public decimal GrossInCC
        {
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC", false);
            }
            get
            {
                return grossInCC;
            }
        }

        private decimal discInCC = 0;
        public decimal DiscInCC
        {
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC", false);
            }
            get
            {
                return discInCC;
            }
        }

        private decimal vatInCC = 0;
        public decimal VATInCC
        {
            set
            {
                vatInCC = value;
                FirePropertyChanged("VATInCC", false);
            }
            get
            {
                return vatInCC;
            }
        }

        private decimal cstInCC = 0;
        public decimal CSTInCC
        {
            set
            {
                cstInCC = value;
                FirePropertyChanged("CSTInCC", false);
            }
            get
            {
                return cstInCC;
            }
        }

        private decimal netInCC = 0;
        public decimal NetInCC
        {
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC", false);
            }
            get
            {
                return netInCC;
            }
        }

        private decimal gmdInCC = 0;
        public decimal GMDInCC
        {
            set
            {
                gmdInCC = value;
                FirePropertyChanged("GMDInCC", false);
            }
            get
            {
                return gmdInCC;
            }
        }

        private decimal assValInCC = 0;
        public decimal AssValInCC
        {
            set
            {
                assValInCC = value;
                FirePropertyChanged("AssValInCC", false);
            }
            get
            {
                return assValInCC;
            }
        }


        /// <summary>
        /// Read by the row spreading and loyalty calculations with no null check, so it must be a
        /// working view model before Net, a discount or BillValue is set.
        /// </summary>
        RetailPOSViewModel _viewModel;
        public RetailPOSSummaryData(RetailPOSViewModel viewModel)
        {
            _viewModel = viewModel;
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

        /// <summary>
        /// Stored without raising PropertyChanged.
        /// </summary>
        private int rowCount = 0;
        public int RowCount
        {
            set
            {
                rowCount = value;
            }
            get
            {
                return rowCount;
            }
        }

        private decimal addlDisc = 0;
        public decimal AddlDisc
        {
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc", false);
            }
            get
            {
                return addlDisc;
            }
        }

        private decimal totalDisc = 0;
        public decimal TotalDisc
        {
            set
            {
                totalDisc = value;
                FirePropertyChanged("TotalDisc", false);
            }
            get
            {
                return totalDisc;
            }
        }

        /// <summary>
        /// Shortfall still owed after cash, card and credits. The Cash branch sets it, but its own
        /// setter raises no PropertyChanged.
        /// </summary>
        private decimal balanceTotal = 0;
        public decimal BalanceTotal
        {
            set
            {
                balanceTotal = value;
            }
            get
            {
                return balanceTotal;
            }
        }
        private decimal rowBillDiscSum = 0;
        public decimal RowBillDiscSum 
        {
            set
            {
                rowBillDiscSum = value;
                FirePropertyChanged("RowBillDiscSum", false);
            }
            get
            {
                return rowBillDiscSum;
            }
        }

        private decimal billDiscAfterNet = 0;
        public decimal BillDiscAfterNet
        {
            set
            {
                billDiscAfterNet = value;
                FirePropertyChanged("BillDiscAfterNet", false);
            }
            get
            {
                return billDiscAfterNet;
            }
        }

        private decimal finalNet = 0;
        public decimal FinalNet
        {
            set
            {
                finalNet = value;
                FirePropertyChanged("FinalNet", false);
            }
            get
            {
                return finalNet;
            }
        }

        private decimal finalNetInCC = 0;
        public decimal FinalNetInCC
        {
            set
            {
                finalNetInCC = value;
                FirePropertyChanged("FinalNetInCC", false);
            }
            get
            {
                return finalNetInCC;
            }
        }

        private decimal billDiscAfterNetInCC = 0;
        public decimal BillDiscAfterNetInCC
        {
            set
            {
                billDiscAfterNetInCC = value;
                FirePropertyChanged("BillDiscAfterNetInCC", false);
            }
            get
            {
                return billDiscAfterNetInCC;
            }
        }

        private decimal st = 0;
        public decimal ST
        {
            set
            {
                st = value;
                FirePropertyChanged("ST", false);
            }
            get
            {
                return st;
            }
        }

        private decimal cess = 0;
        public decimal Cess
        {
            set
            {
                cess = value;
                FirePropertyChanged("Cess", false);
            }
            get
            {
                return cess;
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


        private decimal amountSaved = 0;
        public decimal AmountSaved
        {
            set
            {
                amountSaved = value;
            }
            get
            {
                return amountSaved;
            }
        }

        private long footerPendingId = 0;
        public long FooterPendingId 
        {
            set
            {
                footerPendingId = value;
            }
            get
            {
                return footerPendingId;
            }
        }

        #endregion

        #region Charges & Deduction
        /// <summary>
        /// Added to Net before rounding; setting Charges or Deductions reruns the roundoff
        /// calculation, which in turn resets BillValue and the tender split.
        /// </summary>
        private decimal charges = 0;
        public decimal Charges
        {
            set
            {
                charges = value;
                FirePropertyChanged("Charges", true);
            }
            get
            {
                return charges;
            }
        }

        /// <summary>
        /// Subtracted from Net before rounding.
        /// </summary>
        private decimal deductions = 0;
        public decimal Deductions
        {
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions", true);
            }
            get
            {
                return deductions;
            }
        }

        #endregion


        #region  Last Bill Done start
        /// <summary>
        /// The last-bill values only store and notify; nothing in this class derives them.
        /// </summary>
        private decimal lastBillValue = 0;
        public decimal LastBillValue
        {
            set
            {
                lastBillValue = value;
                FirePropertyChanged("LastBillValue", false);
            }
            get
            {
                return lastBillValue;
            }
        }
        private decimal lastBillRefund = 0;
        public decimal LastBillRefund
        {
            set
            {
                lastBillRefund = value;
                FirePropertyChanged("LastBillRefund", false);
            }
            get
            {
                return lastBillRefund;
            }
        }
        private decimal lastBillQuantity = 0;
        public decimal LastBillQuantity
        {
            set
            {
                lastBillQuantity = value;
                FirePropertyChanged("LastBillQuantity", false);
            }
            get
            {
                return lastBillQuantity;
            }
        }

        #endregion

        /// <summary>
        /// The do-nothing initial handler keeps the delegate non-null, so the event can be raised
        /// before any listener subscribes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = new System.ComponentModel.PropertyChangedEventHandler((c, g) => { });

        /// <summary>
        /// Raises PropertyChanged for any non-empty name and then, only when isProperty is true,
        /// runs OnPropertyChanged. Listeners are therefore told of a change before the values that
        /// depend on it are recomputed.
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

        /// <summary>
        /// True while the BillDiscRate or BillDisc branch runs, so the rate or amount that branch
        /// assigns does not re-enter the opposite branch and loop.
        /// </summary>
        bool hitDisc = false;
        /// <summary>
        /// Dispatches on the property name. Branches assign other recalculating properties, so a
        /// single set can run several branches in turn; for example, a BillValue the card does not
        /// cover sets Cash, which then runs the Cash branch.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (propertyName.Equals("AfterRoundoff") || propertyName.Equals("BillDiscount"))
            {
                RoundoffCalculationUsingRoundoffType();
            }
            else if (propertyName.Equals("Cash"))
            {
                // The test is the bill minus the five credits, for example 450 for a 500 bill with
                // a 50 coupon; a negative value means the credits alone exceed the bill.
                if (billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount - giftVoucherAmount >= 0)
                {
                    // Equivalent to cash + card + credits being at least the bill. With bill 500,
                    // coupon 50 and card 200, cash 300 gives Refund 50, while cash 200 falls
                    // through to BalanceTotal 50.
                    if (cash >= (billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount - giftVoucherAmount - card))
                    {
                        Refund = cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount + card - billValue;
                        BalanceTotal = 0;
                    }
                    else if ((cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount + card) < billValue)
                    {
                        Refund = 0;
                        BalanceTotal = billValue - (cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount + card);
                    }
                }
                else
                {
                    // When the credits alone exceed the bill, the cash entered is added to the
                    // credit excess already due back.
                    Refund = cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount + card - billValue;
                    BalanceTotal = 0;
                }
            }
            else if (propertyName.Equals("Card"))
            {
                if (billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount - giftVoucherAmount >= 0)
                {
                    // Only the card is compared with the remainder; cash entered earlier is not
                    // part of this test or of the refund computed below.
                    if (card >= billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount - giftVoucherAmount)
                    {
                        Refund = card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount - billValue;
                        BalanceTotal = 0;
                    }
                    else if ((card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount) < billValue)
                    {
                        // Cash takes up the rest, so bill 500, coupon 50 and card 200 give Cash
                        // 250. This set runs the Cash branch before Refund and BalanceTotal are
                        // zeroed here.
                        Cash = billValue - card - creditVoucherAmount - exchangeAmount - redimValue - couponsAmount - giftVoucherAmount;
                        Refund = 0;
                        BalanceTotal = 0;
                    }
                }
                else
                {
                    // Writes the field, so no Cash notification is raised and the Cash branch does
                    // not run.
                    cash = 0;
                    Refund = card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount - billValue;
                    BalanceTotal = 0;
                }
            }
            else if (propertyName == "Net")
            {
                // Assigning BillDisc enters the BillDisc branch, since hitDisc is false here. That
                // branch back-computes the rate, spreads the discount and rounds once, and the two
                // calls below repeat that work with the same values.
                BillDisc = (net * billDiscRate) / 100;
                ApplyBillDiscAfterNetRowWise();
                RoundoffCalculationUsingRoundoffType();
            }
            else if ( propertyName == "RedimValue" || propertyName == "ExchangeAmount" || propertyName == "CreditVoucherAmount" || propertyName == "CouponsAmount" || propertyName == "GiftVoucherAmount")
            {
                // TotalValue is what remains payable by cash or card, floored at zero.
                if ((billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount) > 0)
                    TotalValue = (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount);
                else
                    TotalValue = 0;

                // When any credit is present, the card is reset and the whole remainder goes to
                // cash; the Card set runs the Card branch before Cash is assigned.
                if ((creditVoucherAmount > 0 || exchangeAmount > 0 || redimValue > 0 || couponsAmount > 0 || giftVoucherAmount > 0))
                {
                    if ((billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount) > 0)
                    {
                        Card = 0;
                        Cash = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount - Card;
                    }
                    else
                    {
                        // The fields are written directly, so neither the Card nor the Cash branch
                        // runs; for example, bill 500 with a gift voucher of 600 gives Refund 100.
                        card = 0; cash = 0;
                        Refund = creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount - billValue;
                        BalanceTotal = 0;
                    }
                }
                else
                {
                    // Without credits, only a positive remainder resets Card and Cash; a zero or
                    // negative bill leaves both unchanged.
                    if ((billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount) > 0)
                    {
                        Card = 0;
                        Cash = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount - Card;
                    }
                }
            }
            else if (propertyName == "BillValue")
            {
                if ((billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount) > 0)
                    TotalValue = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount;
                else
                    TotalValue = 0;

                if ((billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount) > 0)
                {
                    // An existing card amount is kept. If it covers the remainder, Cash is cleared
                    // and any excess refunded; otherwise Cash becomes the remainder.
                    if (card > 0)
                    {
                        if (card >= (billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount - giftVoucherAmount))
                        {
                            Cash = 0;
                            Refund = card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount - billValue;
                        }
                        else
                            Cash = billValue - card - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount;
                    }
                    else
                        Cash = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount;
                }
                else
                {
                    Card = 0;
                    Cash = 0;
                    Refund = creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + giftVoucherAmount - billValue;
                    BalanceTotal = 0;
                }
                // Points equal the bill times Points divided by AmountValue in decimal arithmetic,
                // so 1 point per 100 on a 450 bill gives 4.5. The AmountValue check avoids
                // division by zero and leaves LoyalityPoints unchanged.
                if (TalleTor.Constants.LoginUserOptions.EnableLoyalityPoints)
                {
                    if (_viewModel._loyalityPointsDefData.AmountValue > 0)
                        LoyalityPoints = (billValue * _viewModel._loyalityPointsDefData.Points) / _viewModel._loyalityPointsDefData.AmountValue;
                }
            }
            else if (propertyName == "RoundoffType")
            {
                if (RoundoffType != null)
                {
                    RoundoffCalculationUsingRoundoffType();
                }
            }
            else if (propertyName == "BillDiscRate" && !hitDisc)
            {
                // hitDisc is set before BillDisc is assigned, so the BillDisc branch is skipped
                // and the rate just entered is not recomputed from the rounded amount.
                hitDisc = true; BillDisc = (net * billDiscRate) / 100;
                ApplyBillDiscAfterNetRowWise();
                RoundoffCalculationUsingRoundoffType();
                hitDisc = false;
            }
            else if (propertyName == "BillDisc" && !hitDisc)
            {
                // When Net is zero or negative, the rate is left as it was, but the amount is
                // still spread over the rows and rounded.
                hitDisc = true; if (net > 0)
                    BillDiscRate = (100 * billDisc) / net;
                ApplyBillDiscAfterNetRowWise();
                RoundoffCalculationUsingRoundoffType();
                hitDisc = false;

            }
            else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
            {
                // This recalculates on every change, so setting both back to zero also
                // recomputes BillValue.
                RoundoffCalculationUsingRoundoffType();
            }
        }

        /// <summary>
        /// Shares BillDisc across the view model's rows in proportion to each row's Net, then
        /// converts each share with the header exchange rate. For example, Net 1000, BillDisc 100
        /// and a row Net of 250 give 25. With Net zero or negative, no row is changed.
        /// </summary>
        public void ApplyBillDiscAfterNetRowWise()
        {
            foreach (var x in _viewModel._bodyDataSource)
            {
               
                if (net > 0)
                {
                    
                    x.BillDiscAfterNet = (x.Net / net) * billDisc;
                    x.BillDiscAfterNetInCC = x.BillDiscAfterNet * _viewModel._headerData.ExchangeRate;

                }
            }
        }

        #region Round off Calculation Start
        /// <summary>
        /// The total is Net + Charges − Deductions − BillDisc, rounded by type name. A total of
        /// 1234.50 gives 1235 with Roundoff 0.50 under Nearest Rupee or Nearest Next Rupee, and
        /// 1234 with Roundoff −0.50 under Lowest Rupee.
        /// </summary>
        void RoundoffCalculationUsingRoundoffType()
        {
            decimal finalValue = net + charges - deductions - billDisc;
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Setting BillValue runs its tender branch first; Roundoff is then taken from the
                // new billValue field.
                BillValue = decimal.Round(finalValue, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - finalValue;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                BillValue = Math.Ceiling(finalValue);
                Roundoff = billValue - finalValue;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                BillValue = Math.Floor(finalValue);
                Roundoff = billValue - finalValue;
            }
            else if (RoundoffType.Name == "None")
            {
                BillValue = finalValue;
                Roundoff = 0;
            }
            else
            {
                // Any name not matched above is rounded the same way as Nearest Rupee.
                BillValue = decimal.Round(finalValue, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - finalValue;
            }

        }


        #endregion

    }
}
