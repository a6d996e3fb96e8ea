/*
 * Holds a flat record of text, decimal, integer and date values, plus a FromDate to ToDate range,
 * and announces most changes through INotifyPropertyChanged so that bound views can refresh. Apart
 * from two read-only date strings, each property only stores and returns a value, and no amount is
 * derived from another. Most setters call the private FirePropertyChanged helper with a fixed
 * name. Many descriptive text fields and rate fields store their values without any notification.
 * The helper also replaces a null CurrencyNew with a new CommonMstData, but only while a handler
 * is attached.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// Has no constructor of its own, so a new instance carries the field defaults below until a
    /// caller assigns values one property at a time; nothing here loads, validates or totals them.
    /// </summary>
    public class PurchaseListingReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Stored as free text, so whatever format the caller assigns is returned unchanged; only
        /// the range bounds below are real DateTime values.
        /// </summary>
        private string date = string.Empty;

        /// <summary>
        /// Reads the local clock when the object is created, including the time of day, so an
        /// instance that is never given a range covers a single moment rather than a whole day.
        /// </summary>
        private DateTime fromDate = System.DateTime.Now;
        /// <summary>
        /// Filled by a second clock read made just after the one for fromDate, so the two defaults
        /// can differ by a few ticks.
        /// </summary>
        private DateTime toDate = System.DateTime.Now;
        /// <summary>
        /// Text fields start as empty strings rather than null, so a fresh instance can be read or
        /// concatenated without null checks; the setters do not guard against null, so this holds
        /// only until a caller assigns null.
        /// </summary>
        private string voucherNo = string.Empty;
        private string branch = string.Empty;
        private string account = string.Empty;
        private string executive = string.Empty;
        private string remarks = string.Empty;
        private string product = string.Empty;
        private string storageBin = string.Empty;
        /// <summary>
        /// Numeric fields start at zero and use decimal, which keeps base-ten amounts such as 0.1
        /// exact where double would round them.
        /// </summary>
        private decimal qty = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        /// <summary>
        /// Rate and amount are kept in separate fields, and no code here computes one from the
        /// other or from gross, so changing one leaves the other as it was.
        /// </summary>
        private decimal vATRate = 0;
        private decimal vAT = 0;
        private decimal net = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        private decimal roundoff = 0;
        private decimal billValue = 0;
        private string lineInfo = string.Empty;
        private string branchZone = string.Empty;
        private string dueDate = string.Empty;
        private string taxClass = string.Empty;
        private string priceList = string.Empty;
        private string voucherType = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private string color = string.Empty;
        private string size = string.Empty;
        private string unit = string.Empty;
        /// <summary>
        /// Held as a decimal, while the similarly named freeCF further down is a string, so the two
        /// cannot be compared or combined without a conversion done elsewhere.
        /// </summary>
        private decimal cF = 0;
        private decimal qtyInBase = 0;
        private decimal mRP = 0;
        private decimal cSTRate = 0;
        private decimal cST = 0;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string agent = string.Empty;
        private string transporter = string.Empty;
        private decimal sTRate = 0;
        private decimal sT = 0;
        private decimal edCessRate = 0;
        private decimal edCess = 0;
        private decimal sHEdCessRate = 0;
        private decimal sHEdCess = 0;
        private string currency = string.Empty;
        private string exchangeRateType = string.Empty;
        private decimal exchangeRate = 0;
        private string contraAccount = string.Empty;
        private string location = string.Empty;
        private string party = string.Empty;
        private string partyCode = string.Empty;
        private string partyDescription = string.Empty;
        private string productHSN = string.Empty;
        private string partyGroup = string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyMobile = string.Empty;
        private string partyEmail = string.Empty;
        private string partyPAN = string.Empty;
        private string partyTIN = string.Empty;
        private string partyGST = string.Empty;
        private decimal raisedQty = 0;
        private decimal pendingQty = 0;
        private string acceptedBin = string.Empty;
        private string rejectedBin = string.Empty;
        private decimal acceptedQty = 0;
        private decimal rejectedQty = 0;
        private string freeUnit = string.Empty;
        /// <summary>
        /// A string, unlike cF above; the text assigned is kept exactly as given.
        /// </summary>
        private string freeCF = string.Empty;
        private decimal freeQty = 0;
        private decimal addlDiscRate = 0;
        private decimal addlDisc = 0;
        private string reason = string.Empty;
        private string fromBranch = string.Empty;
        private string fromBranchZone = string.Empty;
        private string pendingVNo = string.Empty;
        private string serialNo = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private string lRNo = string.Empty;
        private string lRDate = string.Empty;
        private string baseUnit = string.Empty;
        /// <summary>
        /// An integer that defaults to zero; no property or method here reads it apart from its own
        /// getter.
        /// </summary>
        private int menuItemId = 0;

        /// <summary>
        /// Each InCC field has its own storage beside the plain amount with the same stem; nothing
        /// here multiplies by exchangeRate or newExchangeRate, so the two figures agree only if the
        /// caller fills both to match.
        /// </summary>
        private decimal grossInCC = 0;
        private decimal discInCC = 0;
        private decimal vatInCC = 0;
        private decimal netInCC = 0;
        private decimal cstInCC = 0;
        private decimal edCessInCC = 0;
        private decimal shEdCessInCC = 0;
        private decimal stInCC = 0;

        private string narration1 = string.Empty;
        private string costCentre = string.Empty;
        /// <summary>
        /// These incl amounts start at zero and are independent of rate, gross and disc; no code
        /// here switches between them based on the inclusive flag.
        /// </summary>
        private decimal inclRate = 0;
        private decimal inclGross = 0;
        private decimal inclDisc = 0;
        /// <summary>
        /// Held as an int rather than a bool, so any integer can be stored; the class never
        /// interprets the value.
        /// </summary>
        private int inclusive = 0;

        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;

        private string accountGroup = string.Empty;
        private string productGroup = string.Empty;

        private string productCode = string.Empty;
        private string productDescription = string.Empty;


        /// <summary>
        /// Two-letter text fields stored as given; their setters notify under the names VS and VN.
        /// </summary>
        private string vS = string.Empty;
        private string vN = string.Empty;
        private decimal bEDRate = 0;
        private decimal bED = 0;

        private string preExecutive = string.Empty;
        private string time = string.Empty;
        private decimal transQty = 0;
        private string expiryDate = string.Empty;
        private string againestVoucherNo = string.Empty;
        private string againestVoucherDate = string.Empty;
        private decimal salesRate = 0;

        /// <summary>
        /// This pair and ratioWithVAT and ratioWithOutVAT below differ only in the case of VAT, yet
        /// they are four distinct fields behind four distinct properties; a value set through
        /// RatioWithVat is not visible through RatioWithVAT.
        /// </summary>
        private decimal ratioWithVat = 0;
        private decimal ratioWithOutVat = 0;

        /// <summary>
        /// Twenty-one decimal fields, a0 through a100 in steps of five, each behind a property that
        /// notifies under its own name; none is computed from another.
        /// </summary>
        private decimal a0 = 0;
        private decimal a5 = 0;
        private decimal a10 = 0;
        private decimal a15 = 0;
        private decimal a20 = 0;
        private decimal a25 = 0;
        private decimal a30 = 0;
        private decimal a35 = 0;
        private decimal a40 = 0;
        private decimal a45 = 0;
        private decimal a50 = 0;
        private decimal a55 = 0;
        private decimal a60 = 0;
        private decimal a65 = 0;
        private decimal a70 = 0;
        private decimal a75 = 0;
        private decimal a80 = 0;
        private decimal a85 = 0;
        private decimal a90 = 0;
        private decimal a95 = 0;
        private decimal a100 = 0;

        /// <summary>
        /// Starts as a new CommonMstData instance rather than null, so reading CurrencyNew on a new
        /// object returns an object; see FirePropertyChanged for what happens when null is
        /// assigned.
        /// </summary>
        private CommonMstData currencyNew = new CommonMstData();
        private decimal newExchangeRate = 0;
        private decimal ratioWithVAT = 0;
        private decimal ratioWithOutVAT = 0;
        private decimal assVal = 0;
        private string transactionStatus = string.Empty;
        private decimal assValInCC = 0;
        private decimal billValueInCC = 0;
        private decimal bedInCC = 0;
        private decimal roundoffInCC = 0;
        private decimal chargesInCC = 0;
        private decimal deductionsInCC = 0;

        private decimal marginRate = 0;
        private decimal sDiscRate = 0;
        private string info1 = string.Empty;
        private string info2 = string.Empty;
        private string info3 = string.Empty;
        private string info4 = string.Empty;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;

        private string userName = string.Empty;
        private decimal chrVat = 0;
        private decimal chrST = 0;
        private decimal chrCST = 0;
        /// <summary>
        /// Another integer with no range check; any int is stored, and only its own getter reads
        /// it.
        /// </summary>
        private int isEx = 0;
        private decimal nLC = 0;
        private decimal nLCInCC = 0;
        /// <summary>
        /// month and monthNo are independent: assigning 3 to MonthNo leaves Month empty, and
        /// assigning Month leaves MonthNo at zero.
        /// </summary>
        private string month = string.Empty;
        private int monthNo = 0;
        private string rack = string.Empty;
        private decimal billDisc = 0;
        private string styleNo = string.Empty;
        private decimal conversionQty = 0;
        private decimal conversionRate = 0;
        private decimal conversionMRP = 0;
        private decimal conversionSalesRate = 0;
        /// <summary>
        /// The lWC, lC and lCPU amounts each have an InCC companion held in its own field, in the
        /// same way as the block above.
        /// </summary>
        private decimal lWC= 0;
        private decimal lWCInCC = 0;
        private decimal lC = 0;
        private decimal lCInCC = 0;
        private decimal lCPU = 0;
        private decimal lCPUInCC = 0;

        /// <summary>
        /// A settable integer, not a count of anything the class tracks; it starts at zero and
        /// changes only when it is assigned.
        /// </summary>
        private int count = 0;
        public int Count
        {
            get { return count; }
            // Each notifying setter stores the field first and then raises the event, so a handler
            // that reads Count inside its callback already sees the new value; the event fires
            // even when the assigned value equals the old one.
            set { count = value; FirePropertyChanged("Count"); }
        }
        public decimal LCPUInCC
        {
            get { return lCPUInCC; }
            // The literal passed to FirePropertyChanged must match the property name exactly,
            // because listeners receive only that text; renaming a property without editing its
            // literal would leave listeners waiting for a name that is never raised.
            set { lCPUInCC= value; FirePropertyChanged("LCPUInCC"); }
        }

        public decimal LCPU
        {
            get { return lCPU; }
            set { lCPU = value; FirePropertyChanged("LCPU"); }
        }
        public decimal LCInCC
        {
            get { return lCInCC; }
            set { lCInCC = value; FirePropertyChanged("LCInCC"); }
        }

        public decimal LC
        {
            get { return lC; }
            set { lC = value; FirePropertyChanged("LC"); }
        }

        public decimal LWCInCC
        {
            get { return lWCInCC; }
            set { lWCInCC = value; FirePropertyChanged("LWCInCC"); }
        }
        public decimal LWC
        {
            get { return lWC; }
            set { lWC = value; FirePropertyChanged("LWC"); }
        }

        public decimal ConversionSalesRate
        {
            get { return conversionSalesRate; }
            set { conversionSalesRate = value; FirePropertyChanged("ConversionSalesRate"); }
        }
        public decimal ConversionMRP
        {
            get { return conversionMRP; }
            set { conversionMRP = value; FirePropertyChanged("ConversionMRP"); }
        }

        public decimal ConversionRate
        {
            get { return conversionRate; }
            set { conversionRate = value; FirePropertyChanged("ConversionRate"); }
        }


        public decimal ConversionQty
        {
            get { return conversionQty; }
            set { conversionQty = value; FirePropertyChanged("ConversionQty"); }
        }

        /// <summary>
        /// Style text that notifies on change, unlike the product descriptors further down, which
        /// store silently.
        /// </summary>
        public string StyleNo
        {
            get { return styleNo; }
            set { styleNo = value; FirePropertyChanged("StyleNo"); }
        }

        public decimal BillDisc
        {
            get { return billDisc; }
            set { billDisc = value; FirePropertyChanged("BillDisc"); }
        }

        /// <summary>
        /// Unlike its neighbours, this setter does not call FirePropertyChanged, so a view bound to
        /// Rack shows a new value only when it re-reads the property for some other reason.
        /// </summary>
        public string Rack
        {
            get { return rack; }
            set { rack = value; }
        }
        public string Month
        {
            get { return month; }
            set { month = value; FirePropertyChanged("Month"); }
        }

        /// <summary>
        /// Any integer is accepted, including zero, negative values or values above twelve; nothing
        /// here relates it to Month.
        /// </summary>
        public int MonthNo
        {
            get { return monthNo; }
            set { monthNo = value; FirePropertyChanged("MonthNo"); }
        }

        public decimal NLCInCC
        {
            get { return nLCInCC; }
            set { nLCInCC = value; FirePropertyChanged("NLCInCC"); }
        }

        public decimal NLC
        {
            get { return nLC; }
            set { nLC = value; FirePropertyChanged("NLC"); }
        }

        public int IsEx
        {
            get { return isEx; }
            set { isEx = value; FirePropertyChanged("IsEx"); }
        }

        public decimal ChrCST
        {
            get { return chrCST; }
            set { chrCST = value; FirePropertyChanged("ChrCST"); }
        }

        public decimal ChrST
        {
            get { return chrST; }
            set { chrST = value; FirePropertyChanged("ChrST"); }
        }

        public decimal ChrVAT
        {
            // The backing field is spelled chrVat but the event name is ChrVAT, which matches the
            // property and is the name listeners receive.
            get { return chrVat; }
            set { chrVat = value; FirePropertyChanged("ChrVAT"); }
        }


        /// <summary>
        /// Stored without notification, in the same way as Rack.
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string Narration5
        {
            get { return narration5; }
            set { narration5 = value; FirePropertyChanged("Narration5"); }
        }
        public string Narration4
        {
            get { return narration4; }
            set { narration4 = value; FirePropertyChanged("Narration4"); }
        }
        public string Info4
        {
            get { return info4; }
            set { info4 = value; FirePropertyChanged("Info4"); }
        }
        public string Info3
        {
            get { return info3; }
            set { info3 = value; FirePropertyChanged("Info3"); }
        }

        public string Info2
        {
            get { return info2; }
            set { info2 = value; FirePropertyChanged("Info2"); }
        }

        public string Info1
        {
            get { return info1; }
            set { info1 = value; FirePropertyChanged("Info1"); }
        }

        public decimal MarginRate
        {
            get { return marginRate; }
            set { marginRate = value; FirePropertyChanged("MarginRate"); }
        }
        public decimal SDiscRate
        {
            get { return sDiscRate; }
            set { sDiscRate = value; FirePropertyChanged("SDiscRate"); }
        }

        /// <summary>
        /// Stored separately from AssVal; the two are not linked by any exchange rate in this
        /// class.
        /// </summary>
        public decimal AssValInCC
        {
            get { return assValInCC; ; }
            set { assValInCC = value; FirePropertyChanged("AssValInCC"); }
        }

        public decimal BillValueInCC
        {
            get { return billValueInCC; }
            set { billValueInCC = value; FirePropertyChanged("BillValueInCC"); }
        }

        public decimal BEDInCC
        {
            get { return bedInCC; }
            set { bedInCC = value; FirePropertyChanged("BEDInCC"); }
        }

        public decimal RoundoffInCC
        {
            get { return roundoffInCC; }
            set { roundoffInCC = value; FirePropertyChanged("RoundoffInCC"); }
        }

        public decimal ChargesInCC
        {
            get { return chargesInCC; }
            set { chargesInCC = value; FirePropertyChanged("ChargesInCC"); }
        }

        public decimal DeductionsInCC
        {
            get { return deductionsInCC; }
            set { deductionsInCC = value; FirePropertyChanged("DeductionsInCC"); }
        }


        /// <summary>
        /// Free text with no check against a fixed set of values; any string, including null, is
        /// stored and announced.
        /// </summary>
        public string TransactionStatus
        {
            get { return transactionStatus; }
            set { transactionStatus = value; FirePropertyChanged("TransactionStatus"); }
        }
        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        /// <summary>
        /// Kept in its own field beside ExchangeRate; the two are independent, and neither is
        /// applied to any amount here.
        /// </summary>
        public decimal NewExchangeRate
        {
            get { return newExchangeRate; }
            set { newExchangeRate = value; FirePropertyChanged("NewExchangeRate"); }
        }

        /// <summary>
        /// Distinct from RatioWithVat further down despite having the same letters; each raises its
        /// own exact spelling, so a listener sees only the one whose casing it binds to.
        /// </summary>
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set { ratioWithVAT = value; FirePropertyChanged("RatioWithVAT"); }
        }
        public decimal RatioWithOutVAT
        {
            get { return ratioWithOutVAT; }
            set { ratioWithOutVAT = value; FirePropertyChanged("RatioWithOutVAT"); }
        }


        /// <summary>
        /// If this is set to null while a handler is attached, FirePropertyChanged replaces the
        /// null with a new CommonMstData; with no handler attached, the null is kept and later
        /// reads return null.
        /// </summary>
        public CommonMstData CurrencyNew
        {
            get { return currencyNew; }
            set { currencyNew = value; FirePropertyChanged("CurrencyNew"); }
        }

        /// <summary>
        /// First of twenty-one parallel properties that all follow the same store-then-notify
        /// pattern.
        /// </summary>
        public decimal A0
        {
            get { return a0; }
            set { a0 = value; FirePropertyChanged("A0"); }
        }

        public decimal A5
        {
            get { return a5; }
            set { a5 = value; FirePropertyChanged("A5"); }
        }

        public decimal A10
        {
            get { return a10; }
            set { a10 = value; FirePropertyChanged("A10"); }
        }
        public decimal A15
        {
            get { return a15; }
            set { a15 = value; FirePropertyChanged("A15"); }
        }
        public decimal A20
        {
            get { return a20; }
            set { a20 = value; FirePropertyChanged("A20"); }
        }
        public decimal A25
        {
            get { return a25; }
            set { a25 = value; FirePropertyChanged("A25"); }
        }

        public decimal A30
        {
            get { return a30; }
            set { a30 = value; FirePropertyChanged("A30"); }
        }

        public decimal A35
        {
            get { return a35; }
            set { a35 = value; FirePropertyChanged("A35"); }
        }

        public decimal A40
        {
            get { return a40; }
            set { a40 = value; FirePropertyChanged("A40"); }
        }

        public decimal A45
        {
            get { return a45; }
            set { a45 = value; FirePropertyChanged("A45"); }
        }

        public decimal A50
        {
            get { return a50; }
            set { a50 = value; FirePropertyChanged("A50"); }
        }

        public decimal A55
        {
            get { return a55; }
            set { a55 = value; FirePropertyChanged("A55"); }
        }

        public decimal A60
        {
            get { return a60; }
            set { a60 = value; FirePropertyChanged("A60"); }
        }

        public decimal A65
        {
            get { return a65; }
            set { a65 = value; FirePropertyChanged("A65"); }
        }

        public decimal A70
        {
            get { return a70; }
            set { a70 = value; FirePropertyChanged("A70"); }
        }

        public decimal A75
        {
            get { return a75; }
            set { a75 = value; FirePropertyChanged("A75"); }
        }
        public decimal A80
        {
            get { return a80; }
            set { a80 = value; FirePropertyChanged("A80"); }
        }
        public decimal A85
        {
            get { return a85; }
            set { a85 = value; FirePropertyChanged("A85"); }
        }
        public decimal A90
        {
            get { return a90; }
            set { a90 = value; FirePropertyChanged("A90"); }
        }
        public decimal A95
        {
            get { return a95; }
            set { a95 = value; FirePropertyChanged("A95"); }
        }
        /// <summary>
        /// Last in the series; there is no indexer or collection over A0 to A100, so code that
        /// totals them has to name each property.
        /// </summary>
        public decimal A100
        {
            get { return a100; }
            set { a100 = value; FirePropertyChanged("A100"); }
        }

        /// <summary>
        /// Backed by ratioWithVat, not ratioWithVAT; see the note on RatioWithVAT above.
        /// </summary>
        public decimal RatioWithVat
        {
            get { return ratioWithVat; }
            set { ratioWithVat = value; FirePropertyChanged("RatioWithVat"); }
        }
        public decimal RatioWithOutVat
        {
            get { return ratioWithOutVat; }
            set { ratioWithOutVat = value; FirePropertyChanged("RatioWithOutVat"); }
        }

        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; FirePropertyChanged("SalesRate"); }
        }

        /// <summary>
        /// The property name and the literal passed to the event share this spelling, so a binding
        /// has to use it as it stands.
        /// </summary>
        public string AgainestVoucherNo
        {
            get { return againestVoucherNo; }
            set { againestVoucherNo = value; FirePropertyChanged("AgainestVoucherNo"); }
        }

        public string AgainestVoucherDate
        {
            get { return againestVoucherDate; }
            set { againestVoucherDate = value; FirePropertyChanged("AgainestVoucherDate"); }
        }

        /// <summary>
        /// A text date that neither notifies nor parses; whatever string is assigned is returned
        /// unchanged.
        /// </summary>
        public string ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; }
        }

        /// <summary>
        /// A decimal that notifies on change; it is not derived from Qty or any other quantity
        /// here.
        /// </summary>
        public decimal TransQty
        {
            get { return transQty; }
            set { transQty = value; FirePropertyChanged("TransQty"); }
        }

        /// <summary>
        /// Plain text that is stored silently; it is not combined with Date or with the DateTime
        /// range.
        /// </summary>
        public string Time
        {
            get { return time; }
            set { time = value; }
        }

        public string PreExecutive
        {
            get { return preExecutive; }
            set { preExecutive = value; }
        }

        /// <summary>
        /// This rate setter notifies, unlike VATRate, DiscRate and the other rate setters further
        /// down, which store silently.
        /// </summary>
        public decimal BEDRate
        {
            get { return bEDRate; }
            set { bEDRate = value; FirePropertyChanged("BEDRate"); }
        }
        public decimal BED
        {
            get { return bED; }
            set { bED = value; FirePropertyChanged("BED"); }
        }



        public string VS
        {
            get { return vS; }
            set { vS = value; FirePropertyChanged("VS"); }
        }
        public string VN
        {
            get { return vN; }
            set { vN = value; FirePropertyChanged("VN"); }
        }


        /// <summary>
        /// This setter and the other product descriptors below store without raising
        /// PropertyChanged.
        /// </summary>
        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; }
        }

        public string ProductCode
        {
            get { return productCode; }
            set { productCode = value; }
        }
        public string ProductDescription
        {
            get { return productDescription; }
            set { productDescription = value; }
        }

        public string ProductHSN
        {
            get { return productHSN; }
            set { productHSN = value; }
        }


        public string AccountGroup
        {
            get { return accountGroup; }
            set { accountGroup = value; }
        }


        /// <summary>
        /// The five formula fields hold text only; nothing here evaluates, parses or checks them.
        /// </summary>
        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; FirePropertyChanged("Formula1"); }
        }

        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; FirePropertyChanged("Formula2"); }
        }

        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; FirePropertyChanged("Formula3"); }
        }

        public string Formula4
        {
            get { return formula4; }
            set { formula4 = value; FirePropertyChanged("Formula4"); }
        }

        public string Formula5
        {
            get { return formula5; }
            set { formula5 = value; FirePropertyChanged("Formula5"); }
        }

        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanged("PartNo2"); }
        }

        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); }
        }

        /// <summary>
        /// Notifies on change, while InclDisc and InclRate below do not and InclGross does, so
        /// bound views refresh unevenly across these related values.
        /// </summary>
        public int Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; FirePropertyChanged("Inclusive"); }
        }

        /// <summary>
        /// Stored silently; see the note on Inclusive.
        /// </summary>
        public decimal InclDisc
        {
            get { return inclDisc; }
            set { inclDisc = value; }
        }
        public decimal InclGross
        {
            get { return inclGross; }
            set { inclGross = value; FirePropertyChanged("InclGross"); }
        }
        public decimal InclRate
        {
            get { return inclRate; }
            set { inclRate = value; }
        }

        public string CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; }
        }

        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; }
        }

        public decimal CSTInCC
        {
            get { return cstInCC; }
            set { cstInCC = value; FirePropertyChanged("CSTInCC"); }
        }

        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FirePropertyChanged("GrossInCC"); }
        }

        public decimal DiscInCC
        {
            get { return discInCC; }
            set { discInCC = value; FirePropertyChanged("DiscInCC"); }
        }

        public decimal VATInCC
        {
            get { return vatInCC; }
            set { vatInCC = value; FirePropertyChanged("VATInCC"); }
        }

        public decimal NetInCC
        {
            get { return netInCC; }
            set { netInCC = value; FirePropertyChanged("NetInCC"); }
        }


        public decimal EdCessInCC
        {
            get { return edCessInCC; }
            set { edCessInCC = value; FirePropertyChanged("EdCessInCC"); }
        }

        public decimal SHEdCessInCC
        {
            get { return shEdCessInCC; }
            set { shEdCessInCC = value; FirePropertyChanged("SHEdCessInCC"); }
        }

        public decimal STInCC
        {
            get { return stInCC; }
            set { stInCC = value; FirePropertyChanged("STInCC"); }
        }

        /// <summary>
        /// Stored silently and defaults to zero.
        /// </summary>
        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; }
        }
        public string BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; }
        }

        public string LRDate
        {
            get { return lRDate; }
            set { lRDate = value; }
        }

        public string LRNo
        {
            get { return lRNo; }
            set { lRNo = value; }
        }


        /// <summary>
        /// Read-only and recomputed on every read: the custom pattern gives a four-digit year and a
        /// two-digit month and day joined by hyphens, and drops the time of day. It has no event of
        /// its own, and FromDate raises only FromDate, so a view bound to this string does not
        /// refresh when FromDate changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Applies the same formatting to ToDate, with the same lack of notification; because the
        /// parts run from largest to smallest with fixed widths, two such strings sort in date
        /// order as plain text.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Accepts any DateTime; nothing here checks that ToDate is not before FromDate or strips
        /// its time of day.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }


        /// <summary>
        /// Auto-implemented with no field above and no notification; it defaults to zero.
        /// </summary>
        public int RNo { get; set; }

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
        /// Free text that is stored silently; no uniqueness or format is enforced.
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

        /// <summary>
        /// Notifies on change, while AddlDiscRate just below stores silently; neither is computed
        /// from the other.
        /// </summary>
        public decimal AddlDisc
        {
            get { return addlDisc; }
            set { addlDisc = value; FirePropertyChanged("AddlDisc"); }
        }
        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set { addlDiscRate = value; }
        }

        /// <summary>
        /// Notifies on change, while FreeCF and FreeUnit below store silently.
        /// </summary>
        public decimal FreeQty
        {
            get { return freeQty; }
            set { freeQty = value; FirePropertyChanged("FreeQty"); }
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


        /// <summary>
        /// Stored independently of AcceptedQty; nothing here checks their sum against Qty or any
        /// other quantity.
        /// </summary>
        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set { rejectedQty = value; FirePropertyChanged("RejectedQty"); }
        }
        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set { acceptedQty = value; FirePropertyChanged("AcceptedQty"); }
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
        /// Stored as given and not computed from RaisedQty or any other quantity, so a caller that
        /// changes one leaves the other unchanged.
        /// </summary>
        public decimal PendingQty
        {
            get { return pendingQty; }
            set { pendingQty = value; FirePropertyChanged("PendingQty"); }
        }

        public decimal RaisedQty
        {
            get { return raisedQty; }
            set { raisedQty = value; FirePropertyChanged("RaisedQty"); }
        }

        /// <summary>
        /// This setter and every party descriptor through PartyGST store silently.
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
        public string PartyGST
        {
            get { return partyGST; }
            set { partyGST = value; }
        }

        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        public string ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; }
        }

        /// <summary>
        /// Notifies on change, while ExchangeRateType and Currency below store silently; the rate
        /// is not applied to any amount in this class.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }

        public string ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; }
        }

        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }

        /// <summary>
        /// The cess amounts notify on change, while their rate setters store silently.
        /// </summary>
        public decimal SHEdCess
        {
            get { return sHEdCess; }
            set { sHEdCess = value; FirePropertyChanged("SHEdCess"); }
        }

        public decimal SHEdCessRate
        {
            get { return sHEdCessRate; }
            set { sHEdCessRate = value; }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess"); }
        }
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; }
        }

        public decimal ST
        {
            get { return sT; }
            set { sT = value; FirePropertyChanged("ST"); }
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

        public string Driver
        {
            get { return driver; }
            set { driver = value; }
        }

        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; }
        }
        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; }
        }
        public string Broker
        {
            get { return broker; }
            set { broker = value; }
        }

        /// <summary>
        /// Notifies on change; CSTRate just below does not.
        /// </summary>
        public decimal CST
        {
            get { return cST; }
            set { cST = value; FirePropertyChanged("CST"); }
        }

        public decimal CSTRate
        {
            get { return cSTRate; }
            set { cSTRate = value; }
        }
        /// <summary>
        /// Stored silently, while ConversionMRP near the top notifies; the two are independent
        /// fields.
        /// </summary>
        public decimal MRP
        {
            get { return mRP; }
            set { mRP = value; }
        }

        /// <summary>
        /// Stored as given and not computed as Qty times CF, so the three can disagree unless the
        /// caller sets all of them.
        /// </summary>
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); }
        }

        /// <summary>
        /// Stored silently as a decimal; see the note on freeCF for the type difference.
        /// </summary>
        public decimal CF
        {
            get { return cF; }
            set { cF = value; }
        }
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        public string Size
        {
            get { return size; }
            set { size = value; }
        }
        public string Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Bill references and dates are plain text stored silently; nothing here parses
        /// RefBillDate or DueDate.
        /// </summary>
        public string RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; }
        }
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; }
        }
        public string VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; }
        }
        public string PriceList
        {
            get { return priceList; }
            set { priceList = value; }
        }

        public string TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; }
        }
        public string DueDate
        {
            get { return dueDate; }
            set { dueDate = value; }
        }
        public string BranchZone
        {
            get { return branchZone; }
            set { branchZone = value; }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }

        /// <summary>
        /// Net, Charges, Deductions, Roundoff and BillValue are each stored as given; BillValue is
        /// not summed from the others, so changing Net leaves BillValue unchanged.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }
        public decimal Charges
        {
            get { return charges; }
            set { charges = value; FirePropertyChanged("Charges"); }
        }
        public decimal Deductions
        {
            get { return deductions; }
            set { deductions = value; FirePropertyChanged("Deductions"); }
        }
        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; FirePropertyChanged("Roundoff"); }
        }
        public decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; FirePropertyChanged("BillValue"); }
        }


        /// <summary>
        /// Notifies on change, while VATRate just below does not.
        /// </summary>
        public decimal VAT
        {
            get { return vAT; }
            set { vAT = value; FirePropertyChanged("VAT"); }
        }
        public decimal VATRate
        {
            get { return vATRate; }
            set { vATRate = value; }
        }

        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; }
        }

        /// <summary>
        /// Not computed from Qty times Rate; a caller that changes Qty or Rate leaves Gross
        /// unchanged.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }
        /// <summary>
        /// Stored silently, unlike Qty below, so a view bound to both refreshes only when Qty
        /// changes.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        /// <summary>
        /// Notifies on change; no range check applies, so zero and negative quantities are stored
        /// as given.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }
        public string StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; }
        }
        public string Product
        {
            get { return product; }
            set { product = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }
        public string Account
        {
            get { return account; }
            set { account = value; }
        }
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        /// <summary>
        /// Stored silently as text, unlike FromDate and ToDate, which notify and are DateTime
        /// values.
        /// </summary>
        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// Null until a handler subscribes; FirePropertyChanged checks for this before raising, so
        /// setters on an object with no listeners only store their values.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name and, for CurrencyNew alone, replaces a null
        /// value with a new object; everything it does sits inside the handler check, so with no
        /// subscribers it returns at once.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                // An empty or null name is skipped rather than raised; every call in this class
                // passes a fixed non-empty literal, so the skip applies only to new callers.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
                // Runs after the event has been raised, so handlers first see CurrencyNew as it
                // was just assigned, which may be null.
                if (propertyName == "CurrencyNew")
                {
                    if (this.CurrencyNew == null)
                    {
                        // Goes through the CurrencyNew setter, which calls this method again; the
                        // second pass raises CurrencyNew with the new object and, finding it
                        // non-null, stops. For example, with one handler attached, setting
                        // CurrencyNew to null delivers two CurrencyNew events: the first while the
                        // value is null, and the second after it has been replaced.
                        this.CurrencyNew = new CommonMstData();
                    }
                }
            }
        }
    }
}
