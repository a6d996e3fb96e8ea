/*
 * Holds one delayed product line of a pending KOT: KOT number, table, waiter, order time, product,
 * quantity and a delay time. Each setter stores its value and raises PropertyChanged with its own
 * name, so a bound grid refreshes that cell. No setter validates or compares values, so repeated
 * equal assignments also notify.
 */
using System.ComponentModel;
namespace PrivoLia
{
    public class PendingKOTProductsDelayTimeData : INotifyPropertyChanged
    {
        string kotNo = string.Empty;
        string tableNo = string.Empty;
        string waiter = string.Empty;
        /// <summary>
        /// Order time and delay time are kept as preformatted strings; nothing here computes the
        /// delay from the order time or checks that either string parses as a time.
        /// </summary>
        string orderTime = string.Empty;
        string product = string.Empty;
        /// <summary>
        /// A decimal, so fractional quantities are held exactly, and nothing stops zero or negative
        /// values.
        /// </summary>
        decimal qty = 0;
        string delayTime = string.Empty;
        public string Product
        {
            get
            {
                return this.product;
            }
            set
            {
                this.product = value;
                this.FirePropertyChanged("Product");
            }
        }

        public decimal Qty
        {
            get
            {
                return this.qty;
            }
            set
            {
                this.qty = value;
                this.FirePropertyChanged("Qty");
            }
        }

        /// <summary>
        /// The property is named KOTNo while its field is kotNo; the string passed to
        /// FirePropertyChanged must match the property name, not the field.
        /// </summary>
        public string KOTNo
        {
            get
            {
                return this.kotNo;
            }
            set
            {
                this.kotNo = value;
                this.FirePropertyChanged("KOTNo");
            }
        }

        public string TableNo
        {
            get
            {
                return this.tableNo;
            }
            set
            {
                this.tableNo = value;
                this.FirePropertyChanged("TableNo");
            }
        }

        public string Waiter
        {
            get
            {
                return this.waiter;
            }
            set
            {
                this.waiter = value;
                this.FirePropertyChanged("Waiter");
            }
        }

        public string OrderTime
        {
            get
            {
                return this.orderTime;
            }
            set
            {
                this.orderTime = value;
                this.FirePropertyChanged("OrderTime");
            }
        }

        public string DelayTime
        {
            get
            {
                return this.delayTime;
            }
            set
            {
                this.delayTime = value;
                this.FirePropertyChanged("DelayTime");
            }
        }




        #region Constructor
        public PendingKOTProductsDelayTimeData()
        {

        }
        #endregion Constructor

        #region FirePropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached and the name is non-empty; otherwise
        /// the call does nothing.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion FirePropertyChanged
    }
}
