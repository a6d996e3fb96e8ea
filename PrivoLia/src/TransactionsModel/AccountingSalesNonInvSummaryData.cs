/*
 * Holds one set of bill-level summary figures (quantities, gross, discounts, taxes, charges,
 * roundoff, payments, balance, weights and the values suffixed InCC) and reports each change to
 * listeners. Every property setter stores the new value, then calls FirePropertyChanged with the
 * property's own name, which raises PropertyChanged so subscribers can re-read that value. No
 * figure is computed here. Each one holds whatever a caller last assigned, so related totals stay
 * consistent only if callers set them together. RoundoffType is the only property with extra
 * logic: assigning null is replaced by a fresh MstType right after the first notification.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that anything subscribed to PropertyChanged learns
    /// which property changed, by name, after each assignment.
    /// </summary>
    public class AccountingSalesNonInvSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// Set once by the constructor. The properties below never read it, so none of the totals
        /// are derived from it inside this class.
        /// </summary>
        private AccountingSalesNonInvViewModel _viewModel;

        /// <summary>
        /// Stores the given view model reference without checking it, and leaves every figure at
        /// its field initializer: zero for the numbers and a new MstType for RoundoffType.
        /// </summary>
        public AccountingSalesNonInvSummaryData(AccountingSalesNonInvViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Starting with an empty delegate keeps the event non-null even with no subscribers, so
        /// the null test in FirePropertyChanged passes and raising it never throws for lack of
        /// handlers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Central notifier used by every setter. It raises PropertyChanged with the given name,
        /// then repairs a null RoundoffType, so this is the single place to change notification
        /// behaviour for the whole class.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing. A setter passing an empty string would
                // silently stop notifying.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Handlers run before the RoundoffType repair below. After RoundoffType =
                    // null, subscribers see null during this first call.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Example: RoundoffType = null stores null and comes here. The event fires,
                    // the check finds null, and a new MstType is assigned through the property,
                    // which re-enters this method. That second pass fires again, finds a non-null
                    // value and stops, so listeners get two RoundoffType notifications.
                    if (propertyName.Equals("RoundoffType") && RoundoffType == null)
                    {
                        // Goes through the property setter rather than the field so that listeners
                        // are told about the replacement value too.
                        RoundoffType = new MstType();
                    }
                }
            }
        }
        /// <summary>
        /// Like every numeric figure here, FreeQty starts at 0 and accepts any decimal, including
        /// negatives. The setter does not compare old and new values, so assigning the same number
        /// still raises PropertyChanged.
        /// </summary>
        private decimal freeQty = 0;
        public decimal FreeQty
        {
            get { return freeQty; }
            set
            {
                freeQty = value;
                // The string must match the property name exactly. If the property is renamed
                // without updating it, listeners keyed on the name stop seeing changes.
                FirePropertyChanged("FreeQty");
            }
        }
        private decimal acceptedQty = 0;
        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set
            {
                acceptedQty = value;
                FirePropertyChanged("AcceptedQty");
            }
        }
        private decimal rejectedQty = 0;
        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set
            {
                rejectedQty = value;
                FirePropertyChanged("RejectedQty");
            }
        }
        /// <summary>
        /// Qty and QtyInBase are stored independently. Setting one never converts or updates the
        /// other.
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
        /// <summary>
        /// GrossMinusDisc is not recalculated when Gross, Disc or AddlDisc change. A caller that
        /// updates those must also assign this value, or the summary shows a stale figure.
        /// </summary>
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
        /// <summary>
        /// Net is a plain stored value like the rest. Nothing here keeps it in step with the tax,
        /// discount or charge properties above.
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
        /// Starts as a new MstType rather than null. Together with the repair in
        /// FirePropertyChanged, RoundoffType is non-null once any assignment has finished.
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
        /// Stored exactly as given with no range check. Whatever scale the caller uses for the rate
        /// is kept unchanged, and BillDisc is not derived from it here.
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
        /// Balance is not computed from BillValue, Adjusted or Payments. Each of the four must be
        /// assigned explicitly.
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
        /// <summary>
        /// RowCount is an int, unlike the decimal figures around it. It is set by callers and never
        /// counted from any collection inside this class.
        /// </summary>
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
        private decimal chargesVAT = 0;
        public decimal ChargesVAT
        {
            get { return chargesVAT; }
            set
            {
                chargesVAT = value;
                FirePropertyChanged("ChargesVAT");
            }
        }
        private decimal chargesCST = 0;
        public decimal ChargesCST
        {
            get { return chargesCST; }
            set
            {
                chargesCST = value;
                FirePropertyChanged("ChargesCST");
            }
        }

        /// <summary>
        /// TotalCharges is independent of Charges, ChargesVAT and ChargesCST. Setting those does
        /// not update this total.
        /// </summary>
        private decimal totalCharges = 0;
        public decimal TotalCharges
        {
            get { return totalCharges; }
            set
            {
                totalCharges = value;
                FirePropertyChanged("TotalCharges");
            }
        }
        /// <summary>
        /// Kept separate from BillDiscRate. Changing this value does not reset or alter the current
        /// BillDiscRate, and the reverse also holds.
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
        /// <summary>
        /// The property and its notification string share this exact spelling, so any binding path
        /// or name check must use BAPendingBalalnce as written.
        /// </summary>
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
        private decimal totalBillDisc = 0;
        public decimal TotalBillDisc
        {
            get { return totalBillDisc; }
            set
            {
                totalBillDisc = value;
                FirePropertyChanged("TotalBillDisc");
            }
        }
        /// <summary>
        /// An int, not a bool, so any integer is accepted. The default of 0 is the only value this
        /// class itself ever gives it.
        /// </summary>
        private int applyTotalBillDisc = 0;
        public int ApplyTotalBillDisc
        {
            get { return applyTotalBillDisc; }
            set
            {
                applyTotalBillDisc = value;
                FirePropertyChanged("ApplyTotalBillDisc");
            }
        }
        /// <summary>
        /// RowBillDiscSum and TotalBillDisc are stored independently. Nothing here sums row
        /// discounts into either one.
        /// </summary>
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
        /// <summary>
        /// The InCC figures (GrossInCC, DiscInCC, VATInCC, NetInCC, GMDInCC, AssValInCC) parallel
        /// the plain figures but are never converted from them here. Each must be assigned on its
        /// own.
        /// </summary>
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
        private decimal labourCharges = 0;
        public decimal LabourCharges
        {
            get { return labourCharges; }
            set
            {
                labourCharges = value;
                FirePropertyChanged("LabourCharges");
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

        /// <summary>
        /// TotalWeight is not computed from UnitWeight and Qty. For example, setting UnitWeight to
        /// 2 and Qty to 5 leaves TotalWeight at whatever was last assigned, 0 by default.
        /// </summary>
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
        /// <summary>
        /// The Incl figures (InclGross, InclDisc, InclAddlDiscBase, InclAddlDisc, InclTotalDisc)
        /// are separate stored values from their non-Incl counterparts. Updating one side never
        /// changes the other.
        /// </summary>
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
        /// <summary>
        /// TotalDisc is not the sum of Disc, AddlDisc and BillDisc inside this class. Callers must
        /// assign it after changing any of those.
        /// </summary>
        private decimal totalDisc = 0;
        public decimal TotalDisc
        {
            get { return totalDisc; }
            set
            {
                totalDisc = value;
                FirePropertyChanged("TotalDisc");
            }
        }
        /// <summary>
        /// This is the final property. Like every setter above, it raises exactly one notification
        /// per assignment, because the RoundoffType repair applies to no other name.
        /// </summary>
        private decimal inclTotalDisc = 0;
        public decimal InclTotalDisc
        {
            get { return inclTotalDisc; }
            set
            {
                inclTotalDisc = value;
                FirePropertyChanged("InclTotalDisc");
            }
        }
    }
}
