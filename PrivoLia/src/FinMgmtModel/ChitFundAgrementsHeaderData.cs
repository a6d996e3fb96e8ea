/*
 * Holds the editable values of a chit fund agreement and of its member payment and auction rows as
 * one bindable object, and recomputes dependent figures whenever a property is set. Each notifying
 * setter stores its value and calls FirePropertyChanges. That method raises PropertyChanged and
 * then, by property name, derives values such as the term end date, subscription, processing fee,
 * dividend, member receivable, penalties, net payable, due, refund and agent commission. Derived
 * values are assigned through their own setters, so one change can cascade: setting Raised sets
 * MemberRec, which rounds NetPayable and then updates Due. Rounding uses the mode chosen on the
 * view model's header object. GetBalance is not called from here and must be called by the owner.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.FinMgmtModel
{
    /// <summary>
    /// Used both as the agreement header and as a row type: RoundoffCalculationUsingBodyDataSource
    /// walks the view model's payments list as instances of this class and recalculates each one.
    /// </summary>
    public class ChitFundAgrementsHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Null after the parameterless constructor. Both rounding methods read the view model's
        /// header data and payments list through it, so without it NetPayable is left unrounded and
        /// RoundoffType changes recalculate nothing.
        /// </summary>
        private ChitFundAgrementsViewModel _viewModel;

        public object Tag { get; set; }

        public bool isLCRExists = false;
        public bool IsValid = false;

        /// <summary>
        /// Defaults to the moment of construction. TerDate is derived from this value in the
        /// NoofMonths branch, but changing Date alone does not recompute TerDate.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        private PartyMstData branch = new PartyMstData();
        private DateTime terDate = DateTime.Now;
        private CommonMstData executive = new CommonMstData();
        private CommonMstData chitName = new CommonMstData();
        
        private PartyMstData commissionAccount = new PartyMstData();
        private PartyMstData chitFundAccount = new PartyMstData();
        private PartyMstData bankAccount = new PartyMstData();
        
        /// <summary>
        /// These inputs drive the first recalculation branches. NoofMonths and TotalAmount give
        /// Subscription and TerDate, CompanyCommision gives ProcessingFee as a percentage of
        /// TotalAmount, and count is the divisor for Dividend when Raised changes.
        /// </summary>
        private int noofMonths = 0;
        private int count = 0;
        private decimal subscription = 0.0M;
        private int maxDiscount = 0;
        private int companycommision = 0;
        private decimal totalAmount = 0.0M;
        private decimal alreadyPaid = 0.0M;
        private decimal paid = 0.0M;
        private decimal due = 0.0M;
        private decimal balance = 0.0M;
        
        private decimal raised = 0.0M;
        private decimal memberRec = 0.0M;
        private decimal processingFee = 0.0M;

        private int auctionDate = 0;
        /// <summary>
        /// Captured once at construction as hours and minutes. In a custom format the ':' is the
        /// current culture's time separator, so the stored text follows that culture.
        /// </summary>
        private string auctionTime = String.Format("{0:HH:mm}", DateTime.Now);
        private int collectionDate = 0;
        
        private string interestRate = string.Empty;
        private string remarks = string.Empty;
        private string lastVNo = string.Empty;

        private string name = string.Empty;
        private int existingMember = 1;
        private int createNewMember = 0;
        private string fatherName = string.Empty;
        private string businessType = string.Empty;
        private string pin = string.Empty;
        private string surName = string.Empty;
        private string mobile = string.Empty;
        private string altMobile = string.Empty;
        private string email = string.Empty;
        private string altEmail = string.Empty;
        private int age = 0;
        
        /// <summary>
        /// Initial stamp with seconds. The Payment and penalty branches overwrite it with the
        /// current time unless existedTime holds a stored value.
        /// </summary>
        private string time = String.Format("{0:HH:mm:ss}", DateTime.Now);
        /// <summary>
        /// PaidAmount and charges feed Refund, which is recomputed only when Charges is set.
        /// </summary>
        private decimal actualPaidAmount = 0.0M;
        private decimal paidAmount = 0.0M;
        private decimal charges = 0.0M;
        private decimal refund = 0.0M;
        private int companyAuction = 0;
        
        private CommonMstData account = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();
        /// <summary>
        /// Left without an initializer because both constructors assign an empty PartyMstData to
        /// it.
        /// </summary>
        private PartyMstData paymentAccount;
        private int noofMonthsFinished = 0;
 
        private int import = 0;
        private bool isAPExists = false;
        /// <summary>
        /// The instance's own rounding mode. Both rounding methods read the mode from the view
        /// model's header object instead, so on a row this value does not decide how the row is
        /// rounded.
        /// </summary>
        private MstType roundoffType = new MstType();
        /// <summary>
        /// Holds NetPayable minus the unrounded sum of MemberRec and TotalPenality. It is positive
        /// when the amount was rounded up and negative when rounded down.
        /// </summary>
        private decimal roundoff = 0.0M;

        // Used in agreement detail Time Order By 
        public string existedTime = string.Empty;

        #region Member Details fields...
        private CommonMstData gender = new CommonMstData();
        private CommonMstData existedMember = new CommonMstData();
        private string occupation = string.Empty;
        private string nominee = string.Empty;
        private string nomineeRelation = string.Empty;
        private int nomineeAge = 0;
        private string nomMobileNo = string.Empty;
		
        private string nomDoorno = string.Empty;
        private string nomStreet = string.Empty;
        private string nomDistrict = string.Empty;
        private string nomCity = string.Empty;
        private string doorno = string.Empty;
        private string street = string.Empty;
        private string district = string.Empty;
        private string city = string.Empty;
        private string perDoorno = string.Empty;
        private string perStreet = string.Empty;
        private string perDistrict = string.Empty;
        private string perCity = string.Empty;
        #endregion

        private string lineInfo = string.Empty;
        private bool isChecked = false;
        // AUCTION LCR INFO Fields
        private decimal installmentDues = 0.0M;
        /// <summary>
        /// LCR figures. TotalPenality is built from ic, bankCharges and auctionPenality (plus
        /// extras in the IC branch), Total adds installmentDues, and NetPayable adds lcr on top.
        /// </summary>
        private decimal ic = 0.0M;
        private decimal bankCharges = 0.0M;
        private decimal totalDues = 0.0M;
        private decimal totalPenality = 0.0M;
        private decimal total = 0.0M;
        private decimal lcr = 0.0M;
        private decimal netPayable = 0.0M;
        
        //PAYMENT MODE FIELDS
        private decimal payment = 0.0M;
        private decimal pay = 0.0M;
        private decimal deduction = 0.0M;
        private string instrumentNo = string.Empty;
        private string instrumentDetails = string.Empty;
        private DateTime instrumentDate = DateTime.Now;

        // Memebr Auction info fields
        private decimal dividend = 0.0M;
        private int auctionNo = 0;
        private decimal receivable = 0.0M;
        private int ticketNo = 0;
        private int groupId = 0;
        private long auctionTransId = 0;
        private int penalityValue = 0;
        private string auctionDoneDate = string.Empty;
        private decimal auctionAmount = 0.0M;
        private decimal auctionPenality = 0.0M;
        private int checkPenality = 0;
        private decimal memberPay = 0.0M;

        //COMMISSION_DETAIL FIELDS
        private int agentCommission = 1;
        private decimal commissionValue = 0.0M;
        private PartyMstData agentMember = new PartyMstData();
        private int selectedCount = 0;

        private string imagePath = string.Empty;
        private MstType group = new MstType();
        private CommonMstData chitNosData = new CommonMstData();

        /// <summary>
        /// Compared with Count in the Raised branch. Together with CompanyAuction being 1, equality
        /// forces MemberRec to 0.
        /// </summary>
        private int bidCount = 0;

        private decimal receivableAmount = 0.0M;
        private decimal payableAmount = 0.0M;

        private int af = 0;

        private decimal additionalPenality = 0.0M;

        /// <summary>
        /// These public fields raise no notification. existedTotalPenality is added into
        /// TotalPenality only in the IC branch when IsAPExists is false.
        /// </summary>
        public DateTime collDateTime = DateTime.Now;
        public decimal existedTotalPenality = 0.0M;
        public decimal existedLcr = 0.0M;

        /// <summary>
        /// No view model is linked. Rounding then sets NetPayable to the plain sum and leaves
        /// Roundoff unchanged, and RoundoffType changes have no rows to recalculate.
        /// </summary>
        public ChitFundAgrementsHeaderData()
        {
            paymentAccount = new PartyMstData();
        }

        /// <summary>
        /// Links the view model so rounding can read its header's mode and its payments list. The
        /// reference is kept for the object's lifetime.
        /// </summary>
        public ChitFundAgrementsHeaderData(ChitFundAgrementsViewModel viewModel)
        {
            paymentAccount = new PartyMstData();
            _viewModel = viewModel;
        }

        /// <summary>
        /// Normally written by the rounding methods rather than by users. Its notification triggers
        /// no further recalculation.
        /// </summary>
        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; FirePropertyChanges("Roundoff"); }
        }

        /// <summary>
        /// Setting this recalculates NetPayable, Roundoff and Due for every row in the view model's
        /// payments list, using the header's mode.
        /// </summary>
        public MstType RoundoffType
        {
            get { return roundoffType; }
            set { roundoffType = value; FirePropertyChanges("RoundoffType"); }
        }

        /// <summary>
        /// Chooses the IC branch's path. When false, TotalPenality is rebuilt from its parts and
        /// rounded; when true, NetPayable becomes TotalPenality plus MemberRec without rounding.
        /// </summary>
        public bool IsAPExists
        {
            get { return isAPExists; }
            set { isAPExists = value; FirePropertyChanges("IsAPExists"); }
        }

        public int Import
        {
            get { return import; }
            set { import = value; FirePropertyChanges("Import"); }
        }

        public int NoofMonthsFinished
        {
            get { return noofMonthsFinished; }
            set { noofMonthsFinished = value; FirePropertyChanges("NoofMonthsFinished"); }
        }

        public CommonMstData Account
        {
            get { return account; }
            set { account = value; FirePropertyChanges("Account"); }
        }

        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanges("ContraAccount"); }
        }

        /// <summary>
        /// Compared with 1 in the Raised branch, together with Count equal to BidCount, to decide
        /// whether MemberRec is 0.
        /// </summary>
        public int CompanyAuction
        {
            get { return companyAuction; }
            set { companyAuction = value; FirePropertyChanges("CompanyAuction"); }
        }

        public decimal Refund
        {
            get { return refund; }
            set { refund = value; FirePropertyChanges("Refund"); }
        }

        public decimal Charges
        {
            get { return charges; }
            set { charges = value; FirePropertyChanges("Charges"); }
        }

        /// <summary>
        /// Changing this does not update Refund; only a Charges assignment recomputes Refund from
        /// it.
        /// </summary>
        public decimal PaidAmount
        {
            get { return paidAmount; }
            set { paidAmount = value; FirePropertyChanges("PaidAmount"); }
        }

        public decimal ActualPaidAmount
        {
            get { return actualPaidAmount; }
            set { actualPaidAmount = value; FirePropertyChanges("ActualPaidAmount"); }
        }

        /// <summary>
        /// Set automatically to the current clock time by the Payment and penalty branches unless
        /// existedTime is non-empty.
        /// </summary>
        public string Time
        {
            get { return time; }
            set { time = value; FirePropertyChanges("Time"); }
        }

        public PartyMstData BankAccount
        {
            get { return bankAccount; }
            set
            {
                bankAccount = value;
                FirePropertyChanges("BankAccount");
            }
        }

        #region Auction Info
        // AUCTION INFORMATION INFO fields ...
        public decimal AdditionalPenality
        {
            get { return additionalPenality; }
            set { additionalPenality = value; FirePropertyChanges("AdditionalPenality"); }
        }

        public decimal ReceivableAmount
        {
            get { return receivableAmount; }
            set { receivableAmount = value; FirePropertyChanges("ReceivableAmount"); }
        }

        public decimal PayableAmount
        {
            get { return payableAmount; }
            set { payableAmount = value; FirePropertyChanges("PayableAmount"); }
        }

        public int AF
        {
            get { return af; }
            set { af = value; FirePropertyChanges("AF"); }
        }
        public int BidCount
        {
            get { return bidCount; }
            set { bidCount = value; FirePropertyChanges("BidCount"); }
        }


        // Agreement Record No
        private int rNo;
        /// <summary>
        /// The setter raises no notification, so a bound view is not told when this changes.
        /// </summary>
        public int RNo
        {
            get { return rNo; }
            set { rNo = value; }
        }

        public PartyMstData ChitFundAccount
        {
            get { return chitFundAccount; }
            set
            {
                chitFundAccount = value;
                FirePropertyChanges("ChitFundAccount");
            }
        }

        /// <summary>
        /// Computed on each read from date. No notification is raised for it when Date changes, so
        /// bindings refresh only when re-read.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        public string DateAsddMMyyyy
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }
        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }

        public PartyMstData CommissionAccount
        {
            get { return commissionAccount; }
            set 
            { 
                commissionAccount = value; 
                FirePropertyChanges("CommissionAccount");
            }
        }

        public string PIN
        {
            get { return pin; }
            set { pin = value; FirePropertyChanges("PIN"); }
        }
        public string BusinessType
        {
            get { return businessType; }
            set { businessType = value; FirePropertyChanges("BusinessType"); }
        }
        public string FatherName
        {
            get { return fatherName; }
            set { fatherName = value; FirePropertyChanges("FatherName"); }
        }

        public decimal Pay
        {
            get { return pay; }
            set { pay = value; FirePropertyChanges("Pay"); }
        }

        public CommonMstData ChitNosData
        {
            get { return chitNosData; }
            set { chitNosData = value; FirePropertyChanges("ChitNosData"); }
        }

        public MstType Group
        {
            get { return group; }
            set { group = value; FirePropertyChanges("Group"); }
        }

        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; FirePropertyChanges("ImagePath"); }
        }

        public CommonMstData ExistedMember
        {
            get { return existedMember; }
            set { existedMember = value; FirePropertyChanges("ExistedMember"); }
        }

        public int SelectedCount
        {
            get { return selectedCount; }
            set { selectedCount = value; FirePropertyChanges("SelectedCount"); }
        }

        private string voucherSeries;
        /// <summary>
        /// The voucher properties raise no notification when set.
        /// </summary>
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; }
        }
        private int voucherNo;
        public int VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        private string voucherSeriesNo;
        public string VoucherSeriesNo
        {
            get { return voucherSeriesNo; }
            set { voucherSeriesNo = value; }
        }

        /// <summary>
        /// Raises no notification when set, unlike most properties here.
        /// </summary>
        public bool IsChecked
        {
            get { return this.isChecked; }
            set
            {
                this.isChecked = value;
            }
        }
        
        #endregion

        /// <summary>
        /// Only notifies. TerDate keeps its old value until NoofMonths or TotalAmount is set again.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Derived from Date and NoofMonths in the recalculation branch, but it can also be set
        /// directly without triggering anything.
        /// </summary>
        public DateTime TerDate
        {
            get { return terDate; }
            set
            {
                terDate = value;
                FirePropertyChanges("TerDate");
            }
        }
        public string TerDateAsString
        {
            get
            {
                return terDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Stored as a plain int and not converted to a date anywhere in this class.
        /// </summary>
        public int AuctionDate
        {
            get { return auctionDate; }
            set
            {
                auctionDate = value;
                FirePropertyChanges("AuctionDate");
            }
        }
        public int CollectionDate
        {
            get { return collectionDate; }
            set
            {
                collectionDate = value;
                FirePropertyChanges("CollectionDate");
            }
        }
        public int MaxDiscount
        {
            get { return maxDiscount; }
            set
            {
                maxDiscount = value;
                FirePropertyChanges("MaxDiscount");
            }
        }
        /// <summary>
        /// Percentage applied to TotalAmount for ProcessingFee; 5 on 100000 gives 5000.
        /// </summary>
        public int CompanyCommision
        {
            get { return companycommision; }
            set
            {
                companycommision = value;
                FirePropertyChanges("CompanyCommision");
            }
        }

        public string AuctionTime
        {
            get { return auctionTime; }
            set
            {
                auctionTime = value;
                FirePropertyChanges("AuctionTime");
            }
        }

        //Object
        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }
        public CommonMstData ChitName
        {
            get { return chitName; }
            set
            {
                chitName = value;
                FirePropertyChanges("ChitName");
            }
        }

        public string LastVNo
        {
            get { return lastVNo; }
            set 
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }

        /// <summary>
        /// Triggers recalculation of TerDate and Subscription, and of ProcessingFee when
        /// CompanyCommision is nonzero.
        /// </summary>
        public int NoofMonths
        {
            get { return noofMonths; }
            set
            {
                noofMonths = value;
                FirePropertyChanges("NoofMonths");
            }
        }
        /// <summary>
        /// Divisor for Dividend in the Raised branch. Dividend is not recomputed when only Count
        /// changes.
        /// </summary>
        public int Count
        {
            get { return count; }
            set
            {
                count = value;
                FirePropertyChanges("Count");
            }
        }
        /// <summary>
        /// Handled by the NoofMonths branch, which also refreshes ProcessingFee. CommissionValue
        /// and Receivable are not recomputed when it changes.
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanges("TotalAmount");
            }
        }
        public decimal ProcessingFee
        {
            get { return processingFee; }
            set
            {
                processingFee = value;
                FirePropertyChanges("ProcessingFee");
            }
        }
        /// <summary>
        /// Drives Dividend, MemberRec and Receivable. MemberRec's own branch then rounds NetPayable
        /// and updates Due.
        /// </summary>
        public decimal Raised
        {
            get { return raised; }
            set
            {
                raised = value;
                FirePropertyChanges("Raised");
            }
        }
        /// <summary>
        /// Setting this rounds MemberRec plus TotalPenality into NetPayable and recomputes Due.
        /// </summary>
        public decimal MemberRec
        {
            get { return memberRec; }
            set
            {
                memberRec = value;
                FirePropertyChanges("MemberRec");
            }
        }
        /// <summary>
        /// Normally derived as TotalAmount over NoofMonths. A direct assignment does not recompute
        /// MemberRec until Raised is set again.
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
        public decimal AlreadyPaid
        {
            get { return alreadyPaid; }
            set
            {
                alreadyPaid = value;
                FirePropertyChanges("AlreadyPaid");
            }
        }
        /// <summary>
        /// Setting Paid alone recomputes nothing; Due picks up the new value the next time a
        /// penalty, MemberRec or InstallmentDues change runs.
        /// </summary>
        public decimal Paid
        {
            get { return paid; }
            set
            {
                paid = value;
                FirePropertyChanges("Paid");
            }
        }
        #region "Payment " Fields
        public decimal Deduction
        {
            get { return deduction; }
            set
            {
                deduction = value;
                FirePropertyChanges("Deduction");
            }
        }
        #endregion
        /// <summary>
        /// Always computed as NetPayable minus Paid by the branches that set it; its own
        /// notification triggers nothing.
        /// </summary>
        public decimal Due
        {
            get { return due; }
            set
            {
                due = value;
                FirePropertyChanges("Due");
            }
        }
        /// <summary>
        /// Written only by GetBalance.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
            }
        }
        public int ExistingMember
        {
            get { return existingMember; }
            set
            {
                existingMember = value;
                FirePropertyChanges("ExistingMember");
            }
        }
        public int CreateNewMember
        {
            get { return createNewMember; }
            set
            {
                createNewMember = value;
                FirePropertyChanges("CreateNewMember");
            }
        }
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanges("Name");
            }
        }
        public string SurName
        {
            get { return surName; }
            set
            {
                surName = value;
                FirePropertyChanges("SurName");
            }
        }
        public string Mobile
        {
            get { return mobile; }
            set
            {
                mobile = value;
                FirePropertyChanges("Mobile");
            }
        }
        public string NomMobileNo
        {
            get { return nomMobileNo; }
            set
            {
                nomMobileNo = value;
                FirePropertyChanges("NomMobileNo");
            }
        }
        public string AltMobile
        {
            get { return altMobile; }
            set
            {
                altMobile = value;
                FirePropertyChanges("AltMobile");
            }
        }
        public string Email
        {
            get { return email; }
            set
            {
                email = value;
                FirePropertyChanges("Email");
            }
        }
        public string AltEmail
        {
            get { return altEmail; }
            set
            {
                altEmail = value;
                FirePropertyChanges("AltEmail");
            }
        }
        public int Age
        {
            get { return age; }
            set
            {
                age = value;
                FirePropertyChanges("Age");
            }
        }
        /// <summary>
        /// A null assignment is replaced by an empty CommonMstData through a second notification.
        /// </summary>
        public CommonMstData Gender
        {
            get { return gender; }
            set
            {
                gender = value;
                FirePropertyChanges("Gender");
            }
        }
        public string Occupation
        {
            get { return occupation; }
            set
            {
                occupation = value;
                FirePropertyChanges("Occupation");
            }
        }
        public string Nominee
        {
            get { return nominee; }
            set
            {
                nominee = value;
                FirePropertyChanges("Nominee");
            }
        }
        public string NomineeRelation
        {
            get { return nomineeRelation; }
            set
            {
                nomineeRelation = value;
                FirePropertyChanges("NomineeRelation");
            }
        }
        public int NomineeAge
        {
            get { return nomineeAge; }
            set
            {
                nomineeAge = value;
                FirePropertyChanges("NomineeAge");
            }
        }
        //Nominee Address
        public string NomDoorNo
        {
            get { return nomDoorno; }
            set
            {
                nomDoorno = value;
                FirePropertyChanges("NomDoorNo");
            }
        }
        public string NomStreet
        {
            get { return nomStreet; }
            set
            {
                nomStreet = value;
                FirePropertyChanges("NomStreet");
            }
        }
        public string NomDistrict
        {
            get { return nomDistrict; }
            set
            {
                nomDistrict = value;
                FirePropertyChanges("NomDistrict");
            }
        }

        public string NomCity
        {
            get { return nomCity; }
            set
            {
                nomCity = value;
                FirePropertyChanges("NomCity");
            }
        }

        public string DoorNo
        {
            get { return doorno; }
            set
            {
                doorno = value;
                FirePropertyChanges("DoorNo");
            }
        }
        public string Street
        {
            get { return street; }
            set
            {
                street = value;
                FirePropertyChanges("Street");
            }
        }
        public string District
        {
            get { return district; }
            set
            {
                district = value;
                FirePropertyChanges("District");
            }
        }
        public string City
        {
            get { return city; }
            set
            {
                city = value;
                FirePropertyChanges("City");
            }
        }
        //Per Address
        public string PerDoorNo
        {
			get { return perDoorno; }
            set
            {
                perDoorno = value;
                FirePropertyChanges("PerDoorNo");
            }
        }
        
		public string PerStreet
        {
            get { return perStreet; }
            set
            {
                perStreet = value;
				FirePropertyChanges("PerStreet");
            }
        }

        public string PerDistrict
        {
            get { return perDistrict; }
            set
            {
                perDistrict = value;
                FirePropertyChanges("PerDistrict");
            }
        }

        public string PerCity
        {
            get { return perCity; }
            set
            {
                perCity = value;
                FirePropertyChanges("PerCity");
            }
        }
        public string InterestRate
        {
            get { return interestRate; }
            set
            {
                interestRate = value;
                FirePropertyChanges("InterestRate");
            }
        }
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        /// <summary>
        /// A null assignment is replaced by an empty PartyMstData, so readers find an object after
        /// the second notification.
        /// </summary>
        public PartyMstData PaymentAccount
        {
            get
            { 
                return paymentAccount; 
            }
            set
            { 
                paymentAccount = value;
                FirePropertyChanges("PaymentAccount");
            }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanges("LineInfo");
            }
        }

        #region LCR Info
        public decimal InstallmentDues
        {
            get { return installmentDues; }
            set
            {
                installmentDues = value;
                FirePropertyChanges("InstallmentDues");
            }
        }
        public decimal IC
        {
            get { return ic; }
            set
            {
                ic = value;
                FirePropertyChanges("IC");
            }
        }
        public decimal BankCharges
        {
            get { return bankCharges; }
            set
            {
                bankCharges = value;
                FirePropertyChanges("BankCharges");
            }
        }
        public decimal TotalDues
        {
            get { return totalDues; }
            set
            {
                totalDues = value;
                FirePropertyChanges("TotalDues");
            }
        }
        public decimal TotalPenality
        {
            get { return totalPenality; }
            set
            {
                totalPenality = value;
                FirePropertyChanges("TotalPenality");
            }
        }
        public decimal Total
        {
            get { return total; }
            set
            {
                total = value;
                FirePropertyChanges("Total");
            }
        }
        /// <summary>
        /// Added into NetPayable only in the InstallmentDues branch; changing LCR alone does not
        /// recompute NetPayable.
        /// </summary>
        public decimal LCR
        {
            get { return lcr; }
            set
            {
                lcr = value;
                FirePropertyChanges("LCR");
            }
        }
        /// <summary>
        /// Set by rounding, by the IC branch or by the InstallmentDues branch; its notification
        /// does not update Due.
        /// </summary>
        public decimal NetPayable
        {
            get { return netPayable; }
            set
            {
                netPayable = value;
                FirePropertyChanges("NetPayable");
            }
        }

        #endregion

        /// <summary>
        /// A nonzero value stamps Time with the current clock unless existedTime is set.
        /// </summary>
        public decimal Payment
        {
            get { return payment; }
            set
            {
                payment = value;
                FirePropertyChanges("Payment");
            }
        }
        public string InstrumentNo
        {
            get { return instrumentNo; }
            set
            {
                instrumentNo = value;
                FirePropertyChanges("InstrumentNo");
            }
        }
        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set
            {
                instrumentDetails = value;
                FirePropertyChanges("InstrumentDetails");
            }
        }

        public DateTime InstrumentDate
        {
            get
            {
                return instrumentDate;
            }
            set
            {
                instrumentDate = value;
                FirePropertyChanges("InstrumentDate");
            }
        }
        /// <summary>
        /// Same yyyy-MM-dd text form as DateAsString, computed on each read.
        /// </summary>
        public string InstrumentDateAsString
        {
            get
            {
                return instrumentDate.ToString("yyyy-MM-dd");
            }
        }

        #region MEMBER AUCTION INFO
        public decimal Dividend
        {
            get { return dividend; }
            set
            {
                dividend = value;
                FirePropertyChanges("Dividend");
            }
        }
        public int AuctionNo
        {
            get { return auctionNo; }
            set
            {
                auctionNo = value;
                FirePropertyChanges("AuctionNo");
            }
        }
        /// <summary>
        /// Derived as TotalAmount minus Raised in the Raised branch.
        /// </summary>
        public decimal Receivable
        {
            get { return receivable; }
            set
            {
                receivable = value;
                FirePropertyChanges("Receivable");
            }
        }
        public int TicketNo
        {
            get { return ticketNo; }
            set
            {
                ticketNo = value;
                FirePropertyChanges("TicketNo");
            }
        }
        public int GroupId
        {
            get { return groupId; }
            set
            {
                groupId = value;
                FirePropertyChanges("GroupId");
            }
        }
        public long AutionTransId
        {
            get { return auctionTransId; }
            set
            {
                auctionTransId = value;
                FirePropertyChanges("AuctionTransId");
            }
        }
        public int PenalityValue
        {
            get { return penalityValue; }
            set
            {
                penalityValue = value;
                FirePropertyChanges("PenalityValue");
            }
        }
        public string AuctionDoneDate
        {
            get { return auctionDoneDate; }
            set
            {
                auctionDoneDate = value;
                FirePropertyChanges("AuctionDoneDate");
            }
        }

        /// <summary>
        /// Starts as DateTime.MinValue, not the current time like the other date fields.
        /// </summary>
        private DateTime colDate = new DateTime();
        public DateTime ColDate
        {
            get { return colDate; }
            set
            {
                colDate = value;
                FirePropertyChanges("ColDate");
            }
        }

        public decimal AuctionAmount
        {
            get { return auctionAmount; }
            set
            {
                auctionAmount = value;
                FirePropertyChanges("AuctionAmount");
            }
        }
        /// <summary>
        /// One of the four properties whose change rebuilds TotalPenality or NetPayable and then
        /// Due.
        /// </summary>
        public decimal AuctionPenality
        {
            get { return auctionPenality; }
            set
            {
                auctionPenality = value;
                FirePropertyChanges("AuctionPenality");
            }
        }
        public int CheckPenality
        {
            get { return checkPenality; }
            set
            {
                checkPenality = value;
                FirePropertyChanges("CheckPenality");
            }
        }
        public decimal MemberPay
        {
            get { return memberPay; }
            set
            {
                memberPay = value;
                FirePropertyChanges("MemberPay");
            }
        }
        #endregion

        #region COMMISSION DETAIL INFO
        /// <summary>
        /// Setting it recomputes CommissionValue from TotalAmount and SelectedCount.
        /// </summary>
        public int AgentCommission
        {
            get { return agentCommission; }
            set
            {
                agentCommission = value;
                FirePropertyChanges("AgentCommission");
            }
        }
        public decimal CommissionValue
        {
            get { return commissionValue; }
            set
            {
                commissionValue = value;
                FirePropertyChanges("CommissionValue");
            }
        }
        public PartyMstData AgentMember
        {
            get { return agentMember; }
            set 
            {
                agentMember = value;
                FirePropertyChanges("AgentMember");
            }
        }
        #endregion

        /// <summary>
        /// Starts with an empty handler, so the handler list is not null even before anyone
        /// subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Raises PropertyChanged and then runs at most one recalculation branch chosen by the
        /// property name, because the checks form a single else-if chain. Branches assign through
        /// setters, so this method re-enters itself; for example, Raised leads to MemberRec, which
        /// leads to rounding and Due.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                // A null or empty name raises nothing and triggers no recalculation.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners see the new value before any dependent value is recomputed. Each
                    // dependent setter then raises its own notification.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    #region PartyMastData Handling...
                    // A null object is replaced through the same setter, which raises a second
                    // notification. That second pass finds a non-null value and stops, so
                    // listeners see null briefly and then an empty object.
                    if (propertyName == "ChitName")
                    {
                        if (ChitName == null)
                        {
                            ChitName = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "CommissionAccount")
                    {
                        if (CommissionAccount == null)
                        {
                            CommissionAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "PaymentAccount")
                    {
                        if (PaymentAccount == null)
                        {
                            PaymentAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "BankAccount")
                    {
                        if (BankAccount == null)
                        {
                            BankAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ExistedMember")
                    {
                        if (ExistedMember == null)
                        {
                            ExistedMember = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Account")
                    {
                        if (Account == null)
                        {
                            Account = new CommonMstData();
                        }
                    } 
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "AgentMember")
                    {
                        if (AgentMember == null)
                        {
                            AgentMember = new PartyMstData();
                        }
                    }
                    #endregion
                    else if (propertyName == "NoofMonths" 
                        || propertyName == "TotalAmount")
                    {
                        // Entered for NoofMonths, and for TotalAmount, which this branch takes
                        // before the CompanyCommision branch can. With 20 months, TerDate becomes
                        // Date plus 19 months, so the first month counts as Date itself. With
                        // NoofMonths 0 and a nonzero TotalAmount, AddMonths(-1) puts TerDate one
                        // month before Date.
                        if (NoofMonths != 0 || TotalAmount != 0)
                        {
                            // Update TerDate
                            TerDate = Date.AddMonths(NoofMonths - 1);

                            if (NoofMonths != 0 && TotalAmount != 0)
                            {
                                // Both values must be nonzero so the division has a divisor;
                                // 100000 over 20 months gives a Subscription of 5000.
                                Subscription = TotalAmount / NoofMonths;
                            }

                            // Recomputed here too, because TotalAmount changes stop in this
                            // branch. With CompanyCommision 0, the previous ProcessingFee is left
                            // as it was.
                            if (CompanyCommision != 0)
                            {
                                ProcessingFee = (TotalAmount * CompanyCommision) / 100;
                            }
                        }
                        else
                        {
                            // When both values are zero, Subscription is cleared and TerDate falls
                            // back to the current time; ProcessingFee is not touched here.
                            Subscription = 0.0M;
                            TerDate = System.DateTime.Now;
                        }
                    }
                    else if (propertyName == "CompanyCommision" 
                        || propertyName == "TotalAmount")
                    {
                        // Reached by CompanyCommision changes. The fee is a percentage of
                        // TotalAmount, so if either value is zero the result is also 0, the same
                        // as the else part.
                        if (CompanyCommision != 0 || TotalAmount != 0)
                        {
                            // Update Processing fee
                            ProcessingFee = (TotalAmount * CompanyCommision) / 100;
                        }
                        else
                        {
                            ProcessingFee = 0.0M;
                        }
                    }
                    else if (propertyName == "Payment")
                    {
                        if (Payment != 0.0M)
                        {
                            // A preset existedTime keeps the recorded time. Setting Payment to 0
                            // leaves Time as it was.
                            if (existedTime == String.Empty)
                            {
                                Time = String.Format("{0:HH:mm:ss}", DateTime.Now);
                            }
                        }
                    }
                    else if (propertyName == "Raised")
                    {
                        // When Raised is 0, MemberRec is set to 0 first, which rounds
                        // TotalPenality alone into NetPayable and updates Due. Dividend then
                        // spreads the processing fee as a negative share, for example -5000 over
                        // 20 gives -250, and Receivable is the whole TotalAmount.
                        if (Raised == 0.0M)
                        {
                            MemberRec = 0.0M;
                            if (count > 0) Dividend = (raised - processingFee) / count;
                            Receivable = totalAmount - raised;
                        }
                        else
                        {

                            // Dividend shares what was raised beyond the processing fee across
                            // Count: Raised 20000, ProcessingFee 5000 and Count 20 give 750. It is
                            // set before MemberRec because MemberRec reads the dividend field.
                            if (count != 0)
                            {
                                Dividend = (raised - processingFee) / count;
                            }
                            // Otherwise MemberRec is Subscription less Dividend, for example 5000
                            // - 750 = 4250. Either assignment rounds NetPayable and updates Due
                            // through the MemberRec branch.
                            if(Count == BidCount && CompanyAuction == 1)
                            {
                                MemberRec = 0;
                            }
                            else MemberRec = subscription - dividend;

                            // For example, 100000 - 20000 gives a Receivable of 80000.
                            Receivable = totalAmount - raised;
                        }
                    }
                    else if (propertyName == "Paid")
                    {
                    }
                    else if (propertyName == "IC" || propertyName == "BankCharges"
                        || propertyName == "AuctionPenality" || propertyName == "AdditionalPenality")
                    {
                        // With IsAPExists false, TotalPenality is rebuilt from the four charges
                        // plus existedTotalPenality, for example 100 + 50 + 25 + 10 + 15 = 200,
                        // and its branch rounds NetPayable. With IsAPExists true the stored
                        // penalty is kept and NetPayable is its unrounded sum with MemberRec.
                        if (!this.IsAPExists)
                            TotalPenality = ic + bankCharges + auctionPenality + existedTotalPenality + additionalPenality;
                        else
                            NetPayable = totalPenality + memberRec;

                        // Taken after either path so it reflects the NetPayable just set;
                        // NetPayable 4450 with Paid 2000 gives 2450.
                        Due = (NetPayable) - Paid;

                        // Stamps the time of this change unless existedTime keeps a stored one.
                        if (existedTime == String.Empty)
                        {
                            Time = String.Format("{0:HH:mm:ss}", DateTime.Now);
                        }
                    }
                    else if (propertyName == "TotalPenality" || propertyName=="MemberRec")
                    {
                        // NetPayable must be rounded before Due is taken from it.
                        RoundoffCalculationUsingBodyData();

                        Due = (NetPayable) - Paid;
                    }
                    else if (propertyName == "InstallmentDues")
                    {
                        // Setting TotalPenality here fires the rounding branch, which sets
                        // NetPayable from MemberRec plus the penalty. The assignment of NetPayable
                        // below runs after it and replaces that value with total plus LCR. Keep this
                        // order if the final figure must include the LCR.
                        TotalPenality = ic + bankCharges + auctionPenality;
                        // Total adds installment dues to the three-part penalty, which leaves out
                        // existedTotalPenality and additionalPenality: dues of 5000 with 100 + 50
                        // + 25 give 5175.
                        Total = installmentDues + totalPenality;
                        // With an LCR of 300, NetPayable is 5475 and is not rounded.
                        NetPayable = total + lcr;
                        // With Paid at 2000, Due becomes 3475.
                        Due = (NetPayable) - Paid;
                    }
                    else if (propertyName == "AgentCommission")
                    {
                        // CommissionValue is TotalAmount times AgentCommission per selected item,
                        // as a percentage: 100000 with AgentCommission 1 and two selected gives
                        // 2000.
                        CommissionValue = (totalAmount * (agentCommission * selectedCount)) / 100;
                    }
                    else if (propertyName == "SelectedCount")
                    {
                        // Same formula as the AgentCommission branch; a SelectedCount of 0 gives
                        // 0.
                        CommissionValue = (totalAmount * (agentCommission * selectedCount)) / 100;
                    }
                   
                    else if (propertyName == "Gender")
                    {
                        // A null value is replaced the same way as the account fields above.
                        if (Gender == null)
                        {
                            Gender = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Charges")
                    {
                        // Refund is PaidAmount less Charges: 10000 - 500 gives 9500.
                        Refund = paidAmount - charges;
                    }
                    #region RoundoffType Selection
                    else if (propertyName == "RoundoffType")
                    {
                        // A null mode is replaced by an empty MstType. Its own notification reruns
                        // this branch, so the rows are recalculated in that nested call and again
                        // below.
                        if (this.RoundoffType == null)
                        {
                            this.RoundoffType = new MstType();
                        }

                        if (this.RoundoffType != null)
                        {
                            // Reapplies rounding to every row in the view model's payments list,
                            // using the header's mode rather than necessarily this instance's.
                            RoundoffCalculationUsingBodyDataSource();
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Not triggered by any setter; call it after MemberRec, AlreadyPaid and Paid hold their
        /// final values.
        /// </summary>
        public void GetBalance()
        {
            
            // When Paid equals MemberRec the balance is 0, regardless of AlreadyPaid.
            if (Paid == MemberRec)
            {
                Balance= 0.0M;
            }
            else
            {
                // Otherwise the balance is MemberRec less everything paid: 4250 - (1000 + 2000)
                // gives 1250, and overpaying gives a negative balance.
                Balance = MemberRec - (AlreadyPaid + Paid);
            }
        }

        #region RoundoffCalculation
        /// <summary>
        /// Rounds MemberRec plus TotalPenality into NetPayable using the mode name on the view
        /// model's header object, and stores the difference in Roundoff. It is called from the
        /// TotalPenality and MemberRec branches before Due is recomputed.
        /// </summary>
        private void RoundoffCalculationUsingBodyData()
        {
            decimal tempNetPayable = 0.0M;
            // Reads the backing fields, which already hold the new value because setters store it
            // before notifying.
            tempNetPayable = (memberRec + totalPenality);

            // Without a view model, as after the parameterless constructor, NetPayable is the
            // plain sum and Roundoff keeps its previous value.
            if (_viewModel != null)
            {
                // With no header, or with an empty mode name, the fallback below rounds to the
                // nearest rupee.
                if (_viewModel._headerData != null
                    && !(string.IsNullOrEmpty(_viewModel._headerData.RoundoffType.Name)))
                {
                    // Mode names are compared exactly, so case and spacing must match. Halves
                    // round away from zero: 4250.50 becomes 4251 with Roundoff 0.50, and 4250.49
                    // becomes 4250 with Roundoff -0.49.
                    if (_viewModel._headerData.RoundoffType.Name == "Nearest Rupee")
                    {
                        NetPayable = decimal.Round(tempNetPayable, 0, MidpointRounding.AwayFromZero);
                        Roundoff = NetPayable - tempNetPayable;
                    }
                    else if (_viewModel._headerData.RoundoffType.Name == "Nearest Next Rupee")
                    {
                        // Rounds up to the next whole rupee: 4250.10 becomes 4251 with Roundoff
                        // 0.90, and a whole amount is unchanged.
                        NetPayable = Math.Ceiling(tempNetPayable);
                        Roundoff = NetPayable - tempNetPayable;
                    }
                    else if (_viewModel._headerData.RoundoffType.Name == "Lowest Rupee")
                    {
                        // Rounds down: 4250.90 becomes 4250 with Roundoff -0.90.
                        NetPayable = Math.Floor(tempNetPayable);
                        Roundoff = NetPayable - tempNetPayable;
                    }
                    else if (_viewModel._headerData.RoundoffType.Name == "None")
                    {
                        // No rounding is applied and Roundoff is reset to 0.
                        NetPayable = tempNetPayable;
                        Roundoff = 0;
                    }
                    else
                    {
                        // Any name not listed above is treated as nearest rupee.
                        NetPayable = decimal.Round(tempNetPayable, 0, MidpointRounding.AwayFromZero);
                        Roundoff = NetPayable - tempNetPayable;
                    }
                }
                else
                {
                    // The same nearest-rupee fallback, used when the header or its mode name is
                    // missing.
                    NetPayable = decimal.Round(tempNetPayable, 0, MidpointRounding.AwayFromZero);
                    Roundoff = NetPayable - tempNetPayable;
                }
            }
            else
            {
                // Roundoff is not reset in this case.
                NetPayable = tempNetPayable;
            }
        }
        /// <summary>
        /// Recomputes NetPayable, Roundoff and Due for every row of the view model's payments list.
        /// It uses each row's own MemberRec and TotalPenality with the header's mode, and does
        /// nothing without a view model or when the list is empty.
        /// </summary>
        private void RoundoffCalculationUsingBodyDataSource()
        {
            if (_viewModel != null && _viewModel._paymentsDataSource != null
                && _viewModel._paymentsDataSource.Count > 0)
            {
                decimal tempNetPayable = 0.0M;
                // Each assignment goes through the row's setters, so every row raises its own
                // notifications. NetPayable, Roundoff and Due have no follow-up branch, so nothing
                // cascades further.
                foreach (ChitFundAgrementsHeaderData CFAHD in _viewModel._paymentsDataSource)
                {
                    tempNetPayable = 0.0M;
                    // The temporary value is reset for each row so no amount carries over from the
                    // previous one.
                    tempNetPayable = (CFAHD.MemberRec + CFAHD.TotalPenality);

                    // This uses the same mode table as RoundoffCalculationUsingBodyData, so a
                    // change to one should be made in both. Unlike that method, a header without a
                    // mode name reaches the final else and rounds to the nearest rupee.
                    if (_viewModel._headerData.RoundoffType.Name == "Nearest Rupee")
                    {
                        CFAHD.NetPayable = decimal.Round(tempNetPayable, 0, MidpointRounding.AwayFromZero);
                        CFAHD.Roundoff = CFAHD.NetPayable - tempNetPayable;
                    }
                    else if (_viewModel._headerData.RoundoffType.Name == "Nearest Next Rupee")
                    {
                        CFAHD.NetPayable = Math.Ceiling(tempNetPayable);
                        CFAHD.Roundoff = CFAHD.NetPayable - tempNetPayable;
                    }
                    else if (_viewModel._headerData.RoundoffType.Name == "Lowest Rupee")
                    {
                        CFAHD.NetPayable = Math.Floor(tempNetPayable);
                        CFAHD.Roundoff = CFAHD.NetPayable - tempNetPayable;
                    }
                    else if (_viewModel._headerData.RoundoffType.Name == "None")
                    {
                        CFAHD.NetPayable = tempNetPayable;
                        CFAHD.Roundoff = 0;
                    }
                    else
                    {
                        CFAHD.NetPayable = decimal.Round(tempNetPayable, 0, MidpointRounding.AwayFromZero);
                        CFAHD.Roundoff = CFAHD.NetPayable - tempNetPayable;
                    }
                    // Set explicitly because a row's NetPayable setter does not recompute Due.
                    CFAHD.Due = (CFAHD.NetPayable) - CFAHD.Paid;
                }
            }
        }
        #endregion
    }
}
