/*
 * Holds one flat set of report values as a bindable object. Filter inputs such as the date range,
 * as-at date, account and branch sit next to row figures such as debit, credit, balance, aging
 * amounts, tax amounts, delivery and instrument details. Each property is a field-backed getter
 * and setter, and no setter derives or recalculates another property, so paired figures such as
 * Bal and Balance or Debit and DebitInCC must each be filled by the caller. Many setters call
 * FirePropertyChanged to raise INotifyPropertyChanged, and the rest assign silently. Besides that,
 * the class only formats its three dates as text and puts a fresh CommonMstData back into Account
 * when Account is set to null while a listener is attached.
 */
namespace PrivoLia.ReportsModel
{
    using TalleTor.Constants;
    using System;
    using System.ComponentModel;

    /// <summary>
    /// The setters never compare old and new values, so assigning the same value again still raises
    /// PropertyChanged for every notifying property. Listeners must tolerate repeated events that
    /// carry no real change.
    /// </summary>
    public class LedgerReportData : INotifyPropertyChanged
    {
        #region Sample Property
        /// <summary>
        /// Starts as a new CommonMstData, so Account and its members can be read before anything is
        /// assigned. Only an explicit null assignment can empty it, and FirePropertyChanged refills
        /// it only when a PropertyChanged handler is attached at that moment.
        /// </summary>
        private CommonMstData account = new CommonMstData();
        /// <summary>
        /// Backs BodyAccount, a plain string that is independent of the Account object and of
        /// ContraAccount.
        /// </summary>
        private string bodyAccount = string.Empty;
        /// <summary>
        /// Both range ends default to the instant the object is constructed, time of day included,
        /// so an untouched range starts and ends on the same day. The text forms below drop the
        /// time part, but the DateTime properties keep it.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        /// <summary>
        /// ForwardDebit, ForwardCredit and their InCC counterparts are four independent decimals
        /// starting at zero. None is computed from another or from Debit and Credit, so a caller
        /// that fills one must fill the matching ones itself.
        /// </summary>
        public decimal ForwardDebit
        {
            get
            {
                return this.forwardDebit;
            }
            set
            {
                this.forwardDebit = value;
                this.FirePropertyChanged("ForwardDebit");
            }
        }


        public decimal ForwardCredit
        {
            get
            {
                return this.forwardCredit;
            }
            set
            {
                this.forwardCredit = value;
                this.FirePropertyChanged("ForwardCredit");
            }
        }


        public decimal ForwardDebitInCC
        {
            get
            {
                return this.forwardDebitInCC;
            }
            set
            {
                this.forwardDebitInCC = value;
                this.FirePropertyChanged("ForwardDebitInCC");
            }
        }


        public decimal ForwardCreditInCC
        {
            get
            {
                return this.forwardCreditInCC;
            }
            set
            {
                this.forwardCreditInCC = value;
                this.FirePropertyChanged("ForwardCreditInCC");
            }
        }

        public string ProductType
        {
            get
            {
                return this.productType;
            }
            set
            {
                this.productType = value;
                this.FirePropertyChanged("ProductType");
            }
        }

        /// <summary>
        /// ProductHSN and UserName assign without calling FirePropertyChanged, so a bound view
        /// keeps showing the previous text until it re-reads the object.
        /// </summary>
        public string ProductHSN
        {
            get
            {
                return this.productHSN;
            }
            set
            {
                this.productHSN = value;
            }
        }

        public string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
            }
        }
        /// <summary>
        /// ShowZeroBalance, OnDueDate, ThreeAges and FiveAges are int rather than bool. The class
        /// accepts any integer and gives no value a meaning, leaving the interpretation entirely to
        /// the code that reads them.
        /// </summary>
        public int ShowZeroBalance
        {
            get
            {
                return this.showZeroBalance;
            }
            set
            {
                this.showZeroBalance = value;
                this.FirePropertyChanged("ShowZeroBalance");
            }
        }
        /// <summary>
        /// AgeBasedOnDate and AgeBasedOnDueDate are free strings with no format check and no change
        /// notification. Nothing in this class links them to OnDueDate or to the aging amounts.
        /// </summary>
        public string AgeBasedOnDate
        {
            get
            {
                return this.ageBasedOnDate;
            }
            set
            {
                this.ageBasedOnDate = value;

            }
        }
        public string AgeBasedOnDueDate
        {
            get
            {
                return this.ageBasedOnDueDate;
            }
            set
            {
                this.ageBasedOnDueDate = value;

            }
        }

        public int OnDueDate
        {
            get
            {
                return this.onDueDate;
            }
            set
            {
                this.onDueDate = value;
                this.FirePropertyChanged("OnDueDate");
            }
        }
        public int ThreeAges
        {
            get
            {
                return this.threeAges;
            }
            set
            {
                this.threeAges = value;
                this.FirePropertyChanged("ThreeAges");
            }
        }

        public int FiveAges
        {
            get
            {
                return fiveAges;
            }
            set
            {
                fiveAges = value;
                this.FirePropertyChanged("FiveAges");
            }
        }
        /// <summary>
        /// BRSStatus, BRSClearDate, Time, PreExecutive and Month are stored as plain strings and
        /// raise no notification. BRSClearDate is text, so no date parsing or validation happens
        /// here.
        /// </summary>
        public string BRSStatus
        {
            get
            {
                return this.brsStatus;
            }
            set
            {
                this.brsStatus = value;

            }
        }
        public string BRSClearDate
        {
            get
            {
                return this.brsClearDate;
            }
            set
            {
                this.brsClearDate = value;

            }
        }
        public string Time
        {
            get
            {
                return this.time;
            }
            set
            {
                this.time = value;

            }
        }
        public string PreExecutive
        {
            get
            {
                return this.preExecutive;
            }
            set
            {
                this.preExecutive = value;

            }
        }
        public string Month
        {
            get
            {
                return this.month;
            }
            set
            {
                this.month = value;

            }
        }
        /// <summary>
        /// MenuItemName and MenuItemId both notify, but they are independent fields, and setting
        /// one does not look up or change the other.
        /// </summary>
        public string MenuItemName
        {
            get
            {
                return this.menuItemName;
            }
            set
            {
                this.menuItemName = value;
                this.FirePropertyChanged("MenuItemName");
            }
        }
        /// <summary>
        /// VS and VN assign silently here, whereas the same-named properties in
        /// LoadCostOnPurcchaseData raise PropertyChanged. Code that copies between the two classes
        /// should not expect matching notification behaviour.
        /// </summary>
        public string VS
        {
            get
            {
                return this.vS;
            }
            set
            {
                this.vS = value;

            }
        }
        public string VN
        {
            get
            {
                return this.vN;
            }
            set
            {
                this.vN = value;

            }
        }

        public int MenuItemId
        {
            get
            {
                return this.menuItemId;
            }
            set
            {
                this.menuItemId = value;
                this.FirePropertyChanged("MenuItemId");
            }
        }

        /// <summary>
        /// The bill counts are decimal like the bill values beside them. TotalBillsCount is not
        /// kept equal to PaidBillsCount plus UnpaidBillsCount, and the same goes for the values:
        /// for example, paid 3 and unpaid 2 leave TotalBillsCount at 0 until it is assigned.
        /// </summary>
        public decimal PartialPaidAmount
        {
            get
            {
                return partialPaidAmount;
            }
            set
            {
                partialPaidAmount = value;
                this.FirePropertyChanged("PartialPaidAmount");
            }
        }
        public decimal TotalBillsCount
        {
            get
            {
                return totalBillsCount;
            }
            set
            {
                totalBillsCount = value;
                this.FirePropertyChanged("TotalBillsCount");
            }
        }
        public decimal TotalBillsValue
        {
            get
            {
                return totalBillsValue;
            }
            set
            {
                totalBillsValue = value;
                this.FirePropertyChanged("TotalBillsValue");
            }
        }
        public decimal PaidBillsCount
        {
            get
            {
                return paidBillsCount;
            }
            set
            {
                paidBillsCount = value;
                this.FirePropertyChanged("PaidBillsCount");
            }
        }
        public decimal PaidBillsValue
        {
            get
            {
                return paidBillsValue;
            }
            set
            {
                paidBillsValue = value;
                this.FirePropertyChanged("PaidBillsValue");
            }
        }
        public decimal UnpaidBillsValue
        {
            get
            {
                return unpaidBillsValue;
            }
            set
            {
                unpaidBillsValue = value;
                this.FirePropertyChanged("UnpaidBillsValue");
            }
        }
        public decimal UnpaidBillsCount
        {
            get
            {
                return unpaidBillsCount;
            }
            set
            {
                unpaidBillsCount = value;
                this.FirePropertyChanged("UnpaidBillsCount");
            }
        }


        /// <summary>
        /// All delivery fields, including DeliveryWeight, Tonnage and DeliveryDate, are strings
        /// with no parsing or validation. None of them raises PropertyChanged.
        /// </summary>
        public string DeliveryWeight
        {
            get
            {
                return this.deliveryWeight;
            }
            set
            {
                this.deliveryWeight = value;

            }
        }
        public string Tonnage
        {
            get
            {
                return this.tonnage;
            }
            set
            {
                this.tonnage = value;

            }
        }
        public string DeliveryNo
        {
            get
            {
                return this.deliveryNo;
            }
            set
            {
                this.deliveryNo = value;

            }

        }
        public string DeliveryDate
        {
            get
            {
                return this.deliveryDate;
            }
            set
            {
                this.deliveryDate = value;
            }
        }
        public string DeliveryTransporter
        {
            get
            {
                return this.deliveryTransporter;
            }
            set
            {
                this.deliveryTransporter = value;

            }
        }
        public string DeliveryVoucherType
        {
            get
            {
                return this.deliveryVoucherType;
            }
            set
            {
                this.deliveryVoucherType = value;

            }
        }

        /// <summary>
        /// MstGroup, Code and Description assign silently, so bindings to them only pick up values
        /// present when the binding first reads the object.
        /// </summary>
        public string MstGroup
        {
            get
            {

                return this.mstGroup;
            }
            set
            {
                this.mstGroup = value;
            }
        }
        /// <summary>
        /// RNo is an auto-property defaulting to 0 with no notification; nothing in this class
        /// assigns or increments it.
        /// </summary>
        public int RNo { get; set; }
        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }
        /// <summary>
        /// The setter raises "FromDate" only, never the names of the three formatted properties
        /// below, so a binding to one of those strings does not refresh when FromDate changes.
        /// </summary>
        public DateTime FromDate
        {

            get
            {
                return this.fromDate;
            }

            set
            {
                this.fromDate = value;
                this.FirePropertyChanged("FromDate");
            }
        }

        /// <summary>
        /// The custom pattern uses literal hyphens and pads the month and day to two digits, so
        /// month 3 and day 5 come out as the year followed by "-03-05". The time of day is
        /// discarded.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return this.fromDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// The same value with the day first, so month 3 and day 5 give "05-03-" followed by the
        /// year. It differs from FromDateAsMMddyyyy only in order, and for days 1 to 12 either
        /// reading looks valid.
        /// </summary>
        public string FromDateAsddMMyyyy
        {
            get
            {
                return this.fromDate.ToString("dd-MM-yyyy");
            }
        }
        /// <summary>
        /// Month first: month 3 and day 5 give "03-05-" followed by the year.
        /// </summary>
        public string FromDateAsMMddyyyy
        {
            get
            {
                return fromDate.ToString("MM-dd-yyyy");
            }
        }
        /// <summary>
        /// The setter raises "ToDate" only, so the three ToDateAs… strings below refresh in a
        /// binding only when something re-reads them.
        /// </summary>
        public DateTime ToDate
        {

            get
            {
                return this.toDate;
            }

            set
            {
                this.toDate = value;
                this.FirePropertyChanged("ToDate");
            }
        }

        /// <summary>
        /// Formats ToDate the same way as FromDateAsyyyyMMdd does for FromDate, dropping the time
        /// of day.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return toDate.ToString("yyyy-MM-dd");
            }
        }
        public string ToDateAsddMMyyyy
        {
            get
            {
                return toDate.ToString("dd-MM-yyyy");
            }
        }
        public string ToDateAsMMddyyyy
        {
            get
            {
                return toDate.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// Like the range ends, defaults to the construction instant, including its time of day.
        /// </summary>
        DateTime asAtDate = DateTime.Now;
        public DateTime AsAtDate
        {

            get
            {
                return this.asAtDate;
            }

            set
            {
                this.asAtDate = value;
                this.FirePropertyChanged("AsAtDate");
            }
        }

        /// <summary>
        /// AsAtDate has only this year-first text form. There is no day-first or month-first
        /// variant as there is for FromDate and ToDate.
        /// </summary>
        public string AsAtDateAsyyyyMMdd
        {
            get
            {
                return asAtDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Instrument type, number, date and details are free strings with no notification.
        /// InstrumentDate is not parsed, so any text is accepted.
        /// </summary>
        public string InstrumentType
        {
            get
            {
                return this.instrumentType;
            }
            set
            {
                this.instrumentType = value;

            }
        }
        public string InstrumentNo
        {
            get
            {
                return this.instrumentNo;
            }
            set
            {
                this.instrumentNo = value;

            }
        }
        public string InstrumentDate
        {
            get
            {
                return this.instrumentDate;
            }
            set
            {
                this.instrumentDate = value;

            }
        }
        public string InstrumentDetails
        {
            get
            {
                return this.instrumentDetails;
            }
            set
            {
                this.instrumentDetails = value;

            }
        }


        /// <summary>
        /// Starts empty and notifies on change. It is stored separately from MobileNo further down,
        /// and setting one leaves the other as it was.
        /// </summary>
        string partyMobileNo = string.Empty;
        public string PartyMobileNo
        {
            get
            {
                return partyMobileNo;
            }
            set
            {
                partyMobileNo = value;
                this.FirePropertyChanged("PartyMobileNo");
            }
        }

        /// <summary>
        /// Narration notifies on change, unlike Remarks, which is a separate silent string.
        /// </summary>
        string narration = string.Empty;
        public string Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
                this.FirePropertyChanged("Narration");
            }
        }

        /// <summary>
        /// Setting Account to null while a handler is attached gives listeners two events: one
        /// while Account is null, then a second after FirePropertyChanged installs a new
        /// CommonMstData. With no handler attached, the null stays and the getter returns null.
        /// </summary>
        public CommonMstData Account
        {
            get
            {
                return account;
            }
            set
            {
                account = value;
                this.FirePropertyChanged("Account");
            }
        }
        /// <summary>
        /// Branch notifies on change, while BranchZone further down is a separate silent string.
        /// </summary>
        public string Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                this.FirePropertyChanged("Branch");
            }
        }
        /// <summary>
        /// Date, VoucherNo, VoucherType, Agent, Transporter and Currency are plain strings without
        /// notification. Date is text, not a DateTime, so no range or format is enforced.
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
        /// ExchangeRate is a decimal defaulting to zero and is not applied to any amount here.
        /// DebitInCC, CreditInCC and BalInCC must be set directly and are not derived from Debit,
        /// Credit or Bal times this rate.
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
        public string TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value;

            }
        }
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

        /// <summary>
        /// BodyAccount and ContraAccount are name strings, unrelated to the Account object, and
        /// they raise no notification.
        /// </summary>
        public string BodyAccount
        {
            get
            {
                return bodyAccount;
            }
            set
            {
                bodyAccount = value;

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
        /// Debit, Credit and Bal each notify but stay independent: for example, Debit 100 and
        /// Credit 40 leave Bal unchanged rather than making it 60.
        /// </summary>
        public decimal Debit
        {
            get
            {
                return debit;
            }
            set
            {
                debit = value;
                this.FirePropertyChanged("Debit");
            }
        }
        public decimal Credit
        {
            get
            {
                return credit;
            }
            set
            {
                credit = value;
                this.FirePropertyChanged("Credit");
            }
        }
        public decimal Bal
        {
            get
            {
                return bal;
            }
            set
            {
                bal = value;
                this.FirePropertyChanged("Bal");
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
                return wayBill;
            }
            set
            {
                wayBill = value;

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

        /// <summary>
        /// Balance is a string kept separately from the decimal Bal. Setting Bal does not reformat
        /// Balance, and setting Balance does not parse into Bal.
        /// </summary>
        public string Balance
        {
            get
            {
                return this.balance;
            }
            set
            {
                this.balance = value;
                this.FirePropertyChanged("Balance");
            }
        }
        /// <summary>
        /// BillBalance is a separate decimal and is not linked to Bal, Balance or the bill count
        /// and value fields above.
        /// </summary>
        public decimal BillBalance
        {
            get
            {
                return this.billBalance;
            }
            set
            {
                this.billBalance = value;
                this.FirePropertyChanged("BillBalance");
            }
        }
        /// <summary>
        /// DebitInCC, CreditInCC and BalInCC mirror Debit, Credit and Bal in name only. Each is
        /// assigned directly and raises its own event.
        /// </summary>
        public decimal DebitInCC
        {
            get
            {
                return this.debitInCC;
            }
            set
            {
                this.debitInCC = value;
                this.FirePropertyChanged("DebitInCC");
            }
        }
        public decimal CreditInCC
        {
            get
            {
                return this.creditInCC;
            }
            set
            {
                this.creditInCC = value;
                this.FirePropertyChanged("CreditInCC");
            }
        }
        public decimal BalInCC
        {
            get
            {
                return this.balInCC;
            }
            set
            {
                this.balInCC = value;
                this.FirePropertyChanged("BalInCC");
            }
        }
        /// <summary>
        /// BalanceInCC is the string counterpart of BalInCC, held independently in the same way
        /// Balance is held apart from Bal.
        /// </summary>
        public string BalanceInCC
        {
            get
            {
                return this.balanceInCC;
            }
            set
            {
                this.balanceInCC = value;
                this.FirePropertyChanged("BalanceInCC");
            }
        }
        public string Product
        {
            get
            {
                return this.product;
            }
            set
            {
                this.product = value;

            }
        }
        /// <summary>
        /// Qty notifies, but the Rate setter below does not, so a view bound to Rate will not see
        /// later changes.
        /// </summary>
        public decimal Qty
        {
            get
            {
                return this.qty;
            }
            set
            {
                this.qty = value;
                this.FirePropertyChanged("Qty");
            }
        }
        public decimal Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                this.rate = value;

            }
        }
        /// <summary>
        /// Gross is stored, not computed. Setting Qty to 10 and Rate to 5 leaves Gross at 0 until
        /// the caller assigns 50.
        /// </summary>
        public decimal Gross
        {
            get
            {
                return this.gross;
            }
            set
            {
                this.gross = value;
                this.FirePropertyChanged("Gross");
            }
        }
        /// <summary>
        /// Each tax or discount rate is held apart from its amount, and none is derived from Gross.
        /// Setting DiscRate does not change Disc, and the same applies to ST, EdCess, SHEdCess, VAT
        /// and CST.
        /// </summary>
        public decimal DiscRate
        {
            get
            {
                return this.discRate;
            }
            set
            {
                this.discRate = value;
                this.FirePropertyChanged("DiscRate");
            }
        }
        public decimal Disc
        {
            get
            {
                return this.disc;
            }
            set
            {
                this.disc = value;
                this.FirePropertyChanged("Disc");
            }
        }
        public decimal STRate
        {
            get
            {
                return this.stRate;
            }
            set
            {
                this.stRate = value;
                this.FirePropertyChanged("STRate");
            }
        }
        public decimal ST
        {
            get
            {
                return this.st;
            }
            set
            {
                this.st = value;
                this.FirePropertyChanged("ST");
            }
        }
        public decimal EdCessRate
        {
            get
            {
                return this.edCessRate;
            }
            set
            {
                this.edCessRate = value;
                this.FirePropertyChanged("EdCessRate");
            }
        }
        public decimal EdCess
        {
            get
            {
                return this.edCess;
            }
            set
            {
                this.edCess = value;
                this.FirePropertyChanged("EdCess");
            }
        }
        public decimal SHEdCessRate
        {
            get
            {
                return this.shEdCessRate;
            }
            set
            {
                this.shEdCessRate = value;
                this.FirePropertyChanged("SHEdCessRate");
            }
        }
        public decimal SHEdCess
        {
            get
            {
                return this.shEdCess;
            }
            set
            {
                this.shEdCess = value;
                this.FirePropertyChanged("SHEdCess");
            }
        }
        public decimal VATRate
        {
            get
            {
                return this.vatRate;
            }
            set
            {
                this.vatRate = value;
                this.FirePropertyChanged("VATRate");
            }
        }
        public decimal VAT
        {
            get
            {
                return this.vat;
            }
            set
            {
                this.vat = value;
                this.FirePropertyChanged("VAT");
            }
        }
        public decimal CSTRate
        {
            get
            {
                return this.cstRate;
            }
            set
            {
                this.cstRate = value;
                this.FirePropertyChanged("CSTRate");
            }
        }
        public decimal CST
        {
            get
            {
                return this.cst;
            }
            set
            {
                this.cst = value;
                this.FirePropertyChanged("CST");
            }
        }
        /// <summary>
        /// Net is not summed from Gross, the discount and the taxes. It holds whatever the caller
        /// assigns.
        /// </summary>
        public decimal Net
        {
            get
            {
                return this.net;
            }
            set
            {
                this.net = value;
                this.FirePropertyChanged("Net");
            }
        }
        /// <summary>
        /// ReceivedQty and IssuedQty are independent of Qty and of each other, so no running stock
        /// figure is kept here.
        /// </summary>
        public decimal ReceivedQty
        {
            get
            {
                return this.receivedQty;
            }
            set
            {
                this.receivedQty = value;
                this.FirePropertyChanged("ReceivedQty");
            }
        }


        public decimal IssuedQty
        {
            get
            {
                return this.issuedQty;
            }
            set
            {
                this.issuedQty = value;
                this.FirePropertyChanged("IssuedQty");
            }
        }
        /// <summary>
        /// Location, Executive and LineInfo notify on change. PreExecutive above is a separate,
        /// silent field.
        /// </summary>
        public string Location
        {
            get
            {
                return this.location;
            }
            set
            {
                this.location = value;
                this.FirePropertyChanged("Location");
            }
        }
        public string Executive
        {
            get
            {
                return this.executive;
            }
            set
            {
                this.executive = value;
                this.FirePropertyChanged("Executive");
            }
        }
        public string LineInfo
        {
            get
            {
                return this.lineInfo;
            }
            set
            {
                this.lineInfo = value;
                this.FirePropertyChanged("LineInfo");
            }
        }
        /// <summary>
        /// Formula1 to Formula3 are stored as text and notify on change. Nothing in this class
        /// evaluates them.
        /// </summary>
        public string Formula1
        {
            get
            {
                return this.formula1;
            }
            set
            {
                this.formula1 = value;
                this.FirePropertyChanged("Formula1");
            }
        }
        public string Formula2
        {
            get
            {
                return this.formula2;
            }
            set
            {
                this.formula2 = value;
                this.FirePropertyChanged("Formula2");
            }
        }
        public string Formula3
        {
            get
            {
                return this.formula3;
            }
            set
            {
                this.formula3 = value;
                this.FirePropertyChanged("Formula3");
            }
        }
        /// <summary>
        /// Age1 to Age6 are six decimal slots that notify. No code here sorts amounts into them or
        /// relates them to ThreeAges, FiveAges or Bal.
        /// </summary>
        public decimal Age1
        {
            get
            {
                return this.age1;
            }
            set
            {
                this.age1 = value;
                this.FirePropertyChanged("Age1");
            }
        }
        public decimal Age2
        {
            get
            {
                return this.age2;
            }
            set
            {
                this.age2 = value;
                this.FirePropertyChanged("Age2");
            }
        }
        public decimal Age3
        {
            get
            {
                return this.age3;
            }
            set
            {
                this.age3 = value;
                this.FirePropertyChanged("Age3");
            }
        }
        public decimal Age4
        {
            get
            {
                return this.age4;
            }
            set
            {
                this.age4 = value;
                this.FirePropertyChanged("Age4");
            }
        }
        public decimal Age5
        {
            get
            {
                return this.age5;
            }
            set
            {
                this.age5 = value;
                this.FirePropertyChanged("Age5");
            }
        }
        public decimal Age6
        {
            get
            {
                return this.age6;
            }
            set
            {
                this.age6 = value;
                this.FirePropertyChanged("Age6");
            }
        }
        /// <summary>
        /// HAge1 to HAge6 are int values kept apart from the decimal Age1 to Age6. Setting one
        /// group never changes the other.
        /// </summary>
        public int HAge1
        {
            get
            {
                return this.hage1;
            }
            set
            {
                this.hage1 = value;
                this.FirePropertyChanged("HAge1");
            }
        }
        public int HAge2
        {
            get
            {
                return this.hage2;
            }
            set
            {
                this.hage2 = value;
                this.FirePropertyChanged("HAge2");
            }
        }
        public int HAge3
        {
            get
            {
                return this.hage3;
            }
            set
            {
                this.hage3 = value;
                this.FirePropertyChanged("HAge3");
            }
        }
        public int HAge4
        {
            get
            {
                return this.hage4;
            }
            set
            {
                this.hage4 = value;
                this.FirePropertyChanged("HAge4");
            }
        }
        public int HAge5
        {
            get
            {
                return this.hage5;
            }
            set
            {
                this.hage5 = value;
                this.FirePropertyChanged("HAge5");
            }
        }
        public int HAge6
        {
            get
            {
                return this.hage6;
            }
            set
            {
                this.hage6 = value;
                this.FirePropertyChanged("HAge6");
            }
        }


        /// <summary>
        /// These contact fields start empty, so their getters return an empty string rather than
        /// null until a caller assigns null.
        /// </summary>
        string address1 = string.Empty;
        string address2 = string.Empty;
        string address3 = string.Empty;
        string mobileNo = string.Empty;
        string city = string.Empty;
        string email = string.Empty;

        public string Address1
        {
            get
            {
                return this.address1;
            }
            set
            {
                this.address1 = value;
                this.FirePropertyChanged("Address1");
            }
        }
        public string Address2
        {
            get
            {
                return this.address2;
            }
            set
            {
                this.address2 = value;
                this.FirePropertyChanged("Address2");
            }
        }
        public string Address3
        {
            get
            {
                return this.address3;
            }
            set
            {
                this.address3 = value;
                this.FirePropertyChanged("Address3");
            }
        }


        public string City
        {
            get
            {
                return this.city;
            }
            set
            {
                this.city = value;
                this.FirePropertyChanged("City");
            }
        }


        public string MobileNo
        {
            get
            {
                return this.mobileNo;
            }
            set
            {
                this.mobileNo = value;
                this.FirePropertyChanged("MobileNo");
            }
        }


        public string Email
        {
            get
            {
                return this.email;
            }
            set
            {
                this.email = value;
                this.FirePropertyChanged("Email");
            }
        }

        /// <summary>
        /// Field initialisers are spread through the class; every string field starts empty and
        /// every number starts at zero.
        /// </summary>
        string vS = string.Empty;
        string vN = string.Empty;
        string menuItemName = string.Empty;
        int menuItemId = 0;
        decimal partialPaidAmount = 0;
        decimal totalBillsCount = 0;
        decimal totalBillsValue = 0;
        decimal paidBillsCount = 0;
        decimal paidBillsValue = 0;
        decimal unpaidBillsCount = 0;
        decimal unpaidBillsValue = 0;
        #endregion

        #region Get Friends those who are subscribed to property changed
        /// <summary>
        /// A single event carries all change notifications, including those FirePropertyChanged
        /// raises a second time for Account.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is neither null nor
        /// empty. In every other case it returns without doing anything, which also skips the
        /// Account refill below.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The name comparison is ordinal and case-sensitive, so only the exact
                    // "Account" string passed by the Account setter triggers the refill.
                    if (propertyName.Equals("Account"))
                    {
                        if (this.Account == null)
                        {
                            // This assignment goes back through the Account setter and so
                            // re-enters this method. On that second pass Account is no longer
                            // null, so the chain stops after one extra event: null is assigned,
                            // listeners see null, a new instance is assigned, listeners see it,
                            // and the check fails.
                            this.Account = new CommonMstData();
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// The remaining backing fields are declared here. The string fields start as empty strings
        /// and the numbers start at zero.
        /// </summary>
        string deliveryWeight = string.Empty;
        string tonnage = string.Empty;
        string deliveryNo = string.Empty;
        string deliveryDate = string.Empty;
        string deliveryTransporter = string.Empty;
        string deliveryVoucherType = string.Empty;
        string mstGroup = string.Empty;
        string code = string.Empty;
        string description = string.Empty;
        string month = string.Empty;
        string preExecutive = string.Empty;
        string date = string.Empty;
        string voucherNo = string.Empty;
        string branch = string.Empty;
        string currency = string.Empty;
        string exchangeRateType = string.Empty;
        decimal exchangeRate = decimal.Zero;
        string contraAccount = string.Empty;
        decimal debit = decimal.Zero;
        decimal forwardDebit = decimal.Zero;
        decimal forwardCredit = decimal.Zero;
        decimal forwardDebitInCC = decimal.Zero;
        decimal forwardCreditInCC = decimal.Zero;
        decimal credit = decimal.Zero;
        decimal bal = decimal.Zero;
        /// <summary>
        /// The balance and balanceInCC fields are strings, unlike the decimal bal and balInCC
        /// fields, so they hold text independently of the numeric balances.
        /// </summary>
        string balance = string.Empty;
        decimal billBalance = decimal.Zero;
        decimal debitInCC = decimal.Zero;
        decimal creditInCC = decimal.Zero;
        decimal balInCC = decimal.Zero;
        string balanceInCC = string.Empty;
        string remarks = string.Empty;
        string product = string.Empty;
        decimal qty = decimal.Zero;
        decimal rate = decimal.Zero;
        decimal gross = decimal.Zero;
        decimal discRate = decimal.Zero;
        decimal disc = decimal.Zero;
        decimal stRate = decimal.Zero;
        decimal st = decimal.Zero;
        decimal edCessRate = decimal.Zero;
        decimal edCess = decimal.Zero;
        decimal shEdCessRate = decimal.Zero;
        decimal shEdCess = decimal.Zero;
        decimal vatRate = decimal.Zero;
        decimal vat = decimal.Zero;
        decimal cstRate = decimal.Zero;
        decimal cst = decimal.Zero;
        decimal net = decimal.Zero;
        string location = string.Empty;
        string executive = string.Empty;
        string lineInfo = string.Empty;
        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        decimal age1 = decimal.Zero;
        decimal age2 = decimal.Zero;
        decimal age3 = decimal.Zero;
        decimal age4 = decimal.Zero;
        decimal age5 = decimal.Zero;
        decimal age6 = decimal.Zero;
        int hage1 = 0;
        int hage2 = 0;
        int hage3 = 0;
        int hage4 = 0;
        int hage5 = 0;
        int hage6 = 0;
        string branchZone = string.Empty;
        string voucherType = string.Empty;
        string agent = string.Empty;
        string transporter = string.Empty;
        decimal receivedQty = decimal.Zero;
        decimal issuedQty = decimal.Zero;
        string instrumentType = string.Empty;
        string instrumentNo = string.Empty;
        string instrumentDate = string.Empty;
        string instrumentDetails = string.Empty;
        string storageBin = string.Empty;
        string taxClass = string.Empty;
        string priceList = string.Empty;
        string time = string.Empty;
        int threeAges = 0;
        string brsStatus = string.Empty;
        string brsClearDate = string.Empty;
        int onDueDate = 0;
        int showZeroBalance = 0;
        string ageBasedOnDate = string.Empty;
        string ageBasedOnDueDate = string.Empty;
        string userName = string.Empty;
        string productHSN = string.Empty;
        string productType = string.Empty;
        int fiveAges = 0;
        string refBillNo = string.Empty;
        string refBillDate = string.Empty;
        string lrNo = string.Empty;
        string lrDate = string.Empty;
        string broker = string.Empty;
        string wayBill = string.Empty;
        string vehicle = string.Empty;
        string driver = string.Empty;
    }
}
