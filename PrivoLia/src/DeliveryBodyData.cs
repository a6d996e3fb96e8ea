/*
 * Holds one delivery line's booking, pending and delivery figures for data binding, with each
 * property setter raising a change notification. Every setter writes its field and then calls
 * FirePropertyChanges, which announces the change and then keeps DeliveryQty between 0 and
 * PendingQty and replaces a null Item with an empty CommonMstData. Those corrections run only
 * while something is subscribed to PropertyChanged.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class DeliveryBodyData : INotifyPropertyChanged
    {
        private DeliveryViewModel _viewModel;

        public DeliveryBodyData(DeliveryViewModel viewModel)
        {
            // Item starts as an empty CommonMstData so bound views have an object to read before
            // any item is chosen.
            _viewModel = viewModel;
            item = new CommonMstData();
        }

        #region Properties

        public long Transid
        {
            get { return transid; }
            set
            {
                transid = value;
                FirePropertyChanges("Transid");
            }
        }

        public long Pendingid
        {
            get { return pendingid; }
            set
            {
                pendingid = value;
                FirePropertyChanges("Pendingid");
            }
        }

        public int BookingRNo
        {
            get { return bookingRNo; }
            set
            {
                bookingRNo = value;
                FirePropertyChanges("BookingRNo");
            }
        }

        public CommonMstData Item
        {
            get { return item; }
            set
            {
                item = value;
                FirePropertyChanges("Item");
            }
        }

        public decimal BookingQty
        {
            get { return bookingQty; }
            set
            {
                bookingQty = value;
                FirePropertyChanges("BookingQty");
            }
        }

        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanges("PendingQty");
            }
        }

        /// <summary>
        /// DeliveryQty is checked against PendingQty only at the moment it is set, so PendingQty
        /// should be set first; a later drop in PendingQty does not reset it.
        /// </summary>
        public decimal DeliveryQty
        {
            get { return deliveryQty; }
            set
            {
                deliveryQty = value;
                FirePropertyChanges("DeliveryQty");
            }
        }

        public DateTime DeliveryDate
        {
            get { return deliveryDate; }
            set
            {
                deliveryDate = value;
                FirePropertyChanges("DeliveryDate");
            }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanges("LineInfo");
            }
        }

        #endregion

        #region Memeber Variables

        /// <summary>
        /// New rows default to the current local time as their delivery date.
        /// </summary>
        private DateTime deliveryDate = DateTime.Now;
        private string lineInfo = String.Empty;
        private long transid = 0;
        private long pendingid = 0;
        private int bookingRNo;
        private CommonMstData item;
        private decimal bookingQty;
        private decimal pendingQty;
        private decimal deliveryQty;

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged and then applies the per-property corrections; with no subscriber
        /// or an empty name nothing happens, not even the corrections.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!(String.IsNullOrEmpty(propertyName)))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Out-of-range quantities are reset through the property setter, so listeners
                    // first see the rejected value and then 0; for example, with PendingQty 5,
                    // setting 7 raises two notifications, for 7 and then for 0.
                    if (propertyName.Equals("DeliveryQty"))
                    {
                        if (DeliveryQty < 0 || DeliveryQty > PendingQty)
                        {
                            DeliveryQty = 0;
                        }
                    }
                    else if (propertyName.Equals("Item"))
                    {
                        // The null is swapped for an empty object by writing the field directly,
                        // so no further notification is raised and listeners are not told of the
                        // replacement.
                        if (item == null)
                        {
                            item = new CommonMstData();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
