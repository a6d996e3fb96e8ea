/*
 * Holds one set of decimal totals and quantities, plus one flag, so a WPF view can bind to them
 * and stay current. Each public property wraps a private field. Each setter stores the value and
 * then calls FirePropertyChanged with that property's own name, which raises PropertyChanged for
 * any subscribed binding. No property is computed from another, so the caller must assign every
 * total itself.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace PrivoLia
{
    #region Spares Issue Summary Data
    /// <summary>
    /// A single summary row. Instances start with every total at zero and the flag false until a
    /// caller assigns them.
    /// </summary>
    public class AutoServiceSparesSummaryData : INotifyPropertyChanged
    {
        #region Constructor Region
        /// <summary>
        /// Only the view model reference is stored here. No property is set, so the summary shows
        /// zeros until assigned.
        /// </summary>
        public AutoServiceSparesSummaryData(SparesIssueViewModel viewModel)
        {
            this._viewModel = viewModel;
        }
        #endregion

        #region Private Methods Region

        /// <summary>
        /// Central notification helper used by every setter. It raises PropertyChanged with the
        /// given name, but only when there are subscribers and the name is non-empty.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // With no subscriber attached, for example before a view binds, the call does nothing
            // and nothing is queued.
            if (PropertyChanged != null)
            {
                // Null or empty names are dropped. A caller therefore cannot use an empty name to
                // signal that every property changed, because such a call raises nothing.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion

        #region Event And Delegate Region
        /// <summary>
        /// WPF bindings subscribe here. The sender is always this instance, and the event arguments
        /// carry one property name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Private Variables Region
        /// <summary>
        /// Reference passed in at construction and kept for the lifetime of this summary.
        /// </summary>
        private SparesIssueViewModel _viewModel = null;
        /// <summary>
        /// These backing fields all begin at zero. Each one is exposed through the public property
        /// with the matching name.
        /// </summary>
        private decimal net = default(Decimal);
        private decimal qty = default(Decimal);
        private decimal qtyInBase = default(decimal);
        private decimal gross = default(Decimal);
        private decimal disc = default(Decimal);
        private decimal issuedQty = default(Decimal);
        private decimal returnedQty = default(Decimal);
        private decimal vat = default(Decimal);
        private decimal balance = default(Decimal);
        private decimal st = default(decimal);
        private decimal edCess = default(decimal);
        private decimal shEdCess = default(decimal);
        private decimal assVal = default(decimal);
        private decimal grossMinusDisc = default(decimal);

        /// <summary>
        /// Initialised with the literal 0, which is the same value the default(decimal) fields
        /// above get.
        /// </summary>
        private decimal inclGross = 0;
        private decimal inclDisc = 0;

        private bool isRefundFunctionality = false;

        private decimal lcST = default(decimal);
        private decimal lcAssVal = default(decimal);
        private decimal lcNet = default(decimal);
        /// <summary>
        /// No initialiser here, but a decimal field still defaults to zero, so it starts like the
        /// others.
        /// </summary>
        private decimal inclLCGross;
        private decimal lcDisc = default(decimal);
        private decimal inclLCDisc;
        private decimal cess = default(decimal);
        private decimal cst = default(decimal);
        #endregion

        #region Public Properties Region

        /// <summary>
        /// Every property follows this pattern: the getter returns the field, and the setter
        /// assigns it and notifies with a string matching the property name exactly. If a property
        /// is renamed without changing that string, bound views will miss its updates.
        /// </summary>
        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanges("CST");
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

        public decimal LCDisc
        {
            get { return lcDisc; }
            set
            {
                lcDisc = value;
                FirePropertyChanges("LCDisc");
            }
        }

        public decimal InclLCDisc
        {
            get { return inclLCDisc; }
            set
            {
                inclLCDisc = value;
                FirePropertyChanges("InclLCDisc");
            }
        }

        public decimal InclLCGross
        {
            get { return inclLCGross; }
            set
            {
                inclLCGross = value;
                FirePropertyChanges("InclLCGross");
            }
        }

        public decimal LCNet
        {
            get { return lcNet; }
            set
            {
                lcNet = value;
                FirePropertyChanges("LCNet");
            }
        }

        public decimal LCAssVal
        {
            get { return lcAssVal; }
            set
            {
                lcAssVal = value;
                FirePropertyChanges("LCAssVal");
            }
        }

        public decimal LCST
        {
            get { return lcST; }
            set
            {
                lcST = value;
                FirePropertyChanges("LCST");
            }
        }

        /// <summary>
        /// The flag is only stored and announced to bindings. Nothing in this class behaves
        /// differently depending on its value.
        /// </summary>
        public bool IsRefundFunctionality
        {
            get { return isRefundFunctionality; }
            set
            {
                isRefundFunctionality = value;
                FirePropertyChanges("IsRefundFunctionality");
            }
        }

        public decimal InclDisc
        {
            get { return inclDisc; }
            set
            {
                inclDisc = value;
                FirePropertyChanges("InclDisc");
            }
        }

        public decimal InclGross
        {
            get { return inclGross; }
            set
            {
                inclGross = value;
                FirePropertyChanges("InclGross");
            }
        }

        /// <summary>
        /// Not derived from Gross and Disc. Setting either of those leaves this value unchanged, so
        /// the caller must set it as well.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanges("GrossMinusDisc");
            }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanges("AssVal");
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

        /// <summary>
        /// Stored as given. It is not recalculated when IssuedQty or ReturnedQty change.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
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

        /// <summary>
        /// Independent of Qty. No unit conversion happens here, so the two can disagree if only one
        /// is set.
        /// </summary>
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanges("QtyInBase");
            }
        }

        public decimal IssuedQty
        {
            get { return issuedQty; }
            set
            {
                issuedQty = value;
                FirePropertyChanges("IssuedQty");
            }
        }

        public decimal ReturnedQty
        {
            get { return returnedQty; }
            set
            {
                returnedQty = value;
                FirePropertyChanges("ReturnedQty");
            }
        }

        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }

        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanges("Disc");
            }
        }

        /// <summary>
        /// Setters never compare old and new values. For example, assigning 12.5 to Net twice
        /// raises two "Net" notifications.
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
        /// The notification name "VAT" is uppercase to match the property name, because bindings
        /// match names case-sensitively.
        /// </summary>
        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanges("VAT");
            }
        }
        #endregion
    }
    #endregion
}
