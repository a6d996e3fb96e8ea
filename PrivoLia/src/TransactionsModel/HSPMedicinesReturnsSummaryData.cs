/*
 * Holds the footer totals of a medicines-returns entry as decimal properties that raise
 * PropertyChanged when set, so a UI can bind to them. FirePropertyChanged also drives
 * recalculation. Changes to Net, Charges, Deductions, RoundoffType, BillDiscRate and BillDisc lead
 * into RoundoffCalculationUsingRoundoffType, which writes BillValue and Roundoff. Writing
 * BillValue, Payments or Adjusted then recomputes Balance. The login option
 * CalculateRowWiseBillDiscRateInSales decides whether the bill discount is subtracted here in the
 * footer or pushed down to each body row of the view model given to the constructor. Because these
 * recalculations assign properties, one assignment can re-enter FirePropertyChanged several times.
 */
namespace PrivoLia.TransactionsModel
{
    using PrivoLia.HospitalManagementModel;
    using TalleTor.Constants;
    using System;
    using System.ComponentModel;

    public class HSPMedicinesReturnsSummaryData : INotifyPropertyChanged
    {
        private decimal freeQty = 0;
        /// <summary>
        /// Like most properties here, the setter stores the value and raises PropertyChanged
        /// without any further work; only the names tested in FirePropertyChanged start a
        /// recalculation.
        /// </summary>
        public decimal FreeQty
        {
            get { return freeQty; }
            set
            {
                freeQty = value;
                FirePropertyChanged(nameof(FreeQty));
            }
        }
        private decimal acceptedQty = 0;
        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set
            {
                acceptedQty = value;
                FirePropertyChanged(nameof(AcceptedQty));
            }
        }
        private decimal rejectedQty = 0;
        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set
            {
                rejectedQty = value;
                FirePropertyChanged(nameof(RejectedQty));
            }
        }
        /// <summary>
        /// From here on, notifications use string literals rather than nameof, so the branches in
        /// FirePropertyChanged only react if these literals match the names they compare against
        /// exactly.
        /// </summary>
        private decimal qty = 0;
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        private decimal qtyInBase = 0;
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        private decimal gross = 0;
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        private decimal disc = 0;
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        private decimal addlDisc = 0;
        public decimal AddlDisc
        {
            get { return addlDisc; }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }

        private decimal grossMinusDisc = 0;
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        private decimal assVal = 0;
        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        private decimal vat = 0;
        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        private decimal cst = 0;
        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        private decimal st = 0;
        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        private decimal edCess = 0;
        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        private decimal shEdCess = 0;
        public decimal SHEdCess
        {
            get { return shEdCess; }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }

        private decimal assValForVAT = 0;
        public decimal AssValForVAT
        {
            get { return assValForVAT; }
            set
            {
                assValForVAT = value;
                FirePropertyChanged("AssValForVAT");
            }
        }

        /// <summary>
        /// Setting Net reruns the rounding, so BillValue, Roundoff and then Balance follow every
        /// change to it; in footer mode the current billDisc is subtracted but not recomputed from
        /// the new Net.
        /// </summary>
        private decimal net = 0;
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        /// <summary>
        /// Added to Net in the rounding sum in both modes.
        /// </summary>
        private decimal charges = 0;
        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }

        /// <summary>
        /// Subtracted from Net in the rounding sum in both modes.
        /// </summary>
        private decimal deductions = 0;
        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }

        /// <summary>
        /// Starts as a fresh MstType rather than null so RoundoffType.Name can be read in the
        /// rounding before anything is assigned; a Name matching none of the known options falls
        /// back to nearest-rupee rounding.
        /// </summary>
        private MstType roundoffType = new MstType();
        public MstType RoundoffType
        {
            get { return roundoffType; }
            set
            {
                roundoffType = value;
                FirePropertyChanged("RoundoffType");
            }
        }

        /// <summary>
        /// Signed gap between BillValue and the unrounded sum: positive when rounded up, negative
        /// when rounded down, zero for "None".
        /// </summary>
        private decimal roundoff = 0;
        public decimal Roundoff
        {
            get { return roundoff; }
            set
            {
                roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }

        /// <summary>
        /// A percentage, so 5 means 5 percent of Net; what setting it does depends on row-wise mode
        /// (see FirePropertyChanged).
        /// </summary>
        private decimal billDiscRate = 0;
        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set
            {
                billDiscRate = value;
                FirePropertyChanged("BillDiscRate");
            }
        }

        /// <summary>
        /// In footer mode this is subtracted in the rounding sum, and setting it directly also
        /// reruns the rounding; in row-wise mode it is stored but left out of the sum.
        /// </summary>
        private decimal billDisc = 0;
        public decimal BillDisc
        {
            get { return billDisc; }
            set
            {
                billDisc = value;
                FirePropertyChanged("BillDisc");
            }
        }

        /// <summary>
        /// Written by the rounding; any write, including a direct one, recomputes Balance.
        /// </summary>
        private decimal billValue = 0;
        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }

        private decimal adjusted = 0;
        public decimal Adjusted
        {
            get { return adjusted; }
            set
            {
                adjusted = value;
                FirePropertyChanged("Adjusted");
            }
        }

        private decimal payments = 0;
        public decimal Payments
        {
            get { return payments; }
            set
            {
                payments = value;
                FirePropertyChanged("Payments");
            }
        }

        /// <summary>
        /// Derived from BillValue, Adjusted and Payments, so a value set directly is overwritten
        /// the next time any of those three changes.
        /// </summary>
        private decimal balance = 0;
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        private decimal mrpAmount = 0;
        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }

        private decimal mrpMinusRate = 0;
        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set
            {
                mrpMinusRate = value;
                FirePropertyChanged("MRPMinusRate");
            }
        }

        private decimal mrpAmountMinusGross = 0;
        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set
            {
                mrpAmountMinusGross = value;
                FirePropertyChanged("MRPAmountMinusGross");
            }
        }

        private int rowCount = 0;
        public int RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value;
                FirePropertyChanged("RowCount");
            }
        }

        private decimal grossInCC = 0;
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }
        private decimal baPendingValue = 0;
        public decimal BAPendingValue
        {
            get { return baPendingValue; }
            set
            {
                baPendingValue = value;
                FirePropertyChanged("BAPendingValue");
            }
        }
        private decimal baPendingBalalnce = 0;
        public decimal BAPendingBalalnce
        {
            get { return baPendingBalalnce; }
            set
            {
                baPendingBalalnce = value;
                FirePropertyChanged("BAPendingBalalnce");
            }
        }


        private decimal rowBillDiscSum = 0;
        public decimal RowBillDiscSum
        {
            get { return rowBillDiscSum; }
            set
            {
                rowBillDiscSum = value;
                FirePropertyChanged("RowBillDiscSum");
            }
        }

        private decimal cess = 0;
        public decimal Cess
        {
            get { return cess; }
            set
            {
                cess = value;
                FirePropertyChanged("Cess");
            }
        }

        private long footerPendingId = 0;
        public long FooterPendingId
        {
            get { return footerPendingId; }
            set
            {
                footerPendingId = value;
                FirePropertyChanged("FooterPendingId");
            }
        }

        private decimal cQty = 0;
        public decimal CQty
        {
            get { return cQty; }
            set
            {
                cQty = value;
                FirePropertyChanged("CQty");
            }
        }
        /// <summary>
        /// Only stored and notified; setting it does not change BillDiscRate.
        /// </summary>
        private decimal billDiscRateConfigDefaultValue = 0;
        public decimal BillDiscRateConfigDefaultValue
        {
            get { return billDiscRateConfigDefaultValue; }
            set
            {
                billDiscRateConfigDefaultValue = value;
                FirePropertyChanged("BillDiscRateConfigDefaultValue");
            }
        }
        private int amountReturn = 0;
        public int AmountReturn
        {
            get { return amountReturn; }
            set
            {
                amountReturn = value;
                FirePropertyChanged("AmountReturn");
            }
        }

        private decimal cRate = 0;
        public decimal CRate
        {
            get { return cRate; }
            set
            {
                cRate = value;
                FirePropertyChanged("CRate");
            }
        }

        private decimal discInCC = 0;
        public decimal DiscInCC
        {
            get { return discInCC; }
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC");
            }
        }

        private decimal vatInCC = 0;
        public decimal VATInCC
        {
            get { return vatInCC; }
            set
            {
                vatInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }

        private decimal netInCC = 0;
        public decimal NetInCC
        {
            get { return netInCC; }
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC");
            }
        }
        private decimal gmdInCC = 0;
        public decimal GMDInCC
        {
            get { return gmdInCC; }
            set
            {
                gmdInCC = value;
                FirePropertyChanged("GMDInCC");
            }
        }
        private decimal assValInCC = 0;
        public decimal AssValInCC
        {
            get { return assValInCC; }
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
            set
            {
                totalWeight = value;
                FirePropertyChanged("TotalWeight");
            }
        }
        private decimal unitWeight = 0;
        public decimal UnitWeight
        {
            get { return unitWeight; }
            set
            {
                unitWeight = value;
                FirePropertyChanged("UnitWeight");
            }
        }

        private decimal inclGross = 0;
        public decimal InclGross
        {
            get { return inclGross; }
            set
            {
                inclGross = value;
                FirePropertyChanged("InclGross");
            }
        }
        private decimal inclDisc = 0;
        public decimal InclDisc
        {
            get { return inclDisc; }
            set
            {
                inclDisc = value;
                FirePropertyChanged("InclDisc");
            }
        }
        private decimal addlDiscBase = 0;
        public decimal AddlDiscBase
        {
            get { return addlDiscBase; }
            set
            {
                addlDiscBase = value;
                FirePropertyChanged("AddlDiscBase");
            }
        }

        private decimal inclAddlDiscBase = 0;
        public decimal InclAddlDiscBase
        {
            get { return inclAddlDiscBase; }
            set
            {
                inclAddlDiscBase = value;
                FirePropertyChanged("InclAddlDiscBase");
            }
        }

        private decimal inclAddlDisc = 0;
        public decimal InclAddlDisc
        {
            get { return inclAddlDisc; }
            set
            {
                inclAddlDisc = value;
                FirePropertyChanged("InclAddlDisc");
            }
        }

        private decimal totalDisc = 0;

        public decimal TotalDisc
        {
            get { return totalDisc; }
            set { totalDisc = value;
                FirePropertyChanged("TotalDisc");
            }
        }

        private decimal inclTotalDisc = 0;

        public decimal InclTotalDisc
        {
            get { return inclTotalDisc; }
            set { inclTotalDisc = value;
                FirePropertyChanged("InclTotalDisc");
            }
        }


        /// <summary>
        /// Used only when BillDiscRate changes in row-wise mode, to reach _bodyDataSource; it must
        /// be non-null with an enumerable _bodyDataSource by then.
        /// </summary>
        private HSPMedicinesReturnsViewModel _viewModel;

        /// <summary>
        /// The empty delegate keeps the event non-null, so the null check in FirePropertyChanged
        /// always passes and recalculation runs even with no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Only keeps the view model reference; every total starts at zero and RoundoffType starts
        /// as an empty MstType.
        /// </summary>
        public HSPMedicinesReturnsSummaryData(HSPMedicinesReturnsViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        /// <summary>
        /// Rounds Net + Charges - Deductions to the nearest whole value with midpoints away from
        /// zero, ignoring BillDisc and RoundoffType; e.g. a sum of 100.50 gives BillValue 101 and
        /// Roundoff 0.50. BillValue is written first, so Balance is recomputed before Roundoff
        /// changes.
        /// </summary>
        private void GetBillValueValue()
        {
            decimal sum = Net + Charges - Deductions;
            BillValue = decimal.Round(sum, 0, MidpointRounding.AwayFromZero);
            Roundoff = BillValue - sum;
        }

        /// <summary>
        /// Central hook for every property setter. It raises PropertyChanged and then, by property
        /// name, runs the dependent calculation. Those calculations assign other properties, which
        /// call back into this method: for example, Net triggers the rounding, the rounding writes
        /// BillValue, and BillValue recomputes Balance.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before dependent values change, so a handler reading
                    // BillValue during a Net notification still sees the previous BillValue.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Net, Charges and Deductions drive the rounding in both modes. BillDisc does
                    // so only when row-wise mode is off.
                    if (propertyName == "Net")
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals(nameof(Charges)) || propertyName.Equals(nameof(Deductions)))
                    {
                        // Both modes add Charges and subtract Deductions in the rounding, so a
                        // change to either recomputes BillValue whether or not row-wise mode is on.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // Replacing a null with a new MstType goes through the setter, so this
                        // method re-enters with "RoundoffType" and runs the rounding in that
                        // nested call. Listeners of the outer notification have already seen the
                        // null.
                        if (RoundoffType == null)
                        {
                            RoundoffType = new MstType();
                        }

                        //If RoundoffType value changed then we need to re-caluclate the roundoffcalcul8ions
                        if (RoundoffType != null)
                        {
                            // After the replacement above, RoundoffType is non-null here, so the
                            // rounding runs again with the same inputs and gives the same result.
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillDiscRate"))
                    {
                        // The option is read on every change rather than cached, so switching
                        // modes takes effect at the next recalculation.
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            // The discount is computed from Net as it is at this moment; e.g. Net
                            // 2000 and rate 5 give BillDisc 100. Setting BillDisc re-enters this
                            // method and already reruns the rounding in footer mode, so the call
                            // below repeats it with the same inputs.
                            BillDisc = ((Net * billDiscRate) / 100);
                            RoundoffCalculationUsingRoundoffType();
                        }
                        else 
                        {
                            // In row-wise mode the rate is copied to every row that has a product
                            // with a positive Id; rows with no product or Id 0 or below keep their
                            // own DiscRate. BillDisc and the footer rounding are not touched in
                            // this branch.
                            foreach (HSPMedicinesReturnsNewBodyData bodyRow in _viewModel._bodyDataSource)
                            {
                                if (bodyRow.Product != null)
                                {
                                    if (bodyRow.Product.Id > 0)
                                    {
                                        bodyRow.DiscRate = billDiscRate;
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("BillDisc"))
                    {
                        // In row-wise mode a BillDisc change is only notified, because that mode
                        // leaves BillDisc out of the rounding sum.
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                    {
                        // For example, BillValue 1900, Adjusted 100 and Payments 500 give Balance
                        // 1300. Setting Balance fires no further recalculation, so the cascade
                        // stops here.
                        Balance = BillValue - Adjusted - Payments;
                    }
                }
            }
        }

        /// <summary>
        /// Rounds the bill total according to RoundoffType.Name and writes BillValue first and
        /// Roundoff second. Writing BillValue also recomputes Balance. The same sum feeds every
        /// branch, so the mode only changes the rounding function.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            decimal sum = 0;

            // In row-wise mode the discount is assumed to be already applied inside the rows, so
            // BillDisc is not subtracted again here.
            if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
            {
                sum = Net + Charges - Deductions;
            }
            else
            {
                // For example, Net 2000, Charges 50, Deductions 20 and billDisc 100 give a sum of
                // 1930.
                sum = Net + Charges - Deductions - billDisc;
            }

            // Names are compared exactly and case-sensitively. With a sum of 1234.60, "Nearest
            // Rupee" gives 1235 (Roundoff 0.40) and 1234.50 also goes up to 1235.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                BillValue = decimal.Round(sum, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - sum;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Ceiling rounds toward positive infinity: 1234.60 becomes 1235 (Roundoff 0.40),
                // 1234.00 stays as it is, and a negative sum of -10.4 becomes -10.
                BillValue = Math.Ceiling(sum);
                Roundoff = BillValue - sum;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Floor rounds toward negative infinity: 1234.60 becomes 1234 (Roundoff -0.60),
                // and -10.4 becomes -11.
                BillValue = Math.Floor(sum);
                Roundoff = BillValue - sum;
            }
            else if (RoundoffType.Name == "None")
            {
                // No rounding: BillValue carries the full fractional sum, and Roundoff is reset so
                // an earlier adjustment does not linger.
                BillValue = sum;
                Roundoff = decimal.Zero;
            }
            else
            {
                // Any other name, including an empty or null Name, behaves like "Nearest Rupee".
                BillValue = decimal.Round(sum, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - sum;
            }
        }
    }
}
