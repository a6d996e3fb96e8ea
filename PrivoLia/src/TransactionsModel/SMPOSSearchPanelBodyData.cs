/*
 * A bindable row of product search results: each property setter stores its value and then calls
 * FirePropertyChanged, which raises PropertyChanged and then corrects the new value. The
 * correction replaces a null lookup reference with an empty CommonMstData and caps QtyIssued
 * against AvailableQty. A correction assigns through the property setter again, so it raises a
 * second notification with the corrected value. RNo is the only property that sends no
 * notification. No property is derived from another except QtyIssued, which depends on
 * AvailableQty.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Every CommonMstData property is non-null after any assignment completes, because
    /// FirePropertyChanged swaps a null back to a fresh empty instance.
    /// </summary>
    public class SMPOSSearchPanelBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Plain auto-property: changing RNo raises no PropertyChanged, so bound views are not told
        /// about the change.
        /// </summary>
        public int RNo { get; set; }
        /// <summary>
        /// Lookup fields start as empty CommonMstData instances, so readers such as Product.Id work
        /// on a new row without a null check.
        /// </summary>
        private CommonMstData product = new CommonMstData();

        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        private CommonMstData brand = new CommonMstData();

        public CommonMstData Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanged("Brand"); }
        }

        private CommonMstData category = new CommonMstData();

        public CommonMstData Category
        {
            get { return category; }
            set { category = value; FirePropertyChanged("Category"); }
        }
        /// <summary>
        /// Text fields start as string.Empty, but a setter accepts null and no code here replaces a
        /// null string.
        /// </summary>
        private string barcode = string.Empty;

        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; FirePropertyChanged("Barcode"); }
        }

        private string description = string.Empty;

        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }
        private decimal rate = default(decimal);

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }
        private decimal availableQty = default(decimal);

        public decimal AvailableQty
        {
            get { return availableQty; }
            set { availableQty = value; FirePropertyChanged("AvailableQty"); }
        }
        /// <summary>
        /// QtyIssued is capped in FirePropertyChanged. If the new value is above AvailableQty and
        /// is not already 1, it is reset to 1.
        /// </summary>
        private decimal qtyIssued = default(decimal);

        public decimal QtyIssued
        {
            get { return qtyIssued; }
            set { qtyIssued = value; FirePropertyChanged("QtyIssued"); }
        }

        private string enCode = string.Empty;

        public string ENCode
        {
            get { return enCode; }
            set {  enCode = value; FirePropertyChanged("ENCode"); }
        }

        private decimal mrp = default(decimal);

        public decimal MRP
        {
            get { return mrp; }
            set { mrp = value; FirePropertyChanged("MRP"); }
        }

        private decimal discRate = default(decimal);

        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanged("DiscRate"); }
        }

        /// <summary>
        /// A new row takes its expiry from LoginUserSession._defaultDate instead of DateTime's
        /// default, so it matches whatever that session value is.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;

        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; FirePropertyChanged("ExpiryDate"); }
        }
        private string skuCode = string.Empty;

        public string SKUCode
        {
            get { return skuCode; }
            set { skuCode = value; FirePropertyChanged("SKUCode"); }
        }
        private string plCode = string.Empty;

        public string PLCode
        {
            get { return plCode; }
            set { plCode = value; FirePropertyChanged("PLCode"); }
        }
        private string shortDesc = string.Empty;

        public string ShortDesc
        {
            get { return shortDesc; }
            set { shortDesc = value; FirePropertyChanged("ShortDesc"); }
        }
        private decimal disc1Percentage = 0;
        public decimal Disc1Percentage
        {
            get { return disc1Percentage; }
            set { disc1Percentage = value; FirePropertyChanged("Disc1Percentage"); }
        }
        private decimal disc2Percentage = default(decimal);

        public decimal Disc2Percentage
        {
            get { return disc2Percentage; }
            set { disc2Percentage = value; FirePropertyChanged("Disc2Percentage"); }
        }
        /// <summary>
        /// TBrand and TCategory are separate from Brand and Category. They get the same
        /// null-to-empty replacement, but nothing here keeps the two pairs in step.
        /// </summary>
        private CommonMstData tbrand = new CommonMstData();

        public CommonMstData TBrand
        {
            get { return tbrand; }
            set { tbrand = value; FirePropertyChanged("TBrand"); }
        }

        private CommonMstData tcategory = new CommonMstData();

        public CommonMstData TCategory
        {
            get { return tcategory; }
            set { tcategory = value; FirePropertyChanged("TCategory"); }
        }

        private CommonMstData subCategory = new CommonMstData();

        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; FirePropertyChanged("SubCategory"); }
        }

        private CommonMstData type = new CommonMstData();

        public CommonMstData Type
        {
            get { return type; }
            set { type = value; FirePropertyChanged("Type"); }
        }

        private CommonMstData subType = new CommonMstData();

        public CommonMstData SubType
        {
            get { return subType; }
            set { subType = value; FirePropertyChanged("SubType"); }
        }

        private CommonMstData style = new CommonMstData();

        public CommonMstData Style
        {
            get { return style; }
            set { style = value; FirePropertyChanged("Style"); }
        }

        private CommonMstData variant = new CommonMstData();

        public CommonMstData Variant
        {
            get { return variant; }
            set { variant = value; FirePropertyChanged("Variant"); }
        }

        private CommonMstData color = new CommonMstData();

        public CommonMstData Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
        }

        private CommonMstData size = new CommonMstData();

        public CommonMstData Size
        {
            get { return size; }
            set { size = value; FirePropertyChanged("Size"); }
        }

        /// <summary>
        /// PRate, MarginPercentage, Rate, MRP and the discount fields are stored exactly as
        /// assigned. No member of this class computes one from another.
        /// </summary>
        private decimal pRate = default(decimal);

        public decimal PRate
        {
            get { return pRate; }
            set { pRate = value; FirePropertyChanged("PRate"); }
        }
        private decimal marginPercentage = default(decimal);

        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set { marginPercentage = value; FirePropertyChanged("MarginPercentage"); }
        }
        private string consignmentNo = string.Empty;

        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); }
        }
        /// <summary>
        /// The event starts with an empty handler, so raising it never needs a subscriber, and the
        /// null check in FirePropertyChanged passes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };
        /// <summary>
        /// Public, so outside code can raise a notification by name. A null or empty name does
        /// nothing. Names the if/else chain does not list (Rate, Barcode and others) only raise the
        /// event.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before any correction, so listeners first see the raw
                    // value (null, or too large a quantity) and then get a second event with the
                    // corrected one.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Product"))
                    {
                        // Assigning through the setter calls this method again. The value is no
                        // longer null, so the second call only notifies and the recursion stops.
                        if (Product == null) { Product = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Brand"))
                    {
                        if (Brand == null) { Brand = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Category"))
                    {
                        if (Category == null) { Category = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("QtyIssued"))
                    {
                        // Example with AvailableQty 5: setting 8 gives 8 > 5 and 8 != 1, so
                        // QtyIssued becomes 1; setting 3 is kept. With AvailableQty 0, setting 1
                        // stays 1 because of the != 1 test, which also ends the re-entrant call.
                        if(QtyIssued > AvailableQty && QtyIssued != 1) { QtyIssued = 1; }
                    }
                    else if(propertyName == "TBrand")
                    {
                        if(TBrand == null) { TBrand = new CommonMstData(); }
                    }
                    else if (propertyName == "TCategory")
                    {
                        if (TCategory == null) { TCategory = new CommonMstData(); }
                    }
                    else if (propertyName == "SubCategory")
                    {
                        if (SubCategory == null) { SubCategory = new CommonMstData(); }
                    }
                    else if (propertyName == "Type")
                    {
                        if (Type == null) { Type = new CommonMstData(); }
                    }
                    else if (propertyName == "SubType")
                    {
                        if (SubType == null) { SubType = new CommonMstData(); }
                    }
                    else if (propertyName == "Style")
                    {
                        if (Style == null) { Style = new CommonMstData(); }
                    }
                    else if (propertyName == "Variant")
                    {
                        if (Variant == null) { Variant = new CommonMstData(); }
                    }
                    else if (propertyName == "Color")
                    {
                        if (Color == null) { Color = new CommonMstData(); }
                    }
                    else if (propertyName == "Size")
                    {
                        if (Size == null) { Size = new CommonMstData(); }
                    }
                }
            }
        }
    }
}
