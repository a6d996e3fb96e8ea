/*
 * Holds the totals, discounts, voucher amounts and payment split for one point-of-sale bill, and
 * reports each change through INotifyPropertyChanged. Every setter stores its value and calls
 * FirePropertyChanged, which raises the event and then, for certain property names, recalculates
 * dependent values by assigning other properties, so one change can cascade. Net, Charges,
 * Deductions, BillDisc, BillDiscRate or RoundoffType recompute BillValue through the roundoff
 * method. A new BillValue re-splits the amount due between Cash and Card, and Cash or Card then
 * set Refund and BalanceTotal. These recalculations run only while at least one handler is
 * attached to PropertyChanged.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    public class AdvancedPOSSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// The owning view model, read only by the Inclusive handler to walk its body rows, so it
        /// must be non-null before Inclusive is set while a listener is attached.
        /// </summary>
        private AdvancedPOSViewModel _viewModel = null;

        private decimal finalNetInCC = 0;
        public decimal FinalNetInCC
        {
            get { return finalNetInCC; }
            set
            {
                finalNetInCC = value; FirePropertyChanged("FinalNetInCC");
            }
        }

        private decimal finalNet = 0;
        public decimal FinalNet
        {
            get { return finalNet; }
            set
            {
                finalNet = value; FirePropertyChanged("FinalNet");
            }
        }

        private decimal billDiscAfterNetInCC = 0;
        public decimal BillDiscAfterNetInCC
        {
            get { return billDiscAfterNetInCC; }
            set
            {
                billDiscAfterNetInCC = value; FirePropertyChanged("BillDiscAfterNetInCC");
            }
        }

        private decimal billDiscAfterNet = 0;
        public decimal BillDiscAfterNet
        {
            get { return billDiscAfterNet; }
            set
            {
                billDiscAfterNet = value; FirePropertyChanged("BillDiscAfterNet");
            }
        }

        private decimal totalBillDisc = 0;
        public decimal TotalBillDisc
        {
            get { return totalBillDisc; }
            set
            {
                totalBillDisc = value; FirePropertyChanged("TotalBillDisc");
            }
        }

        private int applyTotalBillDisc = 0;
        public int ApplyTotalBillDisc
        {
            get { return applyTotalBillDisc; }
            set
            {
                applyTotalBillDisc = value; FirePropertyChanged("ApplyTotalBillDisc");
            }
        }

        private string approvalNo = string.Empty;
        public string ApprovalNo
        {
            get { return approvalNo; }
            set
            {
                approvalNo = value; FirePropertyChanged("ApprovalNo");
            }
        }

        private string cardNo = string.Empty;
        public string CardNo
        {
            get { return cardNo; }
            set
            {
                cardNo = value; FirePropertyChanged("CardNo");
            }
        }

        private decimal balanceTotal = 0;
        /// <summary>
        /// Amount still owed after all tenders; written by the Cash and Card handlers, and zero
        /// whenever the tenders cover the bill.
        /// </summary>
        public decimal BalanceTotal
        {
            get { return balanceTotal; }
            set
            {
                balanceTotal = value; FirePropertyChanged("BalanceTotal");
            }
        }

        private decimal totalDisc = 0;
        public decimal TotalDisc
        {
            get { return totalDisc; }
            set
            {
                totalDisc = value; FirePropertyChanged("TotalDisc");
            }
        }

        private decimal addlDisc = 0;
        public decimal AddlDisc
        {
            get { return addlDisc; }
            set
            {
                addlDisc = value; FirePropertyChanged("AddlDisc");
            }
        }

        private int rowCount = 0;
        public int RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value; FirePropertyChanged("RowCount");
            }
        }

        private decimal couponsAmount = 0;
        /// <summary>
        /// One of the four amounts, with RedimValue, ExchangeAmount and CreditVoucherAmount, that
        /// are subtracted from BillValue before cash or card is asked for; changing any of them
        /// re-splits the payment.
        /// </summary>
        public decimal CouponsAmount
        {
            get { return couponsAmount; }
            set
            {
                couponsAmount = value; FirePropertyChanged("CouponsAmount");
            }
        }

        private decimal grossInCC = 0;
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value; FirePropertyChanged("GrossInCC");
            }
        }

        private decimal discInCC = 0;
        public decimal DiscInCC
        {
            get { return discInCC; }
            set
            {
                discInCC = value; FirePropertyChanged("DiscInCC");
            }
        }

        private decimal vatInCC = 0;
        public decimal VATInCC
        {
            get { return vatInCC; }
            set
            {
                vatInCC = value; FirePropertyChanged("VATInCC");
            }
        }

        private decimal cstInCC = 0;
        public decimal CSTInCC
        {
            get { return cstInCC; }
            set
            {
                cstInCC = value; FirePropertyChanged("CSTInCC");
            }
        }

        private decimal netInCC = 0;
        public decimal NetInCC
        {
            get { return netInCC; }
            set
            {
                netInCC = value; FirePropertyChanged("NetInCC");
            }
        }

        private decimal gmdInCC = 0;
        public decimal GMDInCC
        {
            get { return gmdInCC; }
            set
            {
                gmdInCC = value; FirePropertyChanged("GMDInCC");
            }
        }

        private decimal assValInCC = 0;
        public decimal AssValInCC
        {
            get { return assValInCC; }
            set
            {
                assValInCC = value; FirePropertyChanged("AssValInCC");
            }
        }

        private int import = 0;
        public int Import
        {
            get { return import; }
            set
            {
                import = value; FirePropertyChanged("Import");
            }
        }

        private decimal loyalityPoints = 0;
        public decimal LoyalityPoints
        {
            get { return loyalityPoints; }
            set
            {
                loyalityPoints = value; FirePropertyChanged("LoyalityPoints");
            }
        }

        private decimal billDisc = 0;
        /// <summary>
        /// Amount taken off Net plus Charges minus Deductions. It is kept in step with
        /// BillDiscRate, and a change to either one recomputes BillValue.
        /// </summary>
        public decimal BillDisc
        {
            get { return billDisc; }
            set
            {
                billDisc = value; FirePropertyChanged("BillDisc");
            }
        }

        private decimal billDiscRate = 0;
        /// <summary>
        /// Percentage of Net plus Charges minus Deductions. Setting it recomputes BillDisc from
        /// that base.
        /// </summary>
        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set
            {
                billDiscRate = value; FirePropertyChanged("BillDiscRate");
            }
        }

        private decimal totalValue = 0;
        /// <summary>
        /// BillValue less the four voucher-type amounts, clamped at zero; set by the BillValue
        /// handler and by the voucher handlers.
        /// </summary>
        public decimal TotalValue
        {
            get { return totalValue; }
            set
            {
                totalValue = value; FirePropertyChanged("TotalValue");
            }
        }
        
        private decimal mrpAmount = 0;
        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value; FirePropertyChanged("MRPAmount");
            }
        }

        private decimal inclGross = 0;
        public decimal InclGross
        {
            get { return inclGross; }
            set
            {
                inclGross = value; FirePropertyChanged("InclGross");
            }
        }

        private decimal redimLoyalityPoints = 0;
        public decimal RedimLoyalityPoints
        {
            get { return redimLoyalityPoints; }
            set
            {
                redimLoyalityPoints = value; FirePropertyChanged("RedimLoyalityPoints");
            }
        }

        decimal availbleLoyalityPoints = 0;
        public decimal AvailableLoyalityPoints
        {
            get { return availbleLoyalityPoints; }
            set
            {
                availbleLoyalityPoints = value; FirePropertyChanged("AvailableLoyalityPoints");
            }
        }

        /// <summary>
        /// Starts as a new MstType rather than null because the roundoff method reads its Name
        /// directly; the handler for this property also replaces a null assignment with a new
        /// instance.
        /// </summary>
        private PrivoLia.MstType roundoffType = new PrivoLia.MstType();
        public PrivoLia.MstType RoundoffType
        {
            get { return roundoffType; }
            set
            {
                roundoffType = value; FirePropertyChanged("RoundoffType");
            }
        }

        private bool inclusive = false;
        /// <summary>
        /// Toggling it makes each body row that has a product re-run SetTaxRates.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value; FirePropertyChanged("Inclusive");
            }
        }

        private int creditBill = 0;
        /// <summary>
        /// The handlers test it against 1 and 0: at 1, Cash and Card are cleared; at 0, BillValue
        /// and voucher changes push the amount due into Cash or Card.
        /// </summary>
        public int CreditBill
        {
            get { return creditBill; }
            set
            {
                creditBill = value; FirePropertyChanged("CreditBill");
            }
        }

        private bool cardChecked = false;
        /// <summary>
        /// Chooses which tender absorbs the amount due. When false, the amount goes to Cash and
        /// Card is zeroed; when true, it goes to Card and the Card handler forces Cash to zero.
        /// </summary>
        public bool CardChecked
        {
            get { return cardChecked; }
            set
            {
                cardChecked = value; FirePropertyChanged("CardChecked");
            }
        }

        private decimal redimValue = 0;
        public decimal RedimValue
        {
            get { return redimValue; }
            set
            {
                redimValue = value; FirePropertyChanged("RedimValue");
            }
        }

        private decimal exchangeAmount = 0;
        public decimal ExchangeAmount
        {
            get { return exchangeAmount; }
            set
            {
                exchangeAmount = value; FirePropertyChanged("ExchangeAmount");
            }
        }

        private long pendingId = 0;
        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value; FirePropertyChanged("PendingId");
            }
        }

        private string creditVoucherNo = string.Empty;
        public string CreditVoucherNo
        {
            get { return creditVoucherNo; }
            set
            {
                creditVoucherNo = value; FirePropertyChanged("CreditVoucherNo");
            }
        }

        private decimal creditVoucherAmount = 0;
        public decimal CreditVoucherAmount
        {
            get { return creditVoucherAmount; }
            set
            {
                creditVoucherAmount = value; FirePropertyChanged("CreditVoucherAmount");
            }
        }

        /// <summary>
        /// Backing fields for the tender and total properties below. The handlers in
        /// FirePropertyChanged read these fields directly, so they see the value just stored before
        /// the event fired.
        /// </summary>
        private decimal qty = 0;
        private decimal cash = 0;
        private decimal card = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        private decimal gross = 0;
        private decimal disc = 0;
        private decimal gMD = 0;
        private decimal vat = 0;
        private decimal cst = 0;
        private decimal net = 0;
        private decimal assVal = 0;
        private decimal roundoff = 0;
        private decimal afterRoundoff = 0;
        private decimal billValue = 0;
        private decimal refund = 0;
        private string lastVNo = string.Empty;

        /// <summary>
        /// Setting it recomputes Refund and BalanceTotal against BillValue, the voucher amounts and
        /// the current Card.
        /// </summary>
        public decimal Cash
        {
            get { return cash; }
            set
            {
                cash = value; FirePropertyChanged("Cash");
            }
        }

        /// <summary>
        /// Setting it recomputes Refund and BalanceTotal, and also Cash unless CardChecked is set.
        /// </summary>
        public decimal Card
        {
            get { return card; }
            set
            {
                card = value; FirePropertyChanged("Card");
            }
        }

        /// <summary>
        /// Added to Net before the bill discount is taken; any change, including a change back to
        /// zero, recomputes BillValue.
        /// </summary>
        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value; FirePropertyChanged("Charges");
            }
        }

        /// <summary>
        /// Subtracted from Net plus Charges; any change recomputes BillValue.
        /// </summary>
        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value; FirePropertyChanged("Deductions");
            }
        }

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value; FirePropertyChanged("Qty");
            }
        }

        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value; FirePropertyChanged("Gross");
            }
        }

        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value; FirePropertyChanged("Disc");
            }
        }

        public decimal GMD
        {
            get { return gMD; }
            set
            {
                gMD = value; FirePropertyChanged("GMD");
            }
        }

        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value; FirePropertyChanged("VAT");
            }
        }

        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value; FirePropertyChanged("CST");
            }
        }

        /// <summary>
        /// Base for both the bill value and the bill discount rate; setting it recomputes BillValue
        /// and Roundoff.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value; FirePropertyChanged("Net");
            }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value; FirePropertyChanged("AssVal");
            }
        }

        /// <summary>
        /// BillValue minus the unrounded amount, written only by the roundoff method; it is
        /// negative when the amount is rounded down.
        /// </summary>
        public decimal Roundoff
        {
            get { return roundoff; }
            set
            {
                roundoff = value; FirePropertyChanged("Roundoff");
            }
        }

        /// <summary>
        /// Setting it reruns the roundoff method. That method does not read this property, so
        /// BillValue depends only on Net, Charges, Deductions, BillDisc and RoundoffType.
        /// </summary>
        public decimal AfterRoundoff
        {
            get { return afterRoundoff; }
            set
            {
                afterRoundoff = value; FirePropertyChanged("AfterRoundoff");
            }
        }

        /// <summary>
        /// Rounded amount payable, written by the roundoff method. Its change refreshes TotalValue
        /// and, for a non-credit bill, the Cash/Card split.
        /// </summary>
        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value; FirePropertyChanged("BillValue");
            }
        }

        /// <summary>
        /// Change due back to the customer, set by the Cash and Card handlers.
        /// </summary>
        public decimal Refund
        {
            get { return refund; }
            set
            {
                refund = value; FirePropertyChanged("Refund");
            }
        }

        public string LastVno
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value; FirePropertyChanged("LastVno");
            }
        }

        /// <summary>
        /// Stores the view model only; all amounts start at zero, strings start empty and flags
        /// start false.
        /// </summary>
        public AdvancedPOSSummaryData(AdvancedPOSViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged and then applies the recalculation tied to the changed name. The
        /// recalculations assign other properties through their setters, so this method re-enters
        /// itself. For example, a new Net reaches the roundoff method, which sets BillValue; its
        /// handler sets Card and Cash, whose handlers set Refund and BalanceTotal. Subscribers
        /// therefore see each name raised before the values that depend on it are updated.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber, nothing dependent is recalculated, so properties set before
            // binding leave BillValue, Refund and similar values as they were.
            if(PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // A change to AfterRoundoff reruns the roundoff method.
                    if(propertyName.Equals("AfterRoundoff") || propertyName.Equals("BillDiscount"))
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if(propertyName.Equals("Cash"))
                    {
                        // The remainder after the four voucher-type amounts decides the case.
                        // Example: BillValue 100, ExchangeAmount 10, Card 20, others 0, Cash 80:
                        // 80 >= 70, so Refund = 80+10+20-100 = 10 and BalanceTotal is 0. With Cash
                        // 50, the total 50+10+20 = 80 is below 100, so Refund is 0 and
                        // BalanceTotal is 20.
                        if (((billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount) >= 0))
                        {
                            // The two tests are the same inequality rearranged, so exactly one
                            // holds and both Refund and BalanceTotal are written in this branch.
                            if (cash >= billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount - card)
                            {
                                Refund = cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + card - billValue;
                                BalanceTotal = 0;
                            }
                            else if (cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + card < billValue)
                            {
                                Refund = 0;
                                BalanceTotal = billValue - (cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + card);
                            }
                        }
                        else
                        {
                            // Vouchers alone exceed BillValue, so the whole cash tendered is
                            // returned as Refund; the voucher surplus is not added to it.
                            Refund = cash;
                            BalanceTotal = 0;
                        }
                    }
                    else if (propertyName.Equals("Card"))
                    {
                        // When CardChecked is off, cash covers whatever the card leaves unpaid.
                        if (!CardChecked)
                        {
                            if (((billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount) >= 0))
                            {
                                if (card >= billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount)
                                {
                                    // Card alone covers the remainder, so cash is cleared. Setting
                                    // Cash re-enters the Cash handler, and Refund and BalanceTotal
                                    // are then written again here.
                                    Cash = 0;
                                    Refund = card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount - billValue;
                                    BalanceTotal = 0;
                                }
                                else if (card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount < billValue)
                                {
                                    // Cash takes up the shortfall. Example: BillValue 100,
                                    // ExchangeAmount 10, Card 30: 30 < 90, so Cash = 100-30-10 =
                                    // 60. The Cash handler then finds 60 >= 60 and sets Refund to
                                    // 0, and the next two lines set both values to 0 again.
                                    Cash = billValue - card - creditVoucherAmount - exchangeAmount - redimValue - couponsAmount;
                                    Refund = 0;
                                    BalanceTotal = 0;
                                }
                            }
                            else
                            {
                                // Vouchers exceed the bill, so all card tendered is refunded and
                                // cash is cleared.
                                Cash = 0;
                                Refund = card;
                                BalanceTotal = 0;
                            }
                        }
                        else
                        {
                            // With CardChecked on, card is the only tender. Setting Cash runs the
                            // Cash handler with the new card amount, and its Refund and
                            // BalanceTotal are overwritten by the lines below.
                            Cash = 0;
                            if (((billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount) >= 0))
                            {
                                if (card >= billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount)
                                {
                                    Refund = card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount - billValue;
                                    BalanceTotal = 0;
                                }
                                else if (card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount < billValue)
                                {
                                    Refund = 0;
                                    // The shortfall is recorded in BalanceTotal instead of being
                                    // moved into Cash.
                                    BalanceTotal = billValue - (card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount);
                                }
                            }
                            else
                            {
                                Refund = card;
                                BalanceTotal = 0;
                            }
                        }
                    }
                    else if(propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                    {
                        // Any change of charges or deductions, including back to zero,
                        // recomputes BillValue.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if(propertyName == "Inclusive")
                    {
                        // An empty or missing row list is skipped, and rows without a product or
                        // with an Id of 0 or less are left untouched.
                        if(_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            foreach(AdvancedPOSBodyData obj in _viewModel._bodyDataSource)
                            {
                                if(obj.Product != null && obj.Product.Id > 0)
                                {
                                    obj.SetTaxRates();
                                }
                            }
                        }
                    }
                    else if(propertyName == "Net")
                    {
                        // A change of Net recomputes BillValue, and with it Roundoff and the
                        // payment split.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if(propertyName == "RedimValue" || propertyName == "ExchangeAmount" || propertyName == "CreditVoucherAmount" || propertyName == "CouponsAmount")
                    {
                        // TotalValue is the amount due after vouchers and is never negative; for
                        // example, BillValue 100 with CouponsAmount 120 gives 0.
                        if((billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount) > 0)
                            TotalValue = (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount);
                        else
                            TotalValue = 0;

                        // When any voucher-type amount is positive on a non-credit bill, a
                        // positive remainder goes into Cash (with Card zeroed) or into Card, and a
                        // remainder of zero or less clears both. When all four amounts are zero,
                        // the remainder is placed the same way, but Cash and Card are left alone
                        // if it is not positive.
                        if(creditVoucherAmount > 0 || exchangeAmount > 0 || redimValue > 0 || couponsAmount > 0)
                        {
                            if(CreditBill == 0)
                            {
                                if((billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount) > 0)
                                {
                                    if(!CardChecked)
                                    {
                                        // Zeroing Card first runs the Card handler, which sets
                                        // Cash itself. The next line then sets Cash to the
                                        // remainder, with Card now 0, and the Cash handler settles
                                        // Refund and BalanceTotal.
                                        Card = 0;
                                        Cash = (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - Card);
                                    }
                                    else
                                        Card = (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount);
                                    
                                }
                                else
                                {
                                    Cash = 0;
                                    Card = 0;
                                }
                            }
                        }
                        else
                        {
                            if(CreditBill == 0)
                            {
                                if((billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount) > 0)
                                {
                                    if(!CardChecked)
                                    {
                                        Card = 0;
                                        Cash = (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - Card);
                                    }
                                    else
                                        Card = (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount);
                                }
                            }
                        }
                    }
                    else if(propertyName == "BillValue")
                    {
                        // Same zero-clamped TotalValue as in the voucher handler, refreshed for
                        // the new BillValue.
                        if((billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount) > 0)
                            TotalValue = (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount);
                        else
                            TotalValue = 0;

                        // Only a non-credit bill has its payment re-split; a remainder of zero or
                        // less clears both tenders.
                        if(CreditBill == 0)
                        {
                            if((billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount) > 0)
                            {
                                if(!CardChecked)
                                {
                                    Card = 0;
                                    Cash = (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount);
                                }
                                else
                                    Card = (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount);
                            }
                            else
                            {
                                Cash = 0;
                                Card = 0;
                            }
                        }
                        if (TalleTor.Constants.LoginUserOptions.EnableLoyalityPoints) 
                        { 
                        }
                    }
                    else if(propertyName == "CreditBill")
                    {
                        // A credit bill takes no tender, so both tenders are cleared; any other
                        // value re-splits the amount due as the BillValue handler does.
                        if(CreditBill == 1)
                        {
                            Card = 0;
                            Cash = 0;
                        }
                        else
                        {
                            if((billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount) > 0)
                            {
                                if(!CardChecked)
                                {
                                    Card = 0;
                                    Cash = (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount);
                                }
                                else
                                    Card = (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount);
                            }
                            else
                            {
                                Cash = 0;
                                Card = 0;
                            }
                        }

                    }
                    else if(propertyName == "RoundoffType")
                    {
                        // Assigning a new instance re-enters this handler, which runs the roundoff
                        // method; the outer call then runs it again with the same inputs.
                        if(RoundoffType == null) { RoundoffType = new MstType();  }
                        if (RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }

                    }
                    else if (propertyName == "BillDiscRate" && !this.hitDisc)
                    {
                        // The flag blocks the BillDisc handler while this handler sets BillDisc,
                        // so the rate and the amount do not keep recomputing each other. Example:
                        // Net 1000, Charges 0, Deductions 0 and a rate of 5 give BillDisc 50.
                        this.hitDisc = true;

                        BillDisc = (net + charges - deductions) * billDiscRate / 100;
                        RoundoffCalculationUsingRoundoffType();

                        this.hitDisc = false;
                    }
                    else if (propertyName == "BillDisc" && !this.hitDisc)
                    {
                        this.hitDisc = true;

                        // The rate is derived from the amount only when the base is positive;
                        // otherwise BillDiscRate keeps its old value. Example: BillDisc 50 on a
                        // base of 1000 gives 5.
                        if ((net + charges - deductions) > 0)
                            BillDiscRate = (100 * billDisc) / (net + charges - deductions);

                        RoundoffCalculationUsingRoundoffType();

                        this.hitDisc = false;
                    }
                }
            }
        }

        #region Advanced POS Summary field

        /// <summary>
        /// Re-entrancy flag shared by the BillDiscRate and BillDisc handlers; it stays true only
        /// while one of them runs.
        /// </summary>
        private bool hitDisc = false;
        
        #endregion

        /// <summary>
        /// Computes the amount payable as Net plus Charges minus Deductions minus BillDisc, rounds
        /// it according to RoundoffType.Name, and stores the result in BillValue and the rounding
        /// difference in Roundoff. Setting BillValue triggers the BillValue handler before Roundoff
        /// is updated.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            // This local shadows the billValue field, so the lines below compare with the
            // unrounded amount while BillValue receives the rounded one.
            decimal billValue = (net + charges - deductions) - billDisc;

            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Example: Net 1000, Charges 50, Deductions 20 and BillDisc 30.5 give 999.5, which
                // rounds to 1000 with Roundoff 0.5; a midpoint always rounds away from zero.
                BillValue = Decimal.Round(billValue, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - billValue;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Ceiling: both 999.5 and 999.1 become 1000, so Roundoff is zero or positive.
                BillValue = Math.Ceiling(billValue);
                Roundoff = BillValue - billValue;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Floor: 999.5 becomes 999 and Roundoff is -0.5; Roundoff is zero or negative.
                BillValue = Math.Floor(billValue);
                Roundoff = BillValue - billValue;
            }
            else if (RoundoffType.Name == "None")
            {
                // No rounding: BillValue keeps any fraction and Roundoff is zero.
                BillValue = billValue;
                Roundoff = 0;
            }
            else
            {
                // Any Name not matched above falls back to rounding to the nearest whole number,
                // away from zero at the midpoint.
                BillValue = Decimal.Round(billValue, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - billValue;
            }
        }
    }
}
