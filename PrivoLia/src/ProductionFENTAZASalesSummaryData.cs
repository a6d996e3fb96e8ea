/*
 * Holds a bill's summary totals (quantities, gross, discounts, taxes, charges, bill value,
 * payments, balance) as bindable properties, each raising PropertyChanged when set. The
 * recalculation lives in FirePropertyChanged, so it runs inside the setters, synchronously, after
 * listeners have been told of the change. A change to Net, Charges, Deductions, RoundoffType or
 * BillDiscRate rebuilds BillValue and Roundoff, and so does BillDisc in one mode. A change to
 * BillValue, Adjusted or Payments rebuilds Balance. The global option
 * LoginUserOptions.CalculateRowWiseBillDiscRateInSales picks between a bill-level discount
 * computed here and a mode where the rate is copied onto the owning view model's rows.
 */
using System.ComponentModel;
using System.Windows;

namespace PrivoLia
{
    using TalleTor;
    using TalleTor.Constants;
    using System;

    public class ProductionFENTAZASalesSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starting with an empty handler means the null check in FirePropertyChanged passes even
        /// when nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };
        /// <summary>
        /// Read only when BillDiscRate changes in row-wise mode, to reach the body rows; the
        /// constructor does not check it for null.
        /// </summary>
        private ProductionFENTAZASalesViewModel _viewModel;
        public ProductionFENTAZASalesSummaryData(ProductionFENTAZASalesViewModel viewModel)
        {
            this._viewModel = viewModel;
        }
        private decimal freeQty = 0;
        public decimal FreeQty
        {
            get
            {
                return freeQty;
            }
            set
            {
                freeQty = value;
                FirePropertyChanged("FreeQty");
            }
        }

        private decimal acceptedQty = 0;
        public decimal AcceptedQty
        {
            get
            {
                return acceptedQty;
            }
            set
            {
                acceptedQty = value;
                FirePropertyChanged("AcceptedQty");
            }
        }

        private decimal rejectedQty = 0;
        public decimal RejectedQty
        {
            get
            {
                return rejectedQty;
            }
            set
            {
                rejectedQty = value;
                FirePropertyChanged("RejectedQty");
            }
        }

        private decimal qty = 0;
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        private decimal qtyInBase = 0;
        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        private decimal gross = 0;
        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        private decimal disc = 0;
        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        private decimal addlDisc = 0;
        public decimal AddlDisc
        {
            get
            {
                return addlDisc;
            }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }

        private decimal grossMinusDisc = 0;
        public decimal GrossMinusDisc
        {
            get
            {
                return grossMinusDisc;
            }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        private decimal assVal = 0;
        public decimal AssVal
        {
            get
            {
                return assVal;
            }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        private decimal vat = 0;
        public decimal VAT
        {
            get
            {
                return vat;
            }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        private decimal cst = 0;
        public decimal CST
        {
            get
            {
                return cst;
            }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        private decimal st = 0;
        public decimal ST
        {
            get
            {
                return st;
            }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        private decimal edCess = 0;
        public decimal EdCess
        {
            get
            {
                return edCess;
            }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        private decimal shEdCess = 0;
        public decimal SHEdCess
        {
            get
            {
                return shEdCess;
            }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }

        /// <summary>
        /// Setting Net triggers a full bill value and roundoff recalculation, which in turn
        /// refreshes Balance through the BillValue setter.
        /// </summary>
        private decimal net = 0;
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        /// <summary>
        /// Setting Charges triggers recalculation, but the sum itself reads the totalCharges field,
        /// so TotalCharges must already hold the intended amount when Charges is set.
        /// </summary>
        private decimal charges = 0;
        public decimal Charges
        {
            get
            {
                return charges;
            }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }

        private decimal deductions = 0;
        public decimal Deductions
        {
            get
            {
                return deductions;
            }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }

        /// <summary>
        /// Starts as a fresh MstType rather than null, so the first recalculation can read
        /// RoundoffType.Name without a null reference; a Name matching none of the four known
        /// strings is rounded to the nearest whole unit.
        /// </summary>
        private MstType roundoffType = new MstType();
        public MstType RoundoffType
        {
            get
            {
                return roundoffType;
            }
            set
            {
                roundoffType = value;
                FirePropertyChanged("RoundoffType");
            }
        }

        /// <summary>
        /// Derived value: always written right after BillValue as BillValue minus the unrounded
        /// sum, and its setter triggers nothing further.
        /// </summary>
        private decimal roundoff = 0;
        public decimal Roundoff
        {
            get
            {
                return roundoff;
            }
            set
            {
                roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }

        /// <summary>
        /// A percentage: in bill-level mode 5 means 5% of the bill value before the discount; in
        /// row-wise mode it is copied to each row's DiscRate instead.
        /// </summary>
        private decimal billDiscRate = 0;
        public decimal BillDiscRate
        {
            get
            {
                return billDiscRate;
            }
            set
            {
                billDiscRate = value;
                FirePropertyChanged("BillDiscRate");
            }
        }

        /// <summary>
        /// Only subtracted from the bill value in bill-level mode; in row-wise mode its setter
        /// leaves BillValue alone.
        /// </summary>
        private decimal billDisc = 0;
        public decimal BillDisc
        {
            get
            {
                return billDisc;
            }
            set
            {
                billDisc = value;
                FirePropertyChanged("BillDisc");
            }
        }

        private decimal billValue = 0;
        public decimal BillValue
        {
            get
            {
                return billValue;
            }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }

        private decimal adjusted = 0;
        public decimal Adjusted
        {
            get
            {
                return adjusted;
            }
            set
            {
                adjusted = value;
                FirePropertyChanged("Adjusted");
            }
        }

        private decimal payments = 0;
        public decimal Payments
        {
            get
            {
                return payments;
            }
            set
            {
                payments = value;
                FirePropertyChanged("Payments");
            }
        }
        /// <summary>
        /// Derived: rebuilt as BillValue minus Adjusted minus Payments whenever any of those three
        /// is set, so a direct assignment is overwritten by the next such change.
        /// </summary>
        private decimal balance = 0;
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        private decimal mrpAmount = 0;
        public decimal MRPAmount
        {
            get
            {
                return mrpAmount;
            }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }

        private decimal mrpMinusRate = 0;
        public decimal MRPMinusRate
        {
            get
            {
                return mrpMinusRate;
            }
            set
            {
                mrpMinusRate = value;
                FirePropertyChanged("MRPMinusRate");
            }
        }

        private decimal mrpAmountMinusGross = 0;
        public decimal MRPAmountMinusGross
        {
            get
            {
                return mrpAmountMinusGross;
            }
            set
            {
                mrpAmountMinusGross = value;
                FirePropertyChanged("MRPAmountMinusGross");
            }
        }

        private int rowCount = 0;
        public int RowCount
        {
            get
            {
                return rowCount;
            }
            set
            {
                rowCount = value;
                FirePropertyChanged("RowCount");
            }
        }
        private decimal grossInCC = 0;
        public decimal GrossInCC
        {
            get
            {
                return grossInCC;
            }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }
        private decimal chargesVAT = 0;
        public decimal ChargesVAT
        {
            get
            {
                return chargesVAT;
            }
            set
            {
                chargesVAT = value;
                FirePropertyChanged("ChargesVAT");
            }
        }

        private decimal chargesCST = 0;
        public decimal ChargesCST
        {
            get
            {
                return chargesCST;
            }
            set
            {
                chargesCST = value;
                FirePropertyChanged("ChargesCST");
            }
        }

        /// <summary>
        /// Included in the bill value sum and the bill discount base, yet setting it raises only
        /// its own notification and starts no recalculation.
        /// </summary>
        private decimal totalCharges = 0;
        public decimal TotalCharges
        {
            get
            {
                return totalCharges;
            }
            set
            {
                totalCharges = value;
                FirePropertyChanged("TotalCharges");
            }
        }

        private decimal discInCC = 0;
        public decimal DiscInCC
        {
            get
            {
                return discInCC;
            }
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC");
            }
        }

        private decimal vatInCC = 0;
        public decimal VATInCC
        {
            get
            {
                return vatInCC;
            }
            set
            {
                vatInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }

        private decimal netInCC = 0;
        public decimal NetInCC
        {
            get
            {
                return netInCC;
            }
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC");
            }
        }

        private decimal gmdInCC = 0;
        public decimal GMDInCC
        {
            get
            {
                return gmdInCC;
            }
            set
            {
                gmdInCC = value;
                FirePropertyChanged("GMDInCC");
            }
        }

        private decimal assValInCC = 0;
        public decimal AssValInCC
        {
            get
            {
                return assValInCC;
            }
            set
            {
                assValInCC = value;
                FirePropertyChanged("AssValInCC");
            }
        }

        private decimal totalWeight = 0;
        public decimal TotalWeight
        {
            get { return totalWeight; }
            set { totalWeight = value; FirePropertyChanged("TotalWeight"); }
        }

        private decimal unitWeight = 0;
        public decimal UnitWeight
        {
            get { return unitWeight; }
            set { unitWeight = value; FirePropertyChanged("UnitWeight"); }
        }

        private decimal inclGross = 0;
        public decimal InclGross
        {
            get
            {
                return inclGross;
            }
            set
            {
                inclGross = value;
                FirePropertyChanged("InclGross");
            }
        }

        private decimal inclDisc = 0;
        public decimal InclDisc
        {
            get
            {
                return inclDisc;
            }
            set
            {
                inclDisc = value;
                FirePropertyChanged("InclDisc");
            }
        }

        private decimal addlDiscBase = 0;
        public decimal AddlDiscBase
        {
            get
            {
                return addlDiscBase;
            }
            set
            {
                addlDiscBase = value;
                FirePropertyChanged("AddlDiscBase");
            }
        }

        private decimal inclAddlDiscBase = 0;
        public decimal InclAddlDiscBase
        {
            get
            {
                return inclAddlDiscBase;
            }
            set
            {
                inclAddlDiscBase = value;
                FirePropertyChanged("InclAddlDiscBase");
            }
        }

        private decimal inclAddlDisc = 0;
        public decimal InclAddlDisc
        {
            get
            {
                return inclAddlDisc;
            }
            set
            {
                inclAddlDisc = value;
                FirePropertyChanged("InclAddlDisc");
            }
        }

        private decimal totalDisc = 0;
        public decimal TotalDisc
        {
            get
            {
                return totalDisc;
            }
            set
            {
                totalDisc = value;
                FirePropertyChanged("TotalDisc");
            }
        }

        private decimal inclTotalDisc = 0;
        public decimal InclTotalDisc
        {
            get
            {
                return inclTotalDisc;
            }
            set
            {
                inclTotalDisc = value;
                FirePropertyChanged("InclTotalDisc");
            }
        }

        /// <summary>
        /// Rounds net + totalCharges - deductions to the nearest whole unit, away from zero on a
        /// .5, ignoring RoundoffType and billDisc; e.g. 1040.50 gives BillValue 1041 and Roundoff
        /// 0.50.
        /// </summary>
        private void GetBillValueValue()
        {
            var temp = 0m;
            temp = net + totalCharges - deductions;
            BillValue = decimal.Round(temp, 0, MidpointRounding.AwayFromZero);
            // Reads the field the BillValue setter just wrote, so Roundoff is the signed amount
            // added by rounding.
            Roundoff = billValue - temp;
        }

        /// <summary>
        /// Raises the notification first and then runs any dependent recalculation, so listeners
        /// see each change before the totals that depend on it; the derived setters called here
        /// re-enter this method, and that re-entry carries a change through to Balance.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Net feeds the bill value directly in both discount modes.
                    if (propertyName == "Net")
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                    {
                        // The bill value adds Charges and takes off Deductions in both modes, so
                        // a change to either refreshes it.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // Assigning null re-enters this method through the setter with a fresh
                        // MstType, which recalculates in that nested call; the outer call then
                        // finds it non-null and recalculates again.
                        if (RoundoffType == null)
                            RoundoffType = new MstType();

                        if (RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillDiscRate"))
                    {
                        // Bill-level mode: the discount is taken as a percentage of net plus total
                        // charges minus deductions, before any roundoff; e.g. net 1000,
                        // totalCharges 50, deductions 10 and rate 5 give (1040 × 5) / 100 = 52.
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            // Setting BillDisc re-enters this method and already recalculates the
                            // bill value through the BillDisc branch; the next line then runs the
                            // same calculation once more with identical inputs.
                            BillDisc = ((net + totalCharges - deductions) * billDiscRate) / 100;
                            RoundoffCalculationUsingRoundoffType();
                        }
                        else
                        {
                            // Row-wise mode: BillDisc is not touched here; the rate is copied onto
                            // every body row that has a product with a positive Id, and rows with
                            // no product or an Id of 0 or less keep their own rate.
                            foreach (var q in _viewModel._bodyDataSource)
                            {
                                if (q.Product != null)
                                    if (q.Product.Id > 0)
                                    {
                                        q.DiscRate = billDiscRate;
                                    }
                            }
                        }
                    }
                    else if (propertyName.Equals("BillDisc"))
                    {
                        // In row-wise mode the bill value formula leaves out billDisc, so a change
                        // to it has nothing to refresh.
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments"))
                    {
                        // Example: BillValue 1041, Adjusted 100 and Payments 500 give Balance 441;
                        // a negative result means more was adjusted and paid than the bill value.
                        Balance = billValue - adjusted - payments;
                    }
                    else if (propertyName.Equals("Adjusted"))
                    {
                        Balance = billValue - adjusted - payments;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the unrounded bill value from the backing fields and rounds it according to
        /// RoundoffType.Name, writing BillValue first (which refreshes Balance) and then Roundoff
        /// as the signed difference.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            var temp = 0m;
            temp = 0m;
            // Row-wise mode subtracts no bill discount here; bill-level mode subtracts the
            // billDisc amount.
            if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
            {
                temp = net + totalCharges - deductions;
            }
            else
            {
                temp = net + totalCharges - deductions - billDisc;
            }
            // Example with an unrounded sum of 1040.50: BillValue 1041 and Roundoff 0.50; a .5
            // rounds away from zero, so -1040.50 gives -1041.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                BillValue = decimal.Round(temp, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - temp;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                BillValue = Math.Ceiling(temp);
                Roundoff = billValue - temp;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                BillValue = Math.Floor(temp);
                Roundoff = billValue - temp;
            }
            else if (RoundoffType.Name == "None")
            {
                BillValue = temp;
                Roundoff = 0m;
            }
            else
            {
                BillValue = decimal.Round(temp, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - temp;
            }
        }
    }
}
