/*
 * Holds the header of a physical stock entry as bindable state: lookup objects, strings, dates,
 * flags and totals, each behind a property. Each notifying setter writes its field and then calls
 * FirePropertyChanges, which raises PropertyChanged and, for certain names, assigns further
 * properties through their setters. That re-enters the method, so listeners see the follow-on
 * events nested inside the first one. The constructor runs before any handler can attach and
 * writes fields directly, so the Location and Party rules later find non-null objects and a
 * server-supplied entry date.
 */
using System;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Windows.Media;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Bindable header of a physical stock entry. Every notification goes through
    /// FirePropertyChanges, which also swaps null lookups for empty objects, keeps Location tied to
    /// Branch, and recomputes DueDate when Party changes.
    /// </summary>
    public class PhysicalStockEntryHeaderData : INotifyPropertyChanged
    {
        PhysicalStockEntryViewModel _viewModel;
        /// <summary>
        /// Raised on every call that reaches FirePropertyChanges while a handler is attached, even
        /// when the new value equals the old one, because no setter compares them. Rules that
        /// assign other properties raise further events while this one is still being handled.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Creates an empty object for each lookup, so bindings and the Location and Party rules
        /// can read Id, BaseData and PreferencesData without a null check. Fields are written
        /// directly, so no notifications are raised here.
        /// </summary>
        public PhysicalStockEntryHeaderData(PhysicalStockEntryViewModel viewModel)
        {
            _viewModel = viewModel;
            // Branch must be non-null before any Location notification, because the Location rule
            // reads Branch.BaseData.Id.
            this.branch = new PartyMstData();
            this.location = new CommonMstData();
            this.party = new PartyMstData();
            this.contraAccount = new PartyMstData();
            this.vatAccount = new PartyMstData();
            this.roundoffAccount = new PartyMstData();
            this.taxClass = new CommonMstData();
            this.priceList = new CommonMstData();
            this.salesPriceList = new CommonMstData();
            this.voucherType = new CommonMstData();
            this.executive = new CommonMstData();
            this.unit = new CommonMstData();
            // Product and SizeSetNew have no field initializer, so these assignments are what give
            // them a starting object. Without them both would read null until something assigns
            // them.
            this.product = new ItemMstData();
            this.brand = new CommonMstData();
            this.size = new CommonMstData();
            this.sizeSetNew = new SizeSetMstDataNew();
            // The entry date is taken from ListHelper.GetServerDate, overwriting the DateTime.Now
            // field default. DueDate, RefBillDate and AsAtDate keep the DateTime.Now values taken
            // when the object was built.
            DateTime dt = new TalleTor.Helpers.ListHelper().GetServerDate();            
            // Date is written through its field, so DueDate is not derived from it here. The first
            // Party assignment made with a handler attached is what sets DueDate to this date plus
            // the party's due days.
            this.date = dt;
        }

        #region Fields
        PartyMstData branch;
        CommonMstData location;
        PartyMstData party;
        PartyMstData contraAccount;
        PartyMstData vatAccount;
        PartyMstData roundoffAccount;
        CommonMstData taxClass;
        CommonMstData priceList;
        CommonMstData salesPriceList;
        CommonMstData voucherType;
        CommonMstData executive;
        CommonMstData unit;
        DateTime date = DateTime.Now;
        /// <summary>
        /// Each of the date initializers, here and for asAtDate, calls DateTime.Now separately and
        /// in declaration order, so the values can differ by the time between calls. Do not rely on
        /// them comparing equal.
        /// </summary>
        DateTime dueDate = DateTime.Now;
        DateTime refBillDate = DateTime.Now;
        string partyName = string.Empty;
        string partyAddress1 = string.Empty;
        string partyAddress2 = string.Empty;
        string partyCity = string.Empty;
        string partyMobileNo = string.Empty;
        string orderVNo = string.Empty;
        string deliveryVNo = string.Empty;
        string copyVNo = string.Empty;
        string refBillNo = string.Empty;
        string remarks = string.Empty;
        string lastVno = string.Empty;
        string barCode = string.Empty;
        bool isDoublePanel = false;
        /// <summary>
        /// Starts at 1 rather than 0. Only its setter changes it in this class.
        /// </summary>
        int uniqueKey = 1;
        decimal billMargin = 0;
        decimal totalQty = 0;
        decimal totalGross = 0;
        decimal totalDisc = 0;
        decimal add = 0;
        decimal less = 0;
        decimal totalNet = 0;
        decimal totalValidationQty = 0;
        string voucherSeriesNo = string.Empty;
        int voucherNo = 0;
        string voucherSeries = string.Empty;
        /// <summary>
        /// Lookups declared with an initializer are non-null from the start even though the
        /// constructor never assigns most of them. Brand and size are assigned again in the
        /// constructor.
        /// </summary>
        CommonMstData brand = new CommonMstData();
        CommonMstData size = new CommonMstData();
        CommonMstData type = new CommonMstData();
        CommonMstData subType = new CommonMstData();
        CommonMstData style = new CommonMstData();
        CommonMstData variant = new CommonMstData();
        CommonMstData color = new CommonMstData();
        CommonMstData storageBin = new CommonMstData();
        string consignmentNo = string.Empty;
        string partNo2 = string.Empty;
        CommonMstData currency = new CommonMstData();
        /// <summary>
        /// Starts at 1 rather than 0. ExchangeRate's setter accepts any value, including zero and
        /// negatives, and no rule checks it.
        /// </summary>
        decimal exchangeRate = Decimal.One;
        CommonMstData productsGroupMstType = new CommonMstData();
        CommonMstData psProduct = new CommonMstData();
        int isFSQTPQ = 0;
        CommonMstData supplier = new CommonMstData();
        CommonMstData hProduct = new CommonMstData();
        MstType pSProductsGroupMstType = new MstType();
        int import = 0;
        string auditName = string.Empty;
        string productsGroup = string.Empty;
        string productName = string.Empty;
        string productBrand = string.Empty;
        string productCategory = string.Empty;
        string toolTip = string.Empty;
        string transactedUser = string.Empty;
        long editBinId = 0;
        int manualVoucher = 0;
        DateTime asAtDate = DateTime.Now;
        bool inclusive = false;
        CommonMstData category = new CommonMstData();
        CommonMstData subCategory = new CommonMstData();
        #endregion

        /// <summary>
        /// AsAtDate has no rule in FirePropertyChanges and is not tied to Date. It keeps the
        /// DateTime.Now value taken at construction until it is assigned.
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
                FirePropertyChanges("AsAtDate");
            }
        }
        /// <summary>
        /// Read-only text of AsAtDate. AsAtDate's setter notifies only "AsAtDate", so a binding to
        /// this string is not refreshed by it.
        /// </summary>
        public string AsAtDateAsString
        {
            get
            {
                // Custom format strings use the current culture's calendar. Under a culture whose
                // default calendar is not Gregorian, the year and month here, and in every other
                // date string property of this class, follow that calendar.
                return asAtDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// ManualVoucher, EditBinId, Import and IsFSQTPQ have no rule. Any value, including a
        /// negative one, is stored and announced as given.
        /// </summary>
        public int ManualVoucher
        {
            get
            {
                return manualVoucher;
            }
            set
            {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }

        public long EditBinId
        {
            get
            {
                return editBinId;
            }
            set
            {
                editBinId = value;
                FirePropertyChanges("EditBinId");
            }
        }
       
        public string TransactedUser
        {
            get { return transactedUser; }
            set
            {
                // String setters store null as given, because only lookup properties with a rule
                // get a replacement. A string that starts as string.Empty can therefore later read
                // null.
                transactedUser = value;
                FirePropertyChanges("TransactedUser");
            }
        }
        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanges("ToolTip");
            }
        }

        /// <summary>
        /// ProductCategory, ProductBrand, ProductsGroup and ProductName are plain strings. No rule
        /// fills them from the Product, Brand or Category lookups, and none copies them back.
        /// </summary>
        public string ProductCategory
        {
            get { return productCategory; }
            set { productCategory = value; FirePropertyChanges("ProductCategory"); }
        }

        public string ProductBrand
        {
            get { return productBrand; }
            set { productBrand = value; FirePropertyChanges("ProductBrand"); }
        }
        public string ProductsGroup
        {
            get { return productsGroup; }
            set { productsGroup = value; FirePropertyChanges("ProductsGroup"); }
        }

        public string ProductName
        {
            get { return productName; }
            set { productName = value; FirePropertyChanges("ProductName"); }
        }

        public string AuditName
        {
            get { return auditName; }
            set { auditName = value; FirePropertyChanges("AuditName"); }
        }

        public int Import
        {
            get { return import; }
            set { import = value; FirePropertyChanges("Import"); }
        }

        public MstType PSProductsGroupMstType
        {
            get { return pSProductsGroupMstType; }
            set { pSProductsGroupMstType = value; FirePropertyChanges("PSProductsGroupMstType"); }
        }

        /// <summary>
        /// HProduct, Supplier, PSProduct and ProductsGroupMstType start non-null from their
        /// initializers, and the constructor does not assign them. Each gets an empty CommonMstData
        /// if set to null while a handler is attached.
        /// </summary>
        public CommonMstData HProduct
        {
            get { return hProduct; }
            set { hProduct = value; FirePropertyChanges("HProduct"); }
        }
        public CommonMstData Supplier
        {
            get
            {
                return supplier;
            }
            set
            {
                supplier = value;
                FirePropertyChanges("Supplier");
            }
        }
        public int IsFSQTPQ
        {
            get
            {
                return isFSQTPQ;
            }
            set
            {
                isFSQTPQ = value;
                FirePropertyChanges("IsFSQTPQ");
            }
        }
        public CommonMstData PSProduct
        {
            get
            {
                return psProduct;
            }
            set
            {
                psProduct = value;
                FirePropertyChanges("PSProduct");
            }
        }
        public CommonMstData ProductsGroupMstType
        {
            get
            {
                return productsGroupMstType;
            }
            set
            {
                productsGroupMstType = value;
                FirePropertyChanges("ProductsGroupMstType");
            }
        }

        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            set
            {
                exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }

        public CommonMstData Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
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
                FirePropertyChanges("PartNo2");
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
                FirePropertyChanges("ConsignmentNo");
            }
        }
        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }
        /// <summary>
        /// Type, SubType, Style, Variant and Color each have a rule that only replaces null, so
        /// none depends on another. Setting Type leaves SubType as it was.
        /// </summary>
        public CommonMstData Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
                FirePropertyChanges("Type");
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
                FirePropertyChanges("SubType");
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
                FirePropertyChanges("Style");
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
                FirePropertyChanges("Variant");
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
                FirePropertyChanges("Color");
            }
        }

        /// <summary>
        /// This property and the next seven, down to BillMargin, are stored as given. Nothing in
        /// this class sums or checks them, and none of their names has a rule in
        /// FirePropertyChanges.
        /// </summary>
        public decimal TotalValidationQty
        {
            get
            {
                return totalValidationQty;
            }
            set
            {
                totalValidationQty = value;
                FirePropertyChanges("TotalValidationQty");
            }
        }

        public decimal TotalQty
        {
            get
            {
                return totalQty;
            }
            set
            {
                totalQty = value;
                FirePropertyChanges("TotalQty");
            }
        }

        public decimal TotalGross
        {
            get
            {
                return totalGross;
            }
            set
            {
                totalGross = value;
                FirePropertyChanges("TotalGross");
            }
        }

        public decimal TotalDisc
        {
            get
            {
                return totalDisc;
            }
            set
            {
                totalDisc = value;
                FirePropertyChanges("TotalDisc");
            }
        }

        public decimal Add
        {
            get
            {
                return add;
            }
            set
            {
                add = value;
                FirePropertyChanges("Add");
            }
        }

        public decimal Less
        {
            get
            {
                return less;
            }
            set
            {
                less = value;
                FirePropertyChanges("Less");
            }
        }

        public decimal TotalNet
        {
            get
            {
                return totalNet;
            }
            set
            {
                totalNet = value;
                FirePropertyChanges("TotalNet");
            }
        }

        public decimal BillMargin
        {
            get
            {
                return billMargin;
            }
            set
            {
                billMargin = value;
                FirePropertyChanges("BillMargin");
            }
        }

        public int UniqueKey
        {
            get
            {
                return uniqueKey;
            }
            set
            {
                uniqueKey = value;
                FirePropertyChanges("UniqueKey");
            }
        }

        public bool IsDoublePanel
        {
            get
            {
                return isDoublePanel;
            }
            set
            {
                isDoublePanel = value;
                FirePropertyChanges("IsDoublePanel");
            }
        }

        /// <summary>
        /// VoucherSeries, VoucherNo and VoucherSeriesNo raise no change notification, so a binding
        /// does not see values set from code. Nothing here keeps VoucherSeriesNo in step with the
        /// other two.
        /// </summary>
        public string VoucherSeries
        {
            get
            {
                return voucherSeries;
            }
            set
            {
                voucherSeries = value;
            }
        }

        public int VoucherNo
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

        public string VoucherSeriesNo
        {
            get
            {
                return voucherSeriesNo;
            }
            set
            {
                voucherSeriesNo = value;
            }
        }

        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// These derived strings read the date field each time they are read. They raise no
        /// notification of their own, and Date's setter notifies only "Date", so a binding to them
        /// is not refreshed when the date changes. DateAsString and DateAsyyyyMMdd give the same
        /// text. The '-' in these custom formats is a literal, not the culture's date separator.
        /// </summary>
        public string DateAsString
        {
            get
            {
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
                // The day comes first here. Day 5 of month 3 gives text starting "05-03-" followed
                // by the four-digit year, while DateAsMMddyyyy gives "03-05-" for the same date.
                return date.ToString("dd-MM-yyyy");
            }
        }
        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }

        public DateTime DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                // A value set here lasts only until Party is next set while a handler is attached.
                // At that point the Party rule overwrites it from Date and the party's due days.
                dueDate = value;
                FirePropertyChanges("DueDate");
            }
        }

        /// <summary>
        /// Same rule as DateAsString: the text follows DueDate only when it is read again,
        /// including after the Party rule moves DueDate.
        /// </summary>
        public string DueDateAsString
        {
            get
            {
                return dueDate.ToString("yyyy-MM-dd");
            }
        }

        public PartyMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                // Without a handler attached, a null assigned here stays in Branch. A later
                // Location change made once a handler is attached then throws
                // NullReferenceException when the Location rule reads Branch.BaseData.
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        public CommonMstData Location
        {
            get
            {
                return location;
            }
            set
            {
                // While Branch.BaseData.Id is non-zero, including negative, any Location is kept
                // as assigned. The rule clears a Location only when no branch id is set.
                location = value;
                FirePropertyChanges("Location");
            }
        }

        public PartyMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                // Assigning Party, even the same object again, reruns the Party rule. DueDate is
                // then brought in line with the current Date and due days without being assigned
                // directly.
                party = value;
                FirePropertyChanges("Party");
            }
        }

        /// <summary>
        /// PartyName, the two address lines, PartyCity and PartyMobileNo are separate strings.
        /// Setting Party does not fill them, since the Party rule touches only DueDate.
        /// </summary>
        public string PartyName
        {
            get
            {
                return partyName;
            }
            set
            {
                partyName = value;
                FirePropertyChanges("PartyName");
            }
        }

        public string PartyAddress1
        {
            get
            {
                return partyAddress1;
            }
            set
            {
                partyAddress1 = value;
                FirePropertyChanges("PartyAddress1");
            }
        }

        public string PartyAddress2
        {
            get
            {
                return partyAddress2;
            }
            set
            {
                partyAddress2 = value;
                FirePropertyChanges("PartyAddress2");
            }
        }

        public string PartyCity
        {
            get
            {
                return partyCity;
            }
            set
            {
                partyCity = value;
                FirePropertyChanges("PartyCity");
            }
        }

        public string PartyMobileNo
        {
            get
            {
                return partyMobileNo;
            }
            set
            {
                partyMobileNo = value;
                FirePropertyChanges("PartyMobileNo");
            }
        }

        public PartyMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                // ContraAccount, VATAccount and RoundoffAccount are PartyMstData like Party. Their
                // rules only replace null, so no due date or other value follows from them.
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
        }

        public PartyMstData VATAccount
        {
            get
            {
                return vatAccount;
            }
            set
            {
                vatAccount = value;
                FirePropertyChanges("VATAccount");
            }
        }

        public PartyMstData RoundoffAccount
        {
            get
            {
                return roundoffAccount;
            }
            set
            {
                roundoffAccount = value;
                FirePropertyChanges("RoundoffAccount");
            }
        }

        /// <summary>
        /// TaxClass, PriceList, SalesPriceList, Currency and other lookups without a case in
        /// FirePropertyChanges get no null replacement. Assigning null to them leaves them null.
        /// </summary>
        public CommonMstData TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value;
                FirePropertyChanges("TaxClass");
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
                FirePropertyChanges("PriceList");
            }
        }

        public CommonMstData SalesPriceList
        {
            get
            {
                return salesPriceList;
            }
            set
            {
                salesPriceList = value;
                FirePropertyChanges("SalesPriceList");
            }
        }

        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }

        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }

        ItemMstData product;

        public ItemMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }

        SizeSetMstDataNew sizeSetNew;
        public SizeSetMstDataNew SizeSetNew
        {
            get
            {
                return sizeSetNew;
            }
            set
            {
                sizeSetNew = value;
                FirePropertyChanges("SizeSetNew");
            }
        }
        /// <summary>
        /// CopyVNo, RefBillNo and LastVNo are stored as given, with no check on format or
        /// emptiness.
        /// </summary>
        public string CopyVNo
        {
            get
            {
                return copyVNo;
            }
            set
            {
                copyVNo = value;
                FirePropertyChanges("CopyVNo");
            }
        }

        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                // No rule relates RefBillDate to Date. A reference date later than the entry date
                // is accepted as given.
                FirePropertyChanges("RefBillDate");
            }
        }

        /// <summary>
        /// Same rule as DateAsString: nothing notifies a change to this text.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        public string LastVNo
        {
            get
            {
                return lastVno;
            }
            set
            {
                lastVno = value;
                FirePropertyChanges("LastVNo");
            }
        }

        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                FirePropertyChanges("Inclusive");
            }
        }

        public string Barcode
        {
            get
            {
                return barCode;
            }
            set
            {
                barCode = value;
                // The string must equal the property name Barcode, not the field name barCode. A
                // binding to Barcode is refreshed only when the event carries the property's exact
                // name.
                FirePropertyChanges("Barcode");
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
                FirePropertyChanges("Brand");
            }
        }

        /// <summary>
        /// Category and SubCategory are independent in the same way. Setting Category leaves
        /// SubCategory as it was.
        /// </summary>
        public CommonMstData Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
                FirePropertyChanges("Category");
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
                FirePropertyChanges("SubCategory");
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
                FirePropertyChanges("Size");
            }
        }

        #region Helpers
        /// <summary>
        /// Raises PropertyChanged, then applies the rule for that property. The event fires before
        /// the rule, so a listener first sees a null value and then, through a nested setter call,
        /// the empty replacement. The names compared below must match the strings the setters pass
        /// exactly. Renaming a property without changing its string silently drops its rule.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // With no handler attached, nothing below runs. Null lookups stay null, Location is
            // not checked against Branch, and DueDate is not recomputed. Code that fills the
            // header before it is bound gets plain assignments only.
            if (PropertyChanged != null)
            {
                // A null or empty name raises no event and runs no rule, so this class never
                // raises an event with an empty name.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Handlers run synchronously here, before the rule below. If a handler assigns
                    // properties of this object, their events and rules complete before this
                    // call's rule runs.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Each name reaches at most one branch of this chain. Both == and Equals
                    // compare ordinally and case-sensitively, so "branch" matches nothing, and
                    // Equals cannot throw because the name was checked non-empty above. Of the 25
                    // names with a branch, only Location and Party do more than replace null.
                    if (propertyName == "Branch")
                    {
                        // A null Branch is announced twice: first as null by the event above, then
                        // as the new empty object by the nested setter call.
                        if (this.Branch == null)
                        {
                            // Assigning through the property re-enters this method once. The new
                            // object is non-null, so the recursion stops there. The same pattern
                            // holds for every null replacement below.
                            this.Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (this.Location == null)
                        {
                            this.Location = new CommonMstData();
                        }
                        // A location cannot be kept while no branch is chosen. When
                        // Branch.BaseData.Id is 0, any Location with an Id above 0 is cleared.
                        // This needs Branch and its BaseData to be non-null. The check runs only
                        // when Location changes, so setting Branch to an empty one later leaves
                        // the chosen Location in place.
                        if (this.Branch.BaseData.Id == 0)
                        {
                            // With Branch.BaseData.Id at 0 and a Location of Id 7, listeners get
                            // three Location events: first the object with Id 7, then null, then
                            // the empty replacement. The sequence stops there provided the
                            // replacement's Id is not above 0.
                            if (this.Location.Id > 0)
                            {
                                // Setting null re-enters this method, which replaces it with a new
                                // CommonMstData and runs the branch check again. The loop ends
                                // only when that new object's Id is 0 or less.
                                this.Location = null;
                            }
                        }
                    }
                    else if (propertyName == "Product")
                    {
                        if (this.Product == null)
                        {
                            this.Product = new ItemMstData();
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (this.StorageBin == null)
                        {
                            this.StorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Brand")
                    {
                        if (this.Brand == null)
                        {
                            this.Brand = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Type")
                    {
                        if (this.Type == null)
                        {
                            this.Type = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SubType")
                    {
                        if (this.SubType == null)
                        {
                            this.SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Style")
                    {
                        if (this.Style == null)
                        {
                            this.Style = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Variant")
                    {
                        if (this.Variant == null)
                        {
                            this.Variant = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SubCategory")
                    {
                        if (this.SubCategory == null)
                        {
                            this.SubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Category")
                    {
                        if (this.Category == null)
                        {
                            this.Category = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Color")
                    {
                        if (this.Color == null)
                        {
                            this.Color = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Size")
                    {
                        if (this.Size == null)
                        {
                            this.Size = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        // A handler reacting to the Party event still reads the old DueDate,
                        // because the rule assigns DueDate only after that event. The new value
                        // arrives in a DueDate event that follows.
                        if (this.Party == null)
                        {
                            // When Party arrives null, the nested setter call already computes
                            // DueDate from the empty party. The line below then computes it again
                            // with the same result.
                            this.Party = new PartyMstData();
                        }
                        // DueDate is the entry date plus the party's due days, so 30 due days
                        // gives a date 30 days after Date. It uses the date as it stands when
                        // Party is set, and changing Date afterwards does not move DueDate. A null
                        // PreferencesData throws here. A result outside the DateTime range makes
                        // AddDays throw ArgumentOutOfRangeException.
                        this.DueDate = this.date.AddDays(this.party.PreferencesData.DueDays);
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (this.ContraAccount == null)
                        {
                            this.ContraAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "VATAccount")
                    {
                        if (this.VATAccount == null)
                        {
                            this.VATAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (this.RoundoffAccount == null)
                        {
                            this.RoundoffAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (this.VoucherType == null)
                        {
                            this.VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (this.Executive == null)
                        {
                            this.Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SizeSetNew")
                    {
                        if (this.SizeSetNew == null)
                        {
                            this.SizeSetNew = new SizeSetMstDataNew();
                        }
                    }
                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        if (this.ProductsGroupMstType == null)
                        {
                            this.ProductsGroupMstType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("PSProductsGroupMstType"))
                    {
                        // This one holds an MstType rather than a CommonMstData, so its empty
                        // replacement is an MstType as well.
                        if (this.PSProductsGroupMstType == null)
                        {
                            this.PSProductsGroupMstType = new MstType();
                        }
                    }
                    else if (propertyName == "PSProduct")
                    {
                        if (this.PSProduct == null)
                        {
                            this.PSProduct = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Supplier")
                    {
                        if (this.Supplier == null)
                        {
                            this.Supplier = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HProduct")
                    {
                        // Names with no branch, such as Date, TaxClass, Currency or any string or
                        // number property, end here with only the event raised.
                        if (this.HProduct == null)
                        {
                            this.HProduct = new CommonMstData();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
