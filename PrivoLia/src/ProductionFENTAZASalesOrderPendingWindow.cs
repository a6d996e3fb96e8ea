/*
 * Holds one bindable row of identifiers, quantities, voucher numbers and master-data references.
 * Each setter stores its value in the matching private field and then calls FirePropertyChanged
 * with the property name. That method raises PropertyChanged only when a handler is attached, and
 * afterwards replaces a null StorageBin, Product, SizeSet or Color with a new CommonMstData.
 * Reference fields and strings are set at construction, so a fresh row reads no nulls.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// SaleOrderQty, WOQty, ActualQty, ReceivedQty, BalanceQty and PendingBalanceQty are
    /// independent fields. Nothing here computes one from another, so callers must keep them
    /// consistent. No setter compares old and new values.
    /// </summary>
    public class ProductionFENTAZASalesOrderPendingWindow : INotifyPropertyChanged
    {
        public long PlanningTransId
        {
            get
            {
                return planningTransId;
            }
            set
            {
                planningTransId = value;
                FirePropertyChanged("PlanningTransId");
            }
        }
        public long ParentPlanningTransId
        {
            get
            {
                return parentPlanningTransId;
            }
            set
            {
                parentPlanningTransId = value;
                FirePropertyChanged("ParentPlanningTransId");
            }
        }
        public int CurrentScreenMenuItemId
        {
            get
            {
                return currentScreenMenuItemId;
            }
            set
            {
                currentScreenMenuItemId = value;
                FirePropertyChanged("CurrentScreenMenuItemId");
            }
        }
        public long IsPacksWiseOrder
        {
            get
            {
                return isPacksWiseOrder;
            }
            set
            {
                isPacksWiseOrder = value;
                FirePropertyChanged("IsPacksWiseOrder");
            }
        }
        public long SalesOrderTransId
        {
            get
            {
                return salesOrderTransId;
            }
            set
            {
                salesOrderTransId = value;
                FirePropertyChanged("SalesOrderTransId");
            }
        }
        /// <summary>
        /// PendingBalanceQty and BalanceQty are stored separately, and writing one does not change
        /// or announce the other.
        /// </summary>
        public decimal PendingBalanceQty
        {
            get
            {
                return pendingBalanceQty;
            }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanged("PendingBalanceQty");
            }
        }
        public string DeliveryDate
        {
            get
            {
                return deliveryDate;
            }
            set
            {
                deliveryDate = value;
                FirePropertyChanged("DeliveryDate");
            }
        }

        public decimal ReceivedQty
        {
            get
            {
                return receivedQty;
            }
                set
            {
                receivedQty = value;
                FirePropertyChanged("ReceivedQty");
            }
        }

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
        public decimal SaleOrderQty
        {
            get
            {
                return saleOrderQty;
            }
            set
            {
                saleOrderQty = value;
                FirePropertyChanged("SaleOrderQty");
            }
        }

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
        public decimal WOQty
        {
            get
            {
                return wOQty;
            }
            set
            {
                wOQty = value;
                FirePropertyChanged("WOQty");
            }
        }
        public decimal ActualQty
        {
            get
            {
                return actualQty;
            }
            set
            {
                actualQty = value;
                FirePropertyChanged("ActualQty");
            }
        }
        /// <summary>
        /// Unlike the Color property of ProductionFENTAZAPendingData, this Color is covered by the
        /// null replacement when a handler is attached.
        /// </summary>
        public CommonMstData Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }
        public CommonMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }
        public CommonMstData SizeSet
        {
            get
            {
                return sizeSet;
            }
            set
            {
                sizeSet = value;
                FirePropertyChanged("SizeSet");
            }
        }

        public string SOVoucherNo
        {
            get
            {
                return sOVoucherNo;
            }
            set
            {
                sOVoucherNo = value;
                FirePropertyChanged("SOVoucherNo");
            }
        }
        public string WOVoucherNo
        {
            get
            {
                return wOVoucherNo;
            }
            set
            {
                wOVoucherNo = value;
                FirePropertyChanged("WOVoucherNo");
            }
        }
        /// <summary>
        /// Setting StorageBin to null while a handler listens raises two StorageBin events, because
        /// FirePropertyChanged stores the replacement through this setter. The first event carries
        /// the null value.
        /// </summary>
        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }
        /// <summary>
        /// Skips all work when no handler is attached or the name is null or empty. The event fires
        /// before any replacement, so handlers may observe null for the four covered properties.
        /// Only the StorageBin replacement is announced. Product, SizeSet and Color are replaced by
        /// writing their fields directly, with no further event.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            // The recursive pass sees a non-null StorageBin, raises its event and
                            // falls through, so the recursion is one level deep.
                            StorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            product = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SizeSet")
                    {
                        if (SizeSet == null)
                        {
                            sizeSet = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Color")
                    {
                        if (Color == null)
                        {
                            // Writing the field means no event reports the new Color object.
                            color = new CommonMstData();
                        }
                    }

                }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each instance starts with its own CommonMstData objects, empty voucher and date strings,
        /// a false Select, and every number at zero.
        /// </summary>
        bool select = false;
        CommonMstData storageBin = new CommonMstData();
        string wOVoucherNo = string.Empty;
        string sOVoucherNo = string.Empty;
        CommonMstData product = new CommonMstData();
        CommonMstData sizeSet = new CommonMstData();
        CommonMstData color = new CommonMstData();
        decimal wOQty = 0;
        decimal actualQty = 0;
        decimal saleOrderQty = 0;
        decimal balanceQty = 0;
        decimal receivedQty = 0;
        string deliveryDate = string.Empty;
        decimal pendingBalanceQty = 0;
        long salesOrderTransId = 0;
        long isPacksWiseOrder = 0;
        int currentScreenMenuItemId = 0;
        long parentPlanningTransId = 0;
        long planningTransId = 0;
    }


}
