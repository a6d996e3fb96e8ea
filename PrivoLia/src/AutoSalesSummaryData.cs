/*
 * Keeps the running totals of a sales bill as decimal properties that raise change notifications.
 * Setting certain of them recomputes the figures that depend on them. Each setter stores its value
 * and calls FirePropertyChanged, which raises PropertyChanged and then cascades. Net, ProductsNet,
 * Charges or Deductions recompute BillDisc and the rounded BillValue; BillDiscRate recomputes
 * BillDisc; BillDisc and RoundoffType rerun rounding; BillValue, Adjusted or Payments recompute
 * Balance. The rounding step also writes the customer's share into the view model's header data.
 * None of this cascade runs unless a handler is subscribed to PropertyChanged.
 */
using System.ComponentModel;
using TalleTor;
using TalleTor.Constants;

namespace PrivoLia
{
    public class AutoSalesSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// Read only by the rounding step, which writes CustomerAmount into its _headerData. That
        /// header data must exist before any rounding runs.
        /// </summary>
        private AutoSalesViewModel _viewModel;

        public AutoSalesSummaryData(AutoSalesViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged(nameof(Qty));
            }
        }

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanged(nameof(QtyInBase));
            }
        }

        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged(nameof(Gross));
            }
        }

        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged(nameof(Disc));
            }
        }

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged(nameof(GrossMinusDisc));

            }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged(nameof(AssVal));
            }
        }

        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged(nameof(VAT));
            }
        }

        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged(nameof(CST));
            }
        }

        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanged(nameof(ST));
            }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanged(nameof(EdCess));
            }
        }

        public decimal SHEdCess
        {
            get { return shEdCess; }
            set
            {
                shEdCess = value;
                FirePropertyChanged(nameof(SHEdCess));
            }
        }

        /// <summary>
        /// Setting this recomputes BillDisc from BillDiscRate and then reruns rounding, which in
        /// turn updates BillValue, Roundoff, Balance and the header's CustomerAmount.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged(nameof(Net));
            }
        }

        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanged(nameof(Charges));
            }
        }

        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanged(nameof(Deductions));
            }
        }

        /// <summary>
        /// Only the Name of this value is read. It picks one of the rounding rules in
        /// RoundoffCalculationUsingRoundoffType.
        /// </summary>
        public MstType RoundoffType
        {
            get { return roundoffType; }
            set
            {
                roundoffType = value;
                FirePropertyChanged(nameof(RoundoffType));
            }
        }

        public decimal Roundoff
        {
            get { return roundoff; }
            set
            {
                roundoff = value;
                FirePropertyChanged(nameof(Roundoff));
            }
        }

        /// <summary>
        /// A percentage: 5 means 5% of (Net + ProductsNet + Charges - Deductions) is taken off as
        /// BillDisc.
        /// </summary>
        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set
            {
                billDiscRate = value;
                FirePropertyChanged(nameof(BillDiscRate));
            }
        }

        /// <summary>
        /// A value set directly here reruns rounding. It is overwritten whenever Net, ProductsNet,
        /// Charges, Deductions or BillDiscRate change.
        /// </summary>
        public decimal BillDisc
        {
            get { return billDisc; }
            set
            {
                billDisc = value;
                FirePropertyChanged(nameof(BillDisc));
            }
        }

        /// <summary>
        /// Setting this, including from the rounding step, recomputes Balance.
        /// </summary>
        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanged(nameof(BillValue));
            }
        }

        public decimal Adjusted
        {
            get { return adjusted; }
            set
            {
                adjusted = value;
                FirePropertyChanged(nameof(Adjusted));
            }
        }

        public decimal Payments
        {
            get { return payments; }
            set
            {
                payments = value;
                FirePropertyChanged(nameof(Payments));
            }
        }

        /// <summary>
        /// Derived as BillValue - Adjusted - Payments whenever one of those three is set.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged(nameof(Balance));
            }
        }

        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanged(nameof(MRPAmount));
            }
        }

        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set
            {
                mrpMinusRate = value;
                FirePropertyChanged(nameof(MRPMinusRate));
            }
        }

        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set
            {
                mrpAmountMinusGross = value;
                FirePropertyChanged(nameof(MRPAmountMinusGross));
            }
        }

        public decimal ProductsNet
        {
            get { return productsNet; }
            set
            {
                productsNet = value;
                FirePropertyChanged(nameof(ProductsNet));
            }
        }

        public int RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value;
                FirePropertyChanged(nameof(RowCount));
            }
        }

        public decimal Cess
        {
            get { return cess; }
            set
            {
                cess = value;
                FirePropertyChanged(nameof(Cess));
            }
        }

        public decimal BCharges
        {
            get { return bCharges; }
            set
            {
                bCharges = value;
                FirePropertyChanged(nameof(BCharges)); 
            }
        }

        public decimal BDeductions
        {
            get { return bDeductions; }
            set
            {
                bDeductions = value;
                FirePropertyChanged(nameof(BDeductions));
            }
        }

        public decimal AdvAmount
        {
            get { return advAmount; }
            set
            {
                advAmount = value;
                FirePropertyChanged(nameof(AdvAmount));
            }
        }

        private decimal qty = 0;
        private decimal qtyInBase = 0;
        private decimal gross = 0;
        private decimal disc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal vat = 0;
        private decimal cst = 0;
        private decimal st = 0;
        private decimal edCess = 0;
        private decimal shEdCess = 0;
        private decimal net = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        private decimal bCharges = 0;
        private decimal bDeductions = 0;
        private decimal advAmount = 0;
        /// <summary>
        /// Starts as a new instance rather than null so the rounding step can read Name before any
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
        private decimal mrpAmount = 0;
        private decimal mrpMinusRate = 0;
        private decimal mrpAmountMinusGross = 0;
        private decimal productsNet = 0;
        private int rowCount = 0;
        private decimal cess = 0;

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber, the method returns at once and no dependent total is recomputed.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Handlers are notified before the dependent values are recalculated. They see
                    // the new value while BillDisc, BillValue and Balance still hold earlier
                    // results, and each of those raises its own event once it is reassigned.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == nameof(Net))
                    {
                        // Example: net 1000, productsNet 200, charges 50, deductions 250,
                        // billDiscRate 5 gives a base of 1000 and BillDisc 50. Assigning BillDisc
                        // enters the BillDisc branch and reruns rounding.
                        BillDisc = ((net + productsNet + charges - deductions) * billDiscRate) / 100;

                        // Rounding runs here even when BillDisc was assigned an unchanged value.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals(nameof(ProductsNet)))
                    {
                        BillDisc = ((net + productsNet + charges - deductions) * billDiscRate) / 100;

                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals(nameof(Charges)) || propertyName.Equals(nameof(Deductions)))
                    {
                        BillDisc = ((net + productsNet + charges - deductions) * billDiscRate) / 100;

                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == nameof(RoundoffType))
                    {
                        // A null type is replaced with a new instance. That assignment re-enters
                        // this branch with a non-null value before execution returns here.
                        if (RoundoffType == null)
                        {
                            RoundoffType = new MstType();
                        }

                        if (RoundoffType != null)
                        {
                            // A new rule changes only the rounding of the current total; BillDisc
                            // is left as it is.
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals(nameof(BillDiscRate)))
                    {
                        // Only BillDisc is reassigned here; the BillDisc branch it triggers then
                        // recalculates rounding.
                        BillDisc = ((net + productsNet + charges - deductions) * billDiscRate) / 100;
                    }
                    else if (propertyName.Equals(nameof(BillDisc)))
                    {
                        // Covers both direct edits of BillDisc and the reassignments made by the
                        // branches above.
                        RoundoffCalculationUsingRoundoffType();
                    }

                    else if (propertyName.Equals(nameof(BillValue)) || propertyName.Equals(nameof(Payments)) || propertyName.Equals(nameof(Adjusted)))
                    {
                        // Example: billValue 950, adjusted 100, payments 300 gives Balance 550. A
                        // negative result means more was adjusted or paid than billed.
                        Balance = billValue - adjusted - payments;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the rule named by RoundoffType to the discounted total, then stores the rounded
        /// BillValue and the difference as Roundoff. Setting BillValue cascades into Balance.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            // Continuing the example above: 1000 - 50 gives an unrounded value of 950.00.
            decimal value = ((net + productsNet + charges - deductions) - billDisc);

            // Names are compared with ==, which in C# is ordinal and case-sensitive, so a name
            // differing only in case falls to the final branch.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Halves round away from zero: 1234.50 becomes 1235 and -2.5 becomes -3. Roundoff
                // is 0.50 for the first.
                BillValue =  System.Math.Round(value, 0, System.MidpointRounding.AwayFromZero);
                // Roundoff is positive when the bill was rounded up and negative when rounded
                // down.
                Roundoff = billValue - value;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Any fraction rounds up: 1234.10 becomes 1235 with Roundoff 0.90.
                BillValue = System.Math.Ceiling(value);
                Roundoff = billValue - value;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Any fraction is dropped downward: 1234.90 becomes 1234 with Roundoff -0.90. For
                // negatives Floor moves away from zero, so -2.1 becomes -3.
                BillValue = System.Math.Floor(value);
                Roundoff = billValue - value;
            }
            else
            {
                // Any other name, including an empty or unset one, uses the same rule as nearest
                // rupee.
                BillValue = System.Math.Round(value, 0, System.MidpointRounding.AwayFromZero);
                Roundoff = billValue - value;
            }

            // The customer pays whatever the financer does not cover. Example: BillValue 950 and
            // FinancerAmount 600 give CustomerAmount 350.
            _viewModel._headerData.CustomerAmount = BillValue - _viewModel._headerData.FinancerAmount;
        }

        /// <summary>
        /// Computes BillValue from Net + Charges - Deductions only. It ignores ProductsNet,
        /// BillDisc and RoundoffType, and always rounds halves away from zero. For example, 1000 +
        /// 50 - 250.40 = 799.60 gives BillValue 800 and Roundoff 0.40.
        /// </summary>
        private void GetBillValueValue()
        {
            decimal value = (net + charges) - deductions;

            BillValue = System.Math.Round(value, 0, System.MidpointRounding.AwayFromZero);
            Roundoff = billValue - value;
        }
    }
}
