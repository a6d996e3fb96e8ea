/*
 * Holds one editable body line of an inventory voucher as a bindable object. Each property setter
 * stores its value and passes the property name to FirePropertyChanges, which raises
 * PropertyChanged and then applies a follow-up rule for that name. These rules assign through
 * other setters, so effects chain. Choosing a product fills unit, HSN, image, group and SKU
 * details from the master helper. A quantity or cost change flows through CPValue into Net, and
 * every Net change asks the owning SMInventoryViewModel to refresh its footer. Choosing an expiry
 * month and year sets ExpiryDate to the last day of that month, which in turn refreshes the
 * ExpDate text.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Globalization;

namespace PrivoLia {
    public class SMInventoryBodyData : INotifyPropertyChanged {
        /// <summary>
        /// Master-data references start as empty CommonMstData instances rather than null, so code
        /// reading Id, Code or Description on them works before anything is selected.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private string skuCode = string.Empty;
        private string pluCode = string.Empty;
        private string eanCode = string.Empty;
        private decimal basicCost = 0.00M;
        private decimal costPrice = 0.00M;
        private decimal mrp = 0.00M;
        private decimal salesPrice = 0.00M;
        private decimal salesDiscount = 0.00M;
        private decimal wsPrice = 0.00M;
        private decimal qty = 0.00M;
        private decimal freeQty = 0.00M;
        private decimal cpValue = 0.00M;
        private decimal disc1Percentage = 0.00M;
        private decimal disc2Percentage = 0.00M;
        private decimal cdPercentage = 0.00M;
        private decimal cashDisc = 0.00M;
        private decimal taxPercentage = 0.00M;
        private decimal taxValue = 0.00M;
        private string narration = string.Empty;
        private decimal skuQOH = 0.00M;
        private decimal pluQty = 0.00M;
        /// <summary>
        /// SetExpiryDateByMonthAndYear resets ExpiryDate to this same initial value when month or
        /// year is not chosen.
        /// </summary>
        private DateTime expiryDate = Convert.ToDateTime("1800-01-01 00:00:00.000");
        private int rNo = 0;
        private decimal net = 0.00M;
        private long isSerialNoProduct = 0;
        private string lineInfo = string.Empty;
        private int isNonInventory = 0;
        private string description = string.Empty;
        private string imagePath = string.Empty;
        private string productGroup = string.Empty;
        /// <summary>
        /// Display text of expiryDate in dd-MM-yyyy form, rewritten by the ExpiryDate rule.
        /// Assigning it directly does not change expiryDate.
        /// </summary>
        private string expDate = string.Empty;
        private Decimal availableQty = 0.00M;
        private bool isDuplicate = false;
        private Decimal discRate = 0.00M;
        private Decimal disc = 0.00M;
        private string toolTip = string.Empty;
        private string errorLabel = string.Empty;
        private bool newPLUCode = false;
        /// <summary>
        /// Both dates default to the moment this line object is constructed.
        /// </summary>
        private DateTime date = DateTime.Now;
        private CommonMstData account = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData costCentre = new CommonMstData();
        private string refBillNo = string.Empty;
        private DateTime refBillDate = DateTime.Now;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string remarks = string.Empty;
        private CommonMstData executive = new CommonMstData();
        /// <summary>
        /// Multiplier read only when Qty changes, as FinalQty = Qty × PackagQty. It must be set
        /// before Qty for FinalQty to reflect it.
        /// </summary>
        private decimal packagQty = 0.00M;
        private decimal finalQty = 0.00M;
        private CommonMstData month = new CommonMstData();
        private CommonMstData year = new CommonMstData();
        private string narration2 = string.Empty;
        private string narration3 = string.Empty;
        private string hSN = string.Empty;

        /// <summary>
        /// Owning view model. The Net rule calls its UpdateFooterData, so it must be non-null
        /// whenever Net can change.
        /// </summary>
        public SMInventoryViewModel _viewModel;
        /// <summary>
        /// Lookup helper the Product rule uses to fetch base-unit data and the photo path by
        /// product Id.
        /// </summary>
        private MasterPropertiesHelper _mph;
        private ListHelper lh;

        public string HSN {
            get { return hSN; }
            set { hSN = value; FirePropertyChanges("HSN"); }
        }

        public string Narration3 {
            get { return narration3; }
            set { narration3 = value; FirePropertyChanges("Narration3"); }
        }

        public string Narration2 {
            get { return narration2; }
            set { narration2 = value; FirePropertyChanges("Narration2"); }
        }

        /// <summary>
        /// Changing this alone does not recompute FinalQty; only a Qty change does.
        /// </summary>
        public decimal PackagQty {
            get { return packagQty; }
            set { packagQty = value; FirePropertyChanges("PackagQty"); }
        }

        /// <summary>
        /// Derived by the Qty rule, so a direct assignment here is overwritten on the next Qty
        /// change.
        /// </summary>
        public decimal FinalQty {
            get { return finalQty; }
            set { finalQty = value; FirePropertyChanges("FinalQty"); }
        }

        public CommonMstData Executive {
            get { return executive; }
            set { executive = value; FirePropertyChanges("Executive"); }
        }

        public string Remarks {
            get { return remarks; }
            set { remarks = value; FirePropertyChanges("Remarks"); }
        }

        public string Broker {
            get { return broker; }
            set { broker = value; FirePropertyChanges("Broker"); }
        }

        public string Waybill {
            get { return waybill; }
            set { waybill = value; FirePropertyChanges("Waybill"); }
        }

        public string Vehicle {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanges("Vehicle"); }
        }

        public string Driver {
            get { return driver; }
            set { driver = value; FirePropertyChanges("Driver"); }
        }

        public string RefBillNo {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanges("RefBillNo"); }
        }

        public DateTime RefBillDate {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanges("RefBillDate"); }
        }

        /// <summary>
        /// Formatted view of RefBillDate. Changing the date raises only the name RefBillDate, never
        /// this one.
        /// </summary>
        public string RefBillDateAsString {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public CommonMstData CostCentre {
            get { return costCentre; }
            set { costCentre = value; FirePropertyChanges("CostCentre"); }
        }

        public CommonMstData VoucherType {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanges("VoucherType"); }
        }

        public CommonMstData Account {
            get { return account; }
            set { account = value; FirePropertyChanges("Account"); }
        }

        public DateTime Date {
            get { return date; }
            set { date = value; FirePropertyChanges("Date"); }
        }

        /// <summary>
        /// DateAsString and DateAsddMMyyyy are read-only renderings of Date. Changing Date raises
        /// only "Date", not these names.
        /// </summary>
        public string DateAsString {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsddMMyyyy {
            get { return date.ToString("dd-MM-yyyy"); }
        }

        public string ToolTip {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanges("ToolTip"); }
        }

        public string ErrorLabel {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanges("ErrorLabel"); }
        }

        /// <summary>
        /// DiscRate, Disc, the discount percentages, CashDisc and the tax fields are plain stored
        /// values. None of them takes part in the Net cascade in FirePropertyChanges.
        /// </summary>
        public Decimal DiscRate {
            get { return discRate; }
            set { discRate = value; FirePropertyChanges("DiscRate"); }
        }

        public Decimal Disc {
            get { return disc; }
            set { disc = value; FirePropertyChanges("Disc"); }
        }

        public bool NewPLUCode {
            get { return newPLUCode; }
            set { newPLUCode = value; FirePropertyChanges("NewPLUCode"); }
        }

        public bool IsDuplicate {
            get { return isDuplicate; }
            set { isDuplicate = value; FirePropertyChanges("IsDuplicate"); }
        }

        public decimal AvailableQty {
            get { return availableQty; }
            set { availableQty = value; FirePropertyChanges("AvailableQty"); }
        }

        public string ExpDate {
            get { return expDate; }
            set { expDate = value; FirePropertyChanges("ExpDate"); }
        }

        public string ProductGroup {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanges("ProductGroup"); }
        }

        public string ImagePath {
            get { return imagePath; }
            set { imagePath = value; FirePropertyChanges("ImagePath"); }
        }

        public string Description {
            get { return description; }
            set { description = value; FirePropertyChanges("Description"); }
        }

        public int IsNonInventory {
            get { return isNonInventory; }
            set { isNonInventory = value; FirePropertyChanges("IsNonInventory"); }
        }

        public string LineInfo {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanges("LineInfo"); }
        }

        public long IsSerialNoProduct {
            get { return isSerialNoProduct; }
            set { isSerialNoProduct = value; FirePropertyChanges("IsSerialNoProduct"); }
        }

        /// <summary>
        /// Setting Net, whether from the CPValue rule or directly, calls the view model's
        /// UpdateFooterData.
        /// </summary>
        public decimal Net {
            get { return net; }
            set { net = value; FirePropertyChanges("Net"); }
        }

        public int RNo {
            get { return rNo; }
            set { rNo = value; FirePropertyChanges("RNo"); }
        }

        public DateTime ExpiryDate {
            get { return expiryDate; }
            set { expiryDate = value; FirePropertyChanges("ExpiryDate"); }
        }

        public string ExpiryDateAsyyyyMMdd {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }

        public string ExpiryDateAsddMMyyyy {
            get { return expiryDate.ToString("dd-MM-yyyy"); }
        }

        /// <summary>
        /// Returns the same yyyy-MM-dd text as ExpiryDateAsyyyyMMdd.
        /// </summary>
        public string ExpiryDateAsString {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Assigning a product starts the lookup cascade in FirePropertyChanges. A null assignment
        /// is replaced by an empty CommonMstData.
        /// </summary>
        public CommonMstData Product {
            get { return product; }
            set { product = value; FirePropertyChanges("Product"); }
        }

        public CommonMstData ContraAccount {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanges("ContraAccount"); }
        }

        public CommonMstData Unit {
            get { return unit; }
            set {
                unit = value; FirePropertyChanges("Unit");
            }
        }

        public CommonMstData StorageBin {
            get { return storageBin; }
            set { storageBin = value; FirePropertyChanges("StorageBin"); }
        }

        public string SKUCode {
            get { return skuCode; }
            set { skuCode = value; FirePropertyChanges("SKUCode"); }
        }

        public string PLUCode {
            get { return pluCode; }
            set { pluCode = value; FirePropertyChanges("PLUCode"); }
        }

        public string EANCode {
            get { return eanCode; }
            set { eanCode = value; FirePropertyChanges("EANCode"); }
        }

        /// <summary>
        /// A new basic cost is copied into CostPrice, which then recomputes CPValue and Net.
        /// </summary>
        public decimal BasicCost {
            get { return basicCost; }
            set { basicCost = value; FirePropertyChanges("BasicCost"); }
        }

        public decimal CostPrice {
            get { return costPrice; }
            set { costPrice = value; FirePropertyChanges("CostPrice"); }
        }

        public Decimal MRP {
            get { return mrp; }
            set { mrp = value; FirePropertyChanges("MRP"); }
        }

        public decimal SalesPrice {
            get { return salesPrice; }
            set { salesPrice = value; FirePropertyChanges("SalesPrice"); }
        }

        public decimal SalesDiscount {
            get { return salesDiscount; }
            set { salesDiscount = value; FirePropertyChanges("SalesDiscount"); }
        }

        public decimal WSPrice {
            get { return wsPrice; }
            set { wsPrice = value; FirePropertyChanges("WSPrice"); }
        }

        /// <summary>
        /// Worked example: Qty 4 with PackagQty 12 and CostPrice 2.50 gives FinalQty 48, CPValue
        /// 10.00 and Net 10.00, followed by a footer refresh.
        /// </summary>
        public decimal Qty {
            get { return qty; }
            set { qty = value; FirePropertyChanges("Qty"); }
        }

        public decimal FreeQty {
            get { return freeQty; }
            set { freeQty = value; FirePropertyChanges("FreeQty"); }
        }

        /// <summary>
        /// Computed as Qty × CostPrice by the Qty and CostPrice rules, without FreeQty, discount or
        /// tax fields. Setting it copies the value into Net.
        /// </summary>
        public decimal CPValue {
            get { return cpValue; }
            set { cpValue = value; FirePropertyChanges("CPValue"); }
        }

        public decimal Disc1Percentage {
            get { return disc1Percentage; }
            set { disc1Percentage = value; FirePropertyChanges("Disc1Percentage"); }
        }

        public decimal Disc2Percentage {
            get { return disc2Percentage; }
            set { disc2Percentage = value; FirePropertyChanges("Disc2Percentage"); }
        }

        public decimal CDPercentage {
            get { return cdPercentage; }
            set { cdPercentage = value; FirePropertyChanges("CDPercentage"); }
        }

        public decimal CashDisc {
            get { return cashDisc; }
            set { cashDisc = value; FirePropertyChanges("CashDisc"); }
        }

        public decimal TaxPercentage {
            get { return taxPercentage; }
            set { taxPercentage = value; FirePropertyChanges("TaxPercentage"); }
        }

        public decimal TaxValue {
            get { return taxValue; }
            set { taxValue = value; FirePropertyChanges("TaxValue"); }
        }

        public string Narration {
            get { return narration; }
            set { narration = value; FirePropertyChanges("Narration"); }
        }

        public decimal SKUQOH {
            get { return skuQOH; }
            set { skuQOH = value; FirePropertyChanges("SKUQOH"); }
        }

        public decimal PLUQty {
            get { return pluQty; }
            set { pluQty = value; FirePropertyChanges("PLUQty"); }
        }

        /// <summary>
        /// Starts with an empty handler, so the delegate is non-null and raising works with no
        /// subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (format, args) => {
        };

        /// <summary>
        /// SetExpiryDateByMonthAndYear reads the Month and Year Ids as a calendar month number and
        /// a year number.
        /// </summary>
        public CommonMstData Month {
            get { return month; }
            set { month = value; FirePropertyChanges("Month"); }
        }

        public CommonMstData Year {
            get { return year; }
            set { year = value; FirePropertyChanges("Year"); }
        }

        /// <summary>
        /// Only the view model is supplied; the helpers are created here. No notifications fire
        /// during construction because the fields keep their initial values.
        /// </summary>
        public SMInventoryBodyData(SMInventoryViewModel viewModel) {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }

        /// <summary>
        /// Raises PropertyChanged first, so subscribers see the new value, even a null that is
        /// about to be replaced. It then applies the rule for that name. Rules assign through
        /// setters, which re-enter this method, so one edit can cascade several levels: BasicCost
        /// to CostPrice to CPValue to Net to the footer refresh. Names are matched exactly and
        /// case-sensitively, and a null or empty name does nothing.
        /// </summary>
        public void FirePropertyChanges(string propertyName) {
            if(PropertyChanged != null) {
                if(!String.IsNullOrEmpty(propertyName)) {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if(propertyName == "Product") {
                        // Assigning the empty replacement re-enters this method with the name
                        // Product, which runs the lookup for it. When that call returns, this one
                        // continues and runs the lookup again with the replacement.
                        if(Product == null) {
                            Product = new CommonMstData();
                        }

                        // Fills the line from the base-unit record and photo store keyed by
                        // product Id. Description, ProductGroup and SKUCode are taken from the
                        // selected product itself.
                        MstBaseUnitData baseUnit = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        // Written to the field rather than the property, so no IsNonInventory
                        // change is raised here.
                        isNonInventory = baseUnit.IsNonInventory;
                        IsSerialNoProduct = baseUnit.IsSerialNoProduct;
                        Description = product.Description;
                        HSN = baseUnit.HSN;
                        ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                        // Setting Unit runs the Unit rule, so a null BaseUnit ends up as an empty
                        // CommonMstData.
                        Unit = baseUnit.BaseUnit;
                        ProductGroup = product.Group.Name;
                        // The SKUCode rule then copies this code into LineInfo.
                        SKUCode = product.Code;
                    } else if(propertyName == "ContraAccount") {
                        // This branch and the similar ones below only swap a null assignment for
                        // an empty CommonMstData. The swap re-enters this method once and then
                        // stops, because the value is no longer null.
                        if(ContraAccount == null) {
                            ContraAccount = new CommonMstData();
                        }
                    } else if(propertyName == "Account") {
                        if(Account == null) {
                            Account = new CommonMstData();
                        }
                    } else if(propertyName == "VoucherType") {
                        if(VoucherType == null) {
                            VoucherType = new CommonMstData();
                        }
                    } else if(propertyName == "CostCentre") {
                        if(CostCentre == null) {
                            CostCentre = new CommonMstData();
                        }
                    } else if(propertyName == "Executive") {
                        if(Executive == null) {
                            Executive = new CommonMstData();
                        }
                    } else if(propertyName == "Unit") {
                        if(Unit == null) {
                            Unit = new CommonMstData();
                        }
                    } else if(propertyName == "StorageBin") {
                        if(StorageBin == null) {
                            StorageBin = new CommonMstData();
                        }
                    } else if(propertyName.Equals("Qty")) {
                        // Both products read the stored fields, so they use the packaging quantity
                        // and cost price already in place at the moment Qty changes.
                        FinalQty = qty * packagQty;
                        CPValue = qty * costPrice;
                    } else if(propertyName.Equals("BasicCost")) {
                        // Cost price is reset to the basic cost on every BasicCost change,
                        // overwriting any cost price entered separately.
                        CostPrice = basicCost;
                    } else if(propertyName.Equals("CostPrice")) {
                        CPValue = qty * costPrice;
                    } else if(propertyName.Equals("CPValue")) {
                        Net = cpValue;
                    } else if(propertyName.Equals("Net")) {
                        // End of the value cascade. Every Net change, including each one caused by
                        // Qty, BasicCost or CostPrice edits, triggers a footer recomputation in
                        // the view model.
                        _viewModel.UpdateFooterData();
                    } else if(propertyName.Equals("ExpiryDate")) {
                        // Keeps the ExpDate text in step with ExpiryDate, in dd-MM-yyyy form.
                        ExpDate = ExpiryDateAsddMMyyyy;
                    } else if(propertyName.Equals("SKUCode")) {
                        // LineInfo mirrors the SKU code, including the one filled in by the
                        // Product rule.
                        LineInfo = skuCode;
                    } else if(propertyName.Equals("Month")) {
                        if(Month == null) {
                            Month = new CommonMstData();
                        }
                        // Runs on every Month change, so while no year is chosen this resets the
                        // expiry date.
                        SetExpiryDateByMonthAndYear();
                    } else if(propertyName.Equals("Year")) {
                        if(Year == null) {
                            Year = new CommonMstData();
                        }
                        SetExpiryDateByMonthAndYear();
                    }
                }
            }
        }

        /// <summary>
        /// Sets ExpiryDate to the last day of the month given by Month.Id and Year.Id when both are
        /// positive, and otherwise resets it to the initial value. Setting ExpiryDate also
        /// refreshes ExpDate. DateTime.DaysInMonth throws ArgumentOutOfRangeException when the
        /// month is not 1–12 or the year is outside 1–9999. Month and Year are non-null here
        /// whenever they were set through their setters, which replace null first.
        /// </summary>
        public void SetExpiryDateByMonthAndYear() {
            if(Month.Id > 0 && Year.Id > 0) {
                int date = 0;
                string expDate = string.Empty;
                int gYear = Convert.ToInt32(Year.Id);
                int gMonth = Convert.ToInt32(Month.Id);

                date = DateTime.DaysInMonth(gYear, gMonth);
                // Builds unpadded day-month-year text, which the d-M-yyyy pattern accepts. For
                // example, Month.Id 4 gives 30 days, so the text is 30-4- followed by the year.
                expDate = date + "-" + gMonth + "-" + gYear;
                ExpiryDate = DateTime.ParseExact(expDate, "d-M-yyyy", CultureInfo.InvariantCulture);
            } else {
                // Same value the expiryDate field starts with.
                ExpiryDate = Convert.ToDateTime("1800-01-01 00:00:00.000");
            }
        }
    }
}
