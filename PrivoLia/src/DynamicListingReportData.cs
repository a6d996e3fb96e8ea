/*
 * Holds a large flat set of values behind public properties: dates, text, decimal amounts and
 * rates, integer counts, and references to PartyMstData, CommonMstData and ItemMstData. Many
 * setters call FirePropertyChanged so that listeners such as data bindings can refresh, while
 * others only store the value. That one method is also the only place with logic. When Gross,
 * Disc, VAT, Net or Amount changes, it writes the matching InCC value as ExchangeRate times that
 * amount. When Party, HBranch, HLocation or HStorageBin is set to null, it puts a fresh empty
 * instance back. Both happen only while PropertyChanged has a subscriber, so ExchangeRate must be
 * set before the amounts it scales.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A mutable holder with no validation: any value, including negative amounts, null strings or
    /// null references, is stored as given. A property raises PropertyChanged only where its setter
    /// calls FirePropertyChanged; the rest are silent to listeners.
    /// </summary>
    public class DynamicListingReportData : INotifyPropertyChanged
    {
        #region properties

        #region Property

        /// <summary>
        /// Starts as an empty PartyMstData, so Party is never null on a new instance.
        /// </summary>
        private PartyMstData party = new PartyMstData();
        /// <summary>
        /// Setting Party to null is undone only while someone listens to PropertyChanged.
        /// FirePropertyChanged then assigns a new PartyMstData through this setter, which raises
        /// "Party" a second time. With no subscriber, a null stays null.
        /// </summary>
        public PartyMstData Party
        {
            get { return party; }
            set { party = value; FirePropertyChanged("Party"); }
        }

        /// <summary>
        /// Taken once, when the instance is built. It is not refreshed later, so an object kept for
        /// a long time still holds its creation moment until FromDate is assigned.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        /// <summary>
        /// Raises "FromDate" but not "FromDateAsyyyyMMdd". A binding to the text form therefore
        /// does not refresh by itself when this changes.
        /// </summary>
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }
        /// <summary>
        /// Computed on every read from FromDate, with no field of its own. Hyphens are literal:
        /// month 3 and day 5 come out as "03" and "05" after the four-digit year. No format
        /// provider is passed, so the current culture's calendar applies.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Like fromDate, it defaults to the construction moment. Nothing here checks that ToDate
        /// is on or after FromDate.
        /// </summary>
        private DateTime toDate = DateTime.Now;
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }
        /// <summary>
        /// Same formatting as FromDateAsyyyyMMdd, read from ToDate at the moment of the call.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Plain storage with no change notification. The same holds for most of the text
        /// properties below whose setters only assign.
        /// </summary>
        private string barcodeNumber = string.Empty;
        public string BarcodeNumber
        {
            get { return barcodeNumber; }
            set { barcodeNumber = value; }
        }

        /// <summary>
        /// Auto-property: starts at 0 and raises no notification when set.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// Kept as free text rather than a DateTime, so no parsing or formatting is applied here.
        /// The same goes for Date, DueDate, RefBillDate, LRDate and InstrumentDate.
        /// </summary>
        private string asAtDate = string.Empty;
        public string AsAtDate
        {
            get { return asAtDate; }
            set { asAtDate = value; }
        }

        private string date = string.Empty;
        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        private string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        private string dueDate = string.Empty;
        public string DueDate
        {
            get { return dueDate; }
            set { dueDate = value; }
        }

        /// <summary>
        /// Starts as an empty PartyMstData, but unlike Party it gets no null replacement: assigning
        /// null here leaves it null.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        /// <summary>
        /// Does not notify, so listeners are not told when the branch object is swapped.
        /// </summary>
        public PartyMstData Branch
        {
            get { return branch; }
            set { branch = value; }
        }

        private PartyMstData toBranch = new PartyMstData();
        public PartyMstData ToBranch
        {
            get { return toBranch; }
            set { toBranch = value; }
        }

        /// <summary>
        /// Each CommonMstData-backed property gets its own fresh instance per object, so two
        /// DynamicListingReportData objects never share these defaults.
        /// </summary>
        private CommonMstData toLocation = new CommonMstData();
        public CommonMstData ToLocation
        {
            get { return toLocation; }
            set { toLocation = value; }
        }

        private CommonMstData fromLocation = new CommonMstData();
        public CommonMstData FromLocation
        {
            get { return fromLocation; }
            set { fromLocation = value; }
        }

        /// <summary>
        /// A PartyMstData reference, while the account-like properties that follow
        /// (ServiceTaxAccount to RoundoffAccount) are plain strings.
        /// </summary>
        private PartyMstData account = new PartyMstData();
        public PartyMstData Account
        {
            get { return account; }
            set { account = value; }
        }

        /// <summary>
        /// String fields named as accounts; none of them is linked to Account or checked against
        /// it.
        /// </summary>
        private string servicetaxAccount = string.Empty;
        public string ServiceTaxAccount
        {
            get { return servicetaxAccount; }
            set { servicetaxAccount = value; }
        }

        private string salesAccount = string.Empty;
        public string SalesAccount
        {
            get { return salesAccount; }
            set { salesAccount = value; }
        }

        private string vatAccount = string.Empty;
        public string VATAccount
        {
            get { return vatAccount; }
            set { vatAccount = value; }
        }

        private string cstAccount = string.Empty;
        public string CSTAccount
        {
            get { return cstAccount; }
            set { cstAccount = value; }
        }

        private string roundoffAccount = string.Empty;
        public string RoundoffAccount
        {
            get { return roundoffAccount; }
            set { roundoffAccount = value; }
        }

        private string branchTransfered = string.Empty;
        public string BranchTransfered
        {
            get { return branchTransfered; }
            set { branchTransfered = value; }
        }

        /// <summary>
        /// Like the other CommonMstData properties in this block, TaxClass defaults to a new
        /// instance and stores a replacement without notifying.
        /// </summary>
        private CommonMstData taxClass = new CommonMstData();
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; }
        }

        /// <summary>
        /// Free text, independent of TaxClass; nothing keeps the two in agreement.
        /// </summary>
        private string taxType = string.Empty;
        public string TaxType
        {
            get { return taxType; }
            set { taxType = value; }
        }

        /// <summary>
        /// PriceList is an object reference, while OldPriceList, NewPriceList, InputPriceList and
        /// OutputPriceList further down are strings.
        /// </summary>
        private CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; }
        }

        private CommonMstData voucherType = new CommonMstData();
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; }
        }

        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; }
        }

        private string refBillDate = string.Empty;
        public string RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; }
        }


        /// <summary>
        /// LRNo, SerialNo, LRDate and Remarks are silent storage: setting them raises no event.
        /// </summary>
        private string lrNo = string.Empty;
        public string LRNo
        {
            get { return lrNo; }
            set { lrNo = value; }
        }

        private string serialNo = string.Empty;
        public string SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; }
        }

        private string lrDate = string.Empty;
        public string LRDate
        {
            get { return lrDate; }
            set { lrDate = value; }
        }

        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        private string warehouse = string.Empty;
        public string Warehouse
        {
            get { return warehouse; }
            set { warehouse = value; }
        }

        /// <summary>
        /// Location defaults to a new instance. HLocation, further down, is a separate field;
        /// changing one never affects the other.
        /// </summary>
        private CommonMstData location = new CommonMstData();
        public CommonMstData Location
        {
            get { return location; }
            set { location = value; }
        }

        private CommonMstData agent = new CommonMstData();
        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; }
        }

        private CommonMstData transporter = new CommonMstData();
        public CommonMstData Transporter
        {
            get { return transporter; }
            set { transporter = value; }
        }

        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; }
        }

        /// <summary>
        /// Department, Project, ProfitCentre and CostCentre are strings, whereas Division just
        /// above is a CommonMstData.
        /// </summary>
        private string department = string.Empty;
        public string Department
        {
            get { return department; }
            set { department = value; }
        }

        private CommonMstData division = new CommonMstData();
        public CommonMstData Division
        {
            get { return division; }
            set { division = value; }
        }

        private string project = string.Empty;
        public string Project
        {
            get { return project; }
            set { project = value; }
        }

        private string profitCentre = string.Empty;
        public string ProfitCentre
        {
            get { return profitCentre; }
            set { profitCentre = value; }
        }

        private string costCentre = string.Empty;
        public string CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; }
        }

        private string lineInfo = string.Empty;
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }

        private string branchRequested = string.Empty;
        public string BranchRequested
        {
            get { return branchRequested; }
            set { branchRequested = value; }
        }

        private string broker = string.Empty;
        public string Broker
        {
            get { return broker; }
            set { broker = value; }
        }

        private string waybill = string.Empty;
        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; }
        }

        private string vehicle = string.Empty;
        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; }
        }

        private string driver = string.Empty;
        public string Driver
        {
            get { return driver; }
            set { driver = value; }
        }

        private string category = string.Empty;
        public string Category
        {
            get { return category; }
            set { category = value; }
        }

        /// <summary>
        /// One of the first numeric values here whose setter notifies. It is not tied to Qty or
        /// ExchangeAmount in any way.
        /// </summary>
        private decimal exchangeQty = 0;
        public decimal ExchangeQty
        {
            get { return exchangeQty; }
            set { exchangeQty = value; FirePropertyChanged("ExchangeQty"); }
        }

        /// <summary>
        /// Product does not notify, while StrProduct below does. A binding must use StrProduct to
        /// see changes.
        /// </summary>
        private string product = string.Empty;
        public string Product
        {
            get { return product; }
            set { product = value; }
        }

        /// <summary>
        /// Kept apart from Product; setting one does not copy into the other.
        /// </summary>
        private string strProduct = string.Empty;
        public string StrProduct
        {
            get { return strProduct; }
            set { strProduct = value; FirePropertyChanged("StrProduct"); }
        }

        private CommonMstData color = new CommonMstData();
        public CommonMstData Color
        {
            get { return color; }
            set { color = value; }
        }

        private CommonMstData size = new CommonMstData();
        public CommonMstData Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// Another PartyMstData defaulting to an empty instance, with no null replacement.
        /// </summary>
        private PartyMstData contraAccount = new PartyMstData();
        public PartyMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; }
        }

        private CommonMstData unit = new CommonMstData();
        public CommonMstData Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        private CommonMstData baseUnit = new CommonMstData();
        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; }
        }

        /// <summary>
        /// Stored without notification. No code here multiplies Qty by CF to fill QtyInBase;
        /// callers must set QtyInBase themselves.
        /// </summary>
        private decimal cf = 0;
        public decimal CF
        {
            get { return cf; }
            set { cf = value; }
        }

        /// <summary>
        /// Notifies, but nothing derived from Qty is recalculated on change.
        /// </summary>
        private decimal qty = 0;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        /// <summary>
        /// Independent of Qty and CF despite the pairing; it holds whatever was last assigned.
        /// </summary>
        private decimal qtyInBase = 0;
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); }
        }

        /// <summary>
        /// MRP and MRPAmt are both stored values. MRPAmt is not computed from MRP and Qty here.
        /// </summary>
        private decimal mrp = 0;
        public decimal MRP
        {
            get { return mrp; }
            set { mrp = value; FirePropertyChanged("MRP"); }
        }

        /// <summary>
        /// Notifies on change; Gross is not recomputed from Rate and Qty inside this class.
        /// </summary>
        private decimal rate = 0;
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }

        /// <summary>
        /// Diff does not notify, while DiffAmt does; the two are not linked.
        /// </summary>
        private decimal diff = 0;
        public decimal Diff
        {
            get { return diff; }
            set { diff = value; }
        }

        private decimal mrpAmt = 0;
        public decimal MRPAmt
        {
            get { return mrpAmt; }
            set { mrpAmt = value; FirePropertyChanged("MRPAmt"); }
        }

        /// <summary>
        /// Read directly by FirePropertyChanged to compute GrossInCC. The field already holds the
        /// new value when the setter raises "Gross".
        /// </summary>
        private decimal gross = 0;
        /// <summary>
        /// With a subscriber attached, assigning Gross also overwrites GrossInCC with exchangeRate
        /// * gross. With ExchangeRate 2.5, setting Gross to 100 leaves GrossInCC at 250. If
        /// ExchangeRate is still its default 0, GrossInCC becomes 0.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }

        private decimal diffAmt = 0;
        public decimal DiffAmt
        {
            get { return diffAmt; }
            set { diffAmt = value; FirePropertyChanged("DiffAmt"); }
        }

        /// <summary>
        /// DiscRate is silent and is not used to compute Disc; the rate and amount are set
        /// separately.
        /// </summary>
        private decimal discRate = 0;
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; }
        }

        private decimal disc = 0;
        /// <summary>
        /// Assigning Disc, with a listener present, also sets DiscInCC to exchangeRate * disc. For
        /// example, a rate of 3 and Disc 10 give 30.
        /// </summary>
        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }

        /// <summary>
        /// AddlDisc and AddlDiscRate both notify, but neither changes any other value.
        /// </summary>
        private decimal addlDisc = 0;
        public decimal AddlDisc
        {
            get { return addlDisc; }
            set { addlDisc = value; FirePropertyChanged("AddlDisc"); }
        }

        private decimal addlDiscRate = 0;
        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set { addlDiscRate = value; FirePropertyChanged("AddlDiscRate"); }
        }

        /// <summary>
        /// The tax rate and amount pairs below (STRate/ST, EdCessRate/EdCess,
        /// SHEdCessRate/SHEdCess) are stored independently; no amount is derived from its rate.
        /// </summary>
        private decimal stRate = 0;
        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; FirePropertyChanged("STRate"); }
        }

        private decimal st = 0;
        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST"); }
        }

        private decimal edCessRate = 0;
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; FirePropertyChanged("EdCessRate"); }
        }

        private decimal edCess = 0;
        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess"); }
        }

        private decimal shEdCessRate = 0;
        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set { shEdCessRate = value; FirePropertyChanged("SHEdCessRate"); }
        }

        private decimal shEdCess = 0;
        public decimal SHEdCess
        {
            get { return shEdCess; }
            set { shEdCess = value; FirePropertyChanged("SHEdCess"); }
        }

        /// <summary>
        /// GMD notifies but has no automatic counterpart: GMDInCC must be assigned directly.
        /// </summary>
        private decimal gmd = 0;
        public decimal GMD
        {
            get { return gmd; }
            set { gmd = value; FirePropertyChanged("GMD"); }
        }

        /// <summary>
        /// AssVal is not touched by FirePropertyChanged; AsValInCC further down is filled only by
        /// explicit assignment.
        /// </summary>
        private decimal assVal = 0;
        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        /// <summary>
        /// VATRate raises no event, unlike VAT below.
        /// </summary>
        private decimal vatRate = 0;
        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; }
        }

        private decimal vat = 0;
        /// <summary>
        /// Assigning VAT, with a listener present, recalculates VATInCC from the current
        /// exchangeRate. Changing VATRate does not.
        /// </summary>
        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }

        /// <summary>
        /// CSTRate is silent and CST is not derived from it.
        /// </summary>
        private decimal cstRate = 0;
        public decimal CSTRate
        {
            get { return cstRate; }
            set { cstRate = value; }
        }

        private decimal cst = 0;
        /// <summary>
        /// CST notifies, but unlike VAT it has no InCC derivation; CSTInCC near the end must be
        /// assigned directly.
        /// </summary>
        public decimal CST
        {
            get { return cst; }
            set { cst = value; FirePropertyChanged("CST"); }
        }

        private decimal net = 0;
        /// <summary>
        /// Assigning Net, with a listener present, sets NetInCC to exchangeRate * net. There is no
        /// check that Net equals Gross minus Disc plus taxes.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }

        /// <summary>
        /// Refund notifies and stands alone; no other value is adjusted from it.
        /// </summary>
        private decimal refund = 0;
        public decimal Refund
        {
            get { return refund; }
            set { refund = value; FirePropertyChanged("Refund"); }
        }

        /// <summary>
        /// StorageBin, DamagedBin and the other bin properties default to separate empty
        /// CommonMstData objects and do not notify here.
        /// </summary>
        private CommonMstData storageBin = new CommonMstData();
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; }
        }

        private CommonMstData damagedBin = new CommonMstData();
        public CommonMstData DamagedBin
        {
            get { return damagedBin; }
            set { damagedBin = value; }
        }

        /// <summary>
        /// Currency and ExchangeRateType are object references with no link to the ExchangeRate
        /// number. CurencyName and CurrencyStr further down are separate strings.
        /// </summary>
        private CommonMstData currency = new CommonMstData();
        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; }
        }

        private CommonMstData exchangeRateType = new CommonMstData();
        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; }
        }

        /// <summary>
        /// InstrumentNo and InstrumentDate hold text as given, without validation.
        /// </summary>
        private string instrumentNo = string.Empty;
        public string InstrumentNo
        {
            get { return instrumentNo; }
            set { instrumentNo = value; }
        }

        private string instrumentDate = string.Empty;
        public string InstrumentDate
        {
            get { return instrumentDate; }
            set { instrumentDate = value; }
        }

        /// <summary>
        /// Used as the multiplier for the five derived InCC values. Its default of 0 means those
        /// values come out as 0 until a rate is assigned.
        /// </summary>
        private decimal exchangeRate = 0;
        /// <summary>
        /// Changing ExchangeRate does not recompute GrossInCC, DiscInCC, VATInCC, NetInCC or
        /// AmountInCC already stored. Set it first, then assign Gross, Disc, VAT, Net and Amount,
        /// or those values keep the old rate.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }

        /// <summary>
        /// Charges and Deductions notify, but neither is pushed into AllocatedCharges or
        /// AllocatedDeduction.
        /// </summary>
        private decimal charges = 0;
        public decimal Charges
        {
            get { return charges; }
            set { charges = value; FirePropertyChanged("Charges"); }
        }

        private decimal deductions = 0;
        public decimal Deductions
        {
            get { return deductions; }
            set { deductions = value; FirePropertyChanged("Deductions"); }
        }

        /// <summary>
        /// Can be set directly, but the next assignment to Gross, with a listener attached,
        /// overwrites it. Raising "GrossInCC" hits no branch in FirePropertyChanged, so there is no
        /// loop.
        /// </summary>
        private decimal grossInCC = 0;
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FirePropertyChanged("GrossInCC"); }
        }

        /// <summary>
        /// Overwritten whenever Disc is assigned while PropertyChanged has a subscriber.
        /// </summary>
        private decimal discInCC = 0;
        public decimal DiscInCC
        {
            get { return discInCC; }
            set { discInCC = value; FirePropertyChanged("DiscInCC"); }
        }

        /// <summary>
        /// Overwritten whenever VAT is assigned while PropertyChanged has a subscriber.
        /// </summary>
        private decimal vATInCC = 0;
        public decimal VATInCC
        {
            get { return vATInCC; }
            set { vATInCC = value; FirePropertyChanged("VATInCC"); }
        }

        /// <summary>
        /// Overwritten whenever Net is assigned while PropertyChanged has a subscriber.
        /// </summary>
        private decimal netInCC = 0;
        public decimal NetInCC
        {
            get { return netInCC; }
            set { netInCC = value; FirePropertyChanged("NetInCC"); }
        }

        /// <summary>
        /// With a listener attached, assigning Amount also sets AmountInCC. For example,
        /// ExchangeRate 0.5 and Amount 80 give AmountInCC 40.
        /// </summary>
        private decimal amount = 0;
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanged("Amount"); }
        }

        /// <summary>
        /// Overwritten from Amount and exchangeRate on each Amount assignment while listeners
        /// exist; otherwise it keeps any directly set value.
        /// </summary>
        private decimal amountInCC = 0;
        public decimal AmountInCC
        {
            get { return amountInCC; }
            set { amountInCC = value; FirePropertyChanged("AmountInCC"); }
        }

        /// <summary>
        /// The Allocated* values and their InCC partners are all set independently;
        /// FirePropertyChanged converts none of them.
        /// </summary>
        private decimal allocatedTaxes = 0;
        public decimal AllocatedTaxes
        {
            get { return allocatedTaxes; }
            set { allocatedTaxes = value; FirePropertyChanged("AllocatedTaxes"); }
        }

        private decimal allocatedTaxesInCC = 0;
        public decimal AllocatedTaxesInCC
        {
            get { return allocatedTaxesInCC; }
            set { allocatedTaxesInCC = value; FirePropertyChanged("AllocatedTaxesInCC"); }
        }

        private decimal allocatedCharges = 0;
        public decimal AllocatedCharges
        {
            get { return allocatedCharges; }
            set { allocatedCharges = value; FirePropertyChanged("AllocatedCharges"); }
        }

        private decimal allocatedChargesInCC = 0;
        public decimal AllocatedChargesInCC
        {
            get { return allocatedChargesInCC; }
            set { allocatedChargesInCC = value; FirePropertyChanged("AllocatedChargesInCC"); }
        }

        private decimal allocatedDeduction = 0;
        public decimal AllocatedDeduction
        {
            get { return allocatedDeduction; }
            set { allocatedDeduction = value; FirePropertyChanged("AllocatedDeduction"); }
        }

        private decimal allocatedDeductionInCC = 0;
        public decimal AllocatedDeductionInCC
        {
            get { return allocatedDeductionInCC; }
            set { allocatedDeductionInCC = value; FirePropertyChanged("AllocatedDeductionInCC"); }
        }

        private decimal allocatedOtherCost = 0;
        public decimal AllocatedOtherCost
        {
            get { return allocatedOtherCost; }
            set { allocatedOtherCost = value; FirePropertyChanged("AllocatedOtherCost"); }
        }

        private decimal allocatedOtherCostInCC = 0;
        public decimal AllocatedOtherCostInCC
        {
            get { return allocatedOtherCostInCC; }
            set { allocatedOtherCostInCC = value; FirePropertyChanged("AllocatedOtherCostInCC"); }
        }


        /// <summary>
        /// TotalValue and TotalValueInCC are stored totals; no summing of other fields happens in
        /// this class.
        /// </summary>
        private decimal totalValue = 0;
        public decimal TotalValue
        {
            get { return totalValue; }
            set { totalValue = value; FirePropertyChanged("TotalValue"); }
        }

        private decimal totalValueInCC = 0;
        public decimal TotalValueInCC
        {
            get { return totalValueInCC; }
            set { totalValueInCC = value; FirePropertyChanged("TotalValueInCC"); }
        }

        /// <summary>
        /// Nothing here divides a total by a quantity to fill this; it and its InCC partner are set
        /// by callers.
        /// </summary>
        private decimal landedCostPerUnit = 0;
        public decimal LandedCostPerUnit
        {
            get { return landedCostPerUnit; }
            set { landedCostPerUnit = value; FirePropertyChanged("LandedCostPerUnit"); }
        }

        private decimal landedCostPerUnitInCC = 0;
        public decimal LandedCostPerUnitInCC
        {
            get { return landedCostPerUnitInCC; }
            set { landedCostPerUnitInCC = value; FirePropertyChanged("LandedCostPerUnitInCC"); }
        }

        /// <summary>
        /// Formula1 through Formula5 are plain notifying strings; this class never parses or
        /// evaluates them.
        /// </summary>
        private string formula1 = string.Empty;
        public string Formula1
        {
            get { return formula1; }
            set
            {
                formula1 = value;
                FirePropertyChanged("Formula1");
            }
        }

        private string formula2 = string.Empty;
        public string Formula2
        {
            get { return formula2; }
            set
            {
                formula2 = value;
                FirePropertyChanged("Formula2");
            }
        }

        private string formula3 = string.Empty;
        public string Formula3
        {
            get { return formula3; }
            set
            {
                formula3 = value;
                FirePropertyChanged("Formula3");
            }
        }

        private string formula4 = string.Empty;
        public string Formula4
        {
            get { return formula4; }
            set
            {
                formula4 = value;
                FirePropertyChanged("Formula4");
            }
        }

        private string formula5 = string.Empty;
        public string Formula5
        {
            get { return formula5; }
            set
            {
                formula5 = value;
                FirePropertyChanged("Formula5");
            }
        }

        /// <summary>
        /// RMA, PreferedVendors and LeadTime are silent strings. LeadTime is text here, not a
        /// number.
        /// </summary>
        private string rma = string.Empty;
        public string RMA
        {
            get { return rma; }
            set { rma = value; }
        }

        private string preferedVendors = string.Empty;
        public string PreferedVendors
        {
            get { return preferedVendors; }
            set { preferedVendors = value; }
        }

        private string leadTime = string.Empty;
        public string LeadTime
        {
            get { return leadTime; }
            set { leadTime = value; }
        }

        /// <summary>
        /// A string, separate from Branch and HBranch, which are PartyMstData objects.
        /// </summary>
        private string fromBranch = string.Empty;
        public string FromBranch
        {
            get { return fromBranch; }
            set { fromBranch = value; }
        }

        private string transitLocation = string.Empty;
        public string TransitLocation
        {
            get { return transitLocation; }
            set { transitLocation = value; }
        }


        /// <summary>
        /// FromStorageBin and ToStorageBin default to their own empty instances and do not notify.
        /// </summary>
        private CommonMstData fromStorageBin = new CommonMstData();
        public CommonMstData FromStorageBin
        {
            get { return fromStorageBin; }
            set { fromStorageBin = value; }
        }

        private CommonMstData toStorageBin = new CommonMstData();
        public CommonMstData ToStorageBin
        {
            get { return toStorageBin; }
            set { toStorageBin = value; }
        }


        /// <summary>
        /// Stored as text, with no link to VoucherNo.
        /// </summary>
        private string pendingVNo = string.Empty;
        public string PendingVNo
        {
            get { return pendingVNo; }
            set { pendingVNo = value; }
        }

        private CommonMstData reason = new CommonMstData();
        public CommonMstData Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        /// <summary>
        /// Code, ProductCode and ProductDescription are silent strings with no link to Product or
        /// StrProduct.
        /// </summary>
        private string code = string.Empty;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        private string productCode = string.Empty;
        public string ProductCode
        {
            get { return productCode; }
            set { productCode = value; }
        }
        private string productDescription = string.Empty;
        public string ProductDescription
        {
            get { return productDescription; }
            set { productDescription = value; }
        }

        /// <summary>
        /// SaleDays and StockDays are integers that notify; they default to 0.
        /// </summary>
        private int saleDays = 0;
        public int SaleDays
        {
            get { return saleDays; }
            set { saleDays = value; FirePropertyChanged("SaleDays"); }
        }

        private int stockDays = 0;
        public int StockDays
        {
            get { return stockDays; }
            set { stockDays = value; FirePropertyChanged("StockDays"); }
        }

        /// <summary>
        /// Notifies on replacement, but unlike Party it gets no null replacement, so a null
        /// assigned here stays.
        /// </summary>
        private CommonMstData productCategory = new CommonMstData();
        public CommonMstData ProductCategory
        {
            get { return productCategory; }
            set { productCategory = value; FirePropertyChanged("ProductCategory"); }
        }

        private CommonMstData productBrand = new CommonMstData();
        public CommonMstData ProductBrand
        {
            get { return productBrand; }
            set { productBrand = value; FirePropertyChanged("ProductBrand"); }
        }

        /// <summary>
        /// MinLevel and MaxLevel are not checked against each other; MinLevel may exceed MaxLevel.
        /// </summary>
        private decimal minLevel = 0;
        public decimal MinLevel
        {
            get { return minLevel; }
            set { minLevel = value; FirePropertyChanged("MinLevel"); }
        }

        private decimal maxLevel = 0;
        public decimal MaxLevel
        {
            get { return maxLevel; }
            set { maxLevel = value; FirePropertyChanged("MaxLevel"); }
        }

        /// <summary>
        /// Stored as given; not derived from SaleDays or any sale value here.
        /// </summary>
        private decimal avgSalesPerDay = 0;
        public decimal AvgSalesPerDay
        {
            get { return avgSalesPerDay; }
            set { avgSalesPerDay = value; FirePropertyChanged("AvgSalesPerDay"); }
        }

        /// <summary>
        /// ComputerReOrderLevel and ReOrderLevel are separate values; assigning one does not change
        /// the other.
        /// </summary>
        private decimal computerReOrderLevel = 0;
        public decimal ComputerReOrderLevel
        {
            get { return computerReOrderLevel; }
            set { computerReOrderLevel = value; FirePropertyChanged("ComputerReOrderLevel"); }
        }

        private decimal reOrderLevel = 0;
        public decimal ReOrderLevel
        {
            get { return reOrderLevel; }
            set { reOrderLevel = value; FirePropertyChanged("ReOrderLevel"); }
        }

        /// <summary>
        /// Notifies on change, while StorageBin above does not. The text form TransitBinStr is kept
        /// separately.
        /// </summary>
        private CommonMstData transitBin = new CommonMstData();
        public CommonMstData TransitBin
        {
            get { return transitBin; }
            set { transitBin = value; FirePropertyChanged("TransitBin"); }
        }


        /// <summary>
        /// BranchZone is an object, while ToBranchZone and FromBranchZone are strings; they are not
        /// synchronised.
        /// </summary>
        private CommonMstData branchZone = new CommonMstData();
        public CommonMstData BranchZone
        {
            get { return branchZone; }
            set { branchZone = value; }
        }

        private string toBranchZone = string.Empty;
        public string ToBranchZone
        {
            get { return toBranchZone; }
            set { toBranchZone = value; }
        }

        private string fromBranchZone = string.Empty;
        public string FromBranchZone
        {
            get { return fromBranchZone; }
            set { fromBranchZone = value; }
        }

        /// <summary>
        /// Defaults to its own empty CommonMstData and notifies when replaced.
        /// </summary>
        private CommonMstData branchZoneForOpeningStock = new CommonMstData();
        public CommonMstData BranchZoneForOpeningStock
        {
            get { return branchZoneForOpeningStock; }
            set { branchZoneForOpeningStock = value; FirePropertyChanged("BranchZoneForOpeningStock"); }
        }

        /// <summary>
        /// AcceptedBin and RejectedBin notify when replaced; unlike the H* references, null is not
        /// corrected.
        /// </summary>
        private CommonMstData acceptedBin = new CommonMstData();
        public CommonMstData AcceptedBin
        {
            get { return acceptedBin; }
            set { acceptedBin = value; FirePropertyChanged("AcceptedBin"); }
        }

        private CommonMstData rejectedBin = new CommonMstData();
        public CommonMstData RejectedBin
        {
            get { return rejectedBin; }
            set { rejectedBin = value; FirePropertyChanged("RejectedBin"); }
        }

        /// <summary>
        /// AcceptedQty and RejectedQty are not required to add up to Qty; each stores what it is
        /// given.
        /// </summary>
        private decimal acceptedQty = 0;
        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set { acceptedQty = value; FirePropertyChanged("AcceptedQty"); }
        }

        private decimal rejectedQty = 0;
        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set { rejectedQty = value; FirePropertyChanged("RejectedQty"); }
        }

        /// <summary>
        /// Has no automatic computation, unlike GrossInCC; it must be filled directly.
        /// </summary>
        private decimal gMDInCC = 0;
        public decimal GMDInCC
        {
            get { return gMDInCC; }
            set { gMDInCC = value; FirePropertyChanged("GMDInCC"); }
        }

        /// <summary>
        /// Set only by explicit assignment; AssVal changes do not flow here.
        /// </summary>
        private decimal asValInCC = 0;
        public decimal AsValInCC
        {
            get { return asValInCC; }
            set { asValInCC = value; FirePropertyChanged("AsValInCC"); }
        }

        /// <summary>
        /// OtherCosts and AllocatedOtherCost are independent values.
        /// </summary>
        private decimal otherCosts = 0;
        public decimal OtherCosts
        {
            get { return otherCosts; }
            set { otherCosts = value; FirePropertyChanged("OtherCosts"); }
        }

        private string curencyName = string.Empty;
        public string CurencyName
        {
            get { return curencyName; }
            set { curencyName = value; }
        }

        /// <summary>
        /// OldPriceList and NewPriceList are strings, separate from the PriceList object.
        /// </summary>
        private string oldPriceList = string.Empty;
        public string OldPriceList
        {
            get { return oldPriceList; }
            set { oldPriceList = value; }
        }

        private string newPriceList = string.Empty;
        public string NewPriceList
        {
            get { return newPriceList; }
            set { newPriceList = value; }
        }

        /// <summary>
        /// UnitRateModifier, MRPModifier and DiscRateModifier are silent strings. UnitRateValue is
        /// a string, while MRPValue and DiscRateValue are decimals.
        /// </summary>
        private string unitRateModifier = string.Empty;
        public string UnitRateModifier
        {
            get { return unitRateModifier; }
            set { unitRateModifier = value; }
        }

        private string unitRateValue = string.Empty;
        public string UnitRateValue
        {
            get { return unitRateValue; }
            set { unitRateValue = value; }
        }

        private string mRPModifier = string.Empty;
        public string MRPModifier
        {
            get { return mRPModifier; }
            set { mRPModifier = value; }
        }

        private string discRateModifier = string.Empty;
        public string DiscRateModifier
        {
            get { return discRateModifier; }
            set { discRateModifier = value; }
        }

        private string brand = string.Empty;
        public string Brand
        {
            get { return brand; }
            set { brand = value; }
        }

        /// <summary>
        /// Silent decimal, not applied to MRP or NewMRP by this class.
        /// </summary>
        private decimal mRPValue = 0;
        public decimal MRPValue
        {
            get { return mRPValue; }
            set { mRPValue = value; }
        }

        private decimal discRateValue = 0;
        public decimal DiscRateValue
        {
            get { return discRateValue; }
            set { discRateValue = value; }
        }


        /// <summary>
        /// The Current* and New* rate values are plain storage; nothing here computes the new
        /// values from the modifiers.
        /// </summary>
        private decimal currentUnitRate = 0;
        public decimal CurrentUnitRate
        {
            get { return currentUnitRate; }
            set { currentUnitRate = value; }
        }

        private decimal currentDiscRate = 0;
        public decimal CurrentDiscRate
        {
            get { return currentDiscRate; }
            set { currentDiscRate = value; }
        }

        private decimal currentMRP = 0;
        public decimal CurrentMRP
        {
            get { return currentMRP; }
            set { currentMRP = value; }
        }

        private decimal newUnitRate = 0;
        public decimal NewUnitRate
        {
            get { return newUnitRate; }
            set { newUnitRate = value; }
        }

        private decimal newDiscRate = 0;
        public decimal NewDiscRate
        {
            get { return newDiscRate; }
            set { newDiscRate = value; }
        }

        private decimal newMRP = 0;
        public decimal NewMRP
        {
            get { return newMRP; }
            set { newMRP = value; }
        }

        /// <summary>
        /// StyleNo, SubCategory, Type, SubType, Style and Variant are notifying strings, separate
        /// from the ProductSubCategory, ProductType and related objects near the end.
        /// </summary>
        private string styleNo = string.Empty;
        public string StyleNo
        {
            get { return styleNo; }
            set { styleNo = value; FirePropertyChanged("StyleNo"); }
        }

        private string subCategory = string.Empty;
        public string SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; FirePropertyChanged("SubCategory"); }
        }

        private string type = string.Empty;
        public string Type
        {
            get { return type; }
            set { type = value; FirePropertyChanged("Type"); }
        }

        private string subType = string.Empty;
        public string SubType
        {
            get { return subType; }
            set { subType = value; FirePropertyChanged("SubType"); }
        }

        private string style = string.Empty;
        public string Style
        {
            get { return style; }
            set { style = value; FirePropertyChanged("Style"); }
        }

        private string variant = string.Empty;
        public string Variant
        {
            get { return variant; }
            set { variant = value; FirePropertyChanged("Variant"); }
        }

        /// <summary>
        /// Notifies but is not tied to ExchangeQty or ExchangeRate.
        /// </summary>
        private decimal exchangeAmount = 0;
        public decimal ExchangeAmount
        {
            get { return exchangeAmount; }
            set { exchangeAmount = value; FirePropertyChanged("ExchangeAmount"); }
        }

        /// <summary>
        /// Has no access modifier, so C# makes it private. Its initial instance keeps HBranch
        /// non-null until null is assigned.
        /// </summary>
        PartyMstData hBranch = new PartyMstData();
        /// <summary>
        /// Assigning null is reverted only when a subscriber exists. The repair writes the field
        /// hBranch directly, so listeners get one "HBranch" event, raised while the value was still
        /// null.
        /// </summary>
        public PartyMstData HBranch
        {
            get { return hBranch; }
            set { hBranch = value; FirePropertyChanged("HBranch"); }
        }

        /// <summary>
        /// A null assignment is repaired through the property setter, so listeners get a second
        /// "HLocation" event carrying the new empty instance.
        /// </summary>
        CommonMstData hLocation = new CommonMstData();
        public CommonMstData HLocation
        {
            get { return hLocation; }
            set { hLocation = value; FirePropertyChanged("HLocation"); }
        }

        /// <summary>
        /// Repaired the same way as HLocation: null triggers a new CommonMstData and a second
        /// "HStorageBin" notification, but only while PropertyChanged has a subscriber.
        /// </summary>
        CommonMstData hStorageBin = new CommonMstData();
        public CommonMstData HStorageBin
        {
            get { return hStorageBin; }
            set { hStorageBin = value; FirePropertyChanged("HStorageBin"); }
        }

        /// <summary>
        /// Cash and Card are stored amounts; nothing checks that they sum to Net or any other
        /// total.
        /// </summary>
        private decimal cash = 0;
        public decimal Cash
        {
            get { return cash; }
            set { cash = value; FirePropertyChanged("Cash"); }
        }

        private decimal card = 0;
        public decimal Card
        {
            get { return card; }
            set { card = value; FirePropertyChanged("Card"); }
        }

        /// <summary>
        /// Separate from AssVal and AssValSales; no value is copied between them.
        /// </summary>
        private decimal assValPurchase = 0;
        public decimal AssValPurchase
        {
            get { return assValPurchase; }
            set { assValPurchase = value; FirePropertyChanged("AssValPurchase"); }
        }

        /// <summary>
        /// Stored total; not computed from Disc and AddlDisc here.
        /// </summary>
        private decimal totalDisc = 0;
        public decimal TotalDisc
        {
            get { return totalDisc; }
            set { totalDisc = value; FirePropertyChanged("TotalDisc"); }
        }

        /// <summary>
        /// Integer that defaults to 0 and notifies on change.
        /// </summary>
        private int sequence = 0;
        public int Sequence
        {
            get { return sequence; }
            set { sequence = value; FirePropertyChanged("Sequence"); }
        }

        /// <summary>
        /// A PartyMstData that notifies but has no null repair, unlike Party.
        /// </summary>
        private PartyMstData customerGroup = new PartyMstData();
        public PartyMstData CustomerGroup
        {
            get { return customerGroup; }
            set { customerGroup = value; FirePropertyChanged("CustomerGroup"); }
        }

        /// <summary>
        /// The Branch*, CG* and plain sale-value triples are all set separately. Net values are not
        /// computed as sale minus return here.
        /// </summary>
        private decimal branchSaleValue = 0;
        public decimal BranchSaleValue
        {
            get { return branchSaleValue; }
            set { branchSaleValue = value; FirePropertyChanged("BranchSaleValue"); }
        }

        private decimal branchSaleReturnValue = 0;
        public decimal BranchSaleReturnValue
        {
            get { return branchSaleReturnValue; }
            set { branchSaleReturnValue = value; FirePropertyChanged("BranchSaleReturnValue"); }
        }

        private decimal branchNetSaleValue = 0;
        public decimal BranchNetSaleValue
        {
            get { return branchNetSaleValue; }
            set { branchNetSaleValue = value; FirePropertyChanged("BranchNetSaleValue"); }
        }

        private decimal cgSaleValue = 0;
        public decimal CGSaleValue
        {
            get { return cgSaleValue; }
            set { cgSaleValue = value; FirePropertyChanged("CGSaleValue"); }
        }

        private decimal cgSaleReturnValue = 0;
        public decimal CGSaleReturnValue
        {
            get { return cgSaleReturnValue; }
            set { cgSaleReturnValue = value; FirePropertyChanged("CGSaleReturnValue"); }
        }

        private decimal cgNetSaleValue = 0;
        public decimal CGNetSaleValue
        {
            get { return cgNetSaleValue; }
            set { cgNetSaleValue = value; FirePropertyChanged("CGNetSaleValue"); }
        }

        private decimal saleValue = 0;
        public decimal SaleValue
        {
            get { return saleValue; }
            set { saleValue = value; FirePropertyChanged("SaleValue"); }
        }

        private decimal saleReturnValue = 0;
        public decimal SaleReturnValue
        {
            get { return saleReturnValue; }
            set { saleReturnValue = value; FirePropertyChanged("SaleReturnValue"); }
        }

        private decimal netSaleValue = 0;
        public decimal NetSaleValue
        {
            get { return netSaleValue; }
            set { netSaleValue = value; FirePropertyChanged("NetSaleValue"); }
        }

        /// <summary>
        /// Stored as given; no percentage is computed from sale values in this class.
        /// </summary>
        private decimal percentageofSale = 0;
        public decimal PercentageofSale
        {
            get { return percentageofSale; }
            set { percentageofSale = value; FirePropertyChanged("PercentageofSale"); }
        }

        private decimal collections = 0;
        public decimal Collections
        {
            get { return collections; }
            set { collections = value; FirePropertyChanged("Collections"); }
        }

        /// <summary>
        /// SalesRank and CollectionRank are integers defaulting to 0; no ranking is computed here.
        /// </summary>
        private int salesRank = 0;
        public int SalesRank
        {
            get { return salesRank; }
            set { salesRank = value; FirePropertyChanged("SalesRank"); }
        }

        private int collectionRank = 0;
        public int CollectionRank
        {
            get { return collectionRank; }
            set { collectionRank = value; FirePropertyChanged("CollectionRank"); }
        }

        /// <summary>
        /// Balance and Roundoff notify; Balance is not derived from BillValue and Payment.
        /// </summary>
        private decimal balance = 0;
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }

        private decimal roundoff = 0;
        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; FirePropertyChanged("Roundoff"); }
        }

        /// <summary>
        /// A notifying string property with an empty-string default.
        /// </summary>
        private string vS = string.Empty;
        public string VS
        {
            get { return vS; }
            set { vS = value; FirePropertyChanged("VS"); }
        }

        /// <summary>
        /// A notifying string property with an empty-string default.
        /// </summary>
        private string vN = string.Empty;
        public string VN
        {
            get { return vN; }
            set { vN = value; FirePropertyChanged("VN"); }
        }

        private string productGroup = string.Empty;
        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanged("ProductGroup"); }
        }

        /// <summary>
        /// A silent string, separate from the Executive object and ExecutiveStr.
        /// </summary>
        private string preExecutive = string.Empty;
        public string PreExecutive
        {
            get { return preExecutive; }
            set { preExecutive = value; }
        }

        /// <summary>
        /// BillValue and Payment notify independently.
        /// </summary>
        private decimal billValue = 0;
        public decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; FirePropertyChanged("BillValue"); }
        }

        private decimal payment = 0;
        public decimal Payment
        {
            get { return payment; }
            set { payment = value; FirePropertyChanged("Payment"); }
        }

        /// <summary>
        /// GroupName and ParentGroup hold PartyMstData objects, not strings, despite the name
        /// GroupName.
        /// </summary>
        private PartyMstData groupName = new PartyMstData();
        public PartyMstData GroupName
        {
            get { return groupName; }
            set { groupName = value; FirePropertyChanged("GroupName"); }
        }

        private PartyMstData parentGroup = new PartyMstData();
        public PartyMstData ParentGroup
        {
            get { return parentGroup; }
            set { parentGroup = value; FirePropertyChanged("ParentGroup"); }
        }

        /// <summary>
        /// Stored as given; none of the MT values below is computed from it.
        /// </summary>
        private decimal productWeight = 0;
        public decimal ProductWeight
        {
            get { return productWeight; }
            set { productWeight = value; FirePropertyChanged("ProductWeight"); }
        }

        /// <summary>
        /// The Opening, Received, Issued and Closing quantity and MT pairs are independent.
        /// ClosingQty is not derived as opening plus received minus issued.
        /// </summary>
        private decimal openingQty = 0;
        public decimal OpeningQty
        {
            get { return openingQty; }
            set { openingQty = value; FirePropertyChanged("OpeningQty"); }
        }

        private decimal openingMt = 0;
        public decimal OpeningMT
        {
            get { return openingMt; }
            set { openingMt = value; FirePropertyChanged("OpeningMT"); }
        }

        private decimal receivedQty = 0;
        public decimal ReceivedQty
        {
            get { return receivedQty; }
            set { receivedQty = value; FirePropertyChanged("ReceivedQty"); }
        }

        private decimal receivedMt = 0;
        public decimal ReceivedMT
        {
            get { return receivedMt; }
            set { receivedMt = value; FirePropertyChanged("ReceivedMT"); }
        }

        private decimal issuedQty = 0;
        public decimal IssuedQty
        {
            get { return issuedQty; }
            set { issuedQty = value; FirePropertyChanged("IssuedQty"); }
        }

        private decimal issuedMt = 0;
        public decimal IssuedMT
        {
            get { return issuedMt; }
            set { issuedMt = value; FirePropertyChanged("IssuedMT"); }
        }

        private decimal closingQty = 0;
        /// <summary>
        /// Written on one line but behaves like the others: store, then notify "ClosingQty".
        /// </summary>
        public decimal ClosingQty { get { return closingQty; } set { closingQty = value; FirePropertyChanged("ClosingQty"); } }

        private decimal closingMt = 0;
        public decimal ClosingMT { get { return closingMt; } set { closingMt = value; FirePropertyChanged("ClosingMT"); } }

        /// <summary>
        /// Stored separately from Net; assigning it does not touch NetInCC.
        /// </summary>
        private decimal finalNet = 0;
        public decimal FinalNet { get { return finalNet; } set { finalNet = value; FirePropertyChanged("FinalNet"); } }

        /// <summary>
        /// Holds a rate as text, unlike the decimal VATRate.
        /// </summary>
        private string vatRateForDetaildVATReport = string.Empty;
        public string VatRateForDetaildVATReport { get { return vatRateForDetaildVATReport; } set { vatRateForDetaildVATReport = value; FirePropertyChanged("VatRateForDetaildVATReport"); } }

        /// <summary>
        /// BEDRate/BED and EDMRate/EDM are stored pairs; no duty amount is computed from its rate.
        /// </summary>
        private decimal bEDRate = 0;
         public decimal BEDRate { get { return bEDRate; } set { bEDRate = value; FirePropertyChanged("BEDRate"); } }
        private decimal bED = 0;
         public decimal BED { get { return bED; } set { bED = value; FirePropertyChanged("BED"); } }
        private decimal edmRate = 0;
         public decimal EDMRate { get { return edmRate; } set { edmRate = value; FirePropertyChanged("EDMRate"); } }
        private decimal edm = 0;
         public decimal EDM { get { return edm; } set { edm = value; FirePropertyChanged("EDM"); } }
        /// <summary>
        /// AVForED and AVForVAT are stored values, separate from AssVal.
        /// </summary>
        private decimal avForED = 0;
         public decimal AVForED { get { return avForED; } set { avForED = value; FirePropertyChanged("AVForED"); } }
        /// <summary>
        /// TotalExcise and TotalTaxes are not summed from the individual duties or taxes here.
        /// </summary>
        private decimal totalExcise = 0;
         public decimal TotalExcise { get { return totalExcise; } set { totalExcise = value; FirePropertyChanged("TotalExcise"); } }
        private decimal avForVAT = 0;
         public decimal AVForVAT { get { return avForVAT; } set { avForVAT = value; FirePropertyChanged("AVForVAT"); } }
        private decimal totalTaxes = 0;
         public decimal TotalTaxes { get { return totalTaxes; } set { totalTaxes = value; FirePropertyChanged("TotalTaxes"); } }
        /// <summary>
        /// FromDateBalance, ToDateBalance and CurrentBalance are separate numbers, not computed
        /// from FromDate or ToDate.
        /// </summary>
        private decimal fromDateBalance = 0;
         public decimal FromDateBalance { get { return fromDateBalance; } set { fromDateBalance = value; FirePropertyChanged("FromDateBalance"); } }
        private decimal toDateBalance = 0;
         public decimal ToDateBalance { get { return toDateBalance; } set { toDateBalance = value; FirePropertyChanged("ToDateBalance"); } }
        private decimal currentBalance = 0;
         public decimal CurrentBalance { get { return currentBalance; } set { currentBalance = value; FirePropertyChanged("CurrentBalance"); } }
        /// <summary>
        /// Four decimal Age values follow, each notifying independently; nothing here splits an
        /// amount between them.
        /// </summary>
        private decimal age1 = 0;
         public decimal Age1 { get { return age1; } set { age1 = value; FirePropertyChanged("Age1"); } }
        private decimal age2 = 0;
         public decimal Age2 { get { return age2; } set { age2 = value; FirePropertyChanged("Age2"); } }
        private decimal age3 = 0;
         public decimal Age3 { get { return age3; } set { age3 = value; FirePropertyChanged("Age3"); } }
        private decimal age4 = 0;
         public decimal Age4 { get { return age4; } set { age4 = value; FirePropertyChanged("Age4"); } }
        /// <summary>
        /// HAge1 to HAge3 are integers, three of them against four decimal Age values; no link
        /// between them exists in this class.
        /// </summary>
        private int hage1 = 0;
         public int HAge1 { get { return hage1; } set { hage1 = value; FirePropertyChanged("HAge1"); } }
        private int hage2 = 0;
         public int HAge2 { get { return hage2; } set { hage2 = value; FirePropertyChanged("HAge2"); } }
        private int hage3 = 0;
         public int HAge3 { get { return hage3; } set { hage3 = value; FirePropertyChanged("HAge3"); } }
        /// <summary>
        /// Stored total, not summed from Age1 to Age4 or any other fields.
        /// </summary>
        private decimal total = 0;
         public decimal Total { get { return total; } set { total = value; FirePropertyChanged("Total"); } }
        /// <summary>
        /// CustomsDutyRate/CustomsDuty and AddlDutyRate/AddlDuty are independent stored pairs.
        /// </summary>
        private decimal customsDutyRate = 0;
         public decimal CustomsDutyRate { get { return customsDutyRate; } set { customsDutyRate = value; FirePropertyChanged("CustomsDutyRate"); } }
        private decimal customsDuty = 0;
         public decimal CustomsDuty { get { return customsDuty; } set { customsDuty = value; FirePropertyChanged("CustomsDuty"); } }
        private decimal addlDutyRate = 0;
         public decimal AddlDutyRate { get { return addlDutyRate; } set { addlDutyRate = value; FirePropertyChanged("AddlDutyRate"); } }
        private decimal addlDuty = 0;
         public decimal AddlDuty { get { return addlDuty; } set { addlDuty = value; FirePropertyChanged("AddlDuty"); } }
        /// <summary>
        /// LWC, LC, LCPU and LWAC are decimals that notify on change; none is computed here.
        /// </summary>
        private decimal lWC = 0;
         public decimal LWC { get { return lWC; } set { lWC = value; FirePropertyChanged("LWC"); } }
        private decimal lC = 0;
         public decimal LC { get { return lC; } set { lC = value; FirePropertyChanged("LC"); } }
        private decimal lCPU = 0;
         public decimal LCPU { get { return lCPU; } set { lCPU = value; FirePropertyChanged("LCPU"); } }
        private decimal lWAC = 0;
         public decimal LWAC { get { return lWAC; } set { lWAC = value; FirePropertyChanged("LWAC"); } }
        /// <summary>
        /// ProductSubCategory, ProductType, ProductSubType, ProductVariant and ProductStyle do not
        /// notify, while ProductCategory and ProductBrand do.
        /// </summary>
        private CommonMstData productSubCategory = new CommonMstData();
         public CommonMstData ProductSubCategory { get { return productSubCategory; } set { productSubCategory = value; } }
        private CommonMstData productType = new CommonMstData();
         public CommonMstData ProductType { get { return productType; } set { productType = value; } }
        private CommonMstData productSubType = new CommonMstData();
         public CommonMstData ProductSubType { get { return productSubType; } set { productSubType = value; } }
        private CommonMstData productVariant = new CommonMstData();
         public CommonMstData ProductVariant { get { return productVariant; } set { productVariant = value; } }
        private CommonMstData productStyle = new CommonMstData();
         public CommonMstData ProductStyle { get { return productStyle; } set { productStyle = value; } }
        /// <summary>
        /// Notifying text, separate from the Party object.
        /// </summary>
        private string partyTIN = string.Empty;
         public string PartyTIN { get { return partyTIN; } set { partyTIN = value; FirePropertyChanged("PartyTIN"); } }
        private decimal amountBeforeTax = 0;
         public decimal AmountBeforeTax { get { return amountBeforeTax; } set { amountBeforeTax = value; FirePropertyChanged("AmountBeforeTax"); } }
        private decimal localExciseDuty = 0;
         public decimal LocalExciseDuty { get { return localExciseDuty; } set { localExciseDuty = value; FirePropertyChanged("LocalExciseDuty"); } }
        /// <summary>
        /// Stored as given; it is not the sum of AmountBeforeTax and LocalExciseDuty unless a
        /// caller sets it that way.
        /// </summary>
        private decimal amountBeforeTaxPlusLocalExciseDuty = 0;
         public decimal AmountBeforeTaxPlusLocalExciseDuty { get { return amountBeforeTaxPlusLocalExciseDuty; } set { amountBeforeTaxPlusLocalExciseDuty = value; FirePropertyChanged("AmountBeforeTaxPlusLocalExciseDuty"); } }
        /// <summary>
        /// No initializer, so C# starts it at 0, the same as the explicit zeros above.
        /// </summary>
        private decimal vat5Rate;
         public decimal VAT5Rate { get { return vat5Rate; } set { vat5Rate = value; FirePropertyChanged("VAT5Rate"); } }
        private decimal vat5AssVal;
         public decimal VAT5AssVal { get { return vat5AssVal; } set { vat5AssVal = value; FirePropertyChanged("VAT5AssVal"); } }
        private decimal vat5Value;
         public decimal VAT5Value { get { return vat5Value; } set { vat5Value = value; FirePropertyChanged("VAT5Value"); } }
        /// <summary>
        /// The VAT145 trio works like the VAT5 trio: three independent notifying decimals starting
        /// at 0.
        /// </summary>
        private decimal vat145Rate;
         public decimal VAT145Rate { get { return vat145Rate; } set { vat145Rate = value; FirePropertyChanged("VAT145Rate"); } }
        private decimal vat145AssVal;
         public decimal VAT145AssVal { get { return vat145AssVal; } set { vat145AssVal = value; FirePropertyChanged("VAT145AssVal"); } }
        private decimal vat145Value;
         public decimal VAT145Value { get { return vat145Value; } set { vat145Value = value; FirePropertyChanged("VAT145Value"); } }
        private decimal finishedProductQty;
         public decimal FinishedProductQty { get { return finishedProductQty; } set { finishedProductQty = value; FirePropertyChanged("FinishedProductQty"); } }
        /// <summary>
        /// The only ItemMstData-typed member; it defaults to a new instance and has no null repair.
        /// </summary>
        private ItemMstData finishedProduct = new ItemMstData();
         public ItemMstData FinishedProduct { get { return finishedProduct; } set { finishedProduct = value; FirePropertyChanged("FinishedProduct"); } }
        /// <summary>
        /// FreeUnit, FreeCF and FreeQty notify, but FreeQty is not converted through FreeCF here.
        /// </summary>
        private CommonMstData freeUnit = new CommonMstData();
         public CommonMstData FreeUnit { get { return freeUnit; } set { freeUnit = value; FirePropertyChanged("FreeUnit"); } }
        private decimal freeCF;
         public decimal FreeCF { get { return freeCF; } set { freeCF = value; FirePropertyChanged("FreeCF"); } }
        private decimal freeQty;
         public decimal FreeQty { get { return freeQty; } set { freeQty = value; FirePropertyChanged("FreeQty"); } }
        /// <summary>
        /// ProductionMGR, PurchaseAccount, InputPriceList and OutputPriceList are silent strings.
        /// </summary>
        private string productionMGR = string.Empty;
         public string ProductionMGR { get { return productionMGR; } set { productionMGR = value; } }
        private string purchaseAccount = string.Empty;
         public string PurchaseAccount { get { return purchaseAccount; } set { purchaseAccount = value; } }
        private string inputPriceList = string.Empty;
         public string InputPriceList { get { return inputPriceList; } set { inputPriceList = value; } }
        private string outputPriceList = string.Empty;
         public string OutputPriceList { get { return outputPriceList; } set { outputPriceList = value; } }
        private string inputProduct = string.Empty;
         public string InputProduct { get { return inputProduct; } set { inputProduct = value; } }
        /// <summary>
        /// InputQty and InputGross notify, while InputRate does not; InputGross is not computed
        /// from rate and quantity.
        /// </summary>
        private decimal inputQty;
         public decimal InputQty { get { return inputQty; } set { inputQty = value; FirePropertyChanged("InputQty"); } }
        private decimal inputRate;
         public decimal InputRate { get { return inputRate; } set { inputRate = value; } }
        private decimal inputGross;
         public decimal InputGross { get { return inputGross; } set { inputGross = value; FirePropertyChanged("InputGross"); } }
        private string inputLineInfo = string.Empty;
         public string InputLineInfo { get { return inputLineInfo; } set { inputLineInfo = value; } }
        private string outputProduct = string.Empty;
         public string OutputProduct { get { return outputProduct; } set { outputProduct = value; } }
        /// <summary>
        /// The Output* members mirror the Input* ones: quantity and gross notify, rate and text do
        /// not.
        /// </summary>
        private decimal outputQty;
         public decimal OutputQty { get { return outputQty; } set { outputQty = value; FirePropertyChanged("OutputQty"); } }
        private decimal outputRate;
         public decimal OutputRate { get { return outputRate; } set { outputRate = value; } }
        private decimal outputGross;
         public decimal OutputGross { get { return outputGross; } set { outputGross = value; FirePropertyChanged("OutputGross"); } }
        private string outputLineInfo = string.Empty;
         public string OutputLineInfo { get { return outputLineInfo; } set { outputLineInfo = value; } }
        /// <summary>
        /// Unlike GrossInCC or VATInCC, it is not derived from CST; it changes only when assigned.
        /// </summary>
        private decimal cstInCC;
         public decimal CSTInCC { get { return cstInCC; } set { cstInCC = value; FirePropertyChanged("CSTInCC"); } }
        /// <summary>
        /// Time and TransactionStatus are silent strings with no format rules.
        /// </summary>
        private string time = string.Empty;
         public string Time { get { return time; } set { time = value; } }
        private string transactionStatus = string.Empty;
         public string TransactionStatus { get { return transactionStatus; } set { transactionStatus = value; } }
        private string productHSN = string.Empty;
         public string ProductHSN { get { return productHSN; } set { productHSN = value; } }
        /// <summary>
        /// The *Str properties are text kept separate from the objects of similar name, such as
        /// Branch, BranchZone or ProductCategory. Assigning one side never updates the other.
        /// </summary>
        private string branchStr = string.Empty;
         public string BranchStr { get { return branchStr; } set { branchStr = value; FirePropertyChanged("BranchStr"); } }
        private string branchZoneStr = string.Empty;
         public string BranchZoneStr { get { return branchZoneStr; } set { branchZoneStr = value; FirePropertyChanged("BranchZoneStr"); } }
        private string productCategoryStr = string.Empty;
         public string ProductCategoryStr { get { return productCategoryStr; } set { productCategoryStr = value; FirePropertyChanged("ProductCategoryStr"); } }
        private string baseUnitStr = string.Empty;
         public string BaseUnitStr { get { return baseUnitStr; } set { baseUnitStr = value; FirePropertyChanged("BaseUnitStr"); } }
        private string executiveStr = string.Empty;
         public string ExecutiveStr { get { return executiveStr; } set { executiveStr = value; FirePropertyChanged("ExecutiveStr"); } }
        private string currencyStr = string.Empty;
         public string CurrencyStr { get { return currencyStr; } set { currencyStr = value; FirePropertyChanged("CurrencyStr"); } }
        private string exchangeRateTypeStr = string.Empty;
         public string ExchangeRateTypeStr { get { return exchangeRateTypeStr; } set { exchangeRateTypeStr = value; FirePropertyChanged("ExchangeRateTypeStr"); } }
        private string locationStr = string.Empty;
         public string LocationStr { get { return locationStr; } set { locationStr = value; FirePropertyChanged("LocationStr"); } }
        private string toBranchStr = string.Empty;
         public string ToBranchStr { get { return toBranchStr; } set { toBranchStr = value; FirePropertyChanged("ToBranchStr"); } }
        private string transitBinStr = string.Empty;
         public string TransitBinStr { get { return transitBinStr; } set { transitBinStr = value; FirePropertyChanged("TransitBinStr"); } }
        private string storageBinStr = string.Empty;
         public string StorageBinStr { get { return storageBinStr; } set { storageBinStr = value; FirePropertyChanged("StorageBinStr"); } }
        /// <summary>
        /// Does not notify, unlike the other *Str properties, and is kept apart from Unit.
        /// </summary>
        private string unitstr = string.Empty;
         public string Unitstr { get { return unitstr; } set { unitstr = value; } }
        private string userName = string.Empty;
         public string UserName { get { return userName; } set { userName = value; } }
        /// <summary>
        /// VATPaid, AssValSales and VATCollected notify; none feeds VATDifference automatically.
        /// </summary>
        private decimal vATPaid;
         public decimal VATPaid { get { return vATPaid; } set { vATPaid = value; FirePropertyChanged("VATPaid"); } }
        private decimal assValSales;
         public decimal AssValSales { get { return assValSales; } set { assValSales = value; FirePropertyChanged("AssValSales"); } }
        private decimal vATCollected;
         public decimal VATCollected { get { return vATCollected; } set { vATCollected = value; FirePropertyChanged("VATCollected"); } }
        /// <summary>
        /// Backs VATDifference, so the field name and the notified name differ.
        /// </summary>
        private decimal difference;
         public decimal VATDifference { get { return difference; } set { difference = value; FirePropertyChanged("VATDifference"); } }
        /// <summary>
        /// Defaults to the construction moment, like fromDate; the setter raises no event.
        /// </summary>
        private DateTime ddate = DateTime.Now;
         public DateTime DDate { get { return ddate; } set { ddate = value; } }
        /// <summary>
        /// Reads the field rather than the property, with the same hyphenated year-month-day
        /// format. It does not notify when DDate changes.
        /// </summary>
        public string DDateAsyyyyMMdd
        {
            get
            {
                return ddate.ToString("yyyy-MM-dd");
            }
        }

        #endregion

        #endregion

        #region Public events
        /// <summary>
        /// Can be null when nobody subscribes; FirePropertyChanged checks for that before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Constructors
        /// <summary>
        /// Does nothing: every default comes from the field initializers, each evaluated once per
        /// new object.
        /// </summary>
        public DynamicListingReportData()
        {

        }
        #endregion

        #region Methods for event trigger
        /// <summary>
        /// Raises PropertyChanged for the given name, then applies side effects keyed on that name:
        /// null repair for Party, HBranch, HLocation and HStorageBin, and InCC recomputation for
        /// Gross, Disc, VAT, Net and Amount. Every setter that notifies passes a literal name, so a
        /// misspelled literal would notify under the wrong name and skip its side effect.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber, the method returns at once, so neither the null repair nor the
            // InCC derivation runs. An object filled before anyone subscribes keeps stale InCC
            // values.
            if (PropertyChanged != null)
            {
                // Null or empty names are ignored entirely, with no event and no side effects.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event fires before the side effects, so a handler reacting to "Gross"
                    // still sees the old GrossInCC. The matching "GrossInCC" event follows right
                    // after.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Reassigning through the Party property re-enters this method with "Party".
                    // By then Party is no longer null, so the recursion stops after one extra
                    // event.
                    if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new PartyMstData();
                        }
                    }
                    else if (propertyName == "HBranch")
                    {
                        // Writes the field rather than the property, so no second "HBranch" event
                        // is raised for the replacement.
                        if (HBranch == null)
                        {
                            hBranch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "HLocation")
                    {
                        // Goes through the HLocation setter, which raises "HLocation" again with
                        // the new instance.
                        if (HLocation == null)
                        {
                            HLocation = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HStorageBin")
                    {
                        // Same pattern as HLocation: the setter re-enters once and then finds a
                        // non-null value.
                        if (HStorageBin == null)
                        {
                            HStorageBin = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Gross")
                    {
                        // Uses the current exchangeRate field. With exchangeRate 1.2 and gross 50,
                        // GrossInCC becomes 60. Its setter raises "GrossInCC", which matches no
                        // branch, so the chain ends there.
                        GrossInCC = exchangeRate * gross;
                    }
                    else if (propertyName == "Disc")
                    {
                        // Same scaling for the discount: exchangeRate 2 and disc 15 give DiscInCC
                        // 30.
                        DiscInCC = exchangeRate * disc;
                    }
                    else if (propertyName == "VAT")
                    {
                        // VAT scaled by the same rate: exchangeRate 4 and vat 2.5 give VATInCC 10.
                        VATInCC = exchangeRate * vat;
                    }
                    else if (propertyName == "Net")
                    {
                        // Net scaled the same way; a later ExchangeRate change leaves this result
                        // as it is until Net is assigned again.
                        NetInCC = exchangeRate * net;
                    }
                    else if (propertyName == "Amount")
                    {
                        // The last derived value. Amounts not listed in these branches, such as
                        // CST, GMD or the Allocated* values, never get their InCC partner filled
                        // here.
                        AmountInCC = exchangeRate * amount;
                    }
                }
            }
        }
        #endregion
    }
}
