/*
 * Holds one set of product-grid totals (quantity, gross, discount, amount after discount,
 * assessable value, each tax amount and net) as bindable values. Every setter stores its value and
 * raises PropertyChanged for its name. Unlike the row class, it recalculates nothing, so whatever
 * assigns these totals must compute them itself.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class AutoProductsSummaryData : INotifyPropertyChanged
    {
        #region Declarations

        /// <summary>
        /// Every total starts at zero until a value is assigned.
        /// </summary>
        private decimal qty = 0;
        private decimal gross = 0;
        private decimal disc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal vat = 0;
        private decimal cst = 0;
        private decimal net = 0;
        private decimal cess = 0;
        private decimal st = 0;

        #endregion

        #region Properties

        public decimal Cess
        {
            get
            {
                return cess;
            }
            set
            {
                cess = value;
                FirePropertyChanged("Cess");
            }
        }

        /// <summary>
        /// Setters raise a notification on every assignment, even when the value is unchanged, so
        /// bindings refresh on each update.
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
                FirePropertyChanged("Qty");
            }
        }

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

        #endregion

        #region Functions

        #region Common

        /// <summary>
        /// Declared without an initializer, so it stays null until a binding subscribes; until then
        /// the null check below skips raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only raises the event and a null or empty name is ignored; being private, it is reached
        /// only through the setters.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion

        #endregion
    }
}
