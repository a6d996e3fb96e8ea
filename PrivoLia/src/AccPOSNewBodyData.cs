/*
 * Represents one line of a point-of-sale sales document and keeps the line's amounts consistent as
 * its fields change: product, unit, quantity, price-list rates, line, additional and bill
 * discounts, tax rates and amounts, net, and company-currency copies. Every notifying setter
 * raises PropertyChanged. The setters that pass true to FirePropertyChanged also run
 * OnPropertyChanged, which recomputes dependent fields in a chain: Product to Unit to CF and
 * rates, then Rate to Gross to Disc to GrossMinusDisc to SetTaxRates to CalcAssVal, and on to
 * taxes, Net and the view model's summary. The chain reads shared state from the owning view
 * model: the header's date, price list, tax class, exchange rate and storage bin, the summary's
 * Inclusive and discount flags, and the row collection that totals are summed over. Setters never
 * compare the old and new values, so any assignment, even of the same value, reruns its whole
 * chain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// One instance per line; the view model passed to the constructor supplies the header, summary
    /// and row collection that the recalculation chain reads and writes.
    /// </summary>
    public class AccPOSNewBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. OnPropertyChanged reads its _headerData and _summaryData, sums over
        /// its _bodyDataSource and calls back into it for rate loading, order adjustment and
        /// summary updates, so it must be set before any calculating property is assigned.
        /// </summary>
        private AccPOSNewViewModel _viewModel;
        private ListHelper lh;
        /// <summary>
        /// Source of every master-data lookup here (preferences, base and alternative units,
        /// attributes, balances, taxes and price-list rates), each keyed by Product.Id.
        /// </summary>
        private MasterPropertiesHelper _mph;
        private string barcode = string.Empty;
        /// <summary>
        /// The setters of Product, SalesAccount, Unit, Executive, Color, Size and Currency replace
        /// null with a new empty CommonMstData, so members such as Product.Id and Unit.Id can be
        /// read without null checks.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private string productGroup = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private string imagePath = string.Empty;
        private CommonMstData salesAccount = new CommonMstData();
        private string description = string.Empty;
        private decimal balance = decimal.Zero;
        private CommonMstData unit = new CommonMstData();
        private decimal cf = decimal.Zero;
        private CommonMstData executive = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        /// <summary>
        /// Quantity starts at one, so the first Rate assigned gives a Gross equal to that rate (1 ×
        /// 250 = 250).
        /// </summary>
        private decimal qty = decimal.One;
        private decimal mrp = decimal.Zero;
        private decimal mrpAmount = decimal.Zero;
        private decimal rate = decimal.Zero;
        private decimal gross = decimal.Zero;
        private decimal discRate = decimal.Zero;
        private decimal disc = decimal.Zero;
        private decimal assVal = decimal.Zero;
        private decimal vatRate = decimal.Zero;
        private decimal vat = decimal.Zero;
        private decimal cstRate = decimal.Zero;
        private decimal cst = decimal.Zero;
        private decimal net = decimal.Zero;
        private decimal stRate = decimal.Zero;
        private decimal st = decimal.Zero;
        private decimal edCessRate = decimal.Zero;
        private decimal edCess = decimal.Zero;
        private decimal shEdCessRate = decimal.Zero;
        private decimal shEdCess = decimal.Zero;
        private decimal incRate = decimal.Zero;

        /// <summary>
        /// Ledger ids for each tax amount, filled by SetProductTaxes either from the tax-rate
        /// record or from SalesAccount.Id. In the sales-account path, a tax with a zero rate keeps
        /// whatever id it already had.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        public long CessAccountId = 0;
        private string productCode = string.Empty;
        private decimal inclGross = decimal.Zero;
        private decimal minRate = decimal.Zero;
        private decimal maxRate = decimal.Zero;
        private decimal nLC = decimal.Zero;
        private long againstRNo = 0;
        private decimal pendingBalanceQty = decimal.Zero;
        private string narration1 = string.Empty;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;
        private string lineInfo = string.Empty;
        private decimal rateMinusDiscPerQty = decimal.Zero;
        private decimal qtyIssued = decimal.One;
        private decimal mrpMinusRate = decimal.Zero;
        private decimal mrpAmountMinusGross = decimal.Zero;
        private decimal grossMinusDisc = decimal.Zero;
        private decimal qtyInBase = decimal.Zero;
        private bool isNonInventory = false;
        private long isSerialNoProduct = 0;
        /// <summary>
        /// Defaults to the moment of construction; the Date getter changes how a date that falls on
        /// today is reported.
        /// </summary>
        private DateTime date = DateTime.Now;
        private string refBillNo = string.Empty;
        private decimal addlDiscRate = decimal.Zero;
        private decimal addlDisc = decimal.Zero;
        private decimal addlDiscBase = decimal.Zero;
        private decimal totalDisc = decimal.Zero;
        private decimal pendingRaisedQty = decimal.Zero;
        private decimal grossPlusTaxes = decimal.Zero;
        private decimal billDisc = decimal.Zero;
        private decimal billDiscAfterNet = decimal.Zero;
        private decimal finalNet = decimal.Zero;
        private decimal finalNetInCC = decimal.Zero;
        private decimal billDiscAfterNetInCC = decimal.Zero;
        private decimal billDiscAfterNetPerQty = decimal.Zero;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        private decimal addlComm = decimal.Zero;
        private decimal calcAssVal = decimal.Zero;
        private decimal cessRate = decimal.Zero;
        private decimal cess = decimal.Zero;
        /// <summary>
        /// Tax type of the matched tax-rate record, set by SetProductTaxes and reset to 0 only when
        /// the session list has no record for the item's latest tax entry.
        /// </summary>
        public int taxTypeId = 0;
        private string hSN = string.Empty;
        private string pendingOrderVNo = string.Empty;
        private string pendingOrderDate = string.Empty;
        private string pendingOrderRefBillNo = string.Empty;
        private string pendingOrderRefBillDate = string.Empty;
        private decimal pendingQty = decimal.Zero;
        private decimal amountSaved = decimal.Zero;
        private long transId = 0;
        private string voucherNo = string.Empty;
        private string pendingVNo = string.Empty;
        private string pendingDate = string.Empty;
        private string pendingRefBillNo = string.Empty;
        private string pendingRefBillDate = string.Empty;
        private decimal discMarginPer = decimal.Zero;
        private CommonMstData currency = new CommonMstData();
        private decimal exchangeRate = decimal.Zero;
        private DateTime refBillDate = DateTime.Now;
        private CommonMstData party = new CommonMstData();
        private decimal discPercentage = decimal.Zero;

        private int pendingTypeId;
        private long pendingId;

        /// <summary>
        /// Stored for the line but not read by the calculations here. The company-currency amounts
        /// in OnPropertyChanged use the header's ExchangeRate, and SetInCCFields uses its argument.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
            }
        }

        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                // Null becomes an empty CommonMstData, so Currency is never null.
                currency = value != null ? value : new CommonMstData();
                FirePropertyChanged("Currency", false);
            }
        }

        /// <summary>
        /// Plain setter with no notification, so bound views are not told when RefBillNo changes.
        /// </summary>
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
            }
        }

        public string PendingVNo
        {
            get
            {
                return pendingVNo;
            }
            set
            {
                pendingVNo = value;
                FirePropertyChanged("PendingVNo", false);
            }
        }

        public string PendingDate
        {
            get
            {
                return pendingDate;
            }
            set
            {
                pendingDate = value;
                FirePropertyChanged("PendingDate", false);
            }
        }

        public string PendingRefBillNo
        {
            get
            {
                return pendingRefBillNo;
            }
            set
            {
                pendingRefBillNo = value;
                FirePropertyChanged("PendingRefBillNo", false);
            }
        }

        public string PendingRefBillDate
        {
            get
            {
                return pendingRefBillDate;
            }
            set
            {
                pendingRefBillDate = value;

                FirePropertyChanged("PendingRefBillDate", false);
            }
        }

        public long TransId
        {
            get
            {
                return transId;
            }
            set
            {
                transId = value;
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
        /// Written by AmountSavedCalculation. The setter does not notify; that method refreshes the
        /// summary total instead.
        /// </summary>
        public decimal AmountSaved
        {
            get
            {
                return amountSaved;
            }
            set
            {
                amountSaved = value;
            }
        }

        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty", false);
            }
        }

        public string PendingOrderVNo
        {
            get
            {
                return pendingOrderVNo;
            }
            set
            {
                pendingOrderVNo = value;
                FirePropertyChanged("PendingOrderVNo", false);
            }
        }

        public string PendingOrderDate
        {
            get
            {
                return pendingOrderDate;
            }
            set
            {
                pendingOrderDate = value;
                FirePropertyChanged("PendingOrderDate", false);
            }
        }

        public string PendingOrderRefBillNo
        {
            get
            {
                return pendingOrderRefBillNo;
            }
            set
            {
                pendingOrderRefBillNo = value;
                FirePropertyChanged("PendingOrderRefBillNo", false);
            }
        }

        public string PendingOrderRefBillDate
        {
            get
            {
                return pendingOrderRefBillDate;
            }
            set
            {
                pendingOrderRefBillDate = value;

                FirePropertyChanged("PendingOrderRefBillDate", false);
            }
        }

        public string HSN
        {
            get
            {
                return hSN;
            }
            set
            {
                hSN = value;
                FirePropertyChanged("HSN", false);
            }
        }

        public decimal CessRate
        {
            get { return cessRate; }
            set { cessRate = value; FirePropertyChanged("CessRate", false); }
        }

        // Cess
        public decimal Cess
        {
            get { return cess; }
            set { cess = value; FirePropertyChanged("Cess", false); }
        }

        // CALC ASSESSABLE VALUE
        public decimal CalcAssVal
        {
            get { return calcAssVal; }
            // Passing true makes every assignment run the CalcAssVal case of OnPropertyChanged,
            // which recomputes all tax amounts, AssVal, Net and the summary.
            set { calcAssVal = value; FirePropertyChanged("CalcAssVal", true); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip", false); }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel", false); }
        }

        public decimal BillDiscAfterNetPerQty
        {
            get { return billDiscAfterNetPerQty; }
            set
            {
                billDiscAfterNetPerQty = value;
                // Setting this per-unit bill discount multiplies it by qty into BillDiscAfterNet,
                // which then updates FinalNet and the summary totals.
                FirePropertyChanged("BillDiscAfterNetPerQty", true);
            }
        }

        public decimal FinalNetInCC
        {
            get { return finalNetInCC; }
            set { finalNetInCC = value; FirePropertyChanged("FinalNetInCC", false); }
        }

        public decimal BillDiscAfterNetInCC
        {
            get { return billDiscAfterNetInCC; }
            set
            {
                billDiscAfterNetInCC = value;
                FirePropertyChanged("BillDiscAfterNetInCC", false);
            }
        }

        public decimal FinalNet
        {
            get { return finalNet; }
            set { finalNet = value; FirePropertyChanged("FinalNet", false); }
        }

        public decimal BillDiscAfterNet
        {
            get { return billDiscAfterNet; }
            // Triggers FinalNet = Net - BillDiscAfterNet and re-sums the bill-discount and
            // final-net totals over every row.
            set { billDiscAfterNet = value; FirePropertyChanged("BillDiscAfterNet", true); }
        }

        // BILL DISC
        public decimal BillDisc
        {
            get { return billDisc; }
            // The bill discount is part of TotalDisc; assigning it re-derives TotalDisc,
            // GrossMinusDisc and, through that, the tax rates and taxes.
            set { billDisc = value; FirePropertyChanged("BillDisc", true); }
        }

        public decimal GrossPlusTaxes
        {
            get { return grossPlusTaxes; }
            set { grossPlusTaxes = value; }
        }

        /// <summary>
        /// Added to Balance when the product is selected and the header's storage bin equals
        /// EditBinId, so it must be set before Product for it to be counted.
        /// </summary>
        public decimal PendingRaisedQty
        {
            get { return pendingRaisedQty; }
            set { pendingRaisedQty = value; }
        }

        public decimal TotalDisc
        {
            get { return totalDisc; }
            set { totalDisc = value; FirePropertyChanged("TotalDisc", false); }
        }

        /// <summary>
        /// Base for the additional discount, assigned in the Gross and Disc cases as gross minus
        /// disc. SetAddlDisc multiplies it by AddlDiscRate, so it has to be current before
        /// AddlDiscRate is set.
        /// </summary>
        public decimal AddlDiscBase
        {
            get { return addlDiscBase; }
            set { addlDiscBase = value; }
        }

        // ADDL DISC RATE
        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set
            {
                addlDiscRate = value;
                // Each assignment runs SetAddlDisc, which checks the rate against the user's
                // limits and either sets AddlDisc or resets this rate to zero.
                FirePropertyChanged("AddlDiscRate", true);
            }
        }

        // ADDL DISC
        public decimal AddlDisc
        {
            get { return addlDisc; }
            // AddlDisc is not rounded, unlike Disc; assigning it re-derives TotalDisc,
            // GrossMinusDisc and GMDInCC.
            set { addlDisc = value; FirePropertyChanged("AddlDisc", true); }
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

                FirePropertyChanged("RefBillDate", false);

            }

        }

        public string RefBillDateAsString
        {
            get
            {
                // Uses a fixed yyyy-MM-dd pattern, so only the date part is kept and the time of
                // day is dropped.
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        // INVOICE DATE
        public DateTime Date
        {
            get
            {
                // When the stored date falls on today, the getter returns the current clock time
                // instead of the stored time, so repeated reads during the day move forward. A
                // date on any other day is returned unchanged.
                if (date.Date == DateTime.Now.Date)
                {
                    return DateTime.Now;
                }
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanged("Date", false);
            }
        }

        public string DateAsString
        {
            get
            {
                // These string forms read the field directly, so the getter's substitution of the
                // current time does not affect them; each keeps only the date part.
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

        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                // OnPropertyChanged has no Party case, so passing true here raises the event and
                // recalculates nothing.
                FirePropertyChanged("Party", true);
            }
        }

        // DISC PERCENTAGE
        public decimal DiscPercentage
        {
            get { return discPercentage; }
            set { discPercentage = value; }
        }

        public bool IsNonInventory
        {
            get { return isNonInventory; }
            set { isNonInventory = value; }
        }

        /// <summary>
        /// Copied from the base-unit data when the product is chosen; stored as a long, not a bool.
        /// </summary>
        public long IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set { isSerialNoProduct = value; }
        }

        public decimal QtyIssued
        {
            get { return qtyIssued; }
            set
            {
                qtyIssued = value;
                FirePropertyChanged("QtyIssued", false);
            }
        }

        /// <summary>
        /// The Gross case assigns the plain rate to this property.
        /// </summary>
        public decimal RateMinusDiscPerQty
        {
            get { return rateMinusDiscPerQty; }
            set { rateMinusDiscPerQty = value; }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo", false); }
        }

        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; FirePropertyChanged("Narration1", false); }
        }

        public string Narration4
        {
            get { return narration4; }
            set { narration4 = value; FirePropertyChanged("Narration4", false); }
        }

        public string Narration5
        {
            get { return narration5; }
            set { narration5 = value; FirePropertyChanged("Narration5", false); }
        }

        // PENDING BALANCE QUANTITY
        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set { pendingBalanceQty = value; FirePropertyChanged("PendingBalanceQty", false); }
        }

        public long PendingId
        {
            get
            {
                return pendingId;
            }
            set
            {
                pendingId = value;
            }
        }

        public long AgainstRNo
        {
            get
            {
                return againstRNo;
            }
            set
            {
                againstRNo = value;
            }
        }

        public decimal MinRate
        {
            get { return minRate; }
            set { minRate = value; FirePropertyChanged("MinRate", false); }
        }

        public decimal MaxRate
        {
            get { return maxRate; }
            set { maxRate = value; FirePropertyChanged("MaxRate", false); }
        }

        public decimal NLC
        {
            get { return nLC; }
            set { nLC = value; FirePropertyChanged("NLC", false); }
        }

        public decimal InclGross
        {
            get { return inclGross; }
            set { inclGross = value; FirePropertyChanged("InclGross", false); }
        }

        public int PendingTypeId
        {
            get
            {
                return pendingTypeId;
            }
            set
            {
                pendingTypeId = value;
            }
        }

        /// <summary>
        /// Filled by SetIncRate. It holds the tax-exclusive unit rate when inclusive sales pricing
        /// is on, and Rate otherwise.
        /// </summary>
        public decimal IncRate
        {
            get { return incRate; }
            set { incRate = value; }
        }

        public int RNo { get; set; }

        // ST RATE
        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; FirePropertyChanged("STRate", false); }
        }

        // ST
        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST", false); }
        }

        // ED CESS RATE
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; FirePropertyChanged("EdCessRate", false); }
        }

        // ED CESS
        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess", false); }                             
        }

        // SH. ED CESS RATE
        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set { shEdCessRate = value; FirePropertyChanged("SHEdCessRate", false); }
        }

        // SH. ED CESS 
        public decimal SHEdCess
        {
            get { return shEdCess; }
            set { shEdCess = value; FirePropertyChanged("SHEdCess", false); }
        }

        // BARCODE
        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; FirePropertyChanged("Barcode", false); }
        }

        // PRODUCT
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                // Null becomes an empty product. The Product case then loads code, description,
                // HSN, unit, inventory flags, stock balance and attributes from master data.
                // Because setting Unit there reloads rates, assigning Product fills in a whole
                // line.
                product = value != null ? value : new CommonMstData();
                FirePropertyChanged("Product", true);
            }
        }

        // MST Code
        public string ProductCode
        {
            get { return productCode; }
            set { productCode = value; FirePropertyChanged("ProductCode", false); }
        }
        
        // MST Group
        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanged("ProductGroup", false); }
        }
        
        // SALES ACCOUNT
        public CommonMstData SalesAccount
        {
            get { return salesAccount; }
            set
            {
                // Assigning a sales account reruns SetTaxRates, which also decides which account
                // ids the taxes post to.
                salesAccount = value != null ? value : new CommonMstData();
                FirePropertyChanged("SalesAccount", true);
            }
        }

        // DESCRIPTION
        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description", false); }
        }

        // BALANCE
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance", false); }
        }

        // UNIT
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                // Every assignment runs the Unit case: CF lookup, price reload, and a fallback to
                // the base unit when the chosen unit is not one of the item's units.
                unit = value != null ? value : new CommonMstData();
                FirePropertyChanged("Unit", true);
            }
        }

        // CF
        public decimal CF
        {
            get { return cf; }
            // CF converts the chosen unit to the base unit; the CF case recalculates QtyInBase.
            set { cf = value; FirePropertyChanged("CF", true); }
        }

        // EXECUTIVE
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value != null ? value : new CommonMstData();
                FirePropertyChanged("Executive", false);
            }
        }

        // IMAGE PATH
        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; FirePropertyChanged("ImagePath", false); }
        }

        // COLOR
        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value != null ? value : new CommonMstData();
                FirePropertyChanged("Color", false);
            }
        }

        // SIZE
        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value != null ? value : new CommonMstData();
                FirePropertyChanged("Size", false);
            }
        }

        /// <summary>
        /// The attribute name properties from here to ProductVariant do not notify;
        /// SetProductAttributes fills them when the product changes.
        /// </summary>
        public string ProductBrand
        {
            get { return productBrand; }
            set { productBrand = value; }
        }

        public string ProductCategory
        {
            get { return productCategory; }
            set { productCategory = value; }
        }

        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set { productSubCategory = value; }
        }

        public string ProductType
        {
            get { return productType; }
            set { productType = value; }
        }

        public string ProductSubType
        {
            get { return productSubType; }
            set { productSubType = value; }
        }

        public string ProductStyle
        {
            get { return productStyle; }
            set { productStyle = value; }
        }

        public string ProductVariant
        {
            get { return productVariant; }
            set { productVariant = value; }
        }

        // QTY
        public decimal Qty
        {
            get { return qty; }
            // Qty drives QtyInBase, MRPAmount and Gross, and through Gross the whole discount and
            // tax chain.
            set { qty = value; FirePropertyChanged("Qty", true); }
        }

        // MRP
        public decimal MRP
        {
            get { return mrp; }
            // Passes false, so assigning MRP alone only raises the event. The MRP-based fields are
            // refreshed when Gross changes.
            set { mrp = value; FirePropertyChanged("MRP", false); }
        }

        // MRP AMOUNT
        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set { mrpAmount = value; FirePropertyChanged("MRPAmount", false); }
        }

        // RATE
        public decimal Rate
        {
            get { return rate; }
            // Rate feeds Gross = qty × rate, which starts the discount and tax chain.
            set { rate = value; FirePropertyChanged("Rate", true); }
        }

        // GROSS
        public decimal Gross
        {
            get { return gross; }
            // Each Gross assignment runs the Gross case, which recomputes the line or additional
            // discount, the MRP comparisons and the amount saved.
            set { gross = value; FirePropertyChanged("Gross", true); }
        }

        // DISC RATE
        public decimal DiscRate
        {
            get { return discRate; }
            // Runs the permission checks in the DiscRate case. A rejected rate is replaced by
            // zero, which clears Disc.
            set { discRate = value; FirePropertyChanged("DiscRate", true); }
        }

        // DISC
        public decimal Disc
        {
            get { return disc; }
            // Disc feeds TotalDisc and the assessable value. The Disc case also clears both
            // discounts if their total exceeds Gross.
            set { disc = value; FirePropertyChanged("Disc", true); }
        }

        // ASSESSABLE VALUE
        public decimal AssVal
        {
            get { return assVal; }
            // AssVal and Net are outputs of the CalcAssVal case; their setters pass false, so
            // assigning them recalculates nothing.
            set { assVal = value; FirePropertyChanged("AssVal", false); }
        }

        // VAT RATE
        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; FirePropertyChanged("VATRate", false); }
        }

        // VAT
        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT", false); }
        }

        // CST RATE
        public decimal CSTRate
        {
            get { return cstRate; }
            set { cstRate = value; FirePropertyChanged("CSTRate", false); }
        }

        // CST
        public decimal CST
        {
            get { return cst; }
            set { cst = value;
            FirePropertyChanged("CST", false);
            }
        }

        // NET
        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net", false); }
        }

        // QTY IN BASE
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase", false); }
        }

        // GMD
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            // Assigning GrossMinusDisc (gross less TotalDisc) triggers SetTaxRates, which passes
            // this amount to the GST helpers, and then the amount-saved update.
            set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc", true); }
        }

        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set { mrpAmountMinusGross = value; }
        }

        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set { mrpMinusRate = value; }
        }

        // Gross in company currency
        private decimal grossInCC = decimal.Zero;
        /// <summary>
        /// The InCC fields hold company-currency copies. The chain multiplies by the header's
        /// ExchangeRate, and SetInCCFields by a given rate. Example: a gross of 200 at rate 1.5
        /// gives 300.
        /// </summary>
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FirePropertyChanged("GrossInCC", false); }
        }

        // Disc in company currency
        private decimal discInCC = decimal.Zero;
        public decimal DiscInCC
        {
            get { return discInCC; }
            set { discInCC = value; FirePropertyChanged("DiscInCC", false); }
        }

        // VAT in company currency
        private decimal vatInCC = decimal.Zero;
        public decimal VATInCC
        {
            get { return vatInCC; }
            set { vatInCC = value; FirePropertyChanged("VATInCC", false); }
        }

        // CST in company currency
        private decimal cstInCC = decimal.Zero;
        public decimal CSTInCC
        {
            get { return cstInCC; }
            set { cstInCC = value; FirePropertyChanged("CSTInCC", false); }
        }

        // NET in company currency
        private decimal netInCC = decimal.Zero;
        public decimal NetInCC
        {
            get { return netInCC; }
            set { netInCC = value; FirePropertyChanged("NetInCC", false); }
        }

        // GMD in company currency
        private decimal gmdInCC = decimal.Zero;
        public decimal GMDInCC
        {
            get { return gmdInCC; }
            set { gmdInCC = value; FirePropertyChanged("GMDInCC", false); }
        }

        // Assessable value in company currency
        private decimal assValInCC = decimal.Zero;
        public decimal AssValInCC
        {
            get { return assValInCC; }
            set { assValInCC = value; FirePropertyChanged("AssValInCC", false); }
        }

        // ADDL COMM
        public decimal AddlComm
        {
            get { return addlComm; }
            set { addlComm = value; FirePropertyChanged("AddlComm", false); }
        }

        // discount margin percentage
        public decimal DiscMarginPer
        {
            get { return discMarginPer; }
            set { discMarginPer = value; FirePropertyChanged("DiscMarginPer", false); }
        }

        /// <summary>
        /// Initialized with an empty handler, so raising the event works without any subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Helpers are created per line; nothing is loaded until a property is assigned.
        /// </summary>
        public AccPOSNewBodyData(AccPOSNewViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
            _mph = new MasterPropertiesHelper();
        }
        // Fire property changed - called when any of the properties get changed
        private void FirePropertyChanged(string propertyName,bool isProp)
        {
            // The event is raised before the recalculation, so listeners see the new value while
            // dependent fields still hold their old values. A null or empty name does nothing.
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Only setters that pass true reach OnPropertyChanged. The recalculation then
                    // assigns other properties, which re-enter this method for their own cases.
                    if(isProp)
                    OnPropertyChanged(propertyName);
                }
            }
        }

        // On property changed
        private void OnPropertyChanged(string propertyName)
        {
            // Holds the unrounded assessable value from GetAssessableValue for the case being
            // handled.
            decimal totalLC2 = default(decimal);

            if (propertyName.Equals("Product"))
            {
                if (Product != null)
                {
                    // Preferences decide the sales unit. The base-unit record supplies HSN, the
                    // base unit, and the inventory and serial flags.
                    ItemPreferencesData preferences = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                    ProductCode = product.Code;
                    Description = product.Description;
                    MstBaseUnitData _baseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                    HSN = _baseUnitData.HSN;
                    // A sales unit set in preferences (Id > 0) takes precedence over the base
                    // unit. Either assignment runs the Unit case, which sets CF and reloads rates
                    // for that unit.
                    if (preferences.SalesUnit.Id > 0)
                    {
                        Unit = preferences.SalesUnit;
                    }
                    else
                    {
                        Unit = _baseUnitData.BaseUnit;
                    }
                    IsNonInventory = Convert.ToBoolean(_baseUnitData.IsNonInventory);
                    IsSerialNoProduct = _baseUnitData.IsSerialNoProduct;
                    // Stock balance for the header's branch, location and storage bin; zero when
                    // no balance record matches.
                    Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);
                    // When the header's bin equals EditBinId, pendingRaisedQty is added. For
                    // example, a stored balance of 8 and a pendingRaisedQty of 2 show 10.
                    if ((_viewModel._headerData.StorageBin != null)
                       && (_viewModel._headerData.StorageBin.Id == _viewModel._headerData.EditBinId))
                    {
                        Balance = Balance + pendingRaisedQty;
                    }

                    // Attributes are filled last, and their setters do not notify.
                    SetProductAttributes();
                }
                else
                {
                    // Resets the unit and pricing fields to zero; each reset setter that passes
                    // true runs its own case, so Qty and Rate also reset Gross.
                    Unit = new CommonMstData();
                    CF = 0;
                    Qty = 0;
                    MRP = 0;
                    MinRate = 0;
                    MaxRate = 0;
                    NLC = 0;
                    Rate = 0;
                    DiscRate = 0;
                    Disc = 0;
                    VATRate = 0;
                }
            }
            // PRODUCT UNIT
            else if (propertyName.Equals("Unit"))
            {
                // Get product base unit data
                MstBaseUnitData _baseUnit = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                // Get product alternative units data
                List<ItemAlternativeUnitsData> _altUnits = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                if (_baseUnit.BaseUnit.Id == Unit.Id)
                {
                    // If selected unit is matching with product base unit, set CF to 1
                    CF = 1;
                }
                else
                {
                    // If not, selected unit may be a alternative unit. So, get matching alternative unit's CF and 
                    // assign to CF property of the AccPOSNewBodyData object
                    foreach (ItemAlternativeUnitsData alt in _altUnits)
                    {
                        // If the unit is neither the base unit nor an alternative unit, the loop
                        // finds nothing and CF keeps its previous value.
                        if (alt.AlternativeUnit.Id == Unit.Id)
                        {
                            CF = alt.ConversionFactor;
                            break;
                        }
                    }
                }
                // Rates are reloaded for the new unit before the validity check below, because
                // price-list entries are matched by unit Id.
                SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                // When the unit is neither among the item's alternative units nor its base unit,
                // it is replaced by the base unit. That assignment re-enters this case, sets CF to
                // 1, reloads the base-unit rates, and stops because the unit now matches.
                if (Product.Id > 0)
                {
                    if (Unit.Id > 0)
                    {
                        List<ItemAlternativeUnitsData> _filtered = _altUnits.Where(x => x.AlternativeUnit.Id.Equals(Unit.Id)).ToList();
                        if (_filtered != null && _filtered.Count == 0)
                        {
                            if (Unit.Id != _baseUnit.BaseUnit.Id)
                            {
                                Unit = _baseUnit.BaseUnit;
                            }
                        }
                    }
                }
            }
            else if (propertyName.Equals("CF"))
            {
                // Example: Qty 3 in a unit with CF 12 gives QtyInBase 36.
                QtyInBase = Qty * CF;
            }
            else if (propertyName.Equals("Qty"))
            {
                // A new quantity refreshes the base quantity, the MRP total and Gross; Gross then
                // drives the discount chain.
                QtyInBase = Qty * CF;
                MRPAmount = Qty * MRP;
                Gross = GetGross();
            }
            else if (propertyName.Equals("Rate"))
            {
                Gross = GetGross();
            }
            else if (propertyName.Equals("Gross"))
            {
                
                // GrossInCC uses the header's exchange rate at the time of the change.
                GrossInCC = gross * _viewModel._headerData.ExchangeRate;
                // A percentage line discount is re-derived from the new gross and rounded to two
                // places: a gross of 1250 at 8% gives Disc 100. Assigning Disc carries the rest of
                // the chain.
                if (discRate > decimal.Zero)
                {
                    Disc = Math.Round(gross * discRate / 100, 2);
                }
                else
                {
                    // Without a line discount rate but with an additional rate, the additional
                    // discount is re-based on gross less the fixed Disc. Otherwise the totals are
                    // rebuilt directly here, since no discount setter runs on this path.
                    if (addlDiscRate > decimal.Zero)
                    {
                        AddlDiscBase = gross - disc;
                        AddlDisc = addlDiscBase * addlDiscRate / 100;
                    }
                    else 
                    {
                        TotalDisc = disc + addlDisc + billDisc;
                        GrossMinusDisc = gross - TotalDisc;
                        GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;
                        SetInclFields();
                    }
                }
                // These MRP comparisons and the AmountSaved update run after every Gross change,
                // whichever discount path was taken above.
                RateMinusDiscPerQty = rate;
                // SetIncRate needs the new gross and the current tax rates.
                SetIncRate();
                MRPMinusRate = mrp - rate;
                MRPAmount = qty * mrp;
                // Example: qty 2, MRP 600 and gross 1000 give MRPAmount 1200 and
                // MRPAmountMinusGross 200.
                MRPAmountMinusGross = MRPAmount - Gross;
                AmountSavedCalculation();
            }
            else if (propertyName.Equals("MRP"))
            {
                // Same MRP refresh as the Gross case, based on the current rate and Gross.
                MRPMinusRate = mrp - rate;
                MRPAmount = qty * mrp;
                MRPAmountMinusGross = MRPAmount - Gross;
                AmountSavedCalculation();
            }
            else if (propertyName.Equals("MRPAmount"))
            {
                // Re-sums MRPAmount over every row of the view model's collection into the
                // summary.
                _viewModel._summaryData.MRPAmount = _viewModel._bodyDataSource.Sum(x => x.MRPAmount);
            }
            else if (propertyName.Equals("DiscRate"))
            {
                // Which check applies depends on the summary's IsComplementary and IsUDisc flags,
                // admin status and the session's approval flag. A failed check writes zero back to
                // DiscRate, which re-enters this case and sets Disc to zero.
                if (DiscRate != decimal.Zero)
                {
                    // Complementary mode (IsComplementary == 1) applies any rate without
                    // validation.
                    if (_viewModel._summaryData.IsComplementary == 1)
                    {
                        Disc = Math.Round(gross * discRate / 100, 2);
                    }
                    else
                    {
                        // SET DISC IF USER DISC = FALSE
                        if (!_viewModel._summaryData.IsUDisc)
                        {
                            // SET DISC IF USER IS ADMIN OR APPROVAL VALUE IS NOT '1'
                            if (UserValidationHelper.ValidationForAdminUser() || LoginUserSession._approval != 1)
                            {
                                // CHECK DISC PERCENTAGE
                                if (PercentageHelper.DiscPercValidation(discRate))
                                    Disc = Math.Round(gross * discRate / 100, 2);
                                else
                                    DiscRate = decimal.Zero;
                            }
                            else
                            {
                                // CHECK USER DISC PERCENTAGE
                                if (LoginUserSession._approval == 1)
                                {
                                    // A non-admin user with approval 1 is capped by
                                    // _userMaxDiscRate. With a limit of 10, a rate of 12 is
                                    // rejected, DiscRate becomes zero, and that assignment clears
                                    // Disc.
                                    if (DiscRate <= LoginUserSession._userMaxDiscRate)
                                        Disc = Math.Round(gross * discRate / 100, 2);
                                    else
                                        DiscRate = decimal.Zero;
                                }
                            }
                        }
                        // SET DISC IF USER DISC = TRUE
                        else
                        {
                            // SET DISC IF USER IS ADMIN
                            if (UserValidationHelper.ValidationForAdminUser())
                            {
                                // CHECK DISC PERCENTAGE
                                if (PercentageHelper.DiscPercValidation(discRate))
                                    Disc = Math.Round(gross * discRate / 100, 2);
                                else
                                    DiscRate = decimal.Zero;
                            }
                            else
                            {
                                // CHECK USER DISC PERCENTAGE
                                if (DiscRate <= LoginUserSession._userMaxDiscRate)
                                    Disc = Math.Round(gross * discRate / 100, 2);
                                else
                                    DiscRate = decimal.Zero;
                            }
                        }
                    }
                }
                else
                {
                    // A zero rate clears Disc, which also reruns the totals and taxes.
                    Disc = decimal.Zero;
                }
            }
            else if (propertyName.Equals("Disc"))
            {
                // Disc case: refresh the company-currency copy, re-base the additional discount,
                // then rebuild the totals and the assessable value. AddlDisc keeps its amount
                // here; only its base changes.
                DiscInCC = disc * _viewModel._headerData.ExchangeRate;
                // The additional discount is charged on what remains after the line discount.
                // Example: gross 1000 and disc 100 give a base of 900, and 5% of that is 45.
                AddlDiscBase = gross - disc;

                // TotalDisc combines the line, additional and bill discounts. Assigning
                // GrossMinusDisc next reloads tax rates and recomputes taxes through the TaxRates
                // case.
                TotalDisc = disc + addlDisc + billDisc;
                GrossMinusDisc = Gross - TotalDisc;
                GMDInCC = GrossMinusDisc * _viewModel._headerData.ExchangeRate;

                //ASSESSABLE VALUE CALCULATION
                totalLC2 = GetAssessableValue();
                // CalcAssVal is then assigned again from the same formula, so the tax and net
                // figures are recalculated once more with the rates now in place.
                CalcAssVal = Math.Round(totalLC2, 2);
                // InclGross depends on the current tax rates, so it is set after the tax refresh.
                SetInclFields();

                // Discounts larger than the gross are undone. For example, gross 500, Disc 400 and
                // AddlDisc 150 total 550, so AddlDisc and then Disc are set to zero, each
                // rerunning its case. BillDisc is left unchanged.
                if (TotalDisc > Gross)
                {
                    AddlDisc = decimal.Zero;
                    Disc = decimal.Zero;
                }
            }
            else if (propertyName.Equals("CalcAssVal"))
            {
                // Recomputes from gross and totalDisc instead of reading the rounded CalcAssVal,
                // so taxes are taken on the unrounded base.
                totalLC2 = GetAssessableValue();

                // Each tax is a rounded percentage of the base, except EdCess and SHEdCess, which
                // are percentages of ST. Example: base 1000, STRate 10 and EdCessRate 2 give ST
                // 100 and EdCess 2.
                VAT = Math.Round((totalLC2 * VATRate / 100), 2);
                CST = Math.Round((totalLC2 * CSTRate / 100), 2);
                ST = Math.Round((totalLC2 * STRate / 100), 2);
                EdCess = Math.Round((ST * EdCessRate / 100), 2);
                SHEdCess = Math.Round((ST * SHEdCessRate / 100), 2);
                Cess = Math.Round((totalLC2 * cessRate / 100), 2);

                // Inclusive pricing folds the rounding gap between GrossMinusDisc and base plus
                // taxes into AssVal, so Net comes back to GrossMinusDisc. Example: GrossMinusDisc
                // 100 with VATRate 9 and STRate 9 gives base 84.7458, VAT and ST of 7.63 each,
                // _add -0.0058, AssVal 84.74 and Net 100.00.
                if (_viewModel._summaryData.Inclusive)
                {
                    decimal _add = (GrossMinusDisc - (totalLC2 + ST + EdCess + SHEdCess + VAT + CST + Cess));
                    AssVal = Math.Round((totalLC2 + _add), 2);
                    Net = Math.Round(AssVal + ST + EdCess + SHEdCess + VAT + CST + Cess, 2);
                }
                else
                {
                    // Exclusive pricing adds the taxes on top; for example, base 1000 with VATRate
                    // 5 gives Net 1050.
                    AssVal = Math.Round(totalLC2, 2);
                    Net = Math.Round((totalLC2 + ST + EdCess + SHEdCess + VAT + CST + Cess), 2);
                }
                AssValInCC = assVal * _viewModel._headerData.ExchangeRate;

                // The sales-order adjustment runs once AssVal and Net are final for this line, but
                // before the remaining company-currency fields and the summary update.
                if (LoginUserOptions.AdjustSalesOrderValue)
                {
                    _viewModel.DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess();
                }

                VATInCC = vat * _viewModel._headerData.ExchangeRate;
                CSTInCC = cst * _viewModel._headerData.ExchangeRate;
                NetInCC = net * _viewModel._headerData.ExchangeRate;

                // Summary totals are refreshed last, after every line amount is set.
                _viewModel.UpdateSummaryData();
            }
            else if (propertyName == "BillDiscAfterNetPerQty")
            {
                // Example: qty 4 and a per-unit bill discount of 2.5 give BillDiscAfterNet 10.
                BillDiscAfterNet = this.qty * billDiscAfterNetPerQty;
            }
            else if (propertyName == "BillDiscAfterNet")
            {
                // FinalNet is Net less the after-net bill discount. The four summary totals are
                // then re-summed over all rows from each row's stored values.
                FinalNet = net - billDiscAfterNet;
                FinalNetInCC = finalNet * _viewModel._headerData.ExchangeRate;
                _viewModel._summaryData.BillDiscAfterNet = _viewModel._bodyDataSource.Sum(x => x.BillDiscAfterNet);
                _viewModel._summaryData.BillDiscAfterNetInCC = _viewModel._bodyDataSource.Sum(x => x.BillDiscAfterNetInCC);
                _viewModel._summaryData.FinalNet = _viewModel._bodyDataSource.Sum(x => x.FinalNet);
                _viewModel._summaryData.FinalNetInCC = _viewModel._bodyDataSource.Sum(x => x.FinalNetInCC);
            }
            else if (propertyName.Equals("GrossMinusDisc"))
            {
                // A new GrossMinusDisc reloads tax rates, which ends by recomputing CalcAssVal and
                // the taxes, then updates AmountSaved.
                SetTaxRates();
                AmountSavedCalculation();
            }
            else if (propertyName.Equals("TaxRates"))
            {
                // Reached only from the end of SetTaxRates. The tax-rate setters only notify, so
                // this single call recalculates the assessable value and all taxes once, after
                // every rate is in place.
                totalLC2 = GetAssessableValue();

                //Assessable Value
                CalcAssVal = Math.Round(totalLC2, 2);
            }
            else if (propertyName.Equals("SalesAccount"))
            {
                // A new sales account reloads the tax rates and their posting accounts.
                if (SalesAccount != null)
                {
                    SetTaxRates();
                }
            }
            else if (propertyName.Equals("AddlDiscRate"))
            {
                // SetAddlDisc validates the rate and either sets AddlDisc or resets the rate to
                // zero.
                SetAddlDisc();
            }
            else if (propertyName.Equals("AddlDisc"))
            {
                // Same totals rebuild as the BillDisc case; GrossMinusDisc then carries the tax
                // chain.
                TotalDisc = disc + addlDisc + billDisc;
                GrossMinusDisc = gross - totalDisc;
                GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;
                SetInclFields();
            }
            else if (propertyName.Equals("BillDisc"))
            {
                // The bill discount changes TotalDisc directly, so GrossMinusDisc and the taxes
                // follow from here.
                TotalDisc = disc + addlDisc + billDisc;
                GrossMinusDisc = gross - totalDisc;
                GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;
                SetInclFields();
            }
        }

        /// <summary>
        /// Returns the Balance of the first record matching all three ids. A product or bin Id of
        /// zero or less, no records, or no match all give zero.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0)
            {
                List<ItemBalanceData> balDataList;
                balDataList = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (balDataList != null && balDataList.Count > 0)
                {
                    List<ItemBalanceData> filteredBalDataList;
                    filteredBalDataList = balDataList.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId)
                                                          && x.StorageBinId.Equals(storageBinId)).ToList();

                    if (filteredBalDataList != null && filteredBalDataList.Count > 0)
                    {
                        return filteredBalDataList[0].Balance;
                    }
                }
            }
            return decimal.Zero;
        }

        /// <summary>
        /// With LoginUserOptions.InclusiveInSales on, strips taxes from gross and divides by qty:
        /// gross 1180, qty 2, VATRate 9 and STRate 9 give (1180 × 100 / 118) / 2 = 500. Cess is not
        /// in this divisor. With qty of zero or less, IncRate keeps its previous value; with the
        /// option off, IncRate equals Rate.
        /// </summary>
        public void SetIncRate()
        {
            if (LoginUserOptions.InclusiveInSales)
            {
                if (qty > decimal.Zero)
                {
                    incRate = gross * 100 / (100 + stRate + (stRate * (edCessRate + shEdCessRate) / 100) + vatRate + cstRate) / qty;
                }
            }
            else
            {
                incRate = Rate;
            }
        }

        /// <summary>
        /// Gives the base on which taxes are charged: gross less TotalDisc, with all tax rates
        /// taken out when the summary is Inclusive (1180 with VATRate 9 and STRate 9 gives 1000).
        /// EdCess and SHEdCess enter as percentages of STRate: STRate 10 with EdCessRate 2 adds
        /// 10.2 to 100. It reads the totalDisc field, so TotalDisc must be current.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._summaryData.Inclusive)
            {
                // CALCULATE ASSESSABLE VALUE
                return (gross - totalDisc) * 100 /
                        (100 + stRate + (stRate * (edCessRate + shEdCessRate) / 100) + vatRate + cstRate + cessRate);
            }
            else
                return (gross - totalDisc);
        }

        /// <summary>
        /// Gross before any discount, with no rounding applied.
        /// </summary>
        private decimal GetGross()
        {
            return qty * rate;
        }

        /// <summary>
        /// Set product attributes(group, brand, category, etc..) respectively - called when product changed
        /// </summary>
        private void SetProductAttributes()
        {
            // Group comes from the product record itself; the other names come from its attribute
            // record.
            ItemAttributesData _attrData = _mph.GetMstAttributesDataByGivenId(Product.Id);
            ProductGroup = product.Group.Name;
            ProductBrand = _attrData.Brand.Name;
            ProductCategory = _attrData.Category.Name;
            ProductSubCategory = _attrData.SubCategory.Name;
            ProductType = _attrData.Type.Name;
            ProductSubType = _attrData.SubType.Name;
            ProductStyle = _attrData.Style.Name;
            ProductVariant = _attrData.Variant.Name;
        }

        /// <summary>
        /// Set Rate MRP and Disc Rate when product or unit changed
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            // The view model decides whether rates are reloaded for this product. When it
            // declines, the existing Rate, MRP and DiscRate stay.
            if (_viewModel.SetRateAndMRPByChangeOfProductOrUnit(product.Id))
            {
                SetRateMRPAndDiscRate();
            }
        }

        /// <summary>
        /// Set GST, IGST or other tax rates
        /// </summary>
        public void SetTaxRates()
        {
            // Raised Date  = Voucher Date
            DateTime _raisedDate = _viewModel._headerData.Date;
            // Without a tax class (Id 0), or without tax entries for the item, the VAT, CST, ST
            // and Cess rates are zeroed, while EdCessRate and SHEdCessRate keep their values.
            CommonMstData _taxClass = _viewModel._headerData.TaxClass;
            if (_taxClass.Id > 0)
            {
                List<ItemTaxesData> _taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.Id);
                if (_taxesDataSource != null && _taxesDataSource.Count > 0)
                {
                    SetProductTaxes(_raisedDate, _taxClass, _taxesDataSource);
                }
                else
                {
                    VATRate = decimal.Zero;
                    CSTRate = decimal.Zero;
                    STRate = decimal.Zero;
                    CessRate = decimal.Zero;
                }
            }
            else
            {
                VATRate = decimal.Zero;
                CSTRate = decimal.Zero;
                STRate = decimal.Zero;
                CessRate = decimal.Zero;
            }
            // Called directly rather than through a setter, so the assessable value and taxes are
            // recomputed after every call, even when no rate changed.
            OnPropertyChanged("TaxRates");
        }

        /// <summary>
        /// Picks the item's newest tax entry for the header's tax class that is effective on or
        /// before the header date. It then looks up that entry's rate record in the session's
        /// tax-rate list and sets rates and posting accounts according to the tax type.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Sorted newest first, so taxList[0] is the latest entry in effect on the header date.
            var taxData =
            from vd in taxesDataSource
            orderby vd.EffectiveFrom descending
            where vd.EffectiveFrom <= headerDate
            where vd.TaxClass.Id.Equals(taxClass.Id)
            select vd;

            List<ItemTaxesData> taxList = taxData.ToList();

            // When nothing matches, or the session tax-rate list is empty, the VAT, CST, ST and
            // Cess rates are zeroed, and taxTypeId and the account ids are left unchanged.
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // Filtering for CST & VAT Tax
                List<TalleTor.DataModel.TaxRatesData> _filtTaxRate = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();

                // Only the first session record whose BaseData.Id matches is used.
                if (_filtTaxRate.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData _taxRate = _filtTaxRate[0];

                    taxTypeId = _taxRate.TaxTypeId;

                    TalleTor.Helpers.GSTHelper _gstHelper = new TalleTor.Helpers.GSTHelper();
                    // GST type: the helper returns VATRate and, through the out parameter, STRate,
                    // given the record and the line's current grossMinusDisc and qty. CST is zero,
                    // and CessRate comes from the record's EdCessRate field. EdCessRate and
                    // SHEdCessRate are not changed on this path.
                    if (_gstHelper.IsGSTTaxTypeId(_taxRate))
                    {
                        decimal _sTRate = 0;
                        VATRate = _gstHelper.SetProductGSTTaxes(_taxRate, grossMinusDisc, qty, out _sTRate);
                        STRate = _sTRate;
                        CSTRate = decimal.Zero;
                        CessRate = _taxRate.EdCessRate;
                    }
                    else if (_gstHelper.IsIGSTTaxType(_taxRate))
                    {
                        // IGST type: the whole rate goes to CSTRate, with VAT and ST set to zero.
                        CSTRate = _gstHelper.SetProductIGSTTaxes(_taxRate, grossMinusDisc, qty);
                        VATRate = decimal.Zero;
                        STRate = decimal.Zero;
                        CessRate = _taxRate.EdCessRate;
                    }
                    else
                    {
                        // Any other type copies the five rates straight from the record and uses
                        // no Cess.
                        VATRate = _taxRate.VATRate;
                        CSTRate = _taxRate.CSTRate;
                        STRate = _taxRate.STRate;
                        EdCessRate = _taxRate.EdCessRate;
                        SHEdCessRate = _taxRate.SHEdCessRate;
                        CessRate = decimal.Zero;
                    }

                    // SET Tax Account Id's - START

                    if (_taxRate.DoesNotPostToSalesAccount)
                    {
                        // When the rate record does not post to the sales account, every tax
                        // account comes from the record; CessAccountId reuses the Ed cess sales
                        // account.
                        STAccountId = _taxRate.ServiceTaxAccountIdForSales;
                        EdCessAccountId = _taxRate.EdCessAccountIdForSales;
                        SHEdCessAccountId = _taxRate.SHEdCessAccountIdForSales;
                        VATAccountId = _taxRate.VATAccountIdForSales;
                        CSTAccountId = _taxRate.CSTAccountIdForSales;
                        CessAccountId = _taxRate.EdCessAccountIdForSales;
                    }
                    else
                    {
                        // Otherwise each tax with a positive rate posts to the line's sales
                        // account, and a tax with a zero rate leaves its account id as it was.
                        if (STRate > decimal.Zero)
                            STAccountId = salesAccount.Id;
                        if (EdCessRate > decimal.Zero)
                            EdCessAccountId = salesAccount.Id;
                        if (SHEdCessRate > decimal.Zero)
                            SHEdCessAccountId = salesAccount.Id;
                        if (VATRate > decimal.Zero)
                            VATAccountId = salesAccount.Id;
                        if (CSTRate > decimal.Zero)
                            CSTAccountId = salesAccount.Id;
                        if (CessRate > decimal.Zero)
                            CessAccountId = salesAccount.Id;
                    }

                    // SET Tax Account Id's - END
                }
                else
                {
                    VATRate = decimal.Zero;
                    CSTRate = decimal.Zero;
                    STRate = decimal.Zero;
                    CessRate = decimal.Zero;
                    taxTypeId = 0;
                }
            }
            else
            {
                VATRate = decimal.Zero;
                CSTRate = decimal.Zero;
                STRate = decimal.Zero;
                CessRate = decimal.Zero;
            }
        }

        /// <summary>
        /// When Inclusive is on, InclGross is gross with taxes taken out, using the same divisor as
        /// GetAssessableValue but applied to gross before discounts: gross 2360 with VATRate 9 and
        /// STRate 9 gives 2000. With qty zero or less it keeps its old value; in exclusive mode it
        /// is a copy of gross.
        /// </summary>
        public void SetInclFields()
        {
            if (_viewModel._summaryData.Inclusive)
            {
                if (qty > decimal.Zero)
                {
                    InclGross = gross * 100 / (100 + stRate + (stRate * (edCessRate + shEdCessRate) / 100) + vatRate + cstRate + cessRate);
                }
            }
            else
            {
                InclGross = gross;
            }
        }

        /// <summary>
        /// Validates AddlDiscRate: admins through PercentageHelper.DiscPercValidation, other users
        /// against _userMaxDiscRate. An accepted rate sets AddlDisc = AddlDiscBase × rate / 100,
        /// unrounded, so a base of 480 at 2.5% gives 12. A rejected rate is set to zero, which
        /// re-enters this method and clears AddlDisc.
        /// </summary>
        private void SetAddlDisc()
        {
            if (AddlDiscRate != decimal.Zero)
            {
                if (UserValidationHelper.ValidationForAdminUser())
                {
                    if (PercentageHelper.DiscPercValidation(addlDiscRate))
                    {
                        AddlDisc = addlDiscBase * addlDiscRate / 100;
                    }
                    else
                    {
                        AddlDiscRate = decimal.Zero;
                    }
                }
                else
                {
                    if (AddlDiscRate <= LoginUserSession._userMaxDiscRate)
                    {
                        AddlDisc = addlDiscBase * addlDiscRate / 100;
                    }
                    else
                    {
                        AddlDiscRate = decimal.Zero;
                    }
                }
            }
            else
            {
                AddlDisc = decimal.Zero;
            }
        }

        /// <summary>
        /// Runs only when MRP is positive: AmountSaved = qty × MRP − GrossMinusDisc, e.g. 3 × 400 −
        /// 1100 = 100, after which the summary total is re-summed over all rows. With MRP zero, the
        /// previous AmountSaved stays.
        /// </summary>
        private void AmountSavedCalculation()
        {
            if (MRP > decimal.Zero)
            {
                AmountSaved = (qty * mrp) - grossMinusDisc;
                _viewModel._summaryData.AmountSaved = _viewModel._bodyDataSource.Sum(x => x.AmountSaved);
            }
        }

        /// <summary>
        /// Recomputes the company-currency copies with the passed rate rather than the header's, so
        /// the line amounts should be final before this is called.
        /// </summary>
        public void SetInCCFields(decimal exchangeRate)
        {
            GrossInCC = gross * exchangeRate;
            DiscInCC = disc * exchangeRate;
            GMDInCC = grossMinusDisc * exchangeRate;
            VATInCC = vat * exchangeRate;
            CSTInCC = st * exchangeRate;
            CSTInCC = cst * exchangeRate;
            AssValInCC = assVal * exchangeRate;
            NetInCC = net * exchangeRate;
        }

        /// <summary>
        /// Set rate, mrp & disc rate when date changes
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfDate()
        {
            // When the view model allows it, rates are reloaded for the new date; otherwise only
            // the tax rates are re-evaluated against the new header date.
            if (_viewModel.SetRateAndMRPByChangeOfProductOrUnit(product.Id))
                SetRateMRPAndDiscRate();
            else
                SetTaxRates();
        }

        /// <summary>
        /// Set rate, mrp, min rate, max rate, NLC and DISCRATE respectively - called when product, unit or date changed
        /// </summary>
        public void SetRateMRPAndDiscRate()
        {
            // Raised Date = Voucher Date
            DateTime _raisedDate = _viewModel._headerData.Date;

            // Price List - voucher wise
            long _headerPriceListId = _viewModel._headerData.PriceList.Id;
            // A price list must be chosen on the header (Id > 0). Otherwise, or when the item has
            // no rate for that list, unit and date, all six values are zeroed.
            if (_headerPriceListId > 0)
            {
                // PriceList rate data raised date wise 
                List<ItemRatesData> _dataSource = _mph.GetMstRatesDataByGivenId(Product.Id);
                if (_dataSource.Count > 0)
                {
                    // Entries must match the header's price list and the line's current unit and
                    // be effective on or before the header date; the newest matching entry is
                    // used.
                    var _ratesData = from rd in _dataSource
                                     orderby rd.EffectiveFrom descending
                                     where rd.EffectiveFrom <= _raisedDate
                                     where rd.PriceList.Id.Equals(_headerPriceListId)
                                     where rd.Unit.Id.Equals(unit.Id)
                                     select rd;
                    List<ItemRatesData> ratesData = _ratesData.ToList();
                    if (ratesData.Count > 0)
                    {
                        // Order matters here: Rate runs the Gross chain with the old DiscRate,
                        // then DiscRate recomputes Disc from the new gross and checks it against
                        // the user's limits.
                        MRP = ratesData[0].MRP;
                        Rate = ratesData[0].Rate;
                        MinRate = ratesData[0].MinRate;
                        MaxRate = ratesData[0].MaxRate;
                        NLC = ratesData[0].NLC;
                        DiscRate = ratesData[0].DiscRate;
                    }
                    else
                    {
                        MRP = decimal.Zero;
                        Rate = decimal.Zero;
                        MinRate = decimal.Zero;
                        MaxRate = decimal.Zero;
                        NLC = decimal.Zero;
                        DiscRate = decimal.Zero;
                    }
                }
                else
                {
                    MRP = decimal.Zero;
                    Rate = decimal.Zero;
                    MinRate = decimal.Zero;
                    MaxRate = decimal.Zero;
                    NLC = decimal.Zero;
                    DiscRate = decimal.Zero;
                }
            }
            else
            {
                MRP = decimal.Zero;
                Rate = decimal.Zero;
                MinRate = decimal.Zero;
                MaxRate = decimal.Zero;
                NLC = decimal.Zero;
                DiscRate = decimal.Zero;
            }
        }        
    }
}
