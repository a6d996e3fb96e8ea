/*
 * Holds one production stage row for data binding. Each property setter stores its value and then
 * calls FirePropertyChanged with the property's own name. That method raises PropertyChanged. For
 * Stage, Issued, Executive and StorageBin, it also swaps a null just assigned for a new empty
 * instance by calling the setter again. The event is the only state the setters share with that
 * method, and it has no handler until a subscriber attaches. SizesDataSource sits beside the
 * properties as a plain list outside that notification path.
 */
using System.Collections.Generic;

namespace PrivoLia
{
    /// <summary>
    /// Bindable row for one production stage. Besides its scalar fields it carries a per-size
    /// breakdown in SizesDataSource.
    /// </summary>
    public class ProductionFENTAZAStagesExecutionBodyData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Setters do not compare old and new values, so assigning the same object again still
        /// raises a notification. Setting null with a handler attached raises "StorageBin" twice:
        /// first while the null is visible, then again once the empty record is in place.
        /// </summary>
        public PrivoLia.CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }
        public int CurrentScreenMenuItemId
        {
            get { return currentScreenMenuItemId; }
            set
            {
                currentScreenMenuItemId = value;
                FirePropertyChanged("CurrentScreenMenuItemId");
            }
        }
        public PrivoLia.CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        public string PlanningVNo
        {
            get
            {
                return planningVNo;
            }
            set
            {
                planningVNo = value;
                FirePropertyChanged("PlanningVNo");
            }
        }
        public bool IsStatusEnabled
        {
            get { return isStatusEnabled; }
            set
            {
                isStatusEnabled = value;
                FirePropertyChanged("IsStatusEnabled");
            }
        }
        public PrivoLia.CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }
        public PrivoLia.CommonMstData SizeSet
        {
            get { return sizeSet; }
            set
            {
                sizeSet = value;
                FirePropertyChanged("SizeSet");
            }
        }
        /// <summary>
        /// Any decimal is stored as given, including negative values. Nothing in this class relates
        /// it to the per-size quantities held in SizesDataSource.
        /// </summary>
        public decimal RejectedQty
        {
            get
            {
                return rejectedQty;
            }
            set
            {
                rejectedQty = value;
                FirePropertyChanged("RejectedQty");
            }
        }
        public PrivoLia.MstType Issued
        {
            get
            {
                return issued;
            }
            set
            {
                issued = value;
                FirePropertyChanged("Issued");
            }
        }
        /// <summary>
        /// Started and Status are plain ints with no range check. IsStatusEnabled does not follow
        /// Status, since each setter raises only its own name.
        /// </summary>
        public int Started
        {
            get
            {
                return started;
            }
            set
            {
                started = value;
                FirePropertyChanged("Started");
            }
        }
        public bool IsStageValid
        {
            get
            {
                return isStageValid;
            }
            set
            {
                isStageValid = value;
                FirePropertyChanged("IsStageValid");
            }
        }
        /// <summary>
        /// PendingId and Index are strings here, while the size-wise row holds PendingId as a long.
        /// </summary>
        public string PendingId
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
        public string Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                FirePropertyChanged("Index");
            }
        }
        public PrivoLia.CommonMstData Stage
        {
            get
            {
                return stage;
            }
            set
            {
                stage = value;
                FirePropertyChanged("Stage");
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
        public int Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
                FirePropertyChanged("Status");
            }
        }

        /// <summary>
        /// Every reference field starts non-null, so a new row can hold a null only after a setter
        /// assigns one.
        /// </summary>
        private PrivoLia.CommonMstData stage = new PrivoLia.CommonMstData();
        private int sequence = 0;
        private string index = string.Empty;
        private int status = 0;
        private string pendingId = string.Empty;
        private bool isStageValid = false;
        private int started = 0;
        /// <summary>
        /// Issued is of type MstType, not CommonMstData like the other lookups, so its empty
        /// default is a different type.
        /// </summary>
        private PrivoLia.MstType issued = new PrivoLia.MstType();
        private decimal rejectedQty = 0;
        /// <summary>
        /// Public field, not a property. Replacing the list or changing its contents raises no
        /// notification.
        /// </summary>
        public List<ProductsSizeWiseQtyData> SizesDataSource = new List<ProductsSizeWiseQtyData>();
        private PrivoLia.CommonMstData sizeSet = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData product = new PrivoLia.CommonMstData();
        private bool isStatusEnabled = false;
        private string planningVNo = string.Empty;
        private PrivoLia.CommonMstData executive = new PrivoLia.CommonMstData();
        private int currentScreenMenuItemId = 0;
        private PrivoLia.CommonMstData storageBin = new PrivoLia.CommonMstData();

        /// <summary>
        /// The event has no initializer, so it stays null until a handler is attached. Removing the
        /// last handler makes it null again, and from then on the null guards below stop running as
        /// well.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event, then keeps Stage, Issued, Executive and StorageBin non-null by
        /// replacing a null with an empty record. This runs only while a handler is attached, so a
        /// row with no subscribers can hold nulls. Product, SizeSet and the other references get no
        /// such replacement.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Every setter in this class passes a non-empty literal, so this check never skips
                // a call made from within the class.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event fires before the null check, so handlers observe the null value
                    // first. A replacement then fires a second event under the same name.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    // These names must match the literals the setters pass. If a property is
                    // renamed in one place only, its guard silently never runs.
                    if (propertyName == "Stage")
                    {
                        if (Stage == null)
                        {
                            // Assigning through the property re-enters this method once; the
                            // second pass finds a non-null value and stops.
                            Stage = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Issued")
                    {
                        // The replacement is a MstType to match the property's declared type,
                        // since a CommonMstData could not be assigned here.
                        if (Issued == null)
                        {
                            Issued = new PrivoLia.MstType();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new PrivoLia.CommonMstData();
                        }
                    }
                }
            }

        }
    }
}
