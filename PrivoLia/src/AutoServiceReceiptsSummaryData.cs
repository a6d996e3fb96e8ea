/*
 * Holds the summary totals of an auto service receipt as bindable properties, and recomputes the
 * derived amounts whenever certain inputs change. Every setter stores its value and calls
 * FirePropertyChanges, which raises PropertyChanged and then, for a few property names, starts a
 * cascade. Net, LCNet through Net, LabourNet, TotalNet, BillDiscRate and BillDisc lead to a bill
 * discount and a rounded BillValue. BillValue, Payments, Adjusted and Advance lead to Balance or
 * Refund. Because the cascade runs inside the notification method, nothing is recalculated while
 * PropertyChanged has no subscribers.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class AutoServiceReceiptsSummaryData : INotifyPropertyChanged
    {
        #region "Properties"
        /// <summary>
        /// Setters in this class never compare old and new values, so assigning an unchanged value
        /// still notifies and, for the trigger properties, recalculates. Properties with no branch
        /// in FirePropertyChanges, such as LastVNo, Qty, Rate, VAT, ST and the cess fields, only
        /// notify.
        /// </summary>
        private string lastVNo = string.Empty;
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }

        private decimal charges = Decimal.Zero;
        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanges("Charges");
            }
        }

        private decimal deductions = Decimal.Zero;
        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanges("Deductions");
            }
        }

        /// <summary>
        /// Written by the roundoff calculation as BillValue minus the unrounded amount, so it is
        /// positive when rounding went up and negative when it went down.
        /// </summary>
        private decimal roundoff = Decimal.Zero;
        public decimal Roundoff
        {
            get { return roundoff; }
            set
            {
                roundoff = value;
                FirePropertyChanges("Roundoff");
            }
        }

        /// <summary>
        /// Written by the roundoff calculation, and a trigger for the balance step; setting it
        /// directly also recomputes Balance/Refund but is overwritten by the next roundoff.
        /// </summary>
        private decimal billValue = Decimal.Zero;
        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanges("BillValue");
            }
        }

        /// <summary>
        /// One of the three amounts summed into the bill; a change re-derives BillDisc (when a rate
        /// is set) and BillValue.
        /// </summary>
        private decimal net = Decimal.Zero;
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanges("Net");
            }
        }

        private decimal qty = Decimal.Zero;
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }

        private decimal qtyInBase = Decimal.Zero;
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanges("QtyInBase");
            }
        }

        private decimal gross = Decimal.Zero;
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }

        private decimal rate = Decimal.Zero;
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanges("Rate");
            }
        }

        private decimal disc = Decimal.Zero;
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanges("Disc");
            }
        }

        private decimal issuedQty = Decimal.Zero;
        public decimal IssuedQty
        {
            get { return issuedQty; }
            set
            {
                issuedQty = value;
                FirePropertyChanges("IssuedQty");
            }
        }

        private decimal returnedQty = Decimal.Zero;
        public decimal ReturnedQty
        {
            get { return returnedQty; }
            set
            {
                returnedQty = value;
                FirePropertyChanges("ReturnedQty");
            }
        }

        private decimal vatRate = Decimal.Zero;
        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanges("VATRate");
            }
        }

        private decimal vat = Decimal.Zero;
        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanges("VAT");
            }
        }

        /// <summary>
        /// Payments, Adjusted and Advance are all subtracted from BillValue in the balance step,
        /// and a change to any of them reruns it.
        /// </summary>
        private decimal payments = Decimal.Zero;
        public decimal Payments
        {
            get { return payments; }
            set
            {
                payments = value;
                FirePropertyChanges("Payments");
            }
        }

        private decimal adjusted = Decimal.Zero;
        public decimal Adjusted
        {
            get { return adjusted; }
            set
            {
                adjusted = value;
                FirePropertyChanges("Adjusted");
            }
        }

        /// <summary>
        /// Never negative when refund handling is on; otherwise it carries a negative remainder,
        /// for example -50 when payments exceed the bill by 50.
        /// </summary>
        private decimal balance = Decimal.Zero;
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
            }
        }

        private decimal stRate = Decimal.Zero;
        public decimal STRate
        {
            get { return stRate; }
            set
            {
                stRate = value;
                FirePropertyChanges("STRate");
            }
        }

        private decimal st = Decimal.Zero;
        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanges("ST");
            }
        }

        private decimal edCess = Decimal.Zero;
        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanges("EdCess");
            }
        }

        private decimal shEdCess = Decimal.Zero;
        public decimal SHEdCess
        {
            get { return shEdCess; }
            set
            {
                shEdCess = value;
                FirePropertyChanges("SHEdCess");
            }
        }

        /// <summary>
        /// Only written when refund handling is on; with it off, an earlier value stays as it was.
        /// </summary>
        private decimal refund = Decimal.Zero;
        public decimal Refund
        {
            get { return refund; }
            set
            {
                refund = value;
                FirePropertyChanges("Refund");
            }
        }

        private decimal advance = Decimal.Zero;
        public decimal Advance
        {
            get { return advance; }
            set
            {
                advance = value;
                FirePropertyChanges("Advance");
            }
        }

        private decimal amount = Decimal.Zero;
        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanges("Amount");
            }
        }

        /// <summary>
        /// Third part of the bill sum, with the same cascade as Net.
        /// </summary>
        private decimal labourNet = Decimal.Zero;
        public decimal LabourNet
        {
            get { return labourNet; }
            set
            {
                labourNet = value;
                FirePropertyChanges("LabourNet");
            }
        }

        private decimal labourST = Decimal.Zero;
        public decimal LabourST
        {
            get { return labourST; }
            set
            {
                labourST = value;
                FirePropertyChanges("LabourST");
            }
        }

        private decimal labouredCess = Decimal.Zero;
        public decimal LabourEdCess
        {
            get { return labouredCess; }
            set
            {
                labouredCess = value;
                FirePropertyChanges("LabourEdCess");
            }
        }

        private decimal labourshEdCess = Decimal.Zero;
        public decimal LabourSHEdCess
        {
            get { return labourshEdCess; }
            set
            {
                labourshEdCess = value;
                FirePropertyChanges("LabourSHEdCess");
            }
        }

        private decimal labourTotalST = Decimal.Zero;
        public decimal LabourTotalST
        {
            get { return labourTotalST; }
            set
            {
                labourTotalST = value;
                FirePropertyChanges("LabourTotalST");
            }
        }

        private decimal totalST = Decimal.Zero;
        public decimal TotalST
        {
            get { return totalST; }
            set
            {
                totalST = value;
                FirePropertyChanges("TotalST");
            }
        }

        private decimal lcGross = Decimal.Zero;
        public decimal LCGross
        {
            get { return lcGross; }
            set
            {
                lcGross = value;
                FirePropertyChanges("LCGross");
            }
        }

        /// <summary>
        /// Not part of the bill sum, but a change still re-derives BillDisc and BillValue from Net,
        /// LCNet and LabourNet.
        /// </summary>
        private decimal totalNet = Decimal.Zero;
        public decimal TotalNet
        {
            get { return totalNet; }
            set
            {
                totalNet = value;
                FirePropertyChanges("TotalNet");
            }
        }

        /// <summary>
        /// A percentage: with Net 1000, LCNet 200, LabourNet 300 and rate 10, BillDisc becomes 150.
        /// </summary>
        private decimal billDiscRate = Decimal.Zero;
        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set
            {
                billDiscRate = value;
                FirePropertyChanges("BillDiscRate");
            }
        }

        /// <summary>
        /// Subtracted from the bill sum before rounding; setting it directly is overwritten the
        /// next time a rate above zero is applied.
        /// </summary>
        private decimal billDisc = Decimal.Zero;
        public decimal BillDisc
        {
            get { return billDisc; }
            set
            {
                billDisc = value;
                FirePropertyChanges("BillDisc");
            }
        }

        /// <summary>
        /// Its Name picks the rounding mode; a null assignment is replaced by a new MstType when
        /// subscribers exist.
        /// </summary>
        private PrivoLia.MstType roundoffType = new PrivoLia.MstType();
        public PrivoLia.MstType RoundoffType
        {
            get { return roundoffType; }
            set
            {
                roundoffType = value;
                FirePropertyChanges("RoundoffType");
            }
        }

        private decimal assVal = Decimal.Zero;
        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanges("AssVal");
            }
        }

        private decimal grossMinusDisc = Decimal.Zero;
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanges("GrossMinusDisc");
            }
        }

        private decimal inclGross = Decimal.Zero;
        public decimal InclGross
        {
            get { return inclGross; }
            set
            {
                inclGross = value;
                FirePropertyChanges("InclGross");
            }
        }

        private decimal inclDisc = Decimal.Zero;
        public decimal InclDisc
        {
            get { return inclDisc; }
            set
            {
                inclDisc = value;
                FirePropertyChanges("InclDisc");
            }
        }

        /// <summary>
        /// Enables refund handling for this receipt alongside the global login option; changing it
        /// alone does not recompute Balance or Refund until one of the balance triggers changes.
        /// </summary>
        private bool isRefundFunctionality = false;
        public bool IsRefundFunctionality
        {
            get { return isRefundFunctionality; }
            set
            {
                isRefundFunctionality = value;
                FirePropertyChanges("IsRefundFunctionality");
            }
        }

        private decimal lcST = Decimal.Zero;
        public decimal LCST
        {
            get { return lcST; }
            set
            {
                lcST = value;
                FirePropertyChanges("LCST");
            }
        }

        private decimal lcAssVal = Decimal.Zero;
        public decimal LCAssVal
        {
            get { return lcAssVal; }
            set
            {
                lcAssVal = value;
                FirePropertyChanges("LCAssVal");
            }
        }

        /// <summary>
        /// Second part of the bill sum, but a change to it by itself starts no recalculation.
        /// </summary>
        private decimal lcNet = Decimal.Zero;
        public decimal LCNet
        {
            get { return lcNet; }
            set
            {
                lcNet = value;
                FirePropertyChanges("LCNet");
            }
        }

        private decimal inclLCGross = Decimal.Zero;
        public decimal InclLCGross
        {
            get { return inclLCGross; }
            set
            {
                inclLCGross = value;
                FirePropertyChanges("InclLCGross");
            }
        }

        private decimal lcDisc = Decimal.Zero;
        public decimal LCDisc
        {
            get { return lcDisc; }
            set
            {
                lcDisc = value;
                FirePropertyChanges("LCDisc");
            }
        }

        private decimal inclLCDisc = Decimal.Zero;
        public decimal InclLCDisc
        {
            get { return inclLCDisc; }
            set
            {
                inclLCDisc = value;
                FirePropertyChanges("InclLCDisc");
            }
        }

        /// <summary>
        /// Reference passed in at construction and kept for the lifetime of the summary.
        /// </summary>
        private AutoServiceReceiptsViewModel _viewModel;
        #endregion

        #region "Public Methods"
        /// <summary>
        /// Every amount starts at zero and RoundoffType at a new MstType until the caller assigns
        /// values.
        /// </summary>
        public AutoServiceReceiptsSummaryData(AutoServiceReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Raises the notification first and then runs the derived step for that name, so
        /// subscribers see the input change before the notifications of the values derived from it.
        /// Derived values are assigned through their setters, so each assignment re-enters this
        /// method: BillDisc leads to roundoff, roundoff sets BillValue, and BillValue leads to the
        /// balance step.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // Without a subscriber, both the notification and all recalculation are skipped.
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Net, TotalNet and LabourNet share the same handling: refresh the discount
                    // only when a rate is in force, so a manually set BillDisc survives while the
                    // rate is zero.
                    if (propertyName == "Net")
                    {
                        // Setting BillDisc here already triggers a roundoff through its own
                        // branch, and the call below then runs it again on the same inputs.
                        if (BillDiscRate > Decimal.Zero)
                            BillDisc = (net + lcNet + labourNet) * billDiscRate / 100;

                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "TotalNet")
                    {
                        if (BillDiscRate > Decimal.Zero)
                            BillDisc = (net + lcNet + labourNet) * billDiscRate / 100;

                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "LabourNet")
                    {
                        if (BillDiscRate > Decimal.Zero)
                            BillDisc = (net + lcNet + labourNet) * billDiscRate / 100;

                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "BillDiscRate")
                    {
                        // Unlike the other branches, this applies even at rate zero, which resets
                        // BillDisc to 0.
                        BillDisc = (net + lcNet + labourNet) * billDiscRate / 100;

                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "BillDisc")
                    {
                        // BillDisc is an input of the rounded bill, so only the roundoff step is
                        // needed.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted") || propertyName.Equals("Advance"))
                    {
                        // Remainder owed after advance, adjustments and payments; for example 1350
                        // - 200 - 0 - 1200 gives -50.
                        decimal avbal = (billValue - advance - adjusted - payments);
                        // Balance is first clamped to zero, so an overpayment is never shown as a
                        // negative balance unless the non-refund branch below restores it.
                        if (avbal > Decimal.Zero)
                            Balance = avbal;
                        else
                            Balance = Decimal.Zero;

                        // With either the global option or the per-receipt flag, an overpayment
                        // becomes Refund; with -50 this gives Refund 50 and Balance 0.
                        if (TalleTor.Constants.LoginUserOptions.EnableRefundFunctionalityInJobcardInvoice || IsRefundFunctionality)
                        {
                            if (avbal < Decimal.Zero)
                                Refund = -avbal;
                            else
                                Refund = Decimal.Zero;
                        }
                        else
                        {
                            // Without refund handling, the negative remainder is put back into
                            // Balance, so it ends at -50 and Refund is not touched.
                            if (avbal < Decimal.Zero)
                                Balance = avbal;
                        }
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // Replacing a null here re-enters this method with a non-null type, which
                        // already runs the roundoff once before the check below runs it again.
                        if (roundoffType == null)
                        {
                            RoundoffType = new PrivoLia.MstType();
                        }

                        if (roundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rounds Net + LCNet + LabourNet - BillDisc to whole units and stores the difference in
        /// Roundoff. BillValue must be set before Roundoff is computed, because Roundoff reads the
        /// field that the setter has just written; setting BillValue also reruns the balance step.
        /// Reads roundoffType.Name directly, so it relies on RoundoffType being non-null.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            // For example 1000 + 200 + 300 - 150 gives 1350.
            decimal bv = net + lcNet + labourNet - billDisc;
            // Names are compared exactly, with case and spacing as written.
            if (roundoffType.Name == "Nearest Rupee")
            {
                // Halves go away from zero: 1349.50 becomes 1350 with Roundoff 0.50, and -2.5
                // becomes -3.
                BillValue = decimal.Round(bv, 0, MidpointRounding.AwayFromZero);
                Roundoff = (billValue - bv);
            }
            else if (roundoffType.Name == "Nearest Next Rupee")
            {
                // Always rounds up: 1349.20 becomes 1350 with Roundoff 0.80; a negative -3.2
                // becomes -3.
                BillValue = System.Math.Ceiling(bv);
                Roundoff = (billValue - bv);
            }
            else if (roundoffType.Name == "Lowest Rupee")
            {
                // Always rounds down: 1349.80 becomes 1349 with Roundoff -0.80.
                BillValue = System.Math.Floor(bv);
                Roundoff = (billValue - bv);
            }
            else
            {
                // Any other name uses the same rounding as the first branch.
                BillValue = decimal.Round(bv, 0, MidpointRounding.AwayFromZero);
                Roundoff = (billValue - bv);
            }
        }
        #endregion

        #region "PropertyChanged"
        /// <summary>
        /// Both the notification and the recalculation cascade depend on at least one handler being
        /// attached here.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
