/*
 * Keeps the running totals of a purchase bill as bindable properties and recomputes the final bill
 * value and its roundoff when the net, charges or deductions change. Each property setter stores
 * its field and then raises PropertyChanged through FirePropertyChanges. After notifying, that
 * helper reruns the roundoff routine for Net, Charges and Deductions. The routine reads those
 * three fields, rounds their combination as RoundoffType's Name selects, and writes BillValue and
 * Roundoff through their setters. Recalculation runs only while a PropertyChanged handler is
 * attached, and changing RoundoffType by itself does not recompute anything.
 */
using TalleTor;
using System.ComponentModel;

namespace PrivoLia
{
    public class SMPurchaseSummaryData : INotifyPropertyChanged
    {
        SMPurchaseViewModel _viewModel;
        #region Field variable area

        #region Item Wise calculations

        decimal qty = default;
        decimal freeQty = default;
        decimal cpValue = default;
        decimal cashDisc = default;
        decimal taxValue = default;
        decimal skuQOH = default;
        decimal pluQty = default;
        decimal vat = default;
        decimal cst = default;
        decimal net = default;
        decimal roundoff = default;
        decimal billValue = default;
        decimal charges = default;
        decimal deductions = default;
        /// <summary>
        /// Created up front so the roundoff routine can read RoundoffType.Name before any type is
        /// chosen; a Name matching none of the known texts falls through to nearest-rupee rounding.
        /// </summary>
        PrivoLia.MstType roundoffType = new PrivoLia.MstType();
        decimal disc1 = default;
        decimal disc2 = default;
        decimal fixedDisc = default;
        decimal totalDisc = default;
        int totalRows = 0;
        int rowCount = 0;
        decimal cess = default;

        #endregion

        #endregion

        #region Constructor area

        /// <summary>
        /// Keeps the view model passed in; every total starts at zero and RoundoffType starts as a
        /// fresh MstType.
        /// </summary>
        public SMPurchaseSummaryData(SMPurchaseViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        #endregion

        #region Property declaration

        public decimal Cess
        {
            get
            {
                return cess;
            }
            set
            {
                cess = value;
                this.FirePropertyChanges("Cess");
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
                this.FirePropertyChanges("RowCount");
            }
        }

        public int TotalRows
        {
            get
            {
                return totalRows;
            }
            set
            {
                totalRows = value;

                this.FirePropertyChanges("TotalRows");
            }
        }

        public decimal Disc1
        {
            get
            {
                return disc1;
            }
            set
            {
                disc1 = value;
                this.FirePropertyChanges("Disc1");
            }
        }

        public decimal Disc2
        {
            get
            {
                return disc2;
            }
            set
            {
                disc2 = value;

                this.FirePropertyChanges("Disc2");
            }
        }

        public decimal FixedDisc
        {
            get
            {
                return fixedDisc;
            }
            set
            {
                fixedDisc = value;
                this.FirePropertyChanges("FixedDisc");
            }
        }

        public decimal TotalDisc
        {
            get
            {
                return totalDisc;
            }
            set
            {
                totalDisc = value;

                this.FirePropertyChanges("TotalDisc");
            }
        }



        /// <summary>
        /// Changing the type only raises the notification; BillValue and Roundoff pick up the new
        /// rule on the next change to Net, Charges or Deductions.
        /// </summary>
        public PrivoLia.MstType RoundoffType
        {
            get
            {
                return roundoffType;
            }
            set
            {
                roundoffType = value;

                this.FirePropertyChanges("RoundoffType");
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
                this.FirePropertyChanges("Deductions");
            }
        }

        /// <summary>
        /// Like Net and Deductions, setting Charges makes FirePropertyChanges recompute BillValue
        /// and Roundoff.
        /// </summary>
        public decimal Charges
        {
            get
            {
                return charges;
            }
            set
            {
                charges = value;
                this.FirePropertyChanges("Charges");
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
                this.FirePropertyChanges("VAT");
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
                this.FirePropertyChanges("CST");
            }
        }

        /// <summary>
        /// Setting Net notifies first and then recomputes BillValue and Roundoff, provided a
        /// listener is attached.
        /// </summary>
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;

                this.FirePropertyChanges("Net");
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

                this.FirePropertyChanges("Roundoff");
            }
        }

        /// <summary>
        /// Normally written by the roundoff routine; a value set here directly is replaced on the
        /// next change to Net, Charges or Deductions.
        /// </summary>
        public decimal BillValue
        {
            get
            {
                return billValue;
            }
            set
            {
                billValue = value;

                this.FirePropertyChanges("BillValue");
            }
        }

        /// <summary>
        /// Like most setters here, Qty only stores and notifies, and plays no part in the bill
        /// value calculation.
        /// </summary>
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;

                this.FirePropertyChanges("Qty");
            }
        }

        public decimal FreeQty
        {
            get
            {
                return freeQty;
            }
            set
            {
                freeQty = value;

                this.FirePropertyChanges("FreeQty");
            }
        }

        public decimal CPValue
        {
            get
            {
                return cpValue;
            }
            set
            {
                cpValue = value;

                this.FirePropertyChanges("CPValue");
            }
        }

        public decimal CashDisc
        {
            get
            {
                return cashDisc;
            }
            set
            {
                cashDisc = value;

                this.FirePropertyChanges("CashDisc");
            }
        }

        public decimal TaxValue
        {
            get
            {
                return taxValue;
            }
            set
            {
                taxValue = value;

                this.FirePropertyChanges("TaxValue");
            }
        }

        public decimal SKUQOH
        {
            get
            {
                return skuQOH;
            }
            set
            {
                skuQOH = value;

                this.FirePropertyChanges("SKUQOH");
            }
        }

        public decimal PLUQty
        {
            get
            {
                return pluQty;
            }
            set
            {
                pluQty = value;

                this.FirePropertyChanges("PLUQty");
            }
        }


        #endregion

        #region Event declaration

        /// <summary>
        /// Subscribing here is what turns on the automatic bill value recalculation, because
        /// FirePropertyChanges does nothing when no handler is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Helper methods  area

        /// <summary>
        /// Raises PropertyChanged for the given name, then reruns the roundoff calculation when the
        /// name is Net, Charges or Deductions. BillValue and Roundoff, set inside that calculation,
        /// come back through here but match no trigger name, so there is no recursion. An empty or
        /// null name raises nothing.
        /// </summary>
        void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Net")
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "Charges" || propertyName == "Deductions")
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                }
            }
        }

        /// <summary>
        /// Sums net + charges - deductions, rounds the result by RoundoffType.Name, and stores
        /// rounded minus unrounded in Roundoff, so Roundoff is positive when rounding up and
        /// negative when rounding down. Example: net 100.40, charges 10, deductions 0.10 give
        /// 110.30; nearest rupee gives BillValue 110 and Roundoff -0.30.
        /// </summary>
        void RoundoffCalculationUsingRoundoffType()
        {
            decimal billValue_ = default;

            // Both branches compute the same sum, so this option does not change the result here.
            if (TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
            {
                billValue_ = net + charges - deductions;
            }
            else
            {
                billValue_ = net + charges - deductions;
            }


            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Midpoint goes away from zero: 110.50 becomes 111 with Roundoff +0.50, and 110.49
                // becomes 110 with Roundoff -0.49.
                BillValue = decimal.Round(billValue_, 0, System.MidpointRounding.AwayFromZero); ;
                Roundoff = BillValue - billValue_;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Always rounds up: 110.10 becomes 111 with Roundoff +0.90, while a whole amount
                // stays unchanged with Roundoff 0.
                BillValue = System.Math.Ceiling(billValue_);
                Roundoff = BillValue - billValue_;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Always rounds down: 110.90 becomes 110 with Roundoff -0.90.
                BillValue = System.Math.Floor(billValue_);
                Roundoff = BillValue - billValue_;
            }
            else if (RoundoffType.Name == "None")
            {
                // No rounding at all: BillValue is the raw sum and Roundoff is zero.
                BillValue = billValue_;
                Roundoff = decimal.Zero;
            }
            else
            {
                // Any other name, including an unset one, uses the same nearest-rupee rounding as
                // the first branch.
                BillValue = decimal.Round(billValue_, 0, System.MidpointRounding.AwayFromZero); ;
                Roundoff = BillValue - billValue_;
            }
        }

        #endregion
    }
}
