/*
 * Holds the header of a retail sales invoice and keeps dependent values in step as header fields
 * change. Every notifying setter ends in FirePropertyChanged, which raises PropertyChanged and
 * then, by property name, updates other state: Party copies the customer's contact, address,
 * registration and CRM data and may pick a discount structure; Branch copies branch details and
 * refreshes stock balances; Location and StorageBin refresh balances; Date, PriceList and TaxClass
 * recompute line rates and taxes on the view model; RedimPoints and AmountValue carry loyalty
 * redemption into the summary. Discount lookup walks each line's product, its parent chain, brand
 * and category. Lines, summary and article editor are all reached through the shared view model.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace PrivoLia
{
	public class RetailSalesInvoicesHeaderData : INotifyPropertyChanged
	{
		#region Fields

		/// <summary>
		/// Shared with the view model that owns this header. Most change handlers reach its lines,
		/// summary and article editor through this field.
		/// </summary>
		private RetailSalesInvoicesViewModel _viewModel;
		/// <summary>
		/// Used only by the Party handler to load account preferences for the chosen party.
		/// </summary>
		private MasterPropertiesHelper _mph;
		/// <summary>
		/// Used by the discount lookup to load a master record by id and climb its ParentId chain.
		/// </summary>
		private ListHelper lh;

		/// <summary>
		/// Invoice date. The Date getter substitutes the current time when this falls on today, but
		/// the formatted string properties read this field directly.
		/// </summary>
		private DateTime date = DateTime.Now;

		private PartyMstData branch = new PartyMstData();
		private string branchAddress1 = string.Empty;
		private string branchAddress2 = string.Empty;
		private string branchCity = string.Empty;
		private string branchPIN = string.Empty;
		private string branchMobileNo = string.Empty;
		private string branchOfficeNo = string.Empty;
		private string branchResidenceNo = string.Empty;
		private string branchContactPerson = string.Empty;
		private string branchEmail = string.Empty;
		private string branchPAN = string.Empty;
		private string branchTIN = string.Empty;
		private string branchGST = string.Empty;
		private string branchCST = string.Empty;
		private string branchLicenceNo = string.Empty;
		private string branchCENo = string.Empty;
		private string branchCEDivision = string.Empty;

		/// <summary>
		/// Stock location. With Branch and StorageBin it decides which balances the lines show.
		/// </summary>
		private CommonMstData location = new CommonMstData();
		private PartyMstData party = new PartyMstData();
		private string partyName = string.Empty;
		private string partyAddress1 = string.Empty;
		private string partyAddress2 = string.Empty;
		private string partyCity = string.Empty;
		private string partyPIN = string.Empty;
		private string partyMobileNo = string.Empty;
		private string partyOfficeNo = string.Empty;
		private string partyResidenceNo = string.Empty;
		private string partyContactPerson = string.Empty;
		private string partyEmail = string.Empty;
		private string partyPAN = string.Empty;
		private string partyTIN = string.Empty;
		private string partyGST = string.Empty;
		private string partyCST = string.Empty;
		private string partyLicenceNo = string.Empty;
		private string partyCENo = string.Empty;
		private string partyCEDivision = string.Empty;

		/// <summary>
		/// Posting accounts and master selections. Setting any of these to null through its
		/// property puts an empty instance back, so readers never get null from them.
		/// </summary>
		private PartyMstData salesAccount = new PartyMstData();
		private PartyMstData vatAccount = new PartyMstData();
		private PartyMstData cstAccount = new PartyMstData();
		private PartyMstData roundoffAccount = new PartyMstData();
		private CommonMstData cashAccount = new CommonMstData();
		private CommonMstData cardAccount = new CommonMstData();
		private CommonMstData loyalityAccount = new CommonMstData();
		private CommonMstData taxClass = new CommonMstData();
		private CommonMstData priceList = new CommonMstData();
		private CommonMstData scheme = new CommonMstData();

		private string customer = string.Empty;
		private string mobileNo = string.Empty;
		private string email = string.Empty;
		private DateTime doB = DateTime.Now;
		private DateTime marriageAnniversary = DateTime.Now;
		private string copyVNo = string.Empty;
		private string remarks = string.Empty;

		private string instNo = string.Empty;
		private string instDetails = string.Empty;
		private string refBillNo = string.Empty;
		private DateTime refBillDate = DateTime.Now;
		private string code = string.Empty;
		private string description = string.Empty;
		private string address1 = string.Empty;
		private string address2 = string.Empty;
		private bool inclusive = false;
		private string lastVno = string.Empty;
		/// <summary>
		/// Loyalty values. Only RedimPoints and AmountValue trigger further work. The others are
		/// stored and announced to listeners only.
		/// </summary>
		private decimal points = 0;
		private decimal redimPoints = 0;
		private decimal gainPoints = 0;
		private decimal gainValue = 0;
		private decimal amountvalue = 0;
		private decimal pointsValue = 0;
		private string cardNo = string.Empty;
		private decimal minimumPoints = 0;
		/// <summary>
		/// These three voucher values are stored without change notification, so bound views do not
		/// refresh when they are set.
		/// </summary>
		private string voucherSeriesNo = string.Empty;
		private int voucherNo = 0;
		private string voucherSeries = string.Empty;
		private CommonMstData currency = new CommonMstData();

		private decimal discPercentage = 0;
		private CommonMstData storageBin = new CommonMstData();
		private CommonMstData discStructure = new CommonMstData();
		private decimal marginPercentage = 0;
		/// <summary>
		/// Bin id compared with StorageBin.Id when balances are refreshed. Setting it raises no
		/// refresh by itself.
		/// </summary>
		private long editBinId = 0;
		private string mrVNo = string.Empty;
		#endregion Fields

		#region Constructor

		/// <summary>
		/// viewModel must be set before any handled property changes, because the Date, PriceList,
		/// TaxClass, DiscStructure, Party and AmountValue handlers use it without a null check.
		/// </summary>
		public RetailSalesInvoicesHeaderData(RetailSalesInvoicesViewModel viewModel)
		{
			_viewModel = viewModel;
			_mph = new MasterPropertiesHelper();
			lh = new ListHelper();
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Setting this reruns the discount lookup over all lines. Setting null stores an empty
		/// structure instead.
		/// </summary>
		public CommonMstData DiscStructure
		{
			get
			{
				return discStructure;
			}

			set
			{
				discStructure = value;
				FirePropertyChanged("DiscStructure");
			}
		}

		public decimal MarginPercentage
		{
			get
			{
				return marginPercentage;
			}

			set
			{
				marginPercentage = value;
				FirePropertyChanged("MarginPercentage");
			}
		}

		/// <summary>
		/// Only read when balances are refreshed. A change here takes effect at the next Branch,
		/// Location or StorageBin change.
		/// </summary>
		public long EditBinId
		{
			get
			{
				return editBinId;
			}

			set
			{
				editBinId = value;
				FirePropertyChanged("EditBinId");
			}
		}

		/// <summary>
		/// Setting this refreshes stock or return balances for all lines. Setting null stores an
		/// empty bin first.
		/// </summary>
		public CommonMstData StorageBin
		{
			get
			{
				return storageBin;
			}

			set
			{
				storageBin = value;
				FirePropertyChanged("StorageBin");
			}
		}		

		public decimal DiscPercentage
		{
			get
			{
				return discPercentage;
			}

			set
			{
				discPercentage = value;
				FirePropertyChanged("DiscPercentage");
			}
		}

		public CommonMstData Currency
		{
			get
			{
				return currency;
			}

			set
			{
				currency = value;
				FirePropertyChanged("Currency");
			}
		}

		public decimal MinimumPoints
		{
			get
			{
				return minimumPoints;
			}

			set
			{
				minimumPoints = value;
				FirePropertyChanged("MinimumPoints");
			}
		}

		public string CardNo
		{
			get
			{
				return cardNo;
			}

			set
			{
				cardNo = value;
				FirePropertyChanged("CardNo");
			}
		}

		/// <summary>
		/// Used as the per-point multiplier when RedimPoints changes. Changing it alone does not
		/// recompute AmountValue.
		/// </summary>
		public decimal PointsValue
		{
			get
			{
				return pointsValue;
			}

			set
			{
				pointsValue = value;
				FirePropertyChanged("PointsValue");
			}
		}

		public decimal Points
		{
			get
			{
				return points;
			}

			set
			{
				points = value;
				FirePropertyChanged("Points");
			}
		}

		/// <summary>
		/// Setting this recomputes AmountValue as PointsValue times these points, or 0 when not
		/// positive.
		/// </summary>
		public decimal RedimPoints
		{
			get
			{
				return redimPoints;
			}

			set
			{
				redimPoints = value;
				FirePropertyChanged("RedimPoints");
			}
		}

		public decimal GainPoints
		{
			get
			{
				return gainPoints;
			}

			set
			{
				gainPoints = value;
				FirePropertyChanged("GainPoints");
			}
		}

		public decimal GainValue
		{
			get
			{
				return gainValue;
			}

			set
			{
				gainValue = value;
				FirePropertyChanged("GainValue");
			}
		}

		/// <summary>
		/// Setting this copies the value into the summary's RedimValue. Values of zero or below are
		/// sent as 0.
		/// </summary>
		public decimal AmountValue
		{
			get
			{
				return amountvalue;
			}

			set
			{
				amountvalue = value;
				FirePropertyChanged("AmountValue");
			}
		}

		public string LastVNo
		{
			get
			{
				return lastVno;
			}

			set
			{
				lastVno = value;
				FirePropertyChanged("LastVNo");
			}
		}
		public bool Inclusive
		{
			get
			{
				return inclusive;
			}

			set
			{
				inclusive = value;
				FirePropertyChanged("Inclusive");
			}
		}
		/// <summary>
		/// Plain storage with no notification, unlike most properties here.
		/// </summary>
		public string VoucherSeries
		{
			get
			{
				return voucherSeries;
			}

			set
			{
				voucherSeries = value;
			}
		}

		public int VoucherNo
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

		public string VoucherSeriesNo
		{
			get
			{
				return voucherSeriesNo;
			}

			set
			{
				voucherSeriesNo = value;
			}
		}

		public string InstNo
		{
			get
			{
				return instNo;
			}

			set
			{
				instNo = value;
				FirePropertyChanged("InstNo");
			}
		}

		public string Code
		{
			get
			{
				return code;
			}

			set
			{
				code = value;
				FirePropertyChanged("Code");
			}
		}

		public string Description
		{
			get
			{
				return description;
			}

			set
			{
				description = value;
				FirePropertyChanged("Description");
			}
		}

		public string Address1
		{
			get
			{
				return address1;
			}

			set
			{
				address1 = value;
				FirePropertyChanged("Address1");
			}
		}

		public string Address2
		{
			get
			{
				return address2;
			}

			set
			{
				address2 = value;
				FirePropertyChanged("Address2");
			}
		}

		public string InstDetails
		{
			get
			{
				return instDetails;
			}

			set
			{
				instDetails = value;
				FirePropertyChanged("InstDetails");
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

		/// <summary>
		/// Like Date, returns the current time instead of the stored value when the stored date is
		/// today. The string forms below always use the stored value, so their times can differ.
		/// </summary>
		public DateTime RefBillDate
		{
			get
			{
				if(refBillDate.Date == DateTime.Now.Date)
				{
					return DateTime.Now;
				}
				return refBillDate;
			}

			set
			{
				refBillDate = value;
				FirePropertyChanged("RefBillDate");
			}
		}

		/// <summary>
		/// Same output as RefBillDateAsyyyyMMdd. Both use the stored date.
		/// </summary>
		public string RefBillDateAsString
		{
			get
			{
				return refBillDate.ToString("yyyy-MM-dd");
			}
		}
		public string RefBillDateAsyyyyMMdd
		{
			get
			{
				return refBillDate.ToString("yyyy-MM-dd");
			}
		}

		public string RefBillDateAsddMMyyyy
		{
			get
			{
				return refBillDate.ToString("dd-MM-yyyy");
			}
		}

		public string RefBillDateAsMMddyyyy
		{
			get
			{
				return refBillDate.ToString("MM-dd-yyyy");
			}
		}

		/// <summary>
		/// Returns DateTime.Now when the stored date is today, so repeated reads differ in time of
		/// day. A past or future date comes back unchanged. Setting it recomputes product rates,
		/// price list rates, taxes and summary totals, and changes which discount rows are in
		/// effect.
		/// </summary>
		public DateTime Date
		{
			get
			{
				if (date.Date == DateTime.Now.Date)
				{
					return DateTime.Now;
				}
				return date;
			}

			set
			{
				date = value;
				FirePropertyChanged("Date");
			}
		}

		/// <summary>
		/// Formats the stored field, so today's date shows as the stored day and not the live time
		/// the getter returns.
		/// </summary>
		public string DateAsString
		{
			get
			{
				return date.ToString("yyyy-MM-dd");
			}
		}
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

		/// <summary>
		/// Setting this copies branch address and registration fields, then refreshes stock or
		/// return balances. Setting null stores an empty record first.
		/// </summary>
		public PartyMstData Branch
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

		public string BranchAddress1
		{
			get
			{
				return branchAddress1;
			}
			set
			{
				branchAddress1 = value;
				FirePropertyChanged("BranchAddress1");
			}
		}
		public string BranchAddress2
		{
			get
			{
				return branchAddress2;
			}
			set
			{
				branchAddress2 = value;
				FirePropertyChanged("BranchAddress2");
			}
		}
		public string BranchCity
		{
			get
			{
				return branchCity;
			}
			set
			{
				branchCity = value;
				FirePropertyChanged("BranchCity");
			}
		}
		public string BranchMobileNo
		{
			get
			{
				return branchMobileNo;
			}
			set
			{
				branchMobileNo = value;
				FirePropertyChanged("BranchMobileNo");
			}
		}
		public string BranchPIN
		{
			get
			{
				return branchPIN;
			}
			set
			{
				branchPIN = value;
				FirePropertyChanged("BranchPIN");
			}
		}
		public string BranchOfficeNo
		{
			get
			{
				return branchOfficeNo;
			}
			set
			{
				branchOfficeNo = value;
				FirePropertyChanged("BranchOfficeNo");
			}
		}
		public string BranchResidenceNo
		{
			get
			{
				return branchResidenceNo;
			}
			set
			{
				branchResidenceNo = value;
				FirePropertyChanged("BranchResidenceNo");
			}
		}
		public string BranchContactPerson
		{
			get
			{
				return branchContactPerson;
			}
			set
			{
				branchContactPerson = value;
				FirePropertyChanged("BranchContactPerson");
			}
		}
		public string BranchEmail
		{
			get
			{
				return branchEmail;
			}
			set
			{
				branchEmail = value;
				FirePropertyChanged("BranchEmail");
			}
		}
		public string BranchPAN
		{
			get
			{
				return branchPAN;
			}
			set
			{
				branchPAN = value;
				FirePropertyChanged("BranchPAN");
			}
		}
		public string BranchTIN
		{
			get
			{
				return branchTIN;
			}
			set
			{
				branchTIN = value;
				FirePropertyChanged("BranchTIN");
			}
		}
		public string BranchGST
		{
			get
			{
				return branchGST;
			}
			set
			{
				branchGST = value;
				FirePropertyChanged("BranchGST");
			}
		}
		public string BranchCST
		{
			get
			{
				return branchCST;
			}
			set
			{
				branchCST = value;
				FirePropertyChanged("BranchCST");
			}
		}
		public string BranchLicenceNo
		{
			get
			{
				return branchLicenceNo;
			}
			set
			{
				branchLicenceNo = value;
				FirePropertyChanged("BranchLicenceNo");
			}
		}
		public string BranchCENo
		{
			get
			{
				return branchCENo;
			}
			set
			{
				branchCENo = value;
				FirePropertyChanged("BranchCENo");
			}
		}
		public string BranchCEDivision
		{
			get
			{
				return branchCEDivision;
			}
			set
			{
				branchCEDivision = value;
				FirePropertyChanged("BranchCEDivision");
			}
		}

		/// <summary>
		/// Setting this refreshes line balances the same way Branch does, including a null
		/// fallback.
		/// </summary>
		public CommonMstData Location
		{
			get
			{
				return location;
			}
			set
			{
				location = value;
				FirePropertyChanged("Location");
			}
		}

		public CommonMstData Scheme
		{
			get
			{
				return scheme;
			}
			set
			{
				scheme = value;
				FirePropertyChanged("Scheme");
			}
		}

		/// <summary>
		/// Setting this loads the party's account preferences, may replace DiscStructure, and
		/// copies contact, address, registration and CRM fields into the header. These copies only
		/// happen while a PropertyChanged handler is attached.
		/// </summary>
		public PartyMstData Party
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

		public string PartyName
		{
			get
			{
				return partyName;
			}
			set
			{
				partyName = value;
				FirePropertyChanged("PartyName");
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
				FirePropertyChanged("PartyAddress1");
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
				FirePropertyChanged("PartyAddress2");
			}
		}
		public string PartyCity
		{
			get
			{
				return partyCity;
			}
			set
			{
				partyCity = value;
				FirePropertyChanged("PartyCity");
			}
		}
		public string PartyMobileNo
		{
			get
			{
				return partyMobileNo;
			}
			set
			{
				partyMobileNo = value;
				FirePropertyChanged("PartyMobileNo");
			}
		}
		public string PartyPIN
		{
			get
			{
				return partyPIN;
			}
			set
			{
				partyPIN = value;
				FirePropertyChanged("PartyPIN");
			}
		}
		public string PartyOfficeNo
		{
			get
			{
				return partyOfficeNo;
			}
			set
			{
				partyOfficeNo = value;
				FirePropertyChanged("PartyOfficeNo");
			}
		}
		public string PartyResidenceNo
		{
			get
			{
				return partyResidenceNo;
			}
			set
			{
				partyResidenceNo = value;
				FirePropertyChanged("PartyResidenceNo");
			}
		}
		public string PartyContactPerson
		{
			get
			{
				return partyContactPerson;
			}
			set
			{
				partyContactPerson = value;
				FirePropertyChanged("PartyContactPerson");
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
				FirePropertyChanged("PartyEmail");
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
				FirePropertyChanged("PartyPAN");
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
				FirePropertyChanged("PartyTIN");
			}
		}
		public string PartyGST
		{
			get
			{
				return partyGST;
			}
			set
			{
				partyGST = value;
				FirePropertyChanged("PartyGST");
			}
		}
		public string PartyCST
		{
			get
			{
				return partyCST;
			}
			set
			{
				partyCST = value;
				FirePropertyChanged("PartyCST");
			}
		}
		public string PartyLicenceNo
		{
			get
			{
				return partyLicenceNo;
			}
			set
			{
				partyLicenceNo = value;
				FirePropertyChanged("PartyLicenceNo");
			}
		}
		public string PartyCENo
		{
			get
			{
				return partyCENo;
			}
			set
			{
				partyCENo = value;
				FirePropertyChanged("PartyCENo");
			}
		}
		public string PartyCEDivision
		{
			get
			{
				return partyCEDivision;
			}
			set
			{
				partyCEDivision = value;
				FirePropertyChanged("PartyCEDivision");
			}
		}

		public PartyMstData SalesAccount
		{
			get
			{
				return salesAccount;
			}
			set
			{
				salesAccount = value;
				FirePropertyChanged("SalesAccount");
			}
		}

		public CommonMstData LoyalityAccount
		{
			get
			{
				return loyalityAccount;
			}
			set
			{
				loyalityAccount = value;
				FirePropertyChanged("LoyalityAccount");
			}
		}

		public PartyMstData VATAccount
		{
			get
			{
				return vatAccount;
			}
			set
			{
				vatAccount = value;
				FirePropertyChanged("VATAccount");
			}
		}

		public PartyMstData CSTAccount
		{
			get
			{
				return cstAccount;
			}
			set
			{
				cstAccount = value;
				FirePropertyChanged("CSTAccount");
			}
		}

		public PartyMstData RoundoffAccount
		{
			get
			{
				return roundoffAccount;
			}

			set
			{
				roundoffAccount = value;
				FirePropertyChanged("RoundoffAccount");
			}
		}

		public CommonMstData CashAccount
		{
			get
			{
				return cashAccount;
			}

			set
			{
				cashAccount = value;
				FirePropertyChanged("CashAccount");
			}
		}

		public CommonMstData CardAccount
		{
			get
			{
				return cardAccount;
			}

			set
			{
				cardAccount = value;
				FirePropertyChanged("CardAccount");
			}
		}

		/// <summary>
		/// Setting this recomputes tax rates on the article editor and on every line with a
		/// product.
		/// </summary>
		public CommonMstData TaxClass
		{
			get
			{
				return taxClass;
			}

			set
			{
				taxClass = value;
				FirePropertyChanged("TaxClass");
			}
		}

		public string MrVNo
		{
			get
			{
				return mrVNo;
			}

			set
			{
				mrVNo = value;
				FirePropertyChanged("MrVNo");
			}
		}

		/// <summary>
		/// Changing the price list runs the same recomputation as changing Date.
		/// </summary>
		public CommonMstData PriceList
		{
			get
			{
				return priceList;
			}

			set
			{
				priceList = value;
				FirePropertyChanged("PriceList");
			}
		}

		public string Customer
		{
			get
			{
				return customer;
			}
			set
			{
				customer = value;
				FirePropertyChanged("Customer");
			}
		}

		public string MobileNo
		{
			get
			{
				return mobileNo;
			}
			set
			{
				mobileNo = value;
				FirePropertyChanged("MobileNo");
			}
		}

		public string Email
		{
			get
			{
				return email;
			}
			set
			{
				email = value;
				FirePropertyChanged("Email");
			}
		}

		/// <summary>
		/// Filled from the party's CRM data when Party changes. It can be edited separately
		/// afterwards.
		/// </summary>
		public DateTime DOB
		{
			get
			{
				return doB;
			}

			set
			{
				doB = value;
				FirePropertyChanged("DOB");
			}
		}

		public string DOBAsString
		{
			get
			{
				return doB.ToString("yyyy-MM-dd");
			}
		}

		public DateTime MarriageAnniversary
		{
			get
			{
				return marriageAnniversary;
			}

			set
			{
				marriageAnniversary = value;
				FirePropertyChanged("MarriageAnniversary");
			}
		}

		public string MarriageAnniversaryAsString
		{
			get
			{
				return marriageAnniversary.ToString("yyyy-MM-dd");
			}
		}

		public string CopyVNo
		{
			get
			{
				return copyVNo;
			}

			set
			{
				copyVNo = value;
				FirePropertyChanged("CopyVNo");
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

		#endregion Properties

		#region PropertyChanged Event

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged first, then runs the handling for that property name, so
		/// listeners see a change before dependent values update. With no subscriber attached, or
		/// an empty name, nothing runs, including the Party and Branch copying and rate
		/// recomputation. Handlers that replace a null value assign through the property, which
		/// re-enters this method with the new instance.
		/// </summary>
		private void FirePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				if (!string.IsNullOrEmpty(propertyName))
				{
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

					#region Date .. PriceList

					// Date and PriceList share one path. Refiring Product on the article editor
					// makes it rebuild from the new date or price list before the lines are
					// updated.
					if (propertyName == "Date" || propertyName == "PriceList")
					{
						if (PriceList == null)
						{
							PriceList = new CommonMstData();
						}

						if (_viewModel._articlesData.Product != null && _viewModel._articlesData.Product.Id > 0)
						{
							_viewModel._articlesData.FirePropertyChanged("Product");
						}

						if (LoginUserOptions.EnablePriceListWiseRatesInRetail)
						{
							// Each line recomputes rate, MRP and discount rate from its own
							// product and unit under the new date or price list.
							if (_viewModel._bodyDataSource.Count > 0)
							{
								foreach (var data in _viewModel._bodyDataSource)
								{
									data.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
								}
							}
						}

						// Taxes are reapplied only when a tax class is chosen (Id above 0), and
						// only on lines that hold a product.
						if (TaxClass != null && TaxClass.Id > 0 && _viewModel._bodyDataSource != null)
						{
							foreach (var data in _viewModel._bodyDataSource)
							{
								if (data.Product != null && data.Product.BaseData.Id > 0)
								{
									data.SetTaxRates();
									data.SetIncRate();
								}
							}
						}

						// Totals are recalculated last, after every line rate and tax above has
						// changed.
						_viewModel.UpdateSummaryData();
					}

					#endregion Date .. PriceList

					#region TaxClass

					else if (propertyName == "TaxClass")
					{
						if (TaxClass == null)
						{
							TaxClass = new CommonMstData();
						}

						// Unlike the Date path, this reads the editor's Product.BaseData without
						// checking Product for null first.
						if (_viewModel._articlesData.Product.BaseData.Id > 0)
						{
							_viewModel._articlesData.SetTaxRates();
						}

						if (_viewModel._bodyDataSource != null)
						{
							foreach (var data in _viewModel._bodyDataSource)
							{
								if (data.Product != null && data.Product.BaseData.Id > 0)
								{
									data.SetTaxRates();
									data.SetIncRate();
								}
							}
						}
					}

					#endregion TaxClass

					#region Branch

					else if (propertyName == "Branch")
					{
						if (Branch == null)
						{
							Branch = new PartyMstData();
						}

						// Reads the field directly. After a null fallback it holds the new empty
						// record, so the copied fields become that record's values.
						SetBranchAddressAndRegistrationInfo(branch);

						// The returns screen refreshes return balances. Every other menu item
						// refreshes stock balances for the current branch and location.
						if (_viewModel != null && _viewModel._menuItemId == Convert.ToInt32(MenuItemId.RetailSalesInvoiceReturns))
						{
							SetBodyProductReturnBalanceByChangeOfBranchOrLocation();
						}
						else
						{
							SetBodyProductBalanceByChangeOfBranchOrLocation(branch.BaseData.Id, location.Id);
						}
					}

					#endregion Branch

					#region DiscStructure

					else if (propertyName == "DiscStructure")
					{
						// A null value is replaced, and the nested call then takes the else path.
						// The discount lookup therefore runs once, inside the nested call.
						if (DiscStructure == null)
						{
							DiscStructure = new CommonMstData();
						}

						else
						{
							// General discount lookup first, then the variant that only acts when
							// the summary marks the invoice as against an invoice number. Both can
							// write the same lines, and the second wins where it finds a match.
							GetDiscRateUsingDiscStructureProperties();
							GetDiscRateUsingDiscStructurePropertiesForAgainstInVoice();
						}
					}

					#endregion

					#region Location

					else if (propertyName == "Location")
					{
						// The balance refresh reads branch.BaseData.Id and location.Id, so both
						// must be above 0 for any line to change.
						if (Location == null)
						{
							Location = new CommonMstData();
						}

						if (_viewModel != null && _viewModel._menuItemId == Convert.ToInt32(MenuItemId.RetailSalesInvoiceReturns))
						{
							SetBodyProductReturnBalanceByChangeOfBranchOrLocation();
						}
						else
						{
							SetBodyProductBalanceByChangeOfBranchOrLocation(branch.BaseData.Id, location.Id);
						}
					}

					#endregion Location

					#region StorageBin

					else if (propertyName == "StorageBin")
					{
						// Uses the same routing as Branch and Location. The bin id picks which
						// bin's balance each line gets.
						if (StorageBin == null)
						{
							StorageBin = new CommonMstData();
						}

						if (_viewModel != null && _viewModel._menuItemId == Convert.ToInt32(MenuItemId.RetailSalesInvoiceReturns))
						{
							SetBodyProductReturnBalanceByChangeOfBranchOrLocation();
						}
						else
						{
							SetBodyProductBalanceByChangeOfBranchOrLocation(branch.BaseData.Id, location.Id);
						}
					}

					#endregion StorageBin				

					#region CSTAccount

					else if (propertyName == "CSTAccount")
					{
						if (CSTAccount == null)
						{
							CSTAccount = new PartyMstData();
						}
					}

					#endregion CSTAccount

					#region Party

					else if (propertyName == "Party")
					{
						// Replacing null re-enters this handler, so the body below runs twice:
						// once in the nested call and once here, both with the empty record.
						if (Party == null)
						{
							Party = new PartyMstData();
						}

						// Loaded before the discount check. Its DiscStructure is read without a
						// null check when party-wise structures are on.
						AccountPreferencesData accountPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(Party.BaseData.Id);

						// Both options must be on. With a match the view model's own list entry is
						// assigned. Without one DiscStructure becomes null, which cascades to an
						// empty structure and a discount rerun.
						if (LoginUserOptions.EnablePartyWiseDiscStructuresInSales && LoginUserOptions.EnableDiscStructures)
						{
							var output = _viewModel.DiscStructureList.Where(x => x.Id.Equals(accountPreferencesdata.DiscStructure.Id)).ToList();

							if (output != null && output.Count > 0)
							{
								DiscStructure = output[0];
							}
							else
							{
								DiscStructure = null;
							}
						}

						// Header contact fields are copied after the discount structure is
						// settled. Each assignment fires its own notification.
						Customer = party.BaseData.Name;
						MobileNo = party.AddressData.MobileNo;
						Email = party.AddressData.Email;
						Code = party.BaseData.Code;
						Description = party.BaseData.Description;
						Address1 = party.AddressData.Address1;
						Address2 = party.AddressData.Address2;

						SetPartyAddressAndRegistrationInfo(party);
					}

					#endregion Party

					#region SalesAccount

					else if (propertyName == "SalesAccount")
					{
						if (SalesAccount == null)
						{
							SalesAccount = new PartyMstData();
						}
					}
					#endregion SalesAccount

					#region VATAccount

					else if (propertyName == "VATAccount")
					{
						if (VATAccount == null)
						{
							VATAccount = new PartyMstData();
						}
					}
					#endregion VATAccount

					#region RoundoffAccount

					else if (propertyName == "RoundoffAccount")
					{
						if (RoundoffAccount == null)
						{
							RoundoffAccount = new PartyMstData();
						}
					}
					#endregion RoundoffAccount

					#region CashAccount

					else if (propertyName == "CashAccount")
					{
						if (CashAccount == null)
						{
							CashAccount = new CommonMstData();
						}
					}

					#endregion CashAccount

					#region CardAccount

					else if (propertyName == "CardAccount")
					{
						if (CardAccount == null)
						{
							CardAccount = new CommonMstData();
						}
					}

					#endregion CardAccount

					#region LoyalityAccount

					else if (propertyName == "LoyalityAccount")
					{
						if (LoyalityAccount == null)
						{
							LoyalityAccount = new CommonMstData();
						}
					}

					#endregion LoyalityAccount

					#region Remarks

					else if (propertyName == "Remarks") { }

					#endregion Remarks

					#region Scheme

					else if (propertyName == "Scheme")
					{
						if (Scheme == null)
						{
							Scheme = new CommonMstData();
						}
					}

					#endregion Scheme

					#region RedimPoints

					else if (propertyName == "RedimPoints")
					{
						// Example: PointsValue 0.5 and RedimPoints 200 give AmountValue 100. Zero
						// or negative points set AmountValue to 0.
						if (RedimPoints > 0)
						{
							// Uses the current PointsValue. Setting AmountValue here cascades into
							// the summary's RedimValue.
							AmountValue = PointsValue * RedimPoints;
						}
						else
						{
							AmountValue = 0;
						}
					}

					#endregion

					#region AmountValue

					else if (propertyName == "AmountValue")
					{
						if (AmountValue > 0)
						{
							// Reads the field, which at this point equals AmountValue.
							_viewModel._summaryData.RedimValue = amountvalue;
						}
						else
						{
							_viewModel._summaryData.RedimValue = 0;
						}
					}

					#endregion
				}
			}
		}

		#endregion PropertyChanged Event

		#region Methods

		/// <summary>
		/// Same lookup as GetDiscRateUsingDiscStructureProperties. It is skipped unless the
		/// summary's AgainstInvNo flag is set, and when the structure Id is 0 it does nothing
		/// instead of resetting lines.
		/// </summary>
		private void GetDiscRateUsingDiscStructurePropertiesForAgainstInVoice()
		{
			if (_viewModel._summaryData.AgainstInvNo)
			{
				if (LoginUserOptions.EnableDiscStructures)
				{
					if (LoginUserSession._discStructureMstDataList != null && LoginUserSession._discStructureMstDataList.Count > 0)
					{
						if (DiscStructure.Id > 0)
						{
							var discStructureList = LoginUserSession._discStructureMstDataList.Where(x => x.MstId.Equals(DiscStructure.Id)).ToList();

							if (discStructureList != null && discStructureList.Count > 0)
							{
								foreach (var data in _viewModel._bodyDataSource)
								{
									// Lines without a product id or with zero quantity keep their
									// current discount.
									if (data.Product.Id > 0 && data.Qty > 0)
									{
										// The second OrderByDescending re-sorts by Qty. Because
										// LINQ ordering is stable, rows with equal Qty stay newest
										// EffectiveFrom first. Only rows effective on or before
										// the invoice date, for this item, with Qty not above the
										// line's qty remain.
										var output = discStructureList
										.OrderByDescending(rd => rd.EffectiveFrom)
										.OrderByDescending(rd => rd.Qty)
										.Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
										.Where(rd => rd.Qty <= data.Qty)
										.Where(rd => rd.ItemId.Equals(data.Product.Id));

										if (GetContinueLoop(output, data)) { continue; }

										bool isLoopEnd = false;

										CommonMstData tempData = new CommonMstData();

										// Starting record for the climb. The loop below looks at
										// its parent first, not at the product itself, which was
										// checked just above.
										tempData = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());

										do
										{
											// Moves one level up on each pass. The loop stops
											// after testing a node whose ParentId is 0, or at the
											// first match.
											tempData = lh.GetMasterDataFromDataBaseUsingMstId(tempData.ParentId.ToString());

											output = discStructureList
											.OrderByDescending(rd => rd.EffectiveFrom)
											.OrderByDescending(rd => rd.Qty)
											.Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
											.Where(rd => rd.Qty <= data.Qty)
											.Where(rd => rd.ItemId.Equals(tempData.Id));

											if (GetContinueLoop(output, data))
											{
												isLoopEnd = true;
												break;
											}

										} while (tempData.ParentId != 0);

										// A match in the parent chain has already set the
										// discount, so brand and category are skipped.
										if (isLoopEnd) { continue; }

										output = discStructureList
										.OrderByDescending(rd => rd.EffectiveFrom)
										.OrderByDescending(rd => rd.Qty)
										.Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
										.Where(rd => rd.Qty <= data.Qty)
										.Where(rd => rd.ItemId.Equals(data.ProductBrand.Id));

										if (GetContinueLoop(output, data)) { continue; }

										output = discStructureList
										.OrderByDescending(rd => rd.EffectiveFrom)
										.OrderByDescending(rd => rd.Qty)
										.Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
										.Where(rd => rd.Qty <= data.Qty)
										.Where(rd => rd.ItemId.Equals(data.ProductCategory.Id));

										if (GetContinueLoop(output, data)) { continue; }

										// Nothing matched for product, any ancestor, brand or
										// category, so the line falls back to its own default
										// discount.
										data.SetDiscRateInDiscStructure();
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// For each line with a product and quantity, the first matching level sets the discount:
		/// the product, then each ancestor up the ParentId chain, then brand, then category.
		/// Example: tiers for a product at Qty 1, 5 and 10, line Qty 7 and all effective: rows 1
		/// and 5 qualify, sorting puts 5 first, and GetDiscRate uses it.
		/// </summary>
		private void GetDiscRateUsingDiscStructureProperties()
		{
			if (LoginUserOptions.EnableDiscStructures)
			{
				if (LoginUserSession._discStructureMstDataList != null && LoginUserSession._discStructureMstDataList.Count > 0)
				{
					// Without a chosen structure, every line is sent to its own default discount.
					if (DiscStructure.Id > 0)
					{
						var discStructureList = LoginUserSession._discStructureMstDataList.Where(x => x.MstId.Equals(DiscStructure.Id)).ToList();

						if (discStructureList != null && discStructureList.Count > 0)
						{
							foreach (var data in _viewModel._bodyDataSource)
							{
								if (data.Product.Id > 0 && data.Qty > 0)
								{
									var output = discStructureList
									.OrderByDescending(rd => rd.EffectiveFrom)
									.OrderByDescending(rd => rd.Qty)
									.Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
									.Where(rd => rd.Qty <= data.Qty)
									.Where(rd => rd.ItemId.Equals(data.Product.Id));

									if (GetContinueLoop(output, data)) { continue; }

									bool isLoopEnd = false;

									CommonMstData tempData = new CommonMstData();

									tempData = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());

									// Example chain: product 50 has parent 12, whose parent 3 has
									// ParentId 0. Tiers are looked up for 12, then 3, then the
									// loop ends.
									do
									{
										tempData = lh.GetMasterDataFromDataBaseUsingMstId(tempData.ParentId.ToString());

										output = discStructureList
										.OrderByDescending(rd => rd.EffectiveFrom)
										.OrderByDescending(rd => rd.Qty)
										.Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
										.Where(rd => rd.Qty <= data.Qty)
										.Where(rd => rd.ItemId.Equals(tempData.Id));

										if (GetContinueLoop(output, data))
										{
											isLoopEnd = true;
											break;
										}

									} while (tempData.ParentId != 0);

									if (isLoopEnd) { continue; }

									output = discStructureList
									.OrderByDescending(rd => rd.EffectiveFrom)
									.OrderByDescending(rd => rd.Qty)
									.Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
									.Where(rd => rd.Qty <= data.Qty)
									.Where(rd => rd.ItemId.Equals(data.ProductBrand.Id));

									if (GetContinueLoop(output, data)) { continue; }

									output = discStructureList
									.OrderByDescending(rd => rd.EffectiveFrom)
									.OrderByDescending(rd => rd.Qty)
									.Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
									.Where(rd => rd.Qty <= data.Qty)
									.Where(rd => rd.ItemId.Equals(data.ProductCategory.Id));

									if (GetContinueLoop(output, data)) { continue; }

									data.SetDiscRateInDiscStructure();
								}
							}
						}
					}
					else
					{
						// Select only runs its lambda when enumerated, so ToList forces
						// SetDiscRateInDiscStructure on every line. The resulting list is thrown
						// away.
						_viewModel._bodyDataSource.Select(x => { x.SetDiscRateInDiscStructure(); return x; }).ToList();
					}
				}
			}
		}

		/// <summary>
		/// Runs the query, applies the first row to the line when any row matches, and returns true
		/// so the caller stops searching further levels. Returns false, leaving the line untouched,
		/// when nothing matches.
		/// </summary>
		bool GetContinueLoop(IEnumerable<DiscStructureMstData> output, RetailSalesInvoicesBodyData data)
		{
			List<DiscStructureMstData> tempMstDataList = new List<DiscStructureMstData>();

			if (output != null)
			{
				tempMstDataList = output.ToList();

				if (tempMstDataList != null && tempMstDataList.Count > 0)
				{
					GetDiscRate(tempMstDataList, data);

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A positive percentage rate wins. Otherwise any existing rate is cleared and a flat
		/// amount is used. Example: DiscPerQty 2.5 and Qty 4 give Disc 10. list[0] is the top row
		/// of the caller's ordering.
		/// </summary>
		void GetDiscRate(List<DiscStructureMstData> list, RetailSalesInvoicesBodyData data)
		{
			if (list != null && list.Count > 0)
			{
				if (list[0].DiscRate > 0)
				{
					data.DiscRate = list[0].DiscRate;
				}
				else
				{
					if (data.DiscRate > 0)
					{
						data.DiscRate = 0;
					}

					data.Disc = list[0].DiscPerQty * data.Qty;
				}
			}
		}

		/// <summary>
		/// Copies through the notifying properties, so each field raises its own change event. DOB
		/// and MarriageAnniversary come from the party's CRM data and overwrite any values typed
		/// earlier.
		/// </summary>
		void SetPartyAddressAndRegistrationInfo(PartyMstData partyMst)
		{
			PartyName = partyMst.BaseData.Name;
			PartyAddress1 = partyMst.AddressData.Address1;
			PartyAddress2 = partyMst.AddressData.Address2;
			PartyCity = partyMst.AddressData.City;
			PartyMobileNo = partyMst.AddressData.MobileNo;
			PartyPIN = partyMst.AddressData.PIN;
			PartyOfficeNo = partyMst.AddressData.OfficeNo;
			PartyResidenceNo = partyMst.AddressData.ResidenceNo;
			PartyContactPerson = partyMst.AddressData.ContactPerson;
			PartyEmail = partyMst.AddressData.Email;
			PartyPAN = partyMst.RegistrationInfoData.PAN;
			PartyTIN = partyMst.RegistrationInfoData.TIN;
			PartyGST = partyMst.RegistrationInfoData.GST;
			PartyCST = partyMst.RegistrationInfoData.CST;
			PartyLicenceNo = partyMst.RegistrationInfoData.LicenceNo;
			PartyCENo = partyMst.RegistrationInfoData.CENo;
			PartyCEDivision = partyMst.RegistrationInfoData.CEDivision;

			DOB = partyMst.CustomerCRMInfoData.DOB;
			MarriageAnniversary = partyMst.CustomerCRMInfoData.MarriageAnniversary;
		}

		/// <summary>
		/// Mirrors the party copy for the branch, without name or CRM fields.
		/// </summary>
		void SetBranchAddressAndRegistrationInfo(PartyMstData branchMst)
		{
			BranchAddress1 = branchMst.AddressData.Address1;
			BranchAddress2 = branchMst.AddressData.Address2;
			BranchCity = branchMst.AddressData.City;
			BranchMobileNo = branchMst.AddressData.MobileNo;
			BranchPIN = branchMst.AddressData.PIN;
			BranchOfficeNo = branchMst.AddressData.OfficeNo;
			BranchResidenceNo = branchMst.AddressData.ResidenceNo;
			BranchContactPerson = branchMst.AddressData.ContactPerson;
			BranchEmail = branchMst.AddressData.Email;
			BranchPAN = branchMst.RegistrationInfoData.PAN;
			BranchTIN = branchMst.RegistrationInfoData.TIN;
			BranchGST = branchMst.RegistrationInfoData.GST;
			BranchCST = branchMst.RegistrationInfoData.CST;
			BranchLicenceNo = branchMst.RegistrationInfoData.LicenceNo;
			BranchCENo = branchMst.RegistrationInfoData.CENo;
			BranchCEDivision = branchMst.RegistrationInfoData.CEDivision;
		}

		/// <summary>
		/// Needs a branch and a location with Id above 0. Only lines with a product get a new
		/// ReturnBalance, looked up for the current bin.
		/// </summary>
		private void SetBodyProductReturnBalanceByChangeOfBranchOrLocation()
		{
			if (_viewModel._bodyDataSource != null)
			{
				if (Branch != null && Branch.BaseData.Id > 0 && Location != null && Location.Id > 0)
				{
					// When the chosen bin is the bin being edited, each line's PendingRaisedQty is
					// added on top. Example: looked-up return balance 8 plus pending 3 gives 11.
					// For any other bin the looked-up value is used as is.
					if(StorageBin.Id == EditBinId)_viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
					{
						x.ReturnBalance = x.GetBarcodeProductReturnBalanceByBranchAndLocation(StorageBin.Id, x.Product) + x.PendingRaisedQty;
						return x;
					}).ToList();
					else _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
					{
					x.ReturnBalance = x.GetBarcodeProductReturnBalanceByBranchAndLocation(StorageBin.Id, x.Product);
					return x;
					}).ToList();
				}
			}
		}
		/// <summary>
		/// Takes branch and location ids from the caller, but reads the bin from StorageBin. Does
		/// nothing unless both ids are above 0.
		/// </summary>
		private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
		{
			if (_viewModel._bodyDataSource != null)
			{
				if (branchId > 0 && locationId > 0)
				{
					// Same bin rule as the return path: pending quantity is added only when
					// StorageBin.Id equals EditBinId. Select plus ToList is what makes the lambda
					// run for each line.
					if (StorageBin.Id == EditBinId)_viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
					 {
						 x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product) + x.PendingRaisedQty;
						 return x;
					 }).ToList();
					else _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
					{
						x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
						return x;
					}).ToList();
				}
			}
		}

		#endregion Methods
	}
}
