/*
 * Holds one editable detail row of purchase and sales figures, quantity, barcode and size, and
 * raises a change notification from every property setter so bound views stay current. Every
 * setter routes through FirePropertyChanged, which first notifies listeners and then recomputes
 * Margin whenever SalesRate or PurchaseRate is set. Margin is the markup over purchase rate as a
 * percentage, floored at zero. Because that recomputation sits inside the listener check, Margin
 * is only derived while at least one handler is attached to PropertyChanged.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Setters store the value and notify even when it equals the old one, so listeners may see
    /// repeated events for the same value.
    /// </summary>
    public class RPVDetailsBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Property change notification
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Purchase Amount
        /// </summary>
        private decimal purchaseRate = Decimal.Zero;
        /// <summary>
        /// Sales Rate
        /// </summary>
        private decimal salesRate = Decimal.Zero;
        /// <summary>
        /// Qty
        /// </summary>
        private decimal qty = Decimal.Zero;
        /// <summary>
        /// Margin percentage
        /// </summary>
        private decimal margin = Decimal.Zero;
        /// <summary>
        /// Barcode
        /// </summary>
        private string barcode = String.Empty;
        /// <summary>
        /// Sales Discount Rate
        /// </summary>
        private decimal sDiscRate = Decimal.Zero;
        /// <summary>
        /// Purchse Disc Rate
        /// </summary>
        private decimal pDiscRate = Decimal.Zero;
        /// <summary>
        /// MRP
        /// </summary>
        private decimal mRP = Decimal.Zero;
        /// <summary>
        /// SizeData
        /// </summary>
        private SizeSetSizesData size;
        /// <summary>
        /// Common Mst data
        /// </summary>
        private CommonMstData sizeCommonMstData;

        /// <summary>
        /// SEt common mst data
        /// </summary>
        public CommonMstData SizeCommonMstData
        {
            get { return sizeCommonMstData; }
            set { sizeCommonMstData = value;
                FirePropertyChanged("SizeCommonMstData");
            }
        }

        /// <summary>
        /// Initialization
        /// </summary>
        public RPVDetailsBodyData()
        {
            // Both reference members start as fresh objects, so code reading Size or
            // SizeCommonMstData does not meet null unless a caller later assigns null.
            size = new SizeSetSizesData();
            sizeCommonMstData = new CommonMstData();
        }
        /// <summary>
        /// Set MRP
        /// </summary>
        public decimal MRP
        {
            get { return mRP; }
            set { mRP = value;
                FirePropertyChanged("MRP");
            }
        }
        /// <summary>
        /// Set purchase discount rate
        /// </summary>
        public decimal PDiscRate
        {
            get { return pDiscRate; }
            set { pDiscRate = value;
                FirePropertyChanged("PDiscRate");
            }
        }
        /// <summary>
        /// Set sales discount rate
        /// </summary>
        public decimal SDiscRate
        {
            get { return sDiscRate; }
            set { sDiscRate = value;
            FirePropertyChanged("SDiscRate");
            }
        }
        /// <summary>
        /// SizeSEtSize data
        /// </summary>
        public SizeSetSizesData Size
        {
            get { return size; }
            set { size = value;
                FirePropertyChanged("Size");
            }
        }
        /// <summary>
        /// Qty
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set { qty = value;
                FirePropertyChanged("Qty");
            }
        }
        /// <summary>
        /// Purchase rate
        /// </summary>
        public decimal PurchaseRate
        {
            get { return purchaseRate; }
            set { purchaseRate = value;
                FirePropertyChanged("PurchaseRate");
            }
        }

        /// <summary>
        /// SalesRate
        /// </summary>
        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value;
                FirePropertyChanged("SalesRate");
            }
        }
        /// <summary>
        /// Barcode
        /// </summary>
        public string Barcode
        {
            get { return barcode; }
            // The setter stores whatever it is given, including null, although the field starts as
            // an empty string.
            set { barcode = value;
                FirePropertyChanged("Barcode");
            }
        }

        /// <summary>
        /// Margin
        /// </summary>
        public decimal Margin
        {
            get { return margin; }
            // Margin can be set directly, but a later change to SalesRate or PurchaseRate with a
            // positive purchase rate overwrites it.
            set { margin = value;
                FirePropertyChanged("Margin");
            }
        }

        /// <summary>
        /// Change propertry handler
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers nothing happens here at all, including the Margin recalculation
            // below.
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {

                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Margin is recomputed only after listeners have seen the rate change.
                    // Assigning Margin re-enters this method with "Margin", which matches neither
                    // branch, so the chain stops there.
                    if (propertyName.Equals("SalesRate"))
                    {
                        // A zero or negative purchase rate skips the division, which avoids
                        // dividing by zero, and leaves Margin at its previous value.
                        if (PurchaseRate > Decimal.Zero)
                        {
                            // Example: purchase 80 and sales 100 give (100 - 80) / 80 * 100 = 25.
                            // Sales 70 gives -12.5, which is stored as zero.
                            decimal result = (salesRate - purchaseRate) / purchaseRate * 100;
                            if (result > Decimal.Zero)
                                Margin = result;
                            else
                                Margin = Decimal.Zero;
                        }
                    }
                    else if (propertyName.Equals("PurchaseRate"))
                    {
                        // Same formula as the SalesRate branch, so changing either rate keeps
                        // Margin in step with the other.
                        if (PurchaseRate > Decimal.Zero)
                        {
                            decimal result = (salesRate - purchaseRate) / purchaseRate * 100;
                            if (result > Decimal.Zero)
                                Margin = result;
                            else
                                Margin = Decimal.Zero;
                        }
                    }
                }
            }
        }
    }
}
