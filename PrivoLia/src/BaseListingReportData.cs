/*
 * Holds the values of one report row or set of report parameters: dates, voucher and account
 * details, party and branch data, amounts, tax, currency and formula values. Each property reads
 * and writes its own private field, and the fields start as the current time, an empty string or
 * zero. Some setters, mostly the amount, date-range, formula, bill and status ones, raise
 * PropertyChanged through FireProperyChanged right after storing the value, while the rest store
 * silently. The event fires only if a handler is attached and the name is non-empty. No property
 * computes, validates or links to another, apart from the two read-only date strings formatted
 * from FromDate and ToDate.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Plain data holder that any binding or report layer can fill and read. Only setters that call
    /// FireProperyChanged tell listeners about a change, so a UI bound to a silent property such as
    /// Branch or Remarks keeps its old text until it rereads the object. No setter compares the new
    /// value with the old one, so assigning an equal value still raises the event for the notifying
    /// properties.
    /// </summary>
    public class BaseListingReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts at the moment the object was constructed, time of day included, because the field
        /// initializer reads DateTime.Now. Each assignment raises "FromDate", even when the date is
        /// unchanged.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                fromDate = value;
                // The field is assigned before the event is raised, so a handler that reads
                // FromDate during the notification already sees the new value. The literal must
                // match the property name exactly; renaming the property without changing the
                // string would send listeners a name they do not recognise.
                FireProperyChanged("FromDate");
            }
        }
        /// <summary>
        /// Computed on every read from FromDate with the custom pattern "yyyy-MM-dd": a four-digit
        /// year, two-digit month and two-digit day joined by hyphens, with the time of day dropped.
        /// No event names this property, so a listener that wants it refreshed has to react to
        /// "FromDate".
        /// </summary>
        public string FromDateAsyyyyMMdd 
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Same storage and notification as FromDate, under the name "ToDate". Nothing compares it
        /// with FromDate, so a range whose end falls before its start is stored exactly as given.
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
                FireProperyChanged("ToDate");
            }
        }
        /// <summary>
        /// Formatted from ToDate on each read in the same year-month-day pattern as
        /// FromDateAsyyyyMMdd. It changes whenever ToDate changes, but the only event raised is
        /// "ToDate".
        /// </summary>
        public string ToDateAsyyyyMMdd 
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Held as free text, not as a DateTime, so nothing parses or checks the format. The setter
        /// raises no event, and the value stays an empty string until assigned.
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
        /// Time, UserName and Date are plain text fields with no notification. Like the other
        /// string fields they start empty rather than null, although a caller can still store null
        /// through the setter.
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
        /// Integer that starts at 0 and is stored without any check or event.
        /// </summary>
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
        /// Stores its string in vs with no event; VN below works the same way with vn.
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
        /// <summary>
        /// Voucher identification is text here, so any leading zeros or separators in a voucher
        /// number are kept as given.
        /// </summary>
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
        /// <summary>
        /// Stored without notification, unlike BranchZoneForOpeningBalance further down, which
        /// raises an event when set.
        /// </summary>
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
        public string AccountNo 
        {
            get
            {
                return accountNo;
            }
            set
            {
                accountNo = value;
            }
        }
        public string NameOfAccount 
        {
            get
            {
                return nameOfAccount;
            }
            set
            {
                nameOfAccount = value;
            }
        }
        /// <summary>
        /// Backed by the field pdcaccount. Like the other account fields it is a silent string
        /// setter.
        /// </summary>
        public string PDCAccount 
        {
            get
            {
                return pdcaccount;
            }
            set
            {
                pdcaccount = value;
            }
        }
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
        /// <summary>
        /// TowardsVNo and TowardsVNoDate are both strings, so the referenced date is kept as text
        /// rather than as a DateTime.
        /// </summary>
        public string TowardsVNo 
        {
            get
            {
                return towardsVNo;
            }
            set
            {
                towardsVNo = value;
            }
        }
        public string TowardsVNoDate
        {
            get
            {
                return towardsVNoDate;
            }
            set
            {
                towardsVNoDate = value;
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
        /// PendingId and RNo are auto-implemented: they default to 0, raise no event and have no
        /// entry in the private-variable region.
        /// </summary>
        public int PendingId { get; set; }
        public int RNo { get; set; }
        /// <summary>
        /// Raises "Amount" on each set. Nothing derives Amount from Debit, Credit, Qty or Rate, or
        /// the other way round, so the caller keeps them consistent.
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
                FireProperyChanged("Amount");
            }
        }
        /// <summary>
        /// Debit and Credit are independent fields that each raise their own name. Setting one does
        /// not clear or change the other, so a row can hold both non-zero values at once.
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
                FireProperyChanged("Debit");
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
                FireProperyChanged("Credit");
            }
        }
        /// <summary>
        /// Backed by tvnoAmount and raises "TVNoAmount" on each assignment.
        /// </summary>
        public decimal TVNoAmount 
        {
            get
            {
                return tvnoAmount;
            }
            set
            {
                tvnoAmount = value;
                FireProperyChanged("TVNoAmount");
            }
        }
        /// <summary>
        /// Backed by discRtae and silent. Disc below is stored separately; setting the rate does
        /// not compute a discount from Amount.
        /// </summary>
        public decimal DiscRate 
        {
            get
            {
                return discRtae;
            }
            set
            {
                discRtae = value;
            }
        }
        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
            }
        }
        /// <summary>
        /// VATRate is silent while VAT raises "VAT"; the two are never linked, so changing the rate
        /// leaves VAT as it was.
        /// </summary>
        public decimal VATRate
        {
            get
            {
                return vatRate;
            }
            set
            {
                vatRate = value;
            }
        }
        public decimal VAT
        {
            get
            {
                return vat;
            }
            set
            {
                vat = value;
                FireProperyChanged("VAT");
            }
        }
        /// <summary>
        /// Net is stored as given and raises "Net". It is not computed from Amount, Disc and VAT,
        /// so a listener sees a new Net only when a caller assigns one.
        /// </summary>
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
        /// <summary>
        /// The four instrument properties, including InstrumentDate, are silent strings; the date
        /// is not parsed.
        /// </summary>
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
        /// <summary>
        /// Executive and the dimension fields that follow (Department, Division, Project,
        /// ProfitCentre, CostCentre, LineInfo, Broker, Waybill, Vehicle, Driver) are all silent
        /// strings that start empty.
        /// </summary>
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
        public string Department
        {
            get
            {
                return department;
            }
            set
            {
                department = value;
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
        public string Project
        {
            get
            {
                return project;
            }
            set
            {
                project = value;
            }
        }    
        public string ProfitCentre
        {
            get
            {
                return profitCentre;
            }
            set
            {
                profitCentre = value;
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
        /// <summary>
        /// The party fields from here to PartyTIN are silent strings with no format checks, so
        /// mobile, email, PAN and TIN hold whatever text is assigned.
        /// </summary>
        public string Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
            }
        }       
        public string PartyCode
        {
            get
            {
                return partyCode;
            }
            set
            {
                partyCode = value;
            }
        }    
        public string PartyDescription
        {
            get
            {
                return partyDescription;
            }
            set
            {
                partyDescription = value;
            }
        }     
        public string PartyGroup
        {
            get
            {
                return partyGroup;
            }
            set
            {
                partyGroup = value;
            }
        }      
        public string PartyAddress1
        {
            get
            {
                return partyAddress1;
            }
            set
            {
                partyAddress1 = value;
            }
        }     
        public string PartyAddress2
        {
            get
            {
                return partyAddress2;
            }
            set
            {
                partyAddress2 = value;
            }
        }     
        public string PartyMobile
        {
            get
            {
                return partyMobile;
            }
            set
            {
                partyMobile = value;
            }
        }       
        public string PartyEmail
        {
            get
            {
                return partyEmail;
            }
            set
            {
                partyEmail = value;
            }
        }     
        public string PartyPAN
        {
            get
            {
                return partyPAN;
            }
            set
            {
                partyPAN = value;
            }
        }       
        public string PartyTIN
        {
            get
            {
                return partyTIN;
            }
            set
            {
                partyTIN = value;
            }
        }       
        /// <summary>
        /// Currency and ExchangeRateType are silent strings; no lookup ties the currency to a rate.
        /// </summary>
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
        /// Raises "ExchangeRate". AmountInCC, DebitInCC and CreditInCC are not recalculated from
        /// it; for example, an Amount of 100 with an ExchangeRate of 2 leaves AmountInCC at
        /// whatever was last assigned, 0 by default.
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
                FireProperyChanged("ExchangeRate");
            }
        }    
        /// <summary>
        /// Raises "AmountInCC" and holds whatever the caller computed; no conversion happens in
        /// this class.
        /// </summary>
        public decimal AmountInCC
        {
            get
            {
                return amountInCC;
            }
            set
            {
                amountInCC = value;
                FireProperyChanged("AmountInCC");
            }
        }    
        /// <summary>
        /// DebitInCC and CreditInCC mirror Debit and Credit: separate fields, each raising its own
        /// name, with no check that they match the base-currency pair.
        /// </summary>
        public decimal DebitInCC
        {
            get
            {
                return debitInCC;
            }
            set
            {
                debitInCC = value;
                FireProperyChanged("DebitInCC");
            }
        }     
        public decimal CreditInCC
        {
            get
            {
                return creditInCC;
            }
            set
            {
                creditInCC = value;
                FireProperyChanged("CreditInCC");
            }
        }     
        /// <summary>
        /// Formula1 to Formula5 are strings that each raise their own name on every set; nothing
        /// evaluates or validates their contents.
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
                FireProperyChanged("Formula1");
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
                FireProperyChanged("Formula2");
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
                FireProperyChanged("Formula3");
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
                FireProperyChanged("Formula4");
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
                FireProperyChanged("Formula5");
            }
        }
        /// <summary>
        /// Notifying counterpart of BranchZone; the two hold separate values and neither updates
        /// the other.
        /// </summary>
        public string BranchZoneForOpeningBalance 
        {
            get
            {
                return branchZoneForOpeningBalance;
            }
            set
            {
                branchZoneForOpeningBalance = value;
                FireProperyChanged("BranchZoneForOpeningBalance");
            }
        }
        /// <summary>
        /// BillNo and BillDate are strings while BillAmount is a decimal; all three raise their own
        /// names when set.
        /// </summary>
        public string BillNo 
        {
            get
            {
                return billNo;
            }
            set
            {
                billNo = value;
                FireProperyChanged("BillNo");
            }
        }
        public decimal BillAmount 
        {
            get 
            {
                return billAmount;
            }
            set 
            {
                billAmount = value;
                FireProperyChanged("BillAmount");
            }
        }
        public string BillDate 
        {
            get 
            {
                return billDate;
            }
            set 
            {
                billDate = value;
                FireProperyChanged("BillDate");
            }
        }
        /// <summary>
        /// ReceivableAmount and PayableAmount are independent decimals that each notify; nothing
        /// nets them against BillAmount.
        /// </summary>
        public decimal ReceivableAmount 
        {
            get 
            {
                return receivableAmount;
            }
            set 
            {
                receivableAmount = value;
                FireProperyChanged("ReceivableAmount");
            }
        }
        public decimal PayableAmount 
        {
            get 
            {
                return payableAmount;
            }
            set 
            {
                payableAmount = value;
                FireProperyChanged("PayableAmount");
            }
        }
        /// <summary>
        /// Separate from the auto-implemented PendingId; both are ints defaulting to 0, and setting
        /// one does not affect the other. Neither raises an event.
        /// </summary>
        public int PendingTypeId
        {
            get
            {
                return pendingTypeId;
            }
            set
            {
                pendingTypeId = value;
            }
        }
        /// <summary>
        /// Integer that starts at 0, stored without range checks or notification.
        /// </summary>
        public int FinanceTypeId
        {
            get
            {
                return financeTypeId;
            }
            set
            {
                financeTypeId = value;
            }
        }
        /// <summary>
        /// BranchRequested, ToBranchZone, BranchTransfered and FromBranchZone are four unrelated
        /// silent strings; no rule links a requesting branch to a transferring one.
        /// </summary>
        public string BranchRequested
        {
            get
            {
                return branchRequested;
            }
            set
            {
                branchRequested = value;
            }
        }
        public string ToBranchZone
        {
            get
            {
                return toBranchZone;
            }
            set
            {
                toBranchZone = value;
            }
        }
        public string BranchTransfered
        {
            get
            {
                return branchTransfered;
            }
            set
            {
                branchTransfered = value;
            }
        }
        public string FromBranchZone
        {
            get
            {
                return fromBranchZone;
            }
            set
            {
                fromBranchZone = value;
            }
        }
        /// <summary>
        /// Silent string that starts empty.
        /// </summary>
        public string Narration1 
        {
            get
            {
                return narration1;
            }
            set
            {
                narration1 = value;
            }
        }
        /// <summary>
        /// PreExecutive and ChargesAccount are silent strings, kept apart from Executive and
        /// Account.
        /// </summary>
        public string PreExecutive
        {
            get
            {
                return preExecutive;
            }
            set
            {
                preExecutive = value;
            }
        }
        public string ChargesAccount
        {
            get
            {
                return chargesAccount;
            }
            set
            {
                chargesAccount = value;
            }
        }
        /// <summary>
        /// Raises "Charges" on each set; the value is not added into Amount or Net.
        /// </summary>
        public decimal Charges 
        {
            get 
            {

                return charges;
            }
            set 
            {
                charges = value;
                FireProperyChanged("Charges");
            }
        }
        /// <summary>
        /// Status is free text that raises "TransactionStatus"; no fixed set of values is enforced.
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
                FireProperyChanged("TransactionStatus");
            }
        }
        /// <summary>
        /// CurrencyNote, Drawer, ChequeNo, Bank and Town are silent strings that start empty.
        /// </summary>
        public string CurrencyNote
        {
            get
            {
                return currencyNote;
            }
            set
            {
                currencyNote = value;
            }
        }
        public string Drawer
        {
            get
            {
                return drawer;
            }
            set
            {
                drawer = value;
            }
        }
        public string ChequeNo
        {
            get
            {
                return chequeNo;
            }
            set
            {
                chequeNo = value;
            }
        }
        public string Bank
        {
            get
            {
                return bank;
            }
            set
            {
                bank = value;
            }
        }
        public string Town
        {
            get
            {
                return town;
            }
            set
            {
                town = value;
            }
        }
        /// <summary>
        /// Qty and Rate are silent decimals; their product is not written into Amount. For example,
        /// setting Qty to 3 and Rate to 10 leaves Amount unchanged until a caller sets it to 30.
        /// </summary>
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
        /// <summary>
        /// Decimal counterparts of the string Formula properties; TFormula1 to TFormula3 each raise
        /// their own name when set.
        /// </summary>
        public decimal TFormula1 
        {
            get
            {
                return tFormula1;
            }
            set 
            {
                tFormula1 = value;
                FireProperyChanged("TFormula1");
            }
        }
        public decimal TFormula2
        {
            get
            {
                return tFormula2;
            }
            set
            {
                tFormula2 = value;
                FireProperyChanged("TFormula2");
            }
        }
        public decimal TFormula3
        {
            get
            {
                return tFormula3;
            }
            set
            {
                tFormula3 = value;
                FireProperyChanged("TFormula3");
            }
        }

        #region Private Variables :

        /// <summary>
        /// Each instance reads DateTime.Now at construction, and fromDate and toDate read it
        /// separately, so toDate can be a few ticks later than fromDate on a fresh object.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// String fields start as empty strings so a freshly built row reads as blank text rather
        /// than null.
        /// </summary>
        private string asAtDate = string.Empty;

        private string date = string.Empty;
        private string vs = string.Empty;
        private string vn = string.Empty;
        private string voucherNo = string.Empty;
        private string branch = string.Empty;
        private string account = string.Empty;
        private string pdcaccount = string.Empty;
        private string bodyAccount = string.Empty;
        private string voucherType = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private string remarks = string.Empty;
        private string towardsVNo = string.Empty;
        private string towardsVNoDate = string.Empty;
        private string contraAccount = string.Empty;
        
        /// <summary>
        /// Numeric fields start at zero; 0 and decimal.Zero below give the same value.
        /// </summary>
        private decimal debit = 0;
        private decimal credit = 0;
        private decimal amount = 0;
        private decimal discRtae = 0;
        private decimal disc = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal net = 0;
        private decimal tvnoAmount = 0;

        private string executive = string.Empty;        
        private string department = string.Empty;
        private string division = string.Empty;        
        private string project = string.Empty;
        private string profitCentre = string.Empty;
        private string costCentre = string.Empty;
        private string lineInfo = string.Empty;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string currency = string.Empty;
        private string exchangeRateType = string.Empty;

        private decimal exchangeRate = 0;
        private decimal amountInCC = 0;
        private decimal debitInCC = 0;
        private decimal creditInCC = 0;

        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;

        private string instrumentDetails = string.Empty;
        private string instrumentType = string.Empty;
        private string instrumentNo = string.Empty;
        private string instrumentDate = string.Empty;
        private string party = string.Empty;
        private string partyCode = string.Empty;
        private string partyDescription = string.Empty;
        private string partyGroup = string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyMobile = string.Empty;
        private string partyEmail = string.Empty;
        private string partyPAN = string.Empty;
        private string partyTIN = string.Empty;
        private string branchZone = string.Empty;
        private string branchZoneForOpeningBalance = string.Empty;
        private string billNo = string.Empty;
        private decimal billAmount = decimal.Zero;
        private string billDate = string.Empty;
        private decimal receivableAmount = decimal.Zero;
        private decimal payableAmount = decimal.Zero;
        /// <summary>
        /// Integer identifiers start at 0 until a caller assigns them.
        /// </summary>
        private int pendingTypeId = 0;
        private int financeTypeId = 0;
        private string branchRequested = string.Empty;
        private string toBranchZone = string.Empty;
        private string branchTransfered = string.Empty;
        private string fromBranchZone = string.Empty;
        private string narration1 = string.Empty;
        private string preExecutive = string.Empty;
        private string chargesAccount = string.Empty;
        private decimal charges = decimal.Zero;
        private string transactionStatus = string.Empty;
        private string accountNo = string.Empty;
        private string nameOfAccount = string.Empty;
        private string currencyNote = string.Empty;
        private string drawer = string.Empty;
        private string chequeNo = string.Empty;
        private string bank = string.Empty;
        private string town = string.Empty;
        private decimal qty = decimal.Zero;
        private decimal rate = decimal.Zero;
        private int menuItemId = 0;
        private string time = string.Empty;
        private string userName = string.Empty;
        private decimal tFormula1 = decimal.Zero;
        private decimal tFormula2 = decimal.Zero;
        private decimal tFormula3 = decimal.Zero;

        #endregion

        /// <summary>
        /// Implements Property Change Event for Proper UI Updates.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires the properyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        private void FireProperyChanged(string propertyName)
        {
            // With no subscribers the setters only store the value and nothing else happens.
            if (null != PropertyChanged)
            {
                // A null or empty name is skipped rather than raised; every setter in this class
                // passes a non-empty literal, so this branch always fires once a handler is
                // attached.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    //Trigger Property Change Event
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
