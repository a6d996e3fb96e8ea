/*
 * Keeps a point-of-sale bill's totals and its cash/card payment split consistent by recalculating
 * inside FirePropertyChanged, which every setter calls after storing its value. Changes cascade
 * through setters. Net, BillDisc, BillDiscRate, Charges, Deductions or RoundoffType rerun the
 * rounding, which assigns BillValue. The BillValue branch then redistributes the unpaid remainder
 * between Cash and Card, whose branches set Refund and BalanceTotal. The view model supplies the
 * body rows that receive the spread discount and the tax-rate refresh, plus header flags for
 * credit bills and card handling. Because recalculation rides on setters, the order of assignments
 * inside a branch decides the final values.
 */
using BrivaVio;
using TalleTor;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace PrivoLia
{
    /// <summary>
    /// Every setter passes a name equal to its own property name, and FirePropertyChanged matches
    /// on those strings. Renaming a property therefore means renaming its string too, or its
    /// recalculation silently stops.
    /// </summary>
    public class AccountingPOSAdvancedSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies _bodyDataSource for the Inclusive branch and the discount spreading, and
        /// _headerData.IsCreditBill and ByCard for payment splitting. If a caller passes null,
        /// those branches throw when they run.
        /// </summary>
        private AccountingPOSAdvancedViewModel _viewModel = default(AccountingPOSAdvancedViewModel);

        /// <summary>
        /// Only stores the view model and computes nothing, so every amount starts at zero and
        /// RoundoffType starts as a fresh MstType.
        /// </summary>
        public AccountingPOSAdvancedSummaryData(AccountingPOSAdvancedViewModel viewModel)
        {
            this._viewModel = viewModel;
        }

        /// <summary>
        /// Listeners are notified before the dependent recalculation runs. They first see the new
        /// value with stale derived totals, then a further event for each derived property as it is
        /// reassigned.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private decimal qty = default(Decimal);
        /// <summary>
        /// Stored and notified only; no calculation in this class reads it.
        /// </summary>
        public Decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        private decimal cash = default(Decimal);
        /// <summary>
        /// Setting Cash reruns the Cash branch, which recomputes Refund and BalanceTotal. The Card,
        /// BillValue and tender branches also assign Cash, so an amount the cashier typed can be
        /// replaced when other amounts change.
        /// </summary>
        public Decimal Cash
        {
            get { return cash; }
            set
            {
                cash = value;
                FirePropertyChanged("Cash");
            }
        }

        /// <summary>
        /// Unlike Cash, setting this starts no recalculation here.
        /// </summary>
        private decimal editCash = default(Decimal);
        public Decimal EditCash
        {
            get { return editCash; }
            set
            {
                editCash = value;
                FirePropertyChanged("EditCash");
            }
        }

        /// <summary>
        /// A flag kept for callers; nothing in this class reads it.
        /// </summary>
        private Boolean editCashChanged = false;
        public Boolean EditCashChanged
        {
            get { return editCashChanged; }
            set
            {
                editCashChanged = value;
                FirePropertyChanged("EditCashChanged");
            }
        }

        private decimal card = default(Decimal);
        /// <summary>
        /// Setting Card reruns the Card branch, which gives Cash whatever the card leaves unpaid,
        /// so Cash follows Card and not the other way round.
        /// </summary>
        public Decimal Card
        {
            get { return card; }
            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }

        /// <summary>
        /// Added to the amount that the rounding method turns into BillValue.
        /// </summary>
        private decimal charges = default(Decimal);
        public Decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }

        /// <summary>
        /// Subtracted from the amount that the rounding method turns into BillValue.
        /// </summary>
        private decimal deductions = default(Decimal);
        public Decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }

        private decimal gross = default(Decimal);
        public Decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        private decimal disc = default(Decimal);
        public Decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        private decimal gMD = default(Decimal);
        public Decimal GMD
        {
            get { return gMD; }
            set
            {
                gMD = value;
                FirePropertyChanged("GMD");
            }
        }

        private decimal vat = default(Decimal);
        public Decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        private decimal cst = default(Decimal);
        public Decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        private decimal net = default(Decimal);
        /// <summary>
        /// Base for both the bill discount and the rounded bill. Setting it recomputes BillDisc
        /// from BillDiscRate, spreads that discount over the rows and rounds the result into
        /// BillValue.
        /// </summary>
        public Decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        private decimal assVal = default(Decimal);
        public Decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        /// <summary>
        /// Written by the rounding method as BillValue minus the unrounded amount, so it is
        /// negative when rounding went down. Setting it directly starts no recalculation.
        /// </summary>
        private decimal roundoff = default(Decimal);
        public Decimal Roundoff
        {
            get { return roundoff; }
            set
            {
                roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }

        /// <summary>
        /// Setting this reruns the rounding, but nothing in this class writes it, so its value is
        /// whatever a caller stored.
        /// </summary>
        private decimal afterRoundoff = default(Decimal);
        public Decimal AfterRoundoff
        {
            get { return afterRoundoff; }
            set
            {
                afterRoundoff = value;
                FirePropertyChanged("AfterRoundoff");
            }
        }

        private decimal billValue = default(Decimal);
        /// <summary>
        /// The payable amount, normally written by the rounding method. Every assignment recomputes
        /// TotalValue and redistributes Cash and Card.
        /// </summary>
        public Decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }

        private decimal editBillValue = default(Decimal);
        /// <summary>
        /// Stored and notified only, separate from BillValue; the payment split never reads it.
        /// </summary>
        public Decimal EditBillValue
        {
            get { return editBillValue; }
            set
            {
                editBillValue = value;
                FirePropertyChanged("EditBillValue");
            }
        }

        private decimal refund = default(Decimal);
        /// <summary>
        /// Derived by the payment branches from cash, card and the non-cash tenders. Setting it
        /// directly starts no recalculation.
        /// </summary>
        public Decimal Refund
        {
            get { return refund; }
            set
            {
                refund = value;
                FirePropertyChanged("Refund");
            }
        }

        private String lastVNo = String.Empty;

        public String LastVno
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVno");
            }
        }

        private String creditVoucherNo = String.Empty;
        public String CreditVoucherNo
        {
            get { return creditVoucherNo; }
            set
            {
                creditVoucherNo = value;
                FirePropertyChanged("CreditVoucherNo");
            }
        }

        private decimal creditVoucherAmount = default(Decimal);
        /// <summary>
        /// One of four non-cash tenders, together with ExchangeAmount, RedimValue and
        /// CouponsAmount. BillValue minus these four is the remainder that cash and card must
        /// cover. Changing any of them reruns TotalValue and the cash/card split.
        /// </summary>
        public Decimal CreditVoucherAmount
        {
            get { return creditVoucherAmount; }
            set
            {
                creditVoucherAmount = value;
                FirePropertyChanged("CreditVoucherAmount");
            }
        }

        private long pendingId = 0;
        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        private decimal exchangeAmount = default(Decimal);
        /// <summary>
        /// Non-cash tender; its change runs the same branch as CreditVoucherAmount.
        /// </summary>
        public Decimal ExchangeAmount
        {
            get { return exchangeAmount; }
            set
            {
                exchangeAmount = value;
                FirePropertyChanged("ExchangeAmount");
            }
        }


        private decimal redimValue = default(Decimal);
        /// <summary>
        /// Non-cash tender; its change runs the same branch as CreditVoucherAmount.
        /// </summary>
        public Decimal RedimValue
        {
            get { return redimValue; }
            set
            {
                redimValue = value;
                FirePropertyChanged("RedimValue");
            }
        }

        private Boolean inclusive = false;
        /// <summary>
        /// Toggling it makes each body row that has a product refresh its tax rates. No summary
        /// total is recomputed by that branch itself.
        /// </summary>
        public Boolean Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }

        /// <summary>
        /// Starts as a new MstType rather than null, so the rounding method can read Name before
        /// any type is chosen. A name that matches none of the known options rounds to the nearest
        /// rupee.
        /// </summary>
        private PrivoLia.MstType roundoffType = new PrivoLia.MstType();
        /// <summary>
        /// An assigned null is swapped for a new MstType by the RoundoffType branch, and any
        /// assignment reruns the rounding.
        /// </summary>
        public PrivoLia.MstType RoundoffType
        {
            get { return roundoffType; }
            set
            {
                roundoffType = value;
                FirePropertyChanged("RoundoffType");
            }
        }

        private decimal availbleLoyalityPoints = default(Decimal);
        public Decimal AvailableLoyalityPoints
        {
            get { return availbleLoyalityPoints; }
            set
            {
                availbleLoyalityPoints = value;
                FirePropertyChanged("AvailableLoyalityPoints");
            }
        }

        private decimal redimLoyalityPoints = default(Decimal);
        public Decimal RedimLoyalityPoints
        {
            get { return redimLoyalityPoints; }
            set
            {
                redimLoyalityPoints = value;
                FirePropertyChanged("RedimLoyalityPoints");
            }
        }

        private decimal inclGross = default(Decimal);
        public Decimal InclGross
        {
            get { return inclGross; }
            set
            {
                inclGross = value;
                FirePropertyChanged("InclGross");
            }
        }

        private decimal mrpAmount = default(Decimal);
        public Decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }

        private decimal totalValue = default(Decimal);
        /// <summary>
        /// The remainder after the four non-cash tenders, floored at zero. It is written by the
        /// BillValue branch and the tender branch.
        /// </summary>
        public Decimal TotalValue
        {
            get { return totalValue; }
            set
            {
                totalValue = value;
                FirePropertyChanged("TotalValue");
            }
        }

        private decimal billDiscRate = default(Decimal);
        /// <summary>
        /// A percentage of Net. BillDisc and BillDiscRate keep each other in step through
        /// FirePropertyChanged, and hitDisc stops the two from setting each other endlessly.
        /// </summary>
        public Decimal BillDiscRate
        {
            get { return billDiscRate; }
            set
            {
                billDiscRate = value;
                FirePropertyChanged("BillDiscRate");
            }
        }

        private decimal billDisc = default(Decimal);
        /// <summary>
        /// The absolute bill discount. It is subtracted before rounding and spread over rows in
        /// proportion to their Net.
        /// </summary>
        public Decimal BillDisc
        {
            get { return billDisc; }
            set
            {
                billDisc = value;
                FirePropertyChanged("BillDisc");
            }
        }

        private decimal billDiscAfterNet = default(Decimal);
        /// <summary>
        /// Each row's BillDiscAfterNet is filled by ApplyBillDiscAfterNetRowWise; this summary
        /// value is not written in this class.
        /// </summary>
        public Decimal BillDiscAfterNet
        {
            get { return billDiscAfterNet; }
            set
            {
                billDiscAfterNet = value;
                FirePropertyChanged("BillDiscAfterNet");
            }
        }

        private decimal tempBillDiscAfterNet = default(Decimal);
        public Decimal TempBillDiscAfterNet
        {
            get { return tempBillDiscAfterNet; }
            set
            {
                tempBillDiscAfterNet = value;
                FirePropertyChanged("TempBillDiscAfterNet");
            }
        }

        private decimal loyalityPoints = default(Decimal);
        public Decimal LoyalityPoints
        {
            get { return loyalityPoints; }
            set
            {
                loyalityPoints = value;
                FirePropertyChanged("LoyalityPoints");
            }
        }

        private int import = 0;
        public Int32 Import
        {
            get { return import; }
            set
            {
                import = value;
                FirePropertyChanged("Import");
            }
        }

        private decimal grossInCC = default(Decimal);
        /// <summary>
        /// Like the other values ending in InCC below, this is only stored and notified; no
        /// calculation here reads or writes it.
        /// </summary>
        public Decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }

        private decimal couponsAmount = default(Decimal);
        /// <summary>
        /// The fourth non-cash tender; its change runs the same branch as CreditVoucherAmount.
        /// </summary>
        public Decimal CouponsAmount
        {
            get { return couponsAmount; }
            set
            {
                couponsAmount = value;
                FirePropertyChanged("CouponsAmount");
            }
        }

        private Int32 rowCount = 0;
        /// <summary>
        /// Set by callers. ApplyBillDiscAfterNetRowWise walks the view model's rows directly and
        /// does not use this count.
        /// </summary>
        public Int32 RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value;
                FirePropertyChanged("RowCount");
            }
        }

        private decimal addlDisc = default(Decimal);
        public Decimal AddlDisc
        {
            get { return addlDisc; }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }

        private decimal totalDisc = default(Decimal);
        public Decimal TotalDisc
        {
            get { return totalDisc; }
            set
            {
                totalDisc = value;
                FirePropertyChanged("TotalDisc");
            }
        }

        private decimal balanceTotal = default(Decimal);
        /// <summary>
        /// The amount still unpaid. The Cash branch sets it to the shortfall when cash, card and
        /// tenders together fall below BillValue, and the payment branches zero it when they cover
        /// it.
        /// </summary>
        public Decimal BalanceTotal
        {
            get { return balanceTotal; }
            set
            {
                balanceTotal = value;
                FirePropertyChanged("BalanceTotal");
            }
        }

        private String cardNo = String.Empty;
        public String CardNo
        {
            get { return cardNo; }
            set
            {
                cardNo = value;
                FirePropertyChanged("CardNo");
            }
        }

        private String approvalNo = String.Empty;
        public String ApprovalNo
        {
            get { return approvalNo; }
            set
            {
                approvalNo = value;
                FirePropertyChanged("ApprovalNo");
            }
        }

        private decimal finalNet = default(Decimal);
        /// <summary>
        /// Not derived here; Net, not FinalNet, feeds the discount and rounding.
        /// </summary>
        public Decimal FinalNet
        {
            get { return finalNet; }
            set
            {
                finalNet = value;
                FirePropertyChanged("FinalNet");
            }
        }

        private decimal st = default(Decimal);
        public Decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        private decimal cess = default(Decimal);
        public Decimal Cess
        {
            get { return cess; }
            set
            {
                cess = value;
                FirePropertyChanged("Cess");
            }
        }

        private decimal amountSaved = default(Decimal);
        public Decimal AmountSaved
        {
            get { return amountSaved; }
            set
            {
                amountSaved = value;
                FirePropertyChanged("AmountSaved");
            }
        }

        private int totalNoOfItems = 0;
        public Int32 TotalNoOfItems
        {
            get { return totalNoOfItems; }
            set
            {
                totalNoOfItems = value;
                FirePropertyChanged("TotalNoOfItems");
            }
        }

        private decimal discInCC = default(Decimal);        
        public Decimal DiscInCC
        {
            get { return discInCC; }
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC");
            }
        }

        private decimal vatInCC = default(Decimal);
        public Decimal VATInCC
        {
            get { return vatInCC; }
            set
            {
                vatInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }

        private decimal cstInCC = default(Decimal);
        public Decimal CSTInCC
        {
            get { return cstInCC; }
            set
            {
                cstInCC = value;
                FirePropertyChanged("CSTInCC");
            }
        }

        private decimal netInCC = default(Decimal);
        public Decimal NetInCC
        {
            get { return netInCC; }
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC");
            }
        }

        private decimal gmdInCC = default(Decimal);
        public Decimal GMDInCC
        {
            get { return gmdInCC; }
            set
            {
                gmdInCC = value;
                FirePropertyChanged("GMDInCC");
            }
        }

        private decimal assValInCC = default(Decimal);        
        public Decimal AssValInCC
        {
            get { return assValInCC; }
            set
            {
                assValInCC = value;
                FirePropertyChanged("AssValInCC");
            }
        }

        /// <summary>
        /// Raises the event, then runs at most one recalculation branch, because the name tests
        /// form a single else-if chain. Those branches assign properties, so calls nest: one change
        /// can pass through this method several levels deep before returning.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            // With no subscriber nothing runs, so values set before a handler is attached are not
            // cross-calculated until they are set again.
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Names are compared exactly and case-sensitively against the strings the
                    // setters pass; an AfterRoundoff change reruns the rounding.
                    if (propertyName.Equals("AfterRoundoff") || propertyName.Equals("BillDiscount"))
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("Cash"))
                    {
                        // Call this R: BillValue less the exchange, credit voucher, redeemed and
                        // coupon amounts, i.e. the part cash and card must cover. A negative R
                        // means non-cash tenders alone exceed the bill.
                        if (this.billValue - this.exchangeAmount - this.creditVoucherAmount - this.redimValue - this.couponsAmount >= 0)
                        {
                            // Comparing cash with R minus card is the same as asking whether all
                            // tenders together reach BillValue. Example: BillValue 500, credit
                            // voucher 100, card 150 and cash 300 give 300 ≥ 250, so Refund =
                            // 300+100+150−500 = 50.
                            if (this.cash >= (this.billValue - this.exchangeAmount - this.creditVoucherAmount - this.redimValue - this.couponsAmount - this.card))
                            {
                                this.Refund = (this.cash + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount + this.card) - this.billValue;
                                this.BalanceTotal = 0;
                            }
                            else if ((this.cash + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount + this.card) < this.billValue)
                            {
                                // With cash 200 in the same example the tenders total 450, so
                                // Refund is 0 and BalanceTotal becomes 50.
                                this.Refund = 0;
                                this.BalanceTotal = this.billValue - (this.cash + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount + this.card);
                            }
                        }
                        else
                        {
                            // Non-cash tenders already exceed the bill, so the whole cash amount
                            // entered is returned as Refund.
                            this.Refund = cash;
                            this.BalanceTotal = 0;
                        }

                    }
                    else if (propertyName.Equals("Card"))
                    {
                        // Card drives this branch and Cash is set to cover what the card does not.
                        // Each Cash assignment also runs the Cash branch before the Refund and
                        // BalanceTotal lines below overwrite its results.
                        if (this.billValue - this.exchangeAmount - this.creditVoucherAmount - this.redimValue - this.couponsAmount >= 0)
                        {
                            if (this.card >= (this.billValue - this.exchangeAmount - this.creditVoucherAmount - this.redimValue - this.couponsAmount))
                            {
                                // Card alone covers R, so cash is cleared and any excess card
                                // becomes Refund. Example: BillValue 500, coupons 50 and card 480
                                // give Cash 0 and Refund 30.
                                this.Cash = 0;
                                this.Refund = this.card + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount - this.billValue;
                                this.BalanceTotal = 0;
                            }
                            else if ((this.card + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount) < this.billValue)
                            {
                                // Cash takes the remainder. Example: BillValue 500, credit voucher
                                // 100 and card 150 give Cash 250 and Refund 0.
                                this.Cash = this.billValue - this.card - this.creditVoucherAmount - this.exchangeAmount - this.redimValue - this.couponsAmount;
                                this.Refund = 0;
                                this.BalanceTotal = 0;
                            }
                        }
                        else
                        {
                            // Non-cash tenders exceed the bill, so the whole card amount is
                            // returned as Refund.
                            this.Cash = 0;
                            this.Refund = this.card;
                            this.BalanceTotal = 0;
                        }
                    }
                    else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                    {
                        // Rounding re-runs whenever charges or deductions change.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Guarded against a null or empty row list. Rows with no product, or with
                        // a product Id of 0, keep their current tax rates.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            foreach (AccountingPOSAdvancedBodyData body in _viewModel._bodyDataSource)
                            {
                                if (body.Product != null && body.Product.Id > 0)
                                {
                                    body.SetTaxRates();
                                }
                            }
                        }
                    }
                    else if (propertyName == "Net")
                    {
                        // Example: Net 1000 and BillDiscRate 5 give BillDisc 50. Because hitDisc
                        // is false, this assignment also runs the BillDisc branch, which
                        // recomputes the same rate, spreads and rounds. The two calls below then
                        // repeat that work with the same values.
                        this.BillDisc = this.net * this.billDiscRate / 100;
                        ApplyBillDiscAfterNetRowWise();        
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "RedimValue" || propertyName == "ExchangeAmount" || propertyName == "CreditVoucherAmount" || propertyName == "CouponsAmount")
                    {
                        // TotalValue is R floored at zero. Example: BillValue 500 with redeemed
                        // 200 and coupons 400 gives R −100, so TotalValue is 0.
                        if (this.billValue - this.creditVoucherAmount - this.redimValue - this.exchangeAmount - this.couponsAmount > 0)
                            this.TotalValue = this.billValue - this.creditVoucherAmount - this.redimValue - this.exchangeAmount - this.couponsAmount;
                        else
                            this.TotalValue = 0;

                        // On a credit bill, meaning IsCreditBill is non-zero, both payment amounts
                        // are cleared at the else below; otherwise R is split between cash and
                        // card.
                        if (_viewModel._headerData.IsCreditBill == 0)
                        {
                            if (this.creditVoucherAmount > 0 || this.exchangeAmount > 0 || this.redimValue > 0 || this.couponsAmount > 0)
                            {
                                if (this.billValue - this.creditVoucherAmount - this.redimValue - this.exchangeAmount - this.couponsAmount > 0)
                                {
                                    // When the header's ByCard is positive, cash stays as entered
                                    // and Card gets what is left. Otherwise card stays and Cash
                                    // gets what is left.
                                    if (_viewModel._headerData.ByCard > 0)
                                    {
                                        if (this.cash >= (this.billValue - this.exchangeAmount - this.creditVoucherAmount - this.redimValue - this.couponsAmount))
                                        {
                                            // Assigning Card fires the Card branch, which rewrites
                                            // Cash to the remainder, so the entered cash is put back
                                            // before the Refund line below reads this.cash.
                                            decimal enteredCash = this.cash;
                                            this.Card = 0;
                                            this.Cash = enteredCash;
                                            this.Refund = (this.cash + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount) - this.billValue;
                                            this.BalanceTotal = 0;
                                        }
                                        else if ((this.cash + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount) < this.billValue)
                                        {
                                            // Card takes the rest. Example: BillValue 500,
                                            // exchange 100 and cash 150 give Card 250. The Card
                                            // branch then recomputes Cash as 500−100−250 = 150,
                                            // leaving it unchanged.
                                            this.Card = this.billValue - this.cash - this.creditVoucherAmount - this.exchangeAmount - this.redimValue - this.couponsAmount;
                                            this.Refund = 0;
                                            this.BalanceTotal = 0;
                                        }
                                    }
                                    else
                                    {
                                        // The entered card amount is kept and Cash is derived from
                                        // it, as in the Card branch.
                                        if (this.card >= (this.billValue - this.exchangeAmount - this.creditVoucherAmount - this.redimValue - this.couponsAmount))
                                        {
                                            this.Cash = 0;
                                            this.Refund = (this.card + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount) - this.billValue;
                                            this.BalanceTotal = 0;
                                        }
                                        else if ((this.card + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount) < this.billValue)
                                        {
                                            this.Cash = this.billValue - this.card - this.creditVoucherAmount - this.exchangeAmount - this.redimValue - this.couponsAmount;
                                            this.Refund = 0;
                                            this.BalanceTotal = 0;
                                        }
                                    }
                                }
                                else
                                {
                                    // Non-cash tenders cover the whole bill, so neither cash nor
                                    // card is needed and both are cleared.
                                    this.Card = 0;
                                    this.Cash = 0;
                                }
                            }
                            else
                            {
                                // No non-cash tender is present, so R equals BillValue; when it is
                                // zero or less, nothing is changed here.
                                if (this.billValue - this.creditVoucherAmount - this.redimValue - this.exchangeAmount - this.couponsAmount > 0)
                                {
                                    if (_viewModel._headerData.ByCard > 0)
                                    {
                                        if (this.cash >= (this.billValue - this.exchangeAmount - this.creditVoucherAmount - this.redimValue - this.couponsAmount))
                                        {
                                            // Setting Card to 0 runs the Card branch, which sets
                                            // Cash to R, so the Refund computed next comes out 0.
                                            this.Card = 0;
                                            this.Refund = (this.cash + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount) - this.billValue;
                                            this.BalanceTotal = 0;
                                        }
                                        else if ((this.cash + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount) < this.billValue)
                                        {
                                            // Card takes whatever the entered cash leaves unpaid.
                                            this.Card = this.billValue - this.cash - this.creditVoucherAmount - this.exchangeAmount - this.redimValue - this.couponsAmount;
                                            this.Refund = 0;
                                            this.BalanceTotal = 0;
                                        }
                                    }
                                    else
                                    {
                                        // The card amount is kept; Cash becomes R minus card, or 0
                                        // with the excess card as Refund.
                                        if (this.card >= (this.billValue - this.exchangeAmount - this.creditVoucherAmount - this.redimValue - this.couponsAmount))
                                        {
                                            this.Cash = 0;
                                            this.Refund = (this.card + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount) - this.billValue;
                                            this.BalanceTotal = 0;
                                        }
                                        else if ((this.card + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount) < this.billValue)
                                        {
                                            this.Cash = this.billValue - this.card - this.creditVoucherAmount - this.exchangeAmount - this.redimValue - this.couponsAmount;
                                            this.Refund = 0;
                                            this.BalanceTotal = 0;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Card is cleared before Cash because the Card branch sets Cash to R
                            // when R is positive. Clearing Cash last leaves it at 0, and the Cash
                            // branch then sets BalanceTotal to R. Example: BillValue 500 with no
                            // tenders gives BalanceTotal 500.
                            this.Card = 0;
                            this.Cash = 0;
                        }
                    }
                    else if (propertyName == "BillValue")
                    {
                        // Same TotalValue rule as the tender branch, run whenever rounding or a
                        // caller changes BillValue.
                        if (this.billValue - this.creditVoucherAmount - this.redimValue - this.exchangeAmount - this.couponsAmount > 0)
                            this.TotalValue = this.billValue - this.creditVoucherAmount - this.redimValue - this.exchangeAmount - this.couponsAmount;
                        else
                            this.TotalValue = 0;

                        // Same split as the tender branch, but it runs whether or not any non-cash
                        // tender is present, and an R of zero or less clears both payments.
                        if (_viewModel._headerData.IsCreditBill == 0)
                        {
                            if(this.billValue - this.creditVoucherAmount - this.redimValue - this.exchangeAmount - this.couponsAmount > 0)
                            {
                                if (_viewModel._headerData.ByCard > 0)
                                {
                                    if (this.cash >= (this.billValue - this.exchangeAmount - this.creditVoucherAmount - this.redimValue - this.couponsAmount))
                                    {
                                        // Keeps the entered cash across the Card assignment, for
                                        // the same reason as in the tender branch above.
                                        decimal enteredCash = this.cash;
                                        this.Card = 0;
                                        this.Cash = enteredCash;
                                        this.Refund = (this.cash + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount) - this.billValue;
                                        this.BalanceTotal = 0;
                                    }
                                    else if ((this.cash + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount) < this.billValue)
                                    {
                                        // Example: BillValue rounded to 971 with cash 500 and no
                                        // tenders gives Card 471.
                                        this.Card = this.billValue - this.cash - this.creditVoucherAmount - this.exchangeAmount - this.redimValue - this.couponsAmount;
                                        this.Refund = 0;
                                        this.BalanceTotal = 0;
                                    }
                                }
                                else
                                {
                                    // The card amount is kept; Cash becomes R minus card, or 0
                                    // with the excess card as Refund.
                                    if (this.card >= (this.billValue - this.exchangeAmount - this.creditVoucherAmount - this.redimValue - this.couponsAmount))
                                    {
                                        this.Cash = 0;
                                        this.Refund = (this.card + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount) - this.billValue;
                                        this.BalanceTotal = 0;
                                    }
                                    else if ((this.card + this.creditVoucherAmount + this.exchangeAmount + this.redimValue + this.couponsAmount) < this.billValue)
                                    {
                                        this.Cash = this.billValue - this.card - this.creditVoucherAmount - this.exchangeAmount - this.redimValue - this.couponsAmount;
                                        this.Refund = 0;
                                        this.BalanceTotal = 0;
                                    }
                                }
                            }
                            else
                            {
                                // R is zero or less, so neither payment is needed.
                                this.Card = 0;
                                this.Cash = 0;
                            }
                        }
                        else
                        {
                            // Credit bill: the same clearing order and BalanceTotal result as in
                            // the tender branch.
                            this.Card = 0;
                            this.Cash = 0;
                        }
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // A null type is replaced before rounding because the rounding method
                        // reads RoundoffType.Name. The replacement fires this branch again, so
                        // rounding runs once in that nested call and once more below.
                        if (this.RoundoffType == null)
                        {
                            this.RoundoffType = new PrivoLia.MstType();
                        }

                        if (this.RoundoffType != null)
                        {                            
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName == "BillDiscRate" && hitDisc == false)
                    {
                        // Rates up to 100 are applied. A larger rate is reset to 0, which fires
                        // this branch again and sets BillDisc to 0; for example, a rate of 150
                        // ends as rate 0 and discount 0.
                        if(this.BillDiscRate <= 100)
                        {
                            // Stops the BillDisc assignment below from running the BillDisc branch
                            // and recomputing the rate from the discount.
                            hitDisc = true;
                            // Example: Net 1000 at 5 percent gives BillDisc 50.
                            this.BillDisc = this.net * this.billDiscRate / 100;
                            ApplyBillDiscAfterNetRowWise();        
                            RoundoffCalculationUsingRoundoffType();
                            // Cleared so that the next edit to either BillDisc or BillDiscRate is
                            // handled again.
                            hitDisc = false;
                        }
                        else
                        {
                            this.BillDiscRate = 0;
                        }
                    }
                    else if (propertyName == "BillDisc" && hitDisc == false)
                    {
                        // Turns the discount back into a rate. Example: Net 800 and BillDisc 40
                        // give BillDiscRate 5. With Net 0 or less the rate keeps its old value.
                        hitDisc = true;
                        if (this.net > 0)
                            this.BillDiscRate = 100 * this.billDisc / this.net;
                        // The rate assignment above is ignored by its branch while hitDisc is set,
                        // so spreading and rounding run only once here.
                        ApplyBillDiscAfterNetRowWise();        
                        RoundoffCalculationUsingRoundoffType();
                        hitDisc = false;
                    }
                }
            }
        }

        /// <summary>
        /// Re-entrancy guard shared by the BillDisc and BillDiscRate branches; while it is true,
        /// each ignores changes made by the other.
        /// </summary>
        private Boolean hitDisc = false;

        /// <summary>
        /// Splits BillDisc across rows in proportion to each row's Net, and expects the view
        /// model's row list to be non-null. Example: summary Net 1000 and BillDisc 50 give a row
        /// with Net 200 a share of 10. With summary Net 0 or less, rows keep their previous values.
        /// </summary>
        public void ApplyBillDiscAfterNetRowWise()
        {
            foreach (AccountingPOSAdvancedBodyData gridData in _viewModel._bodyDataSource)
            {
                if(this.net > 0)
                {
                    // When the rows' Net values add up to the summary Net, the shares add up to
                    // BillDisc, up to decimal rounding.
                    gridData.BillDiscAfterNet = (gridData.Net / this.net) * this.billDisc;
                }
            }
        }

        /// <summary>
        /// Turns Net plus charges, minus deductions and bill discount, into a rounded BillValue and
        /// records the difference in Roundoff. BillValue is assigned first, which re-splits cash
        /// and card before Roundoff is computed from the new billValue.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {            
            // Example: Net 1000, Charges 20.40, Deductions 0 and BillDisc 50 give 970.40.
            decimal val = this.net + this.charges - this.deductions - this.billDisc;
            // Type names are matched exactly; any other name gets the same nearest-rupee rounding
            // as this first case.
            if (this.RoundoffType.Name == "Nearest Rupee")
            {
                // Halves round away from zero, so 970.50 becomes 971 rather than the banker's 970.
                // 970.40 becomes 970 with Roundoff −0.40.
                this.BillValue = Decimal.Round(val, 0, MidpointRounding.AwayFromZero);
                this.Roundoff = (this.billValue - val);
            }
            else if (this.RoundoffType.Name == "Nearest Next Rupee")
            {
                // Ceiling: 970.40 becomes 971 with Roundoff 0.60.
                this.BillValue = Math.Ceiling(val);
                this.Roundoff = (this.billValue - val);
            }
            else if (this.RoundoffType.Name == "Lowest Rupee")
            {
                // Floor: 970.40 becomes 970 with Roundoff −0.40.
                this.BillValue = Math.Floor(val);
                this.Roundoff = (this.billValue - val);
            }
            else if (this.RoundoffType.Name == "None")
            {
                // No rounding: BillValue keeps every decimal and Roundoff is zero.
                this.BillValue = val;
                this.Roundoff = 0;
            }
            else
            {
                // Fallback for unrecognised names, identical to the nearest-rupee case.
                this.BillValue = Decimal.Round(val, 0, MidpointRounding.AwayFromZero);
                this.Roundoff = (this.billValue - val);
            }
        }
    }
}
