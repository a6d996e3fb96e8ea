using System;
using TalleTor.Constants;
using System.ComponentModel;

namespace CalneRio.DynamicReportsModel
{
    /// <summary>
    /// Class which sotres the report data
    /// which is dynamic in nature
    /// </summary>
    public class DynamicChitFundReportData : INotifyPropertyChanged
    {
        #region Private Fields
        /// <summary>
        /// Private field
        /// for public field
        /// FromDate
        /// </summary>
        private DateTime fromDate =  DateTime.Now;

        /// <summary>
        /// Private field
        /// for public property
        /// ToDate
        /// </summary>
        private DateTime toDate = DateTime.Now;
                
        /// <summary>
        /// Private fild
        /// for public property
        /// ChitNames
        /// </summary>
        private CommonMstData chitNames = new CommonMstData();

        /// <summary>
        /// Private field
        /// for public property
        /// MemberNames
        /// </summary>
        private CommonMstData memberNames = new CommonMstData();
      
        /// <summary>
        /// Private field for public field Date
        /// </summary>
        private String date = string.Empty;
        
        /// <summary>
        /// Private fild for public field TerDate
        /// </summary>
        private String terDate = string.Empty;

        /// <summary>
        /// Private field for public field VoucherNo
        /// </summary>
        private String voucherNo = string.Empty;

        /// <summary>
        /// Private field for public field Branch
        /// </summary>
        private String branch = string.Empty;

        /// <summary>
        /// Private field for public field Executive
        /// </summary>
        private String executive = string.Empty;

        /// <summary>
        /// Private field for public field ChitName
        /// </summary>
        private String chitName = string.Empty;

        /// <summary>
        /// Private field for public field Customer
        /// </summary>
        private string customer = string.Empty;

        /// <summary>
        /// Private field for public field Mobile
        /// </summary>
        private string mobile = string.Empty;

        /// <summary>
        /// Private field for public property NoOfMonths
        /// </summary>
        private int noofMonths = 0;

        /// <summary>
        /// Private field for public property TicketNo
        /// </summary>
        private int ticketNo = 0;

        /// <summary>
        /// Private field for public property BidTNo
        /// </summary>
        private int bidTNo = 0;

        /// <summary>
        /// Private field for public property Count
        /// </summary>
        private int count = 0;

        /// <summary>
        /// Private field for public property TotalAmount
        /// </summary>
        private decimal totalAmount = 0;

        /// <summary>
        /// Private field for public property AlreadyPaid
        /// </summary>
        private decimal alreadyPaid = 0;

        /// <summary>
        /// Private field for public property Paid
        /// </summary>
        private decimal paid = 0;

        /// <summary>
        ///  Private field for public property Balance
        /// </summary>
        private decimal balance = 0;

        /// <summary>
        /// Private field for public property Raised
        /// </summary>
        private decimal raised = 0;

        /// <summary>
        /// Private field for public property MemberRec
        /// </summary>
        private decimal memberRec = 0;

        /// <summary>
        /// Private field for public property MemberPay
        /// </summary>
        private decimal memberPay = 0;

        /// <summary>
        /// Private field for public property ProcessingFee
        /// </summary>
        private decimal processingFee = 0;

        /// <summary>
        /// Private field for public field AuctionDate
        /// </summary>
        private string auctionDate = string.Empty;

        /// <summary>
        /// Private field for public field AuctionTime
        /// </summary>
        private string auctionTime = string.Empty;

        /// <summary>
        /// Private field for public field CollectionDate
        /// </summary>
        private string collectionDate = string.Empty;

        /// <summary>
        /// Private field for public field InterestRate
        /// </summary>
        private string interestRate = string.Empty;

        /// <summary>
        /// Private field for public field Remarks
        /// </summary>
        private string remarks = string.Empty;

        /// <summary>
        /// Private field for public field LineInfo
        /// </summary>
        private string lineInfo = string.Empty;

        /// <summary>
        /// Private field for public field Penalty
        /// </summary>
        private decimal penalty = 0;

        /// <summary>
        /// private field for public field Adjusted
        /// </summary>
        private decimal adjusted = 0;

        /// <summary>
        /// Private field for public field Formula1
        /// </summary>
        private String formula1 = string.Empty;

        /// <summary>
        /// Private field for public field Formula2
        /// </summary>
        private String formula2 = string.Empty;

        /// <summary>
        /// Private field for public field Formula3
        /// </summary>
        private String formula3 = string.Empty;

        /// <summary>
        /// Private field for public field Formula4
        /// </summary>
        private String formula4 = string.Empty;

        /// <summary>
        /// Private field for public field Formula5
        /// </summary>
        private String formula5 = string.Empty;

        /// <summary>
        /// Private field for public field AuctionNo
        /// </summary>
        private string auctionNo = string.Empty;

        /// <summary>
        /// Private field for public field AuctionAmount
        /// </summary>
        private decimal auctionAmount = 0;

        /// <summary>
        /// Private field for public field AuctionPenality
        /// </summary>
        private decimal auctionPenality = 0;

        /// <summary>
        /// Private field for field for public field IC
        /// </summary>
        private decimal iC = 0;

        /// <summary>
        /// Private field for public field BankCharges
        /// </summary>
        private decimal bankCharges = 0;

        /// <summary>
        /// Private field for public field TotalPenality
        /// </summary>
        private decimal totalPenality = 0;

        /// <summary>
        /// Private field for public field Total
        /// </summary>
        private decimal total = 0;

        /// <summary>
        /// Private field for public field LCR
        /// </summary>
        private decimal lCR = 0;

        /// <summary>
        /// Private field for public field NetPayable
        /// </summary>
        private decimal netPayable = 0;

        /// <summary>
        /// Private field for public field Payment
        /// </summary>
        private decimal payment = 0;

        /// <summary>
        /// Private field for public field PaymentAccount
        /// </summary>
        private string paymentAccount = string.Empty;

        /// <summary>
        /// Private field for public field InstrumentNo
        /// </summary>
        private string instrumentNo = string.Empty;

        /// <summary>
        /// Private field for public field InstrumentDetails
        /// </summary>
        private string instrumentDetails = string.Empty;

        /// <summary>
        /// Private field for public field InstrumentDate
        /// </summary>
        private string instrumentDate = string.Empty;

        /// <summary>
        /// Private field for public field Commission
        /// </summary>
        private string commission = string.Empty;

        /// <summary>
        /// Private field for public property CommissionValue
        /// </summary>
        private decimal commissionValue = 0;

        /// <summary>
        /// Private field for public property MaxDisc
        /// </summary>
        private decimal maxDisc = 0;

        /// <summary>
        /// Private field for public property PenalityValue
        /// </summary>
        private decimal penalityValue = 0;

        /// <summary>
        /// Private field for public property Subscription
        /// </summary>
        private decimal subscription = 0;

        /// <summary>
        /// Private field for public property Agent
        /// </summary>
        private string agent = string.Empty;
        #endregion

        #region Public Property

        /// <summary>
        /// Public property MemberNames
        /// </summary>
        public CommonMstData MemberNames
        {
            // Starts as a new CommonMstData object, so a row that was never assigned returns an
            // instance rather than null. The setter accepts null, and after that the getter
            // returns null.
            get { return memberNames; }
            // The notice fires only when the whole object is replaced. Changes made inside the
            // held CommonMstData raise nothing from this class.
            set {
                memberNames = value;
                // The name passed here must match the property name exactly, because a bound view
                // matches the notice by this string. If the property is renamed without changing
                // this text, the screen is never told of the change.
                FirePropertyChanges("MemberNames");
            }
        }

        /// <summary>
        /// Public property ChitNames
        /// </summary>
        public CommonMstData ChitNames
        {
            // Follows the same rules as MemberNames: a fresh CommonMstData by default, null
            // accepted by the setter, and a notice only when the object itself is replaced.
            get { return chitNames; }
            set { 
                chitNames = value;
                FirePropertyChanges("ChitNames");
            }
        }

        /// <summary>
        /// Public field Name
        /// </summary>
        private String name = string.Empty;

        /// <summary>
        /// Public field SurName
        /// </summary>
        private String surName = string.Empty;

        /// <summary>
        /// Public field MobileNo
        /// </summary>
        private String mobileNo = string.Empty;

        /// <summary>
        /// Public field AltMobile
        /// </summary>
        private String altMobile = string.Empty;

        /// <summary>
        /// Public field Email
        /// </summary>
        private String email = string.Empty;

        /// <summary>
        /// Public field AltEmail
        /// </summary>
        private String altEmail = string.Empty;

        /// <summary>
        /// Public field Age
        /// </summary>
        private int age = 0;

        /// <summary>
        /// Public field Gender
        /// </summary>
        private String gender = string.Empty;

        /// <summary>
        /// Public field Occupation
        /// </summary>
        private String occupation = string.Empty;

        /// <summary>
        /// Public field Nominee
        /// </summary>
        private String nominee = string.Empty;

        /// <summary>
        /// Public field NomineeRelation
        /// </summary>
        private String nomineeRelation = string.Empty;

        /// <summary>
        /// Public field NomineeAge
        /// </summary>
        private int nomineeAge = 0;

        /// <summary>
        /// Private field PrstDoorNo
        /// </summary>
        private string prstDoorNo = string.Empty;

        /// <summary>
        /// Private field PrstStreetName
        /// </summary>
        private string prstStreetName = string.Empty;

        /// <summary>
        /// Private field PrstDistrict
        /// </summary>
        private string prstDistrict = string.Empty;

        /// <summary>
        /// Public field City
        /// </summary>
        private string city = string.Empty;

        /// <summary>
        /// Public field PerCity
        /// </summary>
        private string perCity = string.Empty;

        /// <summary>
        /// Public field for NomMobileNo
        /// </summary>
        private string nomMobileNo = string.Empty;

        /// <summary>
        /// Private field for public property Module
        /// </summary>
        private string module = string.Empty;

        /// <summary>
        /// Public field NomCity
        /// </summary>
        private string nomCity = string.Empty;

        /// <summary>
        /// Public property CompanyCommision
        /// </summary>
        private decimal companyCommision = 0;

        /// <summary>
        /// Public property MaxDiscount
        /// </summary>
        private decimal maxDiscount = 0;

        /// <summary>
        /// Public property Penality
        /// </summary>
        private decimal penality = 0;

        /// <summary>
        /// Public property Address1
        /// </summary>
        private string address1 = string.Empty;

        /// <summary>
        /// Public property Address2
        /// </summary>
        private string address2 = string.Empty;

        /// <summary>
        /// Public property Address3 
        /// </summary>
        private string address3 = string.Empty;

        /// <summary>
        /// Public property PerAddress3
        /// </summary>
        private string perAddress3 = string.Empty;

        /// <summary>
        /// Public property PerAddress2
        /// </summary>
        private string perAddress2 = string.Empty;

        /// <summary>
        /// Public property PerAddress1
        /// </summary>
        private string perAddress1 = string.Empty;

        /// <summary>
        /// Public property NomAddress1
        /// </summary>
        private string nomAddress1 = string.Empty;

        /// <summary>
        /// Public property NomAddress2
        /// </summary>
        private string nomAddress2 = string.Empty;

        /// <summary>
        /// Public property NomAddress3
        /// </summary>
        private string nomAddress3 = string.Empty;

        /// <summary>
        /// Public property ActualAmount
        /// </summary>
        private decimal actualAmount = 0;

        /// <summary>
        /// Public property PaidAmount
        /// </summary>
        private decimal paidAmount = 0;

        /// <summary>
        /// Public property ChitValue
        /// </summary>
        private decimal chitValue = 0;

        /// <summary>
        /// Public property MemberPayable
        /// </summary>
        private decimal memberPayable = 0;

        /// <summary>
        /// Public property MembersReceivable
        /// </summary>
        private decimal membersReceivable = 0;

        /// <summary>
        /// Public property AF
        /// </summary>
        private String af = string.Empty;

        /// <summary>
        /// Public property NoOfMonthsFinished
        /// </summary>
        private int noofMonthsFinished = 0;

        /// <summary>
        /// Public property PayableAccount
        /// </summary>
        private string payableAccount = string.Empty;

        /// <summary>
        /// Public property ReceivableAccount
        /// </summary>
        private string receivableAccount = string.Empty;

        /// <summary>
        /// Public property AdditionalPenality
        /// </summary>
        private decimal additionalPenality = 0;

        /// <summary>
        /// Public property RoundOff
        /// </summary>
        private decimal roundOff = 0;
        /// <summary>
        /// Public property FromDate 
        /// </summary>
        public DateTime FromDate
        {
            // Defaults to DateTime.Now, taken when the row is created and including the time of
            // day. ToDate reads DateTime.Now separately, so a fresh row covers a single day and
            // ToDate can be a few ticks later than FromDate.
            get { return fromDate; }
            // Nothing ties FromDate to ToDate, so a from date later than the to date is stored as
            // given.
            set { 
                fromDate = value;
                // Only "FromDate" is announced, so a view bound to FromDateAsyyyyMMdd is not told
                // that the formatted text has changed.
                FirePropertyChanges("FromDate");
            }
        }

        /// <summary>
        /// Public field AltMobile
        /// </summary>
        public String AltMobile
        {
            // This setter raises no change notice, so a bound view shows a new value only when it
            // reads the row again. The same holds for every property here whose setter only
            // assigns the field.
            get { return altMobile; }
            set { altMobile = value; }
        }

        
        /// <summary>
        /// Public property FromDateAsyyyyMMdd
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            // Read-only text that is built from FromDate on every read; nothing is cached.
            get
            {
                // Gives a four-digit year, then a two-digit month and a two-digit day with leading
                // zeros, joined by literal hyphens; month 3 and day 9 come out as "03" and "09".
                // The time of day is dropped. No culture is passed, so the year and month follow
                // the current culture's calendar.
                return this.FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Public property ToDate
        /// </summary>
        public DateTime ToDate
        {
            // Defaults to the moment the row is created, as FromDate does. The time of day is kept
            // in this value even though ToDateAsyyyyMMdd drops it.
            get { return toDate; }
            set { 
                toDate = value;
                // Only "ToDate" is announced, and ToDateAsyyyyMMdd gets no notice of its own.
                FirePropertyChanges("ToDate");
            }
        }

        /// <summary>
        /// Public property ToDateAsyyyyMMdd
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            // Uses the same layout as FromDateAsyyyyMMdd: year, month and day joined by hyphens,
            // with no time part and the current culture's calendar.
            get
            {
                return this.ToDate.ToString("yyyy-MM-dd");
            }
        }      

        /// <summary>
        /// Public field Date
        /// </summary>
        public String Date
        {
            // Held as text rather than a DateTime, so no parsing, format check or culture
            // conversion takes place. It starts as an empty string, and the setter accepts null.
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// Public field TerDate 
        /// </summary>
        public String TerDate
        {
            // Plain text with no date validation, the same as Date.
            get { return terDate; }
            set { terDate = value; }
        }

        /// <summary>
        /// Public field VoucherNo 
        /// </summary>
        public String VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        /// <summary>
        /// Public field Branch
        /// </summary>
        public String Branch
        {
            get { return branch; }
            set { branch = value; }
        }

        /// <summary>
        /// Public field Executive
        /// </summary>
        public String Executive
        {
            get { return executive; }
            set { executive = value; }
        }

        /// <summary>
        /// Public field AuctionDate
        /// </summary>
        public String AuctionDate
        {
            // AuctionDate, AuctionTime, CollectionDate and InstrumentDate are also strings that
            // are never parsed, so this class cannot compare or order them as dates.
            get { return auctionDate; }
            set { auctionDate = value; }
        }

        /// <summary>
        /// Public field CollectionDate
        /// </summary>
        public String CollectionDate
        {
            get { return collectionDate; }
            set { collectionDate = value; }
        }

        /// <summary>
        /// Public field ChitName
        /// </summary>
        public String ChitName
        {
            get { return chitName; }
            set { chitName = value; }
        }

        /// <summary>
        /// Public property NoOfMonths
        /// </summary>
        public int NoOfMonths
        {
            // There is no range check, so zero, a negative value or a value below
            // NoOfMonthsFinished is stored as given. The default is 0.
            get { return noofMonths; }
            set { noofMonths = value; }
        }

        /// <summary>
        /// Public property TicketNo
        /// </summary>
        public int TicketNo
        {
            // An unassigned row reads 0 here, the same value a row would hold if 0 were assigned.
            get { return ticketNo; }
            set { ticketNo = value; }
        }

        /// <summary>
        /// Public property BidTNo
        /// </summary>
        public int BidTNo
        {
            get { return bidTNo; }
            set { bidTNo = value; }
        }

        /// <summary>
        /// Public property Count
        /// </summary>
        public int Count
        {
            // A plain int that raises no notice and defaults to 0.
            get { return count; }
            set { count = value; }
        }

        /// <summary>
        /// Public property TotalAmount
        /// </summary>
        public decimal TotalAmount
        {
            // The amount properties are decimal, so sums of them keep exact decimal fractions.
            // Each amount starts at 0 and accepts negative values.
            get { return totalAmount; }
            // The setter does not compare the new value with the old one, so assigning the same
            // amount still raises a notice.
            set { 
                totalAmount = value;
                FirePropertyChanges("TotalAmount");
            }
        }

        /// <summary>
        /// Public property ProcessingFee
        /// </summary>
        public decimal ProcessingFee
        {
            // ProcessingFee is stored as given, and nothing in this class adds it to Total or
            // NetPayable.
            get { return processingFee; }
            set
            {
                processingFee = value;
                FirePropertyChanges("ProcessingFee");
            }
        }

        
        /// <summary>
        /// Public property Subscription
        /// </summary>
        public decimal Subscription
        {
            get { return subscription; }
            set
            {
                subscription = value;
                FirePropertyChanges("Subscription");
            }
        }

        /// <summary>
        /// Public property Raised
        /// </summary>
        public decimal Raised
        {
            get { return raised; }
            set { 
                raised = value;
                FirePropertyChanges("Raised");
            }
        }

        
        /// <summary>
        /// Public property MemberRec
        /// </summary>
        public decimal MemberRec
        {
            get { return memberRec; }
            set { 
                memberRec = value;
                FirePropertyChanges("MemberRec");
            }
        }
      

        /// <summary>
        /// Public property MemberPay
        /// </summary>
        public decimal MemberPay
        {
            get { return memberPay; }
            set { 
                memberPay = value;
                FirePropertyChanges("MemberPay");
            }
        }

        /// <summary>
        /// Public property AlreadyPaid
        /// </summary>
        public decimal AlreadyPaid
        {
            get { return alreadyPaid; }
            set { 
                alreadyPaid = value;
                FirePropertyChanges("AlreadyPaid");
            }
        }

        /// <summary>
        /// Public property Paid
        /// </summary>
        public decimal Paid
        {
            get { return paid; }
            set { 
                paid = value;
                FirePropertyChanges("Paid");
            }
        }

        /// <summary>
        /// Public property Penalty
        /// </summary>
        public decimal Penalty
        {
            // Penalty, Penality, PenalityValue, AuctionPenality, TotalPenality and
            // AdditionalPenality are all separate fields. Setting one leaves the others unchanged,
            // and no property here adds them up.
            get { return penalty; }
            set { 
                penalty = value;
                FirePropertyChanges("Penalty");
            }
        }

        /// <summary>
        /// Public property Balance
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set { 
                balance = value;
                FirePropertyChanges("Balance");
            }
        }

        /// <summary>
        /// Public property Adjusted
        /// </summary>
        public decimal Adjusted
        {
            get { return adjusted; }
            set { 
                adjusted = value;
                FirePropertyChanges("Adjusted");
            }
        }

        /// <summary>
        /// Public property InterestRate
        /// </summary>
        public string InterestRate
        {
            // Held as text rather than a number, so any rate string is stored as given and nothing
            // here does arithmetic with it. Unlike most string properties in this class, it does
            // raise a notice.
            get { return interestRate; }
            set { 
                interestRate = value;
                FirePropertyChanges("InterestRate");
            }
        }

        /// <summary>
        /// Public property Remarks
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set { 
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        /// <summary>
        /// Public property Customer
        /// </summary>
        public string Customer
        {
            get { return customer; }
            set { customer = value; }
        }

        /// <summary>
        /// Public property Mobile
        /// </summary>
        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; }
        }
        /// <summary>
        /// Public property LineInfo
        /// </summary>
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }

        /// <summary>
        /// Public property Formula1
        /// </summary>
        public String Formula1
        {
            // Formula1 to Formula5 hold text only, and nothing in this class evaluates them. Each
            // raises its own notice under its own name.
            get { return formula1; }
            set { 
                formula1 = value;
                FirePropertyChanges("Formula1");
            }
        }

        /// <summary>
        /// Public property Formula2
        /// </summary>
        public String Formula2
        {
            get { return formula2; }
            set { 
                formula2 = value;
                FirePropertyChanges("Formula2");
            }
        }

        /// <summary>
        /// Public property Formula3
        /// </summary>
        public String Formula3
        {
            get { return formula3; }
            set { 
                formula3 = value;
                FirePropertyChanges("Formula3");
            }
        }

        /// <summary>
        /// Public property Formula4
        /// </summary>
        public String Formula4
        {
            get { return formula4; }
            set { 
                formula4 = value;
                FirePropertyChanges("Formula4");
            }
        }

        /// <summary>
        /// Public property Formula5
        /// </summary>
        public String Formula5
        {
            get { return formula5; }
            set { 
                formula5 = value;
                FirePropertyChanges("Formula5");
            }
        }

        /// <summary>
        /// Public property AuctionNo
        /// </summary>
        public string AuctionNo
        {
            get { return auctionNo; }
            set { auctionNo = value; }
        }

        /// <summary>
        /// Public property AuctionAmount
        /// </summary>
        public decimal AuctionAmount
        {
            get { return auctionAmount; }
            set { 
                auctionAmount = value;
                FirePropertyChanges("AuctionAmount");
            }
        }

        /// <summary>
        /// Public property AuctionPenality
        /// </summary>
        public decimal AuctionPenality
        {
            get { return auctionPenality; }
            set { 
                auctionPenality = value;
                FirePropertyChanges("AuctionPenality");
            }
        }

        /// <summary>
        /// Public property IC
        /// </summary>
        public decimal IC
        {
            get { return iC; }
            set { 
                iC = value;
                FirePropertyChanges("IC");
            }
        }

        /// <summary>
        /// Public property BankCharges 
        /// </summary>
        public decimal BankCharges
        {
            get { return bankCharges; }
            set
            {
                bankCharges = value;
                FirePropertyChanges("BankCharges");
            }
        }

        /// <summary>
        /// Public property TotalPenality
        /// </summary>
        public decimal TotalPenality
        {
            get { return totalPenality; }
            set { 
                totalPenality = value;
                FirePropertyChanges("TotalPenality");
            }
        }

        /// <summary>
        /// Public property Total
        /// </summary>
        public decimal Total
        {
            // Total is stored, not computed, so it does not change when the other amounts are set.
            get { return total; }
            set { 
                total = value;
                FirePropertyChanges("Total");
            }
        }

        /// <summary>
        /// Public property LCR
        /// </summary>
        public decimal LCR
        {
            get { return lCR; }
            set { 
                lCR = value;
                FirePropertyChanges("LCR");
            }
        }

        /// <summary>
        /// Public property NetPayable
        /// </summary>
        public decimal NetPayable
        {
            // NetPayable is also a stored value and is not derived from Total, Payment or any
            // charge.
            get { return netPayable; }
            set { 
                netPayable = value;
                FirePropertyChanges("NetPayable");
            }
        }

        /// <summary>
        /// Public property Payment
        /// </summary>
        public decimal Payment
        {
            get { return payment; }
            set { 
                payment = value;
                FirePropertyChanges("Payment");
            }
        }

        /// <summary>
        /// Public property PaymentAccount
        /// </summary>
        public string PaymentAccount
        {
            // PaymentAccount raises a notice, while InstrumentNo, InstrumentDate and
            // InstrumentDetails beside it do not.
            get { return paymentAccount; }
            set { 
                paymentAccount = value;
                FirePropertyChanges("PaymentAccount");
            }
        }

        /// <summary>
        /// Public property InstrumentNo
        /// </summary>
        public string InstrumentNo
        {
            get { return instrumentNo; }
            set { instrumentNo = value; }
        }

        /// <summary>
        /// Public property InstrumentDate 
        /// </summary>
        public string InstrumentDate
        {
            get { return instrumentDate; }
            set { instrumentDate = value; }
        }

        /// <summary>
        /// Public property InstrumentDetails 
        /// </summary>
        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set { instrumentDetails = value; }
        }

        /// <summary>
        /// Public property Commission
        /// </summary>
        public string Commission
        {
            // Commission is text that raises no notice, while CommissionValue is a decimal that
            // does. The two are not kept in step here.
            get { return commission; }
            set { commission = value; }
        }

        /// <summary>
        /// Public property CommissionValue 
        /// </summary>
        public decimal CommissionValue
        {
            get { return commissionValue; }
            set { 
                commissionValue = value;
                FirePropertyChanges("CommissionValue");
            }
        }

        /// <summary>
        /// Public property MaxDisc 
        /// </summary>
        public decimal MaxDisc
        {
            // MaxDisc and MaxDiscount are separate fields, so setting one leaves the other
            // unchanged.
            get { return maxDisc; }
            set { 
                maxDisc = value;
                FirePropertyChanges("MaxDisc");
            }
        }
        

        /// <summary>
        /// Public property PenalityValue
        /// </summary>
        public decimal PenalityValue
        {
            get { return penalityValue; }
            set { 
                penalityValue = value;
                FirePropertyChanges("PenalityValue");
            }
        }

        

        /// <summary>
        /// Public property Agent
        /// </summary>
        public string Agent
        {
            get { return agent; }
            set { agent = value; }
        }

        /// <summary>
        /// Public property Name
        /// </summary>
        public String Name
        {
            // Name and SurName are kept apart, and no combined name is built in this class.
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Public property SurName
        /// </summary>
        public String SurName
        {
            get { return surName; }
            set { surName = value; }
        }

        /// <summary>
        /// Public property MobileNo
        /// </summary>
        public String MobileNo
        {
            // MobileNo, Mobile, AltMobile and NomMobileNo are four separate fields, and setting
            // one never fills another.
            get { return mobileNo; }
            set { mobileNo = value; }
        }

        /// <summary>
        /// Public property Email
        /// </summary>
        public String Email
        {
            get { return email; }
            set { email = value; }
        }

        /// <summary>
        /// Public property AltEmail
        /// </summary>
        public String AltEmail
        {
            get { return altEmail; }
            set { altEmail = value; }
        }

        /// <summary>
        /// Public property Age
        /// </summary>
        public int Age
        {
            // Age and NomineeAge have no range check, so zero or a negative value is stored as
            // given.
            get { return age; }
            set { age = value; }
        }

        /// <summary>
        /// Public property AuctionTime
        /// </summary>
        public String AuctionTime
        {
            get { return auctionTime; }
            set { auctionTime = value; }
        }

        /// <summary>
        /// Public property City
        /// </summary>
        public string City
        {
            get { return city; }
            set { city = value; }
        }

        /// <summary>
        /// Public property PerCity
        /// </summary>
        public string PerCity
        {
            get { return perCity; }
            set { perCity = value; }
        }

        /// <summary>
        /// Public property Gender
        /// </summary>
        public String Gender
        {
            get { return gender; }
            set { gender = value; }
        }

        /// <summary>
        /// Public property Occupation
        /// </summary>
        public String Occupation
        {
            get { return occupation; }
            set { occupation = value; }
        }

        /// <summary>
        /// Public property Nominee
        /// </summary>
        public String Nominee
        {
            get { return nominee; }
            set { nominee = value; }
        }

        /// <summary>
        /// Public property NomineeRelation
        /// </summary>
        public String NomineeRelation
        {
            get { return nomineeRelation; }
            set { nomineeRelation = value; }
        }

        /// <summary>
        /// Public property NomineeAge
        /// </summary>
        public int NomineeAge
        {
            get { return nomineeAge; }
            set { nomineeAge = value; }
        }

        

        /// <summary>
        /// Public property NomMobileNo 
        /// </summary>
        public string NomMobileNo
        {
            get { return nomMobileNo; }
            set { nomMobileNo = value; }
        }

        /// <summary>
        /// Public property Module 
        /// </summary>
        public string Module
        {
            get { return module; }
            set { module = value; }
        }

        /// <summary>
        /// Public property NomCity
        /// </summary>
        public string NomCity
        {
            get { return nomCity; }
            set { nomCity = value; }
        }

        /// <summary>
        /// Public property CompanyCommision
        /// </summary>
        public decimal CompanyCommision
        {
            get { return companyCommision; }
            set { 
                companyCommision = value;
                // This string must stay spelled exactly as the property name, "CompanyCommision",
                // or the binding will not match the notice.
                FirePropertyChanges("CompanyCommision");
            }
        }

        /// <summary>
        /// Public property MaxDiscount
        /// </summary>
        public decimal MaxDiscount
        {
            get { return maxDiscount; }
            set { 
                maxDiscount = value;
                FirePropertyChanges("MaxDiscount");
            }
        }

        /// <summary>
        /// Public property Penality
        /// </summary>
        public decimal Penality
        {
            get { return penality; }
            set {
                penality = value;
                // Announced as "Penality", which is a different name from "Penalty". A view bound
                // to one of them is not told when the other changes.
                FirePropertyChanges("Penality");
            }
        }

        /// <summary>
        /// Public property Address1
        /// </summary>
        public string Address1
        {
            // Address1 to Address3, PerAddress1 to PerAddress3 and NomAddress1 to NomAddress3 are
            // independent groups, and nothing copies values from one group to another.
            get { return address1; }
            set { address1 = value; }
        }

        /// <summary>
        /// Public property Address2
        /// </summary>
        public string Address2
        {
            get { return address2; }
            set { address2 = value; }
        }

        /// <summary>
        /// Public property Address3
        /// </summary>
        public string Address3
        {
            get { return address3; }
            set { address3 = value; }
        }

        /// <summary>
        /// Public property PerAddress3 
        /// </summary>
        public string PerAddress3
        {
            get { return perAddress3; }
            set { perAddress3 = value; }
        }

        /// <summary>
        /// Public property PerAddress2
        /// </summary>
        public string PerAddress2
        {
            get { return perAddress2; }
            set { perAddress2 = value; }
        }

        /// <summary>
        /// Public property PerAddress1
        /// </summary>
        public string PerAddress1
        {
            get { return perAddress1; }
            set { perAddress1 = value; }
        }

        /// <summary>
        /// Public property NomAddress1
        /// </summary>
        public string NomAddress1
        {
            get { return nomAddress1; }
            set { nomAddress1 = value; }
        }

        /// <summary>
        /// Public property NomAddress2
        /// </summary>
        public string NomAddress2
        {
            get { return nomAddress2; }
            set { nomAddress2 = value; }
        }

        /// <summary>
        /// Public property NomAddress3
        /// </summary>
        public string NomAddress3
        {
            get { return nomAddress3; }
            set { nomAddress3 = value; }
        }

        /// <summary>
        /// Public property ActualAmount
        /// </summary>
        public decimal ActualAmount
        {
            get { return actualAmount; }
            set {
                actualAmount = value;
                FirePropertyChanges("ActualAmount");
            }
        }

        /// <summary>
        /// Public property PaidAmount
        /// </summary>
        public decimal PaidAmount
        {
            get { return paidAmount; }
            set { 
                paidAmount = value;
                FirePropertyChanges("PaidAmount");
            }
        }

        /// <summary>
        /// Public property ChitValue
        /// </summary>
        public decimal ChitValue
        {
            get { return chitValue; }
            set { 
                chitValue = value;
                FirePropertyChanges("ChitValue");
            }
        }

        /// <summary>
        /// Public property MemberPayable
        /// </summary>
        public decimal MemberPayable
        {
            // MemberPayable and MemberPay are separate fields, and so are MembersReceivable and
            // MemberRec.
            get { return memberPayable; }
            set { 
                memberPayable = value;
                FirePropertyChanges("MemberPayable");
            }
        }

        /// <summary>
        /// Public property MembersReceivable
        /// </summary>
        public decimal MembersReceivable
        {
            get { return membersReceivable; }
            set { 
                membersReceivable = value;
                FirePropertyChanges("MembersReceivable");
            }
        }

        /// <summary>
        /// Public property AF
        /// </summary>
        public String AF
        {
            get { return af; }
            set { 
                af = value;
                FirePropertyChanges("AF");
            }
        }

        /// <summary>
        /// Public property NoOfMonthsFinished
        /// </summary>
        public int NoOfMonthsFinished
        {
            // This raises no notice and is not checked against NoOfMonths.
            get { return noofMonthsFinished; }
            set { noofMonthsFinished = value; }
        }

        /// <summary>
        /// Public property PayableAccount 
        /// </summary>
        public string PayableAccount
        {
            get { return payableAccount; }
            set { 
                payableAccount = value;
                FirePropertyChanges("PayableAccount");
            }
        }

        /// <summary>
        /// Public property ReceivableAccount
        /// </summary>
        public string ReceivableAccount
        {
            get { return receivableAccount; }
            set { 
                receivableAccount = value;
                FirePropertyChanges("ReceivableAccount");
            }
        }

        /// <summary>
        /// Public property AdditionalPenality
        /// </summary>
        public decimal AdditionalPenality
        {
            get { return additionalPenality; }
            set { 
                additionalPenality = value;
                FirePropertyChanges("AdditionalPenality");
            }
        }

        /// <summary>
        /// Public property RoundOff
        /// </summary>
        public decimal RoundOff
        {
            // RoundOff is stored as given, and nothing in this class rounds any amount.
            get { return roundOff; }
            set { 
                roundOff = value;
                FirePropertyChanges("RoundOff");
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised only from FirePropertyChanges, and only by the setters that call it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every notifying setter calls this after writing the field, so a handler that reads the
        /// property back sees the new value.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // With no handler attached nothing is raised, so a row that is never bound pays only
            // for this check.
            if (PropertyChanged != null)
            {
                // A null or empty name is dropped rather than raised. Listeners read an empty name
                // as "all properties changed", so this method can never send that signal.
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    // Handlers run synchronously, on the thread that called the setter, before the
                    // setter returns.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}
