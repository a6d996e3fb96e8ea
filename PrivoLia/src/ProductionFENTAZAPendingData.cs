/*
 * Holds one bindable row of pending production data. Each public property reads and writes a
 * private field declared at the bottom of the class, and each setter stores the value first and
 * then calls FirePropertyChanged with the property's own name. FirePropertyChanged raises
 * PropertyChanged only when a handler is attached. After raising it, it puts a new CommonMstData
 * in place of a null Product, SizeSet or Size, so those three stay non-null while something
 * listens. Reference fields start as fresh CommonMstData objects and strings start empty, so a new
 * instance holds no nulls.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// No setter compares the old and new values, so assigning the same value again still notifies
    /// every listener.
    /// </summary>
    public class ProductionFENTAZAPendingData : INotifyPropertyChanged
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
        /// <summary>
        /// IsPacksWiseOrder is stored as a long, and nothing here limits it to particular values.
        /// </summary>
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
        /// <summary>
        /// FirePropertyChanged does not replace a null Party or Color, so setting either one to
        /// null leaves it null and readers must check for that.
        /// </summary>
        public CommonMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }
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
        public decimal PendingRawMaterialQty
        {
            get
            {
                return pendingRawmaterialQty;
            }
            set
            {
                pendingRawmaterialQty = value;
                FirePropertyChanged("PendingRawMaterialQty");
            }
        }
        /// <summary>
        /// If Size is set to null while a handler listens, two Size events follow. The first one
        /// carries the null. The second comes from the Size setter, which FirePropertyChanged calls
        /// to store a new CommonMstData.
        /// </summary>
        public CommonMstData Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }
        public int RefrenceNo
        {
            get
            {
                return refrenceNo;
            }
            set
            {
                refrenceNo = value;
                FirePropertyChanged("RefrenceNo");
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
        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanged("Date");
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
                FirePropertyChanged("PendingType");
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
                FirePropertyChanged("PendingId");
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
        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }

        /// <summary>
        /// If Product is set to null while a handler listens, handlers see the null during the
        /// event. The backing field is then replaced directly, so no event reports the new object.
        /// </summary>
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
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached or the name is null or empty. Otherwise it
        /// raises the event for that name and then applies the null replacement. Because the
        /// replacement runs after the event, handlers that read Product, SizeSet or Size during the
        /// event can still see null.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            // With no handler attached the whole body is skipped, so a null assigned to Product,
            // SizeSet or Size is kept rather than replaced.
            if (PropertyChanged != null)
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            // The write goes to the field rather than the property, so listeners
                            // are not told that the new object replaced the null.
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
                    else if (propertyName == "Size")
                    {
                        if (Size == null)
                        {
                            // The Size setter re-enters this method once. On that pass the value
                            // is non-null, so the method raises its event and stops, and the
                            // recursion is one level deep.
                            Size = new CommonMstData();
                        }
                    }
                }
        }

        /// <summary>
        /// These defaults give a new row zero numbers, empty strings and its own CommonMstData
        /// objects, so two new rows do not start out sharing a master-data object.
        /// </summary>
        bool select = false;
        decimal qty = 0;
        int refrenceNo = 0;
        string voucherNo = string.Empty;
        int sequence = 0;
        int pendingType = 0;
        string date = string.Empty;
        string refBillDate = string.Empty;
        CommonMstData product = new CommonMstData();
        CommonMstData sizeSet = new CommonMstData();
        CommonMstData color = new CommonMstData();
        CommonMstData size = new CommonMstData();
        decimal pendingRawmaterialQty = 0;
        CommonMstData party = new CommonMstData();
        int currentScreenMenuItemId = 0;
        decimal balanceQty = 0;
        long salesOrderTransId = 0;
        long isPacksWiseOrder = 0;
        long parentPlanningTransId = 0;
        long planningTransId = 0;
        long pendingId = 0;
        string refBillNo = string.Empty;
    }
}
