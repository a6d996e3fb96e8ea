/*
 * Holds one bindable row describing an item that shares a barcode, with quantities, rates, prices,
 * classification lookups, expiry data and a selection flag. Every field starts at zero, false, an
 * empty string, the session default date or a fresh lookup object. Most setters store the value
 * and then call FirePropertyChanged with their own name. That method raises PropertyChanged and,
 * for a fixed set of lookup properties, swaps a null for an empty object by going back through the
 * setter. The expiry DateTime is exposed raw and through four read-only strings formatted on each
 * read, while ExpiryDateString is stored separately; properties can be set in any order.
 */
using System;
using System.ComponentModel;
using BrivaVio;

namespace PrivoLia
{
    /// <summary>
    /// Row model for one item that shares a barcode with others; every bindable property raises
    /// PropertyChanged with its own name, except Product and Barcode, which raise nothing.
    /// </summary>
    public class DuplicateBarcodeData : INotifyPropertyChanged
    {
        private bool select = false;
        /// <summary>
        /// Starts as a fresh ItemMstData rather than null, but the Product setter accepts null and,
        /// having no notification, never puts an empty object back.
        /// </summary>
        private ItemMstData product = new ItemMstData();
        private string barcode = string.Empty;
        private decimal qty =0;
        private decimal rate = 0;
        /// <summary>
        /// PQty and PRate are fields separate from Qty and Rate; nothing in this class links or
        /// converts between the two pairs.
        /// </summary>
        private decimal pQty = 0;
        private decimal pRate = 0;
        private decimal addlCommissionRate = 0;
        private decimal salesRate = 0;
        private decimal ratioWithoutVAT = 0;
        private decimal ratioWithVAT = 0;
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        /// <summary>
        /// Each lookup field from here through variant, plus rack and productGroup, starts as its
        /// own new CommonMstData, so rows never share one instance and a new row returns an object,
        /// not null.
        /// </summary>
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData type =new CommonMstData();
        private CommonMstData subType =new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant =new CommonMstData();
        private long currencyId = 0;
        private decimal exchangeRate = 0;
        /// <summary>
        /// Starts at the session default date rather than DateTime.MinValue, so the date-string
        /// properties below format that default until a real expiry is set.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;
        private decimal mrp = 0;
        /// <summary>
        /// Stored apart from expiryDate: nothing here derives one from the other, so the text and
        /// the DateTime can disagree until a caller sets both.
        /// </summary>
        private string expiryDateString = string.Empty;
        private decimal marginPercentage = 0;
        private decimal saleDiscPercentage = 0;
        private CommonMstData rack = new CommonMstData();
        private string styleNo = string.Empty;
        private int uPLUG = 0;
        private decimal schemeQty = 0;
        private decimal schemeDiscRate = 0;
        /// <summary>
        /// ProductGroup has no branch in FirePropertyChanged's null-replacement chain, so a null
        /// assigned here stays null even when a handler is attached.
        /// </summary>
        private CommonMstData productGroup = new CommonMstData();

        public CommonMstData ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }
        public decimal SchemeDiscRate
        {
            get { return schemeDiscRate; }
            // Setters here store the value and notify without comparing it to the old one, so
            // assigning an unchanged value still raises PropertyChanged.
            set
            {
                schemeDiscRate = value;
                FirePropertyChanged("SchemeDiscRate");
            }
        }

        public decimal SchemeQty
        {
            get { return schemeQty; }
            set
            {
                schemeQty = value;
                FirePropertyChanged("SchemeQty");
            }
        }

        public int UPLUG
        {
            get { return uPLUG; }
            set
            {
                uPLUG = value;
                // UPLUG is an int, unlike the decimal quantity and rate fields, so it holds whole
                // numbers only.
                FirePropertyChanged("UPLUG");
            }
        }

        public string StyleNo
        {
            get { return styleNo; }
            set
            {
                styleNo = value;
                FirePropertyChanged("StyleNo");
            }
        }

        public CommonMstData Rack
        {
            get { return rack; }
            set
            {
                // Rack is in the null-replacement chain: setting it to null with a handler
                // attached gives two Rack notifications and leaves an empty CommonMstData.
                rack = value;
                FirePropertyChanged("Rack");
            }
        }
 
        public decimal SaleDiscPercentage
        {
            get { return saleDiscPercentage; }
            set
            {
                saleDiscPercentage = value;
                FirePropertyChanged("SaleDiscPercentage");
            }
        }
        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set
            {
                marginPercentage = value;
                FirePropertyChanged("MarginPercentage");
            }
        }

        public CommonMstData Type
        {
            get { return type; }
            set
            {
                // With a handler attached, Type = null first notifies while Type is still null;
                // FirePropertyChanged then assigns a new CommonMstData, which notifies again, so
                // the handler sees two Type events and the getter ends non-null.
                type = value;
                FirePropertyChanged("Type");
            }
        }
        public CommonMstData SubType
        {
            get { return subType; }
            set
            {
                subType = value;
                FirePropertyChanged("SubType");
            }
        }
        public CommonMstData Style
        {
            get { return style; }
            set
            {
                style = value;
                FirePropertyChanged("Style");
            }
        }
        public CommonMstData Variant
        {
            get { return variant; }
            set
            {
                variant = value;
                FirePropertyChanged("Variant");
            }
        }

        public string ExpiryDateString
        {
            get { return expiryDateString; }
            set
            {
                // Changing this text raises only ExpiryDateString; ExpiryDate and its formatted
                // views keep their values.
                expiryDateString = value;
                FirePropertyChanged("ExpiryDateString");
            }
        }

        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }

        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                // Only ExpiryDate is announced; the four ExpiryDateAs properties below read this
                // field on demand but raise nothing themselves, so a view bound to them refreshes
                // only when it re-reads the row.
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }
        //As a String
        public string ExpiryDateAsString
        {
            get
            {
                // Custom format with literal hyphens: a date on the 7th day of the 4th month
                // yields the four-digit year, then 04, then 07. The year and month come from the
                // current culture's calendar.
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }
        //As a String
        public string ExpiryDateAsddMMyyyy
        {
            get
            {
                // Day first: the same date yields 07-04 followed by the four-digit year.
                return expiryDate.ToString("dd-MM-yyyy");
            }
        }

        //As a String
        public string ExpiryDateAsMMddyyyy
        {
            get
            {
                // Month first: the same date yields 04-07 followed by the four-digit year.
                return expiryDate.ToString("MM-dd-yyyy");
            }
        }

        //As a String
        public string ExpiryDateAsyyyyMMdd
        {
            get
            {
                // Same pattern as ExpiryDateAsString, so the two return identical text for any
                // date.
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }
        public long CurrencyId
        {
            get { return currencyId; }
            set
            {
                currencyId = value;
                FirePropertyChanged("CurrencyId");
            }
        }
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set
            {
                ratioWithVAT = value;
                FirePropertyChanged("RatioWithVAT");
            }
        }
        public decimal AddlCommissionRate
        {
            get { return addlCommissionRate; }
            set
            {
                addlCommissionRate = value;
                FirePropertyChanged("AddlCommissionRate");
            }
        }
        public decimal SalesRate
        {
            get { return salesRate; }
            set
            {
                salesRate = value;
                FirePropertyChanged("SalesRate");
            }
        }

        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set
            {
                ratioWithoutVAT = value;
                FirePropertyChanged("RatioWithoutVAT");
            }
        }
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set
            {
                consignmentNo = value;
                FirePropertyChanged("ConsignmentNo");
            }
        }
        public string PartNo2
        {
            get { return partNo2; }
            set
            {
                partNo2 = value;
                FirePropertyChanged("PartNo2");
            }
        }
        public CommonMstData Brand
        {
            get { return brand; }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
            }
        }
        public CommonMstData Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }
        public  CommonMstData SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
                FirePropertyChanged("SubCategory");
            }
        }
        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }
        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }

        public decimal PQty
        {
            get { return pQty; }
            set
            {
                pQty = value;
                FirePropertyChanged("PQty");
            }
        }

        public decimal PRate
        {
            get { return pRate; }
            set
            {
                pRate = value;
                FirePropertyChanged("PRate");
            }
        }

        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }


        public bool Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }
        public ItemMstData Product
        {
            get { return product; }
            set
            {
                // A null assigned here stays null, even with a handler attached, because this
                // setter never reaches FirePropertyChanged.
                product = value;
            }
        }

        public string Barcode
        {
            get { return barcode; }
            // Raises no change notification; a bound screen shows a new barcode only when it
            // re-reads the row.
            set {
                barcode = value;
            }
        }

        #region <<< INotifyPropertyChanged >>>
        /// <summary>
        /// A field-like event that starts null; until some code subscribes, FirePropertyChanged
        /// returns at once and skips the null replacement as well.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Handlers are notified first, then a null Type, SubType, Style, Variant, Brand, Category,
        /// SubCategory, Color, Size or Rack is replaced with an empty object. The replacement goes
        /// through the setter, so a second notification follows. Both steps run only while a
        /// handler is attached; with no listener, a null assignment stays null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {

            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and replaces nothing.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Handlers run synchronously before any null replacement, so an exception
                    // thrown by a handler escapes the setter and leaves the null lookup value in
                    // place.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Each recursive setter call finds a non-null value, so the recursion stops
                    // after one extra level.
                    if (propertyName == "Type")
                    {
                        // The getter is read after the handlers run, so if a handler itself
                        // assigned a non-null Type during the first notification, no replacement
                        // happens here.
                        if (Type == null)
                        {
                            Type = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SubType")
                    {
                        if (SubType == null)
                        {
                            SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Style")
                    {
                        if (Style == null)
                        {
                            Style = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Variant")
                    {
                        if (Variant == null)
                        {
                            Variant = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Brand")
                    {
                        if (Brand == null)
                        {
                            Brand = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Category")
                    {
                        if (Category == null)
                        {
                            Category = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SubCategory")
                    {
                        if (SubCategory == null)
                        {
                            SubCategory = new CommonMstData();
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
                    else if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new ItemMstData();
                        }
                    }
                    else if (propertyName == "Rack")
                    {
                        if (Rack == null)
                        {
                            // Rack gets the same treatment as the lookup properties above;
                            // ProductGroup, Select and the numeric and string properties fall
                            // through every branch and only notify.
                            Rack =new CommonMstData();
                        }
                    }
                }
            }
        }
        #endregion
    }
    
}
