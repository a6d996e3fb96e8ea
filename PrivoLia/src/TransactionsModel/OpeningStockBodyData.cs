/*
 * Holds one body row of an opening-stock entry as a bindable object. Each notifying setter stores
 * its value and calls FirePropertyChanges, which raises PropertyChanged and then runs the
 * follow-up work tied to that property name. Choosing a product pulls barcode flags, balance,
 * alias, image, attributes, unit and price-list rates from the master helpers. Unit, quantity,
 * rate, MRP and margin changes cascade into conversion factor, gross, weight and sales-rate
 * values, with the owning view model's header supplying branch, bin, price list, date and exchange
 * rate. One change can re-enter FirePropertyChanges several levels deep, and the isProduct,
 * isProductAlias and marginpercentageHit flags stop paired cascades from feeding back into each
 * other.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Setters here never compare the old and new values, so assigning the same value again still
    /// raises PropertyChanged and reruns the whole follow-up cascade for that property.
    /// </summary>
    public class OpeningStockBodyData : INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// Owning view model. The cascades read its _headerData, menu item id, product and alias
        /// lists, rate conversion list and bvh barcode validator, and call its footer and summary
        /// updates. It must be set and its header populated before a product, unit, quantity or
        /// rate is assigned, since those branches dereference it directly.
        /// </summary>
        public OpeningStockViewModel _viewModel;
        /// <summary>
        /// Master lookups keyed by product id: base unit, alternative units, attributes,
        /// preferences, rates, photo, balance rows and the stock valuation rate.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// Alias lookups used to keep Product and ProductAlias pointing at matching master records
        /// in the view model's lists.
        /// </summary>
        private ListHelper lh;

        /// <summary>
        /// Starts with an empty handler, so the event has a subscriber from construction and the
        /// null check in FirePropertyChanges passes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion Variables
        #region Params

        /// <summary>
        /// qty and cf both start at 0, so QtyInBase stays 0 until both have been set.
        /// </summary>
        private decimal qty = 0;
        private decimal cf = 0;
        private decimal qtyInBase = 0;
        private decimal mrp = 0;
        private decimal mrpAmount = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private string lineInfo = string.Empty;
        private string imagePath = string.Empty;
        /// <summary>
        /// CommonMstData fields start as empty instances rather than null. The matching branches in
        /// FirePropertyChanges also replace an assigned null with a new instance, so code reading
        /// .Id does not need its own null check.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private string description = string.Empty;
        private decimal balance = 0;
        private bool isQtyProductWiseApply = false;
        private bool isQtyBrandWiseApply = false;
        private bool isQtyCatgoryWiseApply = false;
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private CommonMstData baseUnit = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private string productGroup = string.Empty;
        private string productCode = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private string barcodeNumber = string.Empty;
        private CommonMstData storageBin = new CommonMstData();
        /// <summary>
        /// Per-row RMA entries. Cleared when a product is selected and replaced by a new collection
        /// whenever ManualBarcode or IsUnique is set.
        /// </summary>
        private ObservableCollection<RMAData> rmaDataSource = new ObservableCollection<RMAData>();
        private decimal grossInCC = 0;
        private decimal unitWeight = 0;
        private decimal totalWeight = 0;
        /// <summary>
        /// Date fields default to the moment the row is constructed.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        private CommonMstData voucherType = new CommonMstData();
        private string lrNo = string.Empty;//LRNumber
        private DateTime lrDate = DateTime.Now;//LRDate
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string remarks = string.Empty;
        private CommonMstData party = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private string refBillNo = string.Empty;//ReferenceBillNo
        private DateTime dueDate = DateTime.Now;
        private int isEditMode = 0;
        private int manualBarcode = 0;
        private int isUnique = 0;
        private string narration1 = string.Empty;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private decimal pRate = 0;
        private decimal ratioWithVAT = 0;
        private decimal ratioWithoutVAT = 0;
        private decimal salesRate = 0;
        private int add = 0;
        private decimal sRate = 0;
        private decimal availableQty = 0;
        /// <summary>
        /// Starts at 1 rather than 0. Its branch in FirePropertyChanges does nothing beyond raising
        /// the event.
        /// </summary>
        private decimal qtyIssued = 1;
        private bool isBarcodeEditable = true;
        private bool isNonInventory = false;
        private long isSerialNoProduct = 0;
        private long currencyId = 0;
        private decimal exchangeRate = 0;
        /// <summary>
        /// Defaults to the session's default date rather than the current time, unlike the other
        /// date fields here.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;
        private string expiryDateString = string.Empty;
        private decimal salesRateInCC = 0;
        private decimal addlCommissionRate = 0;
        private CommonMstData account = new CommonMstData();
        private decimal validAvailableQty = 0;
        private decimal previousQty = 0;
        /// <summary>
        /// When a product is selected and the header's storage bin equals its edit bin id, this is
        /// added on top of the stored stock balance.
        /// </summary>
        private decimal pendingRaisedQty = 0;
        private decimal marginPercentage = 0;
        private decimal saleDiscPercentage = 0;
        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();
        private string pendingVNo = string.Empty;
        private long pendingId = 0;
        private decimal pendingQty = 0;
        private decimal pendingBalanceQty = 0;
        private MstType productsGroupMstType = new MstType();
        private CommonMstData rack = new CommonMstData();
        private string styleNo = string.Empty;
        private string rateConverter = string.Empty;
        private decimal profitPerc = 0;
        /// <summary>
        /// Re-entry guard. While true, the SalesRate branch skips recomputing MarginPercentage and
        /// the MarginPercentage branch is skipped entirely, so the two values do not keep
        /// recalculating each other.
        /// </summary>
        private bool marginpercentageHit = false;
        private int uplug = 0;
        public int RNo { get; set; }
        private ObservableCollection<BranchStockDistributionData> bsdDataSource = new ObservableCollection<BranchStockDistributionData>();
        private CommonMstData toBranch = new CommonMstData();
        private CommonMstData transitBin = new CommonMstData();
        private string voucherSeries = string.Empty;
        private int voucherNo = 0;
        private string hSN = string.Empty;
        /// <summary>
        /// Public field rather than a property, so changing it raises no PropertyChanged.
        /// </summary>
        public bool IsDuplicate = false;
        private decimal qtyToPrint = 0;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        /// <summary>
        /// Raised while the ProductAlias branch assigns Product, so the Product branch skips its
        /// alias lookup and does not set ProductAlias back.
        /// </summary>
        private bool isProductAlias = false;
        /// <summary>
        /// Raised while the Product branch assigns ProductAlias, so the ProductAlias branch does
        /// not assign Product back.
        /// </summary>
        bool isProduct = false;
        private CommonMstData productAlias = new CommonMstData();
        private decimal schemeQty = 0;
        private decimal bSchemeDiscRate = 0;
        private DateTime effectiveFrom = DateTime.Now;
        private DateTime effectiveTo = DateTime.Now;
        private string barcode = string.Empty;     
        private decimal commisionPer = 0;
        private decimal commision = 0;
        private CommonMstData priceList = new CommonMstData();
        /// <summary>
        /// Defaults to true, unlike the other boolean options in this row.
        /// </summary>
        private bool isSchemeApply = true;
        private decimal givenFreeQty = 0;
        private bool freeQtyGiven = false;
        #endregion Param
        #region Properties

        /// <summary>
        /// These three flags, IsEditMode, BSchemeDiscRate, SchemeQty, IsProductAlias, BSDDataSource
        /// and RMADataSource have plain setters that raise no PropertyChanged, so bound views are
        /// not told when they change.
        /// </summary>
        public bool IsQtyProductWiseApply
        {
            get { return isQtyProductWiseApply; }
            set { isQtyProductWiseApply = value; }
        }

        public bool IsQtyBrandWiseApply
        {
            get { return isQtyBrandWiseApply; }
            set { isQtyBrandWiseApply = value; }
        }

        public bool IsQtyCatgoryWiseApply
        {
            get { return isQtyCatgoryWiseApply; }
            set { isQtyCatgoryWiseApply = value; }
        }

        public decimal GivenFreeQty
        {
            get { return givenFreeQty; }
            set
            {
                givenFreeQty = value;
                FirePropertyChanges("GivenFreeQty");
            }
        }

        public bool IsSchemeApply
        {
            get { return isSchemeApply; }
            set
            {
                isSchemeApply = value;
                FirePropertyChanges("IsSchemeApply");
            }
        }

        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanges("PriceList");
            }
        }

        public int IsEditMode
        {
            get { return isEditMode; }
            set { isEditMode = value; }
        }

        /// <summary>
        /// Commission as a percentage. Its branch zeroes Commision when this goes above 0.01, so
        /// only one of the two stays non-zero.
        /// </summary>
        public decimal CommisionPer
        {
            get { return commisionPer; }
            set
            {
                commisionPer = value;
                FirePropertyChanges("CommisionPer");
            }
        }

        /// <summary>
        /// Commission as an amount. Its branch zeroes CommisionPer when this goes above 0.01.
        /// </summary>
        public decimal Commision
        {
            get { return commision; }
            set
            {
                commision = value;
                FirePropertyChanges("Commision");
            }
        }

        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FirePropertyChanges("Barcode");
            }
        }

        public bool FreeQtyGiven
        {
            get { return freeQtyGiven; }
            set
            {
                freeQtyGiven = value;
                FirePropertyChanges("FreeQtyGiven");
            }
        }

        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set
            {
                effectiveFrom = value;
                FirePropertyChanges("EffectiveFrom");
            }
        }

        /// <summary>
        /// Read-only text with a fixed year-month-day pattern. No code here raises PropertyChanged
        /// for this name, so a binding on it is not refreshed when EffectiveFrom changes.
        /// </summary>
        public string EffectiveFromAsString
        {
            get { return effectiveFrom.ToString("yyyy-MM-dd"); }
        }

        public DateTime EffectiveTo
        {
            get { return effectiveTo; }
            set
            {
                effectiveTo = value;
                FirePropertyChanges("EffectiveTo");
            }
        }

        public string EffectiveToAsString
        {
            get { return effectiveTo.ToString("yyyy-MM-dd"); }
        }

        public decimal BSchemeDiscRate
        {
            get { return bSchemeDiscRate; }
            set { bSchemeDiscRate = value; }
        }

        public decimal SchemeQty
        {
            get { return schemeQty; }
            set { schemeQty = value; }
        }

        /// <summary>
        /// Setting this syncs Product to the matching master record when master aliases are
        /// enabled. The sync is skipped while isProduct is raised by the Product branch.
        /// </summary>
        public CommonMstData ProductAlias
        {
            get { return productAlias; }
            set
            {
                productAlias = value;
                FirePropertyChanges("ProductAlias");
            }
        }

        /// <summary>
        /// Writes the same flag that guards the Product branch. While it is true, selecting a
        /// product skips the alias lookup entirely.
        /// </summary>
        public bool IsProductAlias
        {
            get { return isProductAlias; }
            set { isProductAlias = value; }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanges("ErrorLabel");
            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanges("ToolTip");
            }
        }

        public decimal QtyToPrint
        {
            get { return qtyToPrint; }
            set
            {
                qtyToPrint = value;
                FirePropertyChanges("QtyToPrint");
            }
        }

        public string HSN
        {
            get { return hSN; }
            set
            {
                hSN = value;
                FirePropertyChanges("HSN");
            }
        }

        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
            }
        }

        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        public CommonMstData TransitBin
        {
            get { return transitBin; }
            set
            {
                transitBin = value;
                FirePropertyChanges("TransitBin");
            }
        }

        public CommonMstData ToBranch
        {
            get { return toBranch; }
            set
            {
                toBranch = value;
                FirePropertyChanges("ToBranch");
            }
        }

        /// <summary>
        /// Cleared every time a product is selected.
        /// </summary>
        public ObservableCollection<BranchStockDistributionData> BSDDataSource
        {
            get { return bsdDataSource; }
            set { bsdDataSource = value; }
        }

        /// <summary>
        /// Passed into the barcode-level balance lookup along with the other row attributes.
        /// </summary>
        public int UPLUG
        {
            get { return uplug; }
            set
            {
                uplug = value;
                FirePropertyChanges("UPLUG");
            }
        }

        public decimal ProfitPerc
        {
            get { return profitPerc; }
            set
            {
                profitPerc = value;
                FirePropertyChanges("ProfitPerc");
            }
        }

        public MstType ProductsGroupMstType
        {
            get { return productsGroupMstType; }
            set
            {
                productsGroupMstType = value;
                FirePropertyChanges("ProductsGroupMstType");
            }
        }

        public CommonMstData Style
        {
            get { return style; }
            set
            {
                style = value;
                FirePropertyChanges("Style");
            }
        }

        public CommonMstData SubType
        {
            get { return subType; }
            set
            {
                subType = value;
                FirePropertyChanges("SubType");
            }
        }

        public CommonMstData Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanges("Type");
            }
        }

        public CommonMstData Variant
        {
            get { return variant; }
            set
            {
                variant = value;
                FirePropertyChanges("Variant");
            }
        }

        /// <summary>
        /// Interpreted differently by header mode. With SMarkUp it is a margin on the selling
        /// price; in garments or footwear mode it is a markup on PRate.
        /// </summary>
        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set
            {
                marginPercentage = value;
                FirePropertyChanges("MarginPercentage");
            }
        }

        public decimal SaleDiscPercentage
        {
            get { return saleDiscPercentage; }
            set
            {
                saleDiscPercentage = value;
                FirePropertyChanges("SaleDiscPercentage");
            }
        }

        /// <summary>
        /// Added back into Balance when the product is selected while editing in the same storage
        /// bin.
        /// </summary>
        public decimal PendingRaisedQty
        {
            get { return pendingRaisedQty; }
            set
            {
                pendingRaisedQty = value;
                FirePropertyChanges("PendingRaisedQty");
            }
        }

        public long CurrencyId
        {
            get { return currencyId; }
            set
            {
                currencyId = value;
                FirePropertyChanges("CurrencyId");
            }
        }

        /// <summary>
        /// Row-level value only. GrossInCC and SalesRateInCC are computed from the header's
        /// ExchangeRate, not from this one.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }

        /// <summary>
        /// Setting Product runs the largest cascade in FirePropertyChanges: barcode flags, code,
        /// HSN, weight, balance, alias, image, attributes, unit, conversion factor, MRP and Rate.
        /// </summary>
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }

        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanges("Color");
            }
        }

        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanges("Size");
            }
        }

        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set
            {
                baseUnit = value;
                FirePropertyChanges("BaseUnit");
            }
        }

        /// <summary>
        /// Setting Unit recomputes CF against the product's base and alternative units, then
        /// reloads MRP and Rate for that unit.
        /// </summary>
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanges("Unit");
            }
        }

        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
                FirePropertyChanges("ProductGroup");
            }
        }

        public string ProductCode
        {
            get { return productCode; }
            set
            {
                productCode = value;
                FirePropertyChanges("ProductCode");
            }
        }

        public string ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value;
                FirePropertyChanges("ProductBrand");
            }
        }

        public string ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;
                FirePropertyChanges("ProductCategory");
            }
        }

        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set
            {
                productSubCategory = value;
                FirePropertyChanges("ProductSubCategory");
            }
        }

        public string ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
                FirePropertyChanges("ProductType");
            }
        }

        public string ProductSubType
        {
            get { return productSubType; }
            set
            {
                productSubType = value;
                FirePropertyChanges("ProductSubType");
            }
        }

        public string ProductStyle
        {
            get { return productStyle; }
            set
            {
                productStyle = value;
                FirePropertyChanges("ProductStyle");
            }
        }

        public string ProductVariant
        {
            get { return productVariant; }
            set
            {
                productVariant = value;
                FirePropertyChanges("ProductVariant");
            }
        }

        public string BarcodeNumber
        {
            get { return barcodeNumber; }
            set
            {
                barcodeNumber = value;
                FirePropertyChanges("BarcodeNumber");
            }
        }

        public CommonMstData Brand
        {
            get { return brand; }
            set
            {
                brand = value;
                FirePropertyChanges("Brand");
            }
        }

        public CommonMstData Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanges("Category");
            }
        }

        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
                FirePropertyChanges("SubCategory");
            }
        }

        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set
            {
                consignmentNo = value;
                FirePropertyChanges("ConsignmentNo");
            }
        }

        public string PartNo2
        {
            get { return partNo2; }
            set
            {
                partNo2 = value;
                FirePropertyChanges("PartNo2");
            }
        }

        /// <summary>
        /// Conversion factor from the selected unit to the base unit. It is 1 for the base unit,
        /// otherwise the matching alternative unit's factor. Its branch recomputes QtyInBase.
        /// </summary>
        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
                FirePropertyChanges("CF");
            }
        }

        /// <summary>
        /// Setting Qty recomputes QtyInBase, QtyToPrint, Gross, GrossInCC and TotalWeight, then
        /// refreshes the footer.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }

        /// <summary>
        /// Qty times CF. Recomputed whenever Qty or CF changes.
        /// </summary>
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanges("QtyInBase");
            }
        }

        public int ManualBarcode
        {
            get { return manualBarcode; }
            set
            {
                manualBarcode = value;
                FirePropertyChanges("ManualBarcode");
            }
        }

        public int IsUnique
        {
            get { return isUnique; }
            set
            {
                isUnique = value;
                FirePropertyChanges("IsUnique");
            }
        }

        /// <summary>
        /// Setting Rate recomputes Gross and GrossInCC and refreshes the footer. In some menus it
        /// is also copied into PRate.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanges("Rate");
            }
        }

        /// <summary>
        /// Setting PRate recalculates SalesRate from the purchase rate.
        /// </summary>
        public decimal PRate
        {
            get { return pRate; }
            set
            {
                pRate = value;
                FirePropertyChanges("PRate");
            }
        }

        /// <summary>
        /// Setting MRP may copy it into SalesRate. A positive MRP below SalesRate zeroes SalesRate
        /// unless the header's AMLTSR flag is set.
        /// </summary>
        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanges("MRP");
            }
        }

        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanges("MRPAmount");
            }
        }

        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set
            {
                ratioWithVAT = value;
                FirePropertyChanges("RatioWithVAT");
            }
        }

        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set
            {
                ratioWithoutVAT = value;
                FirePropertyChanges("RatioWithoutVAT");
            }
        }

        public decimal SRate
        {
            get { return sRate; }
            set
            {
                sRate = value;
                FirePropertyChanges("SRate");
            }
        }

        /// <summary>
        /// Setting SalesRate refreshes SalesRateInCC and applies the MRP cap. In garments or
        /// footwear mode without SMarkUp, it also rederives MarginPercentage.
        /// </summary>
        public decimal SalesRate
        {
            get { return salesRate; }
            set
            {
                salesRate = value;
                FirePropertyChanges("SalesRate");
            }
        }

        public decimal SalesRateInCC
        {
            get { return salesRateInCC; }
            set
            {
                salesRateInCC = value;
                FirePropertyChanges("SalesRateInCC");
            }
        }

        /// <summary>
        /// Derived as Qty times Rate whenever either changes. A value set directly is overwritten
        /// on the next Qty or Rate change.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }

        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FirePropertyChanges("GrossInCC");
            }
        }

        public decimal ValidAvailableQty
        {
            get { return validAvailableQty; }
            set
            {
                validAvailableQty = value;
                FirePropertyChanges("ValidAvailableQty");
            }
        }

        public decimal PreviousQty
        {
            get { return previousQty; }
            set
            {
                previousQty = value;
                FirePropertyChanges("PreviousQty");
            }
        }

        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                expiryDate = value;
                FirePropertyChanges("ExpiryDate");
            }
        }

        /// <summary>
        /// Produces the same text pattern as ExpiryDateAsyyyyMMdd.
        /// </summary>
        public string ExpiryDateAsString
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }

        public string ExpiryDateAsddMMyyyy
        {
            get { return expiryDate.ToString("dd-MM-yyyy"); }
        }

        public string ExpiryDateAsMMddyyyy
        {
            get { return expiryDate.ToString("MM-dd-yyyy"); }
        }

        public string ExpiryDateAsyyyyMMdd
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Kept independently of ExpiryDate. Setting one does not update the other.
        /// </summary>
        public string ExpiryDateString
        {
            get { return expiryDateString; }
            set
            {
                expiryDateString = value;
                FirePropertyChanges("ExpiryDateString");
            }
        }

        public bool IsNonInventory
        {
            get { return isNonInventory; }
            set
            {
                isNonInventory = value;
                FirePropertyChanges("IsNonInventory");
            }
        }

        /// <summary>
        /// Barcode type id copied from the product's base unit master. It is compared with
        /// BarcodeTypeId values when a product is selected, and with the view model's validator for
        /// balance lookups.
        /// </summary>
        public long IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanges("IsSerialNoProduct");
            }
        }

        public bool IsBarcodeEditable
        {
            get { return isBarcodeEditable; }
            set
            {
                isBarcodeEditable = value;
                FirePropertyChanges("IsBarcodeEditable");
            }
        }

        public decimal QtyIssued
        {
            get { return qtyIssued; }
            set
            {
                qtyIssued = value;
                FirePropertyChanges("QtyIssued");
            }
        }

        public decimal AvailableQty
        {
            get { return availableQty; }
            set
            {
                availableQty = value;
                FirePropertyChanges("AvailableQty");
            }
        }

        public int Add
        {
            get { return add; }
            set
            {
                add = value;
                FirePropertyChanges("Add");
            }
        }

        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanges("Narration1");
            }
        }

        public string Narration4
        {
            get { return narration4; }
            set
            {
                narration4 = value;
                FirePropertyChanges("Narration4");
            }
        }

        public string Narration5
        {
            get { return narration5; }
            set
            {
                narration5 = value;
                FirePropertyChanges("Narration5");
            }
        }

        public decimal AddlCommissionRate
        {
            get { return addlCommissionRate; }
            set
            {
                addlCommissionRate = value;
                FirePropertyChanges("AddlCommissionRate");
            }
        }

        public ObservableCollection<RMAData> RMADataSource
        {
            get { return rmaDataSource; }
            set { rmaDataSource = value; }
        }

        /// <summary>
        /// Fixed year-month-day text of Date. No event is raised for this name when Date changes.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public DateTime DueDate
        {
            get { return dueDate; }
            set
            {
                dueDate = value;
                FirePropertyChanges("DueDate");
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }

        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }

        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }

        public DateTime LRDate
        {
            get { return lrDate; }
            set
            {
                lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }

        public string LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanges("LRNo");
            }
        }

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }

        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }

        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanges("Party");
            }
        }

        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }

        public CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
            }
        }

        public decimal UnitWeight
        {
            get { return unitWeight; }
            set
            {
                unitWeight = value;
                FirePropertyChanges("UnitWeight");
            }
        }

        /// <summary>
        /// QtyInBase times UnitWeight. Refreshed only when Qty changes, not when CF or UnitWeight
        /// changes.
        /// </summary>
        public decimal TotalWeight
        {
            get { return totalWeight; }
            set
            {
                totalWeight = value;
                FirePropertyChanges("TotalWeight");
            }
        }

        public string PendingVNo
        {
            get { return pendingVNo; }
            set
            {
                pendingVNo = value;
                FirePropertyChanges("PendingVNo");
            }
        }

        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanges("PendingId");
            }
        }

        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanges("PendingQty");
            }
        }

        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanges("PendingBalanceQty");
            }
        }

        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanges("Description");
            }
        }

        /// <summary>
        /// Filled from the stock balance lookup when a product is selected, but only outside
        /// garments and footwear mode.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
            }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanges("LineInfo");
            }
        }

        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanges("ImagePath");
            }
        }

        public CommonMstData Account
        {
            get { return account; }
            set
            {
                account = value;
                FirePropertyChanges("Account");
            }
        }

        public string StyleNo
        {
            get { return styleNo; }
            set
            {
                styleNo = value;
                FirePropertyChanges("StyleNo");
            }
        }

        public CommonMstData Rack
        {
            get { return rack; }
            set
            {
                rack = value;
                FirePropertyChanges("Rack");
            }
        }

        /// <summary>
        /// Coded rate text. Each character is translated through the view model's
        /// RateConversionList, and the result becomes Rate.
        /// </summary>
        public string RateConverter
        {
            get { return rateConverter; }
            set
            {
                rateConverter = value;
                FirePropertyChanges("RateConverter");
            }
        }
        #endregion Properties
        #region Constructor

        /// <summary>
        /// Stores the view model and creates a fresh pair of helper instances for this row. Nothing
        /// is queried until a property is set.
        /// </summary>
        public OpeningStockBodyData(OpeningStockViewModel viewModel)
        {
            this._viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }
        #endregion Constructor
        #region Methods

        /// <summary>
        /// Raises PropertyChanged first, then runs the follow-up for that property name, so
        /// listeners see the new value before any derived properties change. The follow-ups assign
        /// other notifying properties, which calls this method again recursively before the outer
        /// call continues. A null or empty name does nothing.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    //if propertyName property changed calls this section
                    if (propertyName.Equals("Product"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.Product == null)
                        {
                            // Assigning the empty instance re-enters this method and runs the
                            // whole Product branch for it before this outer call continues with
                            // the same empty object.
                            this.Product = new CommonMstData();
                        }
                        //set values of the selected product
                        MstBaseUnitData productMstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(product.Id);
                        // Written to the field rather than the property, so no IsNonInventory
                        // notification is raised. IsSerialNoProduct on the next line does fire its
                        // event.
                        this.isNonInventory = Convert.ToBoolean(productMstBaseUnitData.IsNonInventory);
                        this.IsSerialNoProduct = productMstBaseUnitData.IsSerialNoProduct;
                        //if product field is not null allows the process
                        if (this.Product != null)
                        {
                            //clear the bsdDataSource (Branch Storage Distribution DataSource) if the product is changed
                            this.BSDDataSource.Clear();
                            // Barcode flags are reset only when RMA is enabled. Otherwise
                            // ManualBarcode and IsUnique keep the values they had for the previous
                            // product.
                            if (LoginUserOptions.EnableRMA)
                            {
                                //clear the rmaDataSource if the product is changed
                                this.RMADataSource.Clear();
                                // IMEI-type products get ManualBarcode 0 and IsUnique 1. Each flag
                                // assignment fires the ManualBarcode/IsUnique branch, which
                                // replaces RMADataSource and clears LineInfo.
                                if (productMstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.IMEI)))
                                {
                                    this.ManualBarcode = 0;
                                    this.IsUnique = 1;
                                }
                                else if (productMstBaseUnitData.IsSerialNoProduct.Equals((int)PrivoLia.BarcodeTypeId.Manual))
                                {
                                    // Manual-type products always get ManualBarcode 1. Uniqueness
                                    // follows the DoNotAllowDuplicateBarcode option: on gives
                                    // IsUnique 1, off gives 0.
                                    if (LoginUserOptions.DoNotAllowDuplicateBarcode)
                                    {
                                        this.ManualBarcode = 1;
                                        this.IsUnique = 1;
                                    }
                                    else
                                    {
                                        this.ManualBarcode = 1;
                                        this.IsUnique = 0;
                                    }
                                }
                                else if (_viewModel.bvh.ValidationForBatchBarcodeTypes(productMstBaseUnitData.IsSerialNoProduct))
                                {
                                    // Batch barcode types and all remaining types end with the
                                    // same flags, ManualBarcode 0 and IsUnique 0.
                                    this.ManualBarcode = 0;
                                    this.IsUnique = 0;
                                }
                                else
                                {
                                    this.ManualBarcode = 0;
                                    this.IsUnique = 0;
                                }
                            }

                            // Code and description come from the selected CommonMstData itself.
                            // HSN and unit weight come from its base unit master record.
                            this.ProductCode = product.Code;
                            this.Description = product.Description;
                            this.HSN = productMstBaseUnitData.HSN;
                            this.UnitWeight = productMstBaseUnitData.Weight;
                            // Stock balance is looked up only when neither garments nor footwear
                            // mode is on. Otherwise Balance keeps its previous value.
                            if (!LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
                            {
                                // When the header's storage bin equals its edit bin id,
                                // pendingRaisedQty is added to the stored balance. For example,
                                // stored balance 40 with pendingRaisedQty 10 gives Balance 50. In
                                // any other bin the stored balance is used as is.
                                if (_viewModel._headerData.StorageBin.Id == _viewModel._headerData.EditBinId)
                                    this.Balance = this.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product) + pendingRaisedQty;
                                else
                                    this.Balance = this.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);
                            }

                            // Alias sync runs only when this change did not come from the
                            // ProductAlias branch. isProduct is raised around the ProductAlias
                            // assignment so that branch does not set Product back.
                            if (LoginUserOptions.EnableMasterAlias && !isProductAlias)
                            {
                                isProduct = true;
                                var cd = lh.GetMasterAliasDataFromDataBaseUsingMstId(product.Id.ToString());
                                // An alias with id 0 or less, or none at all, sets ProductAlias to
                                // null. Its own branch then immediately replaces null with an
                                // empty instance.
                                if (cd != null && cd.Id > 0)
                                    this.ProductAlias = lh.ValidateWithGivenIdAndList(cd, _viewModel.ProductAliasList);
                                else
                                    ProductAlias = null;
                                isProduct = false;
                            }
                            // Image path, attribute names and then the unit are filled in that
                            // order, all keyed on the current Product.Id.
                            this.ImagePath = _mph.GetMstPhotoDataByGivenId(this.Product.Id);
                            this.SetProductAttributes();
                            // Unit prefers the sales unit from the product's preferences and falls
                            // back to the base unit when the sales unit id is 0 or less. Assigning
                            // Unit runs the Unit branch, which sets CF and loads MRP and Rate.
                            ItemPreferencesData productMstPreferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            if (productMstPreferencesData.SalesUnit.Id > 0)
                            {
                                this.Unit = productMstPreferencesData.SalesUnit;
                            }
                            else
                            {
                                this.Unit = productMstBaseUnitData.BaseUnit;
                            }

                            // Runs the rate lookup again with the same unit, after the Unit branch
                            // has already run it once.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        }
                        // Set outside the null check, so BaseUnit is refreshed on every Product
                        // change. Its own branch replaces a null with an empty instance.
                        this.BaseUnit = productMstBaseUnitData.BaseUnit;
                    }
                    else if (propertyName.Equals("ProductAlias"))
                    {
                        // Null is replaced with an empty instance. The replacement re-enters this
                        // method and takes the sync path for id 0.
                        if (this.ProductAlias == null)
                        {
                            this.ProductAlias = new CommonMstData();
                        }

                        if (LoginUserOptions.EnableMasterAlias && !this.isProduct)
                        {
                            isProductAlias = true;
                            // An alias with id 0 or less clears Product. The Product branch turns
                            // that null into an empty instance and processes it, skipping the
                            // alias lookup because isProductAlias is raised.
                            if (this.ProductAlias.Id > 0)
                            {
                                var cd = lh.GetMasterDataFromDataBaseUsingMstId(this.ProductAlias.Id.ToString());
                                this.Product = lh.ValidateWithGivenIdAndList(cd, _viewModel.ProductList);
                            }
                            else
                                this.Product = null;
                            isProductAlias = false;
                        }
                    }
                    else if (propertyName.Equals("Brand"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.Brand == null)
                        {
                            // Each of these null checks replaces an assigned null with an empty
                            // instance. The replacement re-enters this method once, finds a
                            // non-null value and stops.
                            this.Brand = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Category"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.Category == null)
                        {
                            this.Category = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SubCategory"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.SubCategory == null)
                        {
                            this.SubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("PriceList"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.PriceList == null)
                        {
                            this.PriceList = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("Type"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.Type == null)
                        {
                            this.Type = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SubType"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.SubType == null)
                        {
                            this.SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Style"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.Style == null)
                        {
                            this.Style = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Variant"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.Variant == null)
                        {
                            this.Variant = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.Color == null)
                        {
                            this.Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.Size == null)
                        {
                            this.Size = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.VoucherType == null)
                        {
                            this.VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.Party == null)
                        {
                            this.Party = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.Agent == null)
                        {
                            this.Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.Transporter == null)
                        {
                            this.Transporter = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.Unit == null)
                        {
                            // A null unit becomes an empty instance. The re-entered call then
                            // takes the lookup path below with that empty unit.
                            this.Unit = new CommonMstData();
                        }
                        else if (this.Unit != null)
                        {
                            //set values of the selected unit
                            MstBaseUnitData productMstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(this.Product.Id);
                            // The base unit gives CF 1. Otherwise the first alternative unit whose
                            // id matches wins. If none matches, CF keeps its previous value.
                            if (this.Unit.Id == productMstBaseUnitData.BaseUnit.Id)
                            {
                                this.CF = 1;
                            }
                            else
                            {
                                List<ItemAlternativeUnitsData> productAlternativeUnits = _mph.GetMstAlternativeUnitsDataListByGivenId(this.Product.Id);
                                foreach (ItemAlternativeUnitsData preference in productAlternativeUnits)
                                {
                                    if (preference.AlternativeUnit.Id == this.unit.Id)
                                    {
                                        this.CF = preference.ConversionFactor;
                                        break;
                                    }
                                }
                            }
                        }
                        // Runs for every Unit change, so MRP and Rate always follow the selected
                        // unit.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Only QtyInBase is refreshed here. For example, qty 5 with CF 12 gives
                        // QtyInBase 60. Gross, TotalWeight and the footer are not recomputed on a
                        // CF change.
                        QtyInBase = (this.qty * this.cf);
                    }
                    else if (propertyName.Equals("Qty"))
                    {
                        // QtyInBase is computed first so TotalWeight below uses the new value. For
                        // example, qty 3, CF 1, rate 50, header exchange rate 2 and unit weight
                        // 0.5 give QtyInBase 3, Gross 150, GrossInCC 300 and TotalWeight 1.5.
                        QtyInBase = (this.qty * this.cf);
                        QtyToPrint = qty;
                        Gross = this.qty * this.rate;
                        this.GrossInCC = gross * _viewModel._headerData.ExchangeRate;
                        this.TotalWeight = this.qtyInBase * this.unitWeight;
                        // The footer is refreshed only after all row values have been updated.
                        _viewModel.UpdateFooterData();
                    }

                    else if (propertyName.Equals("RateConverter"))
                    {
                        // A non-empty code is decoded into Rate. Clearing the code sets Rate to 0,
                        // which reruns the Rate branch.
                        if (!string.IsNullOrEmpty(this.RateConverter))
                        {
                            RateConversionProcess();
                        }
                        else
                        {
                            Rate = 0;
                        }
                    }
                    else if (propertyName.Equals("Rate"))
                    {
                        // With RMA on and PRate copying not disabled, purchase return and purchase
                        // billing menus mirror Rate into PRate. That triggers the PRate branch,
                        // which recalculates SalesRate.
                        if (LoginUserOptions.EnableRMA && !LoginUserOptions.DoNotCopyPRateFromRate)
                        {
                            if (this._viewModel._menuItemId == (int)TalleTor.LandevelEnums.MenuItemId.PurchaseReturn || this._viewModel._menuItemId == (int)TalleTor.LandevelEnums.MenuItemId.PurchaseBilling)
                            {
                                PRate = Rate;
                            }
                        }
                        // Gross and GrossInCC follow the new rate. TotalWeight does not depend on
                        // rate and is not touched here.
                        Gross = this.qty * this.rate;
                        this.GrossInCC = gross * _viewModel._headerData.ExchangeRate;
                        _viewModel.UpdateFooterData();
                    }

                    else if (propertyName == "Executive")
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.Executive == null)
                        {
                            this.Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "BaseUnit")
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.BaseUnit == null)
                        {
                            this.BaseUnit = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ManualBarcode") || propertyName.Equals("IsUnique"))
                    {
                        //always clears the RMA data
                        this.RMADataSource = new ObservableCollection<RMAData>();
                        // Any assignment to either barcode flag discards the row's RMA entries by
                        // swapping in a new collection. The RMADataSource setter raises no event.
                        this.LineInfo = string.Empty;
                    }
                    else if (propertyName == "QtyIssued")
                    { }
                    else if (propertyName == "PRate")
                    {
                        // A new purchase rate feeds the ratio, SMarkUp or garments/footwear
                        // sales-rate rules.
                        SetSalesRateBasedOnPRate();
                    }
                    else if (propertyName == "RatioWithoutVAT" || propertyName == "RatioWithVAT")
                    {
                        // Ratio changes recompute SalesRate from PRate and then refresh the
                        // footer.
                        SetSalesRateBasedOnPRate();
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("ProfitPerc"))
                    {
                        // Profit percentage selects between the Rate-based and PRate-based
                        // sales-rate rules according to the login options.
                        SetSalesRateBasedOnAllOptions();
                    }
                    else if (propertyName.Equals("SalesRate"))
                    {
                        // For example, SalesRate 100 with header exchange rate 2 gives
                        // SalesRateInCC 200. A sales rate above a positive MRP is reset to 0
                        // unless the header's AMLTSR flag is set. That reset re-enters this branch
                        // and sets SalesRateInCC to 0.
                        SalesRateInCC = this.SalesRate * _viewModel._headerData.ExchangeRate;
                        if (MRP > 0 && this.SalesRate > this.MRP && !_viewModel._headerData.AMLTSR)
                            this.SalesRate = 0;

                        // In garments or footwear mode without SMarkUp, margin is derived as a
                        // markup on PRate. For example, PRate 80 and SalesRate 100 give (100 - 80)
                        // / 80 * 100 = 25. A zero PRate or non-positive SalesRate gives 0. The hit
                        // flag keeps the MarginPercentage branch from recalculating SalesRate in
                        // turn.
                        if (!_viewModel._headerData.SMarkUp && (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && !marginpercentageHit)
                        {
                            marginpercentageHit = true;
                            if (this.PRate != 0 && this.SalesRate > 0)
                                MarginPercentage = (salesRate - pRate) / pRate * 100;
                            else
                                MarginPercentage = 0;
                            marginpercentageHit = false;
                        }
                    }
                    else if (propertyName.Equals("MarginPercentage") && !marginpercentageHit)
                    {
                        // In SMarkUp mode the margin is treated as a share of the selling price
                        // and handled by MarginPercentageCalculationsForSMarkUp.
                        if (_viewModel._headerData.SMarkUp)
                        {
                            if (!marginpercentageHit)
                            {
                                MarginPercentageCalculationsForSMarkUp();
                            }
                        }
                        else if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                        {
                            // The margin is first rounded by formatting it with the user's numeric
                            // format for the quantity decimal places and parsing it back. If
                            // parsing fails, the unrounded value is kept. Reassigning
                            // MarginPercentage here is ignored by this branch because the hit flag
                            // is raised.
                            marginpercentageHit = true;
                            string strNumericFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
                            decimal margin;
                            bool isMargin = decimal.TryParse(marginPercentage.ToString(strNumericFormat), out margin);
                            if (isMargin)
                                MarginPercentage = margin;
                            // The margin is applied as markup on PRate. For example, PRate 80 with
                            // margin 25 gives 80 * 25 / 100 + 80 = 100. A zero margin sets
                            // SalesRate to 0. If the MRP cap zeroes the new sales rate, the margin
                            // is reset to 0 as well.
                            if (marginPercentage != 0)
                            {
                                SalesRate = pRate * marginPercentage / 100 + pRate;
                                if (SalesRate == 0)
                                    MarginPercentage = 0;
                            }
                            else
                                SalesRate = 0;
                            marginpercentageHit = false;
                        }
                    }
                    else if (propertyName.Equals("MRP"))
                    {
                        // With CopyMRPToSRate on in purchase billing, SalesRate takes the MRP
                        // value. The SalesRate branch then applies its own cap and margin steps.
                        if (LoginUserOptions.CopyMRPToSRate && _viewModel._menuItemId.Equals((int)TalleTor.LandevelEnums.MenuItemId.PurchaseBilling))
                        {
                            this.SalesRate = this.mrp;
                        }

                        // Lowering MRP below an existing sales rate zeroes the sales rate unless
                        // AMLTSR is set. For example, SalesRate 120 with a new MRP of 100 gives
                        // SalesRate 0.
                        if (MRP > 0 && this.SalesRate > this.MRP && !_viewModel._headerData.AMLTSR)
                            this.SalesRate = 0;
                    }
                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.ProductsGroupMstType == null)
                        {
                            this.ProductsGroupMstType = new MstType();
                        }
                    }
                    else if (propertyName.Equals("Rack"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.Rack == null)
                        {
                            this.Rack = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ToBranch"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.ToBranch == null)
                        {
                            this.ToBranch = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("TransitBin"))
                    {
                        //maintain the null field if null or empty value is passed
                        if (this.TransitBin == null)
                        {
                            this.TransitBin = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("CommisionPer"))
                    {
                        // Percentage and amount commission are kept exclusive: a value above 0.01
                        // zeroes the other. The zeroing re-enters the other branch, which leaves
                        // this value alone because 0 is not above 0.01, so UpdateSummaryData runs
                        // twice for one change.
                        if (CommisionPer > 0.01M)
                        {
                            Commision = 0;
                        }

                        _viewModel.UpdateSummaryData();
                    }
                    else if (propertyName.Equals("Commision"))
                    {
                        if (Commision > 0.01M)
                        {
                            CommisionPer = 0;
                        }

                        _viewModel.UpdateSummaryData();
                    }
                }
            }
        }

        /// <summary>
        /// Computes the sales rate from PRate when the margin is a share of the selling price. For
        /// example, PRate 75 with margin 25 gives 75 * 100 / (100 - 25) = 100. A margin of 100 or
        /// more leaves SalesRate unchanged, and a margin of 0 sets it to 0. The hit flag is held
        /// for the whole method so the SalesRate and MarginPercentage assignments do not
        /// recalculate each other.
        /// </summary>
        private void MarginPercentageCalculationsForSMarkUp()
        {
            marginpercentageHit = true;
            // Same round trip through the user's numeric format as the garments branch, so the
            // margin is stored at the quantity decimal places before it is used.
            string strNumericFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
            decimal margin;
            bool isMargin = decimal.TryParse(marginPercentage.ToString(strNumericFormat), out margin);
            if (isMargin)
                MarginPercentage = margin;
            if (marginPercentage != 0)
            {
                if (100 - marginPercentage > 0)
                    SalesRate = pRate * 100 / (100 - marginPercentage);
            }
            else
                SalesRate = 0;
            marginpercentageHit = false;
        }

        /// <summary>
        /// With additional margin per sales rate on and ratio-wise calculations off, SalesRate is
        /// built from Rate. In every other combination it is built from PRate.
        /// </summary>
        private void SetSalesRateBasedOnAllOptions()
        {
            if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate && !LoginUserOptions.EnableRatioWiseCalculations)
            {
                SetSalesRateBasedOnRate();
            }
            else
            {
                SetSalesRateBasedOnPRate();
            }
        }

        /// <summary>
        /// Does nothing unless RatioWithoutVAT, ProfitPerc or MarginPercentage is above 0.01. In
        /// that case SalesRate keeps its previous value.
        /// </summary>
        private void SetSalesRateBasedOnRate()
        {
            string value = "0.01";
            decimal macthing = System.Convert.ToDecimal(value);
            if ((RatioWithoutVAT > macthing) || (ProfitPerc > macthing) || (MarginPercentage > macthing))
            {
                decimal AMCForEachSalesRate = 0;                
                // RatioWithoutVAT is added to Rate as a percentage. For example, Rate 100 with
                // ratio 10 gives a base of 110. Without a ratio, the base is Rate itself.
                if (RatioWithoutVAT > macthing)
                    AMCForEachSalesRate = Rate + ((Rate * RatioWithoutVAT) / 100);
                else
                    AMCForEachSalesRate = Rate;
                // MarginPercentage takes precedence over ProfitPerc when both are above the
                // threshold. The result is rounded to a whole amount with halves away from zero.
                // For example, base 110 with ProfitPerc 15 gives 126.5, stored as 127.
                if (MarginPercentage > macthing)
                {
                    SalesRate = Math.Round(AMCForEachSalesRate + ((AMCForEachSalesRate * MarginPercentage) / 100), 0, MidpointRounding.AwayFromZero);
                }
                else
                {
                    SalesRate = Math.Round(AMCForEachSalesRate + ((AMCForEachSalesRate * ProfitPerc) / 100), 0, MidpointRounding.AwayFromZero);
                }
            }
        }

        /// <summary>
        /// Ratio mode first sets SalesRate to PRate times RatioWithVAT, so PRate 50 with ratio 2
        /// gives 100. The SMarkUp or garments/footwear steps that follow can overwrite that value.
        /// </summary>
        private void SetSalesRateBasedOnPRate()
        {
            if (LoginUserOptions.EnableRatioWiseCalculations)
                SalesRate = pRate * ratioWithVAT;
            if (_viewModel._headerData.SMarkUp)
            {
                // A margin of 100 or more leaves the previous SalesRate in place rather than
                // dividing by zero or a negative amount.
                if (100 - marginPercentage > 0)
                    SalesRate = pRate * 100 / (100 - marginPercentage);
            }
            else if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
            {
                // With a positive margin, SalesRate is marked up from PRate. With no margin but an
                // existing sales rate, the margin is derived back from the two rates under the hit
                // flag, so the MarginPercentage branch does not change SalesRate.
                if (marginPercentage > 0)
                    SalesRate = pRate * marginPercentage / 100 + pRate;
                else if (salesRate > 0)
                {
                    if (PRate != 0 && SalesRate > 0)
                    {
                        marginpercentageHit = true;
                        MarginPercentage = (salesRate - pRate) / pRate * 100;
                        marginpercentageHit = false;
                    }
                }
            }
        }

        /// <summary>
        /// Copies display names: the group from the selected product record, and brand, category,
        /// sub-category, type, sub-type, style and variant from the attributes master. Only the
        /// string properties are filled; the CommonMstData Brand, Category and similar properties
        /// are not touched.
        /// </summary>
        private void SetProductAttributes()
        {
            ItemAttributesData productMstAttributesData = _mph.GetMstAttributesDataByGivenId(this.Product.Id);
            this.ProductGroup = product.Group.Name;
            this.ProductBrand = productMstAttributesData.Brand.Name;
            this.ProductCategory = productMstAttributesData.Category.Name;
            this.ProductSubCategory = productMstAttributesData.SubCategory.Name;
            this.ProductType = productMstAttributesData.Type.Name;
            this.ProductSubType = productMstAttributesData.SubType.Name;
            this.ProductStyle = productMstAttributesData.Style.Name;
            this.ProductVariant = productMstAttributesData.Variant.Name;
        }

        /// <summary>
        /// Returns 0 unless the product, bin, branch and location ids are all positive and a
        /// balance row matches branch, location and bin together. When several rows match, the
        /// first one's balance is returned.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                var dt = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (dt != null && dt.Count > 0)
                {

                    var query = dt.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (query != null && query.Count > 0)
                    {
                        return query[0].Balance;
                    }
                }
                else return 0;
            }
            return 0;
        }

        /// <summary>
        /// Sets MRP and Rate for the current product and unit. With a header price list, it picks
        /// the rate row with the latest EffectiveFrom not after the header date that matches both
        /// the price list and Unit. Of two rows dated before the header date, the later wins, and a
        /// row dated after it is ignored. If no row matches or no price list is set, MRP becomes 0.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;
            if (headerPriceListId > 0)
            {
                List<ItemRatesData> productItemRates = new List<ItemRatesData>();
                productItemRates = _mph.GetMstRatesDataByGivenId(Product.Id);
                if (productItemRates.Count > 0)
                {
                    var outRates = productItemRates.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                    var selectedRates = outRates.ToList();
                    if (selectedRates.Count > 0)
                    {
                        // MRP is assigned before Rate, so the MRP branch's sales-rate cap runs
                        // first. The Rate branch then recomputes Gross and the footer.
                        this.MRP = selectedRates[0].MRP;
                        // When the header's FWAR is non-zero, every path takes Rate from the stock
                        // valuation rate instead of the price-list rate. When FWAR is 0, a missing
                        // price-list row gives Rate 0.
                        if(_viewModel._headerData.FWAR == 0)
                            this.Rate = selectedRates[0].Rate;
                        else
                            this.Rate = GetComapnyWiseProductWiseStockValuationRate();
                    }
                    else
                    {
                        this.MRP = 0;
                        if (_viewModel._headerData.FWAR == 0)
                            this.Rate = 0;
                        else
                            this.Rate = GetComapnyWiseProductWiseStockValuationRate();
                    }
                }
                else
                {
                    this.MRP = 0;
                    if (_viewModel._headerData.FWAR == 0)
                        this.Rate = 0;
                    else
                        this.Rate = GetComapnyWiseProductWiseStockValuationRate();
                }
            }
            else
            {
                this.MRP = 0;
                if (_viewModel._headerData.FWAR == 0)
                    this.Rate = 0;
                else
                    this.Rate = GetComapnyWiseProductWiseStockValuationRate();
            }
        }

        /// <summary>
        /// Valuation rate for the current product, looked up with the header's date string.
        /// </summary>
        private decimal GetComapnyWiseProductWiseStockValuationRate()
        {
            return _mph.GetComapnyWiseProductWiseStockValuationRate(product.Id, _viewModel._headerData.DateAsString);
        }

        /// <summary>
        /// With RMA enabled and the product's barcode type accepted by the view model's validator,
        /// the balance comes from a barcode-level lookup. That lookup is keyed on this row's line
        /// info, rates, expiry date, margin, discount, colour, size, rack, style number and UPLUG,
        /// unless SM with item-wise rate is on. All other cases fall back to the branch, location
        /// and bin balance.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (_viewModel.bvh.ValidationForAllBarcodeTypes(this.IsSerialNoProduct))
                {
                    if (LoginUserOptions.EnableSM && LoginUserOptions.EnableItemWiseRateInSM)
                        return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
                    else
                        return _mph.GetBarcodeProductMstBalanceDataByGivenId(givenProduct.Id, storageBinId, LineInfo, PRate, SalesRate, MRP, ExpiryDate.ToString("yyyy-MM-dd"), MarginPercentage, SaleDiscPercentage, Color.Id, Size.Id, Rack.Id, StyleNo, UPLUG);
                }
                else
                    return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
            }
            else
                return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
        }

        /// <summary>
        /// Translates RateConverter one character at a time. Each character is matched against the
        /// Value attribute in RateConversionList, and the Key attribute of the first match is
        /// appended. The joined text then becomes Rate. For example, with a list mapping A to 1 and
        /// B to 5, the code AB gives text 15 and Rate 15.
        /// </summary>
        public void RateConversionProcess()
        {
            try
            {
                // With a null or empty conversion list, the method leaves Rate unchanged.
                if (this._viewModel.RateConversionList != null && this._viewModel.RateConversionList.Count > 0)
                {
                    string straConvert = string.Empty;
                    // Rate is zeroed before decoding starts, so a failure later in the method
                    // leaves Rate at 0.
                    Rate = 0;
                    foreach (char charConvert in this.RateConverter)
                    {
                        string rateValue = charConvert.ToString();
                        List<System.Xml.Linq.XElement> value = this._viewModel.RateConversionList.Where(x => x.Attribute("Value").Value == rateValue).ToList();
                        if (value != null && value.Count > 0)
                        {
                            straConvert += value[0].Attribute("Key").Value;
                        }
                        else
                        {
                            // A character with no entry empties the built text and clears
                            // RateConverter. Clearing it re-enters FirePropertyChanges, and the
                            // empty-string branch sets Rate to 0. The loop then stops.
                            straConvert = string.Empty;
                            RateConverter = string.Empty;
                            break;
                        }
                    }
                    // The conversion uses the current culture. Any exception here or in the loop
                    // is swallowed by the empty catch, leaving Rate at its last assigned value.
                    Rate = System.Convert.ToDecimal(straConvert);
                }
            }
            catch
            { }
        }
        #endregion Methods

    }
}
