/*
 * Carries the values for one job-card invoice report row and its related payment and header
 * entries as a bindable object. These include voucher and branch details, vehicle and customer
 * details, per-line rates and tax amounts, labour-charge tax totals, bill totals and payment
 * figures. Each property wraps a private field set to an empty string, zero or the current time.
 * Many setters call FireProperyChanged, which raises PropertyChanged only when a handler is
 * attached and the name is non-empty; the rest store silently. The class computes none of its
 * totals: gross, tax, net and balance figures are only what outside code last assigned.
 */
using System;
using System.ComponentModel;
namespace PrivoLia
{
    /// <summary>
    /// The class implements INotifyPropertyChanged for data binding. Only properties whose setters
    /// call FireProperyChanged update bound views on their own; silent ones need a rebind or a
    /// manual refresh.
    /// </summary>
    public class JobcardInvoiceReportData:INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// Both dates start at construction time, including time of day. FromDateAsyyyyMMdd and
        /// ToDateAsyyyyMMdd expose them without the time part.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        string date = string.Empty;
        string vS=string.Empty;
        string vN = string.Empty;
        /// <summary>
        /// menuItemId starts at 0. Its setter notifies, so a view bound to it sees updates made
        /// from code.
        /// </summary>
        int menuItemId = 0;
        string voucherNo = string.Empty;
        string branch = string.Empty;
        string location = string.Empty;
        string salesAccount = string.Empty;
        string taxClass = string.Empty;
        string priceList = string.Empty;
        string voucherType = string.Empty;
        /// <summary>
        /// String.Empty and string.Empty are the same value, so jobcardNo starts empty like the
        /// other text fields.
        /// </summary>
        string jobcardNo = String.Empty;
        string jCBVoucherNo = string.Empty;
        

        string vehicle = string.Empty;
        string vehicleGroup = string.Empty;
        string modelNo = string.Empty;
        string vehicleCode = string.Empty;
        string vehicleDescription = string.Empty;
        string engNo = string.Empty;
        string chassisNo = string.Empty;
        string serviceType = string.Empty;
        string couponNo = string.Empty;

        string customer=string.Empty;
        string customerGroup = string.Empty;
        string mobileNo = string.Empty;

        string deliveryDate = string.Empty;
        string deliveryTime = string.Empty;
        string refBillNo = string.Empty;
        string refBillDate = string.Empty;
        /// <summary>
        /// nextServiceKms is an int, while currentKms and avgKmsPerDay are decimals. Code that
        /// combines them must convert explicitly, and a decimal-to-int conversion truncates the
        /// fraction.
        /// </summary>
        int nextServiceKms = 0;
        string remarks = string.Empty;

        string serviceExecutive = string.Empty;
        decimal serviceExecutiveCommission = 0;
        string executive = string.Empty;
        decimal executiveCommission = 0;

        /// <summary>
        /// Money and quantity fields are decimal, so base-ten amounts such as 0.1 are held exactly
        /// and sums do not pick up binary rounding noise.
        /// </summary>
        decimal qty = 0;
        decimal gross = 0;
        decimal inclGross = 0;
        decimal disc = 0;
        decimal inclDisc = 0;
        decimal assVal = 0;
        decimal st = 0;
        decimal edCess = 0;
        decimal shEdCess = 0;
        decimal vat = 0;
        decimal cst = 0;
        decimal inventoryNet = 0;
        decimal nonInventoryNet = 0;
        decimal net = 0;
        /// <summary>
        /// The lc-prefixed fields form a second set alongside gross, disc, assVal, the taxes and
        /// net. Nothing in this class links the two sets or keeps them in step.
        /// </summary>
        decimal lcGross = 0;
        decimal inclLCGross = 0;
        decimal lcDisc = 0;
        decimal inclLCDisc = 0;
        decimal lcAssVal = 0;
        decimal lcST = 0;
        decimal lcVAT = 0;
        decimal lcCST = 0;
        decimal lcNet = 0;
        decimal amount = 0;
        /// <summary>
        /// These labour-charge totals are held apart from the line-level st, edCess and shEdCess.
        /// Each is set independently and none is recalculated here.
        /// </summary>
        decimal labourChargesST = 0;
        decimal labourChargesEDCess = 0;
        decimal labourChargesSHEdCess = 0;
        decimal labourChargesNet = 0;
        /// <summary>
        /// totalNet, billDisc, roundoff and billValue are independent fields. For example, setting
        /// TotalNet to 100 and Roundoff to 0.4 leaves BillValue unchanged until something assigns
        /// it.
        /// </summary>
        decimal totalNet = 0;
        decimal billDisc = 0;
        decimal roundoff = 0;
        decimal billValue = 0;

        /// <summary>
        /// The advance, adjusted, payment, balance and refund fields are not derived from one
        /// another. Balance keeps whatever value was assigned, even after Payment changes.
        /// </summary>
        decimal advance = 0;
        decimal adjusted = 0;
        decimal payment = 0;
        decimal balance = 0;
        decimal refund = 0;

        /// <summary>
        /// The five formula fields hold text only. Nothing in this class parses or evaluates them.
        /// </summary>
        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        string formula4 = string.Empty;
        string formula5 = string.Empty;

        //Additional datas for payment entry
        string againestVoucherNo = string.Empty;
        /// <summary>
        /// labourContraAccount raises no notification. The other fields in this payment group
        /// (documentStructure, the insurance account and the two amounts) do notify.
        /// </summary>
        string labourContraAccount = string.Empty;
        string documentStructure = string.Empty;
        string insuranceCompanyAccount = string.Empty;
        decimal insuranceCompanyAmount = 0;
        decimal customerAmount = 0;

        //datas for HeaderControlData
        string mileage = string.Empty;
        /// <summary>
        /// The mileage header values are stored independently. DaysForNextService and
        /// NextServiceDate are not worked out here from CurrentKms or AvgKmsPerDay.
        /// </summary>
        decimal currentKms = 0;
        decimal avgKmsPerDay = 0;
        int daysForNextService = 0;
        string nextServiceDate = string.Empty;
        string insuranceDueDate = string.Empty;

        //for line info
        string product = string.Empty;
        string productGroup = string.Empty;
        string code = string.Empty;
        string description = string.Empty;
        string issueType = string.Empty;
        string claim = string.Empty;
        /// <summary>
        /// The per-line rate fields start at 0. A consumer that computes amounts from them gets
        /// zero tax or discount for any rate that was never set.
        /// </summary>
        decimal rate = 0;
        decimal inclRate = 0;
        decimal discRate = 0;
        decimal stRate = 0;
        decimal edCessRate = 0;
        decimal shEdCessRate = 0;
        decimal vatRate = 0;
        decimal cstRate = 0;
        decimal lcRate = 0;
        decimal inclLCRate = 0;
        decimal lcDiscRate = 0;
        decimal lcSTRate = 0;
        decimal lcVATRate = 0;
        decimal lcCSTRate = 0;

        string lineInfo = string.Empty;
        /// <summary>
        /// inclusive is an int rather than a bool. Any integer is stored as given; this class
        /// attaches no meaning to particular values.
        /// </summary>
        int inclusive = 0;

        /// <summary>
        /// The cost-centre and transport fields start empty. Of these, only transactionStatus,
        /// agent and transporter have notifying setters.
        /// </summary>
        string costCentre = string.Empty;
        string driver = string.Empty;
        string vehicles = string.Empty;
        string waybill = string.Empty;
        string transactionStatus = string.Empty;
        string agent=string.Empty;
        string transporter = string.Empty;

        /// <summary>
        /// jiDate is kept as text, so no date parsing or validation happens on assignment.
        /// </summary>
        string jiDate = string.Empty;

        //EInvoicing For HSNCode
        string productHSN = string.Empty;


        #endregion
        #region Properties
        /// <summary>
        /// ProductHSN stores silently, so a view bound to it shows a new value only after a
        /// refresh.
        /// </summary>
        public string ProductHSN
        {
            get { return productHSN; }
            set { productHSN = value; }
        }
        /// <summary>
        /// JIDate raises its event even when the new text matches the old, because the setter makes
        /// no equality check.
        /// </summary>
        public string JIDate
        {
            get { return jiDate; }
            set
            {
                jiDate = value;
                FireProperyChanged("JIDate");
            }
        }
        public string Transporter
        {
            get { return transporter; }
            set 
            { 
                transporter = value;
                FireProperyChanged("Transporter");
            }
        }
        public string Agent
        {
            get { return agent; }
            set 
            { 
                agent = value;
                FireProperyChanged("Agent");
            }
        }
        public string TransactionStatus
        {
            get { return transactionStatus; }
            set 
            { 
                transactionStatus = value;
                FireProperyChanged("TransactionStatus");
            }
        }

        /// <summary>
        /// CostCentre, Driver, Vehicles and Waybill store without notification, unlike the
        /// transport fields declared just above them.
        /// </summary>
        public string CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; }
        }
        public string Driver
        {
            get { return driver; }
            set { driver = value; }
        }
        public string Vehicles
        {
            get { return vehicles; }
            set { vehicles = value; }
        }
        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; }
        }

        /// <summary>
        /// Inclusive notifies on every assignment, which lets views react when the int is switched
        /// between values.
        /// </summary>
        public int Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FireProperyChanged("Inclusive");
            }
        }
        /// <summary>
        /// LCDiscRate, InclLCDisc and LCDisc each notify on their own. Changing the rate does not
        /// update either discount amount.
        /// </summary>
        public decimal LCDiscRate
        {
            get { return lcDiscRate; }
            set 
            { 
                lcDiscRate = value;
                FireProperyChanged("LCDiscRate");
            }
        }
        public decimal InclLCDisc
        {
            get { return inclLCDisc; }
            set 
            {
                inclLCDisc = value;
                FireProperyChanged("InclLCDisc");
            }
        }
        public decimal LCDisc
        {
            get { return lcDisc; }
            set 
            { 
                lcDisc = value;
                FireProperyChanged("LCDisc");
            }
        }
        /// <summary>
        /// VehicleGroup, VehicleCode and VehicleDescription notify, while Vehicle, ModelNo, EngNo
        /// and ChassisNo further down store silently.
        /// </summary>
        public string VehicleGroup
        {
            get { return vehicleGroup; }
            set 
            { 
                vehicleGroup = value;
                FireProperyChanged("VehicleGroup");
            }
        }
        public string VehicleCode
        {
            get { return vehicleCode; }
            set 
            { 
                vehicleCode = value;
                FireProperyChanged("VehicleCode");
            }
        }
        public string VehicleDescription
        {
            get { return vehicleDescription; }
            set 
            { 
                vehicleDescription = value;
                FireProperyChanged("VehicleDescription");
            }
        }
        /// <summary>
        /// ProductGroup, Code and Description notify, whereas Product itself stores silently.
        /// </summary>
        public string ProductGroup
        {
            get { return productGroup; }
            set 
            { 
                productGroup = value;
                FireProperyChanged("ProductGroup");
            }
        }
        public string Code
        {
            get { return code; }
            set 
            { 
                code = value;
                FireProperyChanged("Code");
            }
        }
        public string Description
        {
            get { return description; }
            set 
            { 
                description = value;
                FireProperyChanged("Description");
            }
        }
        /// <summary>
        /// The Incl-prefixed rate and amount properties are plain stores alongside their non-Incl
        /// partners. Neither value is computed from the other here.
        /// </summary>
        public decimal InclLCRate
        {
            get { return inclLCRate; }
            set 
            { 
                inclLCRate = value;
                FireProperyChanged("InclLCRate");
            }
        }
        public decimal InclLCGross
        {
            get { return inclLCGross; }
            set
            {
                inclLCGross = value;
                FireProperyChanged("InclLCGross");
            }
        }

        public decimal InclDisc
        {
            get { return inclDisc; }
            set 
            { 
                inclDisc = value;
                FireProperyChanged("InclDisc");
            }
        }

        public decimal InclGross
        {
            get { return inclGross; }
            set 
            { 
                inclGross = value;
                FireProperyChanged("InclGross");
            }
        }
        public decimal InclRate
        {
            get { return inclRate; }
            set 
            { 
                inclRate = value;
                FireProperyChanged("InclRate");
            }
        }
        /// <summary>
        /// LCRate and LCGross are independent. For example, assigning LCRate 20 with Qty 3 does not
        /// set LCGross to 60; some other code must assign it.
        /// </summary>
        public decimal LCRate
        {
            get { return lcRate; }
            set 
            { 
                lcRate = value;
                FireProperyChanged("LCRate");
            }
        }
        public decimal LCGross
        {
            get { return lcGross; }
            set 
            { 
                lcGross = value;
                FireProperyChanged("LCGross");
            }
        }
        public decimal LCAssVal
        {
            get { return lcAssVal; }
            set 
            { 
                lcAssVal = value;
                FireProperyChanged("LCAssVal");
            }
        }
        public decimal LCNet
        {
            get { return lcNet; }
            set 
            { 
                lcNet = value;
                FireProperyChanged("LCNet");
            }
        }
        /// <summary>
        /// The three LC tax rates notify separately from the LC tax amounts that follow. Each pair
        /// has to be assigned explicitly.
        /// </summary>
        public decimal LCSTRate
        {
            get { return lcSTRate; }
            set 
            { 
                lcSTRate = value;
                FireProperyChanged("LCSTRate");
            }
        }
        public decimal LCVATRate
        {
            get { return lcVATRate; }
            set 
            { 
                lcVATRate = value;
                FireProperyChanged("LCVATRate");
            }
        }
        public decimal LCCSTRate
        {
            get { return lcCSTRate; }
            set 
            { 
                lcCSTRate = value;
                FireProperyChanged("LCCSTRate");
            }
        }
        public decimal LCST
        {
            get { return lcST; }
            set 
            { 
                lcST = value;
                FireProperyChanged("LCST");
            }
        }
        public decimal LCVAT
        {
            get { return lcVAT; }
            set 
            { 
                lcVAT = value;
                FireProperyChanged("LCVAT");
            }
        }
        public decimal LCCST
        {
            get { return lcCST; }
            set 
            { 
                lcCST = value;
                FireProperyChanged("LCCST");
            }
        }
        /// <summary>
        /// VS and VN are plain text properties. They raise no notification.
        /// </summary>
        public string VS
        {
            get { return vS; }
            set { vS = value; }
        }
        public string VN
        {
            get { return vN; }
            set { vN = value; }
        }

        /// <summary>
        /// AssVal notifies but is not computed from Gross and Disc here.
        /// </summary>
        public decimal AssVal
        {
            get { return assVal; }
            set 
            { 
                assVal = value;
                FireProperyChanged("AssVal");
            }
        }
        /// <summary>
        /// BillDisc, NonInventoryNet and InventoryNet are stored as given. Nothing here adds the
        /// two nets together.
        /// </summary>
        public decimal BillDisc
        {
            get { return billDisc; }
            set 
            { 
                billDisc = value;
                FireProperyChanged("BillDisc");
            }
        }
        public decimal NonInventoryNet
        {
            get { return nonInventoryNet; }
            set 
            { 
                nonInventoryNet = value;
                FireProperyChanged("NonInventoryNet");
            }
        }
        
        public decimal InventoryNet
        {
            get { return inventoryNet; }
            set 
            { 
                inventoryNet = value;
                FireProperyChanged("InventoryNet");
            }
        }
        
        /// <summary>
        /// Refund, Payment and Adjusted notify one by one. Setting several of them in turn raises
        /// one event per property, in the order they are assigned.
        /// </summary>
        public decimal Refund
        {
            get { return refund; }
            set 
            { 
                refund = value;
                FireProperyChanged("Refund");
            }
        }
        public decimal Payment
        {
            get { return payment; }
            set 
            { 
                payment = value;
                FireProperyChanged("Payment");
            }
        }
        public decimal Adjusted
        {
            get { return adjusted; }
            set 
            { 
                adjusted = value;
                FireProperyChanged("Adjusted");
            }
        }

        /// <summary>
        /// The two commission amounts notify, but the executive names they belong to
        /// (ServiceExecutive and Executive) store silently.
        /// </summary>
        public decimal ServiceExecutiveCommission
        {
            get { return serviceExecutiveCommission; }
            set 
            { 
                serviceExecutiveCommission = value;
                FireProperyChanged("ServiceExecutiveCommission");
            }
        }
        public decimal ExecutiveCommission
        {
            get { return executiveCommission; }
            set 
            { 
                executiveCommission = value;
                FireProperyChanged("ExecutiveCommission");
            }
        }
        public decimal TotalNet
        {
            get { return totalNet; }
            set 
            { 
                totalNet = value;
                FireProperyChanged("TotalNet");
            }
        }
        /// <summary>
        /// NextServiceDate is text and is not worked out from DaysForNextService.
        /// </summary>
        public string NextServiceDate
        {
            get { return nextServiceDate; }
            set 
            { 
                nextServiceDate = value;
                FireProperyChanged("NextServiceDate");
            }
        }
        /// <summary>
        /// Advance notifies on assignment. It does not change Balance.
        /// </summary>
        public decimal Advance
        {
            get { return advance; }
            set 
            { 
                advance = value;
                FireProperyChanged("Advance");
            }
        }
        public decimal CurrentKms
        {
            get { return currentKms; }
            set 
            { 
                currentKms = value;
                FireProperyChanged("CurrentKms");
            }
        }
        public decimal AvgKmsPerDay
        {
            get { return avgKmsPerDay; }
            set 
            { 
                avgKmsPerDay = value;
                FireProperyChanged("AvgKmsPerDay");
            }
        }
        public int DaysForNextService
        {
            get { return daysForNextService; }
            set 
            { 
                daysForNextService = value;
                FireProperyChanged("DaysForNextService");
            }
        }
        /// <summary>
        /// DocumentStructure and the insurance and customer amounts are kept side by side. Nothing
        /// here checks that InsuranceCompanyAmount plus CustomerAmount matches any total.
        /// </summary>
        public string DocumentStructure
        {
            get { return documentStructure; }
            set 
            { 
                documentStructure = value;
                FireProperyChanged("DocumentStructure");
            }
        }
        public decimal CustomerAmount
        {
            get { return customerAmount; }
            set 
            { 
                customerAmount = value;
                FireProperyChanged("CustomerAmount");
            }
        }
        public decimal InsuranceCompanyAmount
        {
            get { return insuranceCompanyAmount; }
            set 
            { 
                insuranceCompanyAmount = value;
                FireProperyChanged("InsuranceCompanyAmount");
            }
        }
        public string InsuranceCompanyAccount
        {
            get { return insuranceCompanyAccount; }
            set 
            { 
                insuranceCompanyAccount = value;
                FireProperyChanged("InsuranceCompanyAccount");
            }
        }
        public string InsuranceDueDate
        {
            get { return insuranceDueDate; }
            set 
            { 
                insuranceDueDate = value;
                FireProperyChanged("InsuranceDueDate");
            }
        }
        /// <summary>
        /// Roundoff is stored as given. No rounding is applied to BillValue or TotalNet here.
        /// </summary>
        public decimal Roundoff
        {
            get { return roundoff; }
            set 
            { 
                roundoff = value;
                FireProperyChanged("Roundoff");
            }
        }
        public decimal Balance
        {
            get { return balance; }
            set 
            { 
                balance = value;
                FireProperyChanged("Balance");
            }
        }

        /// <summary>
        /// RefBillNo and RefBillDate notify in this class. RefBillDate is text, so any date format
        /// is accepted.
        /// </summary>
        public string RefBillNo
        {
            get { return refBillNo; }
            set 
            { 
                refBillNo = value;
                FireProperyChanged("RefBillNo");
            }
        }
        public string RefBillDate
        {
            get { return refBillDate; }
            set 
            { 
                refBillDate = value;
                FireProperyChanged("RefBillDate");
            }
        }
        /// <summary>
        /// Amount is a separate notifying value. It is not tied to Net or TotalNet.
        /// </summary>
        public decimal Amount
        {
            get { return amount; }
            set 
            { 
                amount = value;
                FireProperyChanged("Amount");
            }
        }
        public int MenuItemId
        {
            get { return menuItemId; }
            set 
            { 
                menuItemId = value;
                FireProperyChanged("MenuItemId");
            }
        }
        /// <summary>
        /// The field is assigned before notifying, so handlers read the new date. The formatted
        /// FromDateAsyyyyMMdd raises no event of its own.
        /// </summary>
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }
        public string FromDateAsyyyyMMdd
        {
            get
            {
                // The custom format zero-pads month and day, so month 3, day 7 produces "-03-07"
                // after the year, and the time of day is dropped.
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// AgainestVoucherNo notifies, unlike VoucherNo and JCBVoucherNo below.
        /// </summary>
        public string AgainestVoucherNo
        {
            get { return againestVoucherNo; }
            set
            {
                againestVoucherNo = value;
                FireProperyChanged("AgainestVoucherNo");
            }
        }
        /// <summary>
        /// Date through Location store silently. Views bound to these header fields must be
        /// refreshed by the caller after a change made from code.
        /// </summary>
        public string Date
        {
            get { return date; }
            set { date = value; }
        }
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        public string JCBVoucherNo
        {
            get { return jCBVoucherNo; }
            set { jCBVoucherNo = value; }
        }
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }
        public string LabourContraAccount
        {
            get { return labourContraAccount; }
            set { labourContraAccount = value; }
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
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }
        public string ServiceExecutive
        {
            get { return serviceExecutive; }
            set { serviceExecutive = value; }
        }
        public string JobcardNo
        {
            get { return jobcardNo; }
            set { jobcardNo = value; }
        }
        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; }
        }
        public string ModelNo
        {
            get { return modelNo; }
            set { modelNo = value; }
        }
        public string EngNo
        {
            get { return engNo; }
            set { engNo = value; }
        }
        public string ChassisNo
        {
            get { return chassisNo; }
            set { chassisNo = value; }
        }
        public string Customer
        {
            get { return customer; }
            set { customer = value; }
        }
        public string CustomerGroup
        {
            get { return customerGroup; }
            set { customerGroup = value; }
        }
        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; }
        }
        public string ServiceType
        {
            get { return serviceType; }
            set { serviceType = value; }
        }
        public string CouponNo
        {
            get { return couponNo; }
            set { couponNo = value; }
        }
        public string Mileage
        {
            get { return mileage; }
            set { mileage = value; }
        }
        /// <summary>
        /// NextServiceKms stores silently even though the other next-service values notify.
        /// </summary>
        public int NextServiceKms
        {
            get { return nextServiceKms; }
            set { nextServiceKms = value; }
        }
        public string DeliveryDate
        {
            get { return deliveryDate; }
            set { deliveryDate = value; }
        }
        public string DeliveryTime
        {
            get { return deliveryTime; }
            set { deliveryTime = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }
        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        //for line info
        public string Product
        {
            // Product, IssueType and Claim store silently, while the numeric line values that
            // follow notify.
            get { return product; }
            set { product = value; }
        }
        public string IssueType
        {
            get { return issueType; }
            set { issueType = value; }
        }
        public string Claim
        {
            get { return claim; }
            set { claim = value; }
        }
        public decimal Qty
        {
            get { return qty; }
            set 
            { 
                // Qty notifies, but Gross is not recalculated. With Rate 50, setting Qty to 2
                // leaves Gross at whatever was last assigned rather than 100.
                qty = value;
                FireProperyChanged("Qty");
            }
        }
        public decimal Rate
        {
            get { return rate; }
            set 
            { 
                // Rate notifies alone. Gross, Disc, the taxes and Net are each left as they were.
                rate = value;
                FireProperyChanged("Rate");
            }
        }
        public decimal Gross
        {
            get { return gross; }
            set 
            { 
                gross = value;
                FireProperyChanged("Gross");
            }
        }
        public decimal DiscRate
        {
            get { return discRate; }
            set 
            { 
                // DiscRate and Disc are separate. A DiscRate of 10 does not turn a Gross of 200
                // into a Disc of 20 here.
                discRate = value;
                FireProperyChanged("DiscRate");
            }
        }
        public decimal Disc
        {
            get { return disc; }
            set 
            { 
                disc = value;
                FireProperyChanged("Disc");
            }
        }
        public decimal STRate
        {
            get { return stRate; }
            set 
            { 
                // Each tax rate is paired with an amount property. The amounts (ST, Vat, CST) are
                // never derived from the rates inside this class.
                stRate = value;
                FireProperyChanged("STRate");
            }
        }
        public decimal ST
        {
            get { return st; }
            set 
            { 
                st = value;
                FireProperyChanged("ST");
            }
        }
        public decimal VatRate
        {
            get { return vatRate; }
            set 
            { 
                vatRate = value;
                FireProperyChanged("VatRate");
            }
        }
        public decimal CSTRate
        {
            get { return cstRate; }
            set 
            { 
                cstRate = value;
                FireProperyChanged("CSTRate");
            }
        }
        public decimal Vat
        {
            get { return vat; }
            set 
            { 
                vat = value;
                FireProperyChanged("Vat");
            }
        }
        public decimal CST
        {
            get { return cst; }
            set 
            { 
                cst = value;
                FireProperyChanged("CST");
            }
        }
        public decimal Net
        {
            get { return net; }
            set 
            { 
                // Net notifies on assignment and holds whatever value outside code computed for
                // the line.
                net = value;
                FireProperyChanged("Net");
            }
        }
        public string SalesAccount
        {
            get { return salesAccount; }
            // SalesAccount stores silently, so a bound account picker will not see changes made
            // from code.
            set { salesAccount = value; }
        }
        public string Formula1
        {
            get { return formula1; }
            set 
            { 
                // Each formula setter notifies under its own name. The text is not checked or
                // evaluated.
                formula1 = value;
                FireProperyChanged("Formula1");
            }
        }
        public string Formula2
        {
            get { return formula2; }
            set 
            { 
                formula2 = value;
                FireProperyChanged("Formula2");
            }
        }
        public string Formula3
        {
            get { return formula3; }
            set 
            { 
                formula3 = value;
                FireProperyChanged("Formula3");
            }
        }
        public string Formula4
        {
            get { return formula4; }
            set 
            { 
                formula4 = value;
                FireProperyChanged("Formula4");
            }
        }
        public string Formula5
        {
            get { return formula5; }
            set 
            { 
                formula5 = value;
                FireProperyChanged("Formula5");
            }
        }
        public decimal BillValue
        {
            get { return billValue; }
            set 
            { 
                // BillValue notifies but is not summed from TotalNet, BillDisc and Roundoff.
                billValue = value;
                FireProperyChanged("BillValue");
            }
        }

        //For Labourcharges
        public decimal EdCessRate
        {
            // EdCessRate, EdCess, SHEdCessRate and SHEdCess are independent notifying values.
            // Changing a rate leaves its amount unchanged.
            get { return edCessRate; }
            set 
            { 
                edCessRate = value;
                FireProperyChanged("EdCessRate");
            }
        }
        public decimal EdCess
        {
            get { return edCess; }
            set 
            { 
                edCess = value;
                FireProperyChanged("EdCess");
            }
        }
        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set 
            { 
                shEdCessRate = value;
                FireProperyChanged("SHEdCessRate");
            }
        }
        public decimal SHEdCess
        {
            get { return shEdCess; }
            set 
            { 
                shEdCess = value;
                FireProperyChanged("SHEdCess");
            }
        }

        //Secondary calculated values fo labourcharges
        public decimal LabourChargesST
        {
            // The LabourCharges totals are assigned from outside, separately from the line-level
            // ST and cess amounts.
            get { return labourChargesST; }
            set 
            { 
                labourChargesST = value;
                FireProperyChanged("LabourChargesST");
            }
        }
        public decimal LabourChargesEDCess
        {
            get { return labourChargesEDCess; }
            set 
            { 
                labourChargesEDCess = value;
                FireProperyChanged("LabourChargesEDCess");
            }
        }
        public decimal LabourChargesSHEdCess
        {
            get { return labourChargesSHEdCess; }
            set 
            { 
                labourChargesSHEdCess = value;
                FireProperyChanged("LabourChargesSHEdCess");
            }
        }
        public decimal LabourChargesNet
        {
            get { return labourChargesNet; }
            set 
            { 
                // LabourChargesNet is stored as given and does not include or update TotalNet.
                labourChargesNet = value;
                FireProperyChanged("LabourChargesNet");
            }
        }


        #endregion
        #region Constructors

        /// <summary>
        /// The constructor does nothing, so every starting value comes from the field initializers
        /// above.
        /// </summary>
        public JobcardInvoiceReportData() { }

        #endregion
        /// <summary>
        /// The event is null until a handler subscribes, which is why FireProperyChanged checks it
        /// first.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Notifying setters call this after assigning their field. It raises PropertyChanged with
        /// the given name.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // With no subscriber attached, no event is raised.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing. All the names passed in this class are
                // non-empty literals.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The handler runs on the calling thread before the setter returns, so
                    // anything it does, such as reading other properties, sees the object
                    // mid-update.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Branch")
                    {
                    }
                }
            }
        }
    }
}
