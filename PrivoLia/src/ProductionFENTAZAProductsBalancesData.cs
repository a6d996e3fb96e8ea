/*
 * Holds one record of quantities, balance, master-data references, planning and sales-order
 * identifiers and barcodes, and raises PropertyChanged from every setter so bound views stay in
 * step. Every setter calls FirePropertyChanged, which notifies first and then corrects some
 * values: it puts an empty CommonMstData in place of a null reference for most master-data
 * properties, and it resets AllocatedQty to zero when it exceeds Qty. Each correction goes back
 * through a setter, so one assignment can produce two notifications. These corrections happen only
 * while at least one listener is attached to PropertyChanged.
 */
using TalleTor.Constants;
using System.Collections.Generic;
using BrivaVio;
using System.ComponentModel;

namespace PrivoLia
{
    public class ProductionFENTAZAProductsBalancesData : INotifyPropertyChanged
    {
        /// <summary>
        /// Master-data references start as empty instances rather than null, so readers can use
        /// their members without a null check until something assigns null.
        /// </summary>
        CommonMstData rawMaterial = new CommonMstData();
        public CommonMstData RawMaterial
        {
            get { return rawMaterial; }
            set
            {
                rawMaterial = value;
                FirePropertyChanged("RawMaterial");
            }
        }

        /// <summary>
        /// Qty is the upper limit that FirePropertyChanged enforces on AllocatedQty, but lowering
        /// Qty later does not re-check an allocation already stored.
        /// </summary>
        decimal qty = 0;
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        decimal balance = 0;
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        CommonMstData product = new CommonMstData();
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        CommonMstData branch = new CommonMstData();
        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        CommonMstData location = new CommonMstData();
        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }

        CommonMstData storageBin = new CommonMstData();
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }

        /// <summary>
        /// Unit is not among the names FirePropertyChanged repairs, so assigning null here leaves
        /// it null.
        /// </summary>
        CommonMstData unit = new CommonMstData();
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }

        CommonMstData color = new CommonMstData();
        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }

        CommonMstData size = new CommonMstData();
        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }

        /// <summary>
        /// Text fields start as empty strings rather than null.
        /// </summary>
        string planningVNo = string.Empty;
        public string PlanningVNo
        {
            get { return planningVNo; }
            set
            {
                planningVNo = value;
                FirePropertyChanged("PlanningVNo");
            }
        }

        /// <summary>
        /// The setter may be followed by a reset to zero when the new value exceeds Qty; see
        /// FirePropertyChanged.
        /// </summary>
        decimal allocatedQty = 0;
        public decimal AllocatedQty
        {
            get { return allocatedQty; }
            set
            {
                allocatedQty = value;
                FirePropertyChanged("AllocatedQty");
            }
        }

        string soVNo = string.Empty;
        public string SOVNo
        {
            get { return soVNo; }
            set
            {
                soVNo = value;
                FirePropertyChanged("SOVNo");
            }
        }

        long planningPendingId = 0;
        public long PlanningPendingId
        {
            get { return planningPendingId; }
            set
            {
                planningPendingId = value;
                FirePropertyChanged("PlanningPendingId");
            }
        }

        long salesOrderTransId = 0;
        public long SalesOrderTransId
        {
            get { return salesOrderTransId; }
            set { salesOrderTransId = value;
            FirePropertyChanged("SalesOrderTransId");}
        }

        /// <summary>
        /// Replacing the list raises a notification, but adding or removing barcodes in the
        /// existing list does not, because List&lt;T&gt; raises no change events.
        /// </summary>
        List<ProductionFENTAZABarcodesData> barcodesDataList = new List<ProductionFENTAZABarcodesData>();
        public List<ProductionFENTAZABarcodesData> BarcodesDataList
        {
            get { return barcodesDataList; }
            set { barcodesDataList = value; FirePropertyChanged("BarcodesDataList"); }
        }

        string barcode = string.Empty;
        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }

        #region FirePropertyChanged Logic

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no subscriber, or with a null or empty name, the method does nothing, so the null
        /// repair and the allocation limit below are skipped as well.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before any correction, so listeners first see the value
                    // as assigned and then get a second event when the correcting setter runs.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "RawMaterial")
                    {
                        if (RawMaterial == null)
                        {
                            // Assigning through the property calls this method again; the new
                            // instance is not null, so that second call raises its event and
                            // stops.
                            RawMaterial = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Color")
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Size")
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName == "AllocatedQty")
                    {
                        // Example: with Qty 10, setting AllocatedQty to 12 raises AllocatedQty,
                        // then this sets it to 0 and raises it again; 10 is kept because the test
                        // is strictly greater.
                        if (AllocatedQty > Qty)
                            AllocatedQty = 0;
                    }
                }
            }
        }

        #endregion

    }
}
