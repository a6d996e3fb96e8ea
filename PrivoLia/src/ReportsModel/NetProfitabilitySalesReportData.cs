/*
 * Holds one row of a net profitability sales report as plain values that a caller fills in and a
 * bound view reads. Each property stores exactly what it is given. The only properties that
 * compute anything are FromDateAsyyyyMMdd and ToDateAsyyyyMMdd, which format the two date fields.
 * Some setters raise PropertyChanged through FirePropertyChanged and the rest do not, so a view
 * bound to an instance refreshes only those notifying columns. The HExecutive setter and
 * FirePropertyChanged work together so that, while a listener is attached, assigning null to
 * HExecutive is replaced by a fresh CommonMstData.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that binding targets can subscribe to changes. No
    /// setter compares the new value with the old one, so assigning the same value again still
    /// raises the event where a setter notifies.
    /// </summary>
    public class NetProfitabilitySalesReportData : INotifyPropertyChanged
    {   
        /// <summary>
        /// Amounts are stored as given, with no rounding or range check, so negative values and any
        /// decimal precision pass straight through to the report.
        /// </summary>
        public decimal PurchaseAssVal{
            get { return purchaseAssVal; }
            set { purchaseAssVal = value; FirePropertyChanged("PurchaseAssVal"); }
        }
        public decimal ProfitWithPVTaxes {
            get { return profitWithPVTaxes; }
            set {
                profitWithPVTaxes = value; FirePropertyChanged("ProfitWithPVTaxes");
            }
        }
        public decimal ProfitWOPVTaxes {
            get { return profitWOPVTaxes; }
            set {
                profitWOPVTaxes = value; FirePropertyChanged("ProfitWOPVTaxes");
            }
        }
        /// <summary>
        /// Unlike the three properties above, this setter raises no event. A view already showing
        /// the row keeps the old value until it reads the property again; the same holds for every
        /// property here that does not call FirePropertyChanged.
        /// </summary>
        public decimal PurchaseCostValue {
            get { return purchaseCostValue; }
            set {
                purchaseCostValue = value;
            }
        }
        /// <summary>
        /// Assigning null replaces the empty-string default, and the getter then returns null. This
        /// applies to every string property here.
        /// </summary>
        public string Vehicle {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanged("Vehicle"); }
        }
        public string BranchZone { get { return branchZone; } set { branchZone = value; } }

        /// <summary>
        /// PRate is stored separately from Rate. The class never relates the two, so whichever one
        /// the report reads must be set explicitly.
        /// </summary>
        public decimal PRate {
            get { return pRate; }
            set {
                pRate = value;
            }
        }

        /// <summary>
        /// ProfitWithTaxes and ProfitWOTaxes are stored values, not computed from Gross, Disc, VAT
        /// or PurchaseCost. A caller that changes any of those must set the profit fields itself,
        /// or the row shows stale figures.
        /// </summary>
        public decimal ProfitWithTaxes {
            get { return profitWithTaxes; }
            set {
                profitWithTaxes = value;
            }
        }

        public decimal ProfitWOTaxes {
            get { return profitWOTaxes; }
            set {
                profitWOTaxes = value;
            }
        }

        public decimal AssVal {
            get { return assVal; }
            set {
                assVal = value;
            }
        }

        public string Size {
            get { return size; }
            set {
                size = value;
            }
        }

        public string Color {
            get { return color; }
            set {
                color = value;
            }
        }

        public string PartNo2 {
            get { return partNo2; }
            set {
                partNo2 = value;
            }
        }

        public string ConsignmentNo {
            get { return consignmentNo; }
            set {
                consignmentNo = value;
            }
        }

        public string TVariant {
            get { return tVariant; }
            set {
                tVariant = value;
            }
        }

        public string TStyle {
            get { return tStyle; }
            set {
                tStyle = value;
            }
        }

        public string TSubType {
            get { return tSubType; }
            set {
                tSubType = value;
            }
        }

        public string TType {
            get { return tType; }
            set {
                tType = value;
            }
        }

        public string TSubCategory {
            get { return tSubCategory; }
            set {
                tSubCategory = value;
            }
        }

        public string TCategory {
            get { return tCategory; }
            set {
                tCategory = value;
            }
        }

        public string TBrand {
            get { return tBrand; }
            set {
                tBrand = value;
            }
        }

        public string ProductHSN {
            get { return productHSN; }
            set {
                productHSN = value;
            }
        }

        public string PartyGST {
            get { return partyGST; }
            set {
                partyGST = value;
            }
        }

        /// <summary>
        /// The ST/STRate and CST/CSTRate pairs hold an amount and a rate side by side. Setting a
        /// rate does not recompute its amount, and setting the amount does not change the rate.
        /// </summary>
        public decimal ST {
            get { return st; }
            set {
                st = value;
            }
        }

        public decimal STRate {
            get { return stRate; }
            set {
                stRate = value;
            }
        }

        public string Customer {
            get { return customer; }
            set {
                customer = value;
            }
        }

        public decimal AddlComm {
            get { return addlComm; }
            set {
                addlComm = value;
            }
        }

        public string UserName {
            get { return userName; }
            set { userName = value; }
        }

        public string RefBillDate {
            get { return refBillDate; }
            set {
                refBillDate = value;
            }
        }

        public string Account {
            get { return account; }
            set {
                account = value;
            }
        }

        public string Executive {
            get { return executive; }
            set {
                executive = value;
            }
        }

        public string ExecutiveCode {
            get { return executiveCode; }
            set {
                executiveCode = value;
            }
        }

        /// <summary>
        /// ExecutiveComm is independent of Commission and AddlComm. Nothing here sums them into a
        /// total.
        /// </summary>
        public decimal ExecutiveComm {
            get { return executiveComm; }
            set {
                executiveComm = value;
            }
        }

        /// <summary>
        /// Weight is one of the few numeric fields outside the money columns that notifies, so a
        /// bound weight column updates live.
        /// </summary>
        public decimal Weight {
            get { return weight; }
            set {
                weight = value;
                FirePropertyChanged("Weight");
            }
        }

        public decimal CST {
            get { return cst; }
            set {
                cst = value;
            }
        }

        public decimal CSTRate {
            get { return cstRate; }
            set {
                cstRate = value;
            }
        }

        public string Time {
            get { return time; }
            set {
                time = value;
            }
        }

        public string Month {
            get { return month; }
            set {
                month = value;
            }
        }

        /// <summary>
        /// MenuItemId defaults to 0 and is never checked here, so 0 cannot be told apart from an id
        /// that was explicitly set to zero.
        /// </summary>
        public int MenuItemId {
            get { return menuItemId; }
            set {
                menuItemId = value;
            }
        }

        public string VS {
            get { return vS; }
            set {
                vS = value;
            }
        }

        public string VN
        {
            get { return vN; }
            set
            {
                vN = value;
            }
        }
        /// <summary>
        /// The five formula strings all notify. They are kept verbatim; nothing in this class
        /// parses or evaluates them.
        /// </summary>
        public string Formula1 {
            get { return formula1; }
            set {
                formula1 = value;
                FirePropertyChanged("Formula1");
            }
        }

        public string Formula2 {
            get { return formula2; }
            set {
                formula2 = value;
                FirePropertyChanged("Formula2");
            }
        }

        public string Formula3 {
            get { return formula3; }
            set {
                formula3 = value;
                FirePropertyChanged("Formula3");
            }
        }

        public string Formula4 {
            get { return formula4; }
            set {
                formula4 = value;
                FirePropertyChanged("Formula4");
            }
        }

        public string Formula5 {
            get { return formula5; }
            set {
                formula5 = value;
                FirePropertyChanged("Formula5");
            }
        }

        public decimal NLC {
            get { return nLC; }
            set {
                nLC = value;
            }
        }

        public string Branch {
            get { return branch; }
            set {
                branch = value;
            }
        }

        public string ProductGroup {
            get { return productGroup; }
            set {
                productGroup = value;
            }
        }

        /// <summary>
        /// RNo is auto-implemented, so it has no backing field among the private fields below. It
        /// starts at 0 and raises no notification.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// Commission notifies but CommissionPercentage does not. Changing only the percentage
        /// leaves both Commission and any bound commission-percentage column unchanged.
        /// </summary>
        public decimal Commission {
            get { return commission; }
            set {
                commission = value;
                FirePropertyChanged("Commission");
            }
        }

        public decimal CommissionPercentage {
            get { return commissionPercentage; }
            set {
                commissionPercentage = value;
            }
        }

        /// <summary>
        /// Profit is a stored value like the other profit fields. Setting Net or PurchaseCost does
        /// not update it.
        /// </summary>
        public decimal Profit {
            get { return profit; }
            set {
                profit = value;
                FirePropertyChanged("Profit");
            }
        }

        public decimal PurchaseCost {
            get { return purchaseCost; }
            set {
                purchaseCost = value;
            }
        }

        public decimal Net {
            get { return net; }
            set {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        /// <summary>
        /// FinalNet and Net are separate stored totals. Each raises its own notification, and
        /// neither is derived from the other.
        /// </summary>
        public decimal FinalNet {
            get { return finalNet; }
            set
            {
                finalNet = value;
                FirePropertyChanged("FinalNet");
            }
        }
        public decimal BDisc {
            get { return bDisc; }
            set
            {
                bDisc = value;
                FirePropertyChanged("BDisc");
            }
        }
        public decimal VAT {
            get { return vAT; }
            set
            {
                vAT = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal VATRate {
            get { return vATRate; }
            set
            {
                vATRate = value;
            }
        }

        /// <summary>
        /// Disc notifies and DiscRate does not. As with the other amount/rate pairs, a new rate
        /// leaves the discount amount as it was.
        /// </summary>
        public decimal Disc {
            get { return disc; }
            set {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        public decimal DiscRate {
            get { return discRate; }
            set  {
                discRate = value;
            }
        }

        public decimal Gross {
            get { return gross; }
            set {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        public decimal Rate {
            get { return rate; }
            set
            {
                rate = value;
            }
        }

        public string BarcodeNumber {
            get { return barcodeNumber; }
            set {
                barcodeNumber = value;
                FirePropertyChanged("BarcodeNumber");
            }
        }

        /// <summary>
        /// Qty is a decimal, so fractional quantities are accepted as is.
        /// </summary>
        public decimal Qty {
            get { return qty; }
            set {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        public string VoucherNo {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
            }
        }

        /// <summary>
        /// Date is free text, separate from the DateTime FromDate and ToDate. No parsing or format
        /// check happens when it is set.
        /// </summary>
        public string Date {
            get { return date; }
            set
            {
                date = value;
            }
        }

        public string Product {
            get { return product; }
            set
            {
                product = value;
            }
        }

        public string Description {
            get { return description; }
            set {
                description = value;
                FirePropertyChanged("Description");
            }
        }

        public string Code {
            get { return code; }
            set {
                code = value;
                FirePropertyChanged("Code");
            }
        }

        public string ProductBrand {
            get { return productBrand; }
            set
            {
                productBrand = value;
            }
        }

        public string ProductCategory {
            get { return productCategory; }
            set
            {
                productCategory = value;
            }
        }

        public string ProductVariant {
            get { return productVariant; }
            set
            {
                productVariant = value;
            }
        }

        public string ProductStyle {
            get { return productStyle; }
            set
            {
                productStyle = value;
            }
        }

        public string ProductSubType {
            get { return productSubType; }
            set
            {
                productSubType = value;
            }
        }

        public string ProductType {
            get { return productType; }
            set
            {
                productType = value;
            }
        }

        public string ProductSubCategory{
            get { return productSubCategory; }
            set
            {
                productSubCategory = value;
            }
        }

        /// <summary>
        /// Recomputed on every read from FromDate using the custom pattern "yyyy-MM-dd": a
        /// four-digit year, then a two-digit month and day, joined by hyphens, with the time of day
        /// dropped. Setting FromDate raises an event named "FromDate" only, so a binding to this
        /// string is not told to refresh.
        /// </summary>
        public string FromDateAsyyyyMMdd{
            get{ return FromDate.ToString ("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Built the same way as FromDateAsyyyyMMdd, but from ToDate, and it has the same refresh
        /// behaviour.
        /// </summary>
        public string ToDateAsyyyyMMdd{
            get{ return ToDate.ToString ("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Initialized to DateTime.Now each time an instance is constructed, so a row whose dates
        /// are never set reports its own creation moment.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        public DateTime ToDate {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }

        /// <summary>
        /// This initializer reads the clock separately from fromDate. A fresh row therefore has
        /// ToDate equal to or slightly later than FromDate, never earlier.
        /// </summary>
        private DateTime toDate = DateTime.Now;
        public DateTime FromDate {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }

        /// <summary>
        /// Backing fields start empty or zero, so every getter returns a non-null string or a zero
        /// number until a caller assigns otherwise.
        /// </summary>
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private string code = string.Empty;
        private string description = string.Empty;
        private string product = string.Empty;
        private string date = string.Empty;
        private string voucherNo = string.Empty;
        private decimal qty = 0;
        private string barcodeNumber = string.Empty;
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal vATRate = 0;
        private decimal vAT = 0;
        private decimal net = 0;
        private decimal purchaseCost = 0;
        private decimal profit = 0;
        private decimal commissionPercentage = 0;
        private decimal commission = 0;
        private string productGroup = string.Empty;
        private string branch = string.Empty;
        private string branchZone = string.Empty;
        private decimal nLC = 0;
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;
        private string vS = string.Empty;
        private string vN = string.Empty;
        private int menuItemId = 0;
        private string month = string.Empty;
        private string time = string.Empty;
        private decimal cstRate = 0;
        private decimal cst = 0;
        private decimal weight = 0;
        private string executive = string.Empty;
        private string executiveCode = string.Empty;
        private decimal executiveComm = 0;
        private decimal finalNet = 0;
        private decimal bDisc = 0;
        private string userName = string.Empty;

        /// <summary>
        /// Starting with a new CommonMstData means HExecutive is non-null on a fresh row even
        /// before any listener is attached.
        /// </summary>
        private CommonMstData hExecutive = new CommonMstData ();


        /// <summary>
        /// When a listener is attached, a null assignment is immediately replaced with a new
        /// CommonMstData by FirePropertyChanged. With no subscriber, the null is kept and the
        /// getter returns null.
        /// </summary>
        public CommonMstData HExecutive{
            get{ return hExecutive; }
            set{ hExecutive = value; FirePropertyChanged("HExecutive"); }
        }

        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        /// <summary>
        /// The id fields are long values that default to 0. Nothing here distinguishes "not set"
        /// from an id of zero.
        /// </summary>
        private long branchId = 0;
        private long productId = 0;
        private decimal totalPayment = 0;
        private decimal totalBalance = 0;
        private long executiveId = 0;
        private string account = string.Empty;
        private decimal billValue = 0;
        private long parentId = 0;
        private decimal addlComm = 0;
        private string customer = string.Empty;
        private decimal stRate = 0;
        private decimal st = 0;
        private string partyGST = string.Empty;
        private string productHSN = string.Empty;
        private string tBrand = string.Empty;
        private string tCategory = string.Empty;
        private string tSubCategory = string.Empty;
        private string tType = string.Empty;
        private string tSubType = string.Empty;
        private string tStyle = string.Empty;
        private string tVariant = string.Empty;
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        private string color = string.Empty;
        private string size = string.Empty;
        private decimal assVal = 0;
        private decimal profitWOTaxes = 0;
        private decimal profitWithTaxes = 0;
        private decimal pRate = 0;
        private string vehicle = string.Empty;
        private decimal purchaseCostValue=0;

        private decimal profitWOPVTaxes = 0;
        private decimal profitWithPVTaxes = 0;
        private decimal purchaseAssVal = 0;
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
            }
        }
        /// <summary>
        /// The backing field lrNo is declared further down the class. Field order has no effect on
        /// initialization here, because it is a simple string initializer.
        /// </summary>
        public string LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
            }
        }
        public long BranchId
        {
            get { return branchId; }
            set
            {
                branchId = value;
            }
        }

        public long ProductId
        {
            get { return productId; }
            set
            {
                productId = value;
            }
        }

        /// <summary>
        /// TotalPayment and TotalBalance are independent stored values. The balance is not computed
        /// from BillValue minus the payment, so callers keep the three consistent themselves.
        /// </summary>
        public decimal TotalPayment
        {
            get { return totalPayment; }
            set
            {
                totalPayment = value;
            }
        }

        public decimal TotalBalance
        {
            get { return totalBalance; }
            set
            {
                totalBalance = value;
            }
        }

        public long ExecutiveId
        {
            get { return executiveId; }
            set
            {
                executiveId = value;
            }
        }

        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
            }
        }

        /// <summary>
        /// ParentId is stored only. This class never looks up or checks a parent row by it.
        /// </summary>
        public long ParentId
        {
            get { return parentId; }
            set
            {
                parentId = value;
            }
        }

        private string lrNo = string.Empty;

        /// <summary>
        /// The body is empty. All starting state comes from the field initializers, which run
        /// before the constructor body, including the two DateTime.Now reads.
        /// </summary>
        public NetProfitabilitySalesReportData(){
            
        }

        /// <summary>
        /// A field-like event, null while nobody subscribes. FirePropertyChanged relies on that
        /// null to skip raising events and to skip the HExecutive null replacement.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when there is a subscriber and the name is non-empty. This means
        /// it never sends the empty-name form that binding libraries treat as "all properties
        /// changed".
        /// </summary>
        private void FirePropertyChanged(string propertyName){
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {   
                    // Listeners are notified before the HExecutive check below. After a null
                    // assignment, they first see the null and then receive a second event carrying
                    // the replacement object.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Trace for assigning null with a listener attached: the setter stores null
                    // and calls this method. The event fires with HExecutive null, and the branch
                    // assigns a new CommonMstData through the setter. That fires the event again,
                    // now non-null, so the recursion stops after one extra level and two events in
                    // total.
                    if (propertyName == "HExecutive")
                    {
                        if (this.HExecutive == null)
                            this.HExecutive = new CommonMstData();
                    }
                }
                        
            }
        }
    }
}
