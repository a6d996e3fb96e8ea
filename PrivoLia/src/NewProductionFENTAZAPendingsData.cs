/*
 * Holds one row of pending production data for a data-bound list: voucher numbers and dates as
 * strings, product, colour, two quantities and several numeric ids, each kept in a private field
 * behind a property. Only Select, Sequence, RefBillNo and RefBillDate raise PropertyChanged
 * through FirePropertyChanged. A bound view therefore refreshes by itself only for those four.
 * Changes to any other property show only when the view reads the row again.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class NewProductionFENTAZAPendingsData: INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults give a new row an unselected state, zero numbers and empty strings rather than
        /// null, so a bound text cell shows blank until a value is set.
        /// </summary>
        private bool select = false;

        private int sequence = 0;

        private string pendingVNo = string.Empty;

        private string pendingVNoDate = string.Empty;

        private string refBillNo = string.Empty;

        private string refBillDate = string.Empty;

        private string product = string.Empty;

        private string color = string.Empty;

        private string salesOrderVNo = string.Empty;

        /// <summary>
        /// PRaisedQty and BalQty are decimal, so fractional quantities are held exactly; nothing in
        /// this class links one to the other, and callers set each of them separately.
        /// </summary>
        private decimal pRaisedQty = 0;

        private decimal balQty = 0;

        private long productId = 0;

        private int rno = 0;

        private int pendingType = 0;

        private long pendingId = 0;

        private int menuItemId = 0;

        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
            }
        }

        public int RNo
        {
            get
            {
                return rno;
            }
            set
            {
                rno = value;
            }
        }

        public long ProductId
        {
            get
            {
                return productId;
            }
            set
            {
                productId = value;
            }
        }

        /// <summary>
        /// Select is one of the notifying properties, so a check-box column bound to it updates
        /// when code sets the value as well as when the user clicks.
        /// </summary>
        public bool Select
        {
            get
            {
                return select;
            }

            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        public int Sequence
        {
            get
            {
                return sequence;
            }

            set
            {
                sequence = value;
                FirePropertyChanged("Sequence");
            }
        }

        public string PendingVNo
        {
            get
            {
                return pendingVNo;
            }
            set
            {
                pendingVNo = value;
            }
        }

        public string PendingVNoDate
        {
            get
            {
                return pendingVNoDate;
            }
            set
            {
                pendingVNoDate = value;
            }
        }

        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        public string RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        /// <summary>
        /// SOVNo stores into salesOrderVNo, so a binding or a lookup by name must use SOVNo, not
        /// the field's longer name.
        /// </summary>
        public string SOVNo
        {
            get
            {
                return salesOrderVNo;
            }
            set
            {
                salesOrderVNo = value;
            }
        }

        public string Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
            }
        }

        public string Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        public decimal PRaisedQty
        {
            get
            {
                return pRaisedQty;
            }
            set
            {
                pRaisedQty = value;
            }
        }

        public decimal BalQty
        {
            get
            {
                return balQty;
            }
            set
            {
                balQty = value;
            }
        }

        public int PendingType
        {
            get
            {
                return pendingType;
            }
            set
            {
                pendingType = value;
            }
        }

        public long PendingId
        {
            get
            {
                return pendingId;
            }
            set
            {
                pendingId = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty. With
        /// no subscriber the call does nothing. A null or empty name is dropped rather than sent,
        /// since an empty name would tell WPF bindings to refresh every property.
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
