/*
 * Holds one record of imported vehicle sales or report data as a flat bag of properties, each
 * backed by a private field declared at the bottom of the class. Strings start as string.Empty,
 * numbers as zero, and FromDate and ToDate as the time the instance was built. Setters only store
 * the value; none validate, convert or compute one field from another. Some setters also call
 * FireProperyChanged to raise PropertyChanged under the property's own name, while the rest store
 * silently, so bound views see later changes to a silent property only if they read it again.
 * FromDateAsyyyyMMdd and ToDateAsyyyyMMdd are read-only text views of the two dates.
 */
using System;

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace PrivoLia
{
    /// <summary>
    /// There is no constructor, so field initializers set every default, and no setter compares old
    /// and new values, so assigning the same value again still raises the event for notifying
    /// properties.
    /// </summary>
    public class ImportVehicleSalesReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Plain store with no notification, like most text fields here; a view bound to it will
        /// not refresh when it is assigned after binding.
        /// </summary>
        public string ProductHSN
        {
            get { return productHSN; }
            set { productHSN = value; }
        }
        /// <summary>
        /// Unlike ProductHSN above, this decimal raises PropertyChanged with its own name, so bound
        /// cells refresh when it is set.
        /// </summary>
        public decimal ActualRate
        {
            get { return actualRate; }
            set
            {
                actualRate = value;
                FireProperyChanged("ActualRate");
            }
        }
        /// <summary>
        /// Disbursement, LoyalityBonus and CorDisc each notify on their own; none of them feeds or
        /// is derived from another field.
        /// </summary>
        public decimal Disbursement
        {
            get { return disbursement; }
            set
            {
                disbursement = value;
                FireProperyChanged("Disbursement");
            }
        }
        public decimal LoyalityBonus
        {
            get { return loyalityBonus; }
            set
            {
                loyalityBonus = value;
                FireProperyChanged("LoyalityBonus");
            }
        }
        public decimal CorDisc
        {
            get { return corDisc; }
            set
            {
                corDisc = value;
                FireProperyChanged("CorDisc");
            }
        }


        /// <summary>
        /// One of two int properties; any value, negative included, is stored, since no range is
        /// checked.
        /// </summary>
        public int StockAge
        {
            get { return stockAge; }
            set
            {
                stockAge = value;
                FireProperyChanged("StockAge");
            }
        }

        /// <summary>
        /// Notifies on change; nothing in this class reads it, so its meaning comes only from the
        /// code that sets it.
        /// </summary>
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
        /// Free text; no set of allowed statuses is enforced here, and any string, null included,
        /// is stored and announced.
        /// </summary>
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
        /// ToBranch, ToLocation and ToStorageBin are separate from Branch, Location and StorageBin;
        /// setting one never touches the other, and none of the six notifies.
        /// </summary>
        public string ToBranch
        {
            get { return toBranch; }
            set { toBranch = value; }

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
        /// The chassis narration and the battery, engine, key and wheel fields are plain text
        /// without notification, whereas ChassisNo further down does raise PropertyChanged.
        /// </summary>
        public string ChassisNarration
        {
            get { return chassisNarration; }
            set { chassisNarration = value; }

        }
        public string BatteryNo
        {
            get { return batteryNo; }
            set { batteryNo = value; }

        }
        public string EngNo
        {
            get { return engNo; }
            set { engNo = value; }

        }
        public string KeyNo
        {
            get { return keyNo; }
            set { keyNo = value; }

        }

        public string WheelType
        {
            get { return wheelType; }
            set { wheelType = value; }

        }
        public string BatteryMake
        {
            get { return batteryMake; }
            set { batteryMake = value; }
        }
        /// <summary>
        /// Held as text, unlike the decimal CorDisc and Disc, so any numeric use must parse it
        /// outside this class.
        /// </summary>
        public string CDisc
        {
            get { return cDisc; }
            set { cDisc = value; }
        }
        public string AutoStart
        {
            get { return autoStart; }
            set { autoStart = value; }
        }
        /// <summary>
        /// Kept as text rather than DateTime, so no format is enforced and whatever string the
        /// import supplies is stored unchanged.
        /// </summary>
        public string ManufacturingDate
        {
            get { return manufacturingDate; }
            set { manufacturingDate = value; }
        }

        /// <summary>
        /// MRPAmount and MRP are two separate fields; setting one leaves the other as it was, and
        /// neither raises PropertyChanged.
        /// </summary>
        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
            }
        }
        /// <summary>
        /// GMD, AV and CF only store their decimal, with no notification and no link to each other.
        /// </summary>
        public decimal GMD
        {
            get { return gmd; }
            set
            {
                gmd = value;
            }
        }
        public decimal AV
        {
            get { return av; }
            set
            {
                av = value;
            }
        }
        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
            }
        }
        /// <summary>
        /// The rate stores silently while AddlDisc below notifies; nothing here derives AddlDisc
        /// from this rate, so a caller that changes the rate must set AddlDisc itself.
        /// </summary>
        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set
            {
                addlDiscRate = value;
            }
        }
        public decimal AddlDisc
        {
            get { return addlDisc; }
            set
            {
                addlDisc = value;
                FireProperyChanged("AddlDisc");
            }
        }
        /// <summary>
        /// Product and ProductGroup are plain text; nothing checks that the product belongs to the
        /// group.
        /// </summary>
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

        /// <summary>
        /// The charges account and the four instrument fields notify on change, unlike most other
        /// text properties in this class.
        /// </summary>
        public string ChargesAccount
        {
            get { return chargesAccount; }
            set
            {
                chargesAccount = value;
                FireProperyChanged("ChargesAccount");
            }
        }

        public string InstrumentNo
        {
            get { return instrumentNo; }
            set
            {
                instrumentNo = value;
                FireProperyChanged("InstrumentNo");

            }
        }


        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set
            {
                instrumentDetails = value;
                FireProperyChanged("InstrumentDetails");

            }
        }

        public string InstrumentType
        {
            get { return instrumentType; }
            set
            {
                instrumentType = value;
                FireProperyChanged("InstrumentType");

            }
        }

        /// <summary>
        /// Notifies like the other instrument fields but is plain text, so it is neither parsed nor
        /// checked as a date.
        /// </summary>
        public string InstrumentDate
        {
            get { return instrumentDate; }
            set
            {
                instrumentDate = value;
                FireProperyChanged("InstrumentDate");

            }
        }


        /// <summary>
        /// Notifying decimal, independent of Payment, Adjusted and Balance, which are each set
        /// separately.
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

        /// <summary>
        /// Currency, ExchangeRateType and ExchangeRate are stored as text without notification;
        /// because ExchangeRate is a string, no amount in this class is converted with it.
        /// </summary>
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

        public string ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; }
        }

        public string ComingFrom
        {
            get { return comingFrom; }
            set { comingFrom = value; }
        }

        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; }
        }
        /// <summary>
        /// Age is text, so empty or non-numeric entries are accepted as they are.
        /// </summary>
        public string Age
        {
            get { return age; }
            set { age = value; }
        }

        public string City
        {
            get { return city; }
            set { city = value; }
        }

        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }
        public string PIN
        {
            get { return pin; }
            set { pin = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }



        /// <summary>
        /// Name, LastName, Address1 and Address2, like the mobile, phone, PIN and email fields
        /// above, default to string.Empty and never notify.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string LastName
        {
            get { return lastName; }
            set { lastName = value; }
        }

        public string Address1
        {
            get { return address1; }
            set { address1 = value; }
        }

        public string Address2
        {
            get { return address2; }
            set { address2 = value; }
        }

        /// <summary>
        /// Division, Reason and CostCentre are silent text fields with no lookup or check.
        /// </summary>
        public string Division
        {
            get { return division; }
            set { division = value; }
        }

        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        public string CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; }
        }

        /// <summary>
        /// Narration, Narration1, Narration2 and Narration3 are four independent text fields; none
        /// is built from the others.
        /// </summary>
        public string Narration2
        {
            get { return narration2; }
            set { narration2 = value; }
        }

        public string Narration3
        {
            get { return narration3; }
            set { narration3 = value; }
        }

        public string SalesAccount
        {
            get { return salesAccount; }
            set { salesAccount = value; }
        }
        public string Financer
        {
            get { return financer; }
            set { financer = value; }
        }
        /// <summary>
        /// Financer is silent text while FinancerAmount notifies, so a grid bound to both refreshes
        /// only the amount.
        /// </summary>
        public decimal FinancerAmount
        {
            get { return financerAmount; }
            set
            {
                financerAmount = value;
                FireProperyChanged("FinancerAmount");
            }
        }

        /// <summary>
        /// BillDisc, Adjusted, Payment, Roundoff, Charges, Deductions and BillValue each notify,
        /// but none is computed from the others; a caller that changes one part of a bill must
        /// update BillValue itself.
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
        public decimal Adjusted
        {
            get { return adjusted; }
            set
            {
                adjusted = value;
                FireProperyChanged("Adjusted");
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
        public decimal Roundoff
        {
            get { return roundoff; }
            set
            {
                roundoff = value;
                FireProperyChanged("Roundoff");
            }
        }

        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FireProperyChanged("Charges");
            }
        }

        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FireProperyChanged("Deductions");
            }
        }
        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FireProperyChanged("BillValue");
            }
        }
        /// <summary>
        /// PendingQty and RaisedQty are decimals, so fractional quantities are kept; no rule ties
        /// them to Qty or to each other.
        /// </summary>
        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FireProperyChanged("PendingQty");
            }
        }
        public decimal RaisedQty
        {
            get { return raisedQty; }
            set
            {
                raisedQty = value;
                FireProperyChanged("RaisedQty");
            }
        }
        /// <summary>
        /// Unlike EngNo, KeyNo and BatteryNo, this identifier notifies, so bound views refresh when
        /// it changes.
        /// </summary>
        public string ChassisNo
        {
            get { return chassisNo; }
            set
            {
                chassisNo = value;
                FireProperyChanged("ChassisNo");
            }
        }

        /// <summary>
        /// DueDate is text, so comparing it with FromDate or ToDate needs parsing outside this
        /// class.
        /// </summary>
        public string DueDate
        {
            get { return dueDate; }
            set { dueDate = value; }
        }
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        public decimal MRP
        {
            get { return mRP; }
            set
            {
                mRP = value;
            }
        }



        /// <summary>
        /// Each cess and ST amount notifies while its matching rate stores silently; no code here
        /// multiplies a rate by a base, so amount and rate can disagree unless the caller keeps
        /// them in step.
        /// </summary>
        public decimal SHEdCess
        {
            get { return sHEdCess; }
            set
            {
                sHEdCess = value;
                FireProperyChanged("SHEdCess");
            }
        }


        public decimal SHEdCessRate
        {
            get { return sHEdCessRate; }
            set
            {
                sHEdCessRate = value;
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

        public decimal EdCessRate
        {
            get { return edCessRate; }
            set
            {
                edCessRate = value;
            }
        }
        public decimal ST
        {
            get { return sT; }
            set
            {
                sT = value;
                FireProperyChanged("ST");
            }
        }

        public decimal STRate
        {
            get { return sTRate; }
            set
            {
                sTRate = value;
            }
        }

        public string VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; }
        }

        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; }
        }

        public string Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// Reference bill and LR number and date fields hold text only, with no notification and no
        /// date parsing.
        /// </summary>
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
        public string LRNo
        {
            get { return lrNo; }
            set { lrNo = value; }
        }
        public string LRDate
        {
            get { return lrDate; }
            set { lrDate = value; }
        }
        /// <summary>
        /// Broker, Waybill, Vehicle, Driver, Agent and Transporter are silent strings; Vehicle is a
        /// separate field from VehicleModel and VehicleType.
        /// </summary>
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
        /// Unlike STRate, VATRate, DiscRate and the cess rates, CSTRate raises PropertyChanged, as
        /// does CST below.
        /// </summary>
        public decimal CSTRate
        {
            get { return cstRate; }
            set
            {
                cstRate = value;
                FireProperyChanged("CSTRate");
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
        public string StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; }
        }
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// Notifies; stored as given and never derived from Amount, Payment or Adjusted.
        /// </summary>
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
        /// VehicleType and Make notify, while VehicleModel and Color further down do not.
        /// </summary>
        public string VehicleType
        {
            get { return vehicleType; }
            set
            {
                vehicleType = value;
                FireProperyChanged("VehicleType");
            }
        }

        public string Make
        {
            get { return make; }
            set
            {
                make = value;
                FireProperyChanged("Make");
            }
        }
        /// <summary>
        /// Kept beside Qty with no conversion between them; each has its own notification name.
        /// </summary>
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FireProperyChanged("QtyInBase");
            }
        }

        /// <summary>
        /// Formats on every read with a custom pattern that drops the time, e.g. day 5 of month 3
        /// gives a four-digit year followed by "-03-05". FromDate raises only "FromDate", so a
        /// binding on this property does not refresh when the date changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Same formatting as FromDateAsyyyyMMdd, applied to ToDate and likewise never announced on
        /// its own.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Defaults to DateTime.Now at construction, time of day included; nothing checks that
        /// ToDate is not before FromDate.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }
        /// <summary>
        /// Date is a separate text field, unrelated to FromDate and ToDate, and is not parsed.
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
        /// <summary>
        /// Branch, TaxClass, Narration and PriceList are silent text; no tax or price lookup is
        /// done here.
        /// </summary>
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }
        public string TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; }
        }
        public string Narration
        {
            get { return narration; }
            set { narration = value; }
        }
        public string PriceList
        {
            get { return priceList; }
            set { priceList = value; }
        }


        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>
        /// Party is stored as text with no notification.
        /// </summary>
        public string Party
        {
            get { return party; }
            set { party = value; }
        }

        /// <summary>
        /// Qty notifies but Rate does not, and Gross is not computed from them; e.g. setting Qty to
        /// 2 and Rate to 100 leaves Gross at 0 until a caller assigns 200.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FireProperyChanged("Qty");
            }
        }

        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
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
                discRate = value;
            }
        }
        /// <summary>
        /// Disc, VAT and Net notify while DiscRate and VATRate stay silent; Net is whatever the
        /// caller stores, not a sum of Gross, Disc and VAT.
        /// </summary>
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FireProperyChanged("Disc");
            }
        }
        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
            }
        }
        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FireProperyChanged("VAT");
            }
        }

        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FireProperyChanged("Net");
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>
        /// PurchaseAccount and VATAccount are stored as text only, without lookup or notification.
        /// </summary>
        public string PurchaseAccount
        {
            get { return purchaseAccount; }
            set { purchaseAccount = value; }
        }

        public string VATAccount
        {
            get { return vatAccount; }
            set { vatAccount = value; }
        }

        /// <summary>
        /// VehicleModel and Color have block-bodied setters but, like the short ones, only store
        /// the value.
        /// </summary>
        public string VehicleModel
        {
            get { return vehicleModel; }
            set
            {
                vehicleModel = value;
            }
        }
        public string Color
        {
            get { return color; }
            set
            {
                color = value;
            }
        }

        /// <summary>
        /// Each string field starts as string.Empty and each number at 0, so a fresh record never
        /// returns null from a string property until a caller stores null.
        /// </summary>
        private string date = string.Empty;
        /// <summary>
        /// Each initializer calls DateTime.Now separately, so fromDate and toDate can differ by a
        /// few ticks.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string voucherNo = string.Empty;
        private string branch = string.Empty;
        private string taxClass = string.Empty;
        private string priceList = string.Empty;
        private string location = string.Empty;
        private string party = string.Empty;
        private decimal vat = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal vatRate = 0;
        private decimal net = 0;
        private string remarks = string.Empty;
        private decimal gross = 0;
        private decimal rate = 0;
        private decimal qty = 0;
        private string color = string.Empty;
        private string purchaseAccount = string.Empty;
        private string vehicleModel = string.Empty;
        private string narration = string.Empty;
        private decimal qtyInBase = 0;
        private string make = string.Empty;
        private string vehicleType = string.Empty;
        private decimal balance = 0;
        private string code = string.Empty;
        private string description = string.Empty;
        private string storageBin = string.Empty;
        private string executive = string.Empty;
        private string voucherType = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private string lrNo = string.Empty;
        private string lrDate = string.Empty;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string agent = string.Empty;
        private string transporter = string.Empty;
        private decimal cstRate = 0;
        private decimal cst = 0;
        private string size = string.Empty;
        private string narration1 = string.Empty;
        private decimal sTRate = 0;
        private decimal sT = 0;
        private decimal edCessRate = 0;
        private decimal edCess = 0;
        private decimal sHEdCessRate = 0;
        private decimal sHEdCess = 0;
        private decimal mRP = 0;
        private string unit = string.Empty;
        private string dueDate = string.Empty;
        private string chassisNo = string.Empty;
        private decimal raisedQty = 0;
        private decimal pendingQty = 0;
        private decimal billValue = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        private decimal roundoff = 0;
        private decimal billDisc = 0;
        private decimal adjusted = 0;
        private decimal payment = 0;
        private string vatAccount = string.Empty;
        private string financer = string.Empty;
        private decimal financerAmount = 0;
        private string salesAccount = string.Empty;
        private string narration2 = string.Empty;
        private string narration3 = string.Empty;
        private string name = string.Empty;
        private string lastName = string.Empty;
        private string age = string.Empty;
        private string pin = string.Empty;
        private string phone = string.Empty;
        private string mobileNo = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        private string email = string.Empty;
        private string comingFrom = string.Empty;
        private string division = string.Empty;
        private string reason = string.Empty;
        private string costCentre = string.Empty;
        private string currency = string.Empty;
        private string exchangeRateType = string.Empty;
        private string exchangeRate = string.Empty;
        private string instrumentNo = string.Empty;
        private string instrumentDetails = string.Empty;
        private string instrumentType = string.Empty;
        private string instrumentDate = string.Empty;
        private decimal amount = 0;
        private string chargesAccount = string.Empty;
        private string productGroup = string.Empty;
        private decimal addlDiscRate = 0;
        private decimal addlDisc = 0;
        private string product = string.Empty;
        private decimal gmd = 0;
        private decimal av = 0;
        private decimal cf = 0;
        private decimal mrpAmount = 0;
        private string batteryNo = string.Empty;
        private string engNo = string.Empty;
        private string keyNo = string.Empty;
        private string wheelType = string.Empty;
        private string batteryMake = string.Empty;
        private string autoStart = string.Empty;
        private string cDisc = string.Empty;
        private string manufacturingDate = string.Empty;
        private string chassisNarration = string.Empty;
        private string toBranch = string.Empty;
        private string toLocation = string.Empty;
        private string toStorageBin = string.Empty;
        private string transactionStatus = string.Empty;
        private int stockAge = 0;
        private int menuItemId = 0;
        private decimal disbursement = 0;
        private decimal loyalityBonus = 0;
        private decimal corDisc = 0;
        private decimal actualRate = 0;
        private string productHSN = string.Empty;
        /// <summary>
        /// Stays null until a listener subscribes, which FireProperyChanged checks before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every notifying setter passes its own property name as a string literal, so renaming a
        /// property needs the literal changed too or bindings will not refresh.
        /// </summary>
        void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Null or empty names are dropped, so no blanket notification that all properties
                // changed can be sent through this method.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }



    }
}
