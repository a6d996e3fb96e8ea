/*
 * Holds one label line's product references, dates, text fields, rates and quantities as bindable
 * properties that raise PropertyChanged whenever they are set. Each setter stores its value and
 * then calls FirePropertyChanged, which first repairs the value before notifying. For any
 * CommonMstData property, a null is swapped for an empty object. For Product, the product's base
 * unit is looked up through MasterPropertiesHelper and written to Unit. These repairs go back
 * through the setters, so one assignment can nest further notifications, and the nested ones are
 * raised first. The date text properties are read-only views of Date and ExpiryDate.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One barcode label line: product attributes, rates and quantities.
    /// </summary>
    public class PrintBarcodesSMData : INotifyPropertyChanged
    {
        #region Declaration
        /// <summary>
        /// A shared no-op handler keeps PropertyChanged non-null until all handlers, this one
        /// included, are removed.
        /// </summary>
        private static PropertyChangedEventHandler nullHandler = new PropertyChangedEventHandler((s, e) => { });
        /// <summary>
        /// Date starts at the local time of construction, so a new instance carries its creation
        /// moment until Date is set, and every date text property reads this field.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// String fields start empty rather than null, but the setters store whatever they are
        /// given, null included, with no check or trimming.
        /// </summary>
        private string barcodeNumber = string.Empty;
        /// <summary>
        /// Master references start as empty objects rather than null, so their Id and name can be
        /// read at once.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        /// <summary>
        /// Unit's initial empty object lasts only until Product is first assigned, because that
        /// assignment writes the looked-up base unit here.
        /// </summary>
        private CommonMstData unit = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();
        private CommonMstData rack = new CommonMstData();        
         private string partNo2 = string.Empty;
        private string consignmentNo = string.Empty;
        private string styleNo = string.Empty;
        /// <summary>
        /// Expiry starts at the session's default date, not at DateTime.MinValue.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;
        /// <summary>
        /// Numeric fields start at zero, and no setter checks or bounds them, so negative or very
        /// large values are kept as given.
        /// </summary>
        private int uplug = 0;       
        private decimal prate = 0;
        private decimal salesRate = 0;
        private decimal mrp = 0;
        private decimal marginRate = 0;
        private decimal sDiscRate = 0;       
        private decimal ratioWithVAT = 0;
        private decimal ratioWithOutVAT = 0;       
        /// <summary>
        /// Qty is decimal and so keeps fractional quantities, while NoOfProducts is an int; the two
        /// are never derived from each other here.
        /// </summary>
        private decimal qty = 0;
        private int noOfProducts = 0;

        /// <summary>
        /// Both price list references are repaired on null like the other master references, and
        /// setting one never touches the other.
        /// </summary>
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData pricelistForConfiguration = new CommonMstData();
        #endregion Declaration

        #region Constructors
        /// <summary>
        /// The body is empty, so every starting value comes from the field initializers, which run
        /// before it.
        /// </summary>
        public PrintBarcodesSMData()
        {

        }
        #endregion

        #region Notify Property
        /// <summary>
        /// Because the no-op delegate stays in the invocation list, the raise at the end of
        /// FirePropertyChanged runs it along with every subscriber added with +=.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = nullHandler;

        /// <summary>
        /// This method first repairs state, then raises PropertyChanged: any master property
        /// set to null is replaced with an empty CommonMstData. The replacement re-enters here with
        /// a non-null value, so the recursion stops after one level.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            // If every handler has been removed, this whole body is skipped, repairs included, so
            // a null master value or a new Product then stays as set and Unit is not refreshed.
            if (PropertyChanged != null)
            {
                // A null or empty name skips all repairs but is still passed to handlers, which by
                // the usual binding convention read it as all properties changed.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Setting Product always resets Unit to that product's base unit. Any unit
                    // chosen earlier is overwritten, so set Product before Unit.
                    if (propertyName.Equals("Product"))
                    {                     
                        // When Product was null, the assignment below nests a full pass for
                        // "Product" that already looks up the unit, sets Unit and raises Product.
                        // Control then returns here, so the lookup, the Unit assignment and the
                        // Product notification run a second time.
                        if (Product == null)
                        {
                            // A null product is replaced first so that Product.Id can be read for
                            // the lookup.
                            Product = new CommonMstData();
                        }
                        if (Product != null)
                        {
                            // A new helper and a new lookup are made on every Product assignment,
                            // even when the same product is assigned again, since no setter
                            // compares the old and new values.
                            MasterPropertiesHelper mph = new MasterPropertiesHelper();
                            // Unit follows Product.Id as it is at assignment time; later changes
                            // to fields inside the Product object raise nothing here and do not
                            // refresh Unit.
                            MstBaseUnitData mbUnitData = mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            // Assigning Unit re-enters this method. A null base unit is therefore
                            // turned into an empty one.
                            Unit = mbUnitData.BaseUnit;
                        }
                        else
                        {
                            Unit = new CommonMstData();
                        }
                    }
                    else
                        if (propertyName.Equals("Unit"))
                        {                            
                            // A null Unit can come from a direct assignment or from a base unit
                            // lookup that yields null; either way the replacement nests one more
                            // "Unit" notification.
                            if (Unit == null)
                            {
                                Unit = new CommonMstData();
                            }
                        }
                        else if (propertyName.Equals("PricelistForConfiguration"))
                        {                          
                            // Setting PricelistForConfiguration to null raises
                            // "PricelistForConfiguration" twice: once from the nested call for the
                            // empty replacement and once when this outer call finishes.
                            if (PricelistForConfiguration == null)
                            {
                                PricelistForConfiguration = new CommonMstData();
                            }                         
                        }
                        else if (propertyName.Equals("PriceList"))
                        {                          
                            if (PriceList == null)
                            {
                                PriceList = new CommonMstData();
                            }
                           
                        }
                        else if (propertyName.Equals("Color"))
                        {                            
                            // Color through Rack follow one pattern. A null is replaced by an
                            // empty object, and the name is then raised twice, first for the
                            // replacement and then by this outer call, with handlers reading the
                            // repaired value both times.
                            if (Color == null)
                            {
                                Color = new CommonMstData();
                            }
                        }
                    else
                        if (propertyName.Equals("Size"))
                        {                            
                            // This branch checks the backing field, which holds the same value as
                            // Size.
                            if (size == null)
                            {
                                Size = new CommonMstData();
                            }
                        }
                    else
                            if (propertyName.Equals("Brand"))
                            {                              
                                if (Brand == null)
                                {
                                    Brand = new CommonMstData();
                                }
                            }
                    else
                                if (propertyName.Equals("Category"))
                                {                                   
                                    if (Category == null)
                                    {
                                        Category = new CommonMstData();
                                    }
                                }
                    else
                                    if (propertyName.Equals("SubCategory"))
                                    {                                      
                                        if (SubCategory == null)
                                        {
                                            SubCategory = new CommonMstData();
                                        }
                                    }
                    else
                                        if (propertyName.Equals("Type"))
                                        {                                            
                                            // Inside this class the simple name Type resolves to
                                            // the CommonMstData property below, not to
                                            // System.Type.
                                            if (Type == null)
                                            {
                                                Type = new CommonMstData();
                                            }
                                        }
                    else

                                            if (propertyName.Equals("SubType"))
                                            {                                            
                                                if (SubType == null)
                                                {
                                                    SubType = new CommonMstData();
                                                }
                                            }
                    else

                                                if (propertyName.Equals("Style"))
                                                {                                            
                                                    if (Style == null)
                                                    {
                                                        Style = new CommonMstData();
                                                    }
                                                }
                    else

                                                    if (propertyName.Equals("Variant"))
                                                    {                                            
                                                        if (Variant == null)
                                                        {
                                                            Variant = new CommonMstData();
                                                        }
                                                    }
                    else

                                                        if (propertyName.Equals("Rack"))
                                                        {                                            
                                                            // Rack is the last name checked; dates, strings,
                                                            // rates and quantities match no branch and are only
                                                            // raised.
                                                            if (Rack == null)
                                                            {
                                                                Rack = new CommonMstData();
                                                            }
                                                        }
                }
                // Copying the delegate to a local first means the null test and the call use the
                // same delegate, even if a handler is removed in between.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    // Each call builds new event args carrying exactly the name passed in, so
                    // these strings must match the property names for bindings to pick them up.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion

        #region Properties
		/// <summary>
		/// Renaming any property means changing the literal passed in its setter and, for master
		/// properties, the matching branch in FirePropertyChanged.
		/// </summary>
		public CommonMstData PricelistForConfiguration
        {
            get
            {
                return pricelistForConfiguration;
            }
            set
            {
                pricelistForConfiguration = value;
                FirePropertyChanged("PricelistForConfiguration");
            }
        }
		public CommonMstData PriceList
        {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }
        /// <summary>
        /// Setting Date raises only "Date"; the text properties below get no notification under
        /// their own names.
        /// </summary>
        public DateTime Date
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
        /// <summary>
        /// DateAsString and DateAsyyyyMMdd return the same year-month-day text.
        /// </summary>
        public string DateAsString
        {
            get
            {
                // In a custom format "-" is a literal, so the separators are hyphens in any
                // culture, and the fields are zero-padded: day 5 of month 3 gives "-03-05" after
                // the year.
                return date.ToString("yyyy-MM-dd");
            }
        }
        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        public string DateAsddMMyyyy
        {
            get
            {
                // For day 5 of month 3 this gives "05-03-" followed by the four-digit year.
                return date.ToString("dd-MM-yyyy");
            }
        }
        public string DateAsMMddyyyy
        {
            get
            {
                // For the same day this gives "03-05-" and the year, so for days up to 12 the
                // day-first and month-first texts can only be told apart by knowing which format
                // was used.
                return date.ToString("MM-dd-yyyy");
            }
        }
        /// <summary>
        /// The barcode text is stored exactly as given; nothing here formats it or checks it
        /// against the product.
        /// </summary>
        public string BarcodeNumber
        {
            get
            {
                return barcodeNumber;
            }
            set
            {
                barcodeNumber = value;
                FirePropertyChanged("BarcodeNumber");
            }
        }
        /// <summary>
        /// A Product assignment nests the Unit assignment, so subscribers receive "Unit" before
        /// "Product", and both handlers already see the new unit.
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
        public CommonMstData Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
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
        public CommonMstData Brand
        {
            get
            {
                return brand;
            }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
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
                FirePropertyChanged("Category");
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
                FirePropertyChanged("SubCategory");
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
                FirePropertyChanged("Type");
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
                FirePropertyChanged("SubType");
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
                FirePropertyChanged("Style");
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
                FirePropertyChanged("Variant");
            }
        }
        public CommonMstData Rack
        {
            get
            {
                return rack;
            }
            set
            {
                rack = value;
                FirePropertyChanged("Rack");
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
                FirePropertyChanged("PartNo2");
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
                FirePropertyChanged("ConsignmentNo");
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
                FirePropertyChanged("StyleNo");
            }
        }
        /// <summary>
        /// ExpiryDate is not compared with Date or with the session default; any value is stored
        /// and raised.
        /// </summary>
        public DateTime ExpiryDate
        {
            get
            {
                return expiryDate;
            }
            set
            {
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }
        /// <summary>
        /// ExpiryDateAsString and ExpiryDateAsyyyyMMdd return the same year-month-day text.
        /// </summary>
        public string ExpiryDateAsString
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }
        public string ExpiryDateAsddMMyyyy
        {
            get
            {
                // Same field layout as DateAsddMMyyyy, applied to the expiry date.
                return expiryDate.ToString("dd-MM-yyyy");
            }
        }
        public string ExpiryDateAsMMddyyyy
        {
            get
            {
                return expiryDate.ToString("MM-dd-yyyy");
            }
        }
        public string ExpiryDateAsyyyyMMdd
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Stored and raised under the same upper-case name as the property.
        /// </summary>
        public int UPLUG
        {
            get
            {
                return uplug;
            }
            set
            {
                uplug = value;
                FirePropertyChanged("UPLUG");
            }
        }       
        /// <summary>
        /// PRate, SalesRate, MRP, MarginRate and SDiscRate are kept independently; setting one
        /// never recalculates another.
        /// </summary>
        public decimal PRate
        {
            get
            {
                return prate;
            }
            set
            {
                prate = value;
                FirePropertyChanged("PRate");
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
                FirePropertyChanged("SalesRate");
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
                FirePropertyChanged("MRP");
            }
        }
        public decimal MarginRate
        {
            get
            {
                return marginRate;
            }
            set
            {
                marginRate = value;
                FirePropertyChanged("MarginRate");
            }
        }
        public decimal SDiscRate
        {
            get
            {
                return sDiscRate;
            }
            set
            {
                sDiscRate = value;
                FirePropertyChanged("SDiscRate");
            }
        }      
        /// <summary>
        /// RatioWithVAT and RatioWithOutVAT are not linked, so setting one leaves the other at its
        /// previous value.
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
                FirePropertyChanged("RatioWithVAT");
            }
        }
        public decimal RatioWithOutVAT
        {
            get
            {
                return ratioWithOutVAT;
            }
            set
            {
                ratioWithOutVAT = value;
                FirePropertyChanged("RatioWithOutVAT");
            }
        }
        /// <summary>
        /// Setting Qty changes only Qty; NoOfProducts and the rates stay as they were.
        /// </summary>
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
        /// <summary>
        /// Stored as an int with no lower bound, so zero or negative counts are kept as given.
        /// </summary>
        public int NoOfProducts
        {
            get
            {
                return noOfProducts;
            }
            set
            {
                noOfProducts = value;
                FirePropertyChanged("NoOfProducts");
            }
        }
        #endregion Properties
    }
}
