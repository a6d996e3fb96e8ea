/*
 * Holds one flat record of values (branch, location, price list, month and year references,
 * product descriptors, quantities, rates and amounts), each kept in a private backing member and
 * exposed through a public property. Most setters store the value and then call
 * FirePropertyChanged, which raises the INotifyPropertyChanged event so bound views can refresh. A
 * number of setters only store the value and raise nothing. For Branch, Location, PriceList,
 * Month, Year and HBranch, FirePropertyChanged also replaces a null just assigned with a new empty
 * instance, but only while a handler is subscribed. No getter derives its result from other
 * members except AsAtDateAsyyyyMMdd, which formats AsAtDate.
 */
using TalleTor.Constants;
using System;

namespace PrivoLia
{
    /// <summary>
    /// Plain data holder with change notification: apart from the null replacement inside
    /// FirePropertyChanged and the date formatting, nothing here validates, converts or relates one
    /// value to another.
    /// </summary>
    public class StockValuationReportData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Captured from the local clock when the object is constructed and includes the time of
        /// day; AsAtDateAsyyyyMMdd drops the time part when formatting.
        /// </summary>
        private DateTime asAtDate = DateTime.Now;
        /// <summary>
        /// Reference members start as fresh empty instances, so code reading Branch or Location on
        /// a new object gets an object rather than null; each instance gets its own objects.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData location = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData hBranch = new CommonMstData();
        /// <summary>
        /// These backing stores are private auto-properties rather than fields, but they are only
        /// read and written by the public wrappers below, so they behave like fields.
        /// </summary>
        private string costCentre { get; set; } = string.Empty;
        private decimal purchaseValue { get; set; } = decimal.Zero;
        private decimal mRP { get; set; } = decimal.Zero;
        private decimal saleRate { get; set; } = decimal.Zero;

        /// <summary>
        /// EAN and PLU are stored as separate strings, and Barcode further down is a third,
        /// separate string; setting one never changes the others.
        /// </summary>
        private string eAN { get; set; } = string.Empty;
        private string pLU { get; set; } = string.Empty;
        /// <summary>
        /// Stored as a plain int with default 0; nothing in this class interprets its value.
        /// </summary>
        private int barcodeWise { get; set; } = 0;
        private string baseUnit { get; set; } = string.Empty;
        private CommonMstData month = new CommonMstData();
        private CommonMstData year = new CommonMstData();
        /// <summary>
        /// Kept as text and never parsed; it is independent of AsAtDate, and changing one does not
        /// touch the other.
        /// </summary>
        private string date = string.Empty;
        private string voucherNo = string.Empty;
        private string product = string.Empty;
        private string storageBin = string.Empty;
        private string productGroup = string.Empty;
        private string code = string.Empty;
        private string description = string.Empty;
        private decimal balance = decimal.Zero;
        private decimal unitCost = decimal.Zero;
        /// <summary>
        /// Backing field named value; the Value property below must qualify it with this. inside
        /// its setter.
        /// </summary>
        private decimal value = decimal.Zero;
        private decimal rate = decimal.Zero;
        private decimal nlc = decimal.Zero;
        private string supplier = string.Empty;
        private string brand = string.Empty;
        private string category = string.Empty;
        private string subCategory = string.Empty;
        private string type = string.Empty;
        private string subType = string.Empty;
        private string style = string.Empty;
        private string variant = string.Empty;
        /// <summary>
        /// The InCC amounts are stored as given; nothing here multiplies by exchangeRate or
        /// otherwise keeps them in step with unitCost, value or price.
        /// </summary>
        private decimal unitCostInCC = decimal.Zero;
        private decimal valueInCC = decimal.Zero;
        private decimal exchangeRate = decimal.Zero;
        /// <summary>
        /// Formula strings are stored verbatim and never evaluated in this class.
        /// </summary>
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;

        private string currency = string.Empty;

        /// <summary>
        /// Quantities default to zero, and no relation between qty, inputQty, reducedQty and the
        /// two balance quantities is enforced; setting one leaves the rest unchanged.
        /// </summary>
        private decimal qty = decimal.Zero;
        private decimal inputQty = decimal.Zero;
        private decimal reducedQty = decimal.Zero;
        private decimal inputBalQty = decimal.Zero;
        private decimal outputBalQty = decimal.Zero;
        private decimal price = decimal.Zero;
        private decimal priceInCC = decimal.Zero;
        private decimal unitMRP = decimal.Zero;


        /// <summary>
        /// Plain text kept apart from the Branch and Location objects; assigning either form does
        /// not update the other.
        /// </summary>
        private string bBranch = string.Empty;
        private string bLocation = string.Empty;
        private string userName = string.Empty;

        private string barcode = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private string color = string.Empty;
        private string size = string.Empty;
        private string barcodeType = string.Empty;
        private string rack = string.Empty;
        private string styleNo = string.Empty;
        /// <summary>
        /// salesRate is a separate member from saleRate above; SalesRate and SaleRate each raise
        /// their own notification and never share a value.
        /// </summary>
        private decimal salesRate = 0.0M;
        private decimal saleValue = 0.0M;
        private string productHSN = string.Empty;
        private string productAlias = string.Empty;
        private string time = string.Empty;
        /// <summary>
        /// Excess and shortage quantities and amounts are all stored independently; the amounts are
        /// not computed from the quantities and any rate.
        /// </summary>
        private decimal excess = 0.0M;
        private decimal shortages = 0.0M;
        private decimal excessamount = 0.0M;
        private decimal shortagesamount = 0.0M;

        /// <summary>
        /// Auto-property with no backing field and no change notification.
        /// </summary>
        public int RNo { get; set; }


        /// <summary>
        /// Does nothing; every default comes from the member initializers above.
        /// </summary>
        public StockValuationReportData()
        {

        }

        /// <summary>
        /// Stores only and raises no notification, so a bound view shows a new BaseUnit only when
        /// it reads the property again.
        /// </summary>
        public string BaseUnit
        {
            get
            {
                return baseUnit;
            }
            set
            {
                baseUnit = value;
            }
        }

        /// <summary>
        /// Typical notifying setter: the value is stored first, so handlers reading BarcodeWise
        /// during the event already see the new value.
        /// </summary>
        public int BarcodeWise
        {
            get
            {
                return barcodeWise;
            }
            set
            {
                barcodeWise = value;
                FirePropertyChanged("BarcodeWise");
            }
        }

        public string PLU
        {
            get
            {
                return pLU;
            }
            set
            {
                pLU = value;
                FirePropertyChanged("PLU");
            }
        }

        public string EAN
        {
            get
            {
                return eAN;
            }
            set
            {
                eAN = value;
                FirePropertyChanged("EAN");
            }
        }

        public decimal SaleRate
        {
            get
            {
                return saleRate;
            }
            set
            {
                saleRate = value;
                FirePropertyChanged("SaleRate");
            }
        }

        public decimal MRP
        {
            get
            {
                return mRP;
            }
            set
            {
                mRP = value;
                FirePropertyChanged("MRP");
            }
        }

        /// <summary>
        /// Passes an empty name, which FirePropertyChanged filters out, so setting PurchaseValue
        /// raises no event even when handlers are subscribed.
        /// </summary>
        public decimal PurchaseValue
        {
            get
            {
                return purchaseValue;
            }
            set
            {
                purchaseValue = value;
                FirePropertyChanged("");
            }
        }

        /// <summary>
        /// Stores only; no notification.
        /// </summary>
        public string CostCentre
        {
            get
            {
                return costCentre;
            }
            set
            {
                costCentre = value;
            }
        }

        /// <summary>
        /// Assigning null here is replaced by a new CommonMstData only when PropertyChanged has a
        /// subscriber; with none, HBranch stays null.
        /// </summary>
        public CommonMstData HBranch
        {
            get
            {
                return hBranch;
            }
            set
            {
                hBranch = value;
                FirePropertyChanged("HBranch");
            }
        }

        /// <summary>
        /// Same null handling as HBranch: with a subscriber, a null Month is swapped for a new
        /// CommonMstData after the first event.
        /// </summary>
        public CommonMstData Month
        {
            get
            {
                return month;
            }
            set
            {
                month = value;
                FirePropertyChanged("Month");
            }
        }

        /// <summary>
        /// Same null handling as Month, keyed on the name "Year".
        /// </summary>
        public CommonMstData Year
        {
            get
            {
                return year;
            }
            set
            {
                year = value;
                FirePropertyChanged("Year");
            }
        }




        /// <summary>
        /// ProductAlias through ProductBrand only store their values and raise no notification,
        /// unlike the similarly named Brand, Category, Type, Style and Variant properties further
        /// down, which do notify.
        /// </summary>
        public string ProductAlias
        {
            get
            {
                return productAlias;
            }
            set
            {
                productAlias = value;
            }
        }

        public string ProductHSN
        {
            get
            {
                return productHSN;
            }
            set
            {
                productHSN = value;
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
            }
        }

        public string Rack
        {
            get
            {
                return rack;
            }
            set
            {
                rack = value;
            }
        }

        public string BarcodeType
        {
            get
            {
                return barcodeType;
            }
            set
            {
                barcodeType = value;
            }
        }

        public string Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }

        public string Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        public string ProductVariant
        {
            get
            {
                return productVariant;
            }
            set
            {
                productVariant = value;
            }
        }

        public string ProductStyle
        {
            get
            {
                return productStyle;
            }
            set
            {
                productStyle = value;
            }
        }

        public string ProductType
        {
            get
            {
                return productType;
            }
            set
            {
                productType = value;
            }
        }

        public string ProductSubType
        {
            get
            {
                return productSubType;
            }
            set
            {
                productSubType = value;
            }
        }

        public string ProductSubCategory
        {
            get
            {
                return productSubCategory;
            }
            set
            {
                productSubCategory = value;
            }
        }

        public string ProductCategory
        {
            get
            {
                return productCategory;
            }
            set
            {
                productCategory = value;
            }
        }

        public string ProductBrand
        {
            get
            {
                return productBrand;
            }
            set
            {
                productBrand = value;
            }
        }
        /// <summary>
        /// UserName, Time, BBranch and BLocation only store their values and raise no notification.
        /// </summary>
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        public string Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }

        public string BBranch
        {
            get
            {
                return bBranch;
            }
            set
            {
                bBranch = value;
            }
        }

        public string BLocation
        {
            get
            {
                return bLocation;
            }
            set
            {
                bLocation = value;
            }
        }

        /// <summary>
        /// Stored separately from MRP; setting one does not change the other.
        /// </summary>
        public decimal UnitMRP
        {
            get
            {
                return unitMRP;
            }
            set
            {
                unitMRP = value;
                FirePropertyChanged("UnitMRP");
            }
        }

        /// <summary>
        /// Stored as given; not derived from Price and ExchangeRate.
        /// </summary>
        public decimal PriceInCC
        {
            get
            {
                return priceInCC;
            }
            set
            {
                priceInCC = value;
                FirePropertyChanged("PriceInCC");
            }
        }

        public decimal Price
        {
            get
            {
                return price;
            }
            set
            {
                price = value;
                FirePropertyChanged("Price");
            }
        }

        /// <summary>
        /// ReducedQty, InputBalQty and OutputBalQty each notify under their own name only, so
        /// handlers listening for Qty or InputQty are not told when these change.
        /// </summary>
        public decimal ReducedQty
        {
            get
            {
                return reducedQty;
            }
            set
            {
                reducedQty = value;
                FirePropertyChanged("ReducedQty");
            }
        }

        public decimal InputBalQty
        {
            get
            {
                return inputBalQty;
            }
            set
            {
                inputBalQty = value;
                FirePropertyChanged("InputBalQty");
            }
        }

        public decimal OutputBalQty
        {
            get
            {
                return outputBalQty;
            }
            set
            {
                outputBalQty = value;
                FirePropertyChanged("OutputBalQty");
            }
        }


        /// <summary>
        /// Stores only; it does not affect ExchangeRate or any InCC amount.
        /// </summary>
        public string Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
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
                FirePropertyChanged("Qty");
            }
        }

        public decimal InputQty
        {
            get
            {
                return inputQty;
            }
            set
            {
                inputQty = value;
                FirePropertyChanged("InputQty");
            }
        }

        /// <summary>
        /// With a subscriber, a null PriceList is replaced by a new CommonMstData after the event
        /// fires.
        /// </summary>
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
        /// Date and VoucherNo only store their text; neither raises a notification.
        /// </summary>
        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }

        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
            }
        }

        /// <summary>
        /// Formula1 to Formula5 each notify under their own name; their contents are not evaluated
        /// here.
        /// </summary>
        public string Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
                FirePropertyChanged("Formula1");
            }
        }

        public string Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
                FirePropertyChanged("Formula2");
            }
        }

        public string Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
                FirePropertyChanged("Formula3");
            }
        }

        public string Formula4
        {
            get
            {
                return formula4;
            }
            set
            {
                formula4 = value;
                FirePropertyChanged("Formula4");
            }
        }

        public string Formula5
        {
            get
            {
                return formula5;
            }
            set
            {
                formula5 = value;
                FirePropertyChanged("Formula5");
            }
        }

        /// <summary>
        /// Raising ExchangeRate does not recompute or notify ValueInCC, UnitCostInCC or PriceInCC.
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
                FirePropertyChanged("ExchangeRate");
            }
        }

        public decimal ValueInCC
        {
            get
            {
                return valueInCC;
            }
            set
            {
                valueInCC = value;
                FirePropertyChanged("ValueInCC");
            }
        }

        public decimal UnitCostInCC
        {
            get
            {
                return unitCostInCC;
            }
            set
            {
                unitCostInCC = value;
                FirePropertyChanged("UnitCostInCC");
            }
        }



        /// <summary>
        /// Description, StorageBin, ProductGroup and Code are plain notifying string properties
        /// with no trimming or validation.
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }

        public string StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }

        public string ProductGroup
        {
            get
            {
                return productGroup;
            }
            set
            {
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }

        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }

        /// <summary>
        /// Notifies only "AsAtDate"; handlers bound to AsAtDateAsyyyyMMdd get no separate event and
        /// must re-read it on this one.
        /// </summary>
        public DateTime AsAtDate
        {
            get
            {
                return asAtDate;
            }
            set
            {
                asAtDate = value;
                FirePropertyChanged("AsAtDate");
            }
        }

        /// <summary>
        /// Read-only and recomputed on every get; for day 5 of month 3 it yields the four-digit
        /// year followed by "-03-05".
        /// </summary>
        public string AsAtDateAsyyyyMMdd
        {
            get
            {
                // In this custom format MM is the two-digit month and dd the two-digit day, and
                // the time of day is dropped.
                return AsAtDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// The only PartyMstData member; with a subscriber, assigning null yields a new empty
        /// PartyMstData.
        /// </summary>
        public PartyMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        /// <summary>
        /// With a subscriber, a null Location is replaced by a new CommonMstData.
        /// </summary>
        public CommonMstData Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }

        public string Product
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

        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        public decimal UnitCost
        {
            get
            {
                return unitCost;
            }
            set
            {
                unitCost = value;
                FirePropertyChanged("UnitCost");
            }
        }

        /// <summary>
        /// Total value stored as set; not computed from Balance and UnitCost.
        /// </summary>
        public decimal Value
        {
            get
            {
                // In a getter there is no implicit value parameter, so this name resolves to the
                // backing field.
                return value;
            }
            set
            {
                // The this. prefix is required because the setter's implicit parameter is also
                // named value; without it the parameter would be assigned to itself and the field
                // would never change.
                this.value = value;
                FirePropertyChanged("Value");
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
                FirePropertyChanged("Rate");
            }
        }

        /// <summary>
        /// Stores only; no notification.
        /// </summary>
        public decimal NLC
        {
            get
            {
                return nlc;
            }
            set
            {
                nlc = value;
            }
        }

        public string Supplier
        {
            get
            {
                return supplier;
            }
            set
            {
                supplier = value;
                FirePropertyChanged("Supplier");
            }
        }

        /// <summary>
        /// Brand, Category, SubCategory, Type, SubType, Style and Variant each notify under their
        /// own name and are independent of the Product-prefixed strings above.
        /// </summary>
        public string Brand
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

        public string Category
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

        public string SubCategory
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
        public string Type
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
        public string SubType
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
        public string Style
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

        public string Variant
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

        /// <summary>
        /// Stores only and raises no notification; independent of EAN and PLU.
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
            }
        }

        /// <summary>
        /// Independent of SaleRate and SaleValue; no value is carried between them.
        /// </summary>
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

        public decimal SaleValue
        {
            get
            {
                return saleValue;
            }
            set
            {
                saleValue = value;
                FirePropertyChanged("SaleValue");
            }
        }
        /// <summary>
        /// Excess and Shortages are quantities kept apart from ExcessAmount and ShortagesAmount;
        /// nothing here derives one from the other.
        /// </summary>
        public decimal Excess
        {
            get
            {
                return excess;
            }
            set
            {
                excess = value;
                FirePropertyChanged("Excess");
            }
        }
        public decimal Shortages
        {
            get
            {
                return shortages;
            }
            set
            {
                shortages = value;
                FirePropertyChanged("Shortages");
            }
        }
        /// <summary>
        /// ExcessAmount and ShortagesAmount notify under names in PascalCase even though their
        /// backing fields are all lower case.
        /// </summary>
        public decimal ExcessAmount
        {
            get
            {
                return excessamount;
            }
            set
            {
                excessamount = value;
                FirePropertyChanged("ExcessAmount");
            }
        }

        public decimal ShortagesAmount
        {
            get
            {
                return shortagesamount;
            }
            set
            {
                shortagesamount = value;
                FirePropertyChanged("ShortagesAmount");
            }
        }

        /// <summary>
        /// Field-like event; FirePropertyChanged is the only code here that raises it.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for a non-empty name and then, for the six master-data
        /// properties, turns a null value back into an empty instance. Every notifying setter
        /// funnels through here after storing its value.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // Guards against raising with no subscribers; as a result, the null-replacement steps
            // below also run only when a handler is attached.
            if (PropertyChanged != null)
            {
                // Null or empty names are skipped entirely, which is why the PurchaseValue setter
                // produces no event.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the null check, so a handler can observe a null
                    // Branch, Location, PriceList, Month, Year or HBranch before it is replaced.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    // Trace for Branch = null with a subscriber: the setter stores null and calls
                    // this method; the event fires; Branch is null, so Branch = new PartyMstData()
                    // runs the setter again, which fires a second "Branch" event; this time Branch
                    // is non-null and the recursion stops. Handlers therefore receive two events.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                            Branch = new PartyMstData();
                    }
                    else if (propertyName == "Location")
                    {
                        // Same two-event pattern as Branch, installing a new CommonMstData for
                        // Location.
                        if (Location == null)
                            Location = new CommonMstData();
                    }
                    else if (propertyName == "PriceList")
                    {
                        // Same pattern for PriceList.
                        if (PriceList == null)
                            PriceList = new CommonMstData();
                    }
                    else if (propertyName == "Month")
                    {
                        // Same pattern for Month.
                        if (Month == null)
                            Month = new CommonMstData();
                    }
                    else if (propertyName == "Year")
                    {
                        // Same pattern for Year.
                        if (Year == null)
                            Year = new CommonMstData();
                    }
                    else if (propertyName == "HBranch")
                    {
                        // Same pattern for HBranch; any other property name falls through with
                        // just the single event.
                        if (HBranch == null)
                            HBranch = new CommonMstData();
                    }                    
                }
            }
        }
    }





}
