/*
 * Holds one barcode with its quantity, total quantity and balance quantity for a data-bound list.
 * Every setter raises PropertyChanged under its own property name, so a bound grid updates
 * whenever any value changes.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    public class ProductionFENTAZABarcodesData : INotifyPropertyChanged
    {
        /// <summary>
        /// The quantities are decimal and start at zero; the class does not compute BalanceQty from
        /// Qty and TotalQty, so whoever fills the row sets each value on its own.
        /// </summary>
        private decimal qty = 0;

        private decimal totalQty = 0;

        private string barcode = string.Empty;

        private decimal balanceQty = 0;

        public decimal BalanceQty
        {
            get
            {
                return balanceQty;
            }
            set
            {
                balanceQty = value;
                FirePropertyChanged("BalanceQty");
            }
        }

        public string Barcode
        {
            get
            {
                return barcode;
            }

            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }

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

        public decimal TotalQty
        {
            get
            {
                return totalQty;
            }

            set
            {
                totalQty = value;
                FirePropertyChanged("TotalQty");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Sends the notification only when a handler is attached and the name is non-empty; with
        /// no listener, setting a property only stores the value.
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
    }
}
