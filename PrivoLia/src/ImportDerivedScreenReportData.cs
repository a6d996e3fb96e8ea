/*
 * Carries the header and detail values of one imported voucher line for a report, plus a
 * FromDate/ToDate range, as a bindable object that only stores and formats values. Only the
 * FromDate and ToDate setters call FireProperyChanged, which raises PropertyChanged when a
 * listener is attached. Every other property, including the amounts, Variable1 to Variable14,
 * Formula1 to Formula5 and TransactionStatus, stores its value without notifying. The two
 * AsyyyyMMdd properties compute their text from the current dates on each read. No property checks
 * or converts its input, and no call order is required.
 */
using System;
using System.ComponentModel;
namespace PrivoLia
{
    public class ImportDerivedScreenReportData : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Text fields start as empty strings, so code reading an untouched instance gets "" rather
        /// than null; assigning null through a setter is not blocked and replaces that default.
        /// </summary>
        private string date = string.Empty;
        /// <summary>
        /// Each date field calls the local clock on its own when the instance is created, so both
        /// hold the construction time including time of day and can differ by a few ticks.
        /// </summary>
        private DateTime fromDate=DateTime.Now;
        private DateTime toDate=DateTime.Now;
        private string vs = string.Empty;
        private string vn = string.Empty;
        private string voucherNo = string.Empty;
        private string branch = string.Empty;
        private string branchZone = string.Empty;
        private string currency = string.Empty;
        private string exchangeRateType = string.Empty;
        /// <summary>
        /// Starts at zero; the class never multiplies or divides by it, so Amount and AmountInCC
        /// are not kept consistent with it here and must each be filled in by whoever sets them.
        /// </summary>
        private decimal exchangeRate = 0;
        private string customerGroup = string.Empty;
        private string hCustomerGroup = string.Empty;
        private string account = string.Empty;
        private string voucherType = string.Empty;
        private string executive = string.Empty;
        private string costCentre = string.Empty;
        private string agent = string.Empty;
        private string transporter = string.Empty;
        private string division = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private string lrNo = string.Empty;
        private string lrDate = string.Empty;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string remarks = string.Empty;
        /// <summary>
        /// Integer fields start at zero, which is also what an unset value looks like, so zero
        /// cannot be told apart from never assigned.
        /// </summary>
        private int clr = 0;
        private int menuItemId = 0;
        private string contraAccount = string.Empty;
        private string hContraAccount = string.Empty;
        private decimal amount = 0;
        private decimal amountInCC = 0;
        private string instrumentType = string.Empty;
        private string instrumentNo = string.Empty;
        private string instrumentDate = string.Empty;
        private string instrumentDetails = string.Empty;
        private string narration = string.Empty;
        private string variable1 = string.Empty;
        private string variable2 = string.Empty;
        private string variable3 = string.Empty;
        private string variable4 = string.Empty;
        private string variable5 = string.Empty;
        private string variable6 = string.Empty;
        private string variable7 = string.Empty;
        private string variable8 = string.Empty;
        private string variable9 = string.Empty;
        private string variable10 = string.Empty;
        private string variable11 = string.Empty;
        private string variable12 = string.Empty;
        private string variable13 = string.Empty;
        private string variable14 = string.Empty;
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;
        
        /// <summary>
        /// transactionStatus and the time and userName fields below are kept as free text; the
        /// class imposes no set of allowed values.
        /// </summary>
        private string transactionStatus = string.Empty;
        
        private string time = string.Empty;
        private string userName = string.Empty;
        #endregion
        
        #region Properties
        /// <summary>
        /// Plain getter and setter without FireProperyChanged, so a view bound to Time keeps the
        /// old text if it changes after binding; the same holds for every property in this region.
        /// </summary>
        public string Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }
        /// <summary>
        /// Date is stored as text independently of FromDate and ToDate; setting one does not change
        /// the others.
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
        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
            }
        }
        /// <summary>
        /// The setter stores first and then raises "FromDate", so a listener reading FromDate
        /// inside its handler sees the new value.
        /// </summary>
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value;FireProperyChanged("FromDate"); }
        }
        /// <summary>
        /// Built from FromDate on every read as a four-digit year, two-digit month and two-digit
        /// day separated by hyphens, with the time dropped. No culture is passed, so the current
        /// culture's calendar decides the numbers. No change event is raised under this name, so a
        /// binding on it refreshes only when the view rereads it.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Same pattern as FromDate; nothing checks that ToDate falls on or after FromDate, so a
        /// reversed range is stored as given.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FireProperyChanged("ToDate"); }
        }
        /// <summary>
        /// Auto-property with no backing field or notification; it starts at zero.
        /// </summary>
        public int RNo { get; set; }
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// VS, VN and VoucherNo are three separate text values, and none is derived from another.
        /// </summary>
        public string VS
        {
            get
            {
                return vs;
            }
            set
            {
                vs = value;
            }
        }
        public string VN
        {
            get
            {
                return vn;
            }
            set
            {
                vn = value;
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
        /// <summary>
        /// The decimal keeps exactly the value assigned; this class applies no rounding.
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
        /// <summary>
        /// CustomerGroup and HCustomerGroup are separate fields; setting one leaves the other
        /// unchanged.
        /// </summary>
        public string CustomerGroup
        {
            get
            {
                return customerGroup;
            }
            set
            {
                customerGroup = value;
            }
        }
        public string HCustomerGroup
        {
            get
            {
                return hCustomerGroup;
            }
            set
            {
                hCustomerGroup = value;
            }
        }
        public string Account
        {
            get
            {
                return account;
            }
            set
            {
                account = value;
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
        public string CostCentre
        {
            get
            {
                return costCentre;
            }
            set
            {
                costCentre = value;
            }
        }
        public string Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
            }
        }
        public string Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
            }
        }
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
        /// <summary>
        /// RefBillDate, like LRDate and InstrumentDate, is text rather than a DateTime, so it is
        /// neither parsed nor formatted here and keeps whatever form the caller supplies.
        /// </summary>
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
        public string LRNo
        {
            get
            {
                return lrNo;
            }
            set
            {
                lrNo = value;
            }
        }
        public string LRDate
        {
            get
            {
                return lrDate;
            }
            set
            {
                lrDate = value;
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
        /// <summary>
        /// Stored as an int defaulting to zero with no range check, so any int value, negatives
        /// included, is kept.
        /// </summary>
        public int CLR
        {
            get
            {
                return clr;
            }
            set
            {
                clr = value;
            }
        }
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
        /// ContraAccount and HContraAccount are independent; neither setter touches the other
        /// field.
        /// </summary>
        public string HContraAccount
        {
            get
            {
                return hContraAccount;
            }
            set
            {
                hContraAccount = value;
            }
        }
        /// <summary>
        /// Amount and AmountInCC are independent decimals defaulting to zero; for example, setting
        /// Amount to 100 and ExchangeRate to 2 leaves AmountInCC at 0 until it is set itself.
        /// </summary>
        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
            }
        }
        public decimal AmountInCC
        {
            get
            {
                return amountInCC;
            }
            set
            {
                amountInCC = value;
            }
        }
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
        public string Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
            }
        }
        /// <summary>
        /// Variable1 to Variable14 are fourteen separate text slots with identical behaviour; they
        /// are not held in an array, so code reading them by number must name each property.
        /// </summary>
        public string Variable1
        {
            get
            {
                return variable1;
            }
            set
            {
                variable1 = value;
            }
        }
        
        public string Variable2
        {
            get
            {
                return variable2;
            }
            set
            {
                variable2 = value;
            }
        }
        public string Variable3
        {
            get
            {
                return variable3;
            }
            set
            {
                variable3 = value;
            }
        }
        public string Variable4
        {
            get
            {
                return variable4;
            }
            set
            {
                variable4 = value;
            }
        }
        public string Variable5
        {
            get
            {
                return variable5;
            }
            set
            {
                variable5 = value;
            }
        }
        public string Variable6
        {
            get
            {
                return variable6;
            }
            set
            {
                variable6 = value;
            }
        }
        public string Variable7
        {
            get
            {
                return variable7;
            }
            set
            {
                variable7 = value;
            }
        }
        public string Variable8
        {
            get
            {
                return variable8;
            }
            set
            {
                variable8 = value;
            }
        }
        public string Variable9
        {
            get
            {
                return variable9;
            }
            set
            {
                variable9 = value;
            }
        }
        public string Variable10
        {
            get
            {
                return variable10;
            }
            set
            {
                variable10 = value;
            }
        }
        public string Variable11
        {
            get
            {
                return variable11;
            }
            set
            {
                variable11 = value;
            }
        }
        public string Variable12
        {
            get
            {
                return variable12;
            }
            set
            {
                variable12 = value;
            }
        }
        public string Variable13
        {
            get
            {
                return variable13;
            }
            set
            {
                variable13 = value;
            }
        }
        public string Variable14
        {
            get
            {
                return variable14;
            }
            set
            {
                variable14 = value;
            }
        }
        /// <summary>
        /// Formula1 to Formula5 follow the same pattern as the Variable properties: their text is
        /// stored as given, and no evaluation happens in this class.
        /// </summary>
        public string Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
            }
        }
        public string Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
            }
        }
        public string Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
            }
        }
        public string Formula4
        {
            get
            {
                return formula4;
            }
            set
            {
                formula4 = value;
            }
        }
        public string Formula5
        {
            get
            {
                return formula5;
            }
            set
            {
                formula5 = value;
            }
        }
       
        /// <summary>
        /// Stored like the other text fields, with no notification and no validation of its
        /// content.
        /// </summary>
        public string TransactionStatus
        {
            get
            {
                return transactionStatus;
            }
            set
            {
                transactionStatus = value;
            }
        }
        
        #endregion
        
        /// <summary>
        /// Null until something subscribes; with no subscribers, the FromDate and ToDate setters
        /// just store the value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Raises PropertyChanged for the given name, skipping the call when no handler is attached
        /// or the name is null or empty; it fires even if the value did not change, since the
        /// setters do not compare old and new values.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // An empty or null name in PropertyChanged conventionally means all properties
                // changed; such calls are dropped here, so no caller can trigger a full refresh
                // through this method.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        
    }
}
