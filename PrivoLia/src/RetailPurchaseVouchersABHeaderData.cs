/*
 * Holds the header of a retail purchase voucher screen and keeps dependent data in step as it
 * changes. Each notifying setter stores its value and calls FirePropertyChanges. That method
 * raises PropertyChanged and then acts on the property name. It either swaps a null reference
 * object for an empty one or pushes the change into the view model's row collections, current body
 * row and summary totals. The rate and tax helpers read the header date, price list and tax class
 * through the view model's header data and write into its current body row. The view model given
 * to the constructor is dereferenced throughout, so it must not be null.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

namespace PrivoLia
{
    /// <summary>
    /// Header state for one voucher screen. Notification drives bound views, and through
    /// FirePropertyChanges it also drives all recalculation of rows, rates, taxes and balances.
    /// </summary>
    public class RetailPurchaseVouchersABHeaderData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Gives each reference-typed lookup field an empty instance. Bindings and the cascades can
        /// then read members such as Party.PreferencesData or Branch.BaseData.Id from the start.
        /// Fields are assigned directly, so no notification and no cascade runs during
        /// construction. sizeSetNew is the only reference field left null.
        /// </summary>
        public RetailPurchaseVouchersABHeaderData(RetailPurchaseVouchersABViewModel viewModel)
        {
            // Kept for the object's lifetime. The cascades and the rate, tax and balance helpers
            // all reach through it for collections, options and the current body row.
            _viewModel = viewModel;
            branch = new PartyMstData();
            location = new CommonMstData();

            party = new PartyMstData();
            contraAccount = new PartyMstData();
            vatAccount = new PartyMstData();
            roundoffAccount = new PartyMstData();
            taxClass = new CommonMstData();
            priceList = new CommonMstData();
            salesPriceList = new CommonMstData();
            voucherType = new CommonMstData();
            executive = new CommonMstData();
            barCodePolicy = new CommonMstData();
            unit = new CommonMstData();

            product = new ItemMstData();
            brand = new CommonMstData();
            category = new CommonMstData();
            type = new CommonMstData();
            style = new CommonMstData();
            variant = new CommonMstData();
            color = new CommonMstData();
            subCategory = new CommonMstData();
            subType = new CommonMstData();
            barcodePolicyData = new BarcodePolicyMstData();
            toBranch = new PartyMstData();
            fromBranch = new PartyMstData();
            size = new CommonMstData();
        }
        #endregion Constructors

        #region Fields

        private RetailPurchaseVouchersABViewModel _viewModel;

        private PartyMstData branch;
        private CommonMstData location;

        private PartyMstData party;
        private CommonMstData size;
        /// <summary>
        /// The constructor does not create this one, so SizeSetNew reads null until assigned.
        /// FirePropertyChanges has no null replacement for it.
        /// </summary>
        private SizeSetMstDataNew sizeSetNew;
        private PartyMstData contraAccount;
        private PartyMstData vatAccount;
        private PartyMstData roundoffAccount;
        private CommonMstData taxClass;
        private CommonMstData priceList;
        private CommonMstData salesPriceList;
        private CommonMstData voucherType;
        private CommonMstData executive;
        private CommonMstData barCodePolicy;
        private CommonMstData unit;
        private CommonMstData subCategory;
        private CommonMstData subType;
        private BarcodePolicyMstData barcodePolicyData;
        private PartyMstData toBranch;
        private PartyMstData fromBranch;

        private ItemMstData product;

        private CommonMstData brand;
        private CommonMstData category;
        private CommonMstData type;
        private CommonMstData style;
        private CommonMstData variant;
        private CommonMstData color;

        /// <summary>
        /// All three dates start at the moment of construction, time of day included. The DateAs*
        /// strings show only the date part, while DueDate arithmetic keeps the time.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime dueDate = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        private string partyName = string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyCity = string.Empty;
        private string partyMobileNo = string.Empty;
        private string orderVNo = string.Empty;
        private string deliveryVNo = string.Empty;
        private string copyVNo = string.Empty;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private string lastVno = string.Empty;
        private bool isDoublePanel = false;
        private decimal billMargin = decimal.Zero;
        private decimal totalQty = decimal.Zero;
        private decimal totalGross = decimal.Zero;
        private decimal totalDisc = decimal.Zero;
        private decimal add = decimal.Zero;
        private decimal less = decimal.Zero;
        private decimal totalNet = decimal.Zero;
        private bool inclusive = false;
        private bool mbChecked = false;
        private string styleNo = string.Empty;
        /// <summary>
        /// These reference fields get their empty instances inline rather than in the constructor.
        /// They are non-null at start all the same.
        /// </summary>
        private CommonMstData fromSize = new CommonMstData();
        private CommonMstData toSize = new CommonMstData();
        private decimal totalValidationQty = decimal.Zero;
        private string voucherSeriesNo = string.Empty;
        private int voucherNo = 0;
        private string voucherSeries = string.Empty;
        private CommonMstData currency = new CommonMstData();
        private Int64 custId = 0;
        private decimal rate = decimal.Zero;
        private int againstInvNo = 0;
        private Int64 invTransId = 0;
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData toLocation = new CommonMstData();
        private CommonMstData toStorageBin = new CommonMstData();
        private string barcode = string.Empty;
        private int aB = 0;
        private int mB = 0;
        private int excess = 0;
        private Int64 editBinId = 0;
        private string partyGST = string.Empty;
        private int import = 0;
        private int manualVoucher = 0;
        private string partNo2 = string.Empty;
        #endregion Fields

        #region Properties

        public string PartyGST
        {
            get { return partyGST; }
            set
            {
                partyGST = value;
                this.FirePropertyChanges("PartyGST");
            }
        }
        /// <summary>
        /// Compared with StorageBin.Id when stock balances are refreshed. On a match, each row's
        /// PendingRaisedQty is added to the stock figure from the store.
        /// </summary>
        public Int64 EditBinId
        {
            get { return editBinId; }
            set
            {
                editBinId = value;
                this.FirePropertyChanges("EditBinId");
            }
        }

        public int Excess
        {
            get { return excess; }
            set
            {
                excess = value;
                this.FirePropertyChanges("Excess");
            }
        }

        public int AB
        {
            get { return aB; }
            set
            {
                aB = value;
                this.FirePropertyChanges("AB");
            }
        }

        public int MB
        {
            get { return mB; }
            set
            {
                mB = value;
                this.FirePropertyChanges("MB");
            }
        }

        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                this.FirePropertyChanges("Barcode");
            }
        }

        public int Import
        {
            get { return import; }
            set
            {
                import = value;
                this.FirePropertyChanges("Import");
            }
        }

        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                this.FirePropertyChanges("ManualVoucher");
            }
        }

        /// <summary>
        /// Setting this refreshes the stock balances of the rows, through the StorageBin branch of
        /// FirePropertyChanges. A null value is first swapped for an empty CommonMstData, so the
        /// refresh always sees an object.
        /// </summary>
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                this.FirePropertyChanges("StorageBin");
            }
        }

        public Int64 InvTransId
        {
            get { return invTransId; }
            set
            {
                invTransId = value;
                this.FirePropertyChanges("InvTransId");
            }
        }

        public int AgainstInvNo
        {
            get { return againstInvNo; }
            set
            {
                againstInvNo = value;
                this.FirePropertyChanges("AgainstInvNo");
            }
        }

        /// <summary>
        /// Written by SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct together
        /// with the current body row's rate. Raising Rate starts no further cascade.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                this.FirePropertyChanges("Rate");
            }
        }

        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                this.FirePropertyChanges("Size");
            }
        }

        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                this.FirePropertyChanges("Currency");
            }
        }

        public PartyMstData ToBranch
        {
            get { return toBranch; }
            set
            {
                toBranch = value;
                this.FirePropertyChanges("ToBranch");
            }
        }

        public PartyMstData FromBranch
        {
            get { return fromBranch; }
            set
            {
                fromBranch = value;
                this.FirePropertyChanges("FromBranch");
            }
        }

        public BarcodePolicyMstData BarcodePolicyData
        {
            get { return barcodePolicyData; }
            set
            {
                barcodePolicyData = value;
                this.FirePropertyChanges("BarcodePolicyData");
            }
        }

        public Int64 CustId
        {
            get { return custId; }
            set
            {
                custId = value;
                this.FirePropertyChanges("CustId");
            }
        }

        public decimal TotalValidationQty
        {
            get { return totalValidationQty; }
            set
            {
                totalValidationQty = value;
                this.FirePropertyChanges("TotalValidationQty");
            }
        }

        public CommonMstData FromSize
        {
            get { return fromSize; }
            set
            {
                fromSize = value;
                this.FirePropertyChanges("FromSize");
            }
        }

        public CommonMstData ToSize
        {
            get { return toSize; }
            set
            {
                toSize = value;
                this.FirePropertyChanges("ToSize");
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
                this.FirePropertyChanges("PartNo2");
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
                this.FirePropertyChanges("StyleNo");
            }
        }

        /// <summary>
        /// Toggling this retaxes product rows and summary rows that have a product. It then
        /// recomputes the summary tab totals, even when both lists are empty.
        /// </summary>
        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                this.FirePropertyChanges("Inclusive");
            }
        }
        public bool MbChecked
        {
            get
            {
                return mbChecked;
            }
            set
            {
                mbChecked = value;
                this.FirePropertyChanges("MbChecked");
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
                this.FirePropertyChanges("IsDoublePanel");
            }
        }

        #region Voucher Related

        /// <summary>
        /// VoucherSeries, VoucherNo and VoucherSeriesNo raise no PropertyChanged. Bound views are
        /// not told when they change, and no cascade runs for them.
        /// </summary>
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            { voucherSeries = value; }
        }
        public int VoucherNo
        {
            get { return voucherNo; }
            set
            { voucherNo = value; }
        }

        public string VoucherSeriesNo
        {
            get { return voucherSeriesNo; }
            set
            {
                voucherSeriesNo = value;
            }
        }

        /// <summary>
        /// A change reprices the product rows when PriceList has a positive Id. It retaxes all four
        /// row collections when TaxClass has a positive Id. DueDate is not recomputed here; only a
        /// Party change sets it.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                this.FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// Rebuilt on every read from the current date. Setting Date raises only 'Date', so
        /// bindings to these derived strings get no notification of their own. DateAsString and
        /// DateAsyyyyMMdd use the same yyyy-MM-dd pattern.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }

        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }

        /// <summary>
        /// Two-digit day followed by two-digit month with no separator, four characters in all.
        /// </summary>
        public string DateAsddMM
        {
            get { return date.ToString("dd") + date.ToString("MM"); }
        }

        /// <summary>
        /// Two-digit month followed by four-digit year with no separator, six characters in all.
        /// </summary>
        public string DateAsMMyyyy
        {
            get { return date.ToString("MM") + date.ToString("yyyy"); }
        }

        /// <summary>
        /// Set on a Party change to the voucher date plus the party's due days. Raising DueDate has
        /// no cascade of its own.
        /// </summary>
        public DateTime DueDate
        {
            get { return dueDate; }
            set
            {
                dueDate = value;
                this.FirePropertyChanges("DueDate");
            }
        }

        /// <summary>
        /// Date part only, yyyy-MM-dd; the time of day kept in dueDate is dropped.
        /// </summary>
        public string DueDateAsString
        {
            get { return dueDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// A null value is swapped for an empty PartyMstData. The balance refresh reads
        /// Branch.BaseData.Id but runs only when StorageBin changes, not when Branch does.
        /// </summary>
        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                this.FirePropertyChanges("Branch");

            }
        }

        /// <summary>
        /// Null replacement only on change. Location.Id must be positive, together with the branch
        /// Id, before any balance refresh does anything.
        /// </summary>
        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                this.FirePropertyChanges("Location");
            }


        }

        /// <summary>
        /// Selecting a party sets DueDate, the PriceList when party-wise price lists are enabled,
        /// and the name, address, mobile and GST fields. The Party branch of FirePropertyChanges
        /// carries all of this out.
        /// </summary>
        public PartyMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                this.FirePropertyChanges("Party");
            }
        }

        public string PartyName
        {
            get { return partyName; }
            set
            {
                partyName = value;
                this.FirePropertyChanges("PartyName");
            }
        }

        public string PartyAddress1
        {
            get { return partyAddress1; }
            set
            {
                partyAddress1 = value;
                this.FirePropertyChanges("PartyAddress1");
            }
        }

        public string PartyAddress2
        {
            get { return partyAddress2; }
            set
            {
                partyAddress2 = value;
                this.FirePropertyChanges("PartyAddress2");
            }
        }

        public string PartyCity
        {
            get { return partyCity; }
            set
            {
                partyCity = value;
                this.FirePropertyChanges("PartyCity");
            }
        }

        public string PartyMobileNo
        {
            get { return partyMobileNo; }
            set
            {
                partyMobileNo = value;
                this.FirePropertyChanges("PartyMobileNo");
            }
        }

        /// <summary>
        /// A change is pushed to the product rows when the body has rows. SetProductTaxes also
        /// copies its Id into all five tax account ids when a tax rate record posts to the sales
        /// account.
        /// </summary>
        public PartyMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                this.FirePropertyChanges("ContraAccount");
            }
        }

        public PartyMstData VATAccount
        {
            get { return vatAccount; }
            set
            {
                vatAccount = value;
                this.FirePropertyChanges("VATAccount");
            }
        }

        public PartyMstData RoundoffAccount
        {
            get { return roundoffAccount; }
            set
            {
                roundoffAccount = value;
                this.FirePropertyChanges("RoundoffAccount");
            }
        }

        /// <summary>
        /// A change retaxes product rows, the articles entry and _debodyDataSource rows. On screens
        /// other than retail purchase and retail payment it also retaxes _bodyDataSource rows. The
        /// matching summary is refreshed after each collection.
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value;
                this.FirePropertyChanges("TaxClass");
            }
        }

        /// <summary>
        /// Product rows are repriced on change only when EnablePriceListWiseRatesInRetail is on. A
        /// Party change can set this property itself, which sets off that repricing.
        /// </summary>
        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                this.FirePropertyChanges("PriceList");
            }
        }

        public CommonMstData SalesPriceList
        {
            get { return salesPriceList; }
            set
            {
                salesPriceList = value;
                this.FirePropertyChanges("SalesPriceList");
            }
        }

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                this.FirePropertyChanges("VoucherType");
            }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                this.FirePropertyChanges("Executive");
            }
        }

        #endregion Voucher Related

        #region Body Header Related

        /// <summary>
        /// Assigning a product sets the current body row's unit to the product's base unit, then
        /// its rate and tax rates, through the helpers at the end of the class.
        /// </summary>
        public ItemMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                this.FirePropertyChanges("Product");
            }
        }

        public CommonMstData Brand
        {
            get { return brand; }
            set
            {
                brand = value;
                this.FirePropertyChanges("Brand");
            }
        }

        public CommonMstData Category
        {
            get { return category; }
            set
            {
                category = value;
                this.FirePropertyChanges("Category");
            }
        }

        public CommonMstData Type
        {
            get { return type; }
            set
            {
                type = value;
                this.FirePropertyChanges("Type");
            }
        }

        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
                this.FirePropertyChanges("SubCategory");
            }
        }

        public CommonMstData SubType
        {
            get { return subType; }
            set
            {
                subType = value;
                this.FirePropertyChanges("SubType");
            }
        }

        public CommonMstData Style
        {
            get { return style; }
            set
            {
                style = value;
                this.FirePropertyChanges("Style");
            }
        }

        public CommonMstData Variant
        {
            get { return variant; }
            set
            {
                variant = value;
                this.FirePropertyChanges("Variant");
            }
        }

        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                this.FirePropertyChanges("Color");
            }
        }

        /// <summary>
        /// Stored and notified only. FirePropertyChanges has no branch for it, so assigning null
        /// leaves it null.
        /// </summary>
        public SizeSetMstDataNew SizeSetNew
        {
            get { return sizeSetNew; }
            set
            {
                sizeSetNew = value;
                this.FirePropertyChanges("SizeSetNew");
            }
        }

        #endregion Body Header Related

        #region Common

        public string CopyVNo
        {
            get { return copyVNo; }
            set
            {
                copyVNo = value;
                this.FirePropertyChanges("CopyVNo");
            }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                this.FirePropertyChanges("RefBillNo");

            }
        }
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                this.FirePropertyChanges("RefBillDate");
            }
        }

        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                this.FirePropertyChanges("Remarks");
            }
        }

        public string LastVNo
        {
            get { return lastVno; }
            set
            {
                lastVno = value;
                this.FirePropertyChanges("LastVNo");
            }
        }
        public CommonMstData BarcodePolicy
        {
            get { return barCodePolicy; }
            set
            {
                barCodePolicy = value;
                this.FirePropertyChanges("BarcodePolicy");
            }
        }
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                this.FirePropertyChanges("Unit");
            }
        }

        #endregion Common

        #region Summary Tab Related

        /// <summary>
        /// The summary tab values are only stored and notified by this class; nothing here computes
        /// them.
        /// </summary>
        public decimal BillMargin
        {
            get { return billMargin; }
            set
            {
                billMargin = value;
                this.FirePropertyChanges("BillMargin");
            }
        }

        public decimal TotalQty
        {
            get { return totalQty; }
            set
            {
                totalQty = value;
                this.FirePropertyChanges("TotalQty");
            }
        }

        public decimal TotalGross
        {
            get { return totalGross; }
            set
            {
                totalGross = value;
                this.FirePropertyChanges("TotalGross");
            }
        }

        public decimal TotalDisc
        {
            get { return totalDisc; }
            set
            {
                totalDisc = value;
                this.FirePropertyChanges("TotalDisc");
            }
        }

        public decimal Add
        {
            get { return add; }
            set
            {
                add = value;
                this.FirePropertyChanges("Add");
            }
        }

        public decimal Less
        {
            get { return less; }
            set
            {
                less = value;
                this.FirePropertyChanges("Less");
            }
        }

        public decimal TotalNet
        {
            get { return totalNet; }
            set
            {
                totalNet = value;
                this.FirePropertyChanges("TotalNet");
            }
        }

        #endregion Summary Tab Related

        #endregion Properties

        #region Events

        /// <summary>
        /// Attaching a handler also turns on every cascade, because FirePropertyChanges does all
        /// its work only when this event has subscribers.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged, then runs the side effect that belongs to the property name. The
        /// whole body sits inside the subscriber check, so with no handler neither null replacement
        /// nor recalculation happens, and an empty name does nothing. Null replacement assigns
        /// through the property and so re-enters this method. Setting Brand to null fires 'Brand'
        /// with null, then 'Brand' again with the new empty instance; the null test then fails and
        /// recursion stops. Subscribers see both notifications.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Subscribers are told before the side effects run. A handler sees the new
                    // value, but not yet the recalculated rows, rates or totals.
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Product")
                    {
                        // Replacing null re-enters this method with the new empty product, which
                        // runs the unit, rate and tax steps once. Back in this call Product is no
                        // longer null, so the steps run a second time for the same product.
                        if (this.Product == null)
                        {
                            this.Product = new ItemMstData();
                        }
                        if (this.Product != null)
                        {
                            // The body row takes the product's base unit first. The rate lookup
                            // that follows filters rates on that same base unit.
                            _viewModel._bodyData.Unit = this.Product.BaseUnit;
                            // Both helpers write into _viewModel._bodyData, the row being edited,
                            // and not into the row collections.
                            SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct();
                            SetTaxRates();
                        }
                    }
                    else if (propertyName == "Brand")
                    {
                        // Brand, Category, SubCategory, Type, SubType, Variant, Style and Color
                        // only have null swapped for an empty CommonMstData; nothing else depends
                        // on them here.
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
                    else if (propertyName == "Type")
                    {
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
                    else if (propertyName == "Variant")
                    {
                        if (Variant == null)
                        {
                            Variant = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Style")
                    {
                        if (Style == null)
                        {
                            Style = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Color")
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }

                    // A new if chain begins here, separate from the product chain above. The names
                    // differ, so at most one branch of the two chains matches any call.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }

                        // Recomputes Balance for each row of _bodyDataSource that has a product,
                        // from the header branch, location and the new bin.
                        SetBodyProductBalanceByChangeOfBranchOrLocation();
                        // Compares the screen's menu id with the purchase-return menu id converted
                        // to int. Only that screen also refreshes the _debodyDataSource balances.
                        if (_viewModel._menuItemId.Equals(Convert.ToInt32(MenuItemId.RetailPurchaseReturnVouchersAB)))
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocationForPurchaseReturns();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new PartyMstData();
                        }
                        // The due date counts from the stored voucher date and keeps its time of
                        // day. With DueDays 30 it falls 30 days after Date; with DueDays 0 it
                        // equals Date. A Party swapped from null to empty reads the empty
                        // instance's preferences.
                        DueDate = date.AddDays(Party.PreferencesData.DueDays);

                        if (LoginUserOptions.EnablePartyWisePriceListInPurchase)
                        {
                            // Looks for entries in the view model's price lists whose Id equals
                            // the party's preferred price list Id.
                            var priceList = _viewModel.PriceListList.Where(x => x.Id.Equals(Party.PreferencesData.PriceList.Id)).ToList();
                            if (priceList != null && priceList.Count > 0)
                            {
                                // The first match wins. Either this assignment or the empty
                                // fallback below fires 'PriceList', which may reprice the product
                                // rows.
                                PriceList = priceList[0];
                            }
                            else
                            {
                                PriceList = new CommonMstData();
                            }
                        }

                        // The address and registration records are both fetched by the party's
                        // base Id, and then copied into the flat display fields.
                        var addressData = new MasterPropertiesHelper().GetMstAddressDataByGivenId(Party.BaseData.Id);
                        var registrationInfoData = new MasterPropertiesHelper().GetMstRegistrationInfoDataByGivenId(Party.BaseData.Id);
                        SetPartyAddressData(addressData);
                        SetPartyRegistrationInfoData(registrationInfoData);
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new PartyMstData();
                        }
                        // The gate is the entry count of _bodyDataSource, while the rows updated
                        // below come from _retailPurchaseVouchersProductsBodyDataSource.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            if (ContraAccount != null)
                            {
                                // With product-wise sales accounts on, each row works out its own
                                // account from its product. Otherwise each row is assigned the
                                // header's contra account.
                                if (LoginUserOptions.EnableProductWiseSalesAccounts)
                                {
                                    foreach (RetailPurchaseVouchersBodyData data
                                        in _viewModel._retailPurchaseVouchersProductsBodyDataSource)
                                    {
                                        data.SetSalesAccountWhenProductChanged();
                                    }
                                }
                                else
                                {
                                    foreach (RetailPurchaseVouchersBodyData data
                                        in _viewModel._retailPurchaseVouchersProductsBodyDataSource)
                                    {
                                        data.ContraAccount = contraAccount;
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "VATAccount")
                    {
                        // The VAT account, barcode policy, barcode policy data and round-off
                        // account branches only replace null.
                        if (VATAccount == null)
                        {
                            VATAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "BarcodePolicy")
                    {
                        if (BarcodePolicy == null)
                        {
                            BarcodePolicy = new CommonMstData();
                        }
                    }
                    else if (propertyName == "BarcodePolicyData")
                    {
                        if (BarcodePolicyData == null)
                        {
                            BarcodePolicyData = new BarcodePolicyMstData();
                        }
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                        {
                            RoundoffAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                        // Product rows with no product, or with product Id 0, keep their tax
                        // rates. The summary tab is recalculated once after the loop.
                        if (TaxClass != null && _viewModel._retailPurchaseVouchersProductsBodyDataSource != null)
                        {
                            foreach (RetailPurchaseVouchersBodyData data 
                                in _viewModel._retailPurchaseVouchersProductsBodyDataSource)
                            {
                                if (data.Product != null && data.Product.BaseData.Id > 0)
                                {
                                    data.SetTaxRates();
                                }
                            }
                            _viewModel.AddingSummaryTabValuesForRetailPurchaseVouchers();
                        }
                        if (TaxClass != null && _viewModel._bodyDataSource != null)
                        {
                            // Rows in _bodyDataSource are retaxed only on screens other than
                            // retail purchase vouchers and retail payment vouchers. The
                            // branch-transfer summary is then refreshed.
                            if (_viewModel != null && _viewModel._menuItemId != Convert.ToInt32(MenuItemId.RetailPurchaseVouchersAB)
                                && _viewModel._menuItemId != Convert.ToInt32(MenuItemId.RetailPaymentVouchers))
                            {
                                foreach (var data in _viewModel._bodyDataSource)
                                {
                                    if (data.Product != null && data.Product.BaseData.Id > 0)
                                    {
                                        data.SetTaxRates();
                                    }
                                }
                                _viewModel.UpdateSummaryDataForBranchTransffers();
                            }
                        }
                        // The articles entry is retaxed whenever its product Id is positive. This
                        // step has no TaxClass check.
                        if (_viewModel._articlesData.Product.Id > 0)
                        {
                            _viewModel._articlesData.SetTaxRates();
                        }
                        // The _debodyDataSource rows are retaxed, then the view model's general
                        // summary is refreshed.
                        if (TaxClass != null && _viewModel._debodyDataSource != null)
                        {
                            foreach (var data in _viewModel._debodyDataSource)
                            {
                                if (data.Product != null && data.Product.BaseData.Id > 0)
                                {
                                    data.SetTaxRates();
                                }
                            }
                            _viewModel.UpdateSummaryData();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                        if (PriceList != null)
                        {
                            // Repricing needs the EnablePriceListWiseRatesInRetail option and a
                            // non-null _bodyDataSource. The rows come from the products list and
                            // need a positive product Id.
                            if (LoginUserOptions.EnablePriceListWiseRatesInRetail)
                            {
                                if (_viewModel._bodyDataSource != null)
                                {
                                    foreach (RetailPurchaseVouchersBodyData data
                                        in _viewModel._retailPurchaseVouchersProductsBodyDataSource)
                                    {
                                        if (data.Product.BaseData.Id > 0)
                                        {
                                            data.SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "Date")
                    {
                        // Runs only for a price list with a positive Id. Each product row
                        // recomputes its rate, MRP and discount rate for the new date.
                        if (PriceList != null && PriceList.Id > 0 && _viewModel._bodyDataSource != null)
                        {
                            foreach (RetailPurchaseVouchersBodyData data
                                in _viewModel._retailPurchaseVouchersProductsBodyDataSource)
                            {
                                    if (data.Product.BaseData.Id > 0)
                                    {
                                        data.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                    }
                            }
                           

                        }
                        // Each of the four row collections is retaxed when TaxClass has a positive
                        // Id. The summary tab is recomputed after the products list and again
                        // after the summary list. The last two collections get no summary refresh
                        // in this branch.
                        if (TaxClass != null && TaxClass.Id > 0
                            && _viewModel._retailPurchaseVouchersProductsBodyDataSource != null
                            && _viewModel._retailPurchaseVouchersProductsBodyDataSource.Count > 0)
                        {
                            foreach (RetailPurchaseVouchersBodyData data
                                in _viewModel._retailPurchaseVouchersProductsBodyDataSource)
                            {
                                if (data.Product != null && data.Product.BaseData.Id > 0)
                                {
                                    data.SetTaxRates();
                                }
                            }
                            _viewModel.AddingSummaryTabValuesForRetailPurchaseVouchers();
                        }
                        if (TaxClass != null && TaxClass.Id > 0
                            && _viewModel._retailPurchaseVouchersSummaryBodyDataSource != null
                            && _viewModel._retailPurchaseVouchersSummaryBodyDataSource.Count > 0)
                        {
                            foreach (RetailPurchaseVouchersBodyData data
                                in _viewModel._retailPurchaseVouchersSummaryBodyDataSource)
                            {
                                if (data.Product != null && data.Product.BaseData.Id > 0)
                                {
                                    data.SetTaxRates();
                                }
                            }
                            _viewModel.AddingSummaryTabValuesForRetailPurchaseVouchers();
                        }
                        if (TaxClass != null && TaxClass.Id > 0 && _viewModel._bodyDataSource != null)
                        {
                            foreach (var data in _viewModel._bodyDataSource)
                            {
                                if (data.Product != null && data.Product.BaseData.Id > 0)
                                {
                                    data.SetTaxRates();
                                }
                            }
                        }
                        if (TaxClass != null && TaxClass.Id > 0 && _viewModel._debodyDataSource != null)
                        {
                            foreach (var data in _viewModel._debodyDataSource)
                            {
                                if (data.Product != null && data.Product.BaseData.Id > 0)
                                {
                                    data.SetTaxRates();
                                }
                            }
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        // VoucherType, FromSize, ToSize, Executive and Size only have null swapped
                        // for an empty CommonMstData.
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "FromSize")
                    {
                        if (FromSize == null)
                        {
                            FromSize = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToSize")
                    {
                        if (ToSize == null)
                        {
                            ToSize = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Size")
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Inclusive")
                    {
                        if (_viewModel._retailPurchaseVouchersProductsBodyDataSource != null && _viewModel._retailPurchaseVouchersProductsBodyDataSource.Count > 0)
                        {
                            foreach (RetailPurchaseVouchersBodyData data
                                in _viewModel._retailPurchaseVouchersProductsBodyDataSource)
                            {
                                if (data.Product != null && data.Product.BaseData.Id > 0)
                                {
                                    data.SetTaxRates();
                                }
                            }
                        }
                        if (_viewModel._retailPurchaseVouchersSummaryBodyDataSource != null && _viewModel._retailPurchaseVouchersSummaryBodyDataSource.Count > 0)
                        {
                            foreach (RetailPurchaseVouchersBodyData data
                                in _viewModel._retailPurchaseVouchersSummaryBodyDataSource)
                            {
                                if (data.Product != null && data.Product.BaseData.Id > 0)
                                {
                                    data.SetTaxRates();
                                }
                            }
                        }
                        // Runs even when neither list had rows, so the totals are recomputed on
                        // every toggle of Inclusive.
                        _viewModel.AddingSummaryTabValuesForRetailPurchaseVouchers();
                    }
                }
            }
        }

        #endregion Events

        // Changes for Purchase
        public void SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct()
        {
            // Takes the date and price list from the view model's header data rather than from
            // this instance's fields. The unit comes from this instance's product.
            var headerDate = _viewModel._headerData.Date;
            var headerPriceListId = _viewModel._headerData.PriceList.Id;

            if (this.Product.RatesDataSource.Count > 0)
            {
                // Keeps the rates effective on or before the header date for that price list and
                // base unit, newest first. Example: a rate of 100 effective ten days before the
                // header date and 120 effective two days before gives 120. A header date before
                // both leaves no match. Equal EffectiveFrom values keep their source order,
                // because LINQ ordering is stable.
                var query = (from rd in this.product.RatesDataSource
                             orderby rd.EffectiveFrom descending
                             where rd.EffectiveFrom <= headerDate
                             && rd.PriceList.Id.Equals(headerPriceListId)
                             && rd.Unit.Id.Equals(this.product.BaseUnit.Id)
                             select rd);

                var rdl = query.ToList<ItemRatesData>();
                if (rdl.Count > 0)
                {
                    // The chosen rate goes to the body row being edited and to this header's Rate,
                    // which notifies bound views.
                    this._viewModel._bodyData.Rate = rdl[0].Rate;
                    this.Rate = rdl[0].Rate;
                }
                else
                {
                    // No matching rate for the date, price list and unit zeroes both, so any
                    // earlier rate does not linger.
                    this._viewModel._bodyData.Rate = decimal.Zero;
                    this.Rate = decimal.Zero;
                }

            }
            else
            {
                // A product with no rates at all also zeroes both.
                this._viewModel._bodyData.Rate = decimal.Zero;
                this.Rate = decimal.Zero;
            }
        }

        /// <summary>
        /// Chooses the tax table. It uses the product's own table first; failing that, and only
        /// with CalculateProductGroupWiseTaxes on, it uses the parent product's table found by
        /// ParentId. Every path without a table zeroes the five rates on the current body row and
        /// leaves its tax account ids as they were.
        /// </summary>
        public void SetTaxRates()
        {
            var headerDate = this._viewModel._headerData.Date;
            var taxClass = this._viewModel._headerData.TaxClass;

            if (this.Product.TaxesDataSource.Count > 0)
            {
                SetProductTaxes(headerDate, taxClass, this.Product.TaxesDataSource);
            }
            else
            {
                if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                {
                    // A null result, or a parent whose base Id is 0, counts as not found.
                    var pMst = new ListHelper().GetProductMstItemMstDataById(this.Product.BaseData.ParentId);
                    if (pMst != null && pMst.BaseData.Id > 0)
                    {
                        if (pMst.TaxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, pMst.TaxesDataSource);
                        }
                        else
                        {
                            this._viewModel._bodyData.VATRate = decimal.Zero;
                            this._viewModel._bodyData.CSTRate = decimal.Zero;
                            this._viewModel._bodyData.STRate = decimal.Zero;
                            this._viewModel._bodyData.EdCessRate = decimal.Zero;
                            this._viewModel._bodyData.SHEdCessRate = decimal.Zero;
                        }
                    }
                    else
                    {
                        this._viewModel._bodyData.VATRate = decimal.Zero;
                        this._viewModel._bodyData.CSTRate = decimal.Zero;
                        this._viewModel._bodyData.STRate = decimal.Zero;
                        this._viewModel._bodyData.EdCessRate = decimal.Zero;
                        this._viewModel._bodyData.SHEdCessRate = decimal.Zero;
                    }
                }
                else
                {
                    this._viewModel._bodyData.VATRate = decimal.Zero;
                    this._viewModel._bodyData.CSTRate = decimal.Zero;
                    this._viewModel._bodyData.STRate = decimal.Zero;
                    this._viewModel._bodyData.EdCessRate = decimal.Zero;
                    this._viewModel._bodyData.SHEdCessRate = decimal.Zero;
                }
            }
        }

        /// <summary>
        /// Picks the newest tax entry effective on or before headerDate for taxClass. It resolves
        /// that entry's TaxRates Id against the session's tax rate list and copies five rates and
        /// five account ids into the current body row. If any step fails (no entry, empty session
        /// list, no matching rate), only the five rates are zeroed.
        /// </summary>
        public void SetProductTaxes(DateTime headerDate, CommonMstData taxClass,
            List<ItemTaxesData> taxesDataSource)
        {
            var query = (from vd in taxesDataSource
                         orderby vd.EffectiveFrom descending
                         where vd.EffectiveFrom <= headerDate
                         && vd.TaxClass.Id.Equals(taxClass.Id)
                         select vd);

            // ToList runs the query once, so the count check and the first element read the same
            // filtered, sorted result.
            var taxList = query.ToList<ItemTaxesData>();
            if (taxList != null && taxList.Count > 0)
            {
                if (LoginUserSession._taxRatesDataList.Count > 0)
                {
                    // The first session record whose base Id equals the chosen entry's TaxRates Id
                    // supplies the rates.
                    var taxRatesList = LoginUserSession._taxRatesDataList
                        .Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                    if (taxRatesList.Count > 0)
                    {
                        var taxData = taxRatesList[0];
                        this._viewModel._bodyData.VATRate = taxData.VATRate;
                        this._viewModel._bodyData.CSTRate = taxData.CSTRate;
                        this._viewModel._bodyData.STRate = taxData.STRate;
                        this._viewModel._bodyData.EdCessRate = taxData.EdCessRate;
                        this._viewModel._bodyData.SHEdCessRate = taxData.SHEdCessRate;

                        // When the flag is set, each tax posts to its own sales-side account from
                        // the rate record. When it is clear, all five account ids take the header
                        // contra account's Id; a contra account with Id 42 makes all five 42.
                        if (taxData.DoesNotPostToSalesAccount)
                        {
                            this._viewModel._bodyData.STAccountId = taxData.ServiceTaxAccountIdForSales;
                            this._viewModel._bodyData.EdCessAccountId = taxData.EdCessAccountIdForSales;
                            this._viewModel._bodyData.SHEdCessAccountId = taxData.SHEdCessAccountIdForSales;
                            this._viewModel._bodyData.VATAccountId = taxData.VATAccountIdForSales;
                            this._viewModel._bodyData.CSTAccountId = taxData.CSTAccountIdForSales;
                        }
                        else
                        {
                            this._viewModel._bodyData.STAccountId = this.contraAccount.BaseData.Id;
                            this._viewModel._bodyData.EdCessAccountId = this.contraAccount.BaseData.Id;
                            this._viewModel._bodyData.SHEdCessAccountId = this.contraAccount.BaseData.Id;
                            this._viewModel._bodyData.VATAccountId = this.contraAccount.BaseData.Id;
                            this._viewModel._bodyData.CSTAccountId = this.contraAccount.BaseData.Id;
                        }
                    }
                    else
                    {
                        this._viewModel._bodyData.VATRate = decimal.Zero;
                        this._viewModel._bodyData.CSTRate = decimal.Zero;
                        this._viewModel._bodyData.STRate = decimal.Zero;
                        this._viewModel._bodyData.EdCessRate = decimal.Zero;
                        this._viewModel._bodyData.SHEdCessRate = decimal.Zero;
                    }
                }
                else
                {
                    this._viewModel._bodyData.VATRate = decimal.Zero;
                    this._viewModel._bodyData.CSTRate = decimal.Zero;
                    this._viewModel._bodyData.STRate = decimal.Zero;
                    this._viewModel._bodyData.EdCessRate = decimal.Zero;
                    this._viewModel._bodyData.SHEdCessRate = decimal.Zero;
                }
            }
            else
            {
                this._viewModel._bodyData.VATRate = decimal.Zero;
                this._viewModel._bodyData.CSTRate = decimal.Zero;
                this._viewModel._bodyData.STRate = decimal.Zero;
                this._viewModel._bodyData.EdCessRate = decimal.Zero;
                this._viewModel._bodyData.SHEdCessRate = decimal.Zero;
            }
        }

        /// <summary>
        /// Sets Balance on each row of _bodyDataSource that has a product, from stock at the header
        /// branch, location and storage bin. It runs only when Branch and Location both have
        /// positive Ids. When the bin equals EditBinId, the row's PendingRaisedQty is added: stock
        /// 8 with 2 pending gives 10, and any other bin gives 8.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation()
        {
            if (this._viewModel._bodyDataSource != null)
            {
                if (this.Branch.BaseData.Id > 0 && this.Location.Id > 0)
                {
                    // Select is used for its side effect. ToList forces the lazy query to run, and
                    // the discard drops the list; without ToList no balance would be assigned.
                    if (this.StorageBin != null && this.StorageBin.Id == this.EditBinId) _ =
                                this._viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                                    {
                                        x.Balance = x.
                                        GetBarcodeProductBalanceByBranchAndLocation(
                                        this.Branch.BaseData.Id, this.Location.Id, this.StorageBin.Id, x.Product) + x.PendingRaisedQty;
                                        return x;
                                    }).ToList();
                    else _ =
                               this._viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                               {
                                   // Bin differs from the edit bin: the balance is the stored
                                   // stock figure alone, with no pending quantity added.
                                   x.Balance = x.
                                   GetBarcodeProductBalanceByBranchAndLocation(
                                   this.Branch.BaseData.Id, this.Location.Id, this.StorageBin.Id, x.Product);
                                   return x;
                               }).ToList();
                }
            }
        }

        /// <summary>
        /// The same balance refresh for _debodyDataSource on purchase return screens. It has the
        /// same positive branch and location gate and the same edit-bin adjustment.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocationForPurchaseReturns()
        {
            if (this._viewModel._debodyDataSource != null)
            {
                if (this.Branch.BaseData.Id > 0 && this.Location.Id > 0)
                {
                    if (this.StorageBin != null && this.StorageBin.Id == this.EditBinId) _ =
                                this._viewModel._debodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                                {
                                    x.Balance = x.
                                    GetBarcodeProductBalanceByBranchAndLocation(
                                    this.Branch.BaseData.Id, this.Location.Id, this.StorageBin.Id, x.Product) + x.PendingRaisedQty;
                                    return x;
                                }).ToList();
                    else _ =
                               this._viewModel._debodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                               {
                                   x.Balance = x.
                                   GetBarcodeProductBalanceByBranchAndLocation(
                                   this.Branch.BaseData.Id, this.Location.Id, this.StorageBin.Id, x.Product);
                                   return x;
                               }).ToList();
                }
            }
        }

        /// <summary>
        /// Copies the name from the selected party, and the address lines and mobile number from
        /// the fetched record. PartyCity keeps its previous value. Each assignment raises its own
        /// notification.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            this.PartyName = this.Party.BaseData.Name;
            this.PartyAddress1 = addressData.Address1;
            this.PartyAddress2 = addressData.Address2;
            this.PartyMobileNo = addressData.MobileNo;
        }
        /// <summary>
        /// The GST number comes from the fetched registration record and is raised as 'PartyGST'.
        /// </summary>
        private void SetPartyRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            this.PartyGST = registrationInfoData.GST;
        }
    }
}
