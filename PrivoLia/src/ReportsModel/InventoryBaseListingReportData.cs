/*
 * Holds one row of an inventory listing report as a flat set of properties, each backed by a
 * private field that starts at an empty string, zero or the current clock time. Every setter only
 * stores the value it is given. None computes, validates or copies into another property, so
 * totals, base-unit quantities, currency-converted amounts and differences must all be filled in
 * by whoever builds the row. Many setters then pass their own name to FirePropertyChanged, which
 * raises PropertyChanged so bound views can refresh; the other setters change their value without
 * any event. Three read-only string properties format the from, to and as-at DateTime values as
 * year-month-day text.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Xml.Serialization;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// Declares no constructor, so a new instance holds exactly its field initializer values. Each
    /// instance reads the clock again for its DateTime fields. Change notification runs through the
    /// single PropertyChanged event and the private helper at the end of the class.
    /// </summary>
    public class InventoryBaseListingReportData : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Month and MonthNo are independent fields. Setting one leaves the other unchanged, and
        /// both setters raise an event under their own name.
        /// </summary>
        private string month = string.Empty;
        public string Month
        {
            get { return month; }
            set { month = value; FirePropertyChanged("Month"); }
        }
        /// <summary>
        /// No range check is made, so 0, negatives or any other int are stored as given. The
        /// default stays 0 until a caller assigns a value.
        /// </summary>
        private int monthNo = 0;
        public int MonthNo
        {
            get { return monthNo; }
            set { monthNo = value; FirePropertyChanged("MonthNo"); }
        }
        /// <summary>
        /// Initialized with DateTime.Now when the instance is built. Field initializers run in
        /// declaration order, so fromDate, toDate and asAtDate each read the clock separately and
        /// may differ by a few ticks. An unset row therefore carries a zero-length or near-zero
        /// range.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }
        /// <summary>
        /// Built fresh from FromDate on each read: a four-digit year, then a two-digit month and a
        /// two-digit day, joined by hyphens. For example, day 5 of month 3 gives text ending in
        /// "-03-05". The time part is dropped, so two FromDate values on the same day give
        /// identical strings. No event is raised under this name; listeners bound to it only hear
        /// "FromDate".
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        private DateTime toDate = DateTime.Now;
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }
        /// <summary>
        /// Same formatting as the FromDate text. Nothing here checks that ToDate falls on or after
        /// FromDate, so a reversed range is stored and formatted as given.
        /// </summary>
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }
        private DateTime asAtDate = DateTime.Now;
        public DateTime AsAtDate
        {
            get { return asAtDate; }
            set { asAtDate = value; FirePropertyChanged("AsAtDate"); }
        }
        /// <summary>
        /// Formatted the same way as the range ends, from AsAtDate at the moment of reading. A
        /// change to AsAtDate only raises "AsAtDate", not this property's name.
        /// </summary>
        public string AsAtDateAsyyyyMMdd { get { return AsAtDate.ToString("yyyy-MM-dd"); } }
        private string date = string.Empty;
        /// <summary>
        /// Unlike the three DateTime properties above, Date is plain text. It is stored without
        /// parsing or format checks, and its setter raises no event.
        /// </summary>
        public string Date
        {
            get { return date; }
            set { date = value; }
        }
        /// <summary>
        /// VS and VN both notify on every set. Neither is linked to VoucherNo, which has its own
        /// field.
        /// </summary>
        private string vS = string.Empty;
        public string VS
        {
            get { return vS; }
            set { vS = value; FirePropertyChanged("VS"); }
        }
        private string vN = string.Empty;
        public string VN
        {
            get { return vN; }
            set { vN = value; FirePropertyChanged("VN"); }
        }
        /// <summary>
        /// Stored silently, like most of the descriptive strings that follow. A bound view reading
        /// VoucherNo will not refresh when it changes unless it rereads the row.
        /// </summary>
        private string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        /// <summary>
        /// A setter only stores its argument, so assigning null here and in the other string
        /// setters replaces the empty-string default. Later reads then return null.
        /// </summary>
        private string userName = string.Empty;
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        /// <summary>
        /// Time is kept as text, separate from the DateTime properties. Whatever string the caller
        /// supplies is returned unchanged.
        /// </summary>
        private string time = string.Empty;
        public string Time
        {
            get { return time; }
            set { time = value; }
        }
        /// <summary>
        /// Branch, BranchZone and Location describe one place. FromBranch, ToBranch and their zones
        /// and locations further down are separate fields that are never copied from these.
        /// </summary>
        private string branch = string.Empty;
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }
        private string branchZone = string.Empty;
        public string BranchZone
        {
            get { return branchZone; }
            set { branchZone = value; }
        }
        private string location = string.Empty;
        public string Location
        {
            get { return location; }
            set { location = value; }
        }
        /// <summary>
        /// Account and ContraAccount are separate fields. Nothing pairs them or checks that they
        /// differ.
        /// </summary>
        private string account = string.Empty;
        public string Account
        {
            get { return account; }
            set { account = value; }
        }
        private string contraAccount = string.Empty;
        public string ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; }
        }
        private string partyGroup = string.Empty;
        public string PartyGroup
        {
            get { return partyGroup; }
            set { partyGroup = value; }
        }
        /// <summary>
        /// The party fields that follow are plain text. Mobile, email and the identifier fields are
        /// stored with no format or length check, and none of their setters raises an event.
        /// </summary>
        private string partyCode = string.Empty;
        public string PartyCode
        {
            get { return partyCode; }
            set { partyCode = value; }
        }
        private string partyDescription = string.Empty;
        public string PartyDescription
        {
            get { return partyDescription; }
            set { partyDescription = value; }
        }
        private string partyAddress1 = string.Empty;
        public string PartyAddress1
        {
            get { return partyAddress1; }
            set { partyAddress1 = value; }
        }
        private string partyAddress2 = string.Empty;
        public string PartyAddress2
        {
            get { return partyAddress2; }
            set { partyAddress2 = value; }
        }
        private string partyMobile = string.Empty;
        public string PartyMobile
        {
            get { return partyMobile; }
            set { partyMobile = value; }
        }
        private string partyEmail = string.Empty;
        public string PartyEmail
        {
            get { return partyEmail; }
            set { partyEmail = value; }
        }
        private string partyPAN = string.Empty;
        public string PartyPAN
        {
            get { return partyPAN; }
            set { partyPAN = value; }
        }
        private string partyTIN = string.Empty;
        public string PartyTIN
        {
            get { return partyTIN; }
            set { partyTIN = value; }
        }
        private string partyGST = string.Empty;
        public string PartyGST
        {
            get { return partyGST; }
            set { partyGST = value; }
        }
        /// <summary>
        /// CostCentre and RCostCentre are independent strings with no change notification.
        /// </summary>
        private string costCentre = string.Empty;
        public string CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; }
        }
        private string rCostCentre = string.Empty;
        public string RCostCentre
        {
            get { return rCostCentre; }
            set { rCostCentre = value; }
        }
        /// <summary>
        /// Currency, ExchangeRateType and ExchangeRate are stored as given. No property in this
        /// class multiplies by the rate: setting Gross to 100 and ExchangeRate to 2 leaves
        /// GrossInCC at 0 until GrossInCC is assigned itself.
        /// </summary>
        private string currency = string.Empty;
        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }
        private string exchangeRateType = string.Empty;
        public string ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; }
        }
        /// <summary>
        /// Defaults to 0m, and a zero rate is accepted. Its setter notifies, unlike the Currency
        /// and ExchangeRateType setters above.
        /// </summary>
        private decimal exchangeRate = 0m;
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }
        /// <summary>
        /// DueDate is text rather than a DateTime, so it is never compared with the date range
        /// properties.
        /// </summary>
        private string dueDate = string.Empty;
        public string DueDate
        {
            get { return dueDate; }
            set { dueDate = value; }
        }
        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        /// <summary>
        /// Product, ProductGroup, ProductCode, ProductDescription and ProductHSN each hold their
        /// own text. Setting one fills in none of the others, and none of them raises an event.
        /// </summary>
        private string product = string.Empty;
        public string Product
        {
            get { return product; }
            set { product = value; }
        }
        private string productGroup = string.Empty;
        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; }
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
        private string productHSN = string.Empty;
        public string ProductHSN
        {
            get { return productHSN; }
            set { productHSN = value; }
        }
        /// <summary>
        /// StorageBin is the source-side bin. ToStorageBin and WastageBin further down are separate
        /// fields.
        /// </summary>
        private string storageBin = string.Empty;
        public string StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; }
        }
        /// <summary>
        /// ExpiryDate is kept as text with no parsing. An empty string is the unset default.
        /// </summary>
        private string expiryDate = string.Empty;
        public string ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; }
        }
        private string styleNo = string.Empty;
        public string StyleNo
        {
            get { return styleNo; }
            set { styleNo = value; }
        }
        /// <summary>
        /// Qty notifies on every set but is not linked to QtyInBase or CF. Setting Qty to 5 and CF
        /// to 12 leaves QtyInBase at 0 until QtyInBase is assigned.
        /// </summary>
        private decimal qty = 0m;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }
        /// <summary>
        /// FreeUnit and FreeCF are strings, while CF further down is a decimal. Nothing converts
        /// FreeQty by either value.
        /// </summary>
        private string freeUnit = string.Empty;
        public string FreeUnit
        {
            get { return freeUnit; }
            set { freeUnit = value; }
        }
        private string freeCF = string.Empty;
        public string FreeCF
        {
            get { return freeCF; }
            set { freeCF = value; }
        }
        private decimal freeQty = 0m;
        public decimal FreeQty
        {
            get { return freeQty; }
            set { freeQty = value; FirePropertyChanged("FreeQty"); }
        }
        /// <summary>
        /// Rate is stored without an event, so a view bound to Rate alone does not refresh when it
        /// changes.
        /// </summary>
        private decimal rate = 0m;
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        /// <summary>
        /// SchemeQty notifies, while SchemeDiscRate is silent. No scheme discount amount is derived
        /// from them here.
        /// </summary>
        private decimal schemeQty = 0m;
        public decimal SchemeQty
        {
            get { return schemeQty; }
            set { schemeQty = value; FirePropertyChanged("SchemeQty"); }
        }
        private decimal schemeDiscRate = 0m;
        public decimal SchemeDiscRate
        {
            get { return schemeDiscRate; }
            set { schemeDiscRate = value; }
        }
        /// <summary>
        /// Inclusive is an int with no range check, so any value is stored. InclRate, InclGross and
        /// InclDisc do not change when it is set.
        /// </summary>
        private int inclusive = 0;
        public int Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; FirePropertyChanged("Inclusive"); }
        }
        private decimal inclRate = 0m;
        public decimal InclRate
        {
            get { return inclRate; }
            set { inclRate = value; }
        }
        private decimal inclGross = 0m;
        public decimal InclGross
        {
            get { return inclGross; }
            set { inclGross = value; FirePropertyChanged("InclGross"); }
        }
        /// <summary>
        /// Gross is stored, not computed. With Qty 4 and Rate 25, Gross stays 0 until a caller
        /// assigns 100 to it.
        /// </summary>
        private decimal gross = 0m;
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }
        /// <summary>
        /// Each of the InCC amounts that follow has its own field and raises its own event. None is
        /// derived from the matching base amount or from ExchangeRate.
        /// </summary>
        private decimal grossInCC = 0m;
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FirePropertyChanged("GrossInCC"); }
        }
        private decimal discInCC = 0m;
        public decimal DiscInCC
        {
            get { return discInCC; }
            set { discInCC = value; FirePropertyChanged("DiscInCC"); }
        }
        private decimal vatInCC = 0m;
        public decimal VATInCC
        {
            get { return vatInCC; }
            set { vatInCC = value; FirePropertyChanged("VATInCC"); }
        }
        private decimal netInCC = 0m;
        public decimal NetInCC
        {
            get { return netInCC; }
            set { netInCC = value; FirePropertyChanged("NetInCC"); }
        }
        private decimal cstInCC = 0m;
        public decimal CSTInCC
        {
            get { return cstInCC; }
            set { cstInCC = value; FirePropertyChanged("CSTInCC"); }
        }
        /// <summary>
        /// CessRate notifies on set, unlike the other rate setters such as DiscRate, VATRate,
        /// STRate and CSTRate, which are silent.
        /// </summary>
        private decimal cessRate = 0m;
        public decimal CessRate
        {
            get { return cessRate; }
            set { cessRate = value; FirePropertyChanged("CessRate"); }
        }
        private decimal cess = 0m;
        public decimal Cess
        {
            get { return cess; }
            set { cess = value; FirePropertyChanged("Cess"); }
        }
        private decimal cessInCC = 0m;
        public decimal CessInCC
        {
            get { return cessInCC; }
            set { cessInCC = value; FirePropertyChanged("CessInCC"); }
        }
        /// <summary>
        /// EdCessInCC and SHEdCessInCC are separate from EdCess and SHEdCess further down. Each
        /// pair has to be filled in by the caller.
        /// </summary>
        private decimal edCessInCC = 0m;
        public decimal EdCessInCC
        {
            get { return edCessInCC; }
            set { edCessInCC = value; FirePropertyChanged("EdCessInCC"); }
        }
        private decimal shEdCessInCC = 0m;
        public decimal SHEdCessInCC
        {
            get { return shEdCessInCC; }
            set { shEdCessInCC = value; FirePropertyChanged("SHEdCessInCC"); }
        }
        private decimal stInCC = 0m;
        public decimal STInCC
        {
            get { return stInCC; }
            set { stInCC = value; FirePropertyChanged("STInCC"); }
        }
        /// <summary>
        /// DiscRate is silent and is never applied to anything. With DiscRate 10 and Gross 200,
        /// Disc stays 0 until the caller sets it to 20.
        /// </summary>
        private decimal discRate = 0m;
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; }
        }
        private decimal disc = 0m;
        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }
        /// <summary>
        /// AddlDiscRate, AddlDisc and AddlDiscInCC are three independent values. Only the two
        /// amount setters raise events.
        /// </summary>
        private decimal addlDiscRate = 0m;
        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set { addlDiscRate = value; }
        }
        private decimal addlDisc = 0m;
        public decimal AddlDisc
        {
            get { return addlDisc; }
            set { addlDisc = value; FirePropertyChanged("AddlDisc"); }
        }
        private decimal addlDiscInCC = 0m;
        public decimal AddlDiscInCC
        {
            get { return addlDiscInCC; }
            set { addlDiscInCC = value; FirePropertyChanged("AddlDiscInCC"); }
        }
        /// <summary>
        /// VATRate changes silently, while VAT raises an event. Setting the rate does not recompute
        /// VAT.
        /// </summary>
        private decimal vATRate = 0m;
        public decimal VATRate
        {
            get { return vATRate; }
            set { vATRate = value; }
        }
        private decimal vAT = 0m;
        public decimal VAT
        {
            get { return vAT; }
            set { vAT = value; FirePropertyChanged("VAT"); }
        }
        /// <summary>
        /// Net is stored as given, with no check that it equals Gross less discounts plus taxes.
        /// Gross 200, Disc 20 and VAT 18 leave Net at 0 until 198 or any other value is assigned.
        /// </summary>
        private decimal net = 0m;
        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }
        private decimal inclDisc = 0m;
        public decimal InclDisc
        {
            get { return inclDisc; }
            set { inclDisc = value; }
        }
        /// <summary>
        /// AssVal notifies on every set and, like the other amounts, is never computed inside this
        /// class.
        /// </summary>
        private decimal assVal = 0m;
        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }
        /// <summary>
        /// Executive and LineInfo are silent text fields. InputLineInfo and OutputLineInfo further
        /// down are kept separately.
        /// </summary>
        private string executive = string.Empty;
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }
        private string lineInfo = string.Empty;
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }
        /// <summary>
        /// Narration1 changes without an event, while Narration4 and Narration5 raise one. A view
        /// showing all three refreshes only for the latter two.
        /// </summary>
        private string narration1 = string.Empty;
        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; }
        }
        private string narration4 = string.Empty;
        public string Narration4
        {
            get { return narration4; }
            set { narration4 = value; FirePropertyChanged("Narration4"); }
        }
        private string narration5 = string.Empty;
        public string Narration5
        {
            get { return narration5; }
            set { narration5 = value; FirePropertyChanged("Narration5"); }
        }
        /// <summary>
        /// TaxClass, PriceList and VoucherType are plain text. PriceList is separate from
        /// InputPriceList and OutputPriceList.
        /// </summary>
        private string taxClass = string.Empty;
        public string TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; }
        }
        private string priceList = string.Empty;
        public string PriceList
        {
            get { return priceList; }
            set { priceList = value; }
        }
        private string voucherType = string.Empty;
        public string VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; }
        }
        /// <summary>
        /// RefBillNo and RefBillDate are both strings, stored as given with no parsing of the date
        /// text.
        /// </summary>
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
        /// ConsignmentNo raises an event on each set, unlike the transport fields further down.
        /// </summary>
        private string consignmentNo = string.Empty;
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); }
        }
        /// <summary>
        /// These product classification fields are silent. Brand, Category, SubCategory, Type,
        /// SubType, Style and Variant near the end of the class are separate fields that do raise
        /// events, and setting one set never changes the other.
        /// </summary>
        private string productBrand = string.Empty;
        public string ProductBrand
        {
            get { return productBrand; }
            set { productBrand = value; }
        }
        private string productCategory = string.Empty;
        public string ProductCategory
        {
            get { return productCategory; }
            set { productCategory = value; }
        }
        private string productSubCategory = string.Empty;
        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set { productSubCategory = value; }
        }
        private string productType = string.Empty;
        public string ProductType
        {
            get { return productType; }
            set { productType = value; }
        }
        private string productSubType = string.Empty;
        public string ProductSubType
        {
            get { return productSubType; }
            set { productSubType = value; }
        }
        private string productStyle = string.Empty;
        public string ProductStyle
        {
            get { return productStyle; }
            set { productStyle = value; }
        }
        private string productVariant = string.Empty;
        public string ProductVariant
        {
            get { return productVariant; }
            set { productVariant = value; }
        }
        /// <summary>
        /// PartNo2 notifies, unlike the neighbouring product text fields.
        /// </summary>
        private string partNo2 = string.Empty;
        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanged("PartNo2"); }
        }
        /// <summary>
        /// Color, Size and Rack are independent text fields with no change notification.
        /// </summary>
        private string color = string.Empty;
        public string Color
        {
            get { return color; }
            set { color = value; }
        }
        private string size = string.Empty;
        public string Size
        {
            get { return size; }
            set { size = value; }
        }
        private string rack = string.Empty;
        public string Rack
        {
            get { return rack; }
            set { rack = value; }
        }
        /// <summary>
        /// BaseUnit and Unit are stored as text. Nothing here converts between them.
        /// </summary>
        private string baseUnit = string.Empty;
        public string BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; }
        }
        private string unit = string.Empty;
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        /// <summary>
        /// CF is plain decimal storage. Changing it neither recomputes QtyInBase nor raises an
        /// event.
        /// </summary>
        private decimal cF = 0m;
        public decimal CF
        {
            get { return cF; }
            set { cF = value; }
        }
        /// <summary>
        /// QtyInBase raises "QtyInBase" on every set. Its value is whatever the caller assigns, not
        /// Qty times CF.
        /// </summary>
        private decimal qtyInBase = 0m;
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); }
        }
        /// <summary>
        /// MRP changes silently. No margin or discount is derived from it.
        /// </summary>
        private decimal mRP = 0m;
        public decimal MRP
        {
            get { return mRP; }
            set { mRP = value; }
        }
        /// <summary>
        /// MarginRate and SDiscRate both notify, although most other rate setters in this class do
        /// not.
        /// </summary>
        private decimal marginRate = 0m;
        public decimal MarginRate
        {
            get { return marginRate; }
            set { marginRate = value; FirePropertyChanged("MarginRate"); }
        }
        private decimal sDiscRate = 0m;
        public decimal SDiscRate
        {
            get { return sDiscRate; }
            set { sDiscRate = value; FirePropertyChanged("SDiscRate"); }
        }
        /// <summary>
        /// BEDRate and BED both raise events. The amount is not computed from the rate.
        /// </summary>
        private decimal bEDRate = 0m;
        public decimal BEDRate
        {
            get { return bEDRate; }
            set { bEDRate = value; FirePropertyChanged("BEDRate"); }
        }
        private decimal bED = 0m;
        public decimal BED
        {
            get { return bED; }
            set { bED = value; FirePropertyChanged("BED"); }
        }
        /// <summary>
        /// STRate is silent while ST notifies. ST and STInCC are separate fields.
        /// </summary>
        private decimal sTRate = 0m;
        public decimal STRate
        {
            get { return sTRate; }
            set { sTRate = value; }
        }
        private decimal sT = 0m;
        public decimal ST
        {
            get { return sT; }
            set { sT = value; FirePropertyChanged("ST"); }
        }
        /// <summary>
        /// Each rate in this group changes silently while its amount raises an event. No amount is
        /// recomputed from its rate.
        /// </summary>
        private decimal edCessRate = 0m;
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; }
        }
        private decimal edCess = 0m;
        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess"); }
        }
        private decimal sHEdCessRate = 0m;
        public decimal SHEdCessRate
        {
            get { return sHEdCessRate; }
            set { sHEdCessRate = value; }
        }
        private decimal sHEdCess = 0m;
        public decimal SHEdCess
        {
            get { return sHEdCess; }
            set { sHEdCess = value; FirePropertyChanged("SHEdCess"); }
        }
        /// <summary>
        /// CSTRate is silent, while CST raises "CST". CST is kept apart from CSTInCC.
        /// </summary>
        private decimal cSTRate = 0m;
        public decimal CSTRate
        {
            get { return cSTRate; }
            set { cSTRate = value; }
        }
        private decimal cST = 0m;
        public decimal CST
        {
            get { return cST; }
            set { cST = value; FirePropertyChanged("CST"); }
        }
        /// <summary>
        /// LRNo and LRDate are plain strings. LRDate is not parsed or compared with other dates.
        /// </summary>
        private string lRNo = string.Empty;
        public string LRNo
        {
            get { return lRNo; }
            set { lRNo = value; }
        }
        private string lRDate = string.Empty;
        public string LRDate
        {
            get { return lRDate; }
            set { lRDate = value; }
        }
        /// <summary>
        /// Broker, Waybill, Vehicle, Driver, Agent and Transporter are independent text fields with
        /// no change notification.
        /// </summary>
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
        private string agent = string.Empty;
        public string Agent
        {
            get { return agent; }
            set { agent = value; }
        }
        private string transporter = string.Empty;
        public string Transporter
        {
            get { return transporter; }
            set { transporter = value; }
        }
        /// <summary>
        /// TransactionStatus notifies, while Reason below is silent. Nothing restricts the status
        /// to a fixed set of values.
        /// </summary>
        private string transactionStatus = string.Empty;
        public string TransactionStatus
        {
            get { return transactionStatus; }
            set { transactionStatus = value; FirePropertyChanged("TransactionStatus"); }
        }
        private string reason = string.Empty;
        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }
        /// <summary>
        /// FromBranch and FromBranchZone are separate from Branch and BranchZone. Nothing copies
        /// between them.
        /// </summary>
        private string fromBranch = string.Empty;
        public string FromBranch
        {
            get { return fromBranch; }
            set { fromBranch = value; }
        }
        private string fromBranchZone = string.Empty;
        public string FromBranchZone
        {
            get { return fromBranchZone; }
            set { fromBranchZone = value; }
        }
        /// <summary>
        /// PendingVNo is independent of VN, VoucherNo and AgainstVNo.
        /// </summary>
        private string pendingVNo = string.Empty;
        public string PendingVNo
        {
            get { return pendingVNo; }
            set { pendingVNo = value; }
        }
        /// <summary>
        /// Formula1 to Formula5 each raise their own event. They are stored as text only; nothing
        /// in this class evaluates them.
        /// </summary>
        private string formula1 = string.Empty;
        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; FirePropertyChanged("Formula1"); }
        }
        private string formula2 = string.Empty;
        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; FirePropertyChanged("Formula2"); }
        }
        private string formula3 = string.Empty;
        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; FirePropertyChanged("Formula3"); }
        }
        private string formula4 = string.Empty;
        public string Formula4
        {
            get { return formula4; }
            set { formula4 = value; FirePropertyChanged("Formula4"); }
        }
        private string formula5 = string.Empty;
        public string Formula5
        {
            get { return formula5; }
            set { formula5 = value; FirePropertyChanged("Formula5"); }
        }
        /// <summary>
        /// MenuItemId is an int with default 0 and no range check. It changes without an event.
        /// </summary>
        private int menuItemId = 0;
        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; }
        }
        /// <summary>
        /// The transfer destination fields (ToBranch, ToBranchZone, ToLocation, ToStorageBin) and
        /// FromLocation are silent. They are not checked against their source-side counterparts.
        /// </summary>
        private string fromLocation = string.Empty;
        public string FromLocation
        {
            get { return fromLocation; }
            set { fromLocation = value; }
        }
        private string toBranch = string.Empty;
        public string ToBranch
        {
            get { return toBranch; }
            set { toBranch = value; }
        }
        private string toBranchZone = string.Empty;
        public string ToBranchZone
        {
            get { return toBranchZone; }
            set { toBranchZone = value; }
        }
        private string toLocation = string.Empty;
        public string ToLocation
        {
            get { return toLocation; }
            set { toLocation = value; }
        }
        private string toStorageBin = string.Empty;
        public string ToStorageBin
        {
            get { return toStorageBin; }
            set { toStorageBin = value; }
        }
        /// <summary>
        /// OutputPriceList and InputPriceList are separate from each other and from PriceList.
        /// </summary>
        private string outputPriceList = string.Empty;
        public string OutputPriceList
        {
            get { return outputPriceList; }
            set { outputPriceList = value; }
        }
        private string inputPriceList = string.Empty;
        public string InputPriceList
        {
            get { return inputPriceList; }
            set { inputPriceList = value; }
        }
        /// <summary>
        /// The input product fields mirror the product fields above but use their own storage.
        /// Filling one group leaves the other at its defaults.
        /// </summary>
        private string inputProduct = string.Empty;
        public string InputProduct
        {
            get { return inputProduct; }
            set { inputProduct = value; }
        }
        private string inputProductGroup = string.Empty;
        public string InputProductGroup
        {
            get { return inputProductGroup; }
            set { inputProductGroup = value; }
        }
        private string inputProductCode = string.Empty;
        public string InputProductCode
        {
            get { return inputProductCode; }
            set { inputProductCode = value; }
        }
        private string inputProductDescription = string.Empty;
        public string InputProductDescription
        {
            get { return inputProductDescription; }
            set { inputProductDescription = value; }
        }
        private string inputproductHSN = string.Empty;
        public string InputProductHSN
        {
            get { return inputproductHSN; }
            set { inputproductHSN = value; }
        }
        private string inputLineInfo = string.Empty;
        public string InputLineInfo
        {
            get { return inputLineInfo; }
            set { inputLineInfo = value; }
        }
        /// <summary>
        /// InputGross notifies, while InputRate is silent. InputGross is not computed from InputQty
        /// and InputRate.
        /// </summary>
        private decimal inputGross = 0m;
        public decimal InputGross
        {
            get { return inputGross; }
            set { inputGross = value; FirePropertyChanged("InputGross"); }
        }
        private decimal inputRate = 0m;
        public decimal InputRate
        {
            get { return inputRate; }
            set { inputRate = value; }
        }
        /// <summary>
        /// PhysicalQty, SystemQty and DifferenceQty each hold their own value. With PhysicalQty 8
        /// and SystemQty 10, DifferenceQty stays 0 until the caller assigns it, and the class does
        /// not fix whether that value should be -2 or 2.
        /// </summary>
        private decimal physicalQty = 0m;
        public decimal PhysicalQty
        {
            get { return physicalQty; }
            set { physicalQty = value; FirePropertyChanged("PhysicalQty"); }
        }
        private decimal systemQty = 0m;
        public decimal SystemQty
        {
            get { return systemQty; }
            set { systemQty = value; FirePropertyChanged("SystemQty"); }
        }
        private decimal differenceQty = 0m;
        public decimal DifferenceQty
        {
            get { return differenceQty; }
            set { differenceQty = value; FirePropertyChanged("DifferenceQty"); }
        }
        /// <summary>
        /// InputQty notifies on each set and is independent of OutputQty and Qty.
        /// </summary>
        private decimal inputQty = 0m;
        public decimal InputQty
        {
            get { return inputQty; }
            set { inputQty = value; FirePropertyChanged("InputQty"); }
        }
        /// <summary>
        /// The output product fields mirror the input group and are stored silently in their own
        /// fields.
        /// </summary>
        private string outputProduct = string.Empty;
        public string OutputProduct
        {
            get { return outputProduct; }
            set { outputProduct = value; }
        }
        private string outputProductGroup = string.Empty;
        public string OutputProductGroup
        {
            get { return outputProductGroup; }
            set { outputProductGroup = value; }
        }
        private string outputProductCode = string.Empty;
        public string OutputProductCode
        {
            get { return outputProductCode; }
            set { outputProductCode = value; }
        }
        private string outputProductDescription = string.Empty;
        public string OutputProductDescription
        {
            get { return outputProductDescription; }
            set { outputProductDescription = value; }
        }
        private string outputproductHSN = string.Empty;
        public string OutputProductHSN
        {
            get { return outputproductHSN; }
            set { outputproductHSN = value; }
        }
        private string outputLineInfo = string.Empty;
        public string OutputLineInfo
        {
            get { return outputLineInfo; }
            set { outputLineInfo = value; }
        }
        /// <summary>
        /// OutputGross and OutputQty raise events, while OutputRate is silent. No gross amount is
        /// derived from quantity and rate.
        /// </summary>
        private decimal outputGross = 0m;
        public decimal OutputGross
        {
            get { return outputGross; }
            set { outputGross = value; FirePropertyChanged("OutputGross"); }
        }
        private decimal outputRate = 0m;
        public decimal OutputRate
        {
            get { return outputRate; }
            set { outputRate = value; }
        }
        private decimal outputQty = 0m;
        public decimal OutputQty
        {
            get { return outputQty; }
            set { outputQty = value; FirePropertyChanged("OutputQty"); }
        }
        /// <summary>
        /// WastageBin and HeaderProduct both notify. They are unrelated to StorageBin and Product.
        /// </summary>
        private string wastageBin = string.Empty;
        public string WastageBin
        {
            get { return wastageBin; }
            set { wastageBin = value; FirePropertyChanged("WastageBin"); }
        }
        private string headerProduct = string.Empty;
        public string HeaderProduct
        {
            get { return headerProduct; }
            set { headerProduct = value; FirePropertyChanged("HeaderProduct"); }
        }
        /// <summary>
        /// Barcode, PLUCode and EANCode each raise their own event. BarcodeType at the end of the
        /// class changes silently and is not derived from any of them.
        /// </summary>
        private string barcode = string.Empty;
        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; FirePropertyChanged("Barcode"); }
        }
        private string pLUCode = string.Empty;
        public string PLUCode
        {
            get { return pLUCode; }
            set { pLUCode = value; FirePropertyChanged("PLUCode"); }
        }
        private string eANCode = string.Empty;
        public string EANCode
        {
            get { return eANCode; }
            set { eANCode = value; FirePropertyChanged("EANCode"); }
        }
        /// <summary>
        /// BalanceQty, ReducedQty and FinalQty have no arithmetic between them. BalanceQty 10 with
        /// ReducedQty 3 leaves FinalQty at 0 until it is assigned.
        /// </summary>
        private decimal balanceQty = 0m;
        public decimal BalanceQty
        {
            get { return balanceQty; }
            set { balanceQty = value; FirePropertyChanged("BalanceQty"); }
        }
        private decimal reducedQty = 0m;
        public decimal ReducedQty
        {
            get { return reducedQty; }
            set { reducedQty = value; FirePropertyChanged("ReducedQty"); }
        }
        private decimal finalQty = 0m;
        public decimal FinalQty
        {
            get { return finalQty; }
            set { finalQty = value; FirePropertyChanged("FinalQty"); }
        }
        /// <summary>
        /// RejectedQty and PackageQty both notify. Neither is subtracted from or added to another
        /// quantity here.
        /// </summary>
        private decimal rejectedQty = 0m;
        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set { rejectedQty = value; FirePropertyChanged("RejectedQty"); }
        }
        private decimal packageQty = 0m;
        public decimal PackageQty
        {
            get { return packageQty; }
            set { packageQty = value; FirePropertyChanged("PackageQty"); }
        }
        /// <summary>
        /// PRate and SalesRate both raise events. Neither is tied to Rate, MRP or MarginRate.
        /// </summary>
        private decimal pRate = 0m;
        public decimal PRate
        {
            get { return pRate; }
            set { pRate = value; FirePropertyChanged("PRate"); }
        }
        private decimal salesRate = 0m;
        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; FirePropertyChanged("SalesRate"); }
        }
        /// <summary>
        /// Amount and AmountInCC are stored separately. Setting Amount does not fill in AmountInCC,
        /// even with ExchangeRate set.
        /// </summary>
        private decimal amount = 0m;
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanged("Amount"); }
        }
        private decimal amountInCC = 0m;
        public decimal AmountInCC
        {
            get { return amountInCC; }
            set { amountInCC = value; FirePropertyChanged("AmountInCC"); }
        }
        /// <summary>
        /// Division is silent, while the classification fields after it (SubCategory through
        /// Variant) each notify under their own name.
        /// </summary>
        private string division = string.Empty;
        public string Division
        {
            get { return division; }
            set { division = value; }
        }
        private string subCategory = string.Empty;
        public string SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; FirePropertyChanged("SubCategory"); }
        }
        private string category = string.Empty;
        public string Category
        {
            get { return category; }
            set { category = value; FirePropertyChanged("Category"); }
        }
        private string brand = string.Empty;
        public string Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanged("Brand"); }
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
        private decimal ratioWithVAT = 0m;
        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set { ratioWithoutVAT = value; }
        }
        private decimal ratioWithoutVAT = 0m;
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set { ratioWithVAT = value; }
        }
        /// <summary>
        /// AgainstVDate and AgainstVNo are plain strings, with no parsing or lookup of the
        /// referenced entry.
        /// </summary>
        private string againstVDate = string.Empty;
        public string AgainstVDate
        {
            get { return againstVDate; }
            set { againstVDate = value; }
        }
        private string againstVNo = string.Empty;
        public string AgainstVNo
        {
            get { return againstVNo; }
            set { againstVNo = value; }
        }
        /// <summary>
        /// SerialNo is stored as given, with no uniqueness or format check.
        /// </summary>
        private string serialNo = string.Empty;
        public string SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; }
        }
        private string barcodeType = string.Empty;
        public string BarcodeType
        {
            get { return barcodeType; }
            set { barcodeType = value; }
        }
        #region INotifyPropertyChanged Implemented
        /// <summary>
        /// Stays null until a listener subscribes. While it is null, setters store their values
        /// without raising anything.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with this instance as sender and the given name, but skips when
        /// there are no subscribers or the name is null or empty. It fires on every set, even when
        /// the new value equals the old one, so listeners may get repeated events. Callers pass
        /// string literals, so a property renamed without updating its literal would announce the
        /// old name and bound views would not refresh.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged Implemented

    }
}
