/*
 * Stores a flat record of text, decimal, integer and date values that a view can bind to, each
 * string starting empty, each number at zero and the two DateTime values at the moment of
 * creation. Some setters raise PropertyChanged through FirePropertyChanged, so bound listeners
 * learn of those changes; the rest assign silently and are seen only when re-read. Apart from the
 * two formatted date strings, no member computes one value from another: every amount, rate and
 * total is stored exactly as the caller assigns it. No call order is required, and any property
 * can be set at any time.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// INotifyPropertyChanged is implemented by hand: each notifying setter passes its own property
    /// name as a string literal. If a property is renamed, that literal must change with it, or
    /// listeners keep receiving the old name and never refresh the new one.
    /// </summary>
    public class HoldTransactionCancellationData : INotifyPropertyChanged
    {
        private int select = 0;
        private string date = string.Empty;

        /// <summary>
        /// Date and Month are plain text with silent setters. Nothing here parses them or ties them
        /// to FromDate, ToDate or MonthNo, so they can disagree with those values.
        /// </summary>
        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        private string month = string.Empty;

        public string Month
        {
            get { return month; }
            set { month = value; }
        }

        /// <summary>
        /// Captured separately for each instance when it is constructed, including the time of day.
        /// Two records built at different moments therefore start with different FromDate values
        /// until one is assigned.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                // Raised on every assignment, even when the new value equals the old one.
                FirePropertyChanged("FromDate");
            }
        }

        /// <summary>
        /// Starts at construction time like FromDate. Nothing here requires ToDate to be on or
        /// after FromDate.
        /// </summary>
        private DateTime toDate = DateTime.Now;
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
        /// Computed from FromDate on every read: a four-digit year, two-digit month and two-digit
        /// day joined by hyphens, with the time of day dropped. The FromDate setter raises only
        /// "FromDate", so listeners bound to this name are not told when the value behind it
        /// changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Same formatting as FromDateAsyyyyMMdd, applied to ToDate and re-read on each access. No
        /// notification is raised under this name either.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// VS and VN raise change notifications, unlike most of the text properties around them.
        /// </summary>
        private string vS = string.Empty;
        public string VS
        {
            get { return vS; }
            set
            {
                vS = value;
                FirePropertyChanged("VS");
            }
        }

        private string vN = string.Empty;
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
        /// VoucherNo through ReserveBin are plain text with silent setters. Each starts as an empty
        /// string, but a null can still be assigned and will then be returned as is.
        /// </summary>
        private string voucherNo = string.Empty;

        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        private string branch = string.Empty;

        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }

        private string account = string.Empty;

        public string Account
        {
            get { return account; }
            set { account = value; }
        }

        private string executive = string.Empty;

        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }

        private string remarks = string.Empty;

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        private string product = string.Empty;

        public string Product
        {
            get { return product; }
            set { product = value; }
        }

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
        /// Qty notifies on set. Nothing in this class multiplies it by Rate, so any Gross figure
        /// must be assigned by the caller.
        /// </summary>
        private decimal qty = decimal.Zero;

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        private decimal rate = decimal.Zero;

        /// <summary>
        /// Silent setter: a view bound to Rate shows a new value only when it re-reads the
        /// property.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        private decimal gross = decimal.Zero;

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
        /// Rates and their amounts follow one pattern here: the rate setter is silent and the
        /// amount setter notifies. DiscRate/Disc, VATRate/VAT, CSTRate/CST, STRate/ST,
        /// EdCessRate/EdCess and SHEdCessRate/SHEdCess all work this way, and no amount is derived
        /// from its rate inside this class.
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
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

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
            set
            {
                vAT = value;
                FirePropertyChanged("VAT");
            }
        }

        /// <summary>
        /// Net and BillValue are stored independently of Gross, Disc and the taxes. No check here
        /// keeps them consistent with each other.
        /// </summary>
        private decimal net = decimal.Zero;

        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        private decimal billValue = decimal.Zero;

        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }

        /// <summary>
        /// LineInfo through PriceList are free text with silent setters.
        /// </summary>
        private string lineInfo = string.Empty;

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }

        private string branchZone = string.Empty;

        public string BranchZone
        {
            get { return branchZone; }
            set { branchZone = value; }
        }

        /// <summary>
        /// Held as text, not DateTime, so no parsing or format check happens on assignment, unlike
        /// FromDate and ToDate. RefBillDate, DeletedDate and LRDate work the same way.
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

        private string voucherType = string.Empty;

        public string VoucherType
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
        /// Color, Size and Unit are silent text fields describing the line.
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

        private string unit = string.Empty;

        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        /// <summary>
        /// CF is a silent decimal. QtyInBase below notifies but is not computed from Qty and CF
        /// here, so the caller must keep the two consistent.
        /// </summary>
        private decimal cF = decimal.Zero;

        public decimal CF
        {
            get { return cF; }
            set { cF = value; }
        }

        private decimal qtyInBase = decimal.Zero;

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        /// <summary>
        /// MRP has a silent setter, while the MRPAmt property further down notifies. Neither is
        /// derived from the other or from Qty.
        /// </summary>
        private decimal mRP = decimal.Zero;

        public decimal MRP
        {
            get { return mRP; }
            set { mRP = value; }
        }

        private decimal cSTRate = decimal.Zero;

        public decimal CSTRate
        {
            get { return cSTRate; }
            set { cSTRate = value; }
        }

        private decimal cST = decimal.Zero;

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
        /// Broker through Transporter are silent text fields that start empty.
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

        private decimal sTRate = decimal.Zero;

        public decimal STRate
        {
            get { return sTRate; }
            set { sTRate = value; }
        }

        private decimal sT = decimal.Zero;

        public decimal ST
        {
            get { return sT; }
            set
            {
                sT = value;
                FirePropertyChanged("ST");
            }
        }

        private decimal edCessRate = decimal.Zero;

        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; }
        }

        private decimal edCess = decimal.Zero;

        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        private decimal sHEdCessRate = decimal.Zero;

        public decimal SHEdCessRate
        {
            get { return sHEdCessRate; }
            set { sHEdCessRate = value; }
        }

        private decimal sHEdCess = decimal.Zero;

        public decimal SHEdCess
        {
            get { return sHEdCess; }
            set
            {
                sHEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }

        /// <summary>
        /// Currency and ExchangeRateType are silent text. ExchangeRate notifies and starts at zero,
        /// and nothing in this class applies it to any amount.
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

        private decimal exchangeRate = decimal.Zero;

        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }

        private string location = string.Empty;

        public string Location
        {
            get { return location; }
            set { location = value; }
        }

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

        private string party = string.Empty;

        public string Party
        {
            get { return party; }
            set { party = value; }
        }

        /// <summary>
        /// An auto-property without notification that starts at zero.
        /// </summary>
        public int RNo { get; set; }

        private string freeUnit = string.Empty;

        public string FreeUnit
        {
            get { return freeUnit; }
            set { freeUnit = value; }
        }

        /// <summary>
        /// FreeCF is text while CF is a decimal, so no numeric conversion happens when the free
        /// quantity is handled. FreeQty, just below, notifies on set.
        /// </summary>
        private string freeCF = string.Empty;

        public string FreeCF
        {
            get { return freeCF; }
            set { freeCF = value; }
        }

        private decimal freeQty = decimal.Zero;

        public decimal FreeQty
        {
            get { return freeQty; }
            set
            {
                freeQty = value;
                FirePropertyChanged("FreeQty");
            }
        }

        private decimal mRPAmt = decimal.Zero;

        public decimal MRPAmt
        {
            get { return mRPAmt; }
            set
            {
                mRPAmt = value;
                FirePropertyChanged("MRPAmt");
            }
        }

        /// <summary>
        /// The product description fields are silent text, stored apart from Product, which is not
        /// split or looked up to fill them.
        /// </summary>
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

        /// <summary>
        /// Plain integer that starts at zero, with no notification.
        /// </summary>
        private int menuItemId = 0;

        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; }
        }

        /// <summary>
        /// Every property ending in InCC notifies on set. Each is stored separately from its
        /// counterpart, so setting Gross leaves GrossInCC unchanged, and no exchange rate is
        /// applied between them.
        /// </summary>
        private decimal grossInCC = decimal.Zero;

        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }

        private decimal discInCC = decimal.Zero;

        public decimal DiscInCC
        {
            get { return discInCC; }
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC");
            }
        }

        private decimal vATInCC = decimal.Zero;

        public decimal VATInCC
        {
            get { return vATInCC; }
            set
            {
                vATInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }

        private decimal netInCC = decimal.Zero;

        public decimal NetInCC
        {
            get { return netInCC; }
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC");
            }
        }

        private decimal cstInCC = decimal.Zero;

        public decimal CSTInCC
        {
            get { return cstInCC; }
            set
            {
                cstInCC = value;
                FirePropertyChanged("CSTInCC");
            }
        }

        private decimal edCessInCC = decimal.Zero;

        public decimal EdCessInCC
        {
            get { return edCessInCC; }
            set
            {
                edCessInCC = value;
                FirePropertyChanged("EdCessInCC");
            }
        }

        private decimal shEdCessInCC = decimal.Zero;

        public decimal SHEdCessInCC
        {
            get { return shEdCessInCC; }
            set
            {
                shEdCessInCC = value;
                FirePropertyChanged("SHEdCessInCC");
            }
        }

        private decimal stInCC = decimal.Zero;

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
        /// Narration1 and CostCentre are silent text fields.
        /// </summary>
        private string narration1 = string.Empty;

        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; }
        }

        private string costCentre = string.Empty;

        public string CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; }
        }

        /// <summary>
        /// Accepts any integer without a range check and is independent of the Month string; it
        /// notifies on set.
        /// </summary>
        private int monthNo = 0;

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
        /// Free text that notifies on set. Nothing here restricts which status strings are allowed.
        /// </summary>
        private string transactionStatus = string.Empty;

        public string TransactionStatus
        {
            get { return transactionStatus; }
            set
            {
                transactionStatus = value;
                FirePropertyChanged("TransactionStatus");
            }
        }

        /// <summary>
        /// FinalNet and FinalNetInCC notify but are stored as assigned, not computed from Net or
        /// the taxes.
        /// </summary>
        private decimal finalNet = decimal.Zero;

        public decimal FinalNet
        {
            get { return finalNet; }
            set
            {
                finalNet = value;
                FirePropertyChanged("FinalNet");
            }
        }

        private decimal finalNetInCC = decimal.Zero;

        public decimal FinalNetInCC
        {
            get { return finalNetInCC; }
            set
            {
                finalNetInCC = value;
                FirePropertyChanged("FinalNetInCC");
            }
        }

        /// <summary>
        /// Unlike DiscRate, this rate raises a notification when set.
        /// </summary>
        private decimal sDiscRate = decimal.Zero;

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
        /// Type, SubType, Style and Variant all notify on set, and each starts empty.
        /// </summary>
        private string type = string.Empty;

        public string Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }

        private string subType = string.Empty;

        public string SubType
        {
            get { return subType; }
            set
            {
                subType = value;
                FirePropertyChanged("SubType");
            }
        }

        private string style = string.Empty;

        public string Style
        {
            get { return style; }
            set
            {
                style = value;
                FirePropertyChanged("Style");
            }
        }

        private string variant = string.Empty;

        public string Variant
        {
            get { return variant; }
            set
            {
                variant = value;
                FirePropertyChanged("Variant");
            }
        }

        /// <summary>
        /// AssVal and AssValInCC notify and are kept separately, with no conversion between them.
        /// </summary>
        private decimal assVal = decimal.Zero;

        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        private decimal assValInCC = decimal.Zero;

        public decimal AssValInCC
        {
            get { return assValInCC; }
            set
            {
                assValInCC = value;
                FirePropertyChanged("AssValInCC");
            }
        }

        /// <summary>
        /// Notifies on set and starts at zero. No total weight is computed from it here.
        /// </summary>
        private decimal unitWeight = decimal.Zero;

        public decimal UnitWeight
        {
            get { return unitWeight; }
            set
            {
                unitWeight = value;
                FirePropertyChanged("UnitWeight");
            }
        }

        /// <summary>
        /// Narration4 and Narration5 are silent text, independent of Narration1.
        /// </summary>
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

        private string exchangeSalesAccount = string.Empty;

        /// <summary>
        /// Stored in the field declared at the top of the class; the @ prefix only escapes the
        /// identifier. It notifies on set and accepts any integer.
        /// </summary>
        public int Select
        {
            get { return @select; }
            set
            {
                @select = value;
                FirePropertyChanged("Select");
            }
        }

        /// <summary>
        /// ProductHSN is silent text and PRate is a silent decimal, both stored as assigned.
        /// </summary>
        private string productHSN = string.Empty;

        public string ProductHSN
        {
            get { return productHSN; }
            set { productHSN = value; }
        }

        private decimal pRate = decimal.Zero;

        public decimal PRate
        {
            get { return pRate; }
            set { pRate = value; }
        }

        /// <summary>
        /// DeletedDate, DeletedTime and Time are unparsed text, so any format the caller supplies
        /// is kept unchanged.
        /// </summary>
        private string deletedDate = string.Empty;

        public string DeletedDate
        {
            get { return deletedDate; }
            set { deletedDate = value; }
        }

        private string deletedTime = string.Empty;

        public string DeletedTime
        {
            get { return deletedTime; }
            set { deletedTime = value; }
        }

        private string time = string.Empty;

        public string Time
        {
            get { return time; }
            set { time = value; }
        }

        /// <summary>
        /// A 64-bit identifier that starts at zero and has no notification.
        /// </summary>
        private long transId = 0;

        public long TransId
        {
            get { return transId; }
            set { transId = value; }
        }

        /// <summary>
        /// LRNo and LRDate are silent text fields.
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
        /// Formula1 to Formula5 notify on set and keep the text as given. Nothing in this class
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
        /// Silent text that starts empty.
        /// </summary>
        private string userName = string.Empty;

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// Starts null with no subscribers, so FirePropertyChanged has to check it before invoking.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The single notification path for every notifying setter. It raises synchronously on the
        /// caller's thread, so handlers run before the setter returns.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers the call does nothing, which keeps records built outside a view
            // from failing on assignment.
            if (PropertyChanged != null)
            {
                // A null or empty name is dropped rather than raised, because listeners treat an
                // empty name as "all properties changed".
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
