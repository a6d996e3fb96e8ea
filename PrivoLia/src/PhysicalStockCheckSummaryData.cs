/*
 * Holds the running totals of a physical stock check voucher — quantities, gross, discounts,
 * taxes, charges, bill value, payments and balance — as bindable decimal properties. Every setter
 * stores its value and calls FirePropertyChanges, which raises PropertyChanged and then recomputes
 * dependents for a few names. A change to Net, Charges, Deductions or RoundoffType reruns
 * RoundoffCalculationUsingRoundoffType, which sets BillValue and Roundoff. Setting BillValue in
 * turn recomputes Balance, and AfterTDS when TDS is set. The chain runs only while something is
 * subscribed, so totals assigned before binding leave BillValue and Balance untouched.
 */
using TalleTor.Constants;
using System.ComponentModel;
using System;

namespace PrivoLia
{
    public class PhysicalStockCheckSummaryData : INotifyPropertyChanged
    {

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
        /// Starts as a new MstType, never null, so RoundoffCalculationUsingRoundoffType can read
        /// its Name on the first run.
        /// </summary>
        MstType roundoffType = new MstType();
        decimal roundoff = 0;
        decimal billDiscRate = 0;
        /// <summary>
        /// BillDisc is subtracted in the roundoff total, but changing it triggers no recalculation;
        /// a new discount takes effect on the next Net, Charges, Deductions or RoundoffType change.
        /// </summary>
        decimal billDisc = 0;
        decimal billValue = 0, adjusted = 0, payments = 0, balance = 0;
        /// <summary>
        /// Changing TDSAmounttoDeduct alone does not recompute AfterTDS or Balance; they update on
        /// the next BillValue, Payments or Adjusted change.
        /// </summary>
        decimal tdsAmounttoDeduct = 0;
        decimal afterTDS = 0;
        decimal marginAmount = 0;
        decimal add = 0, less = 0;
        decimal lBT = 0;

        decimal sGross = 0;

        decimal pQty = 0;
        decimal dQty = 0;
        #region PropertyChanged

        public PhysicalStockCheckSummaryData() { }
        public event PropertyChangedEventHandler PropertyChanged;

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

        public decimal BillDiscRate
        {
            get
            {
                return billDiscRate;
            }
            set
            {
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

        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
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

        public decimal Roundoff
        {
            get
            {
                return roundoff;
            }
            set
            {
                roundoff = value;
                FirePropertyChanges("Roundoff");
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
                FirePropertyChanges("BillValue");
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

        /// <summary>
        /// Public, so a caller can force the dependent recalculation for a name without changing
        /// any value; calling it with Net, for example, reruns the roundoff.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            // Without a subscriber nothing below runs, including the roundoff and balance updates.
            if (PropertyChanged != null)
            {

                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Net, Charges and Deductions all feed the roundoff total, so a change to any
                    // of them rebuilds BillValue and Roundoff. That BillValue assignment re-enters
                    // this method and refreshes Balance.
                    if (propertyName == "Net")
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                    {
                        // When TDS applies, Balance is taken from AfterTDS: BillValue 1000, TDS
                        // 20, Adjusted 100 and Payments 300 give AfterTDS 980 and Balance 580.
                        // Otherwise AfterTDS keeps its previous value and Balance is BillValue
                        // minus Adjusted and Payments, 600 in the same example.
                        if (TDSAmounttoDeduct > 0)
                        {
                            AfterTDS = BillValue - TDSAmounttoDeduct;
                            Balance = AfterTDS - Adjusted - Payments;
                        }
                        else
                            Balance = BillValue - Adjusted - Payments;
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // A null RoundoffType is replaced by an empty MstType. That assignment
                        // re-enters this method and runs the roundoff once, and the outer call
                        // then runs it a second time.
                        if (RoundoffType == null)
                            RoundoffType = new MstType();

                        if (RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Computes the total as Net + Charges - Deductions - BillDisc and rounds it to a whole
        /// unit according to RoundoffType.Name. It stores the result in BillValue and the
        /// difference in Roundoff, so BillValue equals the total plus Roundoff. Names are matched
        /// exactly; any other name, including a null one, falls to the last branch, which rounds
        /// like Nearest Rupee.
        /// </summary>
        void RoundoffCalculationUsingRoundoffType()
        {
            var roundOffTotal = (Net + Charges - Deductions - BillDisc);

            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Half-way amounts go away from zero: 100.50 becomes 101 with Roundoff 0.50,
                // 100.49 becomes 100 with Roundoff -0.49, and -100.50 becomes -101.
                BillValue = Decimal.Round((roundOffTotal), 0, MidpointRounding.AwayFromZero);

                // Roundoff is set after BillValue, so handlers of the BillValue notification,
                // including the Balance update, still see the previous Roundoff.
                Roundoff = BillValue - roundOffTotal;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Always rounds up: 100.10 becomes 101 with Roundoff 0.90, while -100.90 becomes
                // -100 with Roundoff 0.90.
                BillValue = Math.Ceiling(roundOffTotal);

                Roundoff = BillValue - roundOffTotal;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Always rounds down: 100.90 becomes 100 with Roundoff -0.90, and a whole amount
                // such as 100 gives Roundoff 0.
                BillValue = Math.Floor(roundOffTotal);
                Roundoff = BillValue - roundOffTotal;
            }
            else
            {
                // Used for any unmatched name, with the same rounding and the same Roundoff sign
                // as the Nearest Rupee branch.
                BillValue = Decimal.Round((roundOffTotal), 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - roundOffTotal;
            }
        }
        #endregion
    }
}
