/*
 * Holds one flat record of text, amount, count and date values, each kept in a private field with
 * a default set where it is declared and exposed through a get/set property, plus a collection of
 * nested records of the same type. Only some setters raise PropertyChanged through
 * FireProperyChanged; the rest assign silently, so a bound view refreshes only for the notifying
 * ones. After raising the event, FireProperyChanged reassigns a few properties through their own
 * setters: it swaps a null in six CommonMstData properties for a fresh instance and resets Wastage
 * above 100 to zero. These corrections run only while a handler is subscribed.
 */
using TalleTor.Constants;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
namespace PrivoLia
{
	/// <summary>
	/// Nothing here derives one value from another or checks ranges beyond the Wastage rule, so
	/// callers must fill related values such as quantity, rate and gross themselves. A string
	/// setter also accepts null, and nothing restores the empty-string default afterwards.
	/// </summary>
	public class DynamicRestaurantReportData : INotifyPropertyChanged
	{
		/// <summary>
		/// DateTime.Now is read when the instance is constructed, so the value includes the time of
		/// day. The yyyy-MM-dd style companions below drop that time part.
		/// </summary>
		private DateTime fromDate = DateTime.Now;

		/// <summary>
		/// This is a separate DateTime.Now read from fromDate, taken a moment later, so on a fresh
		/// instance the two may differ by a few ticks.
		/// </summary>
		private DateTime toDate = DateTime.Now;

		/// <summary>
		/// Held as text rather than DateTime; the Date property stores and returns whatever string
		/// it is given, without parsing or reformatting it.
		/// </summary>
		private string date = string.Empty;

		private string branch = string.Empty;

		private string voucherNo = string.Empty;

		private string billNo = string.Empty;

		private string kotNo = string.Empty;

		private string section = string.Empty;

		private string table = string.Empty;

		private string tableTransfer = string.Empty;

		private string captain = string.Empty;

		private string waiter = string.Empty;

		private string priceList = string.Empty;

		private string taxClass = string.Empty;

		private string remarks = string.Empty;

		private string product = string.Empty;

		private string productGroup = string.Empty;

		private string room = string.Empty;

		/// <summary>
		/// Backs IsRoom; it is a string flag, not a bool, and whatever text the caller assigns is
		/// kept as given.
		/// </summary>
		private string isroom = string.Empty;

		private string split = string.Empty;

		private string splitTransfer = string.Empty;

		private string customerName = string.Empty;

		private string mobile = string.Empty;

		private string status = string.Empty;

		private string division = string.Empty;

		private string address = string.Empty;

		/// <summary>
		/// This rate and the amount below are stored independently. Nothing in this class
		/// multiplies the rate into the amount or checks it against isRowWiseSC.
		/// </summary>
		private decimal rowWiseServiceChargesRate = 0m;

		private decimal rowWiseServiceCharges = 0m;

		/// <summary>
		/// An int flag with no validation; any integer is accepted by IsRowWiseSC.
		/// </summary>
		private int isRowWiseSC = 0;

		private int menuItemId = 0;

		/// <summary>
		/// Starts as a new CommonMstData, so a fresh instance never returns null here. If it is
		/// later set to null while a PropertyChanged handler is attached, FireProperyChanged puts a
		/// new instance back.
		/// </summary>
		private CommonMstData department = new CommonMstData();

		private CommonMstData account = new CommonMstData();

		private decimal billamount = 0m;

		private decimal receipts = 0m;

		private decimal payments = 0m;

		private CommonMstData user = new CommonMstData();

		/// <summary>
		/// Ten numbered buckets plus categoryOther are plain stored amounts. No total across them
		/// is computed here, and none of them raises a change notification.
		/// </summary>
		private decimal category1 = 0m;

		private decimal category2 = 0m;

		private decimal category3 = 0m;

		private decimal category4 = 0m;

		private decimal category5 = 0m;

		private decimal category6 = 0m;

		private decimal category7 = 0m;

		private decimal category8 = 0m;

		private decimal category9 = 0m;

		private decimal category10 = 0m;

		private decimal categoryOther = 0m;

		/// <summary>
		/// Plain stored identifier; nothing here ties it to the other id fields.
		/// </summary>
		private long transId = 0;

		private int temporaryTable = 0;

		private int toTemporaryTable = 0;

		private decimal saleValue = 0m;

		private decimal rawValue = 0m;

		private decimal rawQty = 0m;

		private string voucherType = string.Empty;

		private decimal noOfPersons = 0m;

		private string isComplimentary = string.Empty;

		private CommonMstData headerPriceList = new CommonMstData();

		private CommonMstData headerBranchList = new CommonMstData();

		private long productId = 0;

		private long baseUnitId = 0;

		private string isNoCharge = string.Empty;

		private decimal ncPercentage = 0m;

		private string isCreditBill = string.Empty;

		private decimal creditAmount = 0m;

		private decimal complimentaryAmount = 0m;

		private string productHSN = string.Empty;

		private decimal creditbillAmount = 0m;

		private decimal nlc = 0m;

		private decimal nlcAmount = 0m;

		/// <summary>
		/// Six numbered amounts stored side by side. Like the category buckets, they are not summed
		/// or cross-checked with cash, card or cheque.
		/// </summary>
		private decimal bankAccount1 = 0m;

		private decimal bankAccount2 = 0m;

		private decimal bankAccount3 = 0m;

		private decimal bankAccount4 = 0m;

		private decimal bankAccount5 = 0m;

		private decimal bankAccount6 = 0m;

		private decimal addlDisc = 0m;

		private decimal addlDiscRate = 0m;

		private decimal totalDisc = 0m;

		private CommonMstData headerProductList = new CommonMstData();

		private decimal bOMQty = 0m;

		private string ingredients = string.Empty;

		private decimal perQty = 0m;

		private decimal totalValue = 0m;

		/// <summary>
		/// Public as a field and also exposed through BomDetailsDataSource, so both paths read and
		/// replace the same reference. Because the element type is this class, records can nest to
		/// any depth. Replacing the collection raises no PropertyChanged. Adding or removing items
		/// on the same instance does raise the collection's own change events.
		/// </summary>
		public ObservableCollection<DynamicRestaurantReportData> bomDetailsDataSource = new ObservableCollection<DynamicRestaurantReportData>();

		private decimal cheque = 0m;

		private string bodyTableNo = string.Empty;

		private string bodySplit = string.Empty;

		private int bodyTemporaryTable = 0;

		/// <summary>
		/// The AsString fields are kept apart from their numeric counterparts. Setting Qty does not
		/// change qtyAsString, and the reverse is also true, so the two can disagree.
		/// </summary>
		private string qtyAsString = string.Empty;

		private string rateAsString = string.Empty;

		private bool isBold = false;

		private int tType = 0;

		private string grossAsString = string.Empty;

		private string bOMQtyAsString = string.Empty;

		private string stockNo = string.Empty;

		private decimal wastage = 0m;

		private string rCostCentre = string.Empty;

		private string productCode = string.Empty;

		private string productDescription = string.Empty;

		private string productType = string.Empty;

		private string productSubType = string.Empty;

		private decimal sT = 0m;

		private string productStyle = string.Empty;

		private string productVariant = string.Empty;

		private string brand = string.Empty;

		private string category = string.Empty;

		private string subCategory = string.Empty;

		private decimal cST = 0m;

		private decimal net = 0m;

		private string unit = string.Empty;

		private string location = string.Empty;

		private decimal cf = 0m;

		private decimal qtyInBase = 0m;

		/// <summary>
		/// Quantity, rate, gross, discount, tax and net values below are independent stored
		/// numbers. For example, setting Qty to 2 and Rate to 50 leaves Gross at 0 until Gross is
		/// assigned as well.
		/// </summary>
		private decimal qty = 0m;

		private decimal rate = 0m;

		private decimal gross = 0m;

		private decimal cancelQty = 0m;

		private decimal kotQty = 0m;

		private decimal balanceQty = 0m;

		private decimal discRate = 0m;

		private decimal discAmt = 0m;

		private decimal grossMDisc = 0m;

		private decimal vatRate = 0m;

		private decimal vatAmt = 0m;

		private decimal netAmount = 0m;

		private decimal stRate = 0m;

		private decimal stAmount = 0m;

		private decimal roundoffAmt = 0m;

		private decimal billValue = 0m;

		private decimal cash = 0m;

		private decimal card = 0m;

		private decimal refund = 0m;

		private decimal netCash = 0m;

		private string instrumentNo = string.Empty;

		private string instrumentDetails = string.Empty;

		private string reason = string.Empty;

		private string lineInfo = string.Empty;

		private decimal edCess = 0m;

		private decimal edCessRate = 0m;

		private decimal shedCess = 0m;

		private decimal shedCessRate = 0m;

		private string salesAccount = string.Empty;

		private string vATAccount = string.Empty;

		private string roundoffAccount = string.Empty;

		private string shedCessAccount = string.Empty;

		private string edCessAccount = string.Empty;

		private string stAccount = string.Empty;

		private decimal disc = 0m;

		private decimal vAT = 0m;

		private decimal serviceTax = 0m;

		private decimal serviceCharges = 0m;

		private decimal serviceChargeRate = 0m;

		private int totalBillsCount = 0;

		private decimal totalBillsValue = 0m;

		private string billNos = string.Empty;

		private string cashAccount = string.Empty;

		private string cardAccount = string.Empty;

		private string storageBin = string.Empty;

		private string party = string.Empty;

		private string voucherTime = string.Empty;

		private string time = string.Empty;

		private string saBranch = string.Empty;

		private string saLocation = string.Empty;

		private string saStorageBin = string.Empty;

		private string saUnit = string.Empty;

		private string rmProduct = string.Empty;

		private string refBillDate = string.Empty;

		private string executive = string.Empty;

		private decimal balance = 0m;

		private string code = string.Empty;

		private string description = string.Empty;

		/// <summary>
		/// The only numeric field with a non-zero default: a new instance reports Top as 1, while
		/// every other int, long and decimal field starts at 0.
		/// </summary>
		private int top = 1;

		private string transactionName = string.Empty;

		private string kotUser = string.Empty;

		private decimal salesPrice = 0m;

		/// <summary>
		/// Held as an int, while the neighbouring salesPrice is decimal. Any fractional cost must
		/// be converted before it is assigned to ActualCost.
		/// </summary>
		private int actualCost = 0;

		private string userName = string.Empty;

		/// <summary>
		/// The five formula strings are stored and returned as given. Nothing in this class
		/// evaluates them.
		/// </summary>
		private string formula1 = string.Empty;

		private string formula2 = string.Empty;

		private string formula3 = string.Empty;

		private string formula4 = string.Empty;

		private string formula5 = string.Empty;

		/// <summary>
		/// This setter notifies, unlike most of the plain text properties.
		/// </summary>
		public string RCostCentre
		{
			get
			{
				return rCostCentre;
			}
			set
			{
				rCostCentre = value;
				FireProperyChanged("RCostCentre");
			}
		}

		/// <summary>
		/// The setter stores any value, negative ones included. The reset to 0 for values above 100
		/// happens afterwards inside FireProperyChanged, and only while a handler is subscribed.
		/// </summary>
		public decimal Wastage
		{
			get
			{
				return wastage;
			}
			set
			{
				wastage = value;
				FireProperyChanged("Wastage");
			}
		}

		/// <summary>
		/// No notification is raised here, so a view bound to StockNo will not refresh after a
		/// later change.
		/// </summary>
		public string StockNo
		{
			get
			{
				return stockNo;
			}
			set
			{
				stockNo = value;
			}
		}

		public string BOMQtyAsString
		{
			get
			{
				return bOMQtyAsString;
			}
			set
			{
				bOMQtyAsString = value;
			}
		}

		public string GrossAsString
		{
			get
			{
				return grossAsString;
			}
			set
			{
				grossAsString = value;
			}
		}

		public int TType
		{
			get
			{
				return tType;
			}
			set
			{
				tType = value;
			}
		}

		/// <summary>
		/// Notifies on every assignment, even when the new value equals the old one, because the
		/// setter never compares the two values.
		/// </summary>
		public bool IsBold
		{
			get
			{
				return isBold;
			}
			set
			{
				isBold = value;
				FireProperyChanged("IsBold");
			}
		}

		public string RateAsString
		{
			get
			{
				return rateAsString;
			}
			set
			{
				rateAsString = value;
			}
		}

		public string QtyAsString
		{
			get
			{
				return qtyAsString;
			}
			set
			{
				qtyAsString = value;
			}
		}

		public int BodyTemporaryTable
		{
			get
			{
				return bodyTemporaryTable;
			}
			set
			{
				bodyTemporaryTable = value;
			}
		}

		public string BodySplit
		{
			get
			{
				return bodySplit;
			}
			set
			{
				bodySplit = value;
			}
		}

		public string BodyTableNo
		{
			get
			{
				return bodyTableNo;
			}
			set
			{
				bodyTableNo = value;
			}
		}

		public decimal Cheque
		{
			get
			{
				return cheque;
			}
			set
			{
				cheque = value;
			}
		}

		/// <summary>
		/// Replaces the same reference as the public field. Handing in null leaves the record with
		/// no collection, since nothing restores a default here.
		/// </summary>
		public ObservableCollection<DynamicRestaurantReportData> BomDetailsDataSource
		{
			get
			{
				return bomDetailsDataSource;
			}
			set
			{
				bomDetailsDataSource = value;
			}
		}

		public decimal TotalValue
		{
			get
			{
				return totalValue;
			}
			set
			{
				totalValue = value;
			}
		}

		public decimal PerQty
		{
			get
			{
				return perQty;
			}
			set
			{
				perQty = value;
			}
		}

		public string Ingredients
		{
			get
			{
				return ingredients;
			}
			set
			{
				ingredients = value;
			}
		}

		public decimal BOMQty
		{
			get
			{
				return bOMQty;
			}
			set
			{
				bOMQty = value;
			}
		}

		/// <summary>
		/// If this is set to null while a handler is attached, FireProperyChanged raises the event
		/// with null and then assigns a new CommonMstData through this setter. That assignment
		/// raises a second "HeaderProductList" event.
		/// </summary>
		public CommonMstData HeaderProductList
		{
			get
			{
				return headerProductList;
			}
			set
			{
				headerProductList = value;
				FireProperyChanged("HeaderProductList");
			}
		}

		public CommonMstData HeaderBranchList
		{
			get
			{
				return headerBranchList;
			}
			set
			{
				headerBranchList = value;
				FireProperyChanged("HeaderBranchList");
			}
		}

		public decimal TotalDisc
		{
			get
			{
				return totalDisc;
			}
			set
			{
				totalDisc = value;
			}
		}

		public decimal AddlDiscRate
		{
			get
			{
				return addlDiscRate;
			}
			set
			{
				addlDiscRate = value;
			}
		}

		public decimal AddlDisc
		{
			get
			{
				return addlDisc;
			}
			set
			{
				addlDisc = value;
			}
		}

		public decimal BankAccount1
		{
			get
			{
				return bankAccount1;
			}
			set
			{
				bankAccount1 = value;
			}
		}

		public decimal BankAccount2
		{
			get
			{
				return bankAccount2;
			}
			set
			{
				bankAccount2 = value;
			}
		}

		public decimal BankAccount3
		{
			get
			{
				return bankAccount3;
			}
			set
			{
				bankAccount3 = value;
			}
		}

		public decimal BankAccount4
		{
			get
			{
				return bankAccount4;
			}
			set
			{
				bankAccount4 = value;
			}
		}

		public decimal BankAccount5
		{
			get
			{
				return bankAccount5;
			}
			set
			{
				bankAccount5 = value;
			}
		}

		public decimal BankAccount6
		{
			get
			{
				return bankAccount6;
			}
			set
			{
				bankAccount6 = value;
			}
		}

		public decimal NLCAmount
		{
			get
			{
				return nlcAmount;
			}
			set
			{
				nlcAmount = value;
			}
		}

		public decimal NLC
		{
			get
			{
				return nlc;
			}
			set
			{
				nlc = value;
			}
		}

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

		public decimal ComplimentaryAmount
		{
			get
			{
				return complimentaryAmount;
			}
			set
			{
				complimentaryAmount = value;
			}
		}

		public string IsCreditBill
		{
			get
			{
				return isCreditBill;
			}
			set
			{
				isCreditBill = value;
			}
		}

		public decimal CreditAmount
		{
			get
			{
				return creditAmount;
			}
			set
			{
				creditAmount = value;
			}
		}

		public decimal CreditBillAmount
		{
			get
			{
				return creditbillAmount;
			}
			set
			{
				creditbillAmount = value;
			}
		}

		public string IsNoCharge
		{
			get
			{
				return isNoCharge;
			}
			set
			{
				isNoCharge = value;
			}
		}

		public decimal NCPercentage
		{
			get
			{
				return ncPercentage;
			}
			set
			{
				ncPercentage = value;
			}
		}

		public long BaseUnitId
		{
			get
			{
				return baseUnitId;
			}
			set
			{
				baseUnitId = value;
			}
		}

		public long ProductId
		{
			get
			{
				return productId;
			}
			set
			{
				productId = value;
			}
		}

		/// <summary>
		/// Follows the same null-replacement path as HeaderProductList and HeaderBranchList.
		/// </summary>
		public CommonMstData HeaderPriceList
		{
			get
			{
				return headerPriceList;
			}
			set
			{
				headerPriceList = value;
				FireProperyChanged("HeaderPriceList");
			}
		}

		public string IsComplimentary
		{
			get
			{
				return isComplimentary;
			}
			set
			{
				isComplimentary = value;
			}
		}

		public decimal NoOfPersons
		{
			get
			{
				return noOfPersons;
			}
			set
			{
				noOfPersons = value;
			}
		}

		public decimal SaleValue
		{
			get
			{
				return saleValue;
			}
			set
			{
				saleValue = value;
			}
		}

		public decimal RawValue
		{
			get
			{
				return rawValue;
			}
			set
			{
				rawValue = value;
			}
		}

		public decimal RawQty
		{
			get
			{
				return rawQty;
			}
			set
			{
				rawQty = value;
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

		public int TemporaryTable
		{
			get
			{
				return temporaryTable;
			}
			set
			{
				temporaryTable = value;
			}
		}

		public int ToTemporaryTable
		{
			get
			{
				return toTemporaryTable;
			}
			set
			{
				toTemporaryTable = value;
			}
		}

		public long TransId
		{
			get
			{
				return transId;
			}
			set
			{
				transId = value;
			}
		}

		/// <summary>
		/// If this is set to null with a subscriber present, listeners get two "User" events: first
		/// with null, then with the replacement instance.
		/// </summary>
		public CommonMstData User
		{
			get
			{
				return user;
			}
			set
			{
				user = value;
				FireProperyChanged("User");
			}
		}

		public CommonMstData Department
		{
			get
			{
				return department;
			}
			set
			{
				department = value;
				FireProperyChanged("Department");
			}
		}

		public CommonMstData Account
		{
			get
			{
				return account;
			}
			set
			{
				account = value;
				FireProperyChanged("Account");
			}
		}

		/// <summary>
		/// The numbered category setters raise no notification, so they should be filled in before
		/// the record is bound or shown.
		/// </summary>
		public decimal Category1
		{
			get
			{
				return category1;
			}
			set
			{
				category1 = value;
			}
		}

		public decimal Category2
		{
			get
			{
				return category2;
			}
			set
			{
				category2 = value;
			}
		}

		public decimal Category3
		{
			get
			{
				return category3;
			}
			set
			{
				category3 = value;
			}
		}

		public decimal Category4
		{
			get
			{
				return category4;
			}
			set
			{
				category4 = value;
			}
		}

		public decimal Category5
		{
			get
			{
				return category5;
			}
			set
			{
				category5 = value;
			}
		}

		public decimal Category6
		{
			get
			{
				return category6;
			}
			set
			{
				category6 = value;
			}
		}

		public decimal Category7
		{
			get
			{
				return category7;
			}
			set
			{
				category7 = value;
			}
		}

		public decimal Category8
		{
			get
			{
				return category8;
			}
			set
			{
				category8 = value;
			}
		}

		public decimal Category9
		{
			get
			{
				return category9;
			}
			set
			{
				category9 = value;
			}
		}

		public decimal Category10
		{
			get
			{
				return category10;
			}
			set
			{
				category10 = value;
			}
		}

		public decimal CategoryOther
		{
			get
			{
				return categoryOther;
			}
			set
			{
				categoryOther = value;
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
		/// Backs the field billamount. It is separate from BillValue and CreditBillAmount, and
		/// nothing here keeps those three in step.
		/// </summary>
		public decimal BillAmount
		{
			get
			{
				return billamount;
			}
			set
			{
				billamount = value;
			}
		}

		public decimal Receipts
		{
			get
			{
				return receipts;
			}
			set
			{
				receipts = value;
			}
		}

		public decimal Payments
		{
			get
			{
				return payments;
			}
			set
			{
				payments = value;
			}
		}

		/// <summary>
		/// Any integer is accepted. Nothing in this class reads the flag to switch behaviour.
		/// </summary>
		public int IsRowWiseSC
		{
			get
			{
				return isRowWiseSC;
			}
			set
			{
				isRowWiseSC = value;
			}
		}

		public decimal RowWiseServiceChargesRate
		{
			get
			{
				return rowWiseServiceChargesRate;
			}
			set
			{
				rowWiseServiceChargesRate = value;
			}
		}

		public decimal RowWiseServiceCharges
		{
			get
			{
				return rowWiseServiceCharges;
			}
			set
			{
				rowWiseServiceCharges = value;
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

		public string Status
		{
			get
			{
				return status;
			}
			set
			{
				status = value;
			}
		}

		public string CustomerName
		{
			get
			{
				return customerName;
			}
			set
			{
				customerName = value;
			}
		}

		public string Mobile
		{
			get
			{
				return mobile;
			}
			set
			{
				mobile = value;
			}
		}

		public string Split
		{
			get
			{
				return split;
			}
			set
			{
				split = value;
			}
		}

		public string SplitTransfer
		{
			get
			{
				return splitTransfer;
			}
			set
			{
				splitTransfer = value;
			}
		}

		public string ProductGroup
		{
			get
			{
				return productGroup;
			}
			set
			{
				productGroup = value;
			}
		}

		public string ProductCode
		{
			get
			{
				return productCode;
			}
			set
			{
				productCode = value;
			}
		}

		public string ProductDescription
		{
			get
			{
				return productDescription;
			}
			set
			{
				productDescription = value;
			}
		}

		public string ProductType
		{
			get
			{
				return productType;
			}
			set
			{
				productType = value;
			}
		}

		public decimal ST
		{
			get
			{
				return sT;
			}
			set
			{
				sT = value;
			}
		}

		public string ProductSubType
		{
			get
			{
				return productSubType;
			}
			set
			{
				productSubType = value;
			}
		}

		public string ProductStyle
		{
			get
			{
				return productStyle;
			}
			set
			{
				productStyle = value;
			}
		}

		public string ProductVariant
		{
			get
			{
				return productVariant;
			}
			set
			{
				productVariant = value;
			}
		}

		public string Brand
		{
			get
			{
				return brand;
			}
			set
			{
				brand = value;
			}
		}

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

		public string SubCategory
		{
			get
			{
				return subCategory;
			}
			set
			{
				subCategory = value;
			}
		}

		public decimal CST
		{
			get
			{
				return cST;
			}
			set
			{
				cST = value;
			}
		}

		public decimal Net
		{
			get
			{
				return net;
			}
			set
			{
				net = value;
			}
		}

		public int ActualCost
		{
			get
			{
				return actualCost;
			}
			set
			{
				actualCost = value;
			}
		}

		public decimal SalesPrice
		{
			get
			{
				return salesPrice;
			}
			set
			{
				salesPrice = value;
			}
		}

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
		/// Notifies, while the similar UserName property above does not.
		/// </summary>
		public string KOTUser
		{
			get
			{
				return kotUser;
			}
			set
			{
				kotUser = value;
				FireProperyChanged("KOTUser");
			}
		}

		public string Room
		{
			get
			{
				return room;
			}
			set
			{
				room = value;
				FireProperyChanged("Room");
			}
		}

		public string IsRoom
		{
			get
			{
				return isroom;
			}
			set
			{
				isroom = value;
				FireProperyChanged("IsRoom");
			}
		}

		public string TransactionName
		{
			get
			{
				return transactionName;
			}
			set
			{
				transactionName = value;
				FireProperyChanged("TransactionName");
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
				FireProperyChanged("Description");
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
				FireProperyChanged("Code");
			}
		}

		/// <summary>
		/// Notifies on set. Its default of 1 comes from the field initializer rather than the
		/// constructor.
		/// </summary>
		public int Top
		{
			get
			{
				return top;
			}
			set
			{
				top = value;
				FireProperyChanged("Top");
			}
		}

		public decimal Balance
		{
			get
			{
				return balance;
			}
			set
			{
				balance = value;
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

		public string RMProduct
		{
			get
			{
				return rmProduct;
			}
			set
			{
				rmProduct = value;
			}
		}

		public string SAUnit
		{
			get
			{
				return saUnit;
			}
			set
			{
				saUnit = value;
			}
		}

		public string SABranch
		{
			get
			{
				return saBranch;
			}
			set
			{
				saBranch = value;
			}
		}

		public string SALocation
		{
			get
			{
				return saLocation;
			}
			set
			{
				saLocation = value;
			}
		}

		public string SAStorageBin
		{
			get
			{
				return saStorageBin;
			}
			set
			{
				saStorageBin = value;
			}
		}

		public string VoucherTime
		{
			get
			{
				return voucherTime;
			}
			set
			{
				voucherTime = value;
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

		/// <summary>
		/// This setter notifies but the ServiceChargeRate setter below does not, so a bound rate
		/// column will not refresh on its own.
		/// </summary>
		public decimal ServiceCharges
		{
			get
			{
				return serviceCharges;
			}
			set
			{
				serviceCharges = value;
				FireProperyChanged("ServiceCharges");
			}
		}

		public decimal ServiceChargeRate
		{
			get
			{
				return serviceChargeRate;
			}
			set
			{
				serviceChargeRate = value;
			}
		}

		public string STAccount
		{
			get
			{
				return stAccount;
			}
			set
			{
				stAccount = value;
			}
		}

		/// <summary>
		/// The property name's casing differs from the backing field shedCessAccount. The string
		/// passed to FireProperyChanged matches the property name, which is what a binding listens
		/// for.
		/// </summary>
		public string SHEdCessAccount
		{
			get
			{
				return shedCessAccount;
			}
			set
			{
				shedCessAccount = value;
				FireProperyChanged("SHEdCessAccount");
			}
		}

		public string EdCessAccount
		{
			get
			{
				return edCessAccount;
			}
			set
			{
				edCessAccount = value;
				FireProperyChanged("EdCessAccount");
			}
		}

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

		public decimal EdCessRate
		{
			get
			{
				return edCessRate;
			}
			set
			{
				edCessRate = value;
			}
		}

		public decimal SHEdCessRate
		{
			get
			{
				return shedCessRate;
			}
			set
			{
				shedCessRate = value;
			}
		}

		public decimal SHEdCess
		{
			get
			{
				return shedCess;
			}
			set
			{
				shedCess = value;
				FireProperyChanged("SHEdCess");
			}
		}

		public int TotalBillsCount
		{
			get
			{
				return totalBillsCount;
			}
			set
			{
				totalBillsCount = value;
				FireProperyChanged("TotalBillsCount");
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
				FireProperyChanged("TotalBillsValue");
			}
		}

		public string BillNos
		{
			get
			{
				return billNos;
			}
			set
			{
				billNos = value;
			}
		}

		/// <summary>
		/// An auto-property with no backing field in the list above and no notification. It starts
		/// at 0.
		/// </summary>
		public int RNo
		{
			get;
			set;
		}

		public string Reason
		{
			get
			{
				return reason;
			}
			set
			{
				reason = value;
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

		/// <summary>
		/// Only "FromDate" is raised. The formatted companions below are computed on read but get
		/// no event of their own, so a view bound only to one of them will not refresh when
		/// FromDate changes.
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
				FireProperyChanged("FromDate");
			}
		}

		/// <summary>
		/// The pattern is fixed, but formatting uses the current culture's calendar. For a date on
		/// day 5 of month 3, this gives the year followed by "-03-05".
		/// </summary>
		public string FromDateAsyyyyMMdd => FromDate.ToString("yyyy-MM-dd");

		/// <summary>
		/// Day first: the same day-5, month-3 date becomes "05-03-" followed by the year.
		/// </summary>
		public string FromDateAsddMMyyyy => FromDate.ToString("dd-MM-yyyy");

		/// <summary>
		/// Month first: the same date becomes "03-05-" followed by the year. It is easy to confuse
		/// with the day-first form when both come out as text.
		/// </summary>
		public string FromDateAsMMddyyyy => FromDate.ToString("MM-dd-yyyy");

		/// <summary>
		/// Uses the same pattern as FromDateAsyyyyMMdd, so the two always return identical text.
		/// </summary>
		public string FromDateAsString => FromDate.ToString("yyyy-MM-dd");

		/// <summary>
		/// Raises only "ToDate". Unlike FromDate, it has a single formatted companion.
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

		public string ToDateAsyyyyMMdd => ToDate.ToString("yyyy-MM-dd");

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

		public string KOTNo
		{
			get
			{
				return kotNo;
			}
			set
			{
				kotNo = value;
			}
		}

		public string Section
		{
			get
			{
				return section;
			}
			set
			{
				section = value;
			}
		}

		/// <summary>
		/// The property name differs from its backing field, which is named table.
		/// </summary>
		public string TableNo
		{
			get
			{
				return table;
			}
			set
			{
				table = value;
			}
		}

		public string TableTransfer
		{
			get
			{
				return tableTransfer;
			}
			set
			{
				tableTransfer = value;
			}
		}

		public string Captain
		{
			get
			{
				return captain;
			}
			set
			{
				captain = value;
			}
		}

		public string Waiter
		{
			get
			{
				return waiter;
			}
			set
			{
				waiter = value;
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

		public string Unit
		{
			get
			{
				return unit;
			}
			set
			{
				unit = value;
			}
		}

		/// <summary>
		/// CF and QtyInBase are stored separately. Setting CF does not recompute QtyInBase from
		/// Qty.
		/// </summary>
		public decimal CF
		{
			get
			{
				return cf;
			}
			set
			{
				cf = value;
				FireProperyChanged("CF");
			}
		}

		public decimal QtyInBase
		{
			get
			{
				return qtyInBase;
			}
			set
			{
				qtyInBase = value;
				FireProperyChanged("QtyInBase");
			}
		}

		/// <summary>
		/// Notifies, but the Rate setter below does not. A rate change alone will not refresh a
		/// bound view.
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
				FireProperyChanged("Qty");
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

		public decimal GrossMDisc
		{
			get
			{
				return grossMDisc;
			}
			set
			{
				grossMDisc = value;
				FireProperyChanged("GrossMDisc");
			}
		}

		public decimal CancelQty
		{
			get
			{
				return cancelQty;
			}
			set
			{
				cancelQty = value;
				FireProperyChanged("CancelQty");
			}
		}

		public decimal KOTQty
		{
			get
			{
				return kotQty;
			}
			set
			{
				kotQty = value;
				FireProperyChanged("KOTQty");
			}
		}

		public decimal BalanceQty
		{
			get
			{
				return balanceQty;
			}
			set
			{
				balanceQty = value;
				FireProperyChanged("BalanceQty");
			}
		}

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

		public decimal DiscAmt
		{
			get
			{
				return discAmt;
			}
			set
			{
				discAmt = value;
				FireProperyChanged("DiscAmt");
			}
		}

		public decimal VATAmt
		{
			get
			{
				return vatAmt;
			}
			set
			{
				vatAmt = value;
				FireProperyChanged("VATAmt");
			}
		}

		/// <summary>
		/// VATRate notifies, while STRate further down does not.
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
				FireProperyChanged("VATRate");
			}
		}

		public decimal NetAmount
		{
			get
			{
				return netAmount;
			}
			set
			{
				netAmount = value;
				FireProperyChanged("NetAmount");
			}
		}

		public decimal STRate
		{
			get
			{
				return stRate;
			}
			set
			{
				stRate = value;
			}
		}

		public decimal STAmount
		{
			get
			{
				return stAmount;
			}
			set
			{
				stAmount = value;
				FireProperyChanged("STAmount");
			}
		}

		public decimal RoundoffAmt
		{
			get
			{
				return roundoffAmt;
			}
			set
			{
				roundoffAmt = value;
				FireProperyChanged("RoundoffAmt");
			}
		}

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
		/// The cash, card, refund and net cash setters all notify. NetCash is not computed from the
		/// other three and must be assigned explicitly.
		/// </summary>
		public decimal Cash
		{
			get
			{
				return cash;
			}
			set
			{
				cash = value;
				FireProperyChanged("Cash");
			}
		}

		public decimal Card
		{
			get
			{
				return card;
			}
			set
			{
				card = value;
				FireProperyChanged("Card");
			}
		}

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

		public decimal NetCash
		{
			get
			{
				return netCash;
			}
			set
			{
				netCash = value;
				FireProperyChanged("NetCash");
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

		public string SalesAccount
		{
			get
			{
				return salesAccount;
			}
			set
			{
				salesAccount = value;
				FireProperyChanged("SalesAccount");
			}
		}

		public string VATAccount
		{
			get
			{
				return vATAccount;
			}
			set
			{
				vATAccount = value;
				FireProperyChanged("VATAccount");
			}
		}

		public string RoundoffAccount
		{
			get
			{
				return roundoffAccount;
			}
			set
			{
				roundoffAccount = value;
				FireProperyChanged("RoundoffAccount");
			}
		}

		public string CardAccount
		{
			get
			{
				return cardAccount;
			}
			set
			{
				cardAccount = value;
				FireProperyChanged("CardAccount");
			}
		}

		public string CashAccount
		{
			get
			{
				return cashAccount;
			}
			set
			{
				cashAccount = value;
				FireProperyChanged("CashAccount");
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
				FireProperyChanged("Disc");
			}
		}

		public decimal VAT
		{
			get
			{
				return vAT;
			}
			set
			{
				vAT = value;
				FireProperyChanged("VAT");
			}
		}

		public decimal ServiceTax
		{
			get
			{
				return serviceTax;
			}
			set
			{
				serviceTax = value;
				FireProperyChanged("ServiceTax");
			}
		}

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
		/// FireProperyChanged raises this event. Whether any handler is attached also decides
		/// whether its null and Wastage corrections run at all.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Does nothing itself; every default comes from the field initializers, which run before
		/// this body.
		/// </summary>
		public DynamicRestaurantReportData()
		{
		}

		/// <summary>
		/// Raises the event, then repairs a few values by assigning them through their own setters.
		/// Those setters call back into this method, so a correction produces a second event for
		/// the same name. Each repair ends after one extra round, because the repaired value no
		/// longer meets its condition.
		/// </summary>
		private void FireProperyChanged(string propertyName)
		{
			// With no subscriber, the method returns at once. Null CommonMstData values and
			// Wastage above 100 then stay as assigned. Every call in this class passes a non-empty
			// literal name.
			if (this.PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
			{
				// Raised before any correction, so handlers first see the raw value, such as null
				// or 150, and then a second event with the corrected one.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				// Matching uses exact strings. If one of these properties is renamed, the literal
				// here and the one in its setter must change together, or the correction silently
				// stops running.
				if (propertyName == "User")
				{
					if (User == null)
					{
						// Goes through the User setter, which calls this method again with "User".
						// The value is no longer null, so that inner call only raises the event.
						User = new CommonMstData();
					}
				}
				else if (propertyName == "Department")
				{
					if (Department == null)
					{
						// Department is handled the same way as User, with one extra event
						// carrying the new instance.
						Department = new CommonMstData();
					}
				}
				else if (propertyName == "HeaderProductList")
				{
					if (HeaderProductList == null)
					{
						// HeaderProductList is handled the same way as User.
						HeaderProductList = new CommonMstData();
					}
				}
				else if (propertyName == "HeaderBranchList")
				{
					if (HeaderBranchList == null)
					{
						// HeaderBranchList is handled the same way as User.
						HeaderBranchList = new CommonMstData();
					}
				}
				else if (propertyName == "Account")
				{
					if (Account == null)
					{
						// Account is handled the same way as User.
						Account = new CommonMstData();
					}
				}
				else if (propertyName == "HeaderPriceList")
				{
					if (HeaderPriceList == null)
					{
						// HeaderPriceList is handled the same way as User.
						HeaderPriceList = new CommonMstData();
					}
				}
				else if (propertyName == "Wastage" && Wastage > 100m)
				{
					// For example, with a handler attached, setting Wastage to 150 raises
					// "Wastage" with 150, then this line stores 0 and raises "Wastage" again.
					// Values of exactly 100, or negative values, are left as they are.
					Wastage = 0m;
				}
			}
		}
	}
}
