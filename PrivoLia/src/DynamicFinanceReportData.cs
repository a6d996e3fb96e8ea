	/*
	 * Holds one row of values for a finance report as a flat set of public properties, each backed
	 * by a private field declared near the end of the class with its starting value. Callers fill
	 * a row by setting properties and read it back later. Some setters also raise PropertyChanged
	 * through FireProperyChanged so subscribers hear of the change, while the rest only store the
	 * value. Two read-only properties format FromDate and ToDate as text each time they are read.
	 * No setter validates its input, compares it with the old value, or derives one field from
	 * another, so every value stays exactly as the caller wrote it.
	 */
	using System;
using System.ComponentModel;

namespace PrivoLia
{
	/// <summary>
	/// Implements INotifyPropertyChanged, but only part of its properties take part in it, so check
	/// each setter before relying on a change event for a property.
	/// </summary>
	public class DynamicFinanceReportData : INotifyPropertyChanged
	{
		/// <summary>
		/// The string properties from here through TaxClass only store the value and raise no
		/// PropertyChanged, so a subscriber is not told when they change.
		/// </summary>
		public string Address3
		{
			get { return this.address3; }
			set { this.address3 = value; }
		}

		public string Address1
		{
			get { return this.address1; }
			set { this.address1 = value; }
		}

		public string Address2
		{
			get { return this.address2; }
			set { this.address2 = value; }
		}

		public string CardNo
		{
			get { return this.cardNo; }
			set { this.cardNo = value; }
		}

		public string Customer
		{
			get { return this.customer; }
			set { this.customer = value; }
		}

		public string MobileNo
		{
			get { return this.mobileNo; }
			set { this.mobileNo = value; }
		}

		public string Email
		{
			get { return this.email; }
			set { this.email = value; }
		}

		public string TaxClass
		{
			get { return this.taxClass; }
			set { this.taxClass = value; }
		}

		/// <summary>
		/// Setters that notify assign the field first and raise the event second, so a handler that
		/// reads the property back already sees the new value.
		/// </summary>
		public decimal AssVal
		{
			get { return this.assVal; }
			set
			{
				this.assVal = value;
				// The string passed here is all a listener receives. If the property is renamed
				// and this literal is not, listeners keep watching a name that no longer changes.
				this.FireProperyChanged("AssVal");
			}
		}

		public decimal ST
		{
			get { return this.sT; }
			set
			{
				this.sT = value;
				this.FireProperyChanged("ST");
			}
		}

		/// <summary>
		/// STRate is stored silently even though its matching amount ST raises PropertyChanged.
		/// CSTRate and EdCessRate follow the same pattern as their amounts.
		/// </summary>
		public decimal STRate
		{
			get { return this.sTRate; }
			set { this.sTRate = value; }
		}

		public decimal CST
		{
			get { return this.cST; }
			set
			{
				this.cST = value;
				this.FireProperyChanged("CST");
			}
		}

		public decimal CSTRate
		{
			get { return this.cSTRate; }
			set { this.cSTRate = value; }
		}

		public decimal EdCess
		{
			get { return this.edCess; }
			set
			{
				this.edCess = value;
				this.FireProperyChanged("EdCess");
			}
		}

		public decimal EdCessRate
		{
			get { return this.edCessRate; }
			set { this.edCessRate = value; }
		}

		/// <summary>
		/// Everything from here through MenuItemId is plain storage with no change event. BRSId is
		/// a long, while the other numeric IDs are int.
		/// </summary>
		public string GiftVoucherNo
		{
			get { return this.giftVoucherNo; }
			set { this.giftVoucherNo = value; }
		}

		public string LRDate
		{
			get { return this.lRDate; }
			set { this.lRDate = value; }
		}

		public string LRNo
		{
			get { return this.lRNo; }
			set { this.lRNo = value; }
		}

		public string Transporter
		{
			get { return this.transporter; }
			set { this.transporter = value; }
		}

		public string Agent
		{
			get { return this.agent; }
			set { this.agent = value; }
		}

		public string ExpiryDate
		{
			get { return this.expiryDate; }
			set { this.expiryDate = value; }
		}

		public decimal Qty
		{
			get { return this.qty; }
			set { this.qty = value; }
		}

		public decimal VoucherValue
		{
			get { return this.voucherValue; }
			set { this.voucherValue = value; }
		}

		public int Validity
		{
			get { return this.validity; }
			set { this.validity = value; }
		}

		public string GiftVoucher
		{
			get { return this.giftVoucher; }
			set { this.giftVoucher = value; }
		}

		public string IncomeAccount
		{
			get { return this.incomeAccount; }
			set { this.incomeAccount = value; }
		}

		public long BRSId
		{
			get { return this.brsId; }
			set { this.brsId = value; }
		}

		public int MECC
		{
			get { return this.mecc; }
			set { this.mecc = value; }
		}

		public string Time
		{
			get { return this.time; }
			set { this.time = value; }
		}

		public string UserName
		{
			get { return this.userName; }
			set { this.userName = value; }
		}

		public int MenuItemId
		{
			get { return this.menuItemId; }
			set { this.menuItemId = value; }
		}

		/// <summary>
		/// TFormula1 to TFormula3 are decimals that notify on every set. Formula1 to Formula5
		/// further down are strings that also notify.
		/// </summary>
		public decimal TFormula1
		{
			get { return this.tFormula1; }
			// The event fires on every assignment, even when the new value equals the current one,
			// because the setter never compares the two.
			set { this.tFormula1 = value; this.FireProperyChanged("TFormula1"); }
		}

		public decimal TFormula2
		{
			get { return this.tFormula2; }
			set { this.tFormula2 = value; this.FireProperyChanged("TFormula2"); }
		}

		public decimal TFormula3
		{
			get { return this.tFormula3; }
			set { this.tFormula3 = value; this.FireProperyChanged("TFormula3"); }
		}

		/// <summary>
		/// TransactionStatus and Charges notify, while ChargesAccount and the branch, zone and
		/// type-ID properties after them do not.
		/// </summary>
		public string TransactionStatus
		{
			get { return this.transactionStatus; }
			set { this.transactionStatus = value; this.FireProperyChanged("TransactionStatus"); }
		}

		public decimal Charges
		{
			get { return this.charges; }
			set { this.charges = value; this.FireProperyChanged("Charges"); }
		}

		public string ChargesAccount
		{
			get { return this.chargesAccount; }
			set { this.chargesAccount = value; }
		}

		public string PreExecutive
		{
			get { return this.preExecutive; }
			set { this.preExecutive = value; }
		}

		public string Narration1
		{
			get { return this.narration1; }
			set { this.narration1 = value; }
		}

		public string FromBranchZone
		{
			get { return this.fromBranchZone; }
			set { this.fromBranchZone = value; }
		}

		public string BranchTransfered
		{
			get { return this.branchTransfered; }
			set { this.branchTransfered = value; }
		}

		public string ToBranchZone
		{
			get { return this.toBranchZone; }
			set { this.toBranchZone = value; }
		}

		public string BranchRequested
		{
			get { return this.branchRequested; }
			set { this.branchRequested = value; }
		}

		public int FinanceTypeId
		{
			get { return this.financeTypeId; }
			set { this.financeTypeId = value; }
		}

		public int PendingTypeId
		{
			get { return this.pendingTypeId; }
			set { this.pendingTypeId = value; }
		}

		/// <summary>
		/// ReceivableAmount and PayableAmount are independent fields. Neither setter adjusts the
		/// other or any balance.
		/// </summary>
		public decimal ReceivableAmount
		{
			get { return this.receivableAmount; }
			set { this.receivableAmount = value; this.FireProperyChanged("ReceivableAmount"); }
		}

		public decimal PayableAmount
		{
			get { return this.payableAmount; }
			set { this.payableAmount = value; this.FireProperyChanged("PayableAmount"); }
		}

		/// <summary>
		/// BillDate is kept as text with no parsing, unlike FromDate and ToDate, which are DateTime
		/// values.
		/// </summary>
		public string BillDate
		{
			get { return this.billDate; }
			set { this.billDate = value; this.FireProperyChanged("BillDate"); }
		}

		public decimal BillAmount
		{
			get { return this.billAmount; }
			set { this.billAmount = value; this.FireProperyChanged("BillAmount"); }
		}

		public string BillNo
		{
			get { return this.billNo; }
			set { this.billNo = value; this.FireProperyChanged("BillNo"); }
		}

		public string BranchZoneForOpeningBalance
		{
			get { return this.branchZoneForOpeningBalance; }
			set { this.branchZoneForOpeningBalance = value; this.FireProperyChanged("BranchZoneForOpeningBalance"); }
		}

		/// <summary>
		/// RNo is an auto-property with no explicit field and no event, so it starts at 0 and
		/// changes silently.
		/// </summary>
		public int RNo
		{
			get;
			set;
		}

		/// <summary>
		/// On a new object this holds the local date and time read when the object was created,
		/// including the time of day, not just the date.
		/// </summary>
		public DateTime FromDate
		{
			get { return this.fromDate; }
			set { this.fromDate = value; this.FireProperyChanged("FromDate"); }
		}

		public string FromDateAsyyyyMMdd
		{
			// Computed on every read from FromDate using a four-digit year, a two-digit month and
			// a two-digit day joined by hyphens. No format provider is passed, so the current
			// culture applies. Setting FromDate raises the event only under the name FromDate, not
			// under this property's name.
			get { return this.FromDate.ToString("yyyy-MM-dd"); }
		}

		public DateTime ToDate
		{
			get { return this.toDate; }
			set { this.toDate = value; this.FireProperyChanged("ToDate"); }
		}

		public string ToDateAsyyyyMMdd
		{
			// Formatted the same way as FromDateAsyyyyMMdd, but from ToDate.
			get { return this.ToDate.ToString("yyyy-MM-dd"); }
		}
		/// <summary>
		/// AsAtDate and Date are plain strings with no event and no link to FromDate or ToDate.
		/// </summary>
		public string AsAtDate
		{
			get { return this.asAtDate; }
			set { this.asAtDate = value; }
		}
		public string Date
		{
			get { return this.date; }
			set { this.date = value; }
		}
		/// <summary>
		/// The VS and VN values are stored as given, with no relation enforced between them and
		/// VoucherNo.
		/// </summary>
		public string VS
		{
			get { return this.vs; }
			set { this.vs = value; }
		}
		public string VN
		{
			get { return this.vn; }
			set { this.vn = value; }
		}
		public string VoucherNo
		{
			get { return this.voucherNo; }
			set { this.voucherNo = value; }
		}
		public string Branch
		{
			get { return this.branch; }
			set { this.branch = value; }
		}
		public string BranchZone
		{
			get { return this.branchZone; }
			set { this.branchZone = value; }
		}
		public string Account
		{
			get { return this.account; }
			set { this.account = value; }
		}
		public string PDCAccount
		{
			get { return this.pdcaccount; }
			set { this.pdcaccount = value; }
		}
		public string BodyAccount
		{
			get { return this.bodyAccount; }
			set { this.bodyAccount = value; }
		}
		public string TowardsVNo
		{
			get { return this.towardsVNo; }
			set { this.towardsVNo = value; }
		}
		public string TowardsVNoDate
		{
			get { return this.towardsVNoDate; }
			set { this.towardsVNoDate = value; }
		}
		public string VoucherType
		{
			get { return this.voucherType; }
			set { this.voucherType = value; }
		}
		public string RefBillNo
		{
			get { return this.refBillNo; }
			set { this.refBillNo = value; }
		}
		public string RefBillDate
		{
			get { return this.refBillDate; }
			set { this.refBillDate = value; }
		}
		public string Remarks
		{
			get { return this.remarks; }
			set { this.remarks = value; }
		}
		public string ContraAccount
		{
			get { return this.contraAccount; }
			set { this.contraAccount = value; }
		}
		/// <summary>
		/// PendingId is an auto-property like RNo. It starts at 0, has no event and is separate
		/// from PendingTypeId.
		/// </summary>
		public int PendingId
		{
			get;
			set;
		}
		/// <summary>
		/// Amount, Debit and Credit are set independently. For example, setting Debit to 100 leaves
		/// Amount and Credit unchanged.
		/// </summary>
		public decimal Amount
		{
			get { return this.amount; }
			set { this.amount = value; this.FireProperyChanged("Amount"); }
		}
		public decimal OBAmountInCC
		{
			get { return this.obAmountInCC; }
			set { this.obAmountInCC = value; this.FireProperyChanged("OBAmountInCC"); }
		}
		public decimal Debit
		{
			get { return this.debit; }
			set { this.debit = value; this.FireProperyChanged("Debit"); }
		}
		public decimal Credit
		{
			get { return this.credit; }
			set { this.credit = value; this.FireProperyChanged("Credit"); }
		}
		public decimal TVNoAmount
		{
			get { return this.tvnoAmount; }
			set { this.tvnoAmount = value; this.FireProperyChanged("TVNoAmount"); }
		}
		/// <summary>
		/// DiscRate reads and writes the field discRtae. Disc, DiscRate and VATRate change
		/// silently, while VAT and Net notify.
		/// </summary>
		public decimal DiscRate
		{
			get { return this.discRtae; }
			set { this.discRtae = value; }
		}
		public decimal Disc
		{
			get { return this.disc; }
			set { this.disc = value; }
		}
		public decimal VATRate
		{
			get { return this.vatRate; }
			set { this.vatRate = value; }
		}
		public decimal VAT
		{
			get { return this.vat; }
			set { this.vat = value; this.FireProperyChanged("VAT"); }
		}
		/// <summary>
		/// Net is never computed from Amount, Disc or VAT here. It holds whatever was last
		/// assigned, which is 0 on a new object.
		/// </summary>
		public decimal Net
		{
			get { return this.net; }
			set { this.net = value; this.FireProperyChanged("Net"); }
		}
		/// <summary>
		/// The instrument, executive and organisational-unit properties from here through
		/// CostCentre are silent string storage.
		/// </summary>
		public string InstrumentType
		{
			get { return this.instrumentType; }
			set { this.instrumentType = value; }
		}
		public string InstrumentNo
		{
			get { return this.instrumentNo; }
			set { this.instrumentNo = value; }
		}
		public string InstrumentDate
		{
			get { return this.instrumentDate; }
			set { this.instrumentDate = value; }
		}
		public string InstrumentDetails
		{
			get { return this.instrumentDetails; }
			set { this.instrumentDetails = value; }
		}
		public string Executive
		{
			get { return this.executive; }
			set { this.executive = value; }
		}
		public string Department
		{
			get { return this.department; }
			set { this.department = value; }
		}
		public string Division
		{
			get { return this.division; }
			set { this.division = value; }
		}
		public string Project
		{
			get { return this.project; }
			set { this.project = value; }
		}
		public string ProfitCentre
		{
			get { return this.profitCentre; }
			set { this.profitCentre = value; }
		}
		public string CostCentre
		{
			get { return this.costCentre; }
			set { this.costCentre = value; }
		}
		public string LineInfo
		{
			get { return this.lineInfo; }
			set { this.lineInfo = value; }
		}
		/// <summary>
		/// Broker, Waybill, Vehicle and Driver change silently, like the other descriptive strings.
		/// </summary>
		public string Broker
		{
			get { return this.broker; }
			set { this.broker = value; }
		}
		public string Waybill
		{
			get { return this.waybill; }
			set { this.waybill = value; }
		}
		public string Vehicle
		{
			get { return this.vehicle; }
			set { this.vehicle = value; }
		}
		public string Driver
		{
			get { return this.driver; }
			set { this.driver = value; }
		}
		/// <summary>
		/// The party properties hold their details as separate strings. Setting Party does not fill
		/// PartyCode or any other party field.
		/// </summary>
		public string Party
		{
			get { return this.party; }
			set { this.party = value; }
		}
		public string PartyCode
		{
			get { return this.partyCode; }
			set { this.partyCode = value; }
		}
		public string PartyDescription
		{
			get { return this.partyDescription; }
			set { this.partyDescription = value; }
		}
		public string PartyGroup
		{
			get { return this.partyGroup; }
			set { this.partyGroup = value; }
		}
		public string PartyAddress1
		{
			get { return this.partyAddress1; }
			set { this.partyAddress1 = value; }
		}
		public string PartyAddress2
		{
			get { return this.partyAddress2; }
			set { this.partyAddress2 = value; }
		}
		public string PartyMobile
		{
			get { return this.partyMobile; }
			set { this.partyMobile = value; }
		}
		public string PartyEmail
		{
			get { return this.partyEmail; }
			set { this.partyEmail = value; }
		}
		public string PartyPAN
		{
			get { return this.partyPAN; }
			set { this.partyPAN = value; }
		}
		public string PartyTIN
		{
			get { return this.partyTIN; }
			set { this.partyTIN = value; }
		}
		public string Currency
		{
			get { return this.currency; }
			set { this.currency = value; }
		}
		public string ExchangeRateType
		{
			get { return this.exchangeRateType; }
			set { this.exchangeRateType = value; }
		}
		/// <summary>
		/// ExchangeRate and the amounts in CC are not linked. For example, on a new object, setting
		/// Amount to 100 and ExchangeRate to 2 leaves AmountInCC at 0 until it is assigned itself.
		/// </summary>
		public decimal ExchangeRate
		{
			get { return this.exchangeRate; }
			set { this.exchangeRate = value; this.FireProperyChanged("ExchangeRate"); }
		}
		public decimal AmountInCC
		{
			get { return this.amountInCC; }
			set { this.amountInCC = value; this.FireProperyChanged("AmountInCC"); }
		}
		public decimal DebitInCC
		{
			get { return this.debitInCC; }
			set { this.debitInCC = value; this.FireProperyChanged("DebitInCC"); }
		}
		public decimal CreditInCC
		{
			get { return this.creditInCC; }
			set { this.creditInCC = value; this.FireProperyChanged("CreditInCC"); }
		}
		/// <summary>
		/// The Formula strings are stored as given. Nothing here evaluates them or relates them to
		/// TFormula1 to TFormula3.
		/// </summary>
		public string Formula1
		{
			get { return this.formula1; }
			set { this.formula1 = value; this.FireProperyChanged("Formula1"); }
		}
		public string Formula2
		{
			get { return this.formula2; }
			set { this.formula2 = value; this.FireProperyChanged("Formula2"); }
		}
		public string Formula3
		{
			get { return this.formula3; }
			set { this.formula3 = value; this.FireProperyChanged("Formula3"); }
		}
		public string Formula4
		{
			get { return this.formula4; }
			set { this.formula4 = value; this.FireProperyChanged("Formula4"); }
		}
		public string Formula5
		{
			get { return this.formula5; }
			set { this.formula5 = value; this.FireProperyChanged("Formula5"); }
		}

		/// <summary>
		/// The two fields read DateTime.Now separately, so a new object's FromDate and ToDate can
		/// differ by a few ticks, and both carry the current time of day.
		/// </summary>
		DateTime fromDate = DateTime.Now;
		DateTime toDate = DateTime.Now;
		/// <summary>
		/// String fields start as empty strings, so a fresh object returns "" rather than null. The
		/// setters still accept null and store it.
		/// </summary>
		string asAtDate = string.Empty;
		string date = string.Empty;
		string vs = string.Empty;
		string vn = string.Empty;
		string voucherNo = string.Empty;
		string branch = string.Empty;
		string account = string.Empty;
		string pdcaccount = string.Empty;
		string bodyAccount = string.Empty;
		string voucherType = string.Empty;
		string refBillNo = string.Empty;
		string refBillDate = string.Empty;
		string remarks = string.Empty;
		string towardsVNo = string.Empty;
		string towardsVNoDate = string.Empty;
		string contraAccount = string.Empty;
		/// <summary>
		/// Numeric fields start at 0, which is the same as the default for their types.
		/// </summary>
		decimal debit = 0;
		decimal credit = 0;
		decimal amount = 0;
		decimal discRtae = 0;
		decimal disc = 0;
		decimal vatRate = 0;
		decimal vat = 0;
		decimal net = 0;
		decimal tvnoAmount = 0;
		string executive = string.Empty;
		string department = string.Empty;
		string division = string.Empty;
		string project = string.Empty;
		string profitCentre = string.Empty;
		string costCentre = string.Empty;
		string lineInfo = string.Empty;
		string broker = string.Empty;
		string waybill = string.Empty;
		string vehicle = string.Empty;
		string driver = string.Empty;
		string currency = string.Empty;
		string exchangeRateType = string.Empty;
		decimal exchangeRate = 0;
		decimal amountInCC = 0;
		decimal debitInCC = 0;
		decimal creditInCC = 0;
		string formula1 = string.Empty;
		string formula2 = string.Empty;
		string formula3 = string.Empty;
		string formula4 = string.Empty;
		string formula5 = string.Empty;
		string instrumentDetails = string.Empty;
		string instrumentType = string.Empty;
		string instrumentNo = string.Empty;
		string instrumentDate = string.Empty;
		string party = string.Empty;
		string partyCode = string.Empty;
		string partyDescription = string.Empty;
		string partyGroup = string.Empty;
		string partyAddress1 = string.Empty;
		string partyAddress2 = string.Empty;
		string partyMobile = string.Empty;
		string partyEmail = string.Empty;
		string partyPAN = string.Empty;
		string partyTIN = string.Empty;
		string branchZone = string.Empty;
		string branchZoneForOpeningBalance = string.Empty;
		string billNo = string.Empty;
		decimal billAmount = 0;
		string billDate = string.Empty;
		decimal receivableAmount = 0;
		decimal payableAmount = 0;
		int pendingTypeId = 0;
        /// <summary>
        /// These fields belong to the branch-transfer, narration and charges properties declared
        /// earlier, and they follow the same defaults of an empty string or 0.
        /// </summary>
        int financeTypeId = 0;
        string branchRequested = string.Empty;
        string toBranchZone = string.Empty;
        string branchTransfered = string.Empty;
        string fromBranchZone = string.Empty;
        string narration1 = string.Empty;
        string preExecutive = string.Empty;
        string chargesAccount = string.Empty;
        decimal charges = 0;
        string transactionStatus = string.Empty;
		/// <summary>
		/// Backing fields for TFormula1 to TFormula3, MenuItemId, Time, BRSId and the gift-voucher
		/// properties. None starts with a value other than 0 or an empty string.
		/// </summary>
		decimal tFormula1 = 0;
		decimal tFormula2 = 0;
		decimal tFormula3 = 0;
		int menuItemId = 0;
		string time = string.Empty;
		long brsId = 0;
		string incomeAccount = string.Empty;
		string giftVoucher = string.Empty;
		int validity = 0;
		decimal voucherValue = 0;
		decimal qty = 0;
		string expiryDate = string.Empty;
		string agent = string.Empty;
		string transporter = string.Empty;
		string lRNo = string.Empty;
		string lRDate = string.Empty;
		string giftVoucherNo = string.Empty;
		string taxClass = string.Empty;
		/// <summary>
		/// Each tax amount field sits next to its rate field. Setting a rate never recomputes the
		/// amount.
		/// </summary>
		decimal assVal = 0;
		decimal sTRate = 0;
		decimal sT = 0;
		decimal cSTRate = 0;
		decimal cST = 0;
		decimal edCessRate = 0;
		decimal edCess = 0;
		string email = string.Empty;
		string mobileNo = string.Empty;
		string customer = string.Empty;
		string cardNo = string.Empty;
		string address1 = string.Empty;
		string address2 = string.Empty;
		string address3 = string.Empty;
		int mecc = 0;
		string userName = string.Empty;
		/// <summary>
		/// obAmountInCC backs OBAmountInCC, which notifies on set, unlike the plain
		/// AmountInCC-style fields that are silent.
		/// </summary>
		decimal obAmountInCC = 0;


		/// <summary>
		/// Raised only from FireProperyChanged. Properties whose setters do not call it never raise
		/// this event.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Invoked by the notifying setters after they store the new value, with the property's
		/// name as a literal.
		/// </summary>
		private void FireProperyChanged(string propertyName)
		{
			// With no subscribers the event is null and the call does nothing, so an object with
			// no listeners pays only this check.
			if (this.PropertyChanged != null)
			{
				// A null or empty name is dropped without raising anything. Every caller in this
				// class passes a non-empty literal.
				if (!string.IsNullOrEmpty(propertyName))
				{
					// Handlers run synchronously on the setter's thread with this object as the
					// sender. If a handler throws, the exception leaves the setter after the field
					// has already changed.
					this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}
	}
}
