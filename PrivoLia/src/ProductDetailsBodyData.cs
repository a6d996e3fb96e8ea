/*
 * Holds one editable product detail row: size, barcode, rates, MRP, discount rates and ten colour
 * quantities, each setter raising PropertyChanged through FirePropertyChanged. That method also
 * keeps Margin in step with the rates. After a SalesRate or PurchaseRate change it recomputes
 * Margin as the percentage by which SalesRate exceeds PurchaseRate, unless SMarkUp is set, and
 * clears rates that fall outside its limits. All of this sits inside the event's null check, so
 * with no handler attached, setting a rate changes nothing else.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System.ComponentModel;
namespace PrivoLia
{
    public class ProductDetailsBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for Size and SizeCommonMstData. The constructor gives both a fresh
        /// instance, though their setters still accept null.
        /// </summary>
        private SizeSetSizesData size;
        CommonMstData sizeCommonMstData;
        /// <summary>
        /// When true, neither rate change recomputes Margin, so Margin keeps whatever value was
        /// last assigned.
        /// </summary>
        public bool SMarkUp { get { return sMarkUp; } set { sMarkUp = value; FirePropertyChanged("SMarkUp"); } }
        /// <summary>
        /// When true, a SalesRate above MRP is kept. When false, such a SalesRate is reset to 0
        /// along with Margin.
        /// </summary>
        public bool AMLTSR { get { return amltsr; } set { amltsr = value; FirePropertyChanged("AMLTSR"); } }
        /// <summary>
        /// Ten per-colour quantities with plain notifying setters; nothing in this class sums them
        /// or ties them to Qty.
        /// </summary>
        public decimal ColorQty1 { get { return colorQty1; } set { colorQty1 = value; FirePropertyChanged("ColorQty1"); } }
        public decimal ColorQty2 { get { return colorQty2; } set { colorQty2 = value; FirePropertyChanged("ColorQty2"); } }
        public decimal ColorQty3 { get { return colorQty3; } set { colorQty3 = value; FirePropertyChanged("ColorQty3"); } }
        public decimal ColorQty4 { get { return colorQty4; } set { colorQty4 = value; FirePropertyChanged("ColorQty4"); } }
        public decimal ColorQty5 { get { return colorQty5; } set { colorQty5 = value; FirePropertyChanged("ColorQty5"); } }
        public decimal ColorQty6 { get { return colorQty6; } set { colorQty6 = value; FirePropertyChanged("ColorQty6"); } }
        public decimal ColorQty7 { get { return colorQty7; } set { colorQty7 = value; FirePropertyChanged("ColorQty7"); } }
        public decimal ColorQty8 { get { return colorQty8; } set { colorQty8 = value; FirePropertyChanged("ColorQty8"); } }
        public decimal ColorQty9 { get { return colorQty9; } set { colorQty9 = value; FirePropertyChanged("ColorQty9"); } }
        public decimal ColorQty10 { get { return colorQty10; } set { colorQty10 = value; FirePropertyChanged("ColorQty10"); } }

        public decimal MRP { get { return mRP; } set { mRP = value; FirePropertyChanged("MRP"); } }
        public decimal PDiscRate { get { return pDiscRate; } set { pDiscRate = value; FirePropertyChanged("PDiscRate"); } }
        public decimal SDiscRate { get { return sDiscRate; } set { sDiscRate = value; FirePropertyChanged("SDiscRate"); } }

        public SizeSetSizesData Size { get { return size; } set { size = value; FirePropertyChanged("Size"); } }

        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }

        public decimal PurchaseRate { get { return purchaseRate; } set { purchaseRate = value; FirePropertyChanged("PurchaseRate"); } }

        public decimal SalesRate { get { return salesRate; } set { salesRate = value; FirePropertyChanged("SalesRate"); } }

        public string Barcode { get { return barcode; } set { barcode = value; FirePropertyChanged("Barcode"); } }
        private decimal purchaseRate = 0;
        private decimal salesRate = 0;
        private decimal qty = 0;
        private decimal margin = 0;
        /// <summary>
        /// Margin's own setter only notifies, so assigning it directly does not derive a SalesRate.
        /// It is overwritten by the next rate change while SMarkUp is false.
        /// </summary>
        public decimal Margin { get { return margin; } set { margin = value; FirePropertyChanged("Margin"); } }
        private string barcode = string.Empty;
        private decimal sDiscRate = 0;
        private decimal pDiscRate = 0;
        private decimal mRP = 0;
        private decimal colorQty1 = 0;
        private decimal colorQty2 = 0;
        private decimal colorQty3 = 0;
        private decimal colorQty4 = 0;
        private decimal colorQty5 = 0;
        private decimal colorQty6 = 0;
        private decimal colorQty7 = 0;
        private decimal colorQty8 = 0;
        private decimal colorQty9 = 0;
        private decimal colorQty10 = 0;
        public CommonMstData SizeCommonMstData { get { return sizeCommonMstData; } set { sizeCommonMstData = value; FirePropertyChanged("SizeCommonMstData"); } }
        private bool amltsr = false;
        private bool sMarkUp = false;
        /// <summary>
        /// Starts with non-null Size and SizeCommonMstData so callers can read their members
        /// straight away.
        /// </summary>
        public ProductDetailsBodyData()
        {
            size = new SizeSetSizesData();
            sizeCommonMstData = new CommonMstData();
        }
        #region INotifyPropertyChanged Members
        //this event associated with Interface function.
        //any subscriber to these event will the notified when property gets changed.
        //add FirePropertyChanged function to all the properties, then only notify will work with help of below event.
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        // tell any subscriber that a specific property has been changed
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber the event is null and the whole body, including the margin rules,
            // is skipped.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Subscribers are told of the change before any dependent value is adjusted,
                    // so they can see a SalesRate above MRP just before the reset notification
                    // follows.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("SalesRate"))
                    {
                        // Example: MRP 100, SalesRate 120, AMLTSR false. SalesRate is set to 0,
                        // which re-enters this branch, where the clamp no longer applies, and
                        // Margin ends at 0.
                        if (MRP > 0 && SalesRate > 0 && SalesRate > MRP && !AMLTSR) { SalesRate = 0; Margin = 0; }
                        // The PurchaseRate > 0 guard avoids dividing by zero, which throws for
                        // decimal.
                        if (PurchaseRate > 0 && !SMarkUp )
                        {
                            // Example: purchaseRate 80, salesRate 100 gives (100 - 80) / 80 * 100
                            // = 25. A zero or negative result is stored as 0, and SalesRate is
                            // left alone here.
                            decimal Value1 = (salesRate - purchaseRate) / purchaseRate * 100;
                            if(Value1 > 0) Margin = Value1; else Margin = 0;
                        }
                    }
                    else if (propertyName.Equals("PurchaseRate"))
                    {
                        // Same formula as the SalesRate branch, but a purchase rate at or above
                        // the sales rate also wipes SalesRate.
                        if (PurchaseRate > 0 && !SMarkUp)
                        {
                            decimal Value1 = (salesRate - purchaseRate) / purchaseRate * 100;
                            if(Value1 > 0)
                                Margin = Value1;
                            else
                            {
                                // Example: purchaseRate 120, salesRate 100 gives about -16.67, so
                                // Margin and SalesRate become 0. The SalesRate assignment
                                // re-enters the SalesRate branch, which sets Margin to 0 again.
                                Margin = 0; SalesRate = 0;
                            }
                        }
                    }
                }
            }
        }
    }
}
