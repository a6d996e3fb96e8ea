/*
 * Holds one row of production report data as a property bag that data-bound views can observe
 * through INotifyPropertyChanged. Each property wraps a private field that starts at an empty
 * string, zero, a fresh CommonMstData or the current time. Some setters store the value and then
 * call FireProperyChanged with the property's own name. Others only store it, so bound views are
 * not told of those changes. No setter compares the new value with the old one, so assigning the
 * same value still raises the event where the setter notifies.
 */
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Only the setters that call FireProperyChanged raise PropertyChanged. Properties with plain
    /// setters, and the auto-property RNo, change silently, so a view bound to them shows a new
    /// value only when it reads the property again.
    /// </summary>
    public class ProductionProductionReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// The name string passed to FireProperyChanged must match the property name exactly,
        /// because listeners match by that string. Renaming a property without updating its literal
        /// leaves bindings to the new name without updates.
        /// </summary>
        public string Division { get { return division; } set { division = value; FireProperyChanged("Division"); } }
        public string Tin { get { return tin; } set { tin = value; FireProperyChanged("Tin"); } }

        /// <summary>
        /// This group of setters only stores the value and raises no event.
        /// </summary>
        public string ProductGroup { get { return productGroup; } set { productGroup = value; } }
        public string Driver { get { return driver; } set { driver = value; } }
        public string Vehicle { get { return vehicle; } set { vehicle = value; } }
        public string Waybill { get { return waybill; } set { waybill = value; } }
        public string Broker { get { return broker; } set { broker = value; } }
        /// <summary>
        /// From here the setters notify again, with no check for an unchanged value, so every
        /// assignment reaches the listeners.
        /// </summary>
        public decimal RejectedQty { get { return rejectedQty; } set { rejectedQty = value; FireProperyChanged("RejectedQty"); } }
        public string Party { get { return party; } set { party = value; FireProperyChanged("Party"); } }
        public decimal TotTaxes { get { return totTaxes; } set { totTaxes = value; FireProperyChanged("TotTaxes"); } }
        public decimal AssVal { get { return assVal; } set { assVal = value; FireProperyChanged("AssVal"); } }
        public decimal BillValue { get { return billValue; } set { billValue = value; FireProperyChanged("BillValue"); } }
        public decimal Weight { get { return weight; } set { weight = value; } }
        public string IsMasterBatch { get { return isMasterBatch; } set { isMasterBatch = value; } }
        /// <summary>
        /// These expression-bodied accessors store straight to the field and raise nothing, so
        /// bound views are not notified of a change.
        /// </summary>
        public string ReallocatedWOVNo { get => reallocatedWOVNo; set => reallocatedWOVNo = value; }
        public string WOVNo { get => woVNo; set => woVNo = value; }
        public decimal WOQty { get => woQty; set => woQty = value; }
        public decimal ReceivedQty { get => receivedQty; set => receivedQty = value; }
        public decimal ReallocatedWOQty { get => reallocatedWOQty; set => reallocatedWOQty = value; }
        public decimal ReallocatedReceivedQty { get => reallocatedReceivedQty; set => reallocatedReceivedQty = value; }
        public string SOVNo { get => soVNo; set => soVNo = value; }
        public string RawMaterialProduct { get => rawMaterialProduct; set => rawMaterialProduct = value; }
        public string Stage { get => stage; set => stage = value; }
        public string Category { get => category; set => category = value; }
        public decimal RequiredQty { get => requiredQty; set => requiredQty = value; }
        public decimal IssuedQty { get => issuedQty; set => issuedQty = value; }
        public decimal BalQty { get => balQty; set => balQty = value; }
        /// <summary>
        /// These setters notify with the same pattern as above. The field is written before the
        /// event is raised, so a handler reading the property sees the new value.
        /// </summary>
        public string NextStage { get => nextStage; set { nextStage = value; FireProperyChanged("NextStage"); } }
        public string LastStage { get => lastStage; set { lastStage = value; FireProperyChanged("LastStage"); } }
        public long PendingId { get => pendingId; set { pendingId = value; FireProperyChanged("PendingId"); } }
        public string SizeSet { get => sizeSet; set { sizeSet = value; FireProperyChanged("SizeSet"); } }
        public string Size { get => size; set { size = value; FireProperyChanged("Size"); } }
        public string Color { get => color; set { color = value; FireProperyChanged("Color"); } }
        /// <summary>
        /// WarehouseId is held as a decimal, not an integer type, and notifies like the other
        /// members of this group.
        /// </summary>
        public decimal WarehouseId { get => warehouseId; set { warehouseId = value; FireProperyChanged("WarehouseId"); } }
        public decimal CustomsDuty { get => customsDuty; set { customsDuty = value; FireProperyChanged("CustomsDuty"); } }
        public decimal OpenQty { get => openQty; set { openQty = value; FireProperyChanged("OpenQty"); } }
        public decimal MFGQty { get => mfgQty; set { mfgQty = value; FireProperyChanged("MFGQty"); } }
        public decimal HCQty { get => hcQty; set { hcQty = value; FireProperyChanged("HCQty"); } }
        public decimal HCValue { get => hcValue; set { hcValue = value; FireProperyChanged("HCValue"); } }
        public decimal EUCQty { get => eucQty; set { eucQty = value; FireProperyChanged("EUCQty"); } }
        public decimal EUCValue { get => eucValue; set { eucValue = value; FireProperyChanged("EUCValue"); } }
        public decimal EUBQty { get => eubQty; set { eubQty = value; FireProperyChanged("EUBQty"); } }
        public decimal EUBValue { get => eubValue; set { eubValue = value; FireProperyChanged("EUBValue"); } }
        public decimal OFQty { get => ofQty; set { ofQty = value; FireProperyChanged("OFQty"); } }
        public decimal OFValue { get => ofValue; set { ofValue = value; FireProperyChanged("OFValue"); } }
        public decimal BED { get => bED; set { bED = value; FireProperyChanged("BED"); } }
        public decimal EdCess { get => edCess; set { edCess = value; FireProperyChanged("EdCess"); } }
        public decimal SHEdCess { get => shEdCess; set { shEdCess = value; FireProperyChanged("SHEdCess"); } }
        public decimal Others { get => others; set { others = value; FireProperyChanged("Others"); } }
        public decimal TotalDuty { get => totalDuty; set { totalDuty = value; FireProperyChanged("TotalDuty"); } }
        public decimal CloseQty { get => closeQty; set { closeQty = value; FireProperyChanged("CloseQty"); } }

        /// <summary>
        /// Replacing the whole CommonMstData object raises Products. Changing members inside the
        /// existing object raises nothing from this class.
        /// </summary>
        public CommonMstData Products { get => products; set { products = value; FireProperyChanged("Products"); } }
        /// <summary>
        /// Each setter in this group notifies under its own property name, the same way as the
        /// groups above.
        /// </summary>
        public string ScrapProduct { get => scrapProduct; set { scrapProduct = value;  FireProperyChanged("ScrapProduct"); } }
        public string Formula1 { get => formula1; set { formula1 = value;  FireProperyChanged("Formula1"); } }
        public string Formula2 { get => formula2; set { formula2 = value;  FireProperyChanged("Formula2"); } }
        public string Formula3 { get => formula3; set { formula3 = value;  FireProperyChanged("Formula3"); } }

        /// <summary>
        /// Both quantities default to zero and notify on every set, even when the value is
        /// unchanged.
        /// </summary>
        public decimal DamagedQty { get => damagedQty; set { damagedQty = value;  FireProperyChanged("DamagedQty"); } }
        public decimal ScrapQty { get => scrapQty; set { scrapQty = value;  FireProperyChanged("ScrapQty"); } }

        public string Grade { get => grade; set { grade = value;  FireProperyChanged("Grade"); } }
        public decimal GrossInCC { get => grossInCC; set { grossInCC = value;  FireProperyChanged("GrossInCC"); } }
        public decimal RaisedQty { get => raisedQty; set { raisedQty = value; FireProperyChanged("RaisedQty"); } }
        public string LRNo { get => lrNo; set { lrNo = value; FireProperyChanged("LRNo"); } }

        /// <summary>
        /// The property name is passed to FireProperyChanged exactly as spelled here, so a binding
        /// must use this same spelling.
        /// </summary>
        public decimal WeifghtOfProduct { get => weifghtOfProduct; set { weifghtOfProduct = value;  FireProperyChanged("WeifghtOfProduct"); } }
        /// <summary>
        /// LRDate is a plain string and is not tied to the DateTime properties FromDate and ToDate.
        /// </summary>
        public string LRDate { get => lrDate; set { lrDate = value;  FireProperyChanged("LRDate"); } }
        public string AgainestVoucherNo { get => againestVoucherNo; set { againestVoucherNo = value;  FireProperyChanged("AgainestVoucherNo"); } }
        public string AgainestVoucherDate { get => againestVoucherDate; set { againestVoucherDate = value;  FireProperyChanged("AgainestVoucherDate"); } }

        /// <summary>
        /// Computed on every read from FromDate as a four-digit year, two-digit month and two-digit
        /// day joined by hyphens. Setting FromDate raises a notification only under the name
        /// FromDate, not under this property's name.
        /// </summary>
        public string FromDateAsyyyyMMdd => FromDate.ToString("yyyy-MM-dd");
        /// <summary>
        /// Same format as FromDateAsyyyyMMdd, built from ToDate at each read. No notification is
        /// ever raised under this property's name.
        /// </summary>
        public string ToDateAsyyyyMMdd => ToDate.ToString("yyyy-MM-dd");
        /// <summary>
        /// Nothing here checks that ToDate is on or after FromDate; each setter accepts any value
        /// and notifies.
        /// </summary>
        public System.DateTime ToDate { get => toDate; set { toDate = value; FireProperyChanged("ToDate"); } }
        public System.DateTime FromDate { get => fromDate; set { fromDate = value;  FireProperyChanged("FromDate"); } }
        /// <summary>
        /// RNo is an auto-property, so it has no backing field below and raises no change event.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// The cost values are stored independently. Setting CostPerUnit does not recompute
        /// TotalCost or AddCost.
        /// </summary>
        public decimal CostPerUnit { get => costPerUnit; set { costPerUnit = value; FireProperyChanged("CostPerUnit"); } }
        public decimal TotalCost { get => totalCost; set { totalCost = value; FireProperyChanged("TotalCost"); } }
        public decimal AddCost { get => addCost; set { addCost = value; FireProperyChanged("AddCost"); } }
        /// <summary>
        /// Reference bill date and number are free-form strings with no notification.
        /// </summary>
        public string RefBillDate { get => refBillDate; set { refBillDate = value; } }
        public string RefBillNo { get => refBillNo; set { refBillNo = value; } }
        public string Executive { get => executive; set { executive = value; } }
        public string VoucherType { get => voucherType; set { voucherType = value; } }
        /// <summary>
        /// ExchangeRate is stored as given. Nothing in this class converts any amount with it.
        /// </summary>
        public decimal ExchangeRate { get => exchangeRate; set { exchangeRate = value; } }
        public string ExchangeRateType { get => exchangeRateType; set { exchangeRateType = value; } }
        public string Currency { get => currency; set { currency = value; } }

        /// <summary>
        /// This block of plain setters raises no event.
        /// </summary>
        public string LineInfo { get => lineInfo; set { lineInfo = value; } }
        /// <summary>
        /// Gross and Qty notify, but Rate, set between them, does not, and Gross is not derived
        /// from Qty and Rate here.
        /// </summary>
        public decimal Gross { get => gross; set { gross = value; FireProperyChanged("Gross"); } }
        public decimal Rate { get => rate; set { rate = value; } }
        public decimal Qty { get => qty; set { qty = value; FireProperyChanged("Qty"); } }
        public decimal PendingQty { get => pendingQty; set { pendingQty = value; FireProperyChanged("PendingQty"); } }
        public string Unit { get => unit; set { unit = value; } }
        public string Product { get => product; set { product = value; } }
        public string Remarks { get => remarks; set { remarks = value; } }
        public string PriceList { get => priceList; set { priceList = value; } }
        public decimal FinishedProductQty { get => finishedProductQty; set { finishedProductQty = value; } }
        public string FinishedProduct { get => finishedProduct; set { finishedProduct = value; } }
        public string Location { get => location; set { location = value; } }
        public string StorageBin { get => storageBin; set { storageBin = value; } }
        public string ToStorageBin { get => toStorageBin; set { toStorageBin = value; } }
        public string DamagedBin { get => damagedBin; set { damagedBin = value; } }
        public string ScrapBin { get => scrapBin; set { scrapBin = value; } }
        public string Plant { get => plant; set { plant = value; } }
        public string VoucherNo { get => voucherNo; set { voucherNo = value; } }
        public string Branch { get => branch; set { branch = value; } }
        /// <summary>
        /// Date is a plain string, separate from the DateTime values FromDate and ToDate.
        /// </summary>
        public string Date { get => date; set { date = value; } }

        /// <summary>
        /// Backing fields. Strings start as empty strings rather than null and decimals start at
        /// zero, so a freshly created row reads as blank values.
        /// </summary>
        private decimal addCost = default(decimal);
        private decimal totalCost = default(decimal);
        private decimal costPerUnit = default(decimal);
        private string againestVoucherNo = string.Empty;
        private string againestVoucherDate = string.Empty;
        private decimal pendingQty = default(decimal);
        private decimal raisedQty = default(decimal);
        private string lrDate = string.Empty;
        private decimal weifghtOfProduct = default(decimal);
        private string lrNo = string.Empty;
        private decimal grossInCC = default(decimal);
        private string grade = string.Empty;
        private string toStorageBin = string.Empty;
        private string damagedBin = string.Empty;
        private string scrapBin = string.Empty;
        private decimal damagedQty = default(decimal);
        private decimal scrapQty = default(decimal);
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;

        private string scrapProduct = string.Empty;
        /// <summary>
        /// Each instance gets its own CommonMstData object, so Products is not null until something
        /// assigns null to it.
        /// </summary>
        private CommonMstData products = new CommonMstData();
        private decimal openQty = default(decimal);
        private decimal mfgQty = default(decimal);
        private decimal hcQty = default(decimal);
        private decimal hcValue = default(decimal);
        private decimal eucQty = default(decimal);
        private decimal eucValue = default(decimal);
        private decimal eubQty = default(decimal);
        private decimal eubValue = default(decimal);
        private decimal ofQty = default(decimal);
        private decimal ofValue = default(decimal);
        private decimal bED = default(decimal);
        private decimal edCess = default(decimal);
        private decimal shEdCess = default(decimal);
        private decimal others = default(decimal);
        private decimal totalDuty = default(decimal);
        private decimal closeQty = default(decimal);

        private decimal customsDuty = default(decimal);
        private decimal warehouseId = default(decimal);
        
		private string color = string.Empty;
        private string size = string.Empty;
        private string sizeSet = string.Empty;
        private string lastStage = string.Empty;
        private string nextStage = string.Empty;

        private string date = string.Empty;
        /// <summary>
        /// DateTime.Now is evaluated once per instance at construction, in local time and with a
        /// time of day. A new row's FromDate and ToDate therefore hold that moment, not midnight.
        /// </summary>
        private System.DateTime fromDate = System.DateTime.Now;
        private System.DateTime toDate = System.DateTime.Now;

        private string branch = string.Empty;
        private string voucherNo = string.Empty;
        private string location = string.Empty;
        private string plant = string.Empty;
        private string storageBin = string.Empty;
        private string finishedProduct = string.Empty;
        private string rawMaterialProduct = string.Empty;
        private decimal finishedProductQty = default(decimal);
        private string priceList = string.Empty;
        private string remarks = string.Empty;
        private string product = string.Empty;
        private string unit = string.Empty;
        private decimal qty = default(decimal);
        private decimal rate = default(decimal);
        private decimal gross = default(decimal);
        private string lineInfo = string.Empty;
        private string currency = string.Empty;
        private string exchangeRateType = string.Empty;
        private decimal exchangeRate = default(decimal);
        private string voucherType = string.Empty;
        private string executive = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private string stage = string.Empty;
        private string category = string.Empty;
        private decimal requiredQty = default(decimal);
        private decimal balQty = default(decimal);
        private decimal issuedQty = default(decimal);
        /// <summary>
        /// Zero is the default PendingId of a row that has not been given one.
        /// </summary>
        private long pendingId = 0;
        private decimal woQty = default(decimal);
        private decimal receivedQty = default(decimal);
        private decimal reallocatedWOQty = default(decimal);
        private decimal reallocatedReceivedQty = default(decimal);
        private string soVNo = string.Empty;
        private string woVNo = string.Empty;
        private string reallocatedWOVNo = string.Empty;
        private string isMasterBatch = string.Empty;
        private decimal weight = default(decimal);
        private decimal billValue = default(decimal);
        private decimal assVal = default(decimal);
        private decimal totTaxes = default(decimal);
        private string party = string.Empty;
        private decimal rejectedQty = default(decimal);
        private string broker = string.Empty; 
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string productGroup = string.Empty;
        private string division = string.Empty;
        private string tin = string.Empty;
        /// <summary>
        /// Handlers run synchronously inside the setter that raised them, on the caller's thread.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name. Every caller in this class passes a literal
        /// property name.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // With no subscriber the call does nothing, so setters work the same whether or not a
            // view is attached.
            if (PropertyChanged != null)
            {
                // An empty or null name is dropped rather than raised. In the
                // PropertyChangedEventArgs convention such a name means that all properties
                // changed.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
