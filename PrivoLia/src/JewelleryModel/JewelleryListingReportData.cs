/*
 * Holds one row of a jewellery listing report as plain stored values: dates, voucher and party
 * details, quantities, rates, weights, tax amounts and free-text formula columns. Values are kept
 * exactly as assigned; no property computes one figure from another, except two read-only
 * properties that format FromDate and ToDate as text. A few setters raise PropertyChanged through
 * FirePropertyChanged, so a bound view refreshes only for those properties; the rest are meant to
 * be filled in before the object is shown, or read again. Nothing here orders the calls, validates
 * values or ties totals together.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.JewelleryModel
{
    /// <summary>
    /// Acts as a data carrier for report rows and filters. String fields start as empty strings and
    /// numeric fields start at zero, so a fresh instance can be shown without null checks. A setter
    /// still stores null if it is given null.
    /// </summary>
    public class JewelleryListingReportData : INotifyPropertyChanged
    {

        /// <summary>
        /// Several date-like values (asAtDate, date, dueDate, refBillDate, lRDate) are kept as
        /// text, not DateTime, so any format or parsing is up to whoever fills them.
        /// </summary>
        private string asAtDate = string.Empty;
        private string date = string.Empty;
        /// <summary>
        /// Both range bounds take the current local date and time when the instance is built, so
        /// two instances made at different moments start with different bounds, and the time of day
        /// is kept.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string voucherNo = string.Empty;
        private string branch = string.Empty;
        private string location = string.Empty;
        private string remarks = string.Empty;
        private string product = string.Empty;
        private string storageBin = string.Empty;
        /// <summary>
        /// Quantity, rate and gross are independent stored figures; changing qty or rate does not
        /// change gross.
        /// </summary>
        private decimal qty = 0.0M;
        private decimal rate = 0.0M;
        private decimal gross = 0.0M;
        private string executive = string.Empty;
        private string lineInfo = string.Empty;
        private string branchZone = string.Empty;
        private string priceList = string.Empty;
        private string voucherType = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private string color = string.Empty;
        private string size = string.Empty;
        private string baseUnit = string.Empty;
        private string unit = string.Empty;
        private decimal cF = 0.0M;
        private decimal qtyInBase = 0.0M;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string currency = string.Empty;
        private string exchangeRateType = string.Empty;
        private decimal exchangeRate = 0.0M;
        private string contraAccount = string.Empty;
        private string taxClass = string.Empty;
        private string lRNo = string.Empty;
        private string lRDate = string.Empty;
        private string narration1 = string.Empty;
        private string costCentre = string.Empty;
        private string productGroup = string.Empty;
        private string vS = string.Empty;
        private string vN = string.Empty;
        /// <summary>
        /// Starts at zero.
        /// </summary>
        private int menuItemId = 0;
        private string productCode = string.Empty;
        private string productDescription = string.Empty;
        private string time = string.Empty;
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;
        private string productAlias = string.Empty;
        private string userName = string.Empty;
        private string transactionStatus = string.Empty;
        private string barcode = string.Empty;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;
        private string dueDate = string.Empty;
        private decimal pendingQty = 0.0M;
        private decimal raisedQty = 0.0M;
        private decimal rawWeight = 0.0M;
        private decimal grossWeight = 0.0M;
        private decimal gold = 0.0M;
        private decimal goldAmount = 0.0M;
        private decimal wastagePercentage = 0.0M;
        private decimal wastageGrams = 0.0M;
        private decimal wastageAmount = 0.0M;
        private decimal amountPlusWastageAmount = 0.0M;
        private decimal makingCharges = 0.0M;
        private decimal stonesWeight = 0.0M;
        private decimal stonesCharges = 0.0M;
        private decimal grossPlusWstWeight = 0.0M;
        private decimal totalAmount = 0.0M;
        private decimal totalWeight = 0.0M;
        private string account = string.Empty;
        /// <summary>
        /// Uses long, so identifiers beyond the int range fit here, unlike menuItemId.
        /// </summary>
        private long transId = 0;
        private string month = string.Empty;
        private string monthNo = string.Empty;
        private string stoneDetails = string.Empty;
        private decimal sT = 0.0M;
        private decimal sTRate = 0.0M;
        private decimal cSTRate = 0.0M;
        private decimal cST = 0.0M;
        private decimal vATRate = 0.0M;
        private decimal vAT = 0.0M;
        private decimal vATInCC = 0.0M;
        private decimal cSTInCC = 0.0M;
        private decimal sTInCC = 0.0M;
        /// <summary>
        /// These four have no initializer; as decimal fields they still start at zero.
        /// </summary>
        private decimal disc;
        private decimal discInCC;
        private decimal net;
        private decimal netInCC;
        /// <summary>
        /// Party holds a single text value, while the partyX fields beside it hold separate contact
        /// and registration details.
        /// </summary>
        private string party = string.Empty;
        private string partyGroup = string.Empty;
        private string partyCode = string.Empty;
        private string partyDescription = string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyAddress3 = string.Empty;
        private string partyMobile = string.Empty;
        private string partyEmail = string.Empty;
        private string partyTin = string.Empty;
        private string partyPan = string.Empty;
        private string partyGST = string.Empty;
        private string stonesCarat = string.Empty;
        private string stonesCF = string.Empty;
        private string cardNo = string.Empty;
        private string customer = string.Empty;
        private string mobileNo = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private string email = string.Empty;
        /// <summary>
        /// Given percentage and actual weight are among the few numeric values whose setters raise
        /// change notifications.
        /// </summary>
        private decimal givenPercentage = 0.0M;
        private decimal actualWeight = 0.0M;
        private string rack = string.Empty;
        private string toBranch = string.Empty;
        private string toBranchZone = string.Empty;
        private string toLocation = string.Empty;
        private string toStorageBin = string.Empty;
        private string productHSN = string.Empty;
        private string oldColor = string.Empty;
        private string oldSize = string.Empty;
        private decimal discRate = 0.0M;
        private decimal grossMinusDisc = 0.0M;
        private string againstInvNo = string.Empty;
       
        /// <summary>
        /// Raises PropertyChanged after storing, so a bound view updates when this is set. No
        /// setter in this class compares the old and new values, so assigning the same value still
        /// raises the event.
        /// </summary>
        public string AgainstInvNo
        {
            get { return againstInvNo; }
            set { againstInvNo = value; FirePropertyChanged("AgainstInvNo"); }
        }

        /// <summary>
        /// Stored as assigned. It is not recomputed from Gross and Disc, so the caller must keep it
        /// in step with them.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { grossMinusDisc = value; }
        }

        /// <summary>
        /// Stored without any range check; whether the value is a fraction or a whole percentage is
        /// up to the caller.
        /// </summary>
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; }
        }

        /// <summary>
        /// The old size and colour are kept apart from Size and Color, so a row can carry both the
        /// earlier and the current value.
        /// </summary>
        public string OldSize
        {
            get { return oldSize; }
            set { oldSize = value; }
        }

        public string OldColor
        {
            get { return oldColor; }
            set { oldColor = value; }
        }

        public string ProductHSN
        {
            get { return productHSN; }
            set { productHSN = value; }
        }

        /// <summary>
        /// The toX properties hold a destination beside Branch, BranchZone, Location and
        /// StorageBin. Neither side is checked against the other.
        /// </summary>
        public string ToBranch
        {
            get { return toBranch; }
            set { toBranch = value; }
        }

        public string ToBranchZone
        {
            get { return toBranchZone; }
            set { toBranchZone = value; }
        }

        public string ToLocation
        {
            get { return toLocation; }
            set { toLocation = value; }
        }

        public string ToStorageBin
        {
            get { return toStorageBin; }
            set { toStorageBin = value; }
        }

        /// <summary>
        /// Stored silently, with no change notification.
        /// </summary>
        public string Rack
        {
            get { return rack; }
            set { rack = value; }
        }

        /// <summary>
        /// One of the few numeric properties that notifies bindings when it is set.
        /// </summary>
        public decimal ActualWeight
        {
            get { return actualWeight; }
            set { actualWeight = value; FirePropertyChanged("ActualWeight"); }
        }

        public decimal GivenPercentage
        {
            get { return givenPercentage; }
            set { givenPercentage = value; FirePropertyChanged("GivenPercentage"); }
        }

        /// <summary>
        /// The customer contact fields (Email, Address1 to Address3, MobileNo, Customer, CardNo) do
        /// not notify, unlike the matching Party contact fields further down.
        /// </summary>
        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public string Address2
        {
            get { return address2; }
            set { address2 = value; }
        }

        public string Address3
        {
            get { return address3; }
            set { address3 = value; }
        }        

        public string Address1
        {
            get { return address1; }
            set { address1 = value; }
        }        

        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; }
        }
        
        public string Customer
        {
            get { return customer; }
            set { customer = value; }
        }

        public string CardNo
        {
            get { return cardNo; }
            set { cardNo = value; }
        }
        
        /// <summary>
        /// Stone carat and the stone CF value are held as strings, not decimals, so they are not
        /// usable in arithmetic without parsing.
        /// </summary>
        public string StonesCF
        {
            get { return stonesCF; }
            set { stonesCF = value; }
        }
        
        public string StonesCarat
        {
            get { return stonesCarat; }
            set { stonesCarat = value; }
        }

        /// <summary>
        /// Party does not raise PropertyChanged, while most of the party detail properties below it
        /// do, so a bound view showing Party must be refreshed another way.
        /// </summary>
        public string Party
        {
            get { return party; }
            set { party = value; }
        }

        /// <summary>
        /// The three party address lines each notify on their own, so a view bound to them updates
        /// line by line.
        /// </summary>
        public string PartyAddress1
        {
            get { return partyAddress1; }
            set { partyAddress1 = value; FirePropertyChanged("PartyAddress1"); }
        }

        public string PartyAddress2
        {
            get { return partyAddress2; }
            set { partyAddress2 = value; FirePropertyChanged("PartyAddress2"); }
        }

        public string PartyAddress3
        {
            get { return partyAddress3; }
            set { partyAddress3 = value; FirePropertyChanged("PartyAddress3"); }
        }

        public string PartyMobile
        {
            get { return partyMobile; }
            set { partyMobile = value; FirePropertyChanged("PartyMobile"); }
        }

        public string PartyEmail
        {
            get { return partyEmail; }
            // Stores the value and then notifies, the same as the other party setters, even though
            // the closing brace sits on its own line.
            set { partyEmail = value; FirePropertyChanged("PartyEmail");
            }
        }

        public string PartyTin
        {
            get { return partyTin; }
            set { partyTin = value; FirePropertyChanged("PartyTin"); }
        }

        /// <summary>
        /// Unlike PartyPan and PartyTin next to it, this setter does not notify.
        /// </summary>
        public string PartyGST
        {
            get { return partyGST; }
            set { partyGST = value; }
        }

        public string PartyPan
        {
            get { return partyPan; }
            set { partyPan = value; FirePropertyChanged("PartyPan"); }
        }

        public string PartyGroup
        {
            get { return partyGroup; }
            set { partyGroup = value; FirePropertyChanged("PartyGroup"); }
        }

        public string PartyCode
        {
            get { return partyCode; }
            set { partyCode = value; FirePropertyChanged("PartyCode"); }
        }

        public string PartyDescription
        {
            get { return partyDescription; }
            set { partyDescription = value; FirePropertyChanged("PartyDescription"); }
        }

        /// <summary>
        /// Each amount has a separate InCC counterpart. Both are stored independently, and no
        /// exchange rate is applied between them here.
        /// </summary>
        public decimal NetInCC
        {
            get { return netInCC; }
            set { netInCC = value; }
        }

        public decimal Net
        {
            get { return net; }
            set { net = value; }
        }

        public decimal DiscInCC
        {
            get { return discInCC; }
            set { discInCC = value;  }
        }

        public decimal Disc
        {
            get { return disc; }
            set { disc = value;  }
        }

        public decimal STInCC
        {
            get { return sTInCC; }
            set { sTInCC = value; }
        }

        public decimal CSTInCC
        {
            get { return cSTInCC; }
            set { cSTInCC = value; }
        }

        public decimal VATInCC
        {
            get { return vATInCC; }
            set { vATInCC = value; }
        }

        /// <summary>
        /// The rate and the amount are stored apart. VAT is not derived from VATRate and a base,
        /// and the same holds for CST and ST with their rates.
        /// </summary>
        public decimal VATRate
        {
            get { return vATRate; }
            set { vATRate = value; }
        }

        public decimal VAT
        {
            get { return vAT; }
            set { vAT = value; }
        }

        public decimal CSTRate
        {
            get { return cSTRate; }
            set { cSTRate = value; }
        }

        public decimal CST
        {
            get { return cST; }
            set { cST = value; }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public decimal STRate
        {
            get { return sTRate; }
            set { sTRate = value; }
        }
        public decimal ST
        {
            get { return sT; }
            set { sT = value; }
        }

        public string StoneDetails
        {
            get { return stoneDetails; }
            set { stoneDetails = value; }
        }

        public string MonthNo
        {
            get { return monthNo; }
            set { monthNo = value; }
        }

        public string Month
        {
            get { return month; }
            set { month = value; }
        }

        /// <summary>
        /// Backed by a long, so it can hold values larger than int.MaxValue.
        /// </summary>
        public long TransId
        {
            get { return transId; }
            set { transId = value; }
        }

        public string Account
        {
            get { return account; }
            set { account = value; }
        }

        /// <summary>
        /// The weight figures (raw, gross, gold, wastage, stones, totals) are plain stored decimals
        /// with no unit conversion or summing between them.
        /// </summary>
        public decimal RawWeight
        {
            get { return rawWeight; }
            set { rawWeight = value; }
        }

        public decimal GrossWeight
        {
            get { return grossWeight; }
            set { grossWeight = value; }
        }

        public decimal Gold
        {
            get { return gold; }
            set { gold = value; }
        }

        public decimal GoldAmount
        {
            get { return goldAmount; }
            set { goldAmount = value; }
        }

        /// <summary>
        /// Stored as given. WastageGrams and WastageAmount are not derived from this percentage
        /// here.
        /// </summary>
        public decimal WastagePercentage
        {
            get { return wastagePercentage; }
            set { wastagePercentage = value; }
        }

        public decimal WastageGrams
        {
            get { return wastageGrams; }
            set { wastageGrams = value; }
        }

        public decimal WastageAmount
        {
            get { return wastageAmount; }
            set { wastageAmount = value; }
        }

        /// <summary>
        /// Stored directly. It is not kept equal to GoldAmount plus WastageAmount, so the caller
        /// must set it consistently.
        /// </summary>
        public decimal AmountPlusWastageAmount
        {
            get { return amountPlusWastageAmount; }
            set { amountPlusWastageAmount = value; }
        }

        public decimal MakingCharges
        {
            get { return makingCharges; }
            set { makingCharges = value; }
        }

        public decimal StonesWeight
        {
            get { return stonesWeight; }
            set { stonesWeight = value; }

        }

        public decimal StonesCharges
        {
            get { return stonesCharges; }
            set { stonesCharges = value; }
        }

        /// <summary>
        /// Stored directly. It is not the sum of GrossWeight and WastageGrams unless the caller
        /// makes it so.
        /// </summary>
        public decimal GrossPlusWstWeight
        {
            get { return grossPlusWstWeight; }
            set { grossPlusWstWeight = value; }
        }

        /// <summary>
        /// TotalAmount and TotalWeight are set by the caller and are not added up from the other
        /// amounts or weights.
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; }
        }

        public decimal TotalWeight
        {
            get { return totalWeight; }
            set { totalWeight = value; }
        }

        public string ProductAlias
        {
            get { return productAlias; }
            set { productAlias = value; }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string TransactionStatus
        {
            get { return transactionStatus; }
            set { transactionStatus = value; }
        }

        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; }
        }

        /// <summary>
        /// Time is kept as text, separate from the Date string.
        /// </summary>
        public string Time
        {
            get { return time; }
            set { time = value; }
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

        /// <summary>
        /// Defaults to zero when never assigned.
        /// </summary>
        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; }
        }

        /// <summary>
        /// Plain stored strings with no notification.
        /// </summary>
        public string VN
        {
            get { return vN; }
            set { vN = value; }
        }

        public string VS
        {
            get { return vS; }
            set { vS = value; }
        }

        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; }
        }
        /// <summary>
        /// The five formula columns are free text stored as given; nothing here evaluates them.
        /// </summary>
        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; }
        }
        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; }
        }
        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; }
        }
        public string Formula4
        {
            get { return formula4; }
            set { formula4 = value; }
        }
        public string Formula5
        {
            get { return formula5; }
            set { formula5 = value; }
        }

        public string CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; }
        }

        /// <summary>
        /// Only narration fields 1, 4 and 5 exist on this class.
        /// </summary>
        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; }
        }

        public string Narration4
        {
            get { return narration4; }
            set { narration4 = value; }
        }

        public string Narration5
        {
            get { return narration5; }
            set { narration5 = value; }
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

        public string TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; }
        }

        public string ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; }
        }

        /// <summary>
        /// Builds its result each time it is read by formatting FromDate with a custom pattern:
        /// four-digit year, two-digit month and two-digit day joined by hyphens, with the time of
        /// day dropped. No format provider is passed, so the current culture's calendar is used. It
        /// has no setter and never raises a notification of its own.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Same as the FromDate form but reading ToDate. Nothing checks that ToDate is not earlier
        /// than FromDate.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Storing a new bound raises no notification, so a view bound to ToDate or its formatted
        /// string is not told about the change.
        /// </summary>
        public DateTime ToDate
        {
            get
            {
                return toDate;
            }

            set
            {
                toDate = value;
            }
        }

        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }

            set
            {
                fromDate = value;
            }
        }

        /// <summary>
        /// Auto-property with no backing field or notification. It starts at zero.
        /// </summary>
        public int RNo
        {
            get;
            set;
        }

        /// <summary>
        /// Kept as text like the other date-like values, so no date check happens on assignment.
        /// </summary>
        public string DueDate
        {
            get
            {
                return dueDate;
            }

            set
            {
                dueDate = value;
            }
        }

        /// <summary>
        /// Pending and raised quantities are stored independently; neither is derived from Qty or
        /// from the other.
        /// </summary>
        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }

            set
            {
                pendingQty = value;
            }
        }

        public decimal RaisedQty
        {
            get
            {
                return raisedQty;
            }

            set
            {
                raisedQty = value;
            }
        }

        /// <summary>
        /// Stored without any check; a zero or negative rate is accepted.
        /// </summary>
        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }

            set
            {
                exchangeRate = value;
            }
        }

        public string ExchangeRateType
        {
            get
            {
                return exchangeRateType;
            }

            set
            {
                exchangeRateType = value;
            }
        }

        public string Currency
        {
            get
            {
                return currency;
            }

            set
            {
                currency = value;
            }
        }

        public string Driver
        {
            get
            {
                return driver;
            }

            set
            {
                driver = value;
            }
        }

        public string Vehicle
        {
            get
            {
                return vehicle;
            }

            set
            {
                vehicle = value;
            }
        }

        public string Waybill
        {
            get
            {
                return waybill;
            }

            set
            {
                waybill = value;
            }
        }

        public string Broker
        {
            get
            {
                return broker;
            }

            set
            {
                broker = value;
            }
        }

        /// <summary>
        /// QtyInBase is not computed from Qty and CF; all three are set separately.
        /// </summary>
        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }

            set
            {
                qtyInBase = value;
            }
        }

        /// <summary>
        /// Stored as assigned, with no default beyond zero.
        /// </summary>
        public decimal CF
        {
            get
            {
                return cF;
            }

            set
            {
                cF = value;
            }
        }

        public string Unit
        {
            get
            {
                return unit;
            }

            set
            {
                unit = value;
            }
        }

        public string BaseUnit
        {
            get
            {
                return baseUnit;
            }

            set
            {
                baseUnit = value;
            }
        }

        public string Size
        {
            get
            {
                return size;
            }

            set
            {
                size = value;
            }
        }

        public string Color
        {
            get
            {
                return color;
            }

            set
            {
                color = value;
            }
        }

        public string RefBillDate
        {
            get
            {
                return refBillDate;
            }

            set
            {
                refBillDate = value;
            }
        }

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

        public string VoucherType
        {
            get
            {
                return voucherType;
            }

            set
            {
                voucherType = value;
            }
        }

        /// <summary>
        /// Stored silently like the neighbouring transport and reference fields.
        /// </summary>
        public string PriceList
        {
            get
            {
                return priceList;
            }

            set
            {
                priceList = value;
            }

        }

        public string BranchZone
        {
            get
            {
                return branchZone;
            }

            set
            {
                branchZone = value;
            }
        }

        public string LineInfo
        {
            get
            {
                return lineInfo;
            }

            set
            {
                lineInfo = value;
            }
        }

        public string Executive
        {
            get
            {
                return executive;
            }

            set
            {
                executive = value;
            }
        }

        /// <summary>
        /// Gross is not computed as Qty times Rate; all three are stored as given.
        /// </summary>
        public decimal Gross
        {
            get
            {
                return gross;
            }

            set
            {
                gross = value;
            }
        }

        public decimal Rate
        {
            get
            {
                return rate;
            }

            set
            {
                rate = value;
            }
        }

        public decimal Qty
        {
            get
            {
                return qty;
            }

            set
            {
                qty = value;
            }
        }

        public string StorageBin
        {
            get
            {
                return storageBin;
            }

            set
            {
                storageBin = value;
            }
        }

        public string Product
        {
            get
            {
                return product;
            }

            set
            {
                product = value;
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }

            set
            {
                remarks = value;
            }
        }

        public string Location
        {
            get
            {
                return location;
            }

            set
            {
                location = value;
            }
        }

        public string Branch
        {
            get
            {
                return branch;
            }

            set
            {
                branch = value;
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
        /// Report date as text; it is independent of FromDate and ToDate.
        /// </summary>
        public string Date
        {
            get
            {
                return date;
            }

            set
            {
                date = value;
            }
        }

        /// <summary>
        /// Here the as-at date is a string, while the rack-wise report class stores it as a
        /// DateTime.
        /// </summary>
        public string AsAtDate
        {
            get
            {
                return asAtDate;
            }

            set
            {
                asAtDate = value;
            }
        }

        /// <summary>
        /// Raised only by the setters that call FirePropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared by the notifying setters. It raises the event only when someone is subscribed and
        /// the name is neither null nor empty.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // An empty name is skipped, so this method never sends the empty-name signal that
                // binding treats as "all properties changed".
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
