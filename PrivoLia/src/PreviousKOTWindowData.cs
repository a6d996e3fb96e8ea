/*
 * Holds one line of an earlier KOT: KOT number, product, unit, quantity, waiter and amount. Each
 * setter stores its value and raises PropertyChanged with its own name, so a bound list refreshes
 * that cell.
 */
using System.ComponentModel;
namespace PrivoLia
{
    public class PreviousKOTWindowData : INotifyPropertyChanged
    {
        string kotNo = string.Empty;
        string product = string.Empty;
        string unit = string.Empty;
        /// <summary>
        /// Quantity and amount are stored separately; nothing here derives one from the other or
        /// checks their sign.
        /// </summary>
        decimal qty = 0;
        string waiter = string.Empty;
        decimal amount = 0;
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

        /// <summary>
        /// Unit is free text with no link to Qty, so any unit string is accepted.
        /// </summary>
        public string Unit
        {
            get
            {
                return this.unit;
            }
            set
            {
                this.unit = value;
                this.FirePropertyChanged("Unit");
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

        public decimal Amount
        {
            get
            {
                return this.amount;
            }
            set
            {
                this.amount = value;
                this.FirePropertyChanged("Amount");
            }
        }


        #region Constructor
        public PreviousKOTWindowData()
        {

        }
        #endregion Constructor

        #region FirePropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached and the name is non-empty. Setters do
        /// not compare old and new values, so equal assignments notify too.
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
