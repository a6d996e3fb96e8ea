/*
 * Keeps the header and the totals of a stock audit voucher as two bindable classes. Each setter
 * stores its value and then calls a FirePropertyChanges routine, which raises PropertyChanged and,
 * only while a handler is attached, runs follow-ups. Those follow-ups assign other properties
 * through their setters, so one assignment can cascade into several notifications. In the header
 * they swap null reference values for empty instances, clear a location that has no branch, and
 * derive DueDate from Date and the party. In the totals they recompute BillValue and Roundoff from
 * Net, Charges, Deductions, BillDisc and RoundoffType, and then Balance from BillValue, TDS,
 * Payments and Adjusted, so the view has to subscribe before values are set.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using System.Windows;
using TalleTor.DataModel;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Header of a stock audit voucher, bound to the view through INotifyPropertyChanged.
    /// Reference-type properties start as empty instances. While a handler is attached, a null
    /// assignment to most of them is replaced by a new empty instance. Setting Party also derives
    /// DueDate.
    /// </summary>
    public class StockAuditHeaderData : INotifyPropertyChanged
    {
        #region Fields

        StockAuditViewModel _viewModel;

        /// <summary>
        /// Date, DueDate and RefBillDate start at the current local date and time, not at midnight.
        /// The time part carries into DueDate when it is derived from Date.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime dueDate = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;

        /// <summary>
        /// Read by the Location follow-up through Branch.BaseData.Id. It gets an empty instance in
        /// the constructor, and while a handler is attached a later null assignment is swapped for
        /// one again, so that read finds a Branch object. BaseData itself is not checked here.
        /// </summary>
        private PartyMstData branch;
        private CommonMstData location;

        /// <summary>
        /// These party text fields start as empty strings. FirePropertyChanges has no follow-up for
        /// them, so a null assignment is stored and returned as null, and setting Party does not
        /// copy any of its details into them.
        /// </summary>
        private string partyName = String.Empty;
        private string partyAddress1 = String.Empty;
        private string partyAddress2 = String.Empty;
        private string partyCity = String.Empty;
        private string partyMobileNo = String.Empty;

        /// <summary>
        /// Read without a null check when Party changes, because the DueDate follow-up dereferences
        /// party and then its PreferencesData. The constructor's empty instance means an assignment
        /// of null made with a handler attached still ends with a party object in place.
        /// </summary>
        private PartyMstData party;

        /// <summary>
        /// Reference and remark strings start empty and are stored exactly as assigned. No
        /// trimming, length check or null replacement happens for them in this class.
        /// </summary>
        private string orderVNo = String.Empty;
        private string deliveryVNo = String.Empty;
        private string copyVNo = String.Empty;
        private string refBillNo = String.Empty;
        private string remarks = String.Empty;
        private string lastVno = String.Empty;
        private string barCode = String.Empty;

        private PartyMstData contraAccount;

        private PartyMstData vatAccount;

        private PartyMstData roundoffAccount;

        private CommonMstData taxClass;

        private CommonMstData priceList;

        /// <summary>
        /// Unlike PriceList, a null SalesPriceList is stored as given, because FirePropertyChanges
        /// has no follow-up for this name.
        /// </summary>
        private CommonMstData salesPriceList;

        private CommonMstData voucherType;

        private CommonMstData executive;

        private CommonMstData unit;

        private ItemMstData product;

        CommonMstData brand = new CommonMstData();

        CommonMstData size = new CommonMstData();

        bool isDoublePanel = false;

        SizeSetMstDataNew sizeSetNew;

        /// <summary>
        /// Starts at 1 rather than 0. The setter stores any value and raises UniqueKey, and nothing
        /// in this class checks that the key is unique or positive.
        /// </summary>
        int uniqueKey = 1;

        /// <summary>
        /// Stored and raised only. It is not linked to MarginAmount in StockAuditSummaryData, and
        /// no amount here is recomputed from it.
        /// </summary>
        decimal billMargin = 0;

        /// <summary>
        /// Header totals are plain stored values. Nothing in this class sums them, derives TotalNet
        /// from TotalGross, TotalDisc, Add and Less, or copies them from StockAuditSummaryData, so
        /// the caller has to set each one to keep them consistent.
        /// </summary>
        decimal totalQty = 0, totalGross = 0, totalDisc = 0, add = 0, less = 0, totalNet = 0,
            totalValidationQty = 0;
        /// <summary>
        /// VoucherSeries, VoucherNo and VoucherSeriesNo are stored separately. VoucherSeriesNo is
        /// not built from the other two here, so a caller that changes the series or the number
        /// must update the combined value itself.
        /// </summary>
        string voucherSeriesNo = String.Empty;
        int voucherNo = 0;
        string voucherSeries = String.Empty;
        CommonMstData type = new CommonMstData();
        CommonMstData subType = new CommonMstData();
        CommonMstData style = new CommonMstData();
        CommonMstData variant = new CommonMstData();
        CommonMstData color = new CommonMstData();
        CommonMstData storageBin = new CommonMstData();

        string consignmentNo = string.Empty;
        string partNo2 = string.Empty;
        /// <summary>
        /// Currency has no follow-up in FirePropertyChanges. Unlike every other reference field
        /// initialised in this block, a null assignment is therefore kept, and readers have to
        /// allow for it.
        /// </summary>
        CommonMstData currency = new CommonMstData();
        /// <summary>
        /// Starts at 1 rather than 0. The setter accepts any value, zero and negatives included,
        /// and no amount in this class is multiplied by it.
        /// </summary>
        decimal exchangeRate = 1;
        CommonMstData productsGroupMstType = new CommonMstData();
        CommonMstData psProduct = new CommonMstData();
        int isFSQTPQ = 0;
        CommonMstData supplier = new CommonMstData();
        CommonMstData hProduct = new CommonMstData();
        MstType pSProductsGroupMstType = new MstType();
        int import = 0;
        /// <summary>
        /// Stored and raised only. No amount in this header or in StockAuditSummaryData is
        /// recomputed when it changes.
        /// </summary>
        bool inclusive = false;
        /// <summary>
        /// Category and SubCategory are created only by these field initializers, because the
        /// constructor does not assign them. They are still non-null from the start, and their null
        /// assignments are replaced like the others.
        /// </summary>
        CommonMstData category=new CommonMstData();
        CommonMstData subCategory=new CommonMstData();
        #endregion

        #region Constructor

        /// <summary>
        /// Every reference property starts as an empty instance rather than null, so bindings and
        /// the checks in FirePropertyChanges do not meet a null property before anything is
        /// selected. Brand and size are created again here, replacing the instances from their
        /// field initializers.
        /// </summary>
        public StockAuditHeaderData(StockAuditViewModel viewModel)
        {
            _viewModel = viewModel;

            // The constructor writes fields directly instead of going through the setters. No
            // PropertyChanged is raised and none of the follow-ups run, so DueDate in particular
            // is not derived here and keeps its DateTime.Now start value.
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
            this.product = new ItemMstData();
            this.brand = new CommonMstData();
            this.size = new CommonMstData();
            this.sizeSetNew = new SizeSetMstDataNew();
        }

        #endregion

        #region Properties

        /// <summary>
        /// No setter in this class compares the new value with the current one. Assigning an
        /// unchanged value therefore still raises PropertyChanged and reruns whatever follow-up its
        /// name has.
        /// </summary>
        public int Import
        {
            get
            {
                return this.import;
            }
            set
            {
                this.import = value;
                this.FirePropertyChanges("Import");
            }
        }

        /// <summary>
        /// Unlike ProductsGroupMstType, which holds a CommonMstData, this holds an MstType, and its
        /// null replacement is a new MstType.
        /// </summary>
        public MstType PSProductsGroupMstType
        {
            get
            {
                return this.pSProductsGroupMstType;
            }
            set
            {
                this.pSProductsGroupMstType = value;
                this.FirePropertyChanges("PSProductsGroupMstType");
            }
        }

        public CommonMstData HProduct
        {
            get
            {
                return this.hProduct;
            }
            set
            {
                this.hProduct = value;
                this.FirePropertyChanges("HProduct");
            }
        }

        public CommonMstData Supplier
        {
            get
            {
                return this.supplier;
            }
            set
            {
                this.supplier = value;
                this.FirePropertyChanges("Supplier");
            }
        }

        public int IsFSQTPQ
        {
            get
            {
                return this.isFSQTPQ;
            }
            set
            {
                this.isFSQTPQ = value;
                this.FirePropertyChanges("IsFSQTPQ");
            }
        }

        public CommonMstData PSProduct
        {
            get
            {
                return this.psProduct;
            }
            set
            {
                this.psProduct = value;
                this.FirePropertyChanges("PSProduct");
            }
        }

        public CommonMstData ProductsGroupMstType
        {
            get
            {
                return this.productsGroupMstType;
            }
            set
            {
                this.productsGroupMstType = value;
                this.FirePropertyChanges("ProductsGroupMstType");
            }
        }

        public decimal ExchangeRate
        {
            get
            {
                return this.exchangeRate;
            }
            set
            {
                this.exchangeRate = value;
                this.FirePropertyChanges("ExchangeRate");
            }
        }

        public CommonMstData Currency
        {
            get
            {
                return this.currency;
            }
            set
            {
                this.currency = value;
                this.FirePropertyChanges("Currency");
            }
        }

        public string PartNo2
        {
            get
            {
                return this.partNo2;
            }
            set
            {
                this.partNo2 = value;
                this.FirePropertyChanges("PartNo2");
            }
        }

        public string ConsignmentNo
        {
            get
            {
                return this.consignmentNo;
            }
            set
            {
                this.consignmentNo = value;
                this.FirePropertyChanges("ConsignmentNo");
            }
        }

        public CommonMstData StorageBin
        {
            get
            {
                return this.storageBin;
            }
            set
            {
                this.storageBin = value;
                this.FirePropertyChanges("StorageBin");
            }
        }

        public CommonMstData Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
                this.FirePropertyChanges("Type");
            }
        }

        public CommonMstData SubType
        {
            get
            {
                return this.subType;
            }
            set
            {
                this.subType = value;
                this.FirePropertyChanges("SubType");
            }
        }

        public CommonMstData Style
        {
            get
            {
                return this.style;
            }
            set
            {
                this.style = value;
                this.FirePropertyChanges("Style");
            }
        }

        public CommonMstData Variant
        {
            get
            {
                return this.variant;
            }
            set
            {
                this.variant = value;
                this.FirePropertyChanges("Variant");
            }
        }

        public CommonMstData Color
        {
            get
            {
                return this.color;
            }
            set
            {
                this.color = value;
                this.FirePropertyChanges("Color");
            }
        }

        /// <summary>
        /// Kept separately from TotalQty. Setting either one neither changes nor checks the other.
        /// </summary>
        public decimal TotalValidationQty
        {
            get
            {
                return this.totalValidationQty;
            }
            set
            {
                this.totalValidationQty = value;
                this.FirePropertyChanges("TotalValidationQty");
            }
        }

        public decimal TotalQty
        {
            get
            {
                return this.totalQty;
            }
            set
            {
                this.totalQty = value;
                this.FirePropertyChanges("TotalQty");
            }
        }

        public decimal TotalGross
        {
            get
            {
                return this.totalGross;
            }
            set
            {
                this.totalGross = value;
                this.FirePropertyChanges("TotalGross");
            }
        }

        public decimal TotalDisc
        {
            get
            {
                return this.totalDisc;
            }
            set
            {
                this.totalDisc = value;
                this.FirePropertyChanges("TotalDisc");
            }
        }

        public decimal Add
        {
            get
            {
                return this.add;
            }
            set
            {
                this.add = value;
                this.FirePropertyChanges("Add");
            }
        }

        public decimal Less
        {
            get
            {
                return this.less;
            }
            set
            {
                this.less = value;
                this.FirePropertyChanges("Less");
            }
        }

        /// <summary>
        /// Not computed from the other totals. Changing TotalGross, TotalDisc, Add or Less leaves
        /// TotalNet as it was until it is assigned.
        /// </summary>
        public decimal TotalNet
        {
            get
            {
                return this.totalNet;
            }
            set
            {
                this.totalNet = value;
                this.FirePropertyChanges("TotalNet");
            }
        }

        public decimal BillMargin
        {
            get
            {
                return this.billMargin;
            }
            set
            {
                this.billMargin = value;
                this.FirePropertyChanges("BillMargin");
            }
        }

        public int UniqueKey
        {
            get
            {
                return this.uniqueKey;
            }
            set
            {
                this.uniqueKey = value;
                this.FirePropertyChanges("UniqueKey");
            }
        }

        public bool IsDoublePanel
        {
            get
            {
                return this.isDoublePanel;
            }
            set
            {
                this.isDoublePanel = value;
                this.FirePropertyChanges("IsDoublePanel");
            }
        }


        /// <summary>
        /// This setter, like those of VoucherNo and VoucherSeriesNo, raises no change notification.
        /// A bound view is therefore not refreshed when the value is assigned from code.
        /// </summary>
        public string VoucherSeries
        {
            get
            {
                return this.voucherSeries;
            }
            set
            {
                this.voucherSeries = value;
            }
        }


        public int VoucherNo
        {
            get
            {
                return this.voucherNo;
            }
            set
            {
                this.voucherNo = value;
            }
        }


        public string VoucherSeriesNo
        {
            get
            {
                return this.voucherSeriesNo;
            }
            set
            {
                this.voucherSeriesNo = value;
            }
        }


        /// <summary>
        /// Setting Date raises only Date. DateAsString and the other Date-derived text properties
        /// never raise notifications of their own, so a view bound to them is not told when Date
        /// changes.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
                this.FirePropertyChanges("Date");
            }
        }

        public string DateAsString
        {
            get
            {
                // Same text as DateAsyyyyMMdd. The hyphens in the pattern are literal, so the
                // output does not follow the culture's date separator.
                return date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Gives the same text as DateAsString. Month and day are zero-padded to two digits and the
        /// year to four, and the time part of date is dropped.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Day first, then month. Like the other text forms it keeps only the date part, so the
        /// time carried over from DateTime.Now does not show.
        /// </summary>
        public string DateAsddMMyyyy  //25-12-2019
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }

        /// <summary>
        /// Month first. If this text is parsed with a day-first pattern, day and month swap
        /// whenever both are 12 or less, and parsing fails when the day is above 12.
        /// </summary>
        public string DateAsMMddyyyy  //12-25-2019
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// Assigned from Date and the party's due days whenever Party is set while a handler is
        /// attached. Changing Date later does not move it, and a direct assignment holds until
        /// Party is set again.
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                return this.dueDate;
            }
            set
            {
                this.dueDate = value;
                this.FirePropertyChanges("DueDate");
            }
        }

        /// <summary>
        /// Uses the same yyyy-MM-dd pattern as DateAsString, with literal hyphens.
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
                return this.branch;
            }
            set
            {
                this.branch = value;
                this.FirePropertyChanges("Branch");
            }
        }

        public CommonMstData Location
        {
            get
            {
                return this.location;
            }
            set
            {
                this.location = value;
                this.FirePropertyChanges("Location");
            }
        }

        /// <summary>
        /// With a handler attached, setting a party raises Party and then DueDate. Setting null
        /// raises Party with null, then Party with the empty instance, and then DueDate twice:
        /// first from the nested call and then from this one.
        /// </summary>
        public PartyMstData Party
        {
            get
            {
                return this.party;
            }
            set
            {
                this.party = value;
                this.FirePropertyChanges("Party");
            }
        }
        public CommonMstData Brand
        {
            get
            {
                return this.brand;
            }
            set
            {
                this.brand = value;
                this.FirePropertyChanges("Brand");
            }
        }

        public CommonMstData Category
        {
            get
            {
                return this.category;
            }
            set
            {
                this.category = value;
                this.FirePropertyChanges("Category");
            }
        }

        public CommonMstData SubCategory
        {
            get
            {
                return this.subCategory;
            }
            set
            {
                this.subCategory = value;
                this.FirePropertyChanges("SubCategory");
            }
        }

        public CommonMstData Size
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
                this.FirePropertyChanges("Size");
            }
        }

        /// <summary>
        /// Setting Party does not fill PartyName or the address, city and mobile fields. They keep
        /// whatever was last assigned to them.
        /// </summary>
        public string PartyName
        {
            get
            {
                return this.partyName;
            }
            set
            {
                this.partyName = value;
                this.FirePropertyChanges("PartyName");
            }
        }
        public string PartyAddress1
        {
            get
            {
                return this.partyAddress1;
            }
            set
            {
                this.partyAddress1 = value;
                this.FirePropertyChanges("PartyAddress1");
            }
        }
        public string PartyAddress2
        {
            get
            {
                return this.partyAddress2;
            }
            set
            {
                this.partyAddress2 = value;
                this.FirePropertyChanges("PartyAddress2");
            }
        }
        public string PartyCity
        {
            get
            {
                return this.partyCity;
            }
            set
            {
                this.partyCity = value;
                this.FirePropertyChanges("PartyCity");
            }
        }
        public string PartyMobileNo
        {
            get
            {
                return this.partyMobileNo;
            }
            set
            {
                this.partyMobileNo = value;
                this.FirePropertyChanges("PartyMobileNo");
            }
        }

        public PartyMstData ContraAccount
        {
            get
            {
                return this.contraAccount;
            }
            set
            {
                this.contraAccount = value;
                this.FirePropertyChanges("ContraAccount");
            }
        }

        public PartyMstData VATAccount
        {
            get
            {
                return this.vatAccount;
            }
            set
            {
                this.vatAccount = value;
                this.FirePropertyChanges("VATAccount");
            }
        }

        public PartyMstData RoundoffAccount
        {
            get
            {
                return this.roundoffAccount;
            }
            set
            {
                this.roundoffAccount = value;
                this.FirePropertyChanges("RoundoffAccount");
            }
        }

        public CommonMstData TaxClass
        {
            get
            {
                return this.taxClass;
            }
            set
            {
                this.taxClass = value;
                this.FirePropertyChanges("TaxClass");
            }
        }

        public CommonMstData PriceList
        {
            get
            {
                return this.priceList;
            }
            set
            {
                this.priceList = value;
                this.FirePropertyChanges("PriceList");
            }
        }

        public CommonMstData SalesPriceList
        {
            get
            {
                return this.salesPriceList;
            }
            set
            {
                this.salesPriceList = value;
                this.FirePropertyChanges("SalesPriceList");
            }
        }

        public CommonMstData VoucherType
        {
            get
            {
                return this.voucherType;
            }
            set
            {
                this.voucherType = value;
                this.FirePropertyChanges("VoucherType");
            }
        }

        public CommonMstData Executive
        {
            get
            {
                return this.executive;
            }
            set
            {
                this.executive = value;
                this.FirePropertyChanges("Executive");
            }
        }

        public ItemMstData Product
        {
            get
            {
                return this.product;
            }
            set
            {
                this.product = value;
                this.FirePropertyChanges("Product");
            }
        }

        public SizeSetMstDataNew SizeSetNew
        {
            get
            {
                return this.sizeSetNew;
            }
            set
            {
                this.sizeSetNew = value;
                this.FirePropertyChanges("SizeSetNew");
            }
        }

        public string CopyVNo
        {
            get
            {
                return this.copyVNo;
            }
            set
            {
                this.copyVNo = value;
                this.FirePropertyChanges("CopyVNo");
            }
        }
        public string RefBillNo
        {
            get
            {
                return this.refBillNo;
            }
            set
            {
                this.refBillNo = value;
                this.FirePropertyChanges("RefBillNo");
            }
        }
        /// <summary>
        /// Independent of Date and DueDate. It starts at DateTime.Now and changes only when
        /// assigned, never because Date or Party changed.
        /// </summary>
        public DateTime RefBillDate
        {
            get
            {
                return this.refBillDate;
            }
            set
            {
                this.refBillDate = value;
                this.FirePropertyChanges("RefBillDate");
            }
        }

        public string RefBillDateAsString
        {
            get
            {
                // Uses the same yyyy-MM-dd pattern as DateAsString.
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
                this.FirePropertyChanges("Remarks");
            }
        }

        public string LastVNo
        {
            get
            {
                return this.lastVno;
            }
            set
            {
                this.lastVno = value;
                this.FirePropertyChanges("LastVNo");
            }
        }

        public bool Inclusive
        {
            get
            {
                return this.inclusive;
            }
            set
            {
                this.inclusive = value;
                this.FirePropertyChanges("Inclusive");
            }
        }

        /// <summary>
        /// The property is Barcode while its field is barCode. The name raised is Barcode, matching
        /// the property, and that is the path a binding must use.
        /// </summary>
        public string Barcode
        {
            get
            {
                return this.barCode;
            }
            set
            {
                this.barCode = value;
                this.FirePropertyChanges("Barcode");
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Handlers run synchronously inside each setter, before the follow-ups in
        /// FirePropertyChanges. A Party handler, for example, sees the new party while DueDate
        /// still holds its old value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged and then applies per-property follow-ups. Everything here,
        /// including the null replacements and the due date, only happens while at least one
        /// handler is attached. A value assigned before the view subscribes is stored as given,
        /// null included.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                // Every caller in this class passes a non-empty literal name, so this test passes
                // for all of them.
                if (String.IsNullOrEmpty(propertyName) == false)
                {
                    // Raised before the follow-ups below, so a handler sees the assigned value,
                    // null included. Names with no follow-up below, such as Currency,
                    // SalesPriceList, Remarks, Date and the totals, get only this notification.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // A null assignment is replaced by an empty instance through the property
                    // setter, which re-enters this method. Listeners therefore see two
                    // notifications for the same name, first with null and then with the empty
                    // instance. The same pattern holds for the other reference properties below.
                    if (propertyName == "Branch")
                    {
                        if (this.Branch == null)
                        {
                            this.Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (this.Location == null)
                        {
                            // The null location is replaced before the Id check below, so that
                            // check reads an instance. The replacement's own nested call runs the
                            // same branch check as well.
                            this.Location = new CommonMstData();
                        }
                        // This reads Branch.BaseData.Id, so Branch and its BaseData must not be
                        // null at this point. A location with a positive Id is kept only when the
                        // branch Id is non-zero. Otherwise the location is cleared, and the null
                        // assignment re-enters this method and becomes an empty instance. Setting
                        // Branch afterwards does not re-check Location, so the branch has to be
                        // chosen first.
                        if (this.Branch.BaseData.Id == 0)
                        {
                            // For example, with Branch Id 0 and a location of Id 7, listeners see
                            // Location three times: the chosen location, then null, then the
                            // replacement instance. A location whose Id is 0 or below is kept even
                            // without a branch, and any location is kept once the branch Id is
                            // non-zero.
                            if (this.Location.Id > 0)
                            {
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
                        if (this.Party == null)
                        {
                            this.Party = new PartyMstData();
                        }
                        // DueDate is Date plus the party's due days, e.g. 10 March with DueDays 30
                        // gives 9 April, keeping Date's time of day. PreferencesData must not be
                        // null. For a null party this runs twice, once from the nested call for
                        // the empty instance, with the same result.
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
                    else if (propertyName == "TaxClass")
                    {
                        if (this.TaxClass == null)
                        {
                            this.TaxClass = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (this.PriceList == null)
                        {
                            this.PriceList = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Date")
                    {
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
                        // Equals on a string compares ordinally and case-sensitively, exactly like
                        // the == used for the other names. Mixing the two forms does not change
                        // which branch is taken.
                        if (this.ProductsGroupMstType == null)
                        {
                            this.ProductsGroupMstType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("PSProductsGroupMstType"))
                    {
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

    /// <summary>
    /// Totals of a stock audit voucher. BillValue, Roundoff, AfterTDS and Balance are derived in
    /// FirePropertyChanges from the other amounts. A value assigned to them directly is overwritten
    /// the next time one of their inputs changes while a handler is attached.
    /// </summary>
    public class StockAuditSummaryData : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// These amounts are stored and raised but feed no calculation in this class. Net is not
        /// derived from Gross, Disc or the taxes here, so the caller must set Net itself for the
        /// round-off to see the result.
        /// </summary>
        decimal qty = 0, qtyInBase = 0, gross = 0, disc = 0, grossMinusDisc = 0,assVal = 0, st = 0,
            edCess = 0, shEdCess = 0, vat = 0, cst = 0, net = 0,charges = 0, deductions = 0;

        /// <summary>
        /// Starts as an empty instance so the round-off can read RoundoffType.Name before a type is
        /// chosen, and then falls through to whole-rupee rounding.
        /// </summary>
        MstType roundoffType = new MstType();

        /// <summary>
        /// billValue, roundoff, balance and afterTDS are written by the follow-ups. billDiscRate,
        /// billDisc, adjusted, payments and tdsAmounttoDeduct are inputs, and marginAmount is
        /// stored only.
        /// </summary>
        decimal roundoff = 0, billDiscRate = 0, billDisc = 0, billValue = 0,
            adjusted = 0, payments = 0, balance = 0, tdsAmounttoDeduct = 0, afterTDS = 0,
            marginAmount = 0;

        /// <summary>
        /// Add and Less do not enter the round-off amount here; only Charges and Deductions do.
        /// Raising Add therefore leaves BillValue and Balance unchanged, and LBT, SGross, PQty and
        /// DQty are also stored only.
        /// </summary>
        decimal add = 0, less = 0, lBT = 0, sGross = 0, pQty = 0, dQty = 0;

        #endregion

        #region Constructor

        /// <summary>
        /// All amounts start at zero and RoundoffType at an empty instance. BillValue, Roundoff and
        /// Balance therefore stay at zero until an input changes while a handler is attached.
        /// </summary>
        public StockAuditSummaryData()
        {
            
        }
        #endregion

        #region Properties

        public decimal PQty
        {
            get
            {
                return this.pQty;
            }
            set
            {
                this.pQty = value;
                this.FirePropertyChanges("PQty");
            }
        }


        public decimal DQty
        {
            get
            {
                return this.dQty;
            }
            set
            {
                this.dQty = value;
                this.FirePropertyChanges("DQty");
            }
        }

        public decimal SGross
        {
            get
            {
                return this.sGross;
            }
            set
            {
                this.sGross = value;
                this.FirePropertyChanges("SGross");
            }
        }
        public decimal LBT
        {
            get
            {
                return this.lBT;
            }
            set
            {
                this.lBT = value;
                this.FirePropertyChanges("LBT");
            }
        }

        /// <summary>
        /// Raises Charges and then reruns the round-off. That raises BillValue, then AfterTDS when
        /// TDS is positive, then Balance, and finally Roundoff, in that order.
        /// </summary>
        public decimal Charges
        {
            get
            {
                return this.charges;
            }
            set
            {
                this.charges = value;
                FirePropertyChanges("Charges");
            }
        }

        public decimal Deductions
        {
            get
            {
                return this.deductions;
            }
            set
            {
                this.deductions = value;
                FirePropertyChanges("Deductions");
            }
        }

        /// <summary>
        /// Choosing a type reruns the round-off at once. For an amount of 1234.75, switching from
        /// Nearest Rupee to Lowest Rupee moves BillValue from 1235 to 1234 and Roundoff from 0.25
        /// to -0.75.
        /// </summary>
        public MstType RoundoffType
        {
            get
            {
                return this.roundoffType;
            }
            set
            {
                this.roundoffType = value;

                FirePropertyChanges("RoundoffType");
            }
        }

        /// <summary>
        /// Stored only. BillDisc is not derived from this rate, so a caller that changes the rate
        /// must also set BillDisc, and do so before setting an amount that triggers the round-off.
        /// </summary>
        public decimal BillDiscRate
        {
            get
            {
                return this.billDiscRate;
            }
            set
            {
                this.billDiscRate = value;
                this.FirePropertyChanges("BillDiscRate");
            }
        }

        /// <summary>
        /// Subtracted from the amount to round, so a positive BillDisc lowers BillValue the next
        /// time the round-off runs. For example, Net 1000 and BillDisc 12.40 give 987.60, which
        /// Nearest Rupee rounds to 988 with Roundoff 0.40.
        /// </summary>
        public decimal BillDisc
        {
            get
            {
                return this.billDisc;
            }
            set
            {
                this.billDisc = value;
                this.FirePropertyChanges("BillDisc");
            }
        }

        /// <summary>
        /// Payments and Adjusted recompute only Balance, and AfterTDS when TDS is positive.
        /// BillValue and Roundoff keep their values.
        /// </summary>
        public decimal Payments
        {
            get
            {
                return this.payments;
            }
            set
            {
                this.payments = value;
                this.FirePropertyChanges("Payments");
            }
        }

        public decimal Adjusted
        {
            get
            {
                return this.adjusted;
            }
            set
            {
                this.adjusted = value;
                this.FirePropertyChanges("Adjusted");
            }
        }

        public decimal Balance
        {
            get
            {
                return this.balance;
            }
            set
            {
                this.balance = value;
                this.FirePropertyChanges("Balance");
            }
        }

        public decimal Qty
        {
            get
            {
                return this.qty;
            }
            set
            {
                this.qty = value;
                this.FirePropertyChanges("Qty");
            }
        }

        public decimal QtyInBase
        {
            get
            {
                return this.qtyInBase;
            }
            set
            {
                this.qtyInBase = value;
                this.FirePropertyChanges("QtyInBase");
            }
        }

        public decimal Gross
        {
            get
            {
                return this.gross;
            }
            set
            {
                this.gross = value;
                this.FirePropertyChanges("Gross");
            }
        }

        public decimal Disc
        {
            get
            {
                return this.disc;
            }
            set
            {
                this.disc = value;
                this.FirePropertyChanges("Disc");
            }
        }
        public decimal GrossMinusDisc
        {
            get
            {
                return this.grossMinusDisc;
            }
            set
            {
                this.grossMinusDisc = value;
                this.FirePropertyChanges("GrossMinusDisc");
            }
        }

        public decimal AssVal
        {
            get
            {
                return this.assVal;
            }
            set
            {
                this.assVal = value;
                this.FirePropertyChanges("AssVal");
            }
        }

        public decimal ST
        {
            get
            {
                return this.st;
            }
            set
            {
                this.st = value;
                this.FirePropertyChanges("ST");
            }
        }

        public decimal EdCess
        {
            get
            {
                return this.edCess;
            }
            set
            {
                this.edCess = value;
                this.FirePropertyChanges("EdCess");
            }
        }

        public decimal SHEdCess
        {
            get
            {
                return this.shEdCess;
            }
            set
            {
                this.shEdCess = value;
                this.FirePropertyChanges("SHEdCess");
            }
        }

        public decimal VAT
        {
            get
            {
                return this.vat;
            }
            set
            {
                this.vat = value;
                this.FirePropertyChanges("VAT");
            }
        }

        public decimal CST
        {
            get
            {
                return this.cst;
            }
            set
            {
                this.cst = value;
                this.FirePropertyChanges("CST");
            }
        }
        /// <summary>
        /// With a handler attached, one assignment raises Net, then BillValue, then AfterTDS if TDS
        /// is positive, then Balance, and last Roundoff. A handler that reads Roundoff on the
        /// BillValue notification still sees the old value.
        /// </summary>
        public decimal Net
        {
            get
            {
                return this.net;
            }
            set
            {
                this.net = value;
                this.FirePropertyChanges("Net");
            }
        }

        /// <summary>
        /// Has no follow-up. A direct assignment changes neither BillValue nor Balance, and the
        /// next round-off overwrites it.
        /// </summary>
        public decimal Roundoff
        {
            get
            {
                return this.roundoff;
            }
            set
            {
                this.roundoff = value;
                this.FirePropertyChanges("Roundoff");
            }
        }

        /// <summary>
        /// A direct assignment skips rounding. Balance is recomputed from the given value, but
        /// Roundoff keeps its old value and no longer matches BillValue minus the unrounded amount
        /// until the round-off runs again.
        /// </summary>
        public decimal BillValue
        {
            get
            {
                return this.billValue;
            }
            set
            {
                this.billValue = value;
                this.FirePropertyChanges("BillValue");
            }
        }

        /// <summary>
        /// Read only by the Balance follow-up, where a positive value routes Balance through
        /// AfterTDS. It is not compared with BillValue, so TDS above BillValue gives a negative
        /// AfterTDS, e.g. BillValue 50 and TDS 80 give -30.
        /// </summary>
        public decimal TDSAmounttoDeduct
        {
            get
            {
                return this.tdsAmounttoDeduct;
            }
            set
            {
                this.tdsAmounttoDeduct = value;
                this.FirePropertyChanges("TDSAmounttoDeduct");
            }
        }

        /// <summary>
        /// Has no follow-up. Balance never uses a directly assigned AfterTDS, because the Balance
        /// follow-up writes AfterTDS itself just before reading it and ignores it when TDS is zero
        /// or below.
        /// </summary>
        public decimal AfterTDS
        {
            get
            {
                return this.afterTDS;
            }
            set
            {
                this.afterTDS = value;
                this.FirePropertyChanges("AfterTDS");
            }
        }

        public decimal MarginAmount
        {
            get
            {
                return this.marginAmount;
            }
            set
            {
                this.marginAmount = value;

                this.FirePropertyChanges("MarginAmount");
            }
        }

        public Decimal Add
        {
            get
            {
                return this.add;
            }
            set
            {
                this.add = value;
                this.FirePropertyChanges("Add");
            }
        }

        public Decimal Less
        {
            get
            {
                return this.less;
            }
            set
            {
                this.less = value;
                this.FirePropertyChanges("Less");
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Handlers are called from inside the setters. A handler that assigns another amount
        /// therefore re-enters FirePropertyChanges before the first call has finished its
        /// follow-ups.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Besides raising PropertyChanged, this keeps the derived amounts in step. Net, Charges,
        /// Deductions and RoundoffType recompute BillValue and Roundoff, and BillValue, Payments
        /// and Adjusted recompute Balance. None of this runs while no handler is attached. Changing
        /// BillDisc or TDSAmounttoDeduct alone triggers no recomputation, so set those before the
        /// amounts that do.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (String.IsNullOrEmpty(propertyName) == false)
                {
                    // Names with no follow-up below, such as Qty, Gross, the tax amounts, Add,
                    // Less, BillDisc, TDSAmounttoDeduct, AfterTDS, Balance and Roundoff, get only
                    // this notification.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // A change to Net re-rounds the bill, which in turn raises BillValue and
                    // recomputes Balance.
                    if (propertyName == "Net")
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                    {
                        // Among Net, Charges and Deductions, the order of assignment does not
                        // change the final result. Each run rebuilds the amount from all four
                        // stored inputs.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") ||
                        propertyName.Equals("Adjusted"))
                    {
                        // With TDS to deduct, Balance is taken from the amount after TDS.
                        // BillValue 1000, TDS 20, Adjusted 100 and Payments 300 give AfterTDS 980
                        // and Balance 580. With zero or a negative TDS, AfterTDS is left as it was
                        // and Balance is 1000 - 100 - 300 = 600.
                        if (this.TDSAmounttoDeduct > 0)
                        {
                            // AfterTDS must be assigned before Balance, because Balance reads the
                            // afterTDS field.
                            this.AfterTDS = this.billValue - this.tdsAmounttoDeduct;
                            this.Balance = this.afterTDS - this.adjusted - this.payments;
                        }
                        else
                        {
                            // Balance is not clamped. BillValue 500, Adjusted 0 and Payments 600
                            // give a Balance of -100.
                            this.Balance = this.billValue - this.adjusted - this.payments;
                        }
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // Assigning the replacement re-enters this method with a non-null type,
                        // which already runs the round-off once. The call below then runs it again
                        // with the same result.
                        if (this.RoundoffType == null)
                        {
                            this.RoundoffType = new MstType();
                        }

                        if (this.RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Recomputes BillValue and Roundoff from the other amounts. The amount to round is Net
        /// plus Charges less Deductions less BillDisc, e.g. 1200.00 + 40.00 - 5.25 - 0.00 =
        /// 1234.75. Roundoff is always BillValue minus that amount. It is positive when the value
        /// was rounded up and negative when it was rounded down.
        /// </summary>
        void RoundoffCalculationUsingRoundoffType()
        {
            // Decimal arithmetic keeps amounts such as 0.10 exact. The result is not clamped, so
            // deductions and discount above Net plus Charges give a negative amount, which each
            // branch rounds as its example shows. tempNet itself is not stored, but it equals
            // BillValue minus Roundoff.
            decimal tempNet = this.net + this.charges - this.deductions - this.billDisc;

            // The rounding kind is picked by an exact, case-sensitive match on RoundoffType.Name.
            // Any other name, including a null or empty one, falls through to the last branch.
            // RoundoffType itself must not be null here.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Halves go away from zero. 1234.50 gives 1235 and Roundoff 0.50, 1234.49 gives
                // 1234 and Roundoff -0.49, and -10.50 gives -11.
                this.BillValue = Decimal.Round(tempNet, 0, MidpointRounding.AwayFromZero);
                // BillValue is assigned first because Roundoff reads the billValue field.
                // Assigning it through the property also raises BillValue, which recomputes
                // Balance before Roundoff is set.
                this.Roundoff = this.billValue - tempNet;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Always moves up. 1234.10 gives 1235 and Roundoff 0.90, and a whole amount stays
                // as it is with Roundoff 0. For a negative amount, -10.50 gives -10.
                this.BillValue = Math.Ceiling(tempNet);
                // Math.Ceiling has a decimal overload, so no conversion to double happens.
                // Roundoff in this branch is at least 0 and below 1.
                this.Roundoff = this.billValue - tempNet;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Always moves down. 1234.90 gives 1234 and Roundoff -0.90, and -10.50 gives -11.
                this.BillValue = Math.Floor(tempNet);
                // Floor never moves the amount up, so Roundoff in this branch is above -1 and at
                // most 0.
                this.Roundoff = this.billValue - tempNet;
            }
            else
            {
                // An unrecognised or unset type rounds the same way as "Nearest Rupee", so the
                // bill value is still a whole number.
                this.BillValue = Decimal.Round(tempNet, 0, MidpointRounding.AwayFromZero);
                // In this branch and in Nearest Rupee, Roundoff lies between -0.50 and 0.50
                // inclusive. The ends are reached only at exact halves: 0.50 for positive amounts
                // and -0.50 for negative ones.
                this.Roundoff = this.billValue - tempNet;
            }
        }
        #endregion
    }
}
