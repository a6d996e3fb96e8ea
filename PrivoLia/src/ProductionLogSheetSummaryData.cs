/*
 * Holds seven bindable decimal figures: quantity, average weight, raw material used, and accepted
 * and rejected quantities and weights. Each setter stores its value and calls FirePropertyChanges,
 * which raises PropertyChanged with the property name only when a handler is attached and the name
 * is not empty.
 */
using TalleTor.Constants;
using System.ComponentModel;
namespace  PrivoLia
{
    /// <summary>
    /// No figure is computed from the others. AvgWeight is stored as given rather than derived from
    /// a weight and a quantity.
    /// </summary>
    public class ProductionLogSheetSummaryData : INotifyPropertyChanged
    {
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
        /// All seven start at zero. No setter checks for negative values or compares the new value
        /// with the old, so every assignment notifies listeners.
        /// </summary>
        decimal qty = 0;
        decimal avgWeight = 0;
        decimal totalRawMaterialsUsed = 0;
        decimal acceptedQty = 0;
        decimal rejectedQty = 0;
        decimal acceptedWeight = 0;
        decimal rejectedWeight = 0;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Unlike the body classes, this method replaces nothing after raising the event, because
        /// every property here is a value type and cannot be null.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
                if (!string.IsNullOrEmpty(propertyName))
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
