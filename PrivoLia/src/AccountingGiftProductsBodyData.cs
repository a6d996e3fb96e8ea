/*
 * Holds one editable row of gift or free-product data for binding. Each notifying property keeps
 * its value in a private field and reports its own name to FirePropertyChanged, which raises
 * PropertyChanged. While a handler is subscribed, FirePropertyChanged also replaces a null
 * assigned to any CommonMstData property except Rack and Currency with a fresh CommonMstData.
 * Doing so re-enters the setter and sends a second notification. Setting HProduct with a positive
 * Id also loads that item's attributes and copies their brand and category ids into
 * HProductBrandId and HProductCategoryId.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged so a bound view refreshes when a property changes;
    /// HProductBrandId and HProductCategoryId are the only public properties whose setters raise
    /// nothing.
    /// </summary>
    public class AccountingGiftProductsBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Like every notifying property here, the setter assigns unconditionally and fires even
        /// when the new value equals the old one, so re-assigning the same value still notifies
        /// listeners.
        /// </summary>
        public CommonMstData ProductBrand
        {
            get
            {
                return productBrand;
            }
            set
            {
                productBrand = value;
                // A null passed here is swapped for a new CommonMstData inside
                // FirePropertyChanged, but only while some handler is subscribed to
                // PropertyChanged.
                this.FirePropertyChanged("ProductBrand");
            }
        }

        public CommonMstData ProductCategory
        {
            get
            {
                return productCategory;
            }
            set
            {
                productCategory = value;
                this.FirePropertyChanged("ProductCategory");
            }
        }

        public decimal GivenFreeQty
        {
            get
            {
                return givenFreeQty;
            }
            set
            {
                givenFreeQty = value;
                this.FirePropertyChanged("GivenFreeQty");
            }
        }

        /// <summary>
        /// Setting this may also load the product's brand and category ids through
        /// MasterPropertiesHelper. That call runs synchronously inside the setter on every
        /// assignment with a positive Id.
        /// </summary>
        public CommonMstData HProduct
        {
            get
            {
                return hProduct;
            }
            set
            {
                hProduct = value;
                this.FirePropertyChanged("HProduct");
            }
        }

        public decimal EligFreeQty
        {
            get
            {
                return eligFreeQty;
            }
            set
            {
                eligFreeQty = value;
                this.FirePropertyChanged("EligFreeQty");
            }
        }

        public string StyleNo
        {
            get
            {
                return styleNo;
            }
            set
            {
                styleNo = value;
                this.FirePropertyChanged("StyleNo");
            }
        }

        public int UPLUG
        {
            get
            {
                return uPLUG;
            }
            set
            {
                uPLUG = value;
                this.FirePropertyChanged("UPLUG");
            }
        }

        /// <summary>
        /// Unlike most CommonMstData properties here, a null assigned to Rack stays null, because
        /// FirePropertyChanged has no branch for this name.
        /// </summary>
        public CommonMstData Rack
        {
            get
            {
                return rack;
            }
            set
            {
                rack = value;
                this.FirePropertyChanged("Rack");
            }
        }

        public CommonMstData Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
                this.FirePropertyChanged("Type");
            }
        }

        public CommonMstData SubType
        {
            get
            {
                return subType;
            }
            set
            {
                subType = value;
                this.FirePropertyChanged("SubType");
            }
        }

        public CommonMstData Style
        {
            get
            {
                return style;
            }
            set
            {
                style = value;
                this.FirePropertyChanged("Style");
            }
        }

        public CommonMstData Variant
        {
            get
            {
                return variant;
            }
            set
            {
                variant = value;
                this.FirePropertyChanged("Variant");
            }
        }

        /// <summary>
        /// The decimal amounts in this class default to 0 and accept any value, including
        /// negatives; no setter checks a range or rounds.
        /// </summary>
        public decimal SaleDiscPercentage
        {
            get
            {
                return saleDiscPercentage;
            }
            set
            {
                saleDiscPercentage = value;
                this.FirePropertyChanged("SaleDiscPercentage");
            }
        }

        public decimal MarginPercentage
        {
            get
            {
                return marginPercentage;
            }
            set
            {
                marginPercentage = value;
                this.FirePropertyChanged("MarginPercentage");
            }
        }

        /// <summary>
        /// Stored independently of RatioWithoutVAT; setting one does not recompute the other.
        /// </summary>
        public decimal RatioWithVAT
        {
            get
            {
                return ratioWithVAT;
            }
            set
            {
                ratioWithVAT = value;
                this.FirePropertyChanged("RatioWithVAT");
            }
        }

        public decimal RatioWithoutVAT
        {
            get
            {
                return ratioWithoutVAT;
            }
            set
            {
                ratioWithoutVAT = value;
                this.FirePropertyChanged("RatioWithoutVAT");
            }
        }

        public string ConsignmentNo
        {
            get
            {
                return consignmentNo;
            }
            set
            {
                consignmentNo = value;
                this.FirePropertyChanged("ConsignmentNo");
            }
        }

        public string PartNo2
        {
            get
            {
                return partNo2;
            }
            set
            {
                partNo2 = value;
                this.FirePropertyChanged("PartNo2");
            }
        }

        public decimal AvailableQty
        {
            get
            {
                return availableQty;
            }
            set
            {
                availableQty = value;
                this.FirePropertyChanged("AvailableQty");
            }
        }

        /// <summary>
        /// Not linked to Currency; changing Currency leaves this value as it was.
        /// </summary>
        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            set
            {
                exchangeRate = value;
                this.FirePropertyChanged("ExchangeRate");
            }
        }

        /// <summary>
        /// As with Rack, a null assigned here is kept, since FirePropertyChanged has no replacement
        /// branch for Currency.
        /// </summary>
        public CommonMstData Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
                this.FirePropertyChanged("Currency");
            }
        }

        public decimal PRate
        {
            get
            {
                return pRate;
            }
            set
            {
                pRate = value;
                this.FirePropertyChanged("PRate");
            }
        }

        public decimal SalesRate
        {
            get
            {
                return salesRate;
            }
            set
            {
                salesRate = value;
                this.FirePropertyChanged("SalesRate");
            }
        }

        public decimal MRP
        {
            get
            {
                return mrp;
            }
            set
            {
                mrp = value;
                this.FirePropertyChanged("MRP");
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
                this.FirePropertyChanged("Color");
            }
        }

        public CommonMstData Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
                this.FirePropertyChanged("Size");
            }
        }

        /// <summary>
        /// Stored as text, so setting it does no date parsing or validation.
        /// </summary>
        public string ExpiryDate
        {
            get
            {
                return expiryDate;
            }
            set
            {
                expiryDate = value;
                this.FirePropertyChanged("ExpiryDate");
            }
        }

        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
                this.FirePropertyChanged("Rate");
            }
        }

        /// <summary>
        /// Held as an int rather than a bool; nothing in this class limits which values it may
        /// take.
        /// </summary>
        public int Select
        {
            get
            {
                return select;
            }
            set
            {
                this.select = value;
                this.FirePropertyChanged("Select");
            }
        }

        public decimal ApplicableQty
        {
            get
            {
                return applicableQty;
            }
            set
            {
                applicableQty = value;
                this.FirePropertyChanged("ApplicableQty");
            }
        }

        public string BarcodeNumber
        {
            get
            {
                return barcodeNumber;
            }
            set
            {
                barcodeNumber = value;
                this.FirePropertyChanged("BarcodeNumber");
            }
        }

        /// <summary>
        /// Apply, ValueBased and QtyBased are plain ints defaulting to 0; nothing in this class
        /// ties them together or restricts their range.
        /// </summary>
        public int Apply
        {
            get
            {
                return apply;
            }
            set
            {
                apply = value;
                this.FirePropertyChanged("Apply");
            }
        }

        public int ValueBased
        {
            get
            {
                return valueBased;
            }
            set
            {
                valueBased = value;
                this.FirePropertyChanged("ValueBased");
            }
        }

        public int QtyBased
        {
            get
            {
                return qtyBased;
            }
            set
            {
                qtyBased = value;
                this.FirePropertyChanged("QtyBased");
            }
        }


        public decimal ApplicableValue
        {
            get
            {
                return applicableValue;
            }
            set
            {
                applicableValue = value;
                this.FirePropertyChanged("ApplicableValue");
            }
        }

        public decimal DiscRate
        {
            get
            {
                return discRate;
            }
            set
            {
                discRate = value;
                this.FirePropertyChanged("DiscRate");
            }
        }

        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                this.FirePropertyChanged("Disc");
            }
        }

        /// <summary>
        /// Separate from BarcodeNumber; the two strings are stored and notified independently.
        /// </summary>
        public string Barcode
        {
            get
            {
                return barcode;
            }
            set
            {
                barcode = value;
                this.FirePropertyChanged("Barcode");
            }
        }

        public CommonMstData SubCategory
        {
            get
            {
                return subCategory;
            }
            set
            {
                subCategory = value;
                this.FirePropertyChanged("SubCategory");
            }
        }

        public CommonMstData Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
                this.FirePropertyChanged("Category");
            }
        }

        public CommonMstData Brand
        {
            get
            {
                return brand;
            }
            set
            {
                brand = value;
                this.FirePropertyChanged("Brand");
            }
        }

        public CommonMstData Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
                this.FirePropertyChanged("Unit");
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
                this.FirePropertyChanged("Qty");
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
                this.FirePropertyChanged("Product");
            }
        }

        public CommonMstData FreeProduct
        {
            get
            {
                return freeProduct;
            }
            set
            {
                freeProduct = value;
                this.FirePropertyChanged("FreeProduct");
            }
        }

        /// <summary>
        /// Independent of Qty, EligFreeQty, GivenFreeQty and ApplicableQty; no setter here derives
        /// one quantity from another.
        /// </summary>
        public decimal FreeQty
        {
            get
            {
                return freeQty;
            }
            set
            {
                freeQty = value;
                this.FirePropertyChanged("FreeQty");
            }
        }
        /// <summary>
        /// Not a notifying property. It is written by the HProduct branch of FirePropertyChanged or
        /// by callers and raises no PropertyChanged, so a binding to it will not refresh on its
        /// own.
        /// </summary>
        public long HProductBrandId
        {
            get { return hProductBrandId; }
            set { hProductBrandId = value; }
        }

        public long HProductCategoryId
        {
            get { return hProductCategoryId; }
            set { hProductCategoryId = value; }
        }

        /// <summary>
        /// Each CommonMstData field starts as its own new instance and each string field as a
        /// non-null value. A fresh row can therefore be read without null checks until a caller
        /// assigns null.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private decimal qty = 0;
        private CommonMstData unit = new CommonMstData();
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private string barcode = string.Empty;
        private decimal applicableValue = 0;
        private decimal disc = 0;
        private decimal discRate = 0;
        private int valueBased = 0;
        private int apply = 0;
        private string barcodeNumber = string.Empty;
        private decimal applicableQty = 0;
        private int select = 0;
        private decimal rate = 0;
        private int qtyBased = 0;
        private CommonMstData subCategory = new CommonMstData();
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        private CommonMstData currency = new CommonMstData();
        private decimal pRate = 0;
        private decimal salesRate = 0;
        private decimal mrp = 0;
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        /// <summary>
        /// The only string field with a non-empty default; until ExpiryDate is assigned, readers
        /// get this fixed text.
        /// </summary>
        private string expiryDate = "01-01-1800";
        private decimal exchangeRate = 0;
        private decimal availableQty = 0;
        private decimal ratioWithVAT = 0;
        private decimal ratioWithoutVAT = 0;
        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();
        private decimal marginPercentage = 0;
        private decimal saleDiscPercentage = 0;
        private CommonMstData freeProduct = new CommonMstData();
        private decimal freeQty = 0;
        private CommonMstData rack = new CommonMstData();
        private int uPLUG = 0;
        private string styleNo = string.Empty;
        private decimal eligFreeQty = 0;
        private CommonMstData hProduct = new CommonMstData();
        private decimal givenFreeQty = 0;
        private CommonMstData productBrand = new CommonMstData();
        private CommonMstData productCategory = new CommonMstData();
        private CommonMstData freeProductBrand = new CommonMstData();
        private CommonMstData freeProductCategory = new CommonMstData();
        /// <summary>
        /// Both ids start at 0 and change only through their setters, which the HProduct lookup
        /// also calls.
        /// </summary>
        private long hProductBrandId = 0;
        private long hProductCategoryId = 0;

        /// <summary>
        /// Empty: every default comes from the field initializers, which run before this body.
        /// </summary>
        public AccountingGiftProductsBodyData()
        { 
        }



        /// <summary>
        /// Null until a handler subscribes. FirePropertyChanged tests this before doing anything,
        /// including its null replacement and the HProduct lookup.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Notifies first and repairs state afterwards: the event carries the value just stored,
        /// and only then are nulls replaced or HProduct attributes loaded. A replacement assigns
        /// through the public setter, which calls back into this method. For example, setting Brand
        /// = null raises "Brand" with null, then "Brand" again with the new object. The recursion
        /// stops there because the new object is not null.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            // With no subscriber the whole method is skipped, so nulls assigned before any binding
            // exists are kept and the HProduct lookup does not run.
            if (this.PropertyChanged != null)
            {
                // A null or empty name raises nothing. The guard also keeps the
                // propertyName.Equals calls below from running on null.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // string.Equals compares ordinally and case-sensitively, so each name must
                    // match exactly the literal its setter passes.
                    if (propertyName.Equals("Product"))
                    {
                        if (this.Product == null)
                        {
                            // Assigning through the property rather than the field re-enters this
                            // method and raises a second "Product" notification carrying the new
                            // object.
                            this.Product = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Brand"))
                    {
                        if (this.Brand == null)
                        {
                            this.Brand = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Category"))
                    {
                        if (this.Category == null)
                        {
                            this.Category = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        if (this.Unit == null)
                        {
                            this.Unit = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SubCategory"))
                    {
                        if (this.SubCategory == null)
                        {
                            this.SubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        if (this.Color == null)
                        {
                            this.Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (this.Size == null)
                        {
                            this.Size = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Type"))
                    {
                        if (this.Type == null)
                        {
                            this.Type = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SubType"))
                    {
                        if (this.SubType == null)
                        {
                            this.SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Style"))
                    {
                        if (this.Style == null)
                        {
                            this.Style = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Variant"))
                    {
                        if (this.Variant == null)
                        {
                            this.Variant = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("FreeProduct"))
                    {
                        if (this.FreeProduct == null)
                        {
                            this.FreeProduct = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ProductBrand"))
                    {
                        if (this.ProductBrand == null)
                        {
                            this.ProductBrand = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ProductCategory"))
                    {
                        if (this.ProductCategory == null)
                        {
                            this.ProductCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("HProduct"))
                    {
                        // A null HProduct is first turned into an empty object. That assignment
                        // re-enters this method for the new value before the Id check below
                        // continues.
                        if (HProduct == null)
                        {
                            HProduct = new CommonMstData();
                        }

                        // An Id of 0 or below skips the lookup, so HProductBrandId and
                        // HProductCategoryId keep whatever values they held before.
                        if (this.HProduct != null && this.HProduct.Id > 0)
                        {
                            // A new MasterPropertiesHelper is created for each qualifying
                            // assignment, and the returned attributes are read at once for their
                            // brand and category ids.
                            ItemAttributesData iad = new MasterPropertiesHelper().GetMstAttributesDataByGivenId(this.HProduct.Id);
                            // Only the ids are copied, into the two properties that raise no
                            // notification. For example, attributes with brand Id 12 and category
                            // Id 5 leave HProductBrandId = 12 and HProductCategoryId = 5.
                            this.HProductBrandId = iad.Brand.Id;
                            this.HProductCategoryId = iad.Category.Id;
                        }

                    }
                }

            }
        }
    }
}
