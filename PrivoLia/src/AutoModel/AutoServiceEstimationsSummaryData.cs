/*
 * Keeps the quantities, amounts and rounding rule behind an estimate's totals, and uses
 * FirePropertyChanged both to announce changes and to recompute. After raising Net, Charges,
 * Deductions, RoundoffType or "BillDiscRate", it may refresh Disc from DiscRate and then rounds
 * the bill through RoundoffCalculationUsingRoundoffType. Setting BillValue there in turn
 * recomputes Balance from Adjusted and Payments. The whole chain runs only while a PropertyChanged
 * handler is attached, and the static LoginUserOptions.CalculateRowWiseBillDiscRateInSales decides
 * whether Disc is recalculated. Raising DiscRate itself triggers nothing, so a new rate takes
 * effect only at the next of those triggers.
 */
namespace PrivoLia.AutoModel {
    using TalleTor.Constants;
    using System;
    using System.ComponentModel;
    
    
    /// <summary>
    /// Totals for an estimate: net plus charges, less deductions and discount, rounded by the
    /// chosen rupee rule. Balance is what is left after payments and adjustments.
    /// </summary>
    public class AutoServiceEstimationsSummaryData : System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Quantities are stored and announced only; no branch of FirePropertyChanged reads them,
        /// so they never change the bill.
        /// </summary>
        private decimal issuedQty = default(decimal);
        
        private decimal alreadyRetutnedQty = default(decimal);
        
        private decimal returnedQty = default(decimal);
        
        private decimal claimQty = default(decimal);
        
        private decimal pendingQty = default(decimal);
        
        private decimal qty = default(decimal);
        
        /// <summary>
        /// Written by the rounding methods through the BillValue setter; Balance is derived from
        /// it.
        /// </summary>
        private decimal billValue = default(decimal);
        
        /// <summary>
        /// Signed: positive when the bill was rounded up, negative when it was rounded down.
        /// </summary>
        private decimal roundOff = default(decimal);
        
        private decimal charges = default(decimal);
        
        private decimal deductions = default(decimal);
        
        private decimal rate = default(decimal);
        
        private decimal gross = default(decimal);
        
        private decimal discRate = default(decimal);
        
        private decimal disc = default(decimal);
        
        private decimal grossMinusDisc = default(decimal);
        
        private decimal assVal = default(decimal);
        
        private decimal vatRate = default(decimal);
        
        private decimal vat = default(decimal);
        
        private decimal net = default(decimal);
        
        private decimal adjusted = default(decimal);

        private decimal payments = default(decimal);
        
        private decimal balance = default(decimal);
        
        /// <summary>
        /// A new instance spares the rounding a null read of Name; a Name matching none of the
        /// three rule names gets the last branch, which rounds to the nearest rupee.
        /// </summary>
        private MstType roundoffType = new MstType();
        
        /// <summary>
        /// Public field: changing it raises no notification and triggers no recalculation.
        /// </summary>
        public int VATAccountId = 0;
        
        #region Properties
        public decimal IssuedQty
        {
            get
            {
                return this.issuedQty;
            }
            set
            {
                this.issuedQty = value;
                FirePropertyChanged("IssuedQty");
            }
        }
        #endregion

        #region Properties
        public decimal ReturnedQty
        {
            get
            {
                return this.returnedQty;
            }
            set
            {
                this.returnedQty = value;
                FirePropertyChanged("ReturnedQty");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Announced as "AlreadyReturnedQty", the property's spelling, not the field's.
        /// </summary>
        public decimal AlreadyReturnedQty
        {
            get
            {
                return this.alreadyRetutnedQty;
            }
            set
            {
                this.alreadyRetutnedQty = value;
                FirePropertyChanged("AlreadyReturnedQty");
            }
        }
        #endregion

        #region Properties
        public decimal ClaimQty
        {
            get
            {
                return this.claimQty;
            }
            set
            {
                this.claimQty = value;
                FirePropertyChanged("ClaimQty");
            }
        }
        #endregion

        #region Properties
        public decimal PendingQty
        {
            get
            {
                return this.pendingQty;
            }
            set
            {
                this.pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }
        #endregion

        #region Properties
        public decimal Qty
        {
            get
            {
                return this.qty;
            }
            set
            {
                this.qty = value;
                FirePropertyChanged("Qty");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// With a handler attached, each set recomputes Balance; a direct set skips rounding, so
        /// Roundoff is left as it was.
        /// </summary>
        public decimal BillValue
        {
            get
            {
                return this.billValue;
            }
            set
            {
                this.billValue = value;
                FirePropertyChanged("BillValue");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Raising "Roundoff" triggers nothing, so a direct set moves neither BillValue nor
        /// Balance.
        /// </summary>
        public decimal Roundoff
        {
            get
            {
                return this.roundOff;
            }
            set
            {
                this.roundOff = value;
                FirePropertyChanged("Roundoff");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// With a handler attached, each set recomputes Disc (row-wise option off) and re-rounds
        /// the bill; both Disc and BillValue include charges in their base.
        /// </summary>
        public decimal Charges
        {
            get
            {
                return this.charges;
            }
            set
            {
                this.charges = value;
                FirePropertyChanged("Charges");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// A larger value lowers the bill base and, with a positive DiscRate, lowers Disc too.
        /// </summary>
        public decimal Deductions
        {
            get
            {
                return this.deductions;
            }
            set
            {
                this.deductions = value;
                FirePropertyChanged("Deductions");
            }
        }
        #endregion

        #region Properties
        public decimal Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                this.rate = value;
                FirePropertyChanged("Rate");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Rate, Gross, GrossMinusDisc and AssVal are stored and announced only; no recalculation
        /// here reads them, and GrossMinusDisc is not computed from Gross and Disc.
        /// </summary>
        public decimal Gross
        {
            get
            {
                return this.gross;
            }
            set
            {
                this.gross = value;
                FirePropertyChanged("Gross");
            }
        }
        #endregion

        /// <summary>
        /// A percentage: Disc = base × DiscRate / 100, so 2 means 2%. Its own name has no branch,
        /// so a new rate reaches Disc only when Net, Charges, Deductions or "BillDiscRate" is next
        /// raised.
        /// </summary>
        public decimal DiscRate
        {
            get
            {
                return this.discRate;
            }
            set
            {
                this.discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        /// <summary>
        /// Subtracted by the rounding but not by GetBillValueValue. A direct set does not re-round;
        /// BillValue catches up only at the next trigger.
        /// </summary>
        public decimal Disc
        {
            get
            {
                return this.disc;
            }
            set
            {
                this.disc = value;
                FirePropertyChanged("Disc");
            }
        }

        #region Properties
        public decimal AssVal
        {
            get
            {
                return this.assVal;
            }
            set
            {
                this.assVal = value;
                FirePropertyChanged("AssVal");
            }
        }
        #endregion

        #region Properties
        public decimal GrossMinusDisc
        {
            get
            {
                return this.grossMinusDisc;
            }
            set
            {
                this.grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// VATRate and VAT are not part of the bill base used here: the rounding adds neither.
        /// </summary>
        public decimal VATRate
        {
            get
            {
                return this.vatRate;
            }
            set
            {
                this.vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }
        #endregion

        #region Properties
        public decimal VAT
        {
            get
            {
                return this.vat;
            }
            set
            {
                this.vat = value;
                FirePropertyChanged("VAT");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// With a handler attached, choosing a rule re-rounds the current base at once.
        /// </summary>
        public MstType RoundoffType
        {
            get
            {
                return this.roundoffType;
            }
            set
            {
                this.roundoffType = value;
                FirePropertyChanged("RoundoffType");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Starting point of the chain: Disc (row-wise option off), then BillValue, Balance and
        /// Roundoff, in that order.
        /// </summary>
        public decimal Net
        {
            get
            {
                return this.net;
            }
            set
            {
                this.net = value;
                FirePropertyChanged("Net");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each set recomputes Balance = BillValue - Adjusted - Payments.
        /// </summary>
        public decimal Payments
        {
            get
            {
                return this.payments;
            }
            set
            {
                this.payments = value;
                FirePropertyChanged("Payments");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Counts like a payment in Balance: 1009 billed, 100 adjusted and 900 paid leave 9.
        /// </summary>
        public decimal Adjusted
        {
            get
            {
                return this.adjusted;
            }
            set
            {
                this.adjusted = value;
                FirePropertyChanged("Adjusted");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Holds only the last recomputed value; a direct set lasts until BillValue, Payments or
        /// Adjusted is next raised.
        /// </summary>
        public decimal Balance
        {
            get
            {
                return this.balance;
            }
            set
            {
                this.balance = value;
                FirePropertyChanged("Balance");
            }
        }
        #endregion

        /// <summary>
        /// Subscribing is what switches recalculation on; values set before the first handler
        /// attaches leave Disc, BillValue and Balance as they were.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Rounds net + charges - deductions to the nearest rupee, with halves away from zero. It
        /// ignores Disc and RoundoffType. Example: 1000 + 50 - 20 = 1030 gives BillValue 1030 and
        /// Roundoff 0.
        /// </summary>
        private void GetBillValueValue()
        {
            // The base leaves out disc, unlike RoundoffCalculationUsingRoundoffType.
            var temp1 = (this.net + this.charges - this.deductions);
            this.BillValue = Math.Round(temp1, 0, MidpointRounding.AwayFromZero);
            // Reads the field the BillValue setter just wrote; 1029.6 gives BillValue 1030 and
            // Roundoff 0.4.
            this.Roundoff = this.billValue - temp1;
        }

        /// <summary>
        /// Raises the change, then recalculates by property name. Setters called here re-enter this
        /// method. Nothing after the notification runs unless the name is non-empty and at least
        /// one handler is attached.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Listeners see each change before its dependent values are recomputed, so a
                    // handler for Net still reads the old Disc and BillValue.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Names are compared with ordinal, case-sensitive equality, so "net" starts no
                    // recalculation.
                    if (propertyName == "Net")
                    {
                        // Disc follows the new Net unless row-wise bill discount is on.
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            // Written through the Disc setter so its listeners see it; the nested
                            // "Disc" raise matches no branch and starts nothing.
                            this.Disc = (net + charges - deductions) * discRate / 100;
                        }
                        // Runs after Disc is set, so the rounded base subtracts the new discount;
                        // in the other order the bill would use the previous Disc.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                    {
                        // With row-wise bill discount on, Disc is left as set elsewhere. Example:
                        // net 1000, charges 50 and deductions 20 at 2% give Disc 20.6.
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            // Setting Disc raises "Disc", which has no branch here, so the bill is
                            // rounded once, just below.
                            this.Disc = (net + charges - deductions) * discRate / 100;
                        }
                        // With the row-wise option on, rounding still runs, subtracting whatever
                        // Disc was last set.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // A null assignment is replaced by an empty MstType. That re-enters this
                        // method under the same name and runs the rounding with the empty type.
                        if (RoundoffType == null)
                        {
                            RoundoffType = new MstType();
                        }

                        if (RoundoffType != null)
                        {
                            // After a null assignment this is the second rounding pass, following
                            // the nested one; the inputs are unchanged, so the result repeats.
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillDiscRate"))
                    {
                        // With the row-wise option on, this name triggers no recalculation at all.
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            // No setter in this class raises "BillDiscRate"; this branch runs only
                            // when other code passes that name to FirePropertyChanged.
                            Disc = (net + charges - deductions) * discRate / 100;
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                    {
                        // Not clamped: payments above the bill give a negative balance. Example:
                        // 1009 - 0 - 1100 = -91.
                        Balance = BillValue - Adjusted - Payments;
                    }
                }
            }
        }
        /// <summary>
        /// Rounds net + charges - deductions - disc to whole rupees by the named rule, keeping the
        /// signed difference in Roundoff. Example: 1000 + 50 - 20 - 20.6 = 1009.40. Nearest Rupee
        /// gives 1009 with Roundoff -0.40, Nearest Next Rupee gives 1010 with 0.60, and Lowest
        /// Rupee gives 1009 with -0.40. Names are matched exactly, and any other name falls to the
        /// last branch. RoundoffType.Name is read, so RoundoffType must not be null here.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            // The base can go negative when deductions and discount exceed net plus charges; each
            // rule below then rounds by sign as noted.
            var temp1 = net + charges - deductions - disc;
            // Exact, case-sensitive match; an unmatched name still rounds to the nearest rupee.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Setting BillValue recomputes Balance before Roundoff is written.
                BillValue = Math.Round(temp1, 0, MidpointRounding.AwayFromZero);
                // Raising "Roundoff" starts nothing, so this is the last step of the chain.
                Roundoff = BillValue - temp1;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Ceiling moves toward positive infinity: Roundoff is 0 or positive and below 1,
                // and -5.4 becomes -5.
                BillValue = Math.Ceiling(temp1);
                Roundoff = BillValue - temp1;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Floor moves toward negative infinity: Roundoff is 0 or negative and above -1,
                // and -5.4 becomes -6.
                BillValue = Math.Floor(temp1);
                Roundoff = BillValue - temp1;
            }
            else
            {
                // Same as Nearest Rupee: 1009.5 becomes 1010 and -1009.5 becomes -1010, with
                // halves going away from zero.
                BillValue = Math.Round(temp1, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - temp1;
            }
        }
    }
}
