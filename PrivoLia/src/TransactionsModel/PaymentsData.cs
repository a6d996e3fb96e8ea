/*
 * Holds one payment or receipt line as a bindable object. Each setter stores its value and calls
 * FirePropertyChanged, which raises PropertyChanged and then applies a follow-up rule chosen by
 * the property name. When a master-data reference such as Party or Agent is set to null, it is
 * swapped for a new empty instance. Account changes refresh the group name and, if allowed, the
 * balance. Amount and Charges changes recompute their converted amounts from the stored exchange
 * rate, and then ask any attached view model to refresh its totals. Date properties have read-only
 * string forms in fixed day, month and year orders.
 */
namespace PrivoLia.TransactionsModel
{
	public class PaymentsData : System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Multiplier that turns Amount and Charges into AmountInCC and ChargesInCC. It stays 0
		/// unless a constructor or ExchangeRate sets it, and at 0 both converted amounts come out
		/// as 0.
		/// </summary>
		private decimal exchangeRate = 0;
		/// <summary>
		/// Reference fields start as new empty instances, so their getters return non-null objects
		/// before anything is assigned.
		/// </summary>
		private PrivoLia.CommonMstData account = new PrivoLia.CommonMstData();
		private decimal amount = 0;
		private string instrumentType = string.Empty;
		private string instrumentNo = string.Empty;
		/// <summary>
		/// Date fields start at the local time when the object is created, not at an empty date.
		/// </summary>
		private System.DateTime instrumentDate = System.DateTime.Now;
		private string instrumentDetails = string.Empty;
		private PrivoLia.CommonMstData executive = new PrivoLia.CommonMstData();
		private string lineInfo = string.Empty;
		private System.DateTime date = System.DateTime.Now;
		private System.DateTime refBillDate = System.DateTime.Now;
		private PrivoLia.CommonMstData voucherType = new PrivoLia.CommonMstData();
		private string lrNo = string.Empty;
		private System.DateTime lrDate = System.DateTime.Now;
		private string broker = string.Empty;
		private string waybill = string.Empty;
		private string vehicle = string.Empty;
		private string driver = string.Empty;
		private string remarks = string.Empty;
		private PrivoLia.PartyMstData party = new PrivoLia.PartyMstData();
		private PrivoLia.CommonMstData agent = new PrivoLia.CommonMstData();
		private PrivoLia.CommonMstData transporter = new PrivoLia.CommonMstData();
		private string refBillNo = string.Empty;
		private System.DateTime dueDate = System.DateTime.Now;
		private string narration1 = string.Empty;
		private PrivoLia.CommonMstData chargesAccount = new PrivoLia.CommonMstData();
		private decimal charges = 0;
		private PrivoLia.PartyMstData branch = new PrivoLia.PartyMstData();
		private PrivoLia.PartyMstData iBAccount = new PrivoLia.PartyMstData();
		private PrivoLia.CommonMstData division = new PrivoLia.CommonMstData();
		private PrivoLia.CommonMstData costCentre = new PrivoLia.CommonMstData();
		private string accountGroup = string.Empty;
		/// <summary>
		/// Filled from the balance lookup when Account is set with a positive Id and the login
		/// option allows it. It is reset to 0 when the account's Id is not positive.
		/// </summary>
		private decimal accountBalance = 0;
		/// <summary>
		/// Written by FirePropertyChanged as amount and charges times exchangeRate, although their
		/// setters are public too.
		/// </summary>
		private decimal amountInCC = 0;
		private decimal chargesInCC = 0;
		/// <summary>
		/// Starting the event with an empty handler keeps it non-null, so raising it works with no
		/// subscribers.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = (c, g) => { };
		public string AccountGroup
		{
			get
			{
				return accountGroup;
			}
			set
			{
				accountGroup = value;
				FirePropertyChanged("AccountGroup");
			}
		}
		public decimal AccountBalance
		{
			get
			{
				return accountBalance;
			}
			set
			{
				accountBalance = value;
				FirePropertyChanged("AccountBalance");
			}
		}
		public PrivoLia.CommonMstData CostCentre
		{
			get
			{
				return costCentre;
			}
			set
			{
				costCentre = value;
				FirePropertyChanged("CostCentre");
			}
		}
		public PrivoLia.CommonMstData Division
		{
			get
			{
				return division;
			}
			set
			{
				division = value;
				FirePropertyChanged("Division");
			}
		}
		public PrivoLia.PartyMstData IBAccount
		{
			get
			{
				return iBAccount;
			}
			set
			{
				iBAccount = value;
				FirePropertyChanged("IBAccount");
			}
		}
		public PrivoLia.PartyMstData Branch
		{
			get
			{
				return branch;
			}
			set
			{
				branch = value;
				FirePropertyChanged("Branch");
			}
		}
		public PrivoLia.CommonMstData ChargesAccount
		{
			get
			{
				return chargesAccount;
			}
			set
			{
				chargesAccount = value;
				FirePropertyChanged("ChargesAccount");
			}
		}
		public decimal Charges
		{
			get
			{
				return charges;
			}
			set
			{
				charges = value;
				FirePropertyChanged("Charges");
			}
		}
		public string Narration1
		{
			get
			{
				return narration1;
			}
			set
			{
				narration1 = value;
				FirePropertyChanged("Narration1");
			}
		}
		public System.DateTime DueDate
		{
			get
			{
				return dueDate;
			}
			set
			{
				dueDate = value;
				FirePropertyChanged("DueDate");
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
				FirePropertyChanged("Remarks");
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
				FirePropertyChanged("Driver");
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
				FirePropertyChanged("Vehicle");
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
				FirePropertyChanged("Waybill");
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
				FirePropertyChanged("Broker");
			}
		}
		public System.DateTime LRDate
		{
			get
			{
				return lrDate;
			}
			set
			{
				lrDate = value;
				FirePropertyChanged("LRDate");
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
				FirePropertyChanged("LRNo");
			}
		}
		public PrivoLia.CommonMstData VoucherType
		{
			get
			{
				return voucherType;
			}
			set
			{
				voucherType = value;
				FirePropertyChanged("VoucherType");
			}
		}
		public System.DateTime Date
		{
			get
			{
				return date;
			}
			set
			{
				date = value;
				FirePropertyChanged("Date");
			}
		}
		/// <summary>
		/// Custom pattern with literal hyphens: four-digit year, two-digit month and two-digit day.
		/// It raises no notification of its own, so a binding sees only what it reads after a Date
		/// notification.
		/// </summary>
		public string DateAsString
		{
			get
			{
				return date.ToString("yyyy-MM-dd");
			}
		}
		public System.DateTime RefBillDate
		{
			get
			{
				return refBillDate;
			}
			set
			{
				refBillDate = value;
				FirePropertyChanged("RefBillDate");
			}
		}
		public string RefBillDateAsString
		{
			get
			{
				return refBillDate.ToString("yyyy-MM-dd");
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
				FirePropertyChanged("RefBillNo");
			}
		}
		public PrivoLia.PartyMstData Party
		{
			get
			{
				return party;
			}
			set
			{
				party = value;
				FirePropertyChanged("Party");
			}
		}
		public PrivoLia.CommonMstData Agent
		{
			get
			{
				return agent;
			}
			set
			{
				agent = value;
				FirePropertyChanged("Agent");
			}
		}
		public PrivoLia.CommonMstData Transporter
		{
			get
			{
				return transporter;
			}
			set
			{
				transporter = value;
				FirePropertyChanged("Transporter");
			}
		}
		/// <summary>
		/// Setting ExchangeRate does not recompute AmountInCC or ChargesInCC. They change only when
		/// Amount or Charges is next set.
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
				FirePropertyChanged("ExchangeRate");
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
				FirePropertyChanged("AmountInCC");
			}
		}
		public decimal ChargesInCC
		{
			get
			{
				return chargesInCC;
			}
			set
			{
				chargesInCC = value;
				FirePropertyChanged("ChargesInCC");
			}
		}
		/// <summary>
		/// Plain auto-property, so assigning RNo raises no PropertyChanged, unlike the other
		/// properties.
		/// </summary>
		public int RNo { get; set; }
		/// <summary>
		/// Setting this runs the Account rules in FirePropertyChanged, which may in turn set
		/// AccountGroup and AccountBalance.
		/// </summary>
		public PrivoLia.CommonMstData Account
		{
			get
			{
				return account;
			}
			set
			{
				account = value;
				FirePropertyChanged("Account");
			}
		}
		public decimal Amount
		{
			get
			{
				return amount;
			}
			set
			{
				amount = value;
				FirePropertyChanged("Amount");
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
				FirePropertyChanged("InstrumentType");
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
				FirePropertyChanged("InstrumentNo");
			}
		}
		public System.DateTime InstrumentDate
		{
			get
			{
				return instrumentDate;
			}
			set
			{
				instrumentDate = value;
				FirePropertyChanged("InstrumentDate");
			}
		}
		public string InstrumentDateAsString
		{
			get
			{
				return instrumentDate.ToString("yyyy-MM-dd");
			}
		}
		public string InstrumentDateAsddMMyyyy
		{
			get
			{
				return instrumentDate.ToString("dd-MM-yyyy");
			}
		}
		public string InstrumentDateAsMMddyyyy
		{
			get
			{
				return instrumentDate.ToString("MM-dd-yyyy");
			}
		}
		/// <summary>
		/// Gives the same text as InstrumentDateAsString.
		/// </summary>
		public string InstrumentDateAsyyyyMMdd
		{
			get
			{
				return instrumentDate.ToString("yyyy-MM-dd");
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
				FirePropertyChanged("InstrumentDetails");
			}
		}
		public PrivoLia.CommonMstData Executive
		{
			get
			{
				return executive;
			}
			set
			{
				executive = value;
				FirePropertyChanged("Executive");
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
				FirePropertyChanged("LineInfo");
			}
		}
		/// <summary>
		/// Leaves exchangeRate at 0 and attaches no view model, so amount changes refresh no
		/// totals.
		/// </summary>
		public PaymentsData()
		{
		}
		public PaymentsData(decimal exchangeRate)
		{
			this.exchangeRate = exchangeRate;
		}
		private PartyReceiptsViewModel _viewModel;
		/// <summary>
		/// Amount and Charges changes call UpdateFooterData on this view model.
		/// </summary>
		public PaymentsData(PartyReceiptsViewModel viewModel, decimal exchangeRate)
		{
			this.exchangeRate = exchangeRate;
			this._viewModel = viewModel;
		}
		private AutoServiceReceiptsViewModel _autoViewModel;
		/// <summary>
		/// Leaves exchangeRate at 0. Amount changes call UpdateReceiptsSummaryData on this view
		/// model, but Charges changes do not.
		/// </summary>
		public PaymentsData(AutoServiceReceiptsViewModel viewModel)
		{
			this._autoViewModel = viewModel;
		}
		/// <summary>
		/// Raises the event first, then lets the name select at most one follow-up rule. A null or
		/// empty name does nothing. Setters call this without comparing old and new values, so
		/// assigning the same value still notifies and runs the rule.
		/// </summary>
		public void FirePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				if (!string.IsNullOrEmpty(propertyName))
				{
					PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
					if (propertyName == "Account")
					{
						// Reassigning through the setter re-enters this method for Account. The
						// rules below then run for the new instance in that nested call, and run
						// again here.
						if (Account == null)
							Account = new PrivoLia.CommonMstData();
						// A positive Id marks a selected account, and its group name is copied.
						// The balance is fetched only when the login option is on; otherwise the
						// previous AccountBalance stays.
						if (Account.Id > 0)
						{
							AccountGroup = Account.Group.Name;
							if (TalleTor.Constants.LoginUserOptions.ShowAccountBalancesInFinanceModule)
							{
								AccountBalance = new PrivoLia.MasterPropertiesHelper().GetAccountBalanceData(Account.Id);
							}
						}
						else
						{
							// With no selected account, the group is cleared and the balance
							// zeroed, so values from an earlier account do not linger.
							AccountGroup = string.Empty;
							AccountBalance = 0;
						}
					}
					else if (propertyName == "Executive")
					{
						// Each null check from here on replaces null with a new empty instance
						// through the setter. The setter fires once more for the same name and
						// then finds the value non-null, so callers can dereference the property
						// after a null assignment.
						if (Executive == null)
							Executive = new PrivoLia.CommonMstData();
					}
					else if (propertyName == "Amount")
					{
						// Runs on every Amount set. With amount 100 and exchangeRate 1.5,
						// AmountInCC becomes 150 and raises its own notification before the view
						// models refresh totals.
						this.AmountInCC = this.amount * this.exchangeRate;
						// Which view model is present depends on the constructor used, and the two
						// checks are independent.
						if (this._viewModel != null)
							this._viewModel.UpdateFooterData();
						if (this._autoViewModel != null)
							this._autoViewModel.UpdateReceiptsSummaryData();
					}
					else if (propertyName == "VoucherType")
					{
						if (VoucherType == null)
							VoucherType = new PrivoLia.CommonMstData();
					}
					else if (propertyName.Equals("Party"))
					{
						if (Party == null)
							Party = new PrivoLia.PartyMstData();
					}
					else if (propertyName == "Agent")
					{
						if (Agent == null)
							Agent = new PrivoLia.CommonMstData();
					}
					else if (propertyName == "Transporter")
					{
						if (Transporter == null)
							Transporter = new PrivoLia.CommonMstData();
					}
					else if (propertyName == "Branch")
					{
						if (Branch == null)
							Branch = new PrivoLia.PartyMstData();
					}
					else if (propertyName == "ChargesAccount")
					{
						if (ChargesAccount == null)
							ChargesAccount = new PrivoLia.CommonMstData();
					}
					else if (propertyName == "Charges")
					{
						// Same conversion as Amount: charges 20 at rate 1.5 gives 30. Only the
						// party receipts view model is asked to refresh.
						this.ChargesInCC = charges * exchangeRate;
						if (this._viewModel != null)
							this._viewModel.UpdateFooterData();
					}
					else if (propertyName == "IBAccount")
					{
						if (IBAccount == null)
							IBAccount = new PrivoLia.PartyMstData();
					}
					else if (propertyName == "Division")
					{
						if (Division == null)
							Division = new PrivoLia.CommonMstData();
					}
					else if (propertyName == "CostCentre")
					{
						if (CostCentre == null)
							CostCentre = new PrivoLia.CommonMstData();
					}
				}
		}
	}
}
