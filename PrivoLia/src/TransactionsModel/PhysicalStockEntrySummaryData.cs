/*
 * Keeps the footer figures of a stock entry and recalculates the bill from them. Each setter
 * stores its field and calls FirePropertyChanges, which raises PropertyChanged and, for some
 * names, either rounds the bill through RoundoffCalculationUsingRoundoffType or recomputes
 * Balance. Rounding assigns BillValue through its property, which re-enters FirePropertyChanges
 * and settles Balance, and AfterTDS when TDS is positive, before Roundoff is written. One change
 * to Net therefore leaves the derived values in step. Quantities, tax figures, margin, Add and
 * Less are only stored and announced.
 */
using System;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Bindable totals of a stock entry. Changes to Net, Charges, Deductions or RoundoffType
    /// recompute BillValue and Roundoff. Changes to BillValue, Payments or Adjusted recompute
    /// Balance. Both happen only while a PropertyChanged handler is attached.
    /// </summary>
    public class PhysicalStockEntrySummaryData : INotifyPropertyChanged
    {
        #region Fields
        decimal qty = 0;
        decimal qtyInBase = 0;
        decimal gross = 0;
        decimal disc = 0;
        decimal grossMinusDisc = 0;
        decimal assVal = 0;
        decimal st = 0;
        decimal edCess = 0;
        decimal shEdCess = 0;
        decimal vat = 0;
        decimal cst = 0;
        decimal net = 0;
        decimal charges = 0;
        decimal deductions = 0;
        /// <summary>
        /// Starts as an empty MstType so the rounding can read RoundoffType.Name before any type is
        /// chosen.
        /// </summary>
        MstType roundoffType = new MstType();
        /// <summary>
        /// The rounding writes this as BillValue minus the unrounded amount. BillValue minus
        /// Roundoff therefore gives back Net + Charges - Deductions - BillDisc as they stood at the
        /// last rounding.
        /// </summary>
        decimal roundoff = 0;
        decimal billDiscRate = 0;
        decimal billDisc = 0;
        decimal billValue = 0;
        decimal adjusted = 0;
        decimal payments = 0;
        decimal balance = 0;
        decimal tdsAmounttoDeduct = 0;
        decimal afterTDS = 0;
        decimal marginAmount = 0;
        decimal add = 0;
        decimal less = 0;
        decimal lBT = 0;
        decimal sGross = 0;
        decimal pQty = 0;
        decimal dQty = 0;
        long footerPendingId = 0;
        int rowCount = 0;
        #endregion

        /// <summary>
        /// Each decimal starts at 0 from its initializer, and no handler exists yet. Nothing is
        /// derived until a handler is attached and a triggering property is set.
        /// </summary>
        public PhysicalStockEntrySummaryData()
        {
        }

        /// <summary>
        /// Raised on every setter call while a handler is attached, including when the new value
        /// equals the old one. The nested setter calls of the rules raise their own events inside
        /// the first one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Common_Methods
        /// <summary>
        /// Public, so a caller can re-run a rule by passing its property name. For example, passing
        /// "Net" redoes the rounding without changing Net.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Net")
                    {
                        // Take Net set to 102.50, with Charges, Deductions and BillDisc at 0, type
                        // "Nearest Rupee" and no TDS. Listeners see Net, then BillValue 103, then
                        // Balance as 103 minus Adjusted and Payments, then Roundoff 0.50.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                    {
                        // Charges and Deductions enter the bill amount with opposite signs. Net
                        // 100, Charges 10 and Deductions 4 round to a BillValue of 106.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                    {
                        // With TDS to deduct, the balance starts from the amount after TDS.
                        // BillValue 1000, TDS 20, Adjusted 100 and Payments 300 give AfterTDS 980
                        // and Balance 580. AfterTDS is set first because Balance reads its field.
                        // When TDS is 0 or less, AfterTDS is left at its last value. A change to
                        // TDSAmounttoDeduct alone does not recompute Balance.
                        if (this.TDSAmounttoDeduct > 0)
                        {
                            // AfterTDS is assigned through its property and raises its own event.
                            // Its name has no rule, so the assignment does not loop back into
                            // Balance.
                            this.AfterTDS = this.billValue - this.tdsAmounttoDeduct;
                            this.Balance = this.afterTDS - this.adjusted - this.payments;
                        }
                        else
                        {
                            // Balance can go negative, and nothing limits it. BillValue 1000 with
                            // Adjusted 0 and Payments 1200 gives -200.
                            this.Balance = this.billValue - this.adjusted - this.payments;
                        }
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // A null type becomes an empty MstType. The nested setter call already
                        // recomputes, so the recompute below runs a second time with the same
                        // result.
                        if (this.RoundoffType == null)
                        {
                            this.RoundoffType = new MstType();
                        }
                        if (RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The bill amount is Net + Charges - Deductions - BillDisc. Add, Less, the taxes and
        /// MarginAmount are not part of it. BillDisc is read here, but changing BillDisc alone does
        /// not trigger this method. Type names are matched exactly and case-sensitively. Any other
        /// name, or a null Name, rounds like "Nearest Rupee". RoundoffType itself must be non-null.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            // Decimal arithmetic is exact for these amounts, and a result beyond decimal's range
            // throws OverflowException. Net 100, Charges 5.25, Deductions 2 and BillDisc 1 give
            // 102.25, which "Nearest Rupee" turns into 102 with Roundoff -0.25.
            decimal billAmount = this.net + this.charges - this.deductions - this.billDisc;
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // An amount of 102.50 gives 103 with Roundoff 0.50, and 102.49 gives 102 with
                // Roundoff -0.49. Midpoints go away from zero, so -2.5 gives -3.
                this.BillValue = Decimal.Round(billAmount, 0, MidpointRounding.AwayFromZero);
                // BillValue is set before Roundoff because Roundoff reads the billValue field.
                // Setting BillValue also recomputes Balance.
                this.Roundoff = this.billValue - billAmount;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // An amount of 102.10 gives 103 with Roundoff 0.90, so Roundoff is never negative
                // here. For negative amounts Ceiling moves toward zero, so -2.5 gives -2.
                this.BillValue = Math.Ceiling(billAmount);
                this.Roundoff = this.billValue - billAmount;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // An amount of 102.90 gives 102 with Roundoff -0.90, so Roundoff is never positive
                // here.
                this.BillValue = Math.Floor(billAmount);
                // For negative amounts Floor moves away from zero, so -2.5 gives -3 with Roundoff
                // -0.5.
                this.Roundoff = this.billValue - billAmount;
            }
            else
            {
                this.BillValue = Decimal.Round(billAmount, 0, MidpointRounding.AwayFromZero);
                this.Roundoff = this.billValue - billAmount;
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// SGross and each property below it through CST have no rule. They are stored and
        /// announced, and nothing in this class derives one from another or feeds them into Net.
        /// </summary>
        public decimal SGross
        {
            get
            {
                return sGross;
            }
            set
            {
                sGross = value;
                FirePropertyChanges("SGross");
            }
        }

        public decimal LBT
        {
            get
            {
                return lBT;
            }
            set
            {
                lBT = value;
                FirePropertyChanges("LBT");
            }
        }

        public int RowCount
        {
            get
            {
                return rowCount;
            }
            set
            {
                rowCount = value;
                FirePropertyChanges("RowCount");
            }
        }

        public long FooterPendingId
        {
            get
            {
                return footerPendingId;
            }
            set
            {
                footerPendingId = value;
                FirePropertyChanges("FooterPendingId");
            }
        }

        public decimal PQty
        {
            get
            {
                return pQty;
            }
            set
            {
                pQty = value;
                FirePropertyChanges("PQty");
            }
        }

        public decimal DQty
        {
            get
            {
                return dQty;
            }
            set
            {
                dQty = value;
                FirePropertyChanges("DQty");
            }
        }

        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }
        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }
            set
            {
                qtyInBase = value;
                FirePropertyChanges("QtyInBase");
            }
        }
        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }
        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                FirePropertyChanges("Disc");
            }
        }

        public decimal GrossMinusDisc
        {
            get
            {
                return grossMinusDisc;
            }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanges("GrossMinusDisc");
            }
        }

        public decimal AssVal
        {
            get
            {
                return assVal;
            }
            set
            {
                assVal = value;
                FirePropertyChanges("AssVal");
            }
        }
        public decimal ST
        {
            get
            {
                return st;
            }
            set
            {
                st = value;
                FirePropertyChanges("ST");
            }
        }
        public decimal EdCess
        {
            get
            {
                return edCess;
            }
            set
            {
                edCess = value;
                FirePropertyChanges("EdCess");
            }
        }

        public decimal SHEdCess
        {
            get
            {
                return shEdCess;
            }
            set
            {
                shEdCess = value;
                FirePropertyChanges("SHEdCess");
            }
        }
        public decimal VAT
        {
            get
            {
                return vat;
            }
            set
            {
                vat = value;
                FirePropertyChanges("VAT");
            }
        }
        public decimal CST
        {
            get
            {
                return cst;
            }
            set
            {
                cst = value;
                FirePropertyChanges("CST");
            }
        }
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
                FirePropertyChanges("Net");
            }
        }
        public decimal Charges
        {
            get
            {
                return charges;
            }
            set
            {
                charges = value;
                FirePropertyChanges("Charges");
            }
        }
        public decimal Deductions
        {
            get
            {
                return deductions;
            }
            set
            {
                deductions = value;
                FirePropertyChanges("Deductions");
            }
        }
        public MstType RoundoffType
        {
            get
            {
                return roundoffType;
            }
            set
            {
                roundoffType = value;
                FirePropertyChanges("RoundoffType");
            }
        }
        public decimal Roundoff
        {
            get
            {
                return roundoff;
            }
            set
            {
                // A Roundoff set by hand changes neither BillValue nor Balance, and the next
                // rounding overwrites it.
                roundoff = value;
                FirePropertyChanges("Roundoff");
            }
        }
        public decimal BillDiscRate
        {
            get
            {
                return billDiscRate;
            }
            set
            {
                // No calculation in this class reads BillDiscRate. BillDisc has to be set on its
                // own for a discount to reach the bill amount.
                billDiscRate = value;
                FirePropertyChanges("BillDiscRate");
            }
        }
        public decimal BillDisc
        {
            get
            {
                return billDisc;
            }
            set
            {
                billDisc = value;
                FirePropertyChanges("BillDisc");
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
                // Assigning BillValue directly recomputes Balance but not Roundoff, so the two can
                // disagree until the next rounding. That rounding replaces the assigned value.
                billValue = value;
                FirePropertyChanges("BillValue");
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
                FirePropertyChanges("Adjusted");
            }
        }
        public decimal Payments
        {
            get
            {
                return payments;
            }
            set
            {
                payments = value;
                FirePropertyChanges("Payments");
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
                // Balance has no rule of its own. A value set here stands until BillValue,
                // Payments or Adjusted is next set.
                balance = value;
                FirePropertyChanges("Balance");
            }
        }
        public decimal TDSAmounttoDeduct
        {
            get
            {
                return tdsAmounttoDeduct;
            }
            set
            {
                tdsAmounttoDeduct = value;
                FirePropertyChanges("TDSAmounttoDeduct");
            }
        }
        public decimal AfterTDS
        {
            get
            {
                return afterTDS;
            }
            set
            {
                // An AfterTDS set directly is not used for Balance until BillValue, Payments or
                // Adjusted changes. Even then it is used only when TDS is above 0, and in that
                // case it is recomputed first.
                afterTDS = value;
                FirePropertyChanges("AfterTDS");
            }
        }
        public decimal MarginAmount
        {
            get
            {
                return marginAmount;
            }
            set
            {
                // MarginAmount, Add and Less are only stored and announced, because no rule runs
                // for their names.
                marginAmount = value;
                FirePropertyChanges("MarginAmount");
            }
        }
        public decimal Add
        {
            get
            {
                return add;
            }
            set
            {
                add = value;
                FirePropertyChanges("Add");
            }
        }
        public decimal Less
        {
            get
            {
                return less;
            }
            set
            {
                less = value;
                FirePropertyChanges("Less");
            }
        }
        #endregion
    }
}
