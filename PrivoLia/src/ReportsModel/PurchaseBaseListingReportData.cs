/*
 * Holds one flat record of text, decimal, integer and date values behind public read/write
 * properties, plus two read-only properties that format the two DateTime values as text. Nothing
 * is computed between fields: totals, rates, converted amounts and base-unit quantities are stored
 * exactly as the caller assigns them. A subset of setters raises PropertyChanged through one
 * private helper, so listeners such as data bindings see those changes. The remaining setters only
 * store the value, so listeners are not told when they change. There is no required call order.
 * Any property can be set at any time, in any sequence, on a freshly constructed instance.
 */
namespace PrivoLia.ReportsModel
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Implements INotifyPropertyChanged so that UI bindings or other listeners can subscribe to
    /// PropertyChanged. Only the properties whose setters call FirePropertyChanged take part. Every
    /// setter assigns unconditionally, with no range, format or null checks, so validating or
    /// normalising input is left to whoever fills the object.
    /// </summary>
    public class PurchaseBaseListingReportData : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Backing fields start at string.Empty for text and 0 for numbers. An instance whose
        /// properties are never set therefore reads back empty strings and zeros rather than null,
        /// which matters to code that concatenates or compares these values without null checks. A
        /// setter can still store null, because none of them guards against it.
        /// </summary>
        string month = string.Empty;
        int monthNo = 0;
        /// <summary>
        /// Both date fields read the clock separately while the instance is initialised, so
        /// FromDate and ToDate can differ by a few ticks until they are assigned. Their default
        /// value is the construction time, not a fixed or empty date.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        /// <summary>
        /// Unlike FromDate and ToDate, this and the other date-like fields further down are plain
        /// strings. The class does no parsing or formatting of them, so their format is whatever
        /// the caller supplies.
        /// </summary>
        string date = string.Empty;
        string vS = string.Empty;
        string vN = string.Empty;
        string voucherNo = string.Empty;
        string userName = string.Empty;
        string time = string.Empty;
        string branch = string.Empty;
        string branchZone = string.Empty;
        string location = string.Empty;
        string account = string.Empty;
        string contraAccount = string.Empty;
        string partyGroup = string.Empty;
        string partyCode = string.Empty;
        string partyDescription = string.Empty;
        string partyAddress1 = string.Empty;
        string partyAddress2 = string.Empty;
        string partyMobile = string.Empty;
        string partyEmail = string.Empty;
        string partyPAN = string.Empty;
        string partyTIN = string.Empty;
        string partyGST = string.Empty;
        string costCentre = string.Empty;
        string currency = string.Empty;
        string exchangeRateType = string.Empty;
        /// <summary>
        /// Held independently of the converted-amount fields ending in InCC. No code here
        /// multiplies or divides by it, so a caller that changes it must also update any amounts
        /// that depend on it.
        /// </summary>
        decimal exchangeRate = 0;
        string dueDate = string.Empty;
        string remarks = string.Empty;
        string product = string.Empty;
        string productGroup = string.Empty;
        string productCode = string.Empty;
        string productDescription = string.Empty;
        string productHSN = string.Empty;
        string storageBin = string.Empty;
        string expiryDate = string.Empty;
        /// <summary>
        /// Quantities and money are decimal, so assigned values keep their exact decimal digits
        /// with no binary rounding. Any rounding to a fixed number of places has to be done before
        /// the value is set.
        /// </summary>
        decimal qty = 0;
        string freeUnit = string.Empty;
        string freeCF = string.Empty;
		decimal freeQty = 0;
        decimal rate = 0;
        /// <summary>
        /// Stored as an int rather than a bool. This class places no limit on its range and gives
        /// no particular value any meaning.
        /// </summary>
        int inclusive = 0;
        decimal inclRate = 0;
        decimal inclGross = 0;
        decimal gross = 0;
        decimal grossInCC = 0;
        decimal discInCC = 0;
        decimal vatInCC = 0;
        decimal netInCC = 0;
        decimal cstInCC = 0;
        decimal edCessInCC = 0;
        decimal shEdCessInCC = 0;
        decimal stInCC = 0;
        decimal discRate = 0;
        decimal disc = 0;
        decimal addlDiscRate = 0;
        decimal addlDisc = 0;
        decimal addlDiscInCC = 0;
        decimal vATRate = 0;
        decimal vAT = 0;
        decimal net = 0;
        decimal inclDisc = 0;
        decimal assVal = 0;
        string executive = string.Empty;
        string lineInfo = string.Empty;
        string narration1 = string.Empty;
        string narration4 = string.Empty;
        string narration5 = string.Empty;
        string taxClass = string.Empty;
        string priceList = string.Empty;
        string voucherType = string.Empty;
        string refBillNo = string.Empty;
        string refBillDate = string.Empty;
        string consignmentNo = string.Empty;
        string productBrand = string.Empty;
        string productCategory = string.Empty;
        string productSubCategory = string.Empty;
        string productType = string.Empty;
        string productSubType = string.Empty;
        string productStyle = string.Empty;
        string productVariant = string.Empty;
        string partNo2 = string.Empty;
        string color = string.Empty;
        string size = string.Empty;
        string baseUnit = string.Empty;
        string unit = string.Empty;
        decimal cF = 0;
        decimal qtyInBase = 0;
        decimal mRP = 0;
        decimal marginRate = 0;
        decimal sDiscRate = 0;
        decimal bEDRate = 0;
        decimal bED = 0;
        decimal sTRate = 0;
        decimal sT = 0;
        decimal edCessRate = 0;
        decimal edCess = 0;
        decimal sHEdCessRate = 0;
        decimal sHEdCess = 0;
        decimal cSTRate = 0;
        decimal cST = 0;
        string lRNo = string.Empty;
        string lRDate = string.Empty;
        string broker = string.Empty;
        string waybill = string.Empty;
        string vehicle = string.Empty;
        string driver = string.Empty;
        string agent = string.Empty;
        string transporter = string.Empty;
        string transactionStatus = string.Empty;
        string reason = string.Empty;
        string fromBranch = string.Empty;
        string fromBranchZone = string.Empty;
        string pendingVNo = string.Empty;
        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        string formula4 = string.Empty;
        string formula5 = string.Empty;
        /// <summary>
        /// Plain integer with no change notification. Its default of 0 cannot be told apart from an
        /// assigned zero.
        /// </summary>
        int menuItemId = 0;
        string agentAddress1 = string.Empty;
        string agentAddress2 = string.Empty;
        string agentAddress3 = string.Empty;
        string agentCity = string.Empty;
        string agentState = string.Empty;
        string agentCountry = string.Empty;
        string agentPIN = string.Empty;
        string agentMobileNo = string.Empty;
        string agentAltMobileNo = string.Empty;
        string agentOfficeNo = string.Empty;
        string agentResidenceNo = string.Empty;
        string agentContactPerson = string.Empty;
        string agentEmail = string.Empty;
        string agentAltEmail = string.Empty;
        string agentPAN = string.Empty;
        string agentTIN = string.Empty;
        string agentGST = string.Empty;
        string agentCST = string.Empty;
        string agentLicenceNo = string.Empty;
        string agentCENo = string.Empty;
        string agentCEDivision = string.Empty;
        string agentName = string.Empty;
        string agentGroup = string.Empty;
        string agentCode = string.Empty;
        string agentDescription = string.Empty;

        #endregion Fields

        /// <summary>
        /// Does nothing beyond running the field initializers. A new instance holds empty strings,
        /// zeros and the creation time in both DateTime fields until its setters are called.
        /// </summary>
        public PurchaseBaseListingReportData()
        { }
        
        #region Properties
        
        /// <summary>
        /// Shows the notifying pattern used throughout: store the new value first, then raise
        /// PropertyChanged with the property's own name. Because the field is written before the
        /// event, a handler that reads Month gets the new value. The value is not compared with the
        /// old one, so assigning the same text again still raises the event.
        /// </summary>
        public string Month
        {
            get { return month; }
            set 
            { 
                month = value;
                FirePropertyChanged("Month");
            }
        }
        /// <summary>
        /// Kept separately from Month. Setting one does not update the other, and nothing checks
        /// that the number is in any range or matches the text, so a caller that uses both must set
        /// both.
        /// </summary>
        public int MonthNo
        {
            get { return monthNo; }
            set
            {
                monthNo = value;
                FirePropertyChanged("MonthNo");
            }
        }
        /// <summary>
        /// Setting this raises "FromDate" only. FromDateAsyyyyMMdd reads this property on each
        /// access, so it reflects the new value at once, but no event is raised under that derived
        /// name.
        /// </summary>
        public DateTime FromDate
        {
            get { return fromDate; }
            set 
            { 
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }
        /// <summary>
        /// Formats on every read with the custom pattern year-month-day, for example a month of 3
        /// and a day of 5 become "-03-05" after the four-digit year. The hyphens are literal
        /// characters, but the call uses the current culture, so the year and month numbers come
        /// from that culture's calendar.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// No check ties this to FromDate. A range where ToDate is earlier than FromDate is stored
        /// as given.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set 
            { 
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }
        /// <summary>
        /// Same formatting as FromDateAsyyyyMMdd, applied to ToDate. It is read-only and recomputed
        /// on every access, so it never holds a stale copy of the date.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Setter stores without raising PropertyChanged, so a listener bound to Date is not told
        /// about later assignments. The many plain get/set properties that follow behave the same
        /// way.
        /// </summary>
        public string Date
        {
            get { return date; }
            set { date = value; }
        }
        /// <summary>
        /// Notifying property. The event name passed is the literal "VS", so renaming the property
        /// means changing that string too, or listeners will receive a name that no longer matches
        /// any property.
        /// </summary>
        public string VS
        {
            get { return vS; }
            set
            { 
                vS = value;
                FirePropertyChanged("VS");
            }
        }
        /// <summary>
        /// Same store-then-notify pattern as VS, raising "VN" after the field is written.
        /// </summary>
        public string VN
        {
            get { return vN; }
            set 
            { 
                vN = value;
                FirePropertyChanged("VN");
            }
        }
        /// <summary>
        /// Non-notifying. It is held apart from VS and VN, and nothing in this class builds one
        /// from the others.
        /// </summary>
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        public string Time
        {
            get { return time; }
            set { time = value; }
        }
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }
        public string BranchZone
        {
            get { return branchZone; }
            set { branchZone = value; }
        }
        public string Location
        {
            get { return location; }
            set { location = value; }
        }
        public string Account
        {
            get { return account; }
            set { account = value; }
        }
        public string ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; }
        }
        public string PartyGroup
        {
            get { return partyGroup; }
            set { partyGroup = value; }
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
        public string CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; }
        }
        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }
        public string ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; }
        }
        /// <summary>
        /// Raises "ExchangeRate" only. None of the InCC amounts is recalculated or re-announced
        /// when the rate changes.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set 
            { 
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }
        public string DueDate
        {
            get { return dueDate; }
            set { dueDate = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public string Product
        {
            get { return product; }
            set { product = value; }
        }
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
        public string StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; }
        }
        public string ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; }
        }
        /// <summary>
        /// Qty and FreeQty are separate notifying values. Nothing adds them together or checks that
        /// they are non-negative, so negative quantities are stored as given.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set 
            { 
                qty = value;
                FirePropertyChanged("Qty");
            }
        }
        public string FreeUnit
        {
            get { return freeUnit; }
            set { freeUnit = value; }
        }
        public string FreeCF
        {
            get { return freeCF; }
            set { freeCF = value; }
        }
        /// <summary>
        /// Accepts any decimal with no link to FreeUnit or FreeCF, which are stored as text and not
        /// converted here.
        /// </summary>
        public decimal FreeQty
        {
            get { return freeQty; }
            set 
            { 
                freeQty = value; 
                FirePropertyChanged("FreeQty");
            }
        }
        /// <summary>
        /// Non-notifying, and not derived from InclRate or Gross. A caller that changes Rate must
        /// also set any amount that depends on it.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        /// <summary>
        /// Raises "Inclusive" after storing. InclRate and InclGross are not adjusted when this
        /// value changes.
        /// </summary>
        public int Inclusive
        {
            get { return inclusive; }
            set 
            { 
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }
        public decimal InclRate
        {
            get { return inclRate; }
            set { inclRate = value; }
        }
        public decimal InclGross
        {
            get { return inclGross; }
            set 
            { 
                inclGross = value;
                FirePropertyChanged("InclGross");
            }
        }
        /// <summary>
        /// Gross, the discount amounts, the taxes and Net are each stored independently. For
        /// example, setting Gross to 100 and Disc to 10 leaves Net at whatever was last assigned,
        /// such as its default 0, until Net is set too.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set 
            { 
                gross = value;
                FirePropertyChanged("Gross");
            }
        }
        /// <summary>
        /// The InCC amounts notify but are never derived from their counterparts. A Gross of 100
        /// with an ExchangeRate of 2 leaves GrossInCC unchanged until it is assigned.
        /// </summary>
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set 
            { 
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }
        public decimal DiscInCC
        {
            get { return discInCC; }
            set 
            { 
                discInCC = value;
                FirePropertyChanged("DiscInCC");
            }
        }
        public decimal VATInCC
        {
            get { return vatInCC; }
            set 
            { 
                vatInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }
        public decimal NetInCC
        {
            get { return netInCC; }
            set 
            { 
                netInCC = value;
                FirePropertyChanged("NetInCC");
            }
        }
        public decimal CSTInCC
        {
            get { return cstInCC; }
            set 
            { 
                cstInCC = value;
                FirePropertyChanged("CSTInCC");
            }
        }
        public decimal EdCessInCC
        {
            get { return edCessInCC; }
            set 
            { 
                edCessInCC = value;
                FirePropertyChanged("EdCessInCC");
            }
        }
        public decimal SHEdCessInCC
        {
            get { return shEdCessInCC; }
            set 
            { 
                shEdCessInCC = value;
                FirePropertyChanged("SHEdCessInCC");
            }
        }
        public decimal STInCC
        {
            get { return stInCC; }
            set 
            { 
                stInCC = value;
                FirePropertyChanged("STInCC");
            }
        }
        /// <summary>
        /// Rate and amount pairs are split here: DiscRate is silent while Disc notifies. A listener
        /// watching rates therefore hears nothing when DiscRate alone is changed.
        /// </summary>
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; }
        }
        /// <summary>
        /// Raises "Disc" after storing. Nothing checks that the amount matches DiscRate applied to
        /// Gross.
        /// </summary>
        public decimal Disc
        {
            get { return disc; }
            set 
            { 
                disc = value;
                FirePropertyChanged("Disc");
            }
        }
        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set { addlDiscRate = value; }
        }
        public decimal AddlDisc
        {
            get { return addlDisc; }
            set 
            { 
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }
        public decimal AddlDiscInCC
        {
            get { return addlDiscInCC; }
            set
            {
                addlDiscInCC = value;
                FirePropertyChanged("AddlDiscInCC");
            }
        }
        public decimal VATRate
        {
            get { return vATRate; }
            set { vATRate = value; }
        }
        /// <summary>
        /// Notifying tax amount. VATRate beside it does not notify and is not used to compute this
        /// value.
        /// </summary>
        public decimal VAT
        {
            get { return vAT; }
            set 
            { 
                vAT = value;
                FirePropertyChanged("VAT");
            }
        }
        /// <summary>
        /// Holds whatever total the caller assigns. The class never sums Gross, discounts and taxes
        /// into it, so keeping it consistent is the caller's job.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set 
            { 
                net = value;
                FirePropertyChanged("Net");
            }
        }
        public decimal InclDisc
        {
            get { return inclDisc; }
            set { inclDisc = value; }
        }
        /// <summary>
        /// Notifying decimal with no relation to the other amounts enforced here.
        /// </summary>
        public decimal AssVal
        {
            get { return assVal; }
            set 
            { 
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }
        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; }
        }
        /// <summary>
        /// Narration4 and Narration5 notify, while Narration1 does not. Listeners bound to all
        /// three are only updated for these two.
        /// </summary>
        public string Narration4
        {
            get { return narration4; }
            set 
            { 
                narration4 = value;
                FirePropertyChanged("Narration4");
            }
        }
        public string Narration5
        {
            get { return narration5; }
            set 
            { 
                narration5 = value;
                FirePropertyChanged("Narration5");
            }
        }
        public string TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; }
        }
        public string PriceList
        {
            get { return priceList; }
            set { priceList = value; }
        }
        public string VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; }
        }
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; }
        }
        public string RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; }
        }
        /// <summary>
        /// Notifying string. Unlike most reference-number fields in this class, assignments to it
        /// raise PropertyChanged.
        /// </summary>
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set 
            { 
                consignmentNo = value;
                FirePropertyChanged("ConsignmentNo");
            }
        }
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
        /// <summary>
        /// Raises "PartNo2" on every assignment, including repeats of the same value.
        /// </summary>
        public string PartNo2
        {
            get { return partNo2; }
            set 
            { 
                partNo2 = value;
                FirePropertyChanged("PartNo2");
            }
        }
        public string Color
        {
            get { return color; }
            set { color = value; }
        }
        public string Size
        {
            get { return size; }
            set { size = value; }
        }
        public string BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; }
        }
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        /// <summary>
        /// Stored alone. QtyInBase is not computed from Qty and CF, so a Qty of 4 with a CF of 12
        /// does not yield 48 unless the caller sets QtyInBase to 48.
        /// </summary>
        public decimal CF
        {
            get { return cF; }
            set { cF = value; }
        }
        /// <summary>
        /// Notifying, unlike CF. Changing CF does not raise any event for this property.
        /// </summary>
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set 
            { 
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }
        public decimal MRP
        {
            get { return mRP; }
            set { mRP = value; }
        }
        /// <summary>
        /// MarginRate and SDiscRate both notify. No amount here is computed from them, and no
        /// range, such as 0 to 100, is enforced.
        /// </summary>
        public decimal MarginRate
        {
            get { return marginRate; }
            set 
            { 
                marginRate = value;
                FirePropertyChanged("MarginRate");
            }
        }
        public decimal SDiscRate
        {
            get { return sDiscRate; }
            set 
            { 
                sDiscRate = value;
                FirePropertyChanged("SDiscRate");
            }
        }
        /// <summary>
        /// Unlike the other rate fields, this rate notifies too. Its paired amount BED is stored
        /// and announced separately.
        /// </summary>
        public decimal BEDRate
        {
            get { return bEDRate; }
            set 
            { 
                bEDRate = value;
                FirePropertyChanged("BEDRate");
            }
        }
        public decimal BED
        {
            get { return bED; }
            set 
            { 
                bED = value;
                FirePropertyChanged("BED");
            }
        }
        public decimal STRate
        {
            get { return sTRate; }
            set { sTRate = value; }
        }
        public decimal ST
        {
            get { return sT; }
            set 
            { 
                sT = value;
                FirePropertyChanged("ST");
            }
        }
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; }
        }
        public decimal EdCess
        {
            get { return edCess; }
            set 
            { 
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }
        public decimal SHEdCessRate
        {
            get { return sHEdCessRate; }
            set { sHEdCessRate = value; }
        }
        public decimal SHEdCess
        {
            get { return sHEdCess; }
            set 
            { 
                sHEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }
        public decimal CSTRate
        {
            get { return cSTRate; }
            set { cSTRate = value; }
        }
        public decimal CST
        {
            get { return cST; }
            set 
            { 
                cST = value;
                FirePropertyChanged("CST");
            }
        }
        /// <summary>
        /// LRNo and LRDate are plain strings with no notification. The date is not parsed, so any
        /// text, including an empty string, is accepted.
        /// </summary>
        public string LRNo
        {
            get { return lRNo; }
            set { lRNo = value; }
        }
        public string LRDate
        {
            get { return lRDate; }
            set { lRDate = value; }
        }
        public string Broker
        {
            get { return broker; }
            set { broker = value; }
        }
        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; }
        }
        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; }
        }
        public string Driver
        {
            get { return driver; }
            set { driver = value; }
        }
        public string Agent
        {
            get { return agent; }
            set { agent = value; }
        }
        public string Transporter
        {
            get { return transporter; }
            set { transporter = value; }
        }
        /// <summary>
        /// Notifying string with no fixed set of allowed values in this class. Comparisons against
        /// it are made elsewhere, by whatever text was assigned.
        /// </summary>
        public string TransactionStatus
        {
            get { return transactionStatus; }
            set 
            { 
                transactionStatus = value;
                FirePropertyChanged("TransactionStatus");
            }
        }
        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }
        public string FromBranch
        {
            get { return fromBranch; }
            set { fromBranch = value; }
        }
        public string FromBranchZone
        {
            get { return fromBranchZone; }
            set { fromBranchZone = value; }
        }
        public string PendingVNo
        {
            get { return pendingVNo; }
            set { pendingVNo = value; }
        }
        /// <summary>
        /// The five Formula properties only hold and announce text. No code here parses or
        /// evaluates what they contain.
        /// </summary>
        public string Formula1
        {
            get { return formula1; }
            set 
            { 
                formula1 = value;
                FirePropertyChanged("Formula1");
            }
        }
        public string Formula2
        {
            get { return formula2; }
            set 
            { 
                formula2 = value;
                FirePropertyChanged("Formula2");
            }
        }
        public string Formula3
        {
            get { return formula3; }
            set 
            { 
                formula3 = value;
                FirePropertyChanged("Formula3");
            }
        }
        public string Formula4
        {
            get { return formula4; }
            set 
            { 
                formula4 = value;
                FirePropertyChanged("Formula4");
            }
        }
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
        /// Silent setter, so changes made after a binding is set up are not pushed to listeners.
        /// </summary>
        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; }
        }
        /// <summary>
        /// From here to the end of the region every agent detail property notifies. This differs
        /// from the party fields above, which are silent, so a view bound to both sets only
        /// refreshes the agent part automatically.
        /// </summary>
        public string AgentAddress1
        {
            get { return agentAddress1; }
            set 
            { 
                agentAddress1 = value; 
                FirePropertyChanged("AgentAddress1");
            }
        }
        public string AgentAddress2
        {
            get { return agentAddress2; }
            set 
            { 
                agentAddress2 = value; 
                FirePropertyChanged("AgentAddress2");
            }
        }
        public string AgentAddress3
        {
            get { return agentAddress3; }
            set 
            { 
                agentAddress3 = value; 
                FirePropertyChanged("AgentAddress3");
            }
        }
        public string AgentCity
        {
            get { return agentCity; }
            set 
            { 
                agentCity = value; 
                FirePropertyChanged("AgentCity");
            }
        }
        public string AgentState
        {
            get { return agentState; }
            set 
            { 
                agentState = value; 
                FirePropertyChanged("AgentState");
            }
        }
        public string AgentCountry
        {
            get { return agentCountry; }
            set 
            { 
                agentCountry = value; 
                FirePropertyChanged("AgentCountry");
            }
        }
        public string AgentMobileNo
        {
            get { return agentMobileNo; }
            set 
            { 
                agentMobileNo = value; 
                FirePropertyChanged("AgentMobileNo");
            }
        }
        public string AgentAltMobileNo
        {
            get { return agentAltMobileNo; }
            set 
            { 
                agentAltMobileNo = value; 
                FirePropertyChanged("AgentAltMobileNo");
            }
        }
        public string AgentPIN
        {
            get { return agentPIN; }
            set 
            { 
                agentPIN = value; 
                FirePropertyChanged("AgentPIN");
            }
        }
        public string AgentOfficeNo
        {
            get { return agentOfficeNo; }
            set 
            { 
                agentOfficeNo = value; 
                FirePropertyChanged("AgentOfficeNo");
            }
        }
        public string AgentResidenceNo
        {
            get { return agentResidenceNo; }
            set 
            { 
                agentResidenceNo = value; 
                FirePropertyChanged("AgentResidenceNo");
            }
        }
        public string AgentContactPerson
        {
            get { return agentContactPerson; }
            set 
            { 
                agentContactPerson = value; 
                FirePropertyChanged("AgentContactPerson");
            }
        }
        public string AgentEmail
        {
            get { return agentEmail; }
            set 
            { 
                agentEmail = value; 
                FirePropertyChanged("AgentEmail");
            }
        }
        public string AgentAltEmail
        {
            get { return agentAltEmail; }
            set 
            { 
                agentAltEmail = value; 
                FirePropertyChanged("AgentAltEmail");
            }
        }
        public string AgentPAN
        {
            get { return agentPAN; }
            set 
            { 
                agentPAN = value; 
                FirePropertyChanged("AgentPAN");
            }
        }
        public string AgentTIN
        {
            get { return agentTIN; }
            set 
            { 
                agentTIN = value; 
                FirePropertyChanged("AgentTIN");
            }
        }
        public string AgentGST
        {
            get { return agentGST; }
            set 
            { 
                agentGST = value; 
                FirePropertyChanged("AgentGST");
            }
        }
        public string AgentCST
        {
            get { return agentCST; }
            set 
            { 
                agentCST = value; 
                FirePropertyChanged("AgentCST");
            }
        }
        public string AgentLicenceNo
        {
            get { return agentLicenceNo; }
            set 
            { 
                agentLicenceNo = value; 
                FirePropertyChanged("AgentLicenceNo");
            }
        }
        public string AgentCENo
        {
            get { return agentCENo; }
            set 
            { 
                agentCENo = value; 
                FirePropertyChanged("AgentCENo");
            }
        }
        public string AgentCEDivision
        {
            get { return agentCEDivision; }
            set 
            { 
                agentCEDivision = value; 
                FirePropertyChanged("AgentCEDivision");
            }
        }
        /// <summary>
        /// Separate from the non-notifying Agent property above. Setting one does not update the
        /// other, and no code copies between them.
        /// </summary>
        public string AgentName
        {
            get { return agentName; }
            set 
            { 
                agentName = value; 
                FirePropertyChanged("AgentName");
            }
        }
        public string AgentGroup
        {
            get { return agentGroup; }
            set 
            { 
                agentGroup = value; 
                FirePropertyChanged("AgentGroup");
            }
        }
        public string AgentCode
        {
            get { return agentCode; }
            set 
            { 
                agentCode = value; 
                FirePropertyChanged("AgentCode");
            }
        }
        public string AgentDescription
        {
            get { return agentDescription; }
            set 
            { 
                agentDescription = value; 
                FirePropertyChanged("AgentDescription");
            }
        }
        #endregion

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Field-like event; it stays null until the first handler is attached. FirePropertyChanged
        /// depends on that null state to skip raising when nobody is listening.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Single path by which every notifying setter raises the event, with this instance as the
        /// sender. Each call passes its property's own name as a literal, so the name a listener
        /// receives is exactly that text.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // Without subscribers the event is null, and invoking it would throw a
            // NullReferenceException. This check makes assignment on an unobserved instance a
            // plain field write.
            if (PropertyChanged != null)
            {
                // A null or empty name is dropped rather than raised. Passing one would normally
                // tell listeners that every property changed, so an accidental empty argument can
                // never trigger a full refresh.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // A fresh PropertyChangedEventArgs is built for each call, and handlers run
                    // synchronously on the calling thread, so the setter returns only after all of
                    // them have finished.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
