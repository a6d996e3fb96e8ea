/*
 * Keeps the running totals of a stock transfer: quantities, cost, discounts, taxes, charges,
 * deductions, net and the rounded bill value. Every setter raises PropertyChanged. When Net,
 * Charges or Deductions changes, it also recomputes BillValue and Roundoff from net plus charges
 * minus deductions, using the rounding rule named by RoundoffType. Changing RoundoffType alone
 * does not recompute; the new rule takes effect on the next change to one of those three totals.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
   public class SMStockTransfersSummaryData : INotifyPropertyChanged
    {
        SMStockTransfersViewModel _viewModel;

        decimal qty = 0;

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
        decimal pendingQty = 0;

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
        decimal cpValue=0;

        public decimal CPValue
        {
            get
            {
                return cpValue;
            }
            set
            {
                cpValue = value;
                FirePropertyChanges("CPValue");
            }
        }
        decimal cashDisc = 0;

        public decimal CashDisc
        {
            get
            {
                return cashDisc;
            }
            set
            {
                cashDisc = value;
                FirePropertyChanges("CashDisc");
            }
        }
        decimal taxValue = 0;

        public decimal TaxValue
        {
            get
            {
                return taxValue;
            }
            set
            {
                taxValue = value;
                FirePropertyChanges("TaxValue");
            }
        }
        decimal skuQOH = 0;

        public decimal SKUQOH
        {
            get
            {
                return skuQOH;
            }
            set
            {
                skuQOH = value;
                FirePropertyChanges("SKUQOH");
            }
        }
        decimal pluQty = 0;

        public decimal PLUQty
        {
            get
            {
                return pluQty;
            }
            set
            {
                pluQty = value;
                FirePropertyChanges("PLUQty");
            }
        }
        decimal vat = 0;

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
        decimal cst = 0;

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

        decimal net = 0;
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
        decimal roundoff = 0;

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
        decimal billValue = 0;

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
        decimal charges = 0;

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
        decimal deductions = 0;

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
        /// <summary>
        /// Only its Name is read. It is compared exactly against four strings, and any other name,
        /// including an empty one, rounds like "Nearest Rupee".
        /// </summary>
        MstType roundoffType = new MstType();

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

        decimal disc1 = 0;
        decimal disc2 = 0;
        decimal fixedDisc = 0;
        decimal totalDisc = 0;

        public decimal Disc1
        {
            get
            {
                return disc1;
            }
            set
            {
                disc1 = value;
                FirePropertyChanges("Disc1");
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
                FirePropertyChanges("Disc2");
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
                FirePropertyChanges("FixedDisc");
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
                FirePropertyChanges("TotalDisc");
            }
        }
        /// <summary>
        /// Plain counters with notification; nothing in this class derives them.
        /// </summary>
        int totalRows = 0;
        int rowCount = 0;

        public int TotalRows
        {
            get
            {
                return totalRows;
            }
            set
            {
                totalRows = value;
                FirePropertyChanges("TotalRows");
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
        decimal pendingBalanceQty = 0;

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

        /// <summary>
        /// No empty handler is attached here, unlike the header. Net, Charges and Deductions
        /// recompute BillValue and Roundoff whether or not a handler is subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event may be null here, so it is checked before raising. The roundoff step after it
        /// runs either way.
        /// </summary>
        protected void FirePropertyChanges(string propertyName)
        {
            if (!string.IsNullOrEmpty(propertyName))
            {
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }

                    // Only Net, Charges and Deductions feed the rounding. BillValue and Roundoff
                    // are set inside the recompute, but they are not in this list, so setting them
                    // does not start another recompute.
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
        /// Works from the backing fields net, charges and deductions, so it always sees values
        /// already stored by the setter that triggered it.
        /// </summary>
        void RoundoffCalculationUsingRoundoffType()
        {
            decimal netWithChargesDeduction = 0;

            // Example: net 100.30, charges 0.50 and deductions 0.30 give 100.50.
            netWithChargesDeduction = net + charges - deductions;
            
            if (RoundoffType.Name == "Nearest Rupee")
            {
                
                // Midpoints round away from zero. 100.50 becomes 101 with Roundoff 0.50, and -2.5
                // becomes -3 rather than -2.
                BillValue = Math.Round(netWithChargesDeduction, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - netWithChargesDeduction;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Always rounds up. 100.20 becomes 101 with Roundoff 0.80, and a whole number
                // stays as it is with Roundoff 0.
                BillValue = Math.Ceiling(netWithChargesDeduction);
                Roundoff = BillValue - netWithChargesDeduction;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Always rounds down, so Roundoff is zero or negative. 100.80 becomes 100 with
                // Roundoff -0.80.
                BillValue = Math.Floor(netWithChargesDeduction);
                Roundoff = BillValue - netWithChargesDeduction;
            }
            else if (RoundoffType.Name == "None")
            {
                // No rounding: BillValue equals the adjusted net and Roundoff is forced to 0.
                BillValue = netWithChargesDeduction;
                Roundoff = 0;
            }
            else
            {
                // Any unrecognised name falls back to the same rule as "Nearest Rupee".
                BillValue = Math.Round(netWithChargesDeduction, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - netWithChargesDeduction;
            }
        }
        public SMStockTransfersSummaryData(SMStockTransfersViewModel viewModel)
        {
            this._viewModel = viewModel;
        }
    }
}
