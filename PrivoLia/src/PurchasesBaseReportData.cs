/*
 * Holds one line of a purchases report: party, product, voucher, quantity, rate, tax, charge and
 * InCC amounts. Almost every property is a plain get/set over a backing field, with no validation
 * and no notification. Only CurrencyNew raises PropertyChanged. Dates appear both as DateTime
 * range values with derived yyyy-MM-dd strings and as free-text strings such as Date, DueDate and
 * LRDate, which nothing here parses. Amounts and their InCC counterparts are stored side by side
 * and never derived from one another, so whoever fills a row sets each value it needs.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class PurchasesBaseReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// The fields from here down to cST back properties declared further down the class. Each
        /// string starts empty and each decimal starts at zero, so an unfilled column reads as ""
        /// or 0 rather than null.
        /// </summary>
        string agent = string.Empty;
        string transporter = string.Empty;
        /// <summary>
        /// Each rate and amount pair, such as STRate and ST, is stored independently. No property
        /// multiplies a rate into an amount, so a rate of 12 with an amount of 0 stays that way
        /// until a caller sets the amount.
        /// </summary>
        decimal sTRate = 0;
        decimal sT = 0;
        decimal edCessRate = 0;
        decimal edCess = 0;
        decimal sHEdCessRate = 0;
        decimal sHEdCess = 0;
        /// <summary>
        /// Party and the Party* detail fields are separate values. Setting Party does not fill
        /// PartyCode, PartyDescription or any other party field, and the reverse holds too.
        /// </summary>
        string party = string.Empty;
        /// <summary>
        /// These fields carry an explicit private modifier. The unmarked fields around them are
        /// private by default, so access is the same for all.
        /// </summary>
        private string partyCode = string.Empty;
        private string partyDescription = string.Empty;
        private string partyGroup = string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyMobile = string.Empty;
        private string partyEmail = string.Empty;
        private string partyPAN = string.Empty;
        private string partyTIN = string.Empty;
        /// <summary>
        /// The accepted and rejected bins and quantities are four independent values. Nothing
        /// checks that AcceptedQty plus RejectedQty matches Qty or any other total.
        /// </summary>
        string acceptedBin = string.Empty;
        string rejectedBin = string.Empty;
        decimal acceptedQty = 0;
        decimal rejectedQty = 0;
        /// <summary>
        /// FreeCF is a string while CF is a decimal, so the two cannot be compared or swapped
        /// without parsing.
        /// </summary>
        string freeUnit = string.Empty;
        string freeCF = string.Empty;
        /// <summary>
        /// FreeQty is kept apart from Qty and QtyInBase. Nothing adds it into either.
        /// </summary>
        decimal freeQty = 0;
        /// <summary>
        /// AddlDiscRate and AddlDisc work like the other rate and amount pairs: both are stored as
        /// given and neither is computed from the other.
        /// </summary>
        decimal addlDiscRate = 0;
        decimal addlDisc = 0;
        string reason = string.Empty;
        string fromBranch = string.Empty;
        string fromBranchZone = string.Empty;
        /// <summary>
        /// PendingVNo is free text, not linked to VoucherNo or to PendingQty.
        /// </summary>
        string pendingVNo = string.Empty;
        string serialNo = string.Empty;
        /// <summary>
        /// The product classification strings are independent text fields. None is looked up or
        /// checked against ProductCode here.
        /// </summary>
        string productBrand = string.Empty;
        string productCategory = string.Empty;
        string productSubCategory = string.Empty;
        string productType = string.Empty;
        string productSubType = string.Empty;
        string productStyle = string.Empty;
        string productVariant = string.Empty;
        /// <summary>
        /// Each InCC amount sits beside a plain counterpart, such as Disc and DiscInCC, and is set
        /// separately. No exchange rate is applied in this class, so an ExchangeRate of 2 with a
        /// Disc of 50 still leaves DiscInCC at 0 until assigned.
        /// </summary>
        decimal discInCC = 0;
        decimal cstInCC = 0;
        decimal edCessInCC = 0;
        decimal shEdCessInCC = 0;
        decimal stInCC = 0;
        /// <summary>
        /// The three Incl amounts are stored values. None is derived from Rate, Gross or Disc.
        /// </summary>
        decimal inclRate = 0;
        decimal inclGross = 0;
        decimal inclDisc = 0;
        /// <summary>
        /// Inclusive is an int, not a bool, so any integer is accepted and returned unchanged.
        /// </summary>
        int inclusive = 0;
        string accountGroup = string.Empty;
        decimal bEDRate = 0;
        decimal bED = 0;
        string preExecutive = string.Empty;
        decimal transQty = 0;
        /// <summary>
        /// Both are kept as text. AgainestVoucherDate is not parsed or compared with FromDate or
        /// ToDate.
        /// </summary>
        string againestVoucherNo = string.Empty;
        string againestVoucherDate = string.Empty;
        /// <summary>
        /// The fields ratioWithVat/ratioWithOutVat and ratioWithVAT/ratioWithOutVAT are two
        /// separate pairs behind two property pairs whose names differ only in letter case. Writing
        /// RatioWithVAT leaves RatioWithVat unchanged, so every reader and writer of a value must
        /// use the same spelling.
        /// </summary>
        decimal ratioWithVat = 0;
        decimal ratioWithOutVat = 0;
        /// <summary>
        /// CurrencyNew starts as a new instance, so its members can be read on a fresh row without
        /// a null check.
        /// </summary>
        CommonMstData currencyNew = new CommonMstData();
        /// <summary>
        /// NewExchangeRate and ExchangeRate are separate stored values. Nothing here chooses
        /// between them or applies either one.
        /// </summary>
        decimal newExchangeRate = 0;
        decimal ratioWithVAT = 0;
        decimal ratioWithOutVAT = 0;
        /// <summary>
        /// AssVal and AssValInCC follow the same rule as the other InCC pairs: both are stored
        /// independently.
        /// </summary>
        decimal assVal = 0;
        decimal assValInCC = 0;
        decimal billValueInCC = 0;
        decimal bedInCC = 0;
        decimal roundoffInCC = 0;
        decimal chargesInCC = 0;
        decimal deductionsInCC = 0;
        /// <summary>
        /// Account and ContraAccount are plain strings with no link to AccountGroup or CurrencyNew.
        /// </summary>
        string account = string.Empty;
        decimal discRate = 0;
        decimal disc = 0;
        decimal charges = 0;
        decimal deductions = 0;
        decimal roundoff = 0;
        decimal billValue = 0;
        decimal cSTRate = 0;
        decimal cST = 0;
        /// <summary>
        /// Date is free text with no formatted view, unlike FromDate and ToDate.
        /// </summary>
        string date = string.Empty;
        public string Date
        {
            get { return date; }
            set { date = value; }
        }
        /// <summary>
        /// fromDate and toDate take the clock reading when the row is built, time of day included.
        /// The formatted views keep only the year, month and day.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        /// <summary>
        /// Rebuilt on every read from FromDate. A FromDate in month 3 on day 5 yields 03 and 05 in
        /// those positions. Neither date setter raises any notification.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// SalesRate, like MarginRate and SDiscRate below, is a stored decimal with no link to Rate
        /// or MRP.
        /// </summary>
        decimal salesRate = 0;
        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; }
        }
        /// <summary>
        /// Declared after FromDateAsyyyyMMdd but initialised in declaration order, so both date
        /// fields hold construction-time values before any property runs.
        /// </summary>
        DateTime toDate = DateTime.Now;
        /// <summary>
        /// Same fixed pattern as FromDateAsyyyyMMdd, applied to ToDate on every read.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; }
        }
        public DateTime FromDate
        {

            get { return fromDate; }
            set { fromDate = value; }
        }
        /// <summary>
        /// RNo is an auto-property that starts at 0. Nothing in this class assigns it.
        /// </summary>
        public int RNo { get; set; }
        /// <summary>
        /// From here on, most fields sit directly above the property they back. The earlier block
        /// at the top holds the rest.
        /// </summary>
        decimal vatInCC = 0;
        public decimal VATInCC
        {
            get { return vatInCC; }
            set { vatInCC = value; }
        }
        decimal marginRate = 0;
        public decimal MarginRate
        {
            get { return marginRate; }
            set { marginRate = value; }
        }
        decimal sDiscRate = 0;
        public decimal SDiscRate
        {
            get { return sDiscRate; }
            set { sDiscRate = value; }
        }
        /// <summary>
        /// TransactionStatus is free text. No set of allowed values is enforced here.
        /// </summary>
        string transactionStatus = string.Empty;
        public string TransactionStatus
        {
            get { return transactionStatus; }
            set { transactionStatus = value; }
        }
        /// <summary>
        /// ProductCode, ProductDescription and Product are three independent strings. Setting one
        /// does not update the others.
        /// </summary>
        string productCode = string.Empty;
        public string ProductCode
        {
            get { return productCode; }
            set { productCode = value; }
        }
        string productDescription = string.Empty;
        public string ProductDescription
        {
            get { return productDescription; }
            set { productDescription = value; }
        }
        string costCentre = string.Empty;
        public string CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; }
        }
        /// <summary>
        /// NetInCC and Net are kept separately, like the other InCC amounts.
        /// </summary>
        decimal netInCC = 0;
        public decimal NetInCC
        {
            get { return netInCC; }
            set { netInCC = value; }
        }
        /// <summary>
        /// MenuItemId defaults to 0 and is stored as given.
        /// </summary>
        int menuItemId = 0;
        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; }
        }
        /// <summary>
        /// VN and VS are plain strings, each starting empty.
        /// </summary>
        string vN = string.Empty;
        public string VN
        {
            get { return vN; }
            set { vN = value; }
        }
        string vS = string.Empty;
        public string VS
        {
            get { return vS; }
            set { vS = value; }
        }
        string productGroup = string.Empty;
        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; }
        }
        /// <summary>
        /// ExpiryDate is kept as text and not parsed.
        /// </summary>
        string expiryDate = string.Empty;
        public string ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; }
        }
        string contraAccount = string.Empty;
        public string ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; }
        }

        /// <summary>
        /// Branch and BranchZone are independent strings, as are FromBranch and FromBranchZone.
        /// </summary>
        string branch = string.Empty;
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }
        string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        string executive = string.Empty;
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }
        string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        string location = string.Empty;
        public string Location
        {
            get { return location; }
            set { location = value; }
        }
        string storageBin = string.Empty;
        public string StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; }
        }
        string product = string.Empty;
        public string Product
        {
            get { return product; }
            set { product = value; }
        }
        /// <summary>
        /// Gross, Rate and Qty are all stored values. Gross is not computed from Rate times Qty, so
        /// Rate 5 and Qty 4 still leave Gross at 0 until it is set.
        /// </summary>
        decimal gross = 0;
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; }
        }
        decimal rate = 0;
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        decimal qty = 0;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; }
        }
        /// <summary>
        /// VAT and VATRate follow the same stored-pair rule. VATInCC is a third, separate value.
        /// </summary>
        decimal vAT = 0;
        public decimal VAT
        {
            get { return vAT; }
            set { vAT = value; }
        }
        decimal vATRate = 0;
        public decimal VATRate
        {
            get { return vATRate; }
            set { vATRate = value; }
        }
        /// <summary>
        /// Net is stored, not derived from Gross, Disc or the tax amounts.
        /// </summary>
        decimal net = 0;
        public decimal Net
        {
            get { return net; }
            set { net = value; }
        }
        /// <summary>
        /// Formula1 to Formula5 are five independent string slots, all starting empty. Their text
        /// is stored as given and not evaluated here.
        /// </summary>
        string formula1 = string.Empty;
        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; }
        }
        string formula2 = string.Empty;
        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; }
        }
        string formula3 = string.Empty;
        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; }
        }
        string formula4 = string.Empty;
        public string Formula4
        {
            get { return formula4; }
            set { formula4 = value; }
        }
        string formula5 = string.Empty;
        public string Formula5
        {
            get { return formula5; }
            set { formula5 = value; }
        }
        string partNo2 = string.Empty;
        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; }
        }
        /// <summary>
        /// ConsignmentNo, Waybill, LRNo and LRDate are separate text fields with no cross-checks.
        /// </summary>
        string consignmentNo = string.Empty;
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; }
        }
        string branchZone = string.Empty;
        public string BranchZone
        {
            get { return branchZone; }
            set { branchZone = value; }
        }
        /// <summary>
        /// LineInfo is an unparsed string.
        /// </summary>
        string lineInfo = string.Empty;
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }
        /// <summary>
        /// DueDate is text, so no ordering against FromDate or ToDate is possible without parsing
        /// it.
        /// </summary>
        string dueDate = string.Empty;
        public string DueDate
        {
            get { return dueDate; }
            set { dueDate = value; }
        }
        /// <summary>
        /// PendingQty and RaisedQty are independent. Neither is computed from Qty or TransQty.
        /// </summary>
        decimal pendingQty = 0;
        public decimal PendingQty
        {
            get { return pendingQty; }
            set { pendingQty = value; }
        }
        decimal raisedQty = 0;
        public decimal RaisedQty
        {
            get { return raisedQty; }
            set { raisedQty = value; }
        }
        string narration1 = string.Empty;
        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; }
        }
        /// <summary>
        /// GrossInCC is stored separately from Gross. No conversion happens on assignment.
        /// </summary>
        decimal grossInCC = 0;
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; }
        }
        string lRNo = string.Empty;
        public string LRNo
        {
            get { return lRNo; }
            set { lRNo = value; }
        }
        string lRDate = string.Empty;
        public string LRDate
        {
            get { return lRDate; }
            set { lRDate = value; }
        }
        /// <summary>
        /// TaxClass and PriceList are plain strings, not looked up or validated.
        /// </summary>
        string taxClass = string.Empty;
        public string TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; }
        }
        string priceList = string.Empty;
        public string PriceList
        {
            get { return priceList; }
            set { priceList = value; }
        }
        /// <summary>
        /// VoucherType is free text, set independently of VoucherNo.
        /// </summary>
        string voucherType = string.Empty;
        public string VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; }
        }
        /// <summary>
        /// RefBillNo and RefBillDate are stored as text.
        /// </summary>
        string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; }
        }
        string refBillDate = string.Empty;
        public string RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; }
        }
        /// <summary>
        /// ExchangeRateType is a string and ExchangeRate a decimal. The type text does not affect
        /// the rate stored.
        /// </summary>
        string exchangeRateType = string.Empty;
        public string ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; }
        }
        /// <summary>
        /// ExchangeRate starts at 0. Any division by it happens outside this class.
        /// </summary>
        decimal exchangeRate = 0;
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; }
        }
        string color = string.Empty;
        public string Color
        {
            get { return color; }
            set { color = value; }
        }
        string size = string.Empty;
        public string Size
        {
            get { return size; }
            set { size = value; }
        }
        string unit = string.Empty;
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        /// <summary>
        /// CF defaults to zero, and QtyInBase is not computed from Qty and CF here. For example,
        /// Qty 10 with CF 12 leaves QtyInBase at 0 until set.
        /// </summary>
        decimal cF = 0;
        public decimal CF
        {
            get { return cF; }
            set { cF = value; }
        }
        string vehicle = string.Empty;
        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; }
        }
        string driver = string.Empty;
        public string Driver
        {
            get { return driver; }
            set { driver = value; }
        }
        /// <summary>
        /// Currency is a plain string, separate from CurrencyNew. Setting one does not change the
        /// other.
        /// </summary>
        string currency = string.Empty;
        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }
        decimal qtyInBase = 0;
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; }
        }
        string broker = string.Empty;
        public string Broker
        {
            get { return broker; }
            set { broker = value; }
        }
        string waybill = string.Empty;
        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; }
        }
        /// <summary>
        /// BaseUnit and Unit are independent strings.
        /// </summary>
        string baseUnit = string.Empty;
        public string BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; }
        }
        /// <summary>
        /// MRP is a stored decimal with no relation enforced to Rate or SalesRate.
        /// </summary>
        decimal mRP = 0;
        public decimal MRP
        {
            get { return mRP; }
            set { mRP = value; }
        }
        /// <summary>
        /// The properties from here on expose fields declared in the block at the top of the class.
        /// </summary>
        public decimal AssValInCC
        {
            get { return assValInCC; }
            set { assValInCC = value; }
        }
        public decimal BillValueInCC
        {
            get { return billValueInCC; }
            set { billValueInCC = value; }
        }
        public decimal BEDInCC
        {
            get { return bedInCC; }
            set { bedInCC = value; }
        }
        public decimal RoundoffInCC
        {
            get { return roundoffInCC; }
            set { roundoffInCC = value; }
        }
        public decimal ChargesInCC
        {
            get { return chargesInCC; }
            set { chargesInCC = value; }
        }
        public decimal DeductionsInCC
        {
            get { return deductionsInCC; }
            set { deductionsInCC = value; }
        }
        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; }
        }
        /// <summary>
        /// Reads and writes newExchangeRate only. ExchangeRate is untouched.
        /// </summary>
        public decimal NewExchangeRate
        {
            get { return newExchangeRate; }
            set { newExchangeRate = value; }
        }
        /// <summary>
        /// Backed by ratioWithVAT, not ratioWithVat.
        /// </summary>
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set { ratioWithVAT = value; }
        }
        public decimal RatioWithOutVAT
        {
            get { return ratioWithOutVAT; }
            set { ratioWithOutVAT = value; }
        }
        /// <summary>
        /// The only property in this class whose setter raises PropertyChanged. With a listener
        /// attached, assigning null is followed by a replacement with a new CommonMstData.
        /// </summary>
        public CommonMstData CurrencyNew
        {
            get
            {
                return currencyNew;
            }
            set
            {
                currencyNew = value;
                FireProperyChanged("CurrencyNew");
            }
        }
        /// <summary>
        /// Backed by ratioWithVat, which is separate from RatioWithVAT's field.
        /// </summary>
        public decimal RatioWithVat
        {
            get { return ratioWithVat; }
            set { ratioWithVat = value; }
        }
        public decimal RatioWithOutVat
        {
            get { return ratioWithOutVat; }
            set { ratioWithOutVat = value; }
        }
        public string AgainestVoucherNo
        {
            get { return againestVoucherNo; }
            set { againestVoucherNo = value; }
        }
        public string AgainestVoucherDate
        {
            get { return againestVoucherDate; }
            set { againestVoucherDate = value; }
        }
        public decimal TransQty
        {
            get { return transQty; }
            set { transQty = value; }
        }
        public string PreExecutive
        {
            get { return preExecutive; }
            set { preExecutive = value; }
        }
        public decimal BEDRate
        {
            get { return bEDRate; }
            set { bEDRate = value; }
        }
        public decimal BED
        {
            get { return bED; }
            set { bED = value; }
        }
        public string AccountGroup
        {
            get { return accountGroup; }
            set { accountGroup = value; }
        }
        /// <summary>
        /// Returns whatever integer was stored, 0 by default.
        /// </summary>
        public int Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; }
        }
        public decimal InclDisc
        {
            get { return inclDisc; }
            set { inclDisc = value; }
        }
        public decimal InclGross
        {
            get { return inclGross; }
            set { inclGross = value; }
        }
        public decimal InclRate
        {
            get { return inclRate; }
            set { inclRate = value; }
        }
        public decimal CSTInCC
        {
            get { return cstInCC; }
            set { cstInCC = value; }
        }
        public decimal DiscInCC
        {
            get { return discInCC; }
            set { discInCC = value; }
        }
        public decimal EdCessInCC
        {
            get { return edCessInCC; }
            set { edCessInCC = value; }
        }
        public decimal SHEdCessInCC
        {
            get { return shEdCessInCC; }
            set { shEdCessInCC = value; }
        }
        public decimal STInCC
        {
            get { return stInCC; }
            set { stInCC = value; }
        }
        public string ProductVariant
        {
            get { return productVariant; }
            set { productVariant = value; }
        }
        public string ProductStyle
        {
            get { return productStyle; }
            set { productStyle = value; }
        }
        public string ProductSubType
        {
            get { return productSubType; }
            set { productSubType = value; }
        }
        public string ProductType
        {
            get { return productType; }
            set { productType = value; }
        }
        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set { productSubCategory = value; }
        }
        public string ProductCategory
        {
            get { return productCategory; }
            set { productCategory = value; }
        }
        public string ProductBrand
        {
            get { return productBrand; }
            set { productBrand = value; }
        }
        /// <summary>
        /// SerialNo is plain text, independent of RNo.
        /// </summary>
        public string SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; }
        }
        public string PendingVNo
        {
            get { return pendingVNo; }
            set { pendingVNo = value; }
        }
        public string FromBranchZone
        {
            get { return fromBranchZone; }
            set { fromBranchZone = value; }
        }
        public string FromBranch
        {
            get { return fromBranch; }
            set { fromBranch = value; }
        }
        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }
        public decimal AddlDisc
        {
            get { return addlDisc; }
            set { addlDisc = value; }
        }
        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set { addlDiscRate = value; }
        }
        public decimal FreeQty
        {
            get { return freeQty; }
            set { freeQty = value; }
        }
        public string FreeCF
        {
            get { return freeCF; }
            set { freeCF = value; }
        }
        public string FreeUnit
        {
            get { return freeUnit; }
            set { freeUnit = value; }
        }
        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set { rejectedQty = value; }
        }
        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set { acceptedQty = value; }
        }
        public string RejectedBin
        {
            get { return rejectedBin; }
            set { rejectedBin = value; }
        }
        public string AcceptedBin
        {
            get { return acceptedBin; }
            set { acceptedBin = value; }
        }
        /// <summary>
        /// Party is set independently of all the Party* detail properties below.
        /// </summary>
        public string Party
        {
            get { return party; }
            set { party = value; }
        }
        public string PartyCode
        {
            get { return partyCode; }
            set { partyCode = value; }
        }
        public string PartyDescription
        {
            get { return partyDescription; }
            set { partyDescription = value; }
        }
        public string PartyGroup
        {
            get { return partyGroup; }
            set { partyGroup = value; }
        }
        public string PartyAddress1
        {
            get { return partyAddress1; }
            set { partyAddress1 = value; }
        }
        public string PartyAddress2
        {
            get { return partyAddress2; }
            set { partyAddress2 = value; }
        }
        public string PartyMobile
        {
            get { return partyMobile; }
            set { partyMobile = value; }
        }
        public string PartyEmail
        {
            get { return partyEmail; }
            set { partyEmail = value; }
        }
        public string PartyPAN
        {
            get { return partyPAN; }
            set { partyPAN = value; }
        }
        public string PartyTIN
        {
            get { return partyTIN; }
            set { partyTIN = value; }
        }
        /// <summary>
        /// SHEdCess, EdCess and ST are stored amounts. Their rates beside them are never multiplied
        /// in.
        /// </summary>
        public decimal SHEdCess
        {
            get { return sHEdCess; }
            set { sHEdCess = value; }
        }
        public decimal SHEdCessRate
        {
            get { return sHEdCessRate; }
            set { sHEdCessRate = value; }
        }
        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; }
        }
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; }
        }
        public decimal ST
        {
            get { return sT; }
            set { sT = value; }
        }
        public decimal STRate
        {
            get { return sTRate; }
            set { sTRate = value; }
        }
        public string Transporter
        {
            get { return transporter; }
            set { transporter = value; }
        }
        public string Agent
        {
            get { return agent; }
            set { agent = value; }
        }
        /// <summary>
        /// CST and CSTRate are an independent pair. CSTInCC is a third stored value.
        /// </summary>
        public decimal CST
        {
            get { return cST; }
            set { cST = value; }
        }
        public decimal CSTRate
        {
            get { return cSTRate; }
            set { cSTRate = value; }
        }
        /// <summary>
        /// Charges, Deductions and Roundoff are stored as given. BillValue is not summed from them
        /// or from Net.
        /// </summary>
        public decimal Charges
        {
            get { return charges; }
            set { charges = value; }
        }
        public decimal Deductions
        {
            get { return deductions; }
            set { deductions = value; }
        }
        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; }
        }
        public decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; }
        }
        public decimal Disc
        {
            get { return disc; }
            set { disc = value; }
        }
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; }
        }
        public string Account
        {
            get { return account; }
            set { account = value; }
        }
        /// <summary>
        /// All starting values come from the field initialisers above. The constructor adds
        /// nothing.
        /// </summary>
        public PurchasesBaseReportData() { }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Only the CurrencyNew setter calls this helper. The event is raised only when a listener
        /// exists and the name is non-empty. The CurrencyNew null check sits outside the name check
        /// but inside the listener check, so a null CurrencyNew is replaced only while someone is
        /// subscribed. The replacement goes through the setter, re-enters once, and stops because
        /// the value is then non-null.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }

                // String == compares by value and returns false for a null name rather than
                // throwing.
                if (propertyName == "CurrencyNew")
                {
                    if (CurrencyNew == null)
                    {
                        CurrencyNew = new CommonMstData();
                    }
                }

            }

        }
    }
}
