/*
 * Keeps the running totals of a retail purchase voucher as bindable properties and derives the
 * payable bill amount from them. Every setter stores its field and passes its own name to
 * FirePropertyChanges. That method raises PropertyChanged and, for Net, Charges, Deductions,
 * BillDiscRate and BillDisc, calls RoundoffCalculationUsingRoundoffType. The rounding builds an
 * unrounded total and writes BillValue and Roundoff through their setters according to
 * RoundoffType.Name. Those two setters only notify, so each change ends after one pass, except
 * that a rate change also sets BillDisc and so rounds twice.
 */
using BrivaVio;

using TalleTor;
using TalleTor.Constants;
using System.ComponentModel;

using System;
using TalleTor.DataModel;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Running totals of the voucher. BillValue and Roundoff are derived values. They are
    /// recomputed whenever Net, Charges, Deductions, BillDiscRate or BillDisc is set, but not when
    /// RoundoffType changes.
    /// </summary>
    public class RetailPurchaseVouchersSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// This event has no default handler. FirePropertyChanges derives BillDisc and BillValue
        /// whether or not something has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Assigned once by the constructor from its argument and not reassigned.
        /// </summary>
        private RetailPurchaseVouchersViewModel _viewModel;

        #region " Private Declarations "
        /// <summary>
        /// Each of these fields backs the property of the same name. A fresh instance holds all
        /// zeros, so until a trigger property is set, BillValue and Roundoff stay 0 instead of
        /// being derived from the other totals.
        /// </summary>
        private decimal qty = 0;
        private decimal freeQty = 0;
        private decimal cpValue = 0;
        private decimal cashDisc = 0;
        private decimal taxValue = 0;
        private decimal skuQOH = 0;
        private decimal pluQty = 0;
        private decimal vat = 0;
        private decimal cst = 0;
        /// <summary>
        /// The rounding reads this field directly, not through the Net getter, together with
        /// charges, deductions and billDisc.
        /// </summary>
        private decimal net = 0;
        private decimal roundoff = 0;
        private decimal billValue = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        /// <summary>
        /// RoundoffType must stay non-null while totals change, because the rounding reads its Name
        /// without a check.
        /// </summary>
        private MstType roundoffType = new MstType();
        private decimal disc1 = 0;
        private decimal disc2 = 0;
        private decimal fixedDisc = 0;
        private decimal totalDisc = 0;
        private int totalRows = 0;
        private int rowCount = 0;
        /// <summary>
        /// A percentage: the rate branch divides by 100, so 4 means 4 percent of net.
        /// </summary>
        private decimal billDiscRate = 0;
        /// <summary>
        /// A currency amount. It enters the bill total only when the row-wise login option is off.
        /// </summary>
        private decimal billDisc = 0;
        private decimal st = 0;
        private decimal totalCharges = 0;
        private decimal cess = 0;
        private decimal pendingQty = 0;
        private decimal pendingBalanceQty = 0;
        private decimal balance = 0;
        private long footerPendingId = 0;
        private long footerPendingIdForAuth = 0;
        #endregion
        #region " Properties "

        /// <summary>
        /// No totals are computed here.
        /// </summary>
        public RetailPurchaseVouchersSummaryData(
            RetailPurchaseVouchersViewModel viewModel
            )
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// No setter in this class compares the old and new value, so assigning the same value
        /// again still raises PropertyChanged and, for a trigger property, re-runs the rounding.
        /// </summary>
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
        public long FooterPendingIdForAuth
        {
            get
            {
                return footerPendingIdForAuth;
            }
            set
            {
                footerPendingIdForAuth = value;
                FirePropertyChanges("FooterPendingIdForAuth");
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
        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }
            set
            {
                pendingQty = value;
                FirePropertyChanges("PendingQty");
            }
        }
        public decimal PendingBalanceQty
        {
            get
            {
                return pendingBalanceQty;
            }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanges("PendingBalanceQty");
            }
        }

        public decimal Cess
        {
            get { return cess; }
            set
            {
                cess = value;
                FirePropertyChanges("Cess");
            }
        }

        public decimal TotalCharges
        {
            get { return totalCharges; }
            set
            {
                totalCharges = value;
                FirePropertyChanges("TotalCharges");
            }
        }

        public int RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value;
                FirePropertyChanges("RowCount");
            }
        }

        public int TotalRows
        {
            get { return totalRows; }
            set
            {
                totalRows = value;
                FirePropertyChanges("TotalRows");
            }
        }

        public decimal Disc1
        {
            get { return disc1; }
            set
            {
                disc1 = value;
                FirePropertyChanges("Disc1");
            }
        }

        public decimal Disc2
        {
            get { return disc2; }
            set
            {
                disc2 = value;
                FirePropertyChanges("Disc2");
            }
        }

        public decimal FixedDisc
        {
            get { return fixedDisc; }
            set
            {
                fixedDisc = value;
                FirePropertyChanges("FixedDisc");
            }
        }

        public decimal TotalDisc
        {
            get { return totalDisc; }
            set
            {
                totalDisc = value;
                FirePropertyChanges("TotalDisc");
            }
        }

        /// <summary>
        /// The setter accepts null, and the next trigger property then fails when the rounding
        /// reads Name. Setting a new type changes no totals by itself. To apply it, set a trigger
        /// property again, for example Net to its current value, which re-runs the rounding because
        /// the setters do not compare values.
        /// </summary>
        public MstType RoundoffType
        {
            get { return roundoffType; }
            set
            {
                roundoffType = value;
                FirePropertyChanges("RoundoffType");
            }
        }

        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanges("Deductions");
            }
        }

        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanges("Charges");
            }
        }

        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanges("VAT");
            }
        }

        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanges("CST");
            }
        }

        /// <summary>
        /// Net feeds both the rounded total and, only when BillDiscRate is set, the rate-based
        /// BillDisc.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanges("Net");
            }
        }

        /// <summary>
        /// Written by the rounding on every recalculation, so a value set here directly lasts only
        /// until the next trigger property changes.
        /// </summary>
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
        /// Like Roundoff, this is overwritten by the rounding, so a directly assigned bill value is
        /// replaced as soon as Net, Charges, Deductions, BillDiscRate or BillDisc is set.
        /// </summary>
        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanges("BillValue");
            }
        }

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }

        public decimal FreeQty
        {
            get { return freeQty; }
            set
            {
                freeQty = value;
                FirePropertyChanges("FreeQty");
            }
        }

        public decimal CPValue
        {
            get { return cpValue; }
            set
            {
                cpValue = value;
                FirePropertyChanges("CPValue");
            }
        }

        public decimal CashDisc
        {
            get { return cashDisc; }
            set
            {
                cashDisc = value;
                FirePropertyChanges("CashDisc");
            }
        }

        public decimal TaxValue
        {
            get { return taxValue; }
            set
            {
                taxValue = value;
                FirePropertyChanges("TaxValue");
            }
        }

        public decimal SKUQOH
        {
            get { return skuQOH; }
            set
            {
                skuQOH = value;
                FirePropertyChanges("SKUQOH");
            }
        }

        public decimal PLUQty
        {
            get { return pluQty; }
            set
            {
                pluQty = value;
                FirePropertyChanges("PLUQty");
            }
        }

        /// <summary>
        /// Setting the rate also replaces BillDisc with the amount derived from the current net.
        /// </summary>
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
        /// A BillDisc set directly here overrides the rate-based amount until BillDiscRate is set
        /// again.
        /// </summary>
        public decimal BillDisc
        {
            get { return billDisc; }
            set
            {
                billDisc = value;
                FirePropertyChanges("BillDisc");
            }
        }

        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanges("ST");
            }
        }

        #endregion

        #region " Methods "

        /// <summary>
        /// Central dispatch for every setter. It notifies first and then decides, by comparing the
        /// name string exactly, whether the bill total must be recomputed.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            {
                // An empty or null name raises no event and triggers no recalculation.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners see the new value before BillDisc, BillValue or Roundoff is
                    // recalculated.
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

                    // These literals must match the setter names exactly. If a property is renamed
                    // and its literal here is not, changes to that property stop recomputing the
                    // bill.
                    if (propertyName == "Net")
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "Charges" || propertyName == "Deductions")
                    {
                        // Charges and Deductions take the same path as Net, because all three
                        // enter the unrounded total directly.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("BillDiscRate"))
                    {
                        // Example: Net 2500.00 at rate 4 gives BillDisc 100.00. Setting BillDisc
                        // re-enters this method and rounds once, and the next line rounds again
                        // with the same inputs. BillDisc is taken from Net only when the rate
                        // changes, so a later change of Net keeps the old amount.
                        BillDisc = net * billDiscRate / 100;
                        // By the time this runs, billDisc already holds the new amount, so this
                        // pass sees the same inputs as the one started by the BillDisc setter.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("BillDisc"))
                    {
                        // Setting BillDisc directly rounds once. Under the row-wise option the
                        // result is unchanged, because billDisc is then left out of the total.
                        RoundoffCalculationUsingRoundoffType();
                    }
                }
            }
        }

        /// <summary>
        /// Sets both BillValue and Roundoff so that BillValue always equals the unrounded total
        /// plus Roundoff. The login option and the type name are read again on each call, so
        /// changing either of them alone does not refresh the stored totals.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            // Holds the unrounded total. It is never stored, so only BillValue and Roundoff keep
            // the result.
            decimal netTemp = 0;

            // With the row-wise option set, the bill discount is left out of this total.
            if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
            {
                // Example: Net 1000.00, Charges 50.00, Deductions 10.00 and BillDisc 40.00 give
                // 1040.00 here, but 1000.00 in the other branch.
                netTemp = net + charges - deductions;
            }
            else
            {
                // Example: Net 1234.50, Charges 20.00, Deductions 4.90 and BillDisc 0 give
                // 1249.60.
                netTemp = net + charges - deductions - billDisc;
            }
            // Names are compared exactly, case included. Roundoff is BillValue minus the unrounded
            // total: positive when rounded up, negative when rounded down.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // AwayFromZero sends a half upward. 1248.50 becomes 1249, where the default
                // banker's rounding would give 1248. For 1249.60 the bill is 1250 and Roundoff is
                // 0.40.
                BillValue = decimal.Round(netTemp, 0, MidpointRounding.AwayFromZero);
                // This reads the billValue field that the BillValue setter has just assigned, so
                // Roundoff is measured against the new bill. Setting BillValue and Roundoff only
                // notifies listeners and does not loop back into this method.
                Roundoff = billValue - netTemp;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Ceiling always moves toward positive infinity. 1249.10 becomes 1250 with
                // Roundoff 0.90, and a negative total of -12.30 becomes -12.
                BillValue = Math.Ceiling(netTemp);
                // Example: a total that is already whole, such as 1250.00, is unchanged by
                // Ceiling, so Roundoff is 0.
                Roundoff = billValue - netTemp;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Example: 1249.60 becomes 1249, with Roundoff -0.60.
                BillValue = Math.Floor(netTemp);
                // Floor moves toward negative infinity, so -12.30 becomes -13 with Roundoff -0.70.
                // Roundoff is never positive in this branch.
                Roundoff = billValue - netTemp;
            }
            else if (RoundoffType.Name == "None")
            {
                // The bill keeps every decimal place of the total.
                BillValue = netTemp;
                // Roundoff is set to zero here and not computed, which keeps BillValue equal to
                // the total plus Roundoff.
                Roundoff = 0;
            }
            else
            {
                // Any Name that matches none of the above, null included, falls back to the
                // nearest-rupee rule.
                BillValue = decimal.Round(netTemp, 0, MidpointRounding.AwayFromZero);
                // Example: a name of "nearest rupee" in lower case does not match the first
                // branch, so a total of 99.50 still lands here and becomes 100 with Roundoff 0.50.
                Roundoff = billValue - netTemp;
            }
        }


        #endregion

    }
}
