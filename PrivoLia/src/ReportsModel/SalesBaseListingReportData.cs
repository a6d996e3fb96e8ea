/*
 * Holds one row of a sales listing report as a flat set of text, date, integer and decimal
 * properties, each backed by a private field whose default is an empty string, zero or the time
 * the object is built. Setters store the value as given, with no validation, rounding or
 * calculation between fields, so related amounts such as gross, discount, tax and net stay
 * independent and must be filled consistently by whatever populates the row. Some setters also
 * call FirePropertyChanged, so listeners attached through INotifyPropertyChanged hear of those
 * changes, while the other setters change their field silently. Two read-only properties turn the
 * date range into text on each read.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// holds sales base report data
    /// </summary>
    public class SalesBaseListingReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Date is kept as text and is separate from FromDate and ToDate. Nothing here parses it or
        /// keeps the three in step, and its setter raises no change notice.
        /// </summary>
        private string date = string.Empty;
        public string Date
        {
            get { return date; }
            // Assigning null is accepted and stored as it is, so after such a set the getter
            // returns null instead of the empty-string default. The same holds for every string
            // property in this class.
            set { date = value; }
        }
        private string month = string.Empty;
        public string Month
        {
            get { return month; }
            set { month = value; }
        }
        /// <summary>
        /// MonthNo is an int starting at 0 and is not tied to the text in Month, so setting one
        /// leaves the other unchanged. Only MonthNo raises a notice, which means a binding to Month
        /// is not refreshed when Month changes.
        /// </summary>
        private int monthNo = 0;
        public int MonthNo
        {
            get { return monthNo; }
            // Setters that notify do not compare the old and new values, so assigning the value
            // already held still raises the event. This applies to every notifying setter in the
            // class.
            set { monthNo = value; FirePropertyChanged("MonthNo"); }
        }
        /// <summary>
        /// Formats FromDate again on every read with the custom pattern yyyy-MM-dd, in which the
        /// hyphens are literal. The result is a four-digit year, a two-digit month and a two-digit
        /// day, so the third month prints as 03. The year comes from the current culture's
        /// calendar. The FromDate setter raises its notice under the name FromDate only, so a
        /// listener that shows this text has to react to that name to pick up a new value.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Starts at the local time when the object is built. fromDate and toDate each call
        /// DateTime.Now separately, so their first values can differ by a few ticks, and both
        /// include a time of day rather than midnight.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }
        /// <summary>
        /// Formats ToDate the same way as FromDateAsyyyyMMdd. Any time of day in ToDate is dropped
        /// from the text, so a range whose two ends fall on the same day prints the same date
        /// twice.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Nothing checks that ToDate is not earlier than FromDate; both setters accept any
        /// DateTime on its own.
        /// </summary>
        private DateTime toDate = DateTime.Now;
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }
        /// <summary>
        /// VS and VN are plain strings. Each setter stores the value and raises a notice under its
        /// own name, and the class gives these two properties no further meaning.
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
        /// VoucherNo is a field apart from VN. Neither setter touches the other, and VoucherNo
        /// raises no notice.
        /// </summary>
        private string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        private string userName = string.Empty;
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        /// <summary>
        /// Time is text and is unrelated to the time of day carried in FromDate or ToDate.
        /// </summary>
        private string time = string.Empty;
        public string Time
        {
            get { return time; }
            set { time = value; }
        }
        /// <summary>
        /// Branch and BranchZone are independent strings. Setting a branch does not fill or clear
        /// the zone.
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
        private string account = string.Empty;
        public string Account
        {
            get { return account; }
            set { account = value; }
        }
        /// <summary>
        /// The party properties from PartyGroup to PartyPan raise a notice under their own names,
        /// each on its own. No setter copies its value into another party field.
        /// </summary>
        private string partyGroup = string.Empty;
        public string PartyGroup
        {
            get { return partyGroup; }
            set { partyGroup = value; FirePropertyChanged("PartyGroup"); }
        }
        private string partyCode = string.Empty;
        public string PartyCode
        {
            get { return partyCode; }
            set { partyCode = value; FirePropertyChanged("PartyCode"); }
        }
        private string partyDescription = string.Empty;
        public string PartyDescription
        {
            get { return partyDescription; }
            set { partyDescription = value; FirePropertyChanged("PartyDescription"); }
        }
        private string partyAddress1 = string.Empty;
        public string PartyAddress1
        {
            get { return partyAddress1; }
            set { partyAddress1 = value; FirePropertyChanged("PartyAddress1"); }
        }
        private string partyAddress2 = string.Empty;
        public string PartyAddress2
        {
            get { return partyAddress2; }
            set { partyAddress2 = value; FirePropertyChanged("PartyAddress2"); }
        }
        private string partyAddress3 = string.Empty;
        public string PartyAddress3
        {
            get { return partyAddress3; }
            set { partyAddress3 = value; FirePropertyChanged("PartyAddress3"); }
        }
        private string partyMobile = string.Empty;
        public string PartyMobile
        {
            get { return partyMobile; }
            set { partyMobile = value; FirePropertyChanged("PartyMobile"); }
        }
        private string partyEmail = string.Empty;
        public string PartyEmail
        {
            get { return partyEmail; }
            set { partyEmail = value; FirePropertyChanged("PartyEmail"); }
        }
        private string partyTin = string.Empty;
        public string PartyTin
        {
            get { return partyTin; }
            set { partyTin = value; FirePropertyChanged("PartyTin"); }
        }
        /// <summary>
        /// PartyGST is the one setter in the party block that stores without notifying, so a view
        /// bound to it is not refreshed when it changes, even though its neighbours PartyTin and
        /// PartyPan are.
        /// </summary>
        private string partyGST = string.Empty;
        public string PartyGST
        {
            get { return partyGST; }
            set { partyGST = value; }
        }
        private string partyPan = string.Empty;
        public string PartyPan
        {
            get { return partyPan; }
            set { partyPan = value; FirePropertyChanged("PartyPan"); }
        }
        private string executive = string.Empty;
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }
        private string costCentre = string.Empty;
        public string CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; }
        }
        /// <summary>
        /// Customer and MobileNo notify and are stored apart from PartyDescription and PartyMobile.
        /// Filling one pair leaves the other at its own value.
        /// </summary>
        private string customer = string.Empty;
        public string Customer
        {
            get { return customer; }
            set { customer = value; FirePropertyChanged("Customer"); }
        }
        private string mobileNo = string.Empty;
        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FirePropertyChanged("MobileNo"); }
        }
        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        //product data
        private string product = string.Empty;
        /// <summary>
        /// Product, ProductCode and ProductDescription are three independent silent strings.
        /// Setting the code does not look up or change the description.
        /// </summary>
        public string Product
        {
            get { return product; }
            set { product = value; }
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
        private string productGroup = string.Empty;
        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; }
        }
        /// <summary>
        /// ProductHSN is stored as text exactly as given, with no check on its length or
        /// characters.
        /// </summary>
        private string productHSN = string.Empty;
        public string ProductHSN
        {
            get { return productHSN; }
            set { productHSN = value; }
        }

        /// <summary>
        /// StorageBin and ReserveBin are plain strings, as are the later RejectedBin, AcceptedBin,
        /// TransitBin and DamagedBin. None of these bin setters raises a notice.
        /// </summary>
        private string storageBin = string.Empty;
        public string StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; }
        }
        private string reserveBin = string.Empty;
        public string ReserveBin
        {
            get { return reserveBin; }
            set { reserveBin = value; }
        }
        /// <summary>
        /// ExpiryDate is text, not a DateTime, so any comparison on it is a string comparison
        /// unless the caller converts it first.
        /// </summary>
        private string expiryDate = string.Empty;
        public string ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; }
        }
        /// <summary>
        /// Qty notifies, but it is not linked to QtyInBase, FreeQty, AcceptedQty or RejectedQty.
        /// Each of these quantities holds only what was last assigned to it.
        /// </summary>
        private decimal qty = decimal.Zero;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }
        /// <summary>
        /// Rate is silent, and Gross is not worked out from it. Setting Qty to 2 and Rate to 50
        /// leaves Gross at whatever it held before, which is 0 for a new row.
        /// </summary>
        private decimal rate = decimal.Zero;
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        /// <summary>
        /// gross starts from the literal 0 while its neighbours use decimal.Zero. Both give the
        /// same decimal zero.
        /// </summary>
        private decimal gross = 0;
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }
        /// <summary>
        /// Each amount with an InCC twin stores the two values separately, and no exchange rate is
        /// applied here. With Gross 100 and ExchangeRate 2, GrossInCC keeps its own value and is
        /// not set to 200 or 50.
        /// </summary>
        private decimal grossInCC = decimal.Zero;
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FirePropertyChanged("GrossInCC"); }
        }
        /// <summary>
        /// Every property ending in Rate stores silently, apart from ExchangeRate, while most
        /// matching amounts notify. A rate change on its own therefore never reaches listeners.
        /// </summary>
        private decimal discRate = decimal.Zero;
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; }
        }
        private decimal disc = decimal.Zero;
        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }
        private decimal discInCC = decimal.Zero;
        public decimal DiscInCC
        {
            get { return discInCC; }
            set { discInCC = value; FirePropertyChanged("DiscInCC"); }
        }
        /// <summary>
        /// VAT is not derived from VATRate. A VATRate of 5 on a Gross of 200 leaves VAT at its own
        /// value rather than 10.
        /// </summary>
        private decimal vATRate = decimal.Zero;
        public decimal VATRate
        {
            get { return vATRate; }
            set { vATRate = value; }
        }
        private decimal vAT = decimal.Zero;
        public decimal VAT
        {
            get { return vAT; }
            set { vAT = value; FirePropertyChanged("VAT"); }
        }
        private decimal vATInCC = decimal.Zero;
        public decimal VATInCC
        {
            get { return vATInCC; }
            set { vATInCC = value; FirePropertyChanged("VATInCC"); }
        }
        /// <summary>
        /// Net is stored, not computed. Gross 100, Disc 10 and VAT 9 do not produce a Net of 99
        /// unless the caller assigns it.
        /// </summary>
        private decimal net = decimal.Zero;
        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }
        private decimal netInCC = decimal.Zero;
        public decimal NetInCC
        {
            get { return netInCC; }
            set { netInCC = value; FirePropertyChanged("NetInCC"); }
        }
        /// <summary>
        /// LineInfo and the narration strings that follow are free text stored silently and never
        /// read by any other member.
        /// </summary>
        private string lineInfo = string.Empty;
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }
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
            set { narration4 = value; }
        }
        private string narration5 = string.Empty;
        public string Narration5
        {
            get { return narration5; }
            set { narration5 = value; }
        }
        /// <summary>
        /// DueDate is text like ExpiryDate, so it needs converting before any date arithmetic.
        /// </summary>
        private string dueDate = string.Empty;
        public string DueDate
        {
            get { return dueDate; }
            set { dueDate = value; }
        }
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
        /// <summary>
        /// VoucherType accepts any string, because no list of allowed values is checked.
        /// </summary>
        private string voucherType = string.Empty;
        public string VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; }
        }
        /// <summary>
        /// RefBillDate and RefBillNo are a silent text pair. Setting one leaves the other
        /// unchanged.
        /// </summary>
        private string refBillDate = string.Empty;
        public string RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; }
        }
        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; }
        }
        /// <summary>
        /// ProductBrand, ProductCategory and ProductSubCategory are separate from Brand, Category
        /// and SubCategory further down and from the T-prefixed set. Each of the three groups is
        /// stored independently.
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
        private string productStyle = string.Empty;
        public string ProductStyle
        {
            get { return productStyle; }
            set { productStyle = value; FirePropertyChanged("ProductStyle"); }
        }
        /// <summary>
        /// ProductStyle, Type, SubType, Style and Variant notify under their own names. Style and
        /// ProductStyle are distinct fields.
        /// </summary>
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
        /// Unit, Size and Color are silent strings, so a view bound to them is not told when they
        /// change.
        /// </summary>
        private string unit = string.Empty;
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        private string size = string.Empty;
        public string Size
        {
            get { return size; }
            set { size = value; }
        }
        private string color = string.Empty;
        public string Color
        {
            get { return color; }
            set { color = value; }
        }
        /// <summary>
        /// ConsignmentNo notifies, unlike the nearby transport text fields such as LRNo and
        /// Waybill.
        /// </summary>
        private string consignmentNo = string.Empty;
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); }
        }
        /// <summary>
        /// The T-prefixed properties are silent strings and are not copied from Type, SubType,
        /// Style, Variant or the product brand and category fields.
        /// </summary>
        private string tBrand = string.Empty;
        public string TBrand
        {
            get { return tBrand; }
            set { tBrand = value; }
        }
        private string tCategory = string.Empty;
        public string TCategory
        {
            get { return tCategory; }
            set { tCategory = value; }
        }
        private string tSubCategory = string.Empty;
        public string TSubCategory
        {
            get { return tSubCategory; }
            set { tSubCategory = value; }
        }
        private string tType = string.Empty;
        public string TType
        {
            get { return tType; }
            set { tType = value; }
        }
        private string tSubType = string.Empty;
        public string TSubType
        {
            get { return tSubType; }
            set { tSubType = value; }
        }
        private string tStyle = string.Empty;
        public string TStyle
        {
            get { return tStyle; }
            set { tStyle = value; }
        }
        private string tVariant = string.Empty;
        public string TVariant
        {
            get { return tVariant; }
            set { tVariant = value; }
        }
        /// <summary>
        /// PartNo2 notifies. It is independent of ProductCode.
        /// </summary>
        private string partNo2 = string.Empty;
        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanged("PartNo2"); }
        }
        /// <summary>
        /// CF is a decimal stored as given, and setting it does not update QtyInBase. Qty 3 with CF
        /// 12 leaves QtyInBase at its own value rather than 36.
        /// </summary>
        private decimal cF = decimal.Zero;
        public decimal CF
        {
            get { return cF; }
            set { cF = value; }
        }
        /// <summary>
        /// QtyInBase notifies on assignment only, so it changes only when it is set directly.
        /// </summary>
        private decimal qtyInBase = decimal.Zero;
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value;FirePropertyChanged("QtyInBase"); }
        }
        /// <summary>
        /// MRP is silent and is not compared with Rate, so any relation between the two has to be
        /// enforced outside this class.
        /// </summary>
        private decimal mRP = decimal.Zero;
        public decimal MRP
        {
            get { return mRP; }
            set { mRP = value; }
        }
        /// <summary>
        /// CST and CSTInCC notify while CSTRate does not. The field behind CSTInCC is spelled
        /// cstInCC.
        /// </summary>
        private decimal cST = decimal.Zero;
        public decimal CST
        {
            get { return cST; }
            set { cST = value; FirePropertyChanged("CST"); }
        }
        private decimal cSTRate = decimal.Zero;
        public decimal CSTRate
        {
            get { return cSTRate; }
            set { cSTRate = value; }
        }
        private decimal cstInCC = decimal.Zero;
        public decimal CSTInCC
        {
            get { return cstInCC; }
            set { cstInCC = value; FirePropertyChanged("CSTInCC"); }
        }
        /// <summary>
        /// Transporter, Agent, Driver, Vehicle, Waybill and Broker are silent strings. Agent is
        /// stored apart from AgentName and AgentCode.
        /// </summary>
        private string transporter = string.Empty;
        public string Transporter
        {
            get { return transporter; }
            set { transporter = value; }
        }
        private string agent = string.Empty;
        public string Agent
        {
            get { return agent; }
            set { agent = value; }
        }
        private string driver = string.Empty;
        public string Driver
        {
            get { return driver; }
            set { driver = value; }
        }
        private string vehicle = string.Empty;
        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; }
        }
        private string waybill = string.Empty;
        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; }
        }
        private string broker = string.Empty;
        public string Broker
        {
            get { return broker; }
            set { broker = value; }
        }
        /// <summary>
        /// SHEdCess and EdCess each pair an amount that notifies with a silent rate, and neither
        /// amount is computed from its rate or from Gross.
        /// </summary>
        private decimal sHEdCess = decimal.Zero;
        public decimal SHEdCess
        {
            get { return sHEdCess; }
            set { sHEdCess = value; FirePropertyChanged("SHEdCess"); }
        }
        private decimal sHEdCessRate = decimal.Zero;
        public decimal SHEdCessRate
        {
            get { return sHEdCessRate; }
            set { sHEdCessRate = value; }
        }
        private decimal edCess = decimal.Zero;
        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess"); }
        }
        private decimal edCessRate = decimal.Zero;
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; }
        }
        /// <summary>
        /// ST follows the same pattern: the amount notifies, while STRate and the separately stored
        /// STInCC follow their own rules.
        /// </summary>
        private decimal sT = decimal.Zero;
        public decimal ST
        {
            get { return sT; }
            set { sT = value; FirePropertyChanged("ST"); }
        }
        private decimal sTRate = decimal.Zero;
        public decimal STRate
        {
            get { return sTRate; }
            set { sTRate = value; }
        }
        private decimal edCessInCC = decimal.Zero;
        public decimal EdCessInCC
        {
            get { return edCessInCC; }
            set { edCessInCC = value; FirePropertyChanged("EdCessInCC"); }
        }
        /// <summary>
        /// shEdCessInCC is the field behind SHEdCessInCC, and it starts at zero like the other InCC
        /// fields.
        /// </summary>
        private decimal shEdCessInCC = decimal.Zero;

        public decimal SHEdCessInCC
        {
            get { return shEdCessInCC; }
            set { shEdCessInCC = value; FirePropertyChanged("SHEdCessInCC"); }
        }
        private decimal stInCC = decimal.Zero;
        public decimal STInCC
        {
            get { return stInCC; }
            set { stInCC = value; FirePropertyChanged("STInCC"); }
        }
        /// <summary>
        /// Currency is text with no check against ExchangeRate. The two can disagree without any
        /// error.
        /// </summary>
        private string currency = string.Empty;
        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }
        /// <summary>
        /// ExchangeRate starts at zero, so a caller that divides an amount by it before it is set
        /// gets a DivideByZeroException from decimal division.
        /// </summary>
        private decimal exchangeRate = decimal.Zero;
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }
        private string exchangeRateType = string.Empty;
        public string ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; }
        }
        /// <summary>
        /// TransactionStatus accepts any string and notifies on every assignment.
        /// </summary>
        private string transactionStatus = string.Empty;
        public string TransactionStatus
        {
            get { return transactionStatus; }
            set { transactionStatus = value; FirePropertyChanged("TransactionStatus"); }
        }
        /// <summary>
        /// Inclusive is an int starting at 0 with no range check. The class attaches no meaning to
        /// its values and does not switch between Gross and InclGross because of it.
        /// </summary>
        private int inclusive = 0;
        public int Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; FirePropertyChanged("Inclusive"); }
        }
        /// <summary>
        /// InclDisc and InclRate are silent while InclGross notifies. None of the three is derived
        /// from the non-inclusive amounts.
        /// </summary>
        private decimal inclDisc = decimal.Zero;
        public decimal InclDisc
        {
            get { return inclDisc; }
            set { inclDisc = value; }
        }
        private decimal inclGross = decimal.Zero;
        public decimal InclGross
        {
            get { return inclGross; }
            set { inclGross = value; FirePropertyChanged("InclGross"); }
        }
        private decimal inclRate = decimal.Zero;
        public decimal InclRate
        {
            get { return inclRate; }
            set { inclRate = value; }
        }
        /// <summary>
        /// Formula1 to Formula5 are stored as text and notify. Nothing in this class evaluates
        /// them.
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
        /// Division and ContraAccount are silent strings, kept apart from Branch and Account.
        /// </summary>
        private string division = string.Empty;
        public string Division
        {
            get { return division; }
            set { division = value; }
        }
        private string contraAccount = string.Empty;
        public string ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; }
        }
        /// <summary>
        /// RejectedQty and AcceptedQty notify, but their sum is not checked against Qty. Qty 10
        /// with 7 accepted and 5 rejected is stored without complaint.
        /// </summary>
        private decimal rejectedQty = decimal.Zero;
        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set { rejectedQty = value; FirePropertyChanged("RejectedQty"); }
        }
        private decimal acceptedQty = decimal.Zero;
        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set { acceptedQty = value; FirePropertyChanged("AcceptedQty"); }
        }
        private string rejectedBin = string.Empty;
        public string RejectedBin
        {
            get { return rejectedBin; }
            set { rejectedBin = value; }
        }
        private string acceptedBin = string.Empty;
        public string AcceptedBin
        {
            get { return acceptedBin; }
            set { acceptedBin = value; }
        }
        /// <summary>
        /// LRNo and LRDate are plain text, so LRDate needs converting before it can be used as a
        /// date.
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
        /// Party is a silent string separate from PartyDescription and Customer, and setting it
        /// fills neither of them.
        /// </summary>
        private string party = string.Empty;
        public string Party
        {
            get { return party; }
            set { party = value; }
        }
        /// <summary>
        /// Sequence is text, so ordering rows by it compares strings, which puts "10" before "9".
        /// </summary>
        private string sequence = string.Empty;
        public string Sequence
        {
            get { return sequence; }
            set { sequence = value; }
        }
        private string reason = string.Empty;
        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }
        private string transitBin = string.Empty;
        public string TransitBin
        {
            get { return transitBin; }
            set { transitBin = value; }
        }
        private string damagedBin = string.Empty;
        public string DamagedBin
        {
            get { return damagedBin; }
            set { damagedBin = value; }
        }
        /// <summary>
        /// MenuItemId is an int starting at 0 and stored silently.
        /// </summary>
        private int menuItemId = 0;
        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; }
        }
        /// <summary>
        /// FreeQty notifies. FreeCF is stored as text, unlike the decimal CF, so any numeric use of
        /// it needs parsing first.
        /// </summary>
        private decimal freeQty = decimal.Zero;
        public decimal FreeQty
        {
            get { return freeQty; }
            set { freeQty = value; FirePropertyChanged("FreeQty"); }
        }
        private string freeCF = string.Empty;
        public string FreeCF
        {
            get { return freeCF; }
            set { freeCF = value; }
        }
        private string freeUnit = string.Empty;
        public string FreeUnit
        {
            get { return freeUnit; }
            set { freeUnit = value; }
        }
        /// <summary>
        /// CustomsDutyRate and CustomsDuty are both silent and have no InCC twin, and neither one
        /// feeds Net or FinalNet.
        /// </summary>
        private decimal customsDutyRate = decimal.Zero;
        public decimal CustomsDutyRate
        {
            get { return customsDutyRate; }
            set { customsDutyRate = value; }
        }
        private decimal customsDuty = decimal.Zero;
        public decimal CustomsDuty
        {
            get { return customsDuty; }
            set { customsDuty = value; }
        }
        /// <summary>
        /// SHEdCessAccount holds text only and is not linked to the SHEdCess amount.
        /// </summary>
        private string sHEdCessAccount = string.Empty;
        public string SHEdCessAccount
        {
            get { return sHEdCessAccount; }
            set { sHEdCessAccount = value; }
        }
        /// <summary>
        /// SubCategory, Category and Brand are silent strings, independent of the product-prefixed
        /// and T-prefixed sets above.
        /// </summary>
        private string subCategory = string.Empty;
        public string SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; }
        }
        private string category = string.Empty;
        public string Category
        {
            get { return category; }
            set { category = value; }
        }
        private string brand = string.Empty;
        public string Brand
        {
            get { return brand; }
            set { brand = value; }
        }
        /// <summary>
        /// BEDRate is a silent decimal stored as given.
        /// </summary>
        private decimal bEDRate = decimal.Zero;
        public decimal BEDRate
        {
            get { return bEDRate; }
            set { bEDRate = value; }
        }
        /// <summary>
        /// BillDiscAfterNet and its InCC twin notify, but neither changes FinalNet. Net 500 with
        /// BillDiscAfterNet 20 leaves FinalNet at its own value rather than 480.
        /// </summary>
        private decimal billDiscAfterNet = decimal.Zero;
        public decimal BillDiscAfterNet
        {
            get { return billDiscAfterNet; }
            set { billDiscAfterNet = value; FirePropertyChanged("BillDiscAfterNet"); }
        }
        private decimal billDiscAfterNetInCC = decimal.Zero;
        public decimal BillDiscAfterNetInCC
        {
            get { return billDiscAfterNetInCC; }
            set { billDiscAfterNetInCC = value; FirePropertyChanged("BillDiscAfterNetInCC"); }
        }
        /// <summary>
        /// FinalNet and FinalNetInCC notify on assignment only, so they reflect whatever was last
        /// set.
        /// </summary>
        private decimal finalNet = decimal.Zero;
        public decimal FinalNet
        {
            get { return finalNet; }
            set { finalNet = value; FirePropertyChanged("FinalNet"); }
        }
        private decimal finalNetInCC = decimal.Zero;
        public decimal FinalNetInCC
        {
            get { return finalNetInCC; }
            set { finalNetInCC = value; FirePropertyChanged("FinalNetInCC"); }
        }
        /// <summary>
        /// DeliveryDate is text that notifies, unlike DueDate and ExpiryDate, which do not.
        /// </summary>
        private string deliveryDate = string.Empty;
        public string DeliveryDate
        {
            get { return deliveryDate; }
            set { deliveryDate = value; FirePropertyChanged("DeliveryDate"); }
        }
        /// <summary>
        /// AgainstVno, AgainstDate, AgainstMenu and AgainstUsername are four silent strings.
        /// Setting one leaves the others unchanged.
        /// </summary>
        private string againstVno = string.Empty;
        public string AgainstVno
        {
            get { return againstVno; }
            set { againstVno = value; }
        }
        private string againstDate = string.Empty;
        public string AgainstDate
        {
            get { return againstDate; }
            set { againstDate = value; }
        }
        private string againstMenu = string.Empty;
        public string AgainstMenu
        {
            get { return againstMenu; }
            set { againstMenu = value; }
        }
        private string againstUsername = string.Empty;
        public string AgainstUsername
        {
            get { return againstUsername; }
            set { againstUsername = value; }
        }
        /// <summary>
        /// Every agent property from AgentAddress1 to AgentDescription notifies under its own name,
        /// in contrast to the silent Agent property declared earlier.
        /// </summary>
        private string agentAddress1 = string.Empty;
        public string AgentAddress1
        {
            get { return agentAddress1; }
            set { agentAddress1 = value; FirePropertyChanged("AgentAddress1"); }
        }
        private string agentAddress2 = string.Empty;
        public string AgentAddress2
        {
            get { return agentAddress2; }
            set { agentAddress2 = value; FirePropertyChanged("AgentAddress2"); }
        }
        private string agentAddress3 = string.Empty;
        public string AgentAddress3
        {
            get { return agentAddress3; }
            set { agentAddress3 = value; FirePropertyChanged("AgentAddress3"); }
        }
        private string agentCity = string.Empty;
        public string AgentCity
        {
            get { return agentCity; }
            set { agentCity = value; FirePropertyChanged("AgentCity"); }
        }
        private string agentState = string.Empty;
        public string AgentState
        {
            get { return agentState; }
            set { agentState = value; FirePropertyChanged("AgentState"); }
        }
        private string agentCountry = string.Empty;
        public string AgentCountry
        {
            get { return agentCountry; }
            set { agentCountry = value; FirePropertyChanged("AgentCountry"); }
        }
        /// <summary>
        /// AgentPIN is text, so leading zeros are kept exactly as given.
        /// </summary>
        private string agentPIN = string.Empty;
        public string AgentPIN
        {
            get { return agentPIN; }
            set { agentPIN = value; FirePropertyChanged("AgentPIN"); }
        }
        private string agentMobileNo = string.Empty;
        public string AgentMobileNo
        {
            get { return agentMobileNo; }
            set { agentMobileNo = value; FirePropertyChanged("AgentMobileNo"); }
        }
        private string agentAltMobileNo = string.Empty;
        public string AgentAltMobileNo
        {
            get { return agentAltMobileNo; }
            set { agentAltMobileNo = value; FirePropertyChanged("AgentAltMobileNo"); }
        }
        private string agentOfficeNo = string.Empty;
        public string AgentOfficeNo
        {
            get { return agentOfficeNo; }
            set { agentOfficeNo = value; FirePropertyChanged("AgentOfficeNo"); }
        }
        private string agentResidenceNo = string.Empty;
        public string AgentResidenceNo
        {
            get { return agentResidenceNo; }
            set { agentResidenceNo = value; FirePropertyChanged("AgentResidenceNo"); }
        }
        private string agentContactPerson = string.Empty;
        public string AgentContactPerson
        {
            get { return agentContactPerson; }
            set { agentContactPerson = value; FirePropertyChanged("AgentContactPerson"); }
        }
        private string agentEmail = string.Empty;
        public string AgentEmail
        {
            get { return agentEmail; }
            set { agentEmail = value; FirePropertyChanged("AgentEmail"); }
        }
        private string agentAltEmail = string.Empty;
        public string AgentAltEmail
        {
            get { return agentAltEmail; }
            set { agentAltEmail = value; FirePropertyChanged("AgentAltEmail"); }
        }
        /// <summary>
        /// AgentPAN, AgentTIN, AgentGST and AgentCST are stored as given, with no format check, and
        /// each notifies separately.
        /// </summary>
        private string agentPAN = string.Empty;
        public string AgentPAN
        {
            get { return agentPAN; }
            set { agentPAN = value; FirePropertyChanged("AgentPAN"); }
        }
        private string agentTIN = string.Empty;
        public string AgentTIN
        {
            get { return agentTIN; }
            set { agentTIN = value; FirePropertyChanged("AgentTIN"); }
        }
        private string agentGST = string.Empty;
        public string AgentGST
        {
            get { return agentGST; }
            set { agentGST = value; FirePropertyChanged("AgentGST"); }
        }
        private string agentCST = string.Empty;
        public string AgentCST
        {
            get { return agentCST; }
            set { agentCST = value; FirePropertyChanged("AgentCST"); }
        }
        private string agentLicenceNo = string.Empty;
        public string AgentLicenceNo
        {
            get { return agentLicenceNo; }
            set { agentLicenceNo = value; FirePropertyChanged("AgentLicenceNo"); }
        }
        private string agentCENo = string.Empty;
        public string AgentCENo
        {
            get { return agentCENo; }
            set { agentCENo = value; FirePropertyChanged("AgentCENo"); }
        }
        private string agentCEDivision = string.Empty;
        public string AgentCEDivision
        {
            get { return agentCEDivision; }
            set { agentCEDivision = value; FirePropertyChanged("AgentCEDivision"); }
        }
        /// <summary>
        /// AgentName, AgentGroup, AgentCode and AgentDescription are independent. Changing the code
        /// does not refresh the name or the description.
        /// </summary>
        private string agentName = string.Empty;
        public string AgentName
        {
            get { return agentName; }
            set { agentName = value; FirePropertyChanged("AgentName"); }
        }
        private string agentGroup = string.Empty;
        public string AgentGroup
        {
            get { return agentGroup; }
            set { agentGroup = value; FirePropertyChanged("AgentGroup"); }
        }
        private string agentCode = string.Empty;
        public string AgentCode
        {
            get { return agentCode; }
            set { agentCode = value; FirePropertyChanged("AgentCode"); }
        }
        private string agentDescription = string.Empty;
        public string AgentDescription
        {
            get { return agentDescription; }
            set { agentDescription = value; FirePropertyChanged("AgentDescription"); }
        }
        /// <summary>
        /// Property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Fires property changed event
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers the call returns at once, so rows built and filled before any
            // binding attaches raise nothing.
            if (PropertyChanged != null)
            {
                // A null or empty name is skipped, so this method never sends the empty name that
                // listeners treat as a change to every property. Each caller in the class passes a
                // literal property name.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The row itself is the sender, and each call builds new event args. Handlers
                    // run one after another in subscription order, on the thread doing the set,
                    // before the setter returns.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
