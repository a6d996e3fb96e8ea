/*
 * Holds the header of one KOT entry (branch, section, table, staff, accounts, price list, tax and
 * billing flags, customer details) as bindable properties that raise PropertyChanged. Nearly every
 * setter stores its value and then calls FirePropertyChanged, which raises the event and then
 * reacts by property name. A null object is replaced by an empty one, a table picks its section, a
 * section picks its price list, and a new price list re-rates the order lines. Tax-related flags
 * recompute line tax rates, and Branch or Party pull master data through MasterPropertiesHelper.
 * The reactions reach into the owning KOTViewModel's current line, line collections and summary,
 * so that view model must hold them before these setters run.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Each notifying setter assigns its field first and notifies second, so any handler, and the
    /// cascades inside FirePropertyChanged, read the new value through the property.
    /// </summary>
    public class KOTHeaderData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Used only by the constructor, to fetch the server date once.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Shared with the rest of the screen: FirePropertyChanged and the private recalculation
        /// methods read and change its _bodyData, _bodyDataSource, _kotSummaryBodyDataSource,
        /// _kotSplitBodyDataSource, _summaryData and SectionList.
        /// </summary>
        private KOTViewModel _viewModel;
        /// <summary>
        /// The DateTime.Now initializer is only a placeholder; the constructor overwrites it with
        /// the server date.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Starts null here; the constructor gives it an empty CommonMstData so Branch reads are
        /// non-null from the start.
        /// </summary>
        private CommonMstData branch;
        /// <summary>
        /// The Branch* strings below start empty and are refilled together by SetBranchAddressInfo,
        /// SetBranchRegistrationInfoData and SetBranchBankInfoData whenever Branch is set.
        /// </summary>
        private string branchCountry = string.Empty;
        private string branchAltMobileNo = string.Empty;
        private string branchAltEmail = string.Empty;
        private string branchAccountNo1 = string.Empty;
        private string branchBankName1 = string.Empty;
        private string branchDetails1 = string.Empty;
        private string branchAccountNo2 = string.Empty;
        private string branchBankName2 = string.Empty;
        private string branchDetails2 = string.Empty;
        private string branchAccountNo3 = string.Empty;
        private string branchBankName3 = string.Empty;
        private string branchDetails3 = string.Empty;
        private string branchAddress1 = string.Empty;
        private string branchAddress2 = string.Empty;
        private string branchAddress3 = string.Empty;
        private string branchCity = string.Empty;
        private string branchMobileNo = string.Empty;
        private string branchPIN = string.Empty;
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
        /// Section, SectionTransfer, TableNo and TableTransferNo have no initializer; the
        /// constructor assigns empty instances to them.
        /// </summary>
        private PartyMstData section;
        private PartyMstData sectionTransfer;
        private string customerName = string.Empty;
        private string mobile = string.Empty;
        /// <summary>
        /// Initialized here and again in the constructor; the constructor's instance is the one
        /// kept.
        /// </summary>
        private PartyMstData sectionData = new PartyMstData();
        private PartyMstData sectionDataForConfiguration = new PartyMstData();
        /// <summary>
        /// Counters and totals for running and pending tables and bills are stored only; no
        /// reaction in this class depends on them.
        /// </summary>
        private int runningTables = 0;
        private int isRoom = 0;
        private int otp = 0;
        private PartyMstData tableNo;
        private PartyMstData tableTransferNo;
        private string address = string.Empty;
        private string kotUser = string.Empty;
        private int multiSplit = 0;
        private int multiSplitTransfer = 0;
        private int noOfPersons = 0;
        private int isComplimentary = 0;
        /// <summary>
        /// Several flags come in pairs with a ForConfiguration twin. The twins are stored and
        /// notified on their own, and nothing in this class copies values between a flag and its
        /// twin.
        /// </summary>
        private int isComplimentaryforConfiguration = 0;
        private int itemTransfer = 0;
        private long itemTransferTransId = 0L;
        private int manualVoucher = 0;
        private int isBillWiseSplit = 0;
        private int isItemWiseSplit = 0;
        private int isBillWiseSplitForConfiguration = 0;
        private int isItemWiseSplitForConfiguration = 0;
        private int isCVST = 0;
        private int isCVSTForConfiguration = 0;
        private int isNoCharge = 0;
        private int isNoChargeforConfiguration = 0;
        /// <summary>
        /// A percentage. FirePropertyChanged resets values above 100 to 0 and then re-prices the
        /// lines.
        /// </summary>
        private decimal ncPercentage = 0;
        private decimal ncPercentageForConfiguration = 0;
        private int isCreditBill = 0;
        private int isCreditBillforConfiguration = 0;
        private int isCSTG = 0;
        private int isCSTGForConfiguration = 0;
        private int isSPOSAP = 0;
        private int isSPOSAPForConfiguration = 0;
        private int isCGSC = 0;
        private int isCGSCForConfiguration = 0;
        /// <summary>
        /// Changing this makes every body and KOT summary line that has a product recompute its tax
        /// rates.
        /// </summary>
        private bool inclusive = false;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string refBillNo = string.Empty;
        private CommonMstData location;
        private CommonMstData waiter;
        private CommonMstData captain;
        private CommonMstData taxType;
        private CommonMstData priceList;
        private string remarks = string.Empty;
        private string lastVNo = string.Empty;
        /// <summary>
        /// These accounts are created at declaration, so they are non-null even before the
        /// constructor body runs. Setting any of them to null is turned back into an empty object.
        /// </summary>
        private CommonMstData vatAccount = new CommonMstData();
        private CommonMstData roundoffAccount = new CommonMstData();
        private CommonMstData cashAccount = new CommonMstData();
        private CommonMstData cardAccount = new CommonMstData();
        private CommonMstData party = new CommonMstData();
        private CommonMstData salesAccount = new CommonMstData();
        private CommonMstData stAccount = new CommonMstData();
        private CommonMstData shedCessAccount = new CommonMstData();
        private CommonMstData edCessAccount = new CommonMstData();
        private CommonMstData taxClass = new CommonMstData();
        /// <summary>
        /// Changing this recomputes tax rates on every line of the body, KOT summary and KOT split
        /// collections.
        /// </summary>
        private bool itemWiseST = false;
        private CommonMstData storageBin = new CommonMstData();
        /// <summary>
        /// Payment mode switch read by FirePropertyChanged: 1 puts the bill value on card, any
        /// other value puts it on cash.
        /// </summary>
        private int cardChecked = 0;
        private CommonMstData currency = new CommonMstData();
        private string customer = string.Empty;
        private string mobileNo = string.Empty;
        private string email = string.Empty;
        /// <summary>
        /// Both dates are overwritten by the server date in the constructor, and again from the CRM
        /// record whenever Party is set.
        /// </summary>
        private DateTime doB = DateTime.Now;
        private DateTime marriageAnniversary = DateTime.Now;
        private CommonMstData priceListForConfiguration = new CommonMstData();
        private int isRoomForConfiguration = 0;
        private CommonMstData loyalityAccount = new CommonMstData();
        /// <summary>
        /// The constructor leaves this one alone, so it keeps the local clock time of construction.
        /// </summary>
        private DateTime dueDate = DateTime.Now;
        /// <summary>
        /// Filled when Party is set: the balance from the account balance lookup, the limit from
        /// the party's account preferences.
        /// </summary>
        private Decimal partyBalance = default(decimal);
        private Decimal partyCreditLimit = default(decimal);
        private int cardCheckedForConfiguration = 0;
        private CommonMstData exchangeRateType = new CommonMstData();
        private CommonMstData costCentre = new CommonMstData();
        private CommonMstData split = new CommonMstData();
        private CommonMstData splitTransfer = new CommonMstData();
        private string againsetTransIds = string.Empty;
        private CommonMstData division = new CommonMstData();
        private CommonMstData room = new CommonMstData();
        private int pendingTables = 0;
        private Decimal runningBills = default(Decimal);
        private Decimal pendingBills = default(Decimal);
        private string lcardNo = string.Empty;

        /// <summary>
        /// Master data lookups by Id, used by the Branch and Party reactions.
        /// </summary>
        MasterPropertiesHelper _mph;
        /// <summary>
        /// Like most object-valued properties here, a null assigned to this is replaced by an empty
        /// CommonMstData during the notification, so readers never keep a null.
        /// </summary>
        public CommonMstData CostCentre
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
        public CommonMstData ExchangeRateType
        {
            get
            {
                return exchangeRateType;
            }
            set
            {
                exchangeRateType = value;
                FirePropertyChanged("ExchangeRateType");
            }
        }
        public Decimal PartyBalance
        {
            get
            {
                return partyBalance;
            }
            set
            {
                partyBalance = value;
                FirePropertyChanged("PartyBalance");
            }
        }
        public Decimal PartyCreditLimit
        {
            get
            {
                return partyCreditLimit;
            }
            set
            {
                partyCreditLimit = value;
                FirePropertyChanged("PartyCreditLimit");
            }
        }
        public DateTime DueDate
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
        /// <summary>
        /// Read-only view of DueDate. The hyphens in the format are literal, so the result does not
        /// depend on culture separators, and no change notification is raised under this name.
        /// </summary>
        public string DueDateAsyyyyMMdd
        {
            get
            {
                return dueDate.ToString("yyyy-MM-dd");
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
        public int IsCreditBill
        {
            get
            {
                return isCreditBill;
            }
            set
            {
                isCreditBill = value;
                FirePropertyChanged("IsCreditBill");
            }
        }
        public int IsCreditBillforConfiguration
        {
            get
            {
                return isCreditBillforConfiguration;
            }
            set
            {
                isCreditBillforConfiguration = value;
                FirePropertyChanged("IsCreditBillforConfiguration");
            }
        }
        /// <summary>
        /// Setting this re-prices lines only when IsNoCharge is above 0. Example: OriginalRate 200
        /// and 25 gives Rate 200 - 200*25/100 = 150; 100 gives 0.
        /// </summary>
        public decimal NCPercentage
        {
            get
            {
                return ncPercentage;
            }
            set
            {
                ncPercentage = value;
                FirePropertyChanged("NCPercentage");
            }
        }
        public decimal NCPercentageForConfiguration
        {
            get
            {
                return ncPercentageForConfiguration;
            }
            set
            {
                ncPercentageForConfiguration = value;
                FirePropertyChanged("NCPercentageForConfiguration");
            }
        }
        public int ManualVoucher
        {
            get
            {
                return manualVoucher;
            }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }
        public long ItemTransferTransId
        {
            get
            {
                return itemTransferTransId;
            }
            set
            {
                itemTransferTransId = value;
                FirePropertyChanged("ItemTransfer");
            }
        }
        public int ItemTransfer
        {
            get
            {
                return itemTransfer;
            }
            set
            {
                itemTransfer = value;
                FirePropertyChanged("ItemTransfer");
            }
        }
        public int IsComplimentaryforConfiguration
        {
            get
            {
                return isComplimentaryforConfiguration;
            }
            set
            {
                isComplimentaryforConfiguration = value;
                FirePropertyChanged("IsComplimentaryforConfiguration");
            }
        }
        public int IsComplimentary
        {
            get
            {
                return isComplimentary;
            }
            set
            {
                isComplimentary = value;
                FirePropertyChanged("IsComplimentary");
            }
        }
        public int NoOfPersons
        {
            get
            {
                return noOfPersons;
            }
            set
            {
                noOfPersons = value;
                FirePropertyChanged("NoOfPersons");
            }
        }
        public int MultiSplitTransfer
        {
            get
            {
                return multiSplitTransfer;
            }
            set
            {
                multiSplitTransfer = value;
                FirePropertyChanged("MultiSplitTransfer");
            }
        }
        public int MultiSplit
        {
            get
            {
                return multiSplit;
            }
            set
            {
                multiSplit = value;
                FirePropertyChanged("MultiSplit");
            }
        }
        public string KOTUser
        {
            get
            {
                return kotUser;
            }
            set
            {
                kotUser = value;
                FirePropertyChanged("KOTUser");
            }
        }
        public string AgainsetTransIds
        {
            get
            {
                return againsetTransIds;
            }
            set
            {
                againsetTransIds = value;
                FirePropertyChanged("AgainsetTransIds");
            }
        }
        public CommonMstData SplitTransfer
        {
            get
            {
                return splitTransfer;
            }
            set
            {
                splitTransfer = value;
                FirePropertyChanged("SplitTransfer");
            }
        }
        public CommonMstData Split
        {
            get
            {
                return split;
            }
            set
            {
                split = value;
                FirePropertyChanged("Split");
            }
        }
        public CommonMstData Division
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
        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value;
                FirePropertyChanged("Address");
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
                FirePropertyChanged("CustomerName");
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
                FirePropertyChanged("Mobile");
            }
        }
        public int IsRoom
        {
            get
            {
                return isRoom;
            }
            set
            {
                isRoom = value;
                FirePropertyChanged("IsRoom");
            }
        }
        public int OTP
        {
            get
            {
                return otp;
            }
            set
            {
                otp = value;
                FirePropertyChanged("OTP");
            }
        }
        public CommonMstData Room
        {
            get
            {
                return room;
            }
            set
            {
                room = value;
                FirePropertyChanged("Room");
            }
        }
        public int RunningTables
        {
            get
            {
                return runningTables;
            }
            set
            {
                runningTables = value;
                FirePropertyChanged("RunningTables");
            }
        }
        public int PendingTables
        {
            get
            {
                return pendingTables;
            }
            set
            {
                pendingTables = value;
                FirePropertyChanged("PendingTables");
            }
        }
        public Decimal RunningBills
        {
            get
            {
                return runningBills;
            }
            set
            {
                runningBills = value;
                FirePropertyChanged("RunningBills");
            }
        }
        public Decimal PendingBills
        {
            get
            {
                return pendingBills;
            }
            set
            {
                pendingBills = value;
                FirePropertyChanged("PendingBills");
            }
        }
        /// <summary>
        /// Derived from TableNo's base record and empty when TableNo or its BaseData is null. It
        /// raises no notification of its own.
        /// </summary>
        public string TableDescription
        {
            get
            {
                if(TableNo != null && TableNo.BaseData != null)
                {
                    return TableNo.BaseData.Description;
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Same null rule as TableDescription, giving the table's code or an empty string.
        /// </summary>
        public string TableCode
        {
            get
            {
                if (TableNo != null && TableNo.BaseData != null)
                {
                    return TableNo.BaseData.Code;
                }
                return string.Empty;
            }
        }
        public PartyMstData SectionData
        {
            get
            {
                return sectionData;
            }
            set
            {
                sectionData = value;
                FirePropertyChanged("SectionData");
            }
        }
        public PartyMstData SectionDataForConfiguration
        {
            get
            {
                return sectionDataForConfiguration;
            }
            set
            {
                sectionDataForConfiguration = value;
                FirePropertyChanged("SectionDataForConfiguration");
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
        /// <summary>
        /// Year-first text of DOB for callers that need a fixed, culture-independent layout.
        /// MarriageAnniversaryAsString below works the same way.
        /// </summary>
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
        /// <summary>
        /// Setting this moves the summary's bill value wholly to Card or to Cash; see the
        /// CardChecked case in FirePropertyChanged.
        /// </summary>
        public int CardChecked
        {
            get
            {
                return cardChecked;
            }
            set
            {
                cardChecked = value;
                FirePropertyChanged("CardChecked");
            }
        }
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
        public string LCardNo
        {
            get
            {
                return lcardNo;
            }
            set
            {
                lcardNo = value;
                FirePropertyChanged("LCardNo");
            }
        }
        public CommonMstData EdCessAccount
        {
            get
            {
                return edCessAccount;
            }
            set
            {
                edCessAccount = value;
                FirePropertyChanged("EdCessAccount");
            }
        }
        public CommonMstData SHEdCessAccount
        {
            get
            {
                return shedCessAccount;
            }
            set
            {
                shedCessAccount = value;
                FirePropertyChanged("SHEdCessAccount");
            }
        }
        public CommonMstData STAccount
        {
            get
            {
                return stAccount;
            }
            set
            {
                stAccount = value;
                FirePropertyChanged("STAccount");
            }
        }
        public bool ItemWiseST
        {
            get
            {
                return itemWiseST;
            }
            set
            {
                itemWiseST = value;
                FirePropertyChanged("ItemWiseST");
            }
        }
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
        public CommonMstData Party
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
        public CommonMstData SalesAccount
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
        public CommonMstData RoundoffAccount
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
        public CommonMstData VATAccount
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
        /// <summary>
        /// These voucher properties are plain auto-properties and raise no PropertyChanged, so
        /// nothing reacts when they change.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }
        public int IsBillWiseSplit
        {
            get
            {
                return isBillWiseSplit;
            }
            set
            {
                isBillWiseSplit = value;
                FirePropertyChanged("IsBillWiseSplit");
            }
        }
        public int IsItemWiseSplit
        {
            get
            {
                return isItemWiseSplit;
            }
            set
            {
                isItemWiseSplit = value;
                FirePropertyChanged("IsItemWiseSplit");
            }
        }
        public int IsBillWiseSplitForConfiguration
        {
            get
            {
                return isBillWiseSplitForConfiguration;
            }
            set
            {
                isBillWiseSplitForConfiguration = value;
                FirePropertyChanged("IsBillWiseSplitForConfiguration");
            }
        }
        public int IsItemWiseSplitForConfiguration
        {
            get
            {
                return isItemWiseSplitForConfiguration;
            }
            set
            {
                isItemWiseSplitForConfiguration = value;
                FirePropertyChanged("IsItemWiseSplitForConfiguration");
            }
        }
        public int IsCVST
        {
            get
            {
                return isCVST;
            }
            set
            {
                isCVST = value;
                FirePropertyChanged("IsCVST");
            }
        }
        public int IsCVSTForConfiguration
        {
            get
            {
                return isCVSTForConfiguration;
            }
            set
            {
                isCVSTForConfiguration = value;
                FirePropertyChanged("IsCVSTForConfiguration");
            }
        }
        /// <summary>
        /// Setting this flag alone does not re-price lines. The no-charge discount is applied only
        /// when NCPercentage is set while this is above 0.
        /// </summary>
        public int IsNoCharge
        {
            get
            {
                return isNoCharge;
            }
            set
            {
                isNoCharge = value;
                FirePropertyChanged("IsNoCharge");
            }
        }
        public int IsNoChargeForConfiguration
        {
            get
            {
                return isNoChargeforConfiguration;
            }
            set
            {
                isNoChargeforConfiguration = value;
                FirePropertyChanged("IsNoChargeForConfiguration");
            }
        }
        public int IsCGSC
        {
            get
            {
                return isCGSC;
            }
            set
            {
                isCGSC = value;
                FirePropertyChanged("IsCGSC");
            }
        }
        public int IsCGSCForConfiguration
        {
            get
            {
                return isCGSCForConfiguration;
            }
            set
            {
                isCGSCForConfiguration = value;
                FirePropertyChanged("IsCGSCForConfiguration");
            }
        }
        /// <summary>
        /// Setting the date makes the current line and every body and KOT summary line re-run their
        /// Product handling, so date-dependent product data is refreshed.
        /// </summary>
        public DateTime Date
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
        /// The same day as year-first, day-first and month-first text. The hyphens are literal in
        /// each pattern.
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
        /// <summary>
        /// Setting a branch loads its address, registration and bank records and copies them into
        /// the Branch* properties, each raising its own notification.
        /// </summary>
        public CommonMstData Branch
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
        public string BranchCountry
        {
            get
            {
                return branchCountry;
            }
            set
            {
                branchCountry = value;
                FirePropertyChanged("BranchCountry");
            }
        }
        public string BranchAltMobileNo
        {
            get
            {
                return branchAltMobileNo;
            }
            set
            {
                branchAltMobileNo = value;
                FirePropertyChanged("BranchAltMobileNo");
            }
        }
        public string BranchAltEmail
        {
            get
            {
                return branchAltEmail;
            }
            set
            {
                branchAltEmail = value;
                FirePropertyChanged("BranchAltEmail");
            }
        }
        public string BranchAccountNo1
        {
            get
            {
                return branchAccountNo1;
            }
            set
            {
                branchAccountNo1 = value;
                FirePropertyChanged("BranchAccountNo1");
            }
        }
        public string BranchBankName1
        {
            get
            {
                return branchBankName1;
            }
            set
            {
                branchBankName1 = value;
                FirePropertyChanged("BranchBankName1");
            }
        }
        public string BranchDetails1
        {
            get
            {
                return branchDetails1;
            }
            set
            {
                branchDetails1 = value;
                FirePropertyChanged("BranchDetails1");
            }
        }
        public string BranchAccountNo2
        {
            get
            {
                return branchAccountNo2;
            }
            set
            {
                branchAccountNo2 = value;
                FirePropertyChanged("BranchAccountNo2");
            }
        }
        public string BranchBankName2
        {
            get
            {
                return branchBankName2;
            }
            set
            {
                branchBankName2 = value;
                FirePropertyChanged("BranchBankName2");
            }
        }
        public string BranchDetails2
        {
            get
            {
                return branchDetails2;
            }
            set
            {
                branchDetails2 = value;
                FirePropertyChanged("BranchDetails2");
            }
        }
        public string BranchAccountNo3
        {
            get
            {
                return branchAccountNo3;
            }
            set
            {
                branchAccountNo3 = value;
                FirePropertyChanged("BranchAccountNo3");
            }
        }
        public string BranchBankName3
        {
            get
            {
                return branchBankName3;
            }
            set
            {
                branchBankName3 = value;
                FirePropertyChanged("BranchBankName3");
            }
        }
        public string BranchDetails3
        {
            get
            {
                return branchDetails3;
            }
            set
            {
                branchDetails3 = value;
                FirePropertyChanged("BranchDetails3");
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
        public string BranchAddress3
        {
            get
            {
                return branchAddress3;
            }
            set
            {
                branchAddress3 = value;
                FirePropertyChanged("BranchAddress3");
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
        /// Setting a section can replace PriceList with the section's preferred price list, which
        /// in turn re-rates the lines.
        /// </summary>
        public PartyMstData Section
        {
            get
            {
                return section;
            }
            set
            {
                section = value;
                FirePropertyChanged("Section");
            }
        }
        public PartyMstData SectionTransfer
        {
            get
            {
                return sectionTransfer;
            }
            set
            {
                sectionTransfer = value;
                FirePropertyChanged("SectionTransfer");
            }
        }
        /// <summary>
        /// Setting a table can choose the Section, and through it the PriceList, from the table's
        /// preferences.
        /// </summary>
        public PartyMstData TableNo
        {
            get
            {
                return tableNo;
            }
            set
            {
                tableNo = value;
                FirePropertyChanged("TableNo");
            }
        }
        /// <summary>
        /// Mirrors TableNo but only drives SectionTransfer. SectionTransfer's own reaction does
        /// nothing beyond the null replacement, so a transfer table never changes PriceList.
        /// </summary>
        public PartyMstData TableTransferNo
        {
            get
            {
                return tableTransferNo;
            }
            set
            {
                tableTransferNo = value;
                FirePropertyChanged("TableTransferNo");
            }
        }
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
        public CommonMstData Waiter
        {
            get
            {
                return waiter;
            }
            set
            {
                waiter = value;
                FirePropertyChanged("Waiter");
            }
        }
        public CommonMstData Captain
        {
            get
            {
                return captain;
            }
            set
            {
                captain = value;
                FirePropertyChanged("Captain");
            }
        }
        public CommonMstData TaxType
        {
            get
            {
                return taxType;
            }
            set
            {
                taxType = value;
                FirePropertyChanged("TaxType");
            }
        }
        /// <summary>
        /// Setting this re-rates the current line and every body and KOT summary line whose product
        /// Id is above 0.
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
        public CommonMstData PriceListForConfiguration
        {
            get
            {
                return priceListForConfiguration;
            }
            set
            {
                priceListForConfiguration = value;
                FirePropertyChanged("PriceListForConfiguration");
            }
        }
        public int IsRoomForConfiguration
        {
            get
            {
                return isRoomForConfiguration;
            }
            set
            {
                isRoomForConfiguration = value;
                FirePropertyChanged("IsRoomForConfiguration");
            }
        }
        public int IsCSTG
        {
            get
            {
                return isCSTG;
            }
            set
            {
                isCSTG = value;
                FirePropertyChanged("IsCSTG");
            }
        }
        public int IsCSTGForConfiguration
        {
            get
            {
                return isCSTGForConfiguration;
            }
            set
            {
                isCSTGForConfiguration = value;
                FirePropertyChanged("IsCSTGForConfiguration");
            }
        }
        public int IsSPOSAP
        {
            get
            {
                return isSPOSAP;
            }
            set
            {
                isSPOSAP = value;
                FirePropertyChanged("IsSPOSAP");
            }
        }
        public int IsSPOSAPForConfiguration
        {
            get
            {
                return isSPOSAPForConfiguration;
            }
            set
            {
                isSPOSAPForConfiguration = value;
                FirePropertyChanged("IsSPOSAPForConfiguration");
            }
        }
        public int CardCheckedForConfiguration
        {
            get
            {
                return cardCheckedForConfiguration;
            }
            set
            {
                cardCheckedForConfiguration = value;
                FirePropertyChanged("CardCheckedForConfiguration");
            }
        }

        #endregion
        /// <summary>
        /// The empty delegate keeps the event non-null, so raising it works with no subscribers.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Fields are assigned directly rather than through the properties, so construction raises
        /// no notifications and starts none of the cascades in FirePropertyChanged, such as Branch
        /// master lookups or line re-rating.
        /// </summary>
        public KOTHeaderData(KOTViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
            _mph = new MasterPropertiesHelper();
            // One server round trip supplies the header date and the starting DOB and anniversary,
            // so all three agree with the server clock rather than the local one.
            var serverDate = lh.GetServerDate();
            date = serverDate;
            doB = serverDate;
            marriageAnniversary = serverDate;
            // Empty instances let bindings and the cascades dereference these objects without null
            // checks until real selections arrive.
            branch = new CommonMstData();
            section = new PartyMstData();
            sectionData = new PartyMstData();
            sectionTransfer = new PartyMstData();
            tableNo = new PartyMstData();
            tableTransferNo = new PartyMstData();
            location = new CommonMstData();
            waiter = new CommonMstData();
            captain = new CommonMstData();
            taxType = new CommonMstData();
            priceList = new CommonMstData();
            division = new CommonMstData();
            room = new CommonMstData();
        }
        #region Method
        /// <summary>
        /// Raises PropertyChanged first and then runs the reaction chosen by propertyName. Many
        /// reactions assign through other setters, which re-enter this method, so one change can
        /// fan out, for example TableNo to Section to PriceList to a re-rate of every line. Null
        /// replacement re-enters too: assigning an empty object fires the same name again, now
        /// non-null, and then the outer call goes on with the rest of its branch.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no reaction.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners hear about the change before the reactions below run, so values
                    // derived from it arrive later as separate notifications.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Section")
                    {
                        if (Section == null)
                        {
                            Section = new PartyMstData();
                        }
                        // Only a section whose preferences name a price list with Id above 0
                        // overrides PriceList; otherwise the current price list stays. The nested
                        // PriceList notification then re-rates the lines.
                        if (section.PreferencesData.PriceList != null && section.PreferencesData.PriceList.Id > 0)
                        {
                            PriceList = section.PreferencesData.PriceList;
                        }
                    }
                    else if (propertyName == "SectionTransfer")
                    {
                        if (SectionTransfer == null)
                        {
                            SectionTransfer = new PartyMstData();
                        }
                    }
                    else if (propertyName == "LoyalityAccount")
                    {
                        if (LoyalityAccount == null)
                        {
                            LoyalityAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TableNo")
                    {
                        if (TableNo == null)
                        {
                            TableNo = new PartyMstData();
                        }
                        // Nothing happens unless the table's preferences carry a price list with
                        // Id above 0; then that Id is matched against section Ids.
                        if (tableNo.PreferencesData.PriceList != null && tableNo.PreferencesData.PriceList.Id > 0)
                        {
                            // The lambda reads the tableNo field, the value just assigned. If
                            // several sections match, the first in SectionList order wins.
                            var result = _viewModel.SectionList.Where(sd => sd.BaseData.Id.Equals(tableNo.PreferencesData.PriceList.Id));
                            var sectionData = result.ToList();
                            if (sectionData.Count > 0)
                            {
                                Section = sectionData[0];
                            }
                            else
                            {
                                // No match clears the section to an empty record rather than
                                // leaving the previous one in place.
                                Section = new PartyMstData();
                            }
                        }
                    }
                    else if (propertyName == "TableTransferNo")
                    {
                        if (TableTransferNo == null)
                        {
                            TableTransferNo = new PartyMstData();
                        }
                        // Same lookup as for TableNo, but the match goes to SectionTransfer, so
                        // the main Section and PriceList stay as they are.
                        if (tableTransferNo.PreferencesData.PriceList != null && tableTransferNo.PreferencesData.PriceList.Id > 0)
                        {
                            var result = _viewModel.SectionList.Where(sd => sd.BaseData.Id.Equals(tableTransferNo.PreferencesData.PriceList.Id));
                            var sectionData = result.ToList();
                            if (sectionData.Count > 0)
                            {
                                SectionTransfer = sectionData[0];
                            }
                            else
                            {
                                SectionTransfer = new PartyMstData();
                            }
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                        // All three lookups use the branch Id, even when Branch has just been
                        // replaced by an empty object.
                        var addressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        var registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);
                        var bankInfoData = _mph.GetMstBankInfoDataByGivenId(Branch.Id);
                        // The three copy steps are independent; each assigns through the Branch*
                        // setters, so a listener receives one notification per copied field.
                        SetBranchAddressInfo(addressData);
                        SetBranchRegistrationInfoData(registrationInfoData);
                        SetBranchBankInfoData(bankInfoData);
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Waiter")
                    {
                        if (Waiter == null)
                        {
                            Waiter = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Captain")
                    {
                        if (Captain == null)
                        {
                            Captain = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxType")
                    {
                        if (TaxType == null)
                        {
                            TaxType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "NCPercentage")
                    {
                        // Assigning 0 here re-enters this method, which re-prices at 0% and
                        // restores the original rates. The outer call then re-prices again with
                        // NCPercentage now 0, so 150 ends with every Rate equal to OriginalRate.
                        if (NCPercentage > 100) NCPercentage = 0;
                        CalculateRateOnNoChargePercentage();
                    }
                    else if (propertyName == "Date")
                    {
                        // Re-firing Product makes each line re-run its product reaction against
                        // the new header date. The current line is included only when it has a
                        // product Id above 0.
                        if (_viewModel._bodyData != null)
                        {
                            if (_viewModel._bodyData.Product.Id > 0)
                            {
                                _viewModel._bodyData.FirePropertyChanged("Product");
                            }
                        }
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                item.FirePropertyChanged("Product");
                            }
                        }
                        // The summary collection is checked for null first; the body collection
                        // above is read directly.
                        if (_viewModel._kotSummaryBodyDataSource != null)
                        {
                            if (_viewModel._kotSummaryBodyDataSource.Count > 0)
                            {
                                foreach (var item in _viewModel._kotSummaryBodyDataSource)
                                {
                                    item.FirePropertyChanged("Product");
                                }
                            }
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        // An empty price list re-enters this method and re-rates once; the outer
                        // call then passes the check below and re-rates a second time.
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                        // Lines without a product, meaning Id 0 or less, keep their rate; lines
                        // with one recompute it through SetRateByChangeOfProductOrUnit against the
                        // new price list.
                        if (PriceList != null)
                        {
                            if (_viewModel._bodyData != null)
                            {
                                if (_viewModel._bodyData.Product.Id > 0)
                                {
                                    _viewModel._bodyData.SetRateByChangeOfProductOrUnit();
                                }
                            }
                            if (_viewModel._bodyDataSource != null)
                            {
                                if (_viewModel._bodyDataSource.Count > 0)
                                {
                                    foreach (var item in _viewModel._bodyDataSource)
                                    {
                                        if (item.Product.Id > 0)
                                        {
                                            item.SetRateByChangeOfProductOrUnit();
                                        }
                                    }
                                }
                            }
                            if (_viewModel._kotSummaryBodyDataSource != null)
                            {
                                if (_viewModel._kotSummaryBodyDataSource.Count > 0)
                                {
                                    foreach (var item in _viewModel._kotSummaryBodyDataSource)
                                    {
                                        if (item.Product.Id > 0)
                                        {
                                            item.SetRateByChangeOfProductOrUnit();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "VATAccount")
                    {
                        if (VATAccount == null)
                        {
                            VATAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                        {
                            RoundoffAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                        {
                            CashAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CardAccount")
                    {
                        if (CardAccount == null)
                        {
                            CardAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                        // The address, CRM and preference records for the party Id feed the
                        // customer fields below, each through its own setter and notification.
                        var addressData = _mph.GetMstAddressDataByGivenId(Party.Id);
                        var customerData = _mph.GetMstCustomerCRMInfoDataByGivenId(Party.Id);
                        var preferencesData = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);
                        PartyBalance = _mph.GetAccountBalanceData(Party.Id);
                        PartyCreditLimit = preferencesData.CreditLimit;
                        // Reads the field, which already holds the assigned or replaced party, so
                        // the name matches Party.
                        Customer = party.Name;
                        MobileNo = addressData.MobileNo;
                        Email = addressData.Email;
                        DOB = customerData.DOB;
                        MarriageAnniversary = customerData.MarriageAnniversary;
                    }
                    else if (propertyName == "SalesAccount")
                    {
                        if (SalesAccount == null)
                        {
                            SalesAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "STAccount")
                    {
                        if (STAccount == null)
                        {
                            STAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SHEdCessAccount")
                    {
                        if (SHEdCessAccount == null)
                        {
                            SHEdCessAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "EdCessAccount")
                    {
                        if (EdCessAccount == null)
                        {
                            EdCessAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                        // Tax rates are recomputed only when the body collection exists; the other
                        // flags below call CalculateServiceTax without this check.
                        if (TaxClass != null && _viewModel._bodyDataSource != null)
                        {
                            CalculateServiceTax();
                        }
                    }
                    else if (propertyName == "ItemWiseST")
                    {
                        // ItemWiseST, IsCVST, IsCGSC and IsCSTG share one reaction: every line in
                        // the three collections recomputes its tax rates.
                        CalculateServiceTax();
                    }
                    else if (propertyName.Equals("CardChecked"))
                    {
                        // Example: with BillValue 250, CardChecked 1 sets Card 250 and Cash 0.
                        // With BillValue 0, checking the card changes nothing.
                        if (CardChecked == 1)
                        {
                            if (_viewModel._summaryData.BillValue > 0)
                            {
                                _viewModel._summaryData.Cash = 0;
                                _viewModel._summaryData.Card = _viewModel._summaryData.BillValue;
                            }
                        }
                        else
                        {
                            // Any value other than 1 returns the whole bill to cash. With
                            // BillValue 250 that gives Card 0 and Cash 250.
                            _viewModel._summaryData.Card = 0;
                            _viewModel._summaryData.Cash = _viewModel._summaryData.BillValue;
                        }
                    }
                    else if (propertyName.Equals("Room"))
                    {
                        if (Room == null)
                        {
                            Room = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Split")
                    {
                        if (Split == null)
                        {
                            Split = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SplitTransfer")
                    {
                        if (SplitTransfer == null)
                        {
                            SplitTransfer = new CommonMstData();
                        }
                    }
                    else if (propertyName == "IsCVST")
                    {
                        CalculateServiceTax();
                    }
                    else if (propertyName == "PriceListForConfiguration")
                    {
                        if (PriceListForConfiguration == null)
                        {
                            PriceListForConfiguration = new CommonMstData();
                        }
                    }
                    else if (propertyName == "IsCGSC")
                    {
                        CalculateServiceTax();
                    }
                    else if (propertyName == "IsCSTG")
                    {
                        CalculateServiceTax();
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Unlike CalculateServiceTax, this skips the split collection and lines
                        // whose product is null or has Id 0 or less.
                        if (_viewModel._bodyDataSource != null)
                        {
                            if (_viewModel._bodyDataSource.Count > 0)
                            {
                                foreach (var item in _viewModel._bodyDataSource)
                                {
                                    if (item.Product != null)
                                    {
                                        if (item.Product.Id > 0)
                                            item.SetTaxRates();
                                    }
                                }
                            }
                        }
                        if (_viewModel._kotSummaryBodyDataSource != null)
                        {
                            if (_viewModel._kotSummaryBodyDataSource.Count > 0)
                            {
                                foreach (var item in _viewModel._kotSummaryBodyDataSource)
                                {
                                    if (item.Product != null)
                                    {
                                        if (item.Product.Id > 0)
                                            item.SetTaxRates();
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SectionData"))
                    {
                        if (SectionData == null)
                        {
                            SectionData = new PartyMstData();
                        }
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies the no-charge percentage to the body, KOT summary and KOT split lines, always
        /// starting from each line's OriginalRate, so repeated calls do not compound. Example:
        /// OriginalRate 80 at 10% always gives 72, however often it runs. Nothing happens while
        /// IsNoCharge is 0 or less.
        /// </summary>
        private void CalculateRateOnNoChargePercentage()
        {
            if (IsNoCharge > 0)
            {
                foreach (var item in _viewModel._bodyDataSource)
                {
                    // Lines with no positive OriginalRate keep their current Rate.
                    if (item.OriginalRate > 0)
                    {
                        item.Rate = item.OriginalRate - ((item.OriginalRate * NCPercentage) / 100);
                    }
                }
                foreach (var item in _viewModel._kotSummaryBodyDataSource)
                {
                    if (item.OriginalRate > 0)
                    {
                        item.Rate = item.OriginalRate - ((item.OriginalRate * NCPercentage) / 100);
                    }
                }
                // The split collection is re-priced as well, so split bills stay consistent with
                // the main lines.
                foreach (var item in _viewModel._kotSplitBodyDataSource)
                {
                    if (item.OriginalRate > 0)
                    {
                        item.Rate = item.OriginalRate - ((item.OriginalRate * NCPercentage) / 100);
                    }
                }
            }
        }
        /// <summary>
        /// Asks every line in the body, KOT summary and KOT split collections to recompute its tax
        /// rates from the current header flags and tax class.
        /// </summary>
        private void CalculateServiceTax()
        {
            foreach (var item in _viewModel._bodyDataSource)
            {
                item.SetTaxRates();
            }
            foreach (var item in _viewModel._kotSummaryBodyDataSource)
            {
                item.SetTaxRates();
            }
            foreach (var item in _viewModel._kotSplitBodyDataSource)
            {
                item.SetTaxRates();
            }
        }
        /// <summary>
        /// Copies each address field into its Branch* property, so each assignment raises its own
        /// notification.
        /// </summary>
        private void SetBranchAddressInfo(AccountAddressData addressData)
        {
            BranchAddress1 = addressData.Address1;
            BranchAddress2 = addressData.Address2;
            BranchAddress3 = addressData.Address3;
            BranchCity = addressData.City;
            BranchCountry = addressData.Country;
            BranchMobileNo = addressData.MobileNo;
            BranchAltMobileNo = addressData.AltMobileNo;
            BranchPIN = addressData.PIN;
            BranchOfficeNo = addressData.OfficeNo;
            BranchResidenceNo = addressData.ResidenceNo;
            BranchContactPerson = addressData.ContactPerson;
            BranchEmail = addressData.Email;
            BranchAltEmail = addressData.AltEmail;
        }
        /// <summary>
        /// Copies the branch's registration identifiers into the matching Branch* properties.
        /// </summary>
        private void SetBranchRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            BranchPAN = registrationInfoData.PAN;
            BranchTIN = registrationInfoData.TIN;
            BranchGST = registrationInfoData.GST;
            BranchCST = registrationInfoData.CST;
            BranchLicenceNo = registrationInfoData.LicenceNo;
            BranchCENo = registrationInfoData.CENo;
            BranchCEDivision = registrationInfoData.CEDivision;
        }
        /// <summary>
        /// Copies up to three bank accounts; the numbered slots are kept aligned, so number, bank
        /// name and details with the same suffix belong together.
        /// </summary>
        private void SetBranchBankInfoData(AccountBankInfoData bankInfoData)
        {
            BranchAccountNo1 = bankInfoData.AccountNo1;
            BranchAccountNo2 = bankInfoData.AccountNo2;
            BranchAccountNo3 = bankInfoData.AccountNo3;
            BranchBankName1 = bankInfoData.BankName1;
            BranchBankName2 = bankInfoData.BankName2;
            BranchBankName3 = bankInfoData.BankName3;
            BranchDetails1 = bankInfoData.BranchDetails1;
            BranchDetails2 = bankInfoData.BranchDetails2;
            BranchDetails3 = bankInfoData.BranchDetails3;
        }
        #endregion
    }
}
