/*
 * Holds one flat, bindable data record whose fields cover voucher header values, product hierarchy
 * codes and descriptions, master-data objects, quantities, rates, tax amounts, margins and
 * per-branch quantities. Every value lives in the instance's own fields, seeded by field
 * initializers. Most setters store the value and then call FirePropertyChanged with the property's
 * own name, so a bound view is told of the change; a group of setters only store the value and
 * raise nothing. FirePropertyChanged raises the standard event and then, for the reference-typed
 * master-data properties, swaps a null value for a fresh instance through the setter, which raises
 * a second notification. Three get-only properties format BDate, FromDate and ToDate as text each
 * time they are read; callers need no particular call order.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// There is no explicit constructor, so all setup happens in the field initializers, which run
    /// for every new instance. Each instance therefore gets its own CommonMstData and PartyMstData
    /// objects, and no two records share them. Every property has a public setter except
    /// DateAsString, FromDateAsyyyyMMdd and ToDateAsyyyyMMdd, which are computed on each read.
    /// </summary>
    public class DynamicRetailPurchaseVouchersReportData : INotifyPropertyChanged
    {
        #region Members

        /// <summary>
        /// DateTime.Now is read when the instance is built, so the default keeps the local time of
        /// day, not midnight. Each DateTime initializer reads the clock on its own, so asAtDate,
        /// bDate, fromDate and toDate can differ by a few ticks on a fresh instance.
        /// </summary>
        private DateTime asAtDate = DateTime.Now;
        /// <summary>
        /// DateAsString reads this field directly, not through the BDate property, so its text
        /// follows whatever was last stored here.
        /// </summary>
        private DateTime bDate = DateTime.Now;
        private String dateAsString = String.Empty;
        /// <summary>
        /// The string fields start as String.Empty, so getters return a non-null string until a
        /// caller assigns null; no setter rejects or replaces null strings.
        /// </summary>
        private String voucherNo = String.Empty;
        private String branch = String.Empty;
        private String branchZone = String.Empty;
        private String location = String.Empty;
        private String party = String.Empty;
        private String dueDate = String.Empty;
        private String purchaseAccount = String.Empty;
        private String taxClass = String.Empty;
        private String priceList = String.Empty;
        private String salesPriceList = String.Empty;
        private string voucherType = String.Empty;
        private String executive = String.Empty;
        private string refBillNo = String.Empty;
        private string refBillDate = String.Empty;
        private string remarks = String.Empty;
        private string refRNo = String.Empty;
        private string barcodeNumber = String.Empty;
        private string product = String.Empty;
        private string brand = String.Empty;
        private string category = String.Empty;
        private string subCategory = String.Empty;
        private string type = String.Empty;
        private string subType = String.Empty;
        private string style = String.Empty;
        private string variant = String.Empty;
        private string size = String.Empty;
        private string color = String.Empty;
        private string barcodePolicy = String.Empty;
        private string lineInfo = String.Empty;

        /// <summary>
        /// FromDate and ToDate both start at construction time, so a new instance holds a range
        /// that is effectively zero length; the setters do not check that FromDate is not later
        /// than ToDate.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string barCode = String.Empty;
        /// <summary>
        /// The decimal fields start at 0 and their setters take any value, negative ones included,
        /// with no rounding or range check.
        /// </summary>
        private decimal qty = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal net = 0;
        private decimal vat = 0;
        private decimal vatRate = 0;
        private decimal lbt = 0;
        private decimal lbtRate = 0;
        private decimal salesRate = 0;
        private decimal rate = 0;
        /// <summary>
        /// Backs MRP; it is stored on its own and is not linked to HeaderMRP or NewMRP.
        /// </summary>
        private decimal mRP = 0;
        private string customer = String.Empty;
        private string mobileNo = String.Empty;
        private decimal margin = 0;
        private decimal billMargin = 0;
        private decimal marginAmount = 0;
        private decimal netMarginAmount = 0;
        private decimal netMargin = 0;
        private decimal inputQty = 0;
        private decimal outputQty = 0;
        private decimal gmd = 0;
        private decimal assVal = 0;
        private decimal netSalesGross = 0;
        private decimal salesGross = 0;
        private decimal roundOff = 0;
        private decimal billValue = 0;
        /// <summary>
        /// Backs IsDoublePanel, which notifies; the other bool field, isCSRVisible, also notifies
        /// through ISCSRVisible.
        /// </summary>
        private bool isDoublePanel = false;
        private string styleNo = String.Empty;
        private string serialNo = String.Empty;
        private string date = String.Empty;
        private string purchaseRateText = String.Empty;
        private string productGroup = String.Empty;
        private string parentGroup = String.Empty;
        private string supplier = String.Empty;
        private decimal addlCommissionSaleValue = 0;
        private decimal addlCommissionPercentage = 0;
        private decimal addlCommission = 0;
        private decimal totalCommission = 0;
        private string partNo2 = string.Empty;
        private string consignmentNo = string.Empty;
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;
        private string storageBin=string.Empty;
        private string vS=string.Empty;
        private string vN=string.Empty;
        /// <summary>
        /// Backs MenuItemId; 0 is the default whenever no caller sets it.
        /// </summary>
        private int menuItemId=0;
        private string executiveCode=string.Empty;
        private string executiveDesc=string.Empty;
        private string month=string.Empty;
        private string time=string.Empty;
        private decimal addlComm = 0;
        private decimal discOrCommission = 0;
        private decimal transQty = 0;
        private string branchCode = String.Empty;
        private string tBrand=string.Empty;
        private string tCategory=string.Empty;
        private string tSubCategory=string.Empty;
        private string expiryDate=string.Empty;
        /// <summary>
        /// Numeric currency key kept apart from the currency object below; setting CurrencyId does
        /// not change Currency, and setting Currency does not change CurrencyId.
        /// </summary>
        private long currencyId = 0;
        private decimal newExchangeRate = 0;
        private decimal raisedQty = 0;
        /// <summary>
        /// These CommonMstData fields start as new objects, so a binding path that reads into them
        /// does not meet null on a fresh record; FirePropertyChanged keeps them non-null later when
        /// a null is assigned while a handler is subscribed.
        /// </summary>
        private CommonMstData tRBrand = new CommonMstData();
        private CommonMstData tRCategory = new CommonMstData();
        private CommonMstData tRSubCategory = new CommonMstData();
        private CommonMstData tRColor = new CommonMstData();
        private CommonMstData tRSize = new CommonMstData();
        private CommonMstData tRType = new CommonMstData();
        private CommonMstData tRSubType = new CommonMstData();
        private CommonMstData tRStyle = new CommonMstData();
        private CommonMstData tRVariant = new CommonMstData();
        private decimal headerExchangeRate = 0;
        private decimal headerSalesRate = 0;
        private decimal headerSRPercentage = 0;
        /// <summary>
        /// Backs SSOS, an Int32 with default 0.
        /// </summary>
        private int ssos = 0;
        private string tType = string.Empty;
        private string tSubType = string.Empty;
        private string tStyle = string.Empty;
        private string tVariant = string.Empty;
        private decimal balanceQty = 0;
        private decimal newSDiscRate = 0;
        private string userName = String.Empty;
        private string rack = String.Empty;
        /// <summary>
        /// Backs TRRack; it is kept apart from the rack string and from rackId, and none of the
        /// three is derived from another.
        /// </summary>
        private CommonMstData trRack = new CommonMstData();
        private string partyGST = String.Empty;
        private string productHSN = String.Empty;
        private int noOfProducts = 0;
        private long brandId = 0;
        private long categoryId = 0;
        private long subCategoryId = 0;
        private long typeId = 0;
        private long subTypeId = 0;
        private long styleId = 0;
        private long variantId = 0;
        private long colorId = 0;
        private long sizeId = 0;
        private long productId = 0;
        private decimal edCessRate = 0;
        private decimal edCess = 0;
        private decimal headerMRP = 0;
        /// <summary>
        /// isMS and isEx are Int32 rather than bool, so their setters accept any integer, not only
        /// 0 and 1.
        /// </summary>
        private int isMS = 0;
        private decimal headerPRate = 0;
        private decimal newPRate = 0;
        private int isEx = 0;
        private decimal schemeQty = 0;
        private decimal schemeDiscRate = 0;
        private decimal newSchemeQty = 0;
        private decimal newSchemeDiscRate = 0;
        private decimal markUp = 0;
        private decimal markDown = 0;
        private string bCurrency = String.Empty;
        private int age = 0;
        private decimal headerSDiscRate = 0;
        private decimal osValue1 = 0;
        private decimal osValue2 = 0;
        private decimal osValue3 = 0;
        /// <summary>
        /// Starts at 1, unlike the other numeric fields, which start at 0; SalesMonth's setter does
        /// not limit the range.
        /// </summary>
        private int salesMonth = 1;
        private string costCentre = String.Empty;
        private string osMonth1 = String.Empty;
        private string osMonth2 = String.Empty;
        private string osMonth3 = String.Empty;
        private long storageBinId = 0;
        private long rackId=0;
        /// <summary>
        /// Backs UPLUG, an Int32 with default 0 that notifies when set.
        /// </summary>
        private int uPLUG = 0;
        private string eanCode = String.Empty;
        private string sku = String.Empty;
        private string pluCode = String.Empty;
        private decimal basicCost = 0;
        private decimal costPrice = 0;
        private decimal pendingQty = 0;
        /// <summary>
        /// Backs the PrevPercentage property; the field name differs from the property name, but
        /// the notification uses the property name.
        /// </summary>
        private decimal previousPercentage = 0;
        private decimal newSaleRate = 0;
        /// <summary>
        /// Backs Currency; like the other master-data objects it starts as a new instance.
        /// </summary>
        private CommonMstData currency=new CommonMstData();
        /// <summary>
        /// Text field that starts as "0%"; it is separate from previousPercentage, so changing
        /// either one leaves the other as it was.
        /// </summary>
        private string prevPerc = "0%";
        private decimal exchangeRate = 0;
        private decimal pRate = 0;
        private decimal ratioWithVAT = 0;
        private decimal ratioWithOutVAT = 0;
        private decimal profitPerc = 0;
        private decimal saleRate = 0;
        private string branchDescription = String.Empty;
        private string partyCode = String.Empty;
        private string partyDescription = String.Empty;
        private string productCode = String.Empty;
        private string productDescription = String.Empty;
        private string brandCode = String.Empty;
        private string brandDescription = String.Empty;
        private string categoryCode = String.Empty;
        private string categoryDescription = String.Empty;
        private string subCategoryCode = String.Empty;
        private string subCategoryDescription = String.Empty;
        private string typeCode = String.Empty;
        private string typeDescription = String.Empty;
        private string subTypeCode = String.Empty;
        private string subTypeDescription = String.Empty;
        private string styleCode = String.Empty;
        private string styleDescription = String.Empty;
        private string variantCode = String.Empty;
        private string variantDescription = String.Empty;
        private string colorCode = String.Empty;
        private string colorDescription = String.Empty;
        private string sizeCode = String.Empty;
        private string sizeDescription = String.Empty;
        private decimal newMRP = 0;
        private string account = String.Empty;
        private string baseUnit = String.Empty;
        private decimal recQty = 0;
        private decimal issQty = 0;
        private decimal balQty = 0;
        private decimal age1 = 0;
        /// <summary>
        /// The h-prefixed master-data fields all start as new objects; hproductGroup backs
        /// HProductGroup despite its lower-case p, and hBranch is the only one of type
        /// PartyMstData.
        /// </summary>
        private CommonMstData hProduct=new CommonMstData();
        private CommonMstData hBrand = new CommonMstData();
        private CommonMstData hCategory = new CommonMstData();
        private CommonMstData hSubCategory = new CommonMstData();
        private CommonMstData hColor = new CommonMstData();
        private CommonMstData hSize = new CommonMstData();
        private CommonMstData hproductGroup = new CommonMstData();
        private CommonMstData hType = new CommonMstData();
        private CommonMstData hSubType = new CommonMstData();
        private CommonMstData hStyle = new CommonMstData();
        private CommonMstData hVariant = new CommonMstData();
        private PartyMstData hBranch = new PartyMstData();
        private decimal inputPurValue = 0;
        private decimal inputSalValue = 0;
        private decimal outputPurValue = 0;
        private decimal outputSalValue = 0;
        private decimal closingPurValue = 0;
        private decimal closingSalValue = 0;
        /// <summary>
        /// Holds ClosingQty as given; nothing here derives it from the input or output quantity or
        /// value fields.
        /// </summary>
        private decimal closingQty = 0;
        private decimal cash = 0;
        private decimal card = 0;
        private decimal exchangeAmount = 0;
        private decimal cst = 0;
        private decimal cstRate = 0;
        private decimal sDiscRate = 0;
        private string toBranch = String.Empty;
        private decimal totalSaleValue = 0;
        private decimal commisionPercentage = 0;
        private decimal commisionValue = 0;
        private decimal saleValue = 0;
        private decimal returnValue = 0;
        private decimal exchangeValue = 0;
        /// <summary>
        /// Backs ISCSRVisible; false by default.
        /// </summary>
        private bool isCSRVisible = false;
        private decimal st = 0;
        private decimal stRate = 0;
        /// <summary>
        /// branch1Qty to branch10Qty back Branch1Qty to Branch10Qty, whose setters store the value
        /// without raising PropertyChanged.
        /// </summary>
        private decimal branch1Qty = 0;
        private decimal branch2Qty = 0;
        private decimal branch3Qty = 0;
        private decimal branch4Qty = 0;
        private decimal branch5Qty = 0;
        private decimal branch6Qty = 0;
        private decimal branch7Qty = 0;
        private decimal branch8Qty = 0;
        private decimal branch9Qty = 0;
        private decimal branch10Qty = 0;
        #endregion

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Raised by FirePropertyChanged; it stays null while nothing has subscribed, and
        /// FirePropertyChanged checks that before raising it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// All notifying setters call this after storing their new value, passing the property's
        /// own name. It raises PropertyChanged first and then, if the name is one of the
        /// master-data object properties, puts a fresh object in place of a null value through the
        /// property setter. That setter calls back in here, so a null assignment yields two
        /// notifications for the same name. The replacement runs only inside the subscriber check,
        /// so without subscribers a null value remains null.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            // With no subscriber nothing runs, not even the null replacement below, so a record
            // used without bindings can hold null master-data objects.
            if (this.PropertyChanged != null)
            {
                // A null or empty name raises nothing; every call in this class passes a literal
                // property name, so this path is not taken by the setters shown.
                if (String.IsNullOrEmpty(propertyName) == false)
                {
                    // Handlers run before the null check below, so in a null assignment they first
                    // see the property as null and only on the second notification see the new
                    // object.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The names are compared exactly and case-sensitively, so each literal here
                    // must match the string passed by the matching setter; a renamed property
                    // whose setter passes a different name would lose its null replacement.
                    if (propertyName == "HProduct")
                    {
                        // Trace for HProduct = null with one handler: the setter stores null and
                        // calls here; the handler sees null; this test is true, so the setter
                        // below stores a new CommonMstData and calls here again; the handler runs
                        // a second time; this test is now false and the recursion ends.
                        if (this.HProduct == null)
                        {
                            // Assigning through the property rather than the field is what raises
                            // the second notification, so bound views pick up the new object.
                            this.HProduct = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HBrand")
                    {
                        // If a handler set HBrand back to a non-null value during the first
                        // notification, this test is false and no extra object is made.
                        if (this.HBrand == null)
                        {
                            this.HBrand = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HColor")
                    {
                        // The same pattern repeats for each master-data property; every
                        // CommonMstData and PartyMstData property in this class has a branch in
                        // this chain.
                        if (this.HColor == null)
                        {
                            this.HColor = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HSize")
                    {
                        if (this.HSize == null)
                        {
                            this.HSize = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HType")
                    {
                        if (this.HType == null)
                        {
                            this.HType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HSubType")
                    {
                        if (this.HSubType == null)
                        {
                            this.HSubType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HStyle")
                    {
                        if (this.HStyle == null)
                        {
                            this.HStyle = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HVariant")
                    {
                        if (this.HVariant == null)
                        {
                            this.HVariant = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HProductGroup")
                    {
                        // Matches the name passed by the HProductGroup setter, whose backing field
                        // is hproductGroup.
                        if (this.HProductGroup == null)
                        {
                            this.HProductGroup = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HCategory")
                    {
                        if (this.HCategory == null)
                        {
                            this.HCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HSubCategory")
                    {
                        if (this.HSubCategory == null)
                        {
                            this.HSubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HBranch")
                    {
                        // HBranch is the one branch that builds a PartyMstData instead of a
                        // CommonMstData, matching its property type.
                        if (this.HBranch == null)
                        {
                            this.HBranch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        // Currency is covered here too, so a null currency object is replaced in
                        // the same way; CurrencyId is not touched.
                        if (this.Currency == null)
                        {
                            this.Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TRBrand")
                    {
                        // The TR-prefixed objects follow the same rule as the H-prefixed ones.
                        if (this.TRBrand == null)
                        {
                            this.TRBrand = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TRCategory")
                    {
                        if (this.TRCategory == null)
                        {
                            this.TRCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TRSubCategory")
                    {
                        if (this.TRSubCategory == null)
                        {
                            this.TRSubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TRColor")
                    {
                        if (this.TRColor == null)
                        {
                            this.TRColor = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TRSize")
                    {
                        if (this.TRSize == null)
                        {
                            this.TRSize = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TRType")
                    {
                        if (this.TRType == null)
                        {
                            this.TRType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TRSubType")
                    {
                        if (this.TRSubType == null)
                        {
                            this.TRSubType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TRStyle")
                    {
                        if (this.TRStyle == null)
                        {
                            this.TRStyle = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TRVariant")
                    {
                        if (this.TRVariant == null)
                        {
                            this.TRVariant = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TRRack")
                    {
                        // The last branch; a property name that matches none of the branches only
                        // raises the single event above.
                        if (this.TRRack == null)
                        {
                            this.TRRack = new CommonMstData();
                        }
                    }
                }
            }

        }
        #endregion

        #region Properites

        /// <summary>
        /// Stores the value without calling FirePropertyChanged, so a bound view is not told when
        /// code changes it.
        /// </summary>
        public string BranchZone
        {
            get { return branchZone; }
            set { branchZone = value; }
        }

        /// <summary>
        /// Notifies under "UPLUG", which matches the property name exactly as a binding would use
        /// it.
        /// </summary>
        public Int32 UPLUG
        {
            get { return uPLUG; }
            set { uPLUG = value; FirePropertyChanged("UPLUG"); }
        }

        /// <summary>
        /// Notifies on change but is not kept in step with Rack or TRRack.
        /// </summary>
        public Int64 RackId
        {
            get { return rackId; }
            set { rackId = value; FirePropertyChanged("RackId"); }
        }

        /// <summary>
        /// Stored apart from the StorageBin text property; setting one leaves the other as it was.
        /// </summary>
        public Int64 StorageBinId
        {
            get { return storageBinId; }
            set { storageBinId = value; FirePropertyChanged("StorageBinId"); }
        }

        /// <summary>
        /// The OSMonth and OSValue properties store values without notification, so they suit
        /// values set before a view binds to the record.
        /// </summary>
        public String OSMonth3
        {
            get { return osMonth3; }
            set { osMonth3 = value; }
        }

        public String OSMonth2
        {
            get { return osMonth2; }
            set { osMonth2 = value; }
        }

        public String OSMonth1
        {
            get { return osMonth1; }
            set { osMonth1 = value; }
        }

        /// <summary>
        /// Plain store with no notification and no null check.
        /// </summary>
        public String CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; }
        }

        /// <summary>
        /// Default 1 comes from the field initializer; any Int32 is accepted, and the setter
        /// notifies.
        /// </summary>
        public Int32 SalesMonth
        {
            get { return salesMonth; }
            set { salesMonth = value; FirePropertyChanged("SalesMonth"); }
        }

        /// <summary>
        /// No notification is raised for the OSValue properties, unlike most decimal properties
        /// here.
        /// </summary>
        public Decimal OSValue3
        {
            get { return osValue3; }
            set { osValue3 = value; }
        }

        public Decimal OSValue2
        {
            get { return osValue2; }
            set { osValue2 = value; }
        }

        public Decimal OSValue1
        {
            get { return osValue1; }
            set { osValue1 = value; }
        }

        /// <summary>
        /// Notifies on each assignment; setters here never compare old and new values, so assigning
        /// the same value again still raises PropertyChanged.
        /// </summary>
        public Decimal HeaderSDiscRate
        {
            get { return headerSDiscRate; }
            set { headerSDiscRate = value; FirePropertyChanged("HeaderSDiscRate"); }
        }

        /// <summary>
        /// Int32, kept apart from the decimal Age1 property; neither is derived from the other.
        /// </summary>
        public Int32 Age
        {
            get { return age; }
            set { age = value; }
        }

        /// <summary>
        /// Plain text store without notification.
        /// </summary>
        public String BCurrency
        {
            get { return bCurrency; }
            set { bCurrency = value; }
        }

        /// <summary>
        /// MarkDown and MarkUp are stored as given; nothing here computes them from rates or
        /// prices.
        /// </summary>
        public Decimal MarkDown
        {
            get { return markDown; }
            set { markDown = value; FirePropertyChanged("MarkDown"); }
        }

        public Decimal MarkUp
        {
            get { return markUp; }
            set { markUp = value; FirePropertyChanged("MarkUp"); }
        }

        /// <summary>
        /// The scheme quantity and discount-rate properties, both current and new, are four
        /// independent values; setting one does not change another.
        /// </summary>
        public Decimal NewSchemeDiscRate
        {
            get { return newSchemeDiscRate; }
            set { newSchemeDiscRate = value; FirePropertyChanged("NewSchemeDiscRate"); }
        }

        public Decimal NewSchemeQty
        {
            get { return newSchemeQty; }
            set { newSchemeQty = value; FirePropertyChanged("NewSchemeQty"); }
        }

        public Decimal SchemeDiscRate
        {
            get { return schemeDiscRate; }
            set { schemeDiscRate = value; FirePropertyChanged("SchemeDiscRate"); }
        }

        public Decimal SchemeQty
        {
            get { return schemeQty; }
            set { schemeQty = value; FirePropertyChanged("SchemeQty"); }
        }

        /// <summary>
        /// Any integer is accepted, since the backing field is Int32 rather than bool.
        /// </summary>
        public Int32 IsEx
        {
            get { return isEx; }
            set { isEx = value; FirePropertyChanged("IsEx"); }
        }

        /// <summary>
        /// Independent of HeaderPRate and PRate; each holds only what a caller assigns.
        /// </summary>
        public Decimal NewPRate
        {
            get { return newPRate; }
            set { newPRate = value; FirePropertyChanged("NewPRate"); }
        }

        public Decimal HeaderPRate
        {
            get { return headerPRate; }
            set { headerPRate = value; FirePropertyChanged("HeaderPRate"); }
        }

        /// <summary>
        /// Int32 with default 0; notifies on change.
        /// </summary>
        public Int32 IsMS
        {
            get { return isMS; }
            set { isMS = value; FirePropertyChanged("IsMS"); }
        }

        public Decimal HeaderMRP
        {
            get { return headerMRP; }
            set { headerMRP = value; FirePropertyChanged("HeaderMRP"); }
        }

        /// <summary>
        /// Notifies, while EdCessRate below does not, so a view bound to the rate is not refreshed
        /// when code sets it.
        /// </summary>
        public Decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess"); }
        }

        public Decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; }
        }

        /// <summary>
        /// The Id properties store keys without notification, and none of them is linked to the
        /// matching code, description, text or master-data object properties.
        /// </summary>
        public Int64 ProductId
        {
            get { return productId; }
            set { productId = value; }
        }

        public Int64 CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }

        public Int64 SubCategoryId
        {
            get { return subCategoryId; }
            set { subCategoryId = value; }
        }

        public Int64 TypeId
        {
            get { return typeId; }
            set { typeId = value; }
        }

        public Int64 SubTypeId
        {
            get { return subTypeId; }
            set { subTypeId = value; }
        }

        public Int64 StyleId
        {
            get { return styleId; }
            set { styleId = value; }
        }

        public Int64 VariantId
        {
            get { return variantId; }
            set { variantId = value; }
        }

        public Int64 ColorId
        {
            get { return colorId; }
            set { colorId = value; }
        }

        public Int64 SizeId
        {
            get { return sizeId; }
            set { sizeId = value; }
        }

        public Int64 BrandId
        {
            get { return brandId; }
            set { brandId = value; }
        }

        /// <summary>
        /// Int32 count with default 0; stored as given, so it is not computed from any other field.
        /// </summary>
        public Int32 NoOfProducts
        {
            get { return noOfProducts; }
            set { noOfProducts = value; FirePropertyChanged("NoOfProducts"); }
        }

        /// <summary>
        /// ProductHSN and PartyGST store text without notification.
        /// </summary>
        public String ProductHSN
        {
            get { return productHSN; }
            set { productHSN = value; }
        }

        public String PartyGST
        {
            get { return partyGST; }
            set { partyGST = value; }
        }

        /// <summary>
        /// Assigning null while a handler is subscribed ends with a new CommonMstData here and two
        /// notifications, through FirePropertyChanged.
        /// </summary>
        public CommonMstData TRRack
        {
            get { return trRack; }
            set { trRack = value; FirePropertyChanged("TRRack"); }
        }
        
        /// <summary>
        /// UserName, EANCode, SKU and PLUCode store text without notification.
        /// </summary>
        public String UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public String EANCode
        {
            get { return eanCode; }
            set { eanCode = value; }
        }

        public String SKU
        {
            get { return sku; }
            set { sku = value; }
        }

        public String PLUCode
        {
            get { return pluCode; }
            set { pluCode = value; }
        }

        /// <summary>
        /// Separate from SDiscRate and HeaderSDiscRate; the three are never copied into one
        /// another.
        /// </summary>
        public Decimal NewSDiscRate
        {
            get { return newSDiscRate; }
            set { newSDiscRate = value; FirePropertyChanged("NewSDiscRate"); }
        }

        /// <summary>
        /// BasicCost and CostPrice are stored independently; neither is computed from the other.
        /// </summary>
        public Decimal BasicCost
        {
            get { return basicCost; }
            set { basicCost = value; FirePropertyChanged("BasicCost"); }
        }

        public Decimal CostPrice
        {
            get { return costPrice; }
            set { costPrice = value; FirePropertyChanged("CostPrice"); }
        }

        /// <summary>
        /// Stored as given, separate from BalQty, which has no notification.
        /// </summary>
        public Decimal BalanceQty
        {
            get { return balanceQty; }
            set { balanceQty = value; FirePropertyChanged("BalanceQty"); }
        }

        /// <summary>
        /// The T-prefixed string properties are independent of the TR-prefixed master-data objects;
        /// setting TType does not change TRType.
        /// </summary>
        public String TType
        {
            get { return tType; }
            set { tType = value; FirePropertyChanged("TType"); }
        }

        public String TSubType
        {
            get { return tSubType; }
            set { tSubType = value; FirePropertyChanged("TSubType"); }
        }

        public String TStyle
        {
            get { return tStyle; }
            set { tStyle = value; FirePropertyChanged("TStyle"); }
        }

        public String TVariant
        {
            get { return tVariant; }
            set { tVariant = value; FirePropertyChanged("TVariant"); }
        }

        /// <summary>
        /// Assigning null here, with a handler subscribed, leaves a fresh CommonMstData in place
        /// after the second notification.
        /// </summary>
        public CommonMstData TRVariant
        {
            get { return tRVariant; }
            set { tRVariant = value; FirePropertyChanged("TRVariant"); }
        }

        public CommonMstData TRStyle
        {
            get { return tRStyle; }
            set { tRStyle = value; FirePropertyChanged("TRStyle"); }
        }

        public CommonMstData TRSubType
        {
            get { return tRSubType; }
            set { tRSubType = value; FirePropertyChanged("TRSubType"); }
        }

        public CommonMstData TRType
        {
            get { return tRType; }
            set { tRType = value; FirePropertyChanged("TRType"); }
        }

        /// <summary>
        /// Int32 with default 0; notifies under its own name.
        /// </summary>
        public Int32 SSOS
        {
            get { return ssos; }
            set { ssos = value; FirePropertyChanged("SSOS"); }
        }

        /// <summary>
        /// The Header-prefixed values are stored independently of their unprefixed counterparts.
        /// </summary>
        public Decimal HeaderSalesRate
        {
            get { return headerSalesRate; }
            set { headerSalesRate = value; FirePropertyChanged("HeaderSalesRate"); }
        }

        public Decimal HeaderSRPercentage
        {
            get { return headerSRPercentage; }
            set { headerSRPercentage = value; FirePropertyChanged("HeaderSRPercentage"); }
        }

        public Decimal HeaderExchangeRate
        {
            get { return headerExchangeRate; }
            set { headerExchangeRate = value; FirePropertyChanged("HeaderExchangeRate"); }
        }

        public CommonMstData TRColor
        {
            get { return tRColor; }
            set { tRColor = value; FirePropertyChanged("TRColor"); }
        }

        public CommonMstData TRSize
        {
            get { return tRSize; }
            set { tRSize = value; FirePropertyChanged("TRSize"); }
        }

        public CommonMstData TRBrand
        {
            get { return tRBrand; }
            set { tRBrand = value; FirePropertyChanged("TRBrand"); }
        }

        public CommonMstData TRCategory
        {
            get { return tRCategory; }
            set { tRCategory = value; FirePropertyChanged("TRCategory"); }
        }

        public CommonMstData TRSubCategory
        {
            get { return tRSubCategory; }
            set { tRSubCategory = value; FirePropertyChanged("TRSubCategory"); }
        }

        /// <summary>
        /// RaisedQty and PendingQty are both stored as given; nothing here derives one from the
        /// other or from BalanceQty.
        /// </summary>
        public Decimal RaisedQty
        {
            get { return raisedQty; }
            set { raisedQty = value; FirePropertyChanged("RaisedQty"); }
        }

        public Decimal PendingQty
        {
            get { return pendingQty; }
            set { pendingQty = value; FirePropertyChanged("PendingQty"); }
        }

        /// <summary>
        /// Kept apart from the Currency object; a caller that changes one must set the other itself
        /// if both should agree.
        /// </summary>
        public Int64 CurrencyId
        {
            get { return currencyId; }
            set { currencyId = value; FirePropertyChanged("CurrencyId"); }
        }

        public Decimal NewExchangeRate
        {
            get { return newExchangeRate; }
            set { newExchangeRate = value; FirePropertyChanged("NewExchangeRate"); }
        }

        /// <summary>
        /// Backed by previousPercentage and notifies as "PrevPercentage"; the PrevPerc text is not
        /// refreshed when this changes.
        /// </summary>
        public Decimal PrevPercentage
        {
            get { return previousPercentage; }
            set { previousPercentage = value; FirePropertyChanged("PrevPercentage"); }
        }

        public Decimal NewSaleRate
        {
            get { return newSaleRate; }
            set { newSaleRate = value; FirePropertyChanged("NewSaleRate"); }
        }

        /// <summary>
        /// A null assignment is replaced with a new CommonMstData when a handler is subscribed, as
        /// for the other master-data objects.
        /// </summary>
        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanged("Currency"); }
        }

        /// <summary>
        /// Starts as "0%"; it holds only the text assigned to it and is not formatted from
        /// PrevPercentage.
        /// </summary>
        public String PrevPerc
        {
            get { return prevPerc; }
            set { prevPerc = value; FirePropertyChanged("PrevPerc"); }
        }

        /// <summary>
        /// Separate from HeaderExchangeRate and NewExchangeRate; none is derived here.
        /// </summary>
        public Decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }

        public Decimal PRate
        {
            get { return pRate; }
            set { pRate = value; FirePropertyChanged("PRate"); }
        }

        public Decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set { ratioWithVAT = value; FirePropertyChanged("RatioWithVAT"); }
        }

        public Decimal RatioWithOutVAT
        {
            get { return ratioWithOutVAT; }
            set { ratioWithOutVAT = value; FirePropertyChanged("RatioWithOutVAT"); }
        }

        public Decimal ProfitPerc
        {
            get { return profitPerc; }
            set { profitPerc = value; FirePropertyChanged("ProfitPerc"); }
        }

        /// <summary>
        /// Stored independently of SalesRate, NewSaleRate and HeaderSalesRate.
        /// </summary>
        public Decimal SaleRate
        {
            get { return saleRate; }
            set { saleRate = value; FirePropertyChanged("SaleRate"); }
        }

        /// <summary>
        /// Kept as text, so no date parsing or validation happens on assignment.
        /// </summary>
        public String ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; FirePropertyChanged("ExpiryDate"); }
        }

        public String TBrand
        {
            get { return tBrand; }
            set { tBrand = value; FirePropertyChanged("TBrand"); }
        }

        public String TCategory
        {
            get { return tCategory; }
            set { tCategory = value; FirePropertyChanged("TCategory"); }
        }

        public String TSubCategory
        {
            get { return tSubCategory; }
            set { tSubCategory = value; FirePropertyChanged("TSubCategory"); }
        }

        /// <summary>
        /// The code and description pairs for branch, party, product and the hierarchy levels are
        /// stored separately from the plain name properties and from the master-data objects;
        /// nothing keeps them in step.
        /// </summary>
        public String BranchCode
        {
            get { return branchCode; }
            set { branchCode = value; FirePropertyChanged("BranchCode"); }
        }

        public String BranchDescription
        {
            get { return branchDescription; }
            set { branchDescription = value; FirePropertyChanged("BranchDescription"); }
        }

        public String PartyCode
        {
            get { return partyCode; }
            set { partyCode = value; FirePropertyChanged("PartyCode"); }
        }

        public String PartyDescription
        {
            get { return partyDescription; }
            set { partyDescription = value; FirePropertyChanged("PartyDescription"); }
        }

        public String ProductCode
        {
            get { return productCode; }
            set { productCode = value; FirePropertyChanged("ProductCode"); }
        }

        public String ProductDescription
        {
            get { return productDescription; }
            set { productDescription = value; FirePropertyChanged("ProductDescription"); }
        }

        public String BrandCode
        {
            get { return brandCode; }
            set { brandCode = value; FirePropertyChanged("BrandCode"); }
        }

        public String BrandDescription
        {
            get { return brandDescription; }
            set { brandDescription = value; FirePropertyChanged("BrandDescription"); }
        }

        public String CategoryCode
        {
            get { return categoryCode; }
            set { categoryCode = value; FirePropertyChanged("CategoryCode"); }
        }

        public String CategoryDescription
        {
            get { return categoryDescription; }
            set { categoryDescription = value; FirePropertyChanged("CategoryDescription"); }
        }

        public String SubCategoryCode
        {
            get { return subCategoryCode; }
            set { subCategoryCode = value; FirePropertyChanged("SubCategoryCode"); }
        }

        public String SubCategoryDescription
        {
            get { return subCategoryDescription; }
            set { subCategoryDescription = value; FirePropertyChanged("SubCategoryDescription"); }
        }

        public String TypeCode
        {
            get { return typeCode; }
            set { typeCode = value; FirePropertyChanged("TypeCode"); }
        }

        public String TypeDescription
        {
            get { return typeDescription; }
            set { typeDescription = value; FirePropertyChanged("TypeDescription"); }
        }

        public String SubTypeCode
        {
            get { return subTypeCode; }
            set { subTypeCode = value; FirePropertyChanged("SubTypeCode"); }
        }

        public String SubTypeDescription
        {
            get { return subTypeDescription; }
            set { subTypeDescription = value; FirePropertyChanged("SubTypeDescription"); }
        }

        public String StyleCode
        {
            get { return styleCode; }
            set { styleCode = value; FirePropertyChanged("StyleCode"); }
        }

        public String StyleDescription
        {
            get { return styleDescription; }
            set { styleDescription = value; FirePropertyChanged("StyleDescription"); }
        }

        public String VariantCode
        {
            get { return variantCode; }
            set { variantCode = value; FirePropertyChanged("VariantCode"); }
        }

        public String VariantDescription
        {
            get { return variantDescription; }
            set { variantDescription = value; FirePropertyChanged("VariantDescription"); }
        }

        public String ColorCode
        {
            get { return colorCode; }
            set { colorCode = value; FirePropertyChanged("ColorCode"); }
        }

        public String ColorDescription
        {
            get { return colorDescription; }
            set { colorDescription = value; FirePropertyChanged("ColorDescription"); }
        }

        public String SizeCode
        {
            get { return sizeCode; }
            set { sizeCode = value; FirePropertyChanged("SizeCode"); }
        }

        public String SizeDescription
        {
            get { return sizeDescription; }
            set { sizeDescription = value; FirePropertyChanged("SizeDescription"); }
        }

        /// <summary>
        /// MRP, NewMRP and HeaderMRP are three independent values.
        /// </summary>
        public Decimal MRP
        {
            get { return mRP; }
            set { mRP = value; FirePropertyChanged("MRP"); }
        }

        public Decimal NewMRP
        {
            get { return newMRP; }
            set { newMRP = value; FirePropertyChanged("NewMRP"); }
        }

        /// <summary>
        /// Stored as given, separate from Qty and the other quantity properties.
        /// </summary>
        public Decimal TransQty
        {
            get { return transQty; }
            set { transQty = value; FirePropertyChanged("TransQty"); }
        }

        public Decimal DiscOrCommission
        {
            get { return discOrCommission; }
            set { discOrCommission = value; FirePropertyChanged("DiscOrCommission"); }
        }

        /// <summary>
        /// Account through Age1 store values without notification.
        /// </summary>
        public String Account
        {
            get { return account; }
            set { account = value; }
        }

        public String BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; }
        }

        /// <summary>
        /// RecQty, IssQty and BalQty are not linked; BalQty is not computed from the received and
        /// issued quantities.
        /// </summary>
        public Decimal RecQty
        {
            get { return recQty; }
            set { recQty = value; }
        }

        public Decimal IssQty
        {
            get { return issQty; }
            set { issQty = value; }
        }

        public Decimal BalQty
        {
            get { return balQty; }
            set { balQty = value; }
        }

        public Decimal Age1
        {
            get { return age1; }
            set { age1 = value; }
        }

        /// <summary>
        /// Notifies on change, and is independent of AddlCommission and TotalCommission.
        /// </summary>
        public Decimal AddlComm
        {
            get { return addlComm; }
            set { addlComm = value; FirePropertyChanged("AddlComm"); }
        }

        /// <summary>
        /// Time and Month are text and do not notify; they are not derived from any DateTime field.
        /// </summary>
        public String Time
        {
            get { return time; }
            set { time = value; }
        }

        public String Month
        {
            get { return month; }
            set { month = value; }
        }

        /// <summary>
        /// The executive code and description do not notify, while Executive does.
        /// </summary>
        public String ExecutiveCode
        {
            get { return executiveCode; }
            set { executiveCode = value; }
        }

        public String ExecutiveDesc
        {
            get { return executiveDesc; }
            set { executiveDesc = value; }
        }

        public Int32 MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; FirePropertyChanged("MenuItemId"); }
        }

        /// <summary>
        /// VS and VN notify under their own names.
        /// </summary>
        public String VS
        {
            get { return vS; }
            set { vS = value; FirePropertyChanged("VS"); }
        }

        public String VN
        {
            get { return vN; }
            set { vN = value; FirePropertyChanged("VN"); }
        }

        /// <summary>
        /// Text kept apart from StorageBinId.
        /// </summary>
        public String StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; FirePropertyChanged("StorageBin"); }
        }

        /// <summary>
        /// The five Formula properties hold text as given; nothing here evaluates them.
        /// </summary>
        public String Formula1
        {
            get { return formula1; }
            set { formula1 = value; FirePropertyChanged("Formula1"); }
        }

        public String Formula2
        {
            get { return formula2; }
            set { formula2 = value; FirePropertyChanged("Formula2"); }
        }

        public String Formula3
        {
            get { return formula3; }
            set { formula3 = value; FirePropertyChanged("Formula3"); }
        }

        public String Formula4
        {
            get { return formula4; }
            set { formula4 = value; FirePropertyChanged("Formula4"); }
        }

        public String Formula5
        {
            get { return formula5; }
            set { formula5 = value; FirePropertyChanged("Formula5"); }
        }

        /// <summary>
        /// Defaults to the construction time and notifies on change.
        /// </summary>
        public DateTime AsAtDate
        {
            get { return asAtDate; }
            set { asAtDate = value; FirePropertyChanged("AsAtDate"); }
        }

        public String ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); }
        }

        /// <summary>
        /// Stored as given; nothing here sums AddlCommission or any other commission value into it.
        /// </summary>
        public Decimal TotalCommission
        {
            get { return totalCommission; }
            set { totalCommission = value; FirePropertyChanged("TotalCommission"); }
        }

        public Decimal AddlCommissionPercentage
        {
            get { return addlCommissionPercentage; }
            set { addlCommissionPercentage = value; FirePropertyChanged("AddlCommissionPercentage"); }
        }

        public Decimal AddlCommission
        {
            get { return addlCommission; }
            set { addlCommission = value; FirePropertyChanged("AddlCommission"); }
        }

        public Decimal AddlCommissionSaleValue
        {
            get { return addlCommissionSaleValue; }
            set { addlCommissionSaleValue = value; FirePropertyChanged("AddlCommissionSaleValue"); }
        }

        /// <summary>
        /// An auto-implemented property with no field above behind it, default 0, and no
        /// notification.
        /// </summary>
        public Int32 RNo {get;set;}

        public String Supplier
        {
            get { return supplier; }
            set { supplier = value; FirePropertyChanged("Supplier"); }
        }

        /// <summary>
        /// Notifies as "ISCSRVisible", which matches this property's upper-case spelling.
        /// </summary>
        public Boolean ISCSRVisible
        {
            get { return isCSRVisible; }
            set { isCSRVisible = value; FirePropertyChanged("ISCSRVisible"); }
        }

        /// <summary>
        /// HVariant, HStyle, HSubType and HType all fall under the null replacement in
        /// FirePropertyChanged.
        /// </summary>
        public CommonMstData HVariant
        {
            get { return hVariant; }
            set { hVariant = value; FirePropertyChanged("HVariant"); }
        }

        public CommonMstData HStyle
        {
            get { return hStyle; }
            set { hStyle = value; FirePropertyChanged("HStyle"); }
        }

        public CommonMstData HSubType
        {
            get { return hSubType; }
            set { hSubType = value; FirePropertyChanged("HSubType"); }
        }

        public CommonMstData HType
        {
            get { return hType; }
            set { hType = value; FirePropertyChanged("HType"); }
        }

        /// <summary>
        /// Does not notify, unlike ExchangeAmount and the other sale and return values.
        /// </summary>
        public Decimal ExchangeValue
        {
            get { return exchangeValue; }
            set { exchangeValue = value;}
        }

        public Decimal SaleValue
        {
            get { return saleValue; }
            set { saleValue = value; FirePropertyChanged("SaleValue"); }
        }

        public Decimal ReturnValue
        {
            get { return returnValue; }
            set { returnValue = value; FirePropertyChanged("ReturnValue"); }
        }

        /// <summary>
        /// Notifies only as "BDate"; DateAsString, which is computed from the same field, is not
        /// named in any notification, so a bound view learns of its new text only when it reads
        /// again for some other reason.
        /// </summary>
        public DateTime BDate
        {
            get { return bDate; }
            set { bDate = value; FirePropertyChanged("BDate"); }
        }

        public String ToBranch
        {
            get { return toBranch; }
            set { toBranch = value; FirePropertyChanged("ToBranch"); }
        }

        /// <summary>
        /// CST and CSTRate are stored independently; the amount is not computed from the rate.
        /// </summary>
        public Decimal CST
        {
            get { return cst; }
            set { cst = value; FirePropertyChanged("CST"); }
        }

        public Decimal CSTRate
        {
            get { return cstRate; }
            set { cstRate = value; FirePropertyChanged("CSTRate"); }
        }

        public Decimal SDiscRate
        {
            get { return sDiscRate; }
            set { sDiscRate = value; FirePropertyChanged("SDiscRate"); }
        }

        /// <summary>
        /// Text with no notification, independent of BDate and the other DateTime properties.
        /// </summary>
        public String Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// StyleNo and SerialNo store text without notification.
        /// </summary>
        public String StyleNo
        {
            get { return styleNo; }
            set { styleNo = value; }
        }

        public String SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; }
        }

        public String PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanged("PartNo2"); }
        }

        /// <summary>
        /// Notifies as "Roundoff", matching the property's casing rather than the field's.
        /// </summary>
        public Decimal Roundoff
        {
            get { return roundOff; }
            set { roundOff = value; FirePropertyChanged("Roundoff"); }
        }

        /// <summary>
        /// Stored as given; nothing here totals Net, VAT or Roundoff into it.
        /// </summary>
        public Decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; FirePropertyChanged("BillValue"); }
        }

        public Decimal GMD
        {
            get { return gmd; }
            set { gmd = value; FirePropertyChanged("GMD"); }
        }

        public Decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        public Decimal SalesGross
        {
            get { return salesGross; }
            set { salesGross = value; FirePropertyChanged("SalesGross"); }
        }

        public Decimal NetSalesGross
        {
            get { return netSalesGross; }
            set { netSalesGross = value; FirePropertyChanged("NetSalesGross"); }
        }

        public Decimal InputQty
        {
            get { return inputQty; }
            set { inputQty = value; FirePropertyChanged("InputQty"); }
        }

        public Decimal OutputQty
        {
            get { return outputQty; }
            set { outputQty = value; FirePropertyChanged("OutputQty"); }
        }

        /// <summary>
        /// DiscRate and Disc are independent; the amount is not computed from the rate.
        /// </summary>
        public Decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanged("DiscRate"); }
        }

        public Decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }

        public String MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FirePropertyChanged("MobileNo"); }
        }

        public String Customer
        {
            get { return customer; }
            set { customer = value; FirePropertyChanged("Customer"); }
        }

        public String Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
        }

        public String LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public String BarcodePolicy
        {
            get { return barcodePolicy; }
            set { barcodePolicy = value; FirePropertyChanged("BarcodePolicy"); }
        }

        public String Size
        {
            get { return size; }
            set { size = value; FirePropertyChanged("Size"); }
        }

        /// <summary>
        /// The tax rate and amount pairs for VAT and LBT are stored apart, and nothing here derives
        /// an amount from a rate.
        /// </summary>
        public Decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; FirePropertyChanged("VATRate"); }
        }

        public Decimal LBTRate
        {
            get { return lbtRate; }
            set { lbtRate = value; FirePropertyChanged("LBTRate"); }
        }

        public Decimal LBT
        {
            get { return lbt; }
            set { lbt = value; FirePropertyChanged("LBT"); }
        }

        public Decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }

        public Decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }

        /// <summary>
        /// Net, Gross and Qty are each stored as given; Net is not computed from Gross and Disc
        /// here.
        /// </summary>
        public Decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }

        public Decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }

        public Decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        public Decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; FirePropertyChanged("SalesRate"); }
        }

        /// <summary>
        /// Notifies only as "ToDate", so ToDateAsyyyyMMdd is not announced when it changes.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }

        /// <summary>
        /// Notifies only as "FromDate", not as "FromDateAsyyyyMMdd".
        /// </summary>
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }

        /// <summary>
        /// Backed by barCode and independent of BarcodeNumber.
        /// </summary>
        public String Barcode
        {
            get { return barCode; }
            set { barCode = value; FirePropertyChanged("Barcode"); }
        }

        /// <summary>
        /// Computed from bDate on each read, so it always matches the current BDate, but no
        /// notification is raised for it.
        /// </summary>
        public String DateAsString
        {
            get 
            {
                // Two-digit month, a literal slash and a two-digit year: month 7 of a year ending
                // in 09 gives "07/09". The slash is joined as plain text, so it is not replaced by
                // the culture's date separator.
                return (bDate.ToString("MM") + "/" + bDate.ToString("yy"));
            }
        }

        /// <summary>
        /// Computed from FromDate on each read; it has no setter and no notification of its own.
        /// </summary>
        public String FromDateAsyyyyMMdd
        {
            get 
            {
                // Four-digit year, two-digit month and two-digit day joined by hyphens, so month 3
                // and day 5 end the text with "03-05".
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        public String ToDateAsyyyyMMdd
        {
            get 
            {
                // Same layout as FromDateAsyyyyMMdd, read from ToDate.
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        public String VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanged("VoucherNo"); }
        }

        public String Variant
        {
            get { return variant; }
            set { variant = value; FirePropertyChanged("Variant"); }
        }

        public String Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }

        /// <summary>
        /// The ten branch quantity properties store values without notification, so they suit
        /// values filled in before the record is bound.
        /// </summary>
        public Decimal Branch1Qty
        {
            get { return branch1Qty; }
            set { branch1Qty = value; }
        }

        public Decimal Branch2Qty
        {
            get { return branch2Qty; }
            set { branch2Qty = value; }
        }

        public Decimal Branch3Qty
        {
            get { return branch3Qty; }
            set { branch3Qty = value; }
        }

        public Decimal Branch4Qty
        {
            get { return branch4Qty; }
            set { branch4Qty = value; }
        }

        public Decimal Branch5Qty
        {
            get { return branch5Qty; }
            set { branch5Qty = value; }
        }

        public Decimal Branch6Qty
        {
            get { return branch6Qty; }
            set { branch6Qty = value; }
        }

        public Decimal Branch7Qty
        {
            get { return branch7Qty; }
            set { branch7Qty = value; }
        }

        public Decimal Branch8Qty
        {
            get { return branch8Qty; }
            set { branch8Qty = value; }
        }

        public Decimal Branch9Qty
        {
            get { return branch9Qty; }
            set { branch9Qty = value; }
        }

        public Decimal Branch10Qty
        {
            get { return branch10Qty; }
            set { branch10Qty = value; }
        }

        /// <summary>
        /// Notifies on change; it is stored apart from Branch, ToBranch and BranchZone.
        /// </summary>
        public String Location
        {
            get { return location; }
            set { location = value; FirePropertyChanged("Location"); }
        }

        public String Party
        {
            get { return party; }
            set { party = value; FirePropertyChanged("Party"); }
        }

        public String DueDate
        {
            get { return dueDate; }
            set { dueDate = value; FirePropertyChanged("DueDate"); }
        }

        public String PurchaseAccount
        {
            get { return purchaseAccount; }
            set { purchaseAccount = value; FirePropertyChanged("PurchaseAccount"); }
        }

        public String TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; FirePropertyChanged("TaxClass"); }
        }

        public String PriceList
        {
            get { return priceList; }
            set { priceList = value; FirePropertyChanged("PriceList"); }
        }

        public String SalesPriceList
        {
            get { return salesPriceList; }
            set { salesPriceList = value; FirePropertyChanged("SalesPriceList"); }
        }

        /// <summary>
        /// Text stored as given and not checked against any list of values.
        /// </summary>
        public String VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanged("VoucherType"); }
        }

        public String Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        public String RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        public String RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanged("RefBillDate"); }
        }

        public String Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        public String RefRNo
        {
            get { return refRNo; }
            set { refRNo = value; FirePropertyChanged("RefRNo"); }
        }

        public String BarcodeNumber
        {
            get { return barcodeNumber; }
            set { barcodeNumber = value; FirePropertyChanged("BarcodeNumber"); }
        }

        public String Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        public String Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanged("Brand"); }
        }

        public String Category
        {
            get { return category; }
            set { category = value; FirePropertyChanged("Category"); }
        }

        public String SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; FirePropertyChanged("SubCategory"); }
        }

        public String Type
        {
            get { return type; }
            set { type = value; FirePropertyChanged("Type"); }
        }

        public String SubType
        {
            get { return subType; }
            set { subType = value; FirePropertyChanged("SubType"); }
        }

        public String Style
        {
            get { return style; }
            set { style = value; FirePropertyChanged("Style"); }
        }

        /// <summary>
        /// The margin values are stored independently; none is computed from rates, costs or
        /// amounts here.
        /// </summary>
        public Decimal Margin
        {
            get { return margin; }
            set { margin = value; FirePropertyChanged("Margin"); }
        }

        public Decimal BillMargin
        {
            get { return billMargin; }
            set { billMargin = value; FirePropertyChanged("BillMargin"); }
        }

        public Decimal MarginAmount
        {
            get { return marginAmount; }
            set { marginAmount = value; FirePropertyChanged("MarginAmount"); }
        }

        public Decimal NetMarginAmount
        {
            get { return netMarginAmount; }
            set { netMarginAmount = value; FirePropertyChanged("NetMarginAmount"); }
        }

        public String ParentGroup
        {
            get { return parentGroup; }
            set { parentGroup = value; FirePropertyChanged("ParentGroup"); }
        }

        public Decimal NetMargin
        {
            get { return netMargin; }
            set { netMargin = value; FirePropertyChanged("NetMargin"); }
        }

        public Boolean IsDoublePanel
        {
            get { return isDoublePanel; }
            set { isDoublePanel = value; FirePropertyChanged("IsDoublePanel"); }
        }

        public String PurchaseRateText
        {
            get { return purchaseRateText; }
            set { purchaseRateText = value; FirePropertyChanged("PurchaseRateText"); }
        }

        public String ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanged("ProductGroup"); }
        }

        /// <summary>
        /// HProduct is the first name tested in FirePropertyChanged, and a null assignment with a
        /// subscriber ends with a fresh object.
        /// </summary>
        public CommonMstData HProduct
        {
            get { return hProduct; }
            set { hProduct = value; FirePropertyChanged("HProduct"); }
        }

        public CommonMstData HBrand
        {
            get { return hBrand; }
            set { hBrand = value; FirePropertyChanged("HBrand"); }
        }

        public CommonMstData HSubCategory
        {
            get { return hSubCategory; }
            set { hSubCategory = value; FirePropertyChanged("HSubCategory"); }
        }

        public CommonMstData HSize
        {
            get { return hSize; }
            set { hSize = value; FirePropertyChanged("HSize"); }
        }

        public CommonMstData HColor
        {
            get { return hColor; }
            set { hColor = value; FirePropertyChanged("HColor"); }
        }

        /// <summary>
        /// Notifies as "HProductGroup", the exact name the null-replacement chain tests.
        /// </summary>
        public CommonMstData HProductGroup
        {
            get { return hproductGroup; }
            set { hproductGroup = value; FirePropertyChanged("HProductGroup"); }
        }

        public CommonMstData HCategory
        {
            get { return hCategory; }
            set { hCategory = value; FirePropertyChanged("HCategory"); }
        }

        /// <summary>
        /// The one PartyMstData property; its null replacement builds a PartyMstData.
        /// </summary>
        public PartyMstData HBranch
        {
            get { return hBranch; }
            set { hBranch = value; FirePropertyChanged("HBranch"); }
        }

        /// <summary>
        /// The input, output and closing purchase and sale values are stored independently; no
        /// closing value is computed from input minus output here.
        /// </summary>
        public Decimal InputPurValue
        {
            get { return inputPurValue; }
            set { inputPurValue = value; FirePropertyChanged("InputPurValue"); }
        }

        public Decimal OutputPurValue
        {
            get { return outputPurValue; }
            set { outputPurValue = value; FirePropertyChanged("OutputPurValue"); }
        }

        public Decimal InputSalValue
        {
            get { return inputSalValue; }
            set { inputSalValue = value; FirePropertyChanged("InputSalValue"); }
        }

        public Decimal OutputSalValue
        {
            get { return outputSalValue; }
            set { outputSalValue = value; FirePropertyChanged("OutputSalValue"); }
        }

        public Decimal ClosingPurValue
        {
            get { return closingPurValue; }
            set { closingPurValue = value; FirePropertyChanged("ClosingPurValue"); }
        }

        public Decimal ClosingSalValue
        {
            get { return closingSalValue; }
            set { closingSalValue = value; FirePropertyChanged("ClosingSalValue"); }
        }

        public Decimal ClosingQty
        {
            get { return closingQty; }
            set { closingQty = value; FirePropertyChanged("ClosingQty"); }
        }

        /// <summary>
        /// Cash and Card are stored as given and are not summed into any total here.
        /// </summary>
        public Decimal Cash
        {
            get { return cash; }
            set { cash = value; FirePropertyChanged("Cash"); }
        }

        public Decimal Card
        {
            get { return card; }
            set { card = value; FirePropertyChanged("Card"); }
        }

        public Decimal ExchangeAmount
        {
            get { return exchangeAmount; }
            set { exchangeAmount = value; FirePropertyChanged("ExchangeAmount"); }
        }

        public Decimal TotalSaleValue
        {
            get { return totalSaleValue; }
            set { totalSaleValue = value; FirePropertyChanged("TotalSaleValue"); }
        }

        /// <summary>
        /// Does not notify, while CommisionValue below does.
        /// </summary>
        public Decimal CommisionPercentage
        {
            get { return commisionPercentage; }
            set { commisionPercentage = value; }
        }

        public Decimal CommisionValue
        {
            get { return commisionValue; }
            set { commisionValue = value; FirePropertyChanged("CommisionValue"); }
        }

        /// <summary>
        /// ST and STRate are independent, like the other tax amount and rate pairs.
        /// </summary>
        public Decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST"); }
        }

        public Decimal STRate
        {
            get { return stRate; }
            set { stRate = value; FirePropertyChanged("STRate"); }
        }

        /// <summary>
        /// Text store without notification, kept apart from RackId and TRRack.
        /// </summary>
        public String Rack
        {
            get { return rack; }
            set { rack = value; }
        }
        #endregion

        /// <summary>
        /// The quantity of labels to print for the row (the barcode stock ageing report starts it
        /// at the balance quantity).
        /// </summary>
        public Decimal QtyToPrint
        {
            // Returns the field declared after this property; it stays 0 until something assigns
            // it.
            get { return qtyToPrint; }
            // Notifies as "QtyToPrint" on every assignment, even when the value is unchanged.
            set { qtyToPrint = value; FirePropertyChanged("QtyToPrint"); }
        }
        /// <summary>
        /// No initializer, so it starts at the decimal default of 0, like the other numeric fields
        /// that are set to 0 explicitly.
        /// </summary>
        private Decimal qtyToPrint;
    }
}
