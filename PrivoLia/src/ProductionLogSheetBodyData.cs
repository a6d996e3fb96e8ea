/*
 * Holds one bindable log-sheet line: a machine, a product, a from and to time, a narration, and
 * seven decimal quantity and weight figures. Each setter writes its field and calls
 * FirePropertyChanges with the property name. FirePropertyChanges raises PropertyChanged when a
 * handler is attached, then replaces a null Product or Machine with a new CommonMstData through
 * the property setter, which raises a second event.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// FromTime and ToTime are plain strings with no parsing or ordering check. None of the
    /// quantity or weight fields is derived from another; for example, AcceptedQty plus RejectedQty
    /// is never compared with Qty.
    /// </summary>
    public class ProductionLogSheetBodyData : INotifyPropertyChanged
    {
        public CommonMstData Machine
        {
            get
            {
                return machine;
            }
            set
            {
                machine = value;
                this.FirePropertyChanges("Machine");
            }
        }
        /// <summary>
        /// Assigning null while a listener is attached gives two Product events. The first carries
        /// null, and the second comes from the setter call that installs the new CommonMstData.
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
                this.FirePropertyChanges("Product");
            }
        }
        public string FromTime
        {
            get
            {
                return fromTime;
            }
            set
            {
                fromTime = value;
                this.FirePropertyChanges("FromTime");
            }
        }
        public string ToTime
        {
            get
            {
                return toTime;
            }
            set
            {
                toTime = value;
                this.FirePropertyChanges("ToTime");
            }
        }
        public string Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
                this.FirePropertyChanges("Narration");
            }
        }
        public decimal AvgWeight
        {
            get
            {
                return avgWeight;
            }
            set
            {
                avgWeight = value;
                this.FirePropertyChanges("AvgWeight");
            }
        }
        public decimal TotalRawMaterialsUsed
        {
            get
            {
                return totalRawMaterialsUsed;
            }
            set
            {
                totalRawMaterialsUsed = value;
                this.FirePropertyChanges("TotalRawMaterialsUsed");
            }
        }
        public decimal AcceptedQty
        {
            get
            {
                return acceptedQty;
            }
            set
            {
                acceptedQty = value;
                this.FirePropertyChanges("AcceptedQty");
            }
        }
        public decimal RejectedQty
        {
            get
            {
                return rejectedQty;
            }
            set
            {
                rejectedQty = value;
                this.FirePropertyChanges("RejectedQty");
            }
        }
        public decimal AcceptedWeight
        {
            get
            {
                return acceptedWeight;
            }
            set
            {
                acceptedWeight = value;
                this.FirePropertyChanges("AcceptedWeight");
            }
        }
        public decimal RejectedWeight
        {
            get
            {
                return rejectedWeight;
            }
            set
            {
                rejectedWeight = value;
                this.FirePropertyChanges("RejectedWeight");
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
                FirePropertyChanges("Qty");
            }
        }
        /// <summary>
        /// Strings start empty, decimals start at zero, and Product and Machine each start as a
        /// separate new CommonMstData.
        /// </summary>
        decimal qty = 0;
        decimal avgWeight = 0;
        decimal totalRawMaterialsUsed = 0;
        decimal acceptedQty = 0;
        decimal rejectedQty = 0;
        decimal acceptedWeight = 0;
        decimal rejectedWeight = 0;
        string fromTime = string.Empty;
        string toTime = string.Empty;
        string narration = string.Empty;
        CommonMstData product = new CommonMstData();
        CommonMstData machine = new CommonMstData();
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Nothing happens without a handler or with an empty name, so a null Product or Machine
        /// persists while no one listens.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
                if (!string.IsNullOrEmpty(propertyName))
                { this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Product" )
                    {
                        // The second pass through this method finds Product non-null, so the
                        // recursion ends after one extra event.
                        if (Product == null)
                            Product = new CommonMstData();
                    }
                    else if (propertyName == "Machine")
                    {
                        // Machine follows the same pattern, with one extra Machine event carrying
                        // the new object.
                        if (Machine == null)
                            Machine = new CommonMstData();
                    }
                }
        }
    }
}
