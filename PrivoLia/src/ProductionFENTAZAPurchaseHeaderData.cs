/*
 * Holds the header fields of a purchase voucher screen as an object that raises property-change
 * notifications, and keeps the rest of the voucher in step when certain header fields change.
 * Every property setter except VoucherSeriesNo stores its value and calls FirePropertyChanges.
 * That method first raises PropertyChanged. Then, for selected names, it replaces a null master
 * record with an empty one, pulls related master data through MasterPropertiesHelper and
 * ListHelper, and recalculates rows in the owning view model's body, charges/deductions, payments
 * and other-costs collections. Because those reactions assign other properties through their
 * setters, one change can cascade: a party can set the currency, which sets the exchange rate,
 * which refreshes amounts everywhere.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    /// <summary>
    /// Binding source for the voucher header. Each public property is either a plain stored value,
    /// a stored value whose change triggers a reaction in FirePropertyChanges, or a read-only
    /// formatted view of one of the dates.
    /// </summary>
    public class ProductionFENTAZAPurchaseHeaderData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Date fields default to the moment this object is created. The branch text fields start
        /// empty rather than null, so bindings show blanks until Branch is chosen and
        /// SetBranchAddressData and SetBranchRegistrationInfoData fill them.
        /// </summary>
        DateTime date = DateTime.Now, dueDate = DateTime.Now,
                 effectiveFrom = DateTime.Now, refBillDate = DateTime.Now; string branchAddress1 = string.Empty, branchAddress2 = string.Empty, branchAddress3 = string.Empty,
                    branchCity = string.Empty, branchState = string.Empty, branchCountry = string.Empty, branchPIN = string.Empty, branchMobileNo = string.Empty,
                    branchAltMobileNo = string.Empty, branchOfficeNo = string.Empty, branchResidenceNo = string.Empty, branchContactPerson = string.Empty,
                    branchEmail = string.Empty, branchAltEmail = string.Empty, branchPAN = string.Empty, branchTIN = string.Empty, branchGST = string.Empty,
                    branchCST = string.Empty, branchLicenceNo = string.Empty, branchCENo = string.Empty, branchCEDivision = string.Empty;
        /// <summary>
        /// Party selection record and the party text fields. The address and contact strings are
        /// filled from master data by the Party reaction, and the Sec fields hold the delivery
        /// address.
        /// </summary>
        CommonMstData partyAlias = new CommonMstData();
        String partyName = string.Empty, partyAddress1 = string.Empty, partyAddress2 = string.Empty, partyAddress3 = string.Empty,
                    partyCity = string.Empty, partyState = string.Empty, partyCountry = string.Empty, partyPIN = string.Empty, partyMobileNo = string.Empty,
                    partyAltMobileNo = string.Empty, partyOfficeNo = string.Empty, partyResidenceNo = string.Empty, partyContactPerson = string.Empty,
                    partyEmail = string.Empty, partyAltEmail = string.Empty; string partySecAddress1 = string.Empty, partySecAddress2 = string.Empty, partySecAddress3 = string.Empty,
                    partySecCity = string.Empty, partySecState = string.Empty, partySecCountry = string.Empty, partySecPIN = string.Empty, partySecMobileNo = string.Empty,
                    partySecAltMobileNo = string.Empty, partySecOfficeNo = string.Empty, partySecResidenceNo = string.Empty, partySecContactPerson = string.Empty,
                    partySecEmail = string.Empty, partySecAltEmail = string.Empty, partyPAN = string.Empty, partyTIN = string.Empty, partyGST = string.Empty,
                    partyCST = string.Empty, partyLicenceNo = string.Empty, partyCENo = string.Empty, partyCEDivision = string.Empty;
        /// <summary>
        /// Account, tax and selection master records. Those without an initialiser here are created
        /// in the constructor, so every CommonMstData field starts as a non-null empty record
        /// rather than null.
        /// </summary>
        CommonMstData stAccount = new CommonMstData(), vatAccount, cstAccount = new CommonMstData(),
            roundoffAccount, taxClass = new CommonMstData(), taxType, priceList, voucherType,
            executive; string orderVNo = string.Empty, deliveryVNo = string.Empty, copyVNo = string.Empty, refBillNo = string.Empty, remarks = string.Empty;
        CommonMstData transitBin = new CommonMstData();
        /// <summary>
        /// UDC1 to UDC10 are typed free slots: two dates, three decimals and five strings. No
        /// reaction in FirePropertyChanges handles any of them.
        /// </summary>
        DateTime udc1 = DateTime.Now, udc2 = DateTime.Now;decimal udc3 = 0, udc4 = 0, udc5 = 0;string udc6 = string.Empty, udc7 = string.Empty, udc8 = string.Empty,
                                                                    udc9 = string.Empty, udc10 = string.Empty, lrNo = string.Empty, mrVNo = string.Empty;
        DateTime lrDate = DateTime.Now;
        string description = string.Empty, broker = string.Empty, waybill = string.Empty, vehicle = string.Empty, driver = string.Empty;
        /// <summary>
        /// Party credit figures are copied from the party's account preferences and balance when a
        /// party with Id above zero is chosen. They are not reset when the party is cleared.
        /// </summary>
        decimal partyCreditLimit = 0, partyBalance = 0;
        /// <summary>
        /// Import is compared with 1 in the Branch reaction. ManualVoucher is only stored and
        /// notified here.
        /// </summary>
        int partyCreditDays = 0, partyLeadDays = 0, manualVoucher = 0, import = 0;
        CommonMstData agent = new CommonMstData(), transporter = new CommonMstData();string lastVNo = string.Empty; bool inclusive = false;
        /// <summary>
        /// exchangeRate starts at 1, the same value the ExchangeRate reaction substitutes for zero,
        /// so rows and charges see a neutral rate before any lookup runs.
        /// </summary>
        CommonMstData currency = new CommonMstData(), exchangeRateType = new CommonMstData(); decimal exchangeRate = 1; int leadTime = 0, salesDays = 0, stockDays = 0;
        /// <summary>
        /// Bins used for stock balances. StorageBin and AcceptedBin changes recompute row balances,
        /// while RejectedBin only gets null replaced.
        /// </summary>
        CommonMstData storageBin = new CommonMstData(), acceptedBin = new CommonMstData(), rejectedBin = new CommonMstData();
        CommonMstData toBranch;
        CommonMstData toLocation;
        CommonMstData fromBranch;
        CommonMstData transitLocation;
        CommonMstData proCategory = new CommonMstData();
        CommonMstData zone;
        CommonMstData unit;

        string partyGroup = string.Empty;
        /// <summary>
        /// Starts as an empty policy object. The BarcodePolicyData reaction restores an empty one
        /// whenever null is assigned.
        /// </summary>
        BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();
        string serialNo = string.Empty;
        CommonMstData product = new CommonMstData();
        CommonMstData branch;CommonMstData location;CommonMstData party;CommonMstData contraAccount;
                                     CommonMstData costCentre = new CommonMstData();
        CommonMstData productCategory;
        /// <summary>
        /// Invoice reference values are kept as plain strings, unlike Date and RefBillDate, so
        /// nothing here parses or formats them.
        /// </summary>
        string invNo = string.Empty, invDate = string.Empty, invRefBillDate = string.Empty, invRefBillNo = string.Empty, transactedUser = string.Empty;
        bool againstInvNo = false;
        decimal discRate = 0, addlDiscRate = 0;
        string voucherSeries = string.Empty;
        int voucherNo = 0;
        

       /// <summary>
       /// Initialised with an empty delegate, so the event always has at least one handler and the
       /// null test in FirePropertyChanges always passes. Unsubscribing cannot remove that
       /// anonymous handler.
       /// </summary>
       public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Owning view model. The reactions reach into its body, charges/deductions, payments and
        /// other-costs collections, its price-list and executive lists, and its recalculation
        /// methods, so those collections must exist before reacting properties are set.
        /// </summary>
        private ProductionFENTAZAPurchaseViewModel _viewModel;
      
        /// <summary>
        /// Master-data lookups keyed by a record Id: addresses, registration and bank info, account
        /// and item preferences, and account balance.
        /// </summary>
        PrivoLia.MasterPropertiesHelper _mph;
        /// <summary>
        /// Used only for exchange-rate lookups by currency Id, exchange-rate-type Id and date.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Writes here go to fields, not setters, so no notification and no reaction runs during
        /// construction. In particular, Branch and Party start empty without loading any address or
        /// preference data. viewModel must be non-null before any reacting property is set.
        /// </summary>
        public ProductionFENTAZAPurchaseHeaderData(ProductionFENTAZAPurchaseViewModel viewModel)
        {
            lh = new ListHelper();
            _viewModel = viewModel;
            _mph = new PrivoLia.MasterPropertiesHelper();
            // These are the CommonMstData fields without an initialiser. Creating them here lets
            // reactions read .Id on them without a null check from the first change onward.
            branch = new CommonMstData();
            location = new CommonMstData();
            party = new CommonMstData();
            contraAccount = new CommonMstData();
            vatAccount = new CommonMstData();
            roundoffAccount = new CommonMstData();
            taxType = new CommonMstData();
            priceList = new CommonMstData();
            voucherType = new CommonMstData();
            executive = new CommonMstData();
            unit = new CommonMstData();
            toBranch = new CommonMstData();
            fromBranch = new CommonMstData();
            toLocation = new CommonMstData();
            transitLocation = new CommonMstData();
            zone = new CommonMstData();
            productCategory = new CommonMstData();         
        }

        public string TransactedUser
        {
            get { return transactedUser; }
            set { transactedUser = value; FirePropertyChanges("TransactedUser"); }
        }
        /// <summary>
        /// DiscRate and AddlDiscRate only store and notify. No reaction handles them, so row
        /// amounts are not recalculated from this class when they change.
        /// </summary>
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanges("DiscRate"); }
        }
        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set { addlDiscRate = value; FirePropertyChanges("AddlDiscRate"); }
        }
        /// <summary>
        /// AgainstInvNo and the Inv strings below are plain stored values with no reaction.
        /// </summary>
        public bool AgainstInvNo
        {
            get { return againstInvNo; }
            set { againstInvNo = value; FirePropertyChanges("AgainstInvNo"); }
        }
        public string InvRefBillNo
        {
            get { return invRefBillNo; }
            set { invRefBillNo = value; FirePropertyChanges("InvRefBillNo"); }
        }
        public string InvRefBillDate
        {
            get { return invRefBillDate; }
            set { invRefBillDate = value; FirePropertyChanges("InvRefBillDate"); }
        }
        public string InvDate
        {
            get { return invDate; }
            set { invDate = value; FirePropertyChanges("InvDate"); }
        }
        public string InvNo
        {
            get { return invNo; }
            set { invNo = value; FirePropertyChanges("InvNo"); }
        }
        public string MrVNo
        {
            get { return mrVNo; }
            set { mrVNo = value; FirePropertyChanges("MrVNo"); }
        }
        /// <summary>
        /// Assigning null is turned into a new empty CommonMstData by the CostCentre reaction,
        /// which re-enters the setter with that record.
        /// </summary>
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; FirePropertyChanges("CostCentre"); }
        }
        /// <summary>
        /// Null becomes an empty record through the Product reaction. No row recalculation is tied
        /// to the header product.
        /// </summary>
        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanges("Product"); }
        }
        public string SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; FirePropertyChanges("SerialNo"); }
        }
        /// <summary>
        /// When branch-wise financial accounts are enabled and Import is 1, a branch change empties
        /// the body grid and asks the view model to add a new row from the header values.
        /// </summary>
        public int Import
        {
            get { return import; }
            set { import = value; FirePropertyChanges("Import"); }
        }
        public CommonMstData PartyAlias
        {
            get { return partyAlias; }
            set { partyAlias = value; FirePropertyChanges("PartyAlias"); }
        }
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set { manualVoucher = value; FirePropertyChanges("ManualVoucher"); }
        }
        /// <summary>
        /// Set by the Party reaction from _mph.GetAccountBalanceData, and only for a party with Id
        /// above zero. Otherwise it keeps whatever value it held before.
        /// </summary>
        public decimal PartyBalance
        {
            get { return partyBalance; }
            set { partyBalance = value; FirePropertyChanges("PartyBalance"); }
        }
        /// <summary>
        /// Taken from the party record's Group.Name when a party with Id above zero is chosen.
        /// </summary>
        public string PartyGroup
        {
            get { return partyGroup; }
            set { partyGroup = value; FirePropertyChanges("PartyGroup"); }
        }
        /// <summary>
        /// Copied from the party's account preferences CreditLimit, and PartyCreditDays and
        /// PartyLeadDays from DueDays and LeadDays, in the same Party reaction.
        /// </summary>
        public decimal PartyCreditLimit
        {
            get { return partyCreditLimit; }
            set { partyCreditLimit = value; FirePropertyChanges("PartyCreditLimit"); }
        }
        public int PartyCreditDays
        {
            get { return partyCreditDays; }
            set { partyCreditDays = value; FirePropertyChanges("PartyCreditDays"); }
        }
        public int PartyLeadDays
        {
            get { return partyLeadDays; }
            set { partyLeadDays = value; FirePropertyChanges("PartyLeadDays"); }
        }
        /// <summary>
        /// ProCategory has no reaction, so assigning null leaves it null. ProductCategory, by
        /// contrast, is restored to an empty record.
        /// </summary>
        public CommonMstData ProCategory
        {
            get { return proCategory; }
            set { proCategory = value; FirePropertyChanges("ProCategory"); }
        }
        /// <summary>
        /// Null becomes an empty record through the TransitBin reaction. Nothing else depends on it
        /// here.
        /// </summary>
        public CommonMstData TransitBin
        {
            get { return transitBin; }
            set { transitBin = value; FirePropertyChanges("TransitBin"); }
        }
        /// <summary>
        /// SalesDays and LeadTime are only stored. StockDays, in contrast, makes every body row
        /// with a product recompute its reorder level.
        /// </summary>
        public int SalesDays
        {
            get { return salesDays; }
            set { salesDays = value; FirePropertyChanges("SalesDays"); }
        }
        public int StockDays
        {
            get { return stockDays; }
            set { stockDays = value; FirePropertyChanges("StockDays"); }
        }
        public int LeadTime
        {
            get { return leadTime; }
            set { leadTime = value; FirePropertyChanges("LeadTime"); }
        }
        public CommonMstData ProductCategory
        {
            get { return productCategory; }
            set { productCategory = value; FirePropertyChanges("ProductCategory"); }
        }
        /// <summary>
        /// Zone and TransitLocation have no reaction, so null assigned to them stays null.
        /// </summary>
        public CommonMstData Zone
        {
            get { return zone; }
            set { zone = value; FirePropertyChanges("Zone"); }
        }
        /// <summary>
        /// ToBranch, ToLocation and FromBranch get null replaced by an empty record and trigger
        /// nothing further.
        /// </summary>
        public CommonMstData ToBranch
        {
            get { return toBranch; }
            set { toBranch = value; FirePropertyChanges("ToBranch"); }
        }
        public CommonMstData ToLocation
        {
            get { return toLocation; }
            set { toLocation = value; FirePropertyChanges("ToLocation"); }
        }
        public CommonMstData FromBranch
        {
            get { return fromBranch; }
            set { fromBranch = value; FirePropertyChanges("FromBranch"); }
        }
        public CommonMstData TransitLocation
        {
            get { return transitLocation; }
            set { transitLocation = value; FirePropertyChanges("TransitLocation"); }
        }
        /// <summary>
        /// Setting this runs the ExchangeRate reaction: 0 is replaced by 1, and a positive rate
        /// refreshes rates, charges, deductions, payments, other costs and the totals.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanges("ExchangeRate"); }
        }
        /// <summary>
        /// A currency change repeats the exchange-rate lookup for the current rate type and Date.
        /// That assignment in turn triggers the ExchangeRate refresh.
        /// </summary>
        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanges("Currency"); }
        }
        /// <summary>
        /// Only null replacement happens for RejectedBin. Unlike AcceptedBin and StorageBin, it
        /// never drives row balances.
        /// </summary>
        public CommonMstData RejectedBin
        {
            get { return rejectedBin; }
            set { rejectedBin = value; FirePropertyChanges("RejectedBin"); }
        }
        /// <summary>
        /// Changing AcceptedBin recomputes every body row's balance for the current branch,
        /// location and this bin.
        /// </summary>
        public CommonMstData AcceptedBin
        {
            get { return acceptedBin; }
            set { acceptedBin = value; FirePropertyChanges("AcceptedBin"); }
        }
        /// <summary>
        /// Like Currency, a new rate type repeats the rate lookup and so the ExchangeRate refresh.
        /// </summary>
        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; FirePropertyChanges("ExchangeRateType"); }
        }
        /// <summary>
        /// StorageBin may only hold a real bin when a location is chosen. The reaction clears it
        /// otherwise and then recomputes every row's balance.
        /// </summary>
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; FirePropertyChanges("StorageBin"); }
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanges("LastVNo"); }
        }
        /// <summary>
        /// Toggling Inclusive recomputes tax rates, inclusive fields and other-cost taxes for rows
        /// with products, then the view model's other-cost totals and landed cost per unit.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; FirePropertyChanges("Inclusive"); }
        }
        /// <summary>
        /// Agent and Transporter have no reaction, so assigning null leaves them null.
        /// </summary>
        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; FirePropertyChanges("Agent"); }
        }
        public CommonMstData Transporter
        {
            get { return transporter; }
            set { transporter = value; FirePropertyChanges("Transporter"); }
        }
        /// <summary>
        /// Transport and description strings are plain stored values. Description is also
        /// overwritten by the Party reaction with the party record's Description.
        /// </summary>
        public string Broker
        {
            get { return broker; }
            set { broker = value; FirePropertyChanges("Broker"); }
        }
        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; FirePropertyChanges("Waybill"); }
        }
        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanges("Vehicle"); }
        }
        public string Driver
        {
            get { return driver; }
            set { driver = value; FirePropertyChanges("Driver"); }
        }
        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanges("Description"); }
        }
        public string LRNo
        {
            get { return lrNo; }
            set { lrNo = value; FirePropertyChanges("LRNo"); }
        }
        public DateTime LRDate
        {
            get { return lrDate; }
            set { lrDate = value; FirePropertyChanges("LRDate"); }
        }
        /// <summary>
        /// Read-only dash-separated views of lrDate in year-month-day, day-month-year and
        /// month-day-year order. They raise no notification of their own, so a binding to them is
        /// not refreshed by an LRDate change.
        /// </summary>
        public string LRDateAsString { get { return lrDate.ToString("yyyy-MM-dd"); } }
        public string LRDateAsddMMyyyy { get { return lrDate.ToString("dd-MM-yyyy"); } }
        public string LRDateAsMMddyyyy { get { return lrDate.ToString("MM-dd-yyyy"); } }
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; FirePropertyChanges("VoucherSeries"); }
        }
        public int VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanges("VoucherNo"); }
        }
        /// <summary>
        /// Auto-property without notification and without any link to VoucherSeries or VoucherNo.
        /// Whoever needs it combined must set it explicitly.
        /// </summary>
        public string VoucherSeriesNo { get; set; }
        /// <summary>
        /// A Date change re-prices and re-taxes body rows when a price list or tax class is chosen,
        /// repeats the exchange-rate lookup, and stamps the date on every charge/deduction row.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanges("Date"); }
        }
        /// <summary>
        /// DateAsString and DateAsyyyyMMdd produce identical text. Like the other formatted views,
        /// neither is notified when Date changes.
        /// </summary>
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }
        public string DateAsMMddyyyy { get { return date.ToString("MM-dd-yyyy"); } }
        /// <summary>
        /// Set by the Party reaction to Date plus the party's due days, using the Date in effect at
        /// that moment. A later Date change does not move it.
        /// </summary>
        public DateTime DueDate
        {
            get { return dueDate; }
            set { dueDate = value; FirePropertyChanges("DueDate"); }
        }
        public string DueDateAsString { get { return dueDate.ToString("yyyy-MM-dd"); } }
        public string DueDateAsddMMyyyy { get { return dueDate.ToString("dd-MM-yyyy"); } }
        public string DueDateAsMMddyyyy { get { return dueDate.ToString("MM-dd-yyyy"); } }
        public string DueDateAsyyyyMMdd { get { return dueDate.ToString("yyyy-MM-dd"); } }
        /// <summary>
        /// EffectiveFrom has no reaction. Its formatted views follow the same pattern as Date's.
        /// </summary>
        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set { effectiveFrom = value; FirePropertyChanges("EffectiveFrom"); }
        }
        public string EffectiveFromAsString { get { return effectiveFrom.ToString("yyyy-MM-dd"); } }
        public string EffectiveFromAsddMMyyyy { get { return effectiveFrom.ToString("dd-MM-yyyy"); } }
        public string EffectiveFromAsMMddyyyy { get { return effectiveFrom.ToString("MM-dd-yyyy"); } }
        public string EffectiveFromAsyyyyMMdd { get { return effectiveFrom.ToString("yyyy-MM-dd"); } }
        /// <summary>
        /// A Branch change recomputes row balances, reloads the branch address and registration
        /// text fields, and may reset the grid for imported vouchers.
        /// </summary>
        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanges("Branch"); }
        }
        /// <summary>
        /// Branch text fields are filled as a block by SetBranchAddressData and
        /// SetBranchRegistrationInfoData whenever Branch changes, replacing anything typed before.
        /// </summary>
        public string BranchAddress1
        {
            get { return branchAddress1; }
            set { branchAddress1 = value; FirePropertyChanges("BranchAddress1"); }
        }
        public string BranchAddress2
        {
            get { return branchAddress2; }
            set { branchAddress2 = value; FirePropertyChanges("BranchAddress2"); }
        }
        public string BranchAddress3
        {
            get { return branchAddress3; }
            set { branchAddress3 = value; FirePropertyChanges("BranchAddress3"); }
        }
        public string BranchCity
        {
            get { return branchCity; }
            set { branchCity = value; FirePropertyChanges("BranchCity"); }
        }
        public string BranchState
        {
            get { return branchState; }
            set { branchState = value; FirePropertyChanges("BranchState"); }
        }
        public string BranchCountry
        {
            get { return branchCountry; }
            set { branchCountry = value; FirePropertyChanges("BranchCountry"); }
        }
        public string BranchMobileNo
        {
            get { return branchMobileNo; }
            set { branchMobileNo = value; FirePropertyChanges("BranchMobileNo"); }
        }
        public string BranchAltMobileNo
        {
            get { return branchAltMobileNo; }
            set { branchAltMobileNo = value; FirePropertyChanges("BranchAltMobileNo"); }
        }
        public string BranchPIN
        {
            get { return branchPIN; }
            set { branchPIN = value; FirePropertyChanges("BranchPIN"); }
        }
        public string BranchOfficeNo
        {
            get { return branchOfficeNo; }
            set { branchOfficeNo = value; FirePropertyChanges("BranchOfficeNo"); }
        }
        public string BranchResidenceNo
        {
            get { return branchResidenceNo; }
            set { branchResidenceNo = value; FirePropertyChanges("BranchResidenceNo"); }
        }
        public string BranchContactPerson
        {
            get { return branchContactPerson; }
            set { branchContactPerson = value; FirePropertyChanges("BranchContactPerson"); }
        }
        public string BranchEmail
        {
            get { return branchEmail; }
            set { branchEmail = value; FirePropertyChanges("BranchEmail"); }
        }
        public string BranchAltEmail
        {
            get { return branchAltEmail; }
            set { branchAltEmail = value; FirePropertyChanges("BranchAltEmail"); }
        }
        public string BranchPAN
        {
            get { return branchPAN; }
            set { branchPAN = value; FirePropertyChanges("BranchPAN"); }
        }
        public string BranchTIN
        {
            get { return branchTIN; }
            set { branchTIN = value; FirePropertyChanges("BranchTIN"); }
        }
        public string BranchGST
        {
            get { return branchGST; }
            set { branchGST = value; FirePropertyChanges("BranchGST"); }
        }
        public string BranchCST
        {
            get { return branchCST; }
            set { branchCST = value; FirePropertyChanges("BranchCST"); }
        }
        public string BranchLicenceNo
        {
            get { return branchLicenceNo; }
            set { branchLicenceNo = value; FirePropertyChanges("BranchLicenceNo"); }
        }
        public string BranchCENo
        {
            get { return branchCENo; }
            set { branchCENo = value; FirePropertyChanges("BranchCENo"); }
        }
        public string BranchCEDivision
        {
            get { return branchCEDivision; }
            set { branchCEDivision = value; FirePropertyChanges("BranchCEDivision"); }
        }
        /// <summary>
        /// A location without a branch is not kept. With Branch.Id 0, a chosen location is reset to
        /// an empty record, and row balances are recomputed either way.
        /// </summary>
        public CommonMstData Location
        {
            get { return location; }
            set { location = value; FirePropertyChanges("Location"); }
        }
        /// <summary>
        /// A Party change drives credit figures, balance, currency, due date, optional price list
        /// and executive, and the party's main, delivery and registration text fields.
        /// </summary>
        public CommonMstData Party
        {
            get { return party; }
            set { party = value; FirePropertyChanges("Party"); }
        }
        /// <summary>
        /// Copied from Party.Name in SetPartyAddressData rather than from the address record, so it
        /// follows the selection even when the address data has no name.
        /// </summary>
        public string PartyName
        {
            get { return partyName; }
            set { partyName = value; FirePropertyChanges("PartyName"); }
        }
        public string PartyAddress1
        {
            get { return partyAddress1; }
            set { partyAddress1 = value; FirePropertyChanges("PartyAddress1"); }
        }
        public string PartyAddress2
        {
            get { return partyAddress2; }
            set { partyAddress2 = value; FirePropertyChanges("PartyAddress2"); }
        }
        public string PartyAddress3
        {
            get { return partyAddress3; }
            set { partyAddress3 = value; FirePropertyChanges("PartyAddress3"); }
        }
        public string PartyCity
        {
            get { return partyCity; }
            set { partyCity = value; FirePropertyChanges("PartyCity"); }
        }
        public string PartyState
        {
            get { return partyState; }
            set { partyState = value; FirePropertyChanges("PartyState"); }
        }
        public string PartyCountry
        {
            get { return partyCountry; }
            set { partyCountry = value; FirePropertyChanges("PartyCountry"); }
        }
        public string PartyMobileNo
        {
            get { return partyMobileNo; }
            set { partyMobileNo = value; FirePropertyChanges("PartyMobileNo"); }
        }
        public string PartyAltMobileNo
        {
            get { return partyAltMobileNo; }
            set { partyAltMobileNo = value; FirePropertyChanges("PartyAltMobileNo"); }
        }
        public string PartyPIN
        {
            get { return partyPIN; }
            set { partyPIN = value; FirePropertyChanges("PartyPIN"); }
        }
        public string PartyOfficeNo
        {
            get { return partyOfficeNo; }
            set { partyOfficeNo = value; FirePropertyChanges("PartyOfficeNo"); }
        }
        public string PartyResidenceNo
        {
            get { return partyResidenceNo; }
            set { partyResidenceNo = value; FirePropertyChanges("PartyResidenceNo"); }
        }
        public string PartyContactPerson
        {
            get { return partyContactPerson; }
            set { partyContactPerson = value; FirePropertyChanges("PartyContactPerson"); }
        }
        public string PartyEmail
        {
            get { return partyEmail; }
            set { partyEmail = value; FirePropertyChanges("PartyEmail"); }
        }
        public string PartyAltEmail
        {
            get { return partyAltEmail; }
            set { partyAltEmail = value; FirePropertyChanges("PartyAltEmail"); }
        }
        /// <summary>
        /// The Sec fields hold the party's delivery address, filled by SetPartyDeliveryAddressData
        /// from a separate master lookup.
        /// </summary>
        public string PartySecAddress1
        {
            get { return partySecAddress1; }
            set { partySecAddress1 = value; FirePropertyChanges("PartySecAddress1"); }
        }
        public string PartySecAddress2
        {
            get { return partySecAddress2; }
            set { partySecAddress2 = value; FirePropertyChanges("PartySecAddress2"); }
        }
        public string PartySecAddress3
        {
            get { return partySecAddress3; }
            set { partySecAddress3 = value; FirePropertyChanges("PartySecAddress3"); }
        }
        public string PartySecCity
        {
            get { return partySecCity; }
            set { partySecCity = value; FirePropertyChanges("PartySecCity"); }
        }
        public string PartySecState
        {
            get { return partySecState; }
            set { partySecState = value; FirePropertyChanges("PartySecState"); }
        }
        public string PartySecCountry
        {
            get { return partySecCountry; }
            set { partySecCountry = value; FirePropertyChanges("PartySecCountry"); }
        }
        public string PartySecMobileNo
        {
            get { return partySecMobileNo; }
            set { partySecMobileNo = value; FirePropertyChanges("PartySecMobileNo"); }
        }
        public string PartySecAltMobileNo
        {
            get { return partySecAltMobileNo; }
            set { partySecAltMobileNo = value; FirePropertyChanges("PartySecAltMobileNo"); }
        }
        public string PartySecPIN
        {
            get { return partySecPIN; }
            set { partySecPIN = value; FirePropertyChanges("PartySecPIN"); }
        }
        public string PartySecOfficeNo
        {
            get { return partySecOfficeNo; }
            set { partySecOfficeNo = value; FirePropertyChanges("PartySecOfficeNo"); }
        }
        public string PartySecResidenceNo
        {
            get { return partySecResidenceNo; }
            set { partySecResidenceNo = value; FirePropertyChanges("PartySecResidenceNo"); }
        }
        public string PartySecContactPerson
        {
            get { return partySecContactPerson; }
            set { partySecContactPerson = value; FirePropertyChanges("PartySecContactPerson"); }
        }
        public string PartySecEmail
        {
            get { return partySecEmail; }
            set { partySecEmail = value; FirePropertyChanges("PartySecEmail"); }
        }
        public string PartySecAltEmail
        {
            get { return partySecAltEmail; }
            set { partySecAltEmail = value; FirePropertyChanges("PartySecAltEmail"); }
        }
        /// <summary>
        /// Registration identifiers copied from the party's master registration info whenever Party
        /// changes.
        /// </summary>
        public string PartyPAN
        {
            get { return partyPAN; }
            set { partyPAN = value; FirePropertyChanges("PartyPAN"); }
        }
        public string PartyTIN
        {
            get { return partyTIN; }
            set { partyTIN = value; FirePropertyChanges("PartyTIN"); }
        }
        public string PartyGST
        {
            get { return partyGST; }
            set { partyGST = value; FirePropertyChanges("PartyGST"); }
        }
        public string PartyCST
        {
            get { return partyCST; }
            set { partyCST = value; FirePropertyChanges("PartyCST"); }
        }
        public string PartyLicenceNo
        {
            get { return partyLicenceNo; }
            set { partyLicenceNo = value; FirePropertyChanges("PartyLicenceNo"); }
        }
        public string PartyCENo
        {
            get { return partyCENo; }
            set { partyCENo = value; FirePropertyChanges("PartyCENo"); }
        }
        public string PartyCEDivision
        {
            get { return partyCEDivision; }
            set { partyCEDivision = value; FirePropertyChanges("PartyCEDivision"); }
        }
        /// <summary>
        /// When rows exist and product-wise purchase accounts are enabled, a contra account change
        /// makes each row with a product reload its item preferences and reapply its purchase
        /// account.
        /// </summary>
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanges("ContraAccount"); }
        }
        /// <summary>
        /// STAccount has no reaction, so null stays null. VATAccount, CSTAccount and
        /// RoundoffAccount are restored to empty records.
        /// </summary>
        public CommonMstData STAccount
        {
            get { return stAccount; }
            set { stAccount = value; FirePropertyChanges("STAccount"); }
        }
        public CommonMstData VATAccount
        {
            get { return vatAccount; }
            set { vatAccount = value; FirePropertyChanges("VATAccount"); }
        }
        public CommonMstData CSTAccount
        {
            get { return cstAccount; }
            set { cstAccount = value; FirePropertyChanges("CSTAccount"); }
        }
        public CommonMstData RoundoffAccount
        {
            get { return roundoffAccount; }
            set { roundoffAccount = value; FirePropertyChanges("RoundoffAccount"); }
        }
        /// <summary>
        /// A TaxClass change clears OnMRP on rows with products, recomputes their taxes, and copies
        /// the tax class onto every charge/deduction row.
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; FirePropertyChanges("TaxClass"); }
        }
        public CommonMstData TaxType
        {
            get { return taxType; }
            set { taxType = value; FirePropertyChanges("TaxType"); }
        }
        /// <summary>
        /// Assigning null, as the Party reaction does when no preferred list matches, is turned
        /// into an empty record. Rows with products are then re-priced.
        /// </summary>
        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; FirePropertyChanges("PriceList"); }
        }
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanges("VoucherType"); }
        }
        /// <summary>
        /// The Party reaction may assign null here when the preferred executive is not in the view
        /// model's list. The Executive reaction then replaces it with an empty record.
        /// </summary>
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanges("Executive"); }
        }
        public string CopyVNo
        {
            get { return copyVNo; }
            set { copyVNo = value; FirePropertyChanges("CopyVNo"); }
        }
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanges("RefBillNo"); }
        }
        /// <summary>
        /// RefBillDate has no reaction. Its four formatted views mirror the Date pattern, with
        /// AsString and Asyyyy-MM-dd giving the same text.
        /// </summary>
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanges("RefBillDate"); }
        }
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public string RefBillDateAsddMMyyyy { get { return refBillDate.ToString("dd-MM-yyyy"); } }
        public string RefBillDateAsMMddyyyy { get { return refBillDate.ToString("MM-dd-yyyy"); } }
        public string RefBillDateAsyyyyMMdd { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanges("Remarks"); }
        }
        public DateTime UDC1
        {
            get { return udc1; }
            set { udc1 = value; FirePropertyChanges("UDC1"); }
        }
        public DateTime UDC2
        {
            get { return udc2; }
            set { udc2 = value; FirePropertyChanges("UDC2"); }
        }
        public decimal UDC3
        {
            get { return udc3; }
            set { udc3 = value; FirePropertyChanges("UDC3"); }
        }
        public decimal UDC4
        {
            get { return udc4; }
            set { udc4 = value; FirePropertyChanges("UDC4"); }
        }
        public decimal UDC5
        {
            get { return udc5; }
            set { udc5 = value; FirePropertyChanges("UDC5"); }
        }
        public string UDC6
        {
            get { return udc6; }
            set { udc6 = value; FirePropertyChanges("UDC6"); }
        }
        public string UDC7
        {
            get { return udc7; }
            set { udc7 = value; FirePropertyChanges("UDC7"); }
        }
        public string UDC8
        {
            get { return udc8; }
            set { udc8 = value; FirePropertyChanges("UDC8"); }
        }
        public string UDC9
        {
            get { return udc9; }
            set { udc9 = value; FirePropertyChanges("UDC9"); }
        }
        public string UDC10
        {
            get { return udc10; }
            set { udc10 = value; FirePropertyChanges("UDC10"); }
        }
        /// <summary>
        /// Null is replaced by a new empty BarcodePolicyMstData, so readers of the policy's members
        /// never see null from this property.
        /// </summary>
        public BarcodePolicyMstData BarcodePolicyData
        {
            get { return barcodePolicyData; }
            set { barcodePolicyData = value; FirePropertyChanges("BarcodePolicyData"); }
        }

        /// <summary>
        /// Raises PropertyChanged for propertyName, then runs the reaction for that name. Reactions
        /// that assign a property go through its setter and so fully re-enter this method for that
        /// name before continuing. Matching is on the exact strings the setters pass, so a renamed
        /// property must keep its string in both places. A null or empty name does nothing.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    // The notification goes out before the reaction, so listeners see the new
                    // value while dependent fields still hold old ones. They then receive further
                    // notifications as the reaction assigns those fields.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    switch (propertyName)
                    {
                        case "Branch":
                            {
                                // Assigning the empty record re-enters this method and runs this
                                // whole case for it. The outer call then continues with the same
                                // empty record.
                                if (Branch == null)
                                {
                                    Branch = new CommonMstData();
                                }
                                if (Branch != null)
                                {
                                    // Refreshes stock balances of body rows for the new branch,
                                    // using the storage or accepted bin when one is chosen.
                                    SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                                }
                                // Master data for the branch Id. The address and registration
                                // records are copied field by field into the Branch* properties,
                                // each raising its own notification.
                                AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                                AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);
                                AccountBankInfoData bankInfoData = _mph.GetMstBankInfoDataByGivenId(Branch.Id);
                                SetBranchAddressData(addressData);
                                SetBranchRegistrationInfoData(registrationInfoData);
                                // Only with branch-wise financial accounts and an imported
                                // voucher. The grid is emptied before a new row is built from the
                                // header values.
                                if (LoginUserOptions.EnableBranchWiseFinancialAccounts == true)
                                {
                                    if (this.Import == 1)
                                    {
                                        _viewModel._bodyDataSource.Clear();
                                        _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                                    }
                                }
                                break;
                            }
                        case "FromBranch":
                            {
                                if (FromBranch == null)
                                {
                                    FromBranch = new CommonMstData();
                                }
                                break;
                            }
                        case "BarcodePolicyData":
                            {
                                if (BarcodePolicyData == null)
                                {
                                    BarcodePolicyData = new BarcodePolicyMstData();
                                }
                                break;
                            }
                        // Same null-to-empty pattern as the other selection properties.
                        case "Location":
                            {
                                if (Location == null)
                                {
                                    Location = new CommonMstData();
                                }
                                // A location Id above 0 under branch Id 0 is cleared. The null
                                // assignment re-enters this case, which replaces it with an empty
                                // record, so Location is non-null again when the outer call
                                // resumes.
                                if (this.Branch.Id == 0)
                                {
                                    if (Location.Id > 0)
                                    {
                                        Location = null;
                                    }
                                }
                                if (Location != null)
                                {
                                    SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                                }
                                break;
                            }
                        case "Product":
                            {
                                if (Product == null)
                                {
                                    Product = new CommonMstData();
                                }
                                break;
                            }
                        // Null becomes an empty record first, so the bin and location checks below
                        // can read Id.
                        case "StorageBin":
                            {
                                if (StorageBin == null)
                                {
                                    StorageBin = new CommonMstData();
                                }
                                // Mirrors the location rule one level down: a bin cannot stay
                                // chosen while Location.Id is 0, and clearing it re-enters this
                                // case and leaves an empty record.
                                if (Location.Id == 0)
                                {
                                    if (StorageBin.Id > 0)
                                    {
                                        StorageBin = null;
                                    }
                                }
                                // Every row is recomputed here, including rows without a real
                                // product, with the current StorageBin Id, even when that Id is 0.
                                foreach (ProductionFENTAZAPurchaseBodyData prbdata in _viewModel._bodyDataSource)
                                {
                                    prbdata.Balance = prbdata.GetBalanceByBranchAndLocation(Branch.Id, Location.Id, StorageBin.Id, prbdata.Product);
                                }
                                break;
                            }
                        case "AcceptedBin":
                            {
                                if (AcceptedBin == null)
                                {
                                    AcceptedBin = new CommonMstData();
                                }
                                // Same recomputation as StorageBin, but with the accepted bin's Id
                                // and without the location check.
                                foreach (ProductionFENTAZAPurchaseBodyData prbdata in _viewModel._bodyDataSource)
                                {
                                    prbdata.Balance = prbdata.GetBalanceByBranchAndLocation(Branch.Id, Location.Id, AcceptedBin.Id, prbdata.Product);
                                }
                                break;
                            }
                        case "RejectedBin":
                            {
                                if (RejectedBin == null)
                                {
                                    RejectedBin = new CommonMstData();
                                }
                                break;
                            }
                        case "Party":
                            {
                                if (Party == null)
                                {
                                    Party = new CommonMstData();
                                }

                                // Preferences are fetched before the Id test, so even an empty
                                // party drives the due date and, when enabled, the price list and
                                // executive from whatever preferences come back for its Id.
                                AccountPreferencesData accountPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);
                                if (Party != null)
                                {
                                    // Description, credit, group, balance and currency are only
                                    // taken over for a party with Id above zero. Clearing the
                                    // party leaves their previous values in place.
                                    if (Party.Id > 0)
                                    {
                                        Description = party.Description;
                                        PartyCreditLimit = accountPreferencesdata.CreditLimit;
                                        PartyCreditDays = accountPreferencesdata.DueDays;
                                        PartyLeadDays = accountPreferencesdata.LeadDays;
                                        PartyGroup = party.Group.Name;
                                        PartyBalance = _mph.GetAccountBalanceData(Party.Id);
                                        GetPartyWiseCurrencies(accountPreferencesdata);
                                    }
                                }
                                // Example: DueDays 30 makes DueDate the current Date plus 30 days.
                                // DueDays 0 or negative makes it the Date itself.
                                if (accountPreferencesdata.DueDays > 0)
                                {
                                    DueDate = date.AddDays(accountPreferencesdata.DueDays);
                                }
                                else
                                {
                                    DueDate = date;
                                }
                                if (LoginUserOptions.EnablePartyWisePriceListInPurchase)
                                {
                                    // Takes the first entry of the view model's PriceListList
                                    // whose Id matches the preferred price list. With no match,
                                    // PriceList is set to null, which its reaction turns into an
                                    // empty record before re-pricing rows.
                                    List<CommonMstData> priceLists = _viewModel.PriceListList.Where(x => x.Id.Equals(accountPreferencesdata.PriceList.Id)).ToList<CommonMstData>();
                                    if (priceLists != null && priceLists.Count > 0)
                                    {
                                        this.PriceList = priceLists[0];
                                    }
                                    else
                                    {
                                        this.PriceList = null;
                                    }
                                }
                                if (LoginUserOptions.EnablePartyWiseExecutivesInPurchase)
                                {
                                    // Same lookup for the executive in ExecutiveList. No match
                                    // assigns null, which the Executive reaction replaces with an
                                    // empty record.
                                    List<CommonMstData> executives = _viewModel.ExecutiveList.Where(x => x.Id.Equals(accountPreferencesdata.Executive.Id)).ToList<CommonMstData>();
                                    if (executives != null && executives.Count > 0)
                                    {
                                        this.Executive = executives[0];
                                    }
                                    else
                                    {
                                        this.Executive = null;
                                    }
                                }
                                // Main address, delivery address and registration info are each
                                // looked up by party Id and copied into their Party* and PartySec*
                                // fields, replacing any manual edits.
                                AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Party.Id);
                                AccountAddressData deliveryAddressData = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);
                                AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);
                                this.SetPartyAddressData(addressData);
                                this.SetPartyDeliveryAddressData(deliveryAddressData);
                                this.SetPartyRegistrationInfoData(registrationInfoData);
                                break;
                            }
                        case "ContraAccount":
                            {
                                if (ContraAccount == null)
                                {
                                    ContraAccount = new CommonMstData();
                                }
                                // Only acts when rows exist and product-wise purchase accounts are
                                // on. Rows whose Product is null or whose Id is 0 are skipped.
                                if (_viewModel._bodyDataSource.Count > 0)
                                {
                                    if (ContraAccount != null)
                                    {
                                        if (LoginUserOptions.EnableProductWisePurchaseAccounts == true)
                                        {
                                            foreach (ProductionFENTAZAPurchaseBodyData prbdata in _viewModel._bodyDataSource)
                                            {
                                                if (prbdata.Product != null)
                                                {
                                                    if (prbdata.Product.Id > 0)
                                                    {
                                                        // Fresh item preferences per product, so each row
                                                        // resets its purchase account from master data.
                                                        ItemPreferencesData itemPreferences = _mph.GetMstPreferencesDataByGivenId(prbdata.Product.Id);
                                                        prbdata.SetPurchaseAccountWhenProductChanged(itemPreferences);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        case "VATAccount":
                            {
                                if (VATAccount == null)
                                {
                                    VATAccount = new CommonMstData();
                                }
                                break;
                            }
                        case "CSTAccount":
                            {
                                if (CSTAccount == null)
                                {
                                    CSTAccount = new CommonMstData();
                                }
                                break;
                            }
                        case "RoundoffAccount":
                            {
                                if (RoundoffAccount == null)
                                {
                                    RoundoffAccount = new CommonMstData();
                                }
                                break;
                            }
                        case "TaxType":
                            {
                                if (TaxType == null)
                                {
                                    TaxType = new CommonMstData();
                                }
                                break;
                            }
                        case "TransitBin":
                            {
                                if (TransitBin == null)
                                {
                                    TransitBin = new CommonMstData();
                                }
                                break;
                            }
                        case "ProductCategory":
                            {
                                if (ProductCategory == null)
                                {
                                    ProductCategory = new CommonMstData();
                                }
                                break;
                            }
                        case "ToBranch":
                            {
                                if (ToBranch == null)
                                {
                                    ToBranch = new CommonMstData();
                                }
                                break;
                            }
                        case "ToLocation":
                            {
                                if (ToLocation == null)
                                {
                                    ToLocation = new CommonMstData();
                                }
                                break;
                            }
                        case "StockDays":
                            {
                                // Every row with a product Id above 0 recomputes its reorder level
                                // from the new stock-days figure.
                                foreach (ProductionFENTAZAPurchaseBodyData prbdata in _viewModel._bodyDataSource)
                                {
                                    if (prbdata.Product.Id > 0)
                                    {
                                        prbdata.SetComputerReOrderLevel();
                                    }
                                }
                                break;
                            }
                        case "Date":
                            {
                                // Re-pricing on a date change happens only when a real price list
                                // is chosen. Rows with product Id 0 are skipped.
                                if (PriceList != null && PriceList.Id > 0 && _viewModel._bodyDataSource != null)
                                {
                                    foreach (ProductionFENTAZAPurchaseBodyData prbdata in _viewModel._bodyDataSource)
                                    {
                                        if (prbdata.Product.Id > 0)
                                        {
                                            prbdata.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                        }
                                    }
                                }
                                // Tax rates, inclusive fields and other-cost taxes are recomputed
                                // in that order for each product row, and only when a real tax
                                // class is chosen.
                                if (TaxClass != null && TaxClass.Id > 0 && _viewModel._bodyDataSource != null)
                                {
                                    foreach (ProductionFENTAZAPurchaseBodyData prbdata in _viewModel._bodyDataSource)
                                    {
                                        if (prbdata.Product != null)
                                        {
                                            if (prbdata.Product.Id > 0)
                                            {
                                                prbdata.SetTaxRates();
                                                prbdata.SetInclFields();
                                                prbdata.OtherCostsTaxesCalculation();
                                            }
                                        }
                                    }
                                }
                                // Rate for the new Date. The assignment runs the ExchangeRate
                                // reaction, which refreshes every amount, after the row prices and
                                // taxes above are already updated.
                                ExchangeRate = lh.GetExchangeRate(this.Currency.Id, this.ExchangeRateType.Id, this.Date);
                                if (_viewModel._chargesDeductionDataSource != null)
                                {
                                    // Select is lazy, so the ToList call is what actually runs the
                                    // lambda that writes Date into every charge/deduction row. The
                                    // summary is then rebuilt.
                                    _viewModel._chargesDeductionDataSource.Select(x => { x.Date = Date; return x; }).ToList<ChargesDeductionData>();
                                    _viewModel.UpdateChargedDeductionsSummary();
                                }
                                break;
                            }
                        case "PriceList":
                            {
                                // Null becomes an empty record. That assignment re-enters this
                                // case and re-prices rows, and the outer call then re-prices them
                                // again.
                                if (PriceList == null)
                                {
                                    PriceList = new CommonMstData();
                                }
                                if (PriceList != null && _viewModel._bodyDataSource != null)
                                {
                                    foreach (ProductionFENTAZAPurchaseBodyData prbdata in _viewModel._bodyDataSource)
                                    {
                                        if (prbdata.Product.Id > 0)
                                        {
                                            prbdata.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                        }
                                    }
                                }
                                break;
                            }
                        case "TaxClass":
                            {
                                if (TaxClass == null)
                                {
                                    TaxClass = new CommonMstData();
                                }
                                if (TaxClass != null && _viewModel._bodyDataSource != null)
                                {
                                    foreach (ProductionFENTAZAPurchaseBodyData prbdata in _viewModel._bodyDataSource)
                                    {
                                        if (prbdata.Product != null)
                                        {
                                            if (prbdata.Product.Id > 0)
                                            {
                                                // OnMRP is cleared on each product row before its
                                                // tax rates are reapplied for the new tax class.
                                                prbdata.OnMRP = false;                                                
                                                prbdata.SetTaxRates();
                                                prbdata.SetInclFields();
                                                prbdata.OtherCostsTaxesCalculation();
                                            }
                                        }
                                    }
                                }
                                if (TaxClass != null && _viewModel._chargesDeductionDataSource != null)
                                {
                                    // The ToList forces the lazy Select so every charge/deduction
                                    // row receives the new TaxClass before the summary is
                                    // recomputed.
                                    _viewModel._chargesDeductionDataSource.Select(x => { x.TaxClass = TaxClass; return x; }).ToList<ChargesDeductionData>();
                                    _viewModel.UpdateChargedDeductionsSummary();
                                }
                                break;
                            }
                        case "VoucherType":
                            {
                                if (VoucherType == null)
                                {
                                    VoucherType = new CommonMstData();
                                }
                                break;
                            }
                        case "Executive":
                            {
                                if (Executive == null)
                                {
                                    Executive = new CommonMstData();
                                }
                                break;
                            }
                        case "CostCentre":
                            {
                                if (CostCentre == null)
                                {
                                    CostCentre = new CommonMstData();
                                }
                                break;
                            }
                        case "Inclusive":
                            {
                                // Only when the body has rows. Each product row recomputes tax
                                // rates, inclusive fields and other-cost taxes, and the other-cost
                                // totals follow once after the loop.
                                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                                {
                                    foreach (ProductionFENTAZAPurchaseBodyData prbdata in _viewModel._bodyDataSource)
                                    {
                                        if (prbdata.Product != null)
                                        {
                                            if (prbdata.Product.Id > 0)
                                            {
                                                prbdata.SetTaxRates();
                                                prbdata.SetInclFields();
                                                prbdata.OtherCostsTaxesCalculation();
                                            }
                                        }
                                    }
                                    _viewModel.GetTotalValuesOfOtherCostsAndLandedCostPerUnit();
                                }
                                break;
                            }
                        case "Currency":
                            {
                                // Null becomes an empty record first, so the lookup below can read
                                // Currency.Id.
                                if (Currency == null)
                                {
                                    Currency = new CommonMstData();
                                }
                                // The rate depends on currency, rate type and Date together, so a
                                // change to any of the three repeats this lookup.
                                ExchangeRate = lh.GetExchangeRate(this.Currency.Id, this.ExchangeRateType.Id, this.Date);
                                break;
                            }
                        case "ExchangeRateType":
                            {
                                // Same null protection as Currency before the rate is looked up
                                // again.
                                if (ExchangeRateType == null)
                                {
                                    ExchangeRateType = new CommonMstData();
                                }
                                ExchangeRate = lh.GetExchangeRate(this.Currency.Id, this.ExchangeRateType.Id, this.Date);
                                break;
                            }
                        case "ExchangeRate":
                            {
                                // Zero is replaced by 1 through the setter, which re-enters this
                                // case with 1 and runs the refresh. A negative rate is stored but
                                // skips the refresh entirely.
                                if (ExchangeRate == 0)
                                {
                                    ExchangeRate = 1;
                                }
                                if (ExchangeRate > 0)
                                {
                                    // Re-raising Rate on each row with a product and positive
                                    // quantity lets the rows' own handlers recompute with the new
                                    // rate. Rows with zero quantity are not touched.
                                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Qty > 0).Select(y => { y.FirePropertyChanged("Rate"); return y; }).ToList<ProductionFENTAZAPurchaseBodyData>();
                                    // The rate is pushed into every charge/deduction row before
                                    // Charges and Deductions are re-raised, so their handlers work
                                    // with the new rate.
                                    _viewModel._chargesDeductionDataSource.Select(x => { x.ExchangeRate = ExchangeRate; return x; }).ToList<ChargesDeductionData>();
                                    _viewModel._chargesDeductionDataSource.Where(x => x.Charges > 0).Select(y => { y.FirePropertyChanged("Charges"); return y; }).ToList<ChargesDeductionData>();
                                    _viewModel._chargesDeductionDataSource.Where(x => x.Deductions > 0).Select(y => { y.FirePropertyChanged("Deductions"); return y; }).ToList<ChargesDeductionData>();
                                    // Payments and other costs are only re-notified where Amount
                                    // is positive, letting their handlers convert using the new
                                    // rate.
                                    _viewModel._paymentsDataSource.Where(x => x.Amount > 0).Select(y => { y.FirePropertyChanged("Amount"); return y; }).ToList<PaymentsData>();
                                    _viewModel._otherCostsDataSource.Where(x => x.Amount > 0).Select(y => { y.FirePropertyChanged("Amount"); return y; }).ToList<OtherCostsData>();
                                    // Footer and charges summary are rebuilt last, after every row
                                    // has been refreshed.
                                    _viewModel.UpdateFooterData();
                                    _viewModel.UpdateChargedDeductionsSummary();
                                }
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }
        }
        /// <summary>
        /// For each row with a product, Balance is read for the storage bin when one with Id above
        /// 0 is chosen, then again for the accepted bin when one is chosen. With both set, the
        /// accepted bin's figure remains; with neither, Balance is left unchanged. Branch and bins
        /// are read from the view model's header data.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                foreach (ProductionFENTAZAPurchaseBodyData prData in _viewModel._bodyDataSource)
                {
                    if (prData.Product.Id > 0)
                    {
                        if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                        {
                            prData.Balance = prData.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, Location.Id, _viewModel._headerData.StorageBin.Id, prData.Product);
                        }
                        if (prData.Product.Id > 0)
                        {
                            if (_viewModel._headerData.AcceptedBin != null && _viewModel._headerData.AcceptedBin.Id > 0)
                            {
                                prData.Balance = prData.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, Location.Id, _viewModel._headerData.AcceptedBin.Id, prData.Product);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Switches Currency to the party's preferred currency only when party-wise currencies are
        /// enabled, the view model's header party has Id above 0, and the preference names a
        /// currency with Id above 0. Otherwise Currency keeps its current value. The assignment
        /// triggers the exchange-rate lookup and the ExchangeRate refresh.
        /// </summary>
        public void GetPartyWiseCurrencies(AccountPreferencesData accountPreferencesdata)
        {
            if (LoginUserOptions.EnablePartyWiseCurrencies == true)
            {
                if (_viewModel._headerData.Party != null)
                {
                    if (_viewModel._headerData.Party.Id > 0)
                    {
                        if (accountPreferencesdata.Currency != null)
                        {
                            if (accountPreferencesdata.Currency.Id > 0)
                            {
                                _viewModel._headerData.Currency = accountPreferencesdata.Currency;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies the party's main address into the Party* fields one setter at a time, so each
        /// raises its own notification. addressData must be non-null, and the name comes from the
        /// Party record.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            this.PartyName = this.Party.Name;
            this.PartyAddress1 = addressData.Address1;
            this.PartyAddress2 = addressData.Address2;
            this.PartyAddress3 = addressData.Address3;
            this.PartyCity = addressData.City;
            this.PartyState = addressData.State;
            this.PartyCountry = addressData.Country;
            this.PartyMobileNo = addressData.MobileNo;
            this.PartyAltMobileNo = addressData.AltMobileNo;
            this.PartyPIN = addressData.PIN;
            this.PartyOfficeNo = addressData.OfficeNo;
            this.PartyResidenceNo = addressData.ResidenceNo;
            this.PartyContactPerson = addressData.ContactPerson;
            this.PartyEmail = addressData.Email;
            this.PartyAltEmail = addressData.AltEmail;
        }
        /// <summary>
        /// Same field-by-field copy as SetPartyAddressData, but from the delivery address lookup
        /// into the PartySec* fields, and without a name field.
        /// </summary>
        private void SetPartyDeliveryAddressData(AccountAddressData addressData)
        {
            this.PartySecAddress1 = addressData.Address1;
            this.PartySecAddress2 = addressData.Address2;
            this.PartySecAddress3 = addressData.Address3;
            this.PartySecCity = addressData.City;
            this.PartySecState = addressData.State;
            this.PartySecCountry = addressData.Country;
            this.PartySecMobileNo = addressData.MobileNo;
            this.PartySecAltMobileNo = addressData.AltMobileNo;
            this.PartySecPIN = addressData.PIN;
            this.PartySecOfficeNo = addressData.OfficeNo;
            this.PartySecResidenceNo = addressData.ResidenceNo;
            this.PartySecContactPerson = addressData.ContactPerson;
            this.PartySecEmail = addressData.Email;
            this.PartySecAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Copies the seven registration identifiers into the Party* fields. registrationInfoData
        /// must be non-null.
        /// </summary>
        private void SetPartyRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            this.PartyPAN = registrationInfoData.PAN;
            this.PartyTIN = registrationInfoData.TIN;
            this.PartyGST = registrationInfoData.GST;
            this.PartyCST = registrationInfoData.CST;
            this.PartyLicenceNo = registrationInfoData.LicenceNo;
            this.PartyCENo = registrationInfoData.CENo;
            this.PartyCEDivision = registrationInfoData.CEDivision;
        }
        /// <summary>
        /// Copies the branch's master address into the Branch* fields, each through its notifying
        /// setter. No branch name is copied because Branch itself carries it.
        /// </summary>
        private void SetBranchAddressData(AccountAddressData addressData)
        {
            this.BranchAddress1 = addressData.Address1;
            this.BranchAddress2 = addressData.Address2;
            this.BranchAddress3 = addressData.Address3;
            this.BranchCity = addressData.City;
            this.BranchState = addressData.State;
            this.BranchCountry = addressData.Country;
            this.BranchMobileNo = addressData.MobileNo;
            this.BranchAltMobileNo = addressData.AltMobileNo;
            this.BranchPIN = addressData.PIN;
            this.BranchOfficeNo = addressData.OfficeNo;
            this.BranchResidenceNo = addressData.ResidenceNo;
            this.BranchContactPerson = addressData.ContactPerson;
            this.BranchEmail = addressData.Email;
            this.BranchAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Same seven registration identifiers as the party version, written to the Branch* fields.
        /// </summary>
        private void SetBranchRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            this.BranchPAN = registrationInfoData.PAN;
            this.BranchTIN = registrationInfoData.TIN;
            this.BranchGST = registrationInfoData.GST;
            this.BranchCST = registrationInfoData.CST;
            this.BranchLicenceNo = registrationInfoData.LicenceNo;
            this.BranchCENo = registrationInfoData.CENo;
            this.BranchCEDivision = registrationInfoData.CEDivision;
        }
    }
}
