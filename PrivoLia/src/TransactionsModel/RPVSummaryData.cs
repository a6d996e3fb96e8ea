/*
 * Holds the running totals of a transaction summary, from quantities, gross, discounts and taxes
 * through to net, charges, bill value and balance, and reports every change through
 * INotifyPropertyChanged. Each property setter stores its value and passes its own name to
 * FirePropertyChanges, which raises PropertyChanged and then, for a few names, recomputes the
 * values that depend on it. Net, Charges, Deductions and RoundoffType feed the rounding step that
 * sets BillValue and Roundoff, and BillValue, Payments and Adjusted feed Balance (through AfterTDS
 * when a TDS amount is set). Because the rounding step assigns BillValue through its property, one
 * change to Net cascades all the way to Balance.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// No setter compares the new value with the old one, so assigning an unchanged value still
    /// raises PropertyChanged and reruns any dependent calculation.
    /// </summary>
    public class RPVSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised before the dependent values are recomputed, so a handler for "Net" still reads
        /// the previous BillValue and Balance; the cascaded setters then raise their own events.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Recalculation runs inside this method whether or not a handler is attached to
        /// PropertyChanged, so setting Net always updates BillValue and Balance.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            // Recalculation below runs even when no handler is attached.
            {
                // A null or empty name raises no event and recomputes nothing.
                if (propertyName != null && propertyName.Length > 0)
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

                    // Both == and Equals compare strings ordinally and case-sensitively, so the
                    // names must match the property literals exactly.
                    if (propertyName == "Net")
                    {
                        this.RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                    {
                        this.RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                    {
                        if (this.TDSAmounttoDeduct > 0)
                        {
                            // Example: BillValue 1000, TDS 20, Adjusted 100, Payments 300 gives
                            // AfterTDS 980 and Balance 580.
                            this.AfterTDS = this.billValue - this.tdsAmounttoDeduct;
                            this.Balance = this.afterTDS - this.adjusted - this.payments;
                        }
                        else
                        {
                            // AfterTDS is not touched on this path and keeps whatever value it
                            // last held.
                            this.Balance = this.billValue - this.adjusted - this.payments;
                        }
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // Assigning through the property re-enters this method with
                        // "RoundoffType", so the rounding runs in that nested call and then again
                        // below.
                        if (this.RoundoffType == null)
                            RoundoffType = new MstType();

                        if (this.RoundoffType != null)
                            this.RoundoffCalculationUsingRoundoffType();
                    }
                }
            }
        }

        #region Private Fields

        private decimal qty = 0;
        private decimal qtyInBase = 0;
        private decimal gross = 0;
        private decimal disc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal st = 0;
        private decimal edCess = 0;
        private decimal shEdCess = 0;
        private decimal vat = 0;
        private decimal cst = 0;
        private decimal net = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        /// <summary>
        /// Starts as a new MstType rather than null, so the rounding step can read Name before any
        /// type is assigned.
        /// </summary>
        private MstType roundoffType = new MstType();
        private decimal roundoff = 0;
        private decimal billDiscRate = 0;
        private decimal billDisc = 0;
        private decimal billValue = 0;
        private decimal adjusted = 0;
        private decimal payments = 0;
        private decimal balance = 0;
        private decimal tdsAmounttoDeduct = 0;
        private decimal afterTDS = 0;
        private decimal marginAmount = 0;
        private decimal add = 0;
        private decimal less = 0;
        private decimal lBT = 0;
        private decimal sGross = 0;
        private decimal grossInCC = 0;
        private decimal cess = 0;

        #endregion

        #region Public Properties

        public decimal Cess
        {
            get { return cess; }
            set { cess = value; FirePropertyChanges("Cess"); }
        }


        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FirePropertyChanges("GrossInCC"); }
        }


        public decimal SGross
        {
            get { return sGross; }
            set { sGross = value; FirePropertyChanges("SGross"); }
        }


        public decimal LBT
        {
            get { return lBT; }
            set { lBT = value; FirePropertyChanges("LBT"); }
        }


        public decimal Charges
        {
            get { return charges; }
            set { charges = value; FirePropertyChanges("Charges"); }
        }

        public decimal Deductions
        {
            get { return deductions; }
            set { deductions = value; FirePropertyChanges("Deductions"); }
        }

        public MstType RoundoffType
        {
            get { return roundoffType; }
            set { roundoffType = value; FirePropertyChanges("RoundoffType"); }
        }

        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set { billDiscRate = value; FirePropertyChanges("BillDiscRate"); }
        }

        public decimal BillDisc
        {
            get { return billDisc; }
            set { billDisc = value; FirePropertyChanges("BillDisc"); }
        }

        public decimal Payments
        {
            get { return payments; }
            set { payments = value; FirePropertyChanges("Payments"); }
        }

        public decimal Adjusted
        {
            get { return adjusted; }
            set { adjusted = value; FirePropertyChanges("Adjusted"); }
        }

        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanges("Balance"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanges("Qty"); }
        }

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanges("QtyInBase"); }
        }

        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanges("Gross"); }
        }

        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanges("Disc"); }
        }

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { grossMinusDisc = value; FirePropertyChanges("GrossMinusDisc"); }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanges("AssVal"); }
        }

        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanges("ST"); }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanges("EdCess"); }
        }

        public decimal SHEdCess
        {
            get { return shEdCess; }
            set { shEdCess = value; FirePropertyChanges("SHEdCess"); }
        }

        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanges("VAT"); }
        }

        public decimal CST
        {
            get { return cst; }
            set { cst = value; FirePropertyChanges("CST"); }
        }

        public decimal Net
        {
            get { return net; }
            // Setting Net raises "Net", reruns the rounding, which sets BillValue, which in turn
            // recomputes Balance.
            set { net = value; FirePropertyChanges("Net"); }
        }

        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; FirePropertyChanges("Roundoff"); }
        }

        public decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; FirePropertyChanges("BillValue"); }
        }


        /// <summary>
        /// Not a trigger for any recalculation; it only takes effect in the Balance branch when
        /// BillValue, Payments or Adjusted changes.
        /// </summary>
        public decimal TDSAmounttoDeduct
        {
            get { return tdsAmounttoDeduct; }
            set { tdsAmounttoDeduct = value; FirePropertyChanges("TDSAmounttoDeduct"); }
        }

        public decimal AfterTDS
        {
            get { return afterTDS; }
            set { afterTDS = value; FirePropertyChanges("AfterTDS"); }
        }


        public decimal MarginAmount
        {
            get { return marginAmount; }
            set { marginAmount = value; FirePropertyChanges("MarginAmount"); }
        }


        public decimal Add
        {
            get { return add; }
            set { add = value; FirePropertyChanges("Add"); }
        }


        public decimal Less
        {
            get { return less; }
            set { less = value; FirePropertyChanges("Less"); }
        }

        #endregion

        #region Private Hepler Methods

        /// <summary>
        /// Rounds the amount net plus charges minus deductions and bill discount to a whole rupee
        /// according to RoundoffType.Name, stores the rounded figure in BillValue and the
        /// difference in Roundoff.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            // BillDisc is subtracted here, but its setter does not trigger this method, so a new
            // BillDisc is only picked up on the next change to Net, Charges, Deductions or
            // RoundoffType.
            var netplusChargesMinusDeductions = this.net + this.charges - this.deductions - this.billDisc;

            // Names are compared exactly; for example 100.50 rounds to 101 and -100.50 to -101,
            // because midpoints go away from zero.
            if (this.RoundoffType.Name == "Nearest Rupee")
            {
                // Setting BillValue through its property fires the Balance recalculation before
                // Roundoff is assigned on the next line.
                this.BillValue = Math.Round(netplusChargesMinusDeductions, 0, MidpointRounding.AwayFromZero);
                // Positive when the amount was rounded up, negative when rounded down; 100.50 to
                // 101 gives 0.50.
                this.Roundoff = (this.billValue - netplusChargesMinusDeductions);
            }
            else if (this.RoundoffType.Name == "Nearest Next Rupee")
            {
                // Always rounds toward positive infinity: 100.20 becomes 101 with Roundoff 0.80,
                // while -100.20 becomes -100.
                this.BillValue = Math.Ceiling(netplusChargesMinusDeductions);
                this.Roundoff = (this.billValue - netplusChargesMinusDeductions);
            }
            else if (this.RoundoffType.Name == "Lowest Rupee")
            {
                // Always rounds toward negative infinity: 100.70 becomes 100 with Roundoff -0.70.
                this.BillValue = Math.Floor(netplusChargesMinusDeductions);
                this.Roundoff = (this.billValue - netplusChargesMinusDeductions);
            }
            else
            {
                //Nearest Rupee Selected
                this.BillValue = Math.Round(netplusChargesMinusDeductions, 0, MidpointRounding.AwayFromZero);
                // This fallback covers every other Name, including whatever a freshly created
                // MstType carries, and behaves like the first branch.
                this.Roundoff = (this.billValue - netplusChargesMinusDeductions);
            }
        }

        #endregion
    }
}
