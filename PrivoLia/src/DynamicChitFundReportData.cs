/*
 * Holds one row or one filter set of chit-fund report data as a flat set of settable properties: a
 * date range, master-data selectors, amounts, account names, and member, nominee and address
 * details. Each property keeps its value in a private field that starts as DateTime.Now, a new
 * CommonMstData, string.Empty or zero, so no read returns null until a caller assigns one. Some
 * setters pass their own property name to FirePropertyChanges, which raises PropertyChanged for
 * listeners; the others only store the value. The two yyyy-MM-dd properties have no storage and
 * are derived from FromDate and ToDate on each read.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Listeners hear of a change only when that property's setter calls FirePropertyChanges.
    /// Properties that skip the call, such as Date, Customer or Name, change silently. Any bound
    /// view keeps whatever value it last read.
    /// </summary>
    public class DynamicChitFundReportData: INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Starts as the local clock reading at construction, time of day included;
        /// FromDateAsyyyyMMdd below drops the time part.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                // Raised on every set, even when the new value equals the old one.
                this.FirePropertyChanges("FromDate"); 
            }
        }
        /// <summary>
        /// Read from the clock separately from fromDate. Field initializers run in textual order,
        /// so on a new instance toDate is taken after fromDate and the two can differ slightly.
        /// </summary>
        DateTime toDate = DateTime.Now;
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                this.FirePropertyChanges("ToDate"); 
            }
        }

        /// <summary>
        /// Formatted again on each read as a four-digit year, two-digit month and two-digit day
        /// joined by hyphens, with the time dropped. No notice is raised under this name;
        /// FromDate's setter raises only "FromDate".
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Same formatting as FromDateAsyyyyMMdd, applied to ToDate, and likewise with no notice of
        /// its own.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Non-null from construction. The setter notifies only when the whole reference is
        /// replaced, not when members inside the held object change.
        /// </summary>
        CommonMstData chitNames = new CommonMstData();
        public CommonMstData ChitNames
        {
            get { return chitNames; }
            set { chitNames = value;
            this.FirePropertyChanges("ChitNames");
            }
        }

        /// <summary>
        /// Like ChitNames: a new CommonMstData at construction, with a notice only when the
        /// reference is replaced.
        /// </summary>
        CommonMstData memberNames = new CommonMstData();
        public CommonMstData MemberNames
        {
            get { return memberNames; }
            set { memberNames = value;
            this.FirePropertyChanges("MemberNames");
            }
        }

        /// <summary>
        /// Date and the text properties down to ChitName store their values without notifying, and
        /// they default to empty strings rather than null.
        /// </summary>
        string date = string.Empty;
        public string Date
        {
            get { return date; }
            set { date = value;  }
        }

        string terDate = string.Empty;
        public string TerDate
        {
            get { return terDate; }
            set { terDate = value; }
        }

        string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        string branch = string.Empty;
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }

        string executive = string.Empty;
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }

        string auctionDate = string.Empty;
        public string AuctionDate
        {
            get { return auctionDate; }
            set { auctionDate = value; }
        }

        string collectionDate = string.Empty;
        public string CollectionDate
        {
            get { return collectionDate; }
            set { collectionDate = value; }
        }
       
        string chitName = string.Empty;
        public string ChitName
        {
            get { return chitName; }
            set { chitName = value; }
        }
        /// <summary>
        /// NoOfMonths, TicketNo, BidTNo and Count default to zero and raise no change notice.
        /// </summary>
        int noofMonths = 0;
        public int NoOfMonths
        {
            get { return noofMonths; }
            set { noofMonths = value; }
        }
        int ticketNo = 0;
        public int TicketNo
        {
            get { return ticketNo; }
            set { ticketNo = value; }
        }
        int bidTNo = 0;
        public int BidTNo
        {
            get { return bidTNo; }
            set { bidTNo = value; }
        }
        int count = 0;
        public int Count
        {
            get { return count; }
            set { count = value; }
        }
        /// <summary>
        /// Every decimal property in this class, from here to CompanyCommision, raises its own name
        /// on set and defaults to zero. None is computed from another, so each total must be
        /// assigned by the caller.
        /// </summary>
        decimal totalAmount = 0;
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value;
            this.FirePropertyChanges("TotalAmount");
            }
        }

        decimal alreadyPaid = 0;
        public decimal AlreadyPaid
        {
            get { return alreadyPaid; }
            set { alreadyPaid = value;
            this.FirePropertyChanges("AlreadyPaid");
            }
        }
        /// <summary>
        /// Paid is stored apart from PaidAmount and Payment further down; the three are set and
        /// notified independently.
        /// </summary>
        decimal paid = 0;
        public decimal Paid
        {
            get { return paid; }
            set { paid = value;
            this.FirePropertyChanges("Paid");
            }
        }
        /// <summary>
        /// Balance is not derived from TotalAmount, AlreadyPaid or Paid; it holds only what was
        /// last assigned.
        /// </summary>
        decimal balance = 0;
        public decimal Balance
        {
            get { return balance; }
            set { balance = value;
            this.FirePropertyChanges("Balance");
            }
        }
        decimal raised = 0;
        public decimal Raised
        {
            get { return raised; }
            set { raised = value;
            this.FirePropertyChanges("Raised");
            }
        }
        
        /// <summary>
        /// MemberRec and MemberPay have their own fields, separate from MembersReceivable and
        /// MemberPayable further down. Setting one pair leaves the other unchanged.
        /// </summary>
        decimal memberRec = 0;
        public decimal MemberRec
        {
            get { return memberRec; }
            set { memberRec = value;
            this.FirePropertyChanges("MemberRec");
            }
        }
        decimal memberPay = 0;
        public decimal MemberPay
        {
            get { return memberPay; }
            set { memberPay = value;
            this.FirePropertyChanges("MemberPay");
            }
        }

        decimal processingFee = 0;
        public decimal ProcessingFee
        {
            get { return processingFee; }
            set { processingFee = value;
            this.FirePropertyChanges("ProcessingFee");
            }
        }

        string auctionTime = string.Empty;
        public string AuctionTime
        {
            get { return auctionTime; }
            set { auctionTime = value; }
        }

        /// <summary>
        /// Held as text, not as a number, though it notifies like the amounts; any parsing is left
        /// to whoever reads it.
        /// </summary>
        string interestRate = string.Empty;
        public string InterestRate
        {
            get { return interestRate; }
            set { interestRate = value;
            this.FirePropertyChanges("InterestRate");
            }
        }

        string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value;
            this.FirePropertyChanges("Remarks");
            }
        }

        string customer = string.Empty;
        public string Customer
        {
            get { return customer; }
            set { customer = value; }
        }

        /// <summary>
        /// Stored apart from MobileNo and AltMobile below, and neither is copied into the other.
        /// </summary>
        string mobile = string.Empty;
        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; }
        }

        /// <summary>
        /// Penalty, AuctionPenality, TotalPenality, PenalityValue, AdditionalPenality and Penality
        /// each have their own field despite the similar names. TotalPenality is not summed from
        /// the others.
        /// </summary>
        decimal penalty = 0;
        public decimal Penalty
        {
            get { return penalty; }
            set { penalty = value;
            this.FirePropertyChanges("Penalty");
            }
        }

        decimal adjusted = 0;
        public decimal Adjusted
        {
            get { return adjusted; }
            set { adjusted = value;
            this.FirePropertyChanges("Adjusted");
            }
        }

        /// <summary>
        /// LineInfo is plain text that does not notify, unlike the neighbouring Formula slots.
        /// </summary>
        string lineInfo = string.Empty;
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }

        /// <summary>
        /// Formula1 to Formula5 are five independent notifying text slots; nothing in this class
        /// reads or evaluates them.
        /// </summary>
        string formula1 = string.Empty;
        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value;
            this.FirePropertyChanges("Formula1");
            }
        }
        string formula2 = string.Empty;
        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value;
            this.FirePropertyChanges("Formula2");
            }
        }
        string formula3 = string.Empty;
        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value;
            this.FirePropertyChanges("Formula3");
            }
        }
        string formula4 = string.Empty;
        public string Formula4
        {
            get { return formula4; }
            set { formula4 = value;
            this.FirePropertyChanges("Formula4");
            }
        }
        string formula5 = string.Empty;
        public string Formula5
        {
            get { return formula5; }
            set { formula5 = value;
            this.FirePropertyChanges("Formula5");
            }
        }

        string auctionNo = string.Empty;
        public string AuctionNo
        {
            get { return auctionNo; }
            set { auctionNo = value; }
        }

        decimal auctionAmount = 0;
        public decimal AuctionAmount
        {
            get { return auctionAmount; }
            set { auctionAmount = value;
            this.FirePropertyChanges("AuctionAmount");
            }
        }

        decimal auctionPenality = 0;
         public decimal AuctionPenality
        {
            get { return auctionPenality; }
            set { auctionPenality = value;
            this.FirePropertyChanges("AuctionPenality");
            }
        }

        decimal iC = 0;
        public decimal IC
        {
            get { return iC; }
            set { iC = value;
            this.FirePropertyChanges("IC");
            }
        }

        decimal bankCharges = 0;
        public decimal BankCharges
        {
            get { return bankCharges; }
            set { bankCharges = value;
            this.FirePropertyChanges("BankCharges");
            }
        }
        decimal totalPenality = 0;
        public decimal TotalPenality
        {
            get { return totalPenality; }
            set { totalPenality = value;
            this.FirePropertyChanges("TotalPenality");
            }
        }
        /// <summary>
        /// Total and NetPayable are plain stored values. No setter here recalculates them when the
        /// other amounts change.
        /// </summary>
        decimal total = 0;
        public decimal Total
        {
            get { return total; }
            set { total = value;
            this.FirePropertyChanges("Total");
            }
        }
        decimal lCR = 0;
        public decimal LCR
        {
            get { return lCR; }
            set { lCR = value;
            this.FirePropertyChanges("LCR");
            }
        }
        decimal netPayable = 0;
        public decimal NetPayable
        {
            get { return netPayable; }
            set { netPayable = value;
            this.FirePropertyChanges("NetPayable");
            }
        }
        decimal payment = 0;
        public decimal Payment
        {
            get { return payment; }
            set { payment = value;
            this.FirePropertyChanges("Payment");
            }
        }

        /// <summary>
        /// PaymentAccount notifies, while InstrumentNo, InstrumentDetails and InstrumentDate below
        /// only store their text.
        /// </summary>
        string paymentAccount = string.Empty;
        public string PaymentAccount
        {
            get { return paymentAccount; }
            set { paymentAccount = value;
            this.FirePropertyChanges("PaymentAccount");
            }
        }

        string instrumentNo = string.Empty;
        public string InstrumentNo
        {
            get { return instrumentNo; }
            set { instrumentNo = value; }
        }

        string instrumentDetails = string.Empty;
        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set { instrumentDetails = value; }
        }

        string instrumentDate = string.Empty;
        public string InstrumentDate
        {
            get { return instrumentDate; }
            set { instrumentDate = value; }
        }

        /// <summary>
        /// Commission is text and CommissionValue is a decimal; the class keeps no link between
        /// them, nor between them and CompanyCommision.
        /// </summary>
        string commission = string.Empty;
        public string Commission
        {
            get { return commission; }
            set { commission = value; }
        }

        decimal commissionValue = 0;
        public decimal CommissionValue
        {
            get { return commissionValue; }
            set { commissionValue = value;
            this.FirePropertyChanges("CommissionValue");
            }
        }
        /// <summary>
        /// MaxDisc has its own field, separate from maxDiscount behind MaxDiscount; the two can
        /// hold different values.
        /// </summary>
        decimal maxDisc = 0;
        public decimal MaxDisc
        {
            get { return maxDisc; }
            set { maxDisc = value;
            this.FirePropertyChanges("MaxDisc");
            }
        }
        decimal penalityValue = 0;
        public decimal PenalityValue
        {
            get { return penalityValue; }
            set { penalityValue = value;
            this.FirePropertyChanges("PenalityValue");
            }
        }

        decimal subscription = 0;
        public decimal Subscription
        {
            get { return subscription; }
            set { subscription = value;
            this.FirePropertyChanges("Subscription");
            }
        }

        /// <summary>
        /// From Agent through NomineeAge, the member and nominee details store without notifying;
        /// Age and NomineeAge default to zero.
        /// </summary>
        string agent = string.Empty;
        public string Agent
        {
            get { return agent; }
            set { agent = value; }
        }

        string name = string.Empty;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        string surName = string.Empty;
        public string SurName
        {
            get { return surName; }
            set { surName = value; }
        }

        string mobileNo = string.Empty;
        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; }
        }

        string altMobile = string.Empty;
        public string AltMobile
        {
            get { return altMobile; }
            set { altMobile = value; }
        }

        string email = string.Empty;
        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        
        string altEmail = string.Empty;
        public string AltEmail
        {
            get { return altEmail; }
            set { altEmail = value; }
        }

        int age = 0;
        public int Age
        {
            get { return age; }
            set { age = value; }
        }

        string gender = string.Empty;
        public string Gender
        {
            get { return gender; }
            set { gender = value; }
        }
        string occupation = string.Empty;
        public string Occupation
        {
            get { return occupation; }
            set { occupation = value; }
        }
        string nominee = string.Empty;
        public string Nominee
        {
            get { return nominee; }
            set { nominee = value; }
        }
        string nomineeRelation = string.Empty;
        public string NomineeRelation
        {
            get { return nomineeRelation; }
            set { nomineeRelation = value; }
        }
        int nomineeAge = 0;
        public int NomineeAge
        {
            get { return nomineeAge; }
            set { nomineeAge = value; }
        }
        string prstDoorNo = string.Empty;
        string prstStreetName = string.Empty;
        string prstDistrict = string.Empty;
        /// <summary>
        /// City, PerCity and NomCity are separate fields; no property copies one into another.
        /// </summary>
        string city = string.Empty;
        public string City
        {
            get { return city; }
            set { city = value; }
        }
        string perCity = string.Empty;
        public string PerCity
        {
            get { return perCity; }
            set { perCity = value; }
        }
        /// <summary>
        /// The fields from here to roundOff are declared ahead of their properties, which appear
        /// further down. The decimals and the two account strings behind them notify; the text
        /// fields such as nomMobileNo, module, nomCity and the address lines do not.
        /// </summary>
        string nomMobileNo = string.Empty;
        string module = string.Empty;
        string nomCity = string.Empty;
        decimal companyCommision = 0;
        decimal maxDiscount = 0;
        decimal penality = 0;
        /// <summary>
        /// Address1 to Address3, PerAddress1 to PerAddress3 and NomAddress1 to NomAddress3 are nine
        /// independent lines; nothing here joins them into one address.
        /// </summary>
        string address1 = string.Empty;
        public string Address1
        {
            get { return address1; }
            set { address1 = value; }
        }
        string address2 = string.Empty;
        public string Address2
        {
            get { return address2; }
            set { address2 = value; }
        }
        string address3 = string.Empty;
        public string Address3
        {
            get { return address3; }
            set { address3 = value; }
        }
        string perAddress3 = string.Empty;
        string perAddress2 = string.Empty;
        string perAddress1 = string.Empty;
        string nomAddress1 = string.Empty;
        string nomAddress2 = string.Empty;
        string nomAddress3 = string.Empty;
        decimal actualAmount = 0;
        decimal paidAmount = 0;
        decimal chitValue = 0;
        decimal memberPayable = 0;
        decimal membersReceivable = 0;
        string af = string.Empty;
        int noofMonthsFinished = 0;
        string payableAccount = string.Empty;
        string receivableAccount = string.Empty;
        decimal additionalPenality = 0;
        decimal roundOff = 0;

        public decimal RoundOff
        {
            get { return roundOff; }
            set { roundOff = value;
            FirePropertyChanges("RoundOff");
            }
        }
        public decimal AdditionalPenality
        {
            get { return additionalPenality; }
            set { additionalPenality = value;
            FirePropertyChanges("AdditionalPenality");
            }
        }
        public string ReceivableAccount
        {
            get { return receivableAccount; }
            set { receivableAccount = value;
            FirePropertyChanges("ReceivableAccount");
            }
        }
        public string PayableAccount
        {
            get { return payableAccount; }
            set { payableAccount = value;
            FirePropertyChanges("PayableAccount");
            }
        }
        /// <summary>
        /// Stored apart from noofMonths, so it is not derived from NoOfMonths. It is the only
        /// property in this group that does not notify.
        /// </summary>
        public int NoOfMonthsFinished
        {
            get { return noofMonthsFinished; }
            set { noofMonthsFinished = value; }
        }
        public string AF
        {
            get { return af; }
            set { af = value;
            FirePropertyChanges("AF");
          }
        }
        public decimal MembersReceivable
        {
            get { return membersReceivable; }
            set { membersReceivable = value;
            FirePropertyChanges("MembersReceivable");
            }
        }
        public decimal MemberPayable
        {
            get { return memberPayable; }
            set { memberPayable = value;
            FirePropertyChanges("MemberPayable");
            }
        }
        /// <summary>
        /// ChitValue, PaidAmount and ActualAmount are kept exactly as assigned; no relation between
        /// them or to Balance is enforced.
        /// </summary>
        public decimal ChitValue
        {
            get { return chitValue; }
            set { chitValue = value;
            FirePropertyChanges("ChitValue");
            }
        }
        public decimal PaidAmount
        {
            get { return paidAmount; }
            set { paidAmount = value;
            FirePropertyChanges("PaidAmount");
            }
        }
        public decimal ActualAmount
        {
            get { return actualAmount; }
            set { actualAmount = value;
            FirePropertyChanges("ActualAmount");
            }
        }

        public string NomAddress3
        {
            get { return nomAddress3; }
            set { nomAddress3 = value; }
        }
        public string NomAddress2
        {
            get { return nomAddress2; }
            set { nomAddress2 = value; }
        }
        public string NomAddress1
        {
            get { return nomAddress1; }
            set { nomAddress1 = value; }
        }

        public string PerAddress1
        {
            get { return perAddress1; }
            set { perAddress1 = value; }
        }
        public string PerAddress2
        {
            get { return perAddress2; }
            set { perAddress2 = value; }
        }
        public string PerAddress3
        {
            get { return perAddress3; }
            set { perAddress3 = value; }
        }
        public decimal Penality
        {
            get { return penality; }
            set { penality = value;
            FirePropertyChanges("Penality");
            }
        }
        public decimal MaxDiscount
        {
            get { return maxDiscount; }
            set { maxDiscount = value;
            FirePropertyChanges("MaxDiscount");
            }
        }
        public decimal CompanyCommision
        {
            get { return companyCommision; }
            set { companyCommision = value;
            FirePropertyChanges("CompanyCommision");
            }
        }

        public string Module
        {
            get { return module; }
            set { module = value; }
        }
        public string NomMobileNo
        {
            get { return nomMobileNo; }
            set { nomMobileNo = value; }
        }


        public string NomCity
        {
            get { return nomCity; }
            set { nomCity = value; }
        }


        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Null while no handler is attached; FirePropertyChanges checks for that before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with this instance as sender and the given name. It does nothing
        /// when no handler is attached or the name is null or empty, so listeners never get the
        /// empty name that by convention means every property changed. The callers pass string
        /// literals, which must match the property names exactly because nothing checks them.
        /// </summary>
        void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
