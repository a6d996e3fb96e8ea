/*
 * Holds the summary totals of a bill (quantities, gross and discount amounts, taxes, charges,
 * deductions, roundoff, payments and balance) as bindable values that raise PropertyChanged on
 * every assignment. Each setter passes through FirePropertyChanged, which notifies listeners first
 * and then recomputes dependent values for a few property names. Assigning RoundoffType recomputes
 * BillValue and Roundoff from the body totals and writes the customer amount into the owning view
 * model's header data. Because setting BillValue goes back through the same method, that one
 * assignment also refreshes Balance. None of these recalculations run unless a handler is
 * subscribed to PropertyChanged.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ImportAutoSalesSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model, reached only during the roundoff calculation to update its header
        /// data; it must be non-null by the time RoundoffType is assigned with a subscriber
        /// attached.
        /// </summary>
        ImportAutoSalesViewModel _viewModel;

        #region Fields
        #region Body
        /// <summary>
        /// All amounts start at zero, so a roundoff calculation made before any totals are assigned
        /// yields a BillValue of 0.
        /// </summary>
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
        #endregion

        #region Footer
        /// <summary>
        /// Starts as a fresh instance rather than null, so the Name checks in the roundoff
        /// calculation have an object to read before RoundoffType is ever assigned.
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
        private decimal addlDisc = 0;
        private decimal disbursement = 0;
        private decimal loyalityBonus = 0;
        private decimal bCharges = 0;
        private decimal bDeductions = 0;
        private decimal advAmount = 0;
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Only stores the view model; no totals are computed until properties are assigned.
        /// </summary>
        public ImportAutoSalesSummaryData(ImportAutoSalesViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        #endregion

        #region Properties
        #region Body

        /// <summary>
        /// Every property below follows one pattern: store the value, then call FirePropertyChanged
        /// with its own name, which may in turn assign other properties.
        /// </summary>
        public decimal Disbursement
        {
            get { return disbursement; }
            set
            {
                disbursement = value;
                FirePropertyChanged("Disbursement");
            }
        }

        public decimal LoyalityBonus
        {
            get { return loyalityBonus; }
            set
            {
                loyalityBonus = value;
                FirePropertyChanged("LoyalityBonus");
            }
        }

        public decimal AddlDisc
        {
            get { return addlDisc; }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }

        public decimal ProductsNet
        {
            get { return productsNet; }
            set
            {
                productsNet = value;
                FirePropertyChanged("ProductsNet");
            }
        }

        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set
            {
                mrpAmountMinusGross = value;
                FirePropertyChanged("MRPAmountMinusGross");
            }
        }

        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set
            {
                mrpMinusRate = value;
                FirePropertyChanged("MRPMinusRate");
            }
        }

        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        public decimal SHEdCess
        {
            get { return shEdCess; }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }

        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }

        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }

        public decimal BCharges
        {
            get { return bCharges; }
            set
            {
                bCharges = value;
                FirePropertyChanged("BCharges");
            }
        }

        public decimal BDeductions
        {
            get { return bDeductions; }
            set
            {
                bDeductions = value;
                FirePropertyChanged("BDeductions");
            }
        }
        #endregion

        #region Footer

        public MstType RoundoffType
        {
            get { return roundoffType; }
            set
            {
                roundoffType = value;
                FirePropertyChanged("RoundoffType");
            }
        }

        public decimal Roundoff
        {
            get { return roundoff; }
            set
            {
                roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }

        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set
            {
                billDiscRate = value;
                FirePropertyChanged("BillDiscRate");
            }
        }

        public decimal BillDisc
        {
            get { return billDisc; }
            set
            {
                billDisc = value;
                FirePropertyChanged("BillDisc");
            }
        }

        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }

        public decimal AdvAmount
        {
            get { return advAmount; }
            set
            {
                advAmount = value;
                FirePropertyChanged("AdvAmount");
            }
        }

        public decimal Payments
        {
            get { return payments; }
            set
            {
                payments = value;
                FirePropertyChanged("Payments");
            }
        }

        public decimal Adjusted
        {
            get { return adjusted; }
            set
            {
                adjusted = value;
                FirePropertyChanged("Adjusted");
            }
        }

        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }
        #endregion
        #endregion

        #region Private Methods

        /// <summary>
        /// Rounds Net + Charges - Deductions to a whole number and keeps the difference as
        /// Roundoff, e.g. 99.50 gives BillValue 100 and Roundoff 0.50.
        /// </summary>
        private void GetBillValueValue()
        {
            var value = Net + Charges - Deductions;
            // AwayFromZero sends exact halves outward for negative totals too, so -2.5 becomes -3
            // and Roundoff is -0.5.
            BillValue = Decimal.Round(value, 0, MidpointRounding.AwayFromZero);
            // Reads the field just written by the BillValue setter, so the value is the rounded
            // one.
            Roundoff = billValue - value;
        }
        #endregion

        #region event handlers & delegates
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event and then runs recalculations keyed on the property name; a null or
        /// empty name does neither.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers, the method returns before any dependent value is recalculated,
            // so Balance and BillValue stay as they were.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Changes to Net, ProductsNet, Charges, Deductions, BillDiscRate and BillDisc
                    // only notify listeners; the bill value picks them up the next time
                    // RoundoffType is assigned.
                    if (propertyName.Equals("Net"))
                    {

                    }
                    else if (propertyName.Equals("ProductsNet") ||
                    (propertyName.Equals("Charges")) || (propertyName.Equals("Deductions")))
                    {

                    }
                    else if (propertyName.Equals("RoundoffType"))
                    {
                        // Assigning a new MstType re-enters this method through the setter, so the
                        // roundoff calculation runs for the replacement before control returns
                        // here.
                        if (RoundoffType == null)
                            RoundoffType = new MstType();

                        if (RoundoffType != null)
                            RoundoffCalculationUsingRoundoffType();
                    }
                    else if ((propertyName.Equals("BillDiscRate")) || (propertyName.Equals("BillDisc")))
                    {

                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                    {
                        // Runs whenever BillValue, Payments or Adjusted is set, including the
                        // BillValue assignments inside the roundoff calculation; e.g. BillValue
                        // 1235, Adjusted 200 and Payments 500 give Balance 535.
                        Balance = BillValue - Adjusted - Payments;
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the rounding rule by the exact text of RoundoffType.Name, sets BillValue and
        /// Roundoff, then passes the rounded total on to the header data.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            // Adds both Net and ProductsNet and subtracts the billDisc field; BillDiscRate does
            // not enter the sum.
            var value = Net + ProductsNet + Charges - Deductions -billDisc;
            // The comparisons are exact string matches, so a name with different case or spacing
            // falls through to the default branch.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Rounds to the nearest whole rupee, halves away from zero: 1234.50 gives 1235
                // with Roundoff 0.50, while 1234.40 gives 1234 with Roundoff -0.40.
                BillValue = Decimal.Round(value, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - value;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Always moves up to the next integer: 1234.20 gives 1235 with Roundoff 0.80; for
                // negatives it moves toward zero, so -3.2 gives -3.
                BillValue = Decimal.Ceiling(value);
                Roundoff = billValue - value;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Always moves down: 1234.80 gives 1234 with Roundoff -0.80, so Roundoff is zero
                // or negative in this branch.
                BillValue = Math.Floor(value);
                Roundoff = billValue - value;
            }
            else
            {
                // Any other name, including an empty one, uses the same rounding as Nearest Rupee.
                BillValue = Decimal.Round(value, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - value;
            }
            // The customer's share is whatever the rounded bill exceeds the financer's amount by,
            // e.g. 1235 - 1000 = 235; it can go negative if the financer amount is larger.
            _viewModel._headerData.CustomerAmount = billValue - _viewModel._headerData.FinancerAmount;
        }
        #endregion
    }
}
