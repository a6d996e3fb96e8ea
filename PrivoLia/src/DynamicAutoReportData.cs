/*
 * Holds one record of values for a report as a flat, mutable set of properties. Most properties
 * are backed by a private field that starts as an empty string, zero or the current time. Every
 * decimal and DateTime property, and several text and integer ones, announces each assignment
 * through PropertyChanged so subscribers can react. The identification, address, account and
 * contact text properties store their values without notice. No setter validates, converts or
 * derives another value: amounts, their rates and their totals are kept independently. The only
 * computed members are two read-only strings that format FromDate and ToDate when read.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged through one public event and one private raise helper,
    /// which only the setters call. Nothing here is static, so instances share no state. Equality
    /// is the inherited reference equality, so two instances holding identical values still compare
    /// as different objects.
    /// </summary>
    public class DynamicAutoReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Dates such as this one are kept as text and never parsed, so whatever format a caller
        /// assigns is exactly what is read back. This setter raises no notification, so a listener
        /// that has already read Date is not told when it changes later.
        /// </summary>
        private string date = string.Empty;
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
        /// VoucherNo and JCBVoucherNo are separate fields; assigning one leaves the other
        /// unchanged, and neither is checked for format or uniqueness.
        /// </summary>
        private string voucherNo = string.Empty;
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
        private string jcbVoucherNo = string.Empty;
        public string JCBVoucherNo
        {
            get
            {
                return jcbVoucherNo;
            }
            set
            {
                jcbVoucherNo = value;
            }
        }
        /// <summary>
        /// Branch, like the other silent text properties, starts as an empty string rather than
        /// null. An unset value therefore reads as "" unless a caller explicitly assigns null,
        /// which the setter accepts as is.
        /// </summary>
        private string branch = string.Empty;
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
        /// <summary>
        /// LabourContraAccount and ContraAccount are independent fields; setting one never fills in
        /// the other.
        /// </summary>
        private string labourContraAccount = string.Empty;

        public string LabourContraAccount
        {
            get { return labourContraAccount; }
            set { labourContraAccount = value; }
        }
        /// <summary>
        /// TaxClass, PriceList and VoucherType are plain strings with no lookup or validation here.
        /// Any text is accepted, including values that match nothing elsewhere.
        /// </summary>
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
        /// <summary>
        /// Executive and ServiceExecutive store silently, while QExecutive and QServiceExecutive
        /// notify. Setting one of these pairs does not copy into the other pair.
        /// </summary>
        private string executive = string.Empty;
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }
        private string serviceExecutive = string.Empty;
        public string ServiceExecutive
        {
            get { return serviceExecutive; }
            set { serviceExecutive = value; }
        }
        /// <summary>
        /// JobcardNo is silent storage. Code that watches PropertyChanged to detect a change of job
        /// card will not see this property change.
        /// </summary>
        private string jobcardNo = string.Empty;
        public string JobcardNo
        {
            get
            {
                return jobcardNo;
            }
            set
            {
                jobcardNo = value;
            }
        }
        /// <summary>
        /// Vehicle, VehicleType, Manufacturer, ModelNo, EngNo and ChassisNo raise no notification.
        /// VehicleNo, next in the class, is the exception in this vehicle group.
        /// </summary>
        private string vehicle = string.Empty;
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
        private string vehicleNo = string.Empty;
        public string VehicleNo
        {
            get
            {
                return vehicleNo;
            }
            set
            {
                vehicleNo = value;
                // The literal must equal the property name exactly, because listeners match on the
                // string. If the property is renamed without this literal, those listeners stop
                // receiving its changes and the compiler does not complain.
                FireProperyChanged("VehicleNo");
            }
        }
        private string vehicleType = string.Empty;
        public string VehicleType
        {
            get
            {
                return vehicleType;
            }
            set
            {
                vehicleType = value;
            }
        }
        private string manufacturer = string.Empty;
        public string Manufacturer
        {
            get
            {
                return manufacturer;
            }
            set
            {
                manufacturer = value;
            }
        }
        private string modelNo = string.Empty;
        public string ModelNo
        {
            get
            {
                return modelNo;
            }
            set
            {
                modelNo = value;
            }
        }
        private string engNo = string.Empty;
        public string EngNo
        {
            get
            {
                return engNo;
            }
            set
            {
                engNo = value;
            }
        }
        private string chassisNo = string.Empty;
        public string ChassisNo
        {
            get
            {
                return chassisNo;
            }
            set
            {
                chassisNo = value;
            }
        }
        /// <summary>
        /// Customer is kept apart from CustomerAmount and from the contact fields that follow;
        /// nothing here links them.
        /// </summary>
        private string customer = string.Empty;
        public string Customer
        {
            get
            {
                return customer;
            }
            set
            {
                customer = value;
            }
        }
        /// <summary>
        /// default(decimal) is 0m, so an amount that was never assigned reads as 0 and cannot be
        /// told apart from a deliberately stored zero.
        /// </summary>
        private decimal balance = default(decimal);
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                // The field is written before the event is raised, so a handler that reads Balance
                // inside the callback already sees the new value. Swapping these two lines would
                // hand listeners the old value.
                FireProperyChanged("Balance");
            }
        }
        private string mobileNo = string.Empty;
        public string MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
            }
        }
        /// <summary>
        /// The address is kept as three separate lines, Address, Address2 and Address3; nothing
        /// here joins or trims them.
        /// </summary>
        private string address = string.Empty;
        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value;
            }
        }
        private string address2 = string.Empty;
        public string Address2
        {
            get
            {
                return address2;
            }
            set
            {
                address2 = value;
            }
        }
        private string address3 = string.Empty;
        public string Address3
        {
            get
            {
                return address3;
            }
            set
            {
                address3 = value;
            }
        }
        /// <summary>
        /// PhoneNo, MobileNo and Email are free text with no format checks. An assigned value such
        /// as "n/a" is stored unchanged.
        /// </summary>
        private string phoneNo = string.Empty;
        public string PhoneNo
        {
            get
            {
                return phoneNo;
            }
            set
            {
                phoneNo = value;
            }
        }
        private string email = string.Empty;
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }
        private string serviceType = string.Empty;
        public string ServiceType
        {
            get
            {
                return serviceType;
            }
            set
            {
                serviceType = value;
            }
        }
        private string couponNo = string.Empty;
        public string CouponNo
        {
            get
            {
                return couponNo;
            }
            set
            {
                couponNo = value;
            }
        }

        /// <summary>
        /// Mileage is text, CurrentKms is decimal and NextServiceKms is int. No conversion runs
        /// between the three, so each must be set on its own.
        /// </summary>
        private string mileage = string.Empty;
        public string Mileage
        {
            get
            {
                return mileage;
            }
            set
            {
                mileage = value;
            }
        }
        private string fuelStatus = string.Empty;
        public string FuelStatus
        {
            get
            {
                return fuelStatus;
            }
            set
            {
                fuelStatus = value;
            }
        }
        /// <summary>
        /// The only int property that raises no notification. Its default of 0 is indistinguishable
        /// from an assigned zero.
        /// </summary>
        private int nextServiceKms = 0;
        public int NextServiceKms
        {
            get
            {
                return nextServiceKms;
            }
            set
            {
                nextServiceKms = value;
            }
        }
        /// <summary>
        /// DeliveryDate and DeliveryTime are separate strings; nothing here combines them into a
        /// single moment or checks that either parses.
        /// </summary>
        private string deliveryDate = string.Empty;
        public string DeliveryDate
        {
            get
            {
                return deliveryDate;
            }
            set
            {
                deliveryDate = value;
            }
        }
        private string deliveryTime = string.Empty;
        public string DeliveryTime
        {
            get
            {
                return deliveryTime;
            }
            set
            {
                deliveryTime = value;
            }
        }
        private string remarks = string.Empty;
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
        private string location = string.Empty;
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
        /// <summary>
        /// Product, Category and Group are silent fields, separate from ProductGroup and Code
        /// further down, which do notify. Setting Group does not change ProductGroup.
        /// </summary>
        private string product = string.Empty;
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
        private string category = string.Empty;
        public string Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
            }
        }
        private string group = string.Empty;
        public string Group
        {
            get
            {
                return group;
            }
            set
            {
                group = value;
            }
        }
        private string issueType = string.Empty;
        public string IssueType
        {
            get
            {
                return issueType;
            }
            set
            {
                issueType = value;
            }
        }
        /// <summary>
        /// Claim and IssueType are stored verbatim with no allowed-value check.
        /// </summary>
        private string claim = string.Empty;
        public string Claim
        {
            get
            {
                return claim;
            }
            set
            {
                claim = value;
            }
        }
        /// <summary>
        /// From here the quantity and money fields notify on every set, but none recomputes
        /// another. On a new instance, setting Qty to 2 and Rate to 50 leaves Gross and Net reading
        /// 0 until a caller assigns them.
        /// </summary>
        private decimal qty = default(decimal);
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                // There is no comparison with the old value, so assigning the same quantity twice
                // raises two identical notifications.
                FireProperyChanged("Qty");
            }
        }
        private decimal rate = default(decimal);
        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
                FireProperyChanged("Rate");
            }
        }
        private decimal gross = default(decimal);
        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                FireProperyChanged("Gross");
            }
        }
        /// <summary>
        /// DiscRate and Disc are both stored. Changing the rate does not alter the discount amount,
        /// and neither is range-checked, so negative values or values above 100 are accepted.
        /// </summary>
        private decimal discRate = default(decimal);
        public decimal DiscRate
        {
            get
            {
                return discRate;
            }
            set
            {
                discRate = value;
                FireProperyChanged("DiscRate");
            }
        }
        private decimal disc = default(decimal);
        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                FireProperyChanged("Disc");
            }
        }
        /// <summary>
        /// STRate and ST are an independent rate/amount pair. As with VatRate and Vat, the code
        /// does not fix whether a rate is a percentage or a fraction, so 12.5 and 0.125 are stored
        /// alike.
        /// </summary>
        private decimal stRate = default(decimal);
        public decimal STRate
        {
            get
            {
                return stRate;
            }
            set
            {
                stRate = value;
                FireProperyChanged("STRate");
            }
        }
        private decimal st = default(decimal);
        public decimal ST
        {
            get
            {
                return st;
            }
            set
            {
                st = value;
                FireProperyChanged("ST");
            }
        }
        private decimal vatRate = default(decimal);
        public decimal VatRate
        {
            get
            {
                return vatRate;
            }
            set
            {
                vatRate = value;
                FireProperyChanged("VatRate");
            }
        }
        private decimal vat = default(decimal);
        public decimal Vat
        {
            get
            {
                return vat;
            }
            set
            {
                vat = value;
                FireProperyChanged("Vat");
            }
        }
        /// <summary>
        /// Net is stored exactly as assigned. It is not kept consistent with Gross, Disc, ST or Vat
        /// by this class.
        /// </summary>
        private decimal net = default(decimal);
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
                FireProperyChanged("Net");
            }
        }
        private string complaint = string.Empty;
        public string Complaint
        {
            get
            {
                return complaint;
            }
            set
            {
                complaint = value;
            }
        }
        private string lineInfo = string.Empty;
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
        private string salesAccount = string.Empty;
        public string SalesAccount
        {
            get
            {
                return salesAccount;
            }
            set
            {
                salesAccount = value;
            }
        }
        private string vatAccount = string.Empty;
        public string VatAccount
        {
            get
            {
                return vatAccount;
            }
            set
            {
                vatAccount = value;
            }
        }
        private string roundoffAccount = string.Empty;
        public string RoundoffAccount
        {
            get
            {
                return roundoffAccount;
            }
            set
            {
                roundoffAccount = value;
            }
        }
        /// <summary>
        /// Formula1 to Formula5 hold text that is only stored and announced, never evaluated here.
        /// An empty string is their unset state.
        /// </summary>
        private string formula1 = string.Empty;
        public string Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
                FireProperyChanged("Formula1");
            }
        }
        private string formula2 = string.Empty;
        public string Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
                FireProperyChanged("Formula2");
            }
        }
        private string formula3 = string.Empty;
        public string Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
                FireProperyChanged("Formula3");
            }
        }
        private string formula4 = string.Empty;
        public string Formula4
        {
            get
            {
                return formula4;
            }
            set
            {
                formula4 = value;
                FireProperyChanged("Formula4");
            }
        }
        private string formula5 = string.Empty;
        public string Formula5
        {
            get
            {
                return formula5;
            }
            set
            {
                formula5 = value;
                FireProperyChanged("Formula5");
            }
        }
        /// <summary>
        /// Status and TransactionStatus are separate notifying strings; setting one leaves the
        /// other as it was.
        /// </summary>
        private string status = string.Empty;
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
                FireProperyChanged("Status");
            }
        }
        /// <summary>
        /// BillNo and BillDate are silent, unlike RefBillNo and RefBillDate, which notify. A
        /// listener therefore hears about reference changes but not about changes to the bill
        /// itself.
        /// </summary>
        private string billNo = string.Empty;
        public string BillNo
        {
            get
            {
                return billNo;
            }
            set
            {
                billNo = value;
            }
        }
        private string billDate = string.Empty;
        public string BillDate
        {
            get
            {
                return billDate;
            }
            set
            {
                billDate = value;
            }
        }
        /// <summary>
        /// BillValue is independent of Net, TotalNet and Amount; no setter copies between them.
        /// </summary>
        private decimal billValue = default(decimal);
        public decimal BillValue
        {
            get
            {
                return billValue;
            }
            set
            {
                billValue = value;
                FireProperyChanged("BillValue");
            }
        }
        /// <summary>
        /// TransId is a long that defaults to 0, so a new instance reads 0 until an identifier is
        /// assigned. It notifies like the numeric fields.
        /// </summary>
        private long transId = 0;
        public long TransId
        {
            get
            {
                return transId;
            }
            set
            {
                transId = value;
                FireProperyChanged("TransId");
            }
        }
        /// <summary>
        /// SetOffQty, PendingQty and BalQty are stored independently. Setting SetOffQty to 3 on a
        /// new instance leaves PendingQty and BalQty at 0.
        /// </summary>
        private decimal setOffQty = default(decimal);
        public decimal SetOffQty
        {
            get
            {
                return setOffQty;
            }
            set
            {
                setOffQty = value;
                FireProperyChanged("SetOffQty");
            }
        }
        private decimal pendingQty = default(decimal);
        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }
            set
            {
                pendingQty = value;
                FireProperyChanged("PendingQty");
            }
        }
        private decimal balQty = default(decimal);
        public decimal BalQty
        {
            get
            {
                return balQty;
            }
            set
            {
                balQty = value;
                FireProperyChanged("BalQty");
            }
        }
        /// <summary>
        /// AgainestVoucherNo notifies, while VoucherNo does not. The literal below must keep this
        /// exact spelling to match the property name.
        /// </summary>
        private string againestVoucherNo = string.Empty;
        public string AgainestVoucherNo
        {
            get
            {
                return againestVoucherNo;
            }
            set
            {
                againestVoucherNo = value;
                FireProperyChanged("AgainestVoucherNo");
            }
        }
        /// <summary>
        /// The initializer captures the local clock, including the time of day, when the instance
        /// is built. An untouched FromDate therefore carries the creation time, not midnight.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                fromDate = value;
                // Only the name "FromDate" is raised. FromDateAsyyyyMMdd sends no notification of
                // its own, so a listener filtering on that formatted name is not told when it
                // changes.
                FireProperyChanged("FromDate");
            }
        }

        /// <summary>
        /// Computed on every read, with no cache. The pattern gives a four-digit year, two-digit
        /// zero-padded month and day, and literal hyphens, and drops the time of day. The calendar
        /// comes from the current thread culture.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Field initializers run in declaration order, so toDate reads the clock just after
        /// fromDate. If midnight passes between the two reads, a new instance formats the two dates
        /// as different days.
        /// </summary>
        private DateTime toDate = DateTime.Now;
        public DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }

        /// <summary>
        /// Mirrors FromDateAsyyyyMMdd for ToDate. Like that property, it relies on the "ToDate"
        /// notification and raises none of its own.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// EdCessRate, EdCess, SHEdCessRate and SHEdCess are two independent rate/amount pairs;
        /// neither amount is derived from its rate.
        /// </summary>
        private decimal edCessRate = default(decimal);
        public decimal EdCessRate
        {
            get
            {
                return edCessRate;
            }
            set
            {
                edCessRate = value;
                FireProperyChanged("EdCessRate");
            }
        }

        private decimal edCess = default(decimal);
        public decimal EdCess
        {
            get
            {
                return edCess;
            }
            set
            {
                edCess = value;
                FireProperyChanged("EdCess");
            }
        }

        private decimal shEdCessRate = default(decimal);
        public decimal SHEdCessRate
        {
            get
            {
                return shEdCessRate;
            }
            set
            {
                shEdCessRate = value;
                FireProperyChanged("SHEdCessRate");
            }
        }

        private decimal shEdCess = default(decimal);
        public decimal SHEdCess
        {
            get
            {
                return shEdCess;
            }
            set
            {
                shEdCess = value;
                FireProperyChanged("SHEdCess");
            }
        }

        /// <summary>
        /// MenuItemId is an int that notifies; 0 is both its default and a value a caller can
        /// store.
        /// </summary>
        private int menuItemId = 0;
        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
                FireProperyChanged("MenuItemId");
            }
        }

        /// <summary>
        /// Waybill and Broker are silent text fields with no format rules.
        /// </summary>
        private string waybill = string.Empty;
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

        private string broker = string.Empty;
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
        /// InstrumentDate is kept as text, unlike FromDate and ToDate, which are DateTime. It gets
        /// no formatting helper and is never parsed.
        /// </summary>
        private string instrumentDetails = string.Empty;
        public string InstrumentDetails
        {
            get
            {
                return instrumentDetails;
            }
            set
            {
                instrumentDetails = value;
            }
        }
        private string instrumentType = string.Empty;
        public string InstrumentType
        {
            get
            {
                return instrumentType;
            }
            set
            {
                instrumentType = value;
            }
        }
        private string instrumentNo = string.Empty;
        public string InstrumentNo
        {
            get
            {
                return instrumentNo;
            }
            set
            {
                instrumentNo = value;
            }
        }
        private string instrumentDate = string.Empty;
        public string InstrumentDate
        {
            get
            {
                return instrumentDate;
            }
            set
            {
                instrumentDate = value;
            }
        }

        /// <summary>
        /// Amount notifies and is not tied to Payment, PaidAmount or BillValue.
        /// </summary>
        private decimal amount = default(decimal);
        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
                FireProperyChanged("Amount");
            }
        }

        /// <summary>
        /// RefBillNo and RefBillDate hold single values. RefBillNos and RefBillDates further down
        /// are separate strings; nothing here splits or joins one into the other.
        /// </summary>
        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FireProperyChanged("RefBillNo");
            }
        }
        private string refBillDate = string.Empty;
        public string RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FireProperyChanged("RefBillDate");
            }
        }
        private string division = string.Empty;
        public string Division
        {
            get
            {
                return division;
            }
            set
            {
                division = value;
            }
        }
        /// <summary>
        /// Driver notifies, while the neighbouring Division and ContraAccount do not.
        /// </summary>
        private string driver = string.Empty;
        public string Driver
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
                FireProperyChanged("Driver");
            }
        }

        private string contraAccount = string.Empty;
        public string ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
            }
        }

        /// <summary>
        /// The LabourCharges fields (ST, EDCess, SHEdCess, Net and the base LabourCharges) are
        /// independent decimals. LabourChargesNet is not recomputed when any of the others change.
        /// </summary>
        private decimal labourChargesST = default(decimal);
        public decimal LabourChargesST
        {
            get
            {
                return labourChargesST;
            }
            set
            {
                labourChargesST = value;
                FireProperyChanged("LabourChargesST");
            }
        }

        private decimal labourChargesEDCess = default(decimal);
        public decimal LabourChargesEDCess
        {
            get
            {
                return labourChargesEDCess;
            }
            set
            {
                labourChargesEDCess = value;
                FireProperyChanged("LabourChargesEDCess");
            }
        }

        private decimal labourChargesSHEdCess = default(decimal);
        public decimal LabourChargesSHEdCess
        {
            get
            {
                return labourChargesSHEdCess;
            }
            set
            {
                labourChargesSHEdCess = value;
                FireProperyChanged("LabourChargesSHEdCess");
            }
        }

        private decimal labourChargesNet = default(decimal);
        public decimal LabourChargesNet
        {
            get
            {
                return labourChargesNet;
            }
            set
            {
                labourChargesNet = value;
                FireProperyChanged("LabourChargesNet");
            }
        }

        /// <summary>
        /// Roundoff is stored as given, with no rounding step in this class; a value such as 0.37
        /// or -0.49 is kept exactly.
        /// </summary>
        private decimal roundoff = default(decimal);
        public decimal Roundoff
        {
            get
            {
                return roundoff;
            }
            set
            {
                roundoff = value;
                FireProperyChanged("Roundoff");
            }
        }

        private decimal labourCharges = default(decimal);
        public decimal LabourCharges
        {
            get
            {
                return labourCharges;
            }
            set
            {
                labourCharges = value;
                FireProperyChanged("LabourCharges");
            }
        }
        /// <summary>
        /// The Insurance block notifies on every set. Its text fields hold whatever the caller
        /// assigns, and InsuranceDueDate stays a string.
        /// </summary>
        private string insurancePolicyNo = string.Empty;
        public string InsurancePolicyNo
        {
            get
            {
                return insurancePolicyNo;
            }
            set
            {
                insurancePolicyNo = value;
                FireProperyChanged("InsurancePolicyNo");
            }
        }
        private string insuranceType = string.Empty;
        public string InsuranceType
        {
            get
            {
                return insuranceType;
            }
            set
            {
                insuranceType = value;
                FireProperyChanged("InsuranceType");
            }
        }
        private string insuranceCompany = string.Empty;
        public string InsuranceCompany
        {
            get
            {
                return insuranceCompany;
            }
            set
            {
                insuranceCompany = value;
                FireProperyChanged("InsuranceCompany");
            }
        }
        private string insuranceInfo1 = string.Empty;
        public string InsuranceInfo1
        {
            get
            {
                return insuranceInfo1;
            }
            set
            {
                insuranceInfo1 = value;
                FireProperyChanged("InsuranceInfo1");
            }
        }
        private string insuranceInfo2 = string.Empty;
        public string InsuranceInfo2
        {
            get
            {
                return insuranceInfo2;
            }
            set
            {
                insuranceInfo2 = value;
                FireProperyChanged("InsuranceInfo2");
            }
        }
        /// <summary>
        /// InsurancePremium and InsuranceValue are unrelated stored decimals; no ratio or limit
        /// between them is enforced.
        /// </summary>
        private decimal insurancePremium = default(decimal);
        public decimal InsurancePremium
        {
            get
            {
                return insurancePremium;
            }
            set
            {
                insurancePremium = value;
                FireProperyChanged("InsurancePremium");
            }
        }
        private decimal insuranceValue = default(decimal);
        public decimal InsuranceValue
        {
            get
            {
                return insuranceValue;
            }
            set
            {
                insuranceValue = value;
                FireProperyChanged("InsuranceValue");
            }
        }
        /// <summary>
        /// EstimatedAmount is held separately from Net and TotalNet and never compared with them
        /// here.
        /// </summary>
        private decimal estimatedAmount = default(decimal);
        public decimal EstimatedAmount
        {
            get
            {
                return estimatedAmount;
            }
            set
            {
                estimatedAmount = value;
                FireProperyChanged("EstimatedAmount");
            }
        }
        private string insuranceDueDate = string.Empty;
        public string InsuranceDueDate
        {
            get
            {
                return insuranceDueDate;
            }
            set
            {
                insuranceDueDate = value;
                FireProperyChanged("InsuranceDueDate");
            }
        }
        private string documentType = string.Empty;
        public string DocumentType
        {
            get
            {
                return documentType;
            }
            set
            {
                documentType = value;
                FireProperyChanged("DocumentType");
            }
        }
        private string insuranceCompanyAccount = string.Empty;
        public string InsuranceCompanyAccount
        {
            get
            {
                return insuranceCompanyAccount;
            }
            set
            {
                insuranceCompanyAccount = value;
                FireProperyChanged("InsuranceCompanyAccount");
            }
        }
        /// <summary>
        /// InsuranceCompanyAmount and CustomerAmount are not required to add up to any total. For
        /// example, 600 and 400 can sit beside a TotalNet of 0.
        /// </summary>
        private decimal insuranceCompanyAmount = default(decimal);
        public decimal InsuranceCompanyAmount
        {
            get
            {
                return insuranceCompanyAmount;
            }
            set
            {
                insuranceCompanyAmount = value;
                FireProperyChanged("InsuranceCompanyAmount");
            }
        }

        private decimal customerAmount = default(decimal);
        public decimal CustomerAmount
        {
            get
            {
                return customerAmount;
            }
            set
            {
                customerAmount = value;
                FireProperyChanged("CustomerAmount");
            }
        }

        /// <summary>
        /// DocumentStructure and DocumentType are opaque strings here; nothing interprets them.
        /// </summary>
        private string documentStructure = string.Empty;
        public string DocumentStructure
        {
            get
            {
                return documentStructure;
            }
            set
            {
                documentStructure = value;
                FireProperyChanged("DocumentStructure");
            }
        }
        /// <summary>
        /// LabourChargeRate is a field distinct from LCRate; a value stored in one does not appear
        /// in the other.
        /// </summary>
        private decimal labourChargeRate = default(decimal);
        public decimal LabourChargeRate
        {
            get
            {
                return labourChargeRate;
            }
            set
            {
                labourChargeRate = value;
                FireProperyChanged("LabourChargeRate");
            }
        }

        /// <summary>
        /// CurrentKms, AvgKmsPerDay, DaysForNextService and NextServiceDate are not derived from
        /// one another. Setting AvgKmsPerDay to 40 leaves DaysForNextService at 0 and
        /// NextServiceDate empty.
        /// </summary>
        private decimal currentKms = default(decimal);
        public decimal CurrentKms
        {
            get
            {
                return currentKms;
            }
            set
            {
                currentKms = value;
                FireProperyChanged("CurrentKms");
            }
        }

        private decimal avgKmsPerDay = default(decimal);
        public decimal AvgKmsPerDay
        {
            get
            {
                return avgKmsPerDay;
            }
            set
            {
                avgKmsPerDay = value;
                FireProperyChanged("AvgKmsPerDay");
            }
        }

        private int daysForNextService = 0;
        public int DaysForNextService
        {
            get
            {
                return daysForNextService;
            }
            set
            {
                daysForNextService = value;
                FireProperyChanged("DaysForNextService");
            }
        }

        private string nextServiceDate = string.Empty;
        public string NextServiceDate
        {
            get
            {
                return nextServiceDate;
            }
            set
            {
                nextServiceDate = value;
                FireProperyChanged("NextServiceDate");
            }
        }

        /// <summary>
        /// Advance, TotalNet and PaidAmount are stored independently, so no balance is computed
        /// from them here.
        /// </summary>
        private decimal advance = default(decimal);
        public decimal Advance
        {
            get
            {
                return advance;
            }
            set
            {
                advance = value;
                FireProperyChanged("Advance");
            }
        }

        private decimal totalNet = default(decimal);
        public decimal TotalNet
        {
            get
            {
                return totalNet;
            }
            set
            {
                totalNet = value;
                FireProperyChanged("TotalNet");
            }
        }

        private decimal paidAmount = default(decimal);
        public decimal PaidAmount
        {
            get
            {
                return paidAmount;
            }
            set
            {
                paidAmount = value;
                FireProperyChanged("PaidAmount");
            }
        }
        /// <summary>
        /// Same behaviour as the longer setters: store, then announce under the literal name.
        /// </summary>
        private string qExecutive = string.Empty;
        public string QExecutive
        {
            get { return qExecutive; }
            set
            {
                qExecutive = value;
                FireProperyChanged("QExecutive");
            }
        }

        private string qServiceExecutive = string.Empty;
        public string QServiceExecutive
        {
            get { return qServiceExecutive; }
            set
            {
                qServiceExecutive = value;
                FireProperyChanged("QServiceExecutive");
            }
        }

        /// <summary>
        /// ServiceExecutiveCommission and ExecutiveCommission are stored amounts, not percentages
        /// applied here.
        /// </summary>
        private decimal serviceExecutiveCommission = default(decimal);
        public decimal ServiceExecutiveCommission
        {
            get
            {
                return serviceExecutiveCommission;
            }
            set
            {
                serviceExecutiveCommission = value;
                FireProperyChanged("ServiceExecutiveCommission");
            }
        }

        private decimal executiveCommission = default(decimal);
        public decimal ExecutiveCommission
        {
            get
            {
                return executiveCommission;
            }
            set
            {
                executiveCommission = value;
                FireProperyChanged("ExecutiveCommission");
            }
        }

        /// <summary>
        /// Adjusted, Payment and Refund accept any decimal, including negatives; the class does not
        /// constrain their signs.
        /// </summary>
        private decimal adjusted = default(decimal);
        public decimal Adjusted
        {
            get
            {
                return adjusted;
            }
            set
            {
                adjusted = value;
                FireProperyChanged("Adjusted");
            }
        }

        private decimal payment = default(decimal);
        public decimal Payment
        {
            get
            {
                return payment;
            }
            set
            {
                payment = value;
                FireProperyChanged("Payment");
            }
        }

        private decimal refund = default(decimal);
        public decimal Refund
        {
            get
            {
                return refund;
            }
            set
            {
                refund = value;
                FireProperyChanged("Refund");
            }
        }

        /// <summary>
        /// InventoryNet and NonInventoryNet are not summed into Net or TotalNet by any setter.
        /// </summary>
        private decimal inventoryNet = default(decimal);
        public decimal InventoryNet
        {
            get
            {
                return inventoryNet;
            }
            set
            {
                inventoryNet = value;
                FireProperyChanged("InventoryNet");
            }
        }

        private decimal nonInventoryNet = default(decimal);
        public decimal NonInventoryNet
        {
            get
            {
                return nonInventoryNet;
            }
            set
            {
                nonInventoryNet = value;
                FireProperyChanged("NonInventoryNet");
            }

        }

        /// <summary>
        /// BillDisc is separate from the line-level Disc and DiscRate.
        /// </summary>
        private decimal billDisc = default(decimal);
        public decimal BillDisc
        {
            get
            {
                return billDisc;
            }
            set
            {
                billDisc = value;
                FireProperyChanged("BillDisc");
            }
        }

        private string refBillDates = string.Empty;
        public string RefBillDates
        {
            get
            {
                return refBillDates;
            }
            set
            {
                refBillDates = value;
                FireProperyChanged("RefBillDates");
            }
        }

        /// <summary>
        /// AppointmentType notifies; it is free text with no allowed-value check.
        /// </summary>
        private string appointmentType = string.Empty;
        public string AppointmentType
        {
            get
            {
                return appointmentType;
            }
            set
            {
                appointmentType = value;
                FireProperyChanged("AppointmentType");
            }
        }

        /// <summary>
        /// AssVal is independent of LCAssVal; each is set separately.
        /// </summary>
        private decimal assVal = default(decimal);
        public decimal AssVal
        {
            get
            {
                return assVal;
            }
            set
            {
                assVal = value;
                FireProperyChanged("AssVal");
            }
        }

        /// <summary>
        /// Empty by default and silent on assignment, like the other plain text fields.
        /// </summary>
        private string vS = string.Empty;
        public string VS
        {
            get
            {
                return vS;
            }
            set
            {
                vS = value;
            }
        }

        /// <summary>
        /// Same storage pattern as VS: an empty-string default and no notification.
        /// </summary>
        private string vN = string.Empty;
        public string VN
        {
            get
            {
                return vN;
            }
            set
            {
                vN = value;
            }
        }

        /// <summary>
        /// The LC decimals that follow each notify under their own name and are not computed from
        /// one another.
        /// </summary>
        private decimal lcRate = default(decimal);
        public decimal LCRate
        {
            get
            {
                return lcRate;
            }
            set
            {
                lcRate = value;
                FireProperyChanged("LCRate");
            }
        }

        private decimal lcGross = default(decimal);
        public decimal LCGross
        {
            get
            {
                return lcGross;
            }
            set
            {
                lcGross = value;
                FireProperyChanged("LCGross");
            }
        }

        private decimal lcSTRate = default(decimal);
        public decimal LCSTRate
        {
            get
            {
                return lcSTRate;
            }
            set
            {
                lcSTRate = value;
                FireProperyChanged("LCSTRate");
            }
        }

        private decimal lcST = default(decimal);
        public decimal LCST
        {
            get
            {
                return lcST;
            }
            set
            {
                lcST = value;
                FireProperyChanged("LCST");
            }
        }

        private decimal lcAssVal = default(decimal);
        public decimal LCAssVal
        {
            get
            {
                return lcAssVal;
            }
            set
            {
                lcAssVal = value;
                FireProperyChanged("LCAssVal");
            }
        }

        private decimal lcNet = default(decimal);
        public decimal LCNet
        {
            get
            {
                return lcNet;
            }
            set
            {
                lcNet = value;
                FireProperyChanged("LCNet");
            }
        }


        /// <summary>
        /// The Incl decimals, including Inclusive, are stored values with the same
        /// store-then-notify setter; none is calculated from Rate, Gross or Disc.
        /// </summary>
        private decimal inclRate = default(decimal);
        public decimal InclRate
        {
            get
            {
                return inclRate;
            }
            set
            {
                inclRate = value;
                FireProperyChanged("InclRate");
            }
        }

        private decimal inclGross = default(decimal);
        public decimal InclGross
        {
            get
            {
                return inclGross;
            }
            set
            {
                inclGross = value;
                FireProperyChanged("InclGross");
            }
        }

        private decimal inclDisc = default(decimal);
        public decimal InclDisc
        {
            get
            {
                return inclDisc;
            }
            set
            {
                inclDisc = value;
                FireProperyChanged("InclDisc");
            }
        }

        private decimal inclLCGross = default(decimal);
        public decimal InclLCGross
        {
            get
            {
                return inclLCGross;
            }
            set
            {
                inclLCGross = value;
                FireProperyChanged("InclLCGross");
            }
        }

        private decimal inclLCRate = default(decimal);
        public decimal InclLCRate
        {
            get
            {
                return inclLCRate;
            }
            set
            {
                inclLCRate = value;
                FireProperyChanged("InclLCRate");
            }
        }

        private decimal inclusive = default(decimal);
        public decimal Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                FireProperyChanged("Inclusive");
            }
        }

        /// <summary>
        /// Code, Description and ProductGroup notify, unlike Product, Category and Group above.
        /// Listeners see changes to these three but not to the older ones.
        /// </summary>
        private string code = string.Empty;
        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
                FireProperyChanged("Code");
            }
        }

        private string description = string.Empty;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FireProperyChanged("Description");
            }
        }

        private string productGroup = string.Empty;
        public string ProductGroup
        {
            get
            {
                return productGroup;
            }
            set
            {
                productGroup = value;
                FireProperyChanged("ProductGroup");
            }
        }

        /// <summary>
        /// VehicleCode, VehicleDescription and VehicleGroup notify, while Vehicle and VehicleType
        /// do not; none updates another.
        /// </summary>
        private string vehicleCode = string.Empty;
        public string VehicleCode
        {
            get
            {
                return vehicleCode;
            }
            set
            {
                vehicleCode = value;
                FireProperyChanged("VehicleCode");
            }
        }

        private string vehicleDescription = string.Empty;
        public string VehicleDescription
        {
            get
            {
                return vehicleDescription;
            }
            set
            {
                vehicleDescription = value;
                FireProperyChanged("VehicleDescription");
            }
        }

        private string vehicleGroup = string.Empty;
        public string VehicleGroup
        {
            get
            {
                return vehicleGroup;
            }
            set
            {
                vehicleGroup = value;
                FireProperyChanged("VehicleGroup");
            }
        }

        /// <summary>
        /// InclLCDisc, LCDisc and LCDiscRate follow the same notifying pattern; the discount amount
        /// is not recomputed from the rate.
        /// </summary>
        private decimal inclLCDisc = default(decimal);
        public decimal InclLCDisc
        {
            get
            {
                return inclLCDisc;
            }
            set
            {
                inclLCDisc = value;
                FireProperyChanged("InclLCDisc");

            }
        }



        private decimal lcDisc = default(decimal);
        public decimal LCDisc
        {
            get
            {
                return lcDisc;
            }
            set
            {
                lcDisc = value;
                FireProperyChanged("LCDisc");
            }
        }



        private decimal lcDiscRate = default(decimal);
        public decimal LCDiscRate
        {
            get
            {
                return lcDiscRate;
            }
            set
            {
                lcDiscRate = value;
                FireProperyChanged("LCDiscRate");
            }
        }

        private string transactionStatus = string.Empty;
        public string TransactionStatus
        {
            get
            {
                return transactionStatus;
            }
            set
            {
                transactionStatus = value;
                FireProperyChanged("TransactionStatus");
            }
        }

        /// <summary>
        /// The nominee fields are silent strings. NomineeAge is text, so a value such as "abc" is
        /// stored without complaint.
        /// </summary>
        private string nomineeName = string.Empty;
        public string NomineeName
        {
            get
            {
                return nomineeName;
            }
            set
            {
                nomineeName = value;
            }
        }


        private string nomineeAge = string.Empty;
        public string NomineeAge
        {
            get
            {
                return nomineeAge;
            }
            set
            {
                nomineeAge = value;
            }
        }

        private string nomineeRelation = string.Empty;
        public string NomineeRelation
        {
            get
            {
                return nomineeRelation;
            }
            set
            {
                nomineeRelation = value;
            }
        }

        /// <summary>
        /// ProductHSN is silent storage, separate from Code and ProductGroup.
        /// </summary>
        private string productHSN = string.Empty;
        public string ProductHSN
        {
            get
            {
                return productHSN;
            }
            set
            {
                productHSN = value;
            }
        }

        private string refBillNos = string.Empty;
        public string RefBillNos
        {
            get
            {
                return refBillNos;
            }
            set
            {
                refBillNos = value;
                FireProperyChanged("RefBillNos");
            }
        }

        /// <summary>
        /// QualityCheck is an int with a default of 0. Any integer is accepted; nothing here
        /// restricts it to particular values.
        /// </summary>
        private int qualityCheck = 0;
        public int QualityCheck
        {
            get
            {
                return qualityCheck;
            }
            set
            {
                qualityCheck = value;
                FireProperyChanged("QualityCheck");
            }
        }

        /// <summary>
        /// The body is empty, so every starting value comes from the field initializers. Those run
        /// before the constructor body and give empty strings, zero numbers, and creation-time
        /// FromDate and ToDate.
        /// </summary>
        public DynamicAutoReportData() { }

        /// <summary>
        /// Subscribers attach with +=. The event is a multicast delegate, so each raise calls every
        /// attached handler in the order they were added.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every notifying setter calls this helper after writing its field, with this instance as
        /// the sender, so handlers can read the updated property straight away.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // With no subscribers the event delegate is null, and invoking it would throw. This
            // check makes setters on an instance nobody listens to plain assignments.
            if (PropertyChanged != null)
            {
                // A null or empty name is dropped. Every call in this class passes a non-empty
                // literal, so that branch is never reached from here, and an empty name meaning
                // "all properties" cannot be sent through this helper.
                if (!string.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
